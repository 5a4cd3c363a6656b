namespace MapPlugin
{
    /// <summary>
    /// Map tools. The host views (GPS, history) and each map plug-in name the tools in their own words;
    /// the names of one tool share its value, so a tool chosen in a view works on every map.
    /// </summary>
    public enum UrlOperateTool
    {
        // normal operation / reset
        DEFAULT = 0, UrlCurrentLglat = DEFAULT, UO_Reset = DEFAULT, XLI_RESET = DEFAULT, ALLVIEW = DEFAULT, NormalOperate = DEFAULT,
        // zoom in, zoom out
        UO_ZoomIn = 1, XLI_ZOOM_IN = UO_ZoomIn, ZOOMIN = UO_ZoomIn, ZoomIn = UO_ZoomIn,
        UO_ZoomOut = 2, XLI_ZOOM_OUT = UO_ZoomOut, ZOOMOUT = UO_ZoomOut, ZoomOut = UO_ZoomOut,
        // pan
        UO_Pan = 3, XLI_PAN = UO_Pan, PAN = UO_Pan, Move = UO_Pan,
        // full extent
        UO_Full = 4, XLI_FULLSCREEN = UO_Full, FULLEXTENT = UO_Full, FullSize = UO_Full,
        // centre
        UO_Center = 5, XLI_CENTER = UO_Center, ORIGINAL = UO_Center, CenterMove = UO_Center,
        // measure distance
        MEASURE = 6, UrlMeasureDistance = MEASURE, UO_Distance = MEASURE, XLI_DISTANCE = MEASURE, MEASURE_DISTANCE = MEASURE, Measure = MEASURE,
        // measure area
        AREA = 7, UrlMeasureArea = AREA, UO_Area = AREA, XLI_AREA = AREA, MEASURE_AREA = AREA, ClearRegion = AREA,
        // draw a region
        DRAW_POLYGON = 8, UO_DrawRegion = DRAW_POLYGON, XLI_DRAWREGION = DRAW_POLYGON, PLAY = DRAW_POLYGON, Mark = DRAW_POLYGON,
        // draw a point
        DRAW_POINT = 9, UO_DrawPoint = DRAW_POINT, XLI_ADDPOINT = DRAW_POINT, GET_COORDINATE = DRAW_POINT, MapPointInfo = DRAW_POINT,
        // draw a patrol location
        DRAW_PATROLLOCATION = 10, UO_DrawLocation = DRAW_PATROLLOCATION, XLI_LOCATION = DRAW_PATROLLOCATION,
        // clear the drawing
        DRAW_CLEARGRAPH = 11, CLEAR = DRAW_CLEARGRAPH, ClearOperateTrack = DRAW_CLEARGRAPH,
        QUERY = 12,
        SCREENSHOT = 13,
        UnMark = 14,
    }
}

// Stand-in for the MapX ActiveX interop (MapXLib), a map renderer that can't be had here: the
// constants MapXPlugin names. Only the names are used; the built-in tools are numbered from 1000
// so that they never meet the plug-in's own custom tool numbers (94-100).
namespace MapXLib
{
    public enum ToolConstants
    {
        miArrowTool = 1000,
        miPanTool = 1001,
        miCenterTool = 1002,
        miZoomInTool = 1003,
        miZoomOutTool = 1004,
    }

    public enum ToolTypeConstants
    {
        miToolTypePoint,
        miToolTypeCircle,
        miToolTypeMarquee,
        miToolTypePoly,
        miToolTypePolygon,
    }

    public enum CursorConstants
    {
        miDefaultCursor,
        miCrossCursor,
        miRadiusSelectCursor,
        miRectSelectCursor,
        miPolygonSelectCursor,
        miCenterCursor,
    }

    public enum ConversionConstants
    {
        miMapToScreen,
        miScreenToMap,
    }

    public enum FillPatternConstants
    {
        miPatternNoFill,
        miPatternSolid,
        miPatternCross,
    }

    public enum PenStyleConstants
    {
        miPenSolid,
    }

    public enum SymbolTypeConstants
    {
        miSymbolTypeTrueTypeFont,
        miSymbolTypeBitmap,
    }

    public enum SearchResultTypeConstants
    {
        miSearchResultRegion,
    }

    public enum LayerBeginAccessConstants
    {
        miAccessRead,
    }

    public enum LayerInfoTypeConstants
    {
        miLayerInfoTypeTemp,
    }

    public enum MapUnitConstants
    {
        miUnitMeter,
    }

    public enum MousewheelSupportConstants
    {
        miFullMousewheelSupport,
    }

    public enum PositionConstants
    {
        miPositionTC,
    }

    public enum DatasetTypeConstants
    {
        miDataSetLayer,
    }

    public enum FieldTypeConstants
    {
        miTypeString,
    }

    public enum AggregationFunctionConstants
    {
        miAggregationIndividual,
    }

    public enum ExportFormatConstants
    {
        miFormatPNG,
    }
}

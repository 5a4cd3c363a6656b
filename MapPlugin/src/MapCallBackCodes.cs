namespace MapPlugin
{
    /// <summary>
    /// Callback codes of the AMap plug-in (passed as int), the same numbers the GPS view switches on.
    /// </summary>
    public static class EMapControl
    {
        public const int MC_MouseMove = 0;
        public const int MC_MeasureDist = 1;
        public const int MC_MeasureArea = 2;
        public const int MC_DrawLine = 3;
        public const int MC_GetMapCenterRegion = 4;
        public const int MC_PickPoint = 5;
        public const int MC_MarkerID = 6;
        public const int MC_MarkerPoint = 7;
        public const int MC_DragMarkerID = 8;
        public const int MC_MoveMarkerPoint = 9;
        public const int MC_DrawPushpin = 10;
        public const int MC_DrawLocation = 11;
        public const int MC_MapLocationOperation = 12;
        public const int MC_LineUpdateLocation = 13;
    }

    /// <summary>
    /// Callback codes of the GoogleMapLocal plug-in
    /// </summary>
    public enum AM_MapCallBack
    {
        MAP_MOUSEMOVE = 0,
        MAP_DISTANCE = 1,
        MAP_AREA = 2,
        MAP_DRAW_REGION = 3,
        MAP_CENTERREGION = 4,
        MAP_ELEMENTEVENT = 5,
        MAP_RIGHTMENU = 6,
        MAP_UPDATEMARKERPOINT = 7,
        MAP_MOVEMARKERID = 8,
        MAPMOVEMARKERPOINT = 9,
        MAP_DRAW_POINT = 10,
        Map_RETURN_DEVICES = 11,
        MAP_DRAW_ONLYRETURNLOCATION = 12,
        MAP_UPDATE_PATROL = 13,
    }

    /// <summary>
    /// Callback codes of the MapX plug-in
    /// </summary>
    public enum MapCallBackType
    {
        MESSAGE_COORDINATE = 0,
        MESSAGE_UPDATE_DISTANCE = 1,
        MESSAGE_UPDATE_AREA = 2,
        MESSAGE_CHECKED_REGION = 3,
        MESSAGE_CHANGE_REGION = 4,
        MESSAGE_MARKER = 6,
        MESSAGE_RIGHT_CLICK = 7,
        MESSAGE_TOOL_MOVING = 8,
        MESSAGE_TOOL_DRAG = 9,
        MESSAGE_CUSTOM_POINT = 10,
    }

    /// <summary>
    /// Callback codes the history track's map view handles (passed as int), the same numbers as
    /// the sets above.
    /// </summary>
    public enum MapComInfoType
    {
        CurrentLglat = 0,
        MapDistanceText = 1,
        MapAreaText = 2,
        MapCenterRegion = 4,
        EquipmentMouseMove = 8,
        /// <summary>
        /// A line under the mouse; no map sends it, the history view ignores it.
        /// </summary>
        LineMouseMove = 14,
    }
}

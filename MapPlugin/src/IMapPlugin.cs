/*
 * Sets out the contract that every map renderer implements, along with the callback delegates and
 * a coordinate pair. Hosts drive a map through the MapControl_ methods and hear back through two
 * events: mapCallBackInfo carries an int code with its payload, and AddMapCompletedEvent reports
 * that a map has finished loading. Points, interest points, lines, regions and follow lines are
 * keyed by string IDs that the caller picks, and later update, show and delete calls pass that
 * same ID.
 */
namespace MapPlugin
{
    /// <summary>
    /// A map callback: e is the callback code (see EMapControl, AM_MapCallBack, MapCallBackType), result its payload.
    /// </summary>
    public delegate void MapCallBackEventHandler(int e, object result);

    /// <summary>
    /// Raised when a map has finished loading.
    /// </summary>
    public delegate void AddMapCompletedEventHandler();

    /// <summary>
    /// A map renderer that the GPS and history views draw on, chosen by name through MapContainer.MapTypeContainer.
    /// Points are "lngplatF..." strings; colours are ARGB ints, the patrol line's an HTML colour.
    /// </summary>
    public interface IMapPlugin
    {
        /// <summary>
        /// The code sets overlap but mean different things, so a handler must read e against the
        /// set of the plug-in in use. For example, 6 is MC_MarkerID for AMap, MAP_RIGHTMENU for
        /// GoogleMapLocal and MESSAGE_MARKER for MapX.
        /// </summary>
        event MapCallBackEventHandler mapCallBackInfo;
        event AddMapCompletedEventHandler AddMapCompletedEvent;
        bool AppConfig { get; }
        bool FullSize { get; set; }
        string MapPluginName { get; }
        int Zoom { get; set; }
        bool EagleView { get; set; }
        bool IsSupportPatrolLline { get; }
        bool MapControl_MapAddPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude);
        bool MapControl_MapUpdatePoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName);
        bool MapControl_MapDeletePoint(string pointCode);
        bool MapControl_MapAddInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude);
        bool MapControl_MapUpdateInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName);
        bool MapControl_MapDeleteInterestPoint(string pointCode);
        /// <summary>
        /// Locations hang under a patrol line's lineGuid, so MapControl_MapDeletePatrolLine needs
        /// only that GUID.
        /// </summary>
        bool MapControl_MapAddLocation(string lineGuid, string locationGuid, string locationName, string color, string EndTime, string description, double longitude, double latitude);
        bool MapControl_MapUpdateLocation(string lineGuid, string locationGuid, string locationName, string color, string time, string description, double longitude, double latitude);
        bool MapControl_MapDeletePatrolLine(string lineGuid);
        bool MapControl_AddLine(string lineGuid, string lineColor, string lineName, string points);
        bool MapControl_UpdateLine(string lineGuid, string lineColor, string lineName);
        bool MapControl_EnablePatrolLineEditable(string lineGuid, string lineColor, string lineName, string points, bool editable);
        bool MapControl_ShowPatrolLine(string lineGuid);
        /// <summary>
        /// isAdd and lineColor travel with the line and location GUIDs, so the renderer can treat a
        /// cancelled new location apart from a cancelled edit.
        /// </summary>
        bool MapControl_CancelUpdateLocation(string lineGuid, string locationGuid, bool isAdd, string lineColor);
        bool MapControl_UpdatePatrolLineColor(string lineGuid, string lineColor);
        /// <summary>
        /// These two draw a whole track from one points string in a single call, while
        /// MapDrawTrackLine and MapDrawTrackLineWithTip add one longitude/latitude per call. The
        /// tip variant also takes the point's time and the previous node's GPS time.
        /// </summary>
        bool MapControl_MapDrawTrackAllLineWithMarker(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth);
        bool MapControl_MapDrawTrackLineWithTip(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth, string time, string preNodeGpsTime);
        /// <summary>
        /// Follow lines are keyed by lineID, and MapChangeFollowLineColor looks one up by its
        /// pointID argument.
        /// </summary>
        bool MapControl_MapDrawFollowLine(double longitude, double latitude, string lineID, int lineColor, short lineWidth);
        bool MapControl_MapChangeFollowLineColor(string pointID, int lineColor);
        bool MapControl_MapDeleteFollowLine(string lineID);
        bool MapControl_MapDeleteAllFollowLine();
        bool MapControl_MapDrawTrackLine(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth);
        bool MapControl_MapDeleteTrackLine();
        bool MapControl_MapDrawTrackAllLine(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth);
        /// <summary>
        /// A region is drawn from a points string and named by regionID, which
        /// MapControl_ShowRegion, MapControl_DeleteRegion and MapControl_UpdateRegionColor then
        /// use.
        /// </summary>
        bool MapControl_AddRegion(string points, string regionID, int regionColor, short lineWidth);
        bool MapControl_ShowRegion(string regionID);
        bool MapControl_DeleteRegion(string regionID);
        string MapControl_GetCurrentRegionCoor();
        string MapControl_GetCenterPoint();
        bool MapControl_SetCenterPoint(double longitude, double latitude);
        bool MapControl_SetMapZoom(int zoom);
        /// <summary>
        /// Takes any UrlOperateTool name; aliases share one value, so ZOOMIN and UO_ZoomIn select
        /// the same tool.
        /// </summary>
        void MapControl_MapOperateEvent(UrlOperateTool operateTool);
        bool MapControl_SetRegionColor(int color);
        bool MapControl_UpdateRegionColor(string regionID, int color);
        bool MapControl_ClearOperateTrack();
        bool MapControl_IsViewPoint(double longitude, double latitude);
        void MapControl_MapRefresh();
        /// <summary>
        /// The parameters go in as an XML string, and MapControl_GetParameter returns them as a
        /// string.
        /// </summary>
        void MapControl_SetParameter(string xml);
        string MapControl_GetParameter();
        void MapControl_SetMapCenterRegion(string points);
        /// <summary>
        /// Returns nothing, so the centre region can only come back through mapCallBackInfo, where
        /// code 4 names the centre region in every code set.
        /// </summary>
        void MapControl_GetMapCenterRegion();
    }

    /// <summary>
    /// A longitude/latitude pair of the browser maps.
    /// </summary>
    public class CityInfo
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
    }
}

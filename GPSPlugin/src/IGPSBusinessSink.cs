/*
 * Declares the callbacks through which GPS-related events reach an implementing sink: map display
 * and centering, position reports, tracking changes, region and point operations, master status,
 * connection, language and plugin switches. Every member returns void, so any result shows only
 * through what the implementer does.
 */
namespace GPSPlugin
{
    /// <summary>
    /// An implementer must supply every member, because none of them has a default body.
    /// </summary>
    public interface IGPSBusinessSink
    {
        void OnShowRadioOnMap(string radioGuid, bool onMap, bool isCentered, bool isRadio);
        void OnGPSDataReport(string radioGuid, bool trackLine, int lineColor, bool bTracking, double longitude, double latitude, int iEmgAlarm, bool bChangeIco);
        void OnSwitchMap(string mapName);
        void OnDeleteTrackingLine(string radioGuid);
        void OnRegionMapCenter(string regionGuid, int drawColorValue, BusinessCenter.RegionOperate regionOperate);
        /// <summary>
        /// Callers that leave out isCenter get true, so centering on the point is the default.
        /// </summary>
        void OnPointMapCenter(string pointGuid, string pointType, BusinessCenter.RegionOperate pointOperate, bool isCenter = true);
        void OnPatrolLocationMapCenter(BusinessCenter.PatrolLineLocationMapCenter mapCenter);
        void AlarmReport(string radioID, bool IsAlarm, string alarmType);
        void OnSettingFileEdit();
        /// <summary>
        /// When isDelete is true, only masterGuid identifies the entry. The other values are
        /// optional and default to a digital master, online 1 and a 0,0 position.
        /// </summary>
        void OnMasterPositionOnMap(string masterGuid, bool isDelete, string masterName = "", BasicDataContainer.MasterType masterType = BasicDataContainer.MasterType.DigitMaster, int online = 1,
       double longitude = 0, double latitude = 0);

        /// <summary>
        /// Disconnection and reconnection come as two separate calls with no arguments, so an
        /// implementer must keep any connected state itself.
        /// </summary>
        void OnSocketDisconnect();
        void OnSocketConnected();
        void OnLanguageChange();
        void OnGPSTrackingStatusChange(bool isCancelAll, string radioGuid, bool isTrackLine, int tracklineColor);
        void OnMasterRadioStatus(string masterGuid, int online);
        void OnDeviceUpdate(string radioGuid);
        void OnDeviceDelete(string radioGuid);
        void OnMapObjectExpand(string pluginName);
        void OnSwitchPlugin();
    }
}

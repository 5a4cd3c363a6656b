/*
 * Connects GPS business events to the map control. The constructor registers a processor and a
 * protocol stack with the business center singleton, and each callback becomes calls on the map
 * control. Two lists track radio visibility: _allOnMapRadioList holds every radio the user asked
 * to show, and _successMapRadioList holds the subset the control reported as drawn. Requests are
 * kept even when drawing fails, so a later GPS report or a finished map load retries them. A
 * socket disconnect empties both lists. Most handlers catch their own exceptions and log them
 * through the business center.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using ClientConfig;
using BusinessCenter;
using BasicDataContainer;

namespace GPSPlugin
{
	public class GPSBusinessSink : IGPSBusinessSink
    {
        /// <summary>
        /// Taken from the singleton in the constructor. It is used for registration, for sending
        /// ResourceTreeViewFold data and for some logging.
        /// </summary>
        private IBusinessCenter _pBusinessCenter;
        private GPSBusinessProcessor _pGpsBusinessProcessor = new GPSBusinessProcessor();
        private GPSBusinessProtocalStack _pGpsBusinessProtocalStack = new GPSBusinessProtocalStack();
        private UCMapControl _ucMapControl;
        /// <summary>
        /// The device-name setting last applied. OnSettingFileEdit compares against it so that it
        /// redraws only when the setting changes.
        /// </summary>
        private bool _bShowDevice = false;
        /// <summary>
        /// Radios requested for display, whether or not drawing succeeded. Adds are guarded by
        /// Contains, so each GUID appears at most once.
        /// </summary>
        private List<string> _allOnMapRadioList = new List<string>();
        /// <summary>
        /// Radios the map control confirmed as drawn. Most update paths act only on GUIDs listed
        /// here, and a map load rebuilds this list from _allOnMapRadioList.
        /// </summary>
        private List<string> _successMapRadioList = new List<string>();

        /// <summary>
        /// Only OnShowRadioOnMap takes this lock. The other methods read and change the two lists
        /// without it.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Prefix added to method names in log entries.
        /// </summary>
        private string className = "GPSPlugin.GPSBusinessSink.";

        /// <summary>
        /// Reads the device-name setting once, here. The value reaches the map control only when
        /// SetMapControl is called.
        /// </summary>
        public GPSBusinessSink()
        {
            _bShowDevice = AppConfig.GetInstance.IsShowDevice;
            _pGpsBusinessProcessor.SetGPSBusinessSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            // Registration happens in the constructor, so every new instance calls both
            // registrations again on the shared center.
            _pBusinessCenter.RegisterProcessor(_pGpsBusinessProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pGpsBusinessProtocalStack);
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object. No other method here
        /// unregisters the processor or the stack.
        /// </summary>
        ~GPSBusinessSink()
        {
            _pBusinessCenter.UnRegisterProcessor(_pGpsBusinessProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_pGpsBusinessProtocalStack);
        }

        /// <summary>
        /// A null argument throws on the next line. Calling this again subscribes both handlers
        /// once more, so each event would then run them twice.
        /// </summary>
        public void SetMapControl(UCMapControl mapControl)
        {
            _ucMapControl = mapControl;
            _ucMapControl.IsShowDeviceName = _bShowDevice;
            _ucMapControl.OnAddMapCompletedEvent += _ucMapControl_OnAddMapCompletedEvent;
            _ucMapControl.OnRadioExportKMLEvent += _ucMapControl_OnRadioExportKMLEvent;
        }

        /// <summary>
        /// Gives the control the list of radios that were actually drawn, not the ones requested.
        /// </summary>
        void _ucMapControl_OnRadioExportKMLEvent()
        {
            try
            {
                _ucMapControl.SetOnMapSuccessRadio(_successMapRadioList);
            }
            catch (Exception e)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucMapControl_OnRadioExportKMLEvent", 0, e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Runs the refreshes in a fixed order. RefreshMapDevice has no try of its own, so an
        /// exception there skips the four calls after it and lands in this catch.
        /// </summary>
        private void _ucMapControl_OnAddMapCompletedEvent()
        {
            try
            {
                RefreshMapDevice();
                RefreshRegionMap();
                RefreshInterestPointMap();
                RefreshPatrolLineMap();
                RefreshMasterMap();
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucMapControl_OnAddMapCompletedEvent", 0, ee.Message + ee.StackTrace);
            }
        }

        private void RefreshPatrolLineMap()
        {
            try
            {
                Dictionary<string, LineInfo> lineList = PatrolLineList.GetInstance.GetLineInfoList();
                foreach (KeyValuePair<string, LineInfo> info in lineList)
                {
                    LineInfo lineInfo = info.Value;
                    // Only lines marked IsShow are redrawn. The false argument is the flag that
                    // OnPatrolLocationMapCenter passes as isCenter.
                    if (lineInfo.IsShow)
                    {
                        _ucMapControl.AddLineOnMap(info.Key, false);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RefreshPatrolLineMap", 0, ee.Message + ee.StackTrace);
            }
        }

        /// <summary>
        /// 告诉资源树是折叠还是展开，折叠的时候不订阅的状态。
        /// </summary>
        /// <param name="bFold"></param>
        public void SendBusinessData(bool bFold)
        {
            // Uses the shared GlobalCommandName.GUID rather than a new GUID, and the fold flag
            // travels in IsFold.
            ResourceTreeViewBusinessData resourceData = new ResourceTreeViewBusinessData();
            resourceData.SetCommandGUID(GlobalCommandName.GUID);
            resourceData.SetCommandName("ResourceTreeViewFold");
            resourceData.IsFold = bFold;
            _pBusinessCenter.ProcessBusinessData(resourceData);
        }

        public void OnMasterRadioStatus(string masterGuid, int online)
        {
            try
            {
                // The cast gives null when the GUID is unknown or the object is not an
                // IDMRDigitMaster, and then nothing is drawn.
                IDMRDigitMaster dataMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                if (_ucMapControl != null && dataMaster != null)
                {
                    if (dataMaster.GetIsDataMaster())
                    {
                        // A data master is only removed from the map (isDelete true), whatever the
                        // online value.
                        _ucMapControl.MasterChangeOnMap(masterGuid, true);
                    }
                    else
                    {
                        string masterName = dataMaster.GetEquipmentName();
                        if (dataMaster.MasterType == MasterType.Repeater)
                        {
                            string repeaterAlias = dataMaster.RepeaterAlias;
                            // A repeater is labelled alias_name: alias "R1" with name "North"
                            // gives "R1_North".
                            masterName = string.Format("{0}_{1}", repeaterAlias, masterName);
                        }
                        _ucMapControl.MasterChangeOnMap(masterGuid, false, masterName,
                            dataMaster.MasterType, online, dataMaster.GetLocation().Longitude, dataMaster.GetLocation().Latitude);

                        // When a master goes offline, every radio logged in through it gets its
                        // icon refreshed. OnDeviceUpdate skips radios that are not drawn.
                        if (online == 0)
                        {
                            Dictionary<string, IDMRRadio> radios = EquipmentList.GetIntance.GetRadioList();
                            foreach (KeyValuePair<string, IDMRRadio> dic in radios)
                            {
                                IDMRRadio radio = dic.Value;
                                if (radio.GetLoginMasterGUID().Equals(masterGuid))
                                {
                                    OnDeviceUpdate(dic.Key);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMasterRadioStatus", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnShowRadioOnMap(string radioGuid, bool onMap, bool isCentered, bool isRadio)
        {
            try
            {
                lock (_lock)
                {
                    // When isRadio is false, radioGuid names a master and the map just centres on
                    // it. onMap and isCentered are not used in that case.
                    if (isRadio)
                    {
                        if (onMap)
                        {
                            if (!_successMapRadioList.Contains(radioGuid))
                            {
                                // A radio that is already drawn is not drawn a second time.
                                bool success = _ucMapControl.ShowRadioOnMap(radioGuid, onMap);
                                if (success)
                                {
                                    _successMapRadioList.Add(radioGuid);
                                }
                            }

                            // The request is recorded even if drawing failed, so OnGPSDataReport
                            // and RefreshMapDevice can try again later.
                            if (!_allOnMapRadioList.Contains(radioGuid))
                            {
                                _allOnMapRadioList.Add(radioGuid);
                            }

                            // Centering runs even when the radio was already drawn or when drawing
                            // just failed.
                            if (isCentered)
                            {
                                _ucMapControl.ShowRadioOnMapCenter(radioGuid);
                            }
                        }
                        else
                        {
                            if (_successMapRadioList.Contains(radioGuid))
                            {
                                bool success = _ucMapControl.ShowRadioOnMap(radioGuid, onMap);
                                if (success)
                                {
                                    // If hiding fails, the GUID stays in the drawn list while the
                                    // request is still dropped below, so later GPS reports for
                                    // that radio are ignored.
                                    _successMapRadioList.Remove(radioGuid);
                                }
                            }

                            if (_allOnMapRadioList.Contains(radioGuid))
                            {
                                _allOnMapRadioList.Remove(radioGuid);
                            }
                        }
                    }
                    else
                    {
                        _ucMapControl.ShowMasterOnMapCenter(radioGuid);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnShowRadioOnMap", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnSwitchMap(string mapName)
        {
            if (_ucMapControl != null)
            {
                // Only the control's map plugin is switched. Neither list changes here.
                _ucMapControl.ChangeMapPlugin();
            }
        }

        public void OnDeleteTrackingLine(string radioGuid)
        {
            try
            {
                if (_ucMapControl != null)
                {
                    _ucMapControl.DeleteFollowLine(radioGuid);
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnDeleteTrackingLine", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnGPSTrackingStatusChange(bool isCancelAll, string radioGuid, bool isTrackLine, int tracklineColor)
        {
            try
            {
                if (_ucMapControl == null)
                {
                    return;
                }
                // isCancelAll with isTrackLine true does nothing. radioGuid is used only when
                // isCancelAll is false.
                if (isCancelAll)
                {
                    if (!isTrackLine)
                    {
                        foreach (string guid in _successMapRadioList)
                        {
                            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(guid);
                            // Radios missing from EquipmentList, and radios still set to draw a
                            // tracking line, keep their line.
                            if (radio != null && !radio.IsDrawTrackingLine)
                                _ucMapControl.DeleteFollowLine(guid);
                        }
                    }
                }
                else
                {
                    if (isTrackLine)
                    {
                        _ucMapControl.ChangeFollowLineColor(radioGuid, tracklineColor);
                    }
                    else
                    {
                        // With the show-track setting on, the existing line stays after tracking
                        // stops.
                        bool isShowHis = AppConfig.GetInstance.IsShowTrack;
                        if (!isShowHis)
                        {
                            _ucMapControl.DeleteFollowLine(radioGuid);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSTrackingStatusChange", 0, ee.Message + ee.StackTrace);
            }
        }

        private void RefreshMapDevice()
        {
            if (_allOnMapRadioList != null)
            {
                // Cleared first, so the drawn list holds only what this pass draws. Radios that
                // fail to draw stay only in _allOnMapRadioList, ready for a later retry.
                _successMapRadioList.Clear();
                foreach (string guid in _allOnMapRadioList)
                {
                    if (!_successMapRadioList.Contains(guid))
                    {
                        bool success = _ucMapControl.ShowRadioOnMap(guid, true);
                        if (success)
                        {
                            _successMapRadioList.Add(guid);
                        }
                    }
                }
            }
        }

        private void RefreshRegionMap()
        {
            try
            {
                Dictionary<string, RegionInfo> regions = AlarmRegionList.GetInstance.GetRegionInfoList();
                foreach (KeyValuePair<string, RegionInfo> info in regions)
                {
                    RegionInfo regionInfo = info.Value;
                    if (regionInfo.IsShow)
                    {
                        _ucMapControl.AddRegionOnMap(info.Key, false);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RefreshRegionMap", 0, ee.Message + ee.StackTrace);
            }
        }

        private void RefreshInterestPointMap()
        {
            try
            {
                Dictionary<string, POIInfo> pointList = PointMangerList.GetInstance.GetPointInfoList();
                foreach (KeyValuePair<string, POIInfo> info in pointList)
                {
                    POIInfo pointInfo = info.Value;
                    if (pointInfo.IsShow)
                    {
                        _ucMapControl.AddPointOnMap(info.Key, false);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RefreshInterestPointMap", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnDeviceUpdate(string radioGuid)
        {
            try
            {
                // Updates only radios the map has drawn and silently skips the rest.
                if (_successMapRadioList.Contains(radioGuid))
                {
                    if (_ucMapControl != null)
                    {
                        _ucMapControl.ShowUpdateRadioOnMap(radioGuid);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnDeviceUpdate", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnDeviceDelete(string radioGuid)
        {
            try
            {
                // Only radios the map has drawn are deleted from it.
                if (_successMapRadioList.Contains(radioGuid))
                {
                    if (_ucMapControl != null)
                    {
                        _ucMapControl.DeleteRadioOnMap(radioGuid);
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnDeviceDelete", 0, ee.Message + ee.StackTrace);
            }
        }

        /// <summary>
        /// Draws every repeater that is not a data master, using its current online status and
        /// location. It is called after a map load and on reconnect. It takes no lock: after a map
        /// load it runs on the UI thread, which OnShowRadioOnMap invokes while it holds _lock.
        /// </summary>
        private void RefreshMasterMap()
        {
            try
            {
                if (_ucMapControl != null)
                {
                    // The same master collection that OnSocketDisconnect removes from the map.
                    Dictionary<string, IDMRDigitMaster> digitMuster = EquipmentList.GetIntance.GetDigitMaster();
                    foreach (KeyValuePair<string, IDMRDigitMaster> info in digitMuster)
                    {
                        IDMRDigitMaster dataMaster = info.Value;
                        bool isMaster = dataMaster.GetIsDataMaster();
                        if (!isMaster)
                        {
                            // The online value is read from the master's own status, not passed in
                            // as it is in OnMasterRadioStatus.
                            int online = dataMaster.GetStatus("Online");
                            string masterName = dataMaster.GetEquipmentName();
                            if (dataMaster.MasterType == MasterType.Repeater)
                            {
                                string repeaterAlias = dataMaster.RepeaterAlias;
                                // Uses the same alias_name form as OnMasterRadioStatus, so both
                                // paths label a repeater the same way.
                                masterName = string.Format("{0}_{1}", repeaterAlias, masterName);
                            }
                            _ucMapControl.MasterChangeOnMap(dataMaster.GetEquipmentGUID(), false, masterName,
                                dataMaster.MasterType, online, dataMaster.GetLocation().Longitude, dataMaster.GetLocation().Latitude);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RefreshMasterMap", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnGPSDataReport(string radioGuid, bool trackLine, int lineColor,
            bool  bTracking, double longitude, double latitude, int iEmgAlarm, bool bChangeIco)
        {
            try
            {
                // Reports for radios nobody asked to show are dropped. No lock is taken here.
                if (_allOnMapRadioList.Contains(radioGuid))
                {
                    if (_successMapRadioList.Contains(radioGuid))
                    {
                        // bChangeIco requests a full icon redraw, and the position and track
                        // arguments are not used then.
                        if (bChangeIco)
                        {
                            _ucMapControl.ShowUpdateRadioOnMap(radioGuid);
                        }
                        else
                        {
                            _ucMapControl.GPSDataReport(radioGuid, trackLine, lineColor, bTracking, longitude, latitude, iEmgAlarm);
                        }
                    }
                    else
                    {
                        // A requested radio that is not drawn yet gets another drawing attempt.
                        // This report's coordinates are not passed to that call.
                        bool success = _ucMapControl.ShowRadioOnMap(radioGuid, true);
                        if (success)
                        {
                            _successMapRadioList.Add(radioGuid);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSDataReport", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnRegionMapCenter(string regionGuid, int drawColorValue, RegionOperate regionOperate)
        {
            try
            {
                switch (regionOperate)
                {
                    case RegionOperate.Add:
                        // Adding a region also centres the map on it. Only DrawStart and
                        // ChangeColor use drawColorValue, and operations not listed here, such as
                        // LocationEnableEdit, do nothing.
                        _ucMapControl.AddRegionOnMap(regionGuid, true);
                        break;
                    case RegionOperate.Delete:
                        _ucMapControl.DeletRegionOnMap(regionGuid);
                        break;
                    case RegionOperate.Center:
                        _ucMapControl.CenterRegionOnMap(regionGuid);
                        break;
                    case RegionOperate.Update:
                        _ucMapControl.UpdateRegionOnMap(regionGuid);
                        break;
                    case RegionOperate.DrawStart:
                        _ucMapControl.DrawRegionStart(drawColorValue);
                        break;
                    case RegionOperate.DrawEnd:
                        _ucMapControl.DrawRegionEnd();
                        break;
                    case RegionOperate.ChangeColor:
                        _ucMapControl.ChangeRegionColor(drawColorValue);
                        break;
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnRegionMapCenter", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnPointMapCenter(string pointGuid, string pointType, RegionOperate pointOperate, bool isCenter = true)
        {
            try
            {
                switch (pointOperate)
                {
                    case RegionOperate.Add:
                        // isCenter applies only to Add, and pointType only to DrawStart.
                        // ChangeColor and the patrol-only operations do nothing here.
                        _ucMapControl.AddPointOnMap(pointGuid, isCenter);
                        break;
                    case RegionOperate.Delete:
                        _ucMapControl.DeletPointOnMap(pointGuid);
                        break;
                    case RegionOperate.Center:
                        _ucMapControl.CenterPointOnMap(pointGuid);
                        break;
                    case RegionOperate.Update:
                        _ucMapControl.UpdatePointOnMap(pointGuid);
                        break;
                    case RegionOperate.DrawStart:
                        _ucMapControl.DrawPointStart(pointType);
                        break;
                    case RegionOperate.DrawEnd:
                        _ucMapControl.DrawPointEnd();
                        break;
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnPointMapCenter", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnPatrolLocationMapCenter(PatrolLineLocationMapCenter mapCenter)
        {
            // A null mapCenter returns before the try, so nothing is logged.
            if (mapCenter == null)
                return;
            PatrolLocation location = mapCenter.Location;
            string htmlLineColor = mapCenter.HtmlLineColor;
            RegionOperate pointOperate = mapCenter.RegionOperate;
            bool isCenter = mapCenter.IsCenter;
            try
            {
                switch (pointOperate)
                {
                    case RegionOperate.Add:
                        // Most cases read Location, so a null Location throws and is logged.
                        // DrawStart, DrawEnd and ChangeColor do not read it.
                        _ucMapControl.AddLineOnMap(location.LineGuid, isCenter);
                        break;
                    case RegionOperate.Delete:
                        _ucMapControl.DeletLineOnMap(location.LineGuid);
                        break;
                    case RegionOperate.Center:
                        _ucMapControl.CenterLineOnMap(location.LineGuid);
                        break;
                    case RegionOperate.Update:
                        _ucMapControl.UpdatePatrolLocationOnMap(location, htmlLineColor);
                        break;
                    case RegionOperate.DrawStart:
                        _ucMapControl.DrawPatrolLocationStart(string.Empty);
                        break;
                    case RegionOperate.DrawEnd:
                        _ucMapControl.DrawPatrolLocationEnd(string.Empty);
                        break;
                    case RegionOperate.LocationEnableEdit:
                        _ucMapControl.EnablePatrolLineEditable(mapCenter.Editable, mapCenter.Location.LineGuid);
                        break;
                    case RegionOperate.LocationCancelUpdate:
                        // Cancel and colour change target PatrolLineList's current line, not
                        // location.LineGuid.
                        _ucMapControl.CancelUpdateLocation(PatrolLineList.GetInstance.CurrentLineInfo.LineGUID,
                            mapCenter.Location.GUID, mapCenter.IsAddPatrolLocation, mapCenter.HtmlLineColor);
                        break;
                    case RegionOperate.ChangeColor:
                        _ucMapControl.UpdatePatrolLineColor(PatrolLineList.GetInstance.CurrentLineInfo.LineGUID, mapCenter.HtmlLineColor);
                        break;
                }
                // Every operation, handled or not, is logged here with level 4. Errors below are
                // logged with level 0.
                _pBusinessCenter.GetWriteLogFileContent("GPSBusinessSink.OnPatrolLocationMapCenter", 4, pointOperate.ToString());
            }
            catch (Exception ee)
            {
                _pBusinessCenter.GetWriteLogFileContent("GPSBusinessSink.OnPatrolLocationMapCenter", 0, ee.Message + ee.StackTrace);

            }
        }

        public void AlarmReport(string radioID, bool IsAlarm, string alarmType)
        {
            try
            {
                // int.Parse throws on an empty or non-numeric radioID. The catch logs it and
                // nothing changes.
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioID));
                if (radio != null)
                {
                    // The alarm state is stored only for drawn radios. For any other radio,
                    // SetStatus is never called.
                    if (_successMapRadioList.Contains(radio.GetEquipmentGUID()))
                    {
                        // The stored state is 1 while the alarm is active and 0 once it is
                        // cleared.
                        int state = IsAlarm ? 1 : 0;
                        radio.SetStatus(alarmType, state);
                        _ucMapControl.ShowUpdateRadioOnMap(radio.GetEquipmentGUID());
                    }
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "AlarmReport", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnSettingFileEdit()
        {
            bool isShowDevice = AppConfig.GetInstance.IsShowDevice;
            // An unchanged setting causes no redraw.
            if (isShowDevice != _bShowDevice)
            {
                // The new value is kept even without a map control, and SetMapControl applies it
                // later.
                _bShowDevice = isShowDevice;
                if (_ucMapControl != null)
                {
                    _ucMapControl.IsShowDeviceName = _bShowDevice;
                    foreach (string guid in _successMapRadioList)
                    {
                        _ucMapControl.ShowUpdateRadioOnMap(guid);
                    }
                }
            }
        }

        public void OnMasterPositionOnMap(string masterGuid, bool isDelete, string masterName = "",
            MasterType masterType = MasterType.DigitMaster, int online = 1, double longitude = 0, double latitude = 0)
        {
            // Without a map control the request is dropped, not queued.
            if (_ucMapControl != null)
            {
                _ucMapControl.MasterChangeOnMap(masterGuid, isDelete, masterName, masterType, online, longitude, latitude);
            }
        }

        public void OnSocketDisconnect()
        {
            try
            {
                if (_ucMapControl != null)
                {
                    #region  清空在线主机
                    // Removes every master from the map, data masters included, with isDelete
                    // true.
                    Dictionary<string, IDMRDigitMaster> digitMuster = EquipmentList.GetIntance.GetDigitMaster();
                    foreach (KeyValuePair<string, IDMRDigitMaster> info in digitMuster)
                    {
                        _ucMapControl.MasterChangeOnMap(info.Key, true);
                    }
                    #endregion

                    #region 清空在线设备
                    foreach (string radioGuid in _successMapRadioList)
                    {
                        _ucMapControl.ShowRadioOnMap(radioGuid, false);
                    }
                    // Both lists are emptied, so radios come back only when requested again
                    // through OnShowRadioOnMap. Non-data masters come back through
                    // OnSocketConnected.
                    _allOnMapRadioList.Clear();
                    _successMapRadioList.Clear();
                    #endregion
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSocketDisconnect", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnSocketConnected()
        {
            try
            {
                // Only masters are redrawn here. Radios wait for new show requests, because the
                // disconnect emptied both lists.
                RefreshMasterMap();
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSocketConnected", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnLanguageChange()
        {
            try
            {
                // No null check here, so a call before SetMapControl throws and is only logged.
                _ucMapControl.LanguageChange();
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnLanguageChange", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnMapObjectExpand(string pluginName)
        {
            try
            {
                // Like OnLanguageChange, this throws and is only logged when no map control has
                // been set.
                _ucMapControl.OnShowMapObjects(pluginName);
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMapObjectExpand", 0, ee.Message + ee.StackTrace);
            }
        }

        public void OnSwitchPlugin()
        {
            try
            {
                if (_ucMapControl != null)
                {
                    // Gives the map control focus when the user switches back to this plugin.
                    _ucMapControl.OnMapControlFocus();
                }
            }
            catch (Exception ee)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSwitchPlugin", 0, ee.Message + ee.StackTrace);
            }
        }

    }
}

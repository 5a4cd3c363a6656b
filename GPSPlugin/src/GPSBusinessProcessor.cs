/*
 * Wraps each incoming business item in a SegMessage keyed by its command name and hands it to
 * MessageProcesser, passing this instance along as the IMessageProcess target. OnMessageProcess
 * looks the command name up in a table filled by the constructor and runs the matching handler.
 * Each handler casts the payload with "as", may query EquipmentList for the radio or master, and
 * calls the single sink held in _pGpsBusinessSink. SetGPSBusinessSink therefore has to run before
 * data flows in. Several handlers sleep 1 or 2 s on the handling thread before calling the sink.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;
using System.Threading;
using BasicDataContainer;

namespace GPSPlugin
{
    /// <summary>
    /// Turns incoming business data into queued messages, then sends each one by command name to a
    /// handler that passes it to the GPS sink.
    /// </summary>
    public class GPSBusinessProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Shared by every handler in the table; it stays null until SetGPSBusinessSink runs, and a
        /// later call replaces it.
        /// </summary>
        private IGPSBusinessSink _pGpsBusinessSink = null;
        /// <summary>
        /// Keys must match command names exactly. Dictionary.Add throws on a duplicate key, so each
        /// name can be registered only once.
        /// </summary>
        private Dictionary<string, Func<SegMessage, bool>> _messageProcessorList = new Dictionary<string, Func<SegMessage, bool>>();

        /// <summary>
        /// Registers 28 command names, each bound to a handler on this instance, so all handlers
        /// share the same sink field.
        /// </summary>
        public GPSBusinessProcessor()
        {
            // Position reports go through SendGPSDataReport, which filters simulated data and zero
            // coordinates before anything reaches the map.
            _messageProcessorList.Add("GPS Data Report", MessageProcess_GPSDataReport);
            _messageProcessorList.Add("GPSOnMap", MessageProcess_GPSOnMap);
            _messageProcessorList.Add("GPSSwitchMap", MessageProcess_GPSSwitchMap);
            _messageProcessorList.Add("Master Radio Status", MessageProcess_MasterRadioStatus);
            _messageProcessorList.Add("Device Status", MessageProcess_DeviceStatus);
            _messageProcessorList.Add("Delete Device", MessageProcess_DeleteDevice);
            _messageProcessorList.Add("Update Device", MessageProcess_UpdateDevice);
            _messageProcessorList.Add("Wakeup Response", MessageProcess_WakeupResponse);
            _messageProcessorList.Add("RegionMapCenter", MessageProcess_RegionMapCenter);
            _messageProcessorList.Add("Geofencing Alarm Report", MessageProcess_GeofencingAlarmReport);
            _messageProcessorList.Add("Emergency Alarm Broadcast", MessageProcess_EmergencyAlarmBroadcast);
            // The key, not the handler's name, decides routing: "Over Speed Alarm Report" goes to
            // the handler named for a speed alarm broadcast.
            _messageProcessorList.Add("Over Speed Alarm Report", MessageProcess_SpeedAlarmBroadcast);
            _messageProcessorList.Add("Emergency Alarm Unlock", MessageProcess_EmergencyAlarmUnlock);
            _messageProcessorList.Add("Emergency Alarm List", MessageProcess_EmergencyAlarmList);
            _messageProcessorList.Add("Geofencing Alarm Query Response", MessageProcess_GeofencingAlarmQueryResponse);
            _messageProcessorList.Add("SettingFileEdit", MessageProcess_SettingFileEdit);
            // The add, update and delete master commands all end in OnMasterPositionOnMap,
            // differing in the show/remove flag and in the values they pass.
            _messageProcessorList.Add("Add Master Radio", MessageProcess_AddMasterRadio);
            _messageProcessorList.Add("Update Master Radio", MessageProcess_UpdateMasterRadio);
            _messageProcessorList.Add("Delete Master Radio", MessageProcess_DeleteMasterRadio);
            // The two connection commands carry no payload that the handlers read.
            _messageProcessorList.Add("SocketDisconnect", MessageProcess_SocketDisconnect);
            _messageProcessorList.Add("ReReceiveDataFinish", MessageProcess_ReReceiveDataFinish);
            _messageProcessorList.Add("GPS Command Response", MessageProcess_GPSCommandResponse);
            _messageProcessorList.Add("GPSTrackingStatusChange", MessageProcess_GPSTrackingStatusChange);
            _messageProcessorList.Add("LanguageChange", MessageProcess_LanguageChange);
            _messageProcessorList.Add("MapObjectToGps", MessageProcess_MapObjectToGps);
            _messageProcessorList.Add("POIMapCenter", MessageProcess_POIMapCenter);
            _messageProcessorList.Add("PatrolLocationMapCenter", MessageProcess_PatrolLocationMapCenter);
            _messageProcessorList.Add("SwitchPlugin", MessageProcess_SwitchPlugin);
        }

        /// <summary>
        /// Must be called before messages arrive, because the handlers call the sink without a null
        /// check.
        /// </summary>
        public void SetGPSBusinessSink(IGPSBusinessSink pSink)
        {
            _pGpsBusinessSink = pSink;
        }

        /// <summary>
        /// Null data is dropped. Otherwise the command name travels with the data so
        /// OnMessageProcess can route it.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData != null)
            {
                // The command name is fixed into the message here, so routing depends on this
                // string and not on the payload's runtime type.
                string commandName = pData.GetCommandName();
                SegMessage pMessage = new SegMessage(commandName, pData);
                // The message is queued rather than handled in this call.
                MessageProcesser.GetInstance.PushMessage(this, pMessage, false);
            }
        }

        /// <summary>
        /// Unregistered command names are ignored. Any handler exception is swallowed, so one bad
        /// message does not stop later ones. The handlers' bool result is discarded.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                string commandName = message.CommandName;
                // The match is exact and case-sensitive, so "gps data report" is ignored. A null
                // CommandName makes ContainsKey throw ArgumentNullException, which the catch below
                // absorbs.
                if (_messageProcessorList.ContainsKey(commandName))
                {
                    Func<SegMessage, bool> func = _messageProcessorList[commandName];
                    // The handler runs synchronously inside this call, so a handler's Thread.Sleep
                    // delays whatever runs next on the same thread.
                    func(message);
                }
            }
            catch
            { 
            
            }
        }

        /// <summary>
        /// Stores the report's location and orientation flag on the radio whose numeric ID matches,
        /// then forwards positions with nonzero coordinates to the map. Reports for unknown radio
        /// IDs are dropped without any effect.
        /// </summary>
        private void SendGPSDataReport(GPSDataReportBusinessData gpsDataReport)
        {
            if (gpsDataReport != null)
            {
                int radioID = gpsDataReport.RadioID;
                IDMRRadio pDmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);

                if (pDmrRadio != null)
                {
                    int status = gpsDataReport.Status;
                    // Status 2 returns before SetLocation, so the radio keeps its previous
                    // location and orientation flag.
                    if(status == 2)
                    {
                        //如果是模拟数据，过滤掉
                        return;
                    }

                    // Status 1 and any other value except 2 still store the location, even with
                    // zero coordinates.
                    Location pLocation = new Location();
                    double longitude = gpsDataReport.Longitude;
                    double latitude = gpsDataReport.Latitude;
                    pLocation.Longitude = longitude;
                    pLocation.Latitude = latitude;
                    pLocation.GPSTime = gpsDataReport.DateTime;
                    pLocation.Direction = (short)gpsDataReport.Direction;
                    pLocation.Speed = gpsDataReport.Speed;
                    pLocation.Status = gpsDataReport.Status;
                    pLocation.GPSType = gpsDataReport.GpsType;
                    // The location is stored before the orientation flag is updated and before the
                    // zero-coordinate check, so even a 0,0 report replaces the radio's stored
                    // position.
                    pDmrRadio.SetLocation(pLocation);

                    // Captured before the update so a change in the orientation flag can be
                    // reported to the map.
                    bool orginalIsOrientation = pDmrRadio.IsOrientation;

                    // Only status 0 counts as positioned.
                    if (status == 0)
                    {
                        pDmrRadio.IsOrientation = true;
                    }
                    else
                    {
                        // Status 2 has already returned above, so status 1 or any other nonzero
                        // value lands here.
                        pDmrRadio.IsOrientation = false;
                    }

                    // A report with either coordinate exactly 0 updates the radio but is not sent
                    // to the map.
                    if (longitude != 0 && latitude != 0)
                    {
                        string radioGuid = pDmrRadio.GetEquipmentGUID();

                        // The emergency alarm status is read from the radio for each report and
                        // passed to the sink together with the position.
                        int emgAlarm = pDmrRadio.GetStatus("EmgAlarm");

                        // Example: a radio that was positioned (true) and now reports status 1 is
                        // set to false, so this is true; two status 0 reports in a row give false.
                        bool orientationchanged = orginalIsOrientation != pDmrRadio.IsOrientation;

                        // The tracking line flag, its colour and the tracking flag come from the
                        // radio object, not from the report.
                        _pGpsBusinessSink.OnGPSDataReport(radioGuid, pDmrRadio.IsDrawTrackingLine, pDmrRadio.TrackingLineColor, pDmrRadio.IsTracking, longitude, latitude, emgAlarm, orientationchanged);
                    }
                }
            }
        }

        /// <summary>
        /// Handles replies to GPS commands; only a successful tracking stop has an effect.
        /// </summary>
        private void OnGPSCommandResponse(GPSCommandResponseBusinessData gpsCommandResponse)
        {
            if (gpsCommandResponse != null)
            {
                int result = gpsCommandResponse.Result;
                int radioID = gpsCommandResponse.RadioID;
                IDMRRadio pDmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                string masterGuid = gpsCommandResponse.MasterGUID;

                // An unknown radio ID ends processing before the command name or result is
                // examined.
                if (pDmrRadio == null)
                {
                    return;
                }

                string radioGuid = pDmrRadio.GetEquipmentGUID();

                // The command name comparison below is exact and case-sensitive.
                string commmand = gpsCommandResponse.ResponseCommand;
                // Only a successful (result 0) "GPS Tracking Stop" removes the tracking line.
                // Other commands and failed results are ignored.
                if (result == 0 && commmand == "GPS Tracking Stop")
                {
                    _pGpsBusinessSink.OnDeleteTrackingLine(radioGuid);
                }
            }
        }

        /// <summary>
        /// A payload of another type casts to null, which SendGPSDataReport ignores; the result is
        /// true either way.
        /// </summary>
        private bool MessageProcess_GPSDataReport(SegMessage message)
        {
            GPSDataReportBusinessData gpsDataReport = message.Message as GPSDataReportBusinessData;
            SendGPSDataReport(gpsDataReport);
            return true;
        }

        private bool MessageProcess_GPSOnMap(SegMessage message)
        {
            // The radio GUID and the on-map, centred and is-radio flags are passed to the sink
            // unchanged.
            GPSOnMapBusinessData gpsOnMap = message.Message as GPSOnMapBusinessData;
            if (gpsOnMap != null)
            {
                string radioGuid = gpsOnMap.RadioGuid;
                bool pOnMap = gpsOnMap.OnMap;
                bool pCentred = gpsOnMap.IsCentered;
                bool pIsRadio = gpsOnMap.IsRadio;
                _pGpsBusinessSink.OnShowRadioOnMap(radioGuid, pOnMap, pCentred, pIsRadio);
            }
            return true;
        }

        private bool MessageProcess_GPSSwitchMap(SegMessage message)
        {
            GPSSwitchMapBusinessData gpsSwitchMap = message.Message as GPSSwitchMapBusinessData;
            if (gpsSwitchMap != null)
            {
                // Only the map name from the payload is passed on.
                string mapName = gpsSwitchMap.mapName;
                _pGpsBusinessSink.OnSwitchMap(mapName);
            }
            return true;
        }

        /// <summary>
        /// The sleep comes before the payload cast, so even a message whose payload has another
        /// type costs 2 s.
        /// </summary>
        private bool MessageProcess_MasterRadioStatus(SegMessage message)
        {
            // Blocks the handling thread for 2 s before the status is read.
            Thread.Sleep(2000);
            MasterRadioStatusBusinessData masterRadioStatusData = message.Message as MasterRadioStatusBusinessData;
            if (masterRadioStatusData != null)
            {
                // When a master goes offline (StatusOnline 0), every radio under it is refreshed
                // first, then the master status is reported.
                if (masterRadioStatusData.StatusOnline == 0)
                {
                    // Radio GUIDs under this master come from EquipmentList; each one gets an
                    // OnDeviceUpdate call before OnMasterRadioStatus.
                    List<string> radioList = EquipmentList.GetIntance.GetRadioListByMasterGuid(masterRadioStatusData.MasterGUID);

                    foreach (string radioGuid in radioList)
                    {
                        _pGpsBusinessSink.OnDeviceUpdate(radioGuid);
                    }
                }
                // Called for every status value; only the offline case adds the per-radio refresh
                // above.
                _pGpsBusinessSink.OnMasterRadioStatus(masterRadioStatusData.MasterGUID, masterRadioStatusData.StatusOnline);
            }
            return true;
        }

        private bool MessageProcess_DeviceStatus(SegMessage message)
        {
            DeviceStatusBusinessData pDeviceStatus = message.Message as DeviceStatusBusinessData;
            if (pDeviceStatus != null)
            {
                // Waits 1 s before refreshing; the same 1 s wait appears in several handlers
                // below.
                Thread.Sleep(1000);
                string radioGuid = pDeviceStatus.RadioGUID;
                _pGpsBusinessSink.OnDeviceUpdate(radioGuid);
            }
            return true;
        }

        private bool MessageProcess_DeleteDevice(SegMessage message)
        {
            // Unlike the update handler, delete has no wait; each device in the list gets one
            // OnDeviceDelete by its GUID.
            DeviceListBusinessData pDeviceData = message.Message as DeviceListBusinessData;
            if (pDeviceData != null)
            {
                List<IDMRRadio> deviceList = pDeviceData.GetDeviceList();
                foreach (IDMRRadio item in deviceList)
                {
                    _pGpsBusinessSink.OnDeviceDelete(item.GetEquipmentGUID());

                }
            }
            return true;
        }

        private bool MessageProcess_UpdateDevice(SegMessage message)
        {
            DeviceListBusinessData pDeviceData = message.Message as DeviceListBusinessData;
            if (pDeviceData != null)
            {
                // A single wait covers the whole list, not one wait per device.
                Thread.Sleep(1000);
                List<IDMRRadio> deviceList = pDeviceData.GetDeviceList();
                foreach (IDMRRadio item in deviceList)
                {
                    _pGpsBusinessSink.OnDeviceUpdate(item.GetEquipmentGUID());
                }
            }
            return true;
        }

        private bool MessageProcess_WakeupResponse(SegMessage message)
        {
            WakeUpResponseBusinessData wakeupdata = message.Message as WakeUpResponseBusinessData;
            if (wakeupdata != null)
            {
                Thread.Sleep(1000);
                // The wakeup payload identifies the radio by numeric ID, so its GUID is looked up
                // here before the refresh.
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(wakeupdata.RadioID);
                _pGpsBusinessSink.OnDeviceUpdate(radio.GetEquipmentGUID());

            }
            return true;
        }

        private bool MessageProcess_RegionMapCenter(SegMessage message)
        {
            RegionMapCenter regionMapCenter = message.Message as RegionMapCenter;
            if (regionMapCenter != null)
            {
                // Region GUID, colour value and operation pass through unchanged.
                _pGpsBusinessSink.OnRegionMapCenter(regionMapCenter.RegionGuid, regionMapCenter.ColorRGBValue, regionMapCenter.RegionOperate);
            }

            return true;
        }

        private bool MessageProcess_GeofencingAlarmReport(SegMessage message)
        {
            GeofencingAlarmReportData geoFencingAlarmData = message.Message as GeofencingAlarmReportData;
            if (geoFencingAlarmData != null)
            {
                Thread.Sleep(1000);
                // Geofencing alarms are reported under the "GenAlarm" type with the flag taken
                // from the report.
                _pGpsBusinessSink.AlarmReport(geoFencingAlarmData.RadioID, geoFencingAlarmData.IsAlarm, "GenAlarm");
            }
            return true;
        }

        private bool MessageProcess_SpeedAlarmBroadcast(SegMessage message)
        {
            OverSpeedAlarmReport alarmReport = message.Message as OverSpeedAlarmReport;
            if (alarmReport != null)
            {
                // int.Parse throws on a non-numeric RadioID, which ends this handler before the
                // status is set or the sink is called; OnMessageProcess discards the exception.
                // The geofencing query handler uses TryParse instead.
                IDMRRadio pDMRRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(alarmReport.RadioID));
                if (pDMRRadio != null)
                {
                    // Any AlarmStatus other than exactly "Alarm" clears the flag.
                    if (alarmReport.AlarmStatus == "Alarm")
                    {
                        // The flag is stored on the radio as well as sent to the map below.
                        pDMRRadio.SetStatus("SpeedAlarm", 1);
                    }
                    else
                    {
                        pDMRRadio.SetStatus("SpeedAlarm", 0);
                    }
                }
                // The map is notified even when no radio matches the ID, using the ID string as
                // received.
                bool isAlarm = alarmReport.AlarmStatus == "Alarm" ? true : false;
                // Example: AlarmStatus "Alarm" sends true; "Normal", "alarm" or null send false.
                _pGpsBusinessSink.AlarmReport(alarmReport.RadioID, isAlarm, "SpeedAlarm");
            }
            return true;
        }

        private bool MessageProcess_EmergencyAlarmBroadcast(SegMessage message)
        {
            // Both emergency handlers take an AlarmPluginBusinessData payload and pass its RadioID
            // to the sink as given.
            AlarmPluginBusinessData alarmData = message.Message as AlarmPluginBusinessData;
            if (alarmData != null)
            {
                Thread.Sleep(1000);
                // A broadcast always raises the alarm; the unlock handler below always clears it,
                // after a 2 s wait instead of 1 s.
                _pGpsBusinessSink.AlarmReport(alarmData.RadioID, true, "EmgAlarm");
            }
            return true;
        }

        private bool MessageProcess_EmergencyAlarmUnlock(SegMessage message)
        {
            AlarmPluginBusinessData alarmData = message.Message as AlarmPluginBusinessData;
            if (alarmData != null)
            {
                Thread.Sleep(2000);
                _pGpsBusinessSink.AlarmReport(alarmData.RadioID, false, "EmgAlarm");
            }
            return true;
        }

        private bool MessageProcess_EmergencyAlarmList(SegMessage message)
        {
            EmgAlarmListData alarmListData = message.Message as EmgAlarmListData;
            // Only the initial query result is handled; later lists are ignored.
            if (alarmListData != null && alarmListData.IsInitQuery)
            {
                Thread.Sleep(1000);
                // Each listed radio is only refreshed through OnDeviceUpdate; no alarm flag is
                // passed to the sink from this handler.
                List<EmgAlarmInfo> alarmList = alarmListData.GetEmgAlarmList();
                string radioID;
                IDMRRadio pDMRRadio;
                foreach (EmgAlarmInfo item in alarmList)
                {
                    radioID = item.RadioID;
                    // int.Parse throws on a non-numeric ID, stopping the rest of the list; radios
                    // refreshed before that entry stay refreshed.
                    pDMRRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioID));
                    if (pDMRRadio != null)
                    {
                        _pGpsBusinessSink.OnDeviceUpdate(pDMRRadio.GetEquipmentGUID());
                    }
                }
            }
            return true;
        }

        private bool MessageProcess_GeofencingAlarmQueryResponse(SegMessage message)
        {
            ReportBusinessData geoFencingAlarmData = message.Message as ReportBusinessData;
            // Returns false for non-initial results; the dispatcher ignores the return value.
            if (geoFencingAlarmData == null || !geoFencingAlarmData.IsInitQuery)
            {
                return false;
            }
            Thread.Sleep(1000);
            // The entries come from the reportQueryStruct list of the ReportData payload.
            ReceiveAlarmDataList alarmList = geoFencingAlarmData.ReportData as ReceiveAlarmDataList;
            List<AlarmInfo> alarmInfoList = alarmList.reportQueryStruct;
            string radioID;
            int id;
            IDMRRadio pDMRRadio;
            foreach (AlarmInfo item in alarmInfoList)
            {
                radioID = item.RadioId;
                // TryParse also writes 0 on failure, so a failed parse always ends in a lookup of
                // ID 0.
                id = 0;
                // A non-numeric ID becomes 0 instead of throwing.
                int.TryParse(radioID, out id);
                pDMRRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(id);
                // Only entries whose AlarmStatus is not "0" refresh the radio.
                if (pDMRRadio != null && !"0".Equals(item.AlarmStatus))
                {
                    _pGpsBusinessSink.OnDeviceUpdate(pDMRRadio.GetEquipmentGUID());
                }
            }
            return true;
        }

        private bool MessageProcess_SettingFileEdit(SegMessage message)
        {
            // The message payload is not read; the sink only needs the signal.
            _pGpsBusinessSink.OnSettingFileEdit();
            return true;
        }

        private bool MessageProcess_AddMasterRadio(SegMessage message)
        {
            // Add and update share the same naming and filtering; the update handler additionally
            // removes masters that fail the filter.
            DMRMasterListBusinessData businessList = message.Message as DMRMasterListBusinessData;

            if (businessList != null)
            {
                Thread.Sleep(1000);
                List<IDMRMaster> masterList = businessList.GetMasterList();
                if (masterList != null)
                {
                    string name;
                    IDMRDigitMaster pDigitMaster;
                    foreach (IDMRMaster item in masterList)
                    {
                        // The equipment name is the label for masters that are not repeaters.
                        name = item.GetEquipmentName();
                        // A master that is neither a DMR repeater nor an IDMRDigitMaster yields
                        // null here and is skipped.
                        pDigitMaster = item as IDMRDigitMaster;
                        // For DMR repeaters the digit master comes from RepeaterDigitMaster and is
                        // labelled "alias_name". Alias "North" and name "R1" give "North_R1".
                        if (item.MasterType == MasterType.Repeater)
                        {
                            IDMRRepeaterMaster repeater = item as IDMRRepeaterMaster;
                            pDigitMaster = repeater.RepeaterDigitMaster;
                            name = pDigitMaster.GetEquipmentName();
                            string alias = pDigitMaster.RepeaterAlias;
                            name = string.Format("{0}_{1}", alias, name);
                        }

                        // Data masters are never placed on the map.
                        if (pDigitMaster != null && !pDigitMaster.GetIsDataMaster())
                        {
                            // The online status is read from the digit master at send time and
                            // passed as an int, together with its stored longitude and latitude.
                            int onLine = pDigitMaster.GetStatus("Online");
                            // false here; the delete handler makes the same call with true, an
                            // empty name and zero coordinates.
                            _pGpsBusinessSink.OnMasterPositionOnMap(pDigitMaster.GetEquipmentGUID(), false, name, pDigitMaster.MasterType, onLine, pDigitMaster.GetLocation().Longitude, pDigitMaster.GetLocation().Latitude);
                        }
                    }
                }
            }
            return true;
        }

        private bool MessageProcess_UpdateMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData businessList = message.Message as DMRMasterListBusinessData;

            if (businessList != null)
            {
                Thread.Sleep(1000);
                List<IDMRMaster> masterList = businessList.GetMasterList();
                if (masterList != null)
                {
                    string name;
                    IDMRDigitMaster pDigitMaster;
                    foreach (IDMRMaster item in masterList)
                    {
                        name = item.GetEquipmentName();
                        pDigitMaster = item as IDMRDigitMaster;
                        if (item.MasterType == MasterType.Repeater)
                        {
                            IDMRRepeaterMaster repeater = item as IDMRRepeaterMaster;
                            pDigitMaster = repeater.RepeaterDigitMaster;
                            name = pDigitMaster.GetEquipmentName();
                            string alias = pDigitMaster.RepeaterAlias;
                            name = string.Format("{0}_{1}", alias, name);
                        }
                        // Same filter as the add handler: a digit master must exist and must not
                        // be a data master.
                        if (pDigitMaster != null && !pDigitMaster.GetIsDataMaster())
                        {
                            int onLine = pDigitMaster.GetStatus("Online");
                            _pGpsBusinessSink.OnMasterPositionOnMap(pDigitMaster.GetEquipmentGUID(), false, name, pDigitMaster.MasterType, onLine, pDigitMaster.GetLocation().Longitude, pDigitMaster.GetLocation().Latitude);
                        }
                        else
                        {
                            // A master without a digit master, or a data master, is removed from
                            // the map with flag true, empty name, type 0, online 1 and coordinates
                            // 0,0, the same values the delete handler sends.
                            _pGpsBusinessSink.OnMasterPositionOnMap(item.GetEquipmentGUID(), true, "", 0, 1, 0, 0);
                        }
                    }
                }
            }
            return true;
        }

        private bool MessageProcess_DeleteMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData businessList = message.Message as DMRMasterListBusinessData;

            if (businessList != null)
            {
                // Only deleteMasterGuid is read from the payload; the master list is not used and
                // there is no wait.
                string masterguid = businessList.deleteMasterGuid;
                _pGpsBusinessSink.OnMasterPositionOnMap(masterguid, true, "", 0, 1, 0, 0);
            }
            return true;
        }

        /// <summary>
        /// Reconnection is reported only once re-received data has finished, not when the socket
        /// connects.
        /// </summary>
        private bool MessageProcess_ReReceiveDataFinish(SegMessage message)
        {
            _pGpsBusinessSink.OnSocketConnected();
            return true;
        }

        private bool MessageProcess_SocketDisconnect(SegMessage message)
        {
            // Neither connection handler reads the payload.
            _pGpsBusinessSink.OnSocketDisconnect();
            return true;
        }

        private bool MessageProcess_GPSCommandResponse(SegMessage message)
        {
            GPSCommandResponseBusinessData commandResponse = message.Message as GPSCommandResponseBusinessData;

            // A null payload is handled inside OnGPSCommandResponse, which then does nothing.
            OnGPSCommandResponse(commandResponse);

            return true;
        }

        private bool MessageProcess_GPSTrackingStatusChange(SegMessage message)
        {
            GPSTrackingStatusChangeBusinessData businessData = message.Message as GPSTrackingStatusChangeBusinessData;
            // The cancel-all flag, radio GUID, track line flag and track line colour are passed
            // unchanged.
            _pGpsBusinessSink.OnGPSTrackingStatusChange(businessData.IsCancelAll, businessData.RadioGuid, businessData.IsTrackLine, businessData.TrackLineColor);

            return true;
        }

        private bool MessageProcess_LanguageChange(SegMessage message)
        {
            // No payload is read; the sink only gets the signal.
            _pGpsBusinessSink.OnLanguageChange();
            return true;
        }

        private bool MessageProcess_MapObjectToGps(SegMessage message)
        {
            MapObjectToGpsExpend mapObjectToGpsExpend = message.Message as MapObjectToGpsExpend;
            // Only the plugin name from the payload reaches the sink.
            _pGpsBusinessSink.OnMapObjectExpand(mapObjectToGpsExpend.MapObjectPluginName);
            return true;
        }

        private bool MessageProcess_POIMapCenter(SegMessage message)
        {
            PointMapCenter pExpend = message.Message as PointMapCenter;
            if (pExpend != null)
            {
                // The point GUID, type, operation and centre flag pass through unchanged.
                _pGpsBusinessSink.OnPointMapCenter(pExpend.PointGuid, pExpend.PointType, pExpend.PointOperate, pExpend.IsCenter);
            }
            return true;
        }

        private bool MessageProcess_PatrolLocationMapCenter(SegMessage message)
        {
            PatrolLineLocationMapCenter patrol = message.Message as PatrolLineLocationMapCenter;
            if (patrol != null)
            {
                // The whole payload object is passed to the sink, where the other handlers unpack
                // single fields.
                _pGpsBusinessSink.OnPatrolLocationMapCenter(patrol);
            }
            return true;
        }

        private bool MessageProcess_SwitchPlugin(SegMessage message)
        {
            SwitchPluginBusinessData switchPluginBusinessData = message.Message as SwitchPluginBusinessData;
            // Only plugin sort number 2 triggers the switch.
            if (switchPluginBusinessData != null && switchPluginBusinessData.pluginSortNum == 2)
            {
                // Any other sort number, or a payload of another type, leaves the sink untouched.
                _pGpsBusinessSink.OnSwitchPlugin();
            }
            return true;
        }
    }
}

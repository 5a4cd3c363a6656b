/*
 * Connects the alarm region plugin to the business center and forwards processed changes to the
 * rule UI control. The constructor makes itself the sink of a new processor, registers that
 * processor and a protocol stack with the BusinessCenter singleton, and immediately requests the
 * region and rule lists; the finalizer unregisters both. UI calls are skipped while no
 * ShowRuleControl is set, so changes arriving earlier only reach the shared lists the processor
 * keeps. Geofencing query replies are matched to the latest request by command GUID.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;

namespace AlarmRegionPlugin
{
    public class AlarmRegionBusinessSink : IAlarmRegionBusinessSink
    {
        private IBusinessCenter _pBusinessCenter;
        private ShowRuleControl _showRuleControl;
        /// <summary>
        /// Created per sink instance and linked back to this object in the constructor.
        /// </summary>
        private AlarmRegionBusinessProcessor _pAlarmRegionProcessor = new AlarmRegionBusinessProcessor();
        private AlarmRegionBusinessStack _pAlarmRegionStack = new AlarmRegionBusinessStack();
        private object _lock = new object();
        private string _geofencingRequestGuid = string.Empty;

        public AlarmRegionBusinessSink()
        {
            // Setting the sink first means it is already in place when the processor is
            // registered.
            _pAlarmRegionProcessor.SetHistoryBusinessSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProcessor(_pAlarmRegionProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pAlarmRegionStack);

            InitAlaramRegionRequery();
        }

        ~AlarmRegionBusinessSink()
        {
            _pBusinessCenter.UnRegisterProcessor(_pAlarmRegionProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_pAlarmRegionStack);
        }
        
        private void InitAlaramRegionRequery()
        {
            RegionListRequestData regionListRequestData = new RegionListRequestData();
            regionListRequestData.SetCommandGUID(GlobalCommandName.GUID);
            regionListRequestData.SetCommandName("Region List Request");
            // Both requests are sent from the constructor, so loading starts as soon as the sink
            // exists.
            _pBusinessCenter.SendBusinessData(regionListRequestData, 0); 

            RuleListRequestData ruleListRequestData = new RuleListRequestData();
            ruleListRequestData.SetCommandGUID(GlobalCommandName.GUID);
            ruleListRequestData.SetCommandName("Rule List Request");
            _pBusinessCenter.SendBusinessData(ruleListRequestData, 0);
        }

        public void OnGeofencingAlarmListRequest()
        {
            GeofencingAlarmListRequest alarmListRequest = new GeofencingAlarmListRequest();
            // The GUID is read once and used for the command, the stored field and EquipmentList
            // alike, so all three agree.
            _geofencingRequestGuid = GlobalCommandName.GUID;
            alarmListRequest.SetCommandGUID(_geofencingRequestGuid);
            alarmListRequest.SetCommandName("Geofencing Alarm List Request");
            // GeofencingAlarmQueryResponse accepts only replies carrying this latest GUID; a reply
            // to an older request is then ignored.
            EquipmentList.GetIntance.GeoAlarmListRequestGuid = _geofencingRequestGuid;
            _pBusinessCenter.SendBusinessData(alarmListRequest,0);
        }

        public void SetRuleControl(ShowRuleControl showRuleControl)
        {
            _showRuleControl = showRuleControl;
        }

        public void RefreshRegion()
        {
            // Exceptions from the control's reload are swallowed so a UI failure does not
            // propagate back into message handling.
            try
            {
                if (_showRuleControl != null)
                {
                    _showRuleControl.InitRegionData();
                }
            }
            catch (Exception e)
            {
            }
        }

        //-------------------For Editor----------------//
        public void AddRegion(BusinessCenter.RegionInfo regionInfo)
        {
            if (_showRuleControl != null)
            {
                if (regionInfo != null)
                {
                    _showRuleControl.AddRegionInfo(regionInfo);
                }
            }
        }

        public void UpdateRegion(string regionGuid, string regionName, int iColor, string des)
        {
            if (_showRuleControl != null)
            {
                // Null or empty GUIDs are skipped here, though the processor has already applied
                // the change to AlarmRegionList.
                if (!string.IsNullOrEmpty(regionGuid))
                {
                    _showRuleControl.UpdateRegionInfo(regionGuid, regionName, iColor, des);
                }
            }
        }

        public void DeleteRegion(string regionGuid)
        {
            if (_showRuleControl != null)
            {
                if (!string.IsNullOrEmpty(regionGuid))
                {
                    _showRuleControl.DeleteRegionInfo(regionGuid);
                }
            }
        }

        public void DrawRegionPoints(string points)
        {
            if (_showRuleControl != null)
            {
                // An empty or null points string is not forwarded to the control.
                if (!string.IsNullOrEmpty(points))
                {
                    _showRuleControl.DrawRegionPoints(points);
                }
            }
        }

        public void OnRuleListEidtAcknowledge(bool bSuccess)
        {
            if (_showRuleControl != null)
            {
                _showRuleControl.SetEditRuleSuccess(bSuccess);
            }
        }

        public void OnRegionEditAcknowledge(bool bSuccess, string regionName)
        {
        }

        public void GeofencingAlarmQueryResponse(string cmdGuid, ReceiveAlarmDataList alarmDataList)
        {
            try
            {
                // A reply whose GUID differs from the last request is dropped. A null cmdGuid or
                // alarmDataList throws, and the empty catch discards it.
                if (cmdGuid.Equals(_geofencingRequestGuid))
                {
                    List<AlarmInfo> alarmInfos = alarmDataList.reportQueryStruct;
                    foreach (AlarmInfo alarmInfo in alarmInfos)
                    {
                        string alarmId = alarmInfo.RadioId;
                        int id = 0;
                        // TryParse leaves id at 0 when RadioId is not a number, so the lookup is
                        // then made for radio 0.
                        int.TryParse(alarmId, out id);
                        IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(id);
                        if(pRadio != null)
                        {
                            // Radios in the reply are only set to alarmed; radios not listed keep
                            // whatever status they had.
                            pRadio.SetStatus("GenAlarm",1);
                        }
                    }
                }
            }
            catch
            { 
            }
        }

          public void OnLanguageChange()
        {
            // Exceptions from the control's language update are swallowed, as in RefreshRegion.
            try
            {
                if (_showRuleControl != null)
                {
                  _showRuleControl.OnLanguageChange();
                }
            }
            catch (Exception e)
            {
            }
        }

    }

}

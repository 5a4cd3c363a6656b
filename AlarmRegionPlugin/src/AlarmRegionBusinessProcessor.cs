/*
 * Turns business data pushed by the business center into queued messages and, when the queue calls
 * back, dispatches each message by command name to a handler. Region and rule handlers first
 * update the shared AlarmRegionList singleton and then forward the change to the
 * IAlarmRegionBusinessSink. The geofencing alarm report handler instead sets a radio's status
 * through EquipmentList. The sink must be set through SetHistoryBusinessSink before messages
 * arrive, because most handlers call it without a null check. Any exception that causes is caught
 * and printed in OnMessageProcess.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;
using BasicDataContainer;

namespace AlarmRegionPlugin
{
    public class AlarmRegionBusinessProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Stays null until SetHistoryBusinessSink is called.
        /// </summary>
        private IAlarmRegionBusinessSink _pAlarmRegionSink;
        /// <summary>
        /// Filled once in the constructor and only read afterwards; OnMessageProcess ignores the
        /// handlers' bool results.
        /// </summary>
        private Dictionary<string, Func<SegMessage, bool>> _messageProcessorList =
            new Dictionary<string, Func<SegMessage, bool>>();

        public AlarmRegionBusinessProcessor()
        {
            // Dictionary.Add throws on a duplicate key, so every name here must be unique. A
            // command whose name does not match a key exactly, spelling included, is silently
            // ignored.
            _messageProcessorList.Add("Region List Response", MessageProcess_RegionListResponse);
            _messageProcessorList.Add("Rule List Response", MessageProcess_RuleListResponse);
            _messageProcessorList.Add("Update Rule List Request", MessageProcess_UpdateRuleListRequest);
            _messageProcessorList.Add("Add Region", MessageProcess_AddRegion);
            _messageProcessorList.Add("Delete Region", MessageProcess_DeleteRegion);
            _messageProcessorList.Add("Update Region", MessageProcess_UpdateRegion);
            _messageProcessorList.Add("DrawRegionPoints", MessageProcess_DrawRegionPoints);
            _messageProcessorList.Add("Rule List Eidt Acknowledge", MessageProcess_RuleListEidtAcknowledge);
            _messageProcessorList.Add("Geofencing Alarm Query Response", MessageProcess_GeofencingAlarmQueryResponse);
            _messageProcessorList.Add("Geofencing Alarm Report", MessageProcess_GeofencingAlarmReport);
            _messageProcessorList.Add("ReReceiveDataFinish", MessageProcess_ReReceiveDataFinish);
            _messageProcessorList.Add("LanguageChange", MessageProcess_LanguageChange);
        }

        public void SetHistoryBusinessSink(IAlarmRegionBusinessSink pSink)
        {
            _pAlarmRegionSink = pSink;
        }

        // 收到业务处理中心推送过来的消息回调
        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is dropped; otherwise the data is wrapped with its command name and queued
            // on the MessageProcesser singleton with this object as target, so the handler runs
            // when the queue calls OnMessageProcess.
            if (pData != null)
            {
                string strMsgName = pData.GetCommandName();
                SegMessage message = new SegMessage(strMsgName, pData);
                MessageProcesser.GetInstance.PushMessage(this, message, false);
            }
        }

        /// <summary>
        /// Unknown command names fall through without action. A handler exception, such as from a
        /// null sink or a failed parse, is caught and only its message is printed, so later
        /// messages are still handled.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                string strMsgName = message.CommandName;
                if (_messageProcessorList.ContainsKey(strMsgName))
                {
                    Func<SegMessage, bool> messageShow = _messageProcessorList[strMsgName];
                    messageShow(message);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// A region list can arrive in several pieces: each piece is appended, and the sink
        /// refreshes only on the piece marked LastPiece, so the UI reloads once from the complete
        /// list.
        /// </summary>
        private bool MessageProcess_RegionListResponse(SegMessage message)
        {
            RegionListResponseData pData = message.Message as RegionListResponseData;
            if (pData != null)
            {
                List<RegionInfo> regionInfoList = pData.GetRegionInfoList();
                foreach (RegionInfo regionInfo in regionInfoList)
                {
                    AlarmRegionList.GetInstance.AppendRegionInfo(regionInfo);
                }

                if (pData.LastPiece == true)
                {
                    _pAlarmRegionSink.RefreshRegion();
                }
            }

            return true;
        }

        /// <summary>
        /// Appends without clearing, so rules from repeated responses accumulate, unlike
        /// MessageProcess_UpdateRuleListRequest.
        /// </summary>
        private bool MessageProcess_RuleListResponse(SegMessage message)
        {
            RuleListResponseData pData = message.Message as RuleListResponseData;
            if (pData != null)
            {
                List<RuleInfo> ruleInfoList = pData.GetRuleInfoList();
                foreach (RuleInfo ruleInfo in ruleInfoList)
                {
                    AlarmRegionList.GetInstance.AppendRuleInfo(ruleInfo);
                }
            }

            return true;
        }

        private bool MessageProcess_UpdateRuleListRequest(SegMessage message)
        {
            UpdateRuleListRequestData updateRuleListRequestData = message.Message as UpdateRuleListRequestData;
            if (updateRuleListRequestData != null)
            {
                // Clearing first makes this a full replacement; an empty incoming list leaves no
                // stored rules.
                AlarmRegionList.GetInstance.ClearRuleInfo();
                List<RuleInfo> ruleInfoList = updateRuleListRequestData.GetRuleInfoList();
                foreach (RuleInfo ruleInfo in ruleInfoList)
                {
                    AlarmRegionList.GetInstance.AppendRuleInfo(ruleInfo);
                }
            }

            return true;
        }

        private bool MessageProcess_AddRegion(SegMessage message)
        {
            AddRegionData data = message.Message as AddRegionData;
            if (data != null)
            {
                RegionInfo regionInfo = data.RegionInfo;
                string strRegionGUID = regionInfo.RegionGUID;
                // The shared list is updated before the sink, so it already holds the region when
                // the UI is told.
                AlarmRegionList.GetInstance.AppendRegionInfo(strRegionGUID ,regionInfo);
                _pAlarmRegionSink.AddRegion(regionInfo);
            }
            return true;
        }

        private bool MessageProcess_DeleteRegion(SegMessage message)
        {
            DeleteRegionData data = message.Message as DeleteRegionData;
            if (data != null)
            {
                String strGUID = data.RegionGUID;
                // The list is updated even when the sink ignores a null or empty GUID.
                AlarmRegionList.GetInstance.DeleteRegionByRegionGuid(strGUID);
                _pAlarmRegionSink.DeleteRegion(strGUID);
            }
            return true;
        }

        private bool MessageProcess_UpdateRegion(SegMessage message)
        {
            UpdateRegionData data = message.Message as UpdateRegionData;
            if (data != null)
            {
                String regionGUID = data.RegionGUID;
                String regionName = data.RegionName;
                int iColor = data.Color;
                String des = data.Description;
                AlarmRegionList.GetInstance.UpdateRegion(regionGUID, regionName, iColor, des);
                _pAlarmRegionSink.UpdateRegion(regionGUID, regionName, iColor, des);
            }
            return true;
        }

        private bool MessageProcess_DrawRegionPoints(SegMessage message)
        {
            DrawRegionPointsBusiness data = message.Message as DrawRegionPointsBusiness;
            if (data != null)
            {
                _pAlarmRegionSink.DrawRegionPoints(data.RegionPoints);
            }
           
            return true;
        }

        private bool MessageProcess_RuleListEidtAcknowledge(SegMessage message)
        {
            RuleListEidtAcknowledgeData data = message.Message as RuleListEidtAcknowledgeData;
            if (data != null)
            {
                _pAlarmRegionSink.OnRuleListEidtAcknowledge(data.Result);
            }

            return true;
        }

        private bool MessageProcess_GeofencingAlarmQueryResponse(SegMessage message)
        {
            ReportBusinessData data = message.Message as ReportBusinessData;
            if (data != null)
            {
                // If ReportData is not a ReceiveAlarmDataList, alarmInfos is null but is still
                // passed on with the command GUID.
                ReceiveAlarmDataList alarmInfos = data.ReportData as ReceiveAlarmDataList;
                _pAlarmRegionSink.GeofencingAlarmQueryResponse(data.GetCommandGUID(),alarmInfos);
            }

            return true;
        }

        private bool MessageProcess_GeofencingAlarmReport(SegMessage message)
        {
            GeofencingAlarmReportData data = message.Message as GeofencingAlarmReportData;
            // The payload is not type-checked here, and int.Parse throws on a RadioID that is not
            // a decimal integer; either failure ends in OnMessageProcess's catch.
            IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(data.RadioID));
            if (pRadio != null)
            {
                // True sets GenAlarm to 1 and false to 0, so a report can raise or clear the
                // alarm.
                int iVar = data.IsAlarm ? 1 : 0;
                pRadio.SetStatus("GenAlarm",iVar);
            }
            return true;
        }

        private bool MessageProcess_ReReceiveDataFinish(SegMessage message)
        {
            // A fresh geofencing alarm list request is sent whenever this message arrives.
            _pAlarmRegionSink.OnGeofencingAlarmListRequest();
            return true;
        }

        private bool MessageProcess_LanguageChange(SegMessage message)
        {
            _pAlarmRegionSink.OnLanguageChange();
            return true;
        }
    }
}

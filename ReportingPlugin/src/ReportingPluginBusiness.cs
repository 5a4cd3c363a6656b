/*
 * Builds report query, record playback and cancel requests from caller arguments and sends them
 * through the business center. It also routes incoming replies and client events to a sink by
 * command name. Each query method fills a new request, stamps a command name and usually a
 * caller-supplied GUID, and calls SendData, which does nothing until SetBusinessCenter has stored
 * a center. Incoming data enters through ProcessBusinessData, is wrapped as a SegMessage and
 * queued on MessageProcesser; OnMessageProcess then switches on the command name and calls the
 * matching sink method. The sink must be set before replies arrive, and record playback shares the
 * stored _guid between the request and its ready confirmation.
 */
using BusinessCenter;
using System;
using MessageCenter;
using BasicDataContainer;
using ClientConfig;
using System.Collections.Generic;

namespace ReportingPlugin
{
    /// <summary>
    /// Acts as the business processor for outgoing requests and as the message processor for
    /// decoded replies, and exposes the query methods through IReportingPluginBusiness.
    /// </summary>
    public class ReportingPluginBusiness : IBusinessProcessor, IMessageProcess, IReportingPluginBusiness
    {
        private const int CODE_REPORTING_MESSAGELIST = 36517;
        /// <summary>
        /// GUID of the latest playback request, written by CMEDIARecordReq and reused by
        /// CMEDIARecordConfirm; it is empty until a playback request is made and is overwritten by
        /// each new one.
        /// </summary>
        string _guid = string.Empty;

        #region 日志记录查询
        /// <summary>
        /// Sends a count-only log query; replies named "Log Record Count Query Response" are
        /// forwarded to the sink's LogRecordCountQueryResponse with their GUID, result text and
        /// count.
        /// </summary>
        public void LogRecordCountQuery(uint moduleType, uint messageType, DateTime startTime, DateTime endTime, string senderID,
                                   string receiverID, string senderAlias, string receiverAlias, string guid, string keyWord = "")
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.ModuleType = moduleType;
            request.MessageType = messageType;
            // Formatting to whole seconds and parsing back drops any fraction, so 14:05:30.750 is
            // sent as 14:05:30, and the parsed value has Kind Unspecified; every time field in
            // this class goes through the same round trip.
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SenderID = senderID;
            request.TargetID = receiverID;
            request.SenderAlias = string.Empty;
            request.ReceiverAlias = string.Empty;
            // The command name selects the builder registered under the same string in the
            // protocol stack's send table, so it must match that key exactly.
            request.SetCommandName("Log Record Count Query");
            request.SetCommandGUID(guid);
            // The keyword is copied even when empty, unlike the paged query below.
            request.KeyWord = keyWord;
            SendData(request, 0);
        }

        /// <summary>
        /// Paged form of the log query; CountOfPage and PageIndex are passed through unchanged with
        /// no range check, and list replies may arrive in several pieces marked by a last-piece
        /// flag.
        /// </summary>
        public void LogRecordQuery(uint moduleType, uint messageType, DateTime startTime, DateTime endTime, string senderID,
                                   string receiverID, string senderAlias, string receiverAlias, int countOfPage, int pageIndex, string guid, string keyWord = "")
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.ModuleType = moduleType;
            request.MessageType = messageType;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SenderID = senderID;
            request.TargetID = receiverID;
            request.SenderAlias = string.Empty;
            request.ReceiverAlias = string.Empty;
            request.CountOfPage = countOfPage;
            request.PageIndex = pageIndex;
            request.SetCommandName("Log Record Query");
            request.SetCommandGUID(guid);
            // A null or empty keyword leaves KeyWord at the request's default instead of sending
            // an empty string.
            if (!string.IsNullOrEmpty(keyWord))
            {
                request.KeyWord = keyWord;
            }
            SendData(request, 0);
        }
        #endregion

        #region 电子围栏报警查询
        // 电子围栏查询（按模式，按时间）
        public void GeofencingAlarmCountQuery(uint AlarmType, string senderID, DateTime startTime, DateTime endTime, string guid)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            // The alarm type travels in the ModuleType field; no message type, target or keyword
            // is set for geofence queries.
            request.ModuleType = AlarmType;
            request.SenderID = senderID;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SetCommandName("Geofencing Alarm Count Query");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }

        public void GeofencingAlarmQuery(uint AlarmType, string senderID, DateTime startTime, DateTime endTime, int countOfPage, int pageIndex, string guid)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.ModuleType = AlarmType;
            request.SenderID = senderID;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SenderAlias = string.Empty;
            request.ReceiverAlias = string.Empty;
            request.CountOfPage = countOfPage;
            request.PageIndex = pageIndex;
            request.SetCommandName("Geofencing Alarm Query");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }
        #endregion

        #region 紧急报警查询
        /// <summary>
        /// Counts emergency alarms for one sender; the emergency state travels in the MessageType
        /// field.
        /// </summary>
        public void EmergencyAlarmCountQuery(string senderID, uint emgState, DateTime startTime, DateTime endTime, string guid)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.SenderID = senderID;
            request.MessageType = emgState;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SetCommandName("Emergency Alarm Count Query");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }

        public void EmergencyAlarmQuery( string senderID, uint emgState, DateTime startTime, DateTime endTime, int countOfPage, int pageIndex, string guid)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            // Clearing this shared flag lets "Emergency Alarm List" replies pass the filter in
            // OnMessageProcess, which drops lists while IsAlarmQuery is true.
            AppConfig.GetInstance.IsAlarmQuery = false;
            request.SenderID = senderID;
            request.MessageType = emgState;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SenderAlias = string.Empty;
            request.ReceiverAlias = string.Empty;
            request.CountOfPage = countOfPage;
            request.PageIndex = pageIndex;
            request.SetCommandName("Emergency Alarm Query");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }
        #endregion

        #region 联系人录音统计报表
        /// <summary>
        /// This method and the three report-list methods below set no command name or GUID before
        /// sending, unlike the log and alarm queries above.
        /// </summary>
        public void CREPORTCall2ListQuery(DateTime startTime, DateTime endTime, uint callerID, uint calledID, uint callType, string callerAlias, string calledAlias, string masterSN, string masterAlias, string username)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.CallerID = callerID;
            request.CalledID = calledID;
            request.CallType = callType;
            request.CallerAlias = callerAlias;
            request.CalledAlias = calledAlias;
            request.MasterSN = masterSN;
            request.MasterAlias = masterAlias;
            request.Username = username;
            SendData(request, 0);
        }
        #endregion

        #region 终端日志统计报表
        public void CREPORTDeviceRRSListQuery(DateTime startTime, DateTime endTime, uint deviceID )
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.DeviceID = deviceID;
            SendData(request, 0);
        }
        #endregion

        #region 终端报警统计报表
        /// <summary>
        /// The alarm type is passed as a string here, not as the uint used by the geofence queries.
        /// </summary>
        public void CREPORTDeviceAlarmListQuery(string alarmtype, uint deviceID, DateTime startTime, DateTime endTime)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.Alarmtype = alarmtype;
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.DeviceID = deviceID;
            SendData(request, 0);
        }
        #endregion

        #region 终端紧急呼叫统计报表
        public void CREPORTDeviceEmgListQuery(DateTime startTime, DateTime endTime,  uint deviceID)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.DeviceID = deviceID;
            SendData(request, 0);
        }
        #endregion

        #region 录音回放业务
        public void CMEDIARecordReq(string guid, string FileID, string Filename)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            // int.Parse throws on a null or non-numeric FileID, so in that case nothing is sent
            // and the exception reaches the caller.
            request.FileID = int.Parse(FileID);
            request.FileName = Filename;
            request.SetCommandName("Record playback Request");
            request.SetCommandGUID(guid);
            // The GUID is read back from the request and kept so CMEDIARecordConfirm can send its
            // command under the same GUID.
            _guid = request.GetCommandGUID();
            SendData(request, 0);
        }

        /// <summary>
        /// Must follow CMEDIARecordReq, because it reuses _guid from that call; without it the
        /// command carries an empty GUID. Only the session number is sent.
        /// </summary>
        public void CMEDIARecordConfirm(int SessionID, uint Result)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();

            request.SessionID = SessionID;
            request.SetCommandName("Record Playback Ready");
            request.SetCommandGUID(_guid);
            SendData(request, 0);
        }
        /// <summary>
        /// Sends a cancel for the given GUID and leaves _guid untouched.
        /// </summary>
        public void SendCancelCommand(string guid)
        {
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.SetCommandName("Cancel Command");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }
        #endregion

        #region 超速报警信息查询
        /// <summary>
        /// Over-speed queries use their own request types, name the radio through RadioID and
        /// attach the logged-in user's GUID read from EquipmentList at send time.
        /// </summary>
        public void OverSpeedAlarmPageQuery(string alarmStatus, string senderID, DateTime startTime, DateTime endTime, int countOfPage, int pageIndex, string guid)
        {
            OverSpeedAlarmByPageRequest request = new OverSpeedAlarmByPageRequest();
            request.AlarmStatus = alarmStatus;
            request.RadioID = senderID;
            request.UserGUID = EquipmentList.GetIntance.UserAccountInfo.GetUserGUID();
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.CountOfPage = countOfPage;
            request.PageIndex = pageIndex;
            request.SetCommandName("Query Over Speed Alarm By Page Request");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }

        /// <summary>
        /// Count form of the over-speed query; its reply is read from OverSpeedAlarmCountResponse's
        /// Result property rather than GetResult.
        /// </summary>
        public void OverSpeedAlarmCountQuery(string alarmStatus, string senderID, DateTime startTime, DateTime endTime, string guid)
        {
            OverSpeedAlarmCountRequest request = new OverSpeedAlarmCountRequest();
            request.AlarmStatus = alarmStatus;
            request.RadioID = senderID;
            request.UserGUID = EquipmentList.GetIntance.UserAccountInfo.GetUserGUID();
            request.StartTime = DateTime.Parse(startTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.EndTime = DateTime.Parse(endTime.ToString("yyyy-MM-dd HH:mm:ss"));
            request.SetCommandName("Query Over Speed Alarm Count Request");
            request.SetCommandGUID(guid);
            SendData(request, 0);
        }
        #endregion

        /// <summary>
        /// Dispatches one queued message: each case casts the payload to the type built for that
        /// command name and returns early when the cast fails, so a mismatched payload is ignored.
        /// Any exception, including one from calling an unset _pSink, is caught and written to the
        /// log under "ReportingPlugin"; unknown command names do nothing.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                switch (message.CommandName)
                {
                    case "Log Record Count Query Response":
                        {
                            // Count replies arrive as ReportingPluginBusinessRequest objects
                            // carrying the GUID, result text and RecordCount set by the protocol
                            // stack's Parser.
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            _pSink.LogRecordCountQueryResponse(data.GetCommandGUID(), data.GetResult(), data.RecordCount);
                            break;
                        }
                    case "Log Record Query Response":
                        {
                            var reportBusinessData = message.Message as ReportBusinessData;
                            if (reportBusinessData == null) return;
                            // If ReportData is not a ReceiveTMDataList the cast yields null, and
                            // that null is passed to the sink along with the GUID and last-piece
                            // flag.
                            var receiveTMDataList = reportBusinessData.ReportData as ReceiveTMDataList;
                            _pSink.LogRecordQueryResponse(reportBusinessData.GetCommandGUID(), receiveTMDataList, reportBusinessData.GetIsLastPiece());
                            break;
                        }
                    case "Geofencing Alarm Count Query Response":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            _pSink.GeofencingAlarmCountQueryResponse(data.GetCommandGUID(), data.GetResult(), data.RecordCount);
                            break;
                        }
                    case "Geofencing Alarm Query Response":
                        {
                            var reportBusinessData = message.Message as ReportBusinessData;
                            if (reportBusinessData == null) return;
                            var receiveAlarmDataList = reportBusinessData.ReportData as ReceiveAlarmDataList;
                            _pSink.GeofencingAlarmQueryResponse(reportBusinessData.GetCommandGUID(), receiveAlarmDataList, reportBusinessData.GetIsLastPiece());
                            break;
                        }
                    case "Query Over Speed Alarm Count Response":
                        {
                            var data = message.Message as OverSpeedAlarmCountResponse;
                            if (data == null) return;
                            _pSink.OverSpeedAlarmCountQueryResponse(data.GetCommandGUID(), data.Result, data.RecordCount);
                            break;
                        }
                    case "Query Over Speed Alarm Response":
                        {
                            var request = message.Message as OverSpeedAlarmListResponse;
                            if (request == null) return;
                            // The list and its last-piece flag come from the response object
                            // itself rather than from a ReportBusinessData wrapper.
                            var overSpeedlist = request.GetOverSpeedAlarmInfoList;
                            _pSink.OverSpeedAlarmPageQueryResponse(request.GetCommandGUID(),
                                                                    overSpeedlist,
                                                                    request.IsLastPiece);
                            break;
                        }
                    case "Emergency Alarm Count Query Response":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            _pSink.EmergencyAlarmCountQueryResponse(data.GetCommandGUID(), data.GetResult(), data.RecordCount);
                            break;
                        }
                    case "Emergency Alarm List":
                        {
                            var data = message.Message as EmgAlarmListData;
                            // Forwarded only when the GUID equals AppConfig.TempGUID and
                            // IsAlarmQuery is false; lists for any other GUID, or arriving while
                            // the flag is true, are dropped without notice.
                            if (data != null && data.GetCommandGUID().Equals(AppConfig.GetInstance.TempGUID) && !AppConfig.GetInstance.IsAlarmQuery)
                            {
                                var receiveEmgAlarmList = data.GetEmgAlarmList();
                                _pSink.EmergencyAlarmList(data.GetCommandGUID(), receiveEmgAlarmList, data.LastPiece);
                            }
                            break;
                        }
                    case "Record playback Response":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            // The playback reply carries the session number plus the sending RTP
                            // port and IP address parsed by the protocol stack, along with the
                            // result and a voice gain level.
                            _pSink.Media_Record_ACK(data.GetCommandGUID(), data.GetResult(), data.SessionID, data.Port, data.IP, data.VocGainLevel);
                            break;
                        }
                    case "Record Playback End":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            // The end notice is matched by session number, not by GUID.
                            _pSink.Media_RecordTransEnd(data.SessionID, data.GetResult());
                            break;
                        }
                    case "ReportQueryCondition":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            _pSink.ReportQueryCondition(data);
                            break;
                        }
                    case "ReportQueryType":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            _pSink.ReportQuerySelect(data);
                            break;
                        }
                    case "HaveReConnectionEvent":
                        {
                            var data = message.Message as ReportingPluginBusinessRequest;
                            if (data == null) return;
                            // Passes only the connection state to the sink.
                            _pSink.HaveReConnectionEvent(data.IsConnected);
                            break;
                        }

                    case "LanguageChange":
                        {
                            // No payload is read; the sink is only told that the language changed.
                            _pSink.OnLanguageChange();
                            break;
                        }
                    case "ReportExportFinished":
                        _pSink.StopExportExcel();
                        break;
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Receiver of all decoded results and events; it is null until
        /// SetIReportingPluginBusinessSink is called.
        /// </summary>
        private IReportingPluginBusinessSink _pSink;
        public void SetIReportingPluginBusinessSink(IReportingPluginBusinessSink pSink)
        {
            _pSink = pSink;
        }

        #region IBusinessProcessor 成员
        private IBusinessCenter _pCenter;

        /// <summary>
        /// Drops the data when no business center has been set. Every caller in this class passes
        /// socket type 0.
        /// </summary>
        public void SendData(IBusinessData pObj,int socketTpye)
        {
            if (_pCenter != null)
                this._pCenter.SendBusinessData(pObj,socketTpye);
        }

        /// <summary>
        /// Wraps data from the business center in a SegMessage keyed by its command name and queues
        /// it with this instance as the processor; null data is ignored.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData != null)
            {
                string msgIid = pData.GetCommandName();
                SegMessage msg = new SegMessage(msgIid, pData);
                MessageProcesser.GetInstance.PushMessage(this, msg, false);
            }
        }

        public void SetBusinessCenter(IBusinessCenter pCenter)
        {
            // Must be called before any query method, since SendData sends nothing while this
            // field is null.
            _pCenter = pCenter;
        }
        #endregion
    }
}

/*
 * Receives log-related business data and hands it to the log sink on the message thread.
 * ProcessBusinessData wraps each item in a SegMessage and queues it on MessageProcesser with this
 * object as handler. OnMessageProcess later receives it and dispatches by command name to the
 * ILogEventSink set through SetLogEventSink. Query responses are accepted only when their command
 * GUID equals the one stored by SetQueryLogCmdGuid, which the sink sets just before it sends each
 * query. The sink must be set before messages arrive; otherwise the dereference throws, and the
 * catch block prints the error and drops the message.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;

namespace LogEventPlugin
{
    public class LogEventProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Every dispatching case dereferences this without a null check, so it must be assigned
        /// before the first message is processed.
        /// </summary>
        private ILogEventSink _pLogEventSink;
        /// <summary>
        /// Holds the GUID of the most recent log query; responses carrying any other GUID are
        /// ignored.
        /// </summary>
        private string _StartQueryLogGuid = string.Empty;

        public LogEventProcessor()
        {
        }

        public void SetLogEventSink(ILogEventSink pSink)
        {
            _pLogEventSink = pSink;
        }

        public void SetQueryLogCmdGuid(string guid)
        {
            _StartQueryLogGuid = guid;
        }

        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is dropped before queuing, so OnMessageProcess never sees a message built
            // from null.
            if (pData == null)
            {
                return;
            }

            string commandName = pData.GetCommandName();

            SegMessage message = new SegMessage(commandName, pData);
            MessageProcesser.GetInstance.PushMessage(this, message, false);
        }

        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                // Names that match no case fall through to default and are ignored.
                switch (message.CommandName)
                {
                    // 1.Add Event Log
                    case "Add Event Log":
                        LogEventBusinessData logEventData = message.Message as LogEventBusinessData;
                        if (logEventData != null)
                        {
                            _pLogEventSink.OnAddLogEvent(logEventData);
                        }
                        break;

                    case "LogEventViewFold":
                        LogEventViewFoldBusinessData viewFold = message.Message as LogEventViewFoldBusinessData;
                        // The fold is applied only when the message comes from the main view
                        // (IsMain); other fold messages are ignored.
                        if (viewFold != null && viewFold.IsMain)
                        {
                            _pLogEventSink.OnLogEventViewFold();
                        }
                        break;

                    case "MainInitSuccess":
                        // The stored GUID is cleared first, then the sink's query stores a fresh
                        // GUID before sending. A response to an older query then fails the GUID
                        // match below.
                        _StartQueryLogGuid = string.Empty;
                        _pLogEventSink.OnLogRecordQuery(true);
                        break;

                    // 2.Log Record Query Response
                    case "Log Record Query Response":
                        ReportBusinessData business = message.Message as ReportBusinessData;
                        // A null command GUID makes Equals throw; the outer catch logs it and the
                        // response is discarded.
                        if (business != null && business.GetCommandGUID().Equals(_StartQueryLogGuid))
                        {
                            ReceiveTMDataList recTMList = business.ReportData as ReceiveTMDataList;
                            if (recTMList != null)
                            {
                                List<TextMsgInfo> msgInfoList = recTMList.reportQueryStruct;
                                _pLogEventSink.OnLogRecordQueryResponse(msgInfoList);
                            }
                        }
                        break;

                    // 3.Intercom Disconnected Notify
                    case "SocketDisconnect":
                        _pLogEventSink.OnSocketDisconnect();
                        break;

                    // 4.Connect Server Success
                    case "ReReceiveDataFinish":
                        _pLogEventSink.OnSocketConnected();
                        break;

                    // 5.Change Language
                    case "LanguageChange":
                        _pLogEventSink.OnLanguageChange();
                        break;

                    // 6.Update log Response
                    case "Update Log Comment Response":
                        LogEventBusinessData logRec = message.Message as LogEventBusinessData;
                        if (logRec != null)
                        {
                            // A Result starting with "00" counts as success, e.g. "0001" succeeds
                            // and "0100" fails; a null Result throws and is caught below.
                            bool bSuccess = logRec.Result.StartsWith("00");
                            _pLogEventSink.OnUpdateLogCommentResponse(logRec.GetCommandGUID(), logRec.GUID, bSuccess);
                        }
                        break;

                    // 7. Update log
                    case "Update Log Comment":
                        LogEventBusinessData dataLogRec = message.Message as LogEventBusinessData;
                        if (dataLogRec != null)
                        {
                            _pLogEventSink.OnUpdateLogComment(dataLogRec.GUID, dataLogRec.CommentAuthor, dataLogRec.CommentText);
                        }
                        break;

                    //9.标准数据发送或者接收日志
                    case "TP StdStatus Report":
                        TelemeteryReponseBusinessData dataStdStatusLogRec = message.Message as TelemeteryReponseBusinessData;
                        if (dataStdStatusLogRec != null)
                        {
                            int nresult = -1;
                            // Only the first two characters of Result are parsed, and the report
                            // is logged only when they parse to 0. For example, "00..." is logged,
                            // "01..." is not, and a one-character Result leaves nresult at -1 and
                            // is skipped.
                            if (dataStdStatusLogRec.Result.Length >= 2 && !string.IsNullOrEmpty(dataStdStatusLogRec.Result.Substring(0, 2)))
                            {
                                int.TryParse(dataStdStatusLogRec.Result.Substring(0, 2), out nresult);
                            }
                            if(nresult == 0)
                            {
                                _pLogEventSink.OnTPStdStatusReportLog(dataStdStatusLogRec);
                            }
                        }
                        break;

                    //10.扩展数据发送或者接收日志
                    case "TP ExtStatus Report":
                        // Extended reports skip the result-code check and go to the same sink
                        // method as standard reports.
                        TelemeteryReponseBusinessData dataExtStatusLogRec = message.Message as TelemeteryReponseBusinessData;
                        if (dataExtStatusLogRec != null)
                        {
                            _pLogEventSink.OnTPStdStatusReportLog(dataExtStatusLogRec);
                        }
                        break;

                    case "Add Device":
                        BasicDataContainer.DeviceListBusinessData dataAed0 = message.Message as BasicDataContainer.DeviceListBusinessData;
                        if (dataAed0 != null)
                        {
                            List<BasicDataContainer.IDMRRadio> listRadioAed0 = dataAed0.GetDeviceList();
                            foreach (var radioAed0 in listRadioAed0)
                            {
                                // A radio is passed on only when its VIOList is non-null and
                                // non-empty; other radios in the same batch are skipped.
                                if (radioAed0.VIOList != null
                                    && radioAed0.VIOList.Count > 0)
                                {
                                    _pLogEventSink.OnDeviceAdd(radioAed0);
                                }
                            }
                        }
                        break;

                    case "Update Device":
                        BasicDataContainer.DeviceListBusinessData dataAedd = message.Message as BasicDataContainer.DeviceListBusinessData;
                        if (dataAedd != null)
                        {
                            List<BasicDataContainer.IDMRRadio> listRadioAedd = dataAedd.GetDeviceList();
                            foreach (var radioAedd in listRadioAedd)
                            {
                                // On update, a radio whose VIOList is null or empty is treated as
                                // removed and deleted by its radio ID string.
                                if (radioAedd.VIOList != null
                                    && radioAedd.VIOList.Count > 0)
                                {
                                    _pLogEventSink.OnDeviceUpdate(radioAedd);
                                }
                                else
                                {
                                    // 遥测任务删除
                                    _pLogEventSink.OnDeviceDelete(radioAedd.GetRadioID().ToString());
                                }
                            }
                        }
                        break;

                    case "Delete Device":
                        BasicDataContainer.DeviceListBusinessData dataAedddd = message.Message as BasicDataContainer.DeviceListBusinessData;
                        if (dataAedddd != null)
                        {
                            List<BasicDataContainer.IDMRRadio> listRadioAedd = dataAedddd.GetDeviceList();
                            foreach (var radioAedd in listRadioAedd)
                            {
                                // Every radio in the list is deleted by its formatted radio ID,
                                // whatever its VIOList holds.
                                _pLogEventSink.OnDeviceDelete(radioAedd.GetRadioID().ToString());
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception while handling one message is written to the console and
                // swallowed, ending handling of that message only.
                Console.WriteLine("LogEvent" + ex.Message);
            }
        }
    }
}

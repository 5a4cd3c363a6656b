/*
 * Connects the log panel to the log-event pipeline. The constructor creates a processor and
 * protocol stack, points the processor back at this sink and registers both with the
 * BusinessCenter singleton; the finalizer unregisters them. New log events that arrive before a
 * panel is attached are kept in a list under a lock, and SetLogEventControl moves them into the
 * panel. Other events are dropped while no panel is attached. For a log query, OnLogRecordQuery
 * stores the request GUID in the processor and sends the request. The matching response comes back
 * through OnLogRecordQueryResponse, which fills the panel and then calls SetDataTable.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using ClientConfig;
using MessageCenter;
using BasicDataContainer;

namespace LogEventPlugin
{
    public class LogEventSink : ILogEventSink
    {
        private IBusinessCenter _pBusinessCenter;
        private UCLogPanel _pLogPanel;
        /// <summary>
        /// Buffers events received while _pLogPanel is null; it is only accessed under _lock.
        /// </summary>
        private List<LogEventBusinessData> _pLogEventList;

        private LogEventProcessor _pLogEventProcessor = new LogEventProcessor();
        private LogEventProtocalStack _pLogEventProtocalStack = new LogEventProtocalStack();

        private object _lock = new object();

        public LogEventSink()
        {
            _pLogEventList = new List<LogEventBusinessData>();

            // 注册本插件的处理器
            _pLogEventProcessor.SetLogEventSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProcessor(_pLogEventProcessor);
            // 注册协议栈
            _pBusinessCenter.RegisterProtocalStack(_pLogEventProtocalStack);
        }

        /// <summary>
        /// Unregistration runs only when the garbage collector finalizes this object, so both
        /// handlers stay registered until then.
        /// </summary>
        ~LogEventSink()
        {
            // 取消注册本插件的处理器
            _pBusinessCenter.UnRegisterProcessor(_pLogEventProcessor);
            // 取消注册协议栈
            _pBusinessCenter.UnRegisterProtocalStack(_pLogEventProtocalStack);
        }

        #region ILogEventSink 成员
        public void SetLogEventControl(UCLogPanel logPanel)
        {
            _pLogPanel = logPanel;
            // Passing null detaches the panel but leaves the buffer as it is, so later events are
            // buffered again.
            if (_pLogPanel != null)
            {
                lock (_lock)
                {
                    foreach (LogEventBusinessData data in _pLogEventList)
                    {
                        // Buffered events are added with the same true flag as query results,
                        // while live events use false.
                        _pLogPanel.AddLogRecord(data, true);
                    }
                    _pLogEventList.Clear();
                }
            }
        }

        public void OnAddLogEvent(LogEventBusinessData logEventData)
        {
            // Events go straight to the panel once one is attached; otherwise they are queued
            // under the lock until SetLogEventControl flushes them.
            if (_pLogPanel != null)
            {
                _pLogPanel.AddLogRecord(logEventData, false);
            }
            else
            {
                lock (_lock)
                {
                    _pLogEventList.Add(logEventData);
                }
            }
        }

        public void OnUpdateLogCommentResponse(string cmdGuid, string logGuid, bool bSuccess)
        {
            if (_pLogPanel != null)
            {
                // Only the command GUID and success flag reach the panel; logGuid is not passed
                // on.
                _pLogPanel.SetLogInfo(cmdGuid, bSuccess);
            }
        }

        public void OnUpdateLogComment(string logGuid, string CommentAuthor, string CommentText)
        {
            if (_pLogPanel != null)
            {
                _pLogPanel.UpdateLogInfo(logGuid,CommentAuthor,CommentText);
            }
        }

        public void OnTPStdStatusReportLog(TelemeteryReponseBusinessData telemetryData)
        {
            if (_pLogPanel != null)
            {
                _pLogPanel.AddTPStdStatusReportInfo(telemetryData);
            }
        }

        public void OnLogEventViewFold()
        {
            if (_pLogPanel != null)
            {
                _pLogPanel.SetLogEventTitleFold();
            }
        }

        public void OnLogRecordQuery(bool isAddDispatcher)
        {
            try
            {
                // The page size of the query comes from the application configuration.
                int count = AppConfig.GetInstance.LogEventCount;

                // Start and end are set to the same fixed timestamp.
                DateTime startTime = System.DateTime.Parse("1971-01-01 01:01:01");

                 ReportingPluginBusinessRequest pom2Message = new ReportingPluginBusinessRequest();
                               
                pom2Message.ModuleType = 15u;
                pom2Message.MessageType = 0u;

                pom2Message.StartTime = startTime;
                pom2Message.EndTime = startTime;

                pom2Message.SenderID = string.Empty;
                pom2Message.TargetID = string.Empty;
                pom2Message.SenderAlias = string.Empty;
                pom2Message.ReceiverAlias = string.Empty;
                pom2Message.CountOfPage = count;
                // Only the first page, with count records, is requested.
                pom2Message.PageIndex = 1;

                pom2Message.SetCommandName("Log Record Query");
                string guid = GlobalCommandName.GUID;
                pom2Message.SetCommandGUID(guid);

                if (_pLogEventProcessor != null)
                {
                    // The GUID is stored before sending, so the processor already knows it when
                    // the response is matched.
                    _pLogEventProcessor.SetQueryLogCmdGuid(guid);
                }

                if (_pLogPanel != null)
                {
                    // The grid is emptied before the query is sent, so the response refills it
                    // from scratch.
                    _pLogPanel.ClearDataGrid();
                }

                // Any exception in building or sending the query is silently swallowed.
                _pBusinessCenter.SendBusinessData(pom2Message, 0);
            }
            catch { }
        }

        /// <summary>
        /// 记录查询消息回复
        /// </summary>
        /// <param name="msgInfoList"></param>
        public void OnLogRecordQueryResponse(List<TextMsgInfo> msgInfoList)
        {
            if (_pLogPanel != null)
            {
                
                LogEventBusinessData logEventData;
                // A null list throws here; when called from the processor, its catch block logs
                // the exception.
                foreach (TextMsgInfo textMsgInfo in msgInfoList)
                {
                    logEventData = new LogEventBusinessData();
                    logEventData.ModuleType = textMsgInfo.ModuleType;
                    logEventData.MessageType = textMsgInfo.MessageType;
                    logEventData.Severity = textMsgInfo.Severity;
                    logEventData.SenderID = textMsgInfo.SenderID;
                    logEventData.SenderAlias = textMsgInfo.SenderAlias;
                    logEventData.ReceiverID = textMsgInfo.ReceiverID;
                    logEventData.ReceiverAlias = textMsgInfo.ReceiverAlias;
                    logEventData.Text = textMsgInfo.Text;
                    logEventData.DateTime = textMsgInfo.Datetime;
                    logEventData.DispStationGUID = textMsgInfo.DispStationGUID;
                    logEventData.DispStationAlias = textMsgInfo.DispStationAlias;
                    logEventData.MessageData = textMsgInfo.MessageData;
                    logEventData.CommentAuthor = textMsgInfo.CommentAuthor;
                    logEventData.CommentText = textMsgInfo.CommentText;
                    logEventData.GUID = textMsgInfo.GUID;
                    // Query results are added with the true flag, the same flag used for flushed
                    // buffered events.
                    _pLogPanel.AddLogRecord(logEventData, true);
                }
                // SetDataTable is called once, after every record has been added.
                _pLogPanel.SetDataTable();
            }
        }

        #endregion

        public void OnSocketDisconnect()
        {
            try
            {
                // With no panel attached this throws NullReferenceException, which the empty catch
                // swallows.
                _pLogPanel.ClearDataGrid();
            }
            catch { }

        }

        /// <summary>
        /// socket连接成功后调用记录查询
        /// </summary>
        public void OnSocketConnected()
        {
            // 查询任务管理记录
            OnLogRecordQuery(false);
        }

        public void OnLanguageChange()
        {
            try
            {
                // Like OnSocketDisconnect, a missing panel is handled by swallowing the resulting
                // exception.
                _pLogPanel.LanguageChange();
            }
            catch { }

        }

        #region Device
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="radio"></param>
        public void OnDeviceAdd(IDMRRadio radio)
        {
            if (_pLogPanel != null)
            {
                _pLogPanel.TelemetryPanelAdd(radio);
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="radio"></param>
        public void OnDeviceUpdate(IDMRRadio radio)
        {
            if (_pLogPanel != null)
            {
                _pLogPanel.TelemetryPanelUpdate(radio);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="radioID"></param>
        public void OnDeviceDelete(string radioID)
        {
            if (_pLogPanel != null)
            {
                // The radio is identified only by its ID string, the same form the processor
                // builds from GetRadioID().ToString().
                _pLogPanel.TelemetryPanelDelete(radioID);
            }
        }
        #endregion
    }
}

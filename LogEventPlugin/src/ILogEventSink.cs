/*
 * Declares the callbacks a log-event sink implements, covering log events, log record queries and
 * their responses, log comment updates and their results, telemetry status reports, socket connect
 * and disconnect, language changes, and radio devices being added, updated or deleted.
 */
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;

namespace LogEventPlugin
{
    public interface ILogEventSink
    {
        void OnAddLogEvent(LogEventBusinessData logEventData);
        void OnLogEventViewFold();
        void OnLogRecordQuery(bool bAddDispatcher);
        void OnLogRecordQueryResponse(List<TextMsgInfo> msgInfoList);
        void OnSocketDisconnect();
        void OnSocketConnected();
        void OnLanguageChange();
        /// <summary>
        /// The response carries both the command GUID and the log GUID, so a result can be matched
        /// to its request and to the log entry.
        /// </summary>
        void OnUpdateLogCommentResponse(string cmdGuid, string logGuid, bool bSuccess);
        void OnUpdateLogComment(string logGuid, string CommentAuthor, string CommentText);
        void OnTPStdStatusReportLog(TelemeteryReponseBusinessData telemetryData);

        void OnDeviceAdd(IDMRRadio radio);
        void OnDeviceUpdate(IDMRRadio radio);
        /// <summary>
        /// Deletion passes only the radio ID, while add and update pass the whole radio object.
        /// </summary>
        void OnDeviceDelete(string radioID);
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): the event log and the reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The event log and the reports.
    /// <para>The log is the data section <c>LogNodeList</c> (one <c>LogNode</c> each, the fields of
    /// the client's log records): the records of the data file and what happens during the run,
    /// logged through <see cref="LogEvent"/> (a dispatcher's login here; calls, messages, alarms
    /// and status changes from their areas), each pushed to every logged-in client as <c>Add Event
    /// Log</c>.</para>
    /// <para><c>Log Record Count Query</c> and <c>Log Record Query</c> filter it by the request's
    /// fields (ModuleType bits, MessageType unless 0, the time range, SenderID, ReceiverID and the
    /// message text MsgContent where given), newest first, paged by CountOfPage and PageIndex;
    /// equal start and end times ask for the latest records whatever their time (the event log's
    /// history query). <c>Update Log Comment</c> stores a comment on a record, answers, and passes
    /// it to the other clients.</para>
    /// <para>The geofence-alarm report reads the section <c>AlarmList</c> (<c>Alarm</c> each), the
    /// emergency report the open alarms (<c>EmgList</c>) and the closed ones (<c>EmgHistory</c>,
    /// where the emergency area keeps them). A <c>Record playback Request</c> for a recording that
    /// a call record names opens a playback session, its <c>Record Playback Ready</c> ends it
    /// (<c>Record Playback End</c>): this stand-in streams no audio.</para>
    /// </summary>
    public sealed class ReportsArea : IHandlerArea
    {
        private Server _server;
        private int _nextSessionId;

        public void Register(Server server)
        {
            _server = server;
            server.On("Log Record Count Query", (s, r) => Count(s, r, "Log Record Count Query Response", LogRecords(r)));
            server.On("Log Record Query", (s, r) => Page(s, r, "Log Record Query Response", "LogNodeList", LogRecords(r), r.Payload));
            server.On("Update Log Comment", UpdateLogComment);
            server.On("Geofencing Alarm Count Query", (s, r) => Count(s, r, "Geofencing Alarm Count Query Response", GeofenceAlarms(r)));
            server.On("Geofencing Alarm Query", (s, r) => Page(s, r, "Geofencing Alarm Query Response", "AlarmList", GeofenceAlarms(r), r.Payload));
            server.On("Emergency Alarm Count Query", (s, r) => Count(s, r, "Emergency Alarm Count Query Response", EmergencyAlarms(r)));
            server.On("Emergency Alarm Query", (s, r) => Page(s, r, "Emergency Alarm List", "EmgList", EmergencyAlarms(r), r.Element("EmgInfo")));
            server.On("Record playback Request", RecordPlayback);
            server.On("Record Playback Ready", RecordPlaybackReady);
        }

        /// <summary>
        /// Logs an event (call with <see cref="Server.Lock"/> held, as handlers and console commands
        /// are): kept in the log and pushed to every logged-in client as Add Event Log. The kinds the
        /// clients show: module "1" system (message type "90": the text is its own template, [{0}]
        /// the sender), "2" a radio's status (MessageData "1" online, "0" offline), "4" a text
        /// message (750, 752, 754 private, others group; the text the message), "8" a call (800
        /// private, 801 group, 802 all, 803 dispatcher, 804 SIP; <paramref name="dateTime"/> its
        /// start, the text its end, MessageData its recording file). <paramref name="by"/> is the
        /// dispatcher's session that caused it, or null.
        /// </summary>
        public static XmlElement LogEvent(Server server, Session by, string moduleType, string messageType,
            string senderId, string senderAlias, string receiverId, string receiverAlias, string text,
            string messageData = "", string dateTime = null)
        {
            XmlElement node = Message.AddElement(server.Data.Section("LogNodeList"), "LogNode");
            Message.AddLeaf(node, "GUID", Message.NewGuid());
            Message.AddLeaf(node, "ModuleType", moduleType);
            Message.AddLeaf(node, "MessageType", messageType);
            Message.AddLeaf(node, "Severity", "0");
            Message.AddLeaf(node, "SenderID", senderId);
            Message.AddLeaf(node, "SenderAlias", senderAlias);
            Message.AddLeaf(node, "ReceiverID", receiverId);
            Message.AddLeaf(node, "ReceiverAlias", receiverAlias);
            Message.AddLeaf(node, "Text", text);
            Message.AddLeaf(node, "Datetime", dateTime ?? Message.Now());
            Message.AddLeaf(node, "DispStationGUID", by == null ? "" : by.AccountGuid);
            Message.AddLeaf(node, "DispStationAlias", by == null ? "" : by.UserName);
            Message.AddLeaf(node, "MessageData", messageData);
            Message.AddLeaf(node, "CommentAuthor", "");
            Message.AddLeaf(node, "CommentText", "");

            Message push = Message.Push("Add Event Log");
            foreach (string field in new[] { "ModuleType", "MessageType", "Severity", "SenderID", "SenderAlias", "ReceiverID", "ReceiverAlias", "Text" })
                push.Add(field, ServerData.Field(node, field));
            push.Add("DateTime", ServerData.Field(node, "Datetime"));
            push.Add("DeviceID", "");
            push.Add("GroupID", "");
            foreach (string field in new[] { "DispStationGUID", "DispStationAlias", "MessageData", "CommentAuthor", "CommentText", "GUID" })
                push.Add(field, ServerData.Field(node, field));
            server.PushToAll(push);
            return node;
        }

        private IEnumerable<XmlElement> LogRecords(Request request)
        {
            uint moduleType = ParseUInt(request.Get("ModuleType"));
            string messageType = request.Get("MessageType");
            DateTime start = ParseTime(request.Get("StartDatetime"));
            DateTime end = ParseTime(request.Get("EndDatetime"));
            string content = request.Get("MsgContent");
            return _server.Data.Items("LogNodeList", "LogNode").Where(n =>
                (ParseUInt(ServerData.Field(n, "ModuleType")) & moduleType) != 0
                && (messageType == "0" || messageType == "" || ServerData.Field(n, "MessageType") == messageType)
                && (start == end || InRange(ServerData.Field(n, "Datetime"), start, end))
                && Matches(n, "SenderID", request.Get("SenderID"))
                && Matches(n, "ReceiverID", request.Get("ReceiverID"))
                && ServerData.Field(n, "Text").IndexOf(content, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(n => ParseTime(ServerData.Field(n, "Datetime")));
        }

        /// <summary>AlarmType 0 leaving, 1 entering, anything else both; RadioID "" or "0" any radio.</summary>
        private IEnumerable<XmlElement> GeofenceAlarms(Request request)
        {
            string alarmType = request.Get("AlarmType");
            string radioId = request.Get("RadioID");
            DateTime start = ParseTime(request.Get("StartTime"));
            DateTime end = ParseTime(request.Get("EndTime"));
            return _server.Data.Items("AlarmList", "Alarm").Where(a =>
                (alarmType != "0" && alarmType != "1" || ServerData.Field(a, "AlarmType") == alarmType)
                && (radioId == "0" || Matches(a, "RadioID", radioId))
                && InRange(ServerData.Field(a, "AlarmDatetime"), start, end))
                .OrderByDescending(a => ParseTime(ServerData.Field(a, "AlarmDatetime")));
        }

        /// <summary>EmgState 1 open, 4 taken, 0 closed, anything else every state; RadioID "" or "0" any radio.</summary>
        private IEnumerable<XmlElement> EmergencyAlarms(Request request)
        {
            XmlElement info = request.Element("EmgInfo");
            string radioId = Field(info, "RadioID");
            string state = Field(info, "EmgState");
            DateTime start = ParseTime(Field(info, "AlarmTimeStart"));
            DateTime end = ParseTime(Field(info, "AlarmTimeEnd"));
            return _server.Data.Items("EmgHistory", "EmgInfo").Concat(_server.Data.Items("EmgList", "EmgInfo")).Where(a =>
                (state != "0" && state != "1" && state != "4" || ServerData.Field(a, "EmgState") == state)
                && (radioId == "0" || Matches(a, "RadioID", radioId))
                && InRange(ServerData.Field(a, "AlarmDatetime"), start, end))
                .OrderByDescending(a => ParseTime(ServerData.Field(a, "AlarmDatetime")));
        }

        private static void Count(Session session, Request request, string cmdName, IEnumerable<XmlElement> records)
        {
            Message reply = Message.Reply(request, cmdName);
            reply.Add("Result", "00");
            reply.Add("RecordCount", records.Count().ToString(CultureInfo.InvariantCulture));
            session.Send(reply);
        }

        /// <summary>Page PageIndex (from 1) of CountOfPage records, in one piece; paging holds the two fields.</summary>
        private static void Page(Session session, Request request, string cmdName, string listName, IEnumerable<XmlElement> records, XmlElement paging)
        {
            int countOfPage = (int)Math.Min(ParseUInt(Field(paging, "CountOfPage")), int.MaxValue);
            int pageIndex = (int)Math.Min(Math.Max(ParseUInt(Field(paging, "PageIndex")), 1), int.MaxValue);
            Message reply = Message.Reply(request, cmdName).AddSinglePiece();
            reply.Add("Result", "00");
            XmlElement list = reply.AddElement(listName);
            foreach (XmlElement record in records.Skip((int)Math.Min((long)(pageIndex - 1) * countOfPage, int.MaxValue)).Take(countOfPage))
                reply.AddCopy(list, record);
            session.Send(reply);
        }

        /// <summary>Stored on the record, answered, and passed on to the other clients.</summary>
        private void UpdateLogComment(Session session, Request request)
        {
            XmlElement node = _server.Data.Find("LogNodeList", "LogNode", "GUID", request.Get("LogGUID"));
            Message reply = Message.Reply(request, "Update Log Comment Response");
            if (node == null)
            {
                reply.Add("Result", "01");
                session.Send(reply);
                return;
            }
            SetField(node, "CommentAuthor", request.Get("CommentAuthor"));
            SetField(node, "CommentText", request.Get("CommentText"));
            reply.Add("Result", "00");
            session.Send(reply);

            Message push = Message.Push("Update Log Comment");
            push.Add("LogGUID", request.Get("LogGUID"));
            push.Add("CommentAuthor", request.Get("CommentAuthor"));
            push.Add("CommentText", request.Get("CommentText"));
            _server.PushToAll(push, session);
        }

        /// <summary>Result "0" with a session when a call record names the file, "1" otherwise.</summary>
        private void RecordPlayback(Session session, Request request)
        {
            string fileName = request.Get("RecordFileName");
            bool known = fileName.Length > 0 && _server.Data.Find("LogNodeList", "LogNode", "MessageData", fileName) != null;
            Message reply = Message.Reply(request, "Record playback Response");
            reply.Add("Result", known ? "0" : "1");
            reply.Add("SessionID", known ? (++_nextSessionId).ToString(CultureInfo.InvariantCulture) : "0");
            reply.Add("SendRTPPort", known ? (40000 + 2 * _nextSessionId).ToString(CultureInfo.InvariantCulture) : "0");
            reply.Add("SendIpAddress", "127.0.0.1");
            session.Send(reply);
        }

        private static void RecordPlaybackReady(Session session, Request request)
        {
            Message end = Message.Reply(request, "Record Playback End");
            end.Add("SessionID", request.Get("SessionID"));
            session.Send(end);
        }

        /// <summary>An empty request field matches every record.</summary>
        private static bool Matches(XmlElement record, string field, string value)
        {
            return value.Length == 0 || ServerData.Field(record, field) == value;
        }

        private static bool InRange(string dateTime, DateTime start, DateTime end)
        {
            DateTime time = ParseTime(dateTime);
            return time != DateTime.MinValue && time >= start && time <= end;
        }

        private static DateTime ParseTime(string text)
        {
            DateTime time;
            return DateTime.TryParseExact(text, Message.TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : DateTime.MinValue;
        }

        private static uint ParseUInt(string text)
        {
            uint value;
            return uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Field(XmlElement parent, string name)
        {
            return parent == null ? "" : ServerData.Field(parent, name);
        }

        private static void SetField(XmlElement record, string name, string value)
        {
            XmlElement e = record[name] ?? Message.AddElement(record, name);
            e.InnerText = value;
        }
    }
}

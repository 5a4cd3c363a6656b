// Plain stand-in for the dispatch server (which commands radios and can't be had): emergency alarms.
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// Emergency alarms. The open ones are kept in the data section <c>EmgList</c> (one
    /// <c>EmgInfo</c> each, the fields of the client's <c>Emergency Alarm List</c>), and each
    /// radio's Status/EmgAlarm follows its alarm: 1 open, 4 taken, 0 none. The console command
    /// <c>emergency &lt;radioID&gt;</c> opens an alarm as the radio's emergency button would and
    /// pushes <c>Emergency Alarm Broadcast</c> to every logged-in client, and logs it (a system
    /// event, <see cref="ReportsArea.LogEvent"/>). <c>Emergency Alarm
    /// Lock</c> takes an alarm, <c>Emergency Alarm Unlock</c> closes it; both are passed on to every
    /// logged-in client. A lock or unlock of an alarm that is not open is answered with its unlock.
    /// </summary>
    public sealed class EmergencyArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Emergency Alarm List Request", List);
            server.On("Emergency Alarm Lock", Lock);
            server.On("Emergency Alarm Unlock", Unlock);
            server.OnConsole("emergency", "emergency <radioID>   the radio raises an emergency alarm (Emergency Alarm Broadcast to every client)", Emergency);
        }

        private void List(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Emergency Alarm List").AddSinglePiece();
            reply.Add("Result", "00");
            reply.AddCopy(_server.Data.Section("EmgList"));
            session.Send(reply);
        }

        private void Emergency(string[] args)
        {
            if (args.Length != 1)
            {
                System.Console.Error.WriteLine("usage: emergency <radioID>");
                return;
            }
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            if (device == null)
            {
                System.Console.Error.WriteLine("emergency: no radio " + args[0]);
                return;
            }
            XmlElement open = _server.Data.Find("EmgList", "EmgInfo", "RadioID", args[0]);
            if (open != null)
            {
                System.Console.Error.WriteLine("emergency: radio " + args[0] + " already has the open alarm " + ServerData.Field(open, "EmgGUID"));
                return;
            }

            string masterGuid = ServerData.Field(device, "MasterGUID");
            XmlElement master = _server.Data.Find("Masters", "Master", "MasterGUID", masterGuid);
            XmlElement alarm = Message.AddElement(_server.Data.Section("EmgList"), "EmgInfo");
            Message.AddLeaf(alarm, "EmgGUID", Message.NewGuid());
            Message.AddLeaf(alarm, "RadioID", args[0]);
            Message.AddLeaf(alarm, "RadioAlias", ServerData.Field(device, "Alias"));
            Message.AddLeaf(alarm, "EmgState", "1");
            Message.AddLeaf(alarm, "AlarmDatetime", Message.Now());
            foreach (string field in new[] { "LockDateTime", "Locker", "LockDesp", "UnAlarmDatetime", "UnLocker", "UnLockDesp" })
                Message.AddLeaf(alarm, field, "");
            Message.AddLeaf(alarm, "MasterGUID", masterGuid);
            Message.AddLeaf(alarm, "MasterAlias", master == null ? "" : ServerData.Field(master, "Alias"));
            // The type the client gives its own emergency notices (FrmEmgAlarm).
            Message.AddLeaf(alarm, "AlarmType", "255");
            SetEmgAlarm(args[0], "1");

            Message broadcast = Message.Push("Emergency Alarm Broadcast");
            AddAlarm(broadcast, alarm);
            int n = _server.PushToAll(broadcast);
            ReportsArea.LogEvent(_server, null, "1", "90", args[0], ServerData.Field(device, "Alias"), "", "", "[{0}] raised an emergency alarm");
            System.Console.Out.WriteLine("emergency " + args[0] + ": alarm " + ServerData.Field(alarm, "EmgGUID") + " sent to " + n + " client(s)");
        }

        /// <summary>Taken (state 4) by UnLocker with UnLockDesp, as the client sends them.</summary>
        private void Lock(Session session, Request request)
        {
            XmlElement alarm = _server.Data.Find("EmgList", "EmgInfo", "EmgGUID", request.Get("EmgGUID"));
            if (alarm == null)
            {
                NotOpen(session, request);
                return;
            }
            alarm["EmgState"].InnerText = "4";
            alarm["LockDateTime"].InnerText = Message.Now();
            alarm["Locker"].InnerText = request.Get("UnLocker");
            alarm["LockDesp"].InnerText = request.Get("UnLockDesp");
            SetEmgAlarm(ServerData.Field(alarm, "RadioID"), "4");
            PassOn(session, request, "Emergency Alarm Lock", alarm, request.Get("UnLocker"), request.Get("UnLockDesp"), "");
        }

        /// <summary>Closed (state 0): it leaves the open list.</summary>
        private void Unlock(Session session, Request request)
        {
            XmlElement alarm = _server.Data.Find("EmgList", "EmgInfo", "EmgGUID", request.Get("EmgGUID"));
            if (alarm == null)
            {
                NotOpen(session, request);
                return;
            }
            alarm.ParentNode.RemoveChild(alarm);
            alarm["EmgState"].InnerText = "0";
            // Kept for the emergency report (Reports.cs).
            alarm["UnAlarmDatetime"].InnerText = Message.Now();
            alarm["UnLocker"].InnerText = request.Get("UnLocker");
            alarm["UnLockDesp"].InnerText = request.Get("UnLockDesp");
            _server.Data.Section("EmgHistory").AppendChild(alarm);
            SetEmgAlarm(ServerData.Field(alarm, "RadioID"), "0");
            PassOn(session, request, "Emergency Alarm Unlock", alarm, request.Get("UnLocker"), request.Get("UnLockDesp"), Message.Now());
        }

        /// <summary>The alarm is closed already: the sender gets its unlock, with what it sent.</summary>
        private static void NotOpen(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Emergency Alarm Unlock");
            foreach (string field in new[] { "EmgGUID", "RadioID", "RadioAlias", "MasterGUID", "AlarmDateTime" })
                reply.Add(field, request.Get(field));
            reply.Add("EmgState", "0");
            session.Send(reply);
        }

        /// <summary>To the sender (its CmdGUID) and to every other logged-in client.</summary>
        private void PassOn(Session session, Request request, string cmdName, XmlElement alarm, string unLocker, string unLockDesp, string unAlarmDateTime)
        {
            Message reply = Message.Reply(request, cmdName);
            Message push = Message.Push(cmdName);
            foreach (Message message in new[] { reply, push })
            {
                AddAlarm(message, alarm);
                message.Add("UnAlarmDateTime", unAlarmDateTime);
                message.Add("UnLocker", unLocker);
                message.Add("UnLockDesp", unLockDesp);
            }
            session.Send(reply);
            _server.PushToAll(push, session);
        }

        /// <summary>The alarm's fields under the names of the client's alarm data (AlarmDateTime).</summary>
        private static void AddAlarm(Message message, XmlElement alarm)
        {
            message.Add("EmgGUID", ServerData.Field(alarm, "EmgGUID"));
            message.Add("RadioID", ServerData.Field(alarm, "RadioID"));
            message.Add("RadioAlias", ServerData.Field(alarm, "RadioAlias"));
            message.Add("AlarmDateTime", ServerData.Field(alarm, "AlarmDatetime"));
            message.Add("MasterGUID", ServerData.Field(alarm, "MasterGUID"));
            message.Add("MasterAlias", ServerData.Field(alarm, "MasterAlias"));
            message.Add("AlarmType", ServerData.Field(alarm, "AlarmType"));
            message.Add("EmgState", ServerData.Field(alarm, "EmgState"));
        }

        private void SetEmgAlarm(string radioId, string value)
        {
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", radioId);
            if (device == null)
                return;
            XmlElement status = device["Status"] ?? Message.AddElement(device, "Status");
            XmlElement e = status["EmgAlarm"] ?? Message.AddElement(status, "EmgAlarm");
            e.InnerText = value;
        }
    }
}

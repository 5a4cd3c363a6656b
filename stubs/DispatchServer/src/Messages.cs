// Plain stand-in for the dispatch server (which commands radios and can't be had): text messages.
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// Text messages. <c>Send Message</c> (MsgType 0 to the radio TargetID, 1 to the talk group
    /// TargetID) is answered with <c>Send Message Response</c>; once sent, it reaches the other
    /// logged-in dispatchers as a <c>Message Report</c> from the sender's RadioID, and is logged for
    /// the event log and the reports (module 4: 750 private, 751 group). Result codes: 00
    /// sent, 01 unknown radio or talk group, 02 radio offline, 03 radio disabled (as in Radio.cs),
    /// 04 bad request (no text, or another type). The console command
    /// <c>message &lt;radioID&gt; &lt;text...&gt;</c> sends a radio's private message to each
    /// logged-in dispatcher (TargetID: the dispatcher's RadioID), if the radio can send; each is
    /// logged as 752 (private, from a radio).
    /// </summary>
    public sealed class MessagesArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Send Message", SendMessage);
            server.OnConsole("message", "message <radioID> <text...>   the radio sends a private text message to each logged-in dispatcher (Message Report)", RadioMessage);
        }

        private void SendMessage(Session session, Request request)
        {
            string msgType = request.Get("MsgType");
            string targetId = request.Get("TargetID");
            string text = request.Get("MsgText");
            XmlElement target = null;
            string result;
            if (text.Length == 0)
                result = "04";
            else if (msgType == "0")
                result = RadioArea.Reach(target = _server.Data.Find("Devices", "Device", "RadioID", targetId), false);
            else if (msgType == "1")
                result = (target = _server.Data.Find("Groups", "Group", "GroupID", targetId)) == null ? "01" : "00";
            else
                result = "04";

            Message reply = Message.Reply(request, "Send Message Response");
            reply.Add("Result", result);
            session.Send(reply);
            if (result != "00")
                return;

            string senderId = ServerData.Field(_server.Data.FindAccountByGuid(session.AccountGuid), "RadioID");
            _server.PushToAll(Report(request.Get("MasterGUID"), msgType, senderId, text, targetId), session);
            ReportsArea.LogEvent(_server, session, "4", msgType == "0" ? "750" : "751", senderId, session.UserName,
                targetId, ServerData.Field(target, "Alias"), text);
        }

        private void RadioMessage(string[] args)
        {
            if (args.Length < 2)
            {
                System.Console.Error.WriteLine("usage: message <radioID> <text...>");
                return;
            }
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            string reach = RadioArea.Reach(device, false);
            if (reach != "00")
            {
                System.Console.Error.WriteLine("message: radio " + args[0] + " can't send (" + reach + ")");
                return;
            }
            string text = string.Join(" ", args.Skip(1));
            Session[] dispatchers = _server.CommandSessions().ToArray();
            foreach (Session s in dispatchers)
            {
                string targetId = ServerData.Field(_server.Data.FindAccountByGuid(s.AccountGuid), "RadioID");
                s.Send(Report(ServerData.Field(device, "MasterGUID"), "0", args[0], text, targetId));
                ReportsArea.LogEvent(_server, null, "4", "752", args[0], ServerData.Field(device, "Alias"), targetId, s.UserName, text);
            }
            System.Console.Out.WriteLine("message " + args[0] + ": sent to " + dispatchers.Length + " dispatcher(s)");
        }

        private static Message Report(string masterGuid, string msgType, string senderId, string text, string targetId)
        {
            Message report = Message.Push("Message Report");
            report.Add("MasterGUID", masterGuid);
            report.Add("MsgType", msgType);
            report.Add("SenderID", senderId);
            report.Add("MsgText", text);
            report.Add("TargetID", targetId);
            return report;
        }
    }
}

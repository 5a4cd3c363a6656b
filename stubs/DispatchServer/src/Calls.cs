// Plain stand-in for the dispatch server (which commands radios and can't be had): calls, channels and the radio checks of the dispatch view.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The dispatch view's calls and radio commands. A call's fields travel as the element
    /// CallStatusParam (CallKind 0 through a master, 2 on a SIP line, 3 to a dispatcher; CallType
    /// 0 private, 1 group, 2 all; CallStatus 0 a call comes in, 1 the dispatcher talks, 3 ended);
    /// its command GUID is the CmdGUID of every message about it. No audio flows: the RTP address
    /// given is the server's (127.0.0.1 and Settings/RTPPort).
    /// <list type="bullet">
    /// <item><c>RTP Port Request</c>: <c>RTP Port Response</c>, then <c>SIP Phone Report</c> when
    /// the data file lists a SIP line (section SIPLines).</item>
    /// <item><c>Send Call Request</c> through a master: <c>Send Call Response</c> (Result 0, or 1
    /// for an unknown or offline master or an unknown, offline or disabled radio or unknown group,
    /// 3 when the master is in another call), then <c>Call Status Report</c> 1; its <c>Cancel Call
    /// Request</c>: <c>Cancel Call Response</c> and the report 3. To a dispatcher (ReceiverID its
    /// user name, or BROADCAST for all): passed to that client as an incoming call (CallStatus 0),
    /// its <c>Send Call Response</c> back to the caller, and likewise the cancel and its answer. On
    /// a SIP line (MasterGUID the line ID): <c>SIP Call Status Report</c> 2 (connected), after the
    /// cancel 0 (free); <c>SIP Call PTT Up</c> and <c>SIP Call Convert Request</c> (the transfer to
    /// a master's radio or group) are answered "00" or "01".</item>
    /// <item>The console commands <c>call &lt;radioID&gt; [groupID]</c> and <c>endcall
    /// &lt;radioID&gt;</c>: a radio calls the dispatchers (ReceiverID -1, through its master) or its talk group, a
    /// <c>Call Status Report</c> 0 and later 3 to every client.</item>
    /// <item><c>Remote monitor request</c>, <c>Alert Call Request</c>: their ACKs, Result as in
    /// the radio commands (00 done, 01 unknown, 02 offline, 03 disabled). <c>Device Status
    /// Check</c>: <c>Device Status</c> with the radio's Online (IsSuccess 0 for an unknown
    /// radio). <c>Switch Channel</c>: the master's channel in the data changes when the master is
    /// online and has the channel, <c>Switch Channel ACK</c> (Result 0 or 1) and the new channel to
    /// the other clients (<c>Switch Channel</c>). <c>KickOut</c>: the account's client is kicked
    /// out as by the console command.</item>
    /// </list>
    /// Each call that ends goes into the event log (Reports.cs).
    /// </summary>
    public sealed class CallsArea : IHandlerArea
    {
        private const string ServerIp = "127.0.0.1";
        private const string Broadcast = "BROADCAST";

        private sealed class Call
        {
            public string CmdGuid;
            /// <summary>The calling dispatcher; null for a radio's call.</summary>
            public Session Caller;
            /// <summary>The called dispatchers of an intercom.</summary>
            public List<Session> Targets = new List<Session>();
            /// <summary>The call's CallStatusParam as the server reports it.</summary>
            public XmlElement Param;
            /// <summary>The caller has cancelled the intercom.</summary>
            public bool Cancelled;
            /// <summary>A called dispatcher's answer (to the call, or to its cancel) has gone back.</summary>
            public bool Answered;
            /// <summary>When the call began (the event log's time).</summary>
            public string Start;

            public string Kind { get { return ServerData.Field(Param, "CallKind"); } }
        }

        private Server _server;
        private readonly Dictionary<string, Call> _calls = new Dictionary<string, Call>();
        private uint _nextSessionId;

        public void Register(Server server)
        {
            _server = server;
            server.On("RTP Port Request", RtpPort);
            server.On("Send Call Request", SendCall);
            server.On("Send Call Response", (s, r) => PassAnswer(s, r, false));
            server.On("Cancel Call Request", CancelCall);
            server.On("Cancel Call Response", (s, r) => PassAnswer(s, r, true));
            server.On("SIP Call PTT Up", SipPttUp);
            server.On("SIP Call Convert Request", SipConvert);
            server.On("Remote monitor request", (s, r) => RadioAck(s, r, "Remote monitor request ACK"));
            server.On("Alert Call Request", (s, r) => RadioAck(s, r, "Alert Call Request ACK"));
            server.On("Device Status Check", DeviceStatusCheck);
            server.On("Switch Channel", SwitchChannel);
            server.On("KickOut", KickOut);
            server.OnConsole("call", "call <radioID> [groupID]   the radio calls the dispatchers (or its talk group): Call Status Report 0 to every client", RadioCall);
            server.OnConsole("endcall", "endcall <radioID>   the radio's call ends: Call Status Report 3 to every client", EndRadioCall);
        }

        private void RtpPort(Session session, Request request)
        {
            Message reply = Message.Reply(request, "RTP Port Response");
            reply.Add("LoginType", "Dispatcher");
            reply.Add("ServerRTPIP", ServerIp);
            reply.Add("ServerRTPPort", _server.Data.Setting("RTPPort"));
            reply.Add("ClientGUID", session.AccountGuid);
            reply.Add("CodecType", "0");
            session.Send(reply);

            XmlElement line = _server.Data.Items("SIPLines", "SIPLine").FirstOrDefault();
            if (line != null)
            {
                Message report = Message.Push("SIP Phone Report");
                report.Add("Enable", "1");
                report.Add("RegisterResult", "00");
                report.Add("UserNumber", ServerData.Field(line, "UserNumber"));
                session.Send(report);
            }
        }

        private void SendCall(Session session, Request request)
        {
            XmlElement sent = request.Element("CallStatusParam");
            Call call = new Call { CmdGuid = request.CmdGuid, Caller = session, Param = sent };
            if (sent == null)
            {
                SendCallResponse(session, request, "4", null);
                return;
            }
            if (call.Kind == "3")
            {
                CallDispatcher(session, request, call);
                return;
            }
            string result = call.Kind == "2" ? SipLineResult(call) : MasterCallResult(call);
            SendCallResponse(session, request, result, result == "0" ? Open(call) : null);
            if (result != "0")
                return;
            if (call.Kind == "2")
            {
                // a telephone call the dispatcher dialled (the panel takes CallType 0 for a call
                // that rings in)
                Set(call.Param, "CallType", "5");
                session.Send(SipReport(call, "2"));
            }
            else
            {
                session.Send(Report("Call Status Report", call, "1"));
            }
        }

        /// <summary>A call through a master: "0", "1" (nobody to call) or "3" (master busy).</summary>
        private string MasterCallResult(Call call)
        {
            string masterGuid = ServerData.Field(call.Param, "MasterGUID");
            if (RadioArea.Reach(_server.Data.Find("Masters", "Master", "MasterGUID", masterGuid), false) != "00")
                return "1";
            string receiverId = ServerData.Field(call.Param, "ReceiverID");
            string callType = ServerData.Field(call.Param, "CallType");
            XmlElement receiver = null;
            if (callType == "0")
            {
                receiver = _server.Data.Find("Devices", "Device", "RadioID", receiverId);
                if (RadioArea.Reach(receiver, false) != "00")
                    return "1";
            }
            else if (callType == "1")
            {
                receiver = _server.Data.Find("Groups", "Group", "GroupID", receiverId);
                if (receiver == null)
                    return "1";
            }
            if (_calls.Values.Any(c => c.CmdGuid != call.CmdGuid && c.Kind != "2" && c.Kind != "3"
                && ServerData.Field(c.Param, "MasterGUID") == masterGuid))
                return "3";
            if (receiver != null)
                Set(call.Param, "ReceiverAlias", ServerData.Field(receiver, "Alias"));
            return "0";
        }

        private string SipLineResult(Call call)
        {
            return _server.Data.Find("SIPLines", "SIPLine", "LineID", ServerData.Field(call.Param, "MasterGUID")) == null ? "1" : "0";
        }

        /// <summary>
        /// An intercom: the request goes to the called dispatcher's clients as an incoming call;
        /// with none logged in, the caller is answered 1.
        /// </summary>
        private void CallDispatcher(Session session, Request request, Call call)
        {
            string receiverId = ServerData.Field(call.Param, "ReceiverID");
            call.Targets.AddRange(_server.CommandSessions(receiverId == Broadcast ? null : receiverId).Where(s => s != session));
            if (call.Targets.Count == 0)
            {
                SendCallResponse(session, request, "1", null);
                return;
            }
            Open(call);
            foreach (Session target in call.Targets)
            {
                target.Send(Report("Send Call Request", call, "0"));
            }
        }

        /// <summary>
        /// A called dispatcher's Send or Cancel Call Response: the first one goes back to the
        /// caller. A refused call, or an answered cancel, ends the call.
        /// </summary>
        private void PassAnswer(Session session, Request request, bool cancel)
        {
            Call call;
            if (!_calls.TryGetValue(request.CmdGuid, out call) || !call.Targets.Contains(session) || call.Cancelled != cancel || call.Answered)
                return;
            call.Answered = true;
            Message answer = Message.Reply(request, request.CmdName);
            foreach (XmlNode node in request.Payload.ChildNodes)
                answer.AddCopy(node);
            call.Caller.Send(answer);
            if (cancel || request.Get("Result") != "0")
                Close(call);
        }

        /// <summary>
        /// The caller ends a call: an intercom's cancel goes on to the called dispatchers (their
        /// answer comes back through <see cref="PassAnswer"/>); other calls are answered here and
        /// reported ended. A cancel of no current call is answered done.
        /// </summary>
        private void CancelCall(Session session, Request request)
        {
            Call call;
            if (_calls.TryGetValue(request.CmdGuid, out call) && call.Caller == session && call.Kind == "3")
            {
                call.Cancelled = true;
                call.Answered = false;
                foreach (Session target in call.Targets)
                {
                    Message cancel = Message.Reply(request, "Cancel Call Request");
                    foreach (XmlNode node in request.Payload.ChildNodes)
                        cancel.AddCopy(node);
                    target.Send(cancel);
                }
                return;
            }
            Message reply = Message.Reply(request, "Cancel Call Response");
            reply.Add("Result", "0");
            session.Send(reply);
            if (call == null || call.Caller != session)
                return;
            Close(call);
            if (call.Kind == "2")
                session.Send(SipReport(call, "0"));
            else
                session.Send(Report("Call Status Report", call, "3"));
        }

        /// <summary>The SIP line's call is put on hold.</summary>
        private void SipPttUp(Session session, Request request)
        {
            Message reply = Message.Reply(request, "SIP Call PTT Up Response");
            reply.Add("Result", SipCallOf(session, request) != null ? "00" : "01");
            session.Send(reply);
        }

        /// <summary>
        /// The SIP line's call is passed to a radio or talk group of an online master.
        /// </summary>
        private void SipConvert(Session session, Request request)
        {
            XmlElement to = request.Element("CallStatusParam");
            string result = "01";
            if (SipCallOf(session, request) != null && to != null)
            {
                Call transfer = new Call { CmdGuid = request.CmdGuid, Param = to };
                result = MasterCallResult(transfer) == "0" ? "00" : "01";
            }
            Message reply = Message.Reply(request, "SIP Call Convert Request Response");
            reply.Add("Result", result);
            session.Send(reply);
        }

        private Call SipCallOf(Session session, Request request)
        {
            Call call;
            return _calls.TryGetValue(request.CmdGuid, out call) && call.Caller == session && call.Kind == "2"
                && ServerData.Field(call.Param, "MasterGUID") == request.Get("ChannelID") ? call : null;
        }

        private void RadioAck(Session session, Request request, string ackName)
        {
            Message ack = Message.Reply(request, ackName);
            ack.Add("RadioID", request.Get("RadioID"));
            ack.Add("MasterGUID", request.Get("MasterGUID"));
            ack.Add("Result", RadioArea.Reach(_server.Data.Find("Devices", "Device", "RadioID", request.Get("RadioID")), false));
            session.Send(ack);
        }

        private void DeviceStatusCheck(Session session, Request request)
        {
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", request.Get("RadioID"));
            Message reply = Message.Reply(request, "Device Status");
            reply.Add("MasterGUID", device == null ? request.Get("MasterGUID") : ServerData.Field(device, "MasterGUID"));
            reply.Add("RadioGUID", request.Get("RadioGUID"));
            reply.Add("RadioID", request.Get("RadioID"));
            reply.Add("IsSuccess", device == null ? "0" : "1");
            XmlElement status = reply.AddElement("Status");
            if (device != null)
                Message.AddLeaf(status, "Online", RadioArea.Status(device, "Online"));
            session.Send(reply);
        }

        private void SwitchChannel(Session session, Request request)
        {
            XmlElement master = _server.Data.Find("Masters", "Master", "MasterGUID", request.Get("MasterGUID"));
            XmlElement zone = null;
            XmlElement channel = null;
            if (RadioArea.Reach(master, false) == "00")
            {
                zone = Child(master["RadioConfig"], "Zones", "Zone", "ZoneID", request.Get("ZoneID"));
                channel = Child(zone, "Channels", "Channel", "ChannelID", request.Get("ChannelID"));
            }
            if (channel != null)
            {
                Set(master, "CurrentZoneID", request.Get("ZoneID"));
                Set(master, "CurrentChannelID", request.Get("ChannelID"));
            }

            Message ack = Message.Reply(request, "Switch Channel ACK");
            ack.Add("MasterGUID", request.Get("MasterGUID"));
            ack.Add("CurrentZoneID", master == null ? "" : ServerData.Field(master, "CurrentZoneID"));
            ack.Add("CurrentChannelID", master == null ? "" : ServerData.Field(master, "CurrentChannelID"));
            ack.Add("Result", channel != null ? "0" : "1");
            session.Send(ack);
            if (channel == null)
                return;

            Message push = Message.Push("Switch Channel");
            push.Add("MasterGUID", request.Get("MasterGUID"));
            push.Add("ZoneID", request.Get("ZoneID"));
            push.Add("ChannelID", request.Get("ChannelID"));
            push.Add("Mode", ServerData.Field(master, "Mode"));
            push.AddCopy(zone["Channels"]);
            _server.PushToAll(push, session);
        }

        private void KickOut(Session session, Request request)
        {
            XmlElement account = _server.Data.FindAccountByGuid(request.Get("ClientGUID"));
            if (account == null || LoginArea.KickOut(_server, ServerData.Field(account, "UserName"), request.Get("Reason")) == 0)
                Log.Warn(session + " KickOut of '" + request.Get("ClientGUID") + "': not logged in");
        }

        private void RadioCall(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                System.Console.Error.WriteLine("usage: call <radioID> [groupID]");
                return;
            }
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            XmlElement group = args.Length > 1 ? _server.Data.Find("Groups", "Group", "GroupID", args[1]) : null;
            string reach = RadioArea.Reach(device, false);
            if (reach != "00" || (args.Length > 1 && group == null) || RadioCallOf(args[0]) != null)
            {
                System.Console.Error.WriteLine("call: radio " + args[0] + (reach != "00" ? " can't call (" + reach + ")" : args.Length > 1 && group == null ? ": no talk group " + args[1] : " is in a call"));
                return;
            }
            XmlElement param = _server.Data.Doc.CreateElement("CallStatusParam");
            Message.AddLeaf(param, "CallKind", "0");
            Message.AddLeaf(param, "CallType", group == null ? "0" : "1");
            Message.AddLeaf(param, "MasterGUID", ServerData.Field(device, "MasterGUID"));
            Message.AddLeaf(param, "SendID", args[0]);
            Message.AddLeaf(param, "SendAlias", ServerData.Field(device, "Alias"));
            Message.AddLeaf(param, "ReceiverID", group == null ? "-1" : args[1]);
            XmlElement master = _server.Data.Find("Masters", "Master", "MasterGUID", ServerData.Field(device, "MasterGUID"));
            Message.AddLeaf(param, "ReceiverAlias", group != null ? ServerData.Field(group, "Alias") : master != null ? ServerData.Field(master, "Alias") : "");
            Call call = new Call { CmdGuid = Message.NewGuid(), Param = param };
            Open(call);
            int n = _server.PushToAll(Report("Call Status Report", call, "0"));
            System.Console.Out.WriteLine("call " + args[0] + ": call " + call.CmdGuid + " sent to " + n + " client(s)");
        }

        private void EndRadioCall(string[] args)
        {
            Call call = args.Length == 1 ? RadioCallOf(args[0]) : null;
            if (call == null)
            {
                System.Console.Error.WriteLine("endcall: radio " + (args.Length == 1 ? args[0] : "?") + " is in no call (usage: endcall <radioID>)");
                return;
            }
            Close(call);
            int n = _server.PushToAll(Report("Call Status Report", call, "3"));
            System.Console.Out.WriteLine("endcall " + args[0] + ": sent to " + n + " client(s)");
        }

        private Call RadioCallOf(string radioId)
        {
            return _calls.Values.FirstOrDefault(c => c.Caller == null && ServerData.Field(c.Param, "SendID") == radioId);
        }

        /// <summary>A new current call: its session ID and the server's RTP address.</summary>
        private Call Open(Call call)
        {
            Set(call.Param, "SessionID", (++_nextSessionId).ToString());
            Set(call.Param, "SrcRTPPort", _server.Data.Setting("RTPPort"));
            Set(call.Param, "SrcIpAddress", ServerIp);
            call.Start = Message.Now();
            _calls[call.CmdGuid] = call;
            return call;
        }

        /// <summary>The call has ended: it goes into the event log (message type 800 + its kind).</summary>
        private void Close(Call call)
        {
            _calls.Remove(call.CmdGuid);
            string callType = ServerData.Field(call.Param, "CallType");
            string messageType = call.Kind == "3" ? "803" : call.Kind == "2" ? "804" : callType == "1" ? "801" : callType == "2" ? "802" : "800";
            ReportsArea.LogEvent(_server, call.Caller, "8", messageType, ServerData.Field(call.Param, "SendID"), ServerData.Field(call.Param, "SendAlias"),
                ServerData.Field(call.Param, "ReceiverID"), ServerData.Field(call.Param, "ReceiverAlias"), Message.Now(), "", call.Start);
        }

        private void SendCallResponse(Session session, Request request, string result, Call call)
        {
            Message reply = Message.Reply(request, "Send Call Response");
            reply.Add("Result", result);
            reply.Add("SessionID", call == null ? "0" : ServerData.Field(call.Param, "SessionID"));
            reply.Add("RTPSendPort", call == null ? "0" : _server.Data.Setting("RTPPort"));
            reply.Add("IpAddress", call == null ? "" : ServerIp);
            session.Send(reply);
        }

        /// <summary>A message about the call with its CallStatusParam at the given status.</summary>
        private static Message Report(string cmdName, Call call, string callStatus)
        {
            Set(call.Param, "CallStatus", callStatus);
            return new Message(cmdName, call.CmdGuid).AddCopy(call.Param);
        }

        private static Message SipReport(Call call, string callStatus)
        {
            Message report = Report("SIP Call Status Report", call, callStatus);
            report.Add("ReceiverAlias", ServerData.Field(call.Param, "ReceiverID"));
            return report;
        }

        private static void Set(XmlElement item, string name, string value)
        {
            XmlElement e = item[name] ?? Message.AddElement(item, name);
            e.InnerText = value;
        }

        /// <summary>The item of parent/wrapper whose field has this value, or null.</summary>
        private static XmlElement Child(XmlElement parent, string wrapper, string itemName, string field, string value)
        {
            XmlElement list = parent == null ? null : parent[wrapper];
            if (list == null)
                return null;
            return list.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == itemName && ServerData.Field(e, field) == value);
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): commands to one radio.
using System.Collections.Generic;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// What the dispatch tree's radio and talk-group menus send: wake-up and disable, over-the-air
    /// configuration, telemetry, start and stop lone work, reset tracking (<c>Update Device</c>; its
    /// <c>GPS Tracking Start</c> is <see cref="GpsArea"/>'s) and mute group on/off. A radio answers only when it is in the data
    /// file and online (Status/Online 1); a disabled radio (Status/Disable not 0) answers nothing
    /// but a wake-up or disable. Result codes: 00 done, 01 unknown radio, 02 radio offline,
    /// 03 radio disabled, 04 bad request.
    /// </summary>
    public sealed class RadioArea : IHandlerArea
    {
        private Server _server;

        /// <summary>Telemetry outputs VIO1..VIO6 of each radio (by RadioID), "0" until set.</summary>
        private readonly Dictionary<string, string[]> _vio = new Dictionary<string, string[]>();

        public void Register(Server server)
        {
            _server = server;
            server.On("Wakeup Request", Wakeup);
            server.On("AirConfigRequest", AirConfig);
            server.On("TP StdStatus Request", StdStatus);
            server.On("TP RemoteCtrl Request", RemoteCtrl);
            server.On("StartLoneWorkRequest", (s, r) => LoneWork(s, r, "StartLoneWorkResponse", "1"));
            server.On("StopLoneWorkRequest", (s, r) => LoneWork(s, r, "StopLoneWorkResponse", "0"));
            server.On("Update Device", UpdateDevice);
            server.On("Update MuteGroup", UpdateMuteGroup);
        }

        /// <summary>
        /// Status 1 wakes the radio, 0 disables it (as the menu sends them). The answer's Status is
        /// the radio's disabled state (Status/Disable of the Device List): 0 awake, 2 disabled.
        /// </summary>
        private void Wakeup(Session session, Request request)
        {
            string status = request.Get("Status");
            XmlElement device = FindRadio(request.Get("RadioID"));
            string disable = status == "1" ? "0" : status == "0" ? "2" : status;
            string result = status == "1" || status == "0" ? Reach(device, true) : "04";
            if (result == "00")
                SetStatus(device, "Disable", disable);

            Message reply = Message.Reply(request, "Wakeup Response");
            reply.Add("MasterGUID", request.Get("MasterGUID"));
            reply.Add("RadioID", request.Get("RadioID"));
            reply.Add("Status", disable);
            reply.Add("Result", result);
            session.Send(reply);
        }

        /// <summary>
        /// One AirConfigReply per AirConfigList item, or for the single ConfigType/ConfigValue when
        /// the list is empty. Result: 0 done, 1 not sent (unknown radio), 3 no answer (offline or
        /// disabled radio), 4 data error (no value or a non-numeric type).
        /// </summary>
        private void AirConfig(Session session, Request request)
        {
            XmlElement device = FindRadio(request.Get("RadioID"));
            string reach = Reach(device, false);

            List<XmlElement> items = new List<XmlElement>();
            XmlElement list = request.Element("AirConfigList");
            if (list != null)
            {
                foreach (XmlNode node in list.ChildNodes)
                {
                    if (node is XmlElement)
                        items.Add((XmlElement)node);
                }
            }
            if (items.Count == 0)
                items.Add(request.Payload);

            foreach (XmlElement item in items)
            {
                string configType = ServerData.Field(item, "ConfigType");
                int type;
                string result;
                if (reach == "01")
                    result = "1";
                else if (reach != "00")
                    result = "3";
                else if (!int.TryParse(configType, out type) || ServerData.Field(item, "ConfigValue").Length == 0)
                    result = "4";
                else
                    result = "0";

                Message reply = Message.Reply(request, "AirConfigReply");
                reply.Add("RadioID", request.Get("RadioID"));
                reply.Add("ConfigType", configType);
                reply.Add("Result", result);
                reply.Add("Source", "0");
                session.Send(reply);
            }
        }

        /// <summary>The radio's outputs VIO1..VIO6.</summary>
        private void StdStatus(Session session, Request request)
        {
            string radioId = request.Get("TargetID");
            string result = Reach(FindRadio(radioId), false);

            Message report = Message.Reply(request, "TP StdStatus Report");
            AddTelemetryHeader(report, request);
            if (result == "00")
                AddVio(report, radioId);
            report.Add("Result", result);
            session.Send(report);
        }

        /// <summary>
        /// Sets output VIO (1..6) to Operation; the radio then reports its outputs with the
        /// command's Description to every logged-in client (TP ExtStatus Report).
        /// </summary>
        private void RemoteCtrl(Session session, Request request)
        {
            string radioId = request.Get("TargetID");
            string result = Reach(FindRadio(radioId), false);
            int vio;
            if (result == "00" && (!int.TryParse(request.Get("VIO"), out vio) || vio < 1 || vio > 6))
                result = "04";

            Message reply = Message.Reply(request, "TP RemoteCtrl Response");
            AddTelemetryHeader(reply, request);
            reply.Add("VIO", request.Get("VIO"));
            reply.Add("Result", result);
            session.Send(reply);

            if (result != "00")
                return;
            Vio(radioId)[int.Parse(request.Get("VIO")) - 1] = request.Get("Operation");
            Message ext = Message.Push("TP ExtStatus Report");
            AddTelemetryHeader(ext, request);
            AddVio(ext, radioId);
            ext.Add("MsgText", request.Get("Description"));
            _server.PushToAll(ext);
        }

        /// <summary>
        /// Starts (Status/Lonework 1) or ends (0) the radio's lone work; the radio's new state then
        /// goes to every logged-in client (Device Status, as <see cref="StatusArea"/> sends it).
        /// </summary>
        private void LoneWork(Session session, Request request, string replyName, string lonework)
        {
            XmlElement device = FindRadio(request.Get("RadioID"));
            string result = Reach(device, false);
            if (result == "00")
                SetStatus(device, "Lonework", lonework);

            Message reply = Message.Reply(request, replyName);
            reply.Add("RadioID", request.Get("RadioID"));
            reply.Add("Result", result);
            session.Send(reply);
            if (result != "00")
                return;
            _server.PushToAll(DeviceStatus(device, "Lonework", lonework));
        }

        /// <summary>The Device Status push of one field of the radio's status.</summary>
        internal static Message DeviceStatus(XmlElement device, string name, string value)
        {
            Message push = Message.Push("Device Status");
            push.Add("MasterGUID", ServerData.Field(device, "MasterGUID"));
            push.Add("RadioGUID", ServerData.Field(device, "DeviceGUID"));
            push.Add("RadioID", ServerData.Field(device, "RadioID"));
            push.Add("IsSuccess", "1");
            Message.AddLeaf(push.AddElement("Status"), name, value);
            return push;
        }

        /// <summary>
        /// Stores the sent Device (keeping the server's Status and MasterGUID, which the client
        /// does not send), passes the update on to every client (the sender's lists follow it
        /// too, as the settings page's do) and acknowledges it.
        /// </summary>
        private void UpdateDevice(Session session, Request request)
        {
            XmlElement sent = request.Element("Device");
            string deviceGuid = sent == null ? "" : ServerData.Field(sent, "DeviceGUID");
            XmlElement old = _server.Data.Find("Devices", "Device", "DeviceGUID", deviceGuid);

            if (old != null)
            {
                XmlElement stored = _server.Data.Upsert("Devices", sent, "DeviceGUID");
                foreach (string kept in new[] { "Status", "MasterGUID" })
                {
                    XmlElement sentField = stored[kept];
                    if (sentField != null)
                        stored.RemoveChild(sentField);
                    if (old[kept] != null)
                        stored.AppendChild(old[kept]);
                }
                _server.PushToAll(Message.Push("Update Device").AddCopy(stored));
            }

            Message ack = Message.Reply(request, "Device Edit Acknowledge");
            ack.Add("DeviceGUID", deviceGuid);
            ack.Add("Result", old == null ? "01" : "00");
            session.Send(ack);
        }

        /// <summary>
        /// Stores the mute group's new talk-group list (the talk-group menu's mute on/off),
        /// acknowledges it and passes it on to the other clients.
        /// </summary>
        private void UpdateMuteGroup(Session session, Request request)
        {
            string muteGroupGuid = request.Get("MuteGroupGUID");
            bool known = _server.Data.Find("MuteGroups", "MuteGroup", "MuteGroupGUID", muteGroupGuid) != null;

            Message ack = Message.Reply(request, "MuteGroup Edit Acknowledge");
            ack.Add("MuteGroupGUID", muteGroupGuid);
            ack.Add("Result", known ? "00" : "01");
            session.Send(ack);
            if (!known)
                return;

            Message update = Message.Push("Update MuteGroup");
            XmlElement muteGroup = _server.Data.Doc.CreateElement("MuteGroup");
            foreach (string field in new[] { "MuteGroupGUID", "Groups", "EnableFlag", "Alias", "Description" })
            {
                Message.AddLeaf(muteGroup, field, request.Get(field));
                update.Add(field, request.Get(field));
            }
            _server.Data.Upsert("MuteGroups", muteGroup, "MuteGroupGUID");
            _server.PushToAll(update, session);
        }

        private XmlElement FindRadio(string radioId)
        {
            return _server.Data.Find("Devices", "Device", "RadioID", radioId);
        }

        /// <summary>Whether the radio can answer: "00", or the failure code.</summary>
        internal static string Reach(XmlElement device, bool evenIfDisabled)
        {
            if (device == null)
                return "01";
            if (Status(device, "Online") != "1")
                return "02";
            if (!evenIfDisabled && Status(device, "Disable") != "0" && Status(device, "Disable") != "")
                return "03";
            return "00";
        }

        internal static string Status(XmlElement device, string name)
        {
            XmlElement status = device["Status"];
            return status == null ? "" : ServerData.Field(status, name);
        }

        internal static void SetStatus(XmlElement device, string name, string value)
        {
            XmlElement status = device["Status"] ?? Message.AddElement(device, "Status");
            XmlElement e = status[name] ?? Message.AddElement(status, name);
            e.InnerText = value;
        }

        private string[] Vio(string radioId)
        {
            string[] vio;
            if (!_vio.TryGetValue(radioId, out vio))
            {
                vio = new[] { "0", "0", "0", "0", "0", "0" };
                _vio.Add(radioId, vio);
            }
            return vio;
        }

        private static void AddTelemetryHeader(Message message, Request request)
        {
            message.Add("MasterGUID", request.Get("MasterGUID"));
            message.Add("TargetID", request.Get("TargetID"));
            message.Add("CallType", request.Get("CallType"));
        }

        private void AddVio(Message message, string radioId)
        {
            string[] vio = Vio(radioId);
            for (int i = 0; i < vio.Length; i++)
                message.Add("VIO" + (i + 1), vio[i]);
        }
    }
}

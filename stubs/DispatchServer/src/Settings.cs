// Plain stand-in for the dispatch server (which commands radios and can't be had): what the settings page edits.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The settings page's commands: add, update and delete of accounts, radios (devices), talk
    /// groups, logic groups and their members (relationships), dispatch stations (masters), and
    /// of the licensed lists (audio links, timed messages, telemetry points, encryption keys,
    /// the mail server), with the list requests of those not in Lists.cs. A change is stored,
    /// passed on to every logged-in client (the sender included: its lists follow the push,
    /// which comes before the answer) and answered with the page's acknowledge on the request's
    /// CmdGUID. Result codes: 00 done, 01 no such item, 02 already there (the same key, user
    /// name or group ID), 07 the radio ID is used by a radio or an account.
    /// </summary>
    public sealed class SettingsArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Add Account", AddAccount);
            server.On("Update Account", (s, r) => Update(s, r, "Accounts", "Account", "AccountGUID", "Account Edit Acknowledge", AccountAck));
            server.On("Delete Account", (s, r) => Delete(s, r, "Accounts", "Account", "AccountGUID", "Account Edit Acknowledge", AccountAck));

            server.On("Add Device", AddDevice);
            server.On("Delete Device", (s, r) => Delete(s, r, "Devices", "Device", "DeviceGUID", "Device Edit Acknowledge", null));

            server.On("Add Group", AddGroup);
            server.On("Update Group", UpdateGroup);
            server.On("Delete Group", (s, r) => Delete(s, r, "Groups", "Group", "GroupGUID", "Group Edit Acknowledge", null));

            server.On("Logic Group List Request", (s, r) => SendList(s, r, "Logic Group List", "LogicGroups"));
            server.On("Add Logic Group", (s, r) => Add(s, r, "LogicGroups", "LogicGroup", "LogicGroupGUID", "Logic Group Edit Acknowledge"));
            server.On("Update Logic Group", (s, r) => Update(s, r, "LogicGroups", "LogicGroup", "LogicGroupGUID", "Logic Group Edit Acknowledge", null));
            server.On("Delete Logic Group", DeleteLogicGroup);
            server.On("Logic Group relationship Request", (s, r) => SendList(s, r, "Logic Group relationship List", "RelationshipList"));
            server.On("Add Logic Group relationship", AddRelationship);
            server.On("Delete Logic Group relationship", DeleteRelationship);

            server.On("Update Master Radio", UpdateMaster);

            server.On("AudioLink Query", (s, r) => SendList(s, r, "AudioLink Query Response", "AudioLinkList"));
            server.On("Add AudioLink", (s, r) => Add(s, r, "AudioLinkList", "AudioLink", "AudioLinkGUID", "AudioLink Edit Acknowledge"));
            server.On("Update AudioLink", (s, r) => Update(s, r, "AudioLinkList", "AudioLink", "AudioLinkGUID", "AudioLink Edit Acknowledge", null));
            server.On("Delete AudioLink", (s, r) => Delete(s, r, "AudioLinkList", "AudioLink", "AudioLinkGUID", "AudioLink Edit Acknowledge", null));

            server.On("Time Message Query", (s, r) => SendList(s, r, "Time Message Query Response", "TimeMessageList"));
            server.On("Add Time Message", (s, r) => Add(s, r, "TimeMessageList", "TimeMessage", "TimeMessageGUID", "Time Message Edit Acknowledge"));
            server.On("Update Time Message", (s, r) => Update(s, r, "TimeMessageList", "TimeMessage", "TimeMessageGUID", "Time Message Edit Acknowledge", null));
            server.On("Delete Time Message", (s, r) => Delete(s, r, "TimeMessageList", "TimeMessage", "TimeMessageGUID", "Time Message Edit Acknowledge", null));

            server.On("Telemetry List Query", (s, r) => SendList(s, r, "Telemetry List Query Response", "TelemetryList"));
            server.On("Add Telemetry", (s, r) => Add(s, r, "TelemetryList", "Telemetry", "TelemetryGUID", "Telemetry Edit Acknowledge"));
            server.On("Update Telemetry", (s, r) => Update(s, r, "TelemetryList", "Telemetry", "TelemetryGUID", "Telemetry Edit Acknowledge", null));
            server.On("Delete Telemetry", (s, r) => Delete(s, r, "TelemetryList", "Telemetry", "TelemetryGUID", "Telemetry Edit Acknowledge", null));

            server.On("Encrypt Key List Request", EncryptKeys);
            server.On("Add Encrypt Key", (s, r) => Add(s, r, "Keys", "Key", "GUID", "Encrypt Key Acknowledge"));
            server.On("Update Encrypt Key", (s, r) => Update(s, r, "Keys", "Key", "GUID", "Encrypt Key Acknowledge", null));
            server.On("Delete Encrypt Key", DeleteEncryptKey);

            server.On("Mail Server Query", MailServer);
            server.On("Update Mail Server", UpdateMailServer);
            server.On("Mail Server Sending Test Request", (s, r) => TestMailServer(s, r, "SMTP", "SMTPServerIP", "SMTPServerPort", "10"));
            server.On("Mail Server Receiving Test Request", (s, r) => TestMailServer(s, r, "POP3", "POP3ServerIP", "POP3ServerPort", "30"));
        }

        /// <summary>A stored section as a one-piece list.</summary>
        private void SendList(Session session, Request request, string replyName, string section)
        {
            session.Send(Message.Reply(request, replyName).AddSinglePiece().AddCopy(_server.Data.Section(section)));
        }

        /// <summary>
        /// Stores the request's item element unless its key is taken; on success passes the
        /// request on.
        /// </summary>
        private void Add(Session session, Request request, string section, string itemName, string key, string ackName)
        {
            XmlElement sent = request.Element(itemName);
            string keyValue = sent == null ? "" : ServerData.Field(sent, key);
            string result = sent == null || keyValue.Length == 0 ? "01"
                : _server.Data.Find(section, itemName, key, keyValue) != null ? "02"
                : "00";
            if (result == "00")
            {
                _server.Data.Upsert(section, sent, key);
                _server.PushToAll(Echo(request));
            }
            Acknowledge(session, request, ackName, result, key, keyValue);
        }

        /// <summary>Replaces a stored item by its key; on success passes the request on.</summary>
        private void Update(Session session, Request request, string section, string itemName, string key, string ackName,
            Action<Message, XmlElement> ackFields)
        {
            XmlElement sent = request.Element(itemName);
            string keyValue = sent == null ? "" : ServerData.Field(sent, key);
            XmlElement old = sent == null ? null : _server.Data.Find(section, itemName, key, keyValue);
            if (old != null)
            {
                _server.Data.Upsert(section, sent, key);
                _server.PushToAll(Echo(request));
            }
            Acknowledge(session, request, ackName, old == null ? "01" : "00", key, keyValue, ackFields, sent);
        }

        /// <summary>
        /// Removes the item whose key the request names (a flat field); on success passes the
        /// request on.
        /// </summary>
        private void Delete(Session session, Request request, string section, string itemName, string key, string ackName,
            Action<Message, XmlElement> ackFields)
        {
            XmlElement old = _server.Data.Find(section, itemName, key, request.Get(key));
            if (old != null)
            {
                old.ParentNode.RemoveChild(old);
                _server.PushToAll(Echo(request));
            }
            Acknowledge(session, request, ackName, old == null ? "01" : "00", key, request.Get(key), ackFields, old);
        }

        /// <summary>A push with the request's name and payload.</summary>
        private static Message Echo(Request request)
        {
            Message push = Message.Push(request.CmdName);
            foreach (XmlNode node in request.Payload.ChildNodes)
                push.AddCopy(node);
            return push;
        }

        /// <summary>
        /// The answer on the request's CmdGUID: the item's key, extra fields (<paramref name="ackFields"/>,
        /// given the item or null) and the Result.
        /// </summary>
        private static void Acknowledge(Session session, Request request, string ackName, string result, string key, string keyValue,
            Action<Message, XmlElement> ackFields = null, XmlElement item = null)
        {
            Message ack = Message.Reply(request, ackName);
            ack.Add(key, keyValue);
            if (ackFields != null)
                ackFields(ack, item);
            ack.Add("Result", result);
            session.Send(ack);
        }

        private static void AccountAck(Message ack, XmlElement account)
        {
            ack.Add("UserName", account == null ? "" : ServerData.Field(account, "UserName"));
        }

        /// <summary>A new account: its user name must be free.</summary>
        private void AddAccount(Session session, Request request)
        {
            XmlElement sent = request.Element("Account");
            string userName = sent == null ? "" : ServerData.Field(sent, "UserName");
            string result = sent == null || ServerData.Field(sent, "AccountGUID").Length == 0 ? "01"
                : _server.Data.FindAccountByGuid(ServerData.Field(sent, "AccountGUID")) != null || _server.Data.FindAccountByName(userName) != null ? "02"
                : "00";
            if (result == "00")
                _server.PushToAll(Message.Push(request.CmdName).AddCopy(_server.Data.Upsert("Accounts", sent, "AccountGUID")));
            Message ack = Message.Reply(request, "Account Edit Acknowledge");
            ack.Add("AccountGUID", sent == null ? "" : ServerData.Field(sent, "AccountGUID"));
            ack.Add("UserName", userName);
            ack.Add("Result", result);
            session.Send(ack);
        }

        /// <summary>
        /// A new radio: its ID must not be used by a radio or an account. It starts offline and
        /// logged in on no dispatch station (the client sends neither).
        /// </summary>
        private void AddDevice(Session session, Request request)
        {
            XmlElement sent = request.Element("Device");
            string radioId = sent == null ? "" : ServerData.Field(sent, "RadioID");
            string result = "00";
            if (sent == null || ServerData.Field(sent, "DeviceGUID").Length == 0)
                result = "01";
            else if (_server.Data.Find("Devices", "Device", "DeviceGUID", ServerData.Field(sent, "DeviceGUID")) != null)
                result = "02";
            else if (_server.Data.Find("Devices", "Device", "RadioID", radioId) != null || _server.Data.Find("Accounts", "Account", "RadioID", radioId) != null)
                result = "07";
            if (result == "00")
            {
                XmlElement device = _server.Data.Upsert("Devices", sent, "DeviceGUID");
                XmlElement status = device["Status"] ?? Message.AddElement(device, "Status");
                status.RemoveAll();
                foreach (string name in new[] { "Online", "Disable", "EmgAlarm", "GenAlarm", "SpeedAlarm", "Lonework", "GPSType" })
                    Message.AddLeaf(status, name, "0");
                if (device["MasterGUID"] == null)
                    Message.AddLeaf(device, "MasterGUID", "");
                _server.PushToAll(Message.Push(request.CmdName).AddCopy(device));
            }
            Acknowledge(session, request, "Device Edit Acknowledge", result, "DeviceGUID", sent == null ? "" : ServerData.Field(sent, "DeviceGUID"));
        }

        /// <summary>The group arrives as flat fields and is stored (and passed on) as a Group.</summary>
        private void AddGroup(Session session, Request request)
        {
            string groupGuid = request.Get("GroupGUID");
            string result = groupGuid.Length == 0 ? "01"
                : _server.Data.Find("Groups", "Group", "GroupGUID", groupGuid) != null
                  || _server.Data.Find("Groups", "Group", "GroupID", request.Get("GroupID")) != null ? "02"
                : "00";
            if (result == "00")
            {
                XmlElement group = Message.AddElement(_server.Data.Section("Groups"), "Group");
                foreach (string field in new[] { "GroupGUID", "GroupID", "Alias", "Description" })
                    Message.AddLeaf(group, field, request.Get(field));
                _server.PushToAll(Message.Push(request.CmdName).AddCopy(group));
            }
            Acknowledge(session, request, "Group Edit Acknowledge", result, "GroupGUID", groupGuid);
        }

        private void UpdateGroup(Session session, Request request)
        {
            XmlElement group = _server.Data.Find("Groups", "Group", "GroupGUID", request.Get("GroupGUID"));
            if (group != null)
            {
                foreach (string field in new[] { "GroupID", "Alias", "Description" })
                {
                    XmlElement e = group[field] ?? Message.AddElement(group, field);
                    e.InnerText = request.Get(field);
                }
                _server.PushToAll(Echo(request));
            }
            Acknowledge(session, request, "Group Edit Acknowledge", group == null ? "01" : "00", "GroupGUID", request.Get("GroupGUID"));
        }

        /// <summary>A logic group goes with its members (relationships).</summary>
        private void DeleteLogicGroup(Session session, Request request)
        {
            string logicGroupGuid = request.Get("LogicGroupGUID");
            if (_server.Data.Find("LogicGroups", "LogicGroup", "LogicGroupGUID", logicGroupGuid) != null)
            {
                while (_server.Data.Remove("RelationshipList", "Relationship", "LogicGroupGUID", logicGroupGuid))
                {
                }
            }
            Delete(session, request, "LogicGroups", "LogicGroup", "LogicGroupGUID", "Logic Group Edit Acknowledge", null);
        }

        /// <summary>
        /// Puts a radio into a logic group: both must exist and the radio must not be in it yet.
        /// </summary>
        private void AddRelationship(Session session, Request request)
        {
            XmlElement sent = request.Element("Relationship");
            string logicGroupGuid = sent == null ? "" : ServerData.Field(sent, "LogicGroupGUID");
            string deviceGuid = sent == null ? "" : ServerData.Field(sent, "DeviceGUID");
            string result = _server.Data.Find("LogicGroups", "LogicGroup", "LogicGroupGUID", logicGroupGuid) == null
                || _server.Data.Find("Devices", "Device", "DeviceGUID", deviceGuid) == null ? "01"
                : FindRelationship(logicGroupGuid, deviceGuid) != null ? "02"
                : "00";
            if (result == "00")
            {
                _server.Data.Section("RelationshipList").AppendChild(_server.Data.Doc.ImportNode(sent, true));
                _server.PushToAll(Echo(request));
            }
            RelationshipAck(session, request, logicGroupGuid, deviceGuid, result);
        }

        private void DeleteRelationship(Session session, Request request)
        {
            XmlElement old = FindRelationship(request.Get("LogicGroupGUID"), request.Get("DeviceGUID"));
            if (old != null)
            {
                old.ParentNode.RemoveChild(old);
                _server.PushToAll(Echo(request));
            }
            RelationshipAck(session, request, request.Get("LogicGroupGUID"), request.Get("DeviceGUID"), old == null ? "01" : "00");
        }

        private XmlElement FindRelationship(string logicGroupGuid, string deviceGuid)
        {
            foreach (XmlElement relationship in _server.Data.Items("RelationshipList", "Relationship"))
            {
                if (ServerData.Field(relationship, "LogicGroupGUID") == logicGroupGuid && ServerData.Field(relationship, "DeviceGUID") == deviceGuid)
                    return relationship;
            }
            return null;
        }

        private static void RelationshipAck(Session session, Request request, string logicGroupGuid, string deviceGuid, string result)
        {
            Message ack = Message.Reply(request, "Logic Group relationship Edit Acknowledge");
            ack.Add("LogicGroupGUID", logicGroupGuid);
            ack.Add("DeviceGUID", deviceGuid);
            ack.Add("Result", result);
            session.Send(ack);
        }

        /// <summary>
        /// Stores the station as sent, keeping the server's Status (its online state, which the
        /// client does not set).
        /// </summary>
        private void UpdateMaster(Session session, Request request)
        {
            XmlElement sent = request.Element("Master");
            string masterGuid = sent == null ? "" : ServerData.Field(sent, "MasterGUID");
            XmlElement old = _server.Data.Find("Masters", "Master", "MasterGUID", masterGuid);
            if (old != null)
            {
                XmlElement oldStatus = old["Status"];
                XmlElement stored = _server.Data.Upsert("Masters", sent, "MasterGUID");
                if (oldStatus != null)
                    stored.ReplaceChild(oldStatus, stored["Status"] ?? stored.AppendChild(_server.Data.Doc.CreateElement("Status")));
                _server.PushToAll(Message.Push(request.CmdName).AddCopy(stored));
            }
            Acknowledge(session, request, "Master Radio Update Acknowledge", old == null ? "01" : "00", "MasterGUID", masterGuid);
        }

        private void EncryptKeys(Session session, Request request)
        {
            session.Send(Message.Reply(request, "Encrypt Key List Response").AddSinglePiece().Add("Result", "00").AddCopy(_server.Data.Section("Keys")));
        }

        /// <summary>The request names the key flat; the push carries it as Key{GUID}.</summary>
        private void DeleteEncryptKey(Session session, Request request)
        {
            string guid = request.Get("GUID");
            bool removed = _server.Data.Remove("Keys", "Key", "GUID", guid);
            if (removed)
            {
                Message push = Message.Push(request.CmdName);
                Message.AddLeaf(push.AddElement("Key"), "GUID", guid);
                _server.PushToAll(push);
            }
            Acknowledge(session, request, "Encrypt Key Acknowledge", removed ? "00" : "01", "GUID", guid);
        }

        /// <summary>The mail server settings: SMTP and POP3, empty until first saved.</summary>
        private void MailServer(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Mail Server Query Response");
            foreach (XmlNode node in _server.Data.Section("MailServer").ChildNodes)
                reply.AddCopy(node);
            session.Send(reply);
        }

        private void UpdateMailServer(Session session, Request request)
        {
            XmlElement mailServer = _server.Data.Section("MailServer");
            mailServer.RemoveAll();
            foreach (XmlNode node in request.Payload.ChildNodes)
                mailServer.AppendChild(_server.Data.Doc.ImportNode(node, true));
            _server.PushToAll(Echo(request));
            MailAck(session, request, "00");
        }

        /// <summary>
        /// A test reaches the mail server named in the request: 00 when it accepts a connection,
        /// otherwise <paramref name="noResponse"/> (the server does not answer). No mail is sent.
        /// </summary>
        private static void TestMailServer(Session session, Request request, string part, string hostField, string portField, string noResponse)
        {
            XmlElement settings = request.Element(part);
            string host = settings == null ? "" : ServerData.Field(settings, hostField);
            int port;
            string result = noResponse;
            if (host.Length > 0 && int.TryParse(settings == null ? "" : ServerData.Field(settings, portField), out port))
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        if (client.ConnectAsync(host, port).Wait(3000))
                            result = "00";
                    }
                }
                catch (Exception)
                {
                }
            }
            MailAck(session, request, result);
        }

        private static void MailAck(Session session, Request request, string result)
        {
            Message ack = Message.Reply(request, "Mail Server Command Acknowledge");
            ack.Add("Result", result);
            ack.Add("ResponseCommand", request.CmdName);
            session.Send(ack);
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): geofences, points of interest and over-speed alarms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// What the GPS view's geofence, point and speed parts send, and the alarms a radio raises.
    /// <para>The data sections: <c>RegionList</c> (<c>Region</c>: RegionGUID, Name, Color, Desp,
    /// NodeList/Node{Longitude, Latitude}), <c>RuleList</c> (<c>Rule</c>: RuleGUID, Name, Desp,
    /// Enable, AlarmType Enter/Leave, RegionList/Region{RegionGUID}, RadioList/Radio{RadioID}),
    /// <c>POIList</c> (<c>POI</c>: POIGUID, POIType, POIName, Longitude, Latitude, Description),
    /// the geofence alarms <c>AlarmList</c> (<c>Alarm</c>, the fields of the client's alarm list;
    /// AlarmType 0 leaving, 1 entering; AlarmStatus 1 open) and the over-speed alarms
    /// <c>SpeedAlarmList</c> (<c>Alarm</c>: AlarmGUID, RadioGUID, RadioID, RadioAlias,
    /// AlarmStatus Alarm/UnAlarm, CfgMaxSpeed, AlarmSpeed, AlarmTime, AlarmDesp, UnAlarmTime,
    /// UnAlarmDesp).</para>
    /// <para>An added, updated or deleted region or point is acknowledged to its sender and passed
    /// on to every other logged-in client; so is a new rule list (which replaces the old one).
    /// Result codes: 00 done, 01 unknown or unnamed region or point, or a rule naming a region or
    /// radio that does not exist.</para>
    /// <para>Console: <c>geofence &lt;radioID&gt; &lt;regionName&gt;</c> raises the alarm an
    /// enabled rule of that radio and region gives (crossing the region's edge the way the rule
    /// watches); <c>overspeed &lt;radioID&gt; &lt;speed&gt;</c> reports the radio's speed (km/h):
    /// above Settings/MaxSpeed it opens an over-speed alarm, at or below it closes the open one.
    /// Both push their report to every logged-in client and log it (a system entry of the event log).</para>
    /// </summary>
    public sealed class RegionsArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Region List Request", (s, r) => List(s, r, "Region List Response", "RegionList"));
            server.On("Rule List Request", (s, r) => List(s, r, "Rule List Response", "RuleList"));
            server.On("POI List Request", (s, r) => List(s, r, "POI List Response", "POIList"));
            server.On("Geofencing Alarm List Request", GeofencingAlarmList);
            server.On("Add Region", AddRegion);
            server.On("Update Region", UpdateRegion);
            server.On("Delete Region", DeleteRegion);
            server.On("Update Rule List Request", UpdateRuleList);
            server.On("Add POI", AddPoi);
            server.On("Update POI", UpdatePoi);
            server.On("Delete POI", DeletePoi);
            server.On("Query Over Speed Alarm List", OverSpeedAlarmList);
            server.On("Query Over Speed Alarm Count Request", OverSpeedAlarmCount);
            server.On("Query Over Speed Alarm By Page Request", OverSpeedAlarmPage);
            server.OnConsole("geofence", "geofence <radioID> <regionName>   the radio crosses the region's edge (Geofencing Alarm Report to every client)", Geofence);
            server.OnConsole("overspeed", "overspeed <radioID> <speed>   the radio's speed in km/h (Over Speed Alarm Report to every client when it opens or closes an alarm)", OverSpeed);
        }

        /// <summary>A stored section in one piece.</summary>
        private void List(Session session, Request request, string cmdName, string section)
        {
            Message reply = Message.Reply(request, cmdName).AddSinglePiece();
            reply.Add("Result", "00");
            reply.AddCopy(_server.Data.Section(section));
            session.Send(reply);
        }

        /// <summary>The open geofence alarms, as the client's alarm list reads them.</summary>
        private void GeofencingAlarmList(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Geofencing Alarm Query Response").AddSinglePiece();
            reply.Add("Result", "00");
            XmlElement list = reply.AddElement("AlarmList");
            foreach (XmlElement alarm in _server.Data.Items("AlarmList", "Alarm").Where(a => ServerData.Field(a, "AlarmStatus") == "1"))
                reply.AddCopy(list, alarm);
            session.Send(reply);
        }

        private void AddRegion(Session session, Request request)
        {
            string guid = request.Get("RegionGUID");
            bool done = guid != "" && request.Get("Name") != "";
            if (done)
            {
                XmlElement region = _server.Data.Doc.CreateElement("Region");
                foreach (string field in new[] { "RegionGUID", "Name", "Color", "Desp" })
                    Message.AddLeaf(region, field, request.Get(field));
                region.AppendChild(_server.Data.Doc.ImportNode(request.Element("NodeList") ?? _server.Data.Doc.CreateElement("NodeList"), true));
                _server.Data.Upsert("RegionList", region, "RegionGUID");
            }
            RegionAcknowledge(session, request, done, "PackageInfo", "RegionGUID", "Name", "Color", "Desp", "NodeList");
        }

        private void UpdateRegion(Session session, Request request)
        {
            XmlElement region = _server.Data.Find("RegionList", "Region", "RegionGUID", request.Get("RegionGUID"));
            bool done = region != null && request.Get("Name") != "";
            if (done)
            {
                foreach (string field in new[] { "Name", "Color", "Desp" })
                    SetField(region, field, request.Get(field));
            }
            RegionAcknowledge(session, request, done, "RegionGUID", "Name", "Color", "Desp");
        }

        private void DeleteRegion(Session session, Request request)
        {
            bool done = _server.Data.Remove("RegionList", "Region", "RegionGUID", request.Get("RegionGUID"));
            RegionAcknowledge(session, request, done, "RegionGUID", "Name");
        }

        /// <summary>Region Edit Acknowledge to the sender; when done, the request to the others.</summary>
        private void RegionAcknowledge(Session session, Request request, bool done, params string[] fields)
        {
            Message reply = Message.Reply(request, "Region Edit Acknowledge");
            reply.Add("RegionGUID", request.Get("RegionGUID"));
            reply.Add("Name", request.Get("Name"));
            reply.Add("Result", done ? "00" : "01");
            session.Send(reply);
            if (done)
                PassOn(session, request, fields);
        }

        /// <summary>The request's fields (copied whole) pushed under its name to every other client.</summary>
        private void PassOn(Session session, Request request, params string[] fields)
        {
            Message push = Message.Push(request.CmdName);
            foreach (string field in fields)
                push.AddCopy(request.Element(field) ?? push.Payload.OwnerDocument.CreateElement(field));
            _server.PushToAll(push, session);
        }

        /// <summary>
        /// The client's whole rule list replaces the stored one. The other clients get it with each
        /// radio's RadioID directly under RadioList, as their parser of this command reads it.
        /// </summary>
        private void UpdateRuleList(Session session, Request request)
        {
            XmlElement rules = request.Element("RuleList") ?? request.Payload.OwnerDocument.CreateElement("RuleList");
            bool done = true;
            foreach (XmlElement rule in rules.ChildNodes.OfType<XmlElement>())
            {
                done &= Children(rule, "RegionList").All(r => _server.Data.Find("RegionList", "Region", "RegionGUID", ServerData.Field(r, "RegionGUID")) != null)
                    && Children(rule, "RadioList").All(r => _server.Data.Find("Devices", "Device", "RadioID", ServerData.Field(r, "RadioID")) != null);
            }
            Message reply = Message.Reply(request, "Rule List Eidt Acknowledge");
            reply.Add("Result", done ? "00" : "01");
            session.Send(reply);
            if (!done)
                return;

            XmlElement stored = _server.Data.Section("RuleList");
            stored.ParentNode.ReplaceChild(_server.Data.Doc.ImportNode(rules, true), stored);
            Message push = Message.Push(request.CmdName);
            XmlElement pushed = (XmlElement)push.AddCopy(rules).Payload["RuleList"];
            foreach (XmlElement radioList in pushed.GetElementsByTagName("RadioList").OfType<XmlElement>().ToList())
            {
                foreach (XmlElement radio in radioList.ChildNodes.OfType<XmlElement>().ToList())
                    radioList.ReplaceChild(radio["RadioID"] ?? push.Payload.OwnerDocument.CreateElement("RadioID"), radio);
            }
            _server.PushToAll(push, session);
        }

        /// <summary>The items under a rule's list element (its regions or radios).</summary>
        private static List<XmlElement> Children(XmlElement parent, string listName)
        {
            XmlElement list = parent[listName];
            return list == null ? new List<XmlElement>() : list.ChildNodes.OfType<XmlElement>().ToList();
        }

        private void AddPoi(Session session, Request request)
        {
            bool done = request.Get("POIGUID") != "" && request.Get("POIName") != "";
            if (done)
            {
                XmlElement poi = _server.Data.Doc.CreateElement("POI");
                foreach (string field in new[] { "POIGUID", "POIType", "POIName", "Longitude", "Latitude", "Description" })
                    Message.AddLeaf(poi, field, request.Get(field));
                _server.Data.Upsert("POIList", poi, "POIGUID");
            }
            PoiAcknowledge(session, request, done, "POIGUID", "POIType", "POIName", "Longitude", "Latitude", "Description");
        }

        private void UpdatePoi(Session session, Request request)
        {
            XmlElement poi = _server.Data.Find("POIList", "POI", "POIGUID", request.Get("POIGUID"));
            bool done = poi != null && request.Get("POIName") != "";
            if (done)
            {
                SetField(poi, "POIName", request.Get("POIName"));
                SetField(poi, "Description", request.Get("Description"));
            }
            PoiAcknowledge(session, request, done, "POIGUID", "POIName", "Description");
        }

        private void DeletePoi(Session session, Request request)
        {
            XmlElement poi = _server.Data.Find("POIList", "POI", "POIGUID", request.Get("POIGUID"));
            if (poi != null)
                poi.ParentNode.RemoveChild(poi);
            PoiAcknowledge(session, request, poi != null, "POIGUID");
        }

        /// <summary>POI Edit Acknowledge (the point's GUID and name under RegionGUID and Name, as the client reads them).</summary>
        private void PoiAcknowledge(Session session, Request request, bool done, params string[] fields)
        {
            Message reply = Message.Reply(request, "POI Edit Acknowledge");
            reply.Add("RegionGUID", request.Get("POIGUID"));
            reply.Add("Name", request.Get("POIName"));
            reply.Add("Result", done ? "00" : "01");
            session.Send(reply);
            if (done)
                PassOn(session, request, fields);
        }

        private void Geofence(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: geofence <radioID> <regionName>");
                return;
            }
            string regionName = string.Join(" ", args.Skip(1));
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            XmlElement region = _server.Data.Find("RegionList", "Region", "Name", regionName);
            if (device == null || region == null)
            {
                Console.Error.WriteLine("geofence: no radio " + args[0] + " or no region " + regionName);
                return;
            }
            string regionGuid = ServerData.Field(region, "RegionGUID");
            XmlElement rule = _server.Data.Items("RuleList", "Rule").FirstOrDefault(r => ServerData.Field(r, "Enable").Equals("True", StringComparison.OrdinalIgnoreCase)
                && Children(r, "RegionList").Any(g => ServerData.Field(g, "RegionGUID") == regionGuid)
                && Children(r, "RadioList").Any(d => ServerData.Field(d, "RadioID") == args[0]));
            if (rule == null)
            {
                Console.Out.WriteLine("geofence " + args[0] + ": no enabled rule watches it in " + regionName + ", no alarm");
                return;
            }

            XmlElement alarm = Message.AddElement(_server.Data.Section("AlarmList"), "Alarm");
            Message.AddLeaf(alarm, "GUID", Message.NewGuid());
            Message.AddLeaf(alarm, "AlarmType", ServerData.Field(rule, "AlarmType") == "Leave" ? "0" : "1");
            Message.AddLeaf(alarm, "AlarmStatus", "1");
            Message.AddLeaf(alarm, "RadioID", args[0]);
            Message.AddLeaf(alarm, "RadioAlias", ServerData.Field(device, "Alias"));
            Message.AddLeaf(alarm, "RuleGUID", ServerData.Field(rule, "RuleGUID"));
            Message.AddLeaf(alarm, "RuleName", ServerData.Field(rule, "Name"));
            Message.AddLeaf(alarm, "RegionGUID", regionGuid);
            Message.AddLeaf(alarm, "AlarmDatetime", Message.Now());
            Message.AddLeaf(alarm, "UnalarmDatetime", "");
            SetStatus(device, "GenAlarm", "1");
            ReportsArea.LogEvent(_server, null, "1", "90", args[0], ServerData.Field(device, "Alias"), "", "",
                "[{0}] " + (ServerData.Field(alarm, "AlarmType") == "0" ? "left " : "entered ") + regionName + " (" + ServerData.Field(rule, "Name") + ")");

            Message report = Message.Push("Geofencing Alarm Report");
            report.Add("RadioGUID", ServerData.Field(device, "DeviceGUID"));
            report.Add("RadioID", args[0]);
            report.Add("AlarmActive", "Alarm");
            int n = _server.PushToAll(report);
            Console.Out.WriteLine("geofence " + args[0] + ": alarm " + ServerData.Field(alarm, "GUID") + " sent to " + n + " client(s)");
        }

        private void OverSpeed(string[] args)
        {
            double speed;
            if (args.Length != 2 || !double.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out speed))
            {
                Console.Error.WriteLine("usage: overspeed <radioID> <speed>");
                return;
            }
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            if (device == null)
            {
                Console.Error.WriteLine("overspeed: no radio " + args[0]);
                return;
            }
            double maxSpeed;
            if (!double.TryParse(_server.Data.Setting("MaxSpeed"), NumberStyles.Float, CultureInfo.InvariantCulture, out maxSpeed))
                maxSpeed = 80;
            XmlElement alarm = _server.Data.Items("SpeedAlarmList", "Alarm").FirstOrDefault(a => ServerData.Field(a, "RadioID") == args[0] && ServerData.Field(a, "AlarmStatus") == "Alarm");
            if (speed > maxSpeed && alarm == null)
            {
                alarm = Message.AddElement(_server.Data.Section("SpeedAlarmList"), "Alarm");
                Message.AddLeaf(alarm, "AlarmGUID", Message.NewGuid());
                Message.AddLeaf(alarm, "RadioGUID", ServerData.Field(device, "DeviceGUID"));
                Message.AddLeaf(alarm, "RadioID", args[0]);
                Message.AddLeaf(alarm, "RadioAlias", ServerData.Field(device, "Alias"));
                Message.AddLeaf(alarm, "AlarmStatus", "Alarm");
                Message.AddLeaf(alarm, "CfgMaxSpeed", maxSpeed.ToString(CultureInfo.InvariantCulture));
                Message.AddLeaf(alarm, "AlarmSpeed", speed.ToString(CultureInfo.InvariantCulture));
                Message.AddLeaf(alarm, "AlarmTime", Message.Now());
                Message.AddLeaf(alarm, "AlarmDesp", "");
                Message.AddLeaf(alarm, "UnAlarmTime", "");
                Message.AddLeaf(alarm, "UnAlarmDesp", "");
            }
            else if (speed <= maxSpeed && alarm != null)
            {
                SetField(alarm, "AlarmStatus", "UnAlarm");
                SetField(alarm, "UnAlarmTime", Message.Now());
            }
            else
            {
                Console.Out.WriteLine("overspeed " + args[0] + ": " + (alarm == null ? "within " : "still over ") + maxSpeed.ToString(CultureInfo.InvariantCulture) + ", no change");
                return;
            }
            SetStatus(device, "SpeedAlarm", speed > maxSpeed ? "1" : "0");
            ReportsArea.LogEvent(_server, null, "1", "90", args[0], ServerData.Field(device, "Alias"), "", "",
                "[{0}] " + (speed > maxSpeed ? "over " : "back within ") + "the speed limit: " + args[1] + " km/h (limit " + maxSpeed.ToString(CultureInfo.InvariantCulture) + ")");

            Message report = Message.Push("Over Speed Alarm Report");
            foreach (string field in new[] { "AlarmGUID", "RadioGUID", "RadioID", "AlarmStatus", "CfgMaxSpeed", "AlarmSpeed", "AlarmTime", "AlarmDesp" })
                report.Add(field, ServerData.Field(alarm, field));
            int n = _server.PushToAll(report);
            Console.Out.WriteLine("overspeed " + args[0] + ": " + ServerData.Field(alarm, "AlarmStatus") + " " + ServerData.Field(alarm, "AlarmGUID") + " sent to " + n + " client(s)");
        }

        /// <summary>The open over-speed alarms.</summary>
        private void OverSpeedAlarmList(Session session, Request request)
        {
            SpeedAlarms(session, request, _server.Data.Items("SpeedAlarmList", "Alarm").Where(a => ServerData.Field(a, "AlarmStatus") == "Alarm"));
        }

        private void OverSpeedAlarmCount(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Query Over Speed Alarm Count Response");
            reply.Add("Result", "00");
            reply.Add("RecordCount", QuerySpeedAlarms(request).Count().ToString(CultureInfo.InvariantCulture));
            session.Send(reply);
        }

        /// <summary>Page PageIndex (from 1) of CountOfPage alarms.</summary>
        private void OverSpeedAlarmPage(Session session, Request request)
        {
            int countOfPage, pageIndex;
            int.TryParse(request.Get("CountOfPage"), out countOfPage);
            int.TryParse(request.Get("PageIndex"), out pageIndex);
            SpeedAlarms(session, request, QuerySpeedAlarms(request).Skip(Math.Max(pageIndex - 1, 0) * countOfPage).Take(countOfPage));
        }

        private static void SpeedAlarms(Session session, Request request, IEnumerable<XmlElement> alarms)
        {
            Message reply = Message.Reply(request, "Query Over Speed Alarm Response").AddSinglePiece();
            reply.Add("Result", "00");
            XmlElement list = reply.AddElement("AlarmList");
            foreach (XmlElement alarm in alarms)
                reply.AddCopy(list, alarm);
            session.Send(reply);
        }

        /// <summary>
        /// AlarmStatus: the statuses asked for, comma-separated (Alarm, UnAlarm); RadioID "" or "0"
        /// any radio; the alarm's time between StartTime and EndTime. Newest first.
        /// </summary>
        private IEnumerable<XmlElement> QuerySpeedAlarms(Request request)
        {
            string[] statuses = request.Get("AlarmStatus").Split(',');
            string radioId = request.Get("RadioID");
            DateTime start = ParseTime(request.Get("StartTime"));
            DateTime end = ParseTime(request.Get("EndTime"));
            return _server.Data.Items("SpeedAlarmList", "Alarm").Where(a =>
                statuses.Contains(ServerData.Field(a, "AlarmStatus"))
                && (radioId == "" || radioId == "0" || ServerData.Field(a, "RadioID") == radioId)
                && ParseTime(ServerData.Field(a, "AlarmTime")) >= start && ParseTime(ServerData.Field(a, "AlarmTime")) <= end)
                .OrderByDescending(a => ParseTime(ServerData.Field(a, "AlarmTime")));
        }

        private static DateTime ParseTime(string text)
        {
            DateTime time;
            DateTime.TryParseExact(text, Message.TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
            return time;
        }

        private static void SetField(XmlElement item, string name, string value)
        {
            XmlElement e = item[name] ?? Message.AddElement(item, name);
            e.InnerText = value;
        }

        private static void SetStatus(XmlElement device, string name, string value)
        {
            SetField(device["Status"] ?? Message.AddElement(device, "Status"), name, value);
        }
    }
}

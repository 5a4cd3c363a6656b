// Plain stand-in for the dispatch server (which commands radios and can't be had): the radios' GPS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The radios' positions. The Device's Longitude/Latitude (at GpsDate) of the data file is
    /// where the radio last reported (the Device List gives it); the radio is there until it moves.
    /// <c>GPS Data Query</c> is answered with <c>GPS Command Response</c>, then the radio reports
    /// where it is (<c>GPS Data Report</c>). <c>GPS Tracking Start</c> (also
    /// the dispatch tree's reset tracking) makes the radio report every IntervalTime seconds,
    /// <c>QuickGPS Tracking Start</c> every GpsInterval seconds of its data, each time a step
    /// further along a short closed path (12 steps of about 45 m, turning 30° a step), until
    /// <c>GPS Tracking Stop</c> / <c>QuickGPS Tracking Stop</c>; an offline or disabled radio
    /// reports nothing. Reports go to every logged-in client. Every report sent is recorded in
    /// the data section <c>GPSRecords</c>, a <c>GPSNode</c> each with the fields of the client's
    /// <c>GPS Record Query Response</c> (DeviceGUID, DeviceID, Alias, Longitude, Latitude, Speed in
    /// knots, GpsTime, Direction, GpsType, GpsContext), for the history query. Result codes as in
    /// <see cref="RadioArea"/>; a radio without GPS (HasGps not 1) or a start without a positive
    /// interval: 04. The console command <c>move &lt;radioID&gt; &lt;longitude&gt; &lt;latitude&gt;</c>
    /// moves a radio (it reports the new position when it is next located or tracked).
    /// </summary>
    public sealed class GpsArea : IHandlerArea
    {
        /// <summary>One step of a tracked radio, in degrees of latitude (about 45 m).</summary>
        private const double Step = 0.0004;

        private Server _server;

        /// <summary>The tracked radios (by RadioID): their report timer and the steps gone.</summary>
        private readonly Dictionary<string, Timer> _tracking = new Dictionary<string, Timer>();
        private readonly Dictionary<string, int> _steps = new Dictionary<string, int>();

        /// <summary>Where the radios that moved are (by RadioID): longitude, latitude.</summary>
        private readonly Dictionary<string, double[]> _moved = new Dictionary<string, double[]>();

        public void Register(Server server)
        {
            _server = server;
            server.On("GPS Data Query", Query);
            server.On("GPS Tracking Start", TrackingStart);
            server.On("QuickGPS Tracking Start", TrackingStart);
            server.On("GPS Tracking Stop", TrackingStop);
            server.On("QuickGPS Tracking Stop", TrackingStop);
            server.OnConsole("move", "move <radioID> <longitude> <latitude>   the radio goes there (it reports when located or tracked)", MoveTo);
        }

        private void MoveTo(string[] args)
        {
            double longitude, latitude;
            XmlElement device = args.Length == 3 ? FindRadio(args[0]) : null;
            if (device == null || !double.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude)
                || !double.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude))
            {
                System.Console.Error.WriteLine("usage: move <radioID> <longitude> <latitude> (a radio of the data file)");
                return;
            }
            _moved[args[0]] = new[] { longitude, latitude };
            System.Console.Out.WriteLine("move " + args[0] + ": at " + Text(longitude) + ", " + Text(latitude));
        }

        private void Query(Session session, Request request)
        {
            XmlElement device = FindRadio(request.Get("RadioID"));
            string result = Reach(device);
            Respond(session, request, result);
            if (result == "00")
                Report(device, 0, 0);
        }

        private void TrackingStart(Session session, Request request)
        {
            string radioId = request.Get("RadioID");
            XmlElement device = FindRadio(radioId);
            string result = Reach(device);
            int interval = 0;
            if (result == "00" && (!int.TryParse(request.CmdName == "GPS Tracking Start" ? request.Get("IntervalTime")
                : ServerData.Field(device, "GpsInterval"), out interval) || interval <= 0))
                result = "04";
            Respond(session, request, result);
            if (result != "00")
                return;

            StopTracking(radioId);
            _tracking[radioId] = new Timer(state =>
            {
                lock (_server.Lock)
                    Move(radioId, interval);
            }, null, interval * 1000, interval * 1000);
        }

        private void TrackingStop(Session session, Request request)
        {
            string result = Reach(FindRadio(request.Get("RadioID")));
            Respond(session, request, result);
            if (result == "00")
                StopTracking(request.Get("RadioID"));
        }

        private void StopTracking(string radioId)
        {
            Timer timer;
            if (_tracking.TryGetValue(radioId, out timer))
            {
                timer.Dispose();
                _tracking.Remove(radioId);
            }
        }

        /// <summary>The tracked radio's next step, and its report.</summary>
        private void Move(string radioId, int interval)
        {
            XmlElement device = FindRadio(radioId);
            if (!_tracking.ContainsKey(radioId) || Reach(device) != "00")
                return;
            int step;
            _steps.TryGetValue(radioId, out step);
            _steps[radioId] = step + 1;
            int direction = step % 12 * 30;
            double[] at = Position(device);
            double latitude = at[1] + Step * Math.Cos(direction * Math.PI / 180);
            double longitude = at[0] + Step * Math.Sin(direction * Math.PI / 180) / Math.Cos(latitude * Math.PI / 180);
            _moved[radioId] = new[] { longitude, latitude };
            // metres per second (a degree of latitude is about 111 km) in knots
            Report(device, Step * 111320 / interval * 3600 / 1852, direction);
        }

        /// <summary>
        /// Where the radio is as a GPS Data Report (Status 0: positioned) to every client; it
        /// becomes the Device's last reported position, and goes into the record.
        /// </summary>
        private void Report(XmlElement device, double speed, int direction)
        {
            string now = Message.Now();
            double[] at = Position(device);
            SetField(device, "Longitude", Text(at[0]));
            SetField(device, "Latitude", Text(at[1]));
            SetField(device, "GpsDate", now);
            XmlElement status = device["Status"];
            string gpsType = status == null ? "0" : ServerData.Field(status, "GPSType");
            string knots = speed.ToString("0.00", CultureInfo.InvariantCulture);
            string heading = direction.ToString(CultureInfo.InvariantCulture);

            Message report = Message.Push("GPS Data Report");
            report.Add("MasterGUID", ServerData.Field(device, "MasterGUID"));
            report.Add("RadioID", ServerData.Field(device, "RadioID"));
            report.Add("Status", "0");
            report.Add("GpsType", gpsType);
            report.Add("Speed", knots);
            report.Add("Direction", heading);
            report.Add("Longitude", ServerData.Field(device, "Longitude"));
            report.Add("Latitude", ServerData.Field(device, "Latitude"));
            report.Add("DateTime", now);
            _server.PushToAll(report);

            XmlElement node = Message.AddElement(_server.Data.Section("GPSRecords"), "GPSNode");
            Message.AddLeaf(node, "DeviceGUID", ServerData.Field(device, "DeviceGUID"));
            Message.AddLeaf(node, "DeviceID", ServerData.Field(device, "RadioID"));
            Message.AddLeaf(node, "Alias", ServerData.Field(device, "Alias"));
            Message.AddLeaf(node, "Longitude", ServerData.Field(device, "Longitude"));
            Message.AddLeaf(node, "Latitude", ServerData.Field(device, "Latitude"));
            Message.AddLeaf(node, "Speed", knots);
            Message.AddLeaf(node, "GpsTime", now);
            Message.AddLeaf(node, "Direction", heading);
            Message.AddLeaf(node, "GpsType", gpsType);
            Message.AddLeaf(node, "GpsContext", "");
        }

        private static void Respond(Session session, Request request, string result)
        {
            Message reply = Message.Reply(request, "GPS Command Response");
            reply.Add("ResponseCommand", request.CmdName);
            reply.Add("MasterGUID", request.Get("MasterGUID"));
            reply.Add("RadioID", request.Get("RadioID"));
            reply.Add("Result", result);
            session.Send(reply);
        }

        /// <summary>Whether the radio can be located: "00", or the failure code.</summary>
        private static string Reach(XmlElement device)
        {
            string result = RadioArea.Reach(device, false);
            if (result == "00" && ServerData.Field(device, "HasGps") != "1")
                result = "04";
            return result;
        }

        private XmlElement FindRadio(string radioId)
        {
            return _server.Data.Find("Devices", "Device", "RadioID", radioId);
        }

        /// <summary>Where the radio is: where it moved, else where it last reported.</summary>
        private double[] Position(XmlElement device)
        {
            double[] at;
            if (_moved.TryGetValue(ServerData.Field(device, "RadioID"), out at))
                return at;
            at = new double[2];
            double.TryParse(ServerData.Field(device, "Longitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out at[0]);
            double.TryParse(ServerData.Field(device, "Latitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out at[1]);
            return at;
        }

        private static string Text(double coordinate)
        {
            return coordinate.ToString("0.000000", CultureInfo.InvariantCulture);
        }

        private static void SetField(XmlElement device, string name, string value)
        {
            XmlElement e = device[name] ?? Message.AddElement(device, name);
            e.InnerText = value;
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): the radios' recorded positions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// <c>GPS Record Query</c> (the history track's query: StartDatetime, EndDatetime
    /// "yyyy-MM-dd HH:mm:ss", RadioID, empty for every radio, GPSEventType 0 for every position or
    /// the bits a position's GpsType must share) is answered from the data section
    /// <c>GPSRecords</c>: the positions of the data file and those recorded as the radios report
    /// them, a <c>GPSNode</c> each with the fields of the client's reply (DeviceGUID, DeviceID,
    /// Alias, Longitude, Latitude, Speed in knots, GpsTime, Direction, GpsType, GpsContext). The
    /// positions of the radio within the time range (both ends included), oldest first, go out in
    /// <c>GPS Record Query Response</c> pieces of <see cref="PieceSize"/> positions, each with
    /// PackageInfo{CurrentPiece, LastPiece (1 on the last)}, Result and GPSNodeList; no position
    /// gives one empty last piece. Result 00, or 04 for a time that can't be read.
    /// </summary>
    public sealed class HistoryArea : IHandlerArea
    {
        /// <summary>Positions per piece.</summary>
        public const int PieceSize = 5;

        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("GPS Record Query", Query);
        }

        private void Query(Session session, Request request)
        {
            DateTime start, end;
            int eventType;
            bool valid = TryParseTime(request.Get("StartDatetime"), out start) & TryParseTime(request.Get("EndDatetime"), out end);
            if (!int.TryParse(request.Get("GPSEventType"), NumberStyles.Integer, CultureInfo.InvariantCulture, out eventType))
                eventType = 0;
            string radioId = request.Get("RadioID");

            List<XmlElement> nodes = new List<XmlElement>();
            if (valid)
            {
                nodes = _server.Data.Items("GPSRecords", "GPSNode")
                    .Select(node => new { Node = node, Time = Time(node) })
                    .Where(n => n.Time.HasValue && n.Time.Value >= start && n.Time.Value <= end
                        && (radioId.Length == 0 || ServerData.Field(n.Node, "DeviceID") == radioId)
                        && (eventType == 0 || (GpsType(n.Node) & eventType) != 0))
                    .OrderBy(n => n.Time.Value)
                    .Select(n => n.Node)
                    .ToList();
            }

            int pieces = Math.Max(1, (nodes.Count + PieceSize - 1) / PieceSize);
            for (int piece = 1; piece <= pieces; piece++)
            {
                Message reply = Message.Reply(request, "GPS Record Query Response");
                XmlElement package = reply.AddElement("PackageInfo");
                Message.AddLeaf(package, "CurrentPiece", piece.ToString(CultureInfo.InvariantCulture));
                Message.AddLeaf(package, "LastPiece", piece == pieces ? "1" : "0");
                reply.Add("Result", valid ? "00" : "04");
                XmlElement list = reply.AddElement("GPSNodeList");
                foreach (XmlElement node in nodes.Skip((piece - 1) * PieceSize).Take(PieceSize))
                    reply.AddCopy(list, node);
                session.Send(reply);
            }
        }

        private static bool TryParseTime(string text, out DateTime time)
        {
            return DateTime.TryParseExact(text.Trim(), Message.TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
        }

        private static DateTime? Time(XmlElement node)
        {
            DateTime time;
            return TryParseTime(ServerData.Field(node, "GpsTime"), out time) ? time : (DateTime?)null;
        }

        private static int GpsType(XmlElement node)
        {
            int type;
            return int.TryParse(ServerData.Field(node, "GpsType"), NumberStyles.Integer, CultureInfo.InvariantCulture, out type) ? type : 0;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The history track's jobs from the program's start: the client (bin/ClientDriver.exe, job
    /// "history") logged in to the stand-in server, licensed for the history track, dispatch and
    /// GPS modules (the tree's GPS items need the GPS plug-in), asks for a radio's track from the
    /// dispatch tree's menu. The server's data file
    /// holds the radios' positions: radio 2001 eight on 2025-01-01 07:32 to 08:00, sent in two
    /// pieces; radio 2003 three on 2024-12-31.
    /// </summary>
    public class HistoryTrackTests
    {
        private const string Modules = "CReportQueryServicePlugin,CCallctrlPlugin,LocationServerPlugin";

        [Fact]
        public void QueryListsTheRadiosPositionsAndDrawsThemAsALine()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "query"))
            {
                Assert.Equal("shown: True", client.WaitLine("shown: ", 90));
                Assert.Equal("radio: Patrol 1(2001)", client.WaitLine("radio: ", 10));
                string[] rows = client.WaitLine("rows: ", 60).Substring(6).Split(',');
                Assert.Equal(new[] { "07:32", "07:36", "07:40", "07:44", "07:48", "07:52", "07:56", "08:00" }.Select(t => "Patrol 1@2025-01-01 " + t + ":00"), rows);
                // about 890 m from the first position to the last, in the configured unit
                Assert.Matches(@"^result: Positions: 8   Distance: (0\.89 km|89\d\.\d\d m|0\.55 mi)$", client.WaitLine("result: ", 10));
                // the whole track at once
                Assert.True(int.Parse(client.WaitLine("line: ", 30).Substring(6)) > 50);
            }
        }

        [Fact]
        public void DispatchTabShowsTheLogAtItsHeightAfterTheHistoryTab()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("logheight", server.Port, "admin", "admin", Modules))
            {
                string dispatch = client.WaitLine("dispatch: ", 90).Substring(10);
                // the history tab's empty list: one row's height
                Assert.Equal("history: 18", client.WaitLine("history: ", 30));
                Assert.Equal("dispatch again: " + dispatch, client.WaitLine("dispatch again: ", 10));
                // the history tab's list, hidden under the Reporting tab, no longer sets the height
                Assert.Equal("dispatch after reports: " + dispatch, client.WaitLine("dispatch after reports: ", 10));
            }
        }

        [Fact]
        public void PlaybackMovesThroughThePositionsAndPausesStopsAndChangesSpeed()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "play"))
            {
                // paused: the row played last stays
                string[] paused = client.WaitLine("paused: ", 120).Substring(8).Split(' ');
                Assert.Equal(paused[0], paused[1]);
                int row = int.Parse(paused[0]);
                Assert.True(row >= 2);
                // the panel shows that position, the map is centred on it and the line drawn
                Assert.StartsWith("node: " + (row + 1) + "/8  2025-01-01 ", client.WaitLine("node: ", 10));
                Assert.Equal(client.WaitLine("position: ", 10).Substring(10), client.WaitLine("centre: ", 10).Substring(8));
                Assert.True(int.Parse(client.WaitLine("line: ", 10).Substring(6)) > 0);
                // two seconds a position, on from where it paused
                string[] slow = client.WaitLine("slow: ", 30).Substring(6).Split(' ');
                Assert.Equal(row + 1, int.Parse(slow[0]));
                Assert.True(int.Parse(slow[1]) >= 1900, slow[1]);
                // stop wipes the track; play starts again from the first position and ends at the last
                Assert.Equal("stopped line: 0", client.WaitLine("stopped line: ", 30));
                Assert.True(int.Parse(client.WaitLine("restarted: ", 30).Substring(11)) <= 1);
                Assert.Equal("end: 7 False", client.WaitLine("end: ", 30));
            }
        }

        [Fact]
        public void TimeRangeWithoutPositionsSaysSo()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "nodata"))
            {
                // 2003's positions are of 2024-12-31
                Assert.Equal("radio: Patrol 3(2003)", client.WaitLine("radio: ", 90));
                Assert.Equal("tip: No positions in this time range.", client.WaitLine("tip: ", 60));
                Assert.Equal("rows: 0", client.WaitLine("rows: ", 10));
                Assert.Single(server.Logged("-> GPS Record Query"));
            }
        }

        [Fact]
        public void EndBeforeStartIsRefused()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "reversed"))
            {
                Assert.Equal("tip: The end time is before the start time.", client.WaitLine("tip: ", 90));
                Assert.Equal("rows: 0", client.WaitLine("rows: ", 10));
                Assert.Empty(server.Logged("-> GPS Record Query"));
            }
        }

        [Fact]
        public void ExportWritesThePositionsToCsvAndHtml()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "export"))
            {
                string distance = client.WaitLine("result: ", 120);
                distance = distance.Substring(distance.IndexOf("Distance: ") + 10);
                string[] lines = client.Output.Split('\n');

                string[] csv = lines.Where(l => l.StartsWith("csv: ")).Select(l => l.Substring(5)).ToArray();
                Assert.Equal(9, csv.Length);
                Assert.Equal("No.\tRadio\tGPS time\tLongitude\tLatitude\tSpeed\tDirection\tGPS type\tContent", csv[0]);
                Assert.StartsWith("1\tPatrol 1\t2025-01-01 07:32:00\tE:16.361\tN:48.204\t", csv[1]);
                Assert.StartsWith("8\tPatrol 1\t2025-01-01 08:00:00\tE:16.369\tN:48.21\t", csv[8]);

                string html = string.Join("\n", lines.Where(l => l.StartsWith("html: ")).Select(l => l.Substring(6)));
                Assert.Equal(8 + 1, html.Split(new[] { "<tr>" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("<td  >2025-01-01 07:48:00</td>", html);
                Assert.Contains("<td colspan= 20>" + distance + "</td>", html);
            }
        }

        [Fact]
        public void KmlExportHoldsTheTrackAsALineAndPoints()
        {
            string file = Path.Combine(ClientRun.NewFolder(), "track.kml");
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("history", server.Port, "admin", "admin", Modules, "kml", file))
            {
                string[] placemarks = client.WaitLine("placemarks: ", 120).Substring(12).Split(';');
                Assert.Equal(1 + 8, placemarks.Length);
                Assert.StartsWith("Patrol 1=16.361,48.204,0 ", placemarks[0]);
                Assert.EndsWith(" 16.369,48.21,0", placemarks[0]);
                Assert.Equal("P0=16.361,48.204", placemarks[1]);
                Assert.Equal("P7=16.369,48.21", placemarks[8]);
            }
        }
    }
}

/*
 * These tests start a StandInServer, then a ClientRun child process with a job name, the server's
 * port, credentials, the licensed modules and a scenario word. Each test then reads tagged lines
 * from the client's output with WaitLine and compares them with the radios' known positions. Some
 * tests also steer the server through its console before the client starts, or check the server's
 * log afterwards. Because the usings are nested, the client is always disposed before the server.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The GPS plug-in's jobs from the program's start: the client runs in its own process
    /// (bin/ClientDriver.exe, job "gps") against the stand-in server, licensed by the test for the
    /// dispatch and location modules; each job is started as a person starts it, from the dispatch
    /// tree or the map. The radios are those of ServerData.xml: 2001 Patrol 1 at 16.369, 48.21
    /// (reports every 3 s when tracked), 2002 Truck 2, 2004 Portable 4 without GPS at its depot.
    /// </summary>
    public class GpsPluginTests
    {
        /// <summary>
        /// The comma-separated module names that every ClientRun here is licensed for.
        /// </summary>
        private const string Modules = "CCallctrlPlugin,LocationServerPlugin";

        [Fact]
        public void MapIconInTheTreeShowsTheRadioOnTheGpsMap()
        {
            // The inner using ends first, so the client process closes while its server is still
            // up.
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "show"))
            {
                // WaitLine returns the whole matching line, prefix included. The first wait has
                // the longest limit because it also covers the client's start and login.
                Assert.Equal("marker: 16.3690,48.2100", client.WaitLine("marker: ", 90));
                Assert.Equal("shown: True", client.WaitLine("shown: ", 10));
                Assert.Equal("centre: 16.3690,48.2100", client.WaitLine("centre: ", 10));
            }
        }

        [Fact]
        public void ChoosingAnotherMapInTheMapMenuPutsItInTheGpsView()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("mapswitch", server.Port, "disp", "disp", Modules, "MapX"))
            {
                // The map names the default map, then MapX after the menu choice, then the default
                // again. The True in each line is compared exactly as printed.
                Assert.Equal("map: OpenStreetMap,True", client.WaitLine("map: ", 90));
                Assert.Equal("switched: MapX,True", client.WaitLine("switched: ", 30));
                Assert.Equal("back: OpenStreetMap,True", client.WaitLine("back: ", 30));
            }
        }

        [Fact]
        public void HoveringAMarkerShowsItsRadioAndRightClickItsMenu()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "tip"))
            {
                // The tip shows the radio's name with its id, its longitude and latitude, and its
                // report time, separated by slashes.
                Assert.Equal("tip: Patrol 1 (2001)/16.369, 48.21/2025-01-01 08:00:00", client.WaitLine("tip: ", 90));
                string menu = client.WaitLine("menu: ", 20);
                Assert.StartsWith("menu: True ", menu);
                // Substring(11) drops "menu: True ", which is 6 characters for "menu: " plus 5 for
                // "True ". The rest is the comma-separated list of menu items with their flags, in
                // order.
                Assert.Equal(new[] { "ToolStripMenu_Call=True", "ToolStripMenu_ShortMessage=True", "ToolStripMenu_QueryLocation=True",
                    "ToolStripMenu_TrackingStart=True", "ToolStripMenu_TrackingHistory=True", "ToolStripMenu_UnShowOnMap=True",
                    "ToolStripMenu_Telemetry=True" }, menu.Substring(11).Split(','));
            }
        }

        [Fact]
        public void FreshlyShownMapPansByTheDrag()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("mapmouse", server.Port, "disp", "disp", Modules, "drag"))
            {
                // one tile dragged to the left moves the centre one tile east
                Assert.Equal("panned: 1.00", client.WaitLine("panned: ", 90));
            }
        }

        [Fact]
        public void WheelOverTheMapZoomsItWithItsTipShown()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("mapmouse", server.Port, "disp", "disp", Modules, "wheel"))
            {
                Assert.Equal("wheel: 3,True", client.WaitLine("wheel: ", 90));
            }
        }

        [Fact]
        public void LocateFromTheMarkerMenuMovesTheMarkerToTheReportedPlace()
        {
            using (StandInServer server = new StandInServer())
            {
                // the radio has moved since it last reported
                server.Console("move 2001 16.4000 48.2150");
                // The client starts only after the server has printed its confirmation of the
                // move. Otherwise the locate query could still answer with the old coordinates.
                RadioCommandTests.RadioClient.WaitFor(() => server.Printed("move 2001: "));
                using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "locate"))
                {
                    // The marker first appears at the last reported place, and the located line
                    // then shows the moved one.
                    Assert.Equal("marker: 16.3690,48.2100", client.WaitLine("marker: ", 90));
                    Assert.Equal("located: 16.4000,48.2150", client.WaitLine("located: ", 40));
                }
            }
        }

        [Fact]
        public void TrackingIconMovesTheMarkerWithEachReportUntilClickedAgain()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "track"))
            {
                // Each prefix is cut by its length: 8 for "marker: ", 10 for "tracked1: " and
                // "tracked2: ", and 9 for "stopped: ".
                string shown = client.WaitLine("marker: ", 90).Substring(8);
                string first = client.WaitLine("tracked1: ", 40).Substring(10);
                string second = client.WaitLine("tracked2: ", 40).Substring(10);
                Assert.NotEqual(shown, first);
                Assert.NotEqual(first, second);
                string stopped = client.WaitLine("stopped: ", 20).Substring(9);
                // Once tracking stops, the marker stays where it was at the stop even though
                // reports could continue.
                Assert.Equal("after: " + stopped, client.WaitLine("after: ", 30));
                // The stop must also reach the server as a logged command.
                Assert.True(server.WaitLogged("-> GPS Tracking Stop", 1));
            }
        }

        [Fact]
        public void RadioWithoutGpsIsRefusedWithTheTreesMessage()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "nogps"))
            {
                // shown with its talk group, at its depot
                Assert.Equal("marker: 16.3800,48.2050", client.WaitLine("marker: ", 90));
                // Radio 2004 has no GPS, so its query fails with this tip, and the marker stays at
                // the depot.
                Assert.Equal("tip: Portable 4: location query failed", client.WaitLine("tip: ", 40));
                Assert.Equal("after: 16.3800,48.2050", client.WaitLine("after: ", 10));
            }
        }

        [Fact]
        public void KmlButtonWritesTheRadiosOnTheMapToTheChosenFile()
        {
            // A new folder keeps the written file apart from other runs. Its path is passed to the
            // client as an extra argument.
            string file = Path.Combine(ClientRun.NewFolder(), "radios.kml");
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("gps", server.Port, "disp", "disp", Modules, "kml", file))
            {
                // Entries have the form name=longitude,latitude and are separated by semicolons
                // after the 12-character prefix "placemarks: ".
                string[] placemarks = client.WaitLine("placemarks: ", 120).Substring(12).Split(';');
                string[] radios = client.WaitLine("radios: ", 10).Substring(8).Split(';');
                // Two radios are expected on the map, so two placemarks.
                Assert.Equal(2, placemarks.Length);
                foreach (string radio in radios)
                {
                    // For example, "Patrol 1=16.369,48.21" gives name[0] "Patrol 1" and expected {
                    // "16.369", "48.21" }.
                    string[] name = radio.Split('='), expected = name[1].Split(',');
                    // Single fails the test if no placemark, or more than one, starts with that
                    // name followed by '='.
                    string[] written = placemarks.Single(p => p.StartsWith(name[0] + "=")).Split('=')[1].Split(',');
                    // The tolerance of 1e-4 allows for differences in how many decimals the client
                    // and the file print.
                    Assert.Equal(double.Parse(expected[0]), double.Parse(written[0]), 1e-4);
                    Assert.Equal(double.Parse(expected[1]), double.Parse(written[1]), 1e-4);
                }
            }
        }
    }
}

/*
 * Drives geofences, points of interest and over-speed alarms end to end through ClientRun with job
 * "regions" and the licensed Modules list. Persistence tests run the client twice against one
 * server: the first run saves and must exit, then a second run with step "list" prints what came
 * back from the server. The alarm tests wait for the client's "ready" line before sending the
 * alarm from the server console, then compare the radio's flags and map icon before and after.
 * Command counts are checked through WaitCount, which polls the server's log for an exact number
 * of entries.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// Geofences, points of interest and over-speed alarms from the program's
    /// start: the client runs in its own process (bin/ClientDriver.exe, job "regions") against the
    /// stand-in server, licensed by the test for the dispatch, location, geofence and over-speed
    /// modules; the GPS view hosts the geofence and point pages in its right panel, and the map's
    /// polygon and point tools are clicked around 16.38, 48.21 (ServerData.xml: region Depot,
    /// point Central station; radios 2001 Patrol 1, 2002 Truck 2, 2003 Patrol 3 offline, all
    /// portables; MaxSpeed 80).
    /// </summary>
    public class RegionPoiSpeedTests
    {
        /// <summary>
        /// The geofence alarm list test appends the report module to this list.
        /// </summary>
        private const string Modules = "CCallctrlPlugin,LocationServerPlugin,CGeoDefenceAlarmServerPlugin,COverSpeedAlarmPlugin";

        [Fact]
        public void RegionIsDrawnNamedColouredSavedEditedAndDeleted()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "region"))
            {
                // the polygon closes on its first point
                Assert.Equal("saved: Harbour colour=Blue points=4 first=16.3800,48.2100 map=True", client.WaitLine("saved: ", 90));
                // Editing renames the region but keeps its colour and all four points.
                Assert.Equal("edited: Harbour 2 colour=Blue points=4 first=16.3800,48.2100 map=True", client.WaitLine("edited: ", 20));
                // After the delete no region is selected and its shape is gone from the map.
                Assert.Equal("deleted: none map=False", client.WaitLine("deleted: ", 20));
                // Each of the three commands must reach the server's log within its own wait.
                foreach (string command in new[] { "-> Add Region", "-> Update Region", "-> Delete Region" })
                {
                    Assert.True(server.WaitLogged(command, 10), command);
                }
                // One acknowledge each for the add, the update and the delete, and no more.
                Assert.True(WaitCount(server, "<- Region Edit Acknowledge", 3));
            }
        }

        [Fact]
        public void RegionWithoutANameIsRefused()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "noname"))
            {
                // Without a name the save stops at a tip: the edit panel stays open, the region
                // count stays at the one region of the data file, and nothing is sent.
                Assert.Equal("tip: Enter a name for the region.", client.WaitLine("tip: ", 90));
                Assert.Equal("edit open: True", client.WaitLine("edit open: ", 10));
                Assert.Equal("regions: 1 -> 1", client.WaitLine("regions: ", 10));
                Assert.Empty(server.Logged("-> Add Region"));
            }
        }

        [Fact]
        public void RuleForARadioAndARegionIsSavedAndListedAtTheNextStart()
        {
            using (StandInServer server = new StandInServer())
            {
                using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "rule"))
                {
                    // First run: the rule is saved.
                    Assert.Equal("tip: The rules are saved.", client.WaitLine("tip: ", 90));
                    Assert.Equal("rule: Yard watch enabled=True regions=Yard radios=2001", client.WaitLine("rule: ", 10));
                    // The first client must exit before the second starts, so the second run's
                    // lists come from the server alone.
                    Assert.True(client.WaitExit(30));
                }
                using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "list"))
                {
                    // The region made by the first run is listed beside Depot from the data file,
                    // and the rule with its region and radio.
                    Assert.Equal("regions: Depot,Yard", client.WaitLine("regions: ", 90));
                    Assert.Equal("rules: Yard watch(Yard;2001)", client.WaitLine("rules: ", 10));
                }
            }
        }

        [Fact]
        public void RegionThatARuleWatchesIsNotDeleted()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "inuse"))
            {
                Assert.Equal("tip: The rules are saved.", client.WaitLine("tip: ", 90));
                // The region that was to be deleted is still listed with its colour and points,
                // and the refusal tip is somewhere in the output so far.
                Assert.Equal("region: Yard colour=Red points=4 first=16.3800,48.2100 map=True", client.WaitLine("region: ", 30));
                Assert.Contains("tip: A rule watches this region: it can't be deleted.", client.Output);
                Assert.Empty(server.Logged("-> Delete Region"));
            }
        }

        [Fact]
        public void GeofenceAlarmOfTheWatchedRadioShowsOnTheMap()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "geofence"))
            {
                // 2003 is offline
                Assert.Equal("before: GenAlarm=0 icon=MPortable_offline", client.WaitLine("before: ", 120));
                // The console command is sent only after "ready", so the alarm reaches a client
                // that has already printed its before state.
                Assert.NotNull(client.WaitLine("ready", 10));
                server.Console("geofence 2003 Park");
                // The alarm raises GenAlarm and switches the icon to its emergency form while
                // keeping the offline mark.
                Assert.Equal("alarm: GenAlarm=1 icon=MPortable_emerg_offline", client.WaitLine("alarm: ", 60));
            }
        }

        [Fact]
        public void OpenGeofenceAlarmsAreListedAtTheStart()
        {
            // ServerData.xml: open alarms of 2001 (Harbour zone) and 2002 (Depot). The list's reply
            // is read by the reports' protocol stack: the report module too.
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules + ",CReportQueryServicePlugin", "list"))
            {
                // One flag per radio of the data file: the two with open alarms are 1, the others
                // 0.
                Assert.Equal("geofence alarms: 2001=1,2002=1,2003=0,2004=0", client.WaitLine("geofence alarms: ", 90));
            }
        }

        [Fact]
        public void PointOfEachKindIsAddedWhereTheMapIsClickedAndListedAtTheNextStart()
        {
            using (StandInServer server = new StandInServer())
            {
                using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "poi"))
                {
                    // The first kind sits exactly at the clicked point with an empty description
                    // and is drawn on the map.
                    Assert.Equal("poi: Kind 0 type=0 at=16.3800,48.2100 desc= map=True", client.WaitLine("poi: Kind 0 ", 90));
                    // Kinds 1 to 5 are checked by prefix and suffix: the type matches the kind and
                    // the longitude starts with 16.
                    for (int type = 1; type < 6; type++)
                    {
                        string line = client.WaitLine("poi: Kind " + type + " ", 30);
                        Assert.StartsWith("poi: Kind " + type + " type=" + type + " at=16.", line);
                        Assert.EndsWith(" map=True", line);
                    }
                    Assert.True(client.WaitExit(30));
                }
                using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "list"))
                {
                    // The second run lists every point as name=type: the data file's Central
                    // station and the six made by the first run.
                    Assert.Equal("points: Central station=2,Kind 0=0,Kind 1=1,Kind 2=2,Kind 3=3,Kind 4=4,Kind 5=5", client.WaitLine("points: ", 90));
                }
            }
        }

        [Fact]
        public void PointIsEditedAndDeleted()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "poiedit"))
            {
                // The point is added, then renamed with a description, then deleted, and each step
                // gets one acknowledge.
                Assert.Equal("added: Station 9 type=4 at=16.3800,48.2100 desc= map=True", client.WaitLine("added: ", 90));
                Assert.Equal("edited: Station 10 type=4 at=16.3800,48.2100 desc=moved map=True", client.WaitLine("edited: ", 20));
                Assert.Equal("deleted: none map=False", client.WaitLine("deleted: ", 20));
                Assert.True(WaitCount(server, "<- POI Edit Acknowledge", 3));
            }
        }

        [Fact]
        public void OverSpeedAlarmShowsOnTheMap()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "overspeed"))
            {
                // 2001 starts online with no speed alarm.
                Assert.Equal("before: SpeedAlarm=0 icon=MPortable_online", client.WaitLine("before: ", 120));
                Assert.NotNull(client.WaitLine("ready", 10));
                // 95 is above the data file's MaxSpeed of 80, so the alarm is raised and the icon
                // turns to emergency.
                server.Console("overspeed 2001 95");
                Assert.Equal("alarm: SpeedAlarm=1 icon=MPortable_emerg", client.WaitLine("alarm: ", 60));
            }
        }

        [Fact]
        public void OpenOverSpeedAlarmIsListedAtTheStartAndClearsWhenItEnds()
        {
            using (StandInServer server = new StandInServer())
            {
                // An over-speed of 120 before the client starts is open at login, so the first
                // state already shows it.
                server.Console("overspeed 2001 120");
                using (ClientRun client = new ClientRun("regions", server.Port, "disp", "disp", Modules, "overspeed"))
                {
                    Assert.Equal("before: SpeedAlarm=1 icon=MPortable_emerg", client.WaitLine("before: ", 120));
                    Assert.NotNull(client.WaitLine("ready", 10));
                    // A speed of 50, below the maximum, ends the alarm: the flag clears and the
                    // icon is back to online.
                    server.Console("overspeed 2001 50");
                    Assert.Equal("alarm: SpeedAlarm=0 icon=MPortable_online", client.WaitLine("alarm: ", 60));
                }
            }
        }

        private static bool WaitCount(StandInServer server, string text, int count)
        {
            // Polls the log every 100 ms for up to 10 seconds while there are fewer entries than
            // count. The result is true only for exactly count entries. For example, with count 3:
            // entries that arrive within the wait give true, 2 at the deadline gives false, and 4
            // also gives false, because the loop stops at once and the equality fails.
            System.DateTime until = System.DateTime.Now.AddSeconds(10);
            while (server.Logged(text).Length < count && System.DateTime.Now < until)
            {
                System.Threading.Thread.Sleep(100);
            }
            return server.Logged(text).Length == count;
        }
    }
}

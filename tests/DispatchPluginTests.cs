using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The dispatch plug-in's resource tree in the main window: the client runs in its own process
    /// (bin/ClientDriver.exe, job "dispatch", or "live") against the stand-in server, licensed for the dispatch
    /// module (CCallctrlPlugin) by the test. The expected equipment is the stand-in's
    /// ServerData.xml: Base Radio 1 (1001, a data master, so not in the tree), Base Radio 2 (1002),
    /// Base Radio 3 (1003, no radios), talk groups 101 to 104, radios 2001 and 2003 (logged in on
    /// Base Radio 1), 2002 and 2004 (on Base Radio 2); 2003 is offline.
    /// </summary>
    public class DispatchPluginTests
    {
        private const string DispatchModule = "CCallctrlPlugin";

        [Fact]
        public void DispatchTabListsMastersGroupsAndRadiosWithTheirState()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("dispatch", server.Port, "admin", "admin", DispatchModule, "tree"))
            {
                Assert.Equal("shown: True", client.WaitLine("shown: ", 60));
                Assert.Equal("masters: Base Radio 2=MRD_online,Base Radio 3=MRD_online,Other radios=others", client.WaitLine("masters: ", 30));
                Assert.Equal("groups: Talkgroup 101=2001/2003,Talkgroup 102=2004/2002,Talkgroup 103=,Talkgroup 104=", client.WaitLine("groups: ", 10));
                // radios under a master that is not in the tree are listed under "Other radios"
                Assert.Equal("radios: 2001=Portable_online@Other radios,2002=Portable_online@Base Radio 2,2003=Portable_offline@Other radios,2004=Portable_online@Base Radio 2",
                    client.WaitLine("radios: ", 10));
            }
        }

        [Fact]
        public void StatusPushesChangeTheRadiosInTheTree()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("dispatch", server.Port, "admin", "admin", DispatchModule, "status"))
            {
                Assert.Contains("2003=Portable_offline@Other radios", client.WaitLine("radios1: ", 60));

                server.Console("status 2003 online");
                Assert.NotNull(WaitOutput(client, l => l.Contains("2003=Portable_online@Other radios"), 20));

                // a master going offline takes its radios offline, under "Other radios"
                server.Console("status 1002 offline");
                Assert.NotNull(WaitOutput(client, l => l.Contains("2002=Portable_offline@Other radios"), 20));
            }
        }

        [Fact]
        public void SearchFindsARadioByItsAlias()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("dispatch", server.Port, "admin", "admin", DispatchModule, "search", "Truck"))
            {
                Assert.Equal("hit: Truck 2(2002)", client.WaitLine("hit: ", 60));
                // the radio is selected under its master, which is opened for it
                Assert.Equal("searched: Base Radio 2/2002", client.WaitLine("searched: ", 20));
            }
        }

        [Fact]
        public void RadioMenuOpensWithWhatTheRadiosStateAllows()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("dispatch", server.Port, "admin", "admin", DispatchModule, "menu", "2001,2003"))
            {
                string online = client.WaitLine("menu 2001: ", 60);
                Assert.StartsWith("menu 2001: True ", online);
                Assert.Contains("ToolStripMenu_CheckOnline=True", online);
                Assert.Contains("ToolStripMenu_Call=True", online);
                Assert.Contains("ToolStripMenu_Disable=True", online);
                Assert.DoesNotContain("ToolStripMenu_WakeUp=", online);
                Assert.DoesNotContain("ToolStripMenu_CancelCommand=", online);

                // an offline radio can be checked, not called
                string offline = client.WaitLine("menu 2003: ", 30);
                Assert.StartsWith("menu 2003: True ", offline);
                Assert.Contains("ToolStripMenu_CheckOnline=True", offline);
                Assert.Contains("ToolStripMenu_Call=False", offline);
            }
        }

        [Fact]
        public void OtherDispatchersAndRadioEventsShowAsTheyHappen()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("live", server.Port, "disp", "disp", DispatchModule))
            {
                Assert.Equal("dispatchers: ", client.WaitLine("dispatchers: ", 60));
                using (RawClient admin = new RawClient(server.Port, "admin", "admin"))
                {
                    Assert.NotNull(WaitOutput(client, l => l == "dispatchers: Administrator", 20));
                    admin.Send("Logout");
                    // gone again
                    PluginWindow.WaitFor(() => client.Output.Split('\n').Count(l => l == "dispatchers: ") == 2);
                }

                // the event log's GPS Events view gets the radio's status, the log the emergency
                server.Console("status 2003 online");
                Assert.NotNull(WaitOutput(client, l => l == "gps: Status [Patrol 3] is online", 20));
                server.Console("emergency 2002");
                Assert.NotNull(WaitOutput(client, l => l == "newest: System [Truck 2] raised an emergency alarm", 20));
            }
        }

        [Fact]
        public void ViewSwitchShowsTalkGroupsThenMastersInTheSection()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("treeswitch", server.Port, "admin", "admin", DispatchModule))
            {
                Assert.Equal("groups: GroupTreeView,True", client.WaitLine("groups: ", 60));
                Assert.Equal("masters: MasterTreeView,True", client.WaitLine("masters: ", 20));
            }
        }

        /// <summary>The first output line that matches, waiting up to the given time; null if none.</summary>
        private static string WaitOutput(ClientRun client, Func<string, bool> match, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                string line = client.Output.Split('\n').FirstOrDefault(match);
                if (line != null || DateTime.Now > until)
                {
                    return line;
                }
                Thread.Sleep(100);
            }
        }
    }
}

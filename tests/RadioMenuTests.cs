/*
 * Drives the radio commands and emergency alarms end to end. Each test starts a StandInServer and
 * launches the client through Run with a module list and a step name. It then reads the client's
 * printed lines one prefix at a time and checks the commands and replies in the server's log. The
 * nested using blocks dispose the client before the server. The alarm tests issue the server
 * console command before the client starts, so the alarm is already open when the client logs in.
 * The lone-work test gives the server an edited copy of its data file instead of the default one.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The radio commands and the emergency alarms as a user works them, each from the program's
    /// start: the client in its own process (bin/ClientDriver.exe, job "radio") with the test's
    /// licence, against the stand-in server; the dispatch tree's menus, the forms they open and
    /// the main window's alarm bars. The commands' protocol is RadioCommandTests'.
    /// </summary>
    public class RadioMenuTests
    {
        /// <summary>
        /// Every test in this class licenses this module; the others append their feature module
        /// after a comma, and Run hands the joined list to ClientRun.
        /// </summary>
        private const string Dispatch = "CCallctrlPlugin";

        [Fact]
        public void DisableAndWakeUpFromTheRadioMenu()
        {
            // The first WaitLine of each test gets the longest wait, since the client must start
            // and log in before it prints anything; WaitLine returns the whole matching line,
            // prefix included.
            using (StandInServer server = new StandInServer())
            using (ClientRun client = Run(server, Dispatch + ",CDisableServerPlugin", "wakeup"))
            {
                // The disable asks for confirmation, naming the radio by its alias, before its
                // result is printed.
                Assert.Equal("message: Disable Truck 2?", client.WaitLine("message: ", 60));
                // disabled: its icon has the disabled mark, and it can be woken but not called
                Assert.Equal("ToolStripMenu_Disable: Portable_online/ImageDisable Disable=2 EmgAlarm=0", client.WaitLine("ToolStripMenu_Disable: ", 30));
                // The menu line is read after the icon line, so it describes the menu as offered
                // for the now disabled radio: Contains checks each item's flag, and the Disable
                // item is absent from it altogether.
                string disabled = client.WaitLine("menu: ", 10);
                Assert.Contains("ToolStripMenu_WakeUp=True", disabled);
                Assert.Contains("ToolStripMenu_Call=False", disabled);
                Assert.DoesNotContain("ToolStripMenu_Disable=", disabled);

                // After the wake up the icon's overlay returns to Null and the Disable flag to 0.
                Assert.Equal("ToolStripMenu_WakeUp: Portable_online/Null Disable=0 EmgAlarm=0", client.WaitLine("ToolStripMenu_WakeUp: ", 30));
                // The count must be exactly two, so a third wakeup reply fails the test as much as
                // a missing one.
                Assert.Equal(2, server.Logged("<- Wakeup Response").Length);
            }
        }

        [Fact]
        public void AirConfigFromTheRadioMenuShowsTheResult()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = Run(server, Dispatch + ",ConfigRadioOverAir", "airconfig"))
            {
                // The air configuration form is titled with the radio's alias.
                Assert.Equal("form: Patrol 1", client.WaitLine("form: ", 60));
                Assert.Equal("tip: Patrol 1: configuration applied", client.WaitLine("tip: ", 30));
                // the reply ends the radio's wait
                Assert.Equal("busy: False", client.WaitLine("busy: ", 10));
            }
        }

        [Fact]
        public void TelemetryFromTheRadioMenuShowsInTheEventLog()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = Run(server, Dispatch + ",CTelemetryServerPlugin", "telemetry"))
            {
                // The telemetry menu entry that was clicked, read before its result.
                Assert.Equal("item: Read status", client.WaitLine("item: ", 60));
                Assert.Equal("tip: Patrol 1: telemetry status read", client.WaitLine("tip: ", 30));
                // Before any control the log row's flags are all 0 and its last field is empty;
                // the control below sets the second flag to 1 and fills the last field with the
                // control's name.
                Assert.Equal("log: Patrol 1,0,0,0,", client.WaitLine("log: ", 10));

                // the control the data file gives VIO2 of radio 2001: its output turns on
                Assert.NotNull(client.WaitLine("item: Open gate", 30));
                // The whole expected line serves as the prefix, so the match itself is the check.
                Assert.NotNull(client.WaitLine("tip: Patrol 1: telemetry control done", 30));
                Assert.NotNull(client.WaitLine("log: Patrol 1,0,1,0,Open gate", 10));
            }
        }

        [Fact]
        public void EmergencyAlarmShowsItsBarAndSoundUntilTakenAndEnded()
        {
            using (StandInServer server = new StandInServer())
            {
                // an alarm open before the login (the client takes seconds to log in)
                server.Console("emergency 2002");
                // The module list adds the alarm service to dispatch, and the client starts only
                // after the console command, so the first printed state already holds the 2002
                // alarm.
                using (ClientRun client = Run(server, Dispatch + ",CEmgAlarmServicePlugin", "alarm"))
                {
                    // Each bracket is one alarm bar (radio, alias, buttons), followed by the
                    // radio's icon and flags and the alarm sound's state.
                    Assert.Equal("start: [2002 Truck 2 | Take]; 2002 Portable_emerg/Null Disable=0 EmgAlarm=1; sound playing", client.WaitLine("start: ", 60));

                    server.Console("emergency 2001");
                    // A second alarm adds its bar after the first one and keeps the sound playing.
                    Assert.Equal("raised: [2002 Truck 2 | Take] [2001 Patrol 1 | Take]; 2001 Portable_emerg/Null Disable=0 EmgAlarm=1; sound playing",
                        client.WaitLine("raised: ", 60));
                    // Taking the 2001 alarm puts the taker's name, disp, into its bar with a Done
                    // button and stops the sound, although both bars are still shown.
                    Assert.Equal("taken: [2002 Truck 2 | Take] [2001 Patrol 1 | Taken by disp | Done]; 2001 Portable_emerg/Null Disable=0 EmgAlarm=1; sound stopped",
                        client.WaitLine("taken: ", 40));
                    // Ending the alarm removes 2001's bar and returns its icon to online; the
                    // untouched 2002 bar stays.
                    Assert.Equal("ended: [2002 Truck 2 | Take]; 2001 Portable_online/Null Disable=0 EmgAlarm=0; sound stopped", client.WaitLine("ended: ", 40));
                    // The take and the end are each sent to the server as a lock and an unlock
                    // command.
                    Assert.NotEmpty(server.Logged("-> Emergency Alarm Lock"));
                    Assert.NotEmpty(server.Logged("-> Emergency Alarm Unlock"));
                }
            }
        }

        [Fact]
        public void ProgramEndsWithAnAlarmStillOpen()
        {
            using (StandInServer server = new StandInServer())
            {
                server.Console("emergency 2002");
                // The exit step confirms the log-out question while the 2002 alarm is still open.
                using (ClientRun client = Run(server, Dispatch + ",CEmgAlarmServicePlugin", "exit"))
                {
                    Assert.Equal("message: Log out and exit?", client.WaitLine("message: ", 60));
                    // the alarm sound's thread does not keep the process
                    Assert.True(client.WaitExit(90));
                }
            }
        }

        [Fact]
        public void MuteGroupOffAndOnFromTheTalkGroupMenu()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = Run(server, Dispatch, "mute"))
            {
                // talk group 102 is in the mute group
                Assert.Equal("menu: ToolStripMenu_MuteOut", client.WaitLine("menu: ", 60));
                // The process must exit on its own before the whole output is read, so the later
                // menu lines are included.
                Assert.True(client.WaitExit(60));
                // The menu offered for the group goes out, in, out: one mute-out, one mute-in,
                // then back; the two edits each get one acknowledge.
                Assert.Equal(new[] { "menu: ToolStripMenu_MuteOut", "menu: ToolStripMenu_MuteIn", "menu: ToolStripMenu_MuteOut" },
                    client.Output.Split('\n').Where(l => l.StartsWith("menu: ")));
                Assert.Equal(2, server.Logged("<- MuteGroup Edit Acknowledge").Length);
            }
        }

        [Fact]
        public void LoneWorkStopAndStartFromTheRadioMenu()
        {
            // The server is started on the edited data file, in which radio 2004 is already on
            // lone work.
            using (StandInServer server = new StandInServer(RadioData()))
            using (ClientRun client = Run(server, Dispatch, "lonework"))
            {
                // The flag read from the data file, before the stop is sent.
                Assert.Equal("lonework: 1", client.WaitLine("lonework: ", 60));
                Assert.True(server.WaitLogged("<- StopLoneWorkResponse", 30));
                // stopped, the radio's next lone work is started from the form
                Assert.Equal("form: Lone Worker | Alarm after (min) | Notice before (min) | Message | Portable 4 (2004)", client.WaitLine("form: ", 30));
                // The form's Start sets the radio's lone-work flag back to 1.
                Assert.Equal("started: 1", client.WaitLine("started: ", 30));
                Assert.True(server.WaitLogged("<- StartLoneWorkResponse", 10));
            }
        }

        [Fact]
        public void ResetTrackingFromTheRadioMenu()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = Run(server, Dispatch + ",LocationServerPlugin", "reset"))
            {
                // Tracking is off before the reset; after it, tracking is on with the other
                // settings changed as printed, the form has closed and the radio is shown.
                Assert.Equal("before: tracking=False interval=3 andOr=0 distance=0", client.WaitLine("before: ", 60));
                Assert.Equal("closed: True", client.WaitLine("closed: ", 30));
                Assert.Equal("after: tracking=True interval=10 andOr=2 distance=0", client.WaitLine("after: ", 30));
                Assert.Equal("shown: True", client.WaitLine("shown: ", 10));
                // The reset sends both a GPS command and a device edit, and each is answered.
                Assert.NotEmpty(server.Logged("<- GPS Command Response"));
                Assert.NotEmpty(server.Logged("<- Device Edit Acknowledge"));
            }
        }

        /// <summary>
        /// The stand-in's data with radio 2004 on lone work; written beside the tests.
        /// </summary>
        private static string RadioData()
        {
            // Loads the bin folder's ServerData.xml and sets the Lonework value of the device
            // whose RadioID is 2004 to 1. It saves the result as RadioMenuData.xml beside it,
            // overwriting that file on each call; if no such device is found, SelectSingleNode
            // returns null and setting InnerText throws.
            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(StandInServer.BinDirectory, "ServerData.xml"));
            data.SelectSingleNode("/ServerData/Devices/Device[RadioID='2004']/Status/Lonework").InnerText = "1";
            string file = Path.Combine(StandInServer.BinDirectory, "RadioMenuData.xml");
            data.Save(file);
            return file;
        }

        private static ClientRun Run(StandInServer server, string modules, string step)
        {
            // Job "radio" on the server's port, with "disp" passed twice; that name appears in the
            // taken alarm bar above.
            return new ClientRun("radio", server.Port, "disp", "disp", modules, step);
        }
    }
}

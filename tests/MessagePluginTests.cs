/*
 * Runs the client program's message job through ClientRun against a fresh StandInServer in each
 * test, and checks the lines the job prints. Each ClientRun gets a job name, the server's port, a
 * user and password, the licensed module list and a scenario name. WaitLine is called with a line
 * prefix and a wait in seconds, and its result is compared with the whole expected line. The
 * expected strings therefore fix both the order of each scenario's steps and the exact text of its
 * messages.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Messages tab from the program's start (bin/ClientDriver.exe's message job), with the
    /// test's licence for the message and dispatch modules, against the stand-in server.
    /// </summary>
    public class MessagePluginTests
    {
        /// <summary>
        /// Comma-separated module names passed to every ClientRun, so the message and dispatch
        /// modules are licensed in the client.
        /// </summary>
        private const string Modules = "MessageServerPlugin,CCallctrlPlugin";

        [Fact]
        public void TextIsSentFromTheRadioAndGroupMenus()
        {
            // Each test starts its own server, so server-side state such as an offline radio or a
            // sent message does not carry over between tests.
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("message", server.Port, "admin", "admin", Modules, "send"))
            {
                // the radio's menu shows the Messages tab, the tree beside it
                Assert.Equal("shown: True", client.WaitLine("shown: ", 90));
                Assert.Equal("target: To Patrol 1 (2001)", client.WaitLine("target: ", 10));
                // Sending with an empty text box fails with result 04 and is reported under the
                // empty step.
                Assert.Equal("empty: The message to Patrol 1 was not sent (result 04).", client.WaitLine("empty: ", 30));
                // After a successful send the text box is cleared, so nothing follows "text box:
                // ".
                Assert.Equal("sent: To Patrol 1 | Come to gate 2; text box: ", client.WaitLine("sent: ", 30));
                // 2003 is offline
                Assert.Equal("refused: The message to Patrol 3 was not sent (result 02).; text box: Are you there?", client.WaitLine("refused: ", 30));
                // The group menu targets talk group 101 in the same "To name (id)" form as a
                // radio.
                Assert.Equal("group target: To Talkgroup 101 (101)", client.WaitLine("group target: ", 30));
                // Only the two successful sends appear as bubbles; the empty send and the refused
                // message to 2003 do not.
                Assert.Equal("bubbles: To Patrol 1 | Come to gate 2, To Talkgroup 101 | All units: briefing at 9", client.WaitLine("bubbles: ", 30));
            }
        }

        [Fact]
        public void MessageFromARadioIsShown()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("message", server.Port, "disp", "disp", Modules, "receive"))
            {
                // The 90-second wait covers the client's start-up and login; the waiting line
                // marks the point after which the console message can be received.
                Assert.NotNull(client.WaitLine("waiting", 90));
                // The console command names the sending radio 2001 and the text; the client shows
                // 2001 by its name, Patrol 1, in the tip and in the bubble.
                server.Console("message 2001 Gate 2 is open");
                Assert.Equal("tip: Message from Patrol 1: Gate 2 is open", client.WaitLine("tip: ", 30));
                Assert.Equal("bubbles: Patrol 1 | Gate 2 is open", client.WaitLine("bubbles: ", 10));
                // An incoming message raises a tip and a bubble but leaves the Messages tab
                // hidden.
                Assert.Equal("shown: False", client.WaitLine("shown: ", 10));
            }
        }

        [Fact]
        public void PhraseIsSavedReusedAndDeleted()
        {
            // Deletes the file from the bin directory so the scenario starts without it;
            // File.Delete does not throw when the file is absent.
            File.Delete(Path.Combine(StandInServer.BinDirectory, "TMModel.xml"));
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("message", server.Port, "admin", "admin", Modules, "phrases"))
            {
                Assert.Equal("saved: The phrase is saved.", client.WaitLine("saved: ", 90));
                // Saving the same phrase a second time is answered with its own message.
                Assert.Equal("again: The phrase is already saved.", client.WaitLine("again: ", 30));
                // The file line reports True once the first save has written the file.
                Assert.Equal("file: True", client.WaitLine("file: ", 10));
                Assert.Equal("list: On my way", client.WaitLine("list: ", 30));
                Assert.Equal("text box: On my way", client.WaitLine("text box: ", 30));
                // the right-click menu stays open once the button is released
                Assert.Equal("menu: True", client.WaitLine("menu: ", 30));
                // The deleted step prints a count and a flag; 0 and False are expected after the
                // single saved phrase is removed.
                Assert.Equal("deleted: 0 False", client.WaitLine("deleted: ", 30));
            }
        }

        [Fact]
        public void AnotherDispatchersMessageIsShownOnlyForItsTalkGroup()
        {
            // disp has talk group 101 and call ID 9002: admin's message to radio 2001 is not for
            // it, the one to talk group 101 is
            using (StandInServer server = new StandInServer())
            using (ClientRun receiver = new ClientRun("message", server.Port, "disp", "disp", Modules, "receive"))
            {
                // The receiver must be logged in and waiting before the sender starts, or the
                // sender's messages could go out before the receiver listens.
                Assert.NotNull(receiver.WaitLine("waiting", 90));
                using (ClientRun sender = new ClientRun("message", server.Port, "admin", "admin", Modules, "send"))
                {
                    // The sender's bubbles line appears after both of its sends, and disposing the
                    // sender then ends that client before the receiver is checked.
                    Assert.NotNull(sender.WaitLine("bubbles: ", 120));
                }
                // Only the talk group 101 message reaches disp, and it shows the sender's call ID
                // 9001 in place of a name.
                Assert.Equal("bubbles: 9001 | All units: briefing at 9", receiver.WaitLine("bubbles: ", 30));
            }
        }
    }
}

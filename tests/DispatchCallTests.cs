/*
 * Runs the client's Dispatch-tab call jobs in their own processes through ClientRun, against a
 * StandInServer. WaitLine waits, up to the given bound, for a printed line carrying the given text
 * and returns it. Server-side events such as an incoming call, a call's end or a radio going
 * offline are injected with server.Console, and server.WaitLogged checks what the server logged.
 * The last two tests run in this process: a call request's round trip through the dispatch
 * protocol stack and its XML, and the sound button's mouse handling through the shared Raise and
 * Left helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BusinessCenter;
using DispatchPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The dispatch plug-in's calls from the Dispatch tab: the client runs in its own process
    /// (bin/ClientDriver.exe, job "call", see CallJob.cs) against the stand-in server, licensed for
    /// the dispatch module (CCallctrlPlugin, and SIPPhone for the SIP line) by the test. The
    /// equipment is the stand-in's ServerData.xml: Base Radio 2 (online, channels 1 and 2 of zone
    /// 1, on channel 2) with radios 2002 "Truck 2" and 2004 and talk groups 101 and 102; radio
    /// 2003 "Patrol 3" is offline; SIP line 1 is registered.
    /// </summary>
    public class DispatchCallTests
    {
        /// <summary>
        /// The licence module list handed to each client; the SIP tests append SIPPhone after a
        /// comma.
        /// </summary>
        private const string Dispatch = "CCallctrlPlugin";

        [Fact]
        public void PrivateCallFromTheMasterPanelTalksAndEndsIntoTheHistory()
        {
            // Nested using blocks dispose the inner one first, so the client is always disposed
            // before the server it talks to.
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "private", 2002))
            {
                // The first wait in each test is the longest because it is the first to follow the
                // client's launch; later waits cover single steps.
                Assert.Equal("target: Truck 2", client.WaitLine("target: ", 90));
                // While the call is up, the tip reads In call, the parties read caller/callee(ID),
                // and the history stays empty until the call ends.
                Assert.Equal("talking: CallOut tip: In call parties: Administrator/Truck 2(2002) history: ", client.WaitLine("talking: ", 30));
                // the talker and the call's start time with its length
                Assert.Matches(@"^ended: CallNormal tip:  parties: .* history: \d\d:\d\d:\d\d \(\d+s\),Administrator$", client.WaitLine("ended: ", 30));
                // the server logs the call when it ends
                Assert.Contains("[Administrator] called [Truck 2]", client.WaitLine("events: ", 20));
            }
        }

        [Fact]
        public void GroupCallFromTheMasterPanelTalksToTheTalkGroup()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "group", 102))
            {
                // The talk group appears among the parties by alias and ID, as a radio does.
                Assert.Equal("talking: CallOut tip: In call parties: Administrator/Talkgroup 102(102) history: ", client.WaitLine("talking: ", 90));
                Assert.StartsWith("ended: CallNormal ", client.WaitLine("ended: ", 30));
            }
        }

        [Fact]
        public void CallFromTheRadioMenuTalksInThePopUpPanelUntilItsPttIsClicked()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "menucall", 2002))
            {
                // True and In call are the two values the menucall job prints for the pop-up panel
                // while the call is up.
                Assert.Equal("talking: True In call", client.WaitLine("talking: ", 90));
                Assert.Matches(@"^ended: True \d\d:\d\d:\d\d \(\d+s\),Administrator$", client.WaitLine("ended: ", 30));
            }
        }

        [Fact]
        public void IncomingRadioCallIsShownOnItsMasterPanelAndEnds()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "incoming"))
            {
                // The panel line is awaited before any server command, so the incoming call is not
                // injected before the client shows the panel.
                Assert.NotNull(client.WaitLine("panel: ", 90));
                // Makes radio 2002 call in toward the client; endcall below ends that call from
                // the server side.
                server.Console("call 2002");
                // An incoming call lists the caller first and the Dispatcher second.
                Assert.Equal("incoming: CallIn tip: In call parties: Truck 2(2002)/Dispatcher history: ", client.WaitLine("incoming: ", 30));
                server.Console("endcall 2002");
                // the caller's row (*) calls back when clicked
                Assert.Matches(@"^ended: CallNormal .* history: \d\d:\d\d:\d\d \(\d+s\),Truck 2\*$", client.WaitLine("ended: ", 30));
            }
        }

        [Fact]
        public void CallBackToARadioThatWentOfflineIsRefusedWithThePanelsTip()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "callback"))
            {
                Assert.NotNull(client.WaitLine("panel: ", 90));
                server.Console("call 2002");
                Assert.NotNull(client.WaitLine("incoming: ", 30));
                server.Console("endcall 2002");
                Assert.NotNull(client.WaitLine("ended: ", 30));
                // The earlier call only gives the panel a caller to call back. After it ends the
                // radio is set offline, and the client must report that before the call-back is
                // tried.
                server.Console("status 2002 offline");
                Assert.Equal("offline: True", client.WaitLine("offline: ", 30));
                // Only the start of the refusal line is fixed; the rest is left free.
                Assert.StartsWith("refused: CallNormal tip: No microphone available ", client.WaitLine("refused: ", 30));
            }
        }

        [Fact]
        public void SwitchChannelFromTheMasterPanelChangesTheMastersChannel()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "channel", 1))
            {
                // Base Radio 2 starts on channel 2, so switching to 1 shows a real change.
                Assert.Equal("switched: True Channel 1", client.WaitLine("switched: ", 90));
            }
        }

        [Fact]
        public void RemoteMonitorIsAnsweredWithoutAFailureTip()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "monitor", 2002))
            {
                // The radio turns busy, then the request is answered, and the empty tip after that
                // shows no failure text was set. The server log then confirms the acknowledgement.
                Assert.Equal("busy: True", client.WaitLine("busy: ", 90));
                Assert.Equal("answered: True", client.WaitLine("answered: ", 30));
                Assert.Equal("tip: ", client.WaitLine("tip: ", 10));
                Assert.True(server.WaitLogged("<- Remote monitor request ACK", 5));
            }
        }

        [Fact]
        public void AlertCallIsAnsweredWithoutAFailureTip()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "alert", 2002))
            {
                // Checked as for monitoring, without the busy state.
                Assert.Equal("answered: True", client.WaitLine("answered: ", 90));
                Assert.Equal("tip: ", client.WaitLine("tip: ", 10));
                Assert.True(server.WaitLogged("<- Alert Call Request ACK", 5));
            }
        }

        [Fact]
        public void CheckOnlineTellsThatARadioIsOffline()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "check", 2003))
            {
                // 2003 is offline in the equipment, so the check's tip must name it by its alias.
                Assert.Equal("answered: True", client.WaitLine("answered: ", 90));
                Assert.Equal("tip: Patrol 3 is offline", client.WaitLine("tip: ", 10));
            }
        }

        [Fact]
        public void IntercomBetweenTwoDispatchersRingsTheOtherAndEnds()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun callee = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "intercom-callee"))
            {
                // The callee must print ready before the caller starts, so the intercom has
                // someone to ring.
                Assert.NotNull(callee.WaitLine("ready", 90));
                // The caller logs in as disp and targets admin, the callee's user.
                using (ClientRun caller = new ClientRun("call", server.Port, "disp", "disp", Dispatch, "intercom-caller", "admin"))
                {
                    // The session ID is 1 or more while talking and 0 after the call, as the ended
                    // line below asserts.
                    Assert.Matches("^talking: CallOut session: [1-9]", caller.WaitLine("talking: ", 90));
                    Assert.Equal("incoming: CallIn Intercom", callee.WaitLine("incoming: ", 10));
                    Assert.Matches(@"^ended: CallNormal session: 0 history: \d\d:\d\d:\d\d \(\d+s\),Dispatcher$", caller.WaitLine("ended: ", 30));
                    Assert.Equal("ended: True", callee.WaitLine("ended: ", 10));
                }
            }
        }

        [Fact]
        public void KickOutOfADispatcherLogsItsClientOut()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun kicked = new ClientRun("kickout", server.Port, "disp", "disp"))
            {
                // The client to be kicked must reach its main form before the admin client asks
                // the server to remove disp.
                Assert.Equal("main", kicked.WaitLine("main", 90));
                using (ClientRun admin = new ClientRun("call", server.Port, "admin", "admin", Dispatch, "kickout", "disp"))
                {
                    Assert.NotNull(admin.WaitLine("kicked out", 90));
                    // The kicked client shows the server's log-out message, which names its user.
                    Assert.Equal("message: The server has logged you out: disp", kicked.WaitLine("message: ", 30));
                }
            }
        }

        [Fact]
        public void SipCallOnLineOneConnectsAndHangsUp()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch + ",SIPPhone", "sip", "5551234"))
            {
                Assert.Equal("sip phone: True", client.WaitLine("sip phone: ", 90));
                Assert.Equal("connected: CallOut number: 5551234 connected: True transferred: False line: 1", client.WaitLine("connected: ", 30));
                Assert.Equal("hung up: CallNormal number: 5551234 connected: False transferred: False line: 0", client.WaitLine("hung up: ", 30));
                Assert.True(server.WaitLogged("<- SIP Call PTT Up Response", 5));
            }
        }

        [Fact]
        public void SipCallIsTransferredToATalkGroup()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("call", server.Port, "admin", "admin", Dispatch + ",SIPPhone", "transfer", "5551234"))
            {
                // Only a connected call is transferred. The wait text picked: Talk selects the
                // line for the talk group pick.
                Assert.NotNull(client.WaitLine("connected: ", 90));
                Assert.Equal("picked: Talkgroup 102(102)", client.WaitLine("picked: Talk", 30));
                Assert.Contains(" transferred: True ", client.WaitLine("transferred: ", 30));
            }
        }
    
        /// <summary>
        /// A call's fields as the dispatch stack writes and reads them: the session ID (unsigned,
        /// past int's range), kinds and types, port and address, and the command's GUID as the
        /// call's; data of another class under the same command name is left to the next stack.
        /// </summary>
        [Fact]
        public void CallFieldsCrossTheWireUnchanged()
        {
            // The request goes out through GetNetBuffer and CommandToXml, then comes back through
            // XmlToCommand and Parser, as a receiving stack would read it.
            DispatchProtocalStack stack = new DispatchProtocalStack();
            SendCallRequestBusinessData sent = new SendCallRequestBusinessData();
            sent.SetCommandName("Send Call Request");
            sent.SetCommandGUID("{6b1c2a57-8f0e-4d3a-9c1b-2e5f7a9d0c41}");
            // SessionID 3000000000 and SrcIpAddress 0xC0A80A05 both exceed int.MaxValue
            // (2147483647), so any pass through a signed int on the way would change them.
            sent.CallStatusParam = new CallStatusParam
            {
                SessionID = 3000000000u, CallKind = CallKind.DispatcherCall, CallType = CallType.GroupCall, CallStatus = 1,
                SendID = "disp", SendAlias = "Dispatcher", ReceiverID = "admin", ReceiverAlias = "Administrator",
                HangTimeFlag = "1", SrcRTPPort = 30002, SrcIpAddress = 0xC0A80A05u, CodecType = 2
            };

            ResolveXml xml = new ResolveXml();
            ICallStatusParam received = ((SendCallRequestBusinessData)stack.Parser(xml.XmlToCommand(xml.CommandToXml(stack.GetNetBuffer(sent))))).CallStatusParam;

            // The param's cmdGUID comes back as the command's GUID, although the GUID was set only
            // on the command.
            Assert.Equal("{6b1c2a57-8f0e-4d3a-9c1b-2e5f7a9d0c41}", received.cmdGUID);
            Assert.Equal(3000000000u, received.SessionID);
            Assert.Equal(CallKind.DispatcherCall, received.CallKind);
            Assert.Equal(CallType.GroupCall, received.CallType);
            // The five string fields are joined into one line, so a mismatch shows all of them at
            // once.
            Assert.Equal("disp/Dispatcher>admin/Administrator 1", received.SendID + "/" + received.SendAlias + ">" + received.ReceiverID + "/" + received.ReceiverAlias + " " + received.HangTimeFlag);
            Assert.Equal(30002, received.SrcRTPPort);
            Assert.Equal(0xC0A80A05u, received.SrcIpAddress);
            Assert.Equal(2, received.CodecType);

            CancelCallResponseBusinessData other = new CancelCallResponseBusinessData();
            other.SetCommandName("Send Call Request");
            // A different data class under the same command name yields null, which leaves it to
            // another stack.
            Assert.Null(stack.GetNetBuffer(other));
        }

        /// <summary>
        /// The call panels' sound button: a press and release on it toggles mute; a press on it
        /// released on the other side moves it there and keeps the sound on.
        /// </summary>
        [Fact]
        public void SoundButtonMutesOnAClickAndMovesToTheSideOfARelease()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    UCSoundButton button = new UCSoundButton();
                    form.Controls.Add(button);
                    form.Show();
                    button.Refresh();
                    List<string> changes = new List<string>();
                    // Each event is recorded as text, so the order and count of raises can be
                    // compared as one list.
                    button.OnChangeSoundStatus += muted => changes.Add("muted " + muted);
                    button.OnChangeSoundDirection += side => changes.Add(side == SoundDirection.LeftSound ? "left" : "right");

                    Point onButton = new Point(40, 10);
                    // Capture is set before each press, as a real press would take the mouse.
                    button.Capture = true;
                    ControlFactroyTests.Raise(button, "OnMouseDown", ControlFactroyTests.Left(onButton));
                    ControlFactroyTests.Raise(button, "OnMouseUp", ControlFactroyTests.Left(new Point(5, 10)));
                    // Pressed at x 40 and released at x 5, the button reports only a move to the
                    // left, with no mute change.
                    Assert.Equal(new[] { "left" }, changes);

                    button.Refresh();
                    onButton = new Point(15, 10);
                    button.Capture = true;
                    // Pressed and released at x 15, the same spot now on the left, only mute
                    // toggles, to True, with no new direction.
                    ControlFactroyTests.Raise(button, "OnMouseDown", ControlFactroyTests.Left(onButton));
                    ControlFactroyTests.Raise(button, "OnMouseUp", ControlFactroyTests.Left(onButton));
                    Assert.Equal(new[] { "left", "muted True" }, changes);
                }
            });
        }
    }
}

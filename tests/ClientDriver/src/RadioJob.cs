using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using DispatchPlugin;
using DispatcherClient;

namespace ClientDriver
{
    /// <summary>
    /// The radio job (<c>ClientDriver.exe radio port user password modules step</c>, modules: the
    /// test's licence, comma-separated): logged in, one of the dispatch tree's radio commands
    /// worked as a person works it, from the radio's or talk group's menu, printing what the tree
    /// and the windows show.
    /// wakeup: Disable on radio 2002 and Yes in the confirmation, then Wake up the same way;
    /// prints the confirmation, then the radio's icon and states and its menu after each.
    /// airconfig: Air config on radio 2001, a new alias typed and its Set clicked; prints the
    /// form's radio, the result tip and whether the radio still waits.
    /// telemetry: Telemetry / Read status on radio 2001, then its VIO2 control; prints each
    /// item, its result tip and the event log's telemetry rows.
    /// alarm: prints the alarm bars, radio 2002's row and the alarm sound at the start (its alarm
    /// opened before the login), then waits for the bar of radio 2001 (the test opens its
    /// alarm), takes it and ends it with the bar's button; prints the same after each.
    /// mute: the mute item of talk group 102's menu, clicked twice; prints the item shown each
    /// time.
    /// lonework: the lone work item of radio 2004 (on lone work), then again; prints the radio's
    /// lone work state before each and the form the second click opens, then confirms the form
    /// and prints the radio's lone work state once it changes (within 30 s).
    /// exit: with an alarm open (the test opens it before the login), Exit from the main menu
    /// and OK; the process is left to end by itself.
    /// reset: Reset tracking on radio 2001, a 10 s interval in its form and Confirm; prints the
    /// radio's tracking before and after and whether the GPS view is shown.
    /// </summary>
    internal static partial class Program
    {
        private static void RunRadio(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            MasterTreeView masters = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<MasterTreeView>().First());
            switch (step)
            {
                case "wakeup":
                    IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);
                    foreach (string item in new[] { "ToolStripMenu_Disable", "ToolStripMenu_WakeUp" })
                    {
                        string before = RadioState(masters, radio);
                        ClickLater(main, UI(main, () => RadioMenu(masters, radio).Items[item]));
                        AnswerMessage(30, "YES");
                        Say(item + ": " + WaitRadioState(masters, radio, before, 30));
                        ContextMenuStrip menu = RadioMenu(masters, radio);
                        Say("menu: " + UI(main, () => string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Name + "=" + i.Enabled))));
                        UI(main, () => { menu.Close(); return 0; });
                    }
                    break;
                case "airconfig":
                    IDMRRadio configured = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
                    ClickLater(main, UI(main, () => RadioMenu(masters, configured).Items["ToolStripMenu_AirConfig"]));
                    Form airConfig = WaitForm("FrmAirConfig", 30);
                    Say("form: " + UI(main, () => (string)typeof(FrmAirConfig).GetField("m_radioName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(airConfig)));
                    Set(airConfig, "txtNewAlias", "Patrol One");
                    // the Set button beside the new alias
                    ClickRow(airConfig, MouseButtons.Left, () => new System.Drawing.Rectangle(555, 138, 74, 30));
                    Say("tip: " + WaitTip(null, 30));
                    Thread.Sleep(500);
                    Say("busy: " + configured.IsBusy);
                    break;
                case "telemetry":
                    IDMRRadio measured = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
                    DataGridView rows = UI(main, () => (DataGridView)Find(main, "dgvTelemetry"));
                    Form lastTip = null;
                    foreach (int[] path in new[] { new[] { 0 }, new[] { 1, 0 } })
                    {
                        ToolStripMenuItem item = UI(main, () =>
                        {
                            ToolStripMenuItem i = (ToolStripMenuItem)RadioMenu(masters, measured).Items["ToolStripMenu_Telemetry"];
                            foreach (int index in path)
                            {
                                i = (ToolStripMenuItem)i.DropDownItems[index];
                            }
                            return i;
                        });
                        Say("item: " + UI(main, () => item.Text));
                        ClickLater(main, item);
                        string tip = WaitTip(lastTip, 30);
                        lastTip = WaitForm("TipsNormalForm", 1);
                        Say("tip: " + tip);
                        Thread.Sleep(1000);
                        Say("log: " + UI(main, () => string.Join(";", rows.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",",
                            new[] { "Radio", "VIO1", "VIO2", "VIO3", "Content" }.Select(c => Convert.ToString(r.Cells[c].Value)))))));
                    }
                    break;
                case "mute":
                    GroupTreeView groups = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<GroupTreeView>().First());
                    UI(main, () =>
                    {
                        typeof(UCResourceTree).GetMethod("_ucTreeChoose_OnChooseTreeType", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(Find(main, "ResourceTree"), new object[] { ChooseTreeType.WorkGroup });
                        groups.Refresh();
                        return 0;
                    });
                    IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(102);
                    for (int i = 0; i < 3; i++)
                    {
                        ClickRow(groups, MouseButtons.Right, () => groups.DrawGroupNodeList[group.GetEquipmentGUID()].DrawBounds);
                        ContextMenuStrip groupMenu = UI(main, () => groups.ContextMenuStrip);
                        ToolStripItem mute = UI(main, () =>
                        {
                            groupMenu.Show(groups, 20, 20);
                            return groupMenu.Items.Cast<ToolStripItem>().First(m => m.Available && m.Name.StartsWith("ToolStripMenu_Mute"));
                        });
                        Say("menu: " + UI(main, () => mute.Name));
                        if (i < 2)
                        {
                            ClickLater(main, mute);
                            Thread.Sleep(1000);
                        }
                        UI(main, () => { groupMenu.Close(); return 0; });
                    }
                    break;
                case "lonework":
                    IDMRRadio alone = EquipmentList.GetIntance.GetDMRRadioByRadioID(2004);
                    for (int i = 0; i < 2; i++)
                    {
                        Say("lonework: " + alone.GetStatus("Lonework"));
                        ClickLater(main, UI(main, () => RadioMenu(masters, alone).Items["ToolStripMenu_StandAloneWork"]));
                        DateTime until = DateTime.Now.AddSeconds(i == 0 ? 30 : 3);
                        while (alone.GetStatus("Lonework") == 1 && DateTime.Now < until)
                        {
                            Thread.Sleep(200);
                        }
                    }
                    Form loneWork = WaitForm("FrmLoneWoke", 10);
                    Say("form: " + UI(main, () => loneWork.Text + " | " + string.Join(" | ", loneWork.Controls.OfType<Label>().Select(l => l.Text))));
                    ClickLater(main, UI(main, () => loneWork.Controls.OfType<Button>().First()));
                    DateTime started = DateTime.Now.AddSeconds(30);
                    while (alone.GetStatus("Lonework") != 1 && DateTime.Now < started)
                    {
                        Thread.Sleep(200);
                    }
                    Say("started: " + alone.GetStatus("Lonework"));
                    break;
                case "exit":
                    WaitForm("FrmEmgAlarm", 30);
                    ClickLater(main, MenuItem(main, "TSMI_Exit"));
                    AnswerMessage(60);
                    return;
                case "reset":
                    IDMRRadio tracked = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
                    Say("before: " + Tracking(tracked));
                    ClickLater(main, UI(main, () => RadioMenu(masters, tracked).Items["ToolStripMenu_TrackingReset"]));
                    Form reset = WaitForm("FrmResetTracking", 30);
                    UI(main, () =>
                    {
                        ((NumericUpDown)Find(reset, "numRRSTimers")).Value = 10;
                        // the buttons' places are set when the form paints, as a user sees it
                        reset.Refresh();
                        reset.Capture = true;
                        MouseEvent(reset, "OnMouseUp", MouseButtons.Left, new System.Drawing.Point(143, 251));
                        return 0;
                    });
                    Say("closed: " + WaitGone(reset, 10));
                    Thread.Sleep(2000);
                    Say("after: " + Tracking(tracked));
                    Say("shown: " + UI(main, () => Find(main, "GPS").Visible));
                    break;
                case "alarm":
                    IDMRRadio open = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);
                    IDMRRadio raised = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
                    try
                    {
                        WaitForm("FrmEmgAlarm", 10, f => f.Name == "2002");
                    }
                    catch (TimeoutException)
                    {
                        // printed as it is
                    }
                    Say("start: " + AlarmBars(main) + "; 2002 " + RadioState(masters, open) + "; sound " + WaitAlarmSound(main));
                    string normal = RadioState(masters, raised);
                    Form bar = WaitForm("FrmEmgAlarm", 60, f => f.Name == "2001");
                    Say("raised: " + AlarmBars(main) + "; 2001 " + WaitRadioState(masters, raised, normal, 10) + "; sound " + WaitAlarmSound(main));
                    foreach (string done in new[] { "taken", "ended" })
                    {
                        string shown = AlarmBars(main);
                        ClickLater(main, UI(main, () => Find(bar, "btnDone")));
                        DateTime until = DateTime.Now.AddSeconds(30);
                        while (AlarmBars(main) == shown && DateTime.Now < until)
                        {
                            Thread.Sleep(200);
                        }
                        Say(done + ": " + AlarmBars(main) + "; 2001 " + WaitRadioState(masters, raised, done == "ended" ? "" : normal, 10) + "; sound " + AlarmSound(main));
                    }
                    break;
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>
        /// The alarm bars shown: radio ID, the radio's name, the taker's line (when shown) and
        /// the button's text (when shown), each bar in brackets.
        /// </summary>
        private static string AlarmBars(Form main)
        {
            return UI(main, () => string.Join(" ", Application.OpenForms.OfType<FrmEmgAlarm>().Where(f => f.Visible).Select(f => "[" + f.Name + " "
                + Find(f, "lblAlarmInfo").Text + (Find(f, "lblReceive").Visible ? " | " + Find(f, "lblReceive").Text : "")
                + (Find(f, "btnDone").Visible ? " | " + Find(f, "btnDone").Text.Trim() : "") + "]")));
        }

        /// <summary>Whether the main window's emergency sound plays: none (never started), playing or stopped.</summary>
        private static string AlarmSound(Form main)
        {
            return UI(main, () =>
            {
                object facade = typeof(MainForm).GetField("_mediaPlayerFacade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                object player = typeof(MediaPlayerFacade).GetField("emergencyPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(facade);
                Microsoft.DirectX.DirectSound.SecondaryBuffer buffer = player == null ? null
                    : (Microsoft.DirectX.DirectSound.SecondaryBuffer)typeof(MediaPlayer).GetField("buffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
                return buffer == null ? "none" : buffer.Status.Playing ? "playing" : "stopped";
            });
        }

        /// <summary>The radio's tracking and the settings it reports with.</summary>
        private static string Tracking(IDMRRadio radio)
        {
            return "tracking=" + radio.IsTracking + " interval=" + radio.GetGpsInterval() + " andOr=" + radio.GetAndOrFlag() + " distance=" + radio.GetDistance();
        }

        /// <summary>The text of the result tip shown next (another than <paramref name="old"/>).</summary>
        private static string WaitTip(Form old, int seconds)
        {
            Form tip = WaitForm("TipsNormalForm", seconds, f => f != old);
            return UI(tip, () => (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip));
        }

        /// <summary>The alarm sound once it plays, or as it is after 5 s.</summary>
        private static string WaitAlarmSound(Form main)
        {
            DateTime until = DateTime.Now.AddSeconds(5);
            while (AlarmSound(main) != "playing" && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            return AlarmSound(main);
        }

        /// <summary>Opens the radio's master if closed, right-clicks its row and shows its menu.</summary>
        private static ContextMenuStrip RadioMenu(MasterTreeView masters, IDMRRadio radio)
        {
            Form main = masters.FindForm();
            string radioGuid = radio.GetEquipmentGUID();
            string masterGuid = UI(main, () => { string g; masters.GetMasterTreeRadioNode(radioGuid, out g); return g; });
            if (!UI(main, () => masters.DrawMasterNodeList[masterGuid].IsExpand))
            {
                ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[masterGuid].DrawBounds);
            }
            ClickRow(masters, MouseButtons.Right, () => masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[radioGuid].DrawBounds);
            ContextMenuStrip menu = UI(main, () => masters.ContextMenuStrip);
            UI(main, () => { menu.Show(masters, 20, 20); return 0; });
            return menu;
        }

        /// <summary>The radio's row as the tree draws it: its icon, then its Disable and EmgAlarm states.</summary>
        private static string RadioState(MasterTreeView masters, IDMRRadio radio)
        {
            return UI(masters.FindForm(), () =>
            {
                masters.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radio.GetEquipmentGUID());
                string g;
                DrawRadioNode node = masters.GetMasterTreeRadioNode(radio.GetEquipmentGUID(), out g);
                return node.RadioBackImage + "/" + node.RadioTypeImage + " Disable=" + radio.GetStatus("Disable") + " EmgAlarm=" + radio.GetStatus("EmgAlarm");
            });
        }

        private static string WaitRadioState(MasterTreeView masters, IDMRRadio radio, string from, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            string state = RadioState(masters, radio);
            while (state == from && DateTime.Now < until)
            {
                Thread.Sleep(200);
                state = RadioState(masters, radio);
            }
            return state;
        }
    }
}

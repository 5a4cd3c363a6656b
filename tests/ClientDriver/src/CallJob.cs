using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using DispatchPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The call job (<c>ClientDriver.exe call port user password modules step [arg]</c>, modules:
    /// the test's licence, comma-separated): one call job on the Dispatch tab, through its tree
    /// menus and call panels as a person works them, printing what the panels show.
    /// </summary>
    internal static partial class Program
    {
        private const string Master2 = "Base Radio 2";

        /// <summary>
        /// private [arg radio ID] / group [arg group ID]: Base Radio 2 added to the board, the
        /// target picked in its panel, PTT pressed, then released; then the event log's rows.
        /// incoming: Base Radio 2 on the board; prints its panel while the test lets radio 2002
        /// call in and end (the console's call and endcall).
        /// callback: as incoming, then (once the test has taken 2002 offline) the caller's row in
        /// the panel's history clicked.
        /// channel [arg channel ID]: Base Radio 2 on the board, the channel picked in its panel.
        /// menucall [arg radio ID]: the radio menu's call, which opens the master's pop-up panel
        /// calling; its PTT clicked.
        /// monitor / alert / check [arg radio ID]: the radio's menu item.
        /// intercom-caller [arg dispatcher]: the intercom added to the board from the dispatcher's
        /// row, the dispatcher picked, PTT held for three seconds.
        /// intercom-callee: prints the intercom calls that come in.
        /// kickout [arg dispatcher]: the dispatcher's row, kick out.
        /// sip [arg number] / transfer [arg number]: SIP line 1 added to the board, the number
        /// dialled; sip: hold, then hang up; transfer: the call transferred to the first radio
        /// offered.
        /// </summary>
        private static void RunCall(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            Control tree = UI(main, () => Find(main, "ResourceTree"));
            MasterTreeView masters = UI(main, () => Descendants(tree).OfType<MasterTreeView>().First());
            string arg = _args.Length > 6 ? _args[6] : string.Empty;
            UCMasterCallPanel panel = null;
            if (step == "private" || step == "group" || step == "incoming" || step == "callback" || step == "channel")
            {
                panel = AddMasterPanel(main, masters, Master2);
                Say("panel: " + PanelState(panel));
            }
            switch (step)
            {
                case "private":
                case "group":
                    ChooseInPanel(panel, new Point(288, 77), arg);
                    Say("target: " + Field(panel, "_callSendAlias"));
                    Control ptt = UI(main, () => Descendants(panel).OfType<UCPTTButton>().First());
                    Ptt(ptt, true);
                    Say("talking: " + WaitPanel(panel, s => s.StartsWith("CallOut") && s.Contains("In call")));
                    Thread.Sleep(600);
                    Ptt(ptt, false);
                    Say("ended: " + WaitPanel(panel, s => s.StartsWith("CallNormal tip:  ") && !s.EndsWith("history: ")));
                    // the event log's newest row
                    DataGridView events = (DataGridView)UI(main, () => Find(main, "dgvLogEvent"));
                    string logged = null;
                    WaitFor(() => (logged = UI(main, () => string.Join(" | ", events.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["Content"].Value)))))
                        .Contains(Field(panel, "_callSendAlias").ToString()), 10);
                    Say("events: " + logged);
                    break;
                case "incoming":
                case "callback":
                    Say("incoming: " + WaitPanel(panel, s => s.StartsWith("CallIn") && s.Contains("In call"), 60));
                    Say("ended: " + WaitPanel(panel, s => s.StartsWith("CallNormal tip:  ") && s.EndsWith("*"), 60));
                    if (step == "callback")
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);
                        Say("offline: " + WaitFor(() => radio.GetStatus("Online") == 0, 60));
                        Control history = UI(main, () => Descendants(panel).OfType<UCCallShowPanel>().First());
                        Mouse(history, "OnMouseDown", new Point(10, 25), false);
                        Say("refused: " + WaitPanel(panel, s => s.StartsWith("CallNormal") && s.Contains("tip: " + GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip3"))));
                    }
                    break;
                case "channel":
                    ChooseInPanel(panel, new Point(288, 48), arg);
                    IDMRDigitMaster master = (IDMRDigitMaster)panel.MasterEquipment;
                    Say("switched: " + WaitFor(() => master.CurrentChannelID.ToString() == arg, 20) + " " + Field(panel, "_CurrentChannelAlias"));
                    break;
                case "menucall":
                    RadioMenu(main, masters, EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(arg)), "ToolStripMenu_Call");
                    Form popup = WaitForm("FrmMasterCallPanel", 20);
                    ICallSession session = (ICallSession)popup;
                    Say("talking: " + WaitFor(() => session.CallPanelStatus == CallPanelStatus.CallOut && (string)Field(popup, "_callMasterTip") != "", 20) + " " + Field(popup, "_callMasterTip"));
                    Thread.Sleep(600);
                    Control popupPtt = UI(popup, () => Descendants(popup).OfType<UCPTTButton>().First());
                    Mouse(popupPtt, "OnMouseDown", new Point(10, 10), false);
                    Mouse(popupPtt, "OnMouseUp", new Point(10, 10), false);
                    Say("ended: " + WaitFor(() => session.CallPanelStatus == CallPanelStatus.CallNormal && UI(popup, () => History(popup)) != "", 20) + " " + UI(popup, () => History(popup)));
                    break;
                case "monitor":
                case "alert":
                case "check":
                    IDMRRadio target = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(arg));
                    string item = step == "monitor" ? "ToolStripMenu_Monitor" : step == "alert" ? "ToolStripMenu_AlertCall" : "ToolStripMenu_CheckOnline";
                    RadioMenu(main, masters, target, item);
                    Say("busy: " + target.IsBusy);
                    Say("answered: " + WaitFor(() => !target.IsBusy, 20));
                    string tip = null;
                    WaitFor(() => (tip = UI(main, () => string.Join("|", Application.OpenForms.OfType<ControlFactroy.TipsNormalForm>().Where(f => f.Visible).Select(TipText)))) != string.Empty, 3);
                    Say("tip: " + tip);
                    break;
                case "intercom-caller":
                    DispatcherTreeView dispatchers = UI(main, () => Descendants(tree).OfType<DispatcherTreeView>().First());
                    DispatcherMenu(main, dispatchers, arg, "TSMI_AddMission");
                    UCInterComCallPanel intercom = WaitControl<UCInterComCallPanel>(main);
                    ChooseInPanel(intercom, new Point(288, 48), arg);
                    Control intercomPtt = UI(main, () => Descendants(intercom).OfType<UCPTTButton>().First());
                    Ptt(intercomPtt, true);
                    Say("talking: " + WaitSession(intercom, s => s.StartsWith("CallOut") && !s.Contains("session: 0")));
                    Thread.Sleep(3000);
                    Ptt(intercomPtt, false);
                    Say("ended: " + WaitSession(intercom, s => s.StartsWith("CallNormal") && s.Contains("session: 0")));
                    break;
                case "intercom-callee":
                    Say("ready");
                    miniCallPanel mini = WaitControl<miniCallPanel>(main, 60);
                    WaitFor(() => mini.CallPanelStatus == CallPanelStatus.CallIn, 10);
                    Say("incoming: " + UI(main, () => Status(mini.CallPanelStatus) + " " + Field(mini, "_callShowName")));
                    Say("ended: " + WaitFor(() => UI(main, () => mini.IsDisposed || mini.CallPanelStatus == CallPanelStatus.CallNormal), 60));
                    break;
                case "kickout":
                    DispatcherTreeView online = UI(main, () => Descendants(tree).OfType<DispatcherTreeView>().First());
                    DispatcherMenu(main, online, arg, "TSMI_Dispatcher");
                    Say("kicked out");
                    Thread.Sleep(2000);
                    break;
                case "sip":
                case "transfer":
                    SIPPanel lines = UI(main, () => Descendants(tree).OfType<SIPPanel>().First());
                    Say("sip phone: " + WaitFor(() => GlobalDispatch.GetInstance.IsUseSIPPhone, 20));
                    ClickRow(lines, MouseButtons.Right, () => new Rectangle(5, 0, 252, 20));
                    ClickMenu(lines, "TSMI_SIP");
                    UCSIPCallPanel phone = WaitControl<UCSIPCallPanel>(main);
                    foreach (char digit in arg)
                    {
                        // the keypad: 1 2 3 / 4 5 6 / 7 8 9 / * 0 #, 60x31 buttons from (89, 87)
                        int key = digit == '0' ? 10 : digit - '1';
                        Mouse(phone, "OnMouseDown", new Point(119 + 61 * (key % 3), 102 + 33 * (key / 3)), true);
                        Mouse(phone, "OnMouseUp", new Point(119 + 61 * (key % 3), 102 + 33 * (key / 3)), true);
                    }
                    Mouse(phone, "OnMouseUp", new Point(114, 239), true);
                    Say("connected: " + WaitPhone(phone, s => s.StartsWith("CallOut") && s.Contains("connected: True") && s.EndsWith("line: 1")));
                    if (step == "sip")
                    {
                        Mouse(phone, "OnMouseUp", new Point(161, 239), true);
                        Thread.Sleep(1000);
                        Mouse(phone, "OnMouseUp", new Point(245, 239), true);
                        Say("hung up: " + WaitPhone(phone, s => s.StartsWith("CallNormal") && s.EndsWith("line: 0")));
                    }
                    else
                    {
                        phone.BeginInvoke(new MethodInvoker(() => typeof(UCSIPCallPanel).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(phone, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 199, 239, 0) })));
                        Form transfer = WaitForm("FrmSipTransfer", 20);
                        // the master, then its first talk group, then the transfer button
                        PickFirst(transfer, UI(transfer, () => (ControlFactroy.ComBoxControl)transfer.Controls.Find("_cbxMaster", true).First()));
                        PickFirst(transfer, UI(transfer, () => (ControlFactroy.ComBoxControl)transfer.Controls.Find("_cbxGroup", true).First()));
                        Mouse(transfer, "OnMouseUp", new Point(258, 131), false);
                        Say("transferred: " + WaitPhone(phone, s => s.Contains("transferred: True")));
                    }
                    break;
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>The master's "add to board" menu item; waits for its panel on the Dispatch tab.</summary>
        private static UCMasterCallPanel AddMasterPanel(Form main, MasterTreeView masters, string alias)
        {
            string guid = UI(main, () => masters.DrawMasterNodeList.First(m => m.Value.MasterEquipmentName == alias).Key);
            RightClickNode(masters, guid, () => masters.DrawMasterNodeList[guid].DrawBounds);
            ClickMenu(masters, "ToolStripMenu_AddToTalkMaster");
            return WaitControl<UCMasterCallPanel>(main);
        }

        /// <summary>The radio's row (its master opened first) right-clicked, then the menu item.</summary>
        private static void RadioMenu(Form main, MasterTreeView masters, IDMRRadio radio, string item)
        {
            string radioGuid = radio.GetEquipmentGUID();
            string masterGuid = UI(main, () => { string g; masters.GetMasterTreeRadioNode(radioGuid, out g); return g; });
            RightClickNode(masters, radioGuid, () =>
            {
                // the master opened first
                if (!masters.DrawMasterNodeList[masterGuid].IsExpand)
                {
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(masters, new object[] { Center(masters.DrawMasterNodeList[masterGuid].DrawBounds, MouseButtons.Left) });
                }
                return masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[radioGuid].DrawBounds;
            });
            ClickMenu(masters, item);
        }

        /// <summary>
        /// Right-clicks the row until the tree has selected that node (the tree is laid out again
        /// while the login's data still comes in).
        /// </summary>
        private static void RightClickNode(MasterTreeView masters, string guid, Func<Rectangle> row)
        {
            Form form = masters.FindForm();
            WaitFor(() => UI(form, () =>
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(masters, new object[] { Center(row(), MouseButtons.Right) });
                return (string)Field(masters, "_selecedGuid") == guid && masters.ContextMenuStrip != null;
            }), 20);
        }

        private static MouseEventArgs Center(Rectangle bounds, MouseButtons button)
        {
            return new MouseEventArgs(button, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
        }

        /// <summary>The dispatcher's row right-clicked (its place drawn first), then the menu item.</summary>
        private static void DispatcherMenu(Form form, DispatcherTreeView dispatchers, string userName, string item)
        {
            WaitFor(() => OnlineDispatcherList.GetIntance.GetOnlineDispatchers().Values.Any(d => d.UserName == userName), 20);
            DrawDispathcer row = null;
            WaitFor(() => (row = UI(form, () => dispatchers.DispatcherList.Values.FirstOrDefault(d => d.UserName == userName))) != null, 20);
            UI(form, () => { using (Bitmap b = new Bitmap(Math.Max(dispatchers.Width, 200), 200)) dispatchers.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height)); return 0; });
            ClickRow(dispatchers, MouseButtons.Right, () => row.DrawBounds);
            ClickMenu(dispatchers, item);
        }

        /// <summary>Shows the control's context menu and clicks its item.</summary>
        private static void ClickMenu(Control control, string item)
        {
            Form form = control.FindForm();
            UI(form, () =>
            {
                ContextMenuStrip menu = control.ContextMenuStrip;
                menu.Show(control, 20, 20);
                ToolStripItem menuItem = menu.Items[item];
                menu.Close();
                menuItem.PerformClick();
                return 0;
            });
        }

        /// <summary>Clicks the panel's box at the point, then the chooser's entry with this value.</summary>
        private static void ChooseInPanel(Control panel, Point box, string value)
        {
            Mouse(panel, "OnMouseDown", box, true);
            Mouse(panel, "OnMouseUp", box, true);
            Form chooser = WaitForm("UCChooseInfo", 10);
            UI(chooser, () =>
            {
                ListBox list = chooser.Controls.OfType<ListBox>().First();
                list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.GetType().GetField("Value").GetValue(i).ToString() == value);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                return 0;
            });
        }

        /// <summary>Opens the combo box's list and clicks its first entry.</summary>
        private static void PickFirst(Form form, ControlFactroy.ComBoxControl box)
        {
            Control arrow = UI(form, () => box.Controls.Find("pbxSearch", true).First());
            UI(form, () =>
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(arrow, new object[] { EventArgs.Empty });
                return 0;
            });
            Label first = null;
            WaitFor(() => (first = UI(form, () => Descendants(box).OfType<Label>().FirstOrDefault(l => l.Parent != null && l.Parent.Name.StartsWith("PListItem")))) != null, 10);
            Say("picked: " + UI(form, () => first.Text));
            UI(form, () =>
            {
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(first, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                return 0;
            });
        }

        /// <summary>
        /// A mouse event at the point of the control, on its UI thread; capture: the control holds
        /// the mouse, as it does while a button is held on it.
        /// </summary>
        private static void Mouse(Control control, string method, Point point, bool capture)
        {
            Form form = control.FindForm() ?? (Form)control;
            UI(form, () =>
            {
                if (capture)
                {
                    control.Capture = true;
                }
                MethodInfo m = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null);
                m.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
                if (capture && method == "OnMouseUp")
                {
                    control.Capture = false;
                }
                return 0;
            });
        }

        /// <summary>
        /// PTT pressed (talk) or released (end); in the press-trigger mode (the configuration's
        /// default) a click starts and the next click ends.
        /// </summary>
        private static void Ptt(Control ptt, bool talk)
        {
            bool pressTrigger = ClientConfig.AppConfig.GetInstance.IsPressTrigger;
            if (talk || pressTrigger)
            {
                Mouse(ptt, "OnMouseDown", new Point(10, 10), false);
            }
            if (!talk || pressTrigger)
            {
                Mouse(ptt, "OnMouseUp", new Point(10, 10), false);
            }
        }

        private static T WaitControl<T>(Form main, int seconds = 20) where T : Control
        {
            T found = null;
            WaitFor(() => (found = UI(main, () => Descendants(main).OfType<T>().FirstOrDefault())) != null, seconds);
            if (found == null)
            {
                throw new TimeoutException("no " + typeof(T).Name);
            }
            return found;
        }

        private static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            return done();
        }

        private static string WaitState(Control control, Func<string> state, Func<string, bool> done, int seconds)
        {
            string text = null;
            WaitFor(() => done(text = UI(control.FindForm(), state)), seconds);
            return text;
        }

        /// <summary>A master panel: state, tip, the two parties shown and the history rows.</summary>
        private static string PanelState(UCMasterCallPanel panel)
        {
            return UI(panel.FindForm(), () =>
            {
                UCCallInfoPanel info = Descendants(panel).OfType<UCCallInfoPanel>().First();
                return Status(panel.CallPanelStatus) + " tip: " + Field(panel, "_callMasterTip") + " parties: " + info.CalleeName + "/" + info.CallerName + " history: " + History(panel);
            });
        }

        private static string Status(CallPanelStatus status)
        {
            return status == CallPanelStatus.CallNormal ? "CallNormal" : status.ToString();
        }

        private static string WaitPanel(UCMasterCallPanel panel, Func<string, bool> done, int seconds = 20)
        {
            return WaitState(panel, () => PanelState(panel), done, seconds);
        }

        private static string WaitSession(UCInterComCallPanel panel, Func<string, bool> done)
        {
            return WaitState(panel, () => Status(panel.CallPanelStatus) + " session: " + Field(panel, "SessionID") + " history: " + History(panel), done, 20);
        }

        private static string WaitPhone(UCSIPCallPanel phone, Func<string, bool> done)
        {
            return WaitState(phone, () => Status(phone.CallPanelStatus) + " number: " + Field(phone, "_phoneNum") + " connected: " + Field(phone, "_isPhoneConnected")
                + " transferred: " + Field(phone, "_IsTransferSuccess") + " line: " + SIPLineList.GetIntance.GetSipLineList()["1"].LineStatus, done, 20);
        }

        private static string History(Control panel)
        {
            UCCallShowPanel show = Descendants(panel).OfType<UCCallShowPanel>().First();
            return string.Join(",", ((IEnumerable)Field(show, "_callRecordList")).Cast<CallRecord>().Select(r => r.ShowName + (r.IsCall ? "*" : "")));
        }

        private static string TipText(ControlFactroy.TipsNormalForm tip)
        {
            return (string)Field(tip, "_text");
        }

        /// <summary>A field or property of the object, by name, whatever its access.</summary>
        private static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    return field.GetValue(target);
                }
                PropertyInfo property = type.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                {
                    return property.GetValue(target, null);
                }
            }
            return null;
        }
    }
}

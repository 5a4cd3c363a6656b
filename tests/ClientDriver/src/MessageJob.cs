/*
 * Drives the client's Messages view from a background thread for the message job. It logs in,
 * finds the message view, the bubble panel, the text box and the Send button once, then runs the
 * step named by the sixth argument, printing what it sees through Say. Reads and changes of
 * controls go to the UI thread through UI, while clicks go through ClickLater, so a tip or modal
 * form they open cannot block this thread. MessageMenu opens a radio's or talk group's tree menu,
 * MessageTip and MessageBubbles read what the client shows, and MessageWait polls each condition
 * for up to 60 s before throwing, which Run reports as an error line and exit code 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using DispatchPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The message job (<c>ClientDriver.exe message port user password modules step</c>, modules:
    /// the test's licence, comma-separated): logged in with the message and dispatch modules, one
    /// step of the Messages tab, as a person works it.
    /// send: radio 2001's Message menu in the dispatch tree, Send with no text, then with a text;
    /// radio 2003's menu and a text; talk group 101's menu and a text. Prints the tab and target
    /// shown, the tips and the bubbles.
    /// receive: waits on the Dispatch tab for a message from a radio; prints the tip and the bubble.
    /// phrases: on the Messages tab, saves the typed text as a phrase (twice), opens the list,
    /// double-clicks the phrase into the emptied text box and deletes it through the right-click
    /// menu; prints the tips, the list, the text box and the menu.
    /// </summary>
    internal static partial class Program
    {
        private static void RunMessage(string step)
        {
            // The comma-separated modules are appended to the licence before LogIn, so they are
            // already in it when the main window is created.
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            // These lookups use Find, which searches all descendants and throws through First when
            // no control has the name.
            Control view = UI(main, () => Find(main, "Message"));
            Control messages = UI(main, () => Find(main, "pnlMessages"));
            Control text = UI(main, () => Find(main, "txtContent"));
            Button send = UI(main, () => (Button)Find(main, "btnSend"));
            // The last tip text seen: each MessageTip call waits for a tip with different text,
            // and null lets the first tip count.
            string tip = null;
            switch (step)
            {
                case "send":
                    MessageMenu(main, EquipmentList.GetIntance.GetDMRRadioByRadioID(2001));
                    // The view shown with Send enabled is the sign that the menu click has
                    // switched tabs and set a target.
                    MessageWait(() => UI(main, () => view.Visible && send.Enabled));
                    Say("shown: " + UI(main, () => view.Visible && !Find(main, "Dispatch").Visible && Find(main, "ResourceTree").Visible));
                    Say("target: " + UI(main, () => Find(main, "lblTarget").Text));
                    ClickLater(main, send);
                    // This Send is made with the text box still empty.
                    Say("empty: " + (tip = MessageTip(main, tip)));
                    UI(main, () => text.Text = "Come to gate 2");
                    ClickLater(main, send);
                    // One bubble means the text was sent and shown.
                    MessageWait(() => UI(main, () => messages.Controls.Count == 1));
                    Say("sent: " + MessageBubbles(main, messages) + "; text box: " + UI(main, () => text.Text));

                    // Radio 2003 gets its own menu; no bubble is awaited, and the text box is
                    // printed after the tip.
                    MessageMenu(main, EquipmentList.GetIntance.GetDMRRadioByRadioID(2003));
                    MessageWait(() => UI(main, () => Find(main, "lblTarget").Text.Contains("2003")));
                    UI(main, () => text.Text = "Are you there?");
                    ClickLater(main, send);
                    Say("refused: " + (tip = MessageTip(main, tip)) + "; text box: " + UI(main, () => text.Text));

                    // The talk group is picked by GetRadioID 101 among all groups; First throws if
                    // none matches.
                    MessageMenu(main, EquipmentList.GetIntance.GetDMRGroup().Values.First(g => g.GetRadioID() == 101));
                    MessageWait(() => UI(main, () => Find(main, "lblTarget").Text.Contains("101")));
                    Say("group target: " + UI(main, () => Find(main, "lblTarget").Text));
                    UI(main, () => text.Text = "All units: briefing at 9");
                    ClickLater(main, send);
                    // Exactly two: if the send to 2003 had added a bubble the count would pass 2
                    // and this wait would time out.
                    MessageWait(() => UI(main, () => messages.Controls.Count == 2));
                    Say("bubbles: " + MessageBubbles(main, messages));
                    break;
                case "receive":
                    Say("waiting");
                    // Any bubble ends the wait; the tip is read with null as the previous text, so
                    // the first one counts.
                    MessageWait(() => UI(main, () => messages.Controls.Count > 0));
                    Say("tip: " + MessageTip(main, null));
                    Say("bubbles: " + MessageBubbles(main, messages));
                    Say("shown: " + UI(main, () => view.Visible));
                    break;
                case "phrases":
                    // Controls.Find with true searches every level; the control found is cast to
                    // Button and clicked.
                    Control tab = UI(main, () => main.Controls.Find("tabMessage", true).First());
                    UI(main, () => { ((Button)tab).PerformClick(); return 0; });
                    MessageWait(() => UI(main, () => view.Visible));
                    Control model = UI(main, () => Find(main, "ucModel"));
                    DataGridView grid = UI(main, () => (DataGridView)Find(main, "dgvTMModel"));
                    UI(main, () => text.Text = "On my way");
                    ClickLater(main, UI(main, () => Find(main, "btnSaveTemp")));
                    Say("saved: " + (tip = MessageTip(main, tip)));
                    // The second save is compared with the first tip's text, so only a differing
                    // tip is printed here.
                    ClickLater(main, UI(main, () => Find(main, "btnSaveTemp")));
                    Say("again: " + (tip = MessageTip(main, tip)));
                    // The phrase file lives in the application's startup folder; the check looks
                    // for the exact CONTENT element.
                    Say("file: " + File.ReadAllText(Path.Combine(Application.StartupPath, "TMModel.xml")).Contains("<CONTENT>On my way</CONTENT>"));

                    // Cleared so that any text seen afterwards can only come from the
                    // double-clicked phrase.
                    UI(main, () => text.Text = "");
                    ClickLater(main, UI(main, () => Find(main, "btnTempModel")));
                    // A panel taller than 28 px with at least one row is taken as the list opened
                    // and loaded.
                    MessageWait(() => UI(main, () => model.Height > 28 && grid.Rows.Count > 0));
                    // Column 1 of each row holds the phrase text.
                    Say("list: " + UI(main, () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value))));
                    UI(main, () =>
                    {
                        // The current cell is set first so the double-click handler acts on row 0;
                        // OnDoubleClick is protected, so reflection calls it.
                        grid.CurrentCell = grid.Rows[0].Cells[1];
                        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
                        return 0;
                    });
                    MessageWait(() => UI(main, () => text.Text.Length > 0));
                    Say("text box: " + UI(main, () => text.Text));

                    // The list is opened again and the same opened-and-loaded check repeated
                    // before the right-click.
                    ClickLater(main, UI(main, () => Find(main, "btnTempModel")));
                    MessageWait(() => UI(main, () => model.Height > 28 && grid.Rows.Count > 0));
                    Control delete = UI(main, () => Find(main, "lblDelteRow"));
                    UI(main, () =>
                    {
                        // the right button pressed and released on the row, as the window system
                        // sends them (WM_RBUTTONDOWN with MK_RBUTTON, WM_RBUTTONUP)
                        grid.CurrentCell = grid.Rows[0].Cells[1];
                        // WndProc is protected; calling it lets the grid's own mouse handling run.
                        // The lParam holds y in the high word and x in the low word: 10 << 16 | 10
                        // is 655370, the point (10, 10) in the grid.
                        MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                        wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x204, (IntPtr)2, (IntPtr)(10 << 16 | 10)) });
                        wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x205, IntPtr.Zero, (IntPtr)(10 << 16 | 10)) });
                        return 0;
                    });
                    // The delete label's parent being visible is taken as the right-click menu
                    // shown.
                    Say("menu: " + UI(main, () => delete.Parent.Visible));
                    UI(main, () =>
                    {
                        // OnClick is protected as well, so the delete label's click is raised
                        // through reflection.
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(delete, new object[] { EventArgs.Empty });
                        return 0;
                    });
                    MessageWait(() => UI(main, () => grid.Rows.Count == 0));
                    // Zero rows and the phrase gone from the file show it was deleted from both
                    // places.
                    Say("deleted: " + UI(main, () => grid.Rows.Count) + " " + File.ReadAllText(Path.Combine(Application.StartupPath, "TMModel.xml")).Contains("On my way"));
                    break;
            }
            // BeginInvoke queues the close on the UI thread and returns without waiting for it.
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>"Message" in the dispatch tree's menu of the radio or talk group.</summary>
        private static void MessageMenu(Form main, IDMREquipment equipment)
        {
            Control tree = UI(main, () => Find(main, "ResourceTree"));
            // Both trees key their drawn rows by this GUID.
            string guid = equipment.GetEquipmentGUID();
            EquipmentTreeView view;
            // A delegate, not a rectangle, so the bounds are read by ClickRow rather than here,
            // before any expand click.
            Func<System.Drawing.Rectangle> row;
            // Talk groups sit in their own tree as top-level rows; radios sit under a master row.
            if (equipment is IDMRGroup)
            {
                GroupTreeView groups = UI(main, () => Descendants(tree).OfType<GroupTreeView>().First());
                view = groups;
                row = () => groups.DrawGroupNodeList[guid].DrawBounds;
            }
            else
            {
                MasterTreeView masters = UI(main, () => Descendants(tree).OfType<MasterTreeView>().First());
                // The out parameter gives the GUID of the master the radio sits under.
                string masterGuid = UI(main, () => { string g; masters.GetMasterTreeRadioNode(guid, out g); return g; });
                // A collapsed master is left-clicked open first, so the radio's row is shown
                // before the right-click.
                if (!UI(main, () => masters.DrawMasterNodeList[masterGuid].IsExpand))
                {
                    ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[masterGuid].DrawBounds);
                }
                view = masters;
                row = () => masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[guid].DrawBounds;
            }
            // After the right-click on the row, the menu used is the tree's ContextMenuStrip.
            ClickRow(view, MouseButtons.Right, row);
            ContextMenuStrip menu = UI(main, () => view.ContextMenuStrip);
            // Show, click and close run in one UI call; the menu is shown at (20, 20) within the
            // tree so its item can be clicked.
            UI(main, () => { menu.Show(view, 20, 20); menu.Items["ToolStripMenu_ShortMessage"].PerformClick(); menu.Close(); return 0; });
        }

        /// <summary>Each bubble: its title and text.</summary>
        private static string MessageBubbles(Form main, Control messages)
        {
            // Bubbles are read in the panel's control order, each by its sender label and its text
            // box, found at any depth.
            return UI(main, () => string.Join(", ", messages.Controls.Cast<Control>()
                .Select(b => b.Controls.Find("lblSender", true).First().Text + " | " + b.Controls.Find("txtSendText", true).First().Text)));
        }

        /// <summary>The text of the tip shown next (one other than <paramref name="previous"/>).</summary>
        private static string MessageTip(Form main, string previous)
        {
            // The tip's text sits in a private field, so reflection reads it.
            FieldInfo field = typeof(TipsNormalForm).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string shown = null;
            // WaitForm throws after 30 s with no tip; while the tip shown still has the previous
            // text, MessageWait keeps polling, so a new tip with the same text is not told apart
            // and the wait runs to its 60 s limit.
            MessageWait(() =>
            {
                Form tip = WaitForm("TipsNormalForm", 30);
                shown = UI(main, () => (string)field.GetValue(tip));
                return shown != previous;
            });
            return shown;
        }

        private static void MessageWait(Func<bool> condition)
        {
            // The condition is checked before the first sleep, so one already true returns at
            // once; conditions make their own UI calls.
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("message job: waited too long");
                }
                Thread.Sleep(100);
            }
        }
    }
}

/*
 * Works the Dispatch tab's resource tree as a user would and prints what it shows through Say.
 * RunDispatch finds the tree control, its master view and its group view, then runs one named
 * step. Clicks are made by invoking the controls' protected mouse handlers through reflection.
 * Control reads and clicks are wrapped in UI calls on the main form, and the waits between them
 * sleep on the calling thread. When the step ends, the main form's Close is queued with
 * BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using DispatchPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The dispatch job: on the Dispatch tab of the logged-in main window, one step of the
    /// resource tree, as a person works it (rows clicked, text typed, menus opened).
    /// </summary>
    internal static partial class Program
    {
        /// <summary>
        /// tree: opens every master and talk group and prints the trees;
        /// status: prints the radios' states whenever they change (radios1:, radios2:, ...) for a
        /// minute, while the test pushes status changes;
        /// search: types _args[6] in the search box, picks the first hit and clicks search;
        /// menu: for each radio ID in _args[6] (comma-separated) opens its master and right-clicks
        /// its row.
        /// </summary>
        private static void RunDispatch(Form main, string step)
        {
            // The first lookup finds the control named "ResourceTree". The two First calls below
            // throw InvalidOperationException if that tree holds no MasterTreeView or no
            // GroupTreeView.
            Control tree = UI(main, () => Find(main, "ResourceTree"));
            MasterTreeView masters = UI(main, () => Descendants(tree).OfType<MasterTreeView>().First());
            GroupTreeView groups = UI(main, () => Descendants(tree).OfType<GroupTreeView>().First());
            Say("shown: " + UI(main, () => tree.Visible && masters.Visible && Find(main, "Dispatch").Visible));
            switch (step)
            {
                case "tree":
                    // The keys are copied into a list inside UI, so the loop walks a snapshot
                    // rather than the dictionary itself.
                    foreach (string guid in UI(main, () => masters.DrawMasterNodeList.Keys.ToList()))
                    {
                        // The bounds are read through a lambda when the click is made, so rows
                        // that moved after earlier clicks are hit where they now are.
                        ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[guid].DrawBounds);
                    }
                    foreach (string guid in UI(main, () => groups.DrawGroupNodeList.Keys.ToList()))
                    {
                        ClickRow(groups, MouseButtons.Left, () => groups.DrawGroupNodeList[guid].DrawBounds);
                    }
                    Say("masters: " + UI(main, () => string.Join(",", masters.DrawMasterNodeList.Values.Select(m => m.MasterEquipmentName + "=" + m.ShowImage))));
                    Say("groups: " + UI(main, () => string.Join(",", groups.DrawGroupNodeList.Values.Select(g => g.EquipmentName + "=" + string.Join("/", g.GetRadioNodeList().Values.Select(r => r.RadioID))))));
                    Say("radios: " + UI(main, () => RadioStates(masters)));
                    break;
                case "status":
                    // Sets every master to expanded and calls EditMasterInfo before the first
                    // read; each polling pass below does the same again.
                    UI(main, () => { foreach (DrawMasterNode m in masters.DrawMasterNodeList.Values) m.IsExpand = true; masters.EditMasterInfo(); return 0; });
                    string last = null;
                    int count = 0;
                    // Polls every 200 ms for 60 seconds and prints only changed text. Because last
                    // starts as null, the first pass always prints, as radios1.
                    DateTime until = DateTime.Now.AddSeconds(60);
                    while (DateTime.Now < until)
                    {
                        UI(main, () => { foreach (DrawMasterNode m in masters.DrawMasterNodeList.Values) m.IsExpand = true; masters.EditMasterInfo(); return 0; });
                        string radios = UI(main, () => RadioStates(masters));
                        if (radios != last)
                        {
                            Say("radios" + (++count) + ": " + radios);
                            last = radios;
                        }
                        Thread.Sleep(200);
                    }
                    break;
                case "search":
                    // _args[6] is the search text given on the command line.
                    ComBoxControlText(main, tree, _args[6]);
                    // Lists only radios that are both search nodes and selected. " (closed)" is
                    // added when their master is not expanded.
                    Say("searched: " + UI(main, () => string.Join(",", masters.DrawMasterNodeList.Values
                        .SelectMany(m => m.GetRadioNodeList().Values.Where(r => r.IsSearchNode && r.IsSelecedNode).Select(r => m.MasterEquipmentName + "/" + r.RadioID + (m.IsExpand ? "" : " (closed)"))))));
                    break;
                case "menu":
                    // Each comma-separated ID is handled in turn. int.Parse throws on a
                    // non-numeric ID but accepts surrounding spaces, so "2001, 2002" works.
                    foreach (string id in _args[6].Split(','))
                    {
                        string radioGuid = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(id)).GetEquipmentGUID();
                        // The out parameter of GetMasterTreeRadioNode yields the GUID of the
                        // master that holds the radio.
                        string masterGuid = UI(main, () => { string g; masters.GetMasterTreeRadioNode(radioGuid, out g); return g; });
                        // The radio's row bounds are read only after its master has been expanded.
                        if (!UI(main, () => masters.DrawMasterNodeList[masterGuid].IsExpand))
                        {
                            ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[masterGuid].DrawBounds);
                        }
                        ClickRow(masters, MouseButtons.Right, () => masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[radioGuid].DrawBounds);
                        ContextMenuStrip menu = UI(main, () => masters.ContextMenuStrip);
                        // After the right click, the strip is opened at a fixed offset on the
                        // master view. Its Available items are printed as Name=Enabled, and it is
                        // closed before the next ID.
                        UI(main, () => { menu.Show(masters, 20, 20); return 0; });
                        Say("menu " + id + ": " + UI(main, () => menu.Visible + " " + string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Name + "=" + i.Enabled))));
                        UI(main, () => { menu.Close(); return 0; });
                    }
                    break;
            }
            // BeginInvoke queues Close on the form's thread instead of calling it from this one.
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>Each radio in the master tree: ID=state icon@master, by radio ID.</summary>
        private static string RadioStates(MasterTreeView masters)
        {
            // Flattens the radios of all masters and sorts them by RadioID. For example, master A
            // holding 2002 and master B holding 2001 gives "2001=…@B,2002=…@A".
            return string.Join(",", masters.DrawMasterNodeList.Values
                .SelectMany(m => m.GetRadioNodeList().Values.Select(r => new { r.RadioID, Text = r.RadioID + "=" + r.RadioBackImage + "@" + m.MasterEquipmentName }))
                .OrderBy(r => r.RadioID).Select(r => r.Text));
        }

        /// <summary>A press and release at the middle of a row or button of the control.</summary>
        private static void ClickRow(Control control, MouseButtons button, Func<System.Drawing.Rectangle> row)
        {
            Form form = control.FindForm();
            UI(form, () =>
            {
                System.Drawing.Rectangle bounds = row();
                // Integer division picks the row's centre. For example, bounds X=10, Y=40, W=100,
                // H=20 give the point (60,50).
                MouseEventArgs e = new MouseEventArgs(button, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
                // OnMouseDown and OnMouseUp are protected, so reflection runs the control's own
                // handlers with the same event arguments and no real pointer.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
                return 0;
            });
        }

        /// <summary>
        /// Types the text in the tree's search box, clicks the first entry of its list and then
        /// the search button.
        /// </summary>
        private static void ComBoxControlText(Form main, Control tree, string text)
        {
            ControlFactroy.ComBoxControl box = UI(main, () => Descendants(tree).OfType<ControlFactroy.ComBoxControl>().First());
            TextBox input = UI(main, () => Descendants(box).OfType<TextBox>().First());
            UI(main, () => input.Text = text);
            Label first = null;
            // Polls every 200 ms, for at most 15 seconds, for a visible label whose parent's name
            // starts with "PListItem", which is taken as the first hit.
            DateTime until = DateTime.Now.AddSeconds(15);
            while (first == null && DateTime.Now < until)
            {
                Thread.Sleep(200);
                first = UI(main, () => Descendants(box).OfType<Label>().FirstOrDefault(l => l.Visible && l.Parent != null && l.Parent.Name.StartsWith("PListItem")));
            }
            Say("hit: " + UI(main, () => first == null ? "none" : first.Text));
            UI(main, () =>
            {
                // Clicks at (2,2), inside the label's own coordinates.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(first, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                return 0;
            });
            UCSearchEquipment search = UI(main, () => Descendants(tree).OfType<UCSearchEquipment>().First());
            // Clicks a fixed 24×24 square whose centre is (250,14) on the search control.
            ClickRow(search, MouseButtons.Left, () => new System.Drawing.Rectangle(238, 2, 24, 24));
        }

        /// <summary>
        /// Yields the controls depth-first: each child, then all of that child's descendants, then
        /// the next child.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}

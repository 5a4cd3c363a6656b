using System;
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
    /// The treeswitch job (<c>ClientDriver.exe treeswitch port user password module</c>): on the
    /// Dispatch tab, the resource tree's view set to Talk groups, then back to Masters, as the
    /// tree's view chooser picks them. After each switch prints the tree shown and whether the
    /// screen shows it in the section: "groups: GroupTreeView,True", "masters: MasterTreeView,True".
    /// </summary>
    internal static partial class Program
    {
        private static void RunTreeSwitch()
        {
            LicenseInfo.GetIntance.AppendModule(_args[4]);
            Form main = LogIn();
            Control tree = UI(main, () => Find(main, "ResourceTree"));
            foreach (ChooseTreeType view in new[] { ChooseTreeType.WorkGroup, ChooseTreeType.DispatchStation })
            {
                UI(main, () => typeof(UCResourceTree).GetMethod("_ucTreeChoose_OnChooseTreeType", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tree, new object[] { view }));
                Thread.Sleep(1000);
                Control shown = UI(main, () => Descendants(tree).First(c => c is EquipmentTreeView && c.Visible));
                Say((view == ChooseTreeType.WorkGroup ? "groups: " : "masters: ") + shown.GetType().Name + "," + UI(main, () => OnScreen(shown)));
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>Whether the screen under the control shows what the control paints, pixel for pixel.</summary>
        private static bool OnScreen(Control control)
        {
            Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
            using (Bitmap painted = new Bitmap(bounds.Width, bounds.Height))
            using (Bitmap screen = new Bitmap(bounds.Width, bounds.Height))
            {
                control.DrawToBitmap(painted, new Rectangle(0, 0, bounds.Width, bounds.Height));
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                int same = 0;
                for (int x = 0; x < bounds.Width; x++)
                {
                    for (int y = 0; y < bounds.Height; y++)
                    {
                        if (painted.GetPixel(x, y).ToArgb() == screen.GetPixel(x, y).ToArgb())
                        {
                            same++;
                        }
                    }
                }
                return same == bounds.Width * bounds.Height;
            }
        }
    }
}

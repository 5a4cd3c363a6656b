using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using DispatchPlugin;
using GPSPlugin;
using MapPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The mapmouse job (<c>ClientDriver.exe mapmouse port user password modules step</c>, modules:
    /// the test's licence, comma-separated): logged in with the GPS and dispatch modules, radio
    /// 2001 shown on the GPS map from its map icon in the tree, then the mouse on the map as it
    /// is freshly shown.
    /// drag: the map pressed at its middle and released 256 px (one tile) to the left; prints by
    /// how many tiles its centre moved east ("panned: 1.00").
    /// wheel: the pointer moved over the map, which shows its tip, then the wheel turned up three
    /// times, as the X server sends them (XTest); prints the zoom gained and whether the tip is
    /// still shown ("wheel: 3,True").
    /// </summary>
    internal static partial class Program
    {
        private static void RunMapMouse(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            MasterTreeView masters = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<MasterTreeView>().First());
            UCMapControl gps = UI(main, () => Descendants(main).OfType<UCMapControl>().First());
            Control map = UI(main, () => Descendants(gps).First(c => c.GetType().Name == "OpenStreetMapPlugin"));
            IMapPlugin plugin = (IMapPlugin)map;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
            ClickRadioIcon(masters, radio, n => n.DrawImageOnMap);
            Say("marker: " + WaitMarker(map, radio, 30));
            Thread.Sleep(500);
            Point middle = UI(main, () => new Point(map.Width / 2, map.Height / 2));
            switch (step)
            {
                case "drag":
                    // zoomed in, as the zoom bar would (at the first zoom, 1, a tile is half the world)
                    UI(main, () => { plugin.MapControl_SetMapZoom(12); map.Refresh(); return 0; });
                    double before = UI(main, () => CentreLongitude(plugin));
                    UI(main, () => MouseEvent(map, "OnMouseDown", MouseButtons.Left, middle));
                    UI(main, () => MouseEvent(map, "OnMouseUp", MouseButtons.Left, new Point(middle.X - 256, middle.Y)));
                    double tile = 360 / Math.Pow(2, UI(main, () => plugin.Zoom));
                    Say("panned: " + ((UI(main, () => CentreLongitude(plugin)) - before) / tile).ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case "wheel":
                    Point screen = UI(main, () => map.PointToScreen(new Point(middle.X + 100, middle.Y + 100)));
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    XTestFakeMotionEvent(display, -1, screen.X - 5, screen.Y, UIntPtr.Zero);
                    XTestFakeMotionEvent(display, -1, screen.X, screen.Y, UIntPtr.Zero);
                    XFlush(display);
                    DateTime until = DateTime.Now.AddSeconds(10);
                    while (!UI(main, () => TipShown()) && DateTime.Now < until)
                    {
                        Thread.Sleep(100);
                    }
                    Thread.Sleep(500);
                    int zoom = UI(main, () => plugin.Zoom);
                    for (int i = 0; i < 3; i++)
                    {
                        XTestFakeButtonEvent(display, 4, 1, UIntPtr.Zero);
                        XTestFakeButtonEvent(display, 4, 0, UIntPtr.Zero);
                        XFlush(display);
                        Thread.Sleep(300);
                    }
                    Thread.Sleep(500);
                    Say("wheel: " + UI(main, () => (plugin.Zoom - zoom) + "," + TipShown()));
                    XCloseDisplay(display);
                    break;
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        private static double CentreLongitude(IMapPlugin plugin)
        {
            return double.Parse(plugin.MapControl_GetCenterPoint().Split('p')[0], CultureInfo.InvariantCulture);
        }

        private static bool TipShown()
        {
            return Application.OpenForms.OfType<UCEquipmentToolTip>().Any(t => t.Visible);
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, int press, UIntPtr delay);
    }
}

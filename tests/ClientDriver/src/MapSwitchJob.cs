using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using GPSPlugin;
using MapPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The mapswitch job (<c>ClientDriver.exe mapswitch port user password modules map</c>, modules:
    /// the test's licence, comma-separated): logged in with the GPS module, [map] clicked in the main
    /// menu's Map list, then the map it started with. Prints the GPS view's map before (map:) and
    /// after each click (switched:, back:): its plug-in's name and whether the view shows its control.
    /// </summary>
    internal static partial class Program
    {
        private static void RunMapSwitch(string map)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            ToolStripMenuItem maps = MenuItem(main, "TSMI_Map");
            UCMapControl gps = UI(main, () => Descendants(main).OfType<UCMapControl>().First());
            string first = GpsMap(main, gps);
            Say("map: " + first);
            foreach (string name in new[] { map, first.Split(',')[0] })
            {
                string label = name == map ? "switched: " : "back: ";
                UI(main, () => { maps.DropDownItems[name].PerformClick(); return 0; });
                DateTime until = DateTime.Now.AddSeconds(20);
                while (!GpsMap(main, gps).StartsWith(name + ",") && DateTime.Now < until)
                {
                    Thread.Sleep(100);
                }
                Say(label + GpsMap(main, gps));
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>The GPS view's map plug-in's name, then whether the view shows its control.</summary>
        private static string GpsMap(Form main, UCMapControl gps)
        {
            return UI(main, () =>
            {
                IMapPlugin plugin = (IMapPlugin)typeof(UCMapControl).GetField("_pMapPlugin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gps);
                return plugin.MapPluginName + "," + Descendants(gps).Contains((Control)plugin);
            });
        }
    }
}

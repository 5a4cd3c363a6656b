using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BasicDataContainer;
using ControlFactroy;
using DispatchPlugin;
using GPSPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The gps job (<c>ClientDriver.exe gps port user password modules step [file]</c>, modules:
    /// the test's licence, comma-separated): logged in with the GPS and dispatch modules, one step
    /// on the GPS map, started as a person starts it from the dispatch tree or the map.
    /// </summary>
    internal static partial class Program
    {
        /// <summary>
        /// show: radio 2001's map icon in the tree; prints the view shown, the marker and the map's
        /// centre.
        /// tip: 2001 shown, the pointer on its marker, then a right click; prints the tip and the
        /// menu.
        /// locate: 2001 shown, Locate from its marker's menu; prints where the marker goes.
        /// track: 2001 shown, its tracking icon clicked, later again; prints where the marker goes
        /// while tracked and after.
        /// nogps: talk group 102 shown from the tree's menu, Locate from the marker menu of its
        /// radio 2004 (no GPS); prints the marker and the tip that comes up.
        /// kml: 2001 and 2002 shown, the map tool bar's KML button, the file named [file] in the
        /// save dialog; prints the placemarks of the file.
        /// </summary>
        private static void RunGps(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            MasterTreeView masters = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<MasterTreeView>().First());
            UCMapControl gps = UI(main, () => Descendants(main).OfType<UCMapControl>().First());
            Control map = UI(main, () => Descendants(gps).First(c => c.GetType().Name == "OpenStreetMapPlugin"));
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
            if (step != "nogps")
            {
                ClickRadioIcon(masters, radio, n => n.DrawImageOnMap);
                Say("marker: " + WaitMarker(map, radio, 30));
            }
            switch (step)
            {
                case "show":
                    Say("shown: " + UI(main, () => gps.Visible && !Find(main, "Dispatch").Visible));
                    string[] centre = UI(main, () => ((MapPlugin.IMapPlugin)map).MapControl_GetCenterPoint()).Split('p');
                    Say("centre: " + Coordinates(double.Parse(centre[0], System.Globalization.CultureInfo.InvariantCulture),
                        double.Parse(centre[1], System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                case "tip":
                    // the tree title's tip box turns the equipment tips on
                    UCEquipmentTitle title = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<UCEquipmentTitle>().First());
                    ClickRow(title, MouseButtons.Left, () => new Rectangle(232, 10, 13, 13));
                    // as a user moves the mouse back onto the marker when the freshly shown map
                    // has moved under it (at most three times)
                    Point over = Point.Empty;
                    string hovered = "";
                    for (int i = 0; i < 3 && !hovered.StartsWith(radio.GetEquipmentName()); i++)
                    {
                        over = PointAtMarker(map, radio);
                        UI(main, () => MouseEvent(map, "OnMouseMove", MouseButtons.None, over));
                        Thread.Sleep(500);
                        hovered = UI(main, () => string.Join("|", Application.OpenForms.OfType<UCEquipmentToolTip>().Where(t => t.Visible)
                            .Select(t => t.Text.Replace("\r\n", "/"))));
                    }
                    Say("tip: " + hovered);
                    ContextMenuStrip menu = MarkerMenu(main, gps, map, over);
                    Say("menu: " + UI(main, () => menu.Visible + " " + string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Name + "=" + i.Enabled))));
                    break;
                case "locate":
                    string before = Marker(map, radio);
                    ClickMarkerMenu(main, gps, map, radio, "ToolStripMenu_QueryLocation");
                    Say("located: " + WaitMarkerChange(map, radio, before, 30));
                    break;
                case "track":
                    string at = Marker(map, radio);
                    ClickRadioIcon(masters, radio, n => n.DrawImageTracking);
                    for (int i = 1; i <= 2; i++)
                    {
                        at = WaitMarkerChange(map, radio, at, 30);
                        Say("tracked" + i + ": " + at);
                    }
                    ClickRadioIcon(masters, radio, n => n.DrawImageTracking);
                    Say("stopped: " + Marker(map, radio));
                    Thread.Sleep(2 * radio.GetGpsInterval() * 1000 + 1000);
                    Say("after: " + Marker(map, radio));
                    break;
                case "nogps":
                    GroupTreeView groups = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<GroupTreeView>().First());
                    IDMRRadio noGps = EquipmentList.GetIntance.GetDMRRadioByRadioID(2004);
                    string groupGuid = noGps.GetTalkGroupGUID();
                    // the talk-group view, as the tree's view chooser picks it
                    UI(main, () =>
                    {
                        typeof(UCResourceTree).GetMethod("_ucTreeChoose_OnChooseTreeType", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(Find(main, "ResourceTree"), new object[] { ChooseTreeType.WorkGroup });
                        groups.Refresh();
                        return 0;
                    });
                    ClickRow(groups, MouseButtons.Right, () => groups.DrawGroupNodeList[groupGuid].DrawBounds);
                    ContextMenuStrip groupMenu = UI(main, () => groups.ContextMenuStrip);
                    UI(main, () => { groupMenu.Show(groups, 20, 20); groupMenu.Items["ToolStripMenu_ShowOnMap"].PerformClick(); return 0; });
                    string marker = WaitMarker(map, noGps, 30);
                    Say("marker: " + marker);
                    ClickMarkerMenu(main, gps, map, noGps, "ToolStripMenu_QueryLocation");
                    Form tip = WaitForm("TipsNormalForm", 30);
                    Say("tip: " + UI(main, () => (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip)));
                    Say("after: " + Marker(map, noGps));
                    break;
                case "kml":
                    IDMRRadio other = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);
                    ClickRadioIcon(masters, other, n => n.DrawImageOnMap);
                    WaitMarker(map, other, 30);
                    MyButton export = UI(main, () => (MyButton)Descendants(gps).First(c => c.Name == "MapTool_ExportKML"));
                    ClickLater(main, export);
                    Form dialog = WaitForm("DialogForm", 30);
                    UI(dialog, () =>
                    {
                        Descendants(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = _args[6];
                        Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                        return 0;
                    });
                    DateTime until = DateTime.Now.AddSeconds(30);
                    while (!(File.Exists(_args[6]) && new FileInfo(_args[6]).Length > 0) && DateTime.Now < until)
                    {
                        Thread.Sleep(200);
                    }
                    Thread.Sleep(500);
                    XmlDocument kml = new XmlDocument();
                    kml.Load(_args[6]);
                    Say("placemarks: " + string.Join(";", kml.GetElementsByTagName("Placemark").Cast<XmlElement>()
                        .Select(p => p["name"].InnerText + "=" + p["Point"]["coordinates"].InnerText)));
                    Say("radios: " + string.Join(";", new[] { radio, other }.Select(r => r.GetEquipmentName() + "=" + Coordinates(r.GetLocation().Longitude, r.GetLocation().Latitude))));
                    break;
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>Opens the radio's master in the tree if closed, then clicks an icon of its row.</summary>
        private static void ClickRadioIcon(MasterTreeView masters, IDMRRadio radio, Func<DrawRadioNode, Rectangle> icon)
        {
            string radioGuid = radio.GetEquipmentGUID();
            string masterGuid = UI(masters.FindForm(), () => { string g; masters.GetMasterTreeRadioNode(radioGuid, out g); return g; });
            if (!UI(masters.FindForm(), () => masters.DrawMasterNodeList[masterGuid].IsExpand))
            {
                ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[masterGuid].DrawBounds);
            }
            ClickRow(masters, MouseButtons.Left, () => icon(masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[radioGuid]));
        }

        /// <summary>The radio's marker on the map as "longitude,latitude", or "none".</summary>
        private static string Marker(Control map, IDMRRadio radio)
        {
            for (int tries = 0; ; tries++)
            {
                try
                {
                    return MarkerOnce(map, radio);
                }
                catch (TargetInvocationException ex) when (tries < 20 && (ex.InnerException is NullReferenceException || ex.InnerException is InvalidOperationException))
                {
                    // the business thread adds and removes markers in the map's plain dictionary
                    // while this reads it: read again
                    Thread.Sleep(50);
                }
            }
        }

        private static string MarkerOnce(Control map, IDMRRadio radio)
        {
            return UI(map.FindForm(), () =>
            {
                IDictionary markers = (IDictionary)map.GetType().GetField("g_marterOverlayItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
                object marker = markers[radio.GetEquipmentGUID()];
                if (marker == null)
                {
                    return "none";
                }
                PointF coord = (PointF)marker.GetType().GetProperty("Coord").GetValue(marker, null);
                return Coordinates(coord.X, coord.Y);
            });
        }

        private static string Coordinates(double longitude, double latitude)
        {
            return longitude.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture) + ","
                + latitude.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string WaitMarker(Control map, IDMRRadio radio, int seconds)
        {
            return WaitMarkerChange(map, radio, "none", seconds);
        }

        /// <summary>The marker once it is other than <paramref name="from"/>, or as it is after the time.</summary>
        private static string WaitMarkerChange(Control map, IDMRRadio radio, string from, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            string marker = Marker(map, radio);
            while (marker == from && DateTime.Now < until)
            {
                Thread.Sleep(200);
                marker = Marker(map, radio);
            }
            return marker;
        }

        /// <summary>
        /// Zoomed in to the streets and centred on the radio's marker (as the zoom bar and a drag
        /// would), a point over its icon, which stands above the marker's place.
        /// </summary>
        private static Point PointAtMarker(Control map, IDMRRadio radio)
        {
            string[] at = Marker(map, radio).Split(',');
            return UI(map.FindForm(), () =>
            {
                MapPlugin.IMapPlugin plugin = (MapPlugin.IMapPlugin)map;
                plugin.MapControl_SetMapZoom(16);
                plugin.MapControl_SetCenterPoint(double.Parse(at[0], System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(at[1], System.Globalization.CultureInfo.InvariantCulture));
                map.Refresh();
                return new Point(map.Width / 2, map.Height / 2 - 20);
            });
        }

        /// <summary>A right click over the radio's marker; the menu it opens.</summary>
        private static ContextMenuStrip MarkerMenu(Form main, UCMapControl gps, Control map, Point over)
        {
            UI(main, () => MouseEvent(map, "OnMouseDown", MouseButtons.Right, over));
            object menuStrip = typeof(UCMapControl).GetField("_gpsMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gps);
            ContextMenuStrip menu = (ContextMenuStrip)typeof(GPSMenuStrip).GetField("_menuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menuStrip);
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!UI(main, () => menu.Visible) && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            return menu;
        }

        private static void ClickMarkerMenu(Form main, UCMapControl gps, Control map, IDMRRadio radio, string item)
        {
            ContextMenuStrip menu = MarkerMenu(main, gps, map, PointAtMarker(map, radio));
            ClickLater(main, UI(main, () => menu.Items[item]));
        }

        private static int MouseEvent(Control control, string method, MouseButtons button, Point p)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, p.X, p.Y, 0) });
            return 0;
        }
    }
}

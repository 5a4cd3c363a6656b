using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmRegionPlugin;
using BasicDataContainer;
using BusinessCenter;
using ControlFactroy;
using DispatchPlugin;
using GPSPlugin;
using POIPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The regions job (<c>ClientDriver.exe regions port user password modules step</c>, modules:
    /// the test's licence, comma-separated): logged in, the GPS tab, then one step on the pages of
    /// its right panel (geofences, points of interest), the map's polygon and point tools clicked
    /// as a person clicks them, around the map's centre (16.38, 48.21 at zoom 15).
    /// region: a region drawn, named Harbour, coloured blue and saved; renamed Harbour 2; deleted.
    /// Prints the region in the store and on the map after each.
    /// noname: a region drawn and saved without a name; prints the tip, the edit panel and the
    /// regions.
    /// rule: region Yard, then on the rule page a new rule Yard watch with Yard and radio 2001
    /// ticked, Save; prints the tip and the stored rule.
    /// inuse: as rule, then back on the region page Yard deleted; prints the tip and the region.
    /// geofence: radio 2003 shown on the map from the tree, region Park and a rule for it and
    /// 2003; prints the radio's alarm and map icon, "ready", then again once an alarm has come.
    /// poi: a point of each type at a clicked place; prints each point, in the store and on the map.
    /// poiedit: a fire house named Station 9, renamed Station 10, deleted; prints each state.
    /// list: prints the regions and points of the pages, the rules and each radio's geofence alarm,
    /// as the server has listed them.
    /// overspeed: radio 2001 shown on the map from the tree; prints its speed alarm and map icon (as
    /// the alarms listed at the start left them), "ready", then again once a report has changed it.
    /// </summary>
    internal static partial class Program
    {
        private static void RunRegions(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            UCMapControl gps = UI(main, () => Descendants(main).OfType<UCMapControl>().First());
            Control map = UI(main, () => Descendants(gps).First(c => c.GetType().Name == "OpenStreetMapPlugin"));
            if (step == "geofence" || step == "overspeed")
            {
                MasterTreeView masters = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<MasterTreeView>().First());
                IDMRRadio shown = EquipmentList.GetIntance.GetDMRRadioByRadioID(step == "geofence" ? 2003 : 2001);
                ClickRadioIcon(masters, shown, n => n.DrawImageOnMap);
                WaitMarker(map, shown, 30);
            }
            else
            {
                Click(main, "tabGPS");
            }
            RegionWait(() => UI(main, () => gps.Visible));
            UI(main, () =>
            {
                MapPlugin.IMapPlugin plugin = (MapPlugin.IMapPlugin)map;
                plugin.MapControl_SetMapZoom(15);
                plugin.MapControl_SetCenterPoint(16.38, 48.21);
                return 0;
            });
            ShowRuleControl regions = UI(main, () => (ShowRuleControl)Find(main, "AlarmRegionPlugin"));
            ShowPointControl points = UI(main, () => (ShowPointControl)Find(main, "POIPlugin"));
            RegionEditControl regionEdit = RegionField<RegionEditControl>(regions, "_regionEdit");
            PointEditControl pointEdit = RegionField<PointEditControl>(points, "_pointEdit");
            switch (step)
            {
                case "region":
                    OpenPage(main, gps, "AlarmRegionPlugin");
                    string guid = DrawRegion(main, map, regions, "Harbour", Color.Blue);
                    Settle(() => OnMap(main, map, "g_region", guid));
                    Say("saved: " + RegionState(main, map, guid));
                    ClickListRow(main, regions, "_regionListPanel", () => RegionField<Dictionary<string, RegionPanel>>(regions, "_regionList")[guid].RegionRectangle);
                    ClickButton(main, regions, "_btnEdit");
                    UI(main, () => { regionEdit.Controls["tbRegionName"].Text = "Harbour 2"; ((Button)regionEdit.Controls["btnSave"]).PerformClick(); return 0; });
                    Say("edited: " + RegionState(main, map, guid));
                    ClickButton(main, regions, "_btnDelete");
                    Settle(() => !OnMap(main, map, "g_region", guid));
                    Say("deleted: " + RegionState(main, map, guid));
                    break;
                case "noname":
                    OpenPage(main, gps, "AlarmRegionPlugin");
                    int before = AlarmRegionList.GetInstance.GetRegionInfoList().Count;
                    StartDrawing(main, map, regions);
                    UI(main, () => { regionEdit.Controls["tbRegionName"].Text = ""; ((Button)regionEdit.Controls["btnSave"]).PerformClick(); return 0; });
                    Say("tip: " + TipText(main));
                    Say("edit open: " + UI(main, () => regionEdit.Visible));
                    Say("regions: " + before + " -> " + AlarmRegionList.GetInstance.GetRegionInfoList().Count);
                    break;
                case "rule":
                case "inuse":
                    OpenPage(main, gps, "AlarmRegionPlugin");
                    string yard = DrawRegion(main, map, regions, "Yard", Color.Red);
                    SaveRule(main, regions, "Yard watch", yard, 2001);
                    Say("tip: " + TipText(main));
                    RuleInfo rule = AlarmRegionList.GetInstance.GetRuleInfoList().Values.Single(r => r.RuleName == "Yard watch");
                    Say("rule: " + rule.RuleName + " enabled=" + rule.Enable + " regions=" + string.Join(",", rule.GetRuleRegionGUIDList().Select(AlarmRegionList.GetInstance.GetRegionNameByGuid))
                        + " radios=" + string.Join(",", rule.GetRadioIDList()));
                    if (step == "inuse")
                    {
                        ClickButton(main, regions, "_btnBack");
                        ClickListRow(main, regions, "_regionListPanel", () => RegionField<Dictionary<string, RegionPanel>>(regions, "_regionList")[yard].RegionRectangle);
                        UI(main, () => { Application.OpenForms.OfType<TipsNormalForm>().ToList().ForEach(t => t.Close()); return 0; });
                        ClickButton(main, regions, "_btnDelete");
                        Say("tip: " + TipText(main));
                        Say("region: " + RegionState(main, map, yard));
                    }
                    break;
                case "geofence":
                    IDMRRadio watched = EquipmentList.GetIntance.GetDMRRadioByRadioID(2003);
                    OpenPage(main, gps, "AlarmRegionPlugin");
                    string park = DrawRegion(main, map, regions, "Park", Color.Yellow);
                    SaveRule(main, regions, "Park watch", park, 2003);
                    int genAlarm = watched.GetStatus("GenAlarm");
                    Say("before: GenAlarm=" + genAlarm + " icon=" + UI(main, () => gps.GetOnMapShowImageName(watched)));
                    Say("ready");
                    RegionWait(() => watched.GetStatus("GenAlarm") != genAlarm, 60);
                    Say("alarm: GenAlarm=" + watched.GetStatus("GenAlarm") + " icon=" + UI(main, () => gps.GetOnMapShowImageName(watched)));
                    break;
                case "poi":
                    OpenPage(main, gps, "POIPlugin");
                    for (int type = 0; type < 6; type++)
                    {
                        string name = "Kind " + type;
                        ClickButton(main, points, "_btnAdd");
                        UI(main, () => ((ComboBox)pointEdit.Controls["cbx_image"]).SelectedIndex = type);
                        ClickMap(main, map, points, "_drawPoint", new Point(20 * type, -20 * type));
                        UI(main, () => { pointEdit.Controls["tbRegionName"].Text = name; ((Button)pointEdit.Controls["btnSave"]).PerformClick(); return 0; });
                        POIInfo point = PointMangerList.GetInstance.GetPointInfoList().Values.Single(p => p.POIName == name);
                        Settle(() => OnMap(main, map, "g_InterestPointOverlay", point.POIGUID));
                        Say("poi: " + PointState(main, map, point.POIGUID));
                        // the map has left its point tool before the next Add
                        RegionWait(() => MapTool(main, map) != PointTool);
                    }
                    break;
                case "poiedit":
                    OpenPage(main, gps, "POIPlugin");
                    ClickButton(main, points, "_btnAdd");
                    UI(main, () => ((ComboBox)pointEdit.Controls["cbx_image"]).SelectedIndex = 4);
                    ClickMap(main, map, points, "_drawPoint", new Point(0, 0));
                    UI(main, () => { pointEdit.Controls["tbRegionName"].Text = "Station 9"; ((Button)pointEdit.Controls["btnSave"]).PerformClick(); return 0; });
                    string station = PointMangerList.GetInstance.GetPointInfoList().Values.Single(p => p.POIName == "Station 9").POIGUID;
                    Settle(() => OnMap(main, map, "g_InterestPointOverlay", station));
                    Say("added: " + PointState(main, map, station));
                    ClickListRow(main, points, "_pointListPanel", () => RegionField<Dictionary<string, POIPanelInfo>>(points, "_pointList")[station].POIRectangle);
                    ClickButton(main, points, "_btnEdit");
                    UI(main, () =>
                    {
                        pointEdit.Controls["tbRegionName"].Text = "Station 10";
                        pointEdit.Controls["tbRegionDes"].Text = "moved";
                        ((Button)pointEdit.Controls["btnSave"]).PerformClick();
                        return 0;
                    });
                    Say("edited: " + PointState(main, map, station));
                    ClickButton(main, points, "_btnDelete");
                    Settle(() => !OnMap(main, map, "g_InterestPointOverlay", station));
                    Say("deleted: " + PointState(main, map, station));
                    break;
                case "list":
                    Settle(() => AlarmRegionList.GetInstance.GetRuleInfoList().Count > 0);
                    Settle(() => EquipmentList.GetIntance.GetRadioList().Values.Any(r => r.GetStatus("GenAlarm") == 1));
                    // the pages fill their lists on the UI thread, after the store (the data file has a region and a point)
                    Settle(() => UI(main, () => RegionField<Dictionary<string, RegionPanel>>(regions, "_regionList").Count > 0 && RegionField<Dictionary<string, POIPanelInfo>>(points, "_pointList").Count > 0));
                    Say("geofence alarms: " + string.Join(",", EquipmentList.GetIntance.GetRadioList().Values.OrderBy(r => r.GetRadioID()).Select(r => r.GetRadioID() + "=" + r.GetStatus("GenAlarm"))));
                    Say("regions: " + string.Join(",", UI(main, () => RegionField<Dictionary<string, RegionPanel>>(regions, "_regionList").Values.Select(r => r.RegionName).OrderBy(n => n).ToArray())));
                    Say("rules: " + string.Join(",", AlarmRegionList.GetInstance.GetRuleInfoList().Values.Select(r => r.RuleName + "(" + string.Join(";", r.GetRuleRegionGUIDList().Select(AlarmRegionList.GetInstance.GetRegionNameByGuid).Concat(r.GetRadioIDList())) + ")")));
                    Say("points: " + string.Join(",", UI(main, () => RegionField<Dictionary<string, POIPanelInfo>>(points, "_pointList").Values.Select(p => p.POIName + "=" + p.POIType).OrderBy(n => n).ToArray())));
                    break;
                case "overspeed":
                    IDMRRadio fast = EquipmentList.GetIntance.GetDMRRadioByRadioID(2001);
                    Thread.Sleep(3000);
                    int speedAlarm = fast.GetStatus("SpeedAlarm");
                    Say("before: SpeedAlarm=" + speedAlarm + " icon=" + UI(main, () => gps.GetOnMapShowImageName(fast)));
                    Say("ready");
                    RegionWait(() => fast.GetStatus("SpeedAlarm") != speedAlarm, 60);
                    Say("alarm: SpeedAlarm=" + fast.GetStatus("SpeedAlarm") + " icon=" + UI(main, () => gps.GetOnMapShowImageName(fast)));
                    break;
            }
            Thread.Sleep(1000);
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        /// <summary>A click on the tab of the GPS view's right panel that shows the page.</summary>
        private static void OpenPage(Form main, UCMapControl gps, string pluginName)
        {
            UI(main, () =>
            {
                Control tabs = Descendants(gps).First(c => c.Name == "MapObjectTabs");
                tabs.Refresh();
                IEnumerable objects = (IEnumerable)tabs.GetType().GetField("_MapObjectList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tabs);
                Rectangle tab = objects.Cast<MapObject>().First(m => m.ObjectName == pluginName).DrawRectangle;
                MouseEvent(tabs, "OnMouseUp", MouseButtons.Left, new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2));
                return 0;
            });
            RegionWait(() => UI(main, () => Find(main, pluginName).Visible));
        }

        /// <summary>Add on the region page, then three clicks on the map with its polygon tool.</summary>
        private static void StartDrawing(Form main, Control map, ShowRuleControl regions)
        {
            ClickButton(main, regions, "_btnAdd");
            foreach (Point offset in new[] { new Point(0, 0), new Point(60, 0), new Point(60, 40) })
            {
                ClickMap(main, map, regions, "_drawPoints", offset);
            }
        }

        /// <summary>A region drawn, named, coloured (as the colour dialog sets it) and saved; its GUID.</summary>
        private static string DrawRegion(Form main, Control map, ShowRuleControl regions, string name, Color color)
        {
            StartDrawing(main, map, regions);
            RegionEditControl edit = RegionField<RegionEditControl>(regions, "_regionEdit");
            UI(main, () =>
            {
                edit.Controls["tbRegionName"].Text = name;
                edit.Controls["ColorPanel"].BackColor = color;
                ((Button)edit.Controls["btnSave"]).PerformClick();
                return 0;
            });
            return AlarmRegionList.GetInstance.GetRegionInfoList().Values.Single(r => r.RegionName == name).RegionGUID;
        }

        /// <summary>
        /// A left click on the map, offset from its centre, once the map's tool is on (the page asks
        /// for it, and the map's answer reaches the page, through the business center).
        /// </summary>
        private static void ClickMap(Form main, Control map, Control page, string drawn, Point offset)
        {
            string before = RegionField<string>(page, drawn);
            RegionWait(() => MapTool(main, map) == (drawn == "_drawPoints" ? PolygonTool : PointTool));
            // the map converts a click with the place it was last drawn at
            UI(main, () => { map.Refresh(); return 0; });
            UI(main, () => MouseEvent(map, "OnMouseDown", MouseButtons.Left, new Point(map.Width / 2 + offset.X, map.Height / 2 + offset.Y)));
            UI(main, () => MouseEvent(map, "OnMouseUp", MouseButtons.Left, new Point(map.Width / 2 + offset.X, map.Height / 2 + offset.Y)));
            RegionWait(() => RegionField<string>(page, drawn) != before);
        }

        private const int PolygonTool = 8;
        private const int PointTool = 9;

        /// <summary>The map's tool (UrlOperateTool: 8 polygon, 9 point; 3 pan when none is chosen).</summary>
        private static int MapTool(Form main, Control map)
        {
            return UI(main, () => (int)map.GetType().GetField("g_mouseStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map));
        }

        /// <summary>On the rule page: a new rule, its region and radio ticked, Save; waits for the answer's tip.</summary>
        private static void SaveRule(Form main, ShowRuleControl regions, string name, string regionGuid, int radioId)
        {
            ClickButton(main, regions, "_btnRule");
            UI(main, () => RegionField<TextBox>(regions, "_tbRuleName").Text = name);
            ClickButton(main, regions, "_btnNewRule");
            ObjectPanel objects = RegionField<ObjectPanel>(regions, "_objectPanel");
            Dictionary<string, ChooseObjectClass> choices = RegionField<Dictionary<string, ChooseObjectClass>>(objects, "_chooseObjectList");
            ClickRow(objects, MouseButtons.Left, () => choices["Region" + regionGuid].CheckImageRect);
            ClickRow(objects, MouseButtons.Left, () => choices["Radio" + radioId].CheckImageRect);
            UI(main, () => { Application.OpenForms.OfType<TipsNormalForm>().ToList().ForEach(t => t.Close()); return 0; });
            ClickButton(main, regions, "_btnSaveRule");
            RegionWait(() => UI(main, () => Application.OpenForms.OfType<TipsNormalForm>().Any()));
        }

        /// <summary>The region in the store (name, Win32 colour, points) and whether the map has it.</summary>
        private static string RegionState(Form main, Control map, string guid)
        {
            RegionInfo region = AlarmRegionList.GetInstance.GetRegionInfoByGuid(guid);
            bool onMap = OnMap(main, map, "g_region", guid);
            if (region == null)
            {
                return "none map=" + onMap;
            }
            GPSPoint first = region.GetGPSPoints().First();
            return region.RegionName + " colour=" + ColorTranslator.FromWin32(region.Color).Name + " points=" + region.GetGPSPoints().Count
                + " first=" + Coordinates(first.Longitude, first.Latitude) + " map=" + onMap;
        }

        /// <summary>The point in the store (name, type, place, description) and whether the map has it.</summary>
        private static string PointState(Form main, Control map, string guid)
        {
            POIInfo point = PointMangerList.GetInstance.GetPointInfoByGuid(guid);
            bool onMap = OnMap(main, map, "g_InterestPointOverlay", guid);
            if (point == null)
            {
                return "none map=" + onMap;
            }
            return point.POIName + " type=" + point.POIType + " at=" + Coordinates(point.Longitude, point.Latitude) + " desc=" + point.Description + " map=" + onMap;
        }

        /// <summary>Whether the map holds the region (g_region) or point (g_InterestPointOverlay).</summary>
        private static bool OnMap(Form main, Control map, string overlay, string guid)
        {
            return UI(main, () => ((IDictionary)map.GetType().GetField(overlay, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map)).Contains(guid));
        }

        /// <summary>Gives the map a few seconds to follow the page (its messages go through the business center).</summary>
        private static void Settle(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < until)
            {
                Thread.Sleep(50);
            }
        }

        private static string TipText(Form main)
        {
            Form tip = WaitForm("TipsNormalForm", 30);
            return UI(main, () => (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip));
        }

        private static void ClickButton(Form main, Control page, string field)
        {
            UI(main, () => { RegionField<Button>(page, field).PerformClick(); return 0; });
        }

        private static void ClickListRow(Form main, Control page, string list, Func<Rectangle> row)
        {
            ClickRow(RegionField<Control>(page, list), MouseButtons.Left, row);
        }

        private static T RegionField<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void RegionWait(Func<bool> condition, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("regions: waited in vain");
                }
                Thread.Sleep(50);
            }
        }
    }
}

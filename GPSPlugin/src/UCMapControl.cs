/*
 * Hosts a map plugin inside a split panel and connects it to the rest of the GPS client. The
 * constructor lays out the panel: Panel1 takes the current map control and its two tool bars, and
 * Panel2 takes the views and a tab strip from whichever alarm-region, POI and patrol-line plugins
 * are loaded. The map plugin reports back through mapCallBackInfo with integer codes. Those
 * callbacks update cached cursor and measurement text, drive the tooltip and the context menu, and
 * become business messages sent through the business center. The public methods wrap their map
 * work in Invoke so it runs on the control's thread, and they forward radio, region, point and
 * patrol-line drawing to the current map plugin. ChooseCurrentMap or ChangeMapPlugin must have set
 * that plugin first.
 */
using BusinessCenter;

namespace GPSPlugin
{
    using BasicDataContainer;
    using ClientConfig;
    using ControlFactroy;
    using MapContainer;
    using MapPlugin;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public class UCMapControl : Panel
    {
        /// <summary>
        /// Current map plugin, assigned only by ChooseCurrentMap and ChangeMapPlugin. Most public
        /// methods check it for null and do nothing while no map type is available.
        /// </summary>
        private IMapPlugin _pMapPlugin;
        /// <summary>
        /// Floating map tool bar placed over the map in Panel1. When it asks to be hidden,
        /// _mapToolOut is brought forward, and _mapToolOut's request makes this bar visible again.
        /// </summary>
        private MapTool _mapTool;
        private MapToolOut _mapToolOut;
        /// <summary>
        /// UserControl of the map plugin now docked in Panel1. It is kept so that switching map
        /// type can remove the old control before the new one is added.
        /// </summary>
        private UserControl _mapControl;
        /// <summary>
        /// The three side plugins are taken from the plugin container with "as", so each is null
        /// when its plugin is absent or does not implement IComPlugin.
        /// </summary>
        private ComPlugin.IComPlugin _alarmRegionPlugin;
        private ComPlugin.IComPlugin _pointPlugin;
        private ComPlugin.IComPlugin _patrolLinePlugin;
        /// <summary>
        /// The plugin views found by control name in Panel2 after CreateMainView has added them.
        /// All start hidden.
        /// </summary>
        private Control _alarmRegionPanel;
        private Control _pointPanel;
        private Control _patrolLinePanel;
        private GPSMenuStrip _gpsMenuStrip = new GPSMenuStrip();
        private IBusinessCenter _pBusinessCenter;
        private string _currentMapName = string.Empty;
        private UCEquipmentToolTip _ucEquipmentToolTip = new UCEquipmentToolTip();
        /// <summary>
        /// Set through IsShowDeviceName. When false, radio points are added or updated with an
        /// empty label instead of the equipment name.
        /// </summary>
        private bool _bShowDevice;
        /// <summary>
        /// Last map tool chosen. MouseMoveToolTip uses it to pick the tooltip text (coordinates,
        /// length, area or none), so code that changes the map tool also resets this field.
        /// </summary>
        private MapPlugin.UrlOperateTool _operateTool;
        /// <summary>
        /// Center-region text last applied or reported by the map plugin. Callback code 4 also
        /// writes it back into AppConfig.
        /// </summary>
        private string _MapCenterRegion = string.Empty;
        /// <summary>
        /// Equipment GUID from callback code 6, the last item clicked on the map. The context menu
        /// and the patrol-line menu commands act on this value.
        /// </summary>
        private string _clickEquipmentGuid = string.Empty;
        /// <summary>
        /// Equipment GUID from callback code 8, the item under the cursor. When it is empty, the
        /// tooltip shows coordinates or a measurement instead of equipment details.
        /// </summary>
        private string _moveEquipmentGuid = string.Empty;
        /// <summary>
        /// Text from callbacks 0, 1 and 2: cursor coordinates, measured length and measured area.
        /// Choosing a new map tool clears all three so stale measurements are not shown.
        /// </summary>
        private string _curLglat = string.Empty;
        private string _curLength = string.Empty;
        private string _curArea = string.Empty;
        /// <summary>
        /// Last tooltip anchor (cursor plus 5 pixels). Callbacks 0 to 2 compare against it and skip
        /// the tooltip work when the cursor has not moved.
        /// </summary>
        private Point _movePoint = new Point();
        private SplitContainer _splitContainer = new SplitContainer();
        private MapObjectTabs _mapObjectsTabs = new MapObjectTabs();
        /// <summary>
        /// Whether a plugin panel is open in Panel2. OnResize uses it to choose the wide or the
        /// narrow splitter position.
        /// </summary>
        private bool _isShowMapObject;
        /// <summary>
        /// Image name used for the preview point dropped by callback code 10. DrawPointStart sets
        /// it and DrawPointEnd resets it to "InterestPoint".
        /// </summary>
        private string _pointType = "InterestPoint";
        /// <summary>
        /// Prefix for log entries; each catch block appends its own method name.
        /// </summary>
        private string className = "GPSPlugin.UCMapControl.";

        /// <summary>
        /// Raised after the map plugin reports that its map has loaded, once the map has been
        /// recentred.
        /// </summary>
        public event Action OnAddMapCompletedEvent;

        /// <summary>
        /// Raised when the map tool's KML-export button is pressed. The subscriber supplies the
        /// radio list, for example to SetOnMapSuccessRadio.
        /// </summary>
        public event Action OnRadioExportKMLEvent;

        public UCMapControl()
        {
            try
            {
                // The splitter cannot be dragged. Its position is set only in code from
                // _isShowMapObject, using the control width minus 290 or minus 31.
                this._splitContainer.IsSplitterFixed = true;
                this._splitContainer.Name = "_splitContainer";
                this._splitContainer.Dock = DockStyle.Fill;
                this._splitContainer.SplitterWidth = 2;
                // SplitterMoved repositions the tool bars whenever code changes SplitterDistance,
                // because Panel1's width changes with it.
                this._splitContainer.SplitterMoved += new SplitterEventHandler(this._splitContainer_SplitterMoved);
                this.Controls.Add(this._splitContainer);
                this.Name = "GPS";
                // The business center singleton receives every message this control builds (menu
                // clicks, telemetry, drawn points, patrol locations).
                this._pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
                this._currentMapName = MapTypeContainer.GetInstance.CurrentMapName;
                this._alarmRegionPlugin = ClientConfig.PluginContainer.GetInstance.AlarmRegionObject as ComPlugin.IComPlugin;
                this._pointPlugin = ClientConfig.PluginContainer.GetInstance.POIPluginObject as ComPlugin.IComPlugin;
                this._patrolLinePlugin = ClientConfig.PluginContainer.GetInstance.PatrolLinePluginObject as ComPlugin.IComPlugin;
                this._gpsMenuStrip.OnClickMenuFunction += new Action<ClickMenuType>(this._gpsMenuStrip_OnClickMenuFunction);
                this._gpsMenuStrip.OnClickTelemetryCommand += new Action<bool, TelemetryVIO>(this._gpsMenuStrip_OnClickTelemetryCommand);
                this._gpsMenuStrip.OnClickPatrolLineCommand += new Action<PatrolLineMenuType>(this._gpsMenuStrip_OnClickPatrolLineCommand);
                // True when at least one of the three side plugins is loaded. If none is loaded,
                // Panel2 is collapsed and the map fills the whole control.
                bool flag = ((this._alarmRegionPlugin != null) || (this._pointPlugin != null)) || (this._patrolLinePlugin != null);
                // The tool bars must exist before ChooseCurrentMap runs at the end of the
                // constructor, because that method adds them to Panel1.
                this._mapTool = new MapTool();
                this._mapTool.OnMapOperateEvent += new Action<MapPlugin.UrlOperateTool>(this._mapTool_OnMapOperateEvent);
                this._mapTool.OnMapCenterRegion += new Action<bool>(this._mapTool_OnMapCenterRegion);
                this._mapTool.OnMapRefreshEvent += new Action(this._mapTool_OnMapRefreshEvent);
                this._mapTool.OnCloseToolTip += new Action(this._mapTool_OnCloseToolTip);
                this._mapTool.OnExportKMLEvent += new Action(this._mapTool_OnExportKMLEvent);
                this._mapTool.OnDisvisibleMapTool += new Action(this._mapTool_OnDisvisibleMapTool);
                this._mapToolOut = new MapToolOut();
                this._mapToolOut.BringToFront();
                this._mapToolOut.OnVisibleMapTool += new Action(this._mapToolOut_OnVisibleMapTool);
                if (flag)
                {
                    // Each call creates the plugin's view inside Panel2 and adds a tab for it. A
                    // null plugin is skipped, so the tab strip lists only the loaded plugins, in
                    // this order.
                    this.AddTabPlugin(this._alarmRegionPlugin);
                    this.AddTabPlugin(this._pointPlugin);
                    this.AddTabPlugin(this._patrolLinePlugin);
                    // The tab strip docks to the right edge of Panel2. Its handlers show or hide
                    // the plugin views and close the tooltip when the pointer enters it.
                    this._mapObjectsTabs.Dock = DockStyle.Right;
                    this._mapObjectsTabs.Location = new Point(0, 0);
                    this._mapObjectsTabs.OnShowMapObjects += new Action<string, bool>(this._mapObjectsTabs_OnShowMapObjects);
                    this._mapObjectsTabs.OnPointMouseEnter += new Action(this._mapObjectsTabs_OnPointMouseEnter);
                    this._splitContainer.Panel2.Controls.Add(this._mapObjectsTabs);
                    // Finds the views the plugins created, by their fixed control names, and hides
                    // them so Panel2 starts with only the tab strip showing. A view with any other
                    // name is left as created.
                    foreach (Control control in this._splitContainer.Panel2.Controls)
                    {
                        if (control.Name == "AlarmRegionPlugin")
                        {
                            this._alarmRegionPanel = control;
                            this._alarmRegionPanel.Visible = false;
                        }
                        else if (control.Name == "POIPlugin")
                        {
                            this._pointPanel = control;
                            this._pointPanel.Visible = false;
                        }
                        else if (control.Name == "PatrolLinePlugin")
                        {
                            this._patrolLinePanel = control;
                            this._patrolLinePanel.Visible = false;
                        }
                    }
                }
                else
                {
                    // No side plugin is loaded, so Panel2 is collapsed and the splitter logic in
                    // OnResize has no visible effect.
                    this._splitContainer.Panel2Collapsed = true;
                }
                // Places the current map type in Panel1. Any exception in the constructor is
                // logged at level 0 and the control stays partly built.
                this.ChooseCurrentMap();
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "UCMapControl", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Creates the plugin's view in Panel2 and appends a tab named with the plugin's name and
        /// titled with its localized text. The tab name must equal the view's control name, because
        /// _mapObjectsTabs_OnShowMapObjects matches the two.
        /// </summary>
        private void AddTabPlugin(ComPlugin.IComPlugin plugin)
        {
            if (plugin != null)
            {
                plugin.CreateMainView(this._splitContainer.Panel2);
                string languageName = GlobalGPS.GetInstance.GetLanguageName(plugin.GetPluginText);
                MapObject mapObject = new MapObject(plugin.GetPluginName, languageName);
                this._mapObjectsTabs.AppendMapObjects(mapObject);
            }
        }

        /// <summary>
        /// Handles the patrol-line entries of the context menu for the location last clicked on the
        /// map. Nothing happens when no location has been clicked.
        /// </summary>
        private void _gpsMenuStrip_OnClickPatrolLineCommand(PatrolLineMenuType menuType)
        {
            if (!string.IsNullOrEmpty(this._clickEquipmentGuid))
            {
                PatrolLineLocationMapCenter center;
                if (menuType == PatrolLineMenuType.Remove)
                {
                    // Remove: sends a "PatrolLocationMapCenter" message carrying only the location
                    // GUID and the current line colour, with the add-location flags set. Only
                    // after sending does it drop the location from the current line's local list.
                    center = new PatrolLineLocationMapCenter();
                    center.Location = new PatrolLocation();
                    center.Location.GUID = this._clickEquipmentGuid;
                    center.HtmlLineColor = PatrolLineList.GetInstance.CurrentLineInfo.LineColor;
                    center.SetCommandGUID(GlobalCommandName.GUID);
                    center.SetCommandName("PatrolLocationMapCenter");
                    center.RegionOperate = RegionOperate.AddPatrolLocationAndMapCenter;
                    center.IsAddPatrolLocation = true;
                    this._pBusinessCenter.ProcessBusinessData(center);
                    PatrolLineList.GetInstance.CurrentLineInfo.RemovePatrolLocation(this._clickEquipmentGuid);
                }
                else if (menuType == PatrolLineMenuType.Edit)
                {
                    // Edit: sends an "UpdatePatrolLocation" message with the current line's stored
                    // copy of the location, stamped with that line's GUID.
                    center = new PatrolLineLocationMapCenter();
                    center.SetCommandGUID(GlobalCommandName.GUID);
                    center.SetCommandName("UpdatePatrolLocation");
                    center.Location = PatrolLineList.GetInstance.CurrentLineInfo.GetPatrolLocationByGuid(this._clickEquipmentGuid);
                    center.Location.LineGuid = PatrolLineList.GetInstance.CurrentLineInfo.LineGUID;
                    this._pBusinessCenter.ProcessBusinessData(center);
                }
            }
        }

        /// <summary>
        /// Sends a telemetry command for the equipment the context menu is showing. The command is
        /// not sent when the menu has no current equipment.
        /// </summary>
        private void _gpsMenuStrip_OnClickTelemetryCommand(bool isIncome, TelemetryVIO telemetry)
        {
            GpsClickTelemetry message = new GpsClickTelemetry();
            message.SetCommandGUID(GlobalCommandName.GUID);
            message.SetCommandName("GPSPluginTelemetryCommand");
            message.Telemetry = telemetry;
            message.IsIncome = isIncome;
            if (this._gpsMenuStrip != null)
            {
                if (this._gpsMenuStrip.CurrentEquipment == null)
                {
                    return;
                }
                message.EquipmentGuid = this._gpsMenuStrip.CurrentEquipment.GetEquipmentGUID();
                // Finds the index in Screen.AllScreens of the monitor that holds this control, by
                // device name, and defaults to 0. For example, with two monitors and the control
                // on the second, ScreenIndex becomes 1.
                int length = Screen.AllScreens.Count<Screen>();
                int num2 = 0;
                string deviceName = Screen.FromControl(this).DeviceName;
                int index = 0;
                while (index < length)
                {
                    string str2 = Screen.AllScreens[index].DeviceName;
                    if (deviceName.Equals(str2))
                    {
                        num2 = index;
                        break;
                    }
                    index++;
                }
                message.ScreenIndex = num2;
                this._pBusinessCenter.ProcessBusinessData(message);
            }
        }

        /// <summary>
        /// The collapsed tool button brings the full map tool bar back.
        /// </summary>
        private void _mapToolOut_OnVisibleMapTool()
        {
            this._mapTool.Visible = true;
        }

        /// <summary>
        /// The map tool bar has hidden itself, so the collapsed button is shown in front of the map
        /// to let the user restore it.
        /// </summary>
        private void _mapTool_OnDisvisibleMapTool()
        {
            this._mapToolOut.BringToFront();
            this._mapToolOut.Visible = true;
        }

        /// <summary>
        /// Relays the export request to OnRadioExportKMLEvent. An exception thrown by a subscriber
        /// is logged here rather than passed on.
        /// </summary>
        private void _mapTool_OnExportKMLEvent()
        {
            try
            {
                if (this.OnRadioExportKMLEvent != null)
                {
                    this.OnRadioExportKMLEvent();
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "_mapTool_OnExportKMLEvent", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Writes the given radios to a KML file the user picks. An empty list shows a localized
        /// tip instead, and any exception is logged.
        /// </summary>
        public void SetOnMapSuccessRadio(List<string> radios)
        {
            SaveFileDialog dialog;
            kml kml;
            IDMRRadio iDMRRadio;
            Location loc;
            string content;
            TipsNormalForm form;
            Screen screen;
            int num;
            try
            {
                if (radios.Count > 0)
                {
                    // The dialog offers only *.kml. If the user cancels, nothing is written.
                    dialog = new SaveFileDialog();
                    dialog.Filter = "Kml (*.kml)|*.kml";
                    dialog.FilterIndex = 1;
                    dialog.RestoreDirectory = true;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Adds one placemark per radio GUID found in the equipment list, using its
                        // name, description and last location. GUIDs that are not found are
                        // skipped, so the file can hold fewer placemarks than the list had
                        // entries.
                        kml = new kml("GPSLocation");
                        foreach (string str in radios)
                        {
                            iDMRRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(str);
                            if (iDMRRadio != null)
                            {
                                loc = iDMRRadio.GetLocation();
                                kml.Document.Add(new Placemark(iDMRRadio.GetEquipmentName(), iDMRRadio.GetDescription(), "", loc.Latitude, loc.Longitude));
                            }
                        }
                        kml.SaveToFile(dialog.FileName.ToString());
                    }
                }
                else
                {
                    content = GlobalGPS.GetInstance.GetLanguageName("MessageBox_ToKML");
                    // Tip shown when no radio was supplied. It is positioned by hand rather than
                    // by the window manager.
                    form = new TipsNormalForm(TipsNormalForm.TipFormDisplayType.OtherMessage, content, ClientConfig.AppConfig.GetInstance.LittleFontRegular);
                    form.Name = "Tips";
                    form.ShowInTaskbar = false;
                    form.StartPosition = FormStartPosition.Manual;
                    screen = Screen.FromControl(this);
                    // Horizontal position on the control's monitor. For example, with Bounds.Left
                    // 1920, width 1920 and a form 400 wide, x = 1920 + (1920 + 0x11a - 400) / 2 =
                    // 2821, using integer division. The top is fixed at 0x66.
                    num = screen.Bounds.Left + (((screen.Bounds.Width + 0x11a) - form.Width) / 2);
                    form.Location = new Point(num, 0x66);
                    // Shown modeless with this control as owner, so the method returns at once.
                    form.Show(this);
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "SetOnMapSuccessRadio", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// The tooltip is closed when the pointer moves from the map onto the tab strip.
        /// </summary>
        private void _mapObjectsTabs_OnPointMouseEnter()
        {
            this.CloseToolTip();
        }

        /// <summary>
        /// Called from outside to close a plugin's side panel. On the control's thread it hides
        /// that panel, narrows the splitter and updates the tab strip's state for the plugin.
        /// </summary>
        public void OnShowMapObjects(string pluginName)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    this._mapObjectsTabs_OnShowMapObjects(pluginName, false);
                    this._mapObjectsTabs.SetMapObjectStatus(pluginName);
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "OnShowMapObjects", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Gives keyboard focus back to this control on its own thread.
        /// </summary>
        public void OnMapControlFocus()
        {
            this.Invoke(new Action(delegate
            {
                this.Focus();
            }));
        }

        /// <summary>
        /// Shows or hides the plugin view whose control name equals pluginName and hides every
        /// other view except the tab strip, so at most one view is open. The flag is stored first
        /// so OnResize keeps the same layout.
        /// </summary>
        private void _mapObjectsTabs_OnShowMapObjects(string pluginName, bool isShow)
        {
            try
            {
                this._isShowMapObject = isShow;
                foreach (Control control in this._splitContainer.Panel2.Controls)
                {
                    if (control.Name == pluginName)
                    {
                        control.Visible = isShow;
                        if (isShow)
                        {
                            // Open layout: Panel2 gets 290 pixels. For a width of 1000,
                            // SplitterDistance becomes 710. At 290 or less the distance is left
                            // unchanged.
                            if (this._splitContainer.Width > 290)
                            {
                                this._splitContainer.SplitterDistance = this._splitContainer.Width - 290;
                            }
                        }
                        else if (this._splitContainer.Width > 31)
                        {
                            // Closed layout: Panel2 keeps 31 pixels for the tab strip. For a width
                            // of 1000, SplitterDistance becomes 969.
                            this._splitContainer.SplitterDistance = this._splitContainer.Width - 31;
                        }
                    }
                    else if (control.Name != "MapObjectTabs")
                    {
                        control.Visible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "_mapObjectsTabs_OnShowMapObjects", 0, exception.Message + exception.StackTrace);
            }
        }

        private void _mapTool_OnCloseToolTip()
        {
            this.CloseToolTip();
        }

        /// <summary>
        /// Sends the chosen context-menu action for the equipment last clicked on the map, with the
        /// index of the monitor holding this control. The index is found the same way as in the
        /// telemetry handler and defaults to 0.
        /// </summary>
        private void _gpsMenuStrip_OnClickMenuFunction(ClickMenuType menuType)
        {
            GPSPluginClickMenuData message = new GPSPluginClickMenuData();
            message.SetCommandGUID(GlobalCommandName.GUID);
            message.SetCommandName("GPSPluginClickMenu");
            message.equipmentGuid = this._clickEquipmentGuid;
            message.menuType = menuType;
            int length = Screen.AllScreens.Count<Screen>();
            int num2 = 0;
            string deviceName = Screen.FromControl(this).DeviceName;
            int index = 0;
            while (index < length)
            {
                string str2 = Screen.AllScreens[index].DeviceName;
                if (deviceName.Equals(str2))
                {
                    num2 = index;
                    break;
                }
                index++;
            }
            message.ScreenIndex = num2;
            this._pBusinessCenter.ProcessBusinessData(message);
        }

        /// <summary>
        /// Write-only switch read when radios are added or updated on the map.
        /// </summary>
        public bool IsShowDeviceName
        {
            set
            {
                this._bShowDevice = value;
            }
        }

        /// <summary>
        /// true applies the centre region saved in AppConfig to the map. false asks the plugin for
        /// its current region, which comes back later as callback code 4 and is saved there.
        /// </summary>
        private void _mapTool_OnMapCenterRegion(bool bCenter)
        {
            if (bCenter)
            {
                this._MapCenterRegion = ClientConfig.AppConfig.GetInstance.MapCenterRegion;
                this._pMapPlugin.MapControl_SetMapCenterRegion(this._MapCenterRegion);
            }
            else
            {
                this._pMapPlugin.MapControl_GetMapCenterRegion();
            }
        }

        /// <summary>
        /// Switches the map tool. The cached coordinate, length and area texts are cleared first,
        /// so MouseMoveToolTip falls back to coordinates until the plugin reports new values.
        /// Ignored while no plugin is set.
        /// </summary>
        private void _mapTool_OnMapOperateEvent(MapPlugin.UrlOperateTool operateTool)
        {
            if (this._pMapPlugin != null)
            {
                this._curLglat = string.Empty;
                this._curLength = string.Empty;
                this._curArea = string.Empty;
                this._operateTool = operateTool;
                this._pMapPlugin.MapControl_MapOperateEvent(operateTool);
            }
        }

        /// <summary>
        /// Reloads the current map: reapplies the parameter XML, refreshes, then recentres on the
        /// saved region, in the same order as ChooseCurrentMap.
        /// </summary>
        private void _mapTool_OnMapRefreshEvent()
        {
            try
            {
                if (this._pMapPlugin != null)
                {
                    string mapParameterXml = MapTypeContainer.GetInstance.GetMapParameterXml();
                    // For the GoogleMapLocal plugin, the licence result is appended to the
                    // parameter text as "@True" or "@False", using bool's default formatting.
                    bool flag = this._pMapPlugin.MapPluginName.Equals("GoogleMapLocal");
                    if (flag)
                    {
                        bool flag2 = BasicDataContainer.LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                        mapParameterXml = mapParameterXml + string.Format("@{0}", flag2);
                    }
                    this._pMapPlugin.MapControl_SetParameter(mapParameterXml);
                    this._pMapPlugin.MapControl_MapRefresh();
                    this._pMapPlugin.MapControl_SetMapCenterRegion(AppConfig.GetInstance.MapCenterRegion);
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "_mapTool_OnMapRefreshEvent", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Takes the current map type from MapTypeContainer, subscribes to its callbacks and, if it
        /// is a UserControl, docks it in Panel1 and loads it. Returns false only when an exception
        /// was logged; it returns true even when no map type exists.
        /// </summary>
        public bool ChooseCurrentMap()
        {
            try
            {
                UserControl control;
                IMapPlugin currentMapType = MapTypeContainer.GetInstance.GetCurrentMapType();
                if (currentMapType != null)
                {
                    this._pMapPlugin = currentMapType;
                    // Each call adds the handlers to the plugin instance returned at that moment.
                    this._pMapPlugin.mapCallBackInfo += new MapCallBackEventHandler(this._pMapPlugin_mapCallBackInfo);
                    this._pMapPlugin.AddMapCompletedEvent += new AddMapCompletedEventHandler(this._pMapPlugin_AddMapCompletedEvent);
                }
                if (currentMapType is UserControl)
                {
                    control = (UserControl) currentMapType;
                    if (this._mapControl != null)
                    {
                        // The previous map control is removed from Panel1 before the new one is
                        // added, so only one map control is hosted.
                        this._splitContainer.Panel1.Controls.Remove(this._mapControl);
                    }
                    control.Dock = DockStyle.Fill;
                    // The tool bars are added only once. Being added before the map control gives
                    // them a lower index in Panel1's Controls, so they stay above the map in
                    // z-order.
                    if (!this._splitContainer.Panel1.Contains(this._mapTool))
                    {
                        this._splitContainer.Panel1.Controls.Add(this._mapTool);
                        this._splitContainer.Panel1.Controls.Add(this._mapToolOut);
                    }
                    this._splitContainer.Panel1.Controls.Add(control);
                    this._mapControl = control;
                    // Parameters are set before MapControl_MapRefresh so the refresh uses them,
                    // and the map is then centred on the region saved in AppConfig.
                    string mapParameterXml = MapTypeContainer.GetInstance.GetMapParameterXml();
                    bool flag = this._pMapPlugin.MapPluginName.Equals("GoogleMapLocal");
                    if (flag)
                    {
                        bool flag2 = BasicDataContainer.LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                        mapParameterXml = mapParameterXml + string.Format("@{0}", flag2);
                    }
                    this._pMapPlugin.MapControl_SetParameter(mapParameterXml);
                    this._pMapPlugin.MapControl_MapRefresh();
                    this._pMapPlugin.MapControl_SetMapCenterRegion(AppConfig.GetInstance.MapCenterRegion);
                }
                return true;
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ChooseCurrentMap", 0, exception.Message + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// The map has finished loading, so it is centred on the saved region before
        /// OnAddMapCompletedEvent is raised for subscribers.
        /// </summary>
        private void _pMapPlugin_AddMapCompletedEvent()
        {
            this._pMapPlugin.MapControl_SetMapCenterRegion(AppConfig.GetInstance.MapCenterRegion);
            if (this.OnAddMapCompletedEvent != null)
            {
                this.OnAddMapCompletedEvent();
            }
        }

        /// <summary>
        /// Same steps as ChooseCurrentMap, run through Invoke on the control's thread and without a
        /// return value. Use it when the selected map type changes after construction.
        /// </summary>
        public void ChangeMapPlugin()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    UserControl control;
                    IMapPlugin currentMapType = MapTypeContainer.GetInstance.GetCurrentMapType();
                    if (currentMapType != null)
                    {
                        this._pMapPlugin = currentMapType;
                        this._pMapPlugin.mapCallBackInfo += new MapCallBackEventHandler(this._pMapPlugin_mapCallBackInfo);
                        this._pMapPlugin.AddMapCompletedEvent += new AddMapCompletedEventHandler(this._pMapPlugin_AddMapCompletedEvent);
                    }
                    if (currentMapType is UserControl)
                    {
                        control = (UserControl) currentMapType;
                        if (this._mapControl != null)
                        {
                            this._splitContainer.Panel1.Controls.Remove(this._mapControl);
                        }
                        control.Dock = DockStyle.Fill;
                        if (!this._splitContainer.Panel1.Contains(this._mapTool))
                        {
                            this._splitContainer.Panel1.Controls.Add(this._mapTool);
                            this._splitContainer.Panel1.Controls.Add(this._mapToolOut);
                        }
                        this._splitContainer.Panel1.Controls.Add(control);
                        this._mapControl = control;
                        string mapParameterXml = MapTypeContainer.GetInstance.GetMapParameterXml();
                        bool flag = this._pMapPlugin.MapPluginName.Equals("GoogleMapLocal");
                        if (flag)
                        {
                            bool flag2 = BasicDataContainer.LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                            mapParameterXml = mapParameterXml + string.Format("@{0}", flag2);
                        }
                        this._pMapPlugin.MapControl_SetParameter(mapParameterXml);
                        this._pMapPlugin.MapControl_MapRefresh();
                        this._pMapPlugin.MapControl_SetMapCenterRegion(AppConfig.GetInstance.MapCenterRegion);
                    }
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ChangeMapPlugin", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Places the tool bars at the bottom of Panel1 whenever the splitter moves. For example,
        /// with Panel1 800 wide and the tool bar 400 wide, x = 200; at 0x1d4 pixels or less the bar
        /// sits at x = 10. Both bars use y = Height - 0x57.
        /// </summary>
        private void _splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this._mapTool != null)
            {
                if (this._splitContainer.Panel1.Width > 0x1d4)
                {
                    this._mapTool.Location = new Point((this._splitContainer.Panel1.Width - this._mapTool.Width) / 2, base.Height - 0x57);
                    this._mapToolOut.Location = new Point(0, base.Height - 0x57);
                }
                else
                {
                    this._mapTool.Location = new Point(10, base.Height - 0x57);
                    this._mapToolOut.Location = new Point(0, base.Height - 0x57);
                }
            }
        }

        /// <summary>
        /// Sizes the split container to the control and reapplies the splitter position for the
        /// open or closed side panel. It then places the tool bars by the same rule as
        /// _splitContainer_SplitterMoved.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            this._splitContainer.Width = base.Width;
            this._splitContainer.Height = base.Height;
            if (this._isShowMapObject)
            {
                if (this._splitContainer.Width > 290)
                {
                    this._splitContainer.SplitterDistance = this._splitContainer.Width - 290;
                }
            }
            else if (this._splitContainer.Width > 31)
            {
                this._splitContainer.SplitterDistance = this._splitContainer.Width - 31;
            }
            if (this._mapTool != null)
            {
                if (this._splitContainer.Panel1.Width > 0x1d4)
                {
                    this._mapTool.Location = new Point((this._splitContainer.Panel1.Width - this._mapTool.Width) / 2, base.Height - 0x57);
                    this._mapToolOut.Location = new Point(0, base.Height - 0x57);
                }
                else
                {
                    this._mapTool.Location = new Point(10, base.Height - 0x57);
                    this._mapToolOut.Location = new Point(0, base.Height - 0x57);
                }
            }
        }

        /// <summary>
        /// Receives callbacks from the map plugin: e is an event code and result its payload. A
        /// null payload is ignored for every code, and exceptions such as a payload with too few
        /// fields are logged.
        /// </summary>
        private void _pMapPlugin_mapCallBackInfo(int e, object result)
        {
            try
            {
                if (result != null)
                {
                    switch (e)
                    {
                        // Codes 0, 1 and 2 carry the cursor coordinates, the measured length and
                        // the measured area. Each stores its text and refreshes the tooltip at the
                        // cursor plus 5 pixels, but only when that point differs from _movePoint.
                        case 0:
                        {
                            this._curLglat = result.ToString();
                            Point point = new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);
                            if (!this._movePoint.Equals(point))
                            {
                                this._movePoint = point;
                                // With no equipment under the cursor, or with equipment tips
                                // turned off in AppConfig, the tooltip shows coordinates or a
                                // measurement. Otherwise it shows the hovered equipment with flag
                                // 0.
                                if (string.IsNullOrEmpty(this._moveEquipmentGuid))
                                {
                                    this.MouseMoveToolTip(point);
                                }
                                else if (!AppConfig.GetInstance.IsShowTip)
                                {
                                    this.MouseMoveToolTip(point);
                                }
                                else
                                {
                                    this.ShowToolTipOnMap(0, this._moveEquipmentGuid, point);
                                }
                            }
                            break;
                        }
                        case 1:
                        {
                            this._curLength = result.ToString();
                            Point point2 = new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);
                            if (!this._movePoint.Equals(point2))
                            {
                                this._movePoint = point2;
                                if (string.IsNullOrEmpty(this._moveEquipmentGuid))
                                {
                                    this.MouseMoveToolTip(point2);
                                }
                                else if (!AppConfig.GetInstance.IsShowTip)
                                {
                                    this.MouseMoveToolTip(point2);
                                }
                                else
                                {
                                    this.ShowToolTipOnMap(0, this._moveEquipmentGuid, point2);
                                }
                            }
                            break;
                        }
                        case 2:
                        {
                            this._curArea = result.ToString();
                            Point point3 = new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);
                            if (!this._movePoint.Equals(point3))
                            {
                                this._movePoint = point3;
                                if (string.IsNullOrEmpty(this._moveEquipmentGuid))
                                {
                                    this.MouseMoveToolTip(point3);
                                }
                                else if (!AppConfig.GetInstance.IsShowTip)
                                {
                                    this.MouseMoveToolTip(point3);
                                }
                                else
                                {
                                    this.ShowToolTipOnMap(0, this._moveEquipmentGuid, point3);
                                }
                            }
                            break;
                        }
                        // Code 3 forwards the drawn region's point text unchanged as a
                        // "DrawRegionPoints" message.
                        case 3:
                        {
                            DrawRegionPointsBusiness message = new DrawRegionPointsBusiness();
                            message.SetCommandGUID(GlobalCommandName.GUID);
                            message.SetCommandName("DrawRegionPoints");
                            message.RegionPoints = result.ToString();
                            this._pBusinessCenter.ProcessBusinessData(message);
                            break;
                        }
                        // Code 4 answers _mapTool_OnMapCenterRegion(false). A non-empty region is
                        // stored in AppConfig and persisted under the key "MapCenterRectange". An
                        // empty one is kept only in the field.
                        case 4:
                            this._MapCenterRegion = result.ToString();
                            if (!string.IsNullOrEmpty(this._MapCenterRegion))
                            {
                                AppConfig.GetInstance.MapCenterRegion = this._MapCenterRegion;
                                AppConfig.GetInstance.SetAppConfigValue("MapCenterRectange", this._MapCenterRegion);
                            }
                            break;

                        // Code 6 records the clicked equipment, or an empty value. Code 7 later
                        // opens the context menu for it.
                        case 6:
                            this._clickEquipmentGuid = string.Empty;
                            this._clickEquipmentGuid = result.ToString();
                            break;

                        case 7:
                        {
                            Point p = new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);
                            this.SetGpsMenuStrip(p);
                            break;
                        }
                        // Code 8 records the hovered equipment and refreshes the tooltip at once,
                        // without the _movePoint check used by codes 0 to 2.
                        case 8:
                        {
                            this._moveEquipmentGuid = string.Empty;
                            this._moveEquipmentGuid = result.ToString();
                            Point point = new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);
                            if (string.IsNullOrEmpty(this._moveEquipmentGuid))
                            {
                                this.MouseMoveToolTip(point);
                            }
                            else if (!AppConfig.GetInstance.IsShowTip)
                            {
                                this.MouseMoveToolTip(point);
                            }
                            else
                            {
                                this.ShowToolTipOnMap(0, this._moveEquipmentGuid, point);
                            }
                            break;
                        }
                        // Code 10 is a point placed in DRAW_POINT mode, with the payload "xFy".
                        // For "116.3F39.9" the preview point "PointTestImageGuid" is replaced at
                        // 116.3, 39.9 with the image from _pointType, and a "DrawInterestPoint"
                        // message carries both values formatted by AppConfig.
                        case 10:
                            if (this._pMapPlugin != null)
                            {
                                this.Invoke(new Action(delegate {
                                    this._pMapPlugin.MapControl_MapDeleteInterestPoint("PointTestImageGuid");
                                    string str = result.ToString();
                                    char[] separator = new char[] { 'F' };
                                    string[] strArray = str.Split(separator);
                                    double newDataX = AppConfig.GetInstance.StringToDouble(strArray[0]);
                                    double newDataY = AppConfig.GetInstance.StringToDouble(strArray[1]);
                                    if (string.IsNullOrEmpty(this._pointType))
                                    {
                                        this._pointType = "InterestPoint";
                                    }
                                    this._pMapPlugin.MapControl_MapAddInterestPoint("PointTestImageGuid", "", this._pointType, newDataX, newDataY);
                                    DrawPointBusiness business = new DrawPointBusiness();
                                    business.SetCommandGUID(GlobalCommandName.GUID);
                                    business.SetCommandName("DrawInterestPoint");
                                    business.longitude = AppConfig.GetInstance.DoubleToString(newDataX);
                                    business.latitude = AppConfig.GetInstance.DoubleToString(newDataY);
                                    this._pBusinessCenter.ProcessBusinessData(business);
                                }));
                            }
                            break;

                        // Code 11 is a new patrol location placed on the current line, with the
                        // payload "xFy". A fresh GUID is generated, and only when the plugin
                        // accepts the location does it become PatrolLocationList's current
                        // location and get sent as "UpdatePatrolLocation".
                        case 11:
                            if (this._pMapPlugin != null)
                            {
                                this.Invoke(new Action(delegate {
                                    string str = result.ToString();
                                    char[] separator = new char[] { 'F' };
                                    string[] strArray = str.Split(separator);
                                    double newDataX = AppConfig.GetInstance.StringToDouble(strArray[0]);
                                    double newDataY = AppConfig.GetInstance.StringToDouble(strArray[1]);
                                    string gUID = GlobalCommandName.GUID;
                                    if (this._pMapPlugin.MapControl_MapAddLocation(PatrolLineList.GetInstance.CurrentLineInfo.LineGUID, gUID, "", PatrolLineList.GetInstance.CurrentLineInfo.LineColor, "", "", newDataX, newDataY))
                                    {
                                        PatrolLineLocationMapCenter message = new PatrolLineLocationMapCenter();
                                        message.SetCommandGUID(GlobalCommandName.GUID);
                                        message.SetCommandName("UpdatePatrolLocation");
                                        PatrolLocationList.GetInstance.CurrentLocation = new PatrolLocation();
                                        PatrolLocationList.GetInstance.CurrentLocation.GUID = gUID;
                                        PatrolLocationList.GetInstance.CurrentLocation.LineGuid = PatrolLineList.GetInstance.CurrentLineInfo.LineGUID;
                                        // Coordinates are stored as invariant "x,y", for example
                                        // "116.3,39.9". GetPatrolLocations later splits that on
                                        // ',' and expects exactly two parts.
                                        PatrolLocationList.GetInstance.CurrentLocation.Coordinates = newDataX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + newDataY.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        message.Location = PatrolLocationList.GetInstance.CurrentLocation;
                                        this._pBusinessCenter.ProcessBusinessData(message);
                                    }
                                }));
                            }
                            break;

                        // Code 12 is a patrol location dragged to a new place, with the payload
                        // "xFyFguid". The third field names the location in the
                        // "DragPatrolLocation" message.
                        case 12:
                            if (this._pMapPlugin != null)
                            {
                                this.Invoke(new Action(delegate {
                                    string str = result.ToString();
                                    char[] separator = new char[] { 'F' };
                                    string[] strArray = str.Split(separator);
                                    double newDataX = AppConfig.GetInstance.StringToDouble(strArray[0]);
                                    double newDataY = AppConfig.GetInstance.StringToDouble(strArray[1]);
                                    string guid = strArray[2];
                                    DrawLocationBusiness business = new DrawLocationBusiness();
                                    business.SetCommandGUID(GlobalCommandName.GUID);
                                    business.SetCommandName("DragPatrolLocation");
                                    business.longitude = AppConfig.GetInstance.DoubleToString(newDataX);
                                    business.latitude = AppConfig.GetInstance.DoubleToString(newDataY);
                                    business.LocationGuid = guid;
                                    this._pBusinessCenter.ProcessBusinessData(business);
                                }));
                            }
                            break;

                        // Code 13 has the payload "locationGuid;lineGuid". It is acted on only
                        // when it splits into exactly two fields, and then the location is looked
                        // up in the current line and sent as "UpdatePatrolLocation" with that
                        // line's GUID.
                        case 13:
                            if (this._pMapPlugin != null)
                            {
                                this.Invoke(new Action(delegate {
                                    string str = result.ToString();
                                    if (str.Contains(";"))
                                    {
                                        char[] separator = new char[] { ';' };
                                        string[] strArray = str.Split(separator);
                                        if (strArray.Length == 2)
                                        {
                                            string locationGuid = strArray[0];
                                            string lineGuid = strArray[1];
                                            PatrolLineLocationMapCenter message = new PatrolLineLocationMapCenter();
                                            message.SetCommandGUID(GlobalCommandName.GUID);
                                            message.SetCommandName("UpdatePatrolLocation");
                                            message.Location = PatrolLineList.GetInstance.CurrentLineInfo.GetPatrolLocationByGuid(locationGuid);
                                            message.Location.LineGuid = PatrolLineList.GetInstance.CurrentLineInfo.LineGUID;
                                            this._pBusinessCenter.ProcessBusinessData(message);
                                        }
                                    }
                                }));
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "_pMapPlugin_mapCallBackInfo", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Builds the tooltip text for the current map tool. DEFAULT shows coordinates (flag 1),
        /// MEASURE and AREA show a measurement (flag 2), and any other tool closes the tooltip. It
        /// does nothing until a map control is hosted.
        /// </summary>
        private void MouseMoveToolTip(Point p)
        {
            if (this._mapControl == null)
            {
                return;
            }
            if (this._operateTool == MapPlugin.UrlOperateTool.DEFAULT)
            {
                this.ShowToolTipOnMap(1, this._curLglat, p);
            }
            else if (this._operateTool == MapPlugin.UrlOperateTool.MEASURE)
            {
                string showString = string.Empty;
                if (string.IsNullOrEmpty(this._curLength))
                {
                    showString = this._curLglat;
                }
                else
                {
                    // The label comes from a language key ending in the configured unit, and its
                    // "{0}" is replaced by the length times ReducedUnit, to two decimals. For
                    // example, "1500" with ReducedUnit 0.001 gives "1.50". Before any length is
                    // reported, the coordinates are shown instead.
                    string str2 = string.Format("ToolTip_Length{0}", AppConfig.GetInstance.Unit);
                    showString = GlobalGPS.GetInstance.GetLanguageName(str2);
                    double num = double.Parse(this._curLength) * AppConfig.GetInstance.ReducedUnit;
                    showString = showString.Replace("{0}", num.ToString("f2"));
                }
                this.ShowToolTipOnMap(2, showString, p);
            }
            else if (this._operateTool == MapPlugin.UrlOperateTool.AREA)
            {
                string s = string.Empty;
                if (string.IsNullOrEmpty(this._curArea))
                {
                    s = this._curLglat;
                }
                else
                {
                    string str3 = string.Format("ToolTip_Area{0}", AppConfig.GetInstance.Unit);
                    s = GlobalGPS.GetInstance.GetLanguageName(str3);
                    // Area is scaled by ReducedUnit squared. For example, "2000000" with 0.001
                    // gives 2.00.
                    double num2 = double.Parse(this._curArea) * AppConfig.GetInstance.ReducedUnit * AppConfig.GetInstance.ReducedUnit;
                    s = s.Replace("{0}", num2.ToString("f2"));
                }
                this.ShowToolTipOnMap(2, s, p);
            }
            else
            {
                this.CloseToolTip();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Shows the shared tooltip near screen point p, recreating it if it was disposed. It is
        /// kept inside the monitor that holds this control: x is clamped against that monitor's
        /// width and y against its bottom.
        /// </summary>
        private void ShowToolTipOnMap(int flag, string showString, Point p)
        {
            try
            {
                if (this._ucEquipmentToolTip != null)
                {
                    if (this._ucEquipmentToolTip.IsDisposed)
                    {
                        this._ucEquipmentToolTip = new UCEquipmentToolTip();
                    }
                    this._ucEquipmentToolTip.SetEquipment(flag, showString);
                    Screen screen = Screen.FromControl(this);
                    // x is taken relative to the monitor's left edge for the clamp. For example,
                    // with Left 1920, width 1920, cursor x 3700 and a 300-wide tip, x = 1780,
                    // which overflows, so x becomes 1620 and the final x is 3540.
                    int x = p.X - screen.Bounds.Left;
                    int y = p.Y;
                    int width = screen.Bounds.Width;
                    if ((x + this._ucEquipmentToolTip.Width) > width)
                    {
                        x = screen.Bounds.Width - this._ucEquipmentToolTip.Width;
                    }
                    // y stays a screen coordinate, so it is kept above the screen's bottom edge.
                    if ((y + this._ucEquipmentToolTip.Height) > screen.Bounds.Bottom)
                    {
                        y = screen.Bounds.Bottom - this._ucEquipmentToolTip.Height;
                    }
                    this._ucEquipmentToolTip.Location = new Point(screen.Bounds.Left + x, y);
                    // The tip is shown with this control's parent as owner only when it is hidden.
                    // Later calls just move it and refresh its content.
                    if (!this._ucEquipmentToolTip.Visible)
                    {
                        this._ucEquipmentToolTip.Visible = false;
                        this._ucEquipmentToolTip.Show(this.Parent);
                        // The tip takes activation, and Mono gives the wheel to the focused
                        // window: the map's form and the map get them back, so the wheel zooms.
                        this.FindForm().Activate();
                        this._mapControl.Focus();
                    }
                    this._ucEquipmentToolTip.BringToFront();
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ShowToolTipOnMap", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Stops the tooltip's timer and hides it. Any exception is logged.
        /// </summary>
        private void CloseToolTip()
        {
            try
            {
                if ((this._ucEquipmentToolTip != null) && this._ucEquipmentToolTip.IsAccessible)
                {
                    this._ucEquipmentToolTip.setTimeStop();
                    this._ucEquipmentToolTip.Visible = false;
                    this._ucEquipmentToolTip.Hide();
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "CloseToolTip", 0, exception.Message + exception.StackTrace);
            }
        }

        private void _ucEquipmentToolTip_MouseEnter(object sender, EventArgs e)
        {
            if (this._ucEquipmentToolTip != null)
            {
                this._ucEquipmentToolTip.Location.Offset(5, 5);
            }
        }

        /// <summary>
        /// Opens the context menu at p for the equipment last clicked on the map, or closes the
        /// menu when nothing was clicked.
        /// </summary>
        private void SetGpsMenuStrip(Point p)
        {
            try
            {
                if (string.IsNullOrEmpty(this._clickEquipmentGuid))
                {
                    this._gpsMenuStrip.CloseMenu();
                }
                else
                {
                    // The tooltip is closed and the tool is switched to QUERY, so MouseMoveToolTip
                    // closes the tooltip on later moves instead of showing coordinates.
                    this.CloseToolTip();
                    this._operateTool = MapPlugin.UrlOperateTool.QUERY;
                    IEquipment equipment = EquipmentList.GetIntance.GetEquipment(this._clickEquipmentGuid);
                    this._gpsMenuStrip.SetEquipmentObject(equipment);
                    this._gpsMenuStrip.ShowMenu(p);
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "SetGpsMenuStrip", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Adds (onMap true) or removes a radio's point on the map and returns the plugin's result.
        /// Returns false when the GUID is not a radio or no plugin is set. Invoke is synchronous,
        /// so bSuccess is final when it is read.
        /// </summary>
        public bool ShowRadioOnMap(string guid, bool onMap)
        {
            try
            {
                IDMRRadio equipment = EquipmentList.GetIntance.GetEquipment(guid) as IDMRRadio;
                if ((equipment != null) && (this._pMapPlugin != null))
                {
                    // The tracking flags are read before Invoke, so the drawing uses the state at
                    // the time of the call.
                    bool bIsTrackingLine = equipment.IsDrawTrackingLine;
                    bool bAllTrackingLine = AppConfig.GetInstance.IsShowTrack;
                    bool bSuccess = false;
                    this.Invoke(new Action(delegate
                    {
                        if (onMap)
                        {
                            string onMapShowImageName = this.GetOnMapShowImageName(equipment);
                            string equipmentName = equipment.GetEquipmentName();
                            double longitude = equipment.GetLocation().Longitude;
                            double latitude = equipment.GetLocation().Latitude;
                            // A radio at exactly 0,0 has no position yet. It is not added, and the
                            // method returns false.
                            if (longitude == 0.0 && latitude == 0.0)
                            {
                                return;
                            }
                            if (!this._bShowDevice)
                            {
                                equipmentName = string.Empty;
                            }
                            bSuccess = this._pMapPlugin.MapControl_MapAddPoint(guid, equipmentName, onMapShowImageName, longitude, latitude);
                            // The map is centred on the radio whether or not the add succeeded. A
                            // follow line of width 2 is then drawn only after a successful add,
                            // when per-radio or global tracking is on.
                            this._pMapPlugin.MapControl_SetCenterPoint(longitude, latitude);
                            if (bSuccess)
                            {
                                if (!bAllTrackingLine && !bIsTrackingLine)
                                {
                                    return;
                                }
                                int trackingLineColor = equipment.TrackingLineColor;
                                this._pMapPlugin.MapControl_MapDrawFollowLine(longitude, latitude, guid, trackingLineColor, 2);
                            }
                        }
                        else
                        {
                            // Removing deletes both the point and its follow line. The result is
                            // the point deletion's.
                            bSuccess = this._pMapPlugin.MapControl_MapDeletePoint(guid);
                            this._pMapPlugin.MapControl_MapDeleteFollowLine(guid);
                        }
                    }));
                    return bSuccess;
                }
                return false;
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ShowRadioOnMap", 0, exception.Message + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Removes a radio's point and its follow line on the control's thread. A failure is
        /// logged.
        /// </summary>
        public void DeleteRadioOnMap(string radioGuid)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapDeletePoint(radioGuid);
                    this._pMapPlugin.MapControl_MapDeleteFollowLine(radioGuid);
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "DeleteRadioOnMap", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Changes the colour of a radio's follow line on the control's thread.
        /// </summary>
        public void ChangeFollowLineColor(string radioGuid, int lineColor)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapChangeFollowLineColor(radioGuid, lineColor);
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ChangeFollowLineColor", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Removes only the follow line and keeps the radio's point.
        /// </summary>
        public void DeleteFollowLine(string radioGuid)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapDeleteFollowLine(radioGuid);
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "DeleteFollowLine", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Moves an existing radio point to a new GPS fix. Name and icon are passed empty with the
        /// last flag false, so only the position is updated.
        /// </summary>
        public void GPSDataReport(string radioGuid, bool trackLine, int lineColor, bool bTracking, double longitude, double latitude, int iEmgAlarm)
        {
            try
            {
                if (this._pMapPlugin != null)
                {
                    bool bAllTrackingLine = AppConfig.GetInstance.IsShowTrack;
                    bool bMapCenter = AppConfig.GetInstance.IsMapCenter;
                    this.Invoke(new Action(delegate
                    {
                        this._pMapPlugin.MapControl_MapUpdatePoint(radioGuid, string.Empty, string.Empty, longitude, latitude, false);
                        // Recentres only when map centring is on in AppConfig and the report's
                        // emergency alarm value is 1.
                        if (bMapCenter && (iEmgAlarm == 1))
                        {
                            this._pMapPlugin.MapControl_SetCenterPoint(longitude, latitude);
                        }
                        // A follow line segment is drawn only for a radio being tracked, and only
                        // when its own track line or the global track setting is on.
                        if (trackLine || bAllTrackingLine)
                        {
                            if (bTracking)
                            {
                                this._pMapPlugin.MapControl_MapDrawFollowLine(longitude, latitude, radioGuid, lineColor, 2);
                            }
                        }
                    }));
                }
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "GPSDataReport", 0, exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes a radio point's label, icon and position from the equipment list. All values
        /// are read before Invoke, and the label is blanked when device names are hidden.
        /// </summary>
        public bool ShowUpdateRadioOnMap(string radioGuid)
        {
            try
            {
                IDMRRadio equipment = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                if ((equipment != null) && (this._pMapPlugin != null))
                {
                    bool flag = AppConfig.GetInstance.IsShowTrack;
                    bool flag2 = equipment.IsDrawTrackingLine;
                    string radioIco = this.GetOnMapShowImageName(equipment);
                    string radioName = equipment.GetEquipmentName();
                    bool flag3 = equipment.IsTracking;
                    double longitude = equipment.GetLocation().Longitude;
                    double latitude = equipment.GetLocation().Latitude;
                    int iEmgAlarm = equipment.GetStatus("EmgAlarm");
                    bool bMapCenter = AppConfig.GetInstance.IsMapCenter;
                    this.Invoke(new Action(delegate
                    {
                        if (!this._bShowDevice)
                        {
                            radioName = string.Empty;
                        }
                        this._pMapPlugin.MapControl_MapUpdatePoint(radioGuid, radioName, radioIco, longitude, latitude, true);
                        // As in GPSDataReport, the map recentres only for EmgAlarm 1 with map
                        // centring turned on.
                        if (bMapCenter && (iEmgAlarm == 1))
                        {
                            this._pMapPlugin.MapControl_SetCenterPoint(longitude, latitude);
                        }
                    }));
                }
                return false;
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ShowUpdateRadioOnMap", 0, exception.Message + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Centres the map on a radio. Returns false when the GUID is not a radio or its location
        /// is exactly 0,0, and otherwise the plugin's result.
        /// </summary>
        public bool ShowRadioOnMapCenter(string guid)
        {
            IDMRRadio equipment = EquipmentList.GetIntance.GetEquipment(guid) as IDMRRadio;
            if (equipment != null)
            {
                double longitude = equipment.GetLocation().Longitude;
                double latitude = equipment.GetLocation().Latitude;
                if (longitude == 0.0 && latitude == 0.0)
                {
                    return false;
                }
                return this._pMapPlugin.MapControl_SetCenterPoint(longitude, latitude);
            }
            return false;
        }

        /// <summary>
        /// Same as ShowRadioOnMapCenter, for a master device.
        /// </summary>
        public bool ShowMasterOnMapCenter(string masterGuid)
        {
            IDMRMaster equipment = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRMaster;
            if (equipment != null)
            {
                double longitude = equipment.GetLocation().Longitude;
                double latitude = equipment.GetLocation().Latitude;
                if (longitude == 0.0 && latitude == 0.0)
                {
                    return false;
                }
                return this._pMapPlugin.MapControl_SetCenterPoint(longitude, latitude);
            }
            return false;
        }

        /// <summary>
        /// Chooses the map icon name from the radio's status. Any of EmgAlarm 1 or 4, GenAlarm 1 or
        /// SpeedAlarm 1 counts as alarm, and the icon GUID picks the family: "0" bike, "1" car, "2"
        /// mobile, "3" motorbike, "5" truck, and "4" or anything else portable.
        /// </summary>
        public string GetOnMapShowImageName(IDMRRadio pRadio)
        {
            bool bOnline = pRadio.GetStatus("Online") == 1;
            int num4 = pRadio.GetStatus("EmgAlarm");
            bool bAlarm = false;
            if ((num4 == 1) || (num4 == 4))
            {
                bAlarm = true;
            }
            else
            {
                bAlarm = false;
            }
            bool flag3 = pRadio.GetStatus("GenAlarm") == 1;
            bool flag4 = pRadio.GetStatus("SpeedAlarm") == 1;
            bool isOrientation = pRadio.IsOrientation;
            int disable = pRadio.GetStatus("Disable");
            string iconGUID = pRadio.GetIconGUID();
            switch (iconGUID)
            {
                case "0":
                    return this.GetBikeImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);

                case "1":
                    return this.GetCarImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);

                case "2":
                    return this.GetMobileImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);

                case "3":
                    return this.GetMotobikeImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);

                case "5":
                    return this.GetTruckImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);

                case "4":
                    return this.GetPortableImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);
            }
            return this.GetPortableImage(isOrientation, bOnline, (bAlarm || flag3) || flag4, disable);
        }

        /// <summary>
        /// All five icon builders share this decision order and differ only in the prefix. With an
        /// alarm, online with orientation always gives "_emerg_gps", even when disabled. Otherwise
        /// disable wins: "_online_disable" when online, "_disable" when offline. Without a disable
        /// it is "_emerg" or "_emerg_offline".
        /// </summary>
        private string GetBikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MBike_online";
            if (bAlarm)
            {
                str = "MBike_emerg";
                if (!bOnline)
                {
                    str = "MBike_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MBike_online_disable";
                    }
                    else
                    {
                        str = "MBike_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MBike_emerg_gps";
                    return str;
                }
            }
            else
            {
                // Without an alarm and online: orientation gives "_gps", but a nonzero disable
                // replaces it with "_online_disable". Offline gives "_offline", or "_disable" when
                // disabled.
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MBike_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MBike_online_disable";
                    }
                    return str;
                }
                str = "MBike_offline";
                if (disable != 0)
                {
                    str = "MBike_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Same rules as GetBikeImage with the "MPoliceCar" prefix. For example, an offline,
        /// disabled car in alarm gives "MPoliceCar_disable".
        /// </summary>
        private string GetCarImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MPoliceCar_online";
            if (bAlarm)
            {
                str = "MPoliceCar_emerg";
                if (!bOnline)
                {
                    str = "MPoliceCar_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MPoliceCar_online_disable";
                    }
                    else
                    {
                        str = "MPoliceCar_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MPoliceCar_emerg_gps";
                    return str;
                }
            }
            else
            {
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MPoliceCar_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MPoliceCar_online_disable";
                    }
                    return str;
                }
                str = "MPoliceCar_offline";
                if (disable != 0)
                {
                    str = "MPoliceCar_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Same rules as GetBikeImage with the "MMobile" prefix. For example, an online mobile with
        /// orientation and no alarm gives "MMobile_gps".
        /// </summary>
        private string GetMobileImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MMobile_online";
            if (bAlarm)
            {
                str = "MMobile_emerg";
                if (!bOnline)
                {
                    str = "MMobile_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MMobile_online_disable";
                    }
                    else
                    {
                        str = "MMobile_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MMobile_emerg_gps";
                    return str;
                }
            }
            else
            {
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MMobile_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MMobile_online_disable";
                    }
                    return str;
                }
                str = "MMobile_offline";
                if (disable != 0)
                {
                    str = "MMobile_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Same rules as GetBikeImage with the "MMotocycle" prefix. For example, an offline
        /// motorbike in alarm, not disabled, gives "MMotocycle_emerg_offline".
        /// </summary>
        private string GetMotobikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MMotocycle_online";
            if (bAlarm)
            {
                str = "MMotocycle_emerg";
                if (!bOnline)
                {
                    str = "MMotocycle_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MMotocycle_online_disable";
                    }
                    else
                    {
                        str = "MMotocycle_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MMotocycle_emerg_gps";
                    return str;
                }
            }
            else
            {
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MMotocycle_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MMotocycle_online_disable";
                    }
                    return str;
                }
                str = "MMotocycle_offline";
                if (disable != 0)
                {
                    str = "MMotocycle_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Same rules as GetBikeImage with the "MPortable" prefix. This set is also used for icon
        /// GUID "4" and for any unknown icon GUID.
        /// </summary>
        private string GetPortableImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MPortable_online";
            if (bAlarm)
            {
                str = "MPortable_emerg";
                if (!bOnline)
                {
                    str = "MPortable_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MPortable_online_disable";
                    }
                    else
                    {
                        str = "MPortable_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MPortable_emerg_gps";
                    return str;
                }
            }
            else
            {
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MPortable_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MPortable_online_disable";
                    }
                    return str;
                }
                str = "MPortable_offline";
                if (disable != 0)
                {
                    str = "MPortable_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Same rules as GetBikeImage with the "MTruck" prefix. For example, an online, disabled
        /// truck without alarm gives "MTruck_online_disable".
        /// </summary>
        private string GetTruckImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string str = "MTruck_online";
            if (bAlarm)
            {
                str = "MTruck_emerg";
                if (!bOnline)
                {
                    str = "MTruck_emerg_offline";
                }
                if (disable != 0)
                {
                    if (bOnline)
                    {
                        str = "MTruck_online_disable";
                    }
                    else
                    {
                        str = "MTruck_disable";
                    }
                }
                if (bOnline && IsOrientation)
                {
                    str = "MTruck_emerg_gps";
                    return str;
                }
            }
            else
            {
                if (bOnline)
                {
                    if (IsOrientation)
                    {
                        str = "MTruck_gps";
                    }
                    if (disable != 0)
                    {
                        str = "MTruck_online_disable";
                    }
                    return str;
                }
                str = "MTruck_offline";
                if (disable != 0)
                {
                    str = "MTruck_disable";
                }
            }
            return str;
        }

        /// <summary>
        /// Draws a stored alarm region as a polygon and, if isCenter, shows it in view. Unknown
        /// regions are ignored, as is the call when no plugin is set.
        /// </summary>
        public void AddRegionOnMap(string regionGuid, bool isCenter)
        {
            RegionInfo regionInfo = AlarmRegionList.GetInstance.GetRegionInfoByGuid(regionGuid);
            if ((regionInfo != null) && (this._pMapPlugin != null))
            {
                List<GPSPoint> gPSPoints = regionInfo.GetGPSPoints();
                string points = "";
                // Points are written as "lngplat" pairs joined by "F". For example, two corners
                // give "116.1p39.9F116.2p39.8", with each number formatted by
                // AppConfig.DoubleToString.
                foreach (GPSPoint point in gPSPoints)
                {
                    string str2 = AppConfig.GetInstance.DoubleToString(point.Longitude);
                    string str3 = AppConfig.GetInstance.DoubleToString(point.Latitude);
                    if (string.IsNullOrEmpty(points))
                    {
                        points = string.Format("{0}p{1}", str2, str3);
                    }
                    else
                    {
                        points = points + string.Format("F{0}p{1}", str2, str3);
                    }
                }
                this.Invoke(new Action(delegate
                {
                    // The stored colour is a Win32 colour value. It is converted to ARGB for the
                    // plugin, and the outline is drawn with width 2.
                    Color color = ColorTranslator.FromWin32(regionInfo.Color);
                    this._pMapPlugin.MapControl_AddRegion(points, regionInfo.RegionGUID, color.ToArgb(), 2);
                    if (isCenter)
                    {
                        this._pMapPlugin.MapControl_ShowRegion(regionInfo.RegionGUID);
                    }
                }));
            }
        }

        /// <summary>
        /// Removes a region polygon from the map by GUID on the control's thread.
        /// </summary>
        public void DeletRegionOnMap(string regionGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_DeleteRegion(regionGuid);
                }));
            }
        }

        public void CenterRegionOnMap(string regionGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_ShowRegion(regionGuid);
                }));
            }
        }

        /// <summary>
        /// Applies the region's current stored colour to its polygon and then shows the region.
        /// </summary>
        public void UpdateRegionOnMap(string regionGuid)
        {
            RegionInfo regionInfo = AlarmRegionList.GetInstance.GetRegionInfoByGuid(regionGuid);
            if ((regionInfo != null) && (this._pMapPlugin != null))
            {
                this.Invoke(new Action(delegate
                {
                    Color color = ColorTranslator.FromWin32(regionInfo.Color);
                    this._pMapPlugin.MapControl_UpdateRegionColor(regionInfo.RegionGUID, color.ToArgb());
                    this._pMapPlugin.MapControl_ShowRegion(regionInfo.RegionGUID);
                }));
            }
        }

        /// <summary>
        /// Starts polygon drawing in the given colour. _operateTool is set to DEFAULT, so the
        /// tooltip shows coordinates while drawing. The finished outline arrives as callback code
        /// 3.
        /// </summary>
        public void DrawRegionStart(int drawRegionColorValue)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_SetRegionColor(drawRegionColorValue);
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_POLYGON);
                    this._operateTool = MapPlugin.UrlOperateTool.DEFAULT;
                }));
            }
        }

        public void ChangeRegionColor(int drawRegionColorValue)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_SetRegionColor(drawRegionColorValue);
                }));
            }
        }

        /// <summary>
        /// Ends region drawing: clears the drawn graphics, returns to the default tool and resets
        /// the drawing colour to red for the next start.
        /// </summary>
        public void DrawRegionEnd()
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_CLEARGRAPH);
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DEFAULT);
                    this._pMapPlugin.MapControl_SetRegionColor(Color.Red.ToArgb());
                }));
            }
        }

        /// <summary>
        /// Draws a point of interest with the image for its type, and centres on it if isCenter.
        /// Points whose IsShow is false are not drawn.
        /// </summary>
        public void AddPointOnMap(string pointGuid, bool isCenter)
        {
            POIInfo pointInfo = PointMangerList.GetInstance.GetPointInfoByGuid(pointGuid);
            if (((this._pMapPlugin != null) && (pointInfo != null)) && pointInfo.IsShow)
            {
                this.Invoke(new Action(delegate
                {
                    string interestPointImageName = this.GetInterestPointImageName(pointInfo.POIType);
                    this._pMapPlugin.MapControl_MapAddInterestPoint(pointInfo.POIGUID, pointInfo.POIName, interestPointImageName, pointInfo.Longitude, pointInfo.Latitude);
                    if (isCenter)
                    {
                        this._pMapPlugin.MapControl_SetCenterPoint(pointInfo.Longitude, pointInfo.Latitude);
                    }
                }));
            }
        }

        public void DeletPointOnMap(string pointGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapDeleteInterestPoint(pointGuid);
                }));
            }
        }

        /// <summary>
        /// Centres the map on a stored point of interest. Unknown GUIDs are ignored.
        /// </summary>
        public void CenterPointOnMap(string pointGuid)
        {
            POIInfo pointInfo = PointMangerList.GetInstance.GetPointInfoByGuid(pointGuid);
            if ((pointInfo != null) && (this._pMapPlugin != null))
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_SetCenterPoint(pointInfo.Longitude, pointInfo.Latitude);
                }));
            }
        }

        /// <summary>
        /// Redraws a visible point of interest with its current name, type image and position, and
        /// centres the map on it.
        /// </summary>
        public void UpdatePointOnMap(string pointGuid)
        {
            POIInfo pointInfo = PointMangerList.GetInstance.GetPointInfoByGuid(pointGuid);
            if (((this._pMapPlugin != null) && (pointInfo != null)) && pointInfo.IsShow)
            {
                string pointImage = this.GetInterestPointImageName(pointInfo.POIType);
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapUpdateInterestPoint(pointInfo.POIGUID, pointInfo.POIName, pointImage, pointInfo.Longitude, pointInfo.Latitude, true);
                    this._pMapPlugin.MapControl_SetCenterPoint(pointInfo.Longitude, pointInfo.Latitude);
                }));
            }
        }

        /// <summary>
        /// Maps a point-of-interest type code to its image name. Codes 0 to 5 have their own names,
        /// and any other value falls back to "InterestPoint".
        /// </summary>
        private string GetInterestPointImageName(int pointType)
        {
            switch (pointType)
            {
                case 0:
                    return "InterestPoint";

                case 1:
                    return "WarningPoint";

                case 2:
                    return "Police";

                case 3:
                    return "Emergency";

                case 4:
                    return "FireHouse";

                case 5:
                    return "School";
            }
            return "InterestPoint";
        }

        /// <summary>
        /// Starts placing a point of interest. The type is stored for callback code 10, the preview
        /// point "PointTestImageGuid" is updated at 0,0 with false as the last argument, and
        /// DRAW_POINT is enabled. _operateTool is set to DEFAULT so coordinates are shown.
        /// </summary>
        public void DrawPointStart(string pointType)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pointType = pointType;
                    this._pMapPlugin.MapControl_MapUpdateInterestPoint("PointTestImageGuid", "", pointType, 0.0, 0.0, false);
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_POINT);
                    this._operateTool = MapPlugin.UrlOperateTool.DEFAULT;
                }));
            }
        }

        /// <summary>
        /// Ends point placement: the image type is reset, the preview point removed, the graphics
        /// cleared and the default tool restored.
        /// </summary>
        public void DrawPointEnd()
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pointType = "InterestPoint";
                    this._pMapPlugin.MapControl_MapDeleteInterestPoint("PointTestImageGuid");
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_CLEARGRAPH);
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DEFAULT);
                }));
            }
        }

        /// <summary>
        /// Draws a patrol line from its sorted locations if its IsShow is true. It is centred only
        /// when isCenter is set and the line has at least one location.
        /// </summary>
        public void AddLineOnMap(string lineGuid, bool isCenter)
        {
            LineInfo lineInfo = PatrolLineList.GetInstance.GetLineInfoByGuid(lineGuid);
            if (((this._pMapPlugin != null) && (lineInfo != null)) && lineInfo.IsShow)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_AddLine(lineInfo.LineGUID, lineInfo.LineColor, lineInfo.LineName, this.GetPatrolLocations(lineInfo));
                    if (isCenter && (lineInfo.LocationCount > 0))
                    {
                        this._pMapPlugin.MapControl_ShowPatrolLine(lineInfo.LineGUID);
                    }
                }));
            }
        }

        public void DeletLineOnMap(string lineGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapDeletePatrolLine(lineGuid);
                }));
            }
        }

        /// <summary>
        /// Updates a patrol location's name, colour, time text ("yyyy-MM-dd HH:mm:ss") and
        /// description. The position is passed as 0.0, 0.0.
        /// </summary>
        public void UpdatePatrolLocationOnMap(PatrolLocation location, string color)
        {
            if ((this._pMapPlugin != null) && (location != null))
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapUpdateLocation(location.LineGuid, location.GUID, location.PatrolLocationName, color, location.Time.ToString("yyyy-MM-dd HH:mm:ss"), location.Description, 0.0, 0.0);
                }));
            }
        }

        /// <summary>
        /// Puts the map into patrol-location drawing, logging the start and the end at level 4.
        /// Each placed location comes back as callback code 11.
        /// </summary>
        public void DrawPatrolLocationStart(string pointType)
        {
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl", 4, "DrawPatrolLocationStart_start");
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_PATROLLOCATION);
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl", 4, "DrawPatrolLocationStart_end");
                }));
            }
        }

        /// <summary>
        /// Leaves patrol-location drawing by clearing the graphics and returning to the default
        /// tool. The lineGuid argument is not read.
        /// </summary>
        public void DrawPatrolLocationEnd(string lineGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DRAW_CLEARGRAPH);
                    this._pMapPlugin.MapControl_MapOperateEvent(MapPlugin.UrlOperateTool.DEFAULT);
                }));
            }
        }

        /// <summary>
        /// Turns editing of a patrol line on or off. It is sent only when the line exists and has
        /// at least one location.
        /// </summary>
        public void EnablePatrolLineEditable(bool editable, string lineGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    LineInfo lineInfoByGuid = PatrolLineList.GetInstance.GetLineInfoByGuid(lineGuid);
                    if ((lineInfoByGuid != null) && (lineInfoByGuid.LocationCount > 0))
                    {
                        this._pMapPlugin.MapControl_EnablePatrolLineEditable(lineGuid, lineInfoByGuid.LineColor, lineInfoByGuid.LineName, this.GetPatrolLocations(lineInfoByGuid), editable);
                    }
                }));
            }
        }

        /// <summary>
        /// Passes the cancel of a location edit or add to the plugin for the given line and
        /// location.
        /// </summary>
        public void CancelUpdateLocation(string lineGuid, string locationGuid, bool isAdd, string lineColor)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_CancelUpdateLocation(lineGuid, locationGuid, isAdd, lineColor);
                }));
            }
        }

        /// <summary>
        /// Serialises a line's locations in SortLocationList order. Each entry is
        /// "guid''name''x''y&lt;&gt;", so two locations give
        /// "g1''A''116.1''39.9&lt;&gt;g2''B''116.2''39.8&lt;&gt;". Returns an empty string when the
        /// line is null or has no locations.
        /// </summary>
        private string GetPatrolLocations(LineInfo lineInfo)
        {
            if ((lineInfo != null) && (lineInfo.LocationCount > 0))
            {
                StringBuilder builder = new StringBuilder("");
                foreach (string str in lineInfo.SortLocationList)
                {
                    PatrolLocation patrolLocationByGuid = lineInfo.GetPatrolLocationByGuid(str);
                    // A GUID in the sort list with no stored location is logged at level 3 and
                    // skipped. A location whose coordinates do not split into exactly two parts is
                    // skipped without a log.
                    if (patrolLocationByGuid == null)
                    {
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("GPSPlugin.UCMapControl.GetPatrolLocations", 3, "数据不一致！");
                        continue;
                    }
                    char[] separator = new char[] { ',' };
                    string[] strArray2 = patrolLocationByGuid.Coordinates.Split(separator);
                    if (strArray2.Length == 2)
                    {
                        builder.Append(patrolLocationByGuid.GUID);
                        builder.Append("''");
                        builder.Append(patrolLocationByGuid.PatrolLocationName);
                        builder.Append("''");
                        builder.Append(strArray2[0]);
                        builder.Append("''");
                        builder.Append(strArray2[1]);
                        builder.Append("<>");
                    }
                }
                return builder.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Brings a patrol line into view by GUID on the control's thread.
        /// </summary>
        public void CenterLineOnMap(string lineGuid)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_ShowPatrolLine(lineGuid);
                }));
            }
        }

        /// <summary>
        /// Recolours a patrol line on the map by GUID, using the colour text given.
        /// </summary>
        public void UpdatePatrolLineColor(string lineGuid, string lineColor)
        {
            if (this._pMapPlugin != null)
            {
                this.Invoke(new Action(delegate
                {
                    this._pMapPlugin.MapControl_UpdatePatrolLineColor(lineGuid, lineColor);
                }));
            }
        }

        /// <summary>
        /// Replaces a master device's point. The old point is always deleted first, and a new one
        /// is added unless isDelete is set or either coordinate is 0. The icon comes from
        /// MasterImagePng.
        /// </summary>
        public void MasterChangeOnMap(string masterGuid, bool isDelete, string masterName = "", MasterType masterType = 0, int online = 1, double longitude = 0.0, double latitude = 0.0)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    if (this._pMapPlugin != null)
                    {
                        this._pMapPlugin.MapControl_MapDeletePoint(masterGuid);
                        if (((!isDelete && (longitude != 0.0)) && (latitude != 0.0)) && (this._pMapPlugin != null))
                        {
                            string masterPng = this.MasterImagePng(masterType, online);
                            this._pMapPlugin.MapControl_MapAddPoint(masterGuid, masterName, masterPng, longitude, latitude);
                        }
                    }
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// An analog master uses the MRA icons and a repeater the Repeater icons. Every other
        /// type uses MRD. Only an online value of exactly 1 counts as online.
        /// </summary>
        private string MasterImagePng(MasterType pMasterType, int online)
        {
            MasterType type = pMasterType;
            if (type == MasterType.AnalogMaster)
            {
                if (online != 1)
                {
                    return "MRA_offline";
                }
                return "MRA_online";
            }
            if (type != MasterType.Repeater)
            {
                if (online != 1)
                {
                    return "MRD_offline";
                }
                return "MRD_online";
            }
            if (online != 1)
            {
                return "Repeater_offline";
            }
            return "Repeater_online";
        }

        /// <summary>
        /// Relabels the tab strip, both tool bars and the context menu in one Invoke after the UI
        /// language changes.
        /// </summary>
        public void LanguageChange()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    this._mapObjectsTabs.LanguageChange();
                    this._mapTool.LanguageChange();
                    this._mapToolOut.LanguageChange();
                    this._gpsMenuStrip.LanguageChange();
                }));
            }
            catch (Exception exception)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "LanguageChange", 0, exception.Message + exception.StackTrace);
            }
        }
    }
}

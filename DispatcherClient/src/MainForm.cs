using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ComPlugin;
using ControlFactroy;
using MapContainer;
using MessageCenter;
using MsgBox;

namespace DispatcherClient
{
    /// <summary>
    /// The main window: the menu and tab row, the sound strip, and the shared panels (left,
    /// centre, bottom, active) into which the plug-ins put their views.
    /// </summary>
    public class MainForm : Form, IMessageProcess
    {
        /// <summary>
        /// The map plug-ins: map name, full type name (in the assembly of the namespace's name) and
        /// the parameters its MapControl_SetParameter reads.
        /// </summary>
        private static readonly string[][] MapTypes =
        {
            new[] { "AMap", "AMapPlugin.AMapPlugin", "CityName" },
            new[] { "GoogleMapLocal", "GoogleMapLocalPlugin.GoogleMapLocalPlugin", "GoogleLocalMapPath", "GoogleLocalCityName" },
            new[] { "MapX", "MapXPlugin.MapXPlugin", "MapPath" },
            new[] { "OpenStreetMap", "OpenStreetMapPlugin.OpenStreetMapPlugin", "OpenStreetMapPath" },
        };

        private const int LeftWidth = 282;

        private List<IComPlugin> _plugins = new List<IComPlugin>();
        private List<MyButton> _tabs = new List<MyButton>();
        private IComPlugin _currentPlugin;
        /// <summary>
        /// Keyed by alarm GUID: at most one bar per alarm.
        /// </summary>
        private Dictionary<string, FrmEmgAlarm> _emgAlarmBars = new Dictionary<string, FrmEmgAlarm>();
        /// <summary>
        /// Starts at the full width until the left view reports a fold.
        /// </summary>
        private int _leftFoldWidth = LeftWidth;
        // the event log's height in the bottom panel (the History Track tab sets its own there)
        private int _logHeight = 200;

        private MenuPanel _menuPanel = new MenuPanel();
        private MyButton _btnMenu = new MyButton();
        private Panel _pnlLeft = new Panel();
        private Panel _pnlRight = new Panel();
        private Panel _pnlCenter = new Panel();
        private Panel _pnlBottom = new Panel();
        private UCActivePanel _pnlActive = new UCActivePanel();
        private UCSoundAdjustor _soundAdjustor = new UCSoundAdjustor();
        private MainMenuStrip _mainMenuStrip = new MainMenuStrip();
        private MediaPlayerFacade _mediaPlayerFacade = new MediaPlayerFacade();
        private MainFormBusinessCenter _mainFormBusinessCenter;
        /// <summary>
        /// Starts unset. Only "Logout Response" sets it.
        /// </summary>
        private ManualResetEvent _logoutResponse = new ManualResetEvent(false);
        private string className = "DispatcherClient.MainForm.";

        public MainForm()
        {
            InitializeComponent();
            _mainFormBusinessCenter = new MainFormBusinessCenter(this);

            RegisterMaps();
            foreach (KeyValuePair<string, string> language in AppConfig.GetInstance.GetLanguageList())
            {
                _mainMenuStrip.AppendLanguage(language.Key, language.Value);
            }
            _mainMenuStrip.SetSelectedLanguageStatus();
            _mainMenuStrip.OnClickMainMenuFunction += new Action<ClickMainMenuStrip, string>(_mainMenuStrip_OnClickMainMenuFunction);
            _soundAdjustor.OnCallMuteEvent += new Action<bool>(_soundAdjustor_OnCallMuteEvent);

            // The plug-ins' notices during their start (an open emergency alarm) come here
            // through BeginInvoke, which needs the handle.
            CreateHandle();
            CreatePlugins();
            // OrderBy is stable, so plug-ins with the same SortNum keep their CreatePlugins order.
            // A SortNum below 0 gets no panels, 0 gets panels but no tab, and above 0 gets both.
            _plugins = _plugins.OrderBy(p => p.SortNum).ToList();
            foreach (IComPlugin plugin in _plugins.Where(p => p.SortNum >= 0))
            {
                plugin.CreateMainView(_pnlCenter);
                plugin.CreateLeftView(_pnlLeft);
                plugin.CreateBottomView(_pnlBottom);
                plugin.CreateActiveView(_pnlActive);
            }
            // Runs only after every plug-in has built its views, and for all plug-ins, including
            // those without panels.
            foreach (IComPlugin plugin in _plugins)
            {
                plugin.OnInitFunction();
            }
            foreach (IComPlugin plugin in _plugins.Where(p => p.SortNum > 0))
            {
                AddTab(plugin);
            }
            // With no tabbed plug-in this is null, and ShowPlugin returns without doing anything.
            ShowPlugin(_plugins.FirstOrDefault(p => p.SortNum > 0));
        }

        /// <summary>
        /// The plug-ins of this build, one line each: the class, the key LicenseInfo knows it by
        /// where that is not the class name, and for the plug-ins that the GPS view hosts, their
        /// place in PluginContainer (they get no panels), e.g.
        /// Plugin&lt;POIPlugin.POIPlugin&gt;(null, p =&gt; PluginContainer.GetInstance.POIPluginObject = p);
        /// </summary>
        private void CreatePlugins()
        {
            Plugin<AdminSetPlugin.SettingPlugin>();
            Plugin<AirConfigPlugin.AirConfigPlugin>("AirConfig");
            Plugin<AlarmPlugin.AlarmPlugin>();
            Plugin<AlarmRegionPlugin.AlarmRegionPlugin>(null, p => PluginContainer.GetInstance.AlarmRegionObject = p);
            Plugin<POIPlugin.POIPlugin>(null, p => PluginContainer.GetInstance.POIPluginObject = p);
            Plugin<LogEventPlugin.LogEventPlugin>();
            Plugin<ReportingPlugin.ReportingPlugin>();
            Plugin<DispatchPlugin.DispatchPlugin>();
            Plugin<GPSPlugin.GPSPlugin>();
            Plugin<HistoryTrackPlugin.HistoryTrackPlugin>();
            Plugin<MessagePlugin.MessagePlugin>();
            Plugin<SpeedAlarmPlugin.SpeedAlarmPlugin>("OverSpeedAlarm");
            Plugin<TelemetryPlugin.TelemetryPlugin>("Telemetry");
            Plugin<WakeUpPlugin.WakeUpPlugin>();
        }

        /// <summary>
        /// Creates the plug-in only where the licence has it (LogEventPlugin, SettingPlugin and
        /// POIPlugin need none).
        /// </summary>
        private void Plugin<T>(string licenseKey = null, Action<T> handOver = null) where T : IComPlugin, new()
        {
            // Without a key, the licence is looked up by the class name.
            if (LicenseInfo.GetIntance.IsExistPlugin(licenseKey ?? typeof(T).Name))
            {
                T plugin = new T();
                if (handOver != null)
                {
                    // The hand-over happens before the plug-in joins the list, so PluginContainer
                    // holds it before any view or init call.
                    handOver(plugin);
                }
                _plugins.Add(plugin);
            }
        }

        /// <summary>
        /// The AddRange order sets the docking. The last control docks first, so the sound strip is
        /// topmost with the active panel below it, the bottom panel docks next, and the centre
        /// panel, at index 0, fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            Text = GlobalFunction.GetInstance.GetLanguageName("Main_Title");
            Name = "MainForm";
            BackColor = Color.FromArgb(26, 29, 41);
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 768);
            WindowState = FormWindowState.Maximized;

            _btnMenu.Name = "btnMenu";
            _btnMenu.Text = GlobalFunction.GetInstance.GetLanguageName("Main_Menu");
            _btnMenu.Font = AppConfig.GetInstance.LittleFontRegular;
            _btnMenu.ForeColor = Color.White;
            _btnMenu.Dock = DockStyle.Left;
            _btnMenu.Width = 80;
            _btnMenu.Click += (s, e) => _mainMenuStrip.ShowMenu(_btnMenu.PointToScreen(new Point(0, _btnMenu.Height)));
            _menuPanel.Dock = DockStyle.Top;
            _menuPanel.Controls.Add(_btnMenu);

            _pnlLeft.Name = "pnlLeft";
            _pnlLeft.Dock = DockStyle.Left;
            _pnlLeft.Width = LeftWidth;
            _pnlCenter.Name = "pnlCenter";
            _pnlCenter.Dock = DockStyle.Fill;
            _pnlBottom.Name = "pnlBottom";
            _pnlBottom.Dock = DockStyle.Bottom;
            _pnlBottom.Height = _logHeight;
            _pnlActive.Name = "pnlActive";
            _pnlActive.Dock = DockStyle.Top;
            _pnlActive.Height = 33;
            _soundAdjustor.Dock = DockStyle.Top;
            _soundAdjustor.Height = 32;
            _pnlRight.Dock = DockStyle.Fill;
            _pnlRight.Controls.AddRange(new Control[] { _pnlCenter, _pnlBottom, _pnlActive, _soundAdjustor });

            Controls.AddRange(new Control[] { _pnlRight, _pnlLeft, _menuPanel });
        }

        /// <summary>
        /// Registers each map plug-in whose assembly is beside the exe, by name and full type name,
        /// with its parameters read from the config (keys named after the parameter), and makes
        /// OpenStreetMap the current map.
        /// </summary>
        private void RegisterMaps()
        {
            MapTypeContainer container = MapTypeContainer.GetInstance;
            foreach (string[] map in MapTypes)
            {
                string fullName = map[1];
                // The assembly name is the type name up to its first dot, e.g.
                // "AMapPlugin.AMapPlugin" gives AMapPlugin.dll. Every MapTypes entry needs that
                // dot.
                string file = Path.Combine(Application.StartupPath, fullName.Substring(0, fullName.IndexOf('.')) + ".dll");
                if (!File.Exists(file))
                {
                    continue;
                }
                container.AddMapType(fullName, Assembly.LoadFrom(file));
                container.AddMapNameToFullName(map[0], fullName);
                MapParameter parameter = new MapParameter();
                parameter.mapPluginName = map[0];
                foreach (string name in map.Skip(2))
                {
                    Parameter p = new Parameter();
                    p.ParameterName = name;
                    p.Value = AppConfig.GetInstance.GetConfigString(name);
                    parameter.parameters.Add(p);
                }
                // Kept equal to the number of parameters added above.
                parameter.parameterCount = parameter.parameters.Count;
                container.AddMapParameter(map[0], AppConfig.GetInstance.Serialize(parameter));
                _mainMenuStrip.AppendMap(map[0], map[0]);
                // OpenStreetMap becomes current only if its dll was found. Otherwise this method
                // leaves CurrentMapName as it was.
                if (map[0] == "OpenStreetMap")
                {
                    container.CurrentMapName = map[0];
                }
            }
            _mainMenuStrip.SetSelectedMapStatus();
        }

        private void AddTab(IComPlugin plugin)
        {
            MyButton tab = new MyButton();
            tab.Name = "tab" + plugin.GetPluginName;
            tab.Tag = plugin;
            tab.Text = plugin.GetPluginText;
            tab.Font = AppConfig.GetInstance.LittleFontRegular;
            tab.ForeColor = Color.White;
            tab.BackgroundImageLayout = ImageLayout.Stretch;
            tab.BackNormalImage = plugin.PluginImage;
            tab.BackMouseOnImage = plugin.PluginImageMoveOn;
            tab.BackMouseDownImage = plugin.PluginImageSelect;
            tab.Dock = DockStyle.Left;
            tab.Width = 110;
            // The lambda captures this plug-in, so each tab shows its own plug-in.
            tab.Click += (s, e) => ShowPlugin(plugin);
            _tabs.Add(tab);
            _menuPanel.Controls.Add(tab);
            // Left-docked controls are laid out from the back of the z-order. Bringing each new
            // tab to the front places it to the right of the menu button and the earlier tabs, so
            // tabs run in SortNum order.
            tab.BringToFront();
        }

        /// <summary>
        /// Shows the plug-in's views in the shared panels and tells the others which one is current.
        /// </summary>
        private void ShowPlugin(IComPlugin plugin)
        {
            if (plugin == null)
            {
                return;
            }
            _currentPlugin = plugin;
            foreach (MyButton tab in _tabs)
            {
                IComPlugin p = (IComPlugin)tab.Tag;
                tab.BackgroundImage = p == plugin ? p.PluginImageSelect : p.PluginImage;
            }
            // The History Track tab sets its own bottom height. Every other tab gets back the
            // stored log height.
            if (!(plugin is HistoryTrackPlugin.HistoryTrackPlugin))
            {
                _pnlBottom.Height = _logHeight;
            }
            // A force-fold plug-in always shows the full left width. The others use the last width
            // the left view reported.
            _pnlLeft.Width = plugin.IsForceFold ? LeftWidth : _leftFoldWidth;
            plugin.OnShowMainView();
            plugin.OnShowLeftView(_leftFoldWidth);
            plugin.OnShowBottomView();
            _pnlBottom.Visible = !plugin.RightBottomCollapsed;
            plugin.OnBringToFront();

            SendMessageBusinessData data = new SendMessageBusinessData();
            data.CurrentPluginName = plugin.GetPluginName;
            // Every plug-in learns which one is now current.
            SendBusinessData(data, "CurrentPluginEvent");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sent once the window is first shown, after all plug-ins have been initialised in the
            // constructor.
            SendBusinessData(new MainInitSuccessBusinessData(), "MainInitSuccess");
        }

        /// <summary>
        /// Every business item reaches here on a worker thread; those meant for the main window go
        /// on to the UI thread.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            switch (message.CommandName)
            {
                case "SwitchPlugin":
                case "MainLeftViewFold":
                case "ActiveHeightChange":
                case "LogEventViewFold":
                case "KickOut":
                case "ConfigSetSaveSuccess":
                case "PlayCallErrorMusic":
                case "PlayCallSuccessMusic":
                case "PlayReceivePrivateCallSuccessMusic":
                case "EmgAlarmNotice":
                case "StartPlayEmgVoice":
                    try
                    {
                        // BeginInvoke throws once the window handle is gone (after closing). The
                        // notice is then dropped instead of ending the worker thread.
                        BeginInvoke(new Action<SegMessage>(OnMainFormMessage), message);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    break;
                case "Logout Response":
                    // Set here on the worker thread, not through BeginInvoke, because the UI
                    // thread is blocked in OnFormClosed waiting on this event.
                    _logoutResponse.Set();
                    break;
            }
        }

        private void OnMainFormMessage(SegMessage message)
        {
            switch (message.CommandName)
            {
                case "SwitchPlugin":
                    // A SortNum that matches no plug-in gives null, which ShowPlugin ignores.
                    int sortNum = ((SwitchPluginBusinessData)message.Message).pluginSortNum;
                    ShowPlugin(_plugins.FirstOrDefault(p => p.SortNum == sortNum));
                    break;
                case "MainLeftViewFold":
                    _leftFoldWidth = ((MainLeftViewFoldBusinessData)message.Message).Width;
                    // With a force-fold plug-in current, the width is only stored and is applied
                    // when another plug-in is shown.
                    if (_currentPlugin == null || !_currentPlugin.IsForceFold)
                    {
                        _pnlLeft.Width = _leftFoldWidth;
                    }
                    break;
                case "ActiveHeightChange":
                    _pnlActive.Height = ((ActiveHeightChangeBusinessData)message.Message).Height;
                    break;
                case "LogEventViewFold":
                    LogEventViewFoldBusinessData fold = (LogEventViewFoldBusinessData)message.Message;
                    // Notices marked IsMain leave the bottom panel alone.
                    if (!fold.IsMain)
                    {
                        _pnlBottom.Height = fold.Height;
                        // A height set while History Track is current is not kept as the log
                        // height.
                        if (!(_currentPlugin is HistoryTrackPlugin.HistoryTrackPlugin))
                        {
                            _logHeight = fold.Height;
                        }
                    }
                    break;
                case "KickOut":
                    KickOutBusinessData kickOut = (KickOutBusinessData)message.Message;
                    MyMessageBox.Show(string.Format(GlobalFunction.GetInstance.GetLanguageName("Main_KickOut"), kickOut.Reason),
                        GlobalFunction.GetInstance.GetLanguageName("MessageBox_Info"), MsgBoxButtons.OK, MsgBoxIcon.Warning);
                    // Closing runs OnFormClosed, which logs out.
                    Close();
                    break;
                case "ConfigSetSaveSuccess":
                    // This notice carries a MainInitSuccessBusinessData, whose ShowText is the
                    // message shown.
                    MyMessageBox.Show(((MainInitSuccessBusinessData)message.Message).ShowText,
                        GlobalFunction.GetInstance.GetLanguageName("MessageBox_Info"), MsgBoxButtons.OK, MsgBoxIcon.Information);
                    break;
                case "PlayCallErrorMusic":
                    _mediaPlayerFacade.PlayCallErrorMusic(this);
                    break;
                case "PlayCallSuccessMusic":
                    _mediaPlayerFacade.PlayCallSuccessMusic(this);
                    break;
                case "PlayReceivePrivateCallSuccessMusic":
                    _mediaPlayerFacade.PlayReceivePrivateCallSuccessMusic(this);
                    break;
                case "EmgAlarmNotice":
                    EmgAlarmNotice((AlarmPluginBusinessData)message.Message);
                    break;
                case "StartPlayEmgVoice":
                    _mediaPlayerFacade.PlayEmergencyMusic(this);
                    break;
            }
        }

        /// <summary>
        /// The alarm plug-in's notice of an emergency alarm, which carries only its GUID (the alarm
        /// itself is in EmgAlarmList): IsShow "1" (state "1") a new open alarm, whose bar is shown;
        /// "0" with state "4" taken, "0" with "0" ended, its bar closed. Taken or ended, the alarm
        /// sound stops, as the plug-in stops repeating it.
        /// </summary>
        private void EmgAlarmNotice(AlarmPluginBusinessData notice)
        {
            FrmEmgAlarm bar;
            _emgAlarmBars.TryGetValue(notice.EmgGUID, out bar);
            EmgAlarmInfo alarm;
            EmgAlarmList.GetIntance.GetEmgAlarmList().TryGetValue(notice.EmgGUID, out alarm);
            if (notice.IsShow == "1")
            {
                // A notice for an alarm that already has a bar, or whose GUID is not in
                // EmgAlarmList, shows nothing.
                if (bar == null && alarm != null)
                {
                    // the taker: the list's Locker, or UnLocker where the plug-in has recorded a lock
                    bar = new FrmEmgAlarm(alarm.EmgState, alarm.RadioID, alarm.RadioAlias, 647, alarm.AlarmDatetime,
                        string.IsNullOrEmpty(alarm.UnLocker) ? alarm.Locker : alarm.UnLocker);
                    bar.Tag = notice.EmgGUID;
                    bar.StartPosition = FormStartPosition.Manual;
                    // Added before stacking, so the new bar gets its place along with the others.
                    _emgAlarmBars.Add(notice.EmgGUID, bar);
                    StackEmgAlarmBars();
                    bar.Show(this);
                }
                return;
            }
            // The sound stops on every taken or ended notice, even when no bar is open.
            _mediaPlayerFacade.StopEmergencyMusic();
            if (bar == null)
            {
                return;
            }
            if (notice.EmgState == "4")
            {
                // A taken alarm keeps its bar, which now shows state "4" and the UnLocker.
                bar.SetAlarmState("4", alarm == null ? string.Empty : alarm.UnLocker);
            }
            else
            {
                // Removed before restacking, so the remaining bars close the gap.
                _emgAlarmBars.Remove(notice.EmgGUID);
                bar.Close();
                StackEmgAlarmBars();
            }
        }

        /// <summary>The alarm bars one below the other, centred near the top of the window.</summary>
        private void StackEmgAlarmBars()
        {
            // Left, Top and Width are the window's screen position and size, which the owned bars
            // (Manual start position) use directly. E.g. Left 0, Width 1024 and a bar 600 wide
            // give x = 212, with the first bar 60 px below the window's top.
            int top = Top + 60;
            foreach (FrmEmgAlarm bar in _emgAlarmBars.Values)
            {
                bar.Location = new Point(Left + (Width - bar.Width) / 2, top);
                // Each bar goes directly below the previous one, in the dictionary's enumeration
                // order.
                top += bar.Height;
            }
        }

        private void _mainMenuStrip_OnClickMainMenuFunction(ClickMainMenuStrip item, string name)
        {
            switch (item)
            {
                case ClickMainMenuStrip.Language:
                    AppConfig.GetInstance.SetCurrentLanguage(name);
                    // The font follows the language just set, before the menu and captions are
                    // refreshed.
                    AppConfig.GetInstance.SetSystemFont();
                    _mainMenuStrip.SetLanguageChange();
                    _mainMenuStrip.SetSelectedLanguageStatus();
                    Text = GlobalFunction.GetInstance.GetLanguageName("Main_Title");
                    _btnMenu.Text = GlobalFunction.GetInstance.GetLanguageName("Main_Menu");
                    foreach (MyButton tab in _tabs)
                    {
                        tab.Text = ((IComPlugin)tab.Tag).GetPluginText;
                    }
                    // The plug-ins are told only after the main window's own texts are updated.
                    SendBusinessData(new LanguageChange(), "LanguageChange");
                    break;
                case ClickMainMenuStrip.Map:
                    MapTypeContainer.GetInstance.CurrentMapName = name;
                    _mainMenuStrip.SetSelectedMapStatus();
                    GPSSwitchMapBusinessData map = new GPSSwitchMapBusinessData();
                    map.mapName = name;
                    SendBusinessData(map, "GPSSwitchMap");
                    break;
                case ClickMainMenuStrip.Setting:
                    // Without a SettingPlugin in the list this is null, and nothing changes.
                    ShowPlugin(_plugins.OfType<AdminSetPlugin.SettingPlugin>().FirstOrDefault());
                    break;
                case ClickMainMenuStrip.ChangePsw:
                    new ManagePwdFrm().ShowDialog(this);
                    break;
                case ClickMainMenuStrip.ChangeCallID:
                    new ManageCallIDFrm().ShowDialog(this);
                    break;
                case ClickMainMenuStrip.About:
                    MyMessageBox.Show(GlobalFunction.GetInstance.GetLanguageName("Main_Title") + " " + Application.ProductVersion,
                        GlobalFunction.GetInstance.GetLanguageName("MainMenuStrip_About"), MsgBoxButtons.OK, MsgBoxIcon.Information);
                    break;
                case ClickMainMenuStrip.ReLogin:
                    // Close runs OnFormClosed, including the logout and its wait of up to 3 s,
                    // before the new process is started.
                    AppConfig.GetInstance.SetAppConfigValue("IsLogout", "1");
                    Close();
                    Process.Start(Application.ExecutablePath);
                    break;
                case ClickMainMenuStrip.Exit:
                    if (MyMessageBox.Show(GlobalFunction.GetInstance.GetLanguageName("Main_ExitContent"),
                        GlobalFunction.GetInstance.GetLanguageName("MessageBox_Info"), MsgBoxButtons.OKCancel, MsgBoxIcon.Warning) == MsgBoxDialogResult.OK)
                    {
                        Close();
                    }
                    break;
            }
        }

        private void _soundAdjustor_OnCallMuteEvent(bool isMute)
        {
            MainMuteCallPanelBusiness data = new MainMuteCallPanelBusiness();
            data.IsMute = isMute;
            SendBusinessData(data, "MainMuteCallPanel");
        }

        private void SendBusinessData(BusinessData data, string commandName)
        {
            data.SetCommandName(commandName);
            data.SetCommandGUID(GlobalCommandName.GUID);
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data);
        }

        /// <summary>
        /// Logs out and lets the process end: the business center's threads are foreground threads.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            BusinessCenter.BusinessCenter businessCenter = BusinessCenter.BusinessCenter.GetInstance;
            LogoutData logout = new LogoutData();
            logout.SetCommandName("Logout");
            logout.SetCommandGUID(GlobalCommandName.GUID);
            logout.UserName = AppConfig.GetInstance.UserName;
            // The Logout goes out before anything is disposed.
            businessCenter.SendBusinessData(logout, 0);
            // the sockets close below: the Logout is sent on a pool thread, let it reach the server
            _logoutResponse.WaitOne(3000);
            _mainFormBusinessCenter.DisposeMainFormBusinessCenter();
            // An audio failure is only logged, so the business center is still disposed.
            try
            {
                AudioControlLib.VolumCtrl_Destory();
                AudioControlLib.VOIP_Stop();
            }
            catch (Exception ex)
            {
                businessCenter.GetWriteLogFileContent(className + "OnFormClosed", LogTypes.Error, ex.Message);
            }
            // Kept last, because the log write above still goes through the business center.
            businessCenter.DisposeBusinessCenter();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// The right-click menu of the resource trees. SetEquipmentObject shows the items that apply
    /// to the chosen radio, talk group or master, enabled as its state allows; a click is raised
    /// as OnClickMenuFunction, and a telemetry item as OnClickTelemetryCommand (true: read the
    /// radio's status, false: send the chosen control).
    /// </summary>
    public class TreeViewToolStrip
    {
        #region 字段

        private ContextMenuStrip TreeViewMenuStrip = new ContextMenuStrip();

        /// <summary>
        /// One item per choice, in menu order, with its language key.
        /// </summary>
        private Dictionary<ClickMenuType, ToolStripMenuItem> _menuItems = new Dictionary<ClickMenuType, ToolStripMenuItem>();

        private ToolStripMenuItem TSMI_Telemetry = new ToolStripMenuItem();

        private string className = "DispatchPlugin.TreeViewToolStrip.";

        #endregion

        public event Action<ClickMenuType> OnClickMenuFunction;

        public event Action<bool, TelemetryVIO> OnClickTelemetryCommand;

        public TreeViewToolStrip()
        {
            TreeViewMenuStrip.Name = "TreeViewMenuStrip";
            TreeViewMenuStrip.Font = AppConfig.GetInstance.LittleFontRegular;
            AddItem(ClickMenuType.CHECKONLINE, "ToolStripMenu_CheckOnline");
            AddItem(ClickMenuType.UNITCALL, "ToolStripMenu_Call");
            AddItem(ClickMenuType.DispatcherCall, "ToolStripMenu_AddToTalkMaster");
            AddItem(ClickMenuType.ALERTCALL, "ToolStripMenu_AlertCall");
            AddItem(ClickMenuType.MONITOR, "ToolStripMenu_Monitor");
            AddItem(ClickMenuType.ShortMessage, "ToolStripMenu_ShortMessage");
            AddItem(ClickMenuType.MuteIN, "ToolStripMenu_MuteIn");
            AddItem(ClickMenuType.MuteOUT, "ToolStripMenu_MuteOut");
            AddItem(ClickMenuType.WakeUp, "ToolStripMenu_WakeUp");
            AddItem(ClickMenuType.Disable, "ToolStripMenu_Disable");
            AddItem(ClickMenuType.QueryLocation, "ToolStripMenu_QueryLocation");
            AddItem(ClickMenuType.TrackingStart, "ToolStripMenu_TrackingStart");
            AddItem(ClickMenuType.TrackingStop, "ToolStripMenu_TrackingStop");
            AddItem(ClickMenuType.TrackingReset, "ToolStripMenu_TrackingReset");
            AddItem(ClickMenuType.TrackingHistory, "ToolStripMenu_TrackingHistory");
            AddItem(ClickMenuType.ShowOnMap, "ToolStripMenu_ShowOnMap");
            AddItem(ClickMenuType.UnShowOnMap, "ToolStripMenu_UnShowOnMap");
            AddItem(ClickMenuType.ShowOnMapCenter, "ToolStripMenu_ShowOnMapCenter");
            AddItem(ClickMenuType.AirConfig, "ToolStripMenu_AirConfig");
            AddItem(ClickMenuType.StandAloneWork, "ToolStripMenu_StandAloneWork");
            AddItem(ClickMenuType.MasterCommand, "ToolStripMenu_CancelCommand");
            TSMI_Telemetry.Name = "ToolStripMenu_Telemetry";
            TSMI_Telemetry.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_Telemetry");
            TSMI_Telemetry.Font = AppConfig.GetInstance.LittleFontRegular;
            TreeViewMenuStrip.Items.Add(TSMI_Telemetry);
        }

        private void AddItem(ClickMenuType menuType, string languageKey)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = languageKey;
            item.Text = GlobalDispatch.GetInstance.GetLanguageName(languageKey);
            item.Font = AppConfig.GetInstance.LittleFontRegular;
            item.Click += delegate(object sender, EventArgs e)
            {
                if (OnClickMenuFunction != null)
                {
                    OnClickMenuFunction(menuType);
                }
            };
            _menuItems.Add(menuType, item);
            TreeViewMenuStrip.Items.Add(item);
        }

        /// <summary>
        /// Shows exactly the given items, with the enabled state given per item.
        /// </summary>
        private void ShowItems(Dictionary<ClickMenuType, bool> shownItems)
        {
            foreach (KeyValuePair<ClickMenuType, ToolStripMenuItem> pair in _menuItems)
            {
                bool isShown = shownItems.ContainsKey(pair.Key);
                pair.Value.Visible = isShown;
                pair.Value.Enabled = isShown && shownItems[pair.Key];
            }
        }

        /// <summary>
        /// GPS items need a radio with GPS, the "GPS" permission and the GPS plug-in, as the
        /// tree's map and tracking icons do.
        /// </summary>
        private static bool IsGPSEnabled(bool hasGps)
        {
            return hasGps && EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("GPS")
                && LicenseInfo.GetIntance.IsExistPlugin("GPSPlugin");
        }

        /// <summary>
        /// The radio menu. A busy radio (waiting on a command) offers only what needs no radio
        /// answer, plus cancelling that command; an offline radio offers the check and the map.
        /// </summary>
        public void SetEquipmentObject(IDMRRadio radio)
        {
            try
            {
                bool online = radio.GetStatus("Online") == 1;
                bool free = online && !radio.IsBusy;
                bool disabled = radio.GetStatus("Disable") != 0;
                Dictionary<ClickMenuType, bool> items = new Dictionary<ClickMenuType, bool>();
                items[ClickMenuType.CHECKONLINE] = !radio.IsBusy;
                items[ClickMenuType.UNITCALL] = free && !disabled;
                items[ClickMenuType.ALERTCALL] = free;
                items[ClickMenuType.MONITOR] = free;
                items[ClickMenuType.ShortMessage] = true;
                items[disabled ? ClickMenuType.WakeUp : ClickMenuType.Disable] = free;
                if (IsGPSEnabled(radio.GetHasGps()))
                {
                    items[ClickMenuType.QueryLocation] = free;
                    items[radio.IsTracking ? ClickMenuType.TrackingStop : ClickMenuType.TrackingStart] = free;
                    items[ClickMenuType.TrackingReset] = free;
                    items[ClickMenuType.TrackingHistory] = true;
                    items[radio.IsOnShowMap ? ClickMenuType.UnShowOnMap : ClickMenuType.ShowOnMap] = true;
                    items[ClickMenuType.ShowOnMapCenter] = true;
                }
                items[ClickMenuType.AirConfig] = free;
                items[ClickMenuType.StandAloneWork] = free;
                if (radio.IsBusy)
                {
                    items[ClickMenuType.MasterCommand] = true;
                }
                ShowItems(items);
                SetTelemetryItems(radio, free);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetEquipmentObject", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The talk-group menu: call, message, mute in or out (by the mute group list), and show
        /// on or hide from the map.
        /// </summary>
        public void SetEquipmentObject(IDMRGroup group)
        {
            string groupID = group.GetRadioID().ToString();
            bool isMute = EquipmentList.GetIntance.GetMuteGroupList().Values
                .Any(muteGroup => muteGroup.GetGroups().ToString().Split(',').Contains(groupID));
            Dictionary<ClickMenuType, bool> items = new Dictionary<ClickMenuType, bool>();
            items[ClickMenuType.UNITCALL] = true;
            items[ClickMenuType.ShortMessage] = true;
            items[isMute ? ClickMenuType.MuteOUT : ClickMenuType.MuteIN] = true;
            if (IsGPSEnabled(group.HasGps))
            {
                items[group.IsOnShowMap ? ClickMenuType.UnShowOnMap : ClickMenuType.ShowOnMap] = true;
            }
            ShowItems(items);
            TSMI_Telemetry.Visible = false;
        }

        /// <summary>
        /// The master menu: call, add its panel to the dispatch view, and wake up a radio through
        /// it; all need the master online.
        /// </summary>
        public void SetEquipmentObject(IDMRMaster master)
        {
            bool online = master.GetStatus("Online") == 1;
            Dictionary<ClickMenuType, bool> items = new Dictionary<ClickMenuType, bool>();
            items[ClickMenuType.UNITCALL] = online && !master.IsBusy;
            items[ClickMenuType.DispatcherCall] = true;
            items[ClickMenuType.WakeUp] = online;
            ShowItems(items);
            TSMI_Telemetry.Visible = false;
        }

        /// <summary>
        /// Telemetry for radios with it: reading the status, and per enabled VIO port the
        /// controls assigned to it.
        /// </summary>
        private void SetTelemetryItems(IDMRRadio radio, bool free)
        {
            TSMI_Telemetry.DropDownItems.Clear();
            TSMI_Telemetry.Visible = radio.GetHasTms();
            TSMI_Telemetry.Enabled = free;
            // Visible reads false while the menu itself is not shown, as it is not here yet.
            if (!radio.GetHasTms())
            {
                return;
            }
            ToolStripMenuItem statusItem = new ToolStripMenuItem(GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_TelemetryStatus"));
            statusItem.Click += delegate(object sender, EventArgs e) { RaiseTelemetryCommand(true, null); };
            TSMI_Telemetry.DropDownItems.Add(statusItem);
            Dictionary<string, ITelemetry> telemetryList = TelemetryList.GetIntance.GetTelemetryList();
            foreach (VIOTelemetry vio in radio.VIOList.Values)
            {
                if (!vio.Enable || vio.TelemetryGuidList == null)
                {
                    continue;
                }
                ToolStripMenuItem vioItem = new ToolStripMenuItem(vio.Alias);
                foreach (string telemetryGuid in vio.TelemetryGuidList)
                {
                    ITelemetry telemetry;
                    if (telemetryList.TryGetValue(telemetryGuid, out telemetry))
                    {
                        TelemetryVIO telemetryVIO = new TelemetryVIO(telemetry, vio.VIO);
                        ToolStripMenuItem item = new ToolStripMenuItem(telemetry.Description);
                        item.Click += delegate(object sender, EventArgs e) { RaiseTelemetryCommand(false, telemetryVIO); };
                        vioItem.DropDownItems.Add(item);
                    }
                }
                TSMI_Telemetry.DropDownItems.Add(vioItem);
            }
        }

        private void RaiseTelemetryCommand(bool bIncome, TelemetryVIO telemetry)
        {
            if (OnClickTelemetryCommand != null)
            {
                OnClickTelemetryCommand(bIncome, telemetry);
            }
        }

        public ContextMenuStrip TreeViewContextMenuStrip
        {
            get { return TreeViewMenuStrip; }
        }
    }
}

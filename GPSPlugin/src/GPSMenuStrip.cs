using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace GPSPlugin
{
    /// <summary>
    /// The right-click menu of a marker on the GPS map. SetEquipmentObject shows the items that
    /// apply to the clicked radio (call, message, locate, tracking, history, hide from the map,
    /// telemetry) or master (call, add to the dispatch view); a marker that is no equipment is a
    /// patrol location of the line being edited (remove it, edit it). A click is raised as
    /// OnClickMenuFunction, OnClickTelemetryCommand (true: read the radio's status, false: send
    /// the chosen control) or OnClickPatrolLineCommand.
    /// </summary>
    public class GPSMenuStrip
    {
        private ContextMenuStrip _menuStrip = new ContextMenuStrip();

        /// <summary>
        /// One item per choice, in menu order; its Name is its language key.
        /// </summary>
        private Dictionary<ClickMenuType, ToolStripMenuItem> _menuItems = new Dictionary<ClickMenuType, ToolStripMenuItem>();
        private Dictionary<PatrolLineMenuType, ToolStripMenuItem> _patrolItems = new Dictionary<PatrolLineMenuType, ToolStripMenuItem>();
        private ToolStripMenuItem _telemetryItem = new ToolStripMenuItem();
        private ToolStripMenuItem _telemetryStatusItem = new ToolStripMenuItem();

        public event Action<ClickMenuType> OnClickMenuFunction;

        public event Action<bool, TelemetryVIO> OnClickTelemetryCommand;

        public event Action<PatrolLineMenuType> OnClickPatrolLineCommand;

        /// <summary>
        /// The equipment of the clicked marker, or null.
        /// </summary>
        public IEquipment CurrentEquipment { get; private set; }

        public GPSMenuStrip()
        {
            _menuStrip.Name = "GPSMenuStrip";
            _menuStrip.Font = AppConfig.GetInstance.LittleFontRegular;
            AddItem(ClickMenuType.Call, "ToolStripMenu_Call");
            AddItem(ClickMenuType.AddTalkMaster, "ToolStripMenu_AddToTalkMaster");
            AddItem(ClickMenuType.SendMessage, "ToolStripMenu_ShortMessage");
            AddItem(ClickMenuType.GPSLocation, "ToolStripMenu_QueryLocation");
            AddItem(ClickMenuType.StartTracking, "ToolStripMenu_TrackingStart");
            AddItem(ClickMenuType.StopTracking, "ToolStripMenu_TrackingStop");
            AddItem(ClickMenuType.TrackingHistory, "ToolStripMenu_TrackingHistory");
            AddItem(ClickMenuType.HideOnMap, "ToolStripMenu_UnShowOnMap");
            _telemetryItem.Name = "ToolStripMenu_Telemetry";
            _telemetryStatusItem.Name = "ToolStripMenu_TelemetryStatus";
            _telemetryStatusItem.Click += delegate { RaiseTelemetryCommand(true, null); };
            _menuStrip.Items.Add(_telemetryItem);
            AddPatrolItem(PatrolLineMenuType.Remove, "ToolStripMenu_DeletePatrolLocation");
            AddPatrolItem(PatrolLineMenuType.Edit, "ToolStripMenu_EditPatrolLocation");
            LanguageChange();
        }

        private void AddItem(ClickMenuType menuType, string languageKey)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = languageKey;
            item.Click += delegate
            {
                if (OnClickMenuFunction != null)
                {
                    OnClickMenuFunction(menuType);
                }
            };
            _menuItems.Add(menuType, item);
            _menuStrip.Items.Add(item);
        }

        private void AddPatrolItem(PatrolLineMenuType menuType, string languageKey)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = languageKey;
            item.Click += delegate
            {
                if (OnClickPatrolLineCommand != null)
                {
                    OnClickPatrolLineCommand(menuType);
                }
            };
            _patrolItems.Add(menuType, item);
            _menuStrip.Items.Add(item);
        }

        /// <summary>
        /// Shows exactly the items that apply to the equipment; commands that need an answer from
        /// the radio are enabled only while it is online and not waiting on another command.
        /// </summary>
        public void SetEquipmentObject(IEquipment equipment)
        {
            CurrentEquipment = equipment;
            IDMRRadio radio = equipment as IDMRRadio;
            IDMRMaster master = equipment as IDMRMaster;
            Dictionary<ClickMenuType, bool> items = new Dictionary<ClickMenuType, bool>();
            if (radio != null)
            {
                bool free = radio.GetStatus("Online") == 1 && !radio.IsBusy;
                items[ClickMenuType.Call] = free;
                items[ClickMenuType.SendMessage] = true;
                items[ClickMenuType.GPSLocation] = free;
                items[radio.IsTracking ? ClickMenuType.StopTracking : ClickMenuType.StartTracking] = free;
                items[ClickMenuType.TrackingHistory] = true;
                items[ClickMenuType.HideOnMap] = true;
            }
            else if (master != null)
            {
                items[ClickMenuType.Call] = master.GetStatus("Online") == 1 && !master.IsBusy;
                items[ClickMenuType.AddTalkMaster] = true;
            }
            foreach (KeyValuePair<ClickMenuType, ToolStripMenuItem> pair in _menuItems)
            {
                bool shown = items.ContainsKey(pair.Key);
                pair.Value.Visible = shown;
                pair.Value.Enabled = shown && items[pair.Key];
            }
            foreach (ToolStripMenuItem item in _patrolItems.Values)
            {
                item.Visible = equipment == null;
            }
            SetTelemetryItems(radio);
        }

        /// <summary>
        /// Telemetry for radios with it: reading the status, and per enabled VIO port the
        /// controls assigned to it.
        /// </summary>
        private void SetTelemetryItems(IDMRRadio radio)
        {
            _telemetryItem.DropDownItems.Clear();
            _telemetryItem.Visible = radio != null && radio.GetHasTms();
            if (!_telemetryItem.Visible)
            {
                return;
            }
            _telemetryItem.Enabled = radio.GetStatus("Online") == 1 && !radio.IsBusy;
            _telemetryItem.DropDownItems.Add(_telemetryStatusItem);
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
                        item.Click += delegate { RaiseTelemetryCommand(false, telemetryVIO); };
                        vioItem.DropDownItems.Add(item);
                    }
                }
                _telemetryItem.DropDownItems.Add(vioItem);
            }
        }

        private void RaiseTelemetryCommand(bool isIncome, TelemetryVIO telemetry)
        {
            if (OnClickTelemetryCommand != null)
            {
                OnClickTelemetryCommand(isIncome, telemetry);
            }
        }

        /// <summary>
        /// p is in screen coordinates.
        /// </summary>
        public void ShowMenu(Point p)
        {
            _menuStrip.Show(p);
        }

        public void CloseMenu()
        {
            _menuStrip.Close();
        }

        public void LanguageChange()
        {
            foreach (ToolStripMenuItem item in _menuItems.Values)
            {
                item.Text = GlobalGPS.GetInstance.GetLanguageName(item.Name);
            }
            foreach (ToolStripMenuItem item in _patrolItems.Values)
            {
                item.Text = GlobalGPS.GetInstance.GetLanguageName(item.Name);
            }
            _telemetryItem.Text = GlobalGPS.GetInstance.GetLanguageName(_telemetryItem.Name);
            _telemetryStatusItem.Text = GlobalGPS.GetInstance.GetLanguageName(_telemetryStatusItem.Name);
        }
    }
}

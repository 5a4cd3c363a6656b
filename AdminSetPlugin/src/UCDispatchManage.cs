using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using ClientConfig;

namespace AdminSetPlugin
{
    /// <summary>
    /// The dispatch station (master radio) editor of the settings page. The station's identity
    /// is shown read-only; its position, volumes, talk groups and, for a repeater, the repeater
    /// settings are edited. Its zones and channels are sent back as the station holds them.
    /// </summary>
    public partial class UCDispatchManage : UserControl
    {
        private Font _titleFont;
        private Font _font;
        private List<IDMRGroup> _groups = new List<IDMRGroup>();
        private List<IZone> _zones = new List<IZone>();
        private bool _isRepeater;

        public bool IsDataMaster { get; set; }

        public string Longitude
        {
            get { return this.txtLongitude.Text.Trim(); }
        }
        public string Latitude
        {
            get { return this.txtLatitude.Text.Trim(); }
        }
        public List<IDMRGroup> ListGroup
        {
            get
            {
                List<IDMRGroup> groups = new List<IDMRGroup>();
                foreach (int i in this.clbGroups.CheckedIndices)
                {
                    groups.Add(_groups[i]);
                }
                return groups;
            }
        }
        public List<IZone> ListZone
        {
            get { return _zones; }
        }
        public string RecordVoiceType
        {
            get { return ((int)this.numRecord.Value).ToString(); }
        }
        public string PlayVoiceType
        {
            get { return ((int)this.numPlayback.Value).ToString(); }
        }
        public string RepeaterAlias
        {
            get { return this.txtRepeaterAlias.Text.Trim(); }
        }
        public string IPSiteID
        {
            get { return this.txtIPSiteID.Text.Trim(); }
        }
        public string SlotID
        {
            get { return this.txtSlotID.Text.Trim(); }
        }
        public bool RTPEnable
        {
            get { return this.chkRTPEnable.Checked; }
        }

        public UCDispatchManage()
        {
            InitializeComponent();
            this._font = AppConfig.GetInstance.BigFontRegular;
            this._titleFont = AppConfig.GetInstance.BigFontBold;
            foreach (KeyValuePair<string, IDMRGroup> group in EquipmentList.GetIntance.GetGroupList())
            {
                // The reserved group 16777215 is never offered.
                if (!group.Value.GetRadioID().Equals(16777215))
                {
                    _groups.Add(group.Value);
                    this.clbGroups.Items.Add(group.Value.GetEquipmentName());
                }
            }
            InitLanguageText(this.Controls);
            this.controlStaus(false);
        }

        public void InitLanguageText(Control.ControlCollection parent)
        {
            foreach (Control ctl in parent)
            {
                if (ctl is Label || ctl is CheckBox)
                {
                    ctl.Text = this.GetLanguageName(ctl.Name);
                    ctl.Font = _titleFont;
                    continue;
                }
                ctl.Font = _font;
            }
        }

        private String GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// Shows a station of the grid read-only: the keys of Configuration.sendDetailData.
        /// GroupList (talk group IDs) is there only for an online station.
        /// </summary>
        public void SendListData(Hashtable ht)
        {
            if (ht == null)
            {
                return;
            }
            this.controlStaus(false);
            this.txtRadioID.Text = ht["RadioID"].ToString();
            this.txtName.Text = ht["Name"].ToString();
            this.txtMasterSN.Text = ht["MasterSN"].ToString();
            this.txtDataMaster.Text = ht["IsDataMaster"].ToString();
            this.txtLongitude.Text = ht["Longitude"].ToString();
            this.txtLatitude.Text = ht["Latitude"].ToString();
            decimal volume;
            this.numRecord.Value = decimal.TryParse(ht["Record"].ToString(), out volume) ? Math.Max(0, Math.Min(100, volume)) : 0;
            this.numPlayback.Value = decimal.TryParse(ht["Playback"].ToString(), out volume) ? Math.Max(0, Math.Min(100, volume)) : 0;
            this.txtRepeaterAlias.Text = ht["RepeaterAlias"].ToString();
            this.txtIPSiteID.Text = ht["IPSiteID"].ToString();
            this.txtSlotID.Text = ht["SlotID"].ToString();
            bool rtp;
            this.chkRTPEnable.Checked = bool.TryParse(ht["RTPEnable"].ToString(), out rtp) && rtp;
            _isRepeater = ht["Mode"].ToString().Equals("RepeaterMaster") || ht["Mode"].ToString().Equals("RepeaterAnalogMaster");
            List<int> groupIDs = ht["GroupList"] as List<int> ?? new List<int>();
            for (int i = 0; i < _groups.Count; i++)
            {
                this.clbGroups.SetItemChecked(i, groupIDs.Contains(_groups[i].GetRadioID()));
            }
            IDMRDigitMaster master = EquipmentList.GetIntance.GetEquipment(ht["EquipmentGUID"].ToString()) as IDMRDigitMaster;
            _zones = master == null ? new List<IZone>() : master.GetZoneList();
        }

        private void controlStaus(bool flag)
        {
            foreach (Control ctl in this.Controls)
            {
                if (!(ctl is Label))
                {
                    ctl.Enabled = flag;
                }
            }
            // The station's identity is never edited here; the repeater settings only for a
            // repeater.
            this.txtRadioID.Enabled = false;
            this.txtName.Enabled = false;
            this.txtMasterSN.Enabled = false;
            this.txtDataMaster.Enabled = false;
            this.txtRepeaterAlias.Enabled = flag && _isRepeater;
            this.txtIPSiteID.Enabled = flag && _isRepeater;
            this.txtSlotID.Enabled = flag && _isRepeater;
            this.chkRTPEnable.Enabled = flag && _isRepeater;
        }

        public void AddStatus()
        {
            this.controlStaus(true);
        }

        public void EditStatus()
        {
            this.controlStaus(true);
            this.txtLongitude.Focus();
        }

        /// <summary>
        /// What a channel still needs entered: 1 its encryption type, 2 its code type as well, 0
        /// nothing. The zones and channels are sent back as the server gave them and none is
        /// entered here, so nothing is missing.
        /// </summary>
        public int IsHaveNeedInputItem()
        {
            return 0;
        }

        /// <summary>Shows the editor from its top.</summary>
        public void DefultSize()
        {
            this.AutoScrollPosition = new Point(0, 0);
        }

        /// <summary>
        /// The save bar below the editor appeared (offset &lt; 0) or went (offset &gt; 0): the
        /// editor's scroll range follows its new height.
        /// </summary>
        public void ResizeScrollBar(int offset)
        {
            this.PerformLayout();
        }

        public void InitcustomScrollbar1()
        {
            this.DefultSize();
        }
    }
}

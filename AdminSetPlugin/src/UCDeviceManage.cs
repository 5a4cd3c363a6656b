/*
 * Edits one radio's settings. The constructor loads the talk groups and logic groups once, then
 * sets the texts and the combo items. SendListData fills the form from one grid row with every
 * field disabled, and AddStatus or EditStatus enables it. The read-only properties read the
 * controls back. SelectAddLogicGroup and SelectDelLogicGroup compare the checked logic groups with
 * the ones SendListData loaded. HasDuplicateVIO and HasTooManyTelemetry check DeviceTelemetryList.
 * Because the combos get their items in LanguageChange, it must run before any method that sets a
 * SelectedIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BasicDataContainer;
using ClientConfig;

namespace AdminSetPlugin
{
    /// <summary>
    /// The radio editor of the settings page: ID, name, type, icon, talk group, GPS and RRS
    /// reporting, the logic groups the radio belongs to, its picture and description.
    /// </summary>
    public partial class UCDeviceManage : UserControl
    {
        /// <summary>Icon GUIDs 0..5, in the order of the import sheet's 1..6.</summary>
        private static readonly string[] IconNames = { "importLableTextBike", "importLableTextCar", "importLableTextMobile", "importLableTextMotocycle", "importLableTextPortable", "importLableTextTruck" };
        /// <summary>GPS upload types (Andorflag) 1..4.</summary>
        private static readonly string[] UploadTypeNames = { "importLableTextDistance", "importLableTextTime", "importLableTextTimerandDistance", "importLableTextTimerorDistance" };

        /// <summary>
        /// Both fonts come from AppConfig in the constructor. Labels and check boxes get the bold
        /// title font, and every other control gets the regular one.
        /// </summary>
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Item i of cbxGroup is always _groups[i], because both are filled together and only in
        /// the constructor. GroupGUID and SendListData rely on that index match.
        /// </summary>
        private List<IDMRGroup> _groups = new List<IDMRGroup>();
        /// <summary>
        /// Kept index-aligned with clbLogicGroups in the same way, so the checked indices map
        /// straight to logic group objects.
        /// </summary>
        private List<ILogicGroup> _logicGroups = new List<ILogicGroup>();
        /// <summary>
        /// The logic group GUIDs the radio belonged to when SendListData loaded it. It is the
        /// baseline for the add and delete lists, and AddStatus empties it.
        /// </summary>
        private List<string> _oldLogicGroups = new List<string>();
        /// <summary>
        /// RadioID reads the text box live. This field keeps the trimmed ID as SendListData loaded
        /// it, and AddStatus clears it.
        /// </summary>
        private string _oldRadioID = string.Empty;

        public bool IsAddStatus { get; set; }

        public string DeivecGUID { get; set; }

        /// <summary>The chosen picture file; null while none was chosen.</summary>
        public string ImgFileName { get; set; }

        /// <summary>
        /// The byte size of a picture picked with btnPicture. It stays 0 for a picture SendListData
        /// found in the picture folder.
        /// </summary>
        public int ImgfileLength { get; set; }

        /// <summary>
        /// The radio's outputs and the telemetry points on them; kept as the radio holds them.
        /// </summary>
        public List<VIOTelemetry> DeviceTelemetryList { get; set; }

        public string RadioID
        {
            get { return this.txtRadioID.Text.Trim(); }
        }
        public string OldRadioID
        {
            get { return _oldRadioID; }
        }
        public string Alias
        {
            get { return this.txtAlias.Text.Trim(); }
        }
        public int RadioType
        {
            // With no selection this reads as 0, the DMR entry.
            get { return this.cbxRadioType.SelectedIndex < 0 ? 0 : this.cbxRadioType.SelectedIndex; }
        }
        /// <summary>"0".."5", or empty while no icon is chosen.</summary>
        public string IconGUID
        {
            get { return this.cbxIcon.SelectedIndex < 0 ? string.Empty : this.cbxIcon.SelectedIndex.ToString(); }
        }
        /// <summary>The talk group's GUID, or empty while none is chosen.</summary>
        public string GroupGUID
        {
            // Works only because _groups and the combo items share the same indices.
            get { return this.cbxGroup.SelectedIndex < 0 ? string.Empty : _groups[this.cbxGroup.SelectedIndex].GetEquipmentGUID(); }
        }
        public bool HasGps
        {
            get { return this.chkHasGps.Checked; }
        }
        public bool EnableGps
        {
            get { return this.chkEnableGps.Checked; }
        }
        public bool HasTms
        {
            get { return this.chkHasTms.Checked; }
        }
        public int GpsInterval
        {
            get { return (int)this.numGpsInterval.Value; }
        }
        public int RRSInterval
        {
            get { return (int)this.numRRSInterval.Value; }
        }
        public int Andorflag
        {
            // Selected index 0..3 gives upload type 1..4. With no selection (-1) it gives 0.
            get { return this.cbxAndorflag.SelectedIndex + 1; }
        }
        public int Distance
        {
            get { return (int)this.numDistance.Value; }
        }
        public string Description
        {
            get { return this.txtDescription.Text.Trim(); }
        }

        public UCDeviceManage()
        {
            InitializeComponent();
            this._font = AppConfig.GetInstance.BigFontRegular;
            this._titleFont = AppConfig.GetInstance.BigFontBold;
            // The group lists are read only here, so a control built earlier does not offer groups
            // added afterwards.
            foreach (KeyValuePair<string, IDMRGroup> group in EquipmentList.GetIntance.GetGroupList())
            {
                // The reserved group 16777215 is never offered.
                if (!group.Value.GetRadioID().Equals(16777215))
                {
                    _groups.Add(group.Value);
                    this.cbxGroup.Items.Add(group.Value.GetEquipmentName());
                }
            }
            foreach (KeyValuePair<string, ILogicGroup> logicGroup in EquipmentList.GetIntance.GetLogicGroupList())
            {
                _logicGroups.Add(logicGroup.Value);
                this.clbLogicGroups.Items.Add(logicGroup.Value.GetEquipmentName());
            }
            this.DeviceTelemetryList = new List<VIOTelemetry>();
            LanguageChange();
            this.controlStaus(false);
        }

        public void LanguageChange()
        {
            // Only direct children are visited, so controls nested inside a container keep their
            // designer text and font.
            foreach (Control ctl in this.Controls)
            {
                // Labels whose text is "*" mark required fields and keep their text.
                if ((ctl is Label && !ctl.Text.Trim().Equals("*")) || ctl is CheckBox)
                {
                    ctl.Text = this.GetLanguageName(ctl.Name);
                    ctl.Font = _titleFont;
                    continue;
                }
                // Text boxes, combos, numeric boxes and all other non-label controls get the
                // regular font.
                ctl.Font = _font;
            }
            // The key order sets the index: 0 is the DMR radio and 1 the analog radio, which
            // RadioType returns as is.
            FillNames(this.cbxRadioType, new[] { "lblNumRadio", "lblSimulationRadio" });
            FillNames(this.cbxIcon, IconNames);
            FillNames(this.cbxAndorflag, UploadTypeNames);
        }

        private void FillNames(ComboBox comboBox, string[] keys)
        {
            // Clear resets the selection to -1, so the old index is saved and put back after the
            // items are replaced in the new language.
            int selected = comboBox.SelectedIndex;
            comboBox.Items.Clear();
            foreach (string key in keys)
            {
                comboBox.Items.Add(GetLanguageName(key));
            }
            comboBox.SelectedIndex = selected;
        }

        private String GetLanguageName(string key)
        {
            // A key missing from the current language gives an empty string, which leaves the
            // control blank.
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// Shows a radio of the grid read-only: the keys of Configuration.sendDetailData.
        /// </summary>
        public void SendListData(Hashtable ht)
        {
            if (ht == null)
            {
                return;
            }
            this.controlStaus(false);
            // Every key must be present. A missing key gives null from the Hashtable, and ToString
            // throws.
            this.DeivecGUID = ht["DeviceGUID"].ToString();
            this.txtRadioID.Text = ht["RadioID"].ToString();
            _oldRadioID = this.RadioID;
            this.txtAlias.Text = ht["Alias"].ToString();
            this.txtDescription.Text = ht["Description"].ToString();
            // FindIndex gives -1 when no offered group has that GUID, so the selection is cleared.
            this.cbxGroup.SelectedIndex = _groups.FindIndex(g => g.GetEquipmentGUID().Equals(ht["GroupGUID"].ToString()));
            int index;
            // For example "3" selects the fourth icon, while "7", "-1" or non-numeric text selects
            // none.
            this.cbxIcon.SelectedIndex = int.TryParse(ht["IconGUID"].ToString(), out index) && index >= 0 && index < IconNames.Length ? index : -1;
            // "2" selects index 1. Any value outside 1..4 also falls back to index 1, the same
            // default AddStatus uses.
            this.cbxAndorflag.SelectedIndex = int.TryParse(ht["Andorflag"].ToString(), out index) && index >= 1 && index <= UploadTypeNames.Length ? index - 1 : 1;
            // Only "1" selects the analog type. Every other value shows DMR.
            this.cbxRadioType.SelectedIndex = ht["RadioType"].ToString().Equals("1") ? 1 : 0;
            // bool.Parse accepts only true or false text, in any case. Anything else throws out of
            // this method with the form half filled.
            this.chkHasGps.Checked = bool.Parse(ht["HasGps"].ToString());
            this.chkEnableGps.Checked = bool.Parse(ht["EnableGps"].ToString());
            this.chkHasTms.Checked = bool.Parse(ht["HasTms"].ToString());
            SetNumber(this.numGpsInterval, ht["GpsInterval"]);
            SetNumber(this.numRRSInterval, ht["RRSInterval"]);
            SetNumber(this.numDistance, ht["Distance"]);
            // The logic group boxes are then checked by GUID against this list.
            _oldLogicGroups = EquipmentList.GetIntance.GetsLogicGuidByDeviceGuid(this.DeivecGUID);
            for (int i = 0; i < _logicGroups.Count; i++)
            {
                this.clbLogicGroups.SetItemChecked(i, _oldLogicGroups.Contains(_logicGroups[i].GetEquipmentGUID()));
            }
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(this.DeivecGUID);
            // A new list is built, so adding or removing outputs in the editor does not change the
            // radio's own VIOList collection.
            this.DeviceTelemetryList = radio == null || radio.VIOList == null ? new List<VIOTelemetry>() : new List<VIOTelemetry>(radio.VIOList.Values);
            // A picture already downloaded to the picture folder is shown; its file name holds
            // the picture GUID, which is how the save tells a new picture from the old one.
            this.ImgFileName = null;
            this.ImgfileLength = 0;
            this.pbxPicture.Image = null;
            string picture = Configuration.PicPath + ht["PictureGUID"] + ".jpg";
            // An empty PictureGUID, or no such file in the folder, leaves ImgFileName null and the
            // picture box empty.
            if (ht["PictureGUID"].ToString().Length > 0 && File.Exists(picture))
            {
                this.ImgFileName = picture;
                this.pbxPicture.ImageLocation = picture;
            }
        }

        /// <summary>A value outside the box's range is shown at the nearest end.</summary>
        private static void SetNumber(NumericUpDown box, object value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value.ToString(), out number))
            {
                // For example a box ranging 0..100 given 150 shows 100. Null or unparsable input
                // leaves the value from the previous radio in place.
                box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, number));
            }
        }

        private void controlStaus(bool flag)
        {
            foreach (Control ctl in this.Controls)
            {
                // Labels and the picture box stay enabled. Everything else, including the picture
                // button, follows flag.
                if (!(ctl is Label) && !(ctl is PictureBox))
                {
                    ctl.Enabled = flag;
                }
            }
        }

        /// <summary>
        /// An empty form for a new radio, with the defaults an import gives an empty cell.
        /// </summary>
        public void AddStatus()
        {
            this.IsAddStatus = true;
            this.controlStaus(true);
            this.DeivecGUID = string.Empty;
            this.txtRadioID.Text = string.Empty;
            this.txtAlias.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            _oldRadioID = string.Empty;
            _oldLogicGroups = new List<string>();
            this.cbxRadioType.SelectedIndex = 0;
            this.cbxIcon.SelectedIndex = -1;
            this.cbxGroup.SelectedIndex = -1;
            this.cbxAndorflag.SelectedIndex = 1;
            this.chkHasGps.Checked = false;
            this.chkEnableGps.Checked = false;
            this.chkHasTms.Checked = true;
            this.numGpsInterval.Value = 120;
            this.numRRSInterval.Value = 300;
            this.numDistance.Value = 100;
            // Counting items gives the same range as _logicGroups, since both are filled together.
            for (int i = 0; i < this.clbLogicGroups.Items.Count; i++)
            {
                this.clbLogicGroups.SetItemChecked(i, false);
            }
            this.DeviceTelemetryList = new List<VIOTelemetry>();
            this.ImgFileName = null;
            this.ImgfileLength = 0;
            this.pbxPicture.Image = null;
            this.txtRadioID.Focus();
        }

        public void EditStatus()
        {
            // Nothing is reset here. The values, the loaded logic groups and the old radio ID from
            // SendListData all stay as the baseline.
            this.IsAddStatus = false;
            this.controlStaus(true);
            this.txtAlias.Focus();
        }

        /// <summary>The checked logic groups the radio was not in, comma separated.</summary>
        public string SelectAddLogicGroup()
        {
            string guids = string.Empty;
            // Each GUID is followed by a comma, so two new groups A and B give "A,B,". An empty
            // string means none.
            foreach (int i in this.clbLogicGroups.CheckedIndices)
            {
                if (!_oldLogicGroups.Contains(_logicGroups[i].GetEquipmentGUID()))
                {
                    guids += _logicGroups[i].GetEquipmentGUID() + ",";
                }
            }
            return guids;
        }

        /// <summary>The logic groups the radio was in and are no longer checked, comma separated.</summary>
        public string SelectDelLogicGroup()
        {
            string guids = string.Empty;
            // In add mode the baseline is empty, so this always returns an empty string.
            for (int i = 0; i < _logicGroups.Count; i++)
            {
                if (!this.clbLogicGroups.GetItemChecked(i) && _oldLogicGroups.Contains(_logicGroups[i].GetEquipmentGUID()))
                {
                    guids += _logicGroups[i].GetEquipmentGUID() + ",";
                }
            }
            return guids;
        }

        /// <summary>
        /// Whether one telemetry point is set on two outputs; <paramref name="vioName"/> is the
        /// alias of the second.
        /// </summary>
        public bool HasDuplicateVIO(out string vioName)
        {
            vioName = string.Empty;
            // The first GUID seen a second time decides. For example, output X holding t1,t2 and
            // output Y holding t2 returns true with Y's alias.
            List<string> used = new List<string>();
            foreach (VIOTelemetry vio in this.DeviceTelemetryList)
            {
                foreach (string guid in vio.TelemetryGuidList ?? new List<string>())
                {
                    if (used.Contains(guid))
                    {
                        vioName = vio.Alias;
                        return true;
                    }
                    used.Add(guid);
                }
            }
            return false;
        }

        /// <summary>
        /// The first rule an output's telemetry points break, as the tips number them: more than
        /// one output point of one action (1 inactive, 2 active, 3 reverse, 4 pulse), reverse
        /// beside inactive or active (5), reverse beside pulse (6), more than one input point of
        /// one state (7 active, 8 inactive); 0 when none is broken.
        /// </summary>
        public int HasTooManyTelemetry()
        {
            foreach (VIOTelemetry vio in this.DeviceTelemetryList)
            {
                // Counters are reset for each output. output is indexed by Action 0..3 for
                // Direction 0, and input by Action 0..1 for Direction 1. Other directions or
                // actions, and GUIDs with no telemetry, are not counted.
                int[] output = new int[4];
                int[] input = new int[2];
                foreach (string guid in vio.TelemetryGuidList ?? new List<string>())
                {
                    ITelemetry telemetry = TelemetryList.GetIntance.GetTelemetry(guid);
                    if (telemetry == null)
                    {
                        continue;
                    }
                    if (telemetry.Direction == 0 && telemetry.Action >= 0 && telemetry.Action < 4)
                    {
                        output[telemetry.Action]++;
                    }
                    else if (telemetry.Direction == 1 && telemetry.Action >= 0 && telemetry.Action < 2)
                    {
                        input[telemetry.Action]++;
                    }
                }
                // Outputs are checked in list order, and the first rule broken by the first
                // failing output is returned.
                for (int i = 0; i < 4; i++)
                {
                    if (output[i] > 1)
                    {
                        // For example, two points with Action 2 make output[2] equal 2, which
                        // returns 3.
                        return i + 1;
                    }
                }
                // Rule 5 is reverse together with inactive or active on the same output.
                if (output[2] > 0 && (output[0] > 0 || output[1] > 0))
                {
                    return 5;
                }
                if (output[2] > 0 && output[3] > 0)
                {
                    return 6;
                }
                for (int i = 0; i < 2; i++)
                {
                    if (input[i] > 1)
                    {
                        // For example, two input points with Action 1 return 8.
                        return i + 7;
                    }
                }
            }
            return 0;
        }

        private void txtRadioID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and backspace only.
            e.Handled = !(e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8);
        }

        private void btnPicture_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Image files(*.jpg;*.bmp;*.png)|*.jpg;*.bmp;*.png";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.ImgFileName = ofd.FileName;
                // FileInfo.Length is a long, and it is cast to int here.
                this.ImgfileLength = (int)new FileInfo(ofd.FileName).Length;
                // ImageLocation makes the picture box load the image from that path.
                this.pbxPicture.ImageLocation = ofd.FileName;
            }
        }
    }
}

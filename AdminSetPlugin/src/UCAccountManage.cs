/*
 * Edits one account in a settings form. The constructor loads masters and groups from
 * EquipmentList into check lists and adds blank permission rows, and the form starts disabled.
 * SendListData fills the form from a grid row and remembers the old user name and call ID.
 * AddStatus or EditStatus then enables the form, and the caller reads the result back through the
 * properties. _masters and _groups are kept index-aligned with clbMasters and clbGroups, so a
 * checked row index maps straight to its object.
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
    /// The account editor of the settings page: log-in name, password, display name, call ID,
    /// role, the masters and talk groups the account may use, its permissions and picture.
    /// </summary>
    public partial class UCAccountManage : UserControl
    {
        /// <summary>
        /// The permissions the client asks an account for (GetPermissionByName), in index order.
        /// </summary>
        private static readonly string[] PermissionNames = { "GPS", "Intercom", "TelCall", "changechn", "recorder" };

        /// <summary>
        /// Bold font that InitLanguageText gives to translated labels.
        /// </summary>
        private Font _titleFont;
        /// <summary>
        /// Regular font that InitLanguageText gives to every other top-level control, including "*"
        /// labels.
        /// </summary>
        private Font _font;
        /// <summary>
        /// Item i here is the object behind row i of clbMasters; ListDigitMaster and SendListData
        /// index both lists by the same i.
        /// </summary>
        private List<IDMRDigitMaster> _masters = new List<IDMRDigitMaster>();
        /// <summary>
        /// Kept aligned with clbGroups; the skipped group is left out of both, so indices still
        /// match.
        /// </summary>
        private List<IDMRGroup> _groups = new List<IDMRGroup>();
        /// <summary>
        /// Call ID as loaded by SendListData (trimmed), cleared by AddStatus, so the caller can
        /// tell whether it was changed.
        /// </summary>
        private string _oldCallID = string.Empty;
        private string _oldUserName = string.Empty;

        public bool IsAddStatus { get; set; }

        /// <summary>The chosen picture file; null while none was chosen.</summary>
        public string ImgFileName { get; set; }

        /// <summary>
        /// Byte size of a picture picked with the dialog; 0 when the picture came from the picture
        /// folder or there is none.
        /// </summary>
        public int ImgfileLength { get; set; }

        public string UserName
        {
            get { return this.txtUserName.Text.Trim(); }
        }
        public string OldUserName
        {
            get { return _oldUserName; }
        }
        public string Password
        {
            get { return this.txtPassword.Text; }
        }
        public string RePassword
        {
            get { return this.txtRePassword.Text; }
        }
        public string DisplayName
        {
            get { return this.txtDisplayName.Text.Trim(); }
        }
        public string CallID
        {
            get { return this.txtCallID.Text.Trim(); }
        }
        public string OldCallID
        {
            get { return _oldCallID; }
        }
        /// <summary>0 administrator, 1 dispatcher.</summary>
        public int Role
        {
            // With nothing selected the role reads as 1, so an unset box counts as dispatcher.
            get { return this.cbxRole.SelectedIndex < 0 ? 1 : this.cbxRole.SelectedIndex; }
        }
        public string Description
        {
            get { return this.txtDescription.Text.Trim(); }
        }
        public List<IPermissionWord> PermissionWords
        {
            get
            {
                // One word per PermissionNames entry, and row i of clbPermissions is read for
                // entry i. With only the third row checked, the values come out
                // "0","0","1","0","0" under indices 0 to 4.
                List<IPermissionWord> words = new List<IPermissionWord>();
                for (int i = 0; i < PermissionNames.Length; i++)
                {
                    PermissionWord word = new PermissionWord();
                    word.SetPermissionIndex(i);
                    word.SetPermissionName(PermissionNames[i]);
                    word.SetPermissionValue(this.clbPermissions.GetItemChecked(i) ? "1" : "0");
                    words.Add(word);
                }
                return words;
            }
        }
        public List<IDMRDigitMaster> ListDigitMaster
        {
            get
            {
                List<IDMRDigitMaster> masters = new List<IDMRDigitMaster>();
                // CheckedIndices are row positions, so the result follows the order of the list,
                // not the order of clicking.
                foreach (int i in this.clbMasters.CheckedIndices)
                {
                    masters.Add(_masters[i]);
                }
                return masters;
            }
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

        public UCAccountManage()
        {
            InitializeComponent();
            this._font = AppConfig.GetInstance.BigFontRegular;
            this._titleFont = AppConfig.GetInstance.BigFontBold;
            // Rows follow the enumeration order of the dictionary returned by GetDigitMaster.
            foreach (KeyValuePair<string, IDMRDigitMaster> master in EquipmentList.GetIntance.GetDigitMaster())
            {
                _masters.Add(master.Value);
                this.clbMasters.Items.Add(master.Value.GetEquipmentName());
            }
            foreach (KeyValuePair<string, IDMRGroup> group in EquipmentList.GetIntance.GetGroupList())
            {
                // The reserved group 16777215 is never offered.
                if (!group.Value.GetRadioID().Equals(16777215))
                {
                    _groups.Add(group.Value);
                    this.clbGroups.Items.Add(group.Value.GetEquipmentName());
                }
            }
            // Blank rows are needed first, because InitLanguageText sets Items[i] by index and
            // would throw on a list that is too short.
            foreach (string name in PermissionNames)
            {
                this.clbPermissions.Items.Add(string.Empty);
            }
            InitLanguageText();
            // The form stays read-only until AddStatus or EditStatus is called.
            this.controlStaus(false);
        }

        public void InitLanguageText()
        {
            // Only direct children are visited, so controls nested inside a container keep their
            // own text and font.
            foreach (Control ctl in this.Controls)
            {
                // Labels whose text is "*" mark required fields and keep their text.
                if (ctl is Label && !ctl.Text.Trim().Equals("*"))
                {
                    ctl.Text = this.GetLanguageName(ctl.Name);
                    ctl.Font = _titleFont;
                    continue;
                }
                ctl.Font = _font;
            }
            // Clearing the items drops the selection, so it is saved first and put back; -1 stays
            // as no selection.
            int role = this.cbxRole.SelectedIndex;
            this.cbxRole.Items.Clear();
            this.cbxRole.Items.Add(GetLanguageName("RoleAdministrator"));
            this.cbxRole.Items.Add(GetLanguageName("RoleDispatcher"));
            this.cbxRole.SelectedIndex = role;
            for (int i = 0; i < PermissionNames.Length; i++)
            {
                this.clbPermissions.Items[i] = GetLanguageName("Permission" + PermissionNames[i]);
            }
        }

        private String GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// Shows an account of the grid read-only: the keys of Configuration.sendDetailData.
        /// </summary>
        public void SendListData(Hashtable ht)
        {
            // A null row leaves the form exactly as it was, including its enabled state.
            if (ht == null)
            {
                return;
            }
            this.controlStaus(false);
            // Every key read below must be present with a non-null value, or ToString throws.
            this.txtUserName.Text = ht["UserName"].ToString();
            this.txtDisplayName.Text = ht["DisplayName"].ToString();
            this.txtCallID.Text = ht["CallID"].ToString();
            // The stored password is shown as it is kept; left unchanged it is sent back unchanged.
            this.txtPassword.Text = ht["Password"].ToString();
            this.txtRePassword.Text = ht["Password"].ToString();
            this.txtDescription.Text = ht["Description"].ToString();
            // The role arrives as translated text, so only an exact match with the administrator
            // word selects 0; any other text becomes dispatcher.
            this.cbxRole.SelectedIndex = ht["Role"].ToString().Equals(GetLanguageName("RoleAdministrator")) ? 0 : 1;
            // Captured from the trimmed properties after the text boxes are set, so the values
            // compare equal to UserName and CallID when nothing was edited.
            _oldUserName = this.UserName;
            _oldCallID = this.CallID;
            // A missing list or one of another type counts as empty, which unchecks every master.
            List<string> masterGuids = ht["MasterGUIDList"] as List<string> ?? new List<string>();
            for (int i = 0; i < _masters.Count; i++)
            {
                this.clbMasters.SetItemChecked(i, masterGuids.Contains(_masters[i].GetEquipmentGUID()));
            }
            List<string> groupGuids = ht["GroupGUIDList"] as List<string> ?? new List<string>();
            for (int i = 0; i < _groups.Count; i++)
            {
                this.clbGroups.SetItemChecked(i, groupGuids.Contains(_groups[i].GetEquipmentGUID()));
            }
            List<IPermissionWord> words = ht["PermissionWordList"] as List<IPermissionWord> ?? new List<IPermissionWord>();
            for (int i = 0; i < PermissionNames.Length; i++)
            {
                // A row is checked only if some word has the same name and a value of exactly "1";
                // a missing word leaves it unchecked.
                this.clbPermissions.SetItemChecked(i, words.Exists(w => w.GetPermissionName().Equals(PermissionNames[i]) && w.GetPermissionValue().Equals("1")));
            }
            // A picture already downloaded to the picture folder is shown; its file name holds
            // the picture GUID, which is how the save tells a new picture from the old one.
            this.ImgFileName = null;
            this.ImgfileLength = 0;
            this.pbxPicture.Image = null;
            // For a PictureGUID of "abc" this looks for "abc.jpg" under Configuration.PicPath;
            // ImgfileLength stays 0 for such a file.
            string picture = Configuration.PicPath + ht["PictureGUID"] + ".jpg";
            if (ht["PictureGUID"].ToString().Length > 0 && File.Exists(picture))
            {
                this.ImgFileName = picture;
                this.pbxPicture.ImageLocation = picture;
            }
        }

        /// <summary>
        /// Turns every direct child on or off except labels and picture boxes; this includes the
        /// picture button and the check lists.
        /// </summary>
        private void controlStaus(bool flag)
        {
            foreach (Control ctl in this.Controls)
            {
                if (!(ctl is Label) && !(ctl is PictureBox))
                {
                    ctl.Enabled = flag;
                }
            }
        }

        /// <summary>An empty form for a new account: a dispatcher with every permission.</summary>
        public void AddStatus()
        {
            this.IsAddStatus = true;
            this.controlStaus(true);
            // Only text boxes are emptied, password fields included; master and group checks keep
            // whatever was shown before.
            foreach (Control ctl in this.Controls)
            {
                if (ctl is TextBox)
                {
                    ctl.Text = string.Empty;
                }
            }
            _oldUserName = string.Empty;
            _oldCallID = string.Empty;
            // Index 1 is the dispatcher entry added in InitLanguageText.
            this.cbxRole.SelectedIndex = 1;
            for (int i = 0; i < this.clbPermissions.Items.Count; i++)
            {
                this.clbPermissions.SetItemChecked(i, true);
            }
            this.ImgFileName = null;
            this.ImgfileLength = 0;
            this.pbxPicture.Image = null;
            this.txtUserName.Focus();
        }

        /// <summary>
        /// The values and old names loaded by SendListData are kept, so the save can compare
        /// against them.
        /// </summary>
        public void EditStatus()
        {
            this.IsAddStatus = false;
            this.controlStaus(true);
            this.txtDisplayName.Focus();
        }

        private void txtCallID_KeyPress(object sender, KeyPressEventArgs e)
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
                // FileInfo gives the size in bytes as a long, and it is stored as an int.
                this.ImgfileLength = (int)new FileInfo(ofd.FileName).Length;
                // ImageLocation makes the picture box load the file from this path.
                this.pbxPicture.ImageLocation = ofd.FileName;
            }
        }
    }
}

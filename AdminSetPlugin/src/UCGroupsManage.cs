/*
 * Edits one group's ID, name and description: SendListData fills the boxes from a caller's
 * Hashtable and locks them, AddGroup clears and unlocks all of them, and EditGroup unlocks all but
 * the ID. The caller reads the typed values back through the trimmed properties. Label texts and
 * fonts come from AppConfig when the control is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using BusinessCenter;
using ClientConfig;
using System.Collections;
namespace AdminSetPlugin
{
    public partial class UCGroupsManage : UserControl
    {
        private Font _titleFont;
        private Font _font;

        public string Alias
        {
            get { return this.txtGroupName.Text.Trim(); }
        }
        public string Description
        {
            get { return this.txtDescription.Text.Trim(); }
        }
        public string GroupID
        {
            get { return this.txtGroupID.Text.Trim().ToString(); }
        }
        public UCGroupsManage()
        {
            InitializeComponent();
            // Fonts are read before InitLanguageText, which assigns them to every child control.
            this._font = AppConfig.GetInstance.BigFontRegular;
            this._titleFont = AppConfig.GetInstance.BigFontBold;
            InitLanguageText(this.Controls);
            // With shortcuts off, clipboard keys cannot put text into the ID box that the
            // digits-only KeyPress filter would reject.
            this.txtGroupID.ShortcutsEnabled = false;
        }
        public void InitLanguageText(Control.ControlCollection parent)
        {
            foreach (Control ctl in parent)
            {
                // "* " trims to "*", so the required-field markers keep their text and fall
                // through to the regular font; other labels get text looked up by control Name and
                // the bold font. Only the given collection is walked, not nested children.
                if (ctl.GetType().Name.Equals("Label") && !ctl.Text.Trim().Equals("*"))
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
        public void SendListData(Hashtable ht)
        {
            if (ht != null)
            {
                this.txtGroupID.Text = "";
                this.txtGroupName.Text = "";
                this.txtDescription.Text = "";
                this.txtAff.Text = "";
                // The boxes stay read-only until AddGroup or EditGroup unlocks them.
                this.controlStaus(false);
                // The table must hold GroupID, Alias and Description, because Hashtable returns
                // null for an absent key and ToString would then throw. A null table leaves the
                // fields untouched.
                this.txtGroupID.Text = ht["GroupID"].ToString();
                this.txtGroupName.Text = ht["Alias"].ToString();
                this.txtDescription.Text = ht["Description"].ToString();
            }
        }
        private void UCGroupsManage_SizeChanged(object sender, EventArgs e)
        {
            // Keeps a 20-pixel margin on each side of the description box, which starts at x = 20:
            // a 575-wide control gives a width of 535.
            this.txtDescription.Width = this.Width - 40;
        }
        private void controlStaus(Boolean flag)
        {
            this.txtGroupID.Enabled = flag;
            this.txtGroupName.Enabled = flag;
            this.txtDescription.Enabled = flag;
            this.txtAff.Enabled = flag;
        }
        public void AddGroup()
        {
            controlStaus(true);
            this.txtGroupID.Enabled = true;
            this.txtGroupID.Text = "";
            this.txtGroupName.Text = "";
            this.txtDescription.Text = "";
            this.txtAff.Text = "";
            this.txtGroupID.Focus();
        }
        public void EditGroup()
        {
            controlStaus(true);
            // The ID loaded by SendListData stays fixed, and only the name and description become
            // editable.
            this.txtGroupID.Enabled = false;
            this.txtGroupName.Focus();
        }

        private void txtGroupID_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtGroupID.ImeMode = ImeMode.Off;
            // Only digits and backspace (code 8) reach the box; anything else is marked handled
            // and dropped. The designer's MaxLength caps the ID at eight characters.
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void txtGroupID_MouseEnter(object sender, EventArgs e)
        {
            groupToolTip1.SetToolTip(this.txtGroupID, AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RuleGroupID").ToString());
        }
    }
}

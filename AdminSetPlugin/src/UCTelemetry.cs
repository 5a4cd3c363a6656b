/*
 * Edits a telemetry entry made of a description, a direction from a two-item list, and an action
 * from a list that depends on the direction. _direction and _actionStatus mirror the two combo
 * boxes: direction 0 offers four actions (keys cmbAction1 to cmbAction4), and direction 1 offers
 * two (TelemetryStatus1 and TelemetryStatus2). Changing the direction, whether through the combo
 * box or the Direction property, clears the action to 0 and rebinds the action list. The
 * constructor fills both lists through LanguageChange before any property sets a SelectedIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;


namespace AdminSetPlugin
{
    /// <summary>
    /// description:this is UCTelemetry class; 
    /// </summary>
    public partial class UCTelemetry : UserControl
    {
        /// <summary>
        /// Cached copy of the description; the getter refreshes it from the text box on every read.
        /// </summary>
        private string _strDescription = "";
        //general IO or telemetry
        private int _direction = 0;
        //action status
        private int _actionStatus = 0;
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// description:this is UCTelemetry life cycle; 
        /// </summary>
        public UCTelemetry()
        {
            InitializeComponent();
            this._titleFont = ClientConfig.AppConfig.GetInstance.BigFontBold;
            this._font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
            setFont();
            // Fills the labels and both combo boxes. The properties below set SelectedIndex, which
            // needs the items to be present already.
            this.LanguageChange();
        }
        private void setFont()
        {
            lblAction.Font = this._titleFont;
            lblDirection.Font = this._titleFont;
            lblDescription.Font = this._titleFont;
            cmbAction.Font = this._font;
            cmbDirection.Font = this._font;
            tbDescription.Font = this._font;
        }
        /// <summary>
        /// description:this is Description property; 
        /// </summary>
        public string Description
        {
            get
            {

                // Returns trimmed text, while the setter stores the value untrimmed.
                this._strDescription = this.tbDescription.Text.Trim().ToString();
                return this._strDescription;
            }
            set
            {
                this.tbDescription.Text = value;
                this._strDescription = value;
            }
        }

        /// <summary>
        /// description:this is Direction property; 
        /// </summary>
        public int Direction
        {
            get { return this._direction; }
            set
            {
                // Values outside 0..1 become 0 without rebinding the action list. _direction is
                // written before SelectedIndex, so cmbDirection_SelectedIndexChanged sees no
                // change; _actionStatus is cleared here instead, as the new list may be shorter.
                if (value < 0 || value > 1)
                {
                    this._direction = 0;
                }
                else if (this._direction != value)
                {
                    this._actionStatus = 0;
                    this._direction = value;
                    this.BindActionStatus();
                }
                this.cmbDirection.SelectedIndex = this._direction;
            }
        }

        /// <summary>
        /// description:this is ActionStatus property; 
        /// </summary>
        public int ActionStatus
        {
            get { return this._actionStatus; }
            set
            {
                // The allowed range depends on the current direction: 0 to 3 for direction 0, and
                // 0 to 1 otherwise. Anything outside becomes 0; for example, 3 under direction 1
                // selects the first action.
                if (Direction == 0)
                {
                    if (value < 0 || value > 3)
                    {
                        this._actionStatus = 0;
                    }
                    else
                    {
                        this._actionStatus = value;
                    }
                }
                else
                {
                    if (value < 0 || value > 1)
                    {
                        this._actionStatus = 0;
                    }
                    else
                    {
                        this._actionStatus = value;
                    }
                }
                // Setting SelectedIndex raises cmbAction_SelectedIndexChanged, which writes the
                // same index back into _actionStatus.
                this.cmbAction.SelectedIndex = this._actionStatus;
            }
        }

        /// <summary>
        /// description:Init Direction; 
        /// </summary>
        private void InitDirection()
        {
            cmbDirection.Items.Clear();
            // Two directions, labelled from TelemetryDirection1 and TelemetryDirection2, at
            // indexes 0 and 1.
            for (int i = 1; i <= 2; i++)
            {
                string telemetryName = string.Format("TelemetryDirection{0}", i);
                string languageName = GetLanguageName(telemetryName);
                this.cmbDirection.Items.Add(languageName);
            }
            // Restores the stored direction. Because the index equals _direction, the change
            // handler returns without rebinding.
            cmbDirection.SelectedIndex = this._direction;
        }
        /// <summary>
        /// description:Init action combox value; 
        /// </summary>
        private void InitActionCombox()
        {
            cmbAction.Items.Clear();
            for (int i = 1; i <= 4; i++)
            {
                string telemetryName = string.Format("cmbAction{0}", i);
                string languageName = GetLanguageName(telemetryName);
                this.cmbAction.Items.Add(languageName);
            }
            // Re-selects the stored action. Callers that switch lists reset _actionStatus to 0
            // first, so the index fits the shorter list.
            cmbAction.SelectedIndex = this._actionStatus;
        }
        /// <summary>
        /// description:Init ActionStatus Combox; 
        /// </summary>
        private void InitActionStatusCombox()
        {
            cmbAction.Items.Clear();
            for (int i = 1; i <= 2; i++)
            {
                string telemetryName = string.Format("TelemetryStatus{0}", i);
                string languageName = GetLanguageName(telemetryName);
                cmbAction.Items.Add(languageName);
            }
            cmbAction.SelectedIndex = this._actionStatus;
        }
        /// <summary>
        /// description:language change; 
        /// </summary>
        public void LanguageChange()
        {
            lblDescription.Text = GetLanguageName("TelemetryDescription");
            lblDirection.Text = GetLanguageName("TelemetryDirection");
            lblAction.Text = GetLanguageName("TelemetryAction");
            // The direction list is rebuilt first, then the action list that matches the current
            // direction; the stored selections are kept.
            InitDirection();
            BindActionStatus();
        }
        /// <summary>
        /// description:Init telemetry; 
        /// </summary>
        public void InitTelemetry(string description, int contact, int action)
        {
            // Direction must be set before ActionStatus. It may swap the action list and clear the
            // action, and ActionStatus checks its range against the new direction.
            this.Description = description;
            this.Direction = contact;
            this.ActionStatus = action;
        }
        /// <summary>
        /// description:Add  telemetry; 
        /// </summary>
        public void AddTelemetry()
        {
            this.tbDescription.Text = "";
            // Selecting direction 0 runs cmbDirection_SelectedIndexChanged, which rebinds the
            // four-item action list if the previous direction was 1. The first action is selected
            // afterwards.
            cmbDirection.SelectedIndex = 0;
            this.cmbAction.SelectedIndex = 0;
            this.SetTelemetryEnable(true);
        }

        /// <summary>
        /// description:Sets the enable.
        /// </summary>
        public void SetTelemetryEnable(bool enable)
        {
            // Only the inputs are switched; the labels stay enabled.
            this.tbDescription.Enabled = enable;
            this.cmbDirection.Enabled = enable;
            this.cmbAction.Enabled = enable;
            
            
        }

        /// <summary>
        /// description:Get language name; 
        /// </summary>
        private string GetLanguageName(string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// description:cmbAction Selected dex Changed; 
        /// </summary>
        private void cmbAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps _actionStatus in step with both user choices and indexes set in code.
            _actionStatus = this.cmbAction.SelectedIndex;
        }
        /// <summary>
        /// description:Selected Direction; 
        /// </summary>
        private void cmbDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when the index already matches _direction, as happens when the
            // Direction setter or InitDirection sets it. Only a real change clears the action and
            // swaps the list.
            if (_direction == this.cmbDirection.SelectedIndex)
            {
                return;
            }
            _actionStatus = 0;
            _direction = this.cmbDirection.SelectedIndex;
            this.BindActionStatus();
        }
        /// <summary>
        /// description:Bind ActionStatus; 
        /// </summary>
        private void BindActionStatus()
        {
            // Direction 0 gets the four-item action list; any other value gets the two-item status
            // list.
            if (this._direction == 0)
            {
                InitActionCombox();
            }
            else
            {
                InitActionStatusCombox();
            }
        }

    }
}

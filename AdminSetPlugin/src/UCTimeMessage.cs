/*
 * Edits one timed message through properties that convert between stored string forms and the
 * controls: the send mode as "0" or "1", the weekdays as a comma separated list of day numbers,
 * the time as HH:mm:ss and the radios as a comma separated list of GUIDs. The constructor fills
 * the radio list from EquipmentList, adds seven weekday rows, names them through
 * InitTimeMessageLanguage and starts disabled. InitTimeMessage sets the mode before the weekday
 * format because the weekday setter reads the mode. SetTimeMessageEnable and the mode's change
 * handler keep the weekday list usable only in weekday mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using ClientConfig;

namespace AdminSetPlugin
{
    /// <summary>
    /// The timed message editor of the settings page: the text, when it is sent (every day, or
    /// on chosen weekdays, at a time) and the radios it goes to.
    /// </summary>
    public partial class UCTimeMessage : UserControl
    {
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Kept parallel to clbRadios.Items: the radio at index i is shown as item i, which is how
        /// the GUID properties map checked rows back to radios.
        /// </summary>
        private List<IDMRRadio> _radios = new List<IDMRRadio>();
        /// <summary>
        /// Kept so that a format given outside weekday mode is returned unchanged.
        /// </summary>
        private string _sendTimeFormat = string.Empty;

        public string MessageContent
        {
            // Reading trims surrounding whitespace; the text box itself caps the text at 140
            // characters.
            get { return this.txtContent.Text.Trim(); }
            set { this.txtContent.Text = value; }
        }
        /// <summary>"0" every day, "1" on the chosen weekdays.</summary>
        public string SendTimeMode
        {
            get { return this.cbxSendMode.SelectedIndex == 1 ? "1" : "0"; }
            // Any value other than "1", including null, selects every day.
            set { this.cbxSendMode.SelectedIndex = value == "1" ? 1 : 0; }
        }
        /// <summary>
        /// For the weekday mode the chosen days, 1 (Monday) to 7, comma separated; otherwise the
        /// format as given.
        /// </summary>
        public string SendTimeFormat
        {
            get
            {
                if (this.SendTimeMode != "1")
                {
                    return _sendTimeFormat;
                }
                List<string> days = new List<string>();
                // Row index i is day i + 1. With Monday and Wednesday checked (rows 0 and 2) this
                // yields "1,3"; with none checked it yields an empty string.
                foreach (int i in this.clbWeekDays.CheckedIndices)
                {
                    days.Add((i + 1).ToString());
                }
                return string.Join(",", days.ToArray());
            }
            set
            {
                _sendTimeFormat = value ?? string.Empty;
                List<string> days = new List<string>(_sendTimeFormat.Split(','));
                for (int i = 0; i < this.clbWeekDays.Items.Count; i++)
                {
                    // Days are checked only in weekday mode, so SendTimeMode must be set first; in
                    // every-day mode all rows are cleared. Numbers outside 1 to 7 match no row.
                    this.clbWeekDays.SetItemChecked(i, this.SendTimeMode == "1" && days.Contains((i + 1).ToString()));
                }
            }
        }
        /// <summary>HH:mm:ss.</summary>
        public string SendTime
        {
            get { return this.dtpSendTime.Value.ToString("HH:mm:ss"); }
            set
            {
                DateTime time;
                // A value that does not parse leaves the picker as it was. A parsed "08:30:00"
                // becomes today at 08:30, since only the time of day is shown.
                if (DateTime.TryParse(value, out time))
                {
                    this.dtpSendTime.Value = DateTime.Today + time.TimeOfDay;
                }
            }
        }
        /// <summary>The GUIDs of the chosen radios, comma separated; empty while none is chosen.</summary>
        public string TerminalTreeView
        {
            get
            {
                List<string> guids = new List<string>();
                foreach (int i in this.clbRadios.CheckedIndices)
                {
                    // Checked row i is the radio at _radios[i].
                    guids.Add(_radios[i].GetEquipmentGUID());
                }
                return string.Join(",", guids.ToArray());
            }
            set
            {
                List<string> guids = new List<string>((value ?? string.Empty).Split(','));
                // GUIDs that belong to no listed radio are ignored, and radios absent from the
                // value are unchecked.
                for (int i = 0; i < _radios.Count; i++)
                {
                    this.clbRadios.SetItemChecked(i, guids.Contains(_radios[i].GetEquipmentGUID()));
                }
            }
        }

        public UCTimeMessage()
        {
            InitializeComponent();
            this._font = AppConfig.GetInstance.BigFontRegular;
            this._titleFont = AppConfig.GetInstance.BigFontBold;
            foreach (KeyValuePair<string, IDMRRadio> radio in EquipmentList.GetIntance.GetRadioList())
            {
                _radios.Add(radio.Value);
                // Each radio is listed in the order the radio list enumerates them, shown as its
                // ID and name.
                this.clbRadios.Items.Add(radio.Value.GetRadioID() + " " + radio.Value.GetEquipmentName());
            }
            for (int i = 1; i <= 7; i++)
            {
                // Blank rows are placed here and given their day names by InitTimeMessageLanguage,
                // which sets them by index.
                this.clbWeekDays.Items.Add(string.Empty);
            }
            InitTimeMessageLanguage();
            this.SetTimeMessageEnable(false);
        }

        public void InitTimeMessageLanguage()
        {
            foreach (Control ctl in this.Controls)
            {
                // Labels whose text is "*" mark required fields and keep their text.
                if (ctl is Label && !ctl.Text.Trim().Equals("*"))
                {
                    // The control's Name is the language key, so renaming a label in the designer
                    // changes which text it gets.
                    ctl.Text = this.GetLanguageName(ctl.Name);
                    ctl.Font = _titleFont;
                    continue;
                }
                ctl.Font = _font;
            }
            // Clearing the items drops the selection, so the current mode is saved and restored
            // after the texts are reloaded.
            int mode = this.cbxSendMode.SelectedIndex;
            this.cbxSendMode.Items.Clear();
            this.cbxSendMode.Items.Add(GetLanguageName("SendTimeMode0"));
            this.cbxSendMode.Items.Add(GetLanguageName("SendTimeMode1"));
            this.cbxSendMode.SelectedIndex = mode;
            for (int i = 1; i <= 7; i++)
            {
                this.clbWeekDays.Items[i - 1] = GetLanguageName("WeekDay" + i);
            }
        }

        private String GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// Shows a timed message. The last argument (1 from both callers) is not used.
        /// </summary>
        public void InitTimeMessage(string sendTimeMode, string sendTimeFormat, string sendTime, string messageContent, string radioGuidList, bool enable, int reserved)
        {
            this.SendTimeMode = sendTimeMode;
            this.SendTimeFormat = sendTimeFormat;
            this.SendTime = sendTime;
            this.MessageContent = messageContent;
            this.TerminalTreeView = radioGuidList;
            this.SetTimeMessageEnable(enable);
        }

        public void SetTimeMessageEnable(bool enable)
        {
            foreach (Control ctl in this.Controls)
            {
                if (!(ctl is Label))
                {
                    ctl.Enabled = enable;
                }
            }
            // Set again because the loop above would enable the weekday list even in every-day
            // mode.
            this.clbWeekDays.Enabled = enable && this.SendTimeMode == "1";
        }

        private void cbxSendMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses cbxSendMode.Enabled as the editor's enabled state, so a disabled editor keeps
            // the weekday list disabled whatever the mode.
            this.clbWeekDays.Enabled = this.cbxSendMode.Enabled && this.SendTimeMode == "1";
        }
    }
}

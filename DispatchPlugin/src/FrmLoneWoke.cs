/*
 * Lays out a fixed 300×190 dialog from label and input rows, shows the radio's name and ID, and on
 * confirm reads the two minute counts and the message into a StartAloneWorkBusinessData request,
 * sends it through BusinessCenter and closes. SetRadio must run before confirm, because the click
 * handler reads the radio ID from _radio; the constructor calls it last, after the controls exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace DispatchPlugin
{
    /// <summary>
    /// 单机值守窗口: starts lone-worker watch on a radio. The alarm time (minutes without an
    /// answer before the alarm), the notice time before it and the message go to the server as
    /// StartLoneWorkRequest; stopping is a menu choice on a radio already on watch.
    /// </summary>
    public class FrmLoneWoke : Form
    {
        /// <summary>
        /// Set only by SetRadio; a null radio throws there, since its name and ID are read at once.
        /// </summary>
        private IDMRRadio _radio;
        private Label _lblRadio = new Label();
        private Label _lblAlarmTime = new Label();
        private Label _lblNoticeTime = new Label();
        private Label _lblMessage = new Label();
        private NumericUpDown _numAlarmTime = new NumericUpDown();
        private NumericUpDown _numNoticeTime = new NumericUpDown();
        private TextBox _txtMessage = new TextBox();
        private Button _btnConfirm = new Button();
        private Button _btnCancel = new Button();

        public FrmLoneWoke(IDMRRadio radio)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(47, 50, 76);
            ForeColor = ColorTranslator.FromHtml("#acb3ea");
            Font = AppConfig.GetInstance.LittleFontRegular;
            ClientSize = new Size(300, 190);
            Text = GlobalDispatch.GetInstance.GetLanguageName("LoneWorkForm_Title");

            // Rows sit 32 pixels apart (48, 80, 112), which leaves room for the radio label at 14
            // above them and the buttons at 150 below them.
            AddRow(_lblAlarmTime, "LoneWorkForm_AlarmTime", _numAlarmTime, 48);
            AddRow(_lblNoticeTime, "LoneWorkForm_NoticeTime", _numNoticeTime, 80);
            AddRow(_lblMessage, "LoneWorkForm_Message", _txtMessage, 112);
            _lblRadio.SetBounds(12, 14, 276, 22);
            // Maximum is set before Value so that each preset value stays within the allowed
            // range; the Minimum stays at the NumericUpDown default of 0.
            _numAlarmTime.Maximum = 1440;
            _numAlarmTime.Value = 30;
            _numNoticeTime.Maximum = 1440;
            _numNoticeTime.Value = 5;
            _btnConfirm.Text = GlobalDispatch.GetInstance.GetLanguageName("LoneWorkForm_BtnConfirm");
            _btnConfirm.SetBounds(60, 150, 86, 28);
            _btnConfirm.Click += new EventHandler(_btnConfirm_Click);
            _btnCancel.Text = GlobalDispatch.GetInstance.GetLanguageName("LoneWorkForm_BtnCancel");
            _btnCancel.SetBounds(160, 150, 86, 28);
            // Cancel only closes the dialog; no request is sent.
            _btnCancel.Click += delegate(object sender, EventArgs e) { Close(); };
            Controls.AddRange(new Control[] { _lblRadio, _btnConfirm, _btnCancel });
            SetRadio(radio);
        }

        /// <summary>
        /// The label starts at x 12 and the input at x 136 with width 152, so the input ends at 288
        /// and the right margin matches the left margin of 12. The label is lowered 3 pixels to
        /// line up with the 24-pixel input.
        /// </summary>
        private void AddRow(Label label, string languageKey, Control input, int y)
        {
            label.Text = GlobalDispatch.GetInstance.GetLanguageName(languageKey);
            label.SetBounds(12, y + 3, 120, 22);
            input.SetBounds(136, y, 152, 24);
            Controls.Add(label);
            Controls.Add(input);
        }

        public void SetRadio(IDMRRadio radio)
        {
            _radio = radio;
            // For a radio named Truck 5 with ID 1001, the label reads "Truck 5 (1001)".
            _lblRadio.Text = string.Format("{0} ({1})", radio.GetEquipmentName(), radio.GetRadioID());
        }

        private void _btnConfirm_Click(object sender, EventArgs e)
        {
            // The minute counts go out as the NumericUpDown decimal values, for example 30 and 5
            // when the presets are left unchanged.
            StartAloneWorkBusinessData stand = new StartAloneWorkBusinessData();
            stand.SetCommandGUID(GlobalCommandName.GUID);
            stand.SetCommandName("StartLoneWorkRequest");
            stand.RadioID = _radio.GetRadioID();
            stand.AlarmTime = _numAlarmTime.Value;
            stand.NoticeTime = _numNoticeTime.Value;
            stand.Message = _txtMessage.Text;
            BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(stand);
            Close();
        }
    }
}

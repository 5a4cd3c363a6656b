/*
 * A 30-pixel-high title bar for the log panel, reporting user choices to its owner only through
 * events. Three radio-style buttons, and the labels beside them, pick event list 0, 1 or 2 through
 * OnChooseLogEvent. The check button toggles a detail flag through OnShowDetail, the clear button
 * raises OnClearLogEvent, and the arrow button or a click on the bar itself toggles
 * OnVisibleLogEvent. Selection is shown by swapping image sets: SetBtnStatus resets all three
 * radios, then the clicked handler applies the selected images to its own button. Positions are
 * recomputed from the auto-sized label widths whenever the control is resized.
 */
using System;
using System.Windows.Forms;
using ClientConfig;
using System.Drawing;

namespace LogEventPlugin
{
    public class LogEventTitle : UserControl
    {
        /// <summary>
        /// Starts false and is flipped on every arrow or bar click; the new value is what
        /// OnVisibleLogEvent receives.
        /// </summary>
        private bool _bArrowDown = false;
        private ControlFactroy.MyButton btnArrow;
        private ControlFactroy.MyButton btnLogEvent;
        private ControlFactroy.MyButton btnGpsEvent;
        private ControlFactroy.MyButton btnTelemetryEvent;
        private ControlFactroy.MyButton btnClearEvent;
        private ControlFactroy.MyButton btnCheck;
        private Label lblLogName;
        private Label lblGPSName;
        private Label lblTelemetryName;
        private Label lblDetailName;
        private string _logEventTelemetry = string.Empty;
        private string _logEventTitle = string.Empty;
        private string _logEventGPSTitle = string.Empty;
        private string _showDetail = string.Empty;
        /// <summary>
        /// Flipped by btnCheck_Click and forced back to false when the telemetry list is chosen.
        /// </summary>
        private bool _bShowDetail = false;
        public event Action<bool> OnVisibleLogEvent;
        public event Action<bool> OnShowDetail;
        /// <summary>
        /// Receives 0 for the log list, 1 for GPS and 2 for telemetry, as raised by the three radio
        /// handlers.
        /// </summary>
        public event Action<int> OnChooseLogEvent;
        public event Action OnClearLogEvent;
        /// <summary>
        /// InitializeComponent must run first because LanguageChange sets fonts and text on labels
        /// it creates.
        /// </summary>
        public LogEventTitle()
        {
            InitializeComponent();
            LanguageChange();
            this.Height = 30;
        }

        /// <summary>
        /// Resets only the flags: no images change and no event is raised, so the next arrow or
        /// check click reports true whatever its image currently shows.
        /// </summary>
        public void SetLogEventTitle() {
            _bArrowDown = false;
            _bShowDetail = false;
        }

        /// <summary>
        /// Left items chain off label widths; for example, with lblLogName 53 wide, the GPS radio
        /// lands at 141 and its label at 155. Right items anchor to Width: at 886, the clear button
        /// sits at 857, so its 29 pixels end flush. With a detail label 41 wide, that label sits at
        /// 786 and the 19-pixel check at 766.
        /// </summary>
        private void LogEventTitle_SizeChanged(object sender, EventArgs e)
        {
            int iTop = 7;
            this.lblLogName.Location = new Point(54, iTop);

            int iLeft = 88 + this.lblLogName.Width;
            this.btnGpsEvent.Location = new Point(iLeft, 9);

            this.lblGPSName.Location = new Point(102 + this.lblLogName.Width, iTop);

            // iLeft now holds both label widths, so the telemetry items shift when either text
            // grows.
            iLeft = this.lblLogName.Width + this.lblGPSName.Width;
            this.btnTelemetryEvent.Location = new Point(136 + iLeft, 9);

            this.lblTelemetryName.Location = new Point(150 + iLeft, iTop);

            this.btnClearEvent.Location = new Point(this.Width - 29, 0);

            this.lblDetailName.Location = new Point(this.Width - 59 - this.lblDetailName.Width, iTop);

            this.btnCheck.Location = new Point(this.Width - 79 - this.lblDetailName.Width, 5);


        }

        /// <summary>
        /// The labels are AutoSize, so new text changes their widths. The positions derived from
        /// those widths are recomputed only by LogEventTitle_SizeChanged.
        /// </summary>
        public void LanguageChange()
        {
            this._logEventTitle = AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", "LogEventPlugin_Title");
            this._logEventGPSTitle = AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", "LogEventPluginGPS_Title");
            this._showDetail = AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", "LogEventPlugin_ShowDetail");
            this._logEventTelemetry = AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", "LogEventPluginTelemetry_Title");

            lblDetailName.Font = AppConfig.GetInstance.LittleFontBold;
            lblGPSName.Font = AppConfig.GetInstance.LittleFontBold;
            lblLogName.Font = AppConfig.GetInstance.LittleFontBold;
            lblTelemetryName.Font = AppConfig.GetInstance.LittleFontBold;

            lblDetailName.Text = this._showDetail;
            lblGPSName.Text = this._logEventGPSTitle;
            lblLogName.Text = this._logEventTitle;
            lblTelemetryName.Text = this._logEventTelemetry;
        }

        /// <summary>
        /// Sets the initial state: log radio selected, arrow up, check unchecked. Each label's
        /// Click shares its radio button's handler, and the control's own Click toggles the arrow.
        /// The fixed locations given here are replaced on the next resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnArrow = new ControlFactroy.MyButton();
            this.btnLogEvent = new ControlFactroy.MyButton();
            this.btnGpsEvent = new ControlFactroy.MyButton();
            this.btnTelemetryEvent = new ControlFactroy.MyButton();
            this.btnClearEvent = new ControlFactroy.MyButton();
            this.btnCheck = new ControlFactroy.MyButton();
            this.lblLogName = new Label();
            this.lblGPSName = new Label();
            this.lblTelemetryName = new Label();
            this.lblDetailName = new Label();
            this.SuspendLayout();
            // 
            // btnArrow
            // 
            this.btnArrow.BackColor = Color.Transparent;
            this.btnArrow.BackgroundImage = global::LogEventPlugin.Resource.log_arrow_up;
            this.btnArrow.BackMouseDownImage = global::LogEventPlugin.Resource.log_arrow_up;
            this.btnArrow.BackMouseOnImage = global::LogEventPlugin.Resource.log_arrow_up_on;
            this.btnArrow.BackNormalImage = global::LogEventPlugin.Resource.log_arrow_up;
            this.btnArrow.Location = new Point(7, 7);
            this.btnArrow.Name = "btnArrow";
            this.btnArrow.Size = new Size(26, 18);
            this.btnArrow.TabIndex = 4;
            this.btnArrow.UseVisualStyleBackColor = false;
            this.btnArrow.Click += new EventHandler(this.btnArrow_Click);
            // 
            // btnLogEvent
            // 
            this.btnLogEvent.BackColor = Color.Transparent;
            this.btnLogEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnLogEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_selected_down;
            this.btnLogEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_selected_on;
            this.btnLogEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnLogEvent.Location = new Point(40, 9);
            this.btnLogEvent.Name = "btnLogEvent";
            this.btnLogEvent.Size = new Size(13, 13);
            this.btnLogEvent.TabIndex = 5;
            this.btnLogEvent.UseVisualStyleBackColor = false;
            this.btnLogEvent.Click += new EventHandler(this.btnLogEvent_Click);
            // 
            // btnGpsEvent
            // 
            this.btnGpsEvent.BackColor = Color.Transparent;
            this.btnGpsEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnGpsEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_down;
            this.btnGpsEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_on;
            this.btnGpsEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnGpsEvent.Location = new Point(218, 9);
            this.btnGpsEvent.Name = "btnGpsEvent";
            this.btnGpsEvent.Size = new Size(13, 13);
            this.btnGpsEvent.TabIndex = 6;
            this.btnGpsEvent.UseVisualStyleBackColor = false;
            this.btnGpsEvent.Click += new EventHandler(this.btnGpsEvent_Click);
            // 
            // btnTelemetryEvent
            // 
            this.btnTelemetryEvent.BackColor = Color.Transparent;
            this.btnTelemetryEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnTelemetryEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_down;
            this.btnTelemetryEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_on;
            this.btnTelemetryEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnTelemetryEvent.Location = new Point(335, 9);
            this.btnTelemetryEvent.Name = "btnTelemetryEvent";
            this.btnTelemetryEvent.Size = new Size(13, 13);
            this.btnTelemetryEvent.TabIndex = 7;
            this.btnTelemetryEvent.UseVisualStyleBackColor = false;
            this.btnTelemetryEvent.Click += new EventHandler(this.btnTelemetryEvent_Click);
            // 
            // btnClearEvent
            // 
            this.btnClearEvent.BackColor = Color.Transparent;
            this.btnClearEvent.BackgroundImage = global::LogEventPlugin.Resource.clear;
            this.btnClearEvent.BackMouseDownImage = global::LogEventPlugin.Resource.clear_down;
            this.btnClearEvent.BackMouseOnImage = global::LogEventPlugin.Resource.clear_on;
            this.btnClearEvent.BackNormalImage = global::LogEventPlugin.Resource.clear;
            this.btnClearEvent.Location = new Point(852, 0);
            this.btnClearEvent.Name = "btnClearEvent";
            this.btnClearEvent.Size = new Size(29, 30);
            this.btnClearEvent.TabIndex = 8;
            this.btnClearEvent.UseVisualStyleBackColor = false;
            this.btnClearEvent.Click += new EventHandler(this.btnClearEvent_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.BackColor = Color.Transparent;
            this.btnCheck.BackgroundImage = global::LogEventPlugin.Resource.checkbox3;
            this.btnCheck.BackMouseDownImage = global::LogEventPlugin.Resource.checkbox3_down;
            this.btnCheck.BackMouseOnImage = global::LogEventPlugin.Resource.checkbox3_on;
            this.btnCheck.BackNormalImage = global::LogEventPlugin.Resource.checkbox3;
            this.btnCheck.Location = new Point(713, 5);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(19, 19);
            this.btnCheck.TabIndex = 9;
            this.btnCheck.UseVisualStyleBackColor = false;
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
            // 
            // lblLogName
            // 
            this.lblLogName.AutoSize = true;
            this.lblLogName.ForeColor = Color.White;
            this.lblLogName.Location = new Point(88, 9);
            this.lblLogName.Name = "lblLogName";
            this.lblLogName.Size = new Size(53, 12);
            this.lblLogName.TabIndex = 10;
            this.lblLogName.Text = "LogEvent";
            this.lblLogName.Click += new EventHandler(this.btnLogEvent_Click);
            // 
            // lblGPSName
            // 
            this.lblGPSName.AutoSize = true;
            this.lblGPSName.ForeColor = Color.White;
            this.lblGPSName.Location = new Point(255, 9);
            this.lblGPSName.Name = "lblGPSName";
            this.lblGPSName.Size = new Size(53, 12);
            this.lblGPSName.TabIndex = 11;
            this.lblGPSName.Text = "GPSEvent";
            this.lblGPSName.Click += new EventHandler(this.btnGpsEvent_Click);
            // 
            // lblTelemetryName
            // 
            this.lblTelemetryName.AutoSize = true;
            this.lblTelemetryName.ForeColor = Color.White;
            this.lblTelemetryName.Location = new Point(367, 9);
            this.lblTelemetryName.Name = "lblTelemetryName";
            this.lblTelemetryName.Size = new Size(89, 12);
            this.lblTelemetryName.TabIndex = 12;
            this.lblTelemetryName.Text = "TelemetryEvent";
            this.lblTelemetryName.Click += new EventHandler(this.btnTelemetryEvent_Click);
            // 
            // lblDetailName
            // 
            this.lblDetailName.AutoSize = true;
            this.lblDetailName.ForeColor = Color.White;
            this.lblDetailName.Location = new Point(738, 9);
            this.lblDetailName.Name = "lblDetailName";
            this.lblDetailName.Size = new Size(41, 12);
            this.lblDetailName.TabIndex = 13;
            this.lblDetailName.Text = "Detail";
            // 
            // LogEventTitle
            // 
            this.BackColor = Color.FromArgb(115, 119, 147);
            this.Controls.Add(this.lblDetailName);
            this.Controls.Add(this.lblTelemetryName);
            this.Controls.Add(this.lblGPSName);
            this.Controls.Add(this.lblLogName);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnClearEvent);
            this.Controls.Add(this.btnTelemetryEvent);
            this.Controls.Add(this.btnGpsEvent);
            this.Controls.Add(this.btnLogEvent);
            this.Controls.Add(this.btnArrow);
            this.Name = "LogEventTitle";
            this.Size = new Size(886, 30);
            this.SizeChanged += new EventHandler(this.LogEventTitle_SizeChanged);
            this.Click += new EventHandler(this.btnArrow_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the check button and detail label again, since the telemetry choice hides them,
        /// and puts all three radios in the unselected look.
        /// </summary>
        private void SetBtnStatus()
        {
            btnCheck.Visible = true;
            lblDetailName.Visible = true;
            this.btnLogEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnLogEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_down;
            this.btnLogEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_on;
            this.btnLogEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1;

            this.btnGpsEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnGpsEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_down;
            this.btnGpsEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_on;
            this.btnGpsEvent.BackNormalImage =  global::LogEventPlugin.Resource.radiobtn1;


            this.btnTelemetryEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1;
            this.btnTelemetryEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_down;
            this.btnTelemetryEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_on;
            this.btnTelemetryEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1;
        }

        /// <summary>
        /// The owner is notified before the images change. The clear button is shown again because
        /// the telemetry choice hides it.
        /// </summary>
        private void btnLogEvent_Click(object sender, EventArgs e)
        {
            if (this.OnChooseLogEvent!=null)
            {
                this.OnChooseLogEvent(0);
            }
            SetBtnStatus();
            this.btnLogEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnLogEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_selected_down;
            this.btnLogEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_selected_on;
            this.btnLogEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnClearEvent.Visible = true;
            
        }

        private void btnGpsEvent_Click(object sender, EventArgs e)
        {
            if (this.OnChooseLogEvent != null)
            {
                this.OnChooseLogEvent(1);
            }
            SetBtnStatus();
            this.btnGpsEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnGpsEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_selected_down;
            this.btnGpsEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_selected_on;
            this.btnGpsEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnClearEvent.Visible = true;
        }

        /// <summary>
        /// Besides selecting itself, this hides the detail controls and clear button. It forces the
        /// detail flag off and reports that through OnShowDetail, then resets the checkbox images
        /// so the check shows unchecked, matching the flag, when another list is chosen.
        /// </summary>
        private void btnTelemetryEvent_Click(object sender, EventArgs e)
        {
            if (this.OnChooseLogEvent != null)
            {
                this.OnChooseLogEvent(2);
            }

            SetBtnStatus();
            this.btnTelemetryEvent.BackgroundImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            this.btnTelemetryEvent.BackMouseDownImage = global::LogEventPlugin.Resource.radiobtn1_selected_down;
            this.btnTelemetryEvent.BackMouseOnImage = global::LogEventPlugin.Resource.radiobtn1_selected_on;
            this.btnTelemetryEvent.BackNormalImage = global::LogEventPlugin.Resource.radiobtn1_selected;
            lblDetailName.Visible = false;
            _bShowDetail = false;
            this.btnCheck.Visible = false;
            if (this.OnShowDetail != null)
            {
                OnShowDetail(_bShowDetail);
            }
            this.btnCheck.BackgroundImage = global::LogEventPlugin.Resource.checkbox3;
            this.btnCheck.BackMouseDownImage = global::LogEventPlugin.Resource.checkbox3_down;
            this.btnCheck.BackMouseOnImage = global::LogEventPlugin.Resource.checkbox3_on;
            this.btnCheck.BackNormalImage = global::LogEventPlugin.Resource.checkbox3;
            this.btnClearEvent.Visible = false;
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // Toggle first so the event carries the new state; the images then follow the same
            // value.
            _bShowDetail = !_bShowDetail;
            if (this.OnShowDetail != null)
            {
                OnShowDetail(_bShowDetail);
            }
                
            if (_bShowDetail)
            {
                this.btnCheck.BackgroundImage = global::LogEventPlugin.Resource.checkbox3_selected;
                this.btnCheck.BackMouseDownImage = global::LogEventPlugin.Resource.checkbox3_selected_down;
                this.btnCheck.BackMouseOnImage = global::LogEventPlugin.Resource.checkbox3_selected_on;
                this.btnCheck.BackNormalImage = global::LogEventPlugin.Resource.checkbox3_selected;
            }
            else
            {
                this.btnCheck.BackgroundImage = global::LogEventPlugin.Resource.checkbox3;
                this.btnCheck.BackMouseDownImage = global::LogEventPlugin.Resource.checkbox3_down;
                this.btnCheck.BackMouseOnImage = global::LogEventPlugin.Resource.checkbox3_on;
                this.btnCheck.BackNormalImage = global::LogEventPlugin.Resource.checkbox3;
            }
        }

        /// <summary>
        /// Only raises the event; the subscriber does the actual clearing.
        /// </summary>
        private void btnClearEvent_Click(object sender, EventArgs e)
        {
            if (this.OnClearLogEvent != null)
            {
                this.OnClearLogEvent();
            }
        }

        private void btnArrow_Click(object sender, EventArgs e)
        {
            // The first click sends true and switches to the down-arrow images; the next sends
            // false and restores the up arrow.
            _bArrowDown = !_bArrowDown;
            if (OnVisibleLogEvent!=null)
            {
                OnVisibleLogEvent(_bArrowDown);
            }
            if (_bArrowDown)
            {
                this.btnArrow.BackgroundImage = global::LogEventPlugin.Resource.log_arrow_down;
                this.btnArrow.BackMouseDownImage = global::LogEventPlugin.Resource.log_arrow_down;
                this.btnArrow.BackMouseOnImage = global::LogEventPlugin.Resource.log_arrow_down_on;
                this.btnArrow.BackNormalImage = global::LogEventPlugin.Resource.log_arrow_down;
            }
            else
            {
                this.btnArrow.BackgroundImage = global::LogEventPlugin.Resource.log_arrow_up;
                this.btnArrow.BackMouseDownImage = global::LogEventPlugin.Resource.log_arrow_up;
                this.btnArrow.BackMouseOnImage = global::LogEventPlugin.Resource.log_arrow_up_on;
                this.btnArrow.BackNormalImage = global::LogEventPlugin.Resource.log_arrow_up;
            }
      
           
            
        }
    }
}

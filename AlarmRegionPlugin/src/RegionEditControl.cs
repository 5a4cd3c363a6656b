/*
 * A WinForms control for editing an alarm region's name, colour and description, with Save and
 * Cancel buttons. The host fills it through SetRegionInfo: a non-empty guid means an existing
 * region and enables saving at once, while an empty guid means a new region, which stays blocked
 * until SetAllowSave is called. Save validates the text, hides the control and raises OnEditEvent;
 * Cancel hides it and raises OnCencelEvent, and both then clear the save gate. OnPaint repositions
 * the child controls and draws the labels and box frames on every paint, using strings fetched
 * from GlobalAlarmRegion and refreshed by OnLanguageChange.
 */
namespace AlarmRegionPlugin
{
    using ClientConfig;
    using ControlFactroy;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class RegionEditControl : UserControl
    {
        /// <summary>
        /// The only tip form opened by this control; showTipsForm closes and disposes the previous
        /// one before creating the next.
        /// </summary>
        private TipsNormalForm _tipsFrm;
        /// <summary>
        /// Empty while adding a new region; the save, cancel and colour handlers derive isAdd from
        /// it.
        /// </summary>
        private string _regionGuid = string.Empty;
        private string _regionName = string.Empty;
        private string _regionColor = string.Empty;
        private string _regionDes = string.Empty;
        private string _btnSave = string.Empty;
        private string _btnCancel = string.Empty;
        private Font _font;
        /// <summary>
        /// Save gate: set by SetRegionInfo with a non-empty guid or by SetAllowSave, cleared after
        /// a successful Save or a Cancel.
        /// </summary>
        private bool _IsSave;
        private IContainer components;
        private TextBox tbRegionDes;
        private TextBox tbRegionName;
        private MyButton btnSave;
        private MyButton btnCancel;
        private Panel ColorPanel;

        public RegionEditControl()
        {
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.EnableNotifyMessage, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Must run before the button setup below, because the buttons are created inside
            // InitializeComponent.
            this.InitializeComponent();
            this._font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
            this._regionName = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Name");
            this._regionColor = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Color");
            this._regionDes = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Show");
            this._btnSave = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Save");
            this._btnCancel = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Cancel");
            this.btnSave.Text = this._btnSave;
            this.btnCancel.Text = this._btnCancel;
            this.btnSave.Font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            this.btnCancel.Font = ClientConfig.AppConfig.GetInstance.BigFontBold;
        }

        /// <summary>
        /// Strings are reloaded on the calling thread, but the button changes go through Invoke to
        /// reach the UI thread. Invalidate then repaints the labels. Any exception is swallowed,
        /// including the one Invoke raises when no handle exists yet, so the buttons can keep their
        /// old text.
        /// </summary>
        public void OnLanguageChange()
        {
            try
            {
                this._font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
                this._regionName = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Name");
                this._regionColor = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Color");
                this._regionDes = GlobalAlarmRegion.GetInstance.GetLanguageName("Label_Show");
                this._btnSave = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Save");
                this._btnCancel = GlobalAlarmRegion.GetInstance.GetLanguageName("Button_Cancel");
                base.Invoke(new Action(delegate
                {
                    this.btnSave.Text = this._btnSave;
                    this.btnCancel.Text = this._btnCancel;
                    this.btnSave.Font = ClientConfig.AppConfig.GetInstance.BigFontBold;
                    this.btnCancel.Font = ClientConfig.AppConfig.GetInstance.BigFontBold;
                    base.Invalidate();
                }));
            }
            catch
            {
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ColorTranslator.FromHtml("#1a1d29")))
            {
                // Only the name and colour labels are measured, because the description box sits
                // on its own row under its label.
                SizeF ef = e.Graphics.MeasureString(this._regionName, ClientConfig.AppConfig.GetInstance.BigFontRegular);
                SizeF ef2 = e.Graphics.MeasureString(this._regionColor, ClientConfig.AppConfig.GetInstance.BigFontRegular);
                float labelWidth = (ef.Width > ef2.Width) ? ef.Width : ef2.Width;
                // The name box and colour panel start 15px right of the wider label, as measured
                // in BigFontRegular, the font they are drawn in. For label widths 40 and 52, x is 67.
                this.tbRegionName.Location = new Point(15 + (int)labelWidth, 12);
                // Stretches the name box to 12px short of the right edge; at the designer width of
                // 259 with x = 67 it is 180 wide.
                this.tbRegionName.Width = (base.Width - this.tbRegionName.Location.X) - 12;
                this.ColorPanel.Height = 24;
                this.ColorPanel.Location = new Point(15 + (int)labelWidth, 46);
                // The description box starts at 12 and leaves 8px on the right; at width 259 it is
                // 239 wide.
                this.tbRegionDes.Width = base.Width - 20;
                this.tbRegionDes.Location = new Point(12, 103);
                // These positions and sizes replace the designer values on every paint. Both
                // buttons are 86x40, and Cancel at x 164 ends at 250, inside the 259-wide control.
                this.btnSave.Location = new Point(12, 192);
                this.btnCancel.Size = new Size(0x56, 40);
                this.btnCancel.Location = new Point(0xa4, 192);
                this.btnSave.Size = new Size(0x56, 40);
                e.Graphics.DrawString(this._regionName, ClientConfig.AppConfig.GetInstance.BigFontRegular, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), 8f, 13f);
                e.Graphics.DrawString(this._regionColor, ClientConfig.AppConfig.GetInstance.BigFontRegular, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), 8f, 50f);
                e.Graphics.DrawString(this._regionDes, ClientConfig.AppConfig.GetInstance.BigFontRegular, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), 8f, 82f);
                // Frames each box one pixel outside its bounds, because the text boxes are created
                // with BorderStyle.None.
                e.Graphics.DrawRectangle(pen, new Rectangle(this.tbRegionName.Location.X - 1, this.tbRegionName.Location.Y - 1, this.tbRegionName.Width + 2, this.tbRegionName.Height + 2));
                e.Graphics.DrawRectangle(pen, new Rectangle(this.ColorPanel.Location.X - 1, this.ColorPanel.Location.Y - 1, this.ColorPanel.Width + 2, this.ColorPanel.Height + 2));
                e.Graphics.DrawRectangle(pen, new Rectangle(this.tbRegionDes.Location.X - 1, this.tbRegionDes.Location.Y - 1, this.tbRegionDes.Width + 2, this.tbRegionDes.Height + 2));
            }
        }

        /// <summary>
        /// Defaults let a caller pass just a colour for a new region; the guid alone decides
        /// whether saving is enabled immediately.
        /// </summary>
        public void SetRegionInfo(Color regionColor, string regionName = "", string regionDescription = "", string regionGuid = "")
        {
            this.tbRegionDes.Text = regionDescription;
            this.tbRegionName.Text = regionName;
            this.ColorPanel.BackColor = regionColor;
            this._regionGuid = regionGuid;
            this._IsSave = !string.IsNullOrEmpty(this._regionGuid);
        }

        /// <summary>
        /// Unblocks Save for a new region; until then Save shows the "Region_MessageBox_PointText"
        /// tip.
        /// </summary>
        public void SetAllowSave()
        {
            this._IsSave = true;
        }

        /// <summary>
        /// Checks run in this order: empty name, forbidden characters in the name, forbidden
        /// characters in the description, then the save gate. The first failure shows a tip and
        /// leaves the control visible. The name is not trimmed, so a name of only spaces passes the
        /// empty check.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string tiptext = this.tbRegionName.Text;
                if (string.IsNullOrEmpty(tiptext))
                {
                    tiptext = GlobalAlarmRegion.GetInstance.GetLanguageName("Region_MessageBox_NameText");
                    this.showTipsForm(2, tiptext);
                }
                else if ((((tiptext.Contains(">") || tiptext.Contains("<")) || (tiptext.Contains("'") || tiptext.Contains("\""))) || tiptext.Contains("&")) || tiptext.Contains(@"\"))
                {
                    tiptext = GlobalAlarmRegion.GetInstance.GetLanguageName("Region_MessageBox_RegionText");
                    this.showTipsForm(2, tiptext);
                }
                else
                {
                    // Trimming is used only for the check; the event below receives the untrimmed
                    // description.
                    string strDes = this.tbRegionDes.Text.Trim();
                    if ((((strDes.Contains(">") || strDes.Contains("<")) || (strDes.Contains("'") || strDes.Contains("\""))) || strDes.Contains("&")) || strDes.Contains(@"\"))
                    {
                        tiptext = tiptext = GlobalAlarmRegion.GetInstance.GetLanguageName("Region_MessageBox_DesText");
                        this.showTipsForm(2, tiptext);
                    }
                    else if (!this._IsSave)
                    {
                        tiptext = GlobalAlarmRegion.GetInstance.GetLanguageName("Region_MessageBox_PointText");
                        this.showTipsForm(2, tiptext);
                    }
                    else
                    {
                        // Hidden before the event is raised, and the gate is cleared afterwards,
                        // so the next edit has to enable saving again.
                        base.Visible = false;
                        if (this.OnEditEvent != null)
                        {
                            bool isAdd = string.IsNullOrEmpty(this._regionGuid);
                            this.OnEditEvent(isAdd, this.tbRegionName.Text, this.ColorPanel.BackColor, this.tbRegionDes.Text, this._regionGuid);
                        }
                        this._IsSave = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. Every caller in this control passes type 2.
        /// </summary>
        private void showTipsForm(int type, string text)
        {
            base.Invoke(new Action(delegate
            {
                if (this._tipsFrm != null)
                {
                    this._tipsFrm.Close();
                    this._tipsFrm.Dispose();
                }
                this._tipsFrm = new TipsNormalForm(type, text, ClientConfig.AppConfig.GetInstance.BigFontRegular);
                this._tipsFrm.Name = "Tips";
                this._tipsFrm.ShowInTaskbar = false;
                this._tipsFrm.StartPosition = FormStartPosition.Manual;
                Screen screen = Screen.FromControl(this);
                // Centres the tip on the screen holding this control, then shifts it 141px right
                // (half of 282), at y 102. For a screen at left 0, 1920 wide, and a 400-wide tip,
                // x = (1920 + 282 - 400) / 2 = 901.
                this._tipsFrm.Location = new Point(screen.Bounds.Left + ((screen.Bounds.Width + 0x11a) - this._tipsFrm.Width) / 2, 0x66);
                this._tipsFrm.Show(this);
            }));
        }


        /// <summary>
        /// Leaves the fields as they are; only visibility, the event and the save gate change.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Visible = false;
            if (this.OnCencelEvent != null)
            {
                bool isAdd = string.IsNullOrEmpty(this._regionGuid);
                this.OnCencelEvent(isAdd);
            }
            this._IsSave = false;
        }

        /// <summary>
        /// The panel's back colour holds the chosen colour, which Save passes on. OnChangeColor
        /// fires only while adding, so for an existing region the host sees the new colour only
        /// through OnEditEvent.
        /// </summary>
        private void ColorPanel_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.ColorPanel.BackColor = dialog.Color;
                bool isAdd = string.IsNullOrEmpty(this._regionGuid);
                if ((this.OnChangeColor != null) && isAdd)
                {
                    this.OnChangeColor(dialog.Color);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OnPaint overrides the positions and sizes set here. What lasts are the text box heights,
        /// the colour panel's 101px width, and the length limits: 200 characters for the name and
        /// 256 for the description.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbRegionDes = new TextBox();
            this.tbRegionName = new TextBox();
            this.ColorPanel = new Panel();
            this.btnCancel = new MyButton();
            this.btnSave = new MyButton();
            base.SuspendLayout();
            this.tbRegionDes.BorderStyle = BorderStyle.None;
            this.tbRegionDes.Font = new Font("SimSun", 12f);
            this.tbRegionDes.Location = new Point(14, 0x70);
            this.tbRegionDes.MaxLength = 0x100;
            this.tbRegionDes.Multiline = true;
            this.tbRegionDes.Name = "tbRegionDes";
            this.tbRegionDes.Size = new Size(230, 0x39);
            this.tbRegionDes.TabIndex = 2;
            this.tbRegionName.BorderStyle = BorderStyle.None;
            this.tbRegionName.Font = new Font("SimSun", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.tbRegionName.Location = new Point(0x3f, 14);
            this.tbRegionName.MaxLength = 200;
            this.tbRegionName.Name = "tbRegionName";
            this.tbRegionName.Size = new Size(180, 0x13);
            this.tbRegionName.TabIndex = 3;
            this.ColorPanel.Location = new Point(0x41, 0x3b);
            this.ColorPanel.Name = "ColorPanel";
            this.ColorPanel.Size = new Size(0x65, 20);
            this.ColorPanel.TabIndex = 7;
            this.ColorPanel.Click += new EventHandler(this.ColorPanel_Click);
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = Resource.btn1;
            this.btnCancel.BackMouseDownImage = Resource.btn1_down;
            this.btnCancel.BackMouseOnImage = Resource.btn1_on;
            this.btnCancel.BackNormalImage = Resource.btn1;
            this.btnCancel.Location = new Point(0xa6, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x56, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "myButton2";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.BackgroundImage = Resource.btn1;
            this.btnSave.BackMouseDownImage = Resource.btn1_down;
            this.btnSave.BackMouseOnImage = Resource.btn1_on;
            this.btnSave.BackNormalImage = Resource.btn1;
            this.btnSave.Location = new Point(12, 186);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(0x56, 40);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "myButton1";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resource.Zone_detailBg;
            base.Controls.Add(this.ColorPanel);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.tbRegionName);
            base.Controls.Add(this.tbRegionDes);
            base.Name = "RegionEditControl";
            base.Size = new Size(0x103, 0xec);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Arguments: isAdd, name, colour, description (untrimmed), and guid (empty when adding).
        /// </summary>
        public event Action<bool, string, Color, string, string> OnEditEvent;

        /// <summary>
        /// Raised only while adding a new region, each time a colour is confirmed in the dialog.
        /// </summary>
        public event Action<Color> OnChangeColor;

        /// <summary>
        /// Carries isAdd, so the host can tell whether a new region or an edit was abandoned.
        /// </summary>
        public event Action<bool> OnCencelEvent;
    }
}

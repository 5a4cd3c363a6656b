/*
 * A point-of-interest edit panel where the user types a name and a description and picks an icon
 * type from an owner-drawn combo. Save checks the text, then hides the panel and raises
 * OnEditEvent with the new/existing flag, name, icon index, description and guid, while Cancel
 * hides it and raises OnCencelEvent. SetPointInfo loads a point before editing, and SetAllowSave
 * opens the save gate for a new point. Labels come from the plugin language table, and OnPaint
 * both places the child controls beside the measured labels and draws the labels and box borders.
 * Combo changes made in code detach the handler first, so only user picks raise OnAddPointEvent.
 */
using ClientConfig;
using ControlFactroy;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace POIPlugin
{
    public partial class PointEditControl : UserControl
    {
        /// <summary>
        /// At most one tips form is kept; showTipsForm closes and disposes the previous one before
        /// showing a new one.
        /// </summary>
        private TipsNormalForm _tipsFrm;
        private Font _font = null;
        /// <summary>
        /// Save gate: btnSave_Click refuses to raise OnEditEvent while this is false, and both save
        /// and cancel set it back to false.
        /// </summary>
        private bool _IsSave;

        /// <summary>
        /// Arguments are isNew (guid empty), name, icon index in the combo, description and guid.
        /// </summary>
        public event Action<bool, string, int, string, string> OnEditEvent;

        /// <summary>
        /// Carries only the isNew flag, taken from whether the guid is empty.
        /// </summary>
        public event Action<bool> OnCencelEvent;

        /// <summary>
        /// Raised with the item key such as "Police", not the localized text.
        /// </summary>
        public event Action<string> OnAddPointEvent;

        /// <summary>  
        /// 构造函数
        /// </summary>  
        public PointEditControl()
        {
            // The control paints its own labels and borders, so painting is double-buffered and
            // done entirely in OnPaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            _font = AppConfig.GetInstance.BigFontRegular;
            _regionName = GetLanguageName("Label_Name");
            _regionColor = GetLanguageName("Label_Color");
            _regionDes = GetLanguageName("Label_Show");
            _btnSave = GetLanguageName("Button_Save");
            _btnCancel = GetLanguageName("Button_Cancel");
            btnSave.Text = _btnSave;
            btnCancel.Text = _btnCancel;
            btnSave.Font = AppConfig.GetInstance.BigFontBold;
            btnCancel.Font = AppConfig.GetInstance.BigFontBold;

            // The order must match the pointImage list, because one index selects both the drawn
            // icon and the int sent by OnEditEvent; each key also forms the language key "Image_"
            // + key.
            cbx_image.Items.Add("InterestPoint");
            cbx_image.Items.Add("WarningPoint");
            cbx_image.Items.Add("Police");
            cbx_image.Items.Add("Emergency");
            cbx_image.Items.Add("FireHouse");
            cbx_image.Items.Add("School");
            // Detached so the initial selection does not raise OnAddPointEvent.
            cbx_image.SelectedIndexChanged -= cbx_image_SelectedIndexChanged;
            cbx_image.SelectedIndex = 0;
            cbx_image.SelectedIndexChanged += cbx_image_SelectedIndexChanged;
        }



        /// <summary>
        /// Re-reads every localized string and the font, then updates the buttons on the UI thread
        /// through Invoke. Any exception, including one from Invoke before the control has a
        /// handle, is swallowed.
        /// </summary>
        public void OnLanguageChange()
        {
            try
            {
                _font = AppConfig.GetInstance.BigFontRegular;
                _regionName = GetLanguageName("Label_Name");
                _regionColor = GetLanguageName("Label_Color");
                _regionDes = GetLanguageName("Label_Show");
                _btnSave = GetLanguageName("Button_Save");
                _btnCancel = GetLanguageName("Button_Cancel");
                this.Invoke(new Action(() =>
                {
                    btnSave.Text = _btnSave;
                    btnCancel.Text = _btnCancel;
                    btnSave.Font = AppConfig.GetInstance.BigFontBold;
                    btnCancel.Font = AppConfig.GetInstance.BigFontBold;
                    // Repainting makes OnPaint re-measure the new label texts and move the boxes
                    // to fit them.
                    this.Invalidate();
                }));
            }
            catch
            {

            }
        }

        /// <summary>  
        /// 重绘方法 
        /// </summary>  
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(System.Drawing.ColorTranslator.FromHtml("#1a1d29")))
            {
                // Layout is recomputed on every paint, so label widths that change with the
                // language shift the name box and combo.
                SizeF Regname = e.Graphics.MeasureString(_regionName, AppConfig.GetInstance.BigFontRegular);
                SizeF Regcolor = e.Graphics.MeasureString(_regionColor, AppConfig.GetInstance.BigFontRegular);
                // The label column is as wide as the wider of the two labels, measured in
                // BigFontRegular. For widths 40 and 55, the name box and combo start at x = 70.
                float labelWidth = Regname.Width > Regcolor.Width ? Regname.Width : Regcolor.Width;
                tbRegionName.Location = new Point(15 + (int)labelWidth, 12);
                // The box stretches to 12 px from the right edge; with the designer width 259 and
                // X = 70, the width is 259 - 70 - 12 = 177.
                tbRegionName.Width = this.Width - tbRegionName.Location.X - 12;
                cbx_image.Location = new Point(15 + (int)labelWidth, 42);
                cbx_image.Width = this.Width - cbx_image.Location.X - 12;
                // With width 259 the description box is 239 wide, leaving 12 px on the left and 8
                // on the right.
                tbRegionDes.Width = this.Width - 20;
                tbRegionDes.Location = new Point(12, 103);
                btnSave.Location = new Point(12, 192);
                btnCancel.Size = new Size(86, 40);
                btnCancel.Location = new Point(164, 192);
                btnSave.Size = new Size(86, 40);
                e.Graphics.DrawString(_regionName, AppConfig.GetInstance.BigFontRegular, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(8, 13));
                e.Graphics.DrawString(_regionColor, AppConfig.GetInstance.BigFontRegular, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(8, 50));
                e.Graphics.DrawString(_regionDes, AppConfig.GetInstance.BigFontRegular, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(8, 82));
                // The text boxes have no border, so a one-pixel frame is drawn just outside each
                // box and the combo.
                e.Graphics.DrawRectangle(pen, new Rectangle(tbRegionName.Location.X - 1, tbRegionName.Location.Y - 1, tbRegionName.Width + 2, tbRegionName.Height + 2));
                e.Graphics.DrawRectangle(pen, new Rectangle(cbx_image.Location.X - 1, cbx_image.Location.Y - 1, cbx_image.Width + 2, cbx_image.Height + 2));
                e.Graphics.DrawRectangle(pen, new Rectangle(tbRegionDes.Location.X - 1, tbRegionDes.Location.Y - 1, tbRegionDes.Width + 2, tbRegionDes.Height + 2));
            }
        }

        /// <summary>
        /// Empty means the point being edited is new; that drives isNew in both events and the save
        /// gate in SetPointInfo.
        /// </summary>
        private string _regionGuid = string.Empty;

        private string _regionName = string.Empty;

        private string _regionColor = string.Empty;

        private string _regionDes = string.Empty;

        private string _btnSave = string.Empty;

        private string _btnCancel = string.Empty;

        private bool _isChange = true;

        /// <summary> 
        /// 设置区域编辑内容 
        /// </summary>   
        public void SetPointInfo(int pointType, string pointName = "", string pointDescription = "", string pointGuid = "")
        {
            // A pointType at or beyond the item count falls back to 0; for example, 7 with six
            // items selects InterestPoint. The handler is detached so loading does not raise
            // OnAddPointEvent.
            try
            {
                cbx_image.SelectedIndexChanged -= cbx_image_SelectedIndexChanged;
                if (cbx_image.Items.Count > pointType)
                {
                    cbx_image.SelectedIndex = pointType;
                }
                else
                {
                    cbx_image.SelectedIndex = 0;
                }
                cbx_image.SelectedIndexChanged += cbx_image_SelectedIndexChanged;
                tbRegionDes.Text = pointDescription;
                tbRegionName.Text = pointName;
                _regionGuid = pointGuid;
                // An existing point (guid set) may be saved at once and its icon type is locked; a
                // new point keeps the combo enabled and the gate closed until SetAllowSave.
                _IsSave = !string.IsNullOrEmpty(_regionGuid);
                cbx_image.Enabled = !_IsSave;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the save gate without touching the guid, so a new point then saves with isNew
        /// true.
        /// </summary>
        public void SetAllowSave()
        {
            _IsSave = true;
        }
        /// <summary> 
        /// 编辑完成按钮点击 
        /// </summary> 
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order, and the first failure shows a tip and returns: empty name,
                // a forbidden character in the name, a forbidden character in the trimmed
                // description, then the closed gate. The name is not trimmed, so a name of only
                // spaces passes.
                string regionName = tbRegionName.Text;
                if (regionName == null || regionName == "")
                {
                    string text = GetLanguageName("POI_MessageBox_NameText");
                    showTipsForm(TipsOpType.ErrorType, text);
                    return;
                }
                // The forbidden characters are > < ' " & and backslash, for both the name and the
                // description.
                if (regionName.Contains(">") || regionName.Contains("<") || regionName.Contains("'") || regionName.Contains("\"") || regionName.Contains("&") || regionName.Contains(@"\"))
                {

                    string text = GetLanguageName("POI_MessageBox_RegionText");
                    showTipsForm(TipsOpType.ErrorType, text);
                    return;
                }
                string regionDes = tbRegionDes.Text.Trim();
                if (regionDes.Contains(">") || regionDes.Contains("<") || regionDes.Contains("'") || regionDes.Contains("\"") || regionDes.Contains("&") || regionDes.Contains(@"\"))
                {
                    string text = GetLanguageName("POI_MessageBox_DesText");
                    showTipsForm(TipsOpType.ErrorType, text);
                    return;
                }
                if (!_IsSave)
                {
                    string textPoint = GetLanguageName("POI_MessageBox_PointText");
                    showTipsForm(TipsOpType.ErrorType, textPoint);
                    return;
                }
                // The panel is hidden before the event is raised. The description sent is the
                // untrimmed box text.
                this.Visible = false;
                if (OnEditEvent != null)
                {
                    var isNew = string.IsNullOrEmpty(_regionGuid);
                    OnEditEvent.Invoke(isNew, tbRegionName.Text, cbx_image.SelectedIndex, tbRegionDes.Text, _regionGuid);
                }
                // Afterwards the gate closes and the combo returns to index 0 without raising
                // OnAddPointEvent; the name and description texts are left as they were.
                _IsSave = false;
                cbx_image.SelectedIndexChanged -= cbx_image_SelectedIndexChanged;
                cbx_image.SelectedIndex = 0;
                cbx_image.SelectedIndexChanged += cbx_image_SelectedIndexChanged;
            }
            catch
            {

            }
        }

        /// <summary>
        /// The tip is centred on a point offset 141 px right of the middle of the control's screen,
        /// at a fixed y of 102; on a screen at left 0 and 1920 wide, a 300-wide tip gets x = (1920
        /// + 282 - 300) / 2 = 951.
        /// </summary>
        private void showTipsForm(TipsOpType type, string text)
        {
            this.Invoke(new Action(() =>
            {
                if (_tipsFrm != null)
                {
                    _tipsFrm.Close();
                    _tipsFrm.Dispose();
                }
                _tipsFrm = new TipsNormalForm((int)type, text, AppConfig.GetInstance.BigFontRegular);
                _tipsFrm.Name = "Tips";
                _tipsFrm.ShowInTaskbar = false;
                _tipsFrm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                var slecetedScreen = Screen.FromControl(this);
                var screenX = slecetedScreen.Bounds.Left + (slecetedScreen.Bounds.Width + 282 - this._tipsFrm.Width) / 2;
                _tipsFrm.Location = new Point(screenX, 102);
                _tipsFrm.Show(this);
            }));
        }
        /// <summary> 
        /// 取消编辑按钮点击 
        /// </summary> 
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the panel and closes the save gate, but leaves the texts, guid and combo
            // selection unchanged.
            this.Visible = false;
            if (OnCencelEvent != null)
            {
                var isNew = string.IsNullOrEmpty(_regionGuid);
                OnCencelEvent.Invoke(isNew);
            }
            _IsSave = false;
        }

        private string GetLanguageName(string key)
        {
            // The lookup result is turned into text with ToString, so every label and message goes
            // through this single path.
            var o = AppConfig.GetInstance.GetPluginLanguage("POIPlugin", key);
            return o.ToString();
        }

        /// <summary>
        /// Each item is drawn with its icon at the left of the item bounds and its localized
        /// "Image_" label starting just past the image width, in the default font of a new
        /// FontDialog.
        /// </summary>
        private void cbx_image_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                System.Drawing.Rectangle r = e.Bounds;
                Size imgSize = pointImage.ImageSize;

                FontDialog dialog = new FontDialog();
                Font textFont = dialog.Font;

                // draw
                if (e.Index >= 0)
                {
                    string str = (string)cbx_image.Items[e.Index];
                    var strShow = GetLanguageName("Image_" + str);
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Near;
                    if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                    {
                        pointImage.Draw(e.Graphics, r.Left, r.Top, e.Index);
                        e.Graphics.DrawString(strShow, textFont, new SolidBrush(System.Drawing.Color.Black), r.Left + imgSize.Width, r.Top);
                        e.DrawFocusRectangle();
                    }
                    else
                    {
                        pointImage.Draw(e.Graphics, r.Left, r.Top, e.Index);
                        e.Graphics.DrawString(strShow, textFont, new SolidBrush(System.Drawing.Color.Black), r.Left + imgSize.Width, r.Top);
                        e.DrawFocusRectangle();
                    }
                }
            }
            catch
            {
            }
        }

        private void cbx_image_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (OnAddPointEvent != null)
                {
                    // Sends the selected key; any exception here, for example from a handler, is
                    // swallowed.
                    OnAddPointEvent.Invoke(cbx_image.SelectedItem.ToString());
                }
            }
            catch
            {


            }
        }
    }
}

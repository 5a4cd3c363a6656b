/*
 * Shows a borderless, fixed 427×281 dialog that sets GPS tracking for one radio: upload by time,
 * by distance, or both joined by OR/AND, plus whether to draw a tracking line and its colour.
 * Apart from two NumericUpDown boxes, the whole face is painted by hand in DrawResetTrackingBack,
 * which also stores the hit rectangles that the mouse handlers test. State is loaded from the
 * IDMRRadio in the constructor or in SetResetTrackingRadio, changes on mouse release, and is
 * turned into images by ResetCheckBox. On confirm, if a handler is subscribed, SendTracking writes
 * the settings back to the radio and sends the tracking messages before OnEventDialogResult is
 * raised and the form closes.
 */
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using MessageCenter;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DispatchPlugin
{
    public class FrmResetTracking : Form
    {
        #region 变量定义

        /// <summary>
        /// Prefix for the method name in log entries written by SendTracking's catch block.
        /// </summary>
        private string className = "DispatchPlugin.FrmResetTracking.";
        #region 事件
        /// <summary>
        /// Raised on confirm with (true, radio equipment GUID, the command GUID returned by
        /// SendTracking, ScreenIndex) and on cancel with (false, empty, empty, 0); confirm only
        /// touches the radio when a handler is attached.
        /// </summary>
        public event Action<bool, string, string, int> OnEventDialogResult;
        #endregion 事件

        /// <summary>
        /// Radio whose settings are shown and written back; SetResetTrackingRadio can swap it while
        /// the form is open.
        /// </summary>
        private IDMRRadio _pDMRRadio;
        /// <summary>
        /// Upload interval box, labelled with the "Second" string; range 1–86400, enabled only
        /// while the time checkbox is ticked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numRRSTimers;
        /// <summary>
        /// Distance box, labelled with the "Meter" string; range 100–30000, enabled only while the
        /// distance checkbox is ticked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numDistance;

        #region CheckBox
        /// <summary>
        /// Image drawn now for each control; ResetCheckBox sets the normal variant and the mouse
        /// handlers swap in hover or pressed variants.
        /// </summary>
        private System.Drawing.Image _imageTime = Resource.checkbox1;
        private System.Drawing.Image _imageDistance = Resource.checkbox1;
        private System.Drawing.Image _imageShowRoutes = Resource.checkbox1;
        //a|b
        private System.Drawing.Image _imageOr = Resource.radiobtn1;
        //a&b
        private System.Drawing.Image _imageAnd = Resource.radiobtn1;
        /// <summary>
        /// Hit rectangles stay empty until DrawResetTrackingBack assigns them, so clicks before the
        /// first paint hit no control.
        /// </summary>
        private System.Drawing.Rectangle _rectTime = new System.Drawing.Rectangle();
        private System.Drawing.Rectangle _rectDistance = new System.Drawing.Rectangle();
        private System.Drawing.Rectangle _rectShowRoutes = new System.Drawing.Rectangle();
        private System.Drawing.Rectangle _rectOr = new System.Drawing.Rectangle();
        private System.Drawing.Rectangle _rectAnd = new System.Drawing.Rectangle();
        /// <summary>
        /// Colour of the tracking line, loaded from and saved to the radio as a 32-bit ARGB int.
        /// </summary>
        private System.Drawing.Color _tracklineColor = System.Drawing.Color.Red;
        /// <summary>
        /// Checkbox states for time and distance; both may be unticked at once.
        /// </summary>
        private bool _bTime = false;
        private bool _bDistance = false;
        //0按钮显示：没用，1按钮显示：选中，2按钮显示：正常
        private int _bOr = 0;
        /// <summary>
        /// Same 0/1/2 encoding as _bOr. Both are 0 unless time and distance are both ticked; then
        /// one is 1 and the other 2, so exactly one radio button is selected.
        /// </summary>
        private int _bAnd = 0;
        private bool _bShowRoutes = false;
        #endregion CheckBox

        /// <summary>
        /// Last pointer position in client coordinates; WndProc uses it to decide whether a left
        /// press landed on the title strip.
        /// </summary>
        System.Drawing.Point _mouseMove = new System.Drawing.Point(0, 0);
        #region 确认和取消按钮
        /// <summary>
        /// Button images switch to btn1_on while hovered and back to btn1 when the pointer leaves
        /// every control.
        /// </summary>
        private System.Drawing.Image _imageBtnConfirm = Resource.btn1;
        private System.Drawing.Rectangle _rectBtnConfirm = new System.Drawing.Rectangle();
        private System.Drawing.Image _imageBtnCancel = Resource.btn1;
        private System.Drawing.Rectangle _rectBtnCancel = new System.Drawing.Rectangle();
        #endregion 确认和取消按钮

        #region 标题栏
        /// <summary>
        /// Strip of the top 25 pixels that acts as a drag handle for the borderless form.
        /// </summary>
        private System.Drawing.Rectangle _rectTitle = new System.Drawing.Rectangle();
        #endregion 标题栏

        /// <summary>
        /// Hit area for the colour swatch; OnMouseDown tests the pointer moved up by 20, so clicks
        /// at x 290–309, y 180–199 open the colour dialog.
        /// </summary>
        private System.Drawing.Rectangle _rectColor = new System.Drawing.Rectangle();

        #region CheckBox图片
        /// <summary>
        /// Eight image states per control kind: normal, disabled, pressed (Down) and hover (On),
        /// each with a selected counterpart.
        /// </summary>
        private System.Drawing.Image ImageCheckBox = Resource.checkbox1;
        private System.Drawing.Image ImageCheckBoxDisable = Resource.checkbox1_disable;
        private System.Drawing.Image ImageCheckBoxDown = Resource.checkbox1_down;
        private System.Drawing.Image ImageCheckBoxOn = Resource.checkbox1_on;
        private System.Drawing.Image ImageCheckBoxSeleced = Resource.checkbox1_selected;
        private System.Drawing.Image ImageCheckBoxSelecedDisable = Resource.checkbox1_selected_disable;
        private System.Drawing.Image ImageCheckBoxSelecedDown = Resource.checkbox1_selected_down;
        private System.Drawing.Image ImageCheckBoxSelecedOn = Resource.checkbox1_selected_on;
        /// <summary>
        /// RadioBtn图片
        /// </summary>
        private System.Drawing.Image ImageRadioBtn = Resource.radiobtn1;
        private System.Drawing.Image ImageRadioBtnDisable = Resource.radiobtn1_disable;
        private System.Drawing.Image ImageRadioBtnDown = Resource.radiobtn1_down;
        private System.Drawing.Image ImageRadioBtnOn = Resource.radiobtn1_on;
        private System.Drawing.Image ImageRadioBtnSeleced = Resource.radiobtn1_selected;
        private System.Drawing.Image ImageRadioBtnSelecedDisable = Resource.radiobtn1_selected_disable;
        private System.Drawing.Image ImageRadioBtnSelecedDown = Resource.radiobtn1_selected_down;
        private System.Drawing.Image ImageRadioBtnSelecedOn = Resource.radiobtn1_selected_on;

        #endregion CheckBox图片
        #endregion 变量定义


        /// <summary>
        /// Builds the form and loads the radio's current tracking settings into the controls.
        /// </summary>
        public FrmResetTracking(IDMRRadio pRadio)
        {


            // Must run first: it creates numRRSTimers and numDistance, which are read and set
            // below.
            InitializeComponent();
            //创建双缓冲
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);

            // Title strip spans the full width and the 25-pixel bar painted by the background
            // image.
            _rectTitle = new System.Drawing.Rectangle(0, 0, 427, 25);

            // Equal minimum and maximum sizes fix the form at 427×281, the size every hard-coded
            // drawing coordinate assumes.
            MinimumSize = new System.Drawing.Size(427, 281);
            MaximumSize = new System.Drawing.Size(427, 281);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            //用于显示当前电台的信息
            _pDMRRadio = pRadio;

            // Out-of-range values fall back to Minimum rather than the nearest bound, since
            // NumericUpDown.Value throws outside Minimum..Maximum; e.g. an interval of 0 or of
            // 100000 both show as 1.
            int nGpsInterval = _pDMRRadio.GetGpsInterval();
            if (numRRSTimers.Maximum >= nGpsInterval && numRRSTimers.Minimum <= nGpsInterval)
            {
                numRRSTimers.Value = nGpsInterval;
            }
            else
            {
                numRRSTimers.Value = numRRSTimers.Minimum;
            }
            // FromArgb(int) reads the packed ARGB value that SendTracking stores with ToArgb.
            _tracklineColor = System.Drawing.Color.FromArgb(_pDMRRadio.TrackingLineColor);
            _bShowRoutes = _pDMRRadio.IsDrawTrackingLine;
            int nDistance = _pDMRRadio.GetDistance();
            if (numDistance.Maximum >= nDistance && numDistance.Minimum <= nDistance)
            {
                numDistance.Value = nDistance;
            }
            else
            {
                numDistance.Value = numDistance.Minimum;
            }

            // Flag mapping: 0 and 2 time only, 1 distance only, 3 both with AND, 4 both with OR.
            // Any other value keeps the field defaults: nothing ticked and both radio buttons
            // disabled.
            int nAndOrFlag = _pDMRRadio.GetAndOrFlag();
            if (nAndOrFlag == 0)
            {
                //time only
                _bDistance = false;
                _bTime = true;
                _bOr = 0;
                _bAnd = 0;
            }
            else if (nAndOrFlag == 1)
            {
                //distance only
                _bDistance = true;
                _bTime = false;
                _bOr = 0;
                _bAnd = 0;
            }
            else if (nAndOrFlag == 2)
            {
                //time only
                _bDistance = false;
                _bTime = true;
                _bOr = 0;
                _bAnd = 0;
            }
            else if (nAndOrFlag == 3)
            {
                //time and distance, AND selected
                _bDistance = true;
                _bTime = true;
                _bOr = 2;
                _bAnd = 1;
            }
            else if (nAndOrFlag == 4)
            {
                //time and distance, OR selected
                _bDistance = true;
                _bTime = true;
                _bOr = 1;
                _bAnd = 2;
            }

            // The number boxes follow their checkboxes so only the active criteria can be edited.
            numRRSTimers.Enabled = _bTime;
            numDistance.Enabled = _bDistance;
            // Turns the loaded state into images; nothing is painted until the form's first paint.
            ResetCheckBox();
        }

        /// <summary>
        /// 初始化Checkbox
        /// </summary>
        private void ResetCheckBox()
        {
            // Maps state to normal, non-hover images, which also clears any hover or pressed look.
            // Radio codes map 0 to disabled, 1 to selected and 2 to unselected; a code outside 0–2
            // keeps the previous image.
            _imageTime = _bTime ? ImageCheckBoxSeleced : ImageCheckBox;
            _imageDistance = _bDistance ? ImageCheckBoxSeleced : ImageCheckBox;
            if (_bOr == 0)
            {
                _imageOr = ImageRadioBtnDisable;
            }
            else if (_bOr == 1)
            {
                _imageOr = ImageRadioBtnSeleced;
            }
            else if (_bOr == 2)
            {
                _imageOr = ImageRadioBtn;
            }

            if (_bAnd == 0)
            {
                _imageAnd = ImageRadioBtnDisable;
            }
            else if (_bAnd == 1)
            {
                _imageAnd = ImageRadioBtnSeleced;
            }
            else if (_bAnd == 2)
            {
                _imageAnd = ImageRadioBtn;
            }
            _imageShowRoutes = _bShowRoutes ? ImageCheckBoxSeleced : ImageCheckBox;
        }

        /// <summary>
        /// 设置点击的电台信息
        /// </summary>
        /// <param name="pRadio">当前电台</param>
        public void SetResetTrackingRadio(IDMRRadio pRadio)
        {
            // Reloads the form from another radio with the constructor's rules, except that an
            // unknown and/or flag keeps the previous selection state. Any exception is swallowed,
            // so a failure part-way leaves a mix of old and new values on screen.
            try
            {
                _pDMRRadio = pRadio;
                int nGpsInterval = _pDMRRadio.GetGpsInterval();
                if (numRRSTimers.Maximum >= nGpsInterval && numRRSTimers.Minimum <= nGpsInterval)
                {
                    numRRSTimers.Value = nGpsInterval;
                }
                else
                {
                    numRRSTimers.Value = numRRSTimers.Minimum;
                }
                _tracklineColor = System.Drawing.Color.FromArgb(_pDMRRadio.TrackingLineColor);
                _bShowRoutes = _pDMRRadio.IsDrawTrackingLine;
                int nDistance = _pDMRRadio.GetDistance();
                if (numDistance.Maximum >= nDistance && numDistance.Minimum <= nDistance)
                {
                    numDistance.Value = nDistance;
                }
                else
                {
                    numDistance.Value = numDistance.Minimum;
                }
                _tracklineColor = System.Drawing.Color.FromArgb(_pDMRRadio.TrackingLineColor);
                _bShowRoutes = _pDMRRadio.IsDrawTrackingLine;
                int nAndOrFlag = _pDMRRadio.GetAndOrFlag();
                // As in the constructor, flags 0 and 2 both load as time only.
                if (nAndOrFlag == 1)
                {
                    //distance only
                    _bDistance = true;
                    _bTime = false;
                    _bOr = 0;
                    _bAnd = 0;
                }
                else if (nAndOrFlag == 0 || nAndOrFlag == 2)
                {
                    //time only
                    _bDistance = false;
                    _bTime = true;
                    _bOr = 0;
                    _bAnd = 0;
                }
                else if (nAndOrFlag == 3)
                {
                    //time and distance, AND selected
                    _bDistance = true;
                    _bTime = true;
                    _bOr = 2;
                    _bAnd = 1;
                }
                else if (nAndOrFlag == 4)
                {
                    //time and distance, OR selected
                    _bDistance = true;
                    _bTime = true;
                    _bOr = 1;
                    _bAnd = 2;
                }
                numRRSTimers.Enabled = _bTime;
                numDistance.Enabled = _bDistance;
                ResetCheckBox();
                // Repaint is needed here because the state changed without any mouse event to
                // trigger one.
                Invalidate();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Every paint redraws the whole face, including fresh hit rectangles.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawResetTrackingBack(e.Graphics);
        }

        /// <summary>
        /// 窗口回调消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //移动鼠标按下键
            if (m.Msg == 0x201 && _rectTitle.Contains(_mouseMove))
            {
                //更改消息为：非客户区按下鼠标
                m.Msg = 0xA1;
                m.LParam = IntPtr.Zero;
                m.WParam = new IntPtr(2);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 重绘窗口背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawResetTrackingBack(Graphics g)
        {
            // Draws everything into an off-screen bitmap and copies it to the screen in one call,
            // so the controls don't flicker.
            Bitmap backimage = new Bitmap(this.Width, this.Height);
            Graphics mG = Graphics.FromImage(backimage);
            mG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            mG.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            //画背景图片
            mG.DrawImage(Resource.ResetTracking_bg, new Rectangle(0, 0, 427, 281));
            //画标题
            string strTitle = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Titile");
            Font fontTime = AppConfig.GetInstance.LittleFontBold;
            SizeF stringSize = mG.MeasureString(strTitle, fontTime);
            //黑色字体
            Brush brushBlack = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29"));
            //白色字体
            Brush brushWhite = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            // Centres the title in the 25-pixel bar: a 15-pixel-high string gives y = (26 − 15) /
            // 2 = 5.5.
            mG.DrawString(strTitle, fontTime, brushWhite, new PointF(10, (25 + 1 - stringSize.Height) / 2));
            //画界面
            //GPS数据上传
            string strGPSDataUpload = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_GPSDataUpload");
            SizeF gpsSizeF = mG.MeasureString(strGPSDataUpload, fontTime);
            // Section heading centred in a 25-pixel band starting at y 50: height 15 gives y = 50
            // + (25 − 15) / 2 = 55. The track heading below uses the band starting at y 150.
            mG.DrawString(strGPSDataUpload, fontTime, brushBlack, new PointF(33, 50 + (150 - 125 - gpsSizeF.Height) / 2));
            //轨迹
            string strTrackRoutes = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_TrackRoutes");
            SizeF trackSizeF = mG.MeasureString(strTrackRoutes, fontTime);
            mG.DrawString(strTrackRoutes, fontTime, brushBlack, new PointF(33, 150 + (200 - 175 - trackSizeF.Height) / 2));
            //画确认和取消按钮
            mG.DrawImage(_imageBtnConfirm, new Rectangle(100, 231, 86, 40));
            // Button hit rectangles match the drawn button images exactly.
            _rectBtnConfirm = new Rectangle(100, 231, 86, 40);

            mG.DrawImage(_imageBtnCancel, new Rectangle(240, 231, 86, 40));
            _rectBtnCancel = new Rectangle(240, 231, 86, 40);

            //画内容
            fontTime = new Font(fontTime, FontStyle.Regular);


            // Each checkbox or radio image is 13×13, and its rectangle is stored for hit testing
            // before the image is drawn.
            _rectTime = new Rectangle(36, 88, 13, 13);
            mG.DrawImage(_imageTime, _rectTime);
            string strTime = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Time");
            mG.DrawString(strTime, fontTime, brushBlack, new PointF(53, 88));

            _rectOr = new Rectangle(150, 88, 13, 13);
            mG.DrawImage(_imageOr, _rectOr);
            string strOr = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Or");
            mG.DrawString(strOr, fontTime, brushBlack, new PointF(165, 86));
            _rectAnd = new Rectangle(190, 88, 13, 13);
            mG.DrawImage(_imageAnd, _rectAnd);
            string strAnd = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_And");
            mG.DrawString(strAnd, fontTime, brushBlack, new PointF(206, 86));
            _rectDistance = new Rectangle(280, 88, 13, 13);
            mG.DrawImage(_imageDistance, _rectDistance);
            string strDistance = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Distance");
            mG.DrawString(strDistance, fontTime, brushBlack, new PointF(296, 88));
            string strSecond = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Second");
            mG.DrawString(strSecond, fontTime, brushBlack, new PointF(105, 115));
            string strMeter = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Meter");
            mG.DrawString(strMeter, fontTime, brushBlack, new PointF(348, 115));
            //轨迹
            _rectShowRoutes = new Rectangle(36, 187, 13, 13);
            mG.DrawImage(_imageShowRoutes, _rectShowRoutes);
            string strTrackline = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_Trackline");
            mG.DrawString(strTrackline, fontTime, brushBlack, new PointF(56, 187));
            string strTracklineColor = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_TracklineColor");
            SizeF trackLineSizeF = mG.MeasureString(strTracklineColor, fontTime);
            // Right-aligns the colour label so it ends 2 pixels before x 285, left of the swatch:
            // a 60-pixel-wide label starts at 285 − 60 − 2 = 223.
            mG.DrawString(strTracklineColor, fontTime, brushBlack, new PointF(285 - (int)trackLineSizeF.Width - 2, 187));

            //确认按钮
            fontTime = AppConfig.GetInstance.BigFontBold;
            string btnConfirm = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_BtnConfirm");
            SizeF confirmSizeF = mG.MeasureString(btnConfirm, fontTime);
            // Centres the caption in the 86×40 button: a 50×20 caption gives offsets (86 − 50) / 2
            // = 18 and (40 − 20) / 2 = 10, so it is drawn at (118, 241).
            int nTempWidth = (86 - (int)confirmSizeF.Width) / 2;
            int nTempHeight = (40 - (int)confirmSizeF.Height) / 2;
            mG.DrawString(btnConfirm, fontTime, brushBlack, new PointF(100 + nTempWidth, 231 + nTempHeight));

            //取消按钮
            string btnCancel = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_BtnCancel");
            SizeF cancelSizeF = mG.MeasureString(btnCancel, fontTime);
            nTempWidth = (86 - (int)cancelSizeF.Width) / 2;
            nTempHeight = (40 - (int)cancelSizeF.Height) / 2;
            mG.DrawString(btnCancel, fontTime, brushBlack, new PointF(240 + nTempWidth, 231 + nTempHeight));

            //轨迹线颜色
            mG.FillRectangle(new System.Drawing.SolidBrush(_tracklineColor), new Rectangle(290, 185, 20, 20));
            _rectColor = new Rectangle(290, 160, 20, 20);
            System.Drawing.Pen blackPan = new System.Drawing.Pen(System.Drawing.ColorTranslator.FromHtml("#1a1d29"));
            mG.DrawLines(blackPan, new System.Drawing.Point[] {new System.Drawing.Point(288,183),new System.Drawing.Point(312,183),
                new System.Drawing.Point(312,183+24),new System.Drawing.Point(288,183+24),new System.Drawing.Point(288,183)});

            // Only the bitmap and its Graphics are released after the copy.
            g.DrawImage(backimage, 0, 0);
            mG.Dispose();
            backimage.Dispose();
            brushBlack.Dispose();
        }



        /// <summary>
        /// Tracks the pointer and gives the control under it its hover image. Only the final else
        /// restores normal images, so one control's hover look stays until the pointer reaches an
        /// area outside every control.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            System.Drawing.Point pt = e.Location;
            _mouseMove = pt;
            if (_rectTime.Contains(e.Location))
            {
                _imageTime = _bTime ? ImageCheckBoxSelecedOn : ImageCheckBoxOn;
            }
            else if (_rectOr.Contains(e.Location))
            {
                // A disabled radio button stays disabled on hover and on press.
                if (_bOr == 0)
                {
                    _imageOr = ImageRadioBtnDisable;
                }
                else if (_bOr == 1)
                {
                    _imageOr = ImageRadioBtnSelecedOn;
                }
                else if (_bOr == 2)
                {
                    _imageOr = ImageRadioBtnOn;
                }
            }
            else if (_rectAnd.Contains(e.Location))
            {
                if (_bAnd == 0)
                {
                    _imageAnd = ImageRadioBtnDisable;
                }
                else if (_bAnd == 1)
                {
                    _imageAnd = ImageRadioBtnSelecedOn;
                }
                else if (_bAnd == 2)
                {
                    _imageAnd = ImageRadioBtnOn;
                }
            }
            else if (_rectDistance.Contains(e.Location))
            {
                _imageDistance = _bDistance ? ImageCheckBoxSelecedOn : ImageCheckBoxOn;
            }
            else if (_rectShowRoutes.Contains(e.Location))
            {
                _imageShowRoutes = _bShowRoutes ? ImageCheckBoxSelecedOn : ImageCheckBoxOn;
            }
            else if (_rectBtnConfirm.Contains(pt))
            {
                _imageBtnConfirm = Resource.btn1_on;
                Invalidate(_rectBtnConfirm);
            }
            else if (_rectBtnCancel.Contains(pt))
            {
                _imageBtnCancel = Resource.btn1_on;
                Invalidate(_rectBtnCancel);
            }
            else
            {
                ResetCheckBox();
                _imageBtnConfirm = Resource.btn1;
                _imageBtnCancel = Resource.btn1;
            }

            Invalidate();
        }
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Capture is set by WinForms on a press in the client area; only the left button shows
            // pressed images.
            if (Capture && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                System.Drawing.Point nowPoint = e.Location;
                if (_rectTime.Contains(e.Location))
                {
                    _imageTime = _bTime ? ImageCheckBoxSelecedDown : ImageCheckBoxDown;
                }
                else if (_rectOr.Contains(e.Location))
                {
                    if (_bOr == 0)
                    {
                        _imageOr = ImageRadioBtnDisable;
                    }
                    else if (_bOr == 1)
                    {
                        _imageOr = ImageRadioBtnSelecedDown;
                    }
                    else if (_bOr == 2)
                    {
                        _imageOr = ImageRadioBtnDown;
                    }
                }
                else if (_rectAnd.Contains(e.Location))
                {
                    if (_bAnd == 0)
                    {
                        _imageAnd = ImageRadioBtnDisable;
                    }
                    else if (_bAnd == 1)
                    {
                        _imageAnd = ImageRadioBtnSelecedDown;
                    }
                    else if (_bAnd == 2)
                    {
                        _imageAnd = ImageRadioBtnDown;
                    }
                }
                else if (_rectDistance.Contains(e.Location))
                {
                    _imageDistance = _bDistance ? ImageCheckBoxSelecedDown : ImageCheckBoxDown;
                }
                else if (_rectShowRoutes.Contains(e.Location))
                {
                    _imageShowRoutes = _bShowRoutes ? ImageCheckBoxSelecedDown : ImageCheckBoxDown;
                }
                else if (_rectColor.Contains(new Point(nowPoint.X, nowPoint.Y - 20)))
                {
                    // The colour dialog opens on press, not release, and is modal; cancelling it
                    // keeps the old colour.
                    ColorDialog colorDialog = new ColorDialog();
                    colorDialog.Color = _tracklineColor;
                    if (colorDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _tracklineColor = colorDialog.Color;
                        Invalidate(_rectColor);
                    }
                }
                else
                {
                    // A press outside every control restores the normal images.
                    ResetCheckBox();
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Set by the caller; it is returned through OnEventDialogResult on confirm only.
        /// </summary>
        public int ScreenIndex { get; set; }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // State changes on release. The checkbox and radio tests form one chain, while the
            // button tests below are a separate chain run after it.
            if (Capture && e.Button == MouseButtons.Left)
            {
                System.Drawing.Point nowPoint = e.Location;
                if (_rectTime.Contains(e.Location))
                {
                    // After toggling, if both criteria are ticked, AND is preselected (or 2, and
                    // 1); otherwise both radios are disabled. E.g. distance ticked and time
                    // unticked: a click on time gives AND selected.
                    _bTime = !_bTime;
                    if (_bTime && _bDistance == true)
                    {
                        _bOr = 2;
                        _bAnd = 1;
                    }
                    else
                    {
                        _bOr = 0;
                        _bAnd = 0;
                    }

                }
                else if (_rectOr.Contains(e.Location))
                {
                    // Clicking OR while it is selected swaps to AND, and clicking it while
                    // unselected selects it, so every click on either enabled radio flips the
                    // choice. Clicks on a disabled one (0) change nothing.
                    if (_bOr == 1)
                    {
                        _bAnd = 1;
                        _bOr = 2;
                    }
                    else if (_bOr == 2)
                    {
                        _bAnd = 2;
                        _bOr = 1;
                    }
                }
                else if (_rectAnd.Contains(e.Location))
                {
                    if (_bAnd == 1)
                    {
                        _bOr = 1;
                        _bAnd = 2;
                    }
                    else if (_bAnd == 2)
                    {
                        _bOr = 2;
                        _bAnd = 1;
                    }
                }
                else if (_rectDistance.Contains(e.Location))
                {
                    _bDistance = !_bDistance;
                    if (_bTime && _bDistance == true)
                    {
                        _bOr = 2;
                        _bAnd = 1;
                    }
                    else
                    {
                        _bOr = 0;
                        _bAnd = 0;
                    }
                }
                else if (_rectShowRoutes.Contains(e.Location))
                {
                    _bShowRoutes = !_bShowRoutes;
                }
                if (_rectBtnConfirm.Contains(nowPoint))
                {
                    if (OnEventDialogResult != null)
                    {
                        // IsTracking is set before SendTracking runs and stays set even if
                        // SendTracking fails and returns an empty string.
                        _pDMRRadio.IsTracking = true;
                        string nGroup = SendTracking();
                        OnEventDialogResult(true, _pDMRRadio.GetEquipmentGUID(), nGroup, ScreenIndex);
                    }
                    // The form closes whether or not a handler is attached; without one, no
                    // settings are saved or sent.
                    Close();
                }
                else if (_rectBtnCancel.Contains(nowPoint))
                {
                    if (OnEventDialogResult != null)
                    {
                        OnEventDialogResult(false, string.Empty, string.Empty, 0);
                    }
                    Close();
                }
                else
                {
                    // Any other click refreshes which boxes are enabled and which images show.
                    numRRSTimers.Enabled = _bTime;
                    numDistance.Enabled = _bDistance;
                    ResetCheckBox();
                    Invalidate();
                }

            }

        }


        /// <summary>
        /// 发送GPS追踪
        /// </summary>
        private string SendTracking()
        {
            try
            {
                // Flag rule: both ticked with OR gives 4, both with AND gives 3, distance only
                // gives 1, and everything else, including nothing ticked, gives 2. Time only is
                // therefore always saved as 2, never 0.
                int nGPSFlag = 0;
                string strTrackingGroupGuid = string.Empty;
                if (_bTime && _bDistance)
                {
                    //or
                    if (_bOr == 1)
                    {
                        nGPSFlag = 4;
                    }
                    //and
                    else
                    {
                        nGPSFlag = 3;
                    }
                }
                else
                {
                    nGPSFlag = _bDistance ? 1 : 2;
                }
                
                // The interval is stored for every flag except distance only.
                if (nGPSFlag != 1)
                {
                    int nGPSInterval = _pDMRRadio.GetGpsInterval();
                    nGPSInterval = (int)numRRSTimers.Value;
                    _pDMRRadio.SetGpsInterval(nGPSInterval);
                }
                _pDMRRadio.SetAndOrFlag(nGPSFlag);

                //all but time-only have distance data
                if (nGPSFlag != 2)
                {
                    int nDistanceInterval = (int)numDistance.Value;
                    _pDMRRadio.SetDistance(nDistanceInterval);
                }

                //AND selected: max time of one day
                if (_bAnd == 1)
                {
                    _pDMRRadio.SetMaxTime(86400);
                }

                GPSTrackingStartBusinessData sendData = new GPSTrackingStartBusinessData();
                // This GUID is both the start command's ID and the value returned to the caller as
                // the group string.
                strTrackingGroupGuid = GlobalCommandName.GUID;
                sendData.SetCommandGUID(strTrackingGroupGuid);
                sendData.SetCommandName("GPS Tracking Start");
                sendData.MasterGUID = _pDMRRadio.GetLoginMasterGUID();
                sendData.RadioID = _pDMRRadio.GetRadioID();
                // Interval, flag and distance are read back from the radio after the setters, so
                // the message carries what the radio object holds.
                sendData.IntervalTime = _pDMRRadio.GetGpsInterval();
                sendData.StartTime = "0000-00-00 00:00:00";
                sendData.EndTime = "0000-00-00 00:00:00";
                sendData.AndOrFlag = _pDMRRadio.GetAndOrFlag();
                sendData.Distance = _pDMRRadio.GetDistance();
                sendData.MaxTime = 24 * 3600;
                BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(sendData, 0);
                _pDMRRadio.IsBusy = true;

                //发送设备更新通知
                DeviceBusinessData deviceData = new DeviceBusinessData();
                deviceData.SetEquipmentGUID(_pDMRRadio.GetEquipmentGUID());
                deviceData.SetRadioID(_pDMRRadio.GetRadioID());
                deviceData.SetEquipmentName(_pDMRRadio.GetEquipmentName());
                deviceData.SetTalkGroupGUID(_pDMRRadio.GetTalkGroupGUID());
                deviceData.SetHasGps(_pDMRRadio.GetHasGps());
                deviceData.SetEnableGps(_pDMRRadio.GetEnableGps());
                deviceData.SetGpsInterval(_pDMRRadio.GetGpsInterval());
                deviceData.SetRRSInterval(_pDMRRadio.GetRRSInterval());
                deviceData.SetIconGUID(_pDMRRadio.GetIconGUID());
                deviceData.SetImageGUID(_pDMRRadio.GetImageGUID());
                deviceData.SetHasTms(_pDMRRadio.GetHasTms());
                deviceData.SetDescription(_pDMRRadio.GetDescription());
                deviceData.SetAndOrFlag(_pDMRRadio.GetAndOrFlag());
                deviceData.SetDistance(_pDMRRadio.GetDistance());
                deviceData.RadioType = _pDMRRadio.RadioType;
                // Telemetry values are attached only when the radio has a VIO list.
                if (_pDMRRadio.VIOList != null)
                {
                    deviceData.VIOTelemetryList = _pDMRRadio.VIOList.Values;
                }
                deviceData.SetCommandName("Update Device");
                deviceData.SetCommandGUID(GlobalCommandName.GUID);
                BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(deviceData, 0);

                // The line settings are saved on the radio after both messages have been sent.
                _pDMRRadio.IsDrawTrackingLine = _bShowRoutes;
                _pDMRRadio.TrackingLineColor = _tracklineColor.ToArgb();

                GPSTrackingStatusChangeBusinessData pGPSTrackingStatusChangeBusinessData = new GPSTrackingStatusChangeBusinessData();
                pGPSTrackingStatusChangeBusinessData.SetCommandGUID(GlobalCommandName.GUID);
                pGPSTrackingStatusChangeBusinessData.SetCommandName("GPSTrackingStatusChange");
                pGPSTrackingStatusChangeBusinessData.IsCancelAll = false;
                pGPSTrackingStatusChangeBusinessData.RadioGuid = _pDMRRadio.GetEquipmentGUID();
                pGPSTrackingStatusChangeBusinessData.TrackLineColor = _tracklineColor.ToArgb();
                // The status change asks for a track line if the checkbox is ticked; otherwise it
                // uses AppConfig's IsShowTrack, so unticking cannot hide the line while that
                // setting is true.
                bool _IsShowTrackBool = _bShowRoutes;
                if (!_IsShowTrackBool)
                {
                    _IsShowTrackBool = AppConfig.GetInstance.IsShowTrack;
                }
                pGPSTrackingStatusChangeBusinessData.IsTrackLine = _IsShowTrackBool;
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(pGPSTrackingStatusChangeBusinessData);
                return strTrackingGroupGuid;
            }
            catch (Exception ex)
            {
                // On failure, steps already done stay done; returning an empty string lets confirm
                // still raise the event and close.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendTracking",
                                                                         0,
                                                                         ex.Message + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Creates the two number boxes: interval 1–86400 in steps of 30 (default 300) and distance
        /// 100–30000 in steps of 30 (default 100), both at y 112 under their checkboxes and just
        /// left of the unit labels drawn at y 115.
        /// </summary>
        private void InitializeComponent()
        {
            this.numRRSTimers = new System.Windows.Forms.NumericUpDown();
            this.numDistance = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numRRSTimers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
            this.SuspendLayout();
            // 
            // numRRSTimers
            // 
            this.numRRSTimers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(179)))), ((int)(((byte)(234)))));
            this.numRRSTimers.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRRSTimers.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numRRSTimers.Location = new System.Drawing.Point(38, 112);
            this.numRRSTimers.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numRRSTimers.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRRSTimers.Name = "numRRSTimers";
            this.numRRSTimers.Size = new System.Drawing.Size(66, 22);
            this.numRRSTimers.TabIndex = 5;
            this.numRRSTimers.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // numDistance
            // 
            this.numDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(179)))), ((int)(((byte)(234)))));
            this.numDistance.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDistance.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numDistance.Location = new System.Drawing.Point(282, 112);
            this.numDistance.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.numDistance.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numDistance.Name = "numDistance";
            this.numDistance.Size = new System.Drawing.Size(66, 22);
            this.numDistance.TabIndex = 6;
            this.numDistance.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // FrmResetTracking
            // 
            this.ClientSize = new System.Drawing.Size(427, 281);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.numRRSTimers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmResetTracking";
            this.Text = "FrmResetTracking";
            ((System.ComponentModel.ISupportInitialize)(this.numRRSTimers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Shows a borderless, fixed-size dialog for choosing whether a push-to-talk shortcut key is used
 * and which key it is. All visuals are drawn by hand: the constructor fixes the layout and loads
 * localized captions, OnPaint renders them, and the mouse handlers hit-test fixed rectangles to
 * swap normal, hover and pressed images. WndProc lets the top strip drag the window. The key box
 * accepts only F1–F12 or Space. The caller reads IsShortCutKey and ShortCutKey after the dialog
 * closes with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DispatchPlugin
{
    public partial class FrmPTTSetting : Form
    {
        Font _font;
        /// <summary>
        /// Key name returned by ShortCutKey; it falls back to "Space" when the constructor gets
        /// null or empty, and it changes only when tbKey_KeyDown accepts a key.
        /// </summary>
        private string _strShortCutKey = string.Empty;
        private bool _bShortCutKey;
        /// <summary>
        /// Drag strip across the top 28 pixels, set in the constructor; WndProc turns a left press
        /// inside it into a title-bar press.
        /// </summary>
        private Rectangle _moveRect = new Rectangle();

        /// <summary>
        /// Last pointer position seen by OnMouseMove; WndProc tests this instead of the press
        /// message's own coordinates.
        /// </summary>
        private Point _mouseMove = new Point();

        /// <summary>
        /// Each image/rectangle pair is drawn by DrawCallBackImage and hit-tested by the mouse
        /// handlers, in client coordinates of the fixed 280x176 surface.
        /// </summary>
        private Image _confirmImage = Resource.btn1;
        private Rectangle _confirmRect = new Rectangle(19, 122, 86, 40);

        private Image _CancelImage = Resource.btn1;
        private Rectangle _cancelRect = new Rectangle(176, 122, 86, 40);

        private Image _checkShortCutKey = Resource.checkbox1;
        private Rectangle _rectShortCutKey = new Rectangle(22, 44, 13, 13);
        private Image _closeImage = Resource.Close;
        private Rectangle _closeRect = new Rectangle(257, 6, 18, 18);

        /// <summary>
        /// Localized captions, filled once in the constructor from GlobalDispatch language keys and
        /// drawn on every paint.
        /// </summary>
        private string _pttSettingTitle = string.Empty;
        private string _shortcutKey = string.Empty;
        private string _confirmName = string.Empty;
        private string _cancelName = string.Empty;
        private string _shortKeyName = string.Empty;

        public FrmPTTSetting(bool bShortCutKey, string strShortKey)
        {
            // UserPaint with AllPaintingInWmPaint and double buffering leaves all drawing to
            // OnPaint, with no separate background erase.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            _moveRect = new Rectangle(0, 0, 280, 28);
            tbKey.Location = new Point(22, 72);
            tbKey.Size = new Size(237, 21);
            tbKey.BackColor = ColorTranslator.FromHtml("#737793");
            tbKey.ForeColor = Color.White;
            tbKey.Font = ClientConfig.AppConfig.GetInstance.BigFontBold;

            // Equal minimum and maximum sizes lock the form at 280x176, matching the hard-coded
            // rectangles and background size.
            this.MinimumSize = new Size(280, 176);
            this.MaximumSize = new Size(280, 176);
            _bShortCutKey = bShortCutKey;
            _strShortCutKey = strShortKey;
            // Only the stored key defaults to "Space"; tbKey below still shows the raw argument,
            // so an empty argument leaves the box blank while ShortCutKey returns "Space".
            if (string.IsNullOrEmpty(_strShortCutKey))
            {
                _strShortCutKey = "Space";
            }
            _pttSettingTitle = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_PttSetting_Title");
            _shortcutKey = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_PttSetting_ShortcutKey");
            _confirmName = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_BtnConfirm");
            _cancelName = GlobalDispatch.GetInstance.GetLanguageName("ResetTrackingForm_BtnCancel");
            _shortKeyName = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_PttSettingName");
            _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected : Resource.checkbox1;
            tbKey.Text = strShortKey;
            tbKey.Enabled = _bShortCutKey;
            _font = ClientConfig.AppConfig.GetInstance.LittleFontBold;
        }

        #region 方法 #

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawCallBackImage(e.Graphics);
        }

        private void DrawCallBackImage(Graphics g)
        {
            // Renders into an off-screen bitmap the size of the form and copies it in one
            // DrawImage call; both GDI objects are disposed at the end.
            Bitmap buffer = new Bitmap(this.Width, this.Height);
            Graphics fbDC = Graphics.FromImage(buffer);
            fbDC.SmoothingMode = SmoothingMode.HighQuality;
            fbDC.PixelOffsetMode = PixelOffsetMode.HighQuality;

            fbDC.DrawImage(Resource.PTTsetting_bg, new Rectangle(0, 0, 280, 176));
            fbDC.DrawImage(_confirmImage, _confirmRect);
            fbDC.DrawImage(_CancelImage, _cancelRect);
            fbDC.DrawImage(_checkShortCutKey, _rectShortCutKey);
            fbDC.DrawImage(_closeImage, _closeRect);
            SizeF sizeStr = fbDC.MeasureString(_shortcutKey, ClientConfig.AppConfig.GetInstance.BigFontRegular);
            fbDC.DrawString(_shortcutKey, ClientConfig.AppConfig.GetInstance.BigFontRegular, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(40, 30 + sizeStr.Height / 2));
            fbDC.DrawString(_shortKeyName, ClientConfig.AppConfig.GetInstance.LittleFontRegular, new SolidBrush(ColorTranslator.FromHtml("#4e5281")), new PointF(22, 104));

            Font font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            // The title is drawn twice, dark at y=5 and white at y=6, giving a one-pixel shadow.
            fbDC.DrawString(_pttSettingTitle, font, new SolidBrush(ColorTranslator.FromHtml("#2f324c")), new Point(5, 5));
            fbDC.DrawString(_pttSettingTitle, font, new SolidBrush(Color.White), new Point(5, 6));

            sizeStr = fbDC.MeasureString(_confirmName, font);
            // Centers the caption in the button: with a 30x16 measured caption, x = 19 + (86-30)/2
            // = 47 and y = 122 + (40-16)/2 = 134.
            Point locStr = new Point(_confirmRect.X + (int)((_confirmRect.Width - sizeStr.Width) / 2), _confirmRect.Y + +(int)((_confirmRect.Height - sizeStr.Height) / 2));
            fbDC.DrawString(_confirmName, font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), locStr);

            sizeStr = fbDC.MeasureString(_cancelName, font);
            locStr = new Point(_cancelRect.X + (int)((_cancelRect.Width - sizeStr.Width) / 2), _cancelRect.Y + +(int)((_cancelRect.Height - sizeStr.Height) / 2));
            fbDC.DrawString(_cancelName, font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), locStr);

            g.DrawImage(buffer, 0, 0);

            fbDC.Dispose(); buffer.Dispose();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point p = e.Location;
            _mouseMove = p;
            // The first rectangle that contains the pointer wins, and only that area is repainted;
            // the hotspots do not overlap.
            if (_confirmRect.Contains(p))
            {
                _confirmImage = Resource.btn1_on;
                this.Invalidate(_confirmRect);
                return;
            }
            if (_cancelRect.Contains(p))
            {
                _CancelImage = Resource.btn1_on;
                this.Invalidate(_cancelRect);
                return;
            }
            if (_rectShortCutKey.Contains(p))
            {
                _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected_on : Resource.checkbox1_on;
                this.Invalidate(_rectShortCutKey);
                return;
            }
            if (_closeRect.Contains(p))
            {
                _closeImage = Resource.Close_on;
                this.Invalidate(_closeRect);
                return;
            }
            // Outside every hotspot, all images return to their normal state, with the checkbox
            // following _bShortCutKey, and the whole form repaints.
            _confirmImage = Resource.btn1;
            _CancelImage = Resource.btn1;
            _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected : Resource.checkbox1;
            _closeImage = Resource.Close;
            this.Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            Point p = e.Location;

            if (_confirmRect.Contains(p))
            {
                // Confirm yields DialogResult.OK; cancel and the close button below both yield
                // Cancel.
                this.Close();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }

            if (_cancelRect.Contains(p))
            {
                this.Close();
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            if (_rectShortCutKey.Contains(p))
            {
                // Toggles the option and enables or disables the key box to match. The checkbox
                // image is not swapped here; the next mouse move picks the image from the new
                // value.
                _bShortCutKey = !_bShortCutKey;
                tbKey.Enabled = _bShortCutKey;
                return;
            }
            if (_closeRect.Contains(p))
            {
                this.Close();
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            _confirmImage = Resource.btn1;
            _CancelImage = Resource.btn1;
            _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected : Resource.checkbox1;
            _closeImage = Resource.Close;
            this.Invalidate();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // A left-button-down message (513) is rewritten as a non-client press (161) with hit
            // code 2, so Windows treats it as a title-bar press and drags the borderless form. The
            // close button inside the strip is excluded so it can still be clicked.
            if (m.Msg == 513)//鼠标按下消息 
            {
                if (_moveRect.Contains(_mouseMove))
                {
                    if (!_closeRect.Contains(_mouseMove))
                    {
                        m.Msg = 161;//更改消息为非客户区按下鼠标
                        m.LParam = IntPtr.Zero;//客户区坐标设置为0
                        m.WParam = new IntPtr(2);//相当于添加标题栏
                    }
                }
            }
            base.WndProc(ref m);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Pressed images are shown only for a captured left-button press; other buttons change
            // nothing.
            if (Capture && e.Button == MouseButtons.Left)
            {
                Point p = e.Location;
                if (_confirmRect.Contains(p))
                {
                    _confirmImage = Resource.btn1_down;
                    this.Invalidate(_confirmRect);
                    return;
                }
                if (_cancelRect.Contains(p))
                {
                    _CancelImage = Resource.btn1_down;
                    this.Invalidate(_cancelRect);
                    return;
                }
                if (_rectShortCutKey.Contains(p))
                {
                    _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected_down : Resource.checkbox1_down;
                    this.Invalidate(_rectShortCutKey);
                    return;
                }
                if (_closeRect.Contains(p))
                {
                    _closeImage = Resource.Close_down;
                    this.Invalidate(_closeRect);
                    return;
                }
                _confirmImage = Resource.btn1;
                _CancelImage = Resource.btn1;
                _checkShortCutKey = _bShortCutKey ? Resource.checkbox1_selected : Resource.checkbox1;
                _closeImage = Resource.Close;
                this.Invalidate();
            }
        }
        #endregion

        #region 属性 #
        /// <summary>
        /// The checkbox state at the moment of reading; it reflects toggles even when the dialog
        /// was cancelled.
        /// </summary>
        public bool IsShortCutKey
        {
            get{
                return _bShortCutKey;
            }
        }
        /// <summary>
        /// Key name such as "F5" or "Space", as produced by Keys.ToString().
        /// </summary>
        public string ShortCutKey
        {
            get
            {
                return _strShortCutKey;
            }
        }
        #endregion

        private void tbKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every character as handled so the box never shows typed text; only
            // tbKey_KeyDown writes to it.
            e.Handled = true;
        }
        /// <summary>
        /// Each key press first clears the box. Only F1–F12 or Space without modifiers passes the
        /// range test, because Shift+F1 includes the modifier bits and falls above F12. For
        /// example, pressing F5 shows and stores "F5", while pressing A leaves the box empty and
        /// keeps the previous key.
        /// </summary>
        private void tbKey_KeyDown(object sender, KeyEventArgs e)
        {
            tbKey.Text = string.Empty;
            if ((e.KeyData >= Keys.F1 && e.KeyData <= Keys.F12) || e.KeyData == Keys.Space)
            {
                tbKey.Text = e.KeyData.ToString();
                _strShortCutKey = e.KeyData.ToString().Trim();
            }
        }
    }
}

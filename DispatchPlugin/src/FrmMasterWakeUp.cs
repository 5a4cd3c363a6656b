/*
 * Shows a fixed-size, borderless dialog where the user enters a numeric radio ID for one dispatch
 * console and asks for that radio to be woken or disabled. The caller sets the console with
 * SetMasterGuid and subscribes to OnWakeUpUnKnownRadio. The form paints its own background, title,
 * captions and three image buttons in OnPaint. OnMouseMove and OnMouseDown hit-test the cursor
 * against the button rectangles, swap the button images and raise the event with the console GUID,
 * the parsed ID and an operation code. WndProc lets a click on the top strip drag the window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace DispatchPlugin
{
    /// <summary>
    /// 唤醒窗口
    /// </summary>
    public partial class FrmMasterWakeUp : Form
    {
        //事件：搜索到未知组呼状态的电台
        public event Action<string, int, int> OnWakeUpUnKnownRadio;//调度台GUID，电台ID，无线操作（1唤醒0禁用）

        /// <summary>
        /// Button hit areas in client coordinates: left x 20–106, middle 125–211, right 230–316,
        /// all y 175–215. The mouse handlers test the cursor against them, and DrawMasterWakeUp
        /// paints the button images into them.
        /// </summary>
        private Rectangle _wakeUpRect = new Rectangle(20, 175, 86, 40);
        private Rectangle _wakeDownRect = new Rectangle(125, 175, 86, 40);
        private Rectangle _cancelRect = new Rectangle(230, 175, 86, 40);
        /// <summary>
        /// Drag strip across the top 30 pixels; WndProc turns a left click inside it into a window
        /// drag.
        /// </summary>
        private Rectangle _rectTitle = new Rectangle(0, 0, 332, 30);
        /// <summary>
        /// Current image of each button, switched by the mouse handlers between btn1 (normal),
        /// btn1_on (hover) and btn1_down (pressed), and read on every repaint.
        /// </summary>
        private Image _wakeUpImage = Resource.btn1;
        private Image _wakeDownImage = Resource.btn1;
        private Image _cancelImage = Resource.btn1;
        /// <summary>
        /// Stays empty until SetMasterGuid is called; it is passed unchanged as the first argument
        /// of OnWakeUpUnKnownRadio.
        /// </summary>
        private string _masterGuid = string.Empty;
        /// <summary>
        /// Last cursor position recorded by OnMouseMove; WndProc tests this point rather than the
        /// coordinates carried by the click message.
        /// </summary>
        private Point _mouseMove = new Point(0, 0);

        /// <summary>
        /// These texts are looked up once when the form is created, so a language change made later
        /// does not reach a form that is already open.
        /// </summary>
        private string _title = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_Title");
        private string _masterName = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_MasterName");
        private string _unknownID = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_UnKnownRadioID");
        private string _wakeDown = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_WakeDown");
        private string _wakeUp = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_WakeUp");
        private string _cancel = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_Cancel");


        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmMasterWakeUp()
        {
            InitializeComponent();

            //设定窗口不可缩放
            this.SetStyle(ControlStyles.UserPaint
                        | ControlStyles.AllPaintingInWmPaint
                        | ControlStyles.EnableNotifyMessage
                        | ControlStyles.OptimizedDoubleBuffer, true);
            // Equal minimum and maximum sizes pin the form at 335 by 232, which matches the
            // designer's client size because the form has no border.
            this.MaximumSize = new System.Drawing.Size(335, 232);
            this.MinimumSize = new System.Drawing.Size(335, 232);
        }


        protected override void WndProc(ref Message m)
        {
            //拖动移动
            if (m.Msg == 0x201)
            {
                // A press inside the title strip is rewritten to WM_NCLBUTTONDOWN (0xA1) with
                // HTCAPTION (2), so Windows drags the borderless form as if its caption were
                // grabbed. That click then never reaches OnMouseDown.
                if (_rectTitle.Contains(_mouseMove))
                {
                    m.Msg = 0xa1;
                    m.LParam = IntPtr.Zero;
                    m.WParam = new IntPtr(2);
                }
            }
            base.WndProc(ref m);
        }


        /// <summary>
        /// 获取设定调度台的GUID
        /// </summary>
        public string GetMasterGuid
        {
            get { return _masterGuid; }
        }

        /// <summary>
        /// 获设定调度台的GUID
        /// </summary>
        /// <param name="masterGuid"></param>
        public void SetMasterGuid(string masterGuid, string masterName)
        {
            // The name box is disabled so it only displays the console name and cannot be edited.
            _masterGuid = masterGuid;
            tbMasterName.Text = masterName;
            tbMasterName.Enabled = false;
        }


        /// <summary>
        /// 绘制窗口
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawMasterWakeUp(e.Graphics);
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="g"></param>
        private void DrawMasterWakeUp(Graphics g)
        {
            // Any drawing error is swallowed, which leaves the frame unpainted instead of raising
            // an exception.
            try
            {
                #region 构建绘制工具
                // Everything is drawn onto an off-screen bitmap the size of the form and copied to
                // the screen with one DrawImage, so the pieces do not flicker as they are drawn
                // one by one.
                Bitmap bufferBmp = new Bitmap(this.Width, this.Height);
                Graphics gra = Graphics.FromImage(bufferBmp);
                gra.SmoothingMode = SmoothingMode.HighQuality;
                gra.PixelOffsetMode = PixelOffsetMode.HighQuality;
                #endregion

                gra.DrawImage(Resource.WakeUpBg, new Rectangle(0, 0, 338, 232));
                gra.DrawImage(_wakeUpImage, _wakeUpRect);
                gra.DrawImage(_wakeDownImage, _wakeDownRect);
                gra.DrawImage(_cancelImage, _cancelRect);

                SizeF sizeF = gra.MeasureString(_title, this.Font);
                // Centres the title vertically in a 35-pixel band; for example, a string 12 pixels
                // high starts at y 11.5.
                gra.DrawString(_title, this.Font, new SolidBrush(Color.White), new PointF(10, (35 - sizeF.Height) / 2));
                gra.DrawString(_masterName, this.Font, new SolidBrush(Color.Black), new PointF(41, 45));
                gra.DrawString(_unknownID, this.Font, new SolidBrush(Color.Black), new PointF(41, 100));

                // Each button caption is centred on x 60, 165 or 270 by subtracting half its
                // measured width, close to the rectangle centres at 63, 168 and 273.
                sizeF = gra.MeasureString(_wakeDown, this.Font);
                gra.DrawString(_wakeDown, this.Font, new SolidBrush(Color.Black), new PointF(60 - sizeF.Width / 2, 188));
                sizeF = gra.MeasureString(_wakeUp, this.Font);
                gra.DrawString(_wakeUp, this.Font, new SolidBrush(Color.Black), new PointF(165 - sizeF.Width / 2, 188));
                sizeF = gra.MeasureString(_cancel, this.Font);
                gra.DrawString(_cancel, this.Font, new SolidBrush(Color.Black), new PointF(270 - sizeF.Width / 2, 188));


                #region 绘制到屏幕，注销绘图工具
                g.DrawImage(bufferBmp, 0, 0);
                gra.Dispose();
                bufferBmp.Dispose();
                #endregion
            }
            catch
            {
            }
        }


        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
                _mouseMove = e.Location;

                // The checks run in order and the rectangles do not overlap. The gaps between them
                // fall through to the last branch, which restores all three normal images, so
                // moving from one button to another resets the hover.
                if (_wakeDownRect.Contains(e.Location))
                {
                    _wakeDownImage = Resource.btn1_on;
                }
                else if (_wakeUpRect.Contains(e.Location))
                {
                    _wakeUpImage = Resource.btn1_on;
                }
                else if (_cancelRect.Contains(e.Location))
                {
                    _cancelImage = Resource.btn1_on;
                }
                else
                {
                    _wakeDownImage = Resource.btn1;
                    _wakeUpImage = Resource.btn1;
                    _cancelImage = Resource.btn1;
                }

                // Repaints on every move so the image change appears at once.
                this.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 鼠标点击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            try
            {
                // The warning label is cleared on every click so an old prompt does not stay
                // visible.
                lblMsg.Text = "";
                if (_wakeDownRect.Contains(e.Location))
                {
                    _wakeDownImage = Resource.btn1_down;
                    // The parse relies on tbRadioID_KeyPress, which admits only digits, and on the
                    // designer's MaxLength of 8, which keeps typed input within int range (at most
                    // 99,999,999). An empty box shows the prompt instead.
                    if (!string.IsNullOrEmpty(tbRadioID.Text))
                    {
                        // The event is raised only when a handler is attached; with no handler the
                        // click just shows the pressed image.
                        if (OnWakeUpUnKnownRadio != null)
                        {
                            // The middle rectangle (x 125–211) raises the event with operation 0,
                            // disable.
                            OnWakeUpUnKnownRadio(_masterGuid, int.Parse(tbRadioID.Text), 0);
                        }
                    }
                    else
                    {
                        lblMsg.Text = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_PutinID");
                    }
                }
                else if (_wakeUpRect.Contains(e.Location))
                {
                    _wakeUpImage = Resource.btn1_down;
                    if (!string.IsNullOrEmpty(tbRadioID.Text))
                    {
                        if (OnWakeUpUnKnownRadio != null)
                        {
                            // The left rectangle (x 20–106) raises the event with operation 1,
                            // wake.
                            OnWakeUpUnKnownRadio(_masterGuid, int.Parse(tbRadioID.Text), 1);
                        }
                    }
                    else
                    {
                        lblMsg.Text = GlobalDispatch.GetInstance.GetLanguageName("WakeUpForm_PutinID");
                    }
                }
                else if (_cancelRect.Contains(e.Location))
                {
                    // Cancel closes the form without raising the event.
                    _cancelImage = Resource.btn1_down;
                    this.Close();
                }
                else 
                {
                    _wakeDownImage = Resource.btn1;
                    _wakeUpImage = Resource.btn1;
                    _cancelImage = Resource.btn1;
                }

                // The pressed image stays until a later mouse move passes outside the buttons.
                this.Invalidate();
            }
            catch
            {
            }
        }


        /// <summary>
        /// 按键过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbRadioID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is backspace; allowing it keeps deletion working, while any other
            // character is dropped by setting Handled.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8))//数字或退格
            {
                e.Handled = false;
                // Typing a valid key clears any earlier prompt.
                lblMsg.Text = string.Empty;
                this.Invalidate();
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}

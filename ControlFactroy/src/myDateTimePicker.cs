/*
 * Builds a date-time picker from a keyboard-locked text box, a 16×16 icon and a Calendar control,
 * all children of this control. The control normally stands 20 pixels high, so only the text strip
 * shows. Pressing the icon grows the control to reveal the calendar placed just below the strip,
 * and pressing it again collapses it. The mouse leaving the control also collapses it. The _bClick
 * flag records whether the press handler last opened the calendar. A date picked in the calendar
 * is written to the text box, and Value parses that text back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ControlFactroy;

namespace ControlFactroy
{
    [ToolboxBitmap(typeof(MyOpaqueLayer))]
    public class myDateTimePicker : Control
    {
        public DateTime Value
        {
            get
            {
                // Reads the displayed text rather than _dtVaule, so a date picked in the calendar
                // is returned even though that path leaves the field alone. DateTime.Parse uses
                // the current culture and throws FormatException if the text cannot be read.
                return DateTime.Parse( _tbSelecedDateTime.Text);
            }
            set 
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// This updates both the displayed text and the stored field; the Value setter calls it,
        /// and the getter reads only the text.
        /// </summary>
        public void SetValue(DateTime dt)
        {
            // Three spaces separate date and time here, unlike the single space the calendar
            // handler writes.
            _tbSelecedDateTime.Text = dt.ToString("yyyy/MM/dd   HH:mm:ss");
            _dtVaule = dt;
        }

        private TextBox _tbSelecedDateTime = new TextBox();
        private PictureBox _pictureSeleced = new PictureBox();
        /// <summary>
        /// Seeds the initial text and the date handed to the Calendar in the constructor;
        /// afterwards only SetValue changes it.
        /// </summary>
        private DateTime _dtVaule = DateTime.Now;
        /// <summary>
        /// Applied to the text box only inside OnPaint, and the setter does not invalidate, so a
        /// new colour appears on the next repaint.
        /// </summary>
        public Color TextBackColor
        {
            get { return _textBackColor; }
            set { _textBackColor = value; }
        }
        private Color _textBackColor = Color.Blue;
        /// <summary>
        /// Fills the top 20-pixel strip in OnPaint and in the collapse and leave repaints; like
        /// TextBackColor, it takes effect on the next draw.
        /// </summary>
        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }
        private Color _lineColor = Color.Blue;

        /// <summary>
        /// Runs the (125, true) constructor first, so the Opaque style and the window handle exist
        /// before the child controls are configured and added.
        /// </summary>
        public myDateTimePicker():this(125,true)
        {
            Font _textBoxFont = new Font("Arial", 9f, FontStyle.Regular);
            _tbSelecedDateTime.Location = new Point(1, 1);
            _tbSelecedDateTime.Font = _textBoxFont;
            // Multiline lets the 18-pixel height set in OnPaint take effect, since a single-line
            // text box sizes its height to its font.
            _tbSelecedDateTime.Multiline = true;
            _tbSelecedDateTime.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            _tbSelecedDateTime.BorderStyle = BorderStyle.None;
            _tbSelecedDateTime.Text = _dtVaule.ToString("yyyy/MM/dd   HH:mm:ss");
           
            // The calendar receives the same date the text was seeded with.
            _myCalendar = new Calendar( _dtVaule);

            _tbSelecedDateTime.KeyPress += new KeyPressEventHandler(_tbSelecedDateTime_KeyPress);
            _tbSelecedDateTime.KeyDown += new KeyEventHandler(_tbSelecedDateTime_KeyDown);
            _tbSelecedDateTime.Leave += new EventHandler(_tbSelecedDateTime_Leave);
            _tbSelecedDateTime.MouseEnter += new EventHandler(_tbSelecedDateTime_MouseEnter);
            // The text box and the control itself route MouseLeave to the same check, so the
            // collapse test runs whichever of them the pointer exits.
            _tbSelecedDateTime.MouseLeave += new EventHandler(myDateTimePicker_MouseLeave);

            _pictureSeleced.BackgroundImage = Resource.calendar_input_normal;
            _pictureSeleced.MouseLeave += new EventHandler(_pictureSeleced_MouseLeave);
            _pictureSeleced.MouseEnter += new EventHandler(_pictureSeleced_MouseEnter);
            _pictureSeleced.MouseDown += new MouseEventHandler(_pictureSeleced_MouseDown);
            _pictureSeleced.MouseUp += new MouseEventHandler(_pictureSeleced_MouseUp);
            _pictureSeleced.Size=new Size(16,16);


            this.Leave += new EventHandler(myDateTimePicker_Leave);
            this.MouseLeave += new EventHandler(myDateTimePicker_MouseLeave);


           
            // OnPaint right-aligns the calendar using this 213 width, so the control must be at
            // least 214 wide for the calendar's left edge to stay at x ≥ 0.
            _myCalendar.Size =new Size(213, 223);          
            _myCalendar.OnClickMonth += new  Action<int>(_myCalendar_OnClickMonth);
            _myCalendar.OnSelecedDateTime += new Action<DateTime>(_myCalendar_OnSelecedDateTime);
            _myCalendar.Parent = this;
                     
            this.Controls.Add(_pictureSeleced);
            this.Controls.Add(_tbSelecedDateTime);
            this.Controls.Add(_myCalendar);

        }

        void _tbSelecedDateTime_MouseEnter(object sender, EventArgs e)
        {
            // Draws the highlight straight onto the screen outside OnPaint, so it lasts only until
            // the next paint refills the strip with _lineColor.
            Graphics graphics = this.CreateGraphics();
            Color color = System.Drawing.ColorTranslator.FromHtml("#f1bd01");
             Pen  penBackground= new Pen(color );
             Brush brushBackground = penBackground.Brush;
            graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
            graphics.Dispose();
        }

        void _tbSelecedDateTime_Leave(object sender, EventArgs e)
        {
              Graphics graphics = this.CreateGraphics();
            Pen  penBackground= new Pen(_lineColor);
             Brush brushBackground = penBackground.Brush;
            graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
            graphics.Dispose();
        }


        private void _myCalendar_OnSelecedDateTime(DateTime obj)
        {
            _tbSelecedDateTime.Text = obj.ToString("yyyy/MM/dd HH:mm:ss"); 
        }


        private void _myCalendar_OnClickMonth(int obj)
        {
            // The handler treats -1 as a close signal: it clears the open flag and repaints the
            // strip in the line colour.
            if (obj == -1)
            {
                _bClick = false;
                  Graphics graphics = this.CreateGraphics();
            Pen  penBackground= new Pen(_lineColor);
             Brush brushBackground = penBackground.Brush;
            graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
            graphics.Dispose();
            }
          // Any other value is treated as a content height below the strip, so 200 makes the
          // control 222 high. For -1 this line still runs and leaves the control 21 high.
          this.Height = obj + 22;
        }

        private void myDateTimePicker_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveEx();
        }
        private void MouseLeaveEx()
        {
            // Cursor.Position is in screen coordinates. PointToClient converts it, so a leave
            // event raised while the pointer only moves between this control's own children does
            // not collapse the picker.
            Point mouseClientPoint = new Point( Cursor.Position.X,Cursor.Position.Y);
            if (!this.ClientRectangle.Contains(this.PointToClient(mouseClientPoint)))
            {
                // Height 20 hides the calendar, which OnPaint places at y = 21.
                this.Height = 20;
                _pictureSeleced.BackgroundImage = Resource.calendar_input_normal;
                _bClick = false;
                Graphics graphics = this.CreateGraphics();
                Pen  penBackground= new Pen(_lineColor);
                 Brush brushBackground = penBackground.Brush;
                graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
                graphics.Dispose();
            }
        }

        bool _bClick = false;
        private void myDateTimePicker_Leave(object sender, EventArgs e)
        {
            Point mouseClientPoint = new Point(Cursor.Position.X, Cursor.Position.Y);
            // Runs when focus moves elsewhere. The control collapses only if the pointer is still
            // over it, and _bClick is not reset here.
            if (this.ClientRectangle.Contains(this.PointToClient(mouseClientPoint)))
            {
                this.Height = 20;
                
               
            }
        }

        void _pictureSeleced_MouseUp(object sender, MouseEventArgs e)
        {
            _pictureSeleced.BackgroundImage = Resource.calendar_on;
        }

        void _pictureSeleced_MouseDown(object sender, MouseEventArgs e)
        {
            _pictureSeleced.BackgroundImage =  Resource.calendar_down ;
            // When _bClick is true the calendar is open, so this press shrinks the control back to
            // the strip. Otherwise the strip is highlighted, the control grows and the calendar
            // takes focus.
            if (_bClick)
            {
                this.Height = 20;
            }
            else
            {
                Graphics graphics = this.CreateGraphics();
                Color color = System.Drawing.ColorTranslator.FromHtml("#f1bd01");
                Pen penBackground = new Pen(color);
                 Brush brushBackground = penBackground.Brush;
                graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
                graphics.Dispose();
                // With the 223-pixel calendar this gives 20 + 223 + 2 = 245.
                this.Height = 20 + _myCalendar.Height+2;
                _myCalendar.Focus();
            }
            // The flag is flipped after both branches, so successive presses alternate between
            // opening and closing.
            _bClick = !_bClick;
        }

        void _pictureSeleced_MouseEnter(object sender, EventArgs e)
        {
            _pictureSeleced.BackgroundImage = Resource.calendar_on;
        }

        void _pictureSeleced_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveEx();
            // Runs after MouseLeaveEx, so the icon returns to its normal image even when the
            // pointer is still inside the control.
            _pictureSeleced.BackgroundImage =  Resource.calendar_input_normal ;
        }

        void _tbSelecedDateTime_KeyDown(object sender, KeyEventArgs e)
        {
            // Together with the KeyPress handler, this marks keys handled so typing cannot edit
            // the text. The text then changes only through SetValue or the calendar.
            e.Handled = true;
        }

        void _tbSelecedDateTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private bool _transparentBG = true;//表示是否背景颜色是透明的
        private int _alpha = 125;//透明度   



        private System.ComponentModel.Container components = new System.ComponentModel.Container();

        private Calendar _myCalendar;

        public myDateTimePicker(int Alpha,bool showLoadingImage)
        {
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            System.Drawing.Size iSize = this.Size;
            int iWidth = iSize.Width;


            _alpha = Alpha;//初始化透明度  

        }

        /// <summary>
        /// Releases the components container before the base control, which disposes the child
        /// controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>  
        /// 重绘控件外观  
        /// </summary>  

        protected override void OnPaint(PaintEventArgs e)
        {
            Pen pen;
            SolidBrush brush;
            if (_transparentBG)//如果设为透明,  
            {
                System.Drawing.Color color = System.Drawing.Color.FromArgb(_alpha, this.BackColor);
                //声明一个自定义颜色，该颜色与背景色相同，其的alpha字段为设置的透明度。  
                pen = new Pen(color, 0);//声明一支笔，笔色为自定义的颜色  
                brush = new SolidBrush(color);//声明一个画刷，画刷色为自定义的颜色  
            }
            else
            {
                pen = new Pen(this.BackColor, 0);//声明一支笔，笔色为控件背景颜色  
                brush = new SolidBrush(this.BackColor);//声明一个画刷，画刷色为控件背景颜色  
            }
            base.OnPaint(e);
            System.Drawing.Size iResize = this.Size;
            float fWidth = (float)iResize.Width, fHeight = (float)iResize.Height;
            //获得Size对象的宽度和高度，并分别赋值给fWidth,fHeight。  
            e.Graphics.DrawRectangle(pen, 0f, 0f, fWidth, fHeight);
            e.Graphics.FillRectangle(brush, 0f, 0f, fWidth, fHeight);
            //以自定义颜色画笔pen的颜色自定义颜色画刷brush的颜色画出一个与控件大小相等的矩形  


             Pen   penBackground= new Pen(_lineColor);
             Brush brushBackground = penBackground.Brush;
            // The strip is drawn after the translucent fill, so the text row keeps a solid
            // _lineColor band.
            e.Graphics.FillRectangle(brushBackground, new Rectangle(0, 0, this.Size.Width, 20));
            

            // Children are laid out on every paint from the current width. At width 230 the icon
            // sits at (212, 2), the text box is 228×18 and the calendar is placed at (16, 21).
            _pictureSeleced.Location = new Point(this.Size.Width - 18, 2);
            _tbSelecedDateTime.Size = new Size(this.Size.Width-2, 18);
            _myCalendar.Location= new Point(this.Size.Width - _myCalendar.Size.Width - 1, 21);
            _tbSelecedDateTime.BackColor = _textBackColor;

        }

        [Description("是否使用透明,默认为True"), Category("myOpaqueLayer")]
        public bool TransparentBG
        {
            get { return _transparentBG; }

            set
            {
                _transparentBG = value;
                this.Invalidate();
                //更新状态，以便及时刷新背景  
            }
        }

        [Category("myOpaqueLayer"), Description("设置透明度")]
        public int Alpha
        {
            get { return _alpha; }
            set
            {
                // As in MyOpaqueLayer, the value must be within 0–255 by the time OnPaint builds
                // the colour from it.
                _alpha = value;
                this.Invalidate();//更新状态，以便及时刷新背景  
            }

        }
    }
}

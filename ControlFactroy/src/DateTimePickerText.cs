/*
 * Builds a date-time field from a borderless text box and a 16-pixel calendar icon, and opens a
 * DataTimePickerForm popup when the icon is pressed. The popup is seeded from the shown text, and
 * its selection event writes back through SetValue. Its close event drops and disposes it, so the
 * next press builds a new one. Keyboard input to the text box is swallowed, so the text changes
 * only through SetValue or DateTimeFormat and stays in the current format. OnPaint fills a
 * 20-pixel top strip with LineColor and lays out both children, and hover handlers repaint that
 * strip directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using ClientConfig;

namespace ControlFactroy
{
    public class DateTimePickerText : Control
    {
        TextBox _tbSelecedDateTime = new TextBox();
        PictureBox _pictureSeleced = new PictureBox();
        DataTimePickerForm _dtTimePickerForm;

        /// <summary>
        /// Holds the last value given to SetValue, starting at construction time; DateTimeFormat
        /// re-renders the text from this field, not from the parsed text.
        /// </summary>
        DateTime _dtVaule = DateTime.Now;
        Color _textBackColor = Color.Blue;
        /// <summary>
        /// Colour of the 20-pixel top strip painted by OnPaint and restored by the leave handlers.
        /// </summary>
        Color _lineColor = Color.Blue;
        #region 属性
        public DateTime Value
        {
            get
            {
                // Parses the shown text with the invariant culture and the display format.
                // Any parse failure returns the current time rather than throwing, so callers
                // cannot tell a failure from a real value.
                try
                {
                    CultureInfo cu = System.Globalization.CultureInfo.InvariantCulture;
                    DateTime _dt = DateTime.ParseExact(_tbSelecedDateTime.Text, _datetimeFormat, cu);
                    return _dt;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
            set
            {
                // SetValue stores the value and rewrites the displayed text.
                SetValue(value);
            }
        }

        public Color TextBackColor
        {
            get
            {
                return _textBackColor;
            }
            set
            {
                _textBackColor = value;
            }
        }
        public Color LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
            }
        }

        #endregion


        #region 自己加的属性
        /// <summary>
        /// Field initializers run before this body, so _datetimeFormat, declared further down, is
        /// already set when the initial text is formatted.
        /// </summary>
        public DateTimePickerText()
        {
            //初始化 界面
            Font ft = new Font("Arial", 9, FontStyle.Regular);
            _tbSelecedDateTime.Location = new Point(1, 1);
            _tbSelecedDateTime.Font = ft;
            // Multiline lets OnPaint give the box an exact 18-pixel height, since a single-line
            // TextBox takes its height from the font.
            _tbSelecedDateTime.Multiline = true;
            _tbSelecedDateTime.BorderStyle = BorderStyle.None;
            _tbSelecedDateTime.Text = _dtVaule.ToString(_datetimeFormat);
            _tbSelecedDateTime.ForeColor = Color.Black;
            _tbSelecedDateTime.KeyPress += new KeyPressEventHandler(_tbSelecedDateTime_KeyPress);
            _tbSelecedDateTime.KeyDown += new KeyEventHandler(_tbSelecedDateTime_KeyDown);
            _tbSelecedDateTime.Leave += new EventHandler(_tbSelecedDateTime_Leave);
            _tbSelecedDateTime.MouseEnter += new EventHandler(_tbSelecedDateTime_MouseEnter);
            _tbSelecedDateTime.MouseLeave += new EventHandler(myDateTimePicker_MouseLeave);
            _pictureSeleced.BackgroundImage = Resource.Calender_new;
            _pictureSeleced.MouseLeave += new EventHandler(_pictureSeleced_MouseLeave);
            _pictureSeleced.MouseEnter += new EventHandler(_pictureSeleced_MouseEnter);
            _pictureSeleced.MouseDown += new MouseEventHandler(_pictureSeleced_MouseDown);
            _pictureSeleced.MouseUp += new MouseEventHandler(_pictureSeleced_MouseUp);
            _pictureSeleced.Size = new Size(16, 16);
            //本窗口事件
            this.Leave += new EventHandler(myDateTimePicker_Leave);
            this.MouseLeave += new EventHandler(myDateTimePicker_MouseLeave);

            // The picture is added first so it sits in front: the text box is Width-2 wide and
            // would otherwise cover the icon placed at Width-18.
            this.Controls.Add(_pictureSeleced);
            this.Controls.Add(_tbSelecedDateTime);
        }

        string _datetimeFormat = "yyyy/MM/dd   HH:mm:ss";
        public string DateTimeFormat
        {
            get
            {
                return _datetimeFormat;
            }
            set
            {
                // Re-rendering from _dtVaule keeps the text parseable by the Value getter under
                // the new format.
                _datetimeFormat = value;
                _tbSelecedDateTime.Text = _dtVaule.ToString(_datetimeFormat);
            }
        }


        /// <summary>
        /// 设置日期值
        /// </summary>
        /// <param name="dt"></param>
        public void SetValue(DateTime dt)
        {
            _tbSelecedDateTime.Text = dt.ToString(_datetimeFormat);
            _dtVaule = dt;
        }

        #region Ui事件处理
        void _tbSelecedDateTime_MouseEnter(object sender, EventArgs e)
        {
            // Paints straight onto the control, so this highlight lasts only until the next
            // OnPaint repaints the strip in LineColor.
            Graphics g = this.CreateGraphics();
            Color c = ColorTranslator.FromHtml("#f1bd01");
            Pen p = new Pen(c);
            Brush b = p.Brush;
            g.FillRectangle(b, new Rectangle(0, 0, this.Size.Width, 20));
            g.Dispose();
        }
        void _tbSelecedDateTime_Leave(object sender, EventArgs e)
        {
            Graphics g = this.CreateGraphics();
            Pen p = new Pen(_lineColor);
            Brush b = p.Brush;
            g.FillRectangle(b, new Rectangle(0, 0, this.Size.Width, 20));
            g.Dispose();
        }
        void myDateTimePicker_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveEx();
        }
        /// <summary>
        /// The control's MouseLeave also fires when the pointer moves onto a child, so the real
        /// cursor position is tested. Height, icon and strip are reset only when the pointer is
        /// truly outside the client area.
        /// </summary>
        void MouseLeaveEx()
        {
            Point _pMouse;
            Point p = System.Windows.Forms.Cursor.Position;
            _pMouse = new Point(p.X, Cursor.Position.Y);
            if (!this.ClientRectangle.Contains(this.PointToClient(_pMouse)))
            {
                this.Height = 20;
                _pictureSeleced.BackgroundImage = Resource.Calender_new;
                Graphics g = this.CreateGraphics();
                Pen p1 = new Pen(_lineColor);
                Brush b = p1.Brush;
                g.FillRectangle(b, new Rectangle(0, 0, this.Size.Width, 20));
                g.Dispose();
            }
        }

        /// <summary>
        /// Focus leaving the control collapses it to the 20-pixel strip only while the cursor is
        /// still over it.
        /// </summary>
        void myDateTimePicker_Leave(object sender, EventArgs e)
        {
            Point _pMouse;
            Point p = System.Windows.Forms.Cursor.Position;
            _pMouse = new Point(p.X, System.Windows.Forms.Cursor.Position.Y);
            if (this.ClientRectangle.Contains(this.PointToClient(_pMouse)))
            {
                this.Height = 20;
            }
        }
        void _pictureSeleced_MouseUp(object sender, MouseEventArgs e)
        {
            _pictureSeleced.BackgroundImage = Resource.Calender_new_on;
        }
        /// <summary>
        /// Pressing shows the plain icon and releasing restores the hover icon, giving a pressed
        /// look. While a popup exists, further presses do nothing.
        /// </summary>
        void _pictureSeleced_MouseDown(object sender, MouseEventArgs e)
        {
            _pictureSeleced.BackgroundImage = Resource.Calender_new;
            if (_dtTimePickerForm == null)
            {

                _dtTimePickerForm = new DataTimePickerForm(Value);
                _dtTimePickerForm.OnCloseForm += new EventHandler(_dtTimePickerForm_OnCloseForm);
                // Places the popup just under the strip: with the text box at (1,1), the client
                // point is (2,20), converted to screen coordinates.
                Point point = PointToScreen(new Point(_tbSelecedDateTime.Left + 1, _tbSelecedDateTime.Top + 19));
                _dtTimePickerForm.Location = point;
                _dtTimePickerForm.OnSelecedDateTime += new Action<DateTime>(_dtTimePickerForm_OnSelecedDateTime);
                _dtTimePickerForm.Show(this);
            }
        }
        /// <summary>
        /// Routing through SetValue updates both the text and _dtVaule.
        /// </summary>
        void _dtTimePickerForm_OnSelecedDateTime(DateTime obj)
        {
            SetValue(obj);
        }

        void _dtTimePickerForm_OnCloseForm(object sender, EventArgs e)
        {
            // Clear the field, then close and dispose, so later clicks create a fresh popup.
            // Closing takes the focus from the popup's time boxes, which raises OnCloseForm
            // again; that call finds the field already cleared.
            DataTimePickerForm form = _dtTimePickerForm;
            _dtTimePickerForm = null;
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
        }
        void _pictureSeleced_MouseEnter(object sender, EventArgs e)
        {
            _pictureSeleced.BackgroundImage = Resource.Calender_new_on;
        }

        /// <summary>
        /// Runs the outer-bounds check first, then always returns the icon to its plain image.
        /// </summary>
        void _pictureSeleced_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveEx();
            _pictureSeleced.BackgroundImage = Resource.Calender_new;
        }
        #endregion

        #region 输入事件
        /// <summary>
        /// Marking both key events handled keeps the text box from editing its text from the
        /// keyboard.
        /// </summary>
        private void _tbSelecedDateTime_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
        private void _tbSelecedDateTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        #endregion
        #endregion

        private Container components = new System.ComponentModel.Container();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The layout of the children is done here, so a width change takes effect on the next
        /// paint. For example, Width 150 puts the icon at x=132 and sizes the text box to 148×18.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Pen borderPen = new Pen(this.BackColor, 0);
            SolidBrush backBrush = new SolidBrush(this.BackColor);
            base.OnPaint(e);
            float width = this.Size.Width;
            float height = this.Size.Height;

            e.Graphics.DrawRectangle(borderPen, 0, 0, width, height);
            // Background is filled with BackColor first, then the top 20 pixels are overdrawn with
            // LineColor.
            e.Graphics.FillRectangle(backBrush, 0, 0, width, height);
            Pen p = new Pen(_lineColor);
            Brush b = p.Brush;
            e.Graphics.FillRectangle(b, new Rectangle(0, 0, this.Size.Width, 20));
            _pictureSeleced.Location = new Point(this.Size.Width - 18, 2);
            _tbSelecedDateTime.Size = new Size(Size.Width - 2, 18);
            _tbSelecedDateTime.BackColor = _textBackColor;
            _tbSelecedDateTime.ForeColor = this.ForeColor;
        }
    }
}

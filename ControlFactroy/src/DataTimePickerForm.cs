/*
 * Implements a borderless drop-down form for picking a date on a month grid and an hour, minute
 * and second in three two-digit text boxes. SelecedInitDate rebuilds the day cells for the shown
 * month and fixes the layout height. OnPaint draws everything onto an offscreen bitmap through
 * DrawCalendarBack and SelecedInitDateText, which also moves the text boxes and resizes the form.
 * Mouse and keyboard handlers change the shared _year, _month, _selectDate and box texts, then
 * call SetSelecedDateTime, which rebuilds _value and raises OnSelecedDateTime. When a time box
 * loses focus and none of the three keeps it, OnCloseForm is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ControlFactroy
{
    /// <summary>
    /// The only child controls are the three time text boxes; arrows, day cells and pictures are
    /// painted by hand and hit-tested against the Rectangle fields below.
    /// </summary>
    public class DataTimePickerForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Day cells of the shown month, keyed by day number from 1 to DaysInMonth. SelecedInitDate
        /// clears and refills it, the mouse handlers flip IsMove and IsSelected on its entries, and
        /// SelecedInitDateText paints from it.
        /// </summary>
        private Dictionary<int, CalendarInfo> _CalendarInfoList = new Dictionary<int, CalendarInfo>();

        private TextBox _tbHour = new TextBox();
        private TextBox _tbMinute = new TextBox();
        private TextBox _tbSecond = new TextBox();

        /// <summary>
        /// Day of month only; it is combined with _year and _month into a full date in
        /// SetSelecedDateTime.
        /// </summary>
        private int _selectDate;
        /// <summary>
        /// Y of the bottom of the last week row, set by SelecedInitDate. The time band, arrow hit
        /// boxes, text box positions and form height are all placed relative to it.
        /// </summary>
        private int _height;
        /// <summary>
        /// Year and month of the grid being shown; the month arrows change them, and the rest of
        /// _value is not consulted when they do.
        /// </summary>
        private int _year;
        private int _month;
        /// <summary>
        /// Last complete selection: set by the constructor, the Value setter, and
        /// SetSelecedDateTime when all three boxes parse and the date exists.
        /// </summary>
        private DateTime _value = DateTime.Now;

        //Date
        private Image _leftImage = Resource.arrow_L;
        private Image _rightImage = Resource.arrow_R;

        //time
        private Image _hourUpImage = Resource.up;
        /// <summary>
        /// Each arrow picture is swapped among its plain, _on (hover) and _down (pressed or box
        /// focused) resource by the mouse and focus handlers, then drawn at its rectangle in
        /// SelecedInitDateText.
        /// </summary>
        private Image _hourDownImage = Resource.down;
        private Image _minUpImage = Resource.up;
        private Image _minDownImage = Resource.down;
        private Image _secUpImage = Resource.up;
        private Image _secDownImage = Resource.down;

        //Left Right Rect

        private Rectangle _leftRect = new Rectangle(5, 8, 7, 11);

        /// <summary>
        /// 7 by 11 hit areas of the month arrows. They match the points (5,8) and (201,8) where
        /// DrawCalendarBack draws the arrow pictures, so moving one needs moving the other.
        /// </summary>
        private Rectangle _rightRect = new Rectangle(201, 8, 7, 11);

        /// <summary>
        /// The six up/down rectangles start empty and are placed below the day grid by
        /// SelecedInitDate; until then no point hits them.
        /// </summary>
        private Rectangle _housUpRect = new Rectangle();

        private Rectangle _minUpRect = new Rectangle();

        private Rectangle _secUpRect = new Rectangle();

        private Rectangle _housDownRect = new Rectangle();

        private Rectangle _minDownRect = new Rectangle();

        private Rectangle _secDownRect = new Rectangle();

        //hour
        private Image _hourImage = Resource.calendar_TimePicker;
        /// <summary>
        /// The 42 by 26 background areas of the time boxes, recomputed on each paint and used by
        /// the focus handlers to repaint just that area.
        /// </summary>
        private Rectangle _hourRect = new Rectangle();

        //min
        private Image _minImage = Resource.calendar_TimePicker;
        private Rectangle _minRect = new Rectangle();

        //sec
        private Image _secImage = Resource.calendar_TimePicker;
        private Rectangle _secRect = new Rectangle();

        private string _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        //Event
        private Action<DateTime> OnSelecedDateTimeEvent;

        /// <summary>
        /// Raised by SetSelecedDateTime with the rebuilt _value; the accessors combine into and
        /// remove from the private delegate field.
        /// </summary>
        public event Action<DateTime> OnSelecedDateTime
        {
            add
            {
                OnSelecedDateTimeEvent = (Action<DateTime>)Delegate.Combine(OnSelecedDateTimeEvent, value);
            }
            remove
            {
                OnSelecedDateTimeEvent = (Action<DateTime>)Delegate.Remove(OnSelecedDateTimeEvent, value);
            }
        }

        private EventHandler OnCloseFormEvent;
        /// <summary>
        /// Raised by SetCloseForm, with null sender and args, once none of the time boxes has
        /// focus.
        /// </summary>
        public event EventHandler OnCloseForm
        {
            add
            {
                OnCloseFormEvent = (EventHandler)Delegate.Combine(OnCloseFormEvent, value);
            }
            remove
            {
                OnCloseFormEvent = (EventHandler)Delegate.Remove(OnCloseFormEvent, value);
            }
        }

        /// <summary>
        /// The 213 by 262 client size is only a starting size; SelecedInitDateText replaces the
        /// height on every paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DataTimePickerForm
            // 
            this.ClientSize = new System.Drawing.Size(213, 262);
            this.Name = "DataTimePickerForm";
            this.FormBorderStyle = FormBorderStyle.None;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the picker showing initDateTime: its month with its day selected and its time in
        /// the boxes.
        /// </summary>
        public DataTimePickerForm(DateTime initDateTime)
        { 

            #region 设置界面
            // Any exception during setup is caught and dropped, so the constructor returns even if
            // the form is only partly set up.
            try
            {
                //启用双缓冲
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);

                // Assigned before the grid is built, so the initial year, month and day come from
                // initDateTime.
                this._value = initDateTime;
                InitializeComponent();
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.Manual;

                //Prevent auto scaling when the form is closed because the resolution is different 
                this.Width = 213;

                // One Font instance is shared by all three boxes.
                Font font = new Font("Arial", 9, FontStyle.Regular);

                #region
                //hour
                _tbHour.Size = new Size(17, 14);
                _tbHour.Font = font;
                // These RGB values equal #4e5281 and #acb3ea, the colors the LostFocus handlers
                // restore, so an unfocused box looks the same before and after editing.
                _tbHour.BackColor = Color.FromArgb(78, 82, 129);
                _tbHour.ForeColor = Color.FromArgb(172, 179, 234);
                // A starting position only; each paint moves the boxes to _height + 14.
                _tbHour.Location = new Point(20, 208);
                _tbHour.BorderStyle = BorderStyle.None;
                // MaxLength 2 together with TextBox_KeyPress keeps entry to at most two digits;
                // the range is checked only on LostFocus.
                _tbHour.MaxLength = 2;

                //min
                _tbMinute.Size = new Size(17, 14);
                _tbMinute.Font = font;
                _tbMinute.BackColor = Color.FromArgb(78, 82, 129);
                _tbMinute.ForeColor = Color.FromArgb(172, 179, 234);
                _tbMinute.Location = new Point(85, 208);
                _tbMinute.BorderStyle = BorderStyle.None;
                _tbMinute.MaxLength = 2;

                //sec
                _tbSecond.MaxLength = 2;
                _tbSecond.Size = new Size(17, 14);
                _tbSecond.Font = font;
                _tbSecond.BackColor = Color.FromArgb(78, 82, 129);
                _tbSecond.ForeColor = Color.FromArgb(172, 179, 234);
                _tbSecond.Location = new Point(150, 208);
                _tbSecond.BorderStyle = BorderStyle.None;


                //event 
                _tbHour.GotFocus += new EventHandler(_tbHour_GotFocus);
                _tbHour.LostFocus += new EventHandler(_tbHour_LostFocus);
                _tbMinute.GotFocus += new EventHandler(_tbMinute_GotFocus);
                _tbMinute.LostFocus += new EventHandler(_tbMinute_LostFocus);
                _tbSecond.GotFocus += new EventHandler(_tbSecond_GotFocus);
                _tbSecond.LostFocus += new EventHandler(_tbSecond_LostFocus);

                _tbHour.KeyDown += new KeyEventHandler(TextBox_KeyDown);
                _tbMinute.KeyDown += new KeyEventHandler(TextBox_KeyDown);
                _tbSecond.KeyDown += new KeyEventHandler(TextBox_KeyDown);

                // The hour box gets its own wheel handler because it wraps at 24, while the minute
                // and second boxes wrap at 60.
                _tbHour.MouseWheel += new MouseEventHandler(_tbHour_MouseWheel);
                _tbMinute.MouseWheel += new MouseEventHandler(TextBox_MouseWheel);
                _tbSecond.MouseWheel += new MouseEventHandler(TextBox_MouseWheel);

                _tbHour.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
                _tbMinute.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
                _tbSecond.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

                #endregion

                // Only these three boxes are real controls, so only they take focus and keyboard
                // input.
                this.Controls.Add(_tbHour);
                this.Controls.Add(_tbMinute);
                this.Controls.Add(_tbSecond);

                #endregion

                //generate calendar
                _selectDate = this._value.Day;
                this._year = this._value.Year;
                this._month = this._value.Month;
                // Builds the day cells and the up/down hit boxes for the month of initDateTime,
                // with its day selected.
                SelecedInitDate(this._year, this._month, this._selectDate);
                // Each box is still empty, so SetDateTime first writes "00" and then adds the
                // passed value: hour 14 gives 0 + 14, written as "14"; minute 5 gives "05". IsInit
                // true skips SetSelecedDateTime, so no OnSelecedDateTime fires during
                // construction.
                SetDateTime(_tbHour, this._value.Hour, false, true);
                SetDateTime(_tbMinute, this._value.Minute, true, true);
                SetDateTime(_tbSecond, this._value.Second, true, true);
                this.Focus();
            }
            catch
            {
            }

        }

        /// <summary>
        /// input
        /// </summary>
        public DateTime Value
        {
            set
            {
                // Only stores the value; the grid, _year, _month, _selectDate and the boxes are
                // not rebuilt, and the next selection rebuilds _value from them.
                _value = value;
            }
            get
            {
                return this._value;
            }
        }

        public string DateTimeFormat
        {
            set
            {
                _dateTimeFormat = value;
            }
            get
            {
                return _dateTimeFormat;
            }
        }

        #region

        /// <summary>
        /// Restores the unfocused look, normalises the text to two digits in 00 to 23, commits the
        /// time, then asks SetCloseForm whether the picker should close. Examples: empty becomes
        /// 00, 7 becomes 07, and 24 or text that does not parse becomes 00.
        /// </summary>
        private void _tbHour_LostFocus(object sender, EventArgs e)
        {
            //TextBox Lose
            _tbHour.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbHour.BackColor = ColorTranslator.FromHtml("#4e5281");

            _hourImage = Resource.calendar_TimePicker;
            _hourDownImage = Resource.down;
            _hourUpImage = Resource.up;

            int count = this._tbHour.Text.Length;
            if (count == 0)
            {
                _tbHour.Text = "00";
            }
            else if (count == 1)
            {
                _tbHour.Text = string.Format("0{0}", _tbHour.Text);
            }
            else
            {
                int hour;
                if (!int.TryParse(_tbHour.Text, out hour) || hour >= 24)
                {
                    _tbHour.Text = "00";
                }
            }
            // Repaints the box background so the plain picture replaces the input one.
            this.Invalidate(_hourRect);
            // Runs after normalising, so SetSelecedDateTime parses the cleaned text.
            SetSelecedDateTime();

            SetCloseForm();
        }

        /// <summary>
        /// Switches the box to the highlighted colors and the input and pressed-arrow pictures.
        /// _hourRect spans x 15 to 57 and holds the arrows at x 43, so one invalidate repaints the
        /// box picture and both arrows.
        /// </summary>
        private void _tbHour_GotFocus(object sender, EventArgs e)
        {
            //TextBox Get
            _tbHour.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbHour.ForeColor = Color.Black;

            _hourImage = Resource.calendar_TimePicker_input;
            _hourDownImage = Resource.down_down;
            _hourUpImage = Resource.up_down;
            this.Invalidate(_hourRect);

        }

        /// <summary>
        /// Positive Delta steps up one hour, negative steps down, and zero does nothing;
        /// SetDateTime wraps 23 to 00 and 00 to 23 and commits.
        /// </summary>
        private void _tbHour_MouseWheel(object sender, MouseEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (e.Delta > 0)
            {
                this.SetDateTime(tb, 1, false, false);
            }
            else if (e.Delta < 0)
            {
                this.SetDateTime(tb, -1, false, false);
            }
        }

        #endregion

        /// <summary>
        /// Shared by the minute and second boxes; steps by one within 00 to 59 and commits.
        /// </summary>
        private void TextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (e.Delta > 0)
            {
                this.SetDateTime(tb, 1, true, false);
            }
            else if (e.Delta < 0)
            {
                this.SetDateTime(tb, -1, true, false);
            }
        }

        /// <summary>
        /// Suppresses every key except the digits 0 to 9 (codes 48 to 57) and backspace (code 8):
        /// Handled starts true and is cleared only for those keys.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if (((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == ((char)8)))
            {
                e.Handled = false;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down step the box the key came from and commit at once; other keys go on to
            // KeyPress.
            TextBox tb = sender as TextBox;

            if (e.KeyCode == Keys.Up)
            {
                // The arrow keys step the value. The hour box uses the 24-step wrap, the
                // minute and second boxes the 60-step one.
                this.SetDateTime(tb, 1, tb != _tbHour, false);
            }
            else if (e.KeyCode == Keys.Down)
            {
                this.SetDateTime(tb, -1, tb != _tbHour, false);
            }
        }

        /// <summary>
        /// Both overloads are thin wrappers over Rectangle.Contains.
        /// </summary>
        private bool IsRegionIn(Point p, Rectangle rect)
        {
            return rect.Contains(p);
        }

        private bool IsRegionIn(int x, int y, Rectangle rect)
        {  
            return rect.Contains(x, y);
        }


        #region 小时,分钟,秒的TextBox事件

        /// <summary>
        /// Same normalisation as the hour box with a limit of 60: 5 becomes 05, 75 becomes 00. The
        /// two-character branch uses int.Parse, so it depends on TextBox_KeyPress having kept the
        /// text to digits.
        /// </summary>
        private void _tbSecond_LostFocus(object sender, EventArgs e)
        {
            _tbSecond.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbSecond.BackColor = ColorTranslator.FromHtml("#4e5281");

            int count = _tbSecond.Text.Length;

            _secImage = Resource.calendar_TimePicker;
            _secDownImage = Resource.down;
            _secUpImage = Resource.up;
            this.Invalidate(_secRect);

            if (count == 0)
            {
                _tbSecond.Text = "00";
            }
            else if (count == 1)
            {
                _tbSecond.Text = string.Format("0{0}", _tbSecond.Text);
            }
            else
            {
                int hour = int.Parse(_tbSecond.Text);
                if (hour >= 60)
                {
                    _tbSecond.Text = "00";
                }
            }
            // Commits the normalised seconds before the close check.
            SetSelecedDateTime();

            SetCloseForm();
        }

        /// <summary>
        /// Highlights the second box; _secRect spans x 145 to 187 and holds its arrows at x 173, so
        /// one invalidate covers all three pictures.
        /// </summary>
        private void _tbSecond_GotFocus(object sender, EventArgs e)
        {
            //TextBox Get
            _tbSecond.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbSecond.ForeColor = Color.Black;

            _secImage = Resource.calendar_TimePicker_input;
            _secDownImage = Resource.down_down;
            _secUpImage = Resource.up_down;
            this.Invalidate(_secRect);
        }

        /// <summary>
        /// Same normalisation as the second box, limited to 00 to 59, then commits and checks for
        /// closing.
        /// </summary>
        private void _tbMinute_LostFocus(object sender, EventArgs e)
        {
            //TextBox Lose
            _tbMinute.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbMinute.BackColor = ColorTranslator.FromHtml("#4e5281");

            _minImage = Resource.calendar_TimePicker;
            _minDownImage = Resource.down;
            _minUpImage = Resource.up;
            this.Invalidate(_minRect);

            int count = _tbMinute.Text.Length;
            if (count == 0)
            {
                _tbMinute.Text = "00";
            }
            else if (count == 1)
            {
                _tbMinute.Text = string.Format("0{0}", _tbMinute.Text);
            }
            else
            {
                int hour = int.Parse(_tbMinute.Text);
                if (hour >= 60)
                {
                    _tbMinute.Text = "00";
                }
            }
            SetSelecedDateTime();
            SetCloseForm();
        }

        /// <summary>
        /// Highlights the minute box; _minRect spans x 80 to 122 and holds its arrows at x 108.
        /// </summary>
        private void _tbMinute_GotFocus(object sender, EventArgs e)
        {
            //TextBox Get
            _tbMinute.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbMinute.ForeColor = Color.Black;

            _minImage = Resource.calendar_TimePicker_input;
            _minDownImage = Resource.down_down;
            _minUpImage = Resource.up_down;
            this.Invalidate(_minRect);
        }

        #endregion

        #region 鼠标事件
        /// <summary>
        /// Hover feedback. The first arrow whose rectangle holds the point gets its _on picture,
        /// only that rectangle is repainted, and the early return leaves the day cells and other
        /// pictures as they were. Otherwise each day cell's IsMove follows the point, all arrow
        /// pictures return to their plain or focused form, and the whole form is repainted.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point point = e.Location;

            if (_leftRect.Contains(point))
            {
                _leftImage = Resource.arrow_L_on;
                this.Invalidate(_leftRect);
                return;
            }

            if (_rightRect.Contains(point))
            {
                _rightImage = Resource.arrow_R_on;
                this.Invalidate(_rightRect);
                return;
            }

            if (this._housUpRect.Contains(point))
            {
                _hourUpImage = Resource.up_on;
                this.Invalidate(_housUpRect);
                return;
            }

            if (this._housDownRect.Contains(point))
            {
                _hourDownImage = Resource.down_on;
                this.Invalidate(_housDownRect);
                return;
            }

            if (this._minUpRect.Contains(point))
            {
                _minUpImage = Resource.up_on;
                this.Invalidate(_minUpRect);
                return;
            }

            if (this._minDownRect.Contains(point))
            {
                _minDownImage = Resource.down_on;
                this.Invalidate(_minDownRect);
                return;
            }

            if (this._secUpRect.Contains(point))
            {
                _secUpImage = Resource.up_on;
                this.Invalidate(_secUpRect);
                return;
            }

            if (this._secDownRect.Contains(point))
            {
                _secDownImage = Resource.down_on;
                this.Invalidate(_secDownRect);
                return;
            }

            // At most one cell gets IsMove, because the day rectangles are 28 by 25 and laid out
            // 28 and 25 apart.
            foreach (KeyValuePair<int, CalendarInfo> item in _CalendarInfoList)
            {
                CalendarInfo calendar = item.Value;

                if (calendar.DrawRect.Contains(point))
                {
                    calendar.IsMove = true;
                }
                else
                {
                    calendar.IsMove = false;
                }
            }

            //not select;
            this._leftImage = Resource.arrow_L;
            this._rightImage = Resource.arrow_R;

            // A focused box keeps its pressed-style arrows, matching what its GotFocus handler
            // set.
            if (this._tbHour.Focused)
            {
                _hourUpImage = Resource.up_down;
                _hourDownImage = Resource.down_down;
            }
            else
            {
                _hourUpImage = Resource.up;
                _hourDownImage = Resource.down;
            }

            if (this._tbMinute.Focused)
            {
                _minUpImage = Resource.up_down;
                _minDownImage = Resource.down_down;
            }
            else
            {
                _minUpImage = Resource.up;
                _minDownImage = Resource.down;
            }

            if (this._tbSecond.Focused)
            {
                _secUpImage = Resource.up_down;
                _secDownImage = Resource.down_down;
            }
            else
            {
                _secUpImage = Resource.up;
                _secDownImage = Resource.down;
            }
            // A full repaint is needed because the IsMove of any cell may have changed.
            this.Invalidate();
        }


        /// <summary>
        /// Handles left presses only. One branch runs per press, tested in the order month arrows,
        /// hour, minute, second arrows, then day cells, and every path ends in SetSelecedDateTime.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (this.Capture & e.Button == MouseButtons.Left)
            {
                Point point = e.Location;

                if (_leftRect.Contains(point))
                {
                    _leftImage = Resource.arrow_L_down;

                    // Starting from the first of the shown month keeps AddMonths from clamping the
                    // day, and the result always has day 1, so the new month opens with day 1
                    // selected. Going back from January gives December of the previous year.
                    DateTime cDay = new DateTime(this._year, this._month, 1);
                    DateTime LastDate = cDay.AddMonths(-1);
                    this._year = LastDate.Year;
                    this._month = LastDate.Month;
                    // Rebuilds the cells for the new month and resets _selectDate to LastDate.Day,
                    // which is 1.
                    SelecedInitDate(LastDate.Year, LastDate.Month, LastDate.Day);
                    this.Invalidate();
                }
                else if (_rightRect.Contains(point))
                {
                    _rightImage = Resource.arrow_R_down;

                    DateTime cDay = new DateTime(this._year, this._month, 1);
                    DateTime LastDate = cDay.AddMonths(1);
                    this._year = LastDate.Year;
                    this._month = LastDate.Month;
                    SelecedInitDate(LastDate.Year, LastDate.Month, LastDate.Day);
                    this.Invalidate();
                }
                else if (_housUpRect.Contains(point))
                {
                    _hourUpImage = Resource.up_down;
                    // SetDateTime also commits, so with the SetSelecedDateTime at the end of this
                    // method OnSelecedDateTime is raised twice for one click, both times with the
                    // same value.
                    SetDateTime(_tbHour, 1, false, false);
                    this.Invalidate(_housUpRect);
                }
                else if (_housDownRect.Contains(point))
                {
                    _hourDownImage = Resource.down_down;
                    SetDateTime(_tbHour, -1, false, false);
                    this.Invalidate(_housDownRect);
                }
                else if (_minUpRect.Contains(point))
                {
                    _minUpImage = Resource.up_down;
                    SetDateTime(_tbMinute, 1, true, false);
                    this.Invalidate(_minUpRect);
                }
                else if (_minDownRect.Contains(point))
                {
                    _minDownImage = Resource.down_down;
                    SetDateTime(_tbMinute, -1, true, false);
                    this.Invalidate(_minDownRect);
                }
                else if (_secUpRect.Contains(point))
                {
                    _secUpImage = Resource.up_down;
                    SetDateTime(_tbSecond, 1, true, false);
                    this.Invalidate(_secUpRect);
                }
                else if (_secDownRect.Contains(point))
                {
                    _secDownImage = Resource.down_down;
                    SetDateTime(_tbSecond, -1, true, false);
                    this.Invalidate(_secDownRect);
                }
                else
                {
                    // index keeps the key of the clicked cell; the loop clears IsSelected on every
                    // other cell, so at most one cell stays selected.
                    int index = -1;
                    foreach (KeyValuePair<int, CalendarInfo> item in _CalendarInfoList)
                    {
                        CalendarInfo calendar = item.Value;
                        if (calendar.DrawRect.Contains(point))
                        {
                            index = item.Key;
                            calendar.IsSelected = true;
                            // The cell text is the day number, so parsing it gives the selected
                            // day.
                            _selectDate = int.Parse(calendar.DrawString);

                        }
                        else
                        {
                            calendar.IsSelected = false;
                        }
                    }

                    // A press outside every cell, such as in the header, re-marks the cell of the
                    // previous _selectDate, which the loop above has just cleared.
                    if (index == -1)
                    {
                        if (_CalendarInfoList.ContainsKey(this._selectDate))
                        {
                            CalendarInfo calendar = _CalendarInfoList[this._selectDate];
                            calendar.IsSelected = true;
                            _selectDate = int.Parse(calendar.DrawString);
                        }
                    }

                    // Restores the arrow pictures the same way OnMouseMove does before the full
                    // repaint.
                    if (this._tbHour.Focused)
                    {
                        _hourUpImage = Resource.up_down;
                        _hourDownImage = Resource.down_down;
                    }
                    else
                    {
                        _hourUpImage = Resource.up;
                        _hourDownImage = Resource.down;
                    }

                    if (this._tbMinute.Focused)
                    {
                        _minUpImage = Resource.up_down;
                        _minDownImage = Resource.down_down;
                    }
                    else
                    {
                        _minUpImage = Resource.up;
                        _minDownImage = Resource.down;
                    }

                    if (this._tbSecond.Focused)
                    {
                        _secUpImage = Resource.up_down;
                        _secDownImage = Resource.down_down;
                    }
                    else
                    {
                        _secUpImage = Resource.up;
                        _secDownImage = Resource.down;
                    }
                    this.Invalidate();
                }

                // Commits whichever part changed: month, time or day.
                SetSelecedDateTime();
            }
        }

        /// <summary>
        /// A left double-click closes the form; the first click of the pair has already committed
        /// the day through OnMouseDown.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (this.Capture & e.Button == MouseButtons.Left)
            {
                Close();
            }
        }
        #endregion

        /// <summary>
        /// 选中一个时间的时候
        /// </summary>
        private void SetSelecedDateTime()
        {
            // Builds _value from the three boxes and the shown year, month and _selectDate, then
            // raises OnSelecedDateTime. Example: _selectDate 15 with boxes 09, 30, 00 gives day 15
            // of the shown month at 09:30:00. If a box does not parse or the date does not exist,
            // the exception is caught, and _value and the event are left untouched.
            try
            {
                int h = int.Parse(_tbHour.Text);
                int m = int.Parse(_tbMinute.Text);
                int s = int.Parse(_tbSecond.Text);
                _value = new DateTime(this._year, this._month, this._selectDate, h, m, s);

                if (OnSelecedDateTimeEvent != null)
                {
             
                    OnSelecedDateTimeEvent(_value);
                }
            }
            catch
            {

            }
        }

        #region 绘画

        /// <summary>
        /// 重绘界面
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // All drawing goes through DrawCalendarBack; the child text boxes paint themselves.
            DrawCalendarBack(e.Graphics);
        }

        /// <summary>
        /// 初始化下拉框数据
        /// </summary>
        private void DrawCalendarBack(Graphics g)
        {
            // Everything is drawn onto a bitmap the size of the form and copied in one DrawImage
            // call, on top of the OptimizedDoubleBuffer style set in the constructor.
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics gs = Graphics.FromImage(bit);

            gs.SmoothingMode = SmoothingMode.HighQuality;
            gs.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gs.Clear(ColorTranslator.FromHtml("#4e5281"));

            Color week_Back = ColorTranslator.FromHtml("#2f324c");
            DrawFillRectangle(week_Back, 
                new Rectangle(new Point(5, 28), new Size(203, 16)),
                gs);
            // The header starts on Sunday, matching column 0 for Sunday in SelecedInitDate.
            DrawString("S      M      T      W      T      F      S", new Point(17, 29), gs);
            // These points must stay equal to the locations of _leftRect and _rightRect, or clicks
            // and pictures drift apart.
            DrawImage(_leftImage, new Point(5, 8), gs);
            DrawImage(_rightImage, new Point(201, 8), gs);

            // Passes day 1; the drawing itself uses _year and _month for the title and the cell
            // list for the days.
            DateTime cDay = new DateTime(this._year, this._month, 1);
            SelecedInitDateText(cDay.Year, cDay.Month, cDay.Day, gs);

            // The bitmap is copied to the screen before both are disposed.
            g.DrawImage(bit, 0, 0);
            gs.Dispose();
            bit.Dispose();
        }

        /// <summary>
        /// Fills with the brush taken from a Pen built from the color.
        /// </summary>
        private void DrawFillRectangle(Color c, Rectangle r, Graphics g)
        {
            //矩型2
            //定义颜色
            Pen p1 = new Pen(c);
            //定义画刷颜色
            Brush b = p1.Brush;
            //绘制一个矩形， 弄成实心的
            g.FillRectangle(b, r);
            p1.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Light text used for the weekday header and the H M S labels.
        /// </summary>
        public void DrawString(string Name, Point location, Graphics g)
        {
            //开始绘制文字
            Color c = ColorTranslator.FromHtml("#dde0f4");
            Pen p2 = new Pen(c);
            //定义字体
            Font f = new Font("Arial", 9, FontStyle.Regular);
            //绘制字符串
            g.DrawString(Name, f, p2.Brush, location);
            p2.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Black text drawn over the select picture of the chosen day.
        /// </summary>
        public void DrawSelectString(string Name, Point location, Graphics g)
        {
            //开始绘制文字
            Color c = Color.Black;
            Pen p2 = new Pen(c);
            //定义字体
            Font f = new Font("Arial", 9, FontStyle.Regular);
            //绘制字符串
            g.DrawString(Name, f, p2.Brush, location);
            p2.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Text in #acb3ea for day numbers, with bBold used for the year/month title.
        /// </summary>
        public void DrawString(string Name, Point location, Graphics g, bool bBold)
        {
            //开始绘制文字
            Color c = ColorTranslator.FromHtml("#acb3ea");
            Pen p2 = new Pen(c);
            //定义字体
            Font f = new Font("Arial", 9, FontStyle.Regular);
            if (bBold)
            {
                f = new Font("Arial", 9, FontStyle.Bold);
            }
            //绘制字符串
            g.DrawString(Name, f, p2.Brush, location);
            p2.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Draws at the picture's own size; the hit rectangles are sized separately and do not
        /// follow the pictures.
        /// </summary>
        public void DrawImage(Image image, Point location, Graphics g)
        {
            //绘制图片
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        /// <summary>
        /// 设置hour,min,sec
        /// </summary>
        private void SetDateTime(TextBox tb, int addNum, bool bSix, bool IsInit)
        {
            // Steps a time box by addNum and writes it back as two digits. bSix selects the 0 to
            // 59 range, otherwise 0 to 23; an empty box counts as 00.
            if (string.IsNullOrEmpty(tb.Text))
            {
                tb.Text = "00";
            }

            if (bSix)
            {

                int m = int.Parse(tb.Text.Trim());
                m += addNum;
                // Only the exact overflow values wrap, which covers steps of plus or minus one
                // from an in-range value: 59 + 1 = 60 becomes 00, 00 - 1 = -1 becomes 59. The
                // constructor's larger addNum starts from 0 and stays in range.
                if (m == 60)
                {
                    m = 0;
                }
                else if (m == -1)
                {
                    m = 59;
                }

                string str = m.ToString();
                if (str.Length == 1)
                {
                    str = string.Format("0{0}", str);
                }
                tb.Text = str;

            }
            else
            {
                int h = int.Parse(tb.Text.Trim());
                h += addNum;
                if (h == 24)
                {
                    h = 0;
                }
                else if (h == -1)
                {
                    h = 23;
                }

                // Pads one digit to two, so 7 is written as 07.
                string str = h.ToString();
                if (str.Length == 1)
                {
                    str = string.Format("0{0}", str);
                }
                tb.Text = str;
            }

            // IsInit true is used only by the constructor, so boxes can be filled without raising
            // OnSelecedDateTime.
            if (!IsInit)
            {
                SetSelecedDateTime();
            }
        }

        /// <summary>
        /// SelecedInitDateText
        /// </summary>
        private void SelecedInitDateText(int year, int month, int day, Graphics g)
        {
            // Paints the title, day cells and time band for _year and _month and lays out
            // everything below the grid from _height. It also moves the text boxes and sets the
            // form height, so the layout follows the number of week rows on every paint.
            int y = 49;
            int interval = 14;
            Color color = ColorTranslator.FromHtml("#4e5281");
            // Clears from just above the first row, y 47, downward with the background color
            // before the cells are drawn.
            DrawFillRectangle(color, new Rectangle(new Point(0, y - 2), new Size(this.Width, _height)), g);
            // Clears only the title strip between the arrows, x 20 to 200, so the arrows drawn
            // just before stay visible.
            DrawFillRectangle(color,
                new Rectangle(new Point(20, 0), new Size(180, 20)),
                g);

            // The month is not zero-padded: month 3 is shown as year/3.
            string date = String.Format("{0}/{1}", _year, _month);
            DrawString(date, new Point(78, 6), g, true);

            foreach (KeyValuePair<int, CalendarInfo> item in _CalendarInfoList)
            {
                CalendarInfo calendar = item.Value;

                // Pictures are layered in the order today, hover, selected, so a later one draws
                // over an earlier one in the same cell.
                if (calendar.IsCurDay)
                {
                    DrawImage(Resource.today, calendar.DrawRect.Location, g);
                }

                if (calendar.IsMove)
                {
                    DrawImage(Resource.select_on, calendar.DrawRect.Location, g);
                }

                if (calendar.IsSelected)
                {
                    DrawImage(Resource.select, calendar.DrawRect.Location, g);
                    DrawSelectString(calendar.DrawString, calendar.DrawPoint, g);
                }
                else
                {
                    DrawString(calendar.DrawString, calendar.DrawPoint, g, false);
                }
            }


            Color week_Back = ColorTranslator.FromHtml("#2f324c");
            DrawFillRectangle(week_Back, 
                new Rectangle(new Point(5, this._height), new Size(203, 44)),
                g);

            DrawImage(_hourImage, new Point(15, this._height + 9), g);
            DrawImage(_minImage, new Point(80, this._height + 9), g);
            DrawImage(_secImage, new Point(145, this._height + 9), g);

            // Recorded here for the focus handlers, which invalidate just these areas.
            _hourRect = new Rectangle(15, this._height + 9, 42, 26);
            _minRect = new Rectangle(80, this._height + 9, 42, 26);
            _secRect = new Rectangle(145, this._height + 9, 42, 26);

            DrawString("H                  M                  S", new Point(57, this._height + 14), g);
            DrawImage(_hourUpImage, _housUpRect.Location, g);
            DrawImage(_hourDownImage, _housDownRect.Location, g);

            DrawImage(_minUpImage, _minUpRect.Location, g);
            DrawImage(_minDownImage, _minDownRect.Location, g);

            DrawImage(_secUpImage, _secUpRect.Location, g);
            DrawImage(_secDownImage, _secDownRect.Location, g);


            // Keeps each box 5 pixels right of its background picture and 5 below its top.
            _tbHour.Location = new Point(20, this._height + 14);
            _tbMinute.Location = new Point(85, this._height + 14);
            _tbSecond.Location = new Point(150, this._height + 14);

            // Leaves 49 pixels below the grid for the 44-high time band. Worked: a 31-day month
            // starting on Saturday has six rows, My 174, _height 199 and Height 248; a 28-day
            // month starting on Sunday has four rows, _height 149 and Height 198.
            this.Height = this._height + 49;
        }




        /// <summary>
        /// 生成对应某年某月的日历集合
        /// </summary>
        private void SelecedInitDate(int year, int month, int day)
        {
            // Rebuilds the day cells for year and month, marks today's cell and the cell for day,
            // then sets _height and the six arrow hit boxes. It does not paint.
            _selectDate = day;
            bool IsCurMonth = false;
            int cDay = DateTime.Now.Day;
            int cYear = DateTime.Now.Year;
            int cMonth = DateTime.Now.Month;
            // Today is marked only when the shown month is the current month of DateTime.Now.
            if (cYear == year && cMonth == month)
            {
                IsCurMonth = true;
            }


            // x holds the top row's y (49) and y the left column's x (14); My and Mx are the
            // running cell position.
            int x = 49; int y = 14;

            int My = x;
            int Mx = y;

            DateTime cDay1 = new DateTime(year, month, 1);
            int week = 0;
            // Maps the first day to a column from Sunday 0 to Saturday 6, the same order as the
            // DayOfWeek values.
            switch (cDay1.DayOfWeek)
            {
                case System.DayOfWeek.Sunday:
                    week = 0;
                    break;
                case System.DayOfWeek.Monday:
                    week = 1;
                    break;
                case System.DayOfWeek.Tuesday:
                    week = 2;
                    break;
                case System.DayOfWeek.Wednesday:
                    week = 3;
                    break;
                case System.DayOfWeek.Thursday:
                    week = 4;
                    break;
                case System.DayOfWeek.Friday:
                    week = 5;
                    break;
                case System.DayOfWeek.Saturday:
                    week = 6;
                    break;
            }

            //这个月有多少天
            int amountDays = DateTime.DaysInMonth(year, month);

            // Starts one column left of the first day because the loop increments Lenth before
            // using it.
            int Lenth = week - 1;
            Mx = y + 28 * Lenth;
            int jCount = 0;
            int kCount = 1;
            _CalendarInfoList.Clear();
            // Runs once per day of the month, amountDays times, while kCount counts the day number
            // from 1.
            for (int i = week; i < amountDays + week; i++)
            {
                Lenth = Lenth + 1;
                Mx = y + 28 * Lenth;
                // Column 7 wraps to column 0 of the next row, 25 pixels lower. Example: a month
                // starting on Wednesday puts day 1 at column 3, x 14 + 28 * 3 = 98, y 49, and day
                // 5 wraps to x 14, y 74.
                if (Lenth == 7)
                {
                    jCount = jCount + 1;
                    Lenth = 0;
                    My = x + 25 * jCount;
                    Mx = y;

                }

                int count = kCount.ToString().Length;

                Point p = new Point(Mx, My);
                Rectangle r = new Rectangle(Mx, My, 28, 25);

                // One-digit numbers are drawn 4 pixels further right to sit nearer the middle of
                // the 28-pixel cell.
                if (count == 1)
                {
                    p = new Point(Mx + 4, My);
                }

                CalendarInfo calendar = new CalendarInfo();
                calendar.DrawPoint = p;
                calendar.DrawRect = r;
                calendar.DrawString = kCount.ToString();



                if (IsCurMonth && cDay == kCount)
                {
                    calendar.IsCurDay = true;
                }

                // If day is larger than the month's length, no cell is selected.
                if (kCount == day)
                {
                    calendar.IsSelected = true;
                }

                // Keys are unique because kCount rises by one per cell.
                _CalendarInfoList.Add(kCount, calendar);

                kCount++;
            }

            //height
            this._height = My + 25;

            //up or down image  point
            _housUpRect = new Rectangle(43, this._height + 15, 7, 4);
            // Up arrows sit at _height + 15 and down arrows at _height + 26, each 23 pixels right
            // of its box (20, 85, 150) and inside the matching _hourRect, _minRect and _secRect.
            _housDownRect = new Rectangle(43, this._height + 26, 7, 4);

            _minUpRect = new Rectangle(108, this._height + 15, 7, 4);
            _minDownRect = new Rectangle(108, this._height + 26, 7, 4);

            _secUpRect = new Rectangle(173, this._height + 15, 7, 4);
            _secDownRect = new Rectangle(173, this._height + 26, 7, 4);
        }
        #endregion

        #region 自定义方法

        /// <summary>
        /// Called at the end of each time box's LostFocus handler. BeginInvoke queues the check on
        /// the form's message loop, so it runs after the focus change has finished, and it needs
        /// the form's window handle to exist.
        /// </summary>
        public void SetCloseForm()
        {
            // The check runs once the focus has moved: under Mono the box that takes it is not yet
            // Focused while the one left raises LostFocus. Non-short-circuit & operators evaluate
            // all three Focused checks. The event fires only when none of the time boxes holds
            // focus. It passes null sender and args, so handlers must not use them.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                if (!this._tbHour.Focused & !_tbMinute.Focused & !_tbSecond.Focused)
                {
                    if (OnCloseFormEvent != null)
                    {
                        OnCloseFormEvent(null, null);
                    }
                }
            }));
        }

        #endregion
    }
}

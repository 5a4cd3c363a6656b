/*
 * A hand-drawn month calendar with hour, minute and second boxes, painted onto a Panel with GDI+
 * and driven by mouse and keyboard events. The shown month is kept as "yyyy/MM" text in
 * _dateYearMonth. SelecedInitDate lays out that month's day grid, records each day's cell in
 * _selectDates, moves the time boxes below the grid and resizes the panel. SelectedDate then marks
 * _selectDate. MouseMove redraws hover images and the hovered day, while MouseDown handles the
 * month arrows, the time spinners and day clicks against the same hard-coded rectangles. When the
 * day or a time field changes, the month text, day and three box texts are joined and parsed into
 * a DateTime passed to OnSelecedDateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ControlFactroy
{
    /// <summary>
    /// Fixed at 213 pixels wide; the height follows the number of grid rows and is set each time
    /// the month is laid out.
    /// </summary>
    public class Calendar : Panel
    {
        /// <summary>
        /// Editable time fields placed over the bottom bar. KeyPress limits them to digits and
        /// backspace and MaxLength to two characters, and the Leave handlers and SetDateTime read
        /// them with int.Parse.
        /// </summary>
        TextBox _tbHour = new TextBox();
        TextBox _tbMinute = new TextBox();
        TextBox _tbSecond = new TextBox();

        /// <summary>
        /// Maps each day of the month to its 28 by 25 cell in panel coordinates. It is cleared and
        /// refilled on every layout, holds only days of the shown month, and both mouse handlers
        /// hit-test against it.
        /// </summary>
        private Dictionary<int, Rectangle> _selectDates = new Dictionary<int, Rectangle>();

        /// <summary>
        /// Selected day of the shown month. After navigation it can exceed the new month's length;
        /// SelectedDate then resets it to 1.
        /// </summary>
        private int _selectDate = 0;
        /// <summary>
        /// Day currently drawn with the hover image, or 0 when the pointer is outside the grid; 0
        /// is never a key in _selectDates.
        /// </summary>
        private int _mouseDate = 0;

        /// <summary>
        /// Bottom edge of the last grid row, which is also the top of the time bar; every spinner
        /// position is an offset from it. It stays 0 until SelecedInitDate first runs.
        /// </summary>
        private int _height = 0;

        /// <summary>
        /// Shown month as "yyyy/MM" text and the only record of year and month: navigation and
        /// painting parse it back, and it forms the date part of the text built for
        /// OnSelecedDateTime.
        /// </summary>
        private string _dateYearMonth = "";

        /// <summary>
        /// Raised with the composed date and time after the day, the month or a time field changes.
        /// </summary>
        public event Action<DateTime> OnSelecedDateTime = null;

        /// <summary>
        /// Receives the panel's new Height after a month arrow is clicked, and -1 when the panel
        /// loses focus.
        /// </summary>
        public event Action<int> OnClickMonth = null;

        /// <summary>
        /// Styles the three boxes alike, wires their handlers and the panel's mouse and Leave
        /// handlers, then seeds the state from initDate. Height is not set here; it comes from the
        /// first layout in OnPaint.
        /// </summary>
        public Calendar(DateTime initDate)
        {
            this.Width = 213;

            Font f = new Font("Arial", 9f, FontStyle.Regular);

            _tbHour.Size = new Size(17, 14);
            _tbHour.Font = f;
            _tbHour.BackColor = Color.FromArgb(78, 82, 129);
            _tbHour.ForeColor = Color.FromArgb(172, 179, 234);
            // Starting positions only; SelecedInitDate moves the boxes to _height + 14 each time
            // it lays out the month.
            _tbHour.Location = new Point(20, 208);
            _tbHour.BorderStyle = BorderStyle.None;
            _tbHour.MaxLength = 2;

            _tbMinute.Size = new Size(17, 14);
            _tbMinute.Font = f;
            _tbMinute.BackColor = Color.FromArgb(78, 82, 129);
            _tbMinute.ForeColor = Color.FromArgb(172, 179, 234);
            _tbMinute.Location = new Point(85, 208);
            _tbMinute.BorderStyle = BorderStyle.None;
            _tbMinute.MaxLength = 2;

            _tbSecond.MaxLength = 2;

            _tbSecond.Size = new Size(17, 14);
            _tbSecond.Font = f;
            _tbSecond.BackColor = Color.FromArgb(78, 82, 129);
            _tbSecond.ForeColor = Color.FromArgb(172, 179, 234);
            _tbSecond.Location = new Point(150, 208);
            _tbSecond.BorderStyle = BorderStyle.None;

            // Enter shows a light field with black text; Leave restores the dark style and
            // normalises the value.
            _tbHour.Enter += new EventHandler(_tbHour_Enter);
            _tbHour.Leave += new EventHandler(_tbHour_Leave);

            _tbMinute.Enter += new EventHandler(_tbMinute_Enter);
            _tbMinute.Leave += new EventHandler(_tbMinute_Leave);

            _tbSecond.Enter += new EventHandler(_tbSecond_Enter);
            _tbSecond.Leave += new EventHandler(_tbSecond_Leave);

            // The hour box gets its own KeyDown and MouseWheel handlers so it wraps at 24; minute
            // and second share handlers that wrap at 60.
            _tbHour.KeyDown += new KeyEventHandler(_tbHour_KeyDown);
            _tbMinute.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            _tbSecond.KeyDown += new KeyEventHandler(TextBox_KeyDown);

            _tbHour.MouseWheel += new MouseEventHandler(_tbHour_MouseWheel);

            _tbMinute.MouseWheel += new MouseEventHandler(TextBox_MouseWheel);
            _tbSecond.MouseWheel += new MouseEventHandler(TextBox_MouseWheel);

            _tbHour.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            _tbMinute.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            _tbSecond.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

            this.Controls.Add(_tbHour);
            this.Controls.Add(_tbMinute);
            this.Controls.Add(_tbSecond);

            this.MouseMove += new MouseEventHandler(myCalendar_MouseMove);
            this.MouseDown += new MouseEventHandler(myCalendar_MouseDown);
            this.Leave += new EventHandler(Calendar_Leave);

            // Only day, year and month are kept as fields; the time of day lives in the box texts.
            _selectDate = initDate.Day;
            _dateYearMonth = initDate.ToString("yyyy/MM");

            // The boxes are still empty, so SetDateTime treats each as "00" and adds the value: a
            // minute of 7 becomes "07". No handler can be attached to the events yet, so nothing
            // is raised.
            SetDateTime(_tbHour, initDate.Hour, false);
            SetDateTime(_tbMinute, initDate.Minute, true);
            SetDateTime(_tbSecond, initDate.Second, true);
        }

        /// <summary>
        /// Reports -1 through OnClickMonth when focus leaves the panel.
        /// </summary>
        void Calendar_Leave(object sender, EventArgs e)
        {
            if (OnClickMonth != null)
            {
                OnClickMonth(-1);
            }
        }

        /// <summary>
        /// Lets through digits and backspace (char 8) and swallows every other key press, including
        /// minus and space.
        /// </summary>
        void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Any upward notch steps the minute or second by exactly one whatever the size of Delta; a
        /// zero Delta does nothing.
        /// </summary>
        void TextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (e.Delta > 0)
            {
                SetDateTime(tb, 1, true);
            }
            else if (e.Delta < 0)
            {
                SetDateTime(tb, -1, true);
            }
        }

        /// <summary>
        /// Same as TextBox_MouseWheel but with the 0 to 23 hour range.
        /// </summary>
        void _tbHour_MouseWheel(object sender, MouseEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.Delta > 0)
            {
                SetDateTime(textBox, 1, false);
            }
            else if (e.Delta < 0)
            {
                SetDateTime(textBox, -1, false);
            }
        }

        /// <summary>
        /// Up and Down arrow keys step the minute or second by one, wrapping at 60.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (e.KeyCode == Keys.Up)
            {
                SetDateTime(textBox, 1, true);
            }
            else if (e.KeyCode == Keys.Down)
            {
                SetDateTime(textBox, -1, true);
            }
        }

        /// <summary>
        /// Up and Down arrow keys step the hour, wrapping at 24.
        /// </summary>
        void _tbHour_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                SetDateTime(_tbHour, 1, false);
            }
            else if (e.KeyCode == Keys.Down)
            {
                SetDateTime(_tbHour, -1, false);
            }
        }

        /// <summary>
        /// Tests a left click against each active area in turn: the two month arrows, the six
        /// spinners at 11 and 26 pixels below _height, then the day cells. These areas do not
        /// overlap, so at most one of them acts per click.
        /// </summary>
        private void myCalendar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            Graphics g = this.CreateGraphics();

            // Previous month: draw the pressed arrow, move the month text back one month, redraw
            // the grid and restore the selection.
            if (IsRegionIn(e.X, e.Y, new Rectangle(5, 8, 7, 11)))
            {
                DrawImage(Resource.arrow_L_down, new Point(5, 8), g);

                //上一个月
                DateTime currentDate = DateTime.Parse(_dateYearMonth);
                // Parsing "yyyy/MM" gives the first of that month, so AddMonths never has to clamp
                // a day; the result is reformatted to the same pattern.
                currentDate = currentDate.AddMonths(-1);

                string dateText = currentDate.ToString("yyyy/MM");
                _dateYearMonth = dateText;

                SelecedInitDate(currentDate.Year, currentDate.Month, currentDate.Day);
                // SelectedDate falls back to day 1 when the old day does not exist in the new
                // month, for example 31 when moving into a 30-day month.
                SelectedDate(_selectDate);

                if (OnClickMonth != null)
                {
                    // Height was just recomputed by SelecedInitDate, so five-row and six-row
                    // months report different values.
                    OnClickMonth(this.Height);
                }
            }

            // Next month: same steps as the left arrow with AddMonths(1).
            if (IsRegionIn(e.X, e.Y, new Rectangle(201, 8, 7, 11)))
            {
                DrawImage(Resource.arrow_R_down, new Point(201, 8), g);

                //下一个月
                DateTime currentDate = DateTime.Parse(_dateYearMonth);
                currentDate = currentDate.AddMonths(1);

                string dateText = currentDate.ToString("yyyy/MM");
                _dateYearMonth = dateText;

                SelecedInitDate(currentDate.Year, currentDate.Month, currentDate.Day);
                SelectedDate(_selectDate);

                if (OnClickMonth != null)
                {
                    OnClickMonth(this.Height);
                }
            }

            // Hour spinner; these points match where SelecedInitDate drew the up and down images.
            if (IsRegionIn(e.X, e.Y, new Rectangle(43, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_down, new Point(43, _height + 11), g);

                SetDateTime(_tbHour, 1, false);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(43, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_down, new Point(43, _height + 26), g);

                SetDateTime(_tbHour, -1, false);
            }

            // Minute spinner, wrapping at 60.
            if (IsRegionIn(e.X, e.Y, new Rectangle(108, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_down, new Point(108, _height + 11), g);
                SetDateTime(_tbMinute, 1, true);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(108, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_down, new Point(108, _height + 26), g);
                SetDateTime(_tbMinute, -1, true);
            }

            // Second spinner, wrapping at 60.
            if (IsRegionIn(e.X, e.Y, new Rectangle(173, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_down, new Point(173, _height + 11), g);
                SetDateTime(_tbSecond, 1, true);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(173, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_down, new Point(173, _height + 26), g);
                SetDateTime(_tbSecond, -1, true);
            }

            // Day cells. Clicking the day that is already selected returns before the event below
            // is raised.
            foreach (KeyValuePair<int, Rectangle> item in _selectDates)
            {
                if (IsRegionIn(e.X, e.Y, item.Value))
                {
                    if (item.Key == _selectDate)
                    {
                        return;
                    }

                    // Marks the new day first with the selection image and a black number, then
                    // repaints the previous selection with background and a normal number.
                    DrawImage(Resource.select, new Point(item.Value.X + 2, item.Value.Y - 1), g);

                    string text = item.Key + "";
                    // One-digit numbers are shifted 4 pixels right, the same offset used
                    // everywhere a day number is drawn.
                    if (text.Length == 1)
                    {
                        DrawSelectString(item.Key.ToString(), new Point(item.Value.X + 4, item.Value.Y), g);
                    }
                    else
                    {
                        DrawSelectString(item.Key.ToString(), new Point(item.Value.X, item.Value.Y), g);
                    }
                    
                    if (_selectDates.ContainsKey(_selectDate))
                    {
                        Rectangle olddRect = _selectDates[_selectDate];
                        // The fill origin is one pixel right of and one pixel above the cell, just
                        // left of and level with the marker drawn at X+2, Y-1.
                        olddRect.Offset(1, -1);
                        DrawFillRectangle(System.Drawing.ColorTranslator.FromHtml("#4e5281"), olddRect, g);

                        if (_selectDate.ToString().Length == 1)
                        {
                            DrawString(_selectDate.ToString() + "", new Point(olddRect.X + 4, olddRect.Y), g);
                        }
                        else
                        {
                            DrawString(_selectDate.ToString() + "", new Point(olddRect.X, olddRect.Y), g);
                        }
                    }

                    _selectDate = item.Key;

                    break;
                }
            }

            // Text has the form "yyyy/MM/day HH:mm:ss". TryParse means text the current culture
            // rejects simply raises no event.
            if (OnSelecedDateTime != null)
            {
                string dateTimeText = string.Format("{0}/{1} {2}:{3}:{4}", _dateYearMonth, _selectDate, _tbHour.Text, _tbMinute.Text, _tbSecond.Text);

                DateTime timeVal;

                if (DateTime.TryParse(dateTimeText, out timeVal))
                {
                    OnSelecedDateTime(timeVal);
                }
            }

            g.Dispose();
        }

        /// <summary>
        /// Redraws each arrow and spinner in its hover or normal image on every move, then tracks a
        /// single hovered day. The previously hovered cell is restored and the new one gets the
        /// move image, except the selected day, which keeps its marker.
        /// </summary>
        private void myCalendar_MouseMove(object sender, MouseEventArgs e)
        {
            Graphics g = this.CreateGraphics();

            if (IsRegionIn(e.X, e.Y, new Rectangle(5, 8, 7, 11)))
            {
                DrawImage(Resource.arrow_L_on, new Point(5, 8), g);
            }
            else
            {
                DrawImage(Resource.arrow_L, new Point(5, 8), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(201, 8, 7, 11)))
            {
                DrawImage(Resource.arrow_R_on, new Point(201, 8), g);
            }
            else
            {
                DrawImage(Resource.arrow_R, new Point(201, 8), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(43, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_on, new Point(43, _height + 11), g);
            }
            else
            {
                DrawImage(Resource.up, new Point(43, _height + 11), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(43, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_on, new Point(43, _height + 26), g);
            }
            else
            {
                DrawImage(Resource.down, new Point(43, _height + 26), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(108, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_on, new Point(108, _height + 11), g);
            }
            else
            {
                DrawImage(Resource.up, new Point(108, _height + 11), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(108, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_on, new Point(108, _height + 26), g);
            }
            else
            {
                DrawImage(Resource.down, new Point(108, _height + 26), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(173, _height + 11, 7, 4)))
            {
                DrawImage(Resource.up_on, new Point(173, _height + 11), g);
            }
            else
            {
                DrawImage(Resource.up, new Point(173, _height + 11), g);
            }

            if (IsRegionIn(e.X, e.Y, new Rectangle(173, _height + 26, 7, 4)))
            {
                DrawImage(Resource.down_on, new Point(173, _height + 26), g);
            }
            else
            {
                DrawImage(Resource.down, new Point(173, _height + 26), g);
            }

            // Area from the first grid row at y 49 down to _height, across the panel's width.
            if (IsRegionIn(e.X, e.Y, new Rectangle(14, 49, this.Width - 16, _height - 49)))
            {
                foreach (KeyValuePair<int, Rectangle> item in _selectDates)
                {
                    if (IsRegionIn(e.X, e.Y, item.Value))
                    {
                        // Pointer is still on the same day, so there is nothing to redraw.
                        if (item.Key == _mouseDate)
                        {
                            return;
                        }


                        // Restore the previously hovered cell, but leave it alone if it is the
                        // selected day, whose marker must stay.
                        if (_selectDates.ContainsKey(_mouseDate) && _mouseDate != _selectDate)
                        {
                            Rectangle olddRect = _selectDates[_mouseDate];
                            olddRect.Offset(1, -1);
                            DrawFillRectangle(System.Drawing.ColorTranslator.FromHtml("#4e5281"), olddRect, g);

                            if (_mouseDate.ToString().Length == 1)
                            {
                                DrawString(_mouseDate.ToString() + "", new Point(olddRect.X + 4, olddRect.Y), g);
                            }
                            else
                            {
                                DrawString(_mouseDate.ToString() + "", new Point(olddRect.X, olddRect.Y), g);
                            }
                        }

                        // The selected day never gets the hover image.
                        if (item.Key == _selectDate)
                        {
                            return;
                        }

                        // A background fill the size of the move image clears the old number
                        // before the image and number are drawn on top.
                        DrawFillRectangle(System.Drawing.ColorTranslator.FromHtml("#4e5281"), new Rectangle(item.Value.X + 1, item.Value.Y - 1, Resource.move.Width, Resource.move.Height), g);

                        DrawImage(Resource.move, new Point(item.Value.X + 1, item.Value.Y - 1), g);
                        string itemText = item.Key + "";

                        if (itemText.Length == 1)
                        {
                            DrawString(item.Key.ToString(), new Point(item.Value.X + 4, item.Value.Y), g);
                        }
                        else
                        {
                            DrawString(item.Key.ToString(), new Point(item.Value.X, item.Value.Y), g);
                        }

                        // Remembered so the next move, or leaving the grid, can restore this cell.
                        _mouseDate = item.Key;

                        break;
                    }
                }
            }
            else
            {
                // Pointer is outside the grid: restore the hovered cell and clear _mouseDate.
                if (_selectDates.ContainsKey(_mouseDate))
                {
                    Rectangle olddRect = _selectDates[_mouseDate];
                    olddRect.Offset(1, -1);
                    DrawFillRectangle(System.Drawing.ColorTranslator.FromHtml("#4e5281"), olddRect, g);

                    if (_mouseDate.ToString().Length == 1)
                    {
                        DrawString(_mouseDate.ToString() + "", new Point(olddRect.X + 4, olddRect.Y), g);
                    }
                    else
                    {
                        DrawString(_mouseDate.ToString() + "", new Point(olddRect.X, olddRect.Y), g);
                    }
                }

                _mouseDate = 0;
            }

            g.Dispose();
        }

        /// <summary>
        /// Rectangle.Contains includes the left and top edges and excludes the right and bottom, so
        /// neighbouring 28-pixel cells never both match.
        /// </summary>
        private bool IsRegionIn(Point p, Rectangle rect)
        {
            return rect.Contains(p);
        }

        private bool IsRegionIn(int x, int y, Rectangle rect)
        {
            return rect.Contains(x, y);
        }

        /// <summary>
        /// On leaving the box, restores the dark colours and normalises the text: "" becomes "00",
        /// "5" becomes "05", and any value of 60 or more becomes "00". No event is raised here; the
        /// new text is read the next time the date is composed.
        /// </summary>
        void _tbSecond_Leave(object sender, EventArgs e)
        {
            _tbSecond.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbSecond.BackColor = ColorTranslator.FromHtml("#4e5281");

            int len = _tbSecond.Text.Length;

            if (len == 0)
            {
                _tbSecond.Text = "00";
            }
            else if (len == 1)
            {
                _tbSecond.Text = "0" + _tbSecond.Text;
            }
            else
            {
                int val = int.Parse(_tbSecond.Text);

                if (val >= 60)
                {
                    _tbSecond.Text = "00";
                }
            }
        }

        /// <summary>
        /// Highlights the focused box with a light background and black text.
        /// </summary>
        void _tbSecond_Enter(object sender, EventArgs e)
        {
            _tbSecond.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbSecond.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Same normalisation as for seconds, with 60 as the limit.
        /// </summary>
        void _tbMinute_Leave(object sender, EventArgs e)
        {
            _tbMinute.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbMinute.BackColor = ColorTranslator.FromHtml("#4e5281");

            int len = _tbMinute.Text.Length;

            if (len == 0)
            {
                _tbMinute.Text = "00";
            }
            else if (len == 1)
            {
                _tbMinute.Text = "0" + _tbMinute.Text;
            }
            else
            {
                int val = int.Parse(_tbMinute.Text);

                if (val >= 60)
                {
                    _tbMinute.Text = "00";
                }
            }
        }

        /// <summary>
        /// Highlights the focused minute box.
        /// </summary>
        void _tbMinute_Enter(object sender, EventArgs e)
        {
            _tbMinute.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbMinute.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Same normalisation with 24 as the limit, so "24" to "99" become "00".
        /// </summary>
        void _tbHour_Leave(object sender, EventArgs e)
        {
            _tbHour.ForeColor = ColorTranslator.FromHtml("#acb3ea");
            _tbHour.BackColor = ColorTranslator.FromHtml("#4e5281");

            int len = _tbHour.Text.Length;

            if (len == 0)
            {
                _tbHour.Text = "00";
            }
            else if (len == 1)
            {
                _tbHour.Text = "0" + _tbHour.Text;
            }
            else
            {
                int val = int.Parse(_tbHour.Text);

                if (val >= 24)
                {
                    _tbHour.Text = "00";
                }
            }
        }

        /// <summary>
        /// Highlights the focused hour box.
        /// </summary>
        void _tbHour_Enter(object sender, EventArgs e)
        {
            _tbHour.BackColor = ColorTranslator.FromHtml("#acb3ea");
            _tbHour.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Full repaint: background, weekday header strip and both month arrows on e.Graphics, then
        /// the grid and time bar from SelecedInitDate and the selection marker from SelectedDate,
        /// both drawn through CreateGraphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.Clear(System.Drawing.ColorTranslator.FromHtml("#4e5281"));

            Color color1 = System.Drawing.ColorTranslator.FromHtml("#2f324c");

            DrawFillRectangle(color1, new Rectangle(new Point(5, 28), new Size(203, 16)), e.Graphics);

            // Runs of spaces line the letters up over the 28-pixel columns starting near x 17.
            DrawString("S      M      T      W      T      F      S", new Point(17, 29), e.Graphics);

            DrawImage(Resource.arrow_L, new Point(5, 8), e.Graphics);
            DrawImage(Resource.arrow_R, new Point(201, 8), e.Graphics);

            // Parses the month text back to a date whose day is 1.
            DateTime currentDate = DateTime.Parse(_dateYearMonth);

            SelecedInitDate(currentDate.Year, currentDate.Month, currentDate.Day);
            SelectedDate(_selectDate);

            base.OnPaint(e);
        }

        /// <summary>
        /// Fills with the brush taken from a pen of colour c.
        /// </summary>
        private void DrawFillRectangle(Color c, Rectangle r, Graphics g)
        {
            Pen p = new Pen(c);

            Brush bthem = p.Brush;

            g.FillRectangle(bthem, r);
        }

        /// <summary>
        /// Draws day numbers and labels in the normal light colour; DrawSelectString does the same
        /// in black for the selected day.
        /// </summary>
        public void DrawString(string Name, Point location, Graphics g)
        {
            System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml("#acb3ea");

            Pen p = new Pen(c);
            Font f = new Font("Arial", 9f, FontStyle.Regular);

            g.DrawString(Name, f, p.Brush, location);
        }

        public void DrawSelectString(string Name, Point location, Graphics g)
        {
            System.Drawing.Color c = System.Drawing.Color.Black;

            Pen p = new Pen(c);
            Font f = new Font("Arial", 9f, FontStyle.Regular);

            g.DrawString(Name, f, p.Brush, location);
        }

        /// <summary>
        /// Bold variant, used for the month title above the grid.
        /// </summary>
        public void DrawString(string Name, Point location, Graphics g, bool bBold)
        {
            System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml("#acb3ea");

            Pen p = new Pen(c);
            Font f = new Font("Arial", 9f, FontStyle.Regular);

            if (bBold)
            {
                f = new Font("Arial", 9f, FontStyle.Bold);
            }

            g.DrawString(Name, f, p.Brush, location);
        }

        /// <summary>
        /// Draws the image at its own width and height with its top-left corner at location.
        /// </summary>
        public void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        /// <summary>
        /// 显示选择月
        /// </summary>
        private void SelecedInitDate(int year, int month, int day)
        {
            // Lays out the month in rows of seven 28 by 25 cells starting at (14, 49), after
            // clearing the old grid and month title; only year and month are used. For a 31-day
            // month starting on Saturday, startDay is 6, day 1 lands in column 6 of row 0, day 2
            // wraps to row 1 and day 31 ends in row 5. That gives paintY 49 + 25 * 5 = 174,
            // _height 199 and Height 248.
            Graphics g = this.CreateGraphics();

            int startY = 49;
            int startX = 14;

            int paintY = startY;
            int paintX = startX;

            DateTime newTime = new DateTime(year, month, 1);

            System.Drawing.Color color1 = System.Drawing.ColorTranslator.FromHtml("#4e5281");
            // The clear uses the previous _height as its height, so the wiped area reaches at
            // least as deep as the previous grid.
            DrawFillRectangle(color1, new Rectangle(new Point(0, startY - 2), new Size(this.Width, _height)), g);

            DrawFillRectangle(color1, new Rectangle(new Point(20, 0), new Size(180, 20)), g);
            DrawString(_dateYearMonth, new Point(78, 6), g, true);

            int startDay = 0;

            // Maps Sunday to Saturday onto columns 0 to 6, matching the S M T W T F S header.
            switch (newTime.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    startDay = 0;
                    break;
                case DayOfWeek.Monday:
                    startDay = 1;
                    break;
                case DayOfWeek.Tuesday:
                    startDay = 2;
                    break;
                case DayOfWeek.Wednesday:
                    startDay = 3;
                    break;
                case DayOfWeek.Thursday:
                    startDay = 4;
                    break;
                case DayOfWeek.Friday:
                    startDay = 5;
                    break;
                case DayOfWeek.Saturday:
                    startDay = 6;
                    break;
            }

            int switchd = System.DateTime.DaysInMonth(year, month);
            // column starts one column before the first day because the loop increments it before
            // drawing. For a month whose 1st is a Wednesday, startDay is 3 and day 1 lands at x =
            // 14 + 28 * 3 = 98.
            int column = startDay - 1;

            paintX = startX + 28 * column;

            int moveV = 0;

            int day1 = 1;

            // Rebuilt from scratch so that only this month's days can be hit-tested.
            _selectDates.Clear();

            // i only counts cells; day1 carries the number that is drawn.
            for (int i = startDay; i < switchd + startDay; i++)
            {
                column++;

                paintX = startX + 28 * column;

                // Column 7 starts a new row 25 pixels lower, at the left edge.
                if (column == 7)
                {
                    moveV++;
                    column = 0;

                    paintY = startY + 25 * moveV;

                    paintX = startX;
                }

                string text = day1 + "";

                if (text.Length == 1)
                {
                    DrawString(day1 + "", new Point(paintX + 4, paintY), g);
                }
                else
                {
                    DrawString(day1 + "", new Point(paintX, paintY), g);
                }
                
                // Each cell is the full 28 by 25 slot, so the cells tile the grid without gaps.
                _selectDates.Add(day1, new Rectangle(paintX, paintY, 28, 25));

                day1++;
            }

            // Bottom of the last row, used below for the time bar and by the mouse handlers for
            // the spinners.
            _height = paintY + 25;

            System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml("#2f324c");
            // Time bar 44 pixels high, with one inset box per field at x 15, 80 and 145.
            DrawFillRectangle(color, new Rectangle(new Point(5, _height), new Size(203, 44)), g);

            System.Drawing.Color color2 = System.Drawing.ColorTranslator.FromHtml("#4e5281");

            DrawFillRectangle(color2, new Rectangle(new Point(15, _height + 9), new Size(40, 24)), g);
          
            DrawFillRectangle(color2, new Rectangle(new Point(80, _height + 9), new Size(40, 24)), g);
           
            DrawFillRectangle(color2, new Rectangle(new Point(145, _height + 9), new Size(40, 24)),g);

            DrawString("H                  M                  S", new Point(55, _height + 14), g);

            // Spinner arrows at x 43, 108 and 173; the mouse handlers hit-test 7 by 4 rectangles
            // at these same points.
            DrawImage(Resource.up, new Point(43, _height + 11), g);
            DrawImage(Resource.down, new Point(43, _height + 26), g);

            DrawImage(Resource.up, new Point(108, _height + 11), g);
            DrawImage(Resource.down, new Point(108, _height + 26), g);

            DrawImage(Resource.up, new Point(173, _height + 11), g);
            DrawImage(Resource.down, new Point(173, _height + 26), g);

            // Each text box sits 5 pixels right of and below the top-left of its inset box.
            _tbHour.Location = new Point(20, _height + 14);
            _tbMinute.Location = new Point(85, _height + 14);
            _tbSecond.Location = new Point(150, _height + 14); 

            // Leaves room for the 44-pixel bar plus 5 pixels below it.
            this.Height = _height + 49;

            g.Dispose();
        }

        /// <summary>
        /// Draws the selection marker on day, falling back to day 1 when the shown month lacks it,
        /// then raises OnSelecedDateTime. It expects SelecedInitDate to have just rebuilt
        /// _selectDates for the same month, after which day 1 is always present.
        /// </summary>
        private void SelectedDate(int day)
        {
            Graphics g = this.CreateGraphics();

            if (!_selectDates.ContainsKey(day))
            {
                day = 1;
                _selectDate = 1;
            }

            Rectangle rect = _selectDates[day];

            DrawImage(Resource.select, new Point(rect.X + 2, rect.Y - 1), g);

            string text = day + "";
            if (text.Length == 1)
            {
                DrawSelectString(day.ToString(), new Point(rect.X + 4, rect.Y), g);
            }
            else
            {
                DrawSelectString(day.ToString(), new Point(rect.X, rect.Y), g);
            }

            if (OnSelecedDateTime != null)
            {
                // Unlike MouseDown, this uses DateTime.Parse, which throws on text it cannot read
                // instead of skipping the event.
                string dateTimeText = string.Format("{0}/{1} {2}:{3}:{4}", _dateYearMonth, _selectDate, _tbHour.Text, _tbMinute.Text, _tbSecond.Text);

                DateTime timeVal = DateTime.Parse(dateTimeText);

                OnSelecedDateTime(timeVal);
            }

            g.Dispose();
        }

        /// <summary>
        /// Steps a time field by addNum and wraps it. When bSix is true the range is 0 to 59,
        /// otherwise 0 to 23. An empty box is first treated as "00". Because of that, the
        /// constructor can pass the start value as addNum: an hour of 9 gives "00" + 9 = "09". The
        /// wrap resets 60/24 or more to 0 and any negative value to the top, so addNum is expected
        /// to be +1 or -1 except on that first empty-box call.
        /// </summary>
        void SetDateTime(TextBox tb, int addNum, bool bSix)
        {
            if (string.IsNullOrEmpty(tb.Text))
            {
                tb.Text = "00";
            }

            if (bSix)
            {
                int val = int.Parse(tb.Text.Trim());

                val += addNum;

                // For example, "59" plus 1 gives 60, which becomes "00", and "00" minus 1 gives
                // -1, which becomes "59".
                if (val >= 60)
                {
                    val = 0;
                }
                else if (val < 0)
                {
                    val = 59;
                }

                string newVal = val + "";

                // Re-pads to two digits so the box keeps the two-digit shape used in the composed
                // text.
                if (newVal.Length == 1)
                {
                    newVal = "0" + newVal;
                }

                tb.Text = newVal;
            }
            else
            {
                int val = int.Parse(tb.Text.Trim());

                val += addNum;

                // For example, "23" plus 1 gives 24, which becomes "00", and "00" minus 1 gives
                // 23.
                if (val >= 24)
                {
                    val = 0;
                }
                else if (val < 0)
                {
                    val = 23;
                }

                string newVal = val + "";

                if (newVal.Length == 1)
                {
                    newVal = "0" + newVal;
                }

                tb.Text = newVal;
            }

            // Every step raises the event, including wheel and arrow-key steps, using the same
            // composed text as MouseDown but read with DateTime.Parse.
            if (OnSelecedDateTime != null)
            {
                string dateTimeText = string.Format("{0}/{1} {2}:{3}:{4}", _dateYearMonth, _selectDate, _tbHour.Text, _tbMinute.Text, _tbSecond.Text);

                DateTime timeVal = DateTime.Parse(dateTimeText);

                OnSelecedDateTime(timeVal);
            }
        }

    }
}

/*
 * Lays custom horizontal and vertical scrollbars over a DataGridView's native ones, keeps both
 * pairs in step, and gives the grid a dark theme with image-drawn column headers. The constructor
 * styles the grid, adds the custom bars as child controls, and routes every layout change (size,
 * rows, columns, header sizes, data source) to SetScrollBarEx. SetScrollBarEx places and sizes the
 * bars, then recomputes their ranges through GetDisplayWidth and GetDisplayRowCount. Grid Scroll
 * events copy the grid's position into the custom bars while dgvScroll is set, so the bars' own
 * ValueChanged handlers do not write it back. Moving a custom bar scrolls the grid instead.
 * DGVColumnHeader paints each header with a background image, separator lines and centred white
 * text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ControlFactroy
{
    public class DataGridViewExt : DataGridView
    {
        /// <summary>
        /// Holds the last count from GetDisplayRowCount, so the vertical bar's Maximum and Value
        /// are reset only when that count changes.
        /// </summary>
        private int _displayRowCount = 0;
        /// <summary>
        /// Summed width of all columns from the last GetDisplayWidth call.
        /// </summary>
        private int _displayWidth = 0;
        private CustomScrollbarH _hScrollBar;
        private CustomScrollbarV _vScrollBar;
        /// <summary>
        /// True only while DataGridViewEx_Scroll copies the grid position into the custom bars; the
        /// bars' ValueChanged handlers check it so that copy is not pushed back into the grid.
        /// </summary>
        private bool dgvScroll;
        public DataGridViewExt()
        {
            this.AllowUserToResizeRows = false;
            this.ReadOnly = true;
            this.RowTemplate.Height = 21;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            this.GridColor = Color.FromArgb(57, 62, 87);
            this.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(26, 29, 41);
            this.AlternatingRowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(241, 189, 01);
            this.AlternatingRowsDefaultCellStyle.SelectionForeColor = Color.Black;

            this.DefaultCellStyle.BackColor = Color.FromArgb(36, 40, 58);
            this.DefaultCellStyle.ForeColor = Color.FromArgb(147, 154, 205);
            this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(241, 189, 01);
            this.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.RowHeadersVisible = false;

            this.ColumnHeadersHeight = 26;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            this.BackgroundColor = Color.FromArgb(26, 29, 41);

            _hScrollBar = new CustomScrollbarH();
            _hScrollBar.Size = new System.Drawing.Size(_hScrollBar.Width, _hScrollBar.Height + 1);
            _vScrollBar = new CustomScrollbarV();
            _vScrollBar.Size = new System.Drawing.Size(_vScrollBar.Width + 3, _vScrollBar.Height);

            // As child controls, the bars take Locations relative to the grid's client area, which
            // SetScrollBarEx sets from DisplayRectangle.
            this.Controls.Add(_hScrollBar);
            this.Controls.Add(_vScrollBar);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Every event that can show, hide or resize a native bar leads to SetScrollBarEx; the
            // one (object, EventArgs) handler fits the row and column delegates too, since their
            // argument types derive from EventArgs.
            this.HorizontalScrollBar.VisibleChanged += new EventHandler(ScrollBar_VisibleChanged);
            this.VerticalScrollBar.VisibleChanged += new EventHandler(ScrollBar_VisibleChanged);

            // Only vertical native value changes are mirrored directly; the horizontal offset
            // reaches the custom bar through the Scroll event and SetScrollBarEx.
            this.VerticalScrollBar.ValueChanged += new EventHandler(VerticalScrollBar_ValueChanged);


            this.SizeChanged += new EventHandler(ScrollBar_VisibleChanged);
            _vScrollBar.ValueChanged += new EventHandler(VScrollBarEx_ValueChanged);
            _hScrollBar.ValueChanged += new EventHandler(HScrollBarEx_ValueChanged);
            this.Scroll += new ScrollEventHandler(DataGridViewEx_Scroll);

            this.ColumnHeadersHeightChanged += new EventHandler(ScrollBar_VisibleChanged);
            this.ColumnWidthChanged += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            this.RowHeadersWidthChanged += new EventHandler(ScrollBar_VisibleChanged);
            this.RowHeightChanged += new DataGridViewRowEventHandler(ScrollBar_VisibleChanged);
            this.RowsAdded += new DataGridViewRowsAddedEventHandler(ScrollBar_VisibleChanged);
            this.RowsRemoved += new DataGridViewRowsRemovedEventHandler(ScrollBar_VisibleChanged);
            this.ColumnAdded += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            this.ColumnRemoved += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            this.DataSourceChanged += new EventHandler(ScrollBar_VisibleChanged);
            this.MouseWheel += new MouseEventHandler(DataGridViewExt_MouseWheel);
            // Run once here so the bars start hidden or placed to match the initial grid.
            SetScrollBarEx();
            this.Click += new EventHandler(DataGridViewExt_Click);
        }
        /// <summary>
        /// Writes the custom bar's value and the first displayed row to the console, so the two can
        /// be compared.
        /// </summary>
        void DataGridViewExt_Click(object sender, EventArgs e)
        {
            System.Console.WriteLine(this._vScrollBar.Value);
            System.Console.WriteLine(this.FirstDisplayedScrollingRowIndex);
        }
        void DataGridViewExt_MouseWheel(object sender, MouseEventArgs e)
        {
        }
        void VerticalScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the custom vertical bar at the native bar's value, whichever way the grid was
            // scrolled.
            _vScrollBar.Value = this.VerticalScrollBar.Value;
        }
        /// <summary>
        /// Treats the custom bar's value as a row index, e.g. value 5 puts row 5 at the top; the
        /// empty catch discards the exception the grid throws for an index it cannot display, and
        /// DoEvents processes pending messages so the grid repaints during a drag.
        /// </summary>
        void VScrollBarEx_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!dgvScroll)
                {
                    this.FirstDisplayedScrollingRowIndex = this._vScrollBar.Value;

                    Application.DoEvents();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same as the vertical case but in pixels of horizontal offset; GetDisplayWidth then
        /// refreshes the bar's Maximum and LargeChange.
        /// </summary>
        void HScrollBarEx_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!dgvScroll)
                {
                    this.HorizontalScrollingOffset = _hScrollBar.Value;

                    this.GetDisplayWidth();
                    Application.DoEvents();
                }
            }
            catch
            {
            }
        }

        private void DataGridViewEx_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Set before and cleared after the copy, so the bar ValueChanged handlers fired by
                // these assignments skip scrolling the grid.
                dgvScroll = true;
                if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                {
                    _vScrollBar.Value = this.FirstDisplayedScrollingRowIndex;
                }
                else
                {
                    _hScrollBar.Value = this.HorizontalScrollingOffset;
                }
                dgvScroll = false;
            }
            catch
            {
            }
        }
        private void ScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            SetScrollBarEx();
        }
        /// <summary>
        /// Shows each custom bar only while its native counterpart is visible and sends the native
        /// bar to the back so the custom one is drawn over it. The vertical bar sits 2 px inside
        /// the right edge of DisplayRectangle at full height, and the horizontal bar sits along the
        /// bottom at full width.
        /// </summary>
        public void SetScrollBarEx()
        {
            if (this.VerticalScrollBar.Visible)
            {
                _vScrollBar.Visible = true;

                _vScrollBar.Location = new System.Drawing.Point(this.DisplayRectangle.Width - 2, 0);
                this.VerticalScrollBar.SendToBack();
                _vScrollBar.Height = this.DisplayRectangle.Height;
                GetDisplayRowCount();
            }
            else
            {
                _vScrollBar.Visible = false;
            }
            if (this.HorizontalScrollBar.Visible)
            {
                _hScrollBar.Visible = true;
                _hScrollBar.Location = new System.Drawing.Point(1, this.DisplayRectangle.Height - 1);
                this.HorizontalScrollBar.SendToBack();
                _hScrollBar.Width = (this.DisplayRectangle.Width);

                this.GetDisplayWidth();

                // Set after GetDisplayWidth so the value is checked against the freshly computed
                // Maximum.
                _hScrollBar.Value = this.HorizontalScrollingOffset;
            }
            else
            {
                _hScrollBar.Visible = false;
            }
        }
        /// <summary>
        /// Sums the widths of every column, hidden ones included, as the bar's Maximum. LargeChange
        /// is Maximum / bar width (integer division) plus display width minus RowHeadersWidth. For
        /// example, Maximum 300, bar width 200, display width 200 and row header width 41 give 1 +
        /// 200 − 41 = 160.
        /// </summary>
        public int GetDisplayWidth()
        {
            int w = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                w = w + this.Columns[i].Width;
            }
            this._displayWidth = w;
            this._hScrollBar.Maximum = w;
            _hScrollBar.LargeChange = _hScrollBar.Maximum / _hScrollBar.Width + this.DisplayRectangle.Width - this.RowHeadersWidth;

            return w;
        }
        /// <summary>
        /// Counts the rows, starting at the first displayed one, that fit before their summed
        /// height reaches the display height minus the header height. It returns Rows.Count minus
        /// that count as the number of scroll positions. For example, height 200, header 26 and
        /// rows of 21 give a limit of 174; the ninth row reaches 189 and stops the loop, so 8 fit
        /// and 30 rows give 22.
        /// </summary>
        public int GetDisplayRowCount()
        {
            int result = 0;
            int h = 0;
            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so counting then starts
            // at row 0.
            int i = this.FirstDisplayedScrollingRowIndex;
            if (i < 0)
            {
                i = 0;
            }
            while (i < this.Rows.Count)
            {
                h = h + this.Rows[i].Height;
                if (h >= this.DisplayRectangle.Height - this.ColumnHeadersHeight)
                {
                    break;
                }
                result++;
                i++;
            }
            result = this.Rows.Count - result;
            if (result < 0)
            {
                result = 0;
            }
            if (_displayRowCount != result)
            {
                _displayRowCount = result;
                // Maximum adds Minimum and LargeChange to the count; with count 22, Minimum 0 and
                // LargeChange 10 it becomes 32. Value is then kept between 0 and that Maximum.
                _vScrollBar.Maximum = result + _vScrollBar.Minimum + _vScrollBar.LargeChange;
                if (this.FirstDisplayedScrollingRowIndex < 0)
                {
                    _vScrollBar.Value = 0;
                }
                else if (this.FirstDisplayedScrollingRowIndex > _vScrollBar.Maximum)
                {
                    _vScrollBar.Value = _vScrollBar.Maximum;
                }
                else
                {
                    _vScrollBar.Value = this.FirstDisplayedScrollingRowIndex;
                }
            }
            return result;
        }
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            // XOR flips the Focus bit; for rows painted with it set, this drops the focus
            // rectangle so only the selection colours mark the current row.
            e.PaintParts = e.PaintParts ^ DataGridViewPaintParts.Focus; 
          
            base.OnRowPrePaint(e);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Gives every added column the custom header cell and no sorting, so no sort glyph is
            // drawn; this runs before ColumnAdded handlers such as ScrollBar_VisibleChanged.
            e.Column.HeaderCell = new DGVColumnHeader();
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            base.OnColumnAdded(e);
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            try
            {
                // Exceptions from the base hover handling are discarded here and in the two
                // overrides below, so pointer movement over cells never raises them.
                base.OnCellMouseEnter(e);
            }
            catch { }
        }

        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {
            try
            {
                base.OnCellMouseMove(e);
            }
            catch { }
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            try
            {
                base.OnCellMouseLeave(e);
            }
            catch { }
        }
    }

    public class DGVColumnHeader : DataGridViewColumnHeaderCell
    {
        public DGVColumnHeader()
        {
        }
        /// <summary>
        /// The base paint runs first, and the dark fill then covers the whole cell, so only the
        /// images and text drawn afterwards show.
        /// </summary>
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            graphics.FillRectangle(new SolidBrush(Color.FromArgb(26, 29, 41)), cellBounds);

            
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            Image bg = ControlFactroy.Resource.GridHeader_bg;
            Image a1 = ControlFactroy.Resource.GridHeader_secentline1;
            Image a2 = ControlFactroy.Resource.GridHeader_secentline2;
            if (bg != null && a1 != null && a2 != null)
            {
                // vc is the number of visible columns, which the branch below compares with this
                // header's ColumnIndex.
                int vc = 0;
                for (int i = 0; i < this.DataGridView.ColumnCount; i++)
                {
                    if (this.DataGridView.Columns[i].Visible)
                    {
                        vc++;
                    }
                }
                if (this.DataGridView.Columns[this.ColumnIndex].Visible)
                {
                    // Column 0 gets two a1 lines at its right edge. The column whose index equals
                    // vc gets one a2 line just left of its left edge. Other columns get both, and
                    // each case draws the background at twice the cell width.
                    if (this.ColumnIndex == 0)
                    {
                        graphics.DrawImage(bg, cellBounds.X, cellBounds.Y, cellBounds.Width * 2, cellBounds.Height);
                        graphics.DrawImage(a1, cellBounds.Right - 1, cellBounds.Y, 1, cellBounds.Height);
                        graphics.DrawImage(a1, cellBounds.Right - 2, cellBounds.Y, 1, cellBounds.Height);
                    }
                    else if (this.ColumnIndex == vc)
                    {
                        graphics.DrawImage(bg, cellBounds.X, cellBounds.Y, cellBounds.Width * 2, cellBounds.Height);
                        graphics.DrawImage(a2, cellBounds.Left - 1, cellBounds.Y, 1, cellBounds.Height);
                    }
                    else
                    {
                        graphics.DrawImage(bg, cellBounds.X, cellBounds.Y, cellBounds.Width * 2, cellBounds.Height);
                        graphics.DrawImage(a2, cellBounds.Left - 1, cellBounds.Y, 1, cellBounds.Height);
                        graphics.DrawImage(a1, cellBounds.Right - 2, cellBounds.Y, 1, cellBounds.Height);
                    }
                }
            }

            // A header cell without text of its own shows the column's Name, as .NET gives it;
            // Mono passes no value then.
            if (value == null)
            {
                value = this.OwningColumn.Name;
            }
            // The images are disposed at the end of each paint call.
            if (bg != null) bg.Dispose();
            if (a1 != null) a1.Dispose();
            if (a2 != null) a2.Dispose();

            // Centres the text using its width measured in Arial 10, though it is drawn in
            // cellStyle.Font. A 120 px cell with text measuring 40 gives an X offset of 40, a
            // rectangle 94 px wide and 3 px down from the top.
            Rectangle t = new Rectangle(cellBounds.Location.X + (int)(cellBounds.Width - graphics.MeasureString(value.ToString(), new Font("Arial", 10f)).Width) / 2, cellBounds.Location.Y + 3, cellBounds.Size.Width - 26, cellBounds.Size.Height);
            graphics.DrawString(value.ToString(), cellStyle.Font, new SolidBrush(Color.White), t);
           
        }
    }
}

/*
 * Drives the custom WinForms controls from ControlFactroy on the thread Ui.Run provides, and
 * checks their values, events and painted pixels. Pointer input is simulated by Raise, which
 * invokes a control's protected handler through reflection with arguments built by Left. Where a
 * control reads Cursor.Position instead of the event arguments, the real cursor is moved there
 * first. Inner parts a test needs are reached through non-public fields with Field, and painting
 * is checked on bitmaps from Draw and Filled. Raise and Left are internal so that
 * DispatchCallTests can reuse them.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientConfig;
using ControlFactroy;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test wraps its body in Ui.Run, so every control is created and handled on the one
    /// thread that runs the body.
    /// </summary>
    public class ControlFactroyTests
    {
        /// <summary>
        /// Calls a control's protected mouse handler, as the pointer would.
        /// </summary>
        internal static void Raise(Control control, string handler, EventArgs e)
        {
            // The handler is looked up by name on the control's runtime type, with the exact type
            // of e as its one parameter. So MouseEventArgs selects OnMouseDown(MouseEventArgs) and
            // EventArgs.Empty selects OnClick(EventArgs), and protected handlers inherited from
            // Control are found too. A name with no such overload leaves GetMethod null, and the
            // Invoke then throws.
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        internal static MouseEventArgs Left(Point p)
        {
            // A single left-button press (click count 1, wheel delta 0) at p, in the control's
            // client coordinates.
            return new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
        }

        /// <summary>
        /// CustomScrollbarV reads the pointer from Cursor.Position, so the pointer is put there too.
        /// </summary>
        private static void Click(Control control, Point p)
        {
            // PointToScreen turns the client point into screen coordinates, so the cursor and the
            // event arguments name the same pixel; the cursor is set before either handler runs.
            Cursor.Position = control.PointToScreen(p);
            Raise(control, "OnMouseDown", Left(p));
            Raise(control, "OnMouseUp", Left(p));
        }

        private static Bitmap Filled(int width, int height, Color color)
        {
            // The caller owns and disposes the bitmap; a single solid colour lets a test tell,
            // pixel by pixel, which image was drawn where.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        private static Bitmap Draw(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            // DrawToBitmap renders the control at its own size into the bitmap, so pixel checks do
            // not depend on what covers the window on screen; the caller disposes the bitmap.
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        private static object Field(object owner, string name)
        {
            // Only fields that the owner's own runtime type can see are found (private fields of
            // base classes are not). A missing name makes GetField return null, so GetValue
            // throws.
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void GridScrollsRowsWithItsStyledBarWithinRange()
        {
            // 100 rows in a 236 px high grid leave fewer than 100 scroll positions, so 300 clicks
            // each way are more than enough to reach and press against both ends.
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(0, 0);
                    form.ClientSize = new Size(400, 300);
                    DataGridViewExt grid = new DataGridViewExt();
                    grid.Size = new Size(300, 236);
                    grid.Columns.Add("Name", "Name");
                    for (int i = 0; i < 100; i++)
                    {
                        grid.Rows.Add("row " + i);
                    }
                    form.Controls.Add(grid);
                    form.Show();
                    // Pumping messages after Show lets the form finish creating and laying out the
                    // grid before SetScrollBarEx runs on it.
                    Application.DoEvents();
                    grid.SetScrollBarEx();

                    CustomScrollbarV bar = grid.Controls.OfType<CustomScrollbarV>().Single();
                    Assert.True(bar.Visible);
                    // The highest value the bar can reach; Value must stay within 0..range, and
                    // the check below requires a real but partial scroll.
                    int range = bar.Maximum - bar.Minimum - bar.LargeChange;
                    Assert.True(range > 0 && range < 100);

                    // Five pixels above the bar's bottom edge, taken as on its down arrow; (5, 5)
                    // below is taken as the up arrow.
                    Point downArrow = new Point(5, bar.Height - 5);
                    for (int i = 0; i < 300; i++)
                    {
                        Click(bar, downArrow);
                        // Checked after every click, not only at the end, so a single overshoot
                        // past either end fails the test.
                        Assert.InRange(bar.Value, 0, range);
                    }
                    Assert.Equal(range, bar.Value);
                    // The bar's value maps one to one onto the index of the first displayed row.
                    Assert.Equal(bar.Value, grid.FirstDisplayedScrollingRowIndex);

                    for (int i = 0; i < 300; i++)
                    {
                        Click(bar, new Point(5, 5));
                        Assert.InRange(bar.Value, 0, range);
                    }
                    Assert.Equal(0, bar.Value);
                    Assert.Equal(0, grid.FirstDisplayedScrollingRowIndex);

                    // a thumb drawn taller than its share (20 px) is grabbed on its lower part too,
                    // and dragged to the end gives the last value of the range above Minimum
                    CustomScrollbarV small = new CustomScrollbarV();
                    small.Location = new Point(320, 0);
                    small.Height = 200;
                    // With Minimum 50, Maximum - LargeChange and Maximum - Minimum - LargeChange
                    // differ by 50, so the final assertion shows which of the two end values the
                    // bar uses.
                    small.Minimum = 50;
                    small.Maximum = 150;
                    form.Controls.Add(small);
                    Application.DoEvents();
                    Point lowerThumb = new Point(5, small.UpArrowImage.Height + 3 + 18);
                    Cursor.Position = small.PointToScreen(lowerThumb);
                    Raise(small, "OnMouseDown", Left(lowerThumb));
                    // y 1000 lies far below the 200 px bar, so the drag must clamp rather than run
                    // past the end; the release at the same point ends the drag.
                    Raise(small, "OnMouseMove", Left(new Point(5, 1000)));
                    Raise(small, "OnMouseUp", Left(new Point(5, 1000)));
                    Assert.Equal(small.Maximum - small.Minimum - small.LargeChange, small.Value);
                }
            });
        }

        [Fact]
        public void ScrollbarHStaysInRangeWhenPagedOrDragged()
        {
            Ui.Run(() =>
            {
                CustomScrollbarH bar = new CustomScrollbarH();
                bar.Size = new Size(100, 15);
                bar.Maximum = 1000;
                bar.LargeChange = 200;
                int changes = 0;
                bar.ValueChanged += delegate { changes++; };

                // paging right: one LargeChange per click, stopping at Maximum - LargeChange
                for (int i = 0; i < 6; i++)
                {
                    Raise(bar, "OnMouseDown", Left(new Point(99, 7)));
                    Raise(bar, "OnMouseUp", Left(new Point(99, 7)));
                }
                Assert.Equal(800, bar.Value);
                // Six clicks move the value from 0 to 200, 400, 600 and 800, then stay at 800
                // twice. Four events therefore means that a click which cannot move the value
                // raises no ValueChanged.
                Assert.Equal(4, changes);

                // dragging the thumb (now at the right end) far to the left stops at 0
                Raise(bar, "OnMouseDown", Left(new Point(90, 7)));
                Raise(bar, "OnMouseMove", Left(new Point(-500, 7)));
                Assert.Equal(0, bar.Value);
                // The same held drag, pulled far to the right, must clamp at Maximum -
                // LargeChange, 800, not at Maximum, 1000.
                Raise(bar, "OnMouseMove", Left(new Point(500, 7)));
                Assert.Equal(800, bar.Value);
                Raise(bar, "OnMouseUp", Left(new Point(500, 7)));

                // after the release the pointer no longer drags
                Raise(bar, "OnMouseMove", Left(new Point(0, 7)));
                Assert.Equal(800, bar.Value);
            });
        }

        [Fact]
        public void MyButtonShowsTheImageOfItsState()
        {
            Ui.Run(() =>
            {
                Bitmap normal = new Bitmap(8, 8), on = new Bitmap(8, 8), pressed = new Bitmap(8, 8), disabled = new Bitmap(8, 8);
                MyButton button = new MyButton();
                // The normal image is set by hand, so the sequence starts from a known image.
                button.BackgroundImage = normal;
                button.BackNormalImage = normal;
                button.BackMouseOnImage = on;
                button.BackMouseDownImage = pressed;

                Raise(button, "OnMouseEnter", EventArgs.Empty);
                // Assert.Same compares references, so each state must show the exact Bitmap object
                // assigned to it.
                Assert.Same(on, button.BackgroundImage);
                Raise(button, "OnMouseDown", Left(new Point(2, 2)));
                Assert.Same(pressed, button.BackgroundImage);
                Raise(button, "OnMouseUp", Left(new Point(2, 2)));
                Assert.Same(on, button.BackgroundImage);
                Raise(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Same(normal, button.BackgroundImage);

                // a disabled button keeps the image its owner gave it
                button.Enabled = false;
                // The image is set after disabling, so it is the mouse handlers below, not the
                // Enabled setter, that must leave it alone.
                button.BackgroundImage = disabled;
                Raise(button, "OnMouseEnter", EventArgs.Empty);
                Raise(button, "OnMouseDown", Left(new Point(2, 2)));
                Raise(button, "OnMouseLeave", EventArgs.Empty);
                Assert.Same(disabled, button.BackgroundImage);
            });
        }

        [Fact]
        public void TipsQueryFormCancelRaisesItsEventAndCloses()
        {
            Ui.Run(() =>
            {
                using (TipsQueryForm query = new TipsQueryForm(1, "Exporting", "Cancel"))
                {
                    int cancels = 0;
                    query.OnCancelEventArgs += new TipsQueryForm.OnCancelEventHandler(delegate { cancels++; });
                    query.Show();
                    Application.DoEvents();
                    // Type 1 with a button text gives one button; Single fails if there are none
                    // or several.
                    Button cancel = query.Controls.OfType<Button>().Single();
                    Assert.Equal("Cancel", cancel.Text);

                    // PerformClick acts only on a button that can be selected, which is why the
                    // notice was shown and its messages pumped first.
                    cancel.PerformClick();
                    Application.DoEvents();
                    Assert.Equal(1, cancels);
                    // Disposing and hiding both count as closed here.
                    Assert.True(query.IsDisposed || !query.Visible);
                }

                // a plain query notice has no button
                using (TipsQueryForm query = new TipsQueryForm(0, "Querying", ""))
                {
                    Assert.Empty(query.Controls.OfType<Button>());
                }
            });
        }

        [Fact]
        public void TipsNormalFormShowsErrorColourThenClosesItself()
        {
            Ui.Run(() =>
            {
                // Not in a using block, because the form disposes itself, which the loop below
                // waits for.
                TipsNormalForm tips = new TipsNormalForm(2, "Wrong radio ID", new Font("Arial", 14, GraphicsUnit.Pixel));
                tips.StartPosition = FormStartPosition.Manual;
                tips.Location = new Point(0, 0);
                using (Bitmap shot = Draw(tips))
                {
                    // Drawn before Show, the top-left pixel must already have the colour asserted
                    // for type 2.
                    Assert.Equal(ColorTranslator.FromHtml("#ed1c24").ToArgb(), shot.GetPixel(0, 0).ToArgb());
                }
                tips.Show();
                Stopwatch watch = Stopwatch.StartNew();
                // Polls every 20 ms while pumping messages, so the form's own timing can run on
                // this thread; 10 s bounds the wait.
                while (!tips.IsDisposed && watch.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(tips.IsDisposed);
                // At least 1000 ms shows that it did not close at once.
                Assert.InRange(watch.ElapsedMilliseconds, 1000, 10000);
            });
        }

        [Fact]
        public void TipsImportFormFillsItsBarByProgress()
        {
            Ui.Run(() =>
            {
                using (TipsImportForm import = new TipsImportForm("Importing", 10))
                {
                    Color fill = Color.FromArgb(241, 189, 1);
                    import.ShowProgress(5);
                    using (Bitmap shot = Draw(import))
                    {
                        // ShowProgress(5) of a total of 10 is half. The bar runs from x 20 to
                        // Width - 20 on row Height - 13, so a point a quarter of the way across
                        // must be filled and a point three quarters across must not. For a 400 px
                        // wide form that is x 110 filled and x 290 empty.
                        int y = import.Height - 13;
                        int left = 20, width = import.Width - 40;
                        Assert.Equal(fill.ToArgb(), shot.GetPixel(left + width / 4, y).ToArgb());
                        Assert.NotEqual(fill.ToArgb(), shot.GetPixel(left + width * 3 / 4, y).ToArgb());
                    }
                }
            });
        }

        [Fact]
        public void ImageDlgBaseTilesItsBackgroundImages()
        {
            Ui.Run(() =>
            {
                using (ImageDlgBase dialog = new ImageDlgBase())
                {
                    dialog.DlgBgImgLeft = Filled(5, 48, Color.Red);
                    dialog.DlgBgImg = Filled(29, 48, Color.Lime);
                    dialog.DlgBgImgRight = Filled(5, 48, Color.Blue);
                    dialog.DlgBgImgCount = 2;
                    dialog.Size = new Size(100, 48);
                    using (Bitmap shot = Draw(dialog))
                    {
                        // The left cap covers x 0 to 4, the two 29 px middle tiles cover 5 to 33
                        // and 34 to 62, and the right cap covers 63 to 67. So x 2 is red, x 54 is
                        // lime in the second tile and x 65 is blue. x 73 lies past the right cap,
                        // which shows the cap follows the tiles rather than the dialog's 100 px
                        // right edge.
                        Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(2, 20).ToArgb());
                        Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(5 + 29 + 20, 20).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(5 + 58 + 2, 20).ToArgb());
                        Assert.NotEqual(Color.Blue.ToArgb(), shot.GetPixel(5 + 58 + 10, 20).ToArgb());
                    }
                }
            });
        }

        [Fact]
        public void PanelExtDrawsItsBorderOnlyWhenAsked()
        {
            Ui.Run(() =>
            {
                using (PanelExt panel = new PanelExt())
                {
                    panel.Size = new Size(40, 20);
                    panel.BackColor = Color.White;
                    panel.BordColor = Color.Black;
                    panel.DrawBord = true;
                    using (Bitmap shot = Draw(panel))
                    {
                        // x 0 is the panel's edge, where a border would be drawn; x 20 is
                        // mid-panel and shows the back colour either way.
                        Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(0, 10).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), shot.GetPixel(20, 10).ToArgb());
                    }
                    panel.DrawBord = false;
                    using (Bitmap shot = Draw(panel))
                    {
                        // With DrawBord off, the same edge pixel shows the back colour, so the
                        // border comes only from the flag.
                        Assert.Equal(Color.White.ToArgb(), shot.GetPixel(0, 10).ToArgb());
                    }
                }
            });
        }
        [Fact]
        public void ComboListsItsTableScrollsWithItsBarAndTakesTheClickedRow()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(0, 0);
                    form.ClientSize = new Size(400, 300);
                    ComBoxControl combo = new ComBoxControl();
                    combo.Location = new Point(10, 10);
                    combo.Width = 235;
                    combo.DataType = 255;
                    DataTable table = new DataTable();
                    table.Columns.Add("ID");
                    table.Columns.Add("Alias");
                    for (int i = 0; i < 20; i++)
                    {
                        // IDs 100 to 119 carry the aliases Radio 0 to Radio 19, so each ID is 100
                        // plus its alias number: row 19 is ID 119, and ID 107 is Radio 7.
                        table.Rows.Add((100 + i).ToString(), "Radio " + i);
                    }
                    combo.ShowDataTable = table;
                    form.Controls.Add(combo);
                    form.Show();
                    Application.DoEvents();

                    // the pointer is on the drop-down button, as when it is clicked
                    PictureBox dropDown = (PictureBox)Field(combo, "pbxSearch");
                    Cursor.Position = dropDown.PointToScreen(new Point(3, 3));
                    Raise(dropDown, "OnClick", EventArgs.Empty);
                    Application.DoEvents();
                    Panel list = (Panel)Field(combo, "pListResult");
                    // There is one child per table row while the list is open, and the control
                    // grows past ControlHeight to show them.
                    Assert.Equal(20, list.Controls.Count);
                    Assert.True(combo.Height > combo.ControlHeight);

                    CustomScrollbarV bar = combo.Controls.OfType<CustomScrollbarV>().Single();
                    Assert.True(bar.Visible);
                    // 400 clicks are more than the list can scroll, so the bar must end clamped at
                    // Maximum - LargeChange.
                    for (int i = 0; i < 400; i++)
                    {
                        Click(bar, new Point(5, bar.Height - 5));
                    }
                    Assert.Equal(bar.Maximum - bar.LargeChange, bar.Value);
                    // AutoScrollPosition reports the scroll offset as a negative number, so this
                    // checks that the panel is scrolled exactly as far as the bar's value.
                    Assert.Equal(-bar.Value, list.AutoScrollPosition.Y);

                    string chosen = null;
                    combo.SearchObjResultEvent += delegate(string name, string id, string type) { chosen = name + "|" + id; };
                    // The row panels are named PListItem followed by their index, and the click
                    // goes to the one label inside row 19.
                    Label last = list.Controls.Cast<Control>().Single(c => c.Name == "PListItem19").Controls.OfType<Label>().Single();
                    Raise(last, "OnMouseClick", Left(new Point(3, 3)));
                    Assert.Equal("Radio 19|119", chosen);
                    Assert.Equal("Radio 19", combo.SelectName);
                    Assert.Equal("119", combo.ReturnSelectTag);
                    // The height back at ControlHeight shows that the list closed after the pick.
                    Assert.Equal(combo.ControlHeight, combo.Height);

                    // a row typed by its ID is completed to its name when the box is left, and its
                    // ID is the choice, as when it is clicked
                    TextBox text = (TextBox)Field(combo, "txtContent");
                    text.Text = "107";
                    Raise(text, "OnLeave", EventArgs.Empty);
                    Assert.Equal("Radio 7", text.Text);
                    Assert.Equal("107", combo.ReturnSelectTag);
                }
            });
        }

        [Fact]
        public void DatePickerTakesTheDayPickedInItsPopupAndClosesIt()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    DateTimePickerText picker = new DateTimePickerText();
                    picker.Width = 180;
                    // The picker uses the app's configured time format, so the test does not rely
                    // on one fixed pattern.
                    picker.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
                    // 10 March 2024 at 08:30. The pick below must change only the day and keep the
                    // time.
                    picker.SetValue(new DateTime(2024, 3, 10, 8, 30, 0));
                    form.Controls.Add(picker);
                    form.Show();
                    Application.DoEvents();

                    PictureBox icon = picker.Controls.OfType<PictureBox>().Single();
                    Raise(icon, "OnMouseDown", Left(new Point(3, 3)));
                    Application.DoEvents();
                    // The pop-up is a separate top-level form found in Application.OpenForms;
                    // Single also proves that the press opened exactly one.
                    DataTimePickerForm popup = Application.OpenForms.OfType<DataTimePickerForm>().Single();

                    // the press on day 20 is taken while the popup holds the mouse
                    popup.Capture = true;
                    // The day cell comes from the pop-up's non-public dictionary under key 20, and
                    // the press lands 5 px inside that cell's DrawRect.
                    CalendarInfo day = (CalendarInfo)((IDictionary)Field(popup, "_CalendarInfoList"))[20];
                    Raise(popup, "OnMouseDown", Left(new Point(day.DrawRect.X + 5, day.DrawRect.Y + 5)));
                    Assert.Equal(new DateTime(2024, 3, 20, 8, 30, 0), picker.Value);

                    // a double click closes it; the next press opens a fresh one
                    Raise(popup, "OnMouseDoubleClick", Left(new Point(100, 100)));
                    Application.DoEvents();
                    Assert.True(popup.IsDisposed);
                    Raise(icon, "OnMouseDown", Left(new Point(3, 3)));
                    // The disposed pop-up has left OpenForms, so exactly one form means that a new
                    // pop-up opened.
                    Assert.Single(Application.OpenForms.OfType<DataTimePickerForm>());
                }
            });
        }

        [Fact]
        public void DatePickerTakesTheTimeTypedInItsBoxesAndClosesWhenFocusLeaves()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    DateTimePickerText picker = new DateTimePickerText();
                    picker.Width = 180;
                    picker.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
                    picker.SetValue(new DateTime(2024, 3, 10, 8, 30, 0));
                    TextBox other = new TextBox();
                    other.Top = 40;
                    form.Controls.Add(picker);
                    form.Controls.Add(other);
                    form.Show();
                    Application.DoEvents();

                    Raise(picker.Controls.OfType<PictureBox>().Single(), "OnMouseDown", Left(new Point(3, 3)));
                    Application.DoEvents();
                    DataTimePickerForm popup = Application.OpenForms.OfType<DataTimePickerForm>().Single();
                    // The three time boxes are the pop-up's non-public fields; each value is typed
                    // after its focus move, as a user would type it.
                    TextBox hour = (TextBox)Field(popup, "_tbHour"), minute = (TextBox)Field(popup, "_tbMinute"), second = (TextBox)Field(popup, "_tbSecond");

                    // from box to box, as the clicks move the focus: the pop-up stays open
                    hour.Focus();
                    hour.Text = "9";
                    minute.Focus();
                    // Pumping after each focus change lets the focus messages run, so a pop-up
                    // that took a box-to-box move as leaving would already have closed here.
                    Application.DoEvents();
                    minute.Text = "45";
                    second.Focus();
                    Application.DoEvents();
                    second.Text = "15";
                    Assert.False(popup.IsDisposed);
                    Assert.True(second.Focused);

                    // the focus leaves the pop-up: it closes with the time typed
                    other.Focus();
                    Application.DoEvents();
                    Assert.True(popup.IsDisposed);
                    // 9, 45 and 15 typed into the boxes replace 08:30:00, while 10 March stays.
                    Assert.Equal(new DateTime(2024, 3, 10, 9, 45, 15), picker.Value);
                }
            });
        }
    }
}

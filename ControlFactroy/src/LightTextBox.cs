/*
 * Wraps a borderless multiline TextBox in a user control that paints its own frame around it. Most
 * behavior properties forward straight to the inner box, while the frame colors and radius are
 * stored here and trigger a repaint. Mouse enter and leave on the inner box toggle a hover flag.
 * On each paint, OnPaint resizes the inner box to the control's width and links the two heights.
 * It then fills the background with the box's color and draws an outer ring, which is visible only
 * while hovered, plus an inner border, either square or rounded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace ControlFactroy
{
    public partial class LightTextBox : UserControl
    {
        /// <summary>
        /// Color of the inner border line, drawn one pixel inside the outer ring.
        /// </summary>
        private Color _borderColor = Color.FromArgb(166, 208, 226);
        [Category("UI")]
        public Color BorderColor
        {
            get { return this._borderColor; }
            set
            {
                this._borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Color of the outer ring, used only while the pointer is over the inner box; otherwise
        /// Draw uses a transparent pen for that ring.
        /// </summary>
        private Color _shadowColor = Color.FromArgb(175, 212, 228);
        [Category("UI")]
        public Color ShadowColor
        {
            get { return this._shadowColor; }
            set
            {
                this._shadowColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides the control's own Text and reads and writes the inner box's text, so the value set
        /// here is what the editor shows.
        /// </summary>
        [Category("UI")]
        public string Text
        {
            get { return this.txt.Text; }
            set
            {
                this.txt.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Forwarded to the inner box; CalculateSizeAndPosition also reads it to decide whether the
        /// control's height follows the box or the box follows the control.
        /// </summary>
        [Category("Behavior")]
        public bool Multiline
        {
            get { return this.txt.Multiline; }
            set { this.txt.Multiline = value; }
        }

        [Category("Behavior")]
        public bool UseSystemPasswordChar
        {
            get { return txt.UseSystemPasswordChar; }
            set { txt.UseSystemPasswordChar = value; }
        }

        /// <summary>
        /// Read-only and always None, since the frame is painted in OnPaint instead.
        /// </summary>
        [Browsable(false)]
        public BorderStyle BorderStyle
        {
            get { return BorderStyle.None; }
        }
        private Color _backColor = Color.Transparent;
        [Browsable(false)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Always null and has no setter, so no background image can be assigned through this
        /// property.
        /// </summary>
        [Browsable(false)]
        public new Image BackgroundImage
        {
            get { return null; }
        }

        [Browsable(false)]
        public new ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Corner radius in pixels, kept within 0 to 10; zero makes Draw use plain rectangles
        /// instead of rounded paths.
        /// </summary>
        private int _radius = 3;
        [Category("UI")]
        public int Radius
        {
            get { return this._radius; }
            set
            {
                // Out-of-range values are clamped rather than rejected: 15 becomes 10 and -2
                // becomes 0.
                if (value > 10)
                {
                    value = 10;
                }
                if (value < 0)
                {
                    value = 0;
                }

                this._radius = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The getter returns this field, so until a value is set it reports Black while the inner
        /// box keeps the color given in InitializeComponent.
        /// </summary>
        private Color _foreColor=Color.Black;
        [Browsable(true)]
        [Category("Behavior")]
        public new Color ForeColor 
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                txt.ForeColor = value;
            }
        }

        /// <summary>
        /// Cursor and both auto-complete properties store nothing here and read and write the inner
        /// box directly.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        public new Cursor Cursor
        {
            get { return txt.Cursor; }
            set
            {
                txt.Cursor=value;
            }
        }

        [Category("Behavior")]
        public AutoCompleteMode AutoCompleteMode
        {
            get { return txt.AutoCompleteMode; }
            set
            {
                txt.AutoCompleteMode = value;
            }
        }

        [Category("Behavior")]
        public AutoCompleteSource AutoCompletedSource
        {
            get { return txt.AutoCompleteSource; }
            set
            {
                txt.AutoCompleteSource = value;
            }
        }

        public LightTextBox()
        {
            // Double buffering with all painting in WM_PAINT limits flicker on the repaints caused
            // by hover changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            BackColor = Color.Transparent;

            // Overrides the designer position (3,3), moving the box one pixel down, clear of the
            // two frame lines at the top.
            txt.Location = new Point(3, 4);
            // Hover is tracked on the inner box, because it covers almost the whole control.
            txt.MouseEnter += new EventHandler(txt_MouseEnter);
            txt.MouseLeave += new EventHandler(txt_MouseLeave);
        }

        /// <summary>
        /// True while the pointer is over the inner box; Draw reads it to pick the shadow color or
        /// transparent.
        /// </summary>
        bool _isFouse = false;
        void txt_MouseLeave(object sender, EventArgs e)
        {
            _isFouse = false;
            this.Invalidate();
        }

        void txt_MouseEnter(object sender, EventArgs e)
        {
            _isFouse = true;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The box sits at x = 3, so this leaves a 3-pixel margin on each side; a
            // 265-pixel-wide control gives a 259-pixel box.
            txt.Width = this.Width - 6;

            this.CalculateSizeAndPosition();

            Draw(this.ClientRectangle, e.Graphics);

            base.OnPaint(e);
        }

        /// <summary>
        /// Uses a fixed 9-pixel allowance. A single-line box 21 pixels high makes the control 30
        /// high, and a multiline control 89 pixels high makes the box 80 high.
        /// </summary>
        private void CalculateSizeAndPosition()
        {
            if (!txt.Multiline)
            {
                this.Height = this.txt.Height + 9;
            }
            else
            {
                this.txt.Height = this.Height - 9;
            }
        }

        private void Draw(Rectangle rectangle, Graphics g)
        {
            // Fills all but a 2-pixel edge with the inner box's back color, so the gap between the
            // frame and the box matches the editor.
            using (SolidBrush brush = new SolidBrush(this.txt.BackColor))
            {
                g.FillRectangle(brush, 2, 2, this.Width - 4, this.Height - 4);
            }

            Color shadowColor = this._shadowColor;
            if (!_isFouse)
            {
                shadowColor = Color.Transparent;
            }
            // The ring sits at the rectangle's origin and the border below is offset by one pixel,
            // so the two lines lie side by side.
            using (Pen framePen = new Pen(shadowColor))
            {
                if (this._radius == 0)
                {
                    g.DrawRectangle(framePen, new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1));
                }
                else
                {
                    g.DrawPath(framePen, DrawHelper.DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width - 2, rectangle.Height - 1, this._radius));
                }
            }

            using (Pen framePen = new Pen(this._borderColor))
            {
                if (this._radius == 0)
                {
                    g.DrawRectangle(framePen, new Rectangle(rectangle.X + 1, rectangle.Y + 1, rectangle.Width - 3, rectangle.Height - 3));
                }
                else
                {
                    g.DrawPath(framePen,
                               DrawHelper.DrawRoundRect(rectangle.X + 1, rectangle.Y + 1, rectangle.Width - 3,
                                                        rectangle.Height - 2, this._radius));
                }
            }
        }

        /// <summary>
        /// Draw uses this color as the fill, but nothing is invalidated here, so the change shows
        /// on the next repaint.
        /// </summary>
        public void SetTextBackColor(Color color)
        {
            this.txt.BackColor = color;
        }
    }
}

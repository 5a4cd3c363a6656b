/*
 * Draws a skinned vertical scrollbar from images: an up arrow, a down arrow and a three-piece
 * thumb whose height is the LargeChange / Maximum share of the track between the arrows, at least
 * 20 pixels. The shared state is moThumbTop, the thumb's pixel position. The Value setter derives
 * it from a value, while arrow clicks and thumb drags move it in pixels and derive moValue back
 * from it. Mouse handlers swap in the highlighted _on images for the part under the cursor, and
 * OnMouseLeave restores the normal ones. Arrow clicks that move the thumb, and every mouse move
 * while the mouse is captured, raise ValueChanged and OnScroll; setting Value raises neither.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ControlFactroy
{
    public class CustomScrollbarV : Panel
    {
        public Image UpArrowImage { get; set; }
        public Image DownArrowImage { get; set; }
        public Image ThumbBottomImage { get; set; }
        public Image ThumbTopImage { get; set; }
        public Image ThumbMiddleImage { get; set; }
        /// <summary>
        /// Kept for callers that skin the thumb with span pieces; the thumb is drawn from the top,
        /// middle and bottom images only.
        /// </summary>
        public Image ThumbTopSpanImage { get; set; }
        public Image ThumbBottomSpanImage { get; set; }
        /// <summary>
        /// Setting this only repaints. Paint and hit tests use the new thumb height at once, but
        /// moThumbTop is recomputed only at the next Value assignment or mouse action.
        /// </summary>
        public int LargeChange
        {
            get
            {
                return moLargeChange;
            }
            set
            {
                moLargeChange = value;
                Invalidate();
            }
        }
        public int SmallChange
        {
            get
            {
                return moSmallChange;
            }
            set
            {
                moSmallChange = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used only in the span Maximum - Minimum - LargeChange, which thumb positions map onto as
        /// values.
        /// </summary>
        public int Minimum
        {
            get
            {
                return moMinimum;
            }
            set
            {
                moMinimum = value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get
            {
                return moMaximum;
            }
            set
            {
                moMaximum = value;
                Invalidate();
            }
        }

        public event EventHandler OnScroll;
        /// <summary>
        /// The same event as OnScroll under the name ControlFactroy's callers use; it hides Panel.Scroll.
        /// </summary>
        public new event EventHandler Scroll
        {
            add { OnScroll += value; }
            remove { OnScroll -= value; }
        }
        public event EventHandler ValueChanged;
        /// <summary>
        /// Background painted behind the arrows and thumb; the constructor sets it, and any later
        /// assignment shows at the next paint.
        /// </summary>
        public Color moChannelColor = Color.Empty;
        protected int moLargeChange = 10;
        protected int moSmallChange = 1;
        protected int moMinimum = 0;
        protected int moMaximum = 100;
        protected int moValue = 0;
        /// <summary>
        /// Thumb top in pixels below the up arrow. The arrow and drag code treat 3 as the resting
        /// top, and the up arrow and MoveThumb map it to value 0.
        /// </summary>
        protected int moThumbTop = 3;

        /// <summary>
        /// Offset from the thumb's top edge to the point where it was pressed, so that a drag keeps
        /// that point under the cursor.
        /// </summary>
        private int nClickPoint = 0;
        protected bool moAutoSize = false;
        /// <summary>
        /// Set by a press on the thumb and cleared on mouse up. The next mouse move then sets
        /// moThumbDragging, and from then on each move calls MoveThumb.
        /// </summary>
        private bool moThumbDown = false;
        private bool moThumbDragging = false;



        public CustomScrollbarV()
        {
            // OnPaint draws everything. AllPaintingInWmPaint skips the separate background erase,
            // which together with double buffering keeps redraws from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
            | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            moChannelColor = ColorTranslator.FromHtml("#1a1d29");
            UpArrowImage = Resource.ScrollbarS_up;
            DownArrowImage = Resource.ScrollbarS_down;
            ThumbBottomImage = Resource.ScrollbarS_handleB;
            ThumbTopImage = Resource.ScrollbarS_handleT;
            ThumbMiddleImage = Resource.ScrollbarS_handleM;

            // GetThumbHeight uses the control's height at construction, so the minimum size fits
            // both arrows plus a thumb sized at that moment, which is at least 20 pixels.
            Width = UpArrowImage.Width;
            MinimumSize = new Size(UpArrowImage.Width, UpArrowImage.Height + DownArrowImage.Height + GetThumbHeight());
        }

        public int Value
        {
            get
            {
                return moValue;
            }
            set
            {
                // The value is stored as given. Only the thumb position is recomputed from it, and
                // no event is raised.
                moValue = value;

                int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
                // Example: LargeChange 10, Maximum 100 and a 200-pixel track give a 20-pixel
                // thumb. The track-height cap is applied before the 20-pixel floor, so a track
                // shorter than 20 still gets a 20-pixel thumb.
                float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
                int thumbHeight = (int)newThumbHeight;
                if (thumbHeight > trackHeight) { thumbHeight = trackHeight; newThumbHeight = trackHeight; }
                if (thumbHeight < 20) { thumbHeight = 20; newThumbHeight = 20; }

                int MaxThumbTop = trackHeight - thumbHeight;
                int MaxScrollRange = Maximum - Minimum - LargeChange;
                float newThumbTop = 0;
                // With a scroll range of 0 the ratio stays 0 instead of dividing by zero. Example:
                // value 45, Minimum 0, Maximum 100, LargeChange 10 and a 200-pixel track with a
                // 20-pixel thumb give 45 / 90 * 180 = 90.
                if (MaxScrollRange != 0)
                {
                    newThumbTop = (float)moValue / (float)MaxScrollRange;
                }

                float pt = newThumbTop * MaxThumbTop;
                
                // Truncated toward zero; here value 0 puts the thumb at 0, directly under the up
                // arrow.
                moThumbTop = (int)pt;
                Invalidate();
            }
        }

        /// <summary>
        /// Uses the same height rule as the Value setter and is called only to size MinimumSize in
        /// the constructor.
        /// </summary>
        private int GetThumbHeight()
        {
            int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
            float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
            int thumbHeight = (int)newThumbHeight;
            if (thumbHeight > trackHeight) { thumbHeight = trackHeight; }
            if (thumbHeight < 20) { thumbHeight = 20; }
            return thumbHeight;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //绘制UI
            this.DrawScrollbarImage(e.Graphics);
        }

        /// <summary>
        /// Composes the whole scrollbar on an off-screen bitmap and copies it to the screen in one
        /// DrawImage call. The bitmap and its Graphics are disposed at the end of each paint.
        /// </summary>
        private void DrawScrollbarImage(System.Drawing.Graphics g)
        {
            Bitmap bit = new Bitmap(Width, Height);
            Graphics gstr = Graphics.FromImage(bit);
            //滚动条的底色
            gstr.Clear(ColorTranslator.FromHtml("#4e5281"));

            gstr.SmoothingMode = SmoothingMode.HighQuality;
            gstr.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gstr.InterpolationMode = InterpolationMode.NearestNeighbor;
            gstr.Clear(moChannelColor);
            if (UpArrowImage != null)
            {
                gstr.DrawImage(UpArrowImage, new Rectangle(new Point(0, 0), new Size(UpArrowImage.Width, UpArrowImage.Height)));
            }

            int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
            float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
            int thumbHeight = (int)newThumbHeight;
            if (thumbHeight > trackHeight) { thumbHeight = trackHeight; newThumbHeight = trackHeight; }
            if (thumbHeight < 20) { thumbHeight = 20; newThumbHeight = 20; }

            // The middle piece gets the thumb height minus the top, bottom and one middle image
            // height. Example: a 40-pixel thumb with 4-pixel pieces gets a 28-pixel middle, so the
            // drawn pieces span 36 pixels.
            float nMiddleThumbHeight = ((float)newThumbHeight - (ThumbMiddleImage.Height + ThumbTopImage.Height + ThumbBottomImage.Height));
            int thumbHeight2 = (int)nMiddleThumbHeight;
            // Thumb pieces are drawn at x = 1, starting moThumbTop pixels below the up arrow.
            int thumbTop = moThumbTop;
            thumbTop += UpArrowImage.Height;

            gstr.DrawImage(ThumbTopImage, new Rectangle(1, thumbTop, ThumbTopImage.Width, ThumbTopImage.Height));
            thumbTop += ThumbTopImage.Height;

            DrawRectangleImage(ThumbMiddleImage, new Point(1, thumbTop), ThumbMiddleImage.Width, thumbHeight2, gstr);
            thumbTop += thumbHeight2;

            gstr.DrawImage(ThumbBottomImage, new Rectangle(1, thumbTop, ThumbBottomImage.Width, ThumbBottomImage.Height));
            if (DownArrowImage != null)
            {
                gstr.DrawImage(DownArrowImage, new Rectangle(new Point(0, Height - DownArrowImage.Height), new Size(DownArrowImage.Width, DownArrowImage.Height)));
            }
            g.DrawImage(bit, 0, 0);
            gstr.Dispose();
            bit.Dispose();

        }

        /// <summary>
        /// Tiles img over the rectangle. Translating the brush to the rectangle's corner starts the
        /// tiles there, so the pattern moves with the thumb instead of staying fixed to the
        /// control's origin.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush share = new TextureBrush(img))
            {
                share.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(share, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        /// <summary>
        /// Any mouse button starts the same handling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point p = this.PointToClient(Cursor.Position);//获取鼠标相对于本控件的坐标

            int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
            float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
            int thumbHeight = (int)newThumbHeight;
            if (thumbHeight > trackHeight) { thumbHeight = trackHeight; newThumbHeight = trackHeight; }
            if (thumbHeight < 20) { thumbHeight = 20; newThumbHeight = 20; }

            int thumbTop = moThumbTop;
            thumbTop += UpArrowImage.Height;
            // The hit area spans the full computed thumbHeight and the middle image's width,
            // starting at x = 1.
            Rectangle slider = new Rectangle(new Point(1, thumbTop), new Size(ThumbMiddleImage.Width, thumbHeight));//滑块的坐标及大小
            //判断鼠标是否按中滑块
            if (slider.Contains(p))
            {
                ThumbBottomImage = Resource.ScrollbarS_handleB_on;
                ThumbTopImage = Resource.ScrollbarS_handleT_on;
                ThumbMiddleImage = Resource.ScrollbarS_handleM_on;
                // MoveThumb subtracts this offset so the thumb does not jump to put its top under
                // the cursor.
                nClickPoint = p.Y - thumbTop;
                moThumbDown = true;
            }

            Rectangle UpArrowRect = new Rectangle(new Point(1, 0), new Size(UpArrowImage.Width, UpArrowImage.Height));//Up按钮的坐标及大小
            //判断鼠标是否按中上方按钮
            if (UpArrowRect.Contains(p))
            {
                UpArrowImage = Resource.ScrollbarS_up_on;
                // The arrow acts only when there is something to scroll and room to move the
                // thumb; otherwise the press only highlights it.
                int MaxScrollRange = Maximum - Minimum - LargeChange;
                int MaxThumbTop = trackHeight - thumbHeight;
                if (MaxScrollRange > 0 && MaxThumbTop > 0)
                {
                    // SmallChange moves the thumb by that many pixels, not value units, and the
                    // value is then recomputed from the new position. The thumb is clamped at the
                    // rest position 3, which counts as 0 as in MoveThumb.
                    if (moThumbTop - SmallChange < 3)
                    {
                        moThumbTop = 3;
                    }
                    else
                    {
                        moThumbTop -= SmallChange;
                    }
                    // The value is the thumb position over MaxThumbTop, scaled to Maximum -
                    // Minimum - LargeChange and truncated. Example: thumb 75 of 150 with Maximum
                    // 100 and LargeChange 10 gives 0.5 * 90 = 45.
                    float ThumbTop = moThumbTop == 3 ? 0 : (float)moThumbTop / (float)MaxThumbTop;
                    float newValue = ThumbTop * (Maximum - Minimum - LargeChange);
                    moValue = (int)newValue;
                    if (ValueChanged != null)
                    {
                        // Both events fire after moValue is updated and before the repaint is
                        // requested.
                        ValueChanged(this, new EventArgs());
                    }
                    if (OnScroll!= null)
                    {
                        OnScroll(this, new EventArgs());
                    }
                    Invalidate();
                }

            }

            
            // The down arrow's hit box starts right below the track and takes the up arrow's size,
            // so both arrow images are expected to have the same size.
            Rectangle DownArrowRect = new Rectangle(new Point(1, UpArrowImage.Height + trackHeight), new Size(UpArrowImage.Width, UpArrowImage.Height));
            //判断鼠标是否按中下滚动框
            if (DownArrowRect.Contains(p))
            {
                DownArrowImage = Resource.ScrollbarS_down_on;
                int MaxScrollRange = Maximum - Minimum - LargeChange;
                // Lowest thumb position for the down arrow: the track minus the thumb, top and
                // bottom image heights, plus the 3-pixel rest offset. Example: track 200, thumb
                // 20, 4-pixel top and bottom pieces give 200 - 20 - 4 - 4 + 3 = 175.
                int MaxThumbTop = trackHeight - thumbHeight - ThumbBottomImage.Height - ThumbTopImage.Height + 3;
                if (MaxScrollRange > 0 && MaxThumbTop > 0)
                {
                    if (moThumbTop + SmallChange > MaxThumbTop)
                    {
                        moThumbTop = MaxThumbTop;
                    }
                    else
                    {
                        moThumbTop += SmallChange;
                    }
                    // Reaching MaxThumbTop gives a ratio of 1 and so the value Maximum - Minimum -
                    // LargeChange. Example: MaxThumbTop 175 and range 90 with the thumb at 100
                    // give (int)(100 / 175 * 90) = 51.
                    float ThumbTop = (float)moThumbTop / (float)MaxThumbTop;
                    float newValue = ThumbTop * (Maximum - Minimum - LargeChange);
                    moValue = (int)newValue;
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, new EventArgs());
                    }
                    if (OnScroll!= null)
                    {
                        OnScroll(this, new EventArgs());
                    }
                    
                    
                    Invalidate();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point p = this.PointToClient(Cursor.Position);//获取鼠标相对于本控件的坐标

            int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
            float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
            int thumbHeight = (int)newThumbHeight;
            if (thumbHeight > trackHeight) { thumbHeight = trackHeight; newThumbHeight = trackHeight; }
            if (thumbHeight < 20) { thumbHeight = 20; newThumbHeight = 20; }

            int thumbTop = moThumbTop;
            thumbTop += UpArrowImage.Height;
            Rectangle slider = new Rectangle(new Point(1, thumbTop), new Size(ThumbMiddleImage.Width, thumbHeight));//滑块的坐标及大小
            Rectangle UpArrowRect = new Rectangle(new Point(1, 0), new Size(UpArrowImage.Width, UpArrowImage.Height));//Up按钮的坐标及大小
            Rectangle DownArrowRect = new Rectangle(new Point(1, UpArrowImage.Height + trackHeight), new Size(UpArrowImage.Width, UpArrowImage.Height));//Down按钮的坐标及大小

            //判断此时鼠标状态,并更改相应的图片 使鼠标滑过时会亮显;
            if (slider.Contains(p))
            {
                ThumbBottomImage = Resource.ScrollbarS_handleB_on;
                ThumbTopImage = Resource.ScrollbarS_handleT_on;
                ThumbMiddleImage = Resource.ScrollbarS_handleM_on;
            }
            else if (UpArrowRect.Contains(p))
            {
                UpArrowImage = Resource.ScrollbarS_up_on;
            }
            else if (DownArrowRect.Contains(p))
            {
                DownArrowImage = Resource.ScrollbarS_down_on;
            }
            else
            {
                ThumbBottomImage = Resource.ScrollbarS_handleB;
                ThumbTopImage = Resource.ScrollbarS_handleT;
                ThumbMiddleImage = Resource.ScrollbarS_handleM;
                UpArrowImage = Resource.ScrollbarS_up;
                DownArrowImage = Resource.ScrollbarS_down;
            }
            // Repaints on every mouse move, whether or not an image changed.
            Invalidate();

            // The first move after a press on the thumb switches to dragging, and the flag stays
            // set until mouse up.
            if (moThumbDown == true)
            {
                moThumbDragging = true;
            }
            if (moThumbDragging == true)
            {
                MoveThumb(e.Y);
            }
            // Windows Forms captures the mouse while a button is held after a press on the
            // control, so every move during a press raises both events, even when the value did
            // not change.
            if (this.Capture == true)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(this, new EventArgs());
                }
                if (OnScroll!= null)
                {
                    OnScroll(this, new EventArgs());
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ThumbBottomImage = Resource.ScrollbarS_handleB;
            ThumbTopImage = Resource.ScrollbarS_handleT;
            ThumbMiddleImage = Resource.ScrollbarS_handleM;
            UpArrowImage = Resource.ScrollbarS_up;
            DownArrowImage = Resource.ScrollbarS_down;
            Invalidate();
        }

        /// <summary>
        /// Places the thumb so the grabbed point follows y, clamped between the rest position 3 and
        /// MaxThumbTop, and derives moValue from that position. It raises no event itself;
        /// OnMouseMove does.
        /// </summary>
        private void MoveThumb(int y)
        {
            int rangeValue = Maximum - Minimum;

            int trackHeight = Height - (UpArrowImage.Height + DownArrowImage.Height);
            float newThumbHeight = ((float)LargeChange / (float)Maximum) * trackHeight;
            int thumbHeight = (int)newThumbHeight;
            if (thumbHeight > trackHeight) { thumbHeight = trackHeight; newThumbHeight = trackHeight; }
            if (thumbHeight < 20) { thumbHeight = 20; newThumbHeight = 20; }

            int ClickPoint = nClickPoint;
            int MaxThumbTop = trackHeight - thumbHeight - ThumbBottomImage.Height - ThumbTopImage.Height + 3;
            if (moThumbDown == true && rangeValue > 0 && MaxThumbTop > 0)
            {
                // Example: a 15-pixel up arrow, grab offset 10 and y = 100 give position 75, which
                // with MaxThumbTop 175 and range 90 yields value (int)(75 / 175 * 90) = 38.
                int thumbPos = y - (UpArrowImage.Height + ClickPoint);
                // Above the rest position the thumb is pinned at 3 and the value becomes 0, which
                // matches the up arrow's rule.
                if (thumbPos < 3)
                {
                    moThumbTop = 3;
                    thumbPos = 0;
                }
                else if (thumbPos > MaxThumbTop)
                {
                    moThumbTop = MaxThumbTop;
                    thumbPos = MaxThumbTop;
                }
                else
                {
                    moThumbTop = (y - (UpArrowImage.Height + ClickPoint));
                }

                float ThumbTop = (float)thumbPos / (float)MaxThumbTop;
                float newValue = ThumbTop * (Maximum - Minimum - LargeChange);
                moValue = (int)newValue;
                Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Ends any drag. The hover images stay until the next move or until the mouse leaves.
            moThumbDown = false;
            moThumbDragging = false;
        }
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            // Turning AutoSize on sets the width to the up arrow's width plus one; turning it off
            // leaves the width unchanged.
            set
            {
                base.AutoSize = value;
                if (base.AutoSize)
                {
                    this.Width = UpArrowImage.Width + 1;
                }
            }
        }
    }

}

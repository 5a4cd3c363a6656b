/*
 * Draws a horizontal slider by hand that picks a value between 0.2 and 2.0 and prints the current
 * value on a thumb image. OnPaint draws fixed end labels, a thin track inset by _Span at each side
 * and the thumb at BarLeftValue, and records where the thumb was drawn in ThumbRect. OnMouseMove
 * drags the thumb only when the pointer is inside that recorded rectangle, while OnMouseUp moves
 * it to wherever the left button is released. Both map the pixel position linearly onto the range,
 * clamp it, store the result in PlayValue and raise ValueChanged.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;

namespace ControlFactroy
{
    public class ProgressBarEx : Control
    {
        /// <summary>
        /// Raised with the new value each time a drag or a release accepts one, from inside the
        /// mouse handler.
        /// </summary>
        [Category("Action")]
        [Description("当播放速率改变时候发生")]
        public event Action<float> ValueChanged;

        /// <summary>
        /// Used only to center the track vertically; the drawn track is 3 pixels tall.
        /// </summary>
        private readonly int _barHeight = 4;
        /// <summary>
        /// Pixels kept free at each end for the labels; the thumb position is clamped to the range
        /// from _Span to the client width minus _Span.
        /// </summary>
        private readonly int _Span = 36;
        public ProgressBarEx()
        {
            this.SetStyle(ControlStyles.UserPaint
                            | ControlStyles.ResizeRedraw
                            | ControlStyles.Selectable
                            | ControlStyles.UserMouse
                            | ControlStyles.SupportsTransparentBackColor
                            | ControlStyles.AllPaintingInWmPaint
                            | ControlStyles.OptimizedDoubleBuffer
                            , true);

            Width = 194;
            Height = 35;
            MinimumSize = new Size(186, 32);
            MaximumSize = new Size(1000, 42);
            BackColor = Color.FromArgb(17, 23, 37);
            // The setters are private, so the range is fixed here; the end labels drawn in OnPaint
            // are literal strings that match these two values.
            BarMinValue = 0.2f;
            BarMaxValue = 2f;

            // OnPaint draws the thumb and the value text only when this image is non-null.
            ThumImage = Resource.bar;
        }


        private float _playValue = 0.2f;
        public float PlayValue
        {
            get
            {
                return _playValue;
            }
            private set
            {
                _playValue = value;
            }
        }

        public float BarMinValue { get; private set; }

        public float BarMaxValue { get;private set; }

        /// <summary>
        /// 0x24 is 36, equal to _Span, so the thumb starts at the left end of the track, matching
        /// the initial 0.2.
        /// </summary>
        private int _barLeftValue = 0x24;

        public int BarLeftValue
        {
            get
            {
                return _barLeftValue;
            }
            private set
            {
                _barLeftValue = value;
            }
        }

        /// <summary>
        /// Set only in OnPaint, so it stays empty until the first paint, and no drag can start
        /// before then.
        /// </summary>
        public Rectangle ThumbRect { get; private set; }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            //左边值
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(169, 181, 239)))
            {
                string s = "0.2";
                g.DrawString(s, new Font("", 9, FontStyle.Bold), brush, 6, 2f);
            }

            //进度条
            int y = (Height - _barHeight - 10) / 2;
            using (Brush barBrush = new SolidBrush(Color.FromArgb(78, 82, 129)))
            {

                // At the default height of 35, y = (35 - 4 - 10) / 2 = 10 with integer division,
                // and the track runs from x = 36 across Width + 1 - 72 pixels.
                g.FillRectangle(barBrush, _Span, y, Width+1 - 2 * _Span, 3);
            }

            //游标
            if(ThumImage!=null)
            {
                // 0x19 is 25, so the thumb is 25 by 20 pixels, begins 12 pixels left of
                // BarLeftValue to sit centered on it, and starts 3 pixels below the track.
                ThumbRect = new Rectangle(BarLeftValue - 12, y+3, 0x19, 20);
                g.DrawImage(ThumImage, ThumbRect,0,0,ThumImage.Width,ThumImage.Height,GraphicsUnit.Pixel);

                using (Brush barBrush = new SolidBrush(Color.FromArgb(29,33,45)))
                {
                    string s = PlayValue.ToString("f1");
                    g.DrawString(s, new Font("", 9, FontStyle.Bold), barBrush, BarLeftValue-11, ThumbRect.Top+4);
                }
            }

            //右边值
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(169, 181, 239)))
            {                
                string s = "2.0";
                g.DrawString(s, new Font("", 9, FontStyle.Bold), brush, Width - 28, 2f);
            }

            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            Rectangle thumbRect;
            bool isDown;

            thumbRect = ThumbRect;
            isDown = IsPointInRect(e.Location,thumbRect);

            // Moves the thumb only while the control has capture, the left button is down and the
            // pointer lies strictly inside ThumbRect as last painted.
            if (Capture & e.Button == MouseButtons.Left & isDown)
            {
                Point pt = e.Location;
                int X = pt.X;
                BarLeftValue = pt.X;
                if (BarLeftValue <= _Span)
                {
                    BarLeftValue = _Span;
                }

                if (BarLeftValue >= ClientSize.Width - _Span)
                {
                    BarLeftValue = ClientSize.Width - _Span;
                }


                // Each pixel is worth 1.8 divided by the track length. With a 194-pixel client
                // width the track is 122 pixels, so x = 97 gives (97 - 36) * 1.8 / 122 + 0.2 =
                // 1.1.
                float _change=(BarMaxValue - BarMinValue) / (ClientSize.Width - 2 * _Span);

                float value = (BarLeftValue - _Span) * _change + BarMinValue;

                // Values at either end repaint, raise the event and return at once, skipping the
                // step test below.
                if (value<=BarMinValue)
                {
                    value=BarMinValue;
                    PlayValue=value;
                    this.Invalidate();
                    if(ValueChanged!=null)
                    {
                        ValueChanged(value);
                    }
                    return;
                }

                if(value>=BarMaxValue)
                {
                    value=BarMaxValue;
                    PlayValue=value;
                    this.Invalidate();
                    if (ValueChanged != null)
                    {
                        ValueChanged(value);
                    }
                    return;
                }

                // Inside the range, a larger value is accepted only once it is at least 0.2 above
                // the stored one, and the event is raised only when a value is accepted.
                if (PlayValue - value < 0)
                {
                    if (Math.Abs(PlayValue - value) >= 0.2)
                    {
                        PlayValue = value;
                        if (ValueChanged != null)
                        {
                            ValueChanged(value);
                        }
                    }
                }
                else
                {
                    // For a value not above the stored one, PlayValue is first set 0.2 below it
                    // before the same test, then replaced by the new value when the test passes.
                    PlayValue = value - 0.2f;
                    if (Math.Abs(PlayValue - value) >= 0.2)
                    {
                        PlayValue = value;
                        if (ValueChanged != null)
                        {
                            ValueChanged(value);
                        }
                    }
                }
            }

            // Repaints after every move, whether or not a drag happened.
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releases capture; the thumb then jumps on any left-button release, without checking
            // that the thumb was hit.
            Capture = false;
            if(e.Button==MouseButtons.Left)
            {
                Point pt = e.Location;
                int X = pt.X;
                BarLeftValue = pt.X;

                float value=0;
                // Positions at or beyond either end take the end values directly; for example, a
                // release at x = 20 gives BarLeftValue 36 and value 0.2. Only positions strictly
                // between the ends use the linear mapping.
                if (BarLeftValue <= _Span)
                {
                    BarLeftValue = _Span;
                    value = 0.2f;
                }

                if (BarLeftValue >= ClientSize.Width - _Span)
                {
                    BarLeftValue = ClientSize.Width - _Span;
                    value = 2f;
                }

                if (BarLeftValue > _Span & BarLeftValue < ClientSize.Width - _Span)
                {
                    float _change = (BarMaxValue - BarMinValue) / (ClientSize.Width - 2 * _Span);

                    value = (BarLeftValue - _Span) * _change + BarMinValue;
                }


                if (value <= BarMinValue)
                {
                    value = BarMinValue;
                    PlayValue = value;
                    this.Invalidate();
                    if (ValueChanged != null)
                    {
                        ValueChanged(value);
                    }
                    return;
                }

                if (value >= BarMaxValue)
                {
                    value = BarMaxValue;
                    PlayValue = value;
                    this.Invalidate();
                    if (ValueChanged != null)
                    {
                        ValueChanged(value);
                    }
                    return;
                }

                // Values inside the range are taken as they are, without the 0.2 step used while
                // dragging.
                PlayValue = value;
                if (ValueChanged != null)
                {
                    ValueChanged(value);
                }

            }


            this.Invalidate();
        }

        /// <summary>
        /// Edges count as outside, so a point on Left or Top returns false, and an empty rectangle
        /// contains no point.
        /// </summary>
        private static bool IsPointInRect(Point pt, Rectangle rect)
        {
            if (pt.X > rect.Left && pt.X < rect.Right && pt.Y > rect.Top && pt.Y < rect.Bottom)
            {
                return true;
            }
            return false;
        }

        private Image ThumImage;
    }
}

/*
 * Draws a fixed 185×22 speed slider with end labels "0.2" and "2.0" and a 32×22 thumb that shows
 * the current value. The thumb's X position is the only moving state. A left-button drag that
 * starts on the thumb moves it between 0 and 153, maps that position linearly to a rate from 0.2
 * to 2.0, and raises `ValueChanged` with each new rate. Painting reads `_retSpan` and
 * `_playValue`, and the mouse handlers update both.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// 播放进度调节
    /// </summary>
    public class SpeedProgressBar : Control
    {

        /// <summary>
        /// 当播放速率改变时候发生
        /// </summary>
        [System.ComponentModel.Category("Action"), System.ComponentModel.Description("当播放速率改变时候发生")]
        public event Action<double> ValueChanged;
        private Image _imageSpan = Resource.SpeedAdjust_slider;
        private Image _ThumImage ;
        /// <summary>
        /// Thumb bounds; X ranges 0 to 153, so 153 + 32 = 185 keeps the thumb inside the control's
        /// width.
        /// </summary>
        private Rectangle _retSpan = new Rectangle(0, 0, 32, 22);
        /// <summary>
        /// Distance from the thumb's left edge to the press point, so dragging keeps that grip
        /// offset instead of snapping the thumb's edge to the cursor.
        /// </summary>
        private int _downPoint;
        /// <summary>
        /// 0.2 matches the starting thumb X of 0 under the mapping in `OnMouseMove`.
        /// </summary>
        private double _playValue = 0.2;
        private SolidBrush _brush;
        public SpeedProgressBar()
        {
            this.SetStyle(ControlStyles.UserPaint |
                   ControlStyles.ResizeRedraw |
                   ControlStyles.Selectable |
                   ControlStyles.UserMouse |
                   ControlStyles.SupportsTransparentBackColor |
                   ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.OptimizedDoubleBuffer, true);
            MinimumSize = new Size(185, 22);
            MaximumSize = new Size(185, 22);
            BackColor = Color.FromArgb(17,23,37);
            _ThumImage = Resource.SpeedAdjust_bg;
            _brush = new SolidBrush(Color.White);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawCallBackImage(e.Graphics);
        }
        /// <summary>
        /// 绘制回放画面
        /// </summary>
        /// <param name="g"></param>
        private void DrawCallBackImage(Graphics g)
        {
            try
            {
                Bitmap _Caches = new Bitmap(Width, Height);
                Graphics _Graphics = Graphics.FromImage(_Caches);

                _Graphics.SmoothingMode = SmoothingMode.HighQuality;
                _Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                if (_ThumImage != null)
                {
                    _Graphics.DrawImage(_ThumImage, new Rectangle(0, 1, 185, 20));
                }
                if (Font != null)
                {
                    // One brush is shared, so its colour is set to white for the end labels and
                    // then to dark for the value text drawn on the thumb.
                    _brush.Color = Color.White;
                    _Graphics.DrawString("0.2", Font, _brush, 2, 4);
                    _Graphics.DrawString("2.0", Font, _brush, Width - 28, 4);
                    _Graphics.DrawImage(_imageSpan, _retSpan);
                    _brush.Color = ColorTranslator.FromHtml("#1a1d29");
                    // The value is shown with one decimal, e.g. 1.0, offset 2 and 4 pixels into
                    // the thumb.
                    _Graphics.DrawString(_playValue.ToString("f1"), Font, _brush, new Point(_retSpan.X + 2, _retSpan.Y + 4));
                }
                else
                {
                    _Graphics.DrawImage(_imageSpan, _retSpan);
                }
                g.DrawImage(_Caches, 0, 0);
                _Graphics.Dispose();
                _Caches.Dispose();
            }
            catch
            { }
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a press inside the thumb updates the offset; a press elsewhere leaves the value
            // from the previous drag.
            if (Capture && e.Button == MouseButtons.Left && _retSpan.Contains(e.Location))
            {
                _downPoint = e.X - _retSpan.X;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Updates happen only while the pointer is inside the thumb rectangle, so moving off
            // the thumb stops the drag.
            if (Capture && e.Button == MouseButtons.Left && _retSpan.Contains(e.Location))
            {
                int x = e.X - _downPoint;
                // A new left edge outside 0 to 153 is ignored, so the thumb never leaves the
                // track.
                if (x >= 0 && x <= 153)
                {
                    _retSpan.X = e.X - _downPoint;
                    int _Value = 17;
                    // Linear map from position to rate: x=0 gives 17·0.2/17 = 0.2, x=68 gives
                    // 85·0.2/17 = 1.0, and x=153 gives 170·0.2/17 = 2.0.
                    _playValue = (x + _Value) * 0.200 / _Value;
                    if (ValueChanged != null)
                    {
                        ValueChanged(_playValue);
                    }
                }
            }
            // Repaints on every mouse move, whether or not a drag is in progress.
            Invalidate();
        }
    }
}

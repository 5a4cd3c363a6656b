/*
 * Draws a thin horizontal track with a small draggable thumb and turns the thumb's pixel position
 * into an integer value between BarMinValue and BarMaxValue. OnPaint stores the drawn thumb
 * rectangle in ThumbRect, and OnMouseMove uses that rectangle as the centre of its drag zone.
 * Mouse move and mouse up both clamp BarLeftValue to the track, scale it into the value range,
 * store the result in PlayValue, raise ValueChanged and redraw the thumb. The two handlers scale
 * with different divisors, so a drag and a release at the same x can report different values.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace ControlFactroy
{
    public class ProgressBarExNoText : Control
    {
        /// <summary>
        /// Only used to centre the track vertically in OnPaint; the track itself is filled 3 pixels
        /// tall.
        /// </summary>
        private int _barHeight = 4;
        /// <summary>
        /// Horizontal margin in pixels at both ends of the track; the thumb's left edge is clamped
        /// to the range _Span through ClientSize.Width - _Span - 4, where 4 is the thumb width.
        /// </summary>
        private int _Span = 1;
        private int _playValue;
        [Description("当播放速率改变时候发生"), Category("Action")]
        public event Action<float> ValueChanged;
        public ProgressBarExNoText()
        {
            //解释一下控件样式属性的含义
            //UserPaint：控件自行绘制，而不是通过操作系统来绘制。如果未设置此样式，则由操作系统来完成控件的绘制。
            //ResizeRedraw：在调整控件的大小时重绘控件。
            //Selectable：控件可以获得焦点。
            //UserMouse：控件自行处理鼠标。建议在派生类中为所有控件设置此样式。
            //SupportsTransparentBackColor：如果 BackColor 的 Alpha 分量小于 255，则控件将接收父级控件的背景色。             
            //AllPaintingInWmPaint：忽略 WM_ERASEBKGND 窗口消息以减少闪烁。 此样式仅在 UserPaint 位设置为 true 时应用。
            //OptimizedDoubleBuffer：绘制控件时使用双缓冲区，防止绘制控件的闪烁。             
            SetStyle(ControlStyles.UserPaint //控件自行绘制
                | ControlStyles.ResizeRedraw //在调整控件的大小时重绘控件
                | ControlStyles.Selectable //控件可以获得焦点
                | ControlStyles.UserMouse //控件自行处理鼠标
                | ControlStyles.SupportsTransparentBackColor   //背景颜色透明 如果 BackColor 的 Alpha 分量小于 255，则控件将接收父级控件的背景色
                | ControlStyles.AllPaintingInWmPaint //忽略 WM_ERASEBKGND 窗口消息以减少闪烁
                | ControlStyles.OptimizedDoubleBuffer//绘制控件时使用双缓冲区，防止绘制控件的闪烁
                , true);
            Width = 50;
            Height = 20;
            // Keeping Width at 50 or more keeps the divisors in the mouse handlers at 44 or
            // more.
            MinimumSize = new Size(50, 20);
            // At the maximum Width of 200 the drag divisor is 194, so each bar unit spans about
            // two pixels.
            MaximumSize = new Size(200, 30);
            BarMinValue = 0;
            BarMaxValue = 100;
        }

        #region 属性
        public int PlayValue //当前播放速率
        {
            get { return _playValue; }
            private set { _playValue = value; }
        }
        /// <summary>
        /// Fixed at 0 and 100 by the constructor because the setters are private, so every reported
        /// value lies in that range.
        /// </summary>
        public int BarMinValue { get; private set; }
        public int BarMaxValue { get; private set; }
        //这个要根据子类重定义的鼠标事件来改变其值，不然bar的值怎么都不会改变
        int _barLeftValue;//左边游标的范围值 （游标的值，不是游标所代表的bar的值）
        /// <summary>
        /// Holds the thumb's left edge as a pixel x position, not a bar value; OnPaint draws the
        /// thumb there and the mouse handlers clamp it.
        /// </summary>
        public int BarLeftValue
        {
            get { return _barLeftValue; }
            set
            {
                _barLeftValue = value;
            }
        }
        /// <summary>
        /// Rebuilt on every paint, so OnMouseMove hit-tests against the thumb as last drawn rather
        /// than against the current BarLeftValue.
        /// </summary>
        public Rectangle ThumbRect { get; private set; }//游标的矩形区域
        #endregion
        #region 方法
        //设置播放速率
        public void SetDefaultValue()
        {                      
        }
        #endregion       
        #region 重写事件
        //绘制控件
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;            
            // With Height 20, yBar is 8 and the thumb top is 5, so the 10-pixel-tall thumb
            // overlaps the 3-pixel track at rows 8 to 10.
            int yBar = (Height - _barHeight) / 2;
            using (Brush bg0 = new SolidBrush(Color.FromArgb(26, 29, 41)))
            {
                g.FillRectangle(bg0, _Span, yBar, Width - 2 * _Span, 3);             
            }
            using (Brush bg1 = new SolidBrush(Color.FromArgb(78, 82, 129)))
            {               
                int yThumb = (Height - 10) / 2;
                ThumbRect = new Rectangle(this.BarLeftValue, yThumb, 4, 10);
                g.FillRectangle(bg1, ThumbRect);
                
            }            
            base.OnPaint(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Inflate widens the 4x10 thumb by 80 on each side and 5 above and below, so with the
            // thumb at x 20 and Height 20 the drag zone covers x -60 to 104 and y 0 to 20, with
            // every edge excluded.
            Rectangle rentangle = ThumbRect;
            rentangle.Inflate(80, 5);
            bool isInPointValueYBar = IsPointInRect(e.Location, rentangle);
           
            // All three conditions must hold: the mouse is captured, the left button is down and
            // the point is inside the inflated zone.
            if (Capture && e.Button == MouseButtons.Left & isInPointValueYBar)//点击左键并且鼠标点落在控件矩形范围内
            {
                var pt = e.Location;
                BarLeftValue = pt.X;
                //处理游标不等于零时，游标左边剩的空间小于游标的高度时候，会出现左边滑块显示不完全的情况
                if (BarLeftValue <= _Span)
                {
                    BarLeftValue = _Span;
                }
                //处理游标不等于零，右边滑块显示不全的情况
                if (BarLeftValue >= ClientSize.Width - _Span - 4)
                {
                    BarLeftValue = ClientSize.Width - _Span - 4;
                }
                //为BarLeftValue的值乘以一个倍数
                /* 游标除以总长度就是游标的倍数，范围值为【0~(ClientSize.Width-0)】
                 * 游标倍数 = （BarLeftValue - 控件范围值左侧）/控件区域范围；
                 */
                //这里ClientSize.Width要减去游标的范围才是游标走过的区域
                int value = ((BarLeftValue - this._Span) * (BarMaxValue - BarMinValue)) / (ClientSize.Width - 2 * this._Span - 4) + BarMinValue;//游标代表的Bar值
                // With Width 50, _Span 1 and range 0..100, x 25 gives (24 * 100) / 44 = 54. The
                // right clamp x 45 gives 4400 / 44 = 100, so dragging reaches the maximum.
                if (value <= BarMinValue) //值小于等于最小值
                {
                    // Values at or below the minimum are clamped and reported, and the method
                    // returns before reaching Invalidate.
                    PlayValue = value = BarMinValue;                   
                    if (ValueChanged != null) ValueChanged(value);
                    return;
                }
                if (value >= BarMaxValue) //值大于等于最大值
                {
                    PlayValue = value = BarMaxValue;                    
                    if (ValueChanged != null) ValueChanged(value);
                    return;
                }
                // Whichever branch runs, PlayValue ends equal to value and ValueChanged is raised:
                // after PlayValue = value - 1 the difference is exactly 1, and in the else branch
                // value exceeds PlayValue by at least 1.
                if (PlayValue - value >= 0)
                {
                    PlayValue = value - 1;
                    if (Math.Abs(PlayValue - value) >= 1)
                    {
                        PlayValue = value;
                        if (ValueChanged != null) ValueChanged(value);
                    }
                }
                else
                {
                    if (Math.Abs(PlayValue - value) >= 1)
                    {
                        PlayValue = value;
                        if (ValueChanged != null) ValueChanged(value);
                    }
                }
            }
            // Repaints so the thumb moves to the clamped BarLeftValue; it also runs on any move
            // that is not a drag.
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;//这个必须有，否则会出现chrash的情况
            //如果不判断左键点击条件，那么，右键或中间滑轮滑动，都会导致控件位置的改变
            if (e.Button == MouseButtons.Left)
            {
                var pt = e.Location;
                BarLeftValue = pt.X;
                // Starts at 0 and is replaced only when the release lands strictly inside the
                // track, so a release at either edge keeps the value set by the clamps.
                int m = 0;
                //处理左边界  处理游标左边滑块显示不全的情况
                if (BarLeftValue <= this._Span)
                {
                    BarLeftValue = this._Span;//刷新图像时候，游标显示不全情况
                    // A release at the left edge reports BarMinValue through the minimum branch
                    // below. A release at the right edge reports BarMaxValue through the
                    // maximum branch below.
                    m = BarMinValue;
                }
                //处理右边界  处理游标右边滑块显示不全的情况
                if (BarLeftValue >= ClientSize.Width - _Span - 4)
                {
                    BarLeftValue = ClientSize.Width - _Span - 4;
                    m = BarMaxValue;
                }
                //这里还需要改变游标的宽度值，就比如这里赋值宽度为200，但是传进去我的控件显示之后，宽度为50
                //控件Max值为200，而控件的Width值为50(默认)，这个极值之间相差4倍
                if (BarLeftValue > _Span)//游标大于左边保留的范围
                {
                    //游标最大值的范围-右边滑块的范围
                    if (BarLeftValue < ClientSize.Width - _Span - 4)
                    {
                        // Here the divisor is ClientSize.Width - 2 * _Span: with Width 50 and
                        // range 0..100, x 25 gives (24 * 100) / 48 = 50 and x 44 gives 4300 / 48 =
                        // 89, while x 45 or more hits the right clamp and reports 100.
                        m = ((BarLeftValue - this._Span) * (BarMaxValue - BarMinValue)) / (ClientSize.Width - 2 * this._Span) + BarMinValue;//游标代表的Bar值
                    }
                }
                if (m <= BarMinValue) //值小于等于最小值
                {
                    PlayValue = m = BarMinValue;                   
                    if (ValueChanged != null) ValueChanged(m);
                    return;
                }
                if (m >= BarMaxValue) //值大于等于最大值
                {
                    PlayValue = m = BarMaxValue;                    
                    if (ValueChanged != null) ValueChanged(m);
                    return;
                }                
                //否则值为游标代表的Bar值
                PlayValue = m;                
                if (ValueChanged != null) ValueChanged(m);
            }
            // Runs for any non-left release as well, so a right or middle release repaints without
            // moving the thumb.
            Invalidate();
        }
       
        //判断点是否在矩形范围内
        static bool IsPointInRect(Point pt, Rectangle rect)
        {
            // Edges are excluded: a point lying exactly on Left, Right, Top or Bottom returns
            // false.
            if (pt.X > rect.Left && pt.X < rect.Right && pt.Y > rect.Top && pt.Y < rect.Bottom)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

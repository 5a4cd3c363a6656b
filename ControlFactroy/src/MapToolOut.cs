/*
 * Shows a fixed 30×59 panel that paints one of three arrow images: normal, hover or pressed,
 * depending on where the mouse is. Each mouse handler swaps `_Toolbar` to the matching image and
 * invalidates, and `OnPaint` then draws whichever image is current. On mouse up, if anything has
 * subscribed to `OnVisibleMapTool`, the panel hides itself and raises that event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// 地图工具面板
    /// </summary>
    public class MapToolOut : Panel
    {
        /// <summary>
        /// 显示主工具条事件 bug number:2048
        /// </summary>
        public event Action OnVisibleMapTool;

        private Image _Toolbar;


        /// <summary>
        /// 地图工具面板构造函数
        /// </summary>
        public MapToolOut()
        {
            this.SetStyle(ControlStyles.UserPaint |
                   ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.EnableNotifyMessage |
                   ControlStyles.OptimizedDoubleBuffer, true);
            // Equal minimum and maximum sizes fix the control at 30×59, which matches the fixed
            // rectangle the image is drawn into.
            this.MinimumSize = new Size(30, 59);
            this.MaximumSize = new Size(30, 59);
            // Starts hidden, and after a click that has subscribers it hides itself again.
            this.Visible = false;
            _Toolbar = Resource.ToolBarArrowR;
            LanguageChange();
        }

        public void LanguageChange()
        {
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }

        private void DrawBackImage(Graphics g)
        {
            // Composes into an off-screen bitmap the size of the control and copies it to the
            // screen in one call; the bitmap and its graphics are created and disposed on every
            // paint.
            Bitmap _Caches = new Bitmap(this.Width, this.Height);
            Graphics _Graphics = Graphics.FromImage(_Caches);

            _Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            _Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            _Graphics.DrawImage(_Toolbar, new Rectangle(0, 0, 30, 59));
            g.DrawImage(_Caches, 0, 0);
            _Graphics.Dispose();
            _Caches.Dispose();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The pressed image stays until mouse up or mouse leave replaces it.
            _Toolbar = Resource.ToolBarArrowR_down;
            this.Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Without a subscriber, a click only resets the image and the panel stays visible.
            if (OnVisibleMapTool != null)
            {
                this.Visible = false;
                OnVisibleMapTool();
            }
            // Resets to the normal image rather than the hover one, even if the pointer is still
            // over the control.
            _Toolbar = Resource.ToolBarArrowR;
            this.Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _Toolbar = Resource.ToolBarArrowR_on;
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _Toolbar = Resource.ToolBarArrowR;
            this.Invalidate();
        }
    }
}

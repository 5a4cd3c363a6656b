using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Panel with rounded corners: its region is cut to a rounded rectangle. _ShowTop and
    /// _ShowBottom other than 0 keep the top or bottom edge square (the corners there are shown
    /// in full), so panels stacked on each other join without a gap.
    /// </summary>
    public class MyRoundPanl : PanelUserPaint
    {
        private const int Radius = 8;
        private int _showTop = 0;
        private int _showBottom = 0;

        public MyRoundPanl()
        {
        }

        public MyRoundPanl(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public int _ShowTop
        {
            get { return _showTop; }
            set { _showTop = value; SetRoundRegion(); }
        }

        public int _ShowBottom
        {
            get { return _showBottom; }
            set { _showBottom = value; SetRoundRegion(); }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            SetRoundRegion();
        }

        private void SetRoundRegion()
        {
            if (Width <= Radius || Height <= Radius)
            {
                return;
            }
            GraphicsPath path = DrawHelper.DrawRoundRect(0, 0, Width, Height, Radius);
            if (_showTop != 0)
            {
                path.AddRectangle(new Rectangle(0, 0, Width, Height / 2));
            }
            if (_showBottom != 0)
            {
                path.AddRectangle(new Rectangle(0, Height / 2, Width, Height - Height / 2));
            }
            path.FillMode = FillMode.Winding;
            Region = new Region(path);
        }
    }
}

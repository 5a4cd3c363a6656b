using System.Drawing;
using System.Windows.Forms;

namespace DispatchPlugin
{
    /// <summary>
    /// A call panel docked in the dispatch view (UCDispatchMain). A left press that the panel
    /// passes to this base (its title strip) drags the panel; on release the view docks it at
    /// the place it was dropped.
    /// </summary>
    public class DockControl : Control
    {
        private bool _bDrag = false;
        //鼠标点下时距离控件左上角的偏移，移动时保持不变
        private Point _offsetPtDif = new Point();

        /// <summary>
        /// Draws the panel onto a parent's surface with its top-left corner at rc.
        /// </summary>
        public virtual void DrawBackImage(Graphics g, Rectangle rc)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && Parent is UCDispatchMain)
            {
                _bDrag = true;
                _offsetPtDif = e.Location;
                BringToFront();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_bDrag)
            {
                Location = new Point(Left + e.X - _offsetPtDif.X, Top + e.Y - _offsetPtDif.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_bDrag)
            {
                _bDrag = false;
                UCDispatchMain dispatchMain = Parent as UCDispatchMain;
                if (dispatchMain != null)
                {
                    dispatchMain.DockPanel(this);
                }
            }
        }
    }
}

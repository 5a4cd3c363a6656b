using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Panel that paints itself through a double buffer, so its background image and colour do
    /// not flicker when it is resized or its children change.
    /// </summary>
    public class PanelUserPaint : Panel
    {
        public PanelUserPaint()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
    }
}

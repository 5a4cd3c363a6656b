using System.Windows.Forms;

namespace ControlFactroy
{
    /// <summary>
    /// Base of the image-drawn panels that sit inside a call panel; the subclass paints
    /// everything in its OnPaint.
    /// </summary>
    public class ImageChildPanel : Panel
    {
        /// <summary>
        /// Whether the owning call panel currently shows this panel; the owner sets it together
        /// with Visible.
        /// </summary>
        public bool _bVisible = true;

        public ImageChildPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}

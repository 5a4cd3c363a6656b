/*
 * A fixed-height (20 px) panel that paints a stretched header background image.
 */
namespace DispatcherClient
{
    using DispatcherClient.Properties;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class MenuPanel : Panel
    {
        public MenuPanel()
        {
            this.Height = 20;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;//得到Graphics对象
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            Image bg = Resources.header_bg;
            if (bg != null)
            {
                // The image is drawn at twice the client width, so a 300 px panel gets a 600 px
                // image with its right half clipped.
                g.DrawImage(bg, 0, 0, this.ClientRectangle.Width * 2, this.ClientRectangle.Height);
            }
        }
    }

}

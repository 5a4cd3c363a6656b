/*
 * A panel that paints itself as a filled band with a dark rule along the top and bottom edges. It
 * draws into an off-screen bitmap and copies that to the screen in one step.
 */
namespace DispatcherClient
{
    using System.Windows.Forms;
    using System.Drawing;
    using DispatcherClient.Properties;

    public class UCActivePanel : Panel
    {
        private Pen _penLine = new Pen(Color.Black);
        public UCActivePanel()
        {   
            // User painting with double buffering, and all painting in WM_PAINT, keeps the
            // background from flickering, since OnPaint draws the whole surface.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
        }   

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }

        private void DrawBackImage(Graphics g)
        {
            try
            {
                // A bitmap matching the panel size. A zero width or height makes this constructor
                // throw, and the empty catch then leaves the panel unpainted.
                Bitmap bitmap = new Bitmap(this.Width, this.Height);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.Clear(ColorTranslator.FromHtml("#737793"));

                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                Color lineBorderColor = ColorTranslator.FromHtml("#1a1d29");

                _penLine.Color = lineBorderColor;
                // The top rule is drawn at y = 0. The bottom rule is drawn at Height - 1 with a 2
                // px pen, so a 20 px high panel puts it on row 19.
                graphics.DrawLine(_penLine, new Point(0, 0), new Point(this.Width, 0));

                _penLine.Width = 2;
                graphics.DrawLine(_penLine, new Point(0, this.Height - 1), new Point(this.Width,this.Height - 1));

                g.DrawImage(bitmap, 0, 0);
                graphics.Dispose();
                bitmap.Dispose();
            }
            catch
            {
            }
        }

        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush textureBrush = new TextureBrush(img))
            {
                textureBrush.TranslateTransform(locationPT.X, locationPT.Y);

                g.FillRectangle(textureBrush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }
    }
}

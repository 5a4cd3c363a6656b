/*
 * A fixed-height panel that paints its own background. It fills a solid colour, tiles a middle
 * image across the width and draws left and right end images on top. Everything is composed in an
 * off-screen bitmap, which is then copied to the screen in one draw call.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LogEventPlugin
{
    public class UCShowDetail : Panel
    {
        #region 构造方法
        public UCShowDetail()
        {
            // User painting with optimized double buffering lets the control draw everything
            // itself in OnPaint with less flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            // 91 leaves a 7-pixel margin above and below the 77-pixel middle strip drawn at y=7 (7
            // + 77 + 7 = 91).
            this.Height = 91;
        }
        #endregion

        #region 窗体绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);            
            DrawBackImage(e.Graphics);            
        }        

        private void DrawBackImage(Graphics g)
        {
            Bitmap bm = new Bitmap(this.Width, this.Height);
            Graphics bmg = Graphics.FromImage(bm);
            bmg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            bmg.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            bmg.Clear(ColorTranslator.FromHtml("#737793"));
            // The strip spans x=12 to Width-12, and the right image starts at Width-12; for a
            // width of 200, the strip covers 12 to 188.
            DrawRectangleImage(Resource.DetailBg_M, new Point(12, 7), this.Width - 24, 77, bmg);
            DrawImage(Resource.DetailBg_L, new Point(7, 7), bmg);
            DrawImage(Resource.DetailBg_R, new Point(this.Width - 12, 7), bmg);
            // The bitmap and its Graphics are disposed only after the finished image has been
            // copied.
            g.DrawImage(bm, 0, 0);
            bmg.Dispose();
            bm.Dispose();
        }

        private void DrawRectangleImage(System.Drawing.Image img, System.Drawing.Point locationPT, 
            int img_width, int img_height,
            System.Drawing.Graphics g)
        {
            using (TextureBrush bgb = new TextureBrush(img))
            {
                // Shifting the texture origin to the rectangle's corner starts the tiling at that
                // corner instead of at the control's origin.
                bgb.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(bgb, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        private void DrawImage(System.Drawing.Image image, System.Drawing.Point location, System.Drawing.Graphics g)
        {
            // Each image is drawn at its own pixel size, with no scaling.
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }
        #endregion
    }
}

/*
 * Draws a fixed 128×110 pixel card for the current call: an icon for the call type, then the
 * callee and caller names, each after a localized title. Each paint renders to an offscreen bitmap
 * first and copies it onto the control in one step. MeasureStringName fits each name into a first
 * line that ends at the panel's right edge after its title, plus a second line of up to 120
 * pixels, shortened with "..." when needed. The properties and ChangeLanguage only store values,
 * so they appear on the next paint.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ControlFactroy;
using System.Drawing;
using ClientConfig;
using System.Drawing.Text;
using BusinessCenter;

namespace DispatchPlugin
{
    public class UCCallInfoPanel : ControlFactroy.ImageChildPanel
    {
        public UCCallInfoPanel()
        {
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            // Min and max sizes equal to the size pin the panel to 128×110, so the 120 pixel text
            // limits below (width minus the 8 pixel left margin) stay valid.
            base.Width = 128;
            base.Height = 110;
            this.MinimumSize = new System.Drawing.Size(128, 110);
            this.MaximumSize = new System.Drawing.Size(128, 110);

            _CalleeTitle = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip5");
            _CallerTitle = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip6");
            _font = AppConfig.GetInstance.LittleFontRegular;
            _fontTitle = AppConfig.GetInstance.LittleFontBold;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawCallShowPanel(e.Graphics);
        }

        private void DrawCallShowPanel(Graphics g)
        {
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(System.Drawing.ColorTranslator.FromHtml("#4e5281"));

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            DrawImage(Resource.log_bg, new Point(0, 0), graphics);

            Image image = GetDrawImageGroup();
            DrawImage(image, new Point(8, 8), graphics);
            graphics.DrawString(_CalleeTitle, _fontTitle, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#00bbe8")), new System.Drawing.PointF(8, 36));

            // The callee title's width is the x offset for both names, so the caller's first line
            // also starts at 8 plus this width.
            SizeF sizeF = graphics.MeasureString(_CalleeTitle, _fontTitle);

            // Room left on the title line for the name; a title 40 pixels wide leaves 80.
            float width = 120 - (float)(sizeF.Width);

            string[] str = MeasureStringName(width, this.CalleeName);

            graphics.DrawString(str[0], _font, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#acb3ea")), new System.Drawing.PointF(8 + sizeF.Width, 36));
            graphics.DrawString(str[1], _font, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#acb3ea")), new System.Drawing.PointF(8, 54));

            // The caller block moves down one 18 pixel row when the callee name needed a second
            // line.
            int height = 54;

            if (!string.IsNullOrEmpty(str[1]))
            {
                height = 72;
            }

            graphics.DrawString(_CallerTitle, _fontTitle, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#7cc576")), new System.Drawing.PointF(8, height));

            str = MeasureStringName(width, this.CallerName);
            graphics.DrawString(str[0], _font, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#acb3ea")), new System.Drawing.PointF(8 + sizeF.Width, height));
            graphics.DrawString(str[1], _font, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#acb3ea")), new System.Drawing.PointF(8, height + 18));

            // The finished bitmap is copied onto the control in one call, then both offscreen
            // objects are released.
            g.DrawImage(bitmap, 0, 0);
            graphics.Dispose();
            bitmap.Dispose();
        }

        private void DrawImage(Image image,Point location,Graphics g)
        {
            g.DrawImage(image, new System.Drawing.Rectangle(location,new Size(image.Width ,image.Height)));
        }

        public CallType CallTypeInfo
        {
            get;
            set;
        }

        public string CalleeName
        {
            get;
            set;
        }

        public string CallerName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns two strings: the part that fits beside the title and the rest, which is empty
        /// when the name fits or is cut to end with "..." under 120 pixels.
        /// </summary>
        private string[] MeasureStringName(float width, string name)
        {
            SizeF sizeF = MeasureWithPanel(name);

            // A name measuring exactly the limit fails this test but comes back whole from the
            // loop below once every prefix fits.
            if (sizeF.Width < width)
            {
                return new string[] { name, string.Empty };
            }

            int index = 0;
            string firstLineName = string.Empty;
            string tempText;

            do
            {
                // Prefixes grow one character at a time until one measures wider than the limit.
                index++;

                if (name.Length < index)
                {
                    return new string[] { name, string.Empty };
                }

                tempText = name.Substring(0, index);
                sizeF = MeasureWithPanel(tempText);

            } while (sizeF.Width <= width);

            // Steps back to the longest prefix that fits; if even the first character is too wide,
            // the first line is empty and the whole name goes to the second line.
            index--;
            firstLineName = name.Substring(0, index);
            name = name.Substring(index);
            sizeF = MeasureWithPanel(name);

            if (sizeF.Width < 120)
            {
                return new string[] { firstLineName, name };
            }

            // Drops one character per pass and re-measures with the ellipsis until the result is
            // under 120 pixels.
            do
            {
                name = name.Remove(name.Length - 1);
                tempText = string.Format("{0}...", name);
                sizeF = MeasureWithPanel(tempText);

            } while (sizeF.Width >= 120);

            return new string[] { firstLineName, tempText };
        }

        private SizeF MeasureWithPanel(string text)
        {
            // Measures with a fresh Graphics from the control and the regular name font, once per
            // prefix tried.
            using (Graphics g = base.CreateGraphics())
            {
                return g.MeasureString(text, _font);
            }
        }

        private Image GetDrawImageGroup()
        {
            Image image = Resource.GroupCall_L;

            // Unlisted call types get the private call icon.
            switch (CallTypeInfo)
            {
                case CallType.Private:
                    image = Resource.PrivateCall_L;
                    break;

                case CallType.Group:
                    image = Resource.GroupCall_L;
                    break;
                case CallType.AllCall:
                    image = Resource.AllCall_L;
                    break;
                case CallType.Monitor:
                    image = Resource.Monitor_L;
                    break;
                default:
                    image = Resource.PrivateCall_L;
                    break;
            }

            return image;
        }

        /// <summary>
        /// Regular font, used to draw and measure the names.
        /// </summary>
        private Font _font;

        private Font _fontTitle;

        private string _CalleeTitle = string.Empty;

        private string _CallerTitle = string.Empty;

        /// <summary>
        /// 修改语言时被调用
        /// </summary>
        public void ChangeLanguage()
        {
            // Reloads titles and fonts only; the panel keeps showing the old text until it is next
            // repainted.
            _CalleeTitle = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip5");
            _CallerTitle = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip6");
            _font = AppConfig.GetInstance.LittleFontRegular;
            _fontTitle = AppConfig.GetInstance.LittleFontBold;
        }
    }
}

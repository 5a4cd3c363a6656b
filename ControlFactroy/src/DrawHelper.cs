/*
 * Static GDI+ helpers: building a rounded-rectangle path, blending two colours by a percentage,
 * and turning a ContentAlignment into a StringFormat with matching horizontal and vertical
 * alignment.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ControlFactroy
{
    internal class DrawHelper
    {
        /// <summary>  
        /// 绘制圆角矩形  
        /// </summary>  
        /// <param name="x"> 左上角X坐标.</param>  
        /// <param name="y"> 左上角Y坐标.</param>  
        /// <param name="width">矩形的宽度</param>  
        /// <param name="height">矩形的高度</param>  
        /// <param name="radius">圆角半径</param>  
        /// <returns></returns>  
        public static GraphicsPath DrawRoundRect(int x, int y, int width, int height, int radius)
        {
            // Adds one arc per corner, clockwise from the top-left, and AddArc joins consecutive
            // arcs with straight sides. radius is the width and height of each arc's bounding
            // square, so with width 100 and radius 10 the top-right arc box starts at x+90.
            GraphicsPath gp = new GraphicsPath();
            //起点坐标及圆弧大小  
            gp.AddArc(x, y, radius, radius, 180, 90);
            gp.AddArc(x + width - radius, y, radius, radius, 270, 90);
            gp.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            gp.AddArc(x, y + height - radius, radius, radius, 90, 90);
            //finish figure  
            gp.CloseAllFigures();
            return gp;
        }

        /// <summary>  
        /// 绘制圆角矩形  
        /// </summary>  
        /// <param name="rect">矩形区域</param>  
        /// <param name="radius">圆角半径</param>  
        /// <returns></returns>  
        public static GraphicsPath DrawRoundRect(Rectangle rect, int radius)
        {
            int x = rect.X;
            int y = rect.Y;
            int width = rect.Width;
            int height = rect.Height;
            // Trims the size before building the path: a Rectangle(0,0,100,30) yields a path
            // spanning x 0..98 and y 0..29.
            return DrawRoundRect(x, y, width - 2, height - 1, radius);
        }

        public static Color GetIntermediateColor(Color c, Color c2, int value)
        {
            // value is a percentage: 0 gives c, 100 gives c2, and each channel moves linearly
            // between them. Red 200 to 100 at value 25 gives 200-100×0.25 = 175, and the cast
            // truncates toward zero.
            float r = value * 1.0f / 100;
            int a = c.A;
            int red = c.R;
            int g = c.G;
            int b = c.B;
            int a2 = c2.A;
            int red2 = c2.R;
            int g2 = c2.G;
            int b2 = c2.B;
            // Abs and the 255 caps keep channels in range when value is outside 0..100. For
            // example, 100 toward 0 at value 150 gives -50, which becomes 50.
            int ca = (int)System.Math.Abs(a - (a - a2) * r);
            int cr = (int)System.Math.Abs(red - (red - red2) * r);
            int cg = (int)System.Math.Abs(g - (g - g2) * r);
            int cb = (int)System.Math.Abs(b - (b - b2) * r);
            if (ca > 255)
                ca = 255;
            if (cr > 255)
                cr = 255;
            if (cg > 255)
                cg = 255;
            if (cb > 255)
                cb = 255;
            return Color.FromArgb(ca, cr, cg, cb);
        }

        /// <summary>
        /// The first switch picks the vertical LineAlignment and the second the horizontal
        /// Alignment, so each of the nine named values sets both. Any other value leaves the
        /// StringFormat defaults. The caller receives a new StringFormat and owns its disposal.
        /// </summary>
        public static StringFormat StringFormatAlignment(ContentAlignment textalign)
        {
            StringFormat format = new StringFormat();
            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }
            switch (textalign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            return format;
        }
    }
}

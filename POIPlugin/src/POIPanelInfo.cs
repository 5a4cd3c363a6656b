/*
 * Adds the drawing layout for one POI list row to a POI record. The icon, name and checkbox
 * positions are recomputed from POIRectangle on each read, so moving the row moves them together,
 * and IsSeleced switches the background colour.
 */
using System.Drawing;
using BusinessCenter;

namespace POIPlugin
{
    public class POIPanelInfo : POIInfo
    {
        private Rectangle _poiRectangle = new Rectangle();
        private Color _poiBackColor = ColorTranslator.FromHtml("#737793");    

        public POIPanelInfo()
        {
            
        }
        /// <summary>
        /// 是否已选中
        /// </summary>
        public bool IsSeleced { get; set; }

        /// <summary>
        /// 点POI的颜色
        /// </summary>
        public Color POIColor { get; set; }

        /// <summary>
        /// 点的默认图片
        /// </summary>
        public Image PointImage { get; set; }

        /// <summary>
        /// POI列表显示的矩形面积 绘制时可直接使用 X= Y=0
        /// </summary>
        public Rectangle POIRectangle
        {
            get 
            {return _poiRectangle; }
            set { _poiRectangle = value; }
        }

        public Color POIBackColor
        {
            get 
            {
                // A selected row gets the highlight colour instead of the stored background.
                if (IsSeleced)
                {
                    return ColorTranslator.FromHtml("#f1bd66");
                }
                return _poiBackColor;
            }
        }

        /// <summary>
        /// 点图片的矩形范围
        /// </summary>
        public Rectangle POIImageRect
        {
            get 
            {
                Rectangle rect = POIRectangle;
                // A 16x16 icon inset 12 from the left and 6 down; a row at (0,0) gives
                // (12,6,16,16).
                return new Rectangle(rect.X + 12, POIRectangle.Y + 6, 16, 16); 
            }
        }

        public Point POINamePoint
        {
            get 
            {
                Rectangle rect = POIRectangle;
                // Text starts at X+30, two pixels past the icon's right edge at X+28.
                return new Point(rect.X + 30, POIRectangle.Y + 6);
            }
        }

        public Rectangle IsShowCheckRect
        {
            get
            {
                Rectangle rect = POIRectangle;
                // X comes from Width alone, so a 200-wide row gives a 20x15 box at X 170.
                return new Rectangle(rect.Width - 30, POIRectangle.Y + 6,20,15); 
            }
        }

    }
}

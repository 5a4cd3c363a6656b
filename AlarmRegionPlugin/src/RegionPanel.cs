/*
 * Holds the display state of one region entry in a list: its identity, its visibility and
 * selection flags, its color, and an outer rectangle. Derived properties compute the layout of the
 * color swatch, the name text and the show check box from that rectangle. The background uses a
 * fixed highlight color while IsSeleced is true, and the stored default otherwise.
 */
using System.Drawing;

namespace AlarmRegionPlugin
{
    public class RegionPanel
    {
        private Rectangle _regionRectangle = new Rectangle();
        private Color _regionBackColor = ColorTranslator.FromHtml("#737793");

        public RegionPanel()
        {

        }
        public string RegionGUID
        {
            get;
            set;
        }

        public string RegionName
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public bool IsShow
        {
            get;
            set;
        }

        public bool IsSeleced
        {
            get;
            set;
        }

        public Color RegionColor
        {
            get;
            set;
        }

        public Rectangle RegionRectangle
        {
            get
            {
                return _regionRectangle;
            }
            set
            {
                _regionRectangle = value;
            }
        }

        public Color RegionBackColor
        {
            get
            {
                if (IsSeleced)
                {
                    return ColorTranslator.FromHtml("#f1bd66");
                }
                return _regionBackColor;
            }
        }

        /// <summary>
        /// Example: for an outer rectangle of (10, 40, 200, 28), the swatch is (22, 46, 16, 16) and
        /// the name is drawn at (40, 46).
        /// </summary>
        public Rectangle RegionColorRect
        {
            get
            {
                Rectangle outerRect = RegionRectangle;
                return new Rectangle(outerRect.X + 12, RegionRectangle.Y + 6, 16, 16);
            }
        }

        public Point RegionNamePoint
        {
            get
            {
                Rectangle outerRect = RegionRectangle;
                return new Point(outerRect.X + 30, RegionRectangle.Y + 6);
            }
        }

        /// <summary>
        /// X is measured from Width alone, not offset by X. For the rectangle (10, 40, 200, 28),
        /// the check box is at (170, 46), 20 by 15.
        /// </summary>
        public Rectangle IsShowCheckRect
        {
            get
            {
                Rectangle outerRect = RegionRectangle;
                return new Rectangle(outerRect.Width - 30, RegionRectangle.Y + 6, 20, 15);
            }
        }

    }
}

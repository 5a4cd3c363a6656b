using System.Drawing;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// A marker on the map: an icon with a label at a coordinate (longitude, latitude).
    /// </summary>
    public class OverlayItem
    {
        /// <summary>
        /// 标注点编号
        /// </summary>
        public string MarterCode { get; set; }

        /// <summary>
        /// 标注点名称
        /// </summary>
        public string MarkerName { get; set; }

        /// <summary>
        /// 显示的名称（截短）
        /// </summary>
        public string MarterShortName { get; set; }

        /// <summary>
        /// 经纬度
        /// </summary>
        public PointF Coord { get; set; }

        /// <summary>
        /// 标注图片
        /// </summary>
        public Image MarterImage { get; set; }

        /// <summary>
        /// The image size; the image's bottom centre sits on the coordinate.
        /// </summary>
        public Point Offset { get; set; }

        /// <summary>
        /// The colour drawn transparent in the image.
        /// </summary>
        public Color Transparent { get; set; }
    }
}

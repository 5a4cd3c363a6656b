/*
 * Holds one arrow marker for a line: the integer Point where it sits and the Image drawn there.
 * Both are set by the constructor and can be replaced through the properties.
 */
using System.Drawing;
/*************************************************************
定义箭头信息类
***************************************************************/ 
namespace OpenStreetMapPlugin
{
    /// <summary>
    /// 线上的箭头
    /// </summary>
    public class lineArrow
    {
        /// <summary>
        /// 箭头点
        /// </summary>
        private Point _arrowPoint;
        /// <summary>
        /// 箭头图片
        /// </summary>
        private Image _arrowImage;
        /// <summary>
        /// 箭头类构造
        /// </summary>
        /// <param name="point"></param>
        /// <param name="arrowImage"></param>
        public lineArrow(Point point,Image arrowImage)
        {
            this._arrowPoint = point;
            // Keeps the caller's Image reference as given; nothing here disposes it, so the caller
            // remains responsible for its lifetime.
            this._arrowImage = arrowImage;
        }
        /// <summary>
        /// 箭头点
        /// </summary>
        public Point ArrowPoint
        {
            get
            {
                return _arrowPoint;
            }
            set
            {
                _arrowPoint = value;
            }


        }
        /// <summary>
        /// 箭头图
        /// </summary>
        public Image ArrowImage
        {
            get
            {
                return _arrowImage;
            }
            set
            {
                _arrowImage = value;
            }


        }

    }
}

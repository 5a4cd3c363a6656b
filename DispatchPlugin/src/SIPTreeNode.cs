/*
 * Holds the display state of one SIP line: its ID, name, selection flag, status and the rectangle
 * it is drawn in. Setting LineStatus also swaps the status image. The icon and text positions are
 * derived from the rectangle's top-left corner, so a painter only needs to set DrawRectangle.
 */
using System.Drawing;

namespace DispatchPlugin
{
    public class SIPTreeNode
    {
        private Rectangle _drawRectangle = new Rectangle();
        /// <summary>
        /// Starts with the free image to match the default status of 0.
        /// </summary>
        private Image _lineStatusImage = Resource.line_free;
        private int _lineStatus;

        #region 构造函数
        public SIPTreeNode()
        {
        }
        #endregion

        #region 线编号
        public string LineID
        {
            get;
            set;
        }
        #endregion

        #region 线名称
        public string LineName
        {
            get;
            set;
        }
        #endregion 

        #region 是否选中
        public bool IsSeleced
        {
            get;
            set;
        }
        #endregion

        #region 绘制矩形
        /// <summary>
        /// 绘制矩形
        /// </summary>
        public Rectangle DrawRectangle
        {
            get
            {
                return _drawRectangle;
            }
            set
            {
                _drawRectangle = value;
            }
        }
        #endregion

        #region 线路状态图片
        /// <summary>
        /// 线路状态图片
        /// </summary>
        public Image LineStatusImage
        {
            get
            {
                return _lineStatusImage;
            }
        }
        #endregion

        #region 线路状态
        /// <summary>
        /// 线路状态
        /// </summary>
        public int LineStatus
        {
            get
            {
                return _lineStatus;
            }
            set
            {
                // Only 0 counts as free; any other value, including a negative one, shows the busy
                // image.
                if (value == 0)
                {
                    _lineStatusImage = Resource.line_free;
                }
                else
                {
                    _lineStatusImage = Resource.line_busy;
                }
                _lineStatus = value;
            }
        }
        #endregion

        #region 绘制图标位置
        public Point DrawImageLocation
        {
            get
            {
                int locationX = _drawRectangle.X;
                int locationY = _drawRectangle.Y;

                // The icon is inset 5 pixels on each axis, so a rectangle at (5, 40) puts it at
                // (10, 45).
                Point pt = new Point(locationX + 5, locationY + 5);
                return pt;
            }
        }
        #endregion

        #region 绘制文字位置
        public Point DrawTextLocation
        {
            get
            {
                int locationX = _drawRectangle.X;
                int locationY = _drawRectangle.Y;

                // The text starts 20 pixels to the right, clear of the icon, and 2 pixels down, so
                // (5, 40) gives (25, 42).
                Point pt = new Point(locationX + 20, locationY + 2);
                return pt;
            }
        }
        #endregion
    }
}

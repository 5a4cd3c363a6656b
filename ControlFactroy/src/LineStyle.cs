/*
 * Holds the display settings of one line as three strings: color, width and name. The
 * parameterless constructor keeps the field defaults, and the three-argument constructor
 * overwrites all three fields with the values it is given.
 */
using System.Drawing;

namespace ControlFactroy
{
    public class LineStyle
    {
        /// <summary>
        /// 线段颜色
        /// </summary>
        public string LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
            }
        }

        /// <summary>
        /// 线段宽度
        /// </summary>
        public string LineWidth
        {
            set
            {
                _lineWidth = value;
            }
            get
            {
                return _lineWidth;
            }
        }

        /// <summary>
        /// 线段名称
        /// </summary>
        public string LineName
        {
            set
            {
                _lineName = value;
            }
            get
            {
                return _lineName;
            }
        }

        /// <summary>
        /// The default color is Color.Red converted by ColorTranslator.ToHtml, so the color is
        /// stored as an HTML color string, not as a Color value.
        /// </summary>
        private string _lineColor = ColorTranslator.ToHtml(Color.Red);
        /// <summary>
        /// The width is stored as text rather than a number, and no parsing or range check happens
        /// in this class.
        /// </summary>
        private string _lineWidth = "2";
        private string _lineName = string.Empty;

        public LineStyle()
        { 
        
        }

        public LineStyle(string lineName, string lineColor, string lineWidth)
        { 
            _lineName = lineName;
            _lineWidth = lineWidth;
            _lineColor = lineColor;
        }
    }
}

/*
 * Describes a named line style with public settable string properties, defaulting to red, width 2
 * and an empty name. The parameterless constructor lets XmlSerializer build it for the kml
 * AddLineStyle list.
 */
using System.Xml.Serialization;
using System.Drawing;
namespace HistoryTrackPlugin
{
    public class LineStyle
    {
        /// <summary>
        /// Stored as an HTML color string, unlike the eight-digit hex text kml writes into its
        /// pLineStyle Style.
        /// </summary>
        private string _lineColor = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Red);

        public string LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }
        private string _lineWidth = "2";

        public string LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }

        private string _lineName = string.Empty;

        public string LineName
        {
            get { return _lineName; }
            set { _lineName = value; }
        }

        public LineStyle(){}

        /// <summary>
        /// Arguments come in name, color, width order and are stored as given, without checks.
        /// </summary>
        public LineStyle(string lineName, string lineColor, string lineWidth)
        {
            _lineName = lineName;
            _lineWidth = lineWidth;
            _lineColor = lineColor;
        }

    }
}

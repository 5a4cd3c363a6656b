// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the plug-in draws it at.
using System.Drawing;

namespace LogEventPlugin
{
    /// <summary>
    /// The images of the event log panel, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap DetailBg_L { get { return new Bitmap(5, 77); } }
        internal static Bitmap DetailBg_M { get { return new Bitmap(4, 77); } }
        internal static Bitmap DetailBg_R { get { return new Bitmap(5, 77); } }
        internal static Bitmap checkbox3 { get { return new Bitmap(19, 19); } }
        internal static Bitmap checkbox3_down { get { return new Bitmap(19, 19); } }
        internal static Bitmap checkbox3_on { get { return new Bitmap(19, 19); } }
        internal static Bitmap checkbox3_selected { get { return new Bitmap(19, 19); } }
        internal static Bitmap checkbox3_selected_down { get { return new Bitmap(19, 19); } }
        internal static Bitmap checkbox3_selected_on { get { return new Bitmap(19, 19); } }
        internal static Bitmap clear { get { return new Bitmap(29, 30); } }
        internal static Bitmap clear_down { get { return new Bitmap(29, 30); } }
        internal static Bitmap clear_on { get { return new Bitmap(29, 30); } }
        internal static Bitmap log_arrow_down { get { return new Bitmap(26, 18); } }
        internal static Bitmap log_arrow_down_on { get { return new Bitmap(26, 18); } }
        internal static Bitmap log_arrow_up { get { return new Bitmap(26, 18); } }
        internal static Bitmap log_arrow_up_on { get { return new Bitmap(26, 18); } }
        internal static Bitmap radiobtn1 { get { return new Bitmap(13, 13); } }
        internal static Bitmap radiobtn1_down { get { return new Bitmap(13, 13); } }
        internal static Bitmap radiobtn1_on { get { return new Bitmap(13, 13); } }
        internal static Bitmap radiobtn1_selected { get { return new Bitmap(13, 13); } }
        internal static Bitmap radiobtn1_selected_down { get { return new Bitmap(13, 13); } }
        internal static Bitmap radiobtn1_selected_on { get { return new Bitmap(13, 13); } }
    }
}

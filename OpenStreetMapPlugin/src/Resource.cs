using System.Drawing;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// The images of the map bar: the direction pad with its four arrows, the zoom buttons and the
    /// zoom scroll bar. Blank placeholders of the sizes the bar draws them at.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap Map_move { get { return new Bitmap(56, 56); } }
        internal static Bitmap Map_move_up { get { return new Bitmap(12, 8); } }
        internal static Bitmap Map_move_up_press { get { return new Bitmap(12, 8); } }
        internal static Bitmap Map_move_down { get { return new Bitmap(12, 8); } }
        internal static Bitmap Map_move_down_press { get { return new Bitmap(12, 8); } }
        internal static Bitmap Map_move_left { get { return new Bitmap(8, 12); } }
        internal static Bitmap Map_move_left_press { get { return new Bitmap(8, 12); } }
        internal static Bitmap Map_move_right { get { return new Bitmap(8, 12); } }
        internal static Bitmap Map_move_right_press { get { return new Bitmap(8, 12); } }
        internal static Bitmap Map_zoomin { get { return new Bitmap(22, 22); } }
        internal static Bitmap Map_zoomin_press { get { return new Bitmap(22, 22); } }
        internal static Bitmap Map_zoomout { get { return new Bitmap(22, 22); } }
        internal static Bitmap Map_zoomout_press { get { return new Bitmap(22, 22); } }
        internal static Bitmap Map_ScrollBar { get { return new Bitmap(22, 14); } }
        internal static Bitmap Map_ScrollBar_press { get { return new Bitmap(22, 14); } }
        internal static Bitmap Map_ScrollBar_bg { get { return new Bitmap(22, 10); } }
    }
}

// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the plug-in draws it at (the tab's pop-up image a blank icon).
using System.Drawing;

namespace GPSPlugin
{
    /// <summary>
    /// The images of the GPS plug-in, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap GPSmonitor { get { return new Bitmap(48, 48); } }
        internal static Bitmap GPSmonitor_on { get { return new Bitmap(48, 48); } }
        internal static Bitmap GPSmonitor_select { get { return new Bitmap(48, 48); } }
        internal static Icon GPS_all { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }
        internal static Bitmap Px2 { get { return new Bitmap(2, 2); } }
    }
}

// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the plug-in draws it at (the tab's pop-up image a blank icon).
using System.Drawing;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// The images of the history track plug-in, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap HistoryTrack { get { return new Bitmap(48, 48); } }
        internal static Bitmap HistoryTrack_on { get { return new Bitmap(48, 48); } }
        internal static Bitmap HistoryTrack_select { get { return new Bitmap(48, 48); } }
        internal static Icon HistoryTrack_all { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }
        internal static Bitmap SpeedAdjust_bg { get { return new Bitmap(185, 20); } }
        internal static Bitmap SpeedAdjust_slider { get { return new Bitmap(32, 22); } }
    }
}

// Blank placeholder images: no art ships with the code; each has the size the code reads or draws.
using System.Drawing;

namespace DispatcherClient.Properties
{
    /// <summary>
    /// The images of the main window, the login and password forms, the sound strip and the
    /// emergency bar, as blank bitmaps of a plausible size.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Every property here builds a new bitmap on each read, so two reads never return the same
        /// object, and the caller owns what it gets. The two 32-pixel-high backgrounds differ only
        /// in width, 1 and 8.
        /// </summary>
        internal static Bitmap bg_LR { get { return new Bitmap(1, 32); } }
        internal static Bitmap bg_M { get { return new Bitmap(8, 32); } }
        /// <summary>
        /// The four btn1 images share 86 by 40, so swapping one state for another keeps the
        /// button's drawn size.
        /// </summary>
        internal static Bitmap btn1 { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_disable { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_down { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_on { get { return new Bitmap(86, 40); } }
        /// <summary>
        /// The three Close images share 18 by 18, so a state change does not shift the button.
        /// </summary>
        internal static Bitmap Close { get { return new Bitmap(18, 18); } }
        internal static Bitmap Close_down { get { return new Bitmap(18, 18); } }
        internal static Bitmap Close_on { get { return new Bitmap(18, 18); } }
        /// <summary>
        /// The three done images share 74 by 29.
        /// </summary>
        internal static Bitmap done { get { return new Bitmap(74, 29); } }
        internal static Bitmap done_down { get { return new Bitmap(74, 29); } }
        internal static Bitmap done_on { get { return new Bitmap(74, 29); } }
        /// <summary>
        /// The emergency image is 33 by 28, which is shorter than the 48-pixel bar pieces below, so
        /// it fits inside the bar.
        /// </summary>
        internal static Bitmap emergency { get { return new Bitmap(33, 28); } }
        /// <summary>
        /// The three emergency_bg pieces share a height of 48; the two ends are 5 wide and the
        /// middle is 29.
        /// </summary>
        internal static Bitmap emergency_bg_L { get { return new Bitmap(5, 48); } }
        internal static Bitmap emergency_bg_M { get { return new Bitmap(29, 48); } }
        internal static Bitmap emergency_bg_R { get { return new Bitmap(5, 48); } }
        internal static Bitmap header_bg { get { return new Bitmap(8, 20); } }
        internal static Bitmap L { get { return new Bitmap(20, 20); } }
        /// <summary>
        /// All six mic images share 15 by 21, so any state can replace another in the same spot.
        /// </summary>
        internal static Bitmap mic { get { return new Bitmap(15, 21); } }
        internal static Bitmap mic_down { get { return new Bitmap(15, 21); } }
        internal static Bitmap mic_off { get { return new Bitmap(15, 21); } }
        internal static Bitmap mic_off_down { get { return new Bitmap(15, 21); } }
        internal static Bitmap mic_off_on { get { return new Bitmap(15, 21); } }
        internal static Bitmap mic_on { get { return new Bitmap(15, 21); } }
        /// <summary>
        /// All six mute images share 73 by 23, including the select variants.
        /// </summary>
        internal static Bitmap mute { get { return new Bitmap(73, 23); } }
        internal static Bitmap mute_down { get { return new Bitmap(73, 23); } }
        internal static Bitmap mute_on { get { return new Bitmap(73, 23); } }
        internal static Bitmap mute_select { get { return new Bitmap(73, 23); } }
        internal static Bitmap mute_select_down { get { return new Bitmap(73, 23); } }
        internal static Bitmap mute_select_on { get { return new Bitmap(73, 23); } }
        internal static Bitmap R { get { return new Bitmap(20, 20); } }
        internal static Bitmap Selected { get { return new Bitmap(16, 16); } }
        /// <summary>
        /// All six speaker images share 25 by 19.
        /// </summary>
        internal static Bitmap speaker { get { return new Bitmap(25, 19); } }
        internal static Bitmap speaker_down { get { return new Bitmap(25, 19); } }
        internal static Bitmap speaker_off { get { return new Bitmap(25, 19); } }
        internal static Bitmap speaker_off_down { get { return new Bitmap(25, 19); } }
        internal static Bitmap speaker_off_on { get { return new Bitmap(25, 19); } }
        internal static Bitmap speaker_on { get { return new Bitmap(25, 19); } }
        /// <summary>
        /// This shares header_bg's width of 8 but is 28 high instead of 20.
        /// </summary>
        internal static Bitmap WindowsHeaderM { get { return new Bitmap(8, 28); } }
    }
}

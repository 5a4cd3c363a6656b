// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the plug-in draws it at (the tab's pop-up image a blank icon).
using System.Drawing;

namespace ReportingPlugin
{
    /// <summary>
    /// The images of the reporting plug-in, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// The suffixed variants share the base image's 48 by 48 size. Because every read builds a
        /// new Bitmap, two reads of the same property give two distinct objects that never compare
        /// equal by reference.
        /// </summary>
        internal static Bitmap report { get { return new Bitmap(48, 48); } }
        internal static Bitmap report_on { get { return new Bitmap(48, 48); } }
        internal static Bitmap report_select { get { return new Bitmap(48, 48); } }
        /// <summary>
        /// The icon is made from the handle that GetHicon creates for a new 32 by 32 bitmap, so
        /// every read also creates a new icon handle.
        /// </summary>
        internal static Icon Report_all { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }

        /// <summary>
        /// The search button's base image and its disable, down and on variants are all 231 by 58,
        /// so switching between states keeps one size.
        /// </summary>
        internal static Bitmap BtnSearch { get { return new Bitmap(231, 58); } }
        internal static Bitmap BtnSearch_disable { get { return new Bitmap(231, 58); } }
        internal static Bitmap BtnSearch_down { get { return new Bitmap(231, 58); } }
        internal static Bitmap BtnSearch_on { get { return new Bitmap(231, 58); } }
        /// <summary>
        /// The search label has its own size, 249 by 33, and has no state variants.
        /// </summary>
        internal static Bitmap Search_Lable { get { return new Bitmap(249, 33); } }

        /// <summary>
        /// The paging buttons first, forward, next and last each come as a base image plus disable,
        /// down and on variants, all 31 by 30.
        /// </summary>
        internal static Bitmap first { get { return new Bitmap(31, 30); } }
        internal static Bitmap first_disable { get { return new Bitmap(31, 30); } }
        internal static Bitmap first_down { get { return new Bitmap(31, 30); } }
        internal static Bitmap first_on { get { return new Bitmap(31, 30); } }
        internal static Bitmap forward { get { return new Bitmap(31, 30); } }
        internal static Bitmap forward_disable { get { return new Bitmap(31, 30); } }
        internal static Bitmap forward_down { get { return new Bitmap(31, 30); } }
        internal static Bitmap forward_on { get { return new Bitmap(31, 30); } }
        internal static Bitmap next { get { return new Bitmap(31, 30); } }
        internal static Bitmap next_disable { get { return new Bitmap(31, 30); } }
        internal static Bitmap next_down { get { return new Bitmap(31, 30); } }
        internal static Bitmap next_on { get { return new Bitmap(31, 30); } }
        internal static Bitmap last { get { return new Bitmap(31, 30); } }
        internal static Bitmap last_disable { get { return new Bitmap(31, 30); } }
        internal static Bitmap last_down { get { return new Bitmap(31, 30); } }
        internal static Bitmap last_on { get { return new Bitmap(31, 30); } }
        /// <summary>
        /// TurnTo has the same four states, but its images are narrower, 25 by 30.
        /// </summary>
        internal static Bitmap TurnTo { get { return new Bitmap(25, 30); } }
        internal static Bitmap TurnTo_disable { get { return new Bitmap(25, 30); } }
        internal static Bitmap TurnTo_down { get { return new Bitmap(25, 30); } }
        internal static Bitmap TurnTo_on { get { return new Bitmap(25, 30); } }
        /// <summary>
        /// Export is 93 by 40 and its "more" part is 29 by 40, and each has only a disable variant,
        /// with no down or on image.
        /// </summary>
        internal static Bitmap export { get { return new Bitmap(93, 40); } }
        internal static Bitmap export_disable { get { return new Bitmap(93, 40); } }
        internal static Bitmap export_more { get { return new Bitmap(29, 40); } }
        internal static Bitmap export_more_disable { get { return new Bitmap(29, 40); } }

        /// <summary>
        /// The playback strip is 761 by 57, while play and pause are each 57 by 26 with down and on
        /// variants but no disable one.
        /// </summary>
        internal static Bitmap replay_bg { get { return new Bitmap(761, 57); } }
        internal static Bitmap play { get { return new Bitmap(57, 26); } }
        internal static Bitmap play_down { get { return new Bitmap(57, 26); } }
        internal static Bitmap play_on { get { return new Bitmap(57, 26); } }
        internal static Bitmap pause { get { return new Bitmap(57, 26); } }
        internal static Bitmap pause_down { get { return new Bitmap(57, 26); } }
        internal static Bitmap pause_on { get { return new Bitmap(57, 26); } }
        /// <summary>
        /// Volume and mute share 14 by 14, and the call-type images below are all 24 by 24.
        /// </summary>
        internal static Bitmap volume { get { return new Bitmap(14, 14); } }
        internal static Bitmap mute { get { return new Bitmap(14, 14); } }
        internal static Bitmap AllCall { get { return new Bitmap(24, 24); } }
        internal static Bitmap GroupCall { get { return new Bitmap(24, 24); } }
        internal static Bitmap PrivateCall { get { return new Bitmap(24, 24); } }
        internal static Bitmap SIP { get { return new Bitmap(24, 24); } }
        internal static Bitmap intercom { get { return new Bitmap(24, 24); } }
    }
}

// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the settings page draws it at.
using System.Drawing;

namespace AdminSetPlugin
{
    /// <summary>
    /// The images of the settings plug-in, as blank placeholders. Each call returns a new one.
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// Every getter constructs a new Bitmap on each read. Two reads of the same property are
        /// different objects, so comparing images by reference never matches.
        /// </summary>
        internal static Bitmap configuration { get { return new Bitmap(48, 48); } }
        internal static Bitmap configuration_on { get { return new Bitmap(48, 48); } }
        internal static Bitmap configuration_select { get { return new Bitmap(48, 48); } }
        /// <summary>
        /// The size of the Modify button's image. ModifyFollowsList assigns btn1 or btn1_disable on
        /// every call, each time handing the button a newly created bitmap.
        /// </summary>
        internal static Bitmap btn1 { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_disable { get { return new Bitmap(86, 40); } }
        /// <summary>
        /// The add and delete buttons each have normal, _down and _on images of one size.
        /// </summary>
        internal static Bitmap btn_add { get { return new Bitmap(20, 20); } }
        internal static Bitmap btn_add_down { get { return new Bitmap(20, 20); } }
        internal static Bitmap btn_add_on { get { return new Bitmap(20, 20); } }
        internal static Bitmap btn_delete { get { return new Bitmap(20, 20); } }
        internal static Bitmap btn_delete_down { get { return new Bitmap(20, 20); } }
        internal static Bitmap btn_delete_on { get { return new Bitmap(20, 20); } }
        /// <summary>
        /// Four images of one size for the send-test-message button, including a disabled one.
        /// </summary>
        internal static Bitmap btn_sendtestmsg { get { return new Bitmap(163, 30); } }
        internal static Bitmap btn_sendtestmsg_disable { get { return new Bitmap(163, 30); } }
        internal static Bitmap btn_sendtestmsg_down { get { return new Bitmap(163, 30); } }
        internal static Bitmap btn_sendtestmsg_on { get { return new Bitmap(163, 30); } }
        internal static Bitmap dropdown1 { get { return new Bitmap(20, 24); } }
        internal static Bitmap dropdown1_disable { get { return new Bitmap(20, 24); } }
        /// <summary>
        /// Selected and unselected tab images share one size.
        /// </summary>
        internal static Bitmap tab_select { get { return new Bitmap(179, 31); } }
        internal static Bitmap tab_unselect { get { return new Bitmap(179, 31); } }
        /// <summary>
        /// Each settings page has a 24 by 24 image and a _select variant of the same size.
        /// </summary>
        internal static Bitmap AudioLink { get { return new Bitmap(24, 24); } }
        internal static Bitmap AudioLink_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap DSManagement { get { return new Bitmap(24, 24); } }
        internal static Bitmap DSManagement_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap DevicesManagement { get { return new Bitmap(24, 24); } }
        internal static Bitmap DevicesManagement_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap EmailGateway { get { return new Bitmap(24, 24); } }
        internal static Bitmap EmailGateway_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap Encrypt { get { return new Bitmap(24, 24); } }
        internal static Bitmap Encrypt_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap GroupManagement { get { return new Bitmap(24, 24); } }
        internal static Bitmap GroupManagement_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap Telemetry { get { return new Bitmap(24, 24); } }
        internal static Bitmap Telemetry_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap TimedMsg { get { return new Bitmap(24, 24); } }
        internal static Bitmap TimedMsg_select { get { return new Bitmap(24, 24); } }
        internal static Bitmap user { get { return new Bitmap(24, 24); } }
        internal static Bitmap user_select { get { return new Bitmap(24, 24); } }
        /// <summary>
        /// Unlike the others this returns an Icon: a new 32 by 32 bitmap is converted to an icon
        /// handle, which Icon.FromHandle wraps.
        /// </summary>
        internal static Icon Cfg_all { get { return Icon.FromHandle(new Bitmap(32, 32).GetHicon()); } }
    }
}

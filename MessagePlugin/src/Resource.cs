// Placeholder art: the plug-in's images ship as no files here, so each one is a blank bitmap of
// the size the plug-in draws it at.
using System.Drawing;

namespace MessagePlugin
{
    /// <summary>
    /// The images of the message plug-in, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap delete { get { return new Bitmap(12, 12); } }
        internal static Bitmap delete_down { get { return new Bitmap(12, 12); } }
        internal static Bitmap delete_on { get { return new Bitmap(12, 12); } }
        internal static Bitmap message { get { return new Bitmap(48, 48); } }
        internal static Bitmap message_on { get { return new Bitmap(48, 48); } }
        internal static Bitmap message_select { get { return new Bitmap(48, 48); } }
        internal static Bitmap SavedMsg { get { return new Bitmap(28, 30); } }
        internal static Bitmap SavedMsg_disable { get { return new Bitmap(28, 30); } }
        internal static Bitmap SavedMsg_down { get { return new Bitmap(28, 30); } }
        internal static Bitmap SavedMsg_on { get { return new Bitmap(28, 30); } }
    }
}

// UCModel names this namespace in its using directives; nothing is read from it.
namespace MessagePlugin.Properties
{
}

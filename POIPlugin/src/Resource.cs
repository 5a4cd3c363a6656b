// Placeholder art: the point page's images ship as no files here, so each one is a blank bitmap
// of the size the page draws it at.
using System.Drawing;

namespace POIPlugin
{
    /// <summary>
    /// The images of the point page and its edit panel, and the icon of each point type (the
    /// edit panel's type list, in type order), as blank placeholders.
    /// </summary>
    internal class Resource
    {
        internal static Bitmap btn1 { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_down { get { return new Bitmap(86, 40); } }
        internal static Bitmap btn1_on { get { return new Bitmap(86, 40); } }
        internal static Bitmap Zone_detailBg { get { return new Bitmap(259, 236); } }
        internal static Bitmap Zone_add { get { return new Bitmap(56, 26); } }
        internal static Bitmap Zone_add_down { get { return new Bitmap(56, 26); } }
        internal static Bitmap Zone_add_on { get { return new Bitmap(56, 26); } }
        internal static Bitmap zone_edit { get { return new Bitmap(56, 26); } }
        internal static Bitmap zone_edit_down { get { return new Bitmap(56, 26); } }
        internal static Bitmap zone_edit_on { get { return new Bitmap(56, 26); } }
        internal static Bitmap Zone_delete { get { return new Bitmap(56, 26); } }
        internal static Bitmap Zone_delete_down { get { return new Bitmap(56, 26); } }
        internal static Bitmap Zone_delete_on { get { return new Bitmap(56, 26); } }
        internal static Bitmap CloseZone { get { return new Bitmap(16, 16); } }
        internal static Bitmap CloseZone_down { get { return new Bitmap(16, 16); } }
        internal static Bitmap CloseZone_on { get { return new Bitmap(16, 16); } }
        internal static Bitmap area_hide { get { return new Bitmap(20, 15); } }
        internal static Bitmap area_show { get { return new Bitmap(20, 15); } }
        internal static Bitmap InterestPoint { get { return new Bitmap(16, 16); } }
        internal static Bitmap WarningPoint { get { return new Bitmap(16, 16); } }
        internal static Bitmap Police { get { return new Bitmap(16, 16); } }
        internal static Bitmap Emergency { get { return new Bitmap(16, 16); } }
        internal static Bitmap FireHouse { get { return new Bitmap(16, 16); } }
        internal static Bitmap School { get { return new Bitmap(16, 16); } }
    }
}

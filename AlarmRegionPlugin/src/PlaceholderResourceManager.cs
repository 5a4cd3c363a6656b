// Placeholder art: the region page's images ship as no files here (there is no .resx), so each one
// Resource reads is a blank bitmap of the size the page draws it at.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AlarmRegionPlugin
{
    /// <summary>
    /// What Resource reads its images from: a new blank bitmap per read, sized by the image's name
    /// (buttons 86x40, backgrounds the size of their control, boxes 13x13, the rest 24x24).
    /// </summary>
    internal class PlaceholderResourceManager : ResourceManager
    {
        public override object GetObject(string name, CultureInfo culture)
        {
            if (name.StartsWith("btn"))
            {
                return new Bitmap(86, 40);
            }
            if (name.StartsWith("checkbox"))
            {
                return new Bitmap(13, 13);
            }
            if (name.StartsWith("area_"))
            {
                return new Bitmap(20, 15);
            }
            if (name == "Zone_detailBg")
            {
                return new Bitmap(259, 236);
            }
            if (name == "rule_bg" || name == "ZoneLable")
            {
                return new Bitmap(259, 30);
            }
            return new Bitmap(24, 24);
        }

        public override object GetObject(string name)
        {
            return this.GetObject(name, null);
        }
    }
}

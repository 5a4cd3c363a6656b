/*
 * Supplies localized column header texts for the CSV record classes, which name it as their
 * resource type. Each static property asks the AdminSetting language module for its key on every
 * read, so no text is cached here. Most properties use their own name as the key.
 */
using System.Resources;

using Calviria.Common.LINQtoCSV;
using ClientConfig;

namespace AdminSetPlugin
{
    /// <summary>
    /// 各种表头显示名称
    /// </summary>
    public class LanguageName
    {
        public static string importColRadioID
        {
            get { return LanguageName.GetLanguageName("importColRadioID"); }
        }

        public static string colRadioName
        {
            get { return LanguageName.GetLanguageName("colRadioName"); }
        }

        public static string importColIcon
        {
            get { return LanguageName.GetLanguageName("importColIcon"); }
        }

        public static string colDescription
        {
            get { return LanguageName.GetLanguageName("colDescription"); }
        }

        public static string importColRRSPeriod
        {
            get { return LanguageName.GetLanguageName("importColRRSPeriod"); }
        }

        public static string GroupIDName
        {
            get { return LanguageName.GetLanguageName("GroupIDName"); }
        }

        public static string importColHasGps
        {
            get { return LanguageName.GetLanguageName("importColHasGps"); }
        }

        public static string importColEnableGps
        {
            get { return LanguageName.GetLanguageName("importColEnableGps"); }
        }

        public static string ColGPSUploadType
        {
            get { return LanguageName.GetLanguageName("ColGPSUploadType"); }
        }

        public static string numGpsInterval
        {
            get { return LanguageName.GetLanguageName("numGpsInterval"); }
        }

        public static string ColDistance
        {
            get { return LanguageName.GetLanguageName("ColDistance"); }
        }

        public static string importColHasTms
        {
            get { return LanguageName.GetLanguageName("importColHasTms"); }
        }

        /// <summary>
        /// Unlike the others, this property reads the key "lblRadioType" rather than its own name.
        /// </summary>
        public static string radioType
        {
            get { return LanguageName.GetLanguageName("lblRadioType"); }
        }

        /// <summary>
        /// 得到语言的显示名称
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLanguageName(string key)
        {
            // Every property here goes through this one lookup, which turns the value from
            // GetPluginLanguage into text with ToString.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }

        /// <summary>
        /// GroupEty refers to this property and colGroupName below; it also uses colDescription
        /// above for its third column.
        /// </summary>
        public static string importColGroupID
        {
            get { return LanguageName.GetLanguageName("importColGroupID"); }
        }

        public static string colGroupName
        {
            get { return LanguageName.GetLanguageName("colGroupName"); }
        }
    }
}

/*
 * Holds one lazily created shared instance, and looks up localized text for the
 * "AlarmRegionPlugin" plugin by key through AppConfig, converting the result with ToString.
 */
using ClientConfig;

namespace AlarmRegionPlugin
{
    public class GlobalAlarmRegion
    {
        private static GlobalAlarmRegion _pAlarmRegion;
        private GlobalAlarmRegion()
        {

        }

        public static GlobalAlarmRegion GetInstance
        {
            get
            {
                if (_pAlarmRegion == null)
                {
                    _pAlarmRegion = new GlobalAlarmRegion();
                }
                return _pAlarmRegion;
            }
        }

        public string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AlarmRegionPlugin", key).ToString();
        }
    }
}

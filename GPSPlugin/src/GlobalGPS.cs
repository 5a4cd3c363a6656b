/*
 * Provides a single GlobalGPS instance, created on the first read of GetInstance, that looks up
 * GPSPlugin language text through AppConfig.
 */
using System.Windows.Forms;
using ControlFactroy;
using ClientConfig;

namespace GPSPlugin
{
    public class GlobalGPS
    {
        private static GlobalGPS _pGlobalGps = null;

        private GlobalGPS()
        { 
        
        }

        public static GlobalGPS GetInstance
        {
            get 
            {
                if (_pGlobalGps == null)
                {
                    _pGlobalGps = new GlobalGPS();
                }
                return _pGlobalGps;
            }
        }

        public string GetLanguageName(string key)
        { 
            // Passes the fixed plugin name "GPSPlugin" together with the caller's key, then turns
            // the result into a string with ToString.
            return AppConfig.GetInstance.GetPluginLanguage("GPSPlugin", key).ToString();
        }
    }
}

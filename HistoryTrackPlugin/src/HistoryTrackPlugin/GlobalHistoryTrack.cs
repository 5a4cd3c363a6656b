/*
 * Shared, lazily created single instance that resolves HistoryTrackPlugin language strings and
 * turns headings and coordinates into localized labels. It also posts named commands to
 * BusinessCenter as PlayGPSTrackingRecord requests. The export classes call ProcessBusinessData
 * with HistoryThrackExportedEnd on completion.
 */
using System;
using ClientConfig;
using BusinessCenter;

namespace HistoryTrackPlugin
{
    public class GlobalHistoryTrack
    {
        private static GlobalHistoryTrack _pGlobalHistroyTrack;

        private GlobalHistoryTrack()
        {
        }

        public static GlobalHistoryTrack GetInstance
        {
            get
            {
                if (_pGlobalHistroyTrack == null)
                {
                    _pGlobalHistroyTrack = new GlobalHistoryTrack();
                }
                return _pGlobalHistroyTrack;
            }
        }


        public String GetLanguageName(String key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("HistoryTrackPlugin", key).ToString();
        }


        /// <summary>
        /// 根据方向获取语言资源
        /// </summary>
        public String GetOrientationName(String orientation)
        {
            try
            {
                // The heading is shifted by 22.5 degrees, negatives are wrapped up by 360, and the
                // result is rounded up to 45-degree sectors, keyed GPS_Orientation0 to 7. For
                // example, 90 gives 67.5/45 = 1.5, ceiling 2. A heading of 10 gives -12.5, wrapped
                // to 347.5, ceiling 8, which becomes 0. Exactly 22.5 gives 0. Anything thrown
                // while converting or looking up returns an empty string.
                double dir = 0;
                dir = ClientConfig.AppConfig.GetInstance.StringToDouble(orientation);
                double tmp = dir - 22.5;
                while (tmp < 0)
                {
                    tmp += 360;
                }
                int value = (int)Math.Ceiling(tmp / 45);
                if (value > 7)
                {
                    value = 0;
                }
                String keyValue = String.Format("GPS_Orientation{0}", value);
                return this.GetLanguageName(keyValue);
            }
            catch
            {
                return String.Empty;
            }
        }

        public String GetLongitudeName(double longitude)
        {
            String rtName = String.Empty;
            // Zero counts as west, just as zero latitude counts as south below. The result reads
            // label:value, so a longitude of 114.3 gives the east label followed by :114.3.
            if (longitude > 0)
            {
                rtName = this.GetLanguageName("GPS_EastLongitude");
            }
            else
            {
                rtName = this.GetLanguageName("GPS_WestLongitude");
            }
            return String.Format("{0}:{1}", rtName, longitude);
        }

        public String GetLatitudeName(double latitude)
        {
            String rtName = String.Empty;
            if (latitude > 0)
            {
                rtName = this.GetLanguageName("GPS_NorthLatitude");
            }
            else
            {
                rtName = this.GetLanguageName("GPS_SouthLatitude");
            }
            return String.Format("{0}:{1}", rtName, latitude);
        }

        /// <summary>
        /// Each call builds a new request tagged with the plugin GUID.
        /// </summary>
        public void ProcessBusinessData(string commandName)
        {
            PlayGPSTrackingRecord historyTrackbusiness = new PlayGPSTrackingRecord();
            historyTrackbusiness.SetCommandGUID(GlobalCommandName.GUID);
            historyTrackbusiness.SetCommandName(commandName);
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(historyTrackbusiness);
        }
    }
}

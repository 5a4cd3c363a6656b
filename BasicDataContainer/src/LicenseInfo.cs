/*
 * Holds, as one shared instance, the licensed server module names and answers feature questions
 * against them. Names are loaded with AppendModule and reset with ClearModule. The constructor
 * fixes a table mapping client plugin names to the server module each needs, plus plugins that
 * need none. IsExistPlugin goes through that table, IsFuntion matches substrings, the Is...
 * properties test exact names, and GetDay counts whole days until ValidDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BasicDataContainer
{
    public class LicenseInfo
    {
        private static LicenseInfo _pLicenseInfo = null;
        List<string> _moduleList = new List<string>();//内存中的模块信息    
        /// <summary>
        /// Two client plugins can share one server module. ReportingPlugin and HistoryTrackPlugin
        /// both need CReportQueryServicePlugin, and AlarmProcessPlugin and AlarmPlugin both need
        /// CEmgAlarmServicePlugin.
        /// </summary>
        Dictionary<string, string> clientModuleToServerModule = new Dictionary<string, string>();//客户端模块与服务器模块对应
        /// <summary>
        /// Plugins named here count as present whatever modules have been loaded.
        /// </summary>
        List<string> _basicModule = new List<string>();//服务器上存在的基本模块
        private object _lock = new object();
        /// <summary>
        /// 构建函数
        /// </summary>
        private LicenseInfo()
        {
            clientModuleToServerModule.Add("DispatchPlugin", "CCallctrlPlugin");
            clientModuleToServerModule.Add("Pictrue", "CPictureManagerPlugin");
            clientModuleToServerModule.Add("LogicGroup", "CLogicGroupManagerPlugin");
            clientModuleToServerModule.Add("MessagePlugin", "MessageServerPlugin");
            clientModuleToServerModule.Add("WakeUpPlugin", "CDisableServerPlugin");
            clientModuleToServerModule.Add("GPSPlugin", "LocationServerPlugin");
            clientModuleToServerModule.Add("AlarmRegionPlugin", "CGeoDefenceAlarmServerPlugin");
            clientModuleToServerModule.Add("Mail", "MailServerPlugin");
            clientModuleToServerModule.Add("ReportingPlugin", "CReportQueryServicePlugin");
            clientModuleToServerModule.Add("HistoryTrackPlugin", "CReportQueryServicePlugin");
            clientModuleToServerModule.Add("AlarmProcessPlugin", "CEmgAlarmServicePlugin");
            clientModuleToServerModule.Add("AlarmPlugin", "CEmgAlarmServicePlugin");
            _basicModule.Add("LogEventPlugin");
            _basicModule.Add("SettingPlugin");
            _basicModule.Add("POIPlugin");
            clientModuleToServerModule.Add("Telemetry", "CTelemetryServerPlugin");
            clientModuleToServerModule.Add("AirConfig", "ConfigRadioOverAir");
            clientModuleToServerModule.Add("TimeMessage", "CTimeMessagePlugin");
            clientModuleToServerModule.Add("OverSpeedAlarm", "COverSpeedAlarmPlugin");
            clientModuleToServerModule.Add("EncryptE2E", "CEncryptPeer2PeerPlugin");
            clientModuleToServerModule.Add("PatrolLine", "CPatrolRouteServerPlugin");
            clientModuleToServerModule.Add("StandAlone", "LoneWorkPlugin");
        }

        /// <summary>
        /// Creates the instance on the first read and returns that same one afterwards, so the
        /// mapping table is built only once.
        /// </summary>
        public static LicenseInfo GetIntance
        {
            get
            {
                if (_pLicenseInfo == null)
                {
                    _pLicenseInfo = new LicenseInfo();
                }
                return _pLicenseInfo;
            }
        }

        public bool IsExistPicture
        {
            get
            {
                // Tests for an exact server module name, unlike the substring test in IsFuntion.
                return _moduleList.Contains("CPictureManagerPlugin");
            }
        }

        public bool IsFuntion(string name)
        {
            lock (_lock)
            {
                foreach (string fun in _moduleList)
                {
                    // This is a substring test, so a name matches any loaded module that contains
                    // it. For example, "Record" is true once "RecordServer" is loaded.
                    if (fun.Contains(name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsExistPlugin(string pluginName)
        {
            lock (_lock)
            {
                // The first table entry whose client name contains pluginName decides the result,
                // which then rests only on an exact match of its server module. For example, "GPS"
                // matches only GPSPlugin, so the result is whether LocationServerPlugin was
                // loaded.
                foreach (KeyValuePair<string, string> kv in clientModuleToServerModule)
                {
                    if (kv.Key.Contains(pluginName))
                    {
                        string serverPluginName = kv.Value;
                        return _moduleList.Contains(serverPluginName);
                    }
                }
                // Reached only when no mapped client name matched. A basic plugin such as
                // "Setting" returns true without looking at the loaded modules.
                foreach (string s in _basicModule)
                {
                    if (s.Contains(pluginName))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsOnlyForDemo
        {
            get
            {
                return _moduleList.Contains("OnlyForDemo");
            }
        }

        public bool IsRecordServer
        {
            get
            {
                return _moduleList.Contains("RecordServer");
            }
        }

        public bool IsAudioLink
        {
            get
            {
                return _moduleList.Contains("AudioLink");
            }
        }

        public bool IsSipPhone
        {
            get
            {
                return _moduleList.Contains("SIPPhone");
            }
        }

        public void AppendModule(string moduleName)
        {
            lock (_lock)
            {
                // Duplicates are kept, so call ClearModule first when reloading the full set.
                _moduleList.Add(moduleName);
            }
        }

        public void AppendModule(List<string> modules)
        {
            lock (_lock)
            {
                // A null list throws before anything is added.
                modules.ForEach(i => { _moduleList.Add(i); });
            }
        }

        public string ValidDate { get; set; }

        public bool EnableValidDate { get; set; }

        public void ClearModule()
        {
            lock (_lock)
            {
                _moduleList.Clear();
            }
        }

        public int GetDay()
        {
            // Throws when ValidDate is null or cannot be parsed under the current culture.
            DateTime valid = DateTime.Parse(ValidDate);
            TimeSpan ts = valid - DateTime.Now;
            // Days truncates toward zero. So 2.5 days ahead gives 2, 20 hours ahead gives 0, and a
            // past date gives a negative count.
            return ts.Days;
        }
    }
}

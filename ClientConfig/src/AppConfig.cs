/*
 * Holds the client's settings in one shared AppConfig object that is created lazily under a lock.
 * On first access, GetInstance points ClientConfigXml at a ClientConfig.xml under the user's
 * ApplicationData folder and creates that document if it is missing. Settings are key/value items
 * read through GetConfigString, which also adds an empty item for any unknown key, and written
 * through SetAppConfigValue. Language XML files are loaded into a nested dictionary by
 * ReadAllLanguageFile. SetInitLanguage then picks the current language and runs GetInitSystemPara,
 * which builds fonts from that language's entries and fills the many flag properties from config.
 * ReadAllLanguageFile must run before SetInitLanguage: a missing font entry makes
 * GetInitSystemPara stop at its first parse, so every later flag keeps its default.
 */
using System;
using System.IO;
using System.Drawing;
using System.Configuration;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using LogCore;

namespace ClientConfig
{
    /// <summary>
    /// Per-user files, language text, fonts, audio device names and UI flags are all reached
    /// through the single instance returned by GetInstance; the constructor is private, so no other
    /// instance can be built.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// The one shared instance, assigned inside the lock in GetInstance and never replaced
        /// afterwards.
        /// </summary>
        private static AppConfig _appConfig;
        /// <summary>
        /// сп╞Х основ©
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, string>>> _languageResource = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

        /// <summary>
        /// ╒Лют╬╧юг
        /// </summary>
        private string _currentLanguageName = string.Empty;
        /// <summary>
        /// сп╞╘╬─╝■аЖ╒╣Ь
        /// </summary>
        private string _languageFileExtension = ".xml";

        /// <summary>
        /// Ё·╩ммак╙яуЫёр
        /// </summary>
        private string _userName = string.Empty;

        /// <summary>
        /// ышъ╩тлб
        /// </summary>
        private string _callID = string.Empty;

        /// <summary>
        /// Ё·╩ммакышъ╩тлб
        /// </summary>
        private string _timeFormat = @"yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 2015.04.20╜》╔й▓іК§ RTP port +590д└
        /// </summary>
        private ushort _rtpPort = 18000;	//default port

        /// <summary>
        /// ╩╡╩▒╦щ╪Г╩╬╧р╦ьыхчф╢Темх
        /// </summary>
        private int _logEventCount = 1000;

        /// <summary>
        /// ╒Лющ╫Ц╝ф╢Темх
        /// </summary>
        private string _mapCenterRegion = string.Empty;

        /// <summary>
        /// ╠Ы╠Ыют╟р╝° ют╟р╝°ц╛╠ты╚
        /// </summary>
        private PointF _centerCoord = new PointF(0, 0);
        /// <summary>
        /// Like CenterCoord and BottomRightCoord, this point is only stored and returned through
        /// its property; nothing in this class reads it or checks its value.
        /// </summary>
        private PointF _topLeftCoord = new PointF(0, 0);
        private PointF _BottomRightCoord = new PointF(0, 0);

        /// <summary>
        /// DS╩╫▓Ы╣щ╬ф╘эющ╔╧-1Ош╔╧-2Ькюь╔╧
        /// </summary>
        private int _DSsoundDirection = 1;

        /// <summary>
        /// SIP╩╫▓Ы╣щ╬ф╘эющ╔╧-1Ош╔╧-2Ькюь╔╧
        /// </summary>
        private int _SipSoundDirection = 1;

        /// <summary>
        /// DS╩╫▓Ы╣щ╬ф╘эющ╔╧-1Ош╔╧-2Ькюь╔╧
        /// </summary>
        private int _InterComSoundDirection = 1;

        /// <summary>
        /// ╚ежпцЛстрЛ10ктMB
        /// </summary>
        private int _logFileSize = 10;//size is 10MB

        /// <summary>
        /// ╝╞╦ф╢╚пцМ╓ё╥╩▒щнЯ╫Ь0-1бфш╓ЩЁ·2-1┬ы0.62137бфш╓Ищф▓ь1-1╠Ы0.2778бф╝Вё·1.0
        /// </summary>
        private int _unit = 1;

        /// <summary>
        /// Backing value for LogLevel; the getter overwrites it from the "LogLevel" config item
        /// whenever that item is non-empty.
        /// </summary>
        private int _logLevel;

        /// <summary>
        /// Character-set byte parsed from the language's "Charset" entry and passed to every Font
        /// the class builds, so all four fonts share it.
        /// </summary>
        private byte _charset;

        /// <summary>
        /// шЦз╤хг╩Ищреь╪Г╚ь╫ў╞╢
        /// </summary>
        private Font _bigFontRegular = new Font("Arial", 14, FontStyle.Regular, GraphicsUnit.Pixel, 0);

        /// <summary>
        /// ╪Г╙гх╫ь╪Г
        /// </summary>
        private Font _bigFontBold = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel, 0);

        /// <summary>
        /// х╫©Ы╪Г╚ь╫ў╞╢
        /// </summary>
        private Font _littleFontRegular = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);

        /// <summary>
        /// х╫©Ы╪Г╙гх╫ь╪Г
        /// </summary>
        private Font _littleFontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);

        /// <summary>
        /// х╫©Ы╪Г╙гк§╦Б
        /// </summary>
        private string _fontName = "Arial";

        /// <summary>
        /// х╫©Ы╪Гфк©Ы╟р╝°
        /// </summary>
        private int _fontSize = 12;

        /// <summary>
        /// ▒я╧Шфк©Ы╟р╝°
        /// </summary>
        private int _titleFontSize = 14;

        /// <summary>
        /// Plugin indexes kept as a duplicate-free list: AppendPluginIndex refuses repeats,
        /// IsExistPluginIndex queries it and RemovePluginIndex drops an entry.
        /// </summary>
        private List<int> _pFloatPluginIndexList = new List<int>();

        /// <summary>
        /// Native winmm call that returns how many wave output devices exist; ReadSoundCard uses it
        /// to decide whether any device can be queried.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint waveOutGetNumDevs();

        /// <summary>
        /// Fills a WAVEOUTCAPS structure for the given device index; the last argument must be the
        /// structure's unmanaged size in bytes.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint waveOutGetDevCaps(int udeviceID, ref WAVEOUTCAPS lpCaps, int cbwic);

        /// <summary>
        /// Input-side counterpart of waveOutGetDevCaps, used by ReadMicCard to read a microphone's
        /// name.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint waveInGetDevCaps(int hwo, ref WAVEINCAPS pwic, int cbwic);

        /// <summary>
        /// Returns the number of wave input devices; zero means ReadMicCard leaves the microphone
        /// name empty.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true)]
        public static extern uint waveInGetNumDevs();


        /// <summary>
        /// Private so that GetInstance is the only way to obtain an AppConfig.
        /// </summary>
        private AppConfig()
        {

        }

        /// <summary>
        /// Guards the lazy creation in GetInstance so that two threads calling it at once cannot
        /// both build and configure an instance.
        /// </summary>
        private static object _Lock = new object();

        /// <summary>
        /// Every caller shares this instance. Creation and the first config setup happen together
        /// under the lock, so they run once per process.
        /// </summary>
        public static AppConfig GetInstance
        {
            get
            {
                lock (_Lock)
                {
                    // The null check sits inside the lock, so a second thread waiting on the lock
                    // sees the instance the first thread built and skips creation.
                    if (_appConfig == null)
                    {
                        // The instance is assigned before ReadClientConfig runs, so it is returned
                        // even when reading the config fails.
                        _appConfig = new AppConfig();
                        // Only wires ClientConfigXml to the config file. Language data, fonts and
                        // flags stay at their field defaults until ReadAllLanguageFile and
                        // SetInitLanguage are called, and the boolean result is dropped here.
                        ReadClientConfig();
                    }
                    return _appConfig;
                }
            }
        }

        /// <summary>
        /// Builds the config file path and hands it to LoadAppConfig. It returns true once that
        /// finishes and false if any step throws, for example when the document cannot be created.
        /// </summary>
        private static bool ReadClientConfig()
        {
            try
            {
                // ApplicationData resolves per Windows user, so each user account gets its own
                // ClientConfig.xml.
                string pAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                DirectoryInfo pDirectory = new DirectoryInfo(pAppDataPath);

                string applicationDataPath = pAppDataPath;

                // The result has the form <ApplicationData>\<fixed folder>\<fixed
                // folder>\ClientConfig.xml; the same two fixed folder names are reused for the
                // per-user record files in ReadPTTRecordList.
                string appConfigPath = string.Format(@"{0}\{1}\{2}\ClientConfig.xml", applicationDataPath, "Calviria", "Evvevik_Client");
                if (appConfigPath == string.Empty)
                {
                    return false;
                }
                // Sets the static path on ClientConfigXml; every later GetConfigString and
                // SetAppConfigValue call goes to this file.
                LoadAppConfig(appConfigPath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        #region read current user voice configuration
        /// <summary>
        /// Points four shared record lists at text files named after the given user, in the same
        /// folder as ClientConfig.xml. Any exception is swallowed, so a list after the failing step
        /// keeps whatever path it had before.
        /// </summary>
        public static void ReadPTTRecordList(string userName)
        {
            try
            {
                //set masterPTTSetting file location
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The placeholders are out of order on purpose: {0} is the ApplicationData path,
                // {2} and {3} are the folder names and {1} is the user. For user "bob" the file
                // name is "bob_PTTSetting.txt" inside those folders.
                string pttSettingPath = string.Format(@"{0}\{2}\{3}\{1}_PTTSetting.txt", appDataPath, userName, "Calviria", "Evvevik_Client");
                // Each path goes to its list singleton; what the list does with the path is up to
                // that class.
                MasterPTTSettingList.GetInstance.SetMasterPTTPath(pttSettingPath);

                // Same folder and naming as the PTT file, with the suffix "_talkMasterGroup.txt".
                string strTalkMasterGroupPath = string.Format(@"{0}\{2}\{3}\{1}_talkMasterGroup.txt", appDataPath, userName, "Calviria", "Evvevik_Client");
                TalkMasterGroupList.GetInstance.SetTalkMasterGroupPath(strTalkMasterGroupPath);

                // Same naming scheme with the suffix "_operateRecord.txt".
                string operatePath = string.Format(@"{0}\{2}\{3}\{1}_operateRecord.txt", appDataPath, userName, "Calviria", "Evvevik_Client");
                OperateRecordList.GetInstance.SetOperateRecordPath(operatePath);

                // Same naming scheme with the suffix "_trackingRecord.txt".
                string trackingRecordPath = string.Format(@"{0}\{2}\{3}\{1}_trackingRecord.txt", appDataPath, userName, "Calviria", "Evvevik_Client");
                TrackingRecordList.GetInstance.SetTrackingRecordPath(trackingRecordPath);

            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Must run before any item is read or written, because ClientConfigXml works on the static
        /// path set here.
        /// </summary>
        private static void LoadAppConfig(string appConfigPath)
        {
            // The path is static state on ClientConfigXml, so it applies to all callers, not only
            // to this instance.
            ClientConfigXml.path = appConfigPath;
            // On first run the file is absent and an empty document is created. Later lookups then
            // find no items, and GetConfigString adds each key with an empty value.
            if (!ClientConfigXml.IsExitsConfigXml())
            {
                ClientConfigXml.CreateDocument();
            }

            // The map derives EVVEVIKClient.exe.config from the same folder as ClientConfig.xml by
            // name replacement.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = appConfigPath.Replace(@"ClientConfig.xml", "EVVEVIKClient.exe.config");
        }

        /// <summary>
        /// string to double
        /// </summary>
        /// <param name="strDouble"></param>
        /// <returns></returns>
        public double StringToDouble(string strDouble)
        {
            // Parses using the current culture's decimal separator. Null or empty input returns
            // 0.0, and any parse failure returns 0, so zero cannot be told apart from bad input.
            try
            {
                if (string.IsNullOrEmpty(strDouble))
                {
                    return 0.0;
                }
                // A new NumberFormatInfo starts with culture-independent settings, such as "," as
                // the group separator. Only the decimal separator is then taken from the current
                // culture.
                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // NumberStyles.Any also accepts signs, group separators, exponents and surrounding
                // spaces. In a culture whose decimal separator is ".", the string "1,234.5" parses
                // to 1234.5.
                return double.Parse(strDouble, NumberStyles.Any, numberFormat);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// double convert to string
        /// </summary>
        /// <param name="doubleValue"></param>
        /// <returns></returns>
        public string DoubleToString(double doubleValue)
        {
            // Formats with the current culture and then forces "." as the decimal mark. With a ","
            // culture, 3.5 first becomes "3,5" and is returned as "3.5"; a whole number such as 4
            // has no separator and is returned unchanged.
            try
            {
                string numberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // The default ToString format writes no group separators, so the only
                // culture-specific mark to replace is the decimal separator.
                string doubleString = doubleValue.ToString();
                if (doubleString.Contains(numberDecimalSeparator))
                {
                    return doubleString.Replace(numberDecimalSeparator, ".");
                }
                return doubleString;
            }
            catch
            {
                // An exception here yields an empty string rather than a number.
                return string.Empty;
            }
        }

        /// <summary>
        /// get value from App.config
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetConfigString(string key)
        {
            // A key that is missing or has no stored value comes back as an empty string, never as
            // a default; callers supply their own fallbacks.
            string value = string.Empty;
            string desc = string.Empty;
            // Reads the value if the key exists. Otherwise the key is added with an empty value
            // and description, so reading a key also creates it in the file for later editing.
            if (ClientConfigXml.IsExitsItem(key))
            {
                // Only the value is returned; the description read into desc is discarded.
                ClientConfigXml.QueryItem(key, ref value, ref desc);
            }
            else
            {
                ClientConfigXml.AddItem(key, string.Empty, string.Empty);
            }
            return value;
        }

        /// <summary>
        /// appcofig д╪╨А
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetAppConfigValue(string key, string value)
		{
            // Update-or-insert: an existing key keeps its description and gets the new value,
            // while a new key is added with an empty description.
            if (ClientConfigXml.IsExitsItem(key))
            {
                ClientConfigXml.UpdateItem(key, value);
            }
            else
            {
                ClientConfigXml.AddItem(key, value, string.Empty);
            }
		}

        /// <summary>
        /// user password
        /// </summary>
        public string UserPassword { get; set; }

        /// <summary>
        /// current user
        /// </summary>
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                this._userName = value;
            }
        }

        /// <summary>
        /// current user ID
        /// </summary>
        public string CallID
        {
            get
            {
                return this._callID;
            }
            set
            {
                this._callID = value;
            }
        }

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// role
        /// </summary>
        public int Role { get; set; }

        /// <summary>
        /// socket server ip
        /// </summary>
        public string ServerIP { get; set; }

        /// <summary>
        /// socket server port
        /// </summary>
        public int ServerPort { get; set; }

        /// <summary>
        /// local ip address
        /// </summary>
        public string LocalIP { get; set; }

        /// <summary>
        /// time format 
        /// </summary>
        public string TimeFormat
        {
            get
            {
                // The default is a fixed pattern. GetInitSystemPara and SetSystemFont replace it
                // with the language's "TimeFormat" entry, which is an empty string if that entry
                // is missing.
                return _timeFormat;
            }

        }

        /// <summary>
        /// RTP port
        /// </summary>
        public ushort RTPPort
        {
            get
            {
                // Starts at 18000. GetInitSystemPara replaces it with the "RTPPort" config value,
                // falling back to 18000 when that value is not a valid non-zero port.
                return this._rtpPort;
            }
            set
            {
                this._rtpPort = value;
            }
        }

        /// <summary>
        /// bing report query
        /// </summary>
        public bool IsBingReportQuery { get; set; }

        /// <summary>
        /// emergency button flag
        /// </summary>
        public bool IsShowEmgPnl { get; set; }

        /// <summary>
        /// emergency list flag
        /// </summary>
        public bool IsChangeEmgList { get; set; }

        /// <summary>
        /// Temp Server GUID
        /// </summary>
        public string TempGUID { get; set; }

        /// <summary>
        /// Alarm report query
        /// </summary>
        public bool IsAlarmQuery { get; set; }

        /// <summary>
        /// assign a client GUID
        /// </summary>
        public string ClientGUID { get; set; }

        /// <summary>
        /// voip RTP port from calldesk
        /// </summary>
        public ushort ServerRTPPort { get; set; }

        /// <summary>
        /// voip RTP ip address from calldesk
        /// </summary>
        public uint ServerRTPIP { get; set; }

        /// <summary>
        /// Determines whether Initialize the VOIP settings.
        /// </summary>
        public bool IsInitVOIPSuccess
        {
            get
            {
                return this._bIsInit;
            }
            set
            {
                this._bIsInit = value;
            }
        }
        private bool _bIsInit;

        /// <summary>
        /// Ic maiphone mute setting
        /// </summary>
        public bool IsMute { get; set; }

        /// <summary>
        /// SoundCard ID
        /// </summary>
        public int SoundCardID
        {
            get { return this._soundCardID; }
            set { this._soundCardID = value; }
        }
        private int _soundCardID;

        /// <summary>
        /// Mic ID
        /// </summary>
        public int MicCardID
        {
            get { return this._micCardID; }
            set { this._micCardID = value; }
        }
        private int _micCardID;

        /// <summary>
        /// by default set 1000
        /// log event count
        /// </summary>
        public int LogEventCount
        {
            // Set to 1000 by default. GetInitSystemPara writes the backing field directly, so the
            // config value is checked there, not in this setter.
            get { return _logEventCount; }
            set { _logEventCount = value; }
        }

        /// <summary>
        /// шцемреьо
        /// </summary>
        public string MapCenterRegion
        {
            get
            {
                return this._mapCenterRegion;
            }
            set
            {
                this._mapCenterRegion = value;
            }
        }

        /// <summary>
        /// ©к╠Ыют╟р╝°
        /// </summary>
        public PointF CenterCoord
        {
            get
            {
                return this._centerCoord;
            }
            set
            {
                this._centerCoord = value;
            }
        }
        /// <summary>
        /// Р╛╠ты╚╫ьЁЛ
        /// </summary>
        public PointF TopLeftCoord
        {
            get
            {
                return this._topLeftCoord;
            }
            set
            {
                this._topLeftCoord = value;
            }
        }
        /// <summary>
        /// Р╛╠ты╚ю╪ёИ
        /// </summary>
        public PointF BottomRightCoord
        {
            get
            {
                return this._BottomRightCoord;
            }
            set
            {
                this._BottomRightCoord = value;
            }
        }

        /// <summary>
        /// NumMaxCountPerPage
        /// </summary>
        public int NumMaxCountPerPage { get; set; }

        /// <summary>
        /// MaxCountOfMsg
        /// </summary>
        public int MaxCountOfMsg { get; set; }

        /// <summary>
        /// ExterPTTCom
        /// </summary>
        public int ExternalPTTCom { get; set; }

        /// <summary>
        /// get plugin language
        /// </summary>
        /// <param name="pluginName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string GetPluginLanguage(string pluginName, string ID)
        {
            // Three-level lookup: current language, then section (pluginName), then entry ID. For
            // example, with language "English", GetPluginLanguage("Language", "FontSize") reads
            // _languageResource["English"]["Language"]["FontSize"]. A miss at any level returns an
            // empty string.
            try
            {
                if (_languageResource == null)
                {
                    return string.Empty;
                }
                // If no language file has been loaded for _currentLanguageName, including the
                // empty name used before SetInitLanguage, every lookup returns empty.
                if (!_languageResource.ContainsKey(_currentLanguageName))
                {
                    return string.Empty;
                }
                if (!_languageResource[_currentLanguageName].ContainsKey(pluginName))
                {
                    return string.Empty;
                }
                if (_languageResource[_currentLanguageName][pluginName].ContainsKey(ID))
                {
                    return _languageResource[_currentLanguageName][pluginName][ID];
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// init language
        /// </summary>
        public void SetInitLanguage()
        {
            // Reads the stored language name; on first run the key does not exist yet, so it is
            // created with an empty value and the name is "".
            _currentLanguageName = GetConfigString("CurrentLanguage");
            // Falls back to "English" only when that language was loaded. Otherwise the unloaded
            // name stays current and every GetPluginLanguage call returns empty.
            if (!_languageResource.ContainsKey(_currentLanguageName))
            {
                if (_languageResource.ContainsKey("English"))
                {
                    _currentLanguageName = "English";
                }
            }

            // Runs after the language is chosen because the fonts and time format come from that
            // language's entries.
            GetInitSystemPara();
        }

        /// <summary>
        /// GetCurrentLanguage
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLanguage()
        {
            return this._currentLanguageName;
        }

        /// <summary>
        /// get current language display
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLanguageDisplay()
        {
            // Returns the "Display" text of the current language, or an empty string if that
            // language is not loaded. GetLanguageList rebuilds its dictionary on each call, so
            // here it is built twice.
            foreach (string key in GetLanguageList().Keys)
            {
                if (key.Equals(this._currentLanguageName))
                {
                    string sLanguange = string.Empty;
                    GetLanguageList().TryGetValue(this._currentLanguageName, out sLanguange);
                    return sLanguange;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// SetCurrentLanguage
        /// </summary>
        /// <param name="language"></param>
        public void SetCurrentLanguage(string language)
        {
            // Stores the language and persists it under "CurrentLanguage". Fonts and the time
            // format are not rebuilt here; SetSystemFont does that from the new language's
            // entries.
            this._currentLanguageName = language;
            //appcofig д╪╨А
            SetAppConfigValue("CurrentLanguage", language);
        }

        /// <summary>
        /// ReadAllLanguageFile
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="filePath"></param>
        public void ReadAllLanguageFile(string fileName, string filePath)
        {
            // Concatenates with no separator added, so filePath must end with one. For example,
            // "C:\Lang\" + "English" + ".xml" gives "C:\Lang\English.xml", stored under the key
            // "English".
            string languageFilePath = string.Format("{0}{1}{2}", filePath, fileName, this._languageFileExtension);
            LanguageResource languageResource = new LanguageResource(languageFilePath);
            Dictionary<string, Dictionary<string, string>> dictLanguageResource = languageResource.ReadLanguageResource();
            // Indexer assignment, so loading the same fileName again replaces that language's data
            // instead of throwing on a duplicate key.
            this._languageResource[fileName] = dictLanguageResource;
        }

        /// <summary>
        /// GetLanguageList
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetLanguageList()
        {
            // Maps each loaded language key to its display text, in dictionary enumeration order.
            Dictionary<string, string> dictLanguageList = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Dictionary<string, Dictionary<string, string>>> kvp in this._languageResource)
            {
                // Every loaded language must have a "Language" section with a "Display" entry. If
                // one is missing, the indexer throws KeyNotFoundException and the whole call
                // fails.
                string display = kvp.Value["Language"]["Display"];
                dictLanguageList.Add(kvp.Key, display);
            }
            return dictLanguageList;
        }

        /// <summary>
        /// xml deserialize
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="s"></param>
        /// <returns></returns>
        public T Deserialize<T>(string s)
        {
            // Parses the text into an XmlDocument, then deserializes its root element as T.
            // Malformed XML or a type mismatch returns default(T), which is null for reference
            // types.
            XmlDocument xdoc = new XmlDocument();
            try
            {
                // With no resolver, external resources such as DTDs or entity files referenced by
                // the XML are not fetched while loading.
                xdoc.XmlResolver = null;
                xdoc.LoadXml(s);
                XmlNodeReader xnr = new XmlNodeReader(xdoc.DocumentElement);
                XmlSerializer xser = new XmlSerializer(typeof(T));
                object obj = xser.Deserialize(xnr);
                return (T)obj;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// xml serialize ok
        /// </summary>
        /// <param name="classObject"></param>
        /// <returns></returns>
        public string Serialize(object classObject)
        {
            // Produces indented XML without a declaration or xmlns attributes. A null argument
            // makes GetType throw, and that, like any other failure, returns an empty string.
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // its default xsi and xsd namespace declarations to the root element.
                ns.Add("", "");
                XmlSerializer xmlSerializer = new XmlSerializer(classObject.GetType());
                StringWriter str = new StringWriter();
                XmlWriterSettings setting = new XmlWriterSettings();
                setting.OmitXmlDeclaration = true;
                setting.Indent = true;
                setting.IndentChars = "\t";
                setting.NewLineChars = "\r\n";
                setting.NewLineHandling = NewLineHandling.None;
                // Tab indentation, CRLF line ends, and each attribute written on its own line.
                setting.NewLineOnAttributes = true;
                XmlWriter writer = XmlWriter.Create(str, setting);
                xmlSerializer.Serialize(writer, classObject, ns);
                return str.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        #region SystemLogContent
        /// <summary>
        /// Replaces the literal marker "[{0}]" in a log template with the value in brackets, so
        /// "User [{0}] logged in" with "bob" becomes "User [bob] logged in". A null template throws
        /// inside the try, and the template is returned as it is.
        /// </summary>
        public string SystemLogContent(string value0, string logContent)
        {
            try
            {
                if (logContent.Contains("[{0}]"))
                {
                    logContent = logContent.Replace("[{0}]", string.Format("[{0}]", value0));
                }
                return logContent;
            }
            catch
            {
                return logContent;
            }
        }

        /// <summary>
        /// Two-value form of the same substitution. "[{0}]" is replaced first, then "[{1}]", so a
        /// value0 that itself contains "[{1}]" is also replaced in the second step.
        /// </summary>
        public string SystemLogContent(string value0, string value1, string logContent)
        {
            try
            {
                if (logContent.Contains("[{0}]"))
                {
                    logContent = logContent.Replace("[{0}]", string.Format("[{0}]", value0));
                }
                if (logContent.Contains("[{1}]"))
                {
                    // The format index is 0 because string.Format receives a single argument here;
                    // the "[{1}]" in the template is only a text marker being searched for.
                    logContent = logContent.Replace("[{1}]", string.Format("[{0}]", value1));
                }
                return logContent;
            }
            catch
            {
                return logContent;
            }
        }

        /// <summary>
        /// Three-value form: the markers "[{0}]", "[{1}]" and "[{2}]" are replaced in that order. A
        /// marker missing from the template is skipped, and any extra markers are left as they are.
        /// </summary>
        public string SystemLogContent(string value0, string value1, string value2, string logContent)
        {
            try
            {
                if (logContent.Contains("[{0}]"))
                {
                    logContent = logContent.Replace("[{0}]", string.Format("[{0}]", value0));
                }
                if (logContent.Contains("[{1}]"))
                {
                    logContent = logContent.Replace("[{1}]", string.Format("[{0}]", value1));
                }
                if (logContent.Contains("[{2}]"))
                {
                    logContent = logContent.Replace("[{2}]", string.Format("[{0}]", value2));
                }
                return logContent;
            }
            catch
            {
                return logContent;
            }
        }
        #endregion

        /// <summary>
        /// DS call  У╡апнсп╙
        /// </summary>
        public int DSSoundDirection
        {
            get
            {
                // Derived each time from DSCallVoice: "0" gives 1 and any other value gives 2,
                // including null before GetInitSystemPara has run. The getter also stores the
                // result in the backing field.
                _DSsoundDirection = DSCallVoice == "0" ? 1 : 2;

                return _DSsoundDirection;
            }
        }

        /// <summary>
        /// Sit yin xiang
        /// </summary>
        public int SIPSoundDirection
        {
            get
            {
                // Same mapping from SipConnectVoice: "0" gives 1, and anything else, including "1"
                // or null, gives 2.
                _SipSoundDirection = SipConnectVoice == "0" ? 1 : 2;

                return _SipSoundDirection;
            }
        }

        /// <summary>
        /// інп▓ detons  RTP bao дЗ╔И
        /// </summary>
        public int IntComSoundDirection
        {
            get
            {
                // Same mapping from IntercommVoice: "0" gives 1, otherwise 2.
                _InterComSoundDirection = IntercommVoice == "0" ? 1 : 2;

                return _InterComSoundDirection;
            }
        }

        /// <summary>
        /// ╬а╞ Рнсп╙Ъ╦
        /// </summary>
        public string SoundCardName { get; set; }

        /// <summary>
        /// ╬а╞Ря╩впзгь
        /// </summary>
        public string MicCardName { get; set; }

        /// <summary>
        /// DS Call Рсп╙
        /// </summary>
        public string DSCallVoice { get; set; }

        /// <summary>
        /// инп▓ Рсп╙
        /// </summary>
        public string IntercommVoice { get; set; }

        /// <summary>
        /// SIP Рсп╙
        /// </summary>
        public string SipConnectVoice { get; set; }

        /// <summary>
        /// Emg Call Рсп╙
        /// драп ╢зФимктпЖшээ
        /// </summary>
        public string EmgCallVoice { get; set; }

        /// <summary>
        /// ыхчфвон╟╖ь
        /// ыхчфвон╟╖ь
        /// </summary>
        public string RecordReplayVoice { get; set; }

        /// <summary>
        /// ся╠╠ыхчфщ╪╧
        /// </summary>
        public int LogFileSize
        {
            get
            {
                // Re-reads "LogFileSize" on every get, so a value set through the setter only
                // lasts until the next get finds a non-empty config value. A non-numeric config
                // value makes int.Parse throw out of this getter.
                string dbType = GetConfigString("LogFileSize");
                if (!string.IsNullOrEmpty(dbType))
                {
                    this._logFileSize = int.Parse(dbType.Trim());
                }
                return _logFileSize;
            }
            set
            {
                this._logFileSize = value;
            }
        }

        /// <summary>
        /// ся╠╠╤╘
        /// </summary>
        public int LogLevel
        {
            get
            {
                // Same pattern as LogFileSize: a non-empty "LogLevel" item overrides whatever was
                // set, and text that is not a number throws FormatException.
                string dbType = GetConfigString("LogLevel");
                if (!string.IsNullOrEmpty(dbType))
                {
                    _logLevel = int.Parse(dbType.Trim());
                }
                return _logLevel;
            }
            set
            {
                _logLevel = value;
            }
        }

        /// <summary>
        /// ╝╞╦ф╢╚пцМ╓
        /// </summary>
        public int Unit
        {
            get
            {
                // Reads the "Unit" item on each get and stores it in _unit, which ReducedUnit and
                // ReducedSpeedUnit use. Those two therefore reflect the last Unit get or set, not
                // the file directly.
                string dbType = GetConfigString("Unit");
                if (!string.IsNullOrEmpty(dbType))
                {
                    this._unit = int.Parse(dbType.Trim());
                }
                return _unit;
            }
            set
            {
                this._unit = value;
            }
        }

        /// <summary>
        /// ┤ф╞шё└ь
        /// </summary>
        public double ReducedUnit
        {
            // Maps _unit to a distance factor: 0 gives 0.001, 2 gives 0.00062137, and 1 or any
            // other value gives 1.
            get
            {
                //_unit == 0?锁Бт
                if (_unit == 0)
                {
                    return 0.001;
                }
                //_unit == 2?Ёо
                else if (_unit == 2)
                {
                    return 0.00062137;
                }//ь
                else//_unit == 1?ьЁФ
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// ┤ф╞э╦╢╚
        /// </summary>
        public double ReducedSpeedUnit
        {
            // Speed factor for the same _unit: 0 gives 1, 2 gives 0.62137, and any other value
            // gives 0.2778. For _unit 2 this is ReducedUnit's 0.00062137 times 1000, and for _unit
            // 0 it is 0.001 times 1000.
            get
            {
                //шы
                if (_unit == 0)
                {
                    return 1;
                }
                //ёю
                else if (_unit == 2)
                {
                    return 0.62137;
                }//ьё╦
                else
                {
                    return 0.2778;
                }
            }
        }

        /// <summary>
        /// ьз╝Ю╟ф╟Е╚Т╓дЗ 
        /// </summary>
        public bool IsPopUpWindow { get; set; }
        /// <summary>
        /// ┬╪зА╤еЁось 
        /// </summary>
        public bool IsPressTrigger { get; set; }

        /// <summary>
        /// ╩╟с░┬╪ ПROPТ╦┼циз. 
        /// </summary>
        public bool IsUseExterPPT { get; set; }

        /// <summary>
        /// ╩╟с░┬╪ ПдРдв╪Г╚Ящ╤ь╜╝©Ы╞ы! 
        /// </summary>
        public bool IsPPTHotKey { get; set; }

        /// <summary>
        /// ┬╪зА╤еЁось
        /// </summary>
        public string PPTHotkey { get; set; }

        /// <summary>
        /// ╩╟с░пе╩─╢ЙЙч?╬╧ьй╦
        /// </summary>
        public bool EnableEmgVoice { get; set; }

        /// <summary>
        /// ратфяяуы╬╨!
        /// </summary>
        public string EmgVoiceFileName { get; set; }

        /// <summary>
        /// ╩╟с░╓дЗёю▓ызп╩ы╩╛!
        /// </summary>
        public bool IsMapCenter { get; set; }

        /// <summary>
        /// ╩╟с░яшьсц╫В╩╛╫Ь╒Л╚Ш╓╢Иший╦!
        /// </summary>
        public bool IsShowTrack { get; set; }

        /// <summary>
        /// ╩╟св╦в┐ыпе╩╛ÇК╞—!
        /// </summary>
        public bool IsShowDevice { get; set; }

        /// <summary>
        /// ╩╟севфз╝╜и0:client call talktype  қ╞
        /// ┬╗ьй╦яе╩╛║6ррфз╝╜и
        ///╚Ы╠Ыют╟р╝╟ыюлй╬ЯсььхлЙ╜и
        /// </summary>
        public bool IsShowCallRadio { get; set; }

        /// <summary>
        /// Returns the field's current Font object. GetInitSystemPara and SetSystemFont assign new
        /// objects, so a caller holding an older reference keeps the old font.
        /// </summary>
        public Font BigFontRegular
        {
            get
            {
                return this._bigFontRegular;
            }
        }

        public Font BigFontBold
        {
            get
            {
                return this._bigFontBold;
            }
        }

        public Font LittleFontRegular
        {
            get
            {
                return this._littleFontRegular;
            }
        }

        public Font LittleFontBold
        {
            get
            {
                return this._littleFontBold;
            }
        }

        /// <summary>
        /// ╩╟с▓троё╤╢
        /// </summary>
        public bool IsShowTip
        {
            get
            {
                return this._isShowTip;
            }
            set
            {
                this._isShowTip = value;
            }
        }
        
        private bool _isShowTip;
        /// <summary>
        /// х╫©Ы╚зрцMap system parameter
        /// </summary>
        private void GetInitSystemPara()
        {
            // One try block covers every step. The first exception, for example int.Parse("") when
            // the language has no "FontSize" entry, is logged and ends the method, so each setting
            // after that point keeps its previous value.
            try
            {
                // Font data comes from the "Language" section of the current language file; config
                // flags are read only after the fonts are built.
                _fontName = GetPluginLanguage("Language", "FontName");
                _fontSize = int.Parse(GetPluginLanguage("Language", "FontSize"));
                _titleFontSize = int.Parse(GetPluginLanguage("Language", "TitleFontSize"));
                _charset = byte.Parse(GetPluginLanguage("Language", "Charset"));
                _timeFormat = GetPluginLanguage("Language", "TimeFormat");

                // Big fonts use TitleFontSize and little fonts use FontSize, both in pixels. With
                // "14" and "12" the fonts are 14 px and 12 px.
                _bigFontBold = new Font(_fontName, _titleFontSize, FontStyle.Bold, GraphicsUnit.Pixel, _charset);
                _bigFontRegular = new Font(_fontName, _titleFontSize, FontStyle.Regular, GraphicsUnit.Pixel, _charset);
                _littleFontBold = new Font(_fontName, _fontSize, FontStyle.Bold, GraphicsUnit.Pixel, _charset);
                _littleFontRegular = new Font(_fontName, _fontSize, FontStyle.Regular, GraphicsUnit.Pixel, _charset);

                //get ppt setting
                string isPopUpWindowString = GetConfigString("IsPopUpWindow");
                // Defaults to true; only the exact text "0" turns it off. A missing key is created
                // empty, and an empty value also gives true.
                if (isPopUpWindowString != null && isPopUpWindowString.Equals("0"))
                {
                    IsPopUpWindow = false;
                }
                else
                {
                    IsPopUpWindow = true;
                }

                string isPressTriggerString = GetConfigString("IsPressTrigger");
                // Same rule as IsPopUpWindow: true unless the stored value is exactly "0".
                if (isPressTriggerString != null && isPressTriggerString.Equals("0"))
                {
                    IsPressTrigger = false;
                }
                else
                {
                    IsPressTrigger = true;
                }

                //get private setting
                string isPrivateCallString = GetConfigString("IsPrivateCall");
                // The "IsPrivateCall" key drives IsShowCallRadio; only "0" hides it.
                if (isPrivateCallString != null && isPrivateCallString.Equals("0"))
                {
                    IsShowCallRadio = false;
                }
                else
                {
                    IsShowCallRadio = true;
                }

                string isUseExterPPT = GetConfigString("IsUseExterPPT");
                // The opposite default: only "1" enables the external device, and then
                // ExternalPTTCom is derived. When disabled, ExternalPTTCom is not touched and
                // keeps whatever value it had.
                if (isUseExterPPT != null && isUseExterPPT.Equals("1"))
                {
                    IsUseExterPPT = true;
                    string exterPTTCom = GetConfigString("ExterPTTCom");
                    int exterCom = 0;
                    // Drops the first three characters and parses the rest, so "COM3" gives 3 and
                    // "COM12" gives 12. A value of three characters or fewer, or a suffix that is
                    // not a number, leaves 0.
                    if (exterPTTCom.Length > 3)
                    {
                        string valueCom = exterPTTCom.Substring(3, exterPTTCom.Length - 3);
                        int.TryParse(valueCom, out exterCom);
                    }
                    ExternalPTTCom = exterCom;
                    
                }
                else
                {
                    IsUseExterPPT = false;
                }

                string PPT2010 = GetConfigString("IsPPTHotKey");
                // Hotkey use defaults to true; only "0" turns it off.
                if (PPT2010 != null && PPT2010.Equals("0"))
                {
                    IsPPTHotKey = false;
                }
                else
                {
                    IsPPTHotKey = true;
                }

                string PPTHotkey = GetConfigString("PPTHotkey");
                // A blank or whitespace-only value falls back to "Space". A non-blank value is
                // stored exactly as read, including any surrounding spaces.
                if (PPTHotkey != null && !PPTHotkey.Trim().Equals(string.Empty))
                {
                    this.PPTHotkey = PPTHotkey;
                }
                else
                {
                    this.PPTHotkey = "Space";
                }

                string IsMapCenter = GetConfigString("IsMapCenter");
                // Defaults to false; only "1" enables it.
                if (IsMapCenter != null && IsMapCenter.Equals("1"))
                {
                    this.IsMapCenter = true;
                }
                else
                {
                    this.IsMapCenter = false;
                }

                string EnableEmgVoice = GetConfigString("EnableEmgVoice");
                // Only "1" enables it; this value is not checked for null before Equals is called.
                if (EnableEmgVoice.Equals("1"))
                {
                    this.EnableEmgVoice = true;
                }
                else
                {
                    this.EnableEmgVoice = false;
                }

                string EmgVoiceFileName = GetConfigString("EmgVoiceFileName");
                // Empty text and the bare pattern "*.wav" both count as no file chosen and leave
                // EmgVoiceFileName empty.
                if (EmgVoiceFileName != null && !EmgVoiceFileName.Trim().Equals(string.Empty)
                && !EmgVoiceFileName.Trim().Equals("*.wav"))
                {
                    this.EmgVoiceFileName = EmgVoiceFileName;
                }
                else
                {
                    this.EmgVoiceFileName = string.Empty;
                }

                string SoundCardName = GetConfigString("SoundCardName");
                // Uses the configured name if one is set. Otherwise it takes the first output
                // device's name from winmm and saves it only when non-empty, so a machine with no
                // device detects again on every start.
                if (SoundCardName != null && !SoundCardName.Trim().Equals(string.Empty))
                {
                    this.SoundCardName = SoundCardName;
                }
                else
                {
                    ReadSoundCard(out SoundCardName);
                    this.SoundCardName = SoundCardName;
                    if (!this.SoundCardName.Trim().Equals(string.Empty))
                    {
                        SetAppConfigValue("SoundCardName", SoundCardName);
                    }
                }

                string MicCardName = GetConfigString("MicCardName");
                // Same as the sound card, using the first input device and the "MicCardName" key.
                if (MicCardName != null && !MicCardName.Trim().Equals(string.Empty))
                {
                    this.MicCardName = MicCardName;
                }
                else
                {
                    ReadMicCard(out MicCardName);
                    this.MicCardName = MicCardName;
                    if (!this.MicCardName.Trim().Equals(string.Empty))
                    {
                        SetAppConfigValue("MicCardName", MicCardName);
                    }
                }

                //if show radar track
                string IsShowTrack = GetConfigString("IsShowTrack");
                // Defaults to false; only "1" enables it.
                if (IsShowTrack.Equals("1"))
                {
                    this.IsShowTrack = true;
                }
                else
                {
                    this.IsShowTrack = false;
                }

                //if show device
                string IsShowDevice = GetConfigString("IsShowDevice");
                // Defaults to true; only "0" hides devices.
                if (IsShowDevice.Equals("0"))
                {
                    this.IsShowDevice = false;
                }
                else
                {
                    this.IsShowDevice = true;
                }

                //log file size
                string logFileSize = GetConfigString("LogFileSize");
                // Assigns through the property setter, but the property getter re-reads the config
                // anyway. An empty value gives 10, and text that is not a number throws and ends
                // the method here.
                if (logFileSize != null && !logFileSize.Trim().Equals(string.Empty))
                {
                    LogFileSize = int.Parse(logFileSize.Trim());
                }
                else
                {
                    LogFileSize = 10;
                }

                // This local variable hides the _logLevel field. An empty value gives LogLevel 0,
                // and text that is not a number throws and ends the method.
                string _logLevel = GetConfigString("LogLevel");
                if (_logLevel != null && !_logLevel.Trim().Equals(string.Empty))
                {
                    LogLevel = int.Parse(_logLevel);
                }
                else
                {
                    LogLevel = 0;
                }

                // Normalized to "0" or "1" with a default of "0"; the DSSoundDirection getter
                // reads it, so only "1" gives direction 2.
                string DSCallVoice = GetConfigString("DSCallVoice");
                if (DSCallVoice.Equals("1"))
                {
                    this.DSCallVoice = "1";
                }
                else
                {
                    this.DSCallVoice = "0";
                }

                // Normalized the same way, default "0"; IntComSoundDirection reads it.
                string IntercommVoice = GetConfigString("IntercommVoice");
                if (IntercommVoice.Equals("1"))
                {
                    this.IntercommVoice = "1";
                }
                else
                {
                    this.IntercommVoice = "0";
                }

                // Normalized the same way, default "0"; SIPSoundDirection reads it.
                string SipConnectVoice = GetConfigString("SipConnectVoice");
                if (SipConnectVoice.Equals("1"))
                {
                    this.SipConnectVoice = "1";
                }
                else
                {
                    this.SipConnectVoice = "0";
                }

                string EmgCallVoice = GetConfigString("EmgCallVoice");
                // Inverse default: anything except "0" becomes "1".
                if (EmgCallVoice.Equals("0"))
                {
                    this.EmgCallVoice = "0";
                }
                else
                {
                    this.EmgCallVoice = "1";
                }

                string RecordReplayVoice = GetConfigString("RecordReplayVoice");
                // Inverse default, as for EmgCallVoice: anything except "0" becomes "1".
                if (RecordReplayVoice.Equals("0"))
                {
                    this.RecordReplayVoice = "0";
                }
                else
                {
                    this.RecordReplayVoice = "1";
                }

                // The config key starts with a lowercase letter, unlike the property name, and
                // keys are matched as stored.
                string NumMaxCountPerPage = GetConfigString("numMaxCountPerPage");
                int valueCountPerPage = 0;
                // valueCountPerPage is reused as the target of three TryParse calls, and each call
                // overwrites it. Text that does not parse gives 100000.
                if (int.TryParse(NumMaxCountPerPage.Trim(), out valueCountPerPage))
                {
                    this.NumMaxCountPerPage = valueCountPerPage;
                }
                else
                {
                    this.NumMaxCountPerPage = 100000;
                }

                string MaxCountOfMsg = GetConfigString("MaxCountOfMsg");
                // Falls back to 20 when the text is not an integer; negative or zero values are
                // kept as they are.
                if (int.TryParse(MaxCountOfMsg.Trim(), out valueCountPerPage))
                {
                    this.MaxCountOfMsg = valueCountPerPage;
                }
                else
                {
                    this.MaxCountOfMsg = 20;
                }

                string LogEventCount = GetConfigString("LogEventCount");
                if (int.TryParse(LogEventCount.Trim(), out valueCountPerPage))
                {
                    // A stored 0 is treated like a missing value and becomes 1000. Negative
                    // numbers pass through unchanged.
                    if (valueCountPerPage == 0)
                    {
                        valueCountPerPage = 1000;
                    }
                    this._logEventCount = valueCountPerPage;
                }
                else
                {
                    this._logEventCount = 1000;
                }
                // Always written back, so the file holds the value actually in use; a key that was
                // missing or invalid becomes "1000".
                SetAppConfigValue("LogEventCount", _logEventCount.ToString());

                //add RTP Port 決СRTP port +590д└
                string rtpPort = GetConfigString("RTPPort");
                // TryParse writes 0 on failure, so empty text or a number above 65535, such as
                // "70000", leaves 0, which the next check replaces.
                ushort.TryParse(rtpPort, out _rtpPort);
                if (_rtpPort == 0)
                {
                    _rtpPort = 18000;
                    // The fallback is also saved, so the file then shows the port in use.
                    SetAppConfigValue("RTPPort", "18000");
                }

                // These three keys are only seeded with "0" when empty and are not copied into
                // properties here. The empty item already exists because GetConfigString added it,
                // so SetAppConfigValue updates it.
                string EnforceExportCsv = GetConfigString("EnforceExportCsv");
                if (string.IsNullOrEmpty(EnforceExportCsv))
                {
                    SetAppConfigValue("EnforceExportCsv", "0");
                }

                string PrivateToPrivateCallMute = GetConfigString("PrivateToPrivateCallMute");
                if (string.IsNullOrEmpty(PrivateToPrivateCallMute))
                {
                    SetAppConfigValue("PrivateToPrivateCallMute", "0");
                }

                string EmergencyPanelShrink = GetConfigString("EmergencyPanelShrink");
                if (string.IsNullOrEmpty(EmergencyPanelShrink))
                {
                    SetAppConfigValue("EmergencyPanelShrink", "0");
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged under the "ClientConfig" and
                // "GetInitSystemPara" labels; the exception does not reach the caller.
                LogFileSimple.Log("ClientConfig", "GetInitSystemPara", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The loop breaks after its first pass, so only device index 0 is queried. With no input
        /// devices the name stays empty, and any exception also yields an empty name.
        /// </summary>
        private void ReadMicCard(out string micCardName)
        {
            try
            {
                //Card name
                micCardName = string.Empty;
                uint waveInNumDevs = waveInGetNumDevs();//get mic device's number
                if (waveInNumDevs > 0)
                {
                    for (int i = 0; i < waveInNumDevs; i++)
                    {
                        WAVEINCAPS inCaps = new WAVEINCAPS();
                        // Marshal.SizeOf gives the unmanaged size of the structure, which the
                        // native call uses to know how much to fill.
                        waveInGetDevCaps(i, ref inCaps, Marshal.SizeOf(typeof(WAVEINCAPS)));
                        micCardName = inCaps.szPname.Trim();
                        break;
                    }
                }
            }
            catch
            {
                micCardName = string.Empty;
            }
        }

        /// <summary>
        /// Output-device counterpart of ReadMicCard: only device 0's name is read, and no device or
        /// an exception gives an empty name.
        /// </summary>
        private void ReadSoundCard(out string soudCardName)
        {
            try
            {
                soudCardName = string.Empty;
                uint waveOutNumDevs = waveOutGetNumDevs();
                if (waveOutNumDevs > 0)
                {
                    for (int i = 0; i < waveOutNumDevs; i++)
                    {
                        //Card name
                        WAVEOUTCAPS outCaps = new WAVEOUTCAPS();
                        waveOutGetDevCaps(i, ref outCaps, Marshal.SizeOf(typeof(WAVEOUTCAPS)));
                        soudCardName = outCaps.szPname.Trim();
                        break;
                    }
                }
            }
            catch
            {
                soudCardName = string.Empty;
            }
        }

        /// <summary>
        /// SetSystemFont
        /// </summary>
        public void SetSystemFont()
        {
            // Rebuilds the fonts and time format from the current language. Unlike
            // GetInitSystemPara, it sizes the big fonts as FontSize + 3 and ignores TitleFontSize,
            // so FontSize 12 gives 15 px big and 12 px little fonts. It has no try block, so a
            // missing entry throws to the caller.
            _fontName = GetPluginLanguage("Language", "FontName");
            _fontSize = int.Parse(GetPluginLanguage("Language", "FontSize"));
            _charset = byte.Parse(GetPluginLanguage("Language", "Charset"));
            _timeFormat = GetPluginLanguage("Language", "TimeFormat");

            _bigFontBold = new Font(_fontName, _fontSize + 3, FontStyle.Bold, GraphicsUnit.Pixel, _charset);
            _bigFontRegular = new Font(_fontName, _fontSize + 3, FontStyle.Regular, GraphicsUnit.Pixel, _charset);
            _littleFontBold = new Font(_fontName, _fontSize, FontStyle.Bold, GraphicsUnit.Pixel, _charset);
            _littleFontRegular = new Font(_fontName, _fontSize, FontStyle.Regular, GraphicsUnit.Pixel, _charset);
        }

        /// <summary>
        /// ShortCutKey
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public string ShortCutKey(string keyData)
        {
            return string.Empty;
        }

        /// <summary>
        /// выяфяЯ╓Соы╨БОйФ
        /// </summary>
        /// <param name="index">ать╨</param>
        /// <returns></returns>
        public bool AppendPluginIndex(int index)
        {
            // Returns false and leaves the list unchanged when the index is already present, so
            // each index appears at most once.
            if (_pFloatPluginIndexList.Contains(index))
            {
                return false;
            }
            _pFloatPluginIndexList.Add(index);
            return true;
        }
        /// <summary>
        /// ЁцыьзСх╫Шп╩Ф
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsExistPluginIndex(int index)
        {
            return _pFloatPluginIndexList.Contains(index);
        }

        /// <summary>
        /// ёС╫╪
        /// </summary>
        /// <param name="index"></param>
        public void RemovePluginIndex(int index)
        {
            // Removing an index that is not in the list does nothing.
            _pFloatPluginIndexList.Remove(index);
        }
    }
}

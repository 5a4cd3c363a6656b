/*
 * Holds one process-wide map from call panel GUID to its PTT settings. SetMasterPTTPath loads the
 * map from a '|'-separated record file, and each setter overload goes through Update, which
 * rewrites the whole file after every change. All reads and writes of the map lock on the map.
 * Until SetMasterPTTPath has run, the path is null, so RecordFile.Write skips saving and changes
 * stay in memory only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClientConfig
{
    /// <summary>
    /// PTT settings of one call panel (master, group or dispatcher call)
    /// </summary>
    public class MasterPTTSetting
    {
        public bool IsShortPTT { get; set; }
        public string ShortData { get; set; } = string.Empty;
        /// <summary>0 left, 1 right, 2 both (the configuration decides)</summary>
        public int LeftSound { get; set; } = 2;
        public bool IsMute { get; set; }
        public bool IsChecked { get; set; }
        public int ChooseGroupID { get; set; }
        public int CallType { get; set; }
    }

    /// <summary>
    /// The user's PTT settings per call panel GUID, kept in &lt;user&gt;_PTTSetting.txt
    /// </summary>
    public class MasterPTTSettingList
    {
        private static readonly MasterPTTSettingList _instance = new MasterPTTSettingList();
        private readonly Dictionary<string, MasterPTTSetting> _settings = new Dictionary<string, MasterPTTSetting>();
        private string _path;

        public static MasterPTTSettingList GetInstance
        {
            get { return _instance; }
        }

        public void SetMasterPTTPath(string path)
        {
            lock (_settings)
            {
                _path = path;
                _settings.Clear();
                // Lines with fewer than eight fields are skipped, and a later line with the same
                // GUID replaces the earlier one. A non-numeric field 3, 6 or 7 makes int.Parse
                // throw, which leaves the map partly filled.
                foreach (string[] f in RecordFile.Read(path).Where(f => f.Length >= 8))
                {
                    _settings[f[0]] = new MasterPTTSetting
                    {
                        IsShortPTT = f[1] == "1",
                        ShortData = f[2],
                        LeftSound = int.Parse(f[3]),
                        IsMute = f[4] == "1",
                        IsChecked = f[5] == "1",
                        ChooseGroupID = int.Parse(f[6]),
                        CallType = int.Parse(f[7])
                    };
                }
            }
        }

        /// <summary>
        /// null when the panel has no saved setting
        /// </summary>
        public MasterPTTSetting GetMasterPTTSetting(string guid)
        {
            lock (_settings)
            {
                MasterPTTSetting setting;
                // Returns the live object from the map, so a caller's direct changes to it reach
                // the file only when a later Update rewrites it.
                return _settings.TryGetValue(guid, out setting) ? setting : null;
            }
        }

        public void SetMasterPTTSetting(string guid, int leftSound)
        {
            Update(guid, s => s.LeftSound = leftSound);
        }

        public void SetMasterPTTSetting(string guid, bool isChecked)
        {
            Update(guid, s => s.IsChecked = isChecked);
        }

        public void SetMasterPTTSetting(string guid, int chooseGroupID, int callType)
        {
            Update(guid, s => { s.ChooseGroupID = chooseGroupID; s.CallType = callType; });
        }

        public void SetMasterPTTSetting(string guid, bool isShortPTT, string shortData)
        {
            Update(guid, s => { s.IsShortPTT = isShortPTT; s.ShortData = shortData ?? string.Empty; });
        }

        public void SetMasterPTTSettingMute(string guid, bool isMute)
        {
            Update(guid, s => s.IsMute = isMute);
        }

        /// <summary>
        /// An unknown GUID first gets a default entry (LeftSound 2, empty ShortData), so change
        /// never receives null and the new panel is saved along with the others.
        /// </summary>
        private void Update(string guid, Action<MasterPTTSetting> change)
        {
            lock (_settings)
            {
                MasterPTTSetting setting;
                if (!_settings.TryGetValue(guid, out setting))
                {
                    setting = new MasterPTTSetting();
                    _settings[guid] = setting;
                }
                change(setting);
                // Fields are written in the order SetMasterPTTPath reads them: GUID, short PTT
                // flag, short data, sound side, mute, checked, group ID, call type. ShortData must
                // not contain '|', because the reader splits each line on it.
                RecordFile.Write(_path, _settings.Select(kv => string.Join("|", kv.Key, kv.Value.IsShortPTT ? "1" : "0",
                    kv.Value.ShortData, kv.Value.LeftSound, kv.Value.IsMute ? "1" : "0", kv.Value.IsChecked ? "1" : "0",
                    kv.Value.ChooseGroupID, kv.Value.CallType)));
            }
        }
    }
}

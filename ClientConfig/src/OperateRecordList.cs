/*
 * Keeps named operating flags and one number as strings in a process-wide map.
 * SetOperateRecordPath loads the map from a name|value file, and every property setter rewrites
 * that file whole. The Boolean properties store "1" or "0" and read any other or missing value as
 * false. ChooseShowOrg reads as 0 when its value is missing or not a number.
 */
using System.Collections.Generic;
using System.Linq;

namespace ClientConfig
{
    /// <summary>
    /// The user's last operating state (mutes, tree view choice), kept in &lt;user&gt;_operateRecord.txt as "name|value" lines
    /// </summary>
    public class OperateRecordList
    {
        private static readonly OperateRecordList _instance = new OperateRecordList();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private string _path;

        public static OperateRecordList GetInstance
        {
            get { return _instance; }
        }

        public void SetOperateRecordPath(string path)
        {
            lock (_values)
            {
                _path = path;
                _values.Clear();
                // Only the first two fields are used, so a value containing '|' is cut at that
                // character, and a repeated name keeps the last line's value.
                foreach (string[] f in RecordFile.Read(path).Where(f => f.Length >= 2))
                {
                    _values[f[0]] = f[1];
                }
            }
        }

        public bool IsRightSoundMute { get { return Get("IsRightSoundMute") == "1"; } set { Set("IsRightSoundMute", value ? "1" : "0"); } }
        public bool IsLeftSoundMute { get { return Get("IsLeftSoundMute") == "1"; } set { Set("IsLeftSoundMute", value ? "1" : "0"); } }
        public bool IsMicMute { get { return Get("IsMicMute") == "1"; } set { Set("IsMicMute", value ? "1" : "0"); } }
        public bool IsCallPanelMute { get { return Get("IsCallPanelMute") == "1"; } set { Set("IsCallPanelMute", value ? "1" : "0"); } }
        public bool IsShowDetail { get { return Get("IsShowDetail") == "1"; } set { Set("IsShowDetail", value ? "1" : "0"); } }

        public int ChooseShowOrg
        {
            get { int v; return int.TryParse(Get("ChooseShowOrg"), out v) ? v : 0; }
            set { Set("ChooseShowOrg", value.ToString()); }
        }

        private string Get(string name)
        {
            lock (_values)
            {
                string value;
                return _values.TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        private void Set(string name, string value)
        {
            lock (_values)
            {
                _values[name] = value;
                // Until SetOperateRecordPath has set the path, RecordFile.Write does nothing, so
                // changes stay in memory only.
                RecordFile.Write(_path, _values.Select(kv => kv.Key + "|" + kv.Value));
            }
        }
    }
}

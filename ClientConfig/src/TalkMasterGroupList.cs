/*
 * Loads the open call panels as an index-to-GUID map sorted by index, replaced on each
 * SetTalkMasterGroupPath call. Nothing here writes the file back.
 */
using System.Collections.Generic;
using System.Linq;

namespace ClientConfig
{
    /// <summary>
    /// The call panels the user keeps open, in order: &lt;user&gt;_talkMasterGroup.txt, "index|GUID" a line
    /// </summary>
    public class TalkMasterGroupList
    {
        private static readonly TalkMasterGroupList _instance = new TalkMasterGroupList();
        private SortedDictionary<int, string> _talkMasterList = new SortedDictionary<int, string>();

        public static TalkMasterGroupList GetInstance
        {
            get { return _instance; }
        }

        public void SetTalkMasterGroupPath(string path)
        {
            // A repeated index makes ToDictionary throw, and a non-numeric index makes int.Parse
            // throw. In both cases the previous list stays, because the field is assigned only at
            // the end.
            _talkMasterList = new SortedDictionary<int, string>(RecordFile.Read(path).Where(f => f.Length >= 2)
                .ToDictionary(f => int.Parse(f[0]), f => f[1]));
        }

        public SortedDictionary<int, string> GetTalkMasterList()
        {
            return _talkMasterList;
        }
    }
}

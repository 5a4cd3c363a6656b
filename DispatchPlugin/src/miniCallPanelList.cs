/*
 * Keeps one process-wide registry of mini call sessions keyed by master guid, reached through the
 * GetIntance singleton. Every read and write of the dictionary happens inside one lock. Lookups by
 * guid return null when the guid is absent, and the lookup by command guid scans all entries.
 */
using System.Collections.Generic;

namespace DispatchPlugin
{
    public class miniCallPanelList
    {
        /// <summary>
        /// Created on the first read of GetIntance and kept for the life of the process.
        /// </summary>
        private static miniCallPanelList _pCallSessionList = null;
        private Dictionary<string, IMiniCallSession> _miniCallSessionList = new Dictionary<string, IMiniCallSession>();
        private object _lock = new object();
        private miniCallPanelList()
        {
        }

        public static miniCallPanelList GetIntance
        {
            get
            {
                if (_pCallSessionList == null)
                {
                    _pCallSessionList = new miniCallPanelList();
                }
                return _pCallSessionList;
            }
        }

        public Dictionary<string, IMiniCallSession> GetMiniCallSession()
        {
            lock (_lock)
            {
                // Returns the stored dictionary itself, not a copy, so the lock covers only the
                // moment it is handed out.
                return this._miniCallSessionList;
            }
        }

        public void AppendMiniCallPanel(string masterGuid, IMiniCallSession miniCallSession)
        {
            lock (_lock)
            {
                // Indexer assignment, so adding a guid that already exists replaces the earlier
                // session instead of throwing.
                this._miniCallSessionList[masterGuid] = miniCallSession;
            }
        }

        public void RemoveMiniCallPanel(string masterGuid)
        {
            lock (_lock)
            {
                // Removing a guid that is not present does nothing.
                if (this._miniCallSessionList.ContainsKey(masterGuid))
                {
                    this._miniCallSessionList.Remove(masterGuid);
                }
            }
        }

        /// <summary>
        /// 判断呼叫是否存在
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <returns></returns>
        public bool IsExistCallSession(string masterGuid)
        {
            lock (_lock)
            {
                // Gives the same result as IsExistMiniCallSessionByMasterGuid.
                return this._miniCallSessionList.ContainsKey(masterGuid);
            }
        }

        public void ClearMiniCallPanel()
        {
            lock (_lock)
            {
                this._miniCallSessionList.Clear();
            }
        }

        public IMiniCallSession GetMiniCallSessionByMasterGuid(string masterGuid)
        {
            lock (_lock)
            {
                if (this._miniCallSessionList.ContainsKey(masterGuid))
                {
                    return this._miniCallSessionList[masterGuid];
                }
                return null;
            }
        }

        public IMiniCallSession GetCallSessionByCmdGUID(string cmdGUID)
        {
            lock (_lock)
            {
                // Linear scan that returns the first session in enumeration order whose CmdGUID
                // matches. cmdGUID must not be null because Equals is called on it, and sessions
                // with a null CmdGUID never match.
                foreach (var Element in this._miniCallSessionList)
                {
                    if (cmdGUID.Equals(Element.Value.CmdGUID))
                    {
                        return Element.Value;
                    }
                }
                return null;
            }
        }

        public bool IsExistMiniCallSessionByMasterGuid(string masterGuid)
        {
            lock (_lock)
            {
                return this._miniCallSessionList.ContainsKey(masterGuid);
            }
        }

        public void RemoveBigCallPanel()
        {

        }
    }
}

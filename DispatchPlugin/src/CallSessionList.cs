using System;
using System.Collections.Generic;

namespace DispatchPlugin
{
    /// <summary>
    /// Registry of the call sessions docked in the dispatch view (UCDispatchMain), keyed by the
    /// GUID of the equipment they talk through (master, intercom or SIP line); every access to
    /// the dictionary goes through _lock.
    /// </summary>
    public class CallSessionList
    {
        private static CallSessionList _pCallSessionList = null;
        private Dictionary<string, ICallSession> _callSessionList = new Dictionary<string, ICallSession>();
        private Object _lock = new Object();

        private CallSessionList()
        {
        }

        public static CallSessionList GetIntance
        {
            get
            {
                if (_pCallSessionList == null)
                {
                    _pCallSessionList = new CallSessionList();
                }
                return _pCallSessionList;
            }
        }

        /// <summary>
        /// 添加通话界面
        /// </summary>
        public void AddCallSession(string equipmentGuid, ICallSession callSession)
        {
            lock (_lock)
            {
                _callSessionList[equipmentGuid] = callSession;
            }
        }

        /// <summary>
        /// 移除通话界面
        /// </summary>
        public void RemoveSession(string equipmentGuid)
        {
            lock (_lock)
            {
                if (_callSessionList.ContainsKey(equipmentGuid))
                {
                    _callSessionList.Remove(equipmentGuid);
                }
            }
        }

        public bool IsExistCallSession(string equipmentGuid)
        {
            lock (_lock)
            {
                return _callSessionList.ContainsKey(equipmentGuid);
            }
        }

        public void ClearCallSession()
        {
            lock (_lock)
            {
                _callSessionList.Clear();
            }
        }

        public ICallSession GetCallSessionByEquipmentGUID(string equipmentGuid)
        {
            lock (_lock)
            {
                if (_callSessionList.ContainsKey(equipmentGuid))
                {
                    return _callSessionList[equipmentGuid];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns a copy, so callers may add or remove sessions while they walk it.
        /// </summary>
        public Dictionary<string, ICallSession> GetCallSessionList()
        {
            lock (_lock)
            {
                return new Dictionary<string, ICallSession>(_callSessionList);
            }
        }

        public ICallSession GetCallSessionByCmdGUID(string cmdGUID)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, ICallSession> p in _callSessionList)
                {
                    if (cmdGUID.Equals(p.Value.CmdGUID))
                    {
                        return p.Value;
                    }
                }
                return null;
            }
        }
    }
}

using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary> 在线调度列表 </summary>
    public class OnlineDispatcherList
    {
        /// <summary>
        /// 在线调度列表对象
        /// </summary>
        private static OnlineDispatcherList _pOnlineDispatcherList;

        /// <summary>
        /// 存放在线调度列表的容器
        /// </summary>
        private Dictionary<string, IOnlineDispatcher> _dispatcherList =
            new Dictionary<string, IOnlineDispatcher>();

        /// <summary>
        /// 线程锁，用于操作临界数据
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 获取在线调度列表对象
        /// </summary>
        public static OnlineDispatcherList GetIntance
        {
            get
            {
                if (_pOnlineDispatcherList == null)
                {
                    _pOnlineDispatcherList = new OnlineDispatcherList();
                }
                return _pOnlineDispatcherList;
            }
        }

        /// <summary>
        /// 获取所有在线调度，以ID为key，键值对方式返回
        /// </summary>
        /// <returns> 以键值对返回的在线调度 </returns>
        public Dictionary<string, IOnlineDispatcher> GetOnlineDispatchers()
        {
            // Returns a copy taken under the lock, so callers can enumerate it safely.
            lock (_lock)
            {
                return new Dictionary<string, IOnlineDispatcher>(_dispatcherList);
            }
        }

        /// <summary>
        /// 添加在线调度
        /// </summary>
        /// <param name="onlineDispatcher"> 在线调度对象 </param>
        public void AppendOnlineDispatcher(IOnlineDispatcher onlineDispatcher)
        {
            lock (_lock)
            {
                // A null dispatcher is ignored here, but a dispatcher whose DispatcherGUID is null
                // still makes the dictionary throw.
                if (onlineDispatcher == null)
                {
                    return;
                }
                string guid = onlineDispatcher.DispatcherGUID;
                // A dispatcher that logs in again with the same GUID replaces its earlier entry,
                // so the count does not grow.
                _dispatcherList[guid] = onlineDispatcher;
            }
        }

        /// <summary>
        /// 获取在线调度台数量
        /// </summary>
        /// <returns> 在线调度台数量 </returns>
        public int GetOnlineDispatcherCount()
        {
            lock (_lock)
            {
                return _dispatcherList.Count;
            }
        }

        /// <summary>
        /// 判断给定的调度台是否在线
        /// </summary>
        /// <param name="dispatcherGuid"> 调度台ID </param>
        /// <returns> 在线返回true，否则返回false </returns>
        public bool IsExistOnlineDispatcher(string dispatcherGuid)
        {
            // Reads without the lock, so it can race with a concurrent add or delete.
            return _dispatcherList.ContainsKey(dispatcherGuid);
        }

        /// <summary>
        /// 删除在线调度台
        /// </summary>
        /// <param name="dispatcherGUID"> 调度台ID </param>
        /// <returns> 操作结果ID </returns>
        public int DeleteOnlineDispatcher(string dispatcherGUID)
        {
            lock (_lock)
            {
                if (_dispatcherList.ContainsKey(dispatcherGUID))
                {
                    _dispatcherList.Remove(dispatcherGUID);
                    // Returns 0 when removed and 1 when the GUID was not present; the caller gets
                    // no other status.
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// 通过给定的调度台ID获取调度台
        /// </summary>
        /// <param name="dispatcherGUID"> 调度台ID </param>
        /// <returns> 调度台 </returns>
        public IOnlineDispatcher GetOnlineDispatcher(string dispatcherGUID)
        {
            lock (_lock)
            {
                if (_dispatcherList.ContainsKey(dispatcherGUID))
                {
                    return _dispatcherList[dispatcherGUID];
                }
            }
            return null;
        }

        /// <summary>
        /// 通过调度台的用户名获取调度台显示名
        /// </summary> 
        /// <param name="dispatcherName"> 调度台名称 </param>
        /// <returns> 调度台显示名 </returns>
        public string GetDispatchNameAlias(string dispatcherName)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, IOnlineDispatcher> pValue in _dispatcherList)
                {
                    // Matches by user name, not by key, and the first match in dictionary order
                    // wins if two stations share a name. A station with a null UserName makes
                    // Equals throw.
                    if (pValue.Value.UserName.Equals(dispatcherName))
                    {
                        return pValue.Value.DisplayName;
                    }
                }
                // With no match the input name itself comes back, so the caller always has
                // something to display.
                return dispatcherName;
            }
        }

        /// <summary>
        /// 通过调度台的用户名返回调度台图片路径
        /// </summary>
        /// <param name="dispatcherName"> 调度台用户名 </param>
        /// <returns> 调度台图片路径 </returns>
        public string GetDispatcherPictureGuid(string dispatcherName)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, IOnlineDispatcher> pValue in _dispatcherList)
                {
                    if (pValue.Value.UserName.Equals(dispatcherName))
                    {
                        return pValue.Value.PictureGuid;
                    }
                }
                // No match yields an empty string, not null.
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过调度台的用户名返回调度台ID
        /// </summary>
        /// <param name="dispatcherName"> 调度台的用户名 </param>
        /// <returns> 调度台ID </returns>
        public string GetDispatcherGuid(string dispatcherName)
        {
            lock (_lock)
            {
                foreach (KeyValuePair<string, IOnlineDispatcher> pValue in _dispatcherList)
                {
                    if (pValue.Value.UserName.Equals(dispatcherName))
                    {
                        return pValue.Value.DispatcherGUID;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过调度台ID返回调度台用户名
        /// </summary>
        /// <param name="userGuid"> 调度台ID </param>
        /// <returns> 调度台的用户名 </returns>
        public string GetDispatcherNameByGuid(string userGuid)
        {
            lock (_lock)
            {
                if (_dispatcherList.ContainsKey(userGuid))
                {
                    // The stored value is already an IOnlineDispatcher, so this cast always
                    // succeeds.
                    IOnlineDispatcher pDispatcher = _dispatcherList[userGuid] as IOnlineDispatcher;
                    return pDispatcher.UserName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 清除列表中在线的调度台
        /// </summary>
        public void ClearOnLineDispatcher()
        {
            lock (_lock)
            {
                _dispatcherList.Clear();
            }
        }
    }
}

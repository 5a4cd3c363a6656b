/*
 * Keeps one process-wide dictionary of ITimeMessage objects keyed by GUID string, reached through
 * the static GetIntance property. Every read and write takes the same private lock, and
 * GetTimeMessageList returns a shallow copy for enumeration. Unlike TelemetryList, both Append and
 * Update assign through the indexer, so each inserts a new entry or overwrites an existing one and
 * neither throws on a duplicate GUID.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public class TimeMessageList
    {
        /// <summary>
        /// Created on the first access to GetIntance and kept for the life of the process.
        /// </summary>
        private static TimeMessageList _pTimeMessageList = null;
        private Dictionary<string, ITimeMessage> _pTimeMessage = new Dictionary<string, ITimeMessage>();
        private readonly object _lock = new object();

        private TimeMessageList()
        {
        }
        /// <summary>
        /// 获取实例对象的接口
        /// </summary>
        public static TimeMessageList GetIntance
        {
            get
            {
                if (_pTimeMessageList == null)
                {
                    _pTimeMessageList = new TimeMessageList();
                }
                return _pTimeMessageList;
            }
        }
        /// <summary>
        /// 获取短信列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ITimeMessage> GetTimeMessageList()
        {
            lock (_lock)
            {
                // Only the dictionary is copied; the ITimeMessage objects are shared with the
                // original.
                return new Dictionary<string, ITimeMessage>(_pTimeMessage);
            }
        }
        /// <summary>
        /// 获取短信
        /// </summary>
        /// <returns></returns>
        public ITimeMessage GetTimeMessage(string timeMessageGuid)
        {
            lock (_lock)
            {
                // An unknown GUID gives null; a null GUID makes ContainsKey throw
                // ArgumentNullException.
                if (_pTimeMessage.ContainsKey(timeMessageGuid))
                {
                    return _pTimeMessage[timeMessageGuid];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 添加短信
        /// </summary>
        /// <param name="timeMessageGuid"></param>
        /// <param name="timeMessage"></param>
        public void AppendTimeMessage(string timeMessageGuid, ITimeMessage timeMessage)
        {
            lock (_lock)
            {
                // Indexer assignment, so appending a GUID that already exists replaces the earlier
                // message, the same as UpdateTimeMessage.
                _pTimeMessage[timeMessageGuid] = timeMessage;
            }
        }
        /// <summary>
        /// 添加短信
        /// </summary>
        /// <param name="timeMessage"></param>
        public void AppendTimeMessage(ITimeMessage timeMessage)
        {
            lock (_lock)
            {
                // The key is read from the message itself; a null message throws
                // NullReferenceException, and the lock is still released.
                _pTimeMessage[timeMessage.TimeMessageGuid] = timeMessage;
            }
        }
        /// <summary>
        /// 更新短信
        /// </summary>
        /// <param name="timeMessageGuid"></param>
        /// <param name="timeMessage"></param>
        public void UpdateTimeMessage(string timeMessageGuid, ITimeMessage timeMessage)
        {
            lock (_lock)
            {
                _pTimeMessage[timeMessageGuid] = timeMessage;
            }
        }
        /// <summary>
        /// 更新短信
        /// </summary>
        /// <param name="timeMessage"></param>
        public void UpdateTimeMessage(ITimeMessage timeMessage)
        {
            lock (_lock)
            {
                _pTimeMessage[timeMessage.TimeMessageGuid] = timeMessage;
            }
        }
        /// <summary>
        /// 删除短信
        /// </summary>
        /// <param name="timeMessageGuid"></param>
        public void DeleteTimeMessage(string timeMessageGuid)
        {
            lock (_lock)
            {
                // Removing an unknown GUID returns false, and that result is ignored, so it does
                // nothing.
                _pTimeMessage.Remove(timeMessageGuid);
            }
        }
        /// <summary>
        /// 删除所有短信
        /// </summary>
        public void ClearTimeMessage()
        {
            lock (_lock)
            {
                // Empties the shared dictionary; copies already handed out by GetTimeMessageList
                // keep their entries.
                _pTimeMessage.Clear();
            }
        }

    }
}

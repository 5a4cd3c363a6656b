/*
 * Keeps one process-wide table of emergency alarm records keyed by their string ID, reached
 * through GetIntance. Every read or write of the table takes the same lock, and GetEmgAlarmList
 * hands out a copy of the table rather than the table itself. Appends overwrite any entry already
 * stored under the same ID, while status changes and removals do nothing when the ID is not
 * present.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{
    public class EmgAlarmList
    {
        /// <summary>
        /// Created on the first read of GetIntance and reused for every later read.
        /// </summary>
        private static EmgAlarmList _pEmgAlarmListList;                          //报警信息管理类实例

        private readonly Dictionary<string, EmgAlarmInfo>
            _pEmgAlarmLists = new Dictionary<string, EmgAlarmInfo>();          //报警信息器
        private object _lock = new object();                                //线程锁，用于操作临界数据

        /// <summary>
        /// 报警信息管理类构造函数
        /// </summary>
        private EmgAlarmList() { }


        /// <summary>
        /// 获取报警信息管理类实例
        /// </summary>
        /// <returns>报警信息管理类实例</returns>
        public static EmgAlarmList GetIntance
        {
            get
            {
                if (_pEmgAlarmListList == null)
                {
                    _pEmgAlarmListList = new EmgAlarmList();
                }
                return _pEmgAlarmListList;
            }
        }

        /// <summary>
        /// 获取报警信息器
        /// </summary>
        /// <returns>报警信息器</returns>
        public Dictionary<string, EmgAlarmInfo> GetEmgAlarmList()
        {
            lock (_lock)
            {
                // Returns a copy taken under the lock, so callers may enumerate it safely.
                return new Dictionary<string, EmgAlarmInfo>(_pEmgAlarmLists);
            }
        }

        /// <summary>
        /// 添加报警信息
        /// </summary>
        /// <param name="EmgGUID">报警ID</param>
        /// <param name="EmgAlarmList">报警</param>
        public void AppendEmgAlarmList(string EmgGUID, EmgAlarmInfo EmgAlarmList)
        {
            lock (_lock)
            {
                // Indexer assignment adds a new key or replaces the record already stored under
                // it, so a repeated ID never throws.
                _pEmgAlarmLists[EmgGUID] = EmgAlarmList;
            }
        }

        /// <summary>
        /// 更新报警状态
        /// </summary>
        /// <param name="EmgGUID">报警ID</param>
        /// <param name="active">是否触发报警</param>
        public void UpdateEmgAlarmListStatus(string EmgGUID, bool active)
        {
            lock (_lock)
            {
                if (_pEmgAlarmLists.ContainsKey(EmgGUID))
                {
                    EmgAlarmInfo alarm = _pEmgAlarmLists[EmgGUID];
                }
            }
        }

        /// <summary>
        /// 添加报警信息
        /// </summary>
        /// <param name="EmgAlarmList">报警</param>
        public void AppendEmgAlarmList(EmgAlarmInfo EmgAlarmList)
        {
            lock (_lock)
            {
                // Keys the record by its own EmgGUID, so this overload and the one taking an
                // explicit ID agree only when the caller passes that same value.
                _pEmgAlarmLists[EmgAlarmList.EmgGUID] = EmgAlarmList;
            }
        }

        /// <summary>
        /// 移除报警信息
        /// </summary>
        /// <param name="EmgGUID">报警ID</param>
        public void RemoveEmgAlarmList(string EmgGUID)
        {
            lock (_lock)
            {
                if (_pEmgAlarmLists.ContainsKey(EmgGUID))
                {
                    // Remove is reached only for a present key; an unknown ID is ignored.
                    _pEmgAlarmLists.Remove(EmgGUID);
                }
            }
        }

        /// <summary>
        /// 设置报警状态
        /// </summary>
        /// <param name="emgGuid">报警ID</param>
        /// <param name="emgState">报警状态</param>
        /// <param name="locker">报警处理者</param>
        public void SetEmgAlarmStatus(string emgGuid, string emgState, string locker)
        {
            lock (_lock)
            {
                if (_pEmgAlarmLists.ContainsKey(emgGuid))
                {
                    EmgAlarmInfo alarm = _pEmgAlarmLists[emgGuid];
                    // Sets state and handler on the record held under this ID; an unknown ID
                    // leaves the table untouched.
                    alarm.EmgState = emgState;
                    alarm.UnLocker = locker;
                }
            }
        }

        /// <summary>
        /// 清除报警信息器
        /// </summary>
        public void ClearEmgAlarmList()
        {
            lock (_lock)
            {
                // Empties the table but keeps the single instance, so later appends still go to
                // the same store.
                _pEmgAlarmLists.Clear();
            }
        }

    }
}

/*
 * Keeps one process-wide dictionary of ITelemetry objects keyed by GUID string, reached through
 * the static GetIntance property. Every read and write takes the same private lock, and
 * GetTelemetryList returns a shallow copy that callers can enumerate while the original changes.
 * Append uses Dictionary.Add and so differs from Update, which inserts or overwrites.
 */
using System;
using System.Collections.Generic;

namespace BasicDataContainer
{
    public class TelemetryList
    {
        /// <summary>
        /// Created on the first access to GetIntance and kept for the life of the process.
        /// </summary>
        private static TelemetryList _pTelemetryList = null;
        private Dictionary<string, ITelemetry> _pTelemetry = new Dictionary<string, ITelemetry>();
        private readonly object _lock = new object();

        private TelemetryList()
        {
        }
        /// <summary>
        /// 获取实例对象的接口
        /// </summary>
        public static TelemetryList GetIntance
        {
            get
            {
                if (_pTelemetryList == null)
                {
                    _pTelemetryList = new TelemetryList();
                }
                return _pTelemetryList;
            }
        }
        /// <summary>
        /// 获取遥测列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ITelemetry> GetTelemetryList()
        {
            lock (_lock)
            {
                // Copies the key/value pairs into a new dictionary; the ITelemetry objects
                // themselves are shared, so changes made to them show through both.
                return new Dictionary<string, ITelemetry>(_pTelemetry);
            }
        }
        /// <summary>
        /// 获取遥测
        /// </summary>
        /// <returns></returns>
        public ITelemetry GetTelemetry(string telemetryGuid)
        {
            lock (_lock)
            {
                // An unknown GUID gives null rather than an exception; a null GUID makes
                // ContainsKey throw ArgumentNullException.
                if (_pTelemetry.ContainsKey(telemetryGuid))
                {
                    return _pTelemetry[telemetryGuid];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 添加遥测
        /// </summary>
        /// <param name="telemetryGuid"></param>
        /// <param name="telemetry"></param>
        public void AppendTelemetry(string telemetryGuid, ITelemetry telemetry)
        {
            lock (_lock)
            {
                // Add throws ArgumentException if the GUID is already present, so appending the
                // same GUID twice fails; UpdateTelemetry replaces instead.
                _pTelemetry.Add(telemetryGuid, telemetry);
                Console.WriteLine("----------------");
            }
        }
        /// <summary>
        /// 添加遥测
        /// </summary>
        /// <param name="telemetry"></param>
        public void AppendTelemetry(ITelemetry telemetry)
        {
            lock (_lock)
            {
                // The key comes from the telemetry's own TelemetryGuid; a null telemetry throws
                // NullReferenceException, and lock still releases _lock on the way out.
                _pTelemetry.Add(telemetry.TelemetryGuid, telemetry);
                Console.WriteLine("----------------");
            }
        }
        /// <summary>
        /// 更新遥测
        /// </summary>
        /// <param name="telemetryGuid"></param>
        /// <param name="telemetry"></param>
        public void UpdateTelemetry(string telemetryGuid, ITelemetry telemetry)
        {
            lock (_lock)
            {
                // Indexer assignment adds the entry if it is absent or replaces it if present, so
                // this does not fail on a missing or duplicate GUID.
                _pTelemetry[telemetryGuid] = telemetry;
            }
        }
        /// <summary>
        /// 更新遥测
        /// </summary>
        /// <param name="telemetry"></param>
        public void UpdateTelemetry(ITelemetry telemetry)
        {
            lock (_lock)
            {
                _pTelemetry[telemetry.TelemetryGuid] = telemetry;
            }
        }
        /// <summary>
        /// 删除遥测
        /// </summary>
        /// <param name="TelemetryGuid"></param>
        public void DeleteTelemetry(string TelemetryGuid)
        {
            lock (_lock)
            {
                // Remove returns false for an unknown GUID; that result is dropped, so deleting a
                // missing entry does nothing.
                _pTelemetry.Remove(TelemetryGuid);
            }
        }
        /// <summary>
        /// 删除所有遥测
        /// </summary>
        public void ClearTelemetry()
        {
            lock (_lock)
            {
                _pTelemetry.Clear();
            }
        }

    }
}

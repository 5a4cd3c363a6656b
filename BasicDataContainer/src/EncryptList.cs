using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 加密列表信息类
    /// </summary>
    public class EncryptList
    {
        /// <summary>
        /// 加密列表管理类实例
        /// </summary>
        private static EncryptList _pEncryptList;

        /// <summary>
        /// 加密信息集合
        /// </summary>
        private Dictionary<string, IEncrypt>
            _pEncrypt = new Dictionary<string, IEncrypt>();

        /// <summary>
        /// 线程锁
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 加密信息管理类构造函数
        /// </summary>
        private EncryptList() { }

        /// <summary>
        /// 获取加密信息管理类实例
        /// </summary>
        /// <returns>加密信息管理类实例</returns>
        public static EncryptList GetIntance
        {
            // Lazily created without a lock, so two threads can each create their own key store on
            // first use.
            get
            {
                if (_pEncryptList == null)
                {
                    _pEncryptList = new EncryptList();
                }
                return _pEncryptList;
            }
        }

        /// <summary>
        /// 获取加密信息器
        /// </summary>
        /// <returns>加密信息器</returns>
        public Dictionary<string, IEncrypt> GetEncryptList()
        {
            lock (_lock)
            {
                // Returns a copy of the key table; changes made to it do not affect the store.
                return new Dictionary<string, IEncrypt>(_pEncrypt);
            }
        }

        /// <summary>
        /// 通过加密信息ID获取加密信息
        /// </summary>
        /// <param name="encryptGuid"></param>
        /// <returns></returns>
        public IEncrypt GetEncrypt(string encryptGuid)
        {
            lock (_lock)
            {
                // A missing GUID yields null rather than an exception.
                if (!_pEncrypt.ContainsKey(encryptGuid))
                {
                    return null;
                }
                return _pEncrypt[encryptGuid];
            }
        }

        /// <summary>
        /// 添加加密信息
        /// </summary>
        /// <param name="encryptGuid"></param>
        ///  <param name="encrypt"></param >
        public void AppendEncrypt(string encryptGuid, IEncrypt encrypt)
        {
            lock (_lock)
            {
                // Adding and updating are the same operation here: an existing entry with this
                // GUID is replaced.
                _pEncrypt[encryptGuid] = encrypt;
            }
        }

        /// <summary>
        /// 添加加密信息
        /// </summary>
        /// <param name="encrypt">加密信息</param>
        public void AppendEncrypt(IEncrypt encrypt)
        {
            lock (_lock)
            {
                _pEncrypt[encrypt.Guid] = encrypt;
            }
        }

        /// <summary>
        /// 更新加密信息
        /// </summary>
        /// <param name="telemetryGuid">加密信息ID</param>
        /// <param name="telemetry">加密信息</param>
        public void UpdateEncrypt(string telemetryGuid, IEncrypt telemetry)
        {
            lock (_lock)
            {
                // Behaves like the AppendEncrypt overloads: this adds the entry if the GUID was
                // not already present.
                _pEncrypt[telemetryGuid] = telemetry;
            }
        }

        /// <summary>
        /// 更新加密信息器
        /// </summary>
        /// <param name="encrypt">加密信息</param>
        public void UpdateEncrypt(IEncrypt encrypt)
        {
            lock (_lock)
            {
                _pEncrypt[encrypt.Guid] = encrypt;
            }
        }

        /// <summary>
        /// 删除加密信息
        /// </summary>
        /// <param name="encryptGuid">加密信息ID</param>
        public void DeleteEncrypt(string encryptGuid)
        {
            lock (_lock)
            {
                // Removing a GUID that is not present does nothing and does not throw.
                _pEncrypt.Remove(encryptGuid);
            }
        }

        /// <summary>
        /// 清除加密信息器
        /// </summary>
        public void ClearEncrypt()
        {
            lock (_lock)
            {
                _pEncrypt.Clear();
            }
        }
    }
}

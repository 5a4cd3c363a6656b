/*
 * Keeps one shared table of mail servers keyed by GUID, and every read and change takes the same
 * lock. Adding under an existing key replaces that entry. Readers get a copy of the table.
 */
using System.Collections.Generic;
namespace BasicDataContainer
{
    /// <summary>
    /// 邮箱服务器信息单例类 
    /// </summary>
    public class MailServerList
    {
        private static MailServerList _pMailList = null;
        private Dictionary<string, MailServer> _pMailServer = new Dictionary<string, MailServer>();
        private object _lock = new object();

        private MailServerList() { }

        /// <summary>
        /// Creates the instance on the first read and returns that same one afterwards.
        /// </summary>
        public static MailServerList GetIntance
        {
            get
            {
                if (_pMailList == null)
                {
                    _pMailList = new MailServerList();
                }
                return _pMailList;
            }
        }

        /// <summary>
        /// 返回所有邮箱服务器信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, MailServer> GetMailServerList()
        {
            lock (_lock)
            {
                // Returns a new dictionary, so adding or removing keys in the result leaves the
                // stored table unchanged.
                return new Dictionary<string, MailServer>(_pMailServer);
            }
        }

        /// <summary>
        /// 增加邮箱服务器信息
        /// </summary>
        /// <param name="mailServeruid"></param>
        /// <param name="mailServer"></param>
        public void AppendMailServer(string mailServeruid, MailServer mailServer)
        {
            lock (_lock)
            {
                // Uses indexer assignment, so a repeated GUID overwrites the earlier server
                // instead of throwing as Add would.
                _pMailServer[mailServeruid] = mailServer;
            }
        }

        public void AppendMailServer(MailServer mailServer)
        {
            lock (_lock)
            {
                // Keys by the server's own MailGUID. A null server or a null MailGUID throws.
                _pMailServer[mailServer.MailGUID] = mailServer;
            }
        }

        /// <summary>
        /// 删除邮箱服务器
        /// </summary>
        /// <param name="guid"></param>
        public void RemoveMailServer(string guid)
        {
            lock (_lock)
            {
                // An unknown GUID is ignored and the table is left as it was.
                if (_pMailServer.ContainsKey(guid))
                {
                    _pMailServer.Remove(guid);
                }
            }
        }

        /// <summary>
        /// 清空邮箱列表
        /// </summary>
        public void ClearMailServer()
        {
            lock (_lock)
            {
                _pMailServer.Clear();
            }
        }
    }
}

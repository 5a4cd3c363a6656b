/*
 * Keeps one process-wide set of user accounts keyed by the GUID each account reports, plus a
 * reference to the current account, reached through the static GetIntance property. The dictionary
 * is guarded by a private lock and handed out as a shallow copy. CurrentUserAccount is a plain
 * field outside the lock and is not checked against the dictionary.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 用户账户列表的单例模式类
    /// </summary>
    public class UserAccountList
    {
        /// <summary>
        /// Created on the first access to GetIntance and kept for the life of the process.
        /// </summary>
        private static UserAccountList _pUserAccountList = null;
        // 当前用户账户
        private IUserAccount _CurrentUserAccount = null;
        //系统中的用户账户列表
        private Dictionary<string, IUserAccount> _pUserAccounts = new Dictionary<string, IUserAccount>();
        private readonly object _lock = new object();
        /// <summary>
        /// 构造函数
        /// </summary>
        private UserAccountList()
        {
        }

        /// <summary>
        /// 获取实例对象的接口
        /// </summary>
        public static UserAccountList GetIntance
        {
            get
            {
                if (_pUserAccountList == null)
                {
                    _pUserAccountList = new UserAccountList();
                }
                return _pUserAccountList;
            }
        }
        /// <summary>
        /// 当前用户账户
        /// </summary>
        public IUserAccount CurrentUserAccount
        {
            get { return _CurrentUserAccount; }
            set { _CurrentUserAccount = value; }
        }
        /// <summary>
        /// 获取系统中的用户账户列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IUserAccount> GetUserAccountList()
        {
            lock (_lock)
            {
                return new Dictionary<string, IUserAccount>(_pUserAccounts);
            }
        }

        /// <summary>
        /// 添加用户账户到列表中
        /// </summary>
        /// <param name="pUserAccount"></param>
        public void AppendUserAccountList(IUserAccount pUserAccount)
        {
            string strCmdGUID;
            lock (_lock)
            {
                // The key comes from the account itself, so appending an account whose GUID is
                // already present replaces the earlier entry; a null account throws
                // NullReferenceException, and the lock is still released.
                strCmdGUID = pUserAccount.GetUserGUID();
                _pUserAccounts[strCmdGUID] = pUserAccount;
            }
        }

        /// <summary>
        /// 删除用户账户
        /// </summary>
        /// <param name="guid"></param>
        public bool DeleteUserAccount(string guid)
        {
            lock (_lock)
            {

                // Returns false for an unknown GUID instead of throwing, so callers can tell
                // whether anything was removed.
                if (_pUserAccounts.ContainsKey(guid))
                {
                    _pUserAccounts.Remove(guid);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 删除所有用户账户
        /// </summary>
        public void ClearUserAccount()
        {
            lock (_lock)
            {
                // Clearing the list leaves CurrentUserAccount untouched.
                _pUserAccounts.Clear();
            }
        }
    }
}

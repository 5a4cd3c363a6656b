/*
 * Stores one user's account record as plain fields read and written through get/set pairs and
 * properties. It also holds three lists: permission entries, master GUIDs and group GUIDs. The
 * lists are appended to under a private lock and handed out as the live instances.
 * GetPermissionByName is the one method with logic: it scans the permission entries and allows
 * anything it cannot find or read.
 */
using System;
using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 用户账号对象
    /// </summary>
    public class UserAccount : IUserAccount
    {
        private string _userGUID = string.Empty;
        private string _userName = string.Empty;
        private string _displayName = string.Empty;
        private string _description = string.Empty;
        private string _pwd = string.Empty;
        /// <summary>
        /// Zero until SetRole is called, and no range is enforced here.
        /// </summary>
        private int _role = 0;
        private string _callID = string.Empty;
        /// <summary>
        /// Entries are never replaced or removed here. Appending the same permission name twice
        /// keeps both, and GetPermissionByName answers from the first.
        /// </summary>
        private List<IPermissionWord> _pPermissionWordList = new List<IPermissionWord>();
        private List<string> _pMasterGUID = new List<string>();
        private List<string> _groupGUID = new List<string>();
        private string _result = string.Empty;
        private object _lock = new object();

        private string _picGUID = string.Empty;
        //图片GUID
        private string _picGuid = string.Empty;

        /// <summary>
        /// 用户状态（注销，登陆）
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 心跳间隔
        /// </summary>
        public int HeartbeatInterval { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserAccount()
            : base()
        {
        }

        /// <summary>
        /// 获取用户标识
        /// </summary>
        /// <returns></returns>
        public string GetUserGUID()
        {
            return _userGUID;
        }

        /// <summary>
        /// 设置用户标识
        /// </summary>
        /// <param name="userGUID"></param>
        public void SetUserGUID(string userGUID)
        {
            _userGUID = userGUID;
        }

        /// <summary>
        /// 获取登陆名
        /// </summary>
        /// <returns></returns>
        public string GetUserName()
        {
            return _userName;
        }

        /// <summary>
        /// 设置登陆名
        /// </summary>
        /// <param name="userName"></param>
        public void SetUserName(string userName)
        {
            _userName = userName;
        }

        /// <summary>
        /// 获取昵称
        /// </summary>
        /// <returns></returns>
        public string GetDisplayName()
        {
            return _displayName;
        }

        /// <summary>
        /// 设置昵称
        /// </summary>
        /// <param name="displayName"></param>
        public void SetDisplayName(string displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// 获取角色
        /// </summary>
        /// <returns></returns>
        public int GetRole()
        {
            return _role;
        }

        /// <summary>
        /// 设置角色
        /// </summary>
        /// <param name="role"></param>
        public void SetRole(int role)
        {
            _role = role;
        }

        /// <summary>
        /// 获取权限列表
        /// </summary>
        /// <returns></returns>
        public List<IPermissionWord> GetPermissionWordList()
        {
            lock (_lock)
            {
                // Returns the live list. The lock covers only reading the reference, so entries
                // appended later appear in it.
                return _pPermissionWordList;
            }
        }

        /// <summary>
        /// 通过权限名返回记录
        /// </summary>
        /// <param name="permissionName"></param>
        /// <returns></returns>
        public bool GetPermissionByName(string permissionName)
        {
            try
            {
                // Scans in insertion order and stops at the first entry whose name equals
                // permissionName under an ordinal, case-sensitive comparison.
                foreach (IPermissionWord pm in _pPermissionWordList)
                {
                    if (pm.GetPermissionName().Equals(permissionName))
                    {
                        string strValue = pm.GetPermissionValue();
                        // Only the exact value "1" grants the permission. "0", "true", " 1" and
                        // null all give false.
                        return strValue == "1" ? true : false;
                    }
                }
                // No matching entry means allowed. With entries [("Edit","0")], asking for "Edit"
                // gives false, but asking for "Delete" gives true, as does any name on an empty
                // list.
                return true;
            }
            catch
            {
                // Any exception during the scan also yields true. Examples are a null entry, a
                // null permission name, or the list changing while it is enumerated.
                return true;
            }
        }

        /// <summary>
        /// 添加权限
        /// </summary>
        /// <param name="permission"></param>
        public void AppendPermissionWord(IPermissionWord permission)
        {
            lock (_lock)
            {
                // Appends without checking for an existing entry of the same name.
                _pPermissionWordList.Add(permission);
            }
        }

        /// <summary>
        /// 获取所属管理员列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetMasterGUIDList()
        {
            lock (_lock)
            {
                // Returns the live list, not a copy, so later appends show up in it.
                return _pMasterGUID;
            }
        }

        /// <summary>
        /// 添加所属管理员列表
        /// </summary>
        /// <param name="masterGUID"></param>
        public void AppendMasterGUID(string masterGUID)
        {
            lock (_lock)
            {
                // Duplicates and nulls are accepted.
                _pMasterGUID.Add(masterGUID);
            }
        }

        /// <summary>
        /// 获取所属分组列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetGroupGUIDList()
        {
            lock (_lock)
            {
                // Returns the live list that AppendGroupGUID adds to.
                return _groupGUID;
            }
        }

        /// <summary>
        /// 增加所属分组列表
        /// </summary>
        /// <param name="groupGUID"></param>
        public void AppendGroupGUID(string groupGUID)
        {
            lock (_lock)
            {
                // No duplicate check is made, so adding the same group GUID twice stores it twice.
                _groupGUID.Add(groupGUID);
            }
        }

        /// <summary>
        /// 获取描述
        /// </summary>
        /// <returns></returns>
        public string GetDescription()
        {
            return _description;
        }

        /// <summary>
        /// 设置描述
        /// </summary>
        /// <param name="description"></param>
        public void SetDescription(string description)
        {
            _description = description;
        }


        /// <summary>
        /// 获取密码
        /// </summary>
        /// <returns></returns>
        public string GetPwd()
        {
            // Returns the password string exactly as it was set; nothing here transforms it.
            return _pwd;
        }

        /// <summary>
        /// 设置密码
        /// </summary>
        /// <param name="pwd"></param>
        public void SetPwd(string pwd)
        {
            _pwd = pwd;
        }

        /// <summary>
        /// 获取呼叫号
        /// </summary>
        /// <returns></returns>
        public string GetCallID()
        {
            return _callID;
        }

        /// <summary>
        /// 设置呼叫号
        /// </summary>
        /// <param name="callID"></param>
        public void SetCallID(string callID)
        {
            _callID = callID;
        }

        /// <summary>
        /// 获取结果
        /// </summary>
        /// <returns></returns>
        public string GetResult()
        {
            // Empty until SetResult is called.
            return _result;
        }

        /// <summary>
        /// 设置结果
        /// </summary>
        /// <param name="result"></param>
        public void SetResult(string result)
        {
            _result = result;
        }

        /// <summary>
        /// 获取图片GUID
        /// </summary>
        /// <returns></returns>
        public string GetPictureGUID()
        {
            return _picGuid;
        }

        /// <summary>
        /// 设置图片GUID
        /// </summary>
        /// <param name="picGuid"></param>
        public void SetPictureGUID(string picGuid)
        {
            _picGuid = picGuid;
        }


        /// <summary>
        /// Never set in this class, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime LoginDateTime { get; set; }
    }
}

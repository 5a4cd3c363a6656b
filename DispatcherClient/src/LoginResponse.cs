/*
 * Holds the user details a login returns: identity, Status code, Role, permissions, display name,
 * radio ID, heartbeat interval and login time. The sink copies them into a UserAccount when Status
 * starts with "00".
 */
using System;
using System.Collections.Generic;
using BasicDataContainer;

namespace DispatcherClient
{
    public class LoginResponse
    {
        private List<IPermissionWord> _pPermissionWordList = new List<IPermissionWord>();
        private object _lock = new object();

        //current user
        public string UserGUID { get; set; }

        public string UserName { get; set; }

        public string Status { get; set; }

        public int Role { get; set; }

        /// <summary>
        /// Returns the stored list itself, not a copy, and the lock covers only the read of the
        /// reference.
        /// </summary>
        public List<IPermissionWord> GetPermissionWordList()
        {
            lock(_lock)
            {
                return _pPermissionWordList;
            }
        }

        public void AppendPermissionWord(IPermissionWord permission)
        {
            lock(_lock)
            {
                _pPermissionWordList.Add(permission);
            }
        }

        public string DisplayName { get; set; }

        public string RadioID { get; set; }
        public int HeartbeatInterval{get;set;}

        public DateTime LoginDateTime { get; set; }
    }
}

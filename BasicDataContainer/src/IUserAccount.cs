/*
 * Describes a user account through get and set pairs for GUID, user name, display name, call ID,
 * integer role, description, password and picture GUID. It also has three collections, permission
 * words, master GUIDs and group GUIDs, which this interface offers only append methods for.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface IUserAccount
    {
        string GetUserGUID();

        void SetUserGUID(string userGUID);

        string GetUserName();

        void SetUserName(string userName);

        string GetDisplayName();

        void SetDisplayName(string displayName);

        string GetCallID();

        void SetCallID(string CallID);

        int GetRole();

        void SetRole(int role);

        List<IPermissionWord> GetPermissionWordList();

        void AppendPermissionWord(IPermissionWord permission);

        /// <summary>
        /// Takes a permission name but returns a bool, while each permission word stores its value
        /// as a string, so the implementation decides how that value maps to true or false.
        /// </summary>
        bool GetPermissionByName(string permissionName);

        List<string> GetMasterGUIDList();

        void AppendMasterGUID(string masterGUID);

        string GetDescription();

        void SetDescription(string description);

        string GetPwd();

        void SetPwd(string pwd);

        string GetPictureGUID();

        void SetPictureGUID(string picGuid);

        List<string> GetGroupGUIDList();

        void AppendGroupGUID(string groupGUID);

    }
}

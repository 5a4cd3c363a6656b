/*
 * Holds one permission entry as an index, a name and a value, each with a getter and setter that
 * implement IPermissionWord. A new instance starts at index 0 with an empty name and value, and
 * the setters store whatever they get, null included, without checks.
 */
namespace BasicDataContainer
{
    public class PermissionWord : IPermissionWord
    {
        private int _permissionIndex = 0;
        private string _permissionName = string.Empty;
        private string _permissionValue = string.Empty;

        public PermissionWord()
        { 

        }

        #region IPermissionWord 成员

        public int GetPermissionIndex()
        {
            return this._permissionIndex;
        }

        public void SetPermissionIndex(int index)
        {
            this._permissionIndex = index;
        }

        public string GetPermissionName()
        {
            return this._permissionName;
        }

        public void SetPermissionName(string name)
        {
            this._permissionName = name;
        }

        public string GetPermissionValue()
        {
            return this._permissionValue;
        }

        public void SetPermissionValue(string value)
        {
            this._permissionValue = value;
        }

        #endregion
    }
}

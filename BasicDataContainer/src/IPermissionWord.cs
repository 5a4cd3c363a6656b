/*
 * Represents one permission as an integer index, a name and a value kept as a string, through get
 * and set pairs.
 */
namespace BasicDataContainer
{
    public interface IPermissionWord
    {
        int GetPermissionIndex();

        void SetPermissionIndex(int index);

        string GetPermissionName();

        void SetPermissionName(string name);

        string GetPermissionValue();

        void SetPermissionValue(string value);
    }
}

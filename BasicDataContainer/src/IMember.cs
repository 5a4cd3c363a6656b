/*
 * Links a master, by GUID and name, to a group, by integer ID and name.
 */
namespace BasicDataContainer
{
    public interface IMember
    {
        string MasterGuid { get; set; }

        string MasterName { get; set; }

        int GroupID { get; set; }

        string GroupName { get; set; }
    }
}

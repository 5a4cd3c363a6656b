/*
 * Describes a dispatcher by GUID, user name, display name and picture GUID, all settable.
 */
namespace BasicDataContainer
{
    public interface IOnlineDispatcher
    {
        string DispatcherGUID { get; set; }

        string UserName { get; set; }

        string DisplayName { get; set; }

        string PictureGuid { get; set; }
    }
}

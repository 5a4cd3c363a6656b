namespace DispatcherClient
{
    /// <summary>
    /// The business of the menu forms (MenuFormsBusiness); nothing calls it through the interface.
    /// </summary>
    public interface IMenuFormsBusiness
    {
    }
}

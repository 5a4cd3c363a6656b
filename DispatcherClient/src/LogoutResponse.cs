/*
 * Plain holder for the user name a logout returns.
 */
namespace DispatcherClient
{
    public class LogoutResponse
    {
        public string UserName { get; set; }
    }
}

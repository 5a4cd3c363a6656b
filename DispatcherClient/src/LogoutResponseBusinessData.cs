/*
 * Joins LogoutResponse with the IBusinessData command name, GUID and SocketType. The processor
 * answers "Logout Response" by calling the sink's OnLogoutResponse, which does nothing.
 */
using BusinessCenter;

namespace DispatcherClient
{
    public class LogoutResponseBusinessData : LogoutResponse, IBusinessData
    {

        #region ˝Ó żŋÚĀ©Õđ
        private string _commandName = string.Empty;
        private string _cmdGuid = string.Empty;
        public string GetCommandName()
        {
            return _commandName;
        }

        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        public int SocketType { get; set; }
        #endregion ˝Ó żŋÚĀ©Õđ
    }
}

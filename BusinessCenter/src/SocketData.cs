/*
 * Minimal IBusinessData holder that stores a command name, a command GUID and a socket type,
 * without validation.
 */
namespace BusinessCenter
{
    /// <summary>
    /// Implements IBusinessData directly rather than deriving from BusinessData.
    /// </summary>
    public class SocketData : IBusinessData
    {
        /// <summary>
        /// Both start empty, so the getters return "" rather than null until a setter runs.
        /// </summary>
        private string _commandName = string.Empty;
        private string _cmdGuid = string.Empty;

        public SocketData()
        {

        }

        #region IBusinessData Members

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

        #endregion

        #region IBusinessData成员

        /// <summary>
        /// Defaults to 0, which is SocketType.CommandSocket.
        /// </summary>
        public int SocketType
        {
            get;
            set;
        }

        #endregion
    }
}

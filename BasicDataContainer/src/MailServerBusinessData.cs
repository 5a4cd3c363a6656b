/*
 * Combines a MailServer's mail settings and account list with the command metadata that
 * IBasicBusinessData requires. That metadata is a command name and GUID, a piece index, a
 * last-piece flag and a socket type, each kept in a plain field with its own getter and setter.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 邮件服务器业务数据类
    /// </summary>
    public class MailServerBusinessData:MailServer, IBasicBusinessData
    {
        /// <summary>
        /// The defaults describe a single-piece message: the piece index starts at 0 and the
        /// last-piece flag starts true until SetIsLastPiece changes it.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private object _lock = new object();
        private string _cmdGuid = string.Empty;

        #region IBusinessData

        public string GetCommandName()
        {
            return _commandName;
        }

        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;

        }

        public int GetCurrentPiece()
        {
            return _nCurPiece;

        }

        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;

        }

        public bool GetIsLastPiece()
        {
            return _bLastPiece;

        }

        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;

        }

        public string GetCommandGUID()
        {
            return _cmdGuid;

        }

        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;

        }

        public int SocketType
        {
            get;
            set;
        }

        #endregion
    }
}

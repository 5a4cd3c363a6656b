/*
 * Carries a list of MailServer objects with the same command metadata as MailServerBusinessData:
 * command name, GUID, piece index, last-piece flag and socket type. AppendMailServer adds servers
 * and GetMailServer reads them, both under the same lock.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{ /// <summary>
    /// 邮件服务器业务数据类
    /// </summary>
    public class MailServerListBusinessData :IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        /// <summary>
        /// Starts true, so data that is never split into pieces counts as its own last piece.
        /// </summary>
        private bool _bLastPiece = true;
        private List<MailServer> _mailServer = new List<MailServer>();
        private object _lock = new object();
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// The lock covers only taking the reference, and the caller gets the same list that
        /// AppendMailServer adds to.
        /// </summary>
        public List<MailServer> GetMailServer()
        {
            lock (_lock)
            {
                return _mailServer;
            }
        }

        public void AppendMailServer(MailServer pMailServer)
        {
            lock (_lock)
            {
                _mailServer.Add(pMailServer);
            }
        }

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

/*
 * Carries one command result to the tips form: the command GUID and name, a result string, a
 * socket type and the piece bookkeeping that IBasicBusinessData requires. A new instance reports
 * piece 0 and is marked as the last piece, so a result that comes in one piece needs no calls to
 * set those two.
 */
namespace BasicDataContainer
{
    /// <summary>
    /// TIPS界面用的业务数据
    /// </summary>
    public class TipsFormBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private string _result = string.Empty;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Defaults to true, which matches a result that arrives in a single piece.
        /// </summary>
        private bool _bLastPiece = true;

        public TipsFormBusinessData()
        {
        }
        #region 接口实现

        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        public void SetCurrentPiece(int curPiece)
        {
            this._nCurPiece = curPiece;
        }

        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        public void SetIsLastPiece(bool isLastPiece)
        {
            this._bLastPiece = isLastPiece;
        }

        #endregion


        #region IBasicBusinessData 成员

        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        public string GetCommandName()
        {
            return _commandName;
        }

        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        public string GetResult()
        {
            return _result;
        }

        public void SetResult(string result)
        {
            _result = result;
        }

        /// <summary>
        /// Auto-property that stays 0 until set; nothing else in this class reads it.
        /// </summary>
        public int SocketType
        {
            get;
            set;
        }


        #endregion
    }
}

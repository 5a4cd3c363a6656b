/*
 * Holds one command's business data behind the IBasicBusinessData and IBusinessData interfaces.
 * Get/Set method pairs read and write private fields for piece position, command GUID, name and
 * result, while auto-properties carry socket type, group, admin-set type and a hashtable; no value
 * is validated.
 */
using System.Collections;
using BusinessCenter;
using BasicDataContainer;

namespace AdminSetPlugin
{
    public class SettingBusinessData : IBasicBusinessData, IBusinessData
    {

        /// <summary>
        /// With these defaults a new object reports piece 0 as also the last piece, until a caller
        /// sets otherwise.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private string _result = string.Empty;
        private string _cmdGuid = string.Empty;
        private bool _bLastPiece = true;

        public SettingBusinessData() { }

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

        /// <summary>
        /// Writes only the private field; the Result property below is stored separately, so
        /// SetResult leaves it unchanged.
        /// </summary>
        public void SetResult(string result)
        {
            _result = result;
        }

        #region 属性定义

        public int SocketType { get; set; }

        /// <summary>
        /// 群
        /// </summary>
        public string GroupGUID { get; set; }

        public string Result { get; set; }

        /// <summary>
        /// adminSet类型
        /// </summary>
        public int AdminSetType { get; set; }

        /// <summary>
        /// Null until assigned, as are GroupGUID and Result, unlike the empty-string fields above.
        /// </summary>
        public Hashtable HashtableData { get; set; }

        #endregion

    }
}

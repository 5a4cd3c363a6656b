/*
 * Adds the message bookkeeping fields (piece number, last-piece flag, command name, command GUID
 * and socket type) to a DMRDigitMaster so a digital host can travel as a payload. Each getter
 * returns its field and each setter overwrites it, starting from 0, true, empty strings and 0.
 */
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 数字集群主机的业务数据
    /// </summary>
    public class DMRDigitBusinessData : DMRDigitMaster, IBasicBusinessData
    {
        /// <summary>
        /// With the piece number defaulting to 0 and the last-piece flag to true, an object sent
        /// without setting either reads as one complete piece.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// DMRDigitMaster's parameterless constructor runs first; nothing is added here.
        /// </summary>
        public DMRDigitBusinessData()
        {

        }

        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            // Null or empty names are stored unchanged.
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            // No range check is done; negative values are kept.
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置DMRMaster是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            // Independent of _nCurPiece; setting one does not change the other.
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Backed by _nSocketType; it accepts any int and defaults to 0.
        /// </summary>
        public int SocketType
        {
            get
            {
                return _nSocketType;
            }
            set
            {
                _nSocketType = value;
            }
        }

        #endregion





    }
}

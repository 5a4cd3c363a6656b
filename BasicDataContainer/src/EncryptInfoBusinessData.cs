/*
 * Carries encryption settings in messages. EncryptInfoBusinessData derives from
 * BusinessCenter.BusinessData and adds one IEncrypt object and a result string.
 * EncryptListBusinessData implements the bookkeeping fields itself and holds a list of IEncrypt
 * items. Appending to and fetching that list take a per-object lock, and the fetch returns the
 * same list instance that later appends grow.
 */
using System.Collections.Generic;
using System.Security;

namespace BasicDataContainer
{
    /// <summary>
    /// 加密信息的业务类
    /// </summary>
    public class EncryptInfoBusinessData : BusinessCenter.BusinessData
    {
        /// <summary>
        /// Null until assigned; the constructor does not create one.
        /// </summary>
        public IEncrypt Encrypt { get; set; }
        /// <summary>
        /// Free-form string, null until assigned.
        /// </summary>
        public string Result { get; set; }


        public EncryptInfoBusinessData()
        {
            
        }
       
    }

    /// <summary>
    /// Encrypt列表的类
    /// </summary>
    public class EncryptListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// Used only by GetEncryptList and AppendEncryptList. The bookkeeping fields are accessed
        /// without it.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Created once and never reassigned, so every GetEncryptList call returns this same
        /// instance.
        /// </summary>
        private List<IEncrypt> _pEncryptList = new List<IEncrypt>();

        #region IBasicBusinessData 成员

        //多层安全检验
        public List<IEncrypt> GetEncryptList()
        {
            lock (_lock)
            {
                // Returns the field itself, so later appends change a list the caller already
                // holds.
                return _pEncryptList;
            }
        }
        public void AppendEncryptList(IEncrypt pEncrypt)
        {
            lock (_lock)
            {
                // Duplicates and null are accepted, and insertion order is kept.
                _pEncryptList.Add(pEncrypt);
            }
        }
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
            // Stored without checks; the default is 0.
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回Encrypt是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置Encrypt是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            // Not tied to the piece number; both are set separately.
            _bLastPiece = isLastPiece;
        }
        #endregion
        #region IBasicBusinessData 成员
        private string _cmdGuid = string.Empty;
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

        /// <summary>
        /// Socket类型
        /// </summary>
        public int SocketType
        {
            // Auto-property with a default of 0.
            get;
            set;
        }
        #endregion

    }
}

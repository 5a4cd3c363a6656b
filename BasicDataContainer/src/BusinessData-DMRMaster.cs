/*
 * Wraps host equipment as message payloads. DMRAnalogMasterBusinessData and
 * DMRRepeaterMasterBusinessData each add the message bookkeeping fields to their base host type.
 * DMRMasterListBusinessData carries a list of IDMRMaster items plus the GUID of a deleted host.
 * The bookkeeping fields are piece number, last-piece flag, command name, command GUID and socket
 * type, with plain getters and setters and defaults of 0, true, empty strings and 0. In the list
 * class, appending and fetching take a per-object lock, and the fetch returns the same list
 * instance that later appends grow.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 模拟主机的业务数据类
    /// </summary>
    public class DMRAnalogMasterBusinessData : DMRAnalogMaster,IBasicBusinessData
    {
        /// <summary>
        /// Starts at 0; with _bLastPiece starting true, an unconfigured object reads as one
        /// complete piece.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// DMRAnalogMaster's parameterless constructor runs first; this body adds nothing.
        /// </summary>
        public DMRAnalogMasterBusinessData()
        { }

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
            // Stored as given, null included.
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
            // Any int is kept, negative or zero; the default is 0.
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
            // Independent of the piece number; the two are set separately.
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
            // Replaces any earlier GUID without checks.
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Backed by _nSocketType, which starts at 0.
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

    /// <summary>
    /// 转发器主机的业务数据
    /// </summary>
    public class DMRRepeaterMasterBusinessData : DMRRepeaterMaster, IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Follows the analog host class: DMRRepeaterMaster's constructor runs first and the
        /// bookkeeping fields keep their initializers.
        /// </summary>
        public DMRRepeaterMasterBusinessData()
        { }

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
            // No validation; null or empty names are stored unchanged.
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
            // Not tied to _nCurPiece; setting one does not change the other.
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
        /// Same explicit backing-field pattern; any int is accepted.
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








    /// <summary>
    /// 主机列表的类
    /// </summary>
    public class DMRMasterListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// Typed to the IDMRMaster interface, so any implementation of it can be appended. The list
        /// is created once and never reassigned.
        /// </summary>
        private List<IDMRMaster> _pMasterList = new List<IDMRMaster>();
        /// <summary>
        /// Guards _pMasterList in GetMasterList and AppendMaster only. The bookkeeping fields and
        /// deleteMasterGuid are read and written without it.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 删除的DMRMaster的GUID
        /// </summary>
        public string deleteMasterGuid { get; set; }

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
            _bLastPiece = isLastPiece;
        }

        //多层安全检验
        public List<IDMRMaster> GetMasterList()
        {
            // Returns the field itself, so items appended later show up in a list the caller
            // already holds. The lock is released once the reference is returned.
            lock (_lock)
            {
                return _pMasterList;
            }
        }

        //多层安全检验
        public void AppendMaster(IDMRMaster pMaster)
        {
            lock (_lock)
            {
                // Duplicates and null are accepted, and the order is the order of appends.
                _pMasterList.Add(pMaster);
            }
        }
        #endregion
        #region IBasicBusinessData 成员
        /// <summary>
        /// Starts as an empty string.
        /// </summary>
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

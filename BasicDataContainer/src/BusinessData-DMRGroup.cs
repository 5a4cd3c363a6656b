/*
 * Defines four message payloads for talk groups and mute groups. They are a single group extending
 * DMRGroup, a list of IDMRGroup items, a mute-group record extending Equipment with an enable flag
 * and a group-number string, and a list of those mute-group records. Every class carries the same
 * bookkeeping fields (piece number, last-piece flag, command name, command GUID and socket type),
 * each set and read one by one with no checks. The two list classes create their list once, hand
 * out that same instance and take no lock, so items added by AppendGroup show up in any list
 * reference obtained earlier.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 组的业务类
    /// </summary>
    public class GroupBusinessData:DMRGroup,IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Parameterless and empty, so DMRGroup's parameterless constructor runs first and the
        /// bookkeeping fields keep their initializers.
        /// </summary>
        public GroupBusinessData()
        { }
        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            // Returns string.Empty until SetCommandName is called.
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            // Stored as given. Nothing here checks that the name follows the Request/Respond/Push
            // naming pattern.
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
            // No range check is done; negative or out-of-order numbers are stored unchanged.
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
            // Independent of the piece number. Setting false here does not advance or reset
            // _nCurPiece.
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
            // Overwrites any earlier GUID. An empty string, the initial value, is accepted again.
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Reads and writes the private field directly. Because 0 is both the initial value and a
        /// valid assignment, 0 cannot tell "never set" apart from "set to 0".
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
    /// 组列表的类
    /// </summary>
    public class GroupListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        /// <summary>
        /// The element type is the IDMRGroup interface, so any implementation of it can be
        /// appended, not only GroupBusinessData. The list is created once and never reassigned.
        /// </summary>
        private List<IDMRGroup> _pGroupList = new List<IDMRGroup>();
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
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
            // Any int is kept; the default is 0.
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

        /// <summary>
        /// Returns the field itself. Changes the caller makes through the returned list, such as
        /// Clear or Add, change this payload's contents.
        /// </summary>
        public List<IDMRGroup> GetGroupList()
        {
            return _pGroupList;
        }
        public void AppendGroup(IDMRGroup pGroup)
        {
            // Takes no lock. Duplicates and null are accepted, and insertion order is kept, so two
            // appends of the same group put it in the list twice.
            _pGroupList.Add(pGroup);
        }
        #endregion

        #region IBasicBusinessData 成员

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
        /// Same explicit-field pattern as GroupBusinessData; it starts at 0.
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
    /// 组静音业务数据
    /// </summary>
    public class MuteGroupBusinessData:Equipment,IBasicBusinessData
    {
        private int _nCurPiece = 0;
        /// <summary>
        /// Starts false, so GetEnableFlag reports disabled until SetEnableFlag(true) is called.
        /// </summary>
        private bool _bLMuteGroupEnable = false;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// One string holds all the group numbers. This class stores it whole and does not split,
        /// parse or validate it.
        /// </summary>
        private string _Groups = string.Empty;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Equipment's parameterless constructor runs first; this body adds nothing, so a new
        /// object reads as disabled with an empty group string.
        /// </summary>
        public MuteGroupBusinessData()
        {

        }

        /// <summary>
        /// 返回静音组使能状态
        /// </summary>
        /// <returns>
        /// true：使能；false：禁止使能
        /// </returns>
        public bool GetEnableFlag()
        {
            return _bLMuteGroupEnable;
        }
        /// <summary>
        /// 设置静组使能状态
        /// </summary>
        /// <param name="muteGroupEnable">
        /// true：使能；false：禁止使能
        /// </param>
        public void SetEnableFlag(bool muteGroupEnable)
        {
            // Plain assignment. Enabling or disabling leaves the group string untouched, so a
            // disabled object still returns the old group numbers.
            _bLMuteGroupEnable = muteGroupEnable;
        }
        /// <summary>
        /// 返回静音组的组号
        /// </summary>
        /// <returns></returns>
        public string GetGroups()
        {
            return _Groups;
        }
        /// <summary>
        /// 设置静音组的组号
        /// </summary>
        /// <param name="groups"></param>
        public void SetGroups(string groups)
        {
            // Replaces the whole string, so adding one group means passing the full new set. Null
            // is stored as given.
            _Groups = groups;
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
            // Stored without checks. The mute-group fields above are not affected by the piece
            // number.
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
        /// Same backing-field pattern as the other classes in this file; it defaults to 0.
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
    /// 静音组列表业务
    /// </summary>
    public class MuteGroupListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        /// <summary>
        /// Typed to the concrete MuteGroupBusinessData, not an interface, so only that class or its
        /// subclasses can be appended. The list is created once and never reassigned.
        /// </summary>
        private List<MuteGroupBusinessData> _pGroupList = new List<MuteGroupBusinessData>();
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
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

        public List<MuteGroupBusinessData> GetGroupList()
        {
            // Returns the field itself, so items added later through AppendGroup appear in a list
            // the caller already holds.
            return _pGroupList;
        }
        public void AppendGroup(MuteGroupBusinessData pGroup)
        {
            // No lock and no duplicate check. The same mute-group object appended twice appears
            // twice.
            _pGroupList.Add(pGroup);
        }
        #endregion
        #region IBasicBusinessData 成员
       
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
            // Auto-property with a default of 0, while MuteGroupBusinessData uses an explicit
            // field that also starts at 0.
            get;
            set;
        }
        #endregion
    }
}

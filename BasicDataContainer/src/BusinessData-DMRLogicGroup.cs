/*
 * Models logic groups as a tree and wraps them as message payloads. LogicGroup keeps child radio
 * GUIDs in a list, child logic groups in a dictionary keyed by each child's equipment GUID, and
 * its parent only as a GUID string. Each of its methods that touches the two collections takes the
 * same per-object lock. LogicGroupBusinessData adds the message bookkeeping fields (piece number,
 * last-piece flag, command name, command GUID and socket type) to a LogicGroup. The list and
 * relationship classes carry collections of ILogicGroup or ILogicGrouprelationship items. Children
 * are held as object references, but the parent link is only a GUID that nothing here keeps in
 * step with the parent's dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 逻辑组BusinessData
    /// </summary>
    public class LogicGroup:Equipment,ILogicGroup
    {
        /// <summary>
        /// Radio GUIDs in insertion order. Duplicates are allowed, so the same radio can be counted
        /// twice by GetChildRadioCount.
        /// </summary>
        private List<string> _pRadioEquipment = new List<string>();
        /// <summary>
        /// Keyed by each child's GetEquipmentGUID(), so two children with the same GUID cannot both
        /// be present.
        /// </summary>
        private Dictionary<string, ILogicGroup> _pLogicGroup = new Dictionary<string, ILogicGroup>();
        /// <summary>
        /// Empty until SetParentLogicGroupGUID is called. Nothing here keeps it consistent with the
        /// parent group's own child dictionary.
        /// </summary>
        private string _parentLogicGroup = string.Empty;
        /// <summary>
        /// Guards _pRadioEquipment and _pLogicGroup inside this class's methods. The parent GUID
        /// field is read and written without it.
        /// </summary>
        private object _lock = new object();
        public LogicGroup()
        {
        }

        /// <summary>
        /// 返回该逻辑组下包含的台站数量
        /// </summary>
        /// <returns></returns>
        public int GetChildRadioCount()
        {
            lock (_lock)
            {
                return _pRadioEquipment.Count;
            }
        }
        /// <summary>
        /// Counts direct child groups only. Groups nested inside those children are not included.
        /// </summary>
        public int GetChildLogicGroupCount()
        {
            lock (_lock)
            {
                return _pLogicGroup.Count;
            }
        }
        /// <summary>
        /// The returned list is the field itself. Later AppendRadio or DeleteRadio calls therefore
        /// change what the caller holds, after this lock has been released.
        /// </summary>
        public List<string> GetChildRadioList()
        {
            lock (_lock)
            {
                return _pRadioEquipment;
            }
        }
        /// <summary>
        /// Works like GetChildRadioList: the dictionary itself is returned, keyed by child
        /// equipment GUID.
        /// </summary>
        public Dictionary<string, ILogicGroup> GetChildGroupList()
        {
            lock (_lock)
            {
                return _pLogicGroup;
            }
        }
        public void AppendLogicGroup(ILogicGroup logicGroup)
        {
            lock (_lock)
            {
                // The key comes from the child, so the child needs its equipment GUID set before
                // it is appended. A null GUID makes the dictionary indexer throw
                // ArgumentNullException, and a null logicGroup throws when GetEquipmentGUID is
                // called.
                string sGUID = logicGroup.GetEquipmentGUID();
                // Uses indexer assignment rather than Add. Appending a second group with GUID "G1"
                // replaces the first instead of throwing, and GetChildLogicGroupCount stays at 1.
                _pLogicGroup[sGUID] = logicGroup;
            }
        }
        public void AppendRadio(string radioGUID)
        {
            lock (_lock)
            {
                // No duplicate check is done: appending "R1" twice gives a count of 2.
                // IsExistRadio can be checked first when duplicates are unwanted.
                _pRadioEquipment.Add(radioGUID);
            }
        }
        public void DeleteRadio(string radioGUID)
        {
            lock (_lock)
            {
                // List.Remove drops only the first match. After two AppendRadio("R1") calls, one
                // DeleteRadio("R1") leaves one entry, and a GUID that is absent changes nothing.
                if (_pRadioEquipment.Contains(radioGUID))
                {
                    _pRadioEquipment.Remove(radioGUID);
                }
            }
        }
        /// <summary>
        /// 逻辑组是否已经添加了指定的台站
        /// </summary>
        /// <param name="radioGuid"></param>
        /// <returns></returns>
        public bool IsExistRadio(string radioGuid)
        {
            lock (_lock)
            {
                // A linear scan using the default string comparer, which is ordinal and
                // case-sensitive. GUIDs that differ only in letter case count as different radios.
                return _pRadioEquipment.Contains(radioGuid);
            }
        }
        /// <summary>
        /// 返回该逻辑组是哪个逻辑组的子逻辑组
        /// </summary>
        /// <returns></returns>
        public string GetParentLogicGroupGUID()
        {
            // Read without the lock, unlike the child collections.
            return _parentLogicGroup;
        }
        /// <summary>
        /// 设置该逻辑组是哪个逻辑组的子逻辑组
        /// </summary>
        /// <param name="parentGUID"></param>
        public void SetParentLogicGroupGUID(string parentGUID)
        {
            // Only records the GUID. It does not add this group to the parent's child dictionary,
            // so both sides are set separately.
            _parentLogicGroup = parentGUID;
        }
    }
    /// <summary>
    /// 逻辑组Busniness类
    /// </summary>
    public class LogicGroupBusinessData:LogicGroup,IBasicBusinessData
    {
        /// <summary>
        /// Message bookkeeping fields. They sit beside the inherited child collections and are read
        /// and written without the inherited lock.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// LogicGroup's constructor and field initializers run first, creating the empty child
        /// collections and the lock. A new payload therefore starts with no children and an empty
        /// parent GUID.
        /// </summary>
        public LogicGroupBusinessData()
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
            // Stored without checks; 0 is the default.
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
            // Not tied to the piece number or to the group's children; it is set separately.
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
    /// 逻辑组列表Busniness类
    /// </summary>
    public class LogicGroupListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        /// <summary>
        /// A flat list: nested child groups are not expanded into it, and nothing here checks that
        /// appended groups are distinct.
        /// </summary>
        private List<ILogicGroup> _pLogicGroupList = new List<ILogicGroup>();
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;
        #region IBasicBusinessData 成员
        public void AppendLogicGroup(ILogicGroup logicGroup)
        {
            // No lock and no duplicate check. The order of appends is the order in the list.
            _pLogicGroupList.Add(logicGroup);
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
        public List<ILogicGroup> GetLogicGroupList()
        {
            // The field itself is returned, so callers can change the payload's contents through
            // it.
            return _pLogicGroupList;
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
            // Auto-property with a default of 0.
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 关系逻辑组信息
    /// </summary>
    public class LogicGroupShipBusinessData : LogicGrouprelationship, IBasicBusinessData
    {
        /// <summary>
        /// The class is a LogicGrouprelationship through its base and also holds a list of further
        /// relationships in _pLogicToDeviceGUID. The two are independent of each other.
        /// </summary>
        private int _nCurPiece = 0;
        private List<ILogicGrouprelationship> _pLogicToDeviceGUID = new List<ILogicGrouprelationship>();
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private string _cmdGuid = string.Empty;

        public LogicGroupShipBusinessData()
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
        public List<ILogicGrouprelationship> GetLogicGroupToDeviceList()
        {
            // Returns the live list, so later AppendLogicGroupToDevice calls show up in a list the
            // caller already holds.
            return _pLogicToDeviceGUID;
        }
        public void AppendLogicGroupToDevice(ILogicGrouprelationship pLogicToDevice)
        {
            // Adds to the held list only; the inherited relationship fields are left unchanged.
            // Duplicates and null are accepted.
            _pLogicToDeviceGUID.Add(pLogicToDevice);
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
    /// 逻辑组列表数据
    /// </summary>
    public class LogicGroupListShipBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// Used only by the two relationship-list methods below. The bookkeeping fields are
        /// accessed without it.
        /// </summary>
        private object _lock = new object();
        
        private List<ILogicGrouprelationship> _pLogicGroupShips = new List<ILogicGrouprelationship>();  // 逻辑组信息
        #region IBasicBusinessData 成员

        //多层安全检验
        public List<ILogicGrouprelationship> GetLogicGroupShipList()
        {
            lock (_lock)
            {
                // The lock is held only while the reference is read. The caller gets the same list
                // instance that AppendLogicGrouprelationship adds to.
                return _pLogicGroupShips;
            }
        }
        public void AppendLogicGrouprelationship(ILogicGrouprelationship pLogicGroupShips)
        {
            lock (_lock)
            {
                // Appends under the lock. Duplicates and null are accepted, and insertion order is
                // kept.
                _pLogicGroupShips.Add(pLogicGroupShips);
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
        #endregion
        #region IBasicBusinessData 成员
        /// <summary>
        /// Starts as an empty string, like the other command GUID fields.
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

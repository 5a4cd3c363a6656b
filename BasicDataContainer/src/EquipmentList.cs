/*
 * Keeps one process-wide equipment registry in a single, lazily created instance. Each item goes
 * into a main map keyed by GUID and also into one per-type map chosen by its runtime type. Every
 * map read and write takes one private lock, and the whole-map getters return copies. Logic-group
 * membership is kept as relationship records, which are applied as they arrive and can be replayed
 * later by SetLogicGrouprelationship once groups and radios exist. The instance also holds the
 * logged-in dispatcher account, the last radio, group and digit master pushed through the
 * GUID-keyed overload, and two alarm-list request GUIDs.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using System.Collections;


namespace BasicDataContainer
{
    /// <summary>
    /// 设备实体：
    /// 0、用单利生成后保存 Dictionary<string,IEquipment>列表
    /// 1、根据事件数据自动发起设备实体的创建
    /// 2、创建设备实体时，根据设备实体中属性，检测是否已经创建,没有创建则创建
    /// 2、如果事件发生在列表中，直接修改对应设备实体状态
    /// <summary>
    public class EquipmentList
    {
        #region 数据容器属性
        /// <summary>
        /// 当前操作出发终端编号
        /// </summary>
        private IDMRRadio _CurrentDMRRadio;
        /// <summary>
        /// Only PushEquipment(string, IEquipment) sets this, each time it files a radio. The
        /// single-argument overload leaves it unchanged.
        /// </summary>
        public IDMRRadio CurrentDMRRadio
        {
            get { return _CurrentDMRRadio; }
            set { _CurrentDMRRadio = value; }
        }

        /// <summary>
        /// 用来记录当前操作时的群组信息
        /// </summary>
        private IDMRGroup _CurrentDMRGroup;
        /// <summary>
        /// Points at the group most recently filed by PushEquipment(string, IEquipment). The
        /// single-argument overload leaves it unchanged.
        /// </summary>
        public IDMRGroup CurrentDMRGroup
        {
            get { return _CurrentDMRGroup; }
            set { _CurrentDMRGroup = value; }
        }

        /// <summary>
        /// 用来记录当前操作时的数字主机信息
        /// </summary>
        private IDMRDigitMaster _CurrentDMRDigitMaster;
        /// <summary>
        /// Set by PushEquipment(string, IEquipment) for a plain digit master, and also for a
        /// repeater's inner digit master when the repeater has one.
        /// </summary>
        public IDMRDigitMaster CurrentDMRDigitMaster
        {
            get { return _CurrentDMRDigitMaster; }
            set { _CurrentDMRDigitMaster = value; }
        }

        /// <summary>
        /// 设备列表，用来保存容器中包含的设备对象
        /// </summary>
        private Dictionary<string, IEquipment> _listEquipment = new Dictionary<string, IEquipment>(); 
        
        /// <summary>
        /// 逻辑群组集合
        /// </summary>
        private Dictionary<string, ILogicGroup> _pLogicGroupList = new Dictionary<string, ILogicGroup>();

        /// <summary>
        /// 终端实体列表
        /// </summary>
        private Dictionary<string, IDMRRadio> _pRadioList = new Dictionary<string, IDMRRadio>();

        /// <summary>
        /// 群组管理
        /// </summary>
        private Dictionary<string, IDMRGroup> _pGroupList = new Dictionary<string, IDMRGroup>();

        /// <summary>
        /// 静默组集合
        /// </summary>
        private Dictionary<string, MuteGroupBusinessData> _pMuteGroupList = new Dictionary<string, MuteGroupBusinessData>();  

        /// <summary>
        /// 数字主机列表
        /// </summary>
        private Dictionary<string, IDMRDigitMaster> _pDigitMasterList = new Dictionary<string, IDMRDigitMaster>();

        /// <summary>
        /// 数字转接台集合
        /// </summary>
        private Dictionary<string, IDMRRepeaterMaster> _pRepeaterMasterList = new Dictionary<string, IDMRRepeaterMaster>();

        /// <summary>
        /// 模拟主机列表
        /// </summary>
        private Dictionary<string, IDMRAnalogMaster> _pAnalogMasterList = new Dictionary<string, IDMRAnalogMaster>(); 

        /// <summary>
        /// 逻辑群组信息集合
        /// </summary>
        private ArrayList _pLogicGrouprelationship = new ArrayList();

        /// <summary>
        /// 制式调度员账户信息
        /// </summary>
        private UserAccount _pUserAccount = new UserAccount();

        /// <summary>
        /// 紧急告警列表请求GUID
        /// </summary>
        public string EmergencyAlarmListRequestGuid { get; set; }

        /// <summary>
        /// 围栏告警列表请求GUID
        /// </summary>
        public string GeoAlarmListRequestGuid { get; set; }

        /// <summary>
        /// 线程锁
        /// </summary>
        private object _lock = new object();

        #endregion

        #region// 创建单例模式EquipmentList
        /// <summary>
        /// Created on the first read of GetIntance and kept from then on; nothing here resets it to
        /// null.
        /// </summary>
        private static EquipmentList _pEquipmentList;

        private EquipmentList()
        {
        }

        /// <summary>
        /// The private constructor makes this property the only way to get an instance. The first
        /// call creates it and every later call returns that same object.
        /// </summary>
        public static EquipmentList GetIntance
        {
            get
            {
                if (_pEquipmentList == null)
                {
                    _pEquipmentList = new EquipmentList();
                }
                return _pEquipmentList;
            }
        }
        #endregion

        #region 保存登录调度员的相关信息
        /// <summary>
        /// 保存登录调度员的账户信息
        /// </summary>
        public UserAccount UserAccountInfo
        {
            get
            {
                return _pUserAccount;
            }
            // The setter accepts null. After that, SetUserPictureGuid does nothing until a new
            // account is assigned.
            set
            {
                _pUserAccount = value;
            }
        }
       
        /// <summary>
        /// 获取调度员图片GUID
        /// </summary>
        /// <returns></returns>
        public string GetUserPictureGuid()
        {
            // Reads from whichever account object UserAccountInfo currently holds.
            return _pUserAccount.GetPictureGUID();
        }

        /// <summary>
        /// 保存调度员图片GUID
        /// </summary>
        /// <param name="pictureGuid"></param>
        public void SetUserPictureGuid(string pictureGuid)
        {
            // Quietly skips the update when the account has been set to null.
            if (_pUserAccount != null)
            {
                _pUserAccount.SetPictureGUID(pictureGuid);
            }
        }
        #endregion

        #region 添加设备信息
        /// <summary>
        /// 添加设备列表
        /// </summary>
        /// <param name="Guid"></param>设备GUID
        /// <param name="pEquipment"></param>设备实体
        public void PushEquipment(string Guid, IEquipment pEquipment)
        {
            // Pushing a GUID that already exists overwrites both the main-map entry and the
            // type-map entry, so a re-push updates the item in place. The type branches are tried
            // in order and only the first match applies. For example, an object that implements
            // both ILogicGroup and IDMRRadio is filed only as a logic group.
            lock (_lock)
            {
                //第一步，加入设备列表
                _listEquipment[Guid] = pEquipment;
                //第二步，按类别加入列表
                if (pEquipment is ILogicGroup)
                {
                    _pLogicGroupList[Guid] = pEquipment as ILogicGroup;
                }
                else if (pEquipment is IDMRRadio)
                {
                    IDMRRadio pDMRRadio = pEquipment as IDMRRadio;
                    _pRadioList[Guid] = pDMRRadio;
                    // Records the most recent radio for CurrentDMRRadio.
                    _CurrentDMRRadio = pDMRRadio;
                }
                else if (pEquipment is IDMRGroup)
                {
                    _pGroupList[Guid] = pEquipment as IDMRGroup;
                    _CurrentDMRGroup = _pGroupList[Guid];
                }
                else if (pEquipment is MuteGroupBusinessData)
                {
                    _pMuteGroupList[Guid] = pEquipment as MuteGroupBusinessData;
                }
                else if (pEquipment is IDMRDigitMaster)
                {
                    _pDigitMasterList[Guid] = pEquipment as IDMRDigitMaster;
                    _CurrentDMRDigitMaster = _pDigitMasterList[Guid];
                }
                else if (pEquipment is IDMRRepeaterMaster)
                {
                    // A repeater is not filed under its own GUID in any type map. The repeater
                    // map, the digit-master map and a second main-map entry are all keyed by its
                    // inner digit master's GUID. Example: repeater R pushed as "r" and wrapping
                    // digit master D with GUID "d" gives _listEquipment["r"]=R,
                    // _listEquipment["d"]=D, _pDigitMasterList["d"]=D and
                    // _pRepeaterMasterList["d"]=R.
                    IDMRRepeaterMaster repeaterMaster = pEquipment as IDMRRepeaterMaster;
                    IDMRDigitMaster repeaterDigitMaster = repeaterMaster.RepeaterDigitMaster;
                    // A repeater without an inner digit master ends up only in the main map, under
                    // the GUID it was pushed with.
                    if (repeaterDigitMaster != null)
                    {
                        string repeaterGuid = repeaterDigitMaster.GetEquipmentGUID();
                        _pDigitMasterList[repeaterGuid] = repeaterMaster.RepeaterDigitMaster;
                        _listEquipment[repeaterGuid] = repeaterDigitMaster;
                        _pRepeaterMasterList[repeaterGuid] = pEquipment as IDMRRepeaterMaster;
                        _CurrentDMRDigitMaster = repeaterDigitMaster;
                    }
                }
                else if (pEquipment is IDMRAnalogMaster)
                {
                    _pAnalogMasterList[Guid] = pEquipment as IDMRAnalogMaster;
                }
            }
        }

        /// <summary>
        /// 添加设备列表
        /// </summary>
        /// <param name="pEquipment"></param>设备实体(反射函数调用，不要轻易修改此方法！)
        public void PushEquipment(IEquipment pEquipment)
        {
            // Same filing rules as the GUID overload, except the key comes from the item itself
            // and no Current* property is updated. This overload has no mute-group branch, so mute
            // groups pushed this way never appear in GetMuteGroupList.
            lock (_lock)
            {
                //第一步，加入设备列表
                string Guid = pEquipment.GetEquipmentGUID();
                _listEquipment[Guid] = pEquipment;
                //第二步，按类别加入列表
                if (pEquipment is ILogicGroup)
                {
                    _pLogicGroupList[Guid] = pEquipment as ILogicGroup;
                }
                else if (pEquipment is IDMRRadio)
                {
                    IDMRRadio pDMRRadio = pEquipment as IDMRRadio;
                    _pRadioList[Guid] = pDMRRadio;
                }
                else if (pEquipment is IDMRGroup)
                {
                    _pGroupList[Guid] = pEquipment as IDMRGroup;
                }
                else if (pEquipment is IDMRDigitMaster)
                {
                    _pDigitMasterList[Guid] = pEquipment as IDMRDigitMaster;
                }
                else if (pEquipment is IDMRRepeaterMaster)
                {
                    // As in the other overload, the repeater and its digit master are keyed by the
                    // digit master's GUID, not by the repeater's own GUID.
                    IDMRRepeaterMaster repeaterMaster = pEquipment as IDMRRepeaterMaster;
                    IDMRDigitMaster repeaterDigitMaster = repeaterMaster.RepeaterDigitMaster;
                    if (repeaterDigitMaster != null)
                    {
                        string repeaterGuid = repeaterDigitMaster.GetEquipmentGUID();
                        _pDigitMasterList[repeaterGuid] = repeaterMaster.RepeaterDigitMaster;
                        _listEquipment[repeaterGuid] = repeaterDigitMaster;
                        _pRepeaterMasterList[repeaterGuid] = pEquipment as IDMRRepeaterMaster;
                    }
                }
                else if (pEquipment is IDMRAnalogMaster)
                {
                    _pAnalogMasterList[Guid] = pEquipment as IDMRAnalogMaster;
                }
            }
          
        }
        #endregion

        #region 清除和删除设备信息
        /// <summary>
        /// 删除设备列表中的实体
        /// </summary>
        /// <param name="Guid"></param>
        /// <returns></returns>
        public bool RemoveEquipment(string Guid)
        {
            // Returns false and changes nothing when the GUID is not in the main map. Otherwise
            // the stored object's type picks the type map, using the same branch order as
            // PushEquipment, so the entry is removed from the map the push put it in.
            lock (_lock)
            {
                if (_listEquipment.ContainsKey(Guid))
                {
                    IEquipment pEquipment = _listEquipment[Guid];
                    //第二步，按类别从列表删除
                    if (pEquipment is ILogicGroup)
                    {
                        _pLogicGroupList.Remove(Guid);
                    }
                    else if (pEquipment is IDMRRadio)
                    {
                        _pRadioList.Remove(Guid);
                    }
                    else if (pEquipment is IDMRGroup)
                    {
                        _pGroupList.Remove(Guid);
                    }
                    else if (pEquipment is MuteGroupBusinessData)
                    {
                        _pMuteGroupList.Remove(Guid);
                    }
                    else if (pEquipment is IDMRDigitMaster)
                    {
                        _pDigitMasterList.Remove(Guid);
                    }
                    else if (pEquipment is IDMRRepeaterMaster)
                    {
                        // The repeater list is keyed by the inner digit master's GUID (see
                        // PushEquipment), so the entry is removed through that GUID. The
                        // digit-master entry stored alongside it is removed too.
                        IDMRRepeaterMaster repeaterMaster = pEquipment as IDMRRepeaterMaster;
                        IDMRDigitMaster repeaterDigitMaster = repeaterMaster.RepeaterDigitMaster;
                        if (repeaterDigitMaster != null)
                        {
                            string repeaterGuid = repeaterDigitMaster.GetEquipmentGUID();
                            if (_pDigitMasterList.ContainsKey(repeaterGuid))
                            {
                                _pDigitMasterList.Remove(repeaterGuid);
                            }
                            _pRepeaterMasterList.Remove(repeaterGuid);
                        }

                    }
                    else if (pEquipment is IDMRAnalogMaster)
                    {
                        _pAnalogMasterList.Remove(Guid);
                    }
                    //第一步，从设备列表删除
                    _listEquipment.Remove(Guid);
                    // True means at least the main-map entry under this GUID was removed.
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 清除设备列表中的实体(反射函数调用，不要轻易修改此方法！)
        /// </summary>
        public void ClearEquipment()
        {
            // Empties the main map and all seven type maps. The relationship list, the Current*
            // references, the user account and the request GUIDs stay as they were, so
            // SetLogicGrouprelationship can replay the stored relationships after equipment is
            // pushed again.
            lock (_lock)
            {
                _listEquipment.Clear();
                _pLogicGroupList.Clear();
                _pMuteGroupList.Clear();
                _pAnalogMasterList.Clear();
                _pDigitMasterList.Clear();
                _pGroupList.Clear();
                _pRadioList.Clear();
                _pRepeaterMasterList.Clear();
            }
        }
        #endregion

        #region 获取设备列表信息
        /// <summary>
        /// 验证设备列表中是否包含有相同对象
        /// </summary>
        /// <param name="Guid"></param>
        /// <returns></returns>
        public IEquipment GetEquipment(string Guid)
        {
            // Returns null for a GUID that is not present. Like any Dictionary lookup, a null GUID
            // throws ArgumentNullException.
            lock (_lock)
            {
                if (_listEquipment.ContainsKey(Guid))
                {
                    return _listEquipment[Guid];
                }
                return null;
            }
        }

        /// <summary>
        /// 根据伪ID获取DMR主机对象
        /// </summary>
        /// <returns></returns>
        public IDMRDigitMaster GetDMRMasterByPseudoID(int pseudoID, string masterGuid)
        {
            // Finds another digit master that shares the given pseudo ID, skipping the master
            // named by masterGuid. Example: masters A and B both have pseudo ID 5; calling with
            // (5, A's GUID) returns B, and calling with (5, B's GUID) returns A. Only the first
            // match in enumeration order is returned, and null means no other master uses that ID.
            // masterGuid must not be null because Equals is called on it.
            lock (_lock)
            {
                foreach (KeyValuePair<string, IDMRDigitMaster> elem in _pDigitMasterList)
                {
                    IDMRDigitMaster pDigitMaster = elem.Value;
                    int ipseudoID = pDigitMaster.GetPseudoID();
                    string strGuid = pDigitMaster.GetEquipmentGUID();
                    if (ipseudoID == pseudoID && !masterGuid.Equals(strGuid))
                    {
                        return pDigitMaster;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 根据iD获取设备name
        /// </summary>
        /// <param name="radioid"></param>
        /// <returns></returns>
        public string GetDeviceName(int radioid)
        {
            lock (_lock)
            {

                // Stays empty when no radio has the ID. The loop keeps scanning after a match, so
                // when several radios share the ID, the last one enumerated supplies the name.
                string str = string.Empty;
                foreach (KeyValuePair<string, IDMRRadio> elem in _pRadioList)
                {
                    if (elem.Value.GetRadioID().Equals(radioid))
                    {
                        str = elem.Value.GetEquipmentName();
                    }
                }
                return str;
            }
        }

        /// <summary>
        /// 直接返回主机集合指针
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRDigitMaster> GetDigitMaster()
        {
            // These getters return copies taken under the lock, so callers may enumerate them
            // while another thread pushes or removes.
            lock (_lock)
            {
                return new Dictionary<string, IDMRDigitMaster>(_pDigitMasterList);
            }
        }

        /// <summary>
        /// 获取数字转指机对象集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRAnalogMaster> GetAnalogMaster()
        {
            lock (_lock)
            {
                return new Dictionary<string, IDMRAnalogMaster>(_pAnalogMasterList);
            }
        }

        /// <summary>
        /// 获取数字转指台GUID集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRRepeaterMaster> GetRepeaterMaster()
        {
            lock (_lock)
            {
                // Keys in this copy are the inner digit masters' GUIDs, not the repeaters' own
                // GUIDs.
                return new Dictionary<string, IDMRRepeaterMaster>(_pRepeaterMasterList);
            }
        }

        /// <summary>
        /// 直接返回群组列表总映射指针
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRGroup> GetDMRGroup()
        {
            // Returns the same contents as GetGroupList.
            lock (_lock)
            {
                return new Dictionary<string, IDMRGroup>(_pGroupList);
            }
        }

        /// <summary>
        /// 根据guid获取终端对象
        /// </summary>
        public IDMRRadio GetDMRRadioByRadioGuid(string radioGuid)
        {
            lock (_lock)
            {
                if (_pRadioList.ContainsKey(radioGuid))
                {
                    return _pRadioList[radioGuid];
                }
                // Only the radio map is searched, so a GUID that belongs to another kind of
                // equipment also gives null.
                return null;
            }
        }

        /// <summary>
        /// 根据GUID获取主机对象
        /// </summary>
        public IDMRMaster GetDMRMasterByMasterGuid(string masterGuid)
        {
            // Maps are checked in the order analog, digit, repeater. A repeater's inner digit
            // master is stored in the digit map under the same key as the repeater, so that key
            // returns the digit master. The repeater itself is returned only when the digit map
            // lacks the key.
            lock (_lock)
            {
                if(_pAnalogMasterList.ContainsKey(masterGuid))
                {
                    return _pAnalogMasterList[masterGuid];
                }
                else if(_pDigitMasterList.ContainsKey(masterGuid))
                {
                    return _pDigitMasterList[masterGuid];
                }
                else if (_pRepeaterMasterList.ContainsKey(masterGuid))
                {
                    return _pRepeaterMasterList[masterGuid];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 根据Guid获取群组对象
        /// </summary>
        public IDMRGroup GetDMRGroupByGroupGuid(string groupGuid)
        {
            lock (_lock)
            {
                if (_pGroupList.ContainsKey(groupGuid))
                {
                    return _pGroupList[groupGuid];
                }
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取群组对象
        /// </summary>
        public IDMRGroup GetDMRGroupByGroupID(int groupID)
        {
            // Linear scan matching on each group's GetRadioID value. The first match in
            // enumeration order is returned, and null means none matched.
            lock (_lock)
            {
                foreach (var pair in _pGroupList)
                {
                    if (pair.Value.GetRadioID() == groupID)
                    {
                        return pair.Value;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// 根据guid获取逻辑群组对象
        /// </summary>
        public ILogicGroup GetLogicGroupByGuid(string logicGroupGuid)
        {
            lock (_lock)
            {
                if (_pLogicGroupList.ContainsKey(logicGroupGuid))
                {
                    return _pLogicGroupList[logicGroupGuid];
                }
                return null;
            }
        }

        /// <summary>
        /// 根据ID获取终端对象
        /// </summary>
        public IDMRRadio GetDMRRadioByRadioID(int radioID)
        {
            // Returns the first matching radio, whereas GetDeviceName keeps scanning and takes the
            // name from the last match.
            lock (_lock)
            {
                foreach (var pair in _pRadioList)
                {
                    if (pair.Value.GetRadioID() == radioID)
                    {
                        return pair.Value;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 根据群组guid获取终端列表对象
        /// </summary>
        public Dictionary<string, IDMRRadio> GetDMRDeviceByGroupGuid(string groupGuid)
        {
            lock (_lock)
            {
                // A fresh map keyed by radio GUID, empty when no radio's talk group GUID matches.
                // The string == comparison compares values, not references.
                Dictionary<string, IDMRRadio> list = new Dictionary<string, IDMRRadio>();
                foreach (var pair in _pRadioList)
                {
                    IDMRRadio pRadio = pair.Value;
                    if (pRadio.GetTalkGroupGUID() == groupGuid)
                    {
                        list[pair.Key] = pRadio;
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 直接返回终端列表集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRRadio> GetRadioList()
        {
            lock (_lock)
            {
                return new Dictionary<string, IDMRRadio>(_pRadioList);
            }
        }

        /// <summary>
        /// 与master建立关系的终端列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetRadioListByMasterGuid(string masterGuid)
        {
            // Collects radio GUIDs, not radio objects. Equals is called on each radio's login
            // master GUID, so every radio must have a non-null one.
            lock (_lock)
            {
                List<string> list = new List<string>();
                foreach (var pair in _pRadioList)
                {
                    if (pair.Value.GetLoginMasterGUID().Equals(masterGuid))
                    {
                        list.Add(pair.Key);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 直接返回群组列表集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IDMRGroup> GetGroupList()
        {
            lock (_lock)
            {
                return new Dictionary<string, IDMRGroup>(_pGroupList);
            }
        }

        /// <summary>
        /// 直接返回静默组列表集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, MuteGroupBusinessData> GetMuteGroupList()
        {
            lock (_lock)
            {
                return new Dictionary<string, MuteGroupBusinessData>(_pMuteGroupList);
            }
        }
        
        /// <summary>
        /// 直接返回逻辑群组列表集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ILogicGroup> GetLogicGroupList()
        {
            lock (_lock)
            {
                return new Dictionary<string, ILogicGroup>(_pLogicGroupList);
            }
        }

        /// <summary>
        /// 通过群组ID获取包含该群组的主机
        /// </summary>
        /// <returns></returns>
        public List<string> GetMasterByGroupID(int groupID)
        {
            // Returns master names, not GUIDs. Only the digit-master map is searched, which
            // includes repeaters' inner digit masters. A master is listed once for each time the
            // ID appears in its group ID list.
            lock (_lock)
            {
                List<string> list = new List<string>();
                foreach (var pair in _pDigitMasterList)
                {
                    List<int> groupIDs = pair.Value.GetGroupIDs();
                    foreach (int item in groupIDs)
                    {
                        if (item == groupID)
                        {
                            list.Add(pair.Value.GetEquipmentName());
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 设置逻辑群组内群组列表
        /// </summary>
        public void SetLogicGroupRelationshipList()
        {
            // For each logic group, scans all logic groups again and appends every one whose
            // parent GUID equals the outer group's key, so the work grows with the square of the
            // group count. Each group's parent GUID must be non-null because Equals is called on
            // it.
            lock (_lock)
            {
                //遍历前必须进行同步块处理 否则多线程模式下会出现foreach遍历异常
                foreach (var pElem in _pLogicGroupList)
                {
                    string strGuid = pElem.Key;
                    ILogicGroup topGroup = pElem.Value;
                    //查找当前逻辑群组的子逻辑群组
                    foreach (var item in _pLogicGroupList)
                    {
                        string parentGuid = item.Value.GetParentLogicGroupGUID();
                        //如果是子逻辑群组，则添加
                        if (parentGuid.Equals(strGuid))
                        {
                            topGroup.AppendLogicGroup(item.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 追加逻辑群组设备关系
        /// </summary>
        public void AppendLogicGroupRelationShip(ILogicGrouprelationship pLogicGroupShip)
        {
            // Null records are ignored. A record is always stored for later replay, even when its
            // logic group or radio is not loaded yet. The link is applied now only on the sides
            // that are already in the maps.
            lock (_lock)
            {
                if (pLogicGroupShip != null)
                {
                    _pLogicGrouprelationship.Add(pLogicGroupShip);

                    //第二步 用逻辑群组Guid获取逻辑群组对象，并添加设备Guid
                    string logicGuid = pLogicGroupShip.GetLogicGroupGUID();
                    string deviceGuid = pLogicGroupShip.GetDeviceGUID();

                    if (_pLogicGroupList.ContainsKey(logicGuid))
                    {
                        ILogicGroup pLogicGroup = _pLogicGroupList[logicGuid];
                        // The logic group side records the device GUID.
                        pLogicGroup.AppendRadio(deviceGuid);
                    }

                    //第三步 在对应DMR终端内添加逻辑群组Guid
                    if (_pRadioList.ContainsKey(deviceGuid))
                    {
                        IDMRRadio pRadio = _pRadioList[deviceGuid];
                        // The radio side records the logic group GUID, so membership can be read
                        // from either object.
                        pRadio.AppendLogicGroup(logicGuid);
                    }
                }
            }
        }

        /// <summary>
        /// 设置逻辑群组设备
        /// </summary>
        public void SetLogicGrouprelationship()
        {
            // Replays every stored relationship in the order it was added. This links groups and
            // radios that were pushed after their relationships arrived, for example after
            // ClearEquipment and a reload.
            lock (_lock)
            {
                //第一步 保存对应关系
                foreach (ILogicGrouprelationship pShip in _pLogicGrouprelationship)
                {
                    //第二步 用逻辑群组Guid获取逻辑群组对象，并添加设备Guid
                    string logicGuid = pShip.GetLogicGroupGUID();
                    string deviceGuid = pShip.GetDeviceGUID();

                    if (_pLogicGroupList.ContainsKey(logicGuid))
                    {
                        ILogicGroup pLogicGroup = _pLogicGroupList[logicGuid];
                        pLogicGroup.AppendRadio(deviceGuid);
                    }

                    //第三步 在对应DMR终端内会添加逻辑群组Guid
                    if (_pRadioList.ContainsKey(deviceGuid))
                    {
                        IDMRRadio pRadio = _pRadioList[deviceGuid];
                        pRadio.AppendLogicGroup(logicGuid);
                    }
                }
            }
        }

        /// <summary>
        /// 删除逻辑群组设备关系
        /// </summary>
        public void DeleteLogicGroupRelationShip(ILogicGrouprelationship pLogicGroupShip)
        {
            // Null records are ignored. The device is removed from the logic group if that group
            // is loaded, and then the first stored record with the same device and logic group
            // GUIDs is dropped.
            lock (_lock)
            {
                if (pLogicGroupShip != null)
                {
                    //第二步 用逻辑群组Guid获取逻辑群组对象，并删除设备Guid
                    string logicGuid = pLogicGroupShip.GetLogicGroupGUID();
                    string deviceGuid = pLogicGroupShip.GetDeviceGUID();

                    if (_pLogicGroupList.ContainsKey(logicGuid))
                    {
                        ILogicGroup pLogicGroup = _pLogicGroupList[logicGuid];
                        pLogicGroup.DeleteRadio(deviceGuid);
                    }

                    //第三步 删除对应关系
                    foreach (ILogicGrouprelationship pShip in _pLogicGrouprelationship)
                    {

                        if (pShip.GetDeviceGUID().Equals(deviceGuid) && pShip.GetLogicGroupGUID().Equals(logicGuid))
                        {
                            // Removes only the first matching record. Any duplicate records stay
                            // in the list.
                            _pLogicGrouprelationship.Remove(pShip);
                            // Returning right after the removal means the ArrayList is not
                            // enumerated again after it has changed.
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 根据deviceGuid获取所属逻辑群组guid集合
        /// </summary>
        /// <param name="deviceGuid"></param>
        public List<string> GetsLogicGuidByDeviceGuid(string deviceGuid)
        {
            // Each logic group is asked whether it holds the device. The result lists the
            // logic-group GUIDs in enumeration order and is empty when no group holds it.
            lock (_lock)
            {
                List<string> list = new List<string>();
                foreach (var pair in _pLogicGroupList)
                {
                    if (pair.Value.IsExistRadio(deviceGuid))
                    {
                        list.Add(pair.Key);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 验证主机列表是否存在该主机
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <returns></returns>
        public bool IsExistMaster(string masterGuid)
        {
            // A repeater is found here under its inner digit master's GUID, which is also a key of
            // the digit map.
            lock (_lock)
            {
                //查找主机guid是否已经包含在主机列表里
                if (_pAnalogMasterList.ContainsKey(masterGuid) || _pDigitMasterList.ContainsKey(masterGuid) || _pRepeaterMasterList.ContainsKey(masterGuid))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 验证群组列表是否存在该群组
        /// </summary>
        /// <param name="groupGuid"></param>
        /// <returns></returns>
        public bool IsExistGroup(string groupGuid)
        {
            lock (_lock)
            {
                // Only the DMR group map is checked; logic groups and mute groups are not counted.
                return _pGroupList.ContainsKey(groupGuid);
            }
        }

        #endregion
    }
}

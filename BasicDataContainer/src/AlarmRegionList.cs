using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 报警区域封装类
    /// </summary>
    public class AlarmRegionList
    {
        /// <summary>
        /// Created on first read of GetInstance with no lock, so two threads reading it at once can
        /// each build an instance and one set of regions and rules is lost.
        /// </summary>
        private static AlarmRegionList _pAlarmRegionList;                       //报警区域管理类

        /// <summary>
        /// Keyed by region GUID; every write replaces an existing entry, so a duplicate GUID never
        /// throws and the last region written wins.
        /// </summary>
        private readonly Dictionary<string, RegionInfo> _RegionInfoList = new Dictionary<string, RegionInfo>();    //报警区域信息列表
        private readonly Dictionary<string, RuleInfo> _RuleInfoList = new Dictionary<string, RuleInfo>();                  //规则信息列表
        private object _lock = new object();                                //线程锁，用于操作临界数据

        /// <summary>
        /// 构造函数
        /// 声明为私有作用为单例模式
        /// </summary>
        private AlarmRegionList() { }

        /// <summary>
        /// 返回AlarmRegionList实例
        /// </summary>
        public static AlarmRegionList GetInstance
        {
            get
            {
                if (_pAlarmRegionList == null)
                {
                    _pAlarmRegionList = new AlarmRegionList();
                }
                return _pAlarmRegionList;
            }
        }

        #region 提供给报警地图显示 的方法

        /// <summary> 
        /// 添加范围信息
        /// </summary>
        /// <param name="regionInfo"> 范围信息 </param>
        public void AppendRegionInfo(RegionInfo regionInfo)
        {
            lock (_lock)
            {
                // The key is read from the region itself, so a region with a null RegionGUID makes
                // the dictionary throw.
                _RegionInfoList[regionInfo.RegionGUID] = regionInfo;
            }
        }

        /// <summary>
        /// 添加范围信息
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        /// <param name="regionInfo"> 区域 </param>
        public void AppendRegionInfo(string regionGuid, RegionInfo regionInfo)
        {
            lock (_lock)
            {
                // The key given here is not checked against regionInfo.RegionGUID, so the two can
                // differ and a later lookup by the region's own GUID misses it.
                _RegionInfoList[regionGuid] = regionInfo;
            }
        }

        /// <summary>
        /// 获取区域信息列表
        /// </summary>
        /// <returns> 区域信息列表 </returns>
        public Dictionary<string, RegionInfo> GetRegionInfoList()
        {
            lock (_lock)
            {
                // Returns a copy taken under the lock, so callers may enumerate it while another
                // thread appends or deletes.
                return new Dictionary<string, RegionInfo>(_RegionInfoList);
            }
        }

        /// <summary>
        /// 更改区域显示状态
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        /// <param name="IsShow"> 是否显示 </param>
        public void SetRegionInfoShowMap(string regionGuid, bool IsShow)
        {
            lock (_lock)
            {
                if (_RegionInfoList.ContainsKey(regionGuid))
                {
                    RegionInfo pRegion = _RegionInfoList[regionGuid];
                    // Changes the shared RegionInfo object, so every caller holding this region
                    // sees the new flag; an unknown GUID is ignored without error.
                    pRegion.IsShow = IsShow;
                }
            }
        }

        /// <summary>
        /// 根据区域ID获取区域
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        /// <returns> 区域信息 </returns>
        public RegionInfo GetRegionInfoByGuid(string regionGuid)
        {
            lock (_lock)
            {
                if (_RegionInfoList.ContainsKey(regionGuid))
                {
                    return _RegionInfoList[regionGuid];
                }
            }
            // An unknown GUID yields null, so callers must check before using the region.
            return null;
        }

        /// <summary>
        /// 根据区域ID 获取区域名称
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        /// <returns> 区域名称 </returns>
        public string GetRegionNameByGuid(string regionGuid)
        {
            lock (_lock)
            {
                if (_RegionInfoList.ContainsKey(regionGuid))
                {
                    return _RegionInfoList[regionGuid].RegionName;
                }
            }
            // An unknown GUID yields an empty name rather than null, so callers cannot tell a
            // missing region from one with an empty name.
            return string.Empty;
        }

        #endregion

        #region 提供给报警地图显示 的方法

        /// <summary>
        /// 添加规则信息
        /// </summary>
        /// <param name="ruleInfo"> 区域规则 </param>
        public void AppendRuleInfo(RuleInfo ruleInfo)
        {
            lock (_lock)
            {
                _RuleInfoList[ruleInfo.RuleGUID] = ruleInfo;
            }
        }

        /// <summary>
        /// 添加规则信息
        /// </summary>
        /// <param name="ruleGuid"> 规则ID </param>
        /// <param name="ruleInfo"> 规则信息 </param>
        public void AppendRuleInfo(string ruleGuid, RuleInfo ruleInfo)
        {
            lock (_lock)
            {
                _RuleInfoList[ruleGuid] = ruleInfo;
            }
        }

        /// <summary>
        /// 获取规规信息列表
        /// </summary>
        /// <returns> 区域规则列表 </returns>
        public Dictionary<string, RuleInfo> GetRuleInfoList()
        {
            lock (_lock)
            {
                // Same as the region list: a copy is taken under the lock.
                return new Dictionary<string, RuleInfo>(_RuleInfoList);
            }
        }

        /// <summary>
        /// 根据区域规则guid 获取区域规则信息
        /// </summary>
        /// <param name="ruleGuid"> 规则ID </param>
        /// <returns> 区域规则 </returns>
        public RuleInfo GetRuleInfoByGuid(string ruleGuid)
        {
            lock (_lock)
            {
                if (_RuleInfoList.ContainsKey(ruleGuid))
                {
                    return _RuleInfoList[ruleGuid];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据区域ID删除区域
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        public void DeleteRegionByRegionGuid(string regionGuid)
        {
            lock (_lock)
            {
                if (_RegionInfoList.ContainsKey(regionGuid))
                {
                    // Only the region is removed; rules that still list this GUID are left
                    // unchanged, so IsUserRegion can still return true for it.
                    _RegionInfoList.Remove(regionGuid);
                }
            }
        }

        /// <summary>
        /// 更改服务器端区域信息
        /// </summary>
        /// <param name="regionGuid"> 区域ID </param>
        /// <param name="regionName"> 区域名称 </param>
        /// <param name="iColor"> 区域颜色 </param>
        /// <param name="des"> 描述 </param>
        public void UpdateRegion(string regionGuid, string regionName, int iColor, string des)
        {
            lock (_lock)
            {
                if (_RegionInfoList.ContainsKey(regionGuid))
                {
                    RegionInfo regionInfo = _RegionInfoList[regionGuid];
                    regionInfo.Color = iColor;
                    regionInfo.RegionName = regionName;
                    regionInfo.Description = des;
                }
            }
        }

        /// <summary>
        /// 根据规则ID删除规则
        /// </summary>
        /// <param name="ruleGuid">规则ID</param>
        public void DeleteRuleByRuleGuid(string ruleGuid)
        {
            lock (_lock)
            {
                if (_RuleInfoList.ContainsKey(ruleGuid))
                {
                    _RuleInfoList.Remove(ruleGuid);
                }
            }
        }

        /// <summary>
        /// 清除规则
        /// </summary>
        public void ClearRuleInfo()
        {
            lock (_lock)
            {
                _RuleInfoList.Clear();
            }
        }

        /// <summary>
        /// 根据区域ID判断改区域是否为用户创建区域
        /// </summary>
        /// <param name="regionGuid">区域ID</param>
        /// <returns></returns>
        public bool IsUserRegion(string regionGuid)
        {
            lock (_lock)
            {
                // A linear scan over every rule; the first rule whose region list holds the GUID
                // ends it. With no rules this always returns false.
                foreach (KeyValuePair<string, RuleInfo> info in _RuleInfoList)
                {
                    RuleInfo rule = info.Value;
                    if (rule.GetRuleRegionGUIDList().Contains(regionGuid))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}

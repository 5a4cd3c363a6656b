/*
 * Three in-memory registries for map data: points of interest keyed by guid, patrol lines keyed by
 * guid, and a flat list of patrol locations. Each class hands out one shared instance through its
 * GetInstance property and guards its collection with a private lock object, so every caller in
 * the process reads and writes the same data. Lookups by guid return null or an empty string when
 * nothing matches rather than throwing, and updates to unknown guids are ignored. Patrol locations
 * can be reached either through the line that owns them or through the flat list.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{
    public class PointMangerList
    {
        /// <summary>
        /// Created lazily on the first read of GetInstance and then reused for the rest of the
        /// process.
        /// </summary>
        static PointMangerList _pPointMangerList = null;
        /// <summary>
        /// Keyed by point guid; writes go through the indexer, so appending an existing guid
        /// replaces the stored point instead of throwing.
        /// </summary>
        private Dictionary<string, POIInfo> _PointInfoList = new Dictionary<string, POIInfo>();
        //上锁 线程安全
        private object _lock = new object();

        private PointMangerList() { }

        public static PointMangerList GetInstance
        {
            get
            {
                if (_pPointMangerList == null)
                {
                    _pPointMangerList = new PointMangerList();
                }

                return _pPointMangerList;
            }
        }

        /// <summary>
        /// Uses the point's own POIGUID as the key, so a later append with the same guid overwrites
        /// this entry.
        /// </summary>
        public void AppendPointInfo(POIInfo pointInfo)
        {
            lock (_lock)
            {
                _PointInfoList[pointInfo.POIGUID] = pointInfo;
            }
        }

        /// <summary>
        /// The key is taken from the caller and is not checked against pointInfo.POIGUID, so the
        /// stored key and the object's guid can differ.
        /// </summary>
        public void AppendPointInfo(string poiGuid, POIInfo pointInfo)
        {
            lock (_lock)
            {
                _PointInfoList[poiGuid] = pointInfo;
            }
        }

        /// <summary>
        /// Returns the registry's own dictionary, not a copy, so later appends and deletes show
        /// through in what the caller holds.
        /// </summary>
        public Dictionary<string, POIInfo> GetPointInfoList()
        {
            Dictionary<string, POIInfo> _tempList = null;
            lock (_lock)
            {
                _tempList = _PointInfoList;
            }

            return _tempList;
        }

        /// <summary>
        /// Changes the stored POIInfo in place, so anyone already holding that object sees the new
        /// IsShow value; an unknown guid does nothing.
        /// </summary>
        public void SetPointInfoShowMap(string pointGuid, bool isShow)
        {
            lock (_lock)
            {
                if (_PointInfoList.ContainsKey(pointGuid))
                {
                    POIInfo poi = _PointInfoList[pointGuid];
                    poi.IsShow = isShow;
                }
            }
        }


        /// <summary>
        /// Returns null when the guid is absent, so callers must check before use.
        /// </summary>
        public POIInfo GetPointInfoByGuid(string pointGuid)
        {
            lock (_lock)
            {
                if (_PointInfoList.ContainsKey(pointGuid))
                {
                    return _PointInfoList[pointGuid];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns string.Empty rather than null for an unknown guid.
        /// </summary>
        public string GetPointNameByGuid(string pointGuid)
        {
            lock (_lock)
            {
                if (_PointInfoList.ContainsKey(pointGuid))
                {
                    return _PointInfoList[pointGuid].POIName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public void DeletePointInfoByGuid(string pointGuid)
        {
            lock (_lock)
            {
                if (_PointInfoList.ContainsKey(pointGuid))
                {
                    _PointInfoList.Remove(pointGuid);
                }
            }
        }

        /// <summary>
        /// Only the name and description are overwritten; the entry keeps its key and other fields,
        /// and an unknown guid is ignored.
        /// </summary>
        public void UpdatePointInfo(string pointGuid, string pointName, string des)
        {
            lock (_lock)
            {
                if (_PointInfoList.ContainsKey(pointGuid))
                {
                    POIInfo poiInfo = _PointInfoList[pointGuid];
                    poiInfo.POIName = pointName;
                    poiInfo.Description = des;
                }
            }
        }

        public void ClearPointInfo()
        {
            lock (_lock)
            {
                _PointInfoList.Clear();
            }
        }
    }

    public class PatrolLineList
    {
        private static PatrolLineList _lineListObject = null;

        /// <summary>
        /// Public field, so code that touches it directly does not take _lock.
        /// </summary>
        public Dictionary<string, LineInfo> _lineList = new Dictionary<string, LineInfo>();

        //上锁 线程安全
        private object _lock = new object();

        public static PatrolLineList GetInstance
        {
            get
            {
                if (_lineListObject == null)
                {
                    _lineListObject = new PatrolLineList();
                }
                return _lineListObject;
            }
        }

        public LineInfo GetLineInfoByGuid(string lineGuid)
        {
            lock (_lock)
            {
                if (_lineList.ContainsKey(lineGuid))
                {
                    return _lineList[lineGuid];
                }
                else
                {
                    return null;
                }
            }
        }

        private LineInfo _currentLineInfo;
        /// <summary>
        /// Holds no lock; the getter writes a log entry when no current line has been set and still
        /// returns null.
        /// </summary>
        public LineInfo CurrentLineInfo
        {
            get
            {
                if (_currentLineInfo == null)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("PatrolLineList.CurrentLineInfo", 1, "CurrentLineInfo 对象为空。");
                }
                return _currentLineInfo;
            }
            set { _currentLineInfo = value; }
        }

        public Dictionary<string, LineInfo> GetLineInfoList()
        {
            Dictionary<string, LineInfo> temp = null;
            lock (_lock)
            {
                temp = _lineList;
            }
            return temp;
        }

        public void AppendLineInfo(LineInfo lineInfo)
        {
            lock (_lock)
            {
                // Keyed by LineGUID; an existing guid is replaced.
                _lineList[lineInfo.LineGUID] = lineInfo;
            }
        }

        public void ShowLineOnMap(string lineGuid, bool isShow)
        {
            lock (_lock)
            {
                LineInfo lineInfo;
                // TryGetValue leaves lineInfo null when the guid is missing, which the null check
                // below turns into a no-op.
                _lineList.TryGetValue(lineGuid, out lineInfo);
                if (lineInfo != null)
                {
                    lineInfo.IsShow = isShow;
                }
            }
        }

        /// <summary>
        /// Replaces only lines already registered; a line with a new guid is not added here.
        /// </summary>
        public void UpdateLineInfo(LineInfo lineInfo)
        {
            lock (_lock)
            {
                if (_lineList.ContainsKey(lineInfo.LineGUID))
                {
                    _lineList[lineInfo.LineGUID] = lineInfo;
                }
            }
        }

        public void RemoveLineInfo(string lineGuid)
        {
            lock (_lock)
            {
                if (_lineList.ContainsKey(lineGuid))
                {
                    _lineList.Remove(lineGuid);
                }
            }
        }

        /// <summary>
        /// 根据线路的guid 与路段的guid 确定某个路段
        /// </summary>
        public PatrolLocation GetLocationByID(string lineGuid, string locationGuid)
        {
            lock (_lock)
            {
                if (_lineList.ContainsKey(lineGuid))
                {
                    // GetLineInfoByGuid takes the same lock again; C# lock is reentrant on one
                    // thread, so this nested call does not deadlock.
                    return this.GetLineInfoByGuid(lineGuid).GetPatrolLocationByGuid(locationGuid);
                }
                else
                {
                    return null;
                }
            }
        }
    }

    public class PatrolLocationList
    {
        private static PatrolLocationList _patrolListObject = null;

        /// <summary>
        /// A list rather than a dictionary, so the same location or guid can be appended more than
        /// once.
        /// </summary>
        public List<PatrolLocation> _patrolLocationList = new List<PatrolLocation>();

        //上锁 线程安全
        private object _lock = new object();

        public static PatrolLocationList GetInstance
        {
            get
            {
                if (_patrolListObject == null)
                {
                    _patrolListObject = new PatrolLocationList();
                }
                return _patrolListObject;
            }
        }

        public void AppendPatrolLocation(PatrolLocation location)
        {
            lock (_lock)
            {
                _patrolLocationList.Add(location);
            }
        }

        /// <summary>
        /// Auto-property outside the lock, set and read independently of the list.
        /// </summary>
        public PatrolLocation CurrentLocation { get; set; }

        public PatrolLocation GetPatroLocationByGuid(string locationGuid)
        {
            PatrolLocation temp = null;
            lock (_lock)
            {
                // Linear scan that stops at the first location whose GUID matches, so with
                // duplicates the earliest appended wins; null if none match.
                foreach (PatrolLocation location in _patrolLocationList)
                {
                    if (location.GUID.Equals(locationGuid))
                    {
                        temp = location;
                        break;
                    }
                }
            }
            return temp;
        }
    }
}

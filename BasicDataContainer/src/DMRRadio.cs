/*
 * Holds a radio's settings and runtime state: GPS, RRS and TMS flags and intervals, talk group and
 * login master GUIDs, icon and image GUIDs, tracking and line-drawing options, telemetry, and a
 * map of logic groups keyed by GUID. Logic groups are resolved through EquipmentList when
 * appended, and the map is guarded by a private lock. The other values are plain fields or
 * auto-properties set without checks, except CheckOnlineOffset, which turns values of 12 or more
 * into 0.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BasicDataContainer
{
    public class DMRRadio : DMREquipment, IDMRRadio
    {
        /// <summary>
        /// GPS capability and GPS enablement are separate flags, each with its own getter and
        /// setter, and both are false by default.
        /// </summary>
        private bool _hasGps;
        private bool _enableGps;
        private int _gpsInterval;
        private int _rrsInterval;
        private bool _hasTms;
        private bool _isTracking;
        private int _maxTime;
        private int _offset;

        /// <summary>
        /// Keyed by logic group GUID, so each group appears at most once per radio.
        /// </summary>
        private Dictionary<string, ILogicGroup> _pLogicGroupList = new Dictionary<string, ILogicGroup>();

        private string _groupGUID = string.Empty;
        private string _masterGUID = string.Empty;
        private string _iconGuid = string.Empty;
        private string _gpsDate = string.Empty;
        private string _imageGUID = string.Empty;
        /// <summary>
        /// These defaults of 2 and 100 apply until SetAndOrFlag or SetDistance is called.
        /// </summary>
        private int _andOrFlag = 2;
        private int _distance = 100;

        private object _lock = new object();
        /// <summary>
        /// Stored as a 32-bit ARGB integer rather than a Color, starting as opaque red; the setter
        /// accepts any int.
        /// </summary>
        private int _trackinglineColor = Color.Red.ToArgb();


        public DMRRadio()
            : base()
        {

        }

        public bool IsTracking
        {
            get
            {
                return _isTracking;
            }
            set
            {
                _isTracking = value; 
            }
        }

        public void AppendLogicGroup(string logicGroupGuid)
        {
            lock (_lock)
            {
                // Only a GUID that EquipmentList resolves to a non-null group is recorded; an
                // unresolved GUID is skipped with no error.
                ILogicGroup logicGroup = EquipmentList.GetIntance.GetLogicGroupByGuid(logicGroupGuid);
                if (logicGroup != null)
                {
                    // Indexer assignment replaces an existing entry for the same GUID instead of
                    // throwing, so appending the same GUID twice leaves one entry.
                    _pLogicGroupList[logicGroupGuid] = logicGroup;
                }
            }
        }

        public Dictionary<string, ILogicGroup> GetLogicGroupList()
        {
            // Returns the dictionary itself, not a copy; reads and writes made through it happen
            // outside this lock.
            lock (_lock)
            {
                return _pLogicGroupList;
            }
        }

        public string GetTalkGroupGUID()
        {
            return _groupGUID;
        }

        public void SetTalkGroupGUID(string groupGUID)
        {
            _groupGUID = groupGUID;
        }

        public string GetLoginMasterGUID()
        {
            return _masterGUID;
        }

        public void SetLoginMasterGUID(string masterGUID)
        {
            _masterGUID = masterGUID;
        }

        public bool GetHasGps()
        {
            return _hasGps;
        }

        public void SetHasGps(bool hasGps)
        {
            _hasGps = hasGps;
        }

        public bool GetEnableGps()
        {
            return _enableGps;
        }

        public void SetEnableGps(bool enableGps)
        {
            _enableGps = enableGps;
        }

        public int GetRRSInterval()
        {
            return _rrsInterval;
        }

        public void SetRRSInterval(int rrsInterval)
        {
            _rrsInterval = rrsInterval;
        }

        public int GetGpsInterval()
        {
            return _gpsInterval;
        }

        public void SetGpsInterval(int gpsInterval)
        {
            _gpsInterval = gpsInterval;
        }

        public int GetMaxTime()
        {
            return _maxTime;
        }

        public void SetMaxTime(int maxTime)
        {
            _maxTime = maxTime;
        }

        public string GetIconGUID()
        {
            return _iconGuid;
        }

        public void SetIconGUID(string iconGuid)
        {
            _iconGuid = iconGuid;
        }

        public bool GetHasTms()
        {
            return _hasTms;
        }

        public void SetHasTms(bool hasTms)
        {
            _hasTms = hasTms;
        }

        public string GetGpsDate()
        {
            return _gpsDate;
        }

        public void SetGpsDate(string gpsDate)
        {
            _gpsDate = gpsDate;
        }

        public string GetImageGUID()
        {
            return _imageGUID;
        }

        public void SetImageGUID(string userImageGUID)
        {
            _imageGUID = userImageGUID;
        }

        public int GetAndOrFlag()
        {
            return _andOrFlag;
        }

        public void SetAndOrFlag(int andOrFlag)
        {
            _andOrFlag = andOrFlag;
        }

        public int GetDistance()
        {
            return _distance;
        }

        public void SetDistance(int distance)
        {
            _distance = distance;
        }

        public bool IsBusy { get; set; }

        /// <summary>
        /// 在线查询偏移
        /// </summary>
        public int CheckOnlineOffset
        {
            get
            {
                return _offset;
            }
            // Values of 12 or more are replaced by 0, so setting 12 stores 0 and setting 11 stores
            // 11; negative values are stored as given.
            set
            {
                // 配置取值范围0～11, 超过范围以0处理（11个用户依次查询）
                if(value >= 12)
                {
                    _offset = 0;
                    return;
                }

                _offset = value;
            }
        }

        public bool IsDrawTrackingLine { get; set; }

        public int TrackingLineColor
        {
            get
            {
                return _trackinglineColor;
            }
            set
            {
                _trackinglineColor = value;
            }
        }

        /// <summary>
        /// Starts null until assigned; the setter replaces the whole sorted list.
        /// </summary>
        public SortedList<int, VIOTelemetry> VIOList
        { 
            get;
            set; 
        }

        public int RadioType
        {
            get;
            set;
        }

        public string LoneworkOwner
        {
            get;
            set;
        }

    }
}

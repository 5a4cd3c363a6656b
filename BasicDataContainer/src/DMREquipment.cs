using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 数字设备类
    /// </summary>
    public class DMREquipment : Equipment, IDMREquipment
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DMREquipment() { }

        /// <summary>
        /// 表示是否在地图上显示
        /// </summary>
        private bool _bShow;

        /// <summary> 表示是否要求定位，用于回应gps位置查询命令 </summary>
        private bool _isOrientation;

        /// <summary> 该车台产生的围栏报警数 </summary>
        private int _geoAlarmCount;

        /// <summary>
        /// 表示是否在地图上显示
        /// </summary>
        public bool IsOnShowMap
        {
            get { return _bShow; }
            set { _bShow = value; }
        }

        /// <summary> 表示是否要求定位，用于回应gps位置查询命令 </summary>
        public bool IsOrientation
        {
            get { return _isOrientation; }
            set { _isOrientation = value; }
        }

        /// <summary>
        /// 用于存储数字设备的ID号
        /// </summary>
        private int _radioID;

        /// <summary>
        /// 设置设备ID
        /// </summary>
        /// <param name="radioID"> 设备ID</param>
        public void SetRadioID(int radioID)
        {
            _radioID = radioID;
        }

        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <returns> 设备ID</returns>
        public int GetRadioID()
        {
            return _radioID;
        }

        /// <summary>
        /// 该数字设备是否忙碌
        /// </summary>
        /// <returns> 是返回true，否则是false </returns>
        public bool IsBusy()
        {
            // Always returns false; the DMRMaster subclass declares its own IsBusy property, which
            // hides this method rather than overriding it.
            return false;
        }

        /// <summary>
        /// 存数数字设备类型的位置经纬度
        /// </summary>
        private Location _location = new Location();

        /// <summary>
        /// 获得数字设备类型的位置经纬度
        /// </summary>
        /// <returns> 位置经纬度 </returns>
        public Location GetLocation()
        {
            return _location;
        }

        /// <summary>
        /// 设置数字设备类型的位置经纬度
        /// </summary>
        /// <param name="pLocation"> 位置经纬度 </param>
        public void SetLocation(Location pLocation)
        {
            _location = pLocation;
        }

        /// <summary>
        /// 存储数字设备的状态，如在线状态，SOS状态等
        /// </summary>
        private Dictionary<string, int> _statusList = new Dictionary<string, int>();

        /// <summary>
        /// 获取DMR设备的状态
        /// </summary>
        /// <param name="statusName"> 状态名 </param>
        /// <returns> 状态值 </returns>
        public int GetStatus(string statusName)
        {
            // "GenAlarm" is never read from the status table; its value comes from the geofence
            // alarm counter, 1 when any alarm is open and 0 otherwise.
            if (statusName.Equals("GenAlarm"))
            {
                if (_geoAlarmCount > 0)
                {
                    return 1;
                }
                return 0;
            }

            if (_statusList.ContainsKey(statusName))
            {
                return _statusList[statusName];
            }
            // Any status never set reads as 0, the same as an explicit 0.
            return 0;
        }

        /// <summary> 
        /// 该车台产生的围栏报警数
        /// </summary>
        public int GeoAlarmCount
        {
            get { return _geoAlarmCount; }
            set
            {
                _geoAlarmCount = value;
            }
        }

        /// <summary> 
        /// 设置DMR设备的状态
        /// </summary>
        /// <param name="statusName"> 状态名 </param>
        /// <param name="bStuats"> 状态值 </param>
        public  void SetStatus(string statusName, int bStuats)
        {
            // For "GenAlarm" the value counts alarms: 0 clears one and anything else adds one, so
            // two raises and one clear still read as 1.
            if (statusName.Equals("GenAlarm"))
            {
                if (bStuats == 0)
                {
                    // 取消告警
                    _geoAlarmCount--;
                    // Clamped to 0, so extra clears cannot leave the counter negative: a clear at
                    // 0 gives -1 and is set back to 0.
                    if (_geoAlarmCount < 0)
                    {
                        _geoAlarmCount = 0;
                        return;
                    }
                }
                else
                {
                    _geoAlarmCount++;
                }
            }
            else if (statusName.Equals("Online"))
            {
                // For "Online", values other than 0 or 1 are silently dropped and the previous
                // state is kept.
                if (bStuats == 0 || bStuats == 1)  // 只允许值为0，1
                {
                    _statusList[statusName] = bStuats;
                }
            }
            else
            {
                // Any other name stores the value exactly as given, with no range check.
                _statusList[statusName] = bStuats;
            }
        }
    }
}

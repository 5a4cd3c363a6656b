using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    /// SIP电话相关业务数据
    /// </summary>
    public class SIPPhoneReportBusinessData : BusinessData
    {
        /// <summary>
        /// SIP电话启用状态，参照SIPPhoneEnableType
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// SIP电话注册结果，参照SIPPhoneRegisterResult
        /// </summary>
        public string RegisterResult { get; set; }
        /// <summary>
        /// SIP服务器分配的电话号码
        /// </summary>
        public string UserNumber { get; set; }
    }
    /// <summary>
    /// 应急报警列表数据
    /// </summary>
    public class EmgAlarmListData : BusinessData
    {
        /// <summary>
        /// 查询结果
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 当前片段索引号
        /// </summary>
        public int CurrentPiece { get; set; }

        /// <summary>
        /// 是否是最后片段
        /// </summary>
        public bool LastPiece { get; set; }

        /// <summary>
        /// 应急报警记录List,for临时存储
        /// </summary>
        private List<EmgAlarmInfo> _emgAlarmList = new List<EmgAlarmInfo>();

        /// <summary>
        /// Defaults to false, so a result is treated as an incremental update unless the sender
        /// marks it as the initial load.
        /// </summary>
        private bool _isInitQueryList = false;
        /// <summary>
        /// 判断是否是初始化数据的标志
        /// </summary>
        public bool IsInitQuery
        {
            get
            { 
                return _isInitQueryList; 
            }
            set 
            { 
                _isInitQueryList = value; 
            }
        }

        /// <summary>
        /// Pieces are appended in arrival order with no de-duplication, and there is no lock here,
        /// unlike the GPS query response.
        /// </summary>
        public void AppendEmgAlarm(EmgAlarmInfo emgAlarm)
        {
            _emgAlarmList.Add(emgAlarm); 
        }

        /// <summary>
        /// 返回应急报警记录信息列表
        /// </summary>
        /// <returns></returns>
        public List<EmgAlarmInfo> GetEmgAlarmList()
        {
            // Returns the live list, not a copy, so callers see and can change the stored records.
            return _emgAlarmList;
        }
    }
    /// <summary>
    /// 应急报警信息
    /// </summary>
    public class EmgAlarmInfo
    {
        /// <summary>
        /// 应急报警Guid
        /// </summary>
        public string EmgGUID { get; set; }

        /// <summary>
        /// 终端id
        /// </summary>
        public string RadioID { get; set; }

        /// <summary>
        /// 终端别名
        /// </summary>
        public string RadioAlias { get; set; }

        /// <summary>
        /// 报警状态
        /// </summary>
        public string EmgState { get; set; }

        /// <summary>
        /// 报警时间
        /// </summary>
        public string AlarmDatetime { get; set; }

        /// <summary>
        /// 应答时间
        /// </summary>
        public string LockDatetime { get; set; }

        /// <summary>
        /// 应答操作员
        /// </summary>
        public string Locker { get; set; }

        /// <summary>
        /// 应答备注
        /// </summary>
        public string LockerDesp { get; set; }

        /// <summary>
        /// 结束报警时间
        /// </summary>
        public string UnAlarmDatetime { get; set; }

        /// <summary>
        /// 结束报警操作员
        /// </summary>
        public string UnLocker { get; set; }

        /// <summary>
        /// 结束报警备注
        /// </summary>
        public string UnLockDesp { get; set; }

        /// <summary>
        /// masterGUID
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// masterAlias
        /// </summary>
        public string MasterAlias { get; set; }

        /// <summary>
        /// AlarmType
        /// </summary>
        public string AlarmType { get; set; }
    }

    /// <summary>
    /// 硬盘空间不足报警数据
    /// </summary>
    public class DiskFullAlarmBusiness : BusinessData
    {
        /// <summary>
        /// master磁盘空间大小
        /// </summary>
        public string DiskSize { get; set; }
    }

    #region

    /// <summary>
    /// Geofbusinessdata
    /// </summary>
    public class GeofencingAlarmReportData : BusinessData
    {
        /// <summary>
        /// Defaults to "UnAlarm", so IsAlarm is false until it is set. Any string other than
        /// exactly "Alarm", case included, also reads as false.
        /// </summary>
        private string _alarmActive = "UnAlarm";

        /// <summary>
        /// 获取或设置RadioGUID
        /// </summary>
        public string RadioGUID { get; set; }
        /// <summary>
        /// 电台ID
        /// </summary>
        public string RadioID { get; set; }

        /// <summary>
        /// 获取或设置AlarmActive
        /// </summary>
        public string AlarmActive
        {
            get { return _alarmActive; }
            set { _alarmActive = value; }
        }

        /// <summary>
        /// 获取或设置一个布尔值表示是否报警
        /// </summary>
        public bool IsAlarm
        {
            get { return _alarmActive == "Alarm" ? true : false; }
            // Writing IsAlarm always normalizes the stored text to "Alarm" or "UnAlarm".
            set { _alarmActive = value ? "Alarm" : "UnAlarm"; }
        }
    }

    /// <summary>
    /// GeofAlarmListRequest
    /// </summary>
    public class GeofencingAlarmListRequest : BusinessData
    {
    }
    /// <summary>
    ///历史报警轨迹数据
    /// </summary>
    public class GPSOnMapBusinessData : BusinessData
    {
        /// <summary>
        /// 被跟踪设备GUID，取消全部跟踪为空
        /// </summary>
        public string RadioGuid { get; set; }
        /// <summary>
        /// true-上图，false-取消
        /// </summary>
        public bool OnMap { get; set; }

        /// <summary>
        ///是否居中
        /// </summary>
        public bool IsCentered { get; set; }

        /// <summary>
        /// 是否radio
        /// </summary>
        public bool IsRadio { get; set; }
    }

    /// <summary>
    /// GPS切换地图后的业务数据
    /// </summary>
    public class GPSSwitchMapBusinessData : BusinessData
    {
        /// <summary>
        /// 地图的名字
        /// </summary>
        public string mapName { get; set; }
    }

    /// <summary>
    /// 切换插件后的业务数据
    /// </summary>
    public class SwitchPluginBusinessData : BusinessData
    {
        /// <summary>
        /// 当前插件的类型
        /// </summary>
        public int pluginSortNum { get; set; }
    }

    /// <summary>
    /// GPSPlugin 点击菜单按钮发送数据到业务中心
    /// </summary>
    public class GPSPluginClickMenuData : BusinessData
    {
        /// <summary>
        /// 设备guid
        /// </summary>
        public string equipmentGuid { get; set; }

        /// <summary>
        /// 菜单类型
        /// </summary>
        public ClickMenuType menuType { get; set; }

        /// <summary>
        /// 所点击的监视器屏幕
        /// </summary>
        public int ScreenIndex { get; set; }
    }

    /// <summary>
    /// 轨迹回放的业务数据
    /// </summary>
    public class TrackingHistoryBusinessData : BusinessData
    {
        /// <summary>
        /// 设备的guid
        /// </summary>
        public string EquipmentGUID { get; set; }
    }

    #region  GPS移动台定位历史数据查询请求业务数据
    /// <summary>
    /// GPS移动台定位历史数据查询----请求
    /// </summary>
    public class GPSRecordQueryBusinessData : BusinessData
    {
        /// <summary>
        /// 查询起始时间
        /// </summary>
        public string StartDateTime { get; set; }

        /// <summary>
        /// 查询截至时间
        /// </summary>
        public string EndDateTime { get; set; }

        /// <summary>
        /// 查询对讲机ID，全部为空
        /// </summary>
        public string RadioID { get; set; }

        /// <summary>
        /// gps事件类型
        /// </summary>
        public string GpsEventType { get; set; }
    }
    #endregion

    #region GPS移动台定位历史数据查询响应业务数据

    /// <summary>
    /// GPS移动台定位历史数据查询----响应
    /// </summary>
    public class GPSRecordQueryResponseBusinessData : BusinessData
    {
        /// <summary>
        /// Filled piece by piece as result fragments arrive; LastPiece marks the final fragment.
        /// </summary>
        private List<GPSNode> _pGPSNodeList = new List<GPSNode>();

        /// <summary>
        /// 用于线程安全加锁
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 获取或设置一个值指示查询结果
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 当前片段索引号
        /// </summary>
        public int CurrentPiece { get; set; }

        /// <summary>
        /// 是否是最后片段
        /// </summary>
        public bool LastPiece { get; set; }

        /// <summary>
        /// 增加GPS节点
        /// </summary>
        /// <param name="gpsNode">GPS节点</param>
        public void AppendGpsNode(GPSNode gpsNode)
        {
            // Appends are locked so that fragments added from different threads do not corrupt the
            // list.
            lock (_lock)
            {
                _pGPSNodeList.Add(gpsNode);
            }
        }

        /// <summary>
        /// 获取GPS节点集合
        /// </summary>
        public List<GPSNode> GetGPSNode()
        {
            List<GPSNode> gpsnodelist;
            lock (_lock)
            {
                // Only the reference is read under the lock. The caller gets the live list, and
                // iterating it while AppendGpsNode runs can still throw.
                gpsnodelist = _pGPSNodeList;
            }

            return gpsnodelist;
        }
    }

    /// <summary>
    /// One position sample. Direction, GpsType and GpsContext are kept as strings, whereas
    /// GPSDataReportBusinessData uses numbers.
    /// </summary>
    public class GPSNode
    {
        /// <summary>
        /// 获取或设置一个唯一标示设备（成员、车辆或人员）的 GUID 值
        /// </summary>
        public string DeviceGuid { get; set; }

        /// <summary>
        /// 获取或设置对应设备（对讲机或 GPS 追踪器）的 ID
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// 获取或设置定位点的别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 获取或设置对讲机的经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 获取或设置对讲机的纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 获取或设置对讲机的速度
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// 获取或设置 GPS 定位时间
        /// </summary>
        public string GpsTime { get; set; }

        /// <summary>
        /// 获取或设置是否为当前实际定位点的一个值
        /// </summary>
        public bool ActiveFlag { get; set; }

        /// <summary>
        /// 获取或设置对讲机的方向
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// 获取或设置 GPS 的类型：0-单次定位，1-事件定位，2-定时定位，3-距离定位，4-区域定位， 5-时间 + 距离定位，6-时间 + 区域定位，7-距离 + 区域定位，8-多条件定位
        /// </summary>
        public string GpsType { get; set; }

        /// <summary>
        /// 获取或设置报警关联 (0x0000 SOS, 0x0001 尾随, 0x0002 区域限制, 0x0010 区域进入,  0x0020 区域离开, 0x0040 区域进入 ,  0x0080 区域离开)
        /// </summary>
        public string GpsContext { get; set; }
    }

    #endregion

    /// <summary>
    /// 跟踪回放数据导出信息
    /// </summary>
    public class PlayGPSTrackingRecord : BusinessData
    {
        /// <summary>
        /// 是否结束
        /// </summary>
        public bool IsEnd { get; set; }

        /// <summary>
        /// 轨迹回放结束后的总距离
        /// </summary>
        public string Distance { set; get; }

        /// <summary>
        /// 导出菜单选项
        /// </summary>
        public ExportMenuEnum ExportMenuItem { get; set; }
    }
    #endregion
}

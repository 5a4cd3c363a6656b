using System;

namespace BusinessCenter
{
    /// <summary>
    /// 开始GPS跟踪请求
    /// </summary>
    public class GPSTrackingStartBusinessData : BusinessData
    {
        /** 最长跟踪时间 */
        private int _maxTime;

        /// <summary>
        /// master的guid
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }

        /// <summary>
        /// 间隔时间
        /// </summary>
        public int IntervalTime { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// A flag value sent unchanged with the tracking request; this type does not check its
        /// range.
        /// </summary>
        public int AndOrFlag { get; set; }

        /// <summary>
        /// 距离
        /// </summary>
        public int Distance { get; set; }

        /// <summary>
        /// 最长跟踪时间
        /// </summary>
        public int MaxTime
        {
            // A plain field-backed property with no range check; zero and negative values are
            // accepted.
            get { return _maxTime; }
            set { _maxTime = value; }
        }
    }

    /// <summary>
    /// 停止GPS跟踪请求
    /// </summary>
    public class GPSTrackingStopBusinessData : BusinessData
    {
        /// <summary>
        /// master的guid
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }
    }

    /// <summary>
    /// GPS数据查询请求
    /// </summary>
    public class GPSDataQueryBusinessData : BusinessData
    {
        /// <summary>
        /// master的guid
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }
    }

    /// <summary>
    /// GPS数据上报
    /// </summary>
    public class GPSDataReportBusinessData : BusinessData
    {
        /// <summary>
        /// master的guid
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// GPS类型
        /// </summary>
        public int GpsType { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// 方向
        /// </summary>
        public int Direction { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 定位时间
        /// </summary>
        public DateTime DateTime { get; set; }
    }

    /// <summary>
    /// GPS命令响应
    /// </summary>
    public class GPSCommandResponseBusinessData : BusinessData
    {
        /// <summary>
        /// 响应的命令
        /// </summary>
        public string ResponseCommand { get; set; }

        /// <summary>
        /// master的guid
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 对讲机ID
        /// </summary>
        public int RadioID { get; set; }

        /// <summary>
        /// 响应结果
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// 原因
        /// </summary>
        public string Reason { get; set; }
    }

    /// <summary>
    /// GPS跟踪状态改变
    /// </summary>
    public class GPSTrackingStatusChangeBusinessData : BusinessData
    {
        /// <summary>
        /// 是否取消全部跟踪
        /// </summary>
        public bool IsCancelAll { get; set; }

        /// <summary>
        /// 被跟踪设备GUID
        /// </summary>
        public string RadioGuid { get; set; }

        /// <summary>
        /// 是否显示轨迹线
        /// </summary>
        public bool IsTrackLine { get; set; }

        /// <summary>
        /// 轨迹线颜色
        /// </summary>
        public int TrackLineColor { get; set; }
    }

}

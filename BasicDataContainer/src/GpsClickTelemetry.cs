using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 点击Gps时查看遥测事件
    /// </summary>
    public class GpsClickTelemetry : BusinessData
    {
        /// <summary>
        /// 设备Guid
        /// </summary>
        public string EquipmentGuid { get; set; }

        /// <summary>
        /// 遥测数据
        /// </summary>
        public TelemetryVIO Telemetry { get; set; }

        /// <summary>
        /// 屏幕索引
        /// </summary>
        public int ScreenIndex { get; set; }

        /// <summary>
        /// 是否收到通知
        /// </summary>
        public bool IsIncome { get; set; }

    }
}

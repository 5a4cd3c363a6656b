namespace HistoryTrackPlugin
{
    /// <summary>
    /// Every value except All is a distinct power of two; All is 0 and has no bit of its own.
    /// </summary>
    public enum GpsEnum
    { 
        /// <summary>
        /// 全部
        /// </summary>
        All,
        /// <summary>
        /// 遥测
        /// </summary>
         Telemetry = 4,

        /// <summary>
        /// 超速
        /// </summary>
        OverSpeed = 32,
      
        /// <summary>
        /// 紧急报警
        /// </summary>
         Emegency = 2,
        /// <summary>
        /// 区域报警
        /// </summary>
         RegionAlarm = 16,

    }
}

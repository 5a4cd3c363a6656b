namespace BasicDataContainer
{
    /// <summary>
    /// Common contract for radio equipment: radio ID, location, named status values and map state.
    /// </summary>
    public interface IDMREquipment:IEquipment
    {
        bool IsOnShowMap
        {
            get;
            set;
        }
        int GetRadioID();
        void SetRadioID(int radioID);
        /// <summary>
        /// 发送缓冲区是否有数据,判断是否忙
        /// </summary>
        /// <returns></returns>
        bool IsBusy();
        /// <summary>
        /// 是否需要定向
        /// </summary>
        bool IsOrientation
        {
            get;
            set;
        }
        /// <summary>
        /// 获取无线设备目前位置
        /// </summary>
        /// <returns></returns>
        Location GetLocation();
        /// <summary>
        /// 设置无线设备位置
        /// </summary>
        /// <param name="pLocation"></param>
        void SetLocation(Location pLocation);
        /// <summary>
        /// 获取状态值
        /// </summary>
        /// <param name="statusName"></param>
        /// <returns></returns>
        int GetStatus(string statusName);
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="statusName"></param>
        /// <param name="stuats"></param>
        void SetStatus(string statusName, int stuats);
        /// <summary>
        /// 检边界告警数
        /// </summary>
        int GeoAlarmCount
        {
            get;
            set;
        }
    }
}

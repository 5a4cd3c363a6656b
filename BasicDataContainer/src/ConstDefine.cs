namespace BasicDataContainer
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum EquipmentType
    {
        /// <summary>
        /// 数字主机
        /// </summary>
        DigitMaster,
        /// <summary>
        /// 中继器主机
        /// </summary>
        RepeaterMaster,
        /// <summary>
        /// 模拟主机
        /// </summary>
        AnalogMaster,
        /// <summary>
        /// 设备
        /// </summary>
        Device,
        /// <summary>
        /// 组
        /// </summary>
        TalkGroup,
        /// <summary>
        /// 自定义组
        /// </summary>
        LogicGroup,
        /// <summary>
        /// 其他设备
        /// </summary>
        OtherEquipment,

        // Other spellings of the members above, as the dispatch plug-in names them.
        DIGITALMASTER = DigitMaster,
        ET_DIGITALMASTER = DigitMaster,
        PoliceNormal = DigitMaster,
        REPEATERMASTER = RepeaterMaster,
        PoliceRepeater = RepeaterMaster,
        SwitchingBoard = AnalogMaster,
        DIGITALRADIO = Device,
        DEVICE = Device,
        Radio = Device,
        RadioType = Device,
        ET_MOBILESTATION = Device,
        DIGITALTALKGROUP = TalkGroup,
        GROUP_LIST = TalkGroup,
        Null = OtherEquipment
    }
    /// <summary>
    /// 设备状态
    /// </summary>
    public enum EquipmentStatus
    {
        /// <summary>
        /// 紧急告警
        /// </summary>
        Emerg,
        /// <summary>
        /// 遥毙状态
        /// </summary>
        Kill,
        /// <summary>
        /// 离线状态
        /// </summary>
        Offline,
        /// <summary>
        /// 在线状态
        /// </summary>
        Online,
        /// <summary>
        /// 带有GPS的在线
        /// </summary>
        OnlineGPS,
        /// <summary>
        /// 有绑定视频的在线
        /// </summary>
        Refresh,

        // Other spellings, as the dispatch plug-in names them.
        OFFLINE = Offline,
        Normal = Online
    }
}

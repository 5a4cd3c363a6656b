namespace BusinessCenter
{
    #region 通话类型
    /// <summary>
    /// Explicit values suggest these are exchanged numerically, so keep the existing numbers when
    /// editing.
    /// </summary>
    public enum CallKind
    {
        PrivateNetworkCall = 0,
        AudioLinkCall = 1,
        SIPPhoneCall = 2,
        DispatcherCall = 3,
    }
    #endregion

    public enum CallPanelType
    {
        MiniCallPanel,
        MasterCallPanel,
        PopUpCallPanel,
    }

    /// <summary>
    /// Value 5 is unassigned, so UnKnow is 6, not 5. Casting 5 gives an unnamed value.
    /// </summary>
    public enum CallType
    {
        PrivateCall = 0,
        GroupCall = 1,
        AllCall = 2,        
        UrgentCall = 3,
        RemoteMonitor = 4,
        UnKnow=6,
    }

    /// <summary>
    /// 枚举添加／编辑状态按钮
    /// </summary>
    public enum EditButtonStatus
    {
        Not,
        Add,
        Edit
    }

    /// <summary>
    /// 导出菜单
    /// </summary>
    public enum ExportMenuEnum
    { 
        /// <summary>
        /// 导出成Excel
        /// </summary>
        ExportAsExcel,
        /// <summary>
        /// 导出成HTML
        /// </summary>
        ExportAsHTML,
        /// <summary>
        /// 导出成CSV
        /// </summary>
        ExportAsCSV,
    }

    public enum RegionOperate
    {
        RegionAdd,
        RegionDelete,
        RegionUpdate,
        RegionCenter,
        RegionDrawStart,
        RegionDrawEnd,
        RegionChangeColor,
        RegionEditable,
        RegionCancelUpdateLocation,

    }

    /// <summary>
    /// 巡更线菜单操作
    /// </summary>
    public enum PatrolLineMenuType
    { 
        Remove,
        Edit,
         Pre_Add,
         Beh_Add,
    }

    /// <summary>
    /// No explicit values are set, so inserting a member renumbers the ones after it.
    /// </summary>
    public enum ClickMenuType
    {
        CheckOnline,
        Call,
        SendMessage,
        KillEquipment,
        WakeUpEquipment,
        GPSLocation,
        StartTracking,
        StopTracking,
        ResetTracking,
        TrackingHistory,
        ShowOnMap,
        HideOnMap,
        CenteredOnMap,
        CancelCommand,
        DisconnectDispatcher,
        RemoteMonitor,
        AlertCall,
        AddTalkMaster,
        AirConfig,
        StandAlone,
        Mute,
        CancelMute
    }
}

namespace BusinessCenter
{
    /// <summary>
    /// Log priority of GetWriteLogFileContent: a lower value is more important
    /// </summary>
    public enum LogLevel
    {
        Fatal = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Debug = 4,
    }

    /// <summary>
    /// Log priorities used as int constants (WantToSee: always written)
    /// </summary>
    public static class WriteLogType
    {
        public const int WantToSee = 0;
        public const int Error = 1;
        public const int Warnning = 2;
        public const int Info = 3;
        public const int Normal = 4;
    }

    /// <summary>
    /// Status values of DrareRio.SocketTCPStatusEventArgs
    /// </summary>
    public enum SocketStatus
    {
        Connected = 0,
        DisConnected = 1,
        Reconnect = 2,
        SendHearbeatDatagram = 3,
    }

    /// <summary>
    /// The socket a business data came from or goes to (BusinessData.SocketType)
    /// </summary>
    public enum SocketType
    {
        CommandSocket = 0,
        DataSocket = 1,
    }
}

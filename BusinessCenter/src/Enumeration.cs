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

        // Other spellings, as the dispatch plug-in names them.
        Normal = PrivateNetworkCall,
        CallKindNormal = PrivateNetworkCall,
        CK_Master = PrivateNetworkCall,
        CK_TELEPHONE = SIPPhoneCall,
        CK_SIP = SIPPhoneCall,
        SIPCall = SIPPhoneCall,
        private_call = SIPPhoneCall,
        CK_DISPATCHER = DispatcherCall,
        CK_Dispatcher = DispatcherCall,
        DispatchCall = DispatcherCall,
        PTT = DispatcherCall,
    }
    #endregion

    /// <summary>
    /// Where a call goes when the panel that holds it closes (CallPanelCloseEvent).
    /// </summary>
    public enum CallPanelType
    {
        MiniCallPanel,
        MasterCallPanel,
        PopUpCallPanel,

        // Other spellings, as the dispatch plug-in names them: a closing main or pop-up
        // panel hands its call to the mini strip, a mini panel opened from the strip to a
        // pop-up.
        CPT_SMALlCALLPANEL = MiniCallPanel,
        MiniPanel = MiniCallPanel,
        CallPanelMobile = MiniCallPanel,
        InterCom = MiniCallPanel,
        SIPPanel = MiniCallPanel,
        GroupCallPanel = MiniCallPanel,
        PhonePanel = MiniCallPanel,
        CPT_MASTERCALLPANEL = MasterCallPanel,
        CPT_POPUPCALLPANEL = PopUpCallPanel,
        OutSideOfCallPanel = PopUpCallPanel,
    }

    /// <summary>
    /// The call types of a call's status (the numbers go to and come from the server).
    /// </summary>
    public enum CallType
    {
        PrivateCall = 0,
        GroupCall = 1,
        AllCall = 2,        
        UrgentCall = 3,
        RemoteMonitor = 4,
        /// <summary>
        /// A call of a dispatcher or a telephone, not of a radio.
        /// </summary>
        Sip = 5,
        UnKnow=6,

        // Other spellings, as the dispatch plug-in names them.
        Private = PrivateCall,
        Individual = PrivateCall,
        CALL_TYPE_INDIVIDUAL = PrivateCall,
        Normal = PrivateCall,
        CallRadio = PrivateCall,
        CallTypeRadio = PrivateCall,
        RadioCall = PrivateCall,
        UnitCall = PrivateCall,
        voice = PrivateCall,
        Group = GroupCall,
        CallTypeGroup = GroupCall,
        CallTypeAll = AllCall,
        CallPanel = AllCall,
        Broadcast = AllCall,
        EmergencyCall = UrgentCall,
        Emergency = UrgentCall,
        RT_Emergency = UrgentCall,
        CallTypeCombined = UrgentCall,
        M99Call = UrgentCall,
        PreEmptive = UrgentCall,
        Monitor = RemoteMonitor,
        CallTypeSip = Sip,
        Dispatcher = Sip,
        InterComCall = Sip,
        RT_SipCallIn = Sip,
        None = UnKnow,
        NoneCall = UnKnow,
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

        // Other spellings, as the history track plug-in names them.
        Excel = ExportAsExcel,
        Html = ExportAsHTML,
        Excel_Csv = ExportAsCSV,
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
        /// <summary>
        /// A patrol location removed from the line on the map (the GPS map's marker menu).
        /// </summary>
        AddPatrolLocationAndMapCenter,

        // Other spellings, as the GPS plug-in names them.
        Add = RegionAdd,
        Delete = RegionDelete,
        Update = RegionUpdate,
        Center = RegionCenter,
        DrawStart = RegionDrawStart,
        DrawEnd = RegionDrawEnd,
        ChangeColor = RegionChangeColor,
        LocationEnableEdit = RegionEditable,
        LocationCancelUpdate = RegionCancelUpdateLocation,
        // ... and the history track plug-in.
        Del = RegionDelete,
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
        CancelMute,

        // Other spellings, as the dispatch plug-in names them.
        CHECKONLINE = CheckOnline,
        UNITCALL = Call,
        Online = Call,
        ShortMessage = SendMessage,
        Disable = KillEquipment,
        WakeUp = WakeUpEquipment,
        QueryLocation = GPSLocation,
        TrackingStart = StartTracking,
        TrackingStop = StopTracking,
        TrackingReset = ResetTracking,
        ShowRadioOnMap = ShowOnMap,
        UnShowOnMap = HideOnMap,
        HideRadioOnMap = HideOnMap,
        ShowOnMapCenter = CenteredOnMap,
        OutMap = CenteredOnMap,
        MasterCommand = CancelCommand,
        KICKOUT = DisconnectDispatcher,
        DispatchOnLine = DisconnectDispatcher,
        MONITOR = RemoteMonitor,
        ALERTCALL = AlertCall,
        DispatcherCall = AddTalkMaster,
        AddToMission = AddTalkMaster,
        SIP_LINE_DG = AddTalkMaster,
        StandAloneWork = StandAlone,
        MuteIN = Mute,
        MuteOUT = CancelMute
    }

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
        LOG_LEVEL_DEBUG = Debug,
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

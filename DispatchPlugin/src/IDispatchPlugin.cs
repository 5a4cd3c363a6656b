using BasicDataContainer;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// 业务处理函数接口，由实现相应功能的接口指针定义。
    /// </summary>
    public interface IDispatchBusinessSink
    {
        #region "事件"

        /// <summary>
        /// 切换终端的调度通道
        /// </summary>
        /// <param name="zoneID">通道号ID</param>
        /// <param name="channel">终端号</param>
        /// <param name="result">结果(0为成功)</param>
        /// <param name="masterGuid">基站GUID</param>
        /// <param name="masterMode">基站类型</param>
        /// <param name="isACK">是否为请求(false)结果反馈(true)</param> 
        void OnSwitchChannel(int zoneID, int channel, int result, string masterGuid, MasterType masterMode, bool isACK);

        /// <summary>
        /// 基站上线下线事件
        /// </summary>
        /// <param name="guid">基站guid</param>
        /// <param name="online">((0 – offline, 1 – online))</param>
        void OnMasterRadioStatusChange(string guid, int online);

        /// <summary>
        /// 设备上线下线事件
        /// </summary>
        /// <param name="masterGuid">基站guid</param>
        /// <param name="radioGuid">设备guid</param>
        /// <param name="online">(0 – offline, 1 – online))</param>
        /// <param name="issuccess">操作是否成功</param>
        void OnDeviceStatusChange(string masterGuid, string radioGuid, int online, bool isSuccess);

        /// <summary>
        /// 创建对象跟踪
        /// </summary>
        /// <param name="radioGuid">设备guid</param>
        void OnSendTrackingGps(string radioGuid);

        /// <summary>
        /// 创建对象快速跟踪
        /// </summary>
        /// <param name="radioGuid">设备guid</param>
        void OnSendTrackingQuickGps(string radioGuid);

        /// <summary>
        ///  调在线状态改变
        /// </summary>
        /// <param name="guid">用户guid</param>
        /// <param name="status">0 - offline, 1 – online</param>
        /// <param name="userName">用号登录名</param>
        void OnDispatcherStatusChange(string guid, int status, string userName);

        /// <summary>
        /// Synergy发送API的响应的RTP和IP
        /// </summary>
        /// <param name="srvRTPIP">服务器的RTP的IP地址</param>
        /// <param name="srvRTPPort">服务器的RTP端口</param>
        /// <param name="clientGUID">通话的目标设备的GUID</param>
        /// <param name="codecType">编码格式</param>
        void OnRTPPortResponse(string loginType, uint srvRTPIP, ushort srvRTPPort, string clientGUID, string codecType);

        /// <summary>
        /// SIP电话发送的注册结果信息
        /// </summary>
        /// <param name="ISEnable">是否注册</param>
        /// <param name="RegistResult">注册返回的结果</param>
        /// <param name="UserNumber">SIP账户</param>
        void OnSIPPhoneReport(bool enable, string RegisterResult, string UserNumber);

        /// <summary>
        /// VGS终端发送的电话注册信息
        /// </summary>
        /// <param name="cmdGUID">本次呼叫命令的编号</param>
        /// <param name="result">是否可以发送呼叫请求</param>
        /// <param name="sessiomID">服务器呼叫session的编号</param>
        /// <param name="rtpPort">RTP端口号</param>
        /// <param name="rtpIP">RTP的IP地址</param>
        void OnSendCallResponse(string cmdGUID, int result, uint sessinID, ushort rtpPort, uint rtpIP);

        /// <summary>
        /// Svr 返回给Client 通话记录
        /// </summary>
        /// <param name="callRecordReport"></param>
        void OnCallStatusReport(ICallStatusParam callRecordReport);

        /// <summary>
        /// 服务端发送给客户端电话状态
        /// </summary>
        /// <param name="callRecordMonitor">ICallStatusReport</param>
        void OnCallStatusMonitor(ICallStatusParam callRecordMonitor);

        /// <summary>
        /// 服务端的电话取消返回结果
        /// </summary>
        /// <param name="cmdGUID">用户的cmdGuid</param>
        /// <param name="result">0表示成功</param>
        void OnCancelCallResponse(string cmdGUID, int result);

        /// <summary>
        /// SIP发送的电话请求
        /// </summary>
        /// <param name="callRecordReport">ICallStatusParam</param>
        void OnSendCallRequest(ICallStatusParam callRecordReport);

        /// <summary>
        /// 电话取消命令
        /// </summary>
        /// <param name="cmdGuid"> 请求命令guid</param>
        /// <param name="session">呼叫session的guid</param>
        /// <param name="rtpPort">sip方的rtpport端口</param>
        /// <param name="rtpIP">rtpIP</param>
        void OnCancelCallRequest(string cmdGuid, uint session, ushort rtpPort, string rtpIP);

        /// <summary>
        /// Raised when the server connection drops; sessions waiting on server responses will not
        /// get them until OnSocketConnected.
        /// </summary>
        void OnSocketDisconnect();

        /// <summary>
        /// Raised after the connection is made again, so state may need to be refreshed.
        /// </summary>
        void OnSocketConnected();

        #region Sip/h323 call

        /// <summary>
        /// 改变呼叫方PTT状态应答
        /// </summary>
        /// <param name="cmdGUID">请求命令Guid</param>
        /// <param name="result">应答结果ack/nack</param>
        void OnSipCallPTTUpAck(string cmdGUID, string result);

        /// <summary>
        ///  状态会话转换应答
        /// </summary>
        /// <param name="cmdGUID">请求命令guid</param>
        /// <param name="result">应答结果码</param>
        void OnSipCallConverRequestAck(string cmdGUID, string result);

        /// <summary>
        /// 接受来自服务器的状态信任指认参数
        /// </summary>
        /// <param name="reviceAlias">呼叫方sip账户</param>
        /// <param name="pCallStatusParam">会话参数接口</param>
        void OnSipCallStatusReport(string reviceAlias, ICallStatusParam pCallStatusParam);

        /// <summary>
        /// 监听消息
        /// </summary>
        /// <param name="reviceAlias">呼叫方sip账户</param>
        /// <param name="pCallStatusParam">会话的参数</param>
        void OnSipCallStatusMonitor(string reviceAlias, ICallStatusParam pCallStatusParam);
        #endregion

        /// <summary>
        /// 基站信息修改
        /// </summary>
        /// <param name="pMaster"></param>
        void OnMasterInfoChange(IDMRMaster pMaster);

        /// <summary>
        /// 基站删除
        /// </summary>
        /// <param name="pMaster"></param>
        void OnMasterInfoDelete(string masterGuid);

        /// <summary>
        /// GPS命令响应
        /// </summary>
        /// <param name="radioGuid"></param>
        /// <param name="cmdName"></param>
        /// <param name="result"></param>
        void OnGPSCommandResponse(string radioGuid, string cmdName, int result);

        /// <summary>
        /// GPS 定时上报
        /// </summary>
        void OnGPSDataReport();

        /// <summary>
        /// 短突发唤醒终端
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <param name="radioGuid"></param>
        /// <param name="status">200表示成功</param>
        /// <param name="result">(200 OK ,202 Accepted ;400 Bad Request; 401 Unauthorized;403 Forbidden;500 Server Internal Error)</param>
        void OnWakeUpResponse(string masterGuid, string radioGuid, int status, string result);

        /// <summary>
        /// 单台监听业务相应
        /// </summary>
        /// <param name="radioID"></param>
        /// <param name="result"></param>
        void OnRemoteMonitorRequestACK(int radioID, string result);

        /// <summary>
        /// 报警电话请求响应
        /// </summary>
        /// <param name="radioID"></param>
        /// <param name="result"></param>
        void OnAlertCallRequestACK(int radioID, string result);

        /// <summary>
        /// 获取终端的标准状态接口
        /// </summary>
        /// <param name="radioID"></param>
        /// <param name="result"></param>
        void OnTPStdStatusReport(int radioID, string result);

        /// <summary>
        /// 终端状态信息推送
        /// </summary>
        /// <param name="radioID">radio的ID</param>
        /// <param name="result">状态信息</param>
        void OnTPRemoteCtrlResponse(int radioID, string result);

        /// <summary>
        /// 配置空口属性应答
        /// </summary>
        /// <param name="radioID">RadioID</param>
        /// <param name="result">结果</param>
        /// <param name="source">是增组还是廲组1：增组0：删除</param>
        void OnAirConfigReply(int radioID, int result, int source);

        /// <summary>
        /// 修改AudioLink属性，需要更新dispatchPlugin的Listview
        /// </summary>
        void OnAudioLinkEditFinish();
        #endregion

        /// <summary>
        /// muteEnable turns the listed groups' mute on or off; groupIDs holds several group IDs in
        /// one string.
        /// </summary>
        void MuteGroupSynchronizeOperate(string muteGroupGuid, string cmdName, string groupIDs, bool muteEnable);

        //新增的其他插件同步操作接口
        void DeviceSynchronizeOperate(string radioGuid, string cmdName);

        /// <summary>
        /// Of the operations, only the on/off switch is needed for now.
        /// </summary>
        void LogicGroupShipSynchronizeOperate(string logicGroupGuid,string radioGuid, string cmdName);//目前仅需要操作和开关

        void TalkGroupSynchronizeOperate(string groupGuid, string cmdName, int groupID);//目前仅需要操作开关

        void LogicGroupSynchronizeOperate(string logicGroupGuid, string ParentGUID, string cmdName);//目前仅需要操作开关

        void AudioLinkSynchronizeOperate(string audioLinkGuid, string cmdName);//目前仅需要操作开关

        /// <summary>
        /// 更新资源树，设备/组/逻辑组/逻辑组成员操作开关后会使用
        /// </summary>
        void UpdateTreeResource();

        /// <summary>
        /// Refreshes details of the logged-in dispatcher.
        /// </summary>
        void UpdateLoginUserInfo();

        void UpdateOnlineDispatcher(string userGuid, string userDispatcherName);

        /// <summary>
        /// bFold true collapses the resource tree, false expands it.
        /// </summary>
        void OnResourceTreeViewFold(bool bFold);

        /// <summary>
        /// Raised after the settings file changes so dependent values can be reloaded.
        /// </summary>
        void OnSettingFileEdit();

        /// <summary>
        /// bKeyDown separates key press from key release for the same keyData.
        /// </summary>
        void OnPressKeyBoard(bool bKeyDown, string keyData);

        /// <summary>
        /// Reports an external PTT key: true while pressed, false when released.
        /// </summary>
        void OnExternelPTTStatus(bool bDown);

        /// <summary>
        /// isDispatch true means this dispatch plugin became current.
        /// </summary>
        void OnSwitchCurrentPlugin(bool isDispatch);

        /// <summary>
        /// isSwitch defaults to true; pass false to act on the menu without switching to it.
        /// </summary>
        void OnGPSPluginClickMenu(string equipmentGuid, ClickMenuType menuType, int screenIndex, bool isSwitch = true);

        /// <summary>
        /// Gives the owner both the status and the session object so it can clean up the closed
        /// panel.
        /// </summary>
        void OnCloseCallPanelEvent(string masterGuid, CallPanelType panelType, BusinessCenter.ICallStatusParam callStatusParam, IMiniCallSession callSession);

        void OnWriteFileLog(string logContent);

        void OnLanguageChange();

        /// <summary>
        /// isIncome defaults to true for incoming telemetry.
        /// </summary>
        void OnGPSPluginClickTelemetry(string equipmentGuid, TelemetryVIO telemetry, int screenIndex, bool isIncome = true);

        void OnCallInfoUpdate(CallInfo callInfo);

        /// <summary>
        /// Lets a GPS response be ignored when a newer tracking command was sent for the same
        /// radio.
        /// </summary>
        bool IsLastGpsTrackingCommand(string radioGUID, string commandGUID);
    }

    /// <summary>
    /// Names pair a sound state with a mute state: NotSound means the line is busy, and the Mute
    /// variants are the same two states with output muted.
    /// </summary>
    public enum SoundStatus
    {
        /// <summary>
        /// 有声音
        /// </summary>
        HasSound,
        /// <summary>
        /// 占线
        /// </summary>
        NotSound,
        /// <summary>
        /// 占线-静音
        /// </summary>
        MuteNotSound,
        /// <summary>
        /// 有声音-静音
        /// </summary>
        MuteHasSound,
        /// <summary>
        /// 禁用
        /// </summary>
        DisableSound
    }

    /// <summary>
    /// The numeric values are explicit, so if images are looked up or stored by number, inserting a
    /// member in the middle would shift every later image; new members go at the end with the next
    /// free value.
    /// </summary>
    public enum ImageName
    {
        /// <summary>
        /// Zero is the default of the enum, so an unset ImageName field means no image.
        /// </summary>
        Null = 0,//空图片

        offline = 1,
        ImageDisable = 2,
        gps = 3,
        //终端类型
        bike_emerg = 4,
        bike_online = 5,
        bike_offline = 6,
        car_emerg = 7,
        car_online = 8,
        car_offline = 9,
        Mobile_emerg = 10,
        Mobile_online = 11,
        Mobile_offline = 12,
        motocycle_emerg = 13,
        motocycle_online = 14,
        motocycle_offline = 15,
        Portable_emerg = 16,
        Portable_online = 17,
        Portable_offline = 18,
        truck_emerg = 19,
        truck_online = 20,
        truck_offline = 21,

        /// <summary>
        /// These values continue straight after truck_offline at 21; the icon values above must
        /// keep ending at 21.
        /// </summary>
        ImageFresh = 22,
        ImageTrack = 23,
        ImageUnTrack = 24,
        ImageMap = 25,
        ImageUnMap = 26,
        Group = 27,

        //主要 加在网元中的图片大小，了解图片意义，请调整其大小
        others = 28,
        dispatch = 29,
        MRD_online = 30,
        MRD_offline = 31,
        RP_online = 32,
        RP_offline = 33,

        //树图片
        treenode_unfold_on = 34,   //展开，当鼠标移动到文件夹上
        treenode_unfold = 35,   //展开，鼠标移开
        treenode_fold_on = 36,  //收缩，当鼠标移到文件夹上
        treenode_fold = 37,   //收缩，当鼠标移开时
        //文件夹图片
        folder = 38,   //空文件夹
        ImageGroupMute = 39,
        ImageUnGroupMute = 40,

        // Other spellings of the images above, as the node drawers name them.
        TrackingIn = ImageTrack,
        TrackingOut = ImageUnTrack,
        OnMapIn = ImageMap,
        OnMapOut = ImageUnMap,
        Show = ImageMap,
        NotShow = ImageUnMap,
        MuteSpeak = ImageGroupMute,
        mutegroup = ImageGroupMute,
        CancelMuteSpeak = ImageUnGroupMute,
        mutegroup_no = ImageUnGroupMute,
        dv_police_on = MRD_online,
        dv_police_off = MRD_offline,
        dv_repeater_on = RP_online,
        dv_repeater_off = RP_offline,
    }

    /// <summary>
    /// The values are explicit and start at 0, so MouseMove is the default of an unset field.
    /// </summary>
    public enum MouseStatus
    {
        MouseMove = 0,
        MouseDown = 1,
        MouseUp = 2,
        MouseLeave = 3
    }

    /// <summary>
    /// Settings for redrawing a tracking trail. As a struct it is copied on assignment, so changing
    /// a copy does not affect the caller's value.
    /// </summary>
    public struct ResetTracking
    {
        /// <summary>
        /// Kept as an int rather than a bool or enum; its meaning is not fixed by this contract.
        /// </summary>
        public int andOrFlag;

        public int distance;

        public int gpsInterval;

        public bool isDrawTracking;

        /// <summary>
        /// A colour packed as an int rather than a Color value.
        /// </summary>
        public int lineColor;
    }

    /// <summary>
    /// The message order is begin, end, dragging, dispose, with explicit values; keep the numbers
    /// if they cross a message boundary.
    /// </summary>
    public enum MouseDockStatus
    {
        MSG_BEGINDRAG = 0,
        MSG_ENDDRAG = 1,
        MSG_DRAGGING = 2,
        MSG_DISPOSE = 3
    }

    /// <summary>
    /// （Dispatcher与SIP/H323）panel类型
    /// </summary>
    public enum PanelType
    {
        MasterPanel,
        DispatcherPanel,
        SIPPanel
    }

    /// <summary>
    /// 迷你条通话区域，迷你条接口
    /// </summary>
    public interface IMiniCallSession
    {        
        #region 属性
        /// <summary>
        /// Settable, so the command GUID can be replaced when a new call command is issued for the
        /// same panel; responses carry a cmdGUID that can be matched against it.
        /// </summary>
        string CmdGUID { get; set; }

        /// <summary>
        /// Read-only identity of the master or device this panel belongs to.
        /// </summary>
        string EquipmentGUID { get; }
        
        /// <summary>
        /// Panel block 用于通话状态使用，
        /// </summary>
        ICallStatusParam GetCallStatusParam { get; }

        /// <summary>
        /// Read and written by both the panel and its owner to drive the panel's call state.
        /// </summary>
        CallPanelStatus CallPanelStatus { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// Takes a GUID, so an implementation can ignore updates for a different equipment.
        /// </summary>
        void UpdateMasterInfo(string equipmentGuid);

        /// <summary>
        /// With bDelete true the radio has been removed rather than edited.
        /// </summary>
        void UpdateRadioInfo(string radioGuid,bool bDelete);//参数：终端Guid

        /// <summary>
        /// Response Call, 计算是否拨通
        /// </summary>
        /// <param name="result">服务端返回的是否成功呼通:0表示成功</param>
        /// <param name="sessionID">sessionID</param>
        /// <param name="lpGuid">目标对象的guid</param>
        void CancelCallResponse(int result, uint sessionID, string lpGuid);

        /// <summary>
        /// 发送电话请求返回值
        /// </summary>
        /// <param name="cmdGuid">请求的命令Guid</param>
        /// <param name="result">应答的结果</param>
        /// <param name="sessinID">服务器的sessionID</param>
        /// <param name="rtpPort">RtpPort端口</param>
        /// <param name="rtpIP">rtpIP地址</param>
        void SendCallResponse(string cmdGuid, int result, uint sessinID, ushort rtpPort, uint rtpIP);
        
        /// <summary>
        /// Svr 返回给Client 通话记录
        /// </summary>
        /// <param name="callRecordReport"></param>
        void CallStatusReport(ICallStatusParam callRecordReport);

        /// <summary>
        /// Server 返回 Client监听 通话记录
        /// </summary>
        /// <param name="callRecordMonitor"></param>
        void CallStatusMonitor(ICallStatusParam callRecordMonitor);

        /// <summary>
        /// 设置通话状态用
        /// </summary>
        /// <param name="callRecordStatus"></param>
        bool SetCallStatusParam(ICallStatusParam callRecordStatus);

        /// <summary>
        /// 新增，H323/SIP状态使用
        /// </summary>
        /// <param name="callRecordStatus"></param>
        void SetSipCallRequest(ICallStatusParam callRecordStatus);
        
        /// <summary>
        /// Has no parameters, unlike the sink's OnCancelCallRequest; the owner routes the request
        /// to the right panel first.
        /// </summary>
        void OnCancelCallRequest();

        /// <summary>
        /// isPTTUp separates a PTT-change acknowledgement from a conversion-request
        /// acknowledgement; result carries the ack or nack text.
        /// </summary>
        void OnSipCallRequestAck(bool isPTTUp,string result);

        /// <summary>
        /// 设置发送呼叫的对象
        /// </summary>
        void SetSendCallObject(CallType callType, string sendCallGuid, bool IsCall);

        /// <summary>
        /// Resets the panel to its starting call state so it can be reused without being recreated.
        /// </summary>
        void SetCallStatusInit();


        #endregion

        #region "Mute"
        /// <summary>
        /// Mute is kept per panel, separate from the shared SoundStatus values.
        /// </summary>
        bool IsMute { get; set; }
        #endregion

        #region "Sound Direction"
        /// <summary>
        /// Selects which channel the panel's audio plays on; see SoundChannel for mono or stereo.
        /// </summary>
        SoundDirection SoundDirection { get; set; }
        /// <summary>
        /// 播放声道标识：0为双声道1为单声道
        /// </summary>
        int SoundChannel { get; }
        #endregion

        /// <summary>
        /// Called to refresh displayed text after the sink receives OnLanguageChange.
        /// </summary>
        void ChangeLanguage();

        /// <summary>
        /// isCreate tells the implementation whether removal is part of creating a replacement.
        /// </summary>
        void DeleteMySelf(bool isCreate);
    }

    public enum SoundDirection
    {
        /// <summary>
        /// 左声道
        /// </summary>
        LeftSound,
        /// <summary>
        /// 右声道
        /// </summary>
        RightSound,

        // Other spellings, as the panels name them.
        SoundLeft = LeftSound,
        L = LeftSound,
        left = LeftSound,
        Earphone = LeftSound,
        SoundRight = RightSound,
        R = RightSound,
        MicroPhone = RightSound
    }
}

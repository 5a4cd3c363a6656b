/*
 * Connects the business center's dispatch callbacks to the plugin's call panels and to the
 * VOIPClientLib audio engine. Construction registers a processor and protocol stack with the
 * shared business center and sends an RTP Port Request; the reply starts VOIP. Later call status
 * reports open or close per-call receive paths (VOIP_AddAcceptAddress, played on a sound card) and
 * send paths (VOIP_AddDestinations), each keyed by command GUID. Panels live in three shared
 * registries: CallSessionList for the main dispatch view, miniCallPanelList for mini panels in the
 * active panel and PopUpCallPanelList for pop-up panels, and _IsShowDispatchPlanel decides whether
 * the main-view registry is searched. SetDispatchMain, SetActivePanel and SetResourceTree attach
 * the UI controls, with SetDispatchMain needed before SetResourceTree, and most handlers catch
 * exceptions and write them to the business center log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BusinessCenter;
using BasicDataContainer;
using System.Linq;
using ClientConfig;
using MsgBox;


namespace DispatchPlugin
{
    /// <summary>
    /// Sink for dispatch callbacks. The constructor hands this object to its own
    /// DispatchBusinessProcessor, so the processor can call the On* methods below. The other public
    /// methods are called by the hosting plugin and the UI controls.
    /// </summary>
    public class DispatchBusinessSink:IDispatchBusinessSink
    {
        #region Private Variables
        /// <summary>
        /// Registered with the business center in the constructor and unregistered in the
        /// finalizer; no other method here touches it.
        /// </summary>
        private DispatchProtocalStack              _pProtocalStack        = new DispatchProtocalStack();
        /// <summary>
        /// Receives this sink through SetBusinessSink before it is registered, so the processor has
        /// its target from the moment the business center knows it.
        /// </summary>
        private DispatchBusinessProcessor          _pBusinessProcessor    = new DispatchBusinessProcessor();
        /// <summary>
        /// Cached from BusinessCenter.GetInstance and used for logging, for ProcessBusinessData
        /// notifications and for SendBusinessData requests.
        /// </summary>
        private IBusinessCenter                    _pBusinessCenter;
        /// <summary>
        /// Null until SetResourceTree runs; handlers that check it skip all tree work until then,
        /// and those that don't (OnGPSPluginClickMenu, OnGPSPluginClickTelemetry,
        /// IsLastGpsTrackingCommand and the pop-up creation paths) need it set first.
        /// </summary>
        private UCResourceTree                     _myResourceTree;
        /// <summary>
        /// Null until SetDispatchMain runs; InitTalkMasterGroup,
        /// _myResourceTree_OnAddTalkMasterEvent, CreateCallSIPPanel and OnSwitchCurrentPlugin use
        /// it directly, so it must be set before any of them runs.
        /// </summary>
        private UCDispatchMain                     _myDispatchMain;
        /// <summary>
        /// Null until SetActivePanel runs; CreateMiniCallPanel returns null while it is unset, so
        /// no mini panel can exist before then.
        /// </summary>
        private UCActivePanel                      _myActivePanel;
        /// <summary>
        /// Copied from AppConfig.IsPopUpWindow at construction and again in OnSettingFileEdit.
        /// </summary>
        private bool                               _IsPopUpCallPanel;
        /// <summary>
        /// Each of the three directions maps its config string the same way: "0" selects SoundLeft
        /// and any other value SoundRight. All three are re-read in OnSettingFileEdit and pushed to
        /// open panels there.
        /// </summary>
        private SoundDirection                     _interCommSound;//对讲音频播放设置
        private SoundDirection                     _masterSound;//电台音频播放设置
        private SoundDirection                     _sipSound;//Sip音频播放设置
        /// <summary>
        /// Serializes OnSendCallResponse, OnCancelCallResponse, the deferred delete callback and
        /// every change to _callInfoDictionary. Any wait taken while it is held, such as the 500 ms
        /// retry inside GetCallSessionByCommandGuid, delays all the others.
        /// </summary>
        private object                             _lock                  = new object();
        /// <summary>
        /// True while the main dispatch view is active; changed only in OnSwitchCurrentPlugin.
        /// While true, most lookups try CallSessionList first; while false they go straight to
        /// pop-up and mini panels.
        /// </summary>
        private bool                               _IsShowDispatchPlanel = true;
        /// <summary>
        /// Default local RTP port; OnRTPPortResponse replaces it with AppConfig.RTPPort just before
        /// passing it to VOIP_Start.
        /// </summary>
        private ushort                             _RTPPort              = 18000;
        /// <summary>
        /// Microphone card index, -1 until OnRTPPortResponse loads AppConfig.MicCardID; it is cast
        /// to uint when handed to VOIP_Start.
        /// </summary>
        private int                                _micID                = -1;
        /// <summary>
        /// Prefix for log source names, e.g. className + "OnSwitchChannel".
        /// </summary>
        private string className = "DispatchPlugin.DispatchBusinessSink.";
        /// <summary>
        /// Master GUIDs waiting for deferred deletion. OnMasterInfoDelete adds them and
        /// OnDeleteMasterAndTree drains them, keeping any GUID whose panel is still in a call
        /// state.
        /// </summary>
        List<string> _deleteMasterGuids = new List<string>();
        /// <summary>
        /// One-shot timer that runs OnDeleteMasterAndTree; rebuilt on every OnMasterInfoDelete and
        /// set to null once the queue is empty.
        /// </summary>
        System.Threading.Timer _timeOut;
        System.Threading.TimerCallback _timerDelegate;

        /// <summary>
        /// Latest CallInfo per command GUID. OnCloseCallPanelEvent uses it to restore sender,
        /// receiver and call type when a call moves into a pop-up panel. Entries are dropped on
        /// status 3 and on abnormal statuses in OnCallStatusReport.
        /// </summary>
        Dictionary<string, BusinessCenter.CallInfo> _callInfoDictionary = new Dictionary<string, CallInfo>();
        #endregion
        
        /// <summary>
        /// Reads audio and pop-up settings, wires the processor and protocol stack into the shared
        /// business center, prepares the timer callback and finally sends the first RTP Port
        /// Request. Registration comes before the request, so the processor is registered by the
        /// time any reply is handled.
        /// </summary>
        public DispatchBusinessSink()
        {
            _IsPopUpCallPanel = AppConfig.GetInstance.IsPopUpWindow;
            // Worked example: IntercommVoice "0" gives SoundLeft; "1" or any other string gives
            // SoundRight.
            _interCommSound = (AppConfig.GetInstance.IntercommVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
            _masterSound = (AppConfig.GetInstance.DSCallVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
            _sipSound = (AppConfig.GetInstance.SipConnectVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;

            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            // The sink is set before RegisterProcessor so the processor already has its target
            // when it is registered.
            _pBusinessProcessor.SetBusinessSink(this);
            _pBusinessCenter.RegisterProcessor(_pBusinessProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pProtocalStack);

            // Created once here; every timer OnMasterInfoDelete builds uses this same delegate.
            _timerDelegate = new System.Threading.TimerCallback(OnDeleteMasterAndTree);

            // The same request OnSocketConnected sends after a reconnect; its reply is handled in
            // OnRTPPortResponse.
            OnInitFunction();
        }

        /// <summary>
        /// Finalizer: removes the processor and stack from the business center only when the
        /// garbage collector finalizes this object, on the finalizer thread and at no fixed time.
        /// </summary>
        ~DispatchBusinessSink()
        { 
            _pBusinessCenter.UnRegisterProcessor(_pBusinessProcessor);
            _pBusinessCenter.UnRegisterProtocalStack(_pProtocalStack);
        }
        #region Public Function

        /// <summary>
        /// Stores the tree, subscribes to its call-panel and talk-master events, then builds the
        /// talk-master group panels. InitTalkMasterGroup adds panels through _myDispatchMain, so
        /// SetDispatchMain has to be called first. Otherwise the first panel it tries to add
        /// throws, the exception is logged and no group panels are created.
        /// </summary>
        public void SetResourceTree(UCResourceTree tree)
        {
            _myResourceTree = tree;
            // OnCreateCallPanel leads to the OnCreate*CallPanel methods below;
            // OnAddTalkMasterEvent adds a single group panel to the main view.
            _myResourceTree.OnCreateCallPanel += new Action<PanelType, IDMRMaster, BusinessCenter.CallType, string, bool>(_myResourceTree_OnCreateCallPanel);
            _myResourceTree.OnAddTalkMasterEvent += new Action<PanelType, string>(_myResourceTree_OnAddTalkMasterEvent);

            InitTalkMasterGroup();
        }

        /// <summary>
        /// Stores the active panel and relays its height changes. Until this is called,
        /// CreateMiniCallPanel returns null, so calls that would land in a mini panel find none.
        /// </summary>
        public void SetActivePanel(UCActivePanel activePanel)
        {
            _myActivePanel = activePanel;
            _myActivePanel.OnActiveHeightChange += new Action<int>(_myActivePanel_OnActiveHeightChange);
        }

        /// <summary>
        /// Relays the new height as an "ActiveHeightChange" business data item through
        /// ProcessBusinessData, tagged with GlobalCommandName.GUID; no state of this sink changes.
        /// </summary>
        void _myActivePanel_OnActiveHeightChange(int activePanelHeight)
        {
            ActiveHeightChangeBusinessData businessData = new ActiveHeightChangeBusinessData();
            businessData.SetCommandGUID(GlobalCommandName.GUID);
            businessData.SetCommandName("ActiveHeightChange");
            businessData.Height = activePanelHeight;
            _pBusinessCenter.ProcessBusinessData(businessData);
        }


        /// <summary>
        /// Routes a tree request by panel type. Only master panels use dmrMaster, through
        /// GetEquipmentGUID. Dispatcher and SIP requests pass sendCallObject on, and for SIP it is
        /// used as the line ID. Other panel types do nothing.
        /// </summary>
        void _myResourceTree_OnCreateCallPanel(PanelType panelType, IDMRMaster dmrMaster, BusinessCenter.CallType callType, string sendCallObject, bool IsCall)
        {
            if (panelType == PanelType.MasterPanel)
            {
                OnCreateMasterCallPanel(dmrMaster.GetEquipmentGUID(), callType, sendCallObject, IsCall);
            }
            else if(panelType == PanelType.DispatcherPanel)
            {
                OnCreateDispatcherCallPanel(callType, sendCallObject, IsCall);
            }
            else if (panelType == PanelType.SIPPanel)
            {
                OnCreateSIPCallPanel(callType, sendCallObject, IsCall);
            }
       }

        /// <summary>
        /// Adds a talk-master group panel to the main view for equipmentGuid, ignoring a GUID that
        /// already has one. While the main view is shown, an existing mini or pop-up panel for the
        /// same GUID hands its mute, status, sound direction and call parameters to the new panel
        /// and is then deleted.
        /// </summary>
        void _myResourceTree_OnAddTalkMasterEvent(PanelType panelType, string equipmentGuid)
        {
            try
            {
                if (CallSessionList.GetIntance.IsExistCallSession(equipmentGuid))
                {
                    return;
                }

                ICallSession session = null;
                //从多呼组树中添加时，如果要添加的呼叫面板已经存在相同通道的小面板，将会清除小面板
                if (panelType == PanelType.MasterPanel)
                {
                    IDMRMaster dmrMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(equipmentGuid);
                    // A master counts as callable only when its "Online" status is 1; any other
                    // value leaves the panel in CallNot.
                    CallPanelStatus callPanelStatus = ((IDMREquipment)dmrMaster).GetStatus("Online") == 1 ? CallPanelStatus.CallNormal : CallPanelStatus.CallNot;
                    // Created with CallType.None, an empty send object and IsCall false, so no
                    // call target is set.
                    session = _myDispatchMain.AddCallPanel(dmrMaster, BusinessCenter.CallType.None, string.Empty, false);
                    session.CallPanelStatus = callPanelStatus;
                }
                else if (panelType == PanelType.DispatcherPanel)
                {
                    // Dispatcher panels are registered under the GUID the tree passed in, but
                    // opened with GlobalDispatch.BroadCase as the send object and
                    // CallType.AllCall.
                    session = _myDispatchMain.AddDispatcherCallPanel(GlobalDispatch.GetInstance.BroadCase, BusinessCenter.CallType.AllCall, false);
                }
                else if (panelType == PanelType.SIPPanel)
                {
                    session = _myDispatchMain.AddSIPCallPanel(equipmentGuid);
                }

                if (_IsShowDispatchPlanel)
                {
                    IMiniCallSession miniPanel = null;
                    // Mini panels are checked first; a pop-up panel is used only when no mini
                    // panel exists for the GUID.
                    bool flag = miniCallPanelList.GetIntance.IsExistCallSession(equipmentGuid);
                    if (flag)
                    {
                        miniPanel = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(equipmentGuid);
                    }
                    else
                    {
                        bool flag2 = PopUpCallPanelList.GetIntance.IsExistCallSession(equipmentGuid);
                        if(flag2)
                        {
                            miniPanel = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(equipmentGuid);
                        }
                    }
                    // State is copied before DeleteMySelf so the new panel starts from the old
                    // panel's call state.
                    if(miniPanel != null && session != null)
                    {
                        session.IsMute = miniPanel.IsMute;
                        session.CallPanelStatus = miniPanel.CallPanelStatus;
                        session.SoundDirection = miniPanel.SoundDirection;//音频左右声道
                        session.SetCallStatusParam(miniPanel.GetCallStatusParam);
                        //删除小面板
                        miniPanel.DeleteMySelf(false);
                    }

                }

                // session stays null for panel types other than the three handled above, and then
                // nothing is registered.
                if (session != null)
                {
                    //对讲面板静音
                    session.IsMute = AppConfig.GetInstance.IsMute;
                    // Registered only after AppConfig.IsMute has replaced the mute value copied
                    // from a mini or pop-up panel above.
                    CallSessionList.GetIntance.AddCallSession(equipmentGuid, session);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_myResourceTree_OnAddTalkMasterEvent", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }


        public void SetDispatchMain(UCDispatchMain dispatchMain)
        {
            // Must run before SetResourceTree, because SetResourceTree immediately builds panels
            // through this control.
            _myDispatchMain = dispatchMain;
        }

        /// <summary>
        /// 初始化多呼组按钮
        /// </summary>
        private void InitTalkMasterGroup()
        {
            try
            {
                // The group list is sorted by its int key, so panels are added in ascending key
                // order. Iterating a copy keeps this loop independent of any change made to the
                // shared list while panels are created.
                SortedDictionary<int,string> talkMasterList = TalkMasterGroupList.GetInstance.GetTalkMasterList();
                SortedDictionary<int, string> tmpGuidDictionary = new SortedDictionary<int, string>(talkMasterList);
                foreach(KeyValuePair<int,string> item1 in tmpGuidDictionary)
                {
                    string groupGuid = item1.Value;
                    // Groups that already have a main panel are skipped, so a repeated call only
                    // adds what is missing; after a disconnect the registry is empty and every
                    // group is rebuilt.
                    bool flag = CallSessionList.GetIntance.IsExistCallSession(groupGuid);
                    if(flag)
                    {
                        continue;
                    }

                    // Per-group PTT settings decide mute and channel: LeftSound 0 gives SoundLeft,
                    // 2 defers to the config file, and any other value gives SoundRight with the
                    // group's own IsMute. For example LeftSound 1 with IsMute true gives a muted
                    // right-channel panel. LeftSound 2 takes mute from AppConfig.IsMute and
                    // direction from the config string for that panel kind.
                    MasterPTTSetting masterPTTSetting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(groupGuid);
                    //如果是集群
                    if(groupGuid.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid))
                    {
                        //判断是否具有调度权限
                        if (EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("Intercom"))
                        {
                            // Created only with the "Intercom" permission; the dispatcher panel
                            // gets an empty send object and CallType.AllCall.
                            ICallSession callSession = _myDispatchMain.AddDispatcherCallPanel(string.Empty, BusinessCenter.CallType.AllCall, false);
                            if (masterPTTSetting.LeftSound != 2)
                            {
                                SoundDirection _controlSound = (masterPTTSetting.LeftSound == 0) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                callSession.SoundDirection = _controlSound;                                
                                callSession.IsMute = masterPTTSetting.IsMute;
                            }
                            else
                            {
                                callSession.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;
                                // The fallback uses IntercommVoice for the intercom panel. SIP
                                // and base stations use their own settings.
                                SoundDirection _interPhoneSound = (AppConfig.GetInstance.IntercommVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                callSession.SoundDirection = _interPhoneSound;
                            }
                            // Registered under DispatcherCallGuid, which equals groupGuid in this
                            // branch.
                            CallSessionList.GetIntance.AddCallSession(GlobalDispatch.GetInstance.DispatcherCallGuid, callSession);
                        }
                    }
                    else if(groupGuid.Equals(GlobalDispatch.GetInstance.GetSipCallGuid("1")) && GlobalDispatch.GetInstance.IsUseSIPPhone)
                    {
                        //判断是否有呼叫权限
                        if (EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("TelCall"))
                        {
                            // This branch matches only the GUID of SIP line "1", only while
                            // OnSIPPhoneReport has left IsUseSIPPhone true, and only with the
                            // "TelCall" permission.
                            ICallSession callSession = _myDispatchMain.AddSIPCallPanel(groupGuid);
                            if (masterPTTSetting.LeftSound != 2)//声道选项的不为（双声道）
                            {
                                SoundDirection _controlSound = (masterPTTSetting.LeftSound == 0) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                callSession.SoundDirection = _controlSound;
                                callSession.IsMute = masterPTTSetting.IsMute;
                            }
                            else
                            {
                                //由配置文件决定
                                callSession.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;
                                // The fallback direction for SIP comes from SipConnectVoice.
                                SoundDirection _interPhoneSound = (AppConfig.GetInstance.SipConnectVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                callSession.SoundDirection = _interPhoneSound;
                            }
                            CallSessionList.GetIntance.AddCallSession(groupGuid, callSession);
                        }
                    }
                    else//基站
                    {
                        // Any other GUID is treated as a base station. The as-cast gives null for
                        // GUIDs that are not IDMRDigitMaster equipment, and data masters are
                        // excluded, so both are skipped without a panel.
                        BasicDataContainer.IDMRDigitMaster dmrMaster = EquipmentList.GetIntance.GetEquipment(groupGuid) as BasicDataContainer.IDMRDigitMaster;
                        if (dmrMaster != null && !dmrMaster.GetIsDataMaster())
                        {
                            ICallSession session = _myDispatchMain.AddCallPanel(dmrMaster, BusinessCenter.CallType.None, string.Empty, false);
                            // Online status is read before the sound settings but applied last,
                            // after mute and direction.
                            CallPanelStatus callPanelStatus = dmrMaster.GetStatus("Online") == 1 ? CallPanelStatus.CallNormal : CallPanelStatus.CallNot;

                            if (masterPTTSetting.LeftSound != 2)//声道选项的不为（双声道）
                            {
                                SoundDirection _controlSound = (masterPTTSetting.LeftSound == 0) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                session.SoundDirection = _controlSound;
                                session.IsMute = masterPTTSetting.IsMute;
                            }
                            else
                            {
                                //FrmMasterCallPanel的静音、音频左右声道由配置文件决定
                                session.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;
                                // The fallback direction for base stations comes from DSCallVoice.
                                SoundDirection _interPhoneSound = (AppConfig.GetInstance.DSCallVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                                session.SoundDirection = _interPhoneSound;
                            }
                            session.CallPanelStatus = callPanelStatus;
                            CallSessionList.GetIntance.AddCallSession(groupGuid, session);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The try wraps the whole loop, so an exception for one group also stops every
                // later group from being added during this call.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitTalkMasterGroup", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes logContent under the source "DispatchPlugin" at Error level; without a business
        /// center nothing is written.
        /// </summary>
        public void OnWriteFileLog(string logContent)
        {
            try
            {
                if(_pBusinessCenter != null)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Error, logContent);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnWriteFileLog", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the server's reply to RTP Port Request. For every login type the client GUID,
        /// server RTP port and server RTP IP are stored in AppConfig. Only a "Dispatcher" login
        /// restarts the VOIP library: stop, start with local port and microphone, load E2E key
        /// tables if licensed, then register the UDP traversal server. IsInitVOIPSuccess becomes
        /// true only after both start and traversal registration succeed; an earlier failure logs
        /// the library error and returns without changing it.
        /// </summary>
        public void OnRTPPortResponse(string loginType, uint serverRtpIP, ushort serverRtpPort,string clientGUID, string StrCodecType)
        {
            try
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, string.Format("RTP Port Response--LoginType:{0} ;serverRtpPort:{1}", loginType, serverRtpPort));
                //保存服务器分配的RTP端口
                ClientConfig.AppConfig.GetInstance.ClientGUID = clientGUID;
                ClientConfig.AppConfig.GetInstance.ServerRTPPort = serverRtpPort;
                ClientConfig.AppConfig.GetInstance.ServerRTPIP = serverRtpIP;
                //调度台登录类型
                if (loginType == "Dispatcher")
                {
                    _micID = ClientConfig.AppConfig.GetInstance.MicCardID;
                    _RTPPort = ClientConfig.AppConfig.GetInstance.RTPPort;
                    int codec = 0;
                    // A codec string that is not an integer leaves codec at 0, because TryParse
                    // writes 0 on failure.
                    Int32.TryParse(StrCodecType, out codec);
                    //当前局域网IP
                    string localIp = ClientConfig.AppConfig.GetInstance.LocalIP;
                    // The local IP text is turned into the uint form used by VOIP_Start through
                    // GlobalDispatch.IPToUInt32.
                    uint ip = GlobalDispatch.GetInstance.IPToUInt32(localIp);
                    // E2E encryption is enabled in VOIP_Start, and key tables are loaded, only
                    // when the license includes the "EncryptE2E" plugin.
                    bool flag = LicenseInfo.GetIntance.IsExistPlugin("EncryptE2E");
                    // Stopping first lets a later RTP Port Response, for example after a
                    // reconnect, restart the library rather than start it a second time; the stop
                    // result is only logged.
                    bool stopResult = VOIPClientLib.VOIP_Stop();
                    _pBusinessCenter.GetWriteLogFileContent(className + "OnRTPPortResponse", WriteLogType.Info, string.Format("VOIP_Stop = {0}", stopResult));
                    bool initRtp = VOIPClientLib.VOIP_Start(codec, ip, this._RTPPort, (uint)_micID, 0, false, flag,IntPtr.Zero);
                    if (flag)
                    {
                        // Key tables are loaded right after VOIP_Start and before its result is
                        // checked, one VOIP_SetKeyTable call per entry with the entry's ID as the
                        // index.
                        Dictionary<string, IEncrypt> keyTeableList = EncryptList.GetIntance.GetEncryptList();
                        foreach (var item in keyTeableList)
                        {
                            IEncrypt staskKey = item.Value;
                            int index = staskKey.ID;
                            string keyTeable = staskKey.KeyValue;
                            VOIPClientLib.VOIP_SetKeyTable(index, keyTeable);
                        }
                    }
                    if (initRtp)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, "VOIP Start is successfully");
                    }
                    else
                    {
                        int errorCode = VOIPClientLib.VOIP_GetLastError();
                        string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP Start is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                        return;
                    }
                    uint serverIp = GlobalDispatch.GetInstance.GetServerIP();
                    // The traversal server is the dispatch server's IP at serverRtpPort + 2,
                    // registered with the client GUID; for example a server RTP port of 20000
                    // registers port 20002.
                    bool addDes = VOIPClientLib.VOIP_SetUDPTraversalServerData(serverIp,(ushort)(serverRtpPort+2),clientGUID);
                    if (addDes)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, "VOIP AddDestinations is successfully");
                    }
                    else
                    {
                        int errorCode = VOIPClientLib.VOIP_GetLastError();
                        string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP AddDestinations is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                        return;
                    }

                    // Reached only when VOIP_Start and VOIP_SetUDPTraversalServerData both
                    // returned true.
                    GlobalDispatch.GetInstance.IsInitVOIPSuccess = true;
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, "Init VOIP DLL is successfully");
                }
                else
                {
                    // Non-dispatcher logins keep only the AppConfig values saved above and get a
                    // warning log.
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("RTP Port Response  waring:--LoginType:{0} ;serverRtpPort:{1}", loginType, serverRtpPort));
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("RTP Port Response  Error:--ErrorReason:{0}", ex.Message));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnRTPPortResponse", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// SIP phone use is on only when the report is enabled and the registration result starts
        /// with "00" or "-1". For example enable true with "00" gives true, "01" gives false, and
        /// enable false always gives false. InitTalkMasterGroup reads this flag, so the SIP line
        /// panel is created only if it is already true when groups are built.
        /// </summary>
        public void OnSIPPhoneReport(bool enable, string RegisterResult, string UserNumber)
        {
            try
            {
                GlobalDispatch.GetInstance.IsUseSIPPhone = enable && (RegisterResult.StartsWith("00") || RegisterResult.StartsWith("-1"));
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("SIPPhone:Enable_{0};RegisterResult_{1};Number_{2}", enable, RegisterResult, UserNumber));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSIPPhoneReport", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tears down call state after the server connection is lost. It clears the dispatch-call
        /// flag, deletes the call panels in all registries, empties the resource tree and passes
        /// status 1 to RadioServerStatus. It then announces "ClearAllDataSuccess" through
        /// ProcessBusinessData. OnSocketConnected later rebuilds the group panels.
        /// </summary>
        public void OnSocketDisconnect()
        {
            try
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin",WriteLogType.WantToSee,"OnSocketDisconnect:Start");

                // With IsDispatchCall false, SendCallRequest_Dispatcher accepts incoming
                // dispatcher calls again.
                GlobalDispatch.GetInstance.IsDispatchCall = false;
                //释放呼叫面板
                ClearCallPanelWhenSocketDisconnect();

                if(_myResourceTree != null)
                {
                    _myResourceTree.ClearTreeViewData();
                    _myResourceTree.RadioServerStatus(1);
                }

                ClearAllDataSucess businessData = new ClearAllDataSucess();
                businessData.SetCommandGUID(GlobalCommandName.GUID);
                businessData.SetCommandName("ClearAllDataSuccess");
                _pBusinessCenter.ProcessBusinessData(businessData);

                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, "OnSocketDisconnect:End");
            }
            catch(Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("VOIP Stop is Fail!--ErrorReason:{0}", ex.Message));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSocketDisconnect",BusinessCenter.WriteLogType.WantToSee,ex.Message + ex.StackTrace);
            } 
        }

        /// <summary>
        /// 清除呼叫面板
        /// </summary>
        private void ClearCallPanelWhenSocketDisconnect()
        {
            // Each registry is cleared together with its control: main sessions then the dispatch
            // view, mini sessions then the active panel. Pop-up panels are closed one at a time
            // with DeleteMySelf before their registry is cleared.
            try
            {
                CallSessionList.GetIntance.ClearCallSession();
                // Registries are cleared even when the matching control was never attached.
                if(_myDispatchMain != null)
                {
                    _myDispatchMain.ClearCallPanel();
                }

                miniCallPanelList.GetIntance.ClearMiniCallPanel();
                if(_myActivePanel != null)
                {
                    _myActivePanel.ClearCallPanel();
                }

                Dictionary<string, ICallSession> tmpGuidCallDictitionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                // Iterating a copy keeps the loop valid even if DeleteMySelf removes entries from
                // the shared pop-up dictionary.
                Dictionary<string, ICallSession> tmpGuidCallDictionary = new Dictionary<string, ICallSession>(tmpGuidCallDictitionary);
                foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionary)
                {
                    ICallSession popUpForbCallPanel = kvp.Value;
                    popUpForbCallPanel.DeleteMySelf(false);
                }
                tmpGuidCallDictionary.Clear();

                // Cleared afterwards regardless of what DeleteMySelf left in the registry.
                PopUpCallPanelList.GetIntance.ClearPopUpCallPanel();
            }
            catch(Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("ClearCallPanelWhenSocketDisconnect!--ErrorReason:{0}", ex.Message));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ClearCallPanelWhenSocketDisconnect",BusinessCenter.WriteLogType.WantToSee,ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// After a reconnect this clears the dispatch-call flag and tells the tree the server
        /// connection is back. It requests an RTP port again, and VOIP restarts when
        /// OnRTPPortResponse arrives. It then rebuilds the talk-master group panels that
        /// OnSocketDisconnect removed.
        /// </summary>
        public void OnSocketConnected()
        {
            try
            {
                GlobalDispatch.GetInstance.IsDispatchCall = false;

                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, string.Format("Socket Reconnect,RTP Port Request--Port:{0}",AppConfig.GetInstance.RTPPort));
                if(_myResourceTree != null)
                {
                    _myResourceTree.RadioServerConnectFinish();
                }
                OnInitFunction();
                //重新添加多呼组
                InitTalkMasterGroup();
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSocketConnected",BusinessCenter.WriteLogType.WantToSee,ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the server's answer to an outgoing call. Under _lock, a non-zero result first
        /// frees the VOIP send resource for cmdGUID. The panel owning cmdGUID then gets the result,
        /// session ID and RTP endpoint through SendCallResponse. A missing panel is only logged.
        /// </summary>
        public void OnSendCallResponse(string cmdGUID, int result, uint sessionID, ushort rtpPort, uint rtpIP)
        {
            lock (_lock)
            {
                try
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "receive  SendCallResponse");
                    if (result != 0)
                    {
                        // Released before the panel lookup, so even a reply for a panel that no
                        // longer exists frees its send resource.
                        VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, "VOIP_ReleaseSendResource:" + cmdGUID);
                    }
                    // This lookup can sleep 500 ms while _lock is held.
                    IMiniCallSession callSession = GetCallSessionByCommandGuid(cmdGUID);
                    if (callSession == null)
                    {
                        callSession = miniCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                        if (callSession == null)
                        {
                            callSession = PopUpCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                        }
                    }

                    if (callSession != null)
                    {
                        callSession.SendCallResponse(cmdGUID, result, sessionID, rtpPort, rtpIP);
                        // Both outcomes are logged at Warnning level; only the text differs.
                        switch (result)
                        {
                            case 0:
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("SendCallResponse is Successfully. Error Result:{0} ", result));
                                break;
                            default:
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("SendCallResponse is Fail. Error Result:{0} ", result));
                                break;
                        }
                    }
                    else
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("callSession is NULL. Error Result:{0} ", result));
                    }
                }
                catch (Exception ex)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("SendCallResponse is Error. Error Result:{0} ", ex.Message));
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSendCallResponse", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Finds the panel that owns cmdGuid. Search order: the main view only while it is shown,
        /// mini panels, pop-up panels, then after a 500 ms pause mini panels again, and finally the
        /// main view regardless of which view is shown. Returns null when nothing matches or on
        /// exception. Both callers hold _lock during the pause.
        /// </summary>
        private IMiniCallSession GetCallSessionByCommandGuid(string cmdGuid)
        {
            try
            {
                IMiniCallSession callSession = null;
                if (_IsShowDispatchPlanel)
                {
                    callSession = CallSessionList.GetIntance.GetCallSessionByCmdGUID(cmdGuid);
                }
                if (callSession == null)
                {
                    callSession = miniCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGuid);
                    if (callSession == null)
                    {
                        callSession = PopUpCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGuid);

                        //窗体刚刚初始化创建的时候，可能还查不到呼叫面板，稍等后再查
                        if (callSession == null)
                        {
                            System.Threading.Thread.Sleep(500);
                            callSession = miniCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGuid);
                        }
                        if (callSession == null)
                        {
                            // This last attempt ignores _IsShowDispatchPlanel, so a main-view
                            // panel is found even in pop-up mode.
                            callSession = CallSessionList.GetIntance.GetCallSessionByCmdGUID(cmdGuid);
                        }
                    }
                }
                return callSession;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetCallSessionByCommandGuid", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Handles the server's answer to cancelling an outgoing call. Panels in CallNot are
        /// skipped. Otherwise the panel's own CmdGUID, not the cmdGUID parameter, is passed to
        /// CancelCallResponse together with result and 0.
        /// </summary>
        public void OnCancelCallResponse(string cmdGUID, int result)
        {
            lock (_lock)
            {
                try
                {
                    IMiniCallSession callSession = GetCallSessionByCommandGuid(cmdGUID);

                    if (callSession != null && callSession.CallPanelStatus != CallPanelStatus.CallNot)
                    {                        
                        callSession.CancelCallResponse(result, 0, callSession.CmdGUID);

                        switch (result)
                        {
                            case 0:
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "CancelCallResponse is successfully");
                                break;
                            default:
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Warnning, string.Format("CancelCallResponse is Fail. Error Result:{0} ", result));
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("CancelCallResponse is Error. Error Result:{0} ", ex.Message));
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCancelCallResponse",BusinessCenter.WriteLogType.WantToSee,ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Returns the panel that should show a call, creating a mini panel when needed. With a
        /// master GUID it tries the main-view panel while that view is shown, then an existing
        /// pop-up panel, then CreateMiniCallPanel, which also returns an existing mini panel.
        /// Without a master GUID only the call's cmdGUID is searched, in the main view and the
        /// pop-up panels, and nothing is created.
        /// </summary>
        private IMiniCallSession SetChooseShowCallPanel(string masterGuid,ICallStatusParam callRecordReport)
        {
            try
            {
                IMiniCallSession callSession = null;
                // Example: a radio call for repeater master M while the pop-up view is active
                // skips CallSessionList, finds no pop-up panel for M, resolves M to an IDMRMaster
                // and gets M's mini panel.
                if (!string.IsNullOrEmpty(masterGuid))
                {
                    if (_IsShowDispatchPlanel)
                    {
                        callSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                        if(callSession != null)
                        {
                            return callSession;
                        }
                    }
                    callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                    if (callSession == null)
                    {
                        // Dispatcher and telephone calls get a mini panel without an equipment
                        // lookup; other call kinds need the GUID to resolve to an IDMRMaster,
                        // otherwise null is returned.
                        if (callRecordReport.CallKind == CallKind.CK_DISPATCHER || callRecordReport.CallKind == CallKind.CK_TELEPHONE)
                        {
                            callSession = CreateMiniCallPanel(masterGuid);
                        }
                        else
                        {
                            IDMRMaster dmrMaster = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRMaster;
                            if (dmrMaster != null)
                            {
                                callSession = CreateMiniCallPanel(masterGuid);
                            }
                        }
                    }
                }
                else
                {
                    // Nothing is created on this path, so a report for an unknown command yields
                    // null.
                    if (_IsShowDispatchPlanel)
                    {
                        callSession = CallSessionList.GetIntance.GetCallSessionByCmdGUID(callRecordReport.cmdGUID);
                        if (callSession != null)
                        {
                            return callSession;
                        }
                    }
                    callSession = PopUpCallPanelList.GetIntance.GetCallSessionByCmdGUID(callRecordReport.cmdGUID);
                }
                return callSession;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetChooseShowCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// 判定发起方是否在哑音组中
        /// </summary>
        /// <param name="strReceiverID"></param>
        /// <returns></returns>
        private bool ISinMuteGroups(string strReceiverID)
        {
            // Checks the ID against every enabled mute group. Each group's members are one
            // comma-separated string; a trailing comma is trimmed, the rest is split, and members
            // are compared as exact strings. For example "100,200," gives "100" and "200", so
            // "200" matches and "20" does not, and a member stored as " 200" would not match
            // "200". Disabled groups are ignored, and an empty group list gives false.
            bool bResult = false;
            Dictionary<string, MuteGroupBusinessData> groupList = EquipmentList.GetIntance.GetMuteGroupList();
            foreach (KeyValuePair<string, MuteGroupBusinessData> kvp in groupList)
            {
                if (kvp.Value.GetEnableFlag())
                {
                    string strGroup = kvp.Value.GetGroups().TrimEnd(',');
                    string[] gs = strGroup.Split(',');
                    if (gs.Contains<string>(strReceiverID))
                    {
                        bResult = true;
                        return bResult;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Applies a status report for a call on this dispatcher. The panel comes from
        /// SetChooseShowCallPanel, retried once. With no panel, or one in CallNot, only the send
        /// resource is released. Otherwise the panel receives the report first and its mute state
        /// is read afterwards, so the mute value below reflects the panel after that update. The
        /// status then opens or closes receive and send paths for the call's cmdGUID.
        /// </summary>
        public void OnCallStatusReport(ICallStatusParam callRecordReport)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.Info, "Begin");
                string masterGuid = callRecordReport.MasterGUID;
                IMiniCallSession callSession = SetChooseShowCallPanel(masterGuid, callRecordReport);

                if (callSession == null)
                {
                    // A single retry after 100 ms; a second miss falls through to the release
                    // below.
                    System.Threading.Thread.Sleep(100);
                    callSession = SetChooseShowCallPanel(masterGuid, callRecordReport);
                }

                if (callSession == null || callSession.CallPanelStatus == CallPanelStatus.CallNot)
                {
                    if (callSession == null)
                    {
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.WantToSee, "callSession == null");
                    }
                    else
                    {
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.WantToSee, "callSession.CallPanelStatus == CallPanelStatus.CallNot");
                    }
                    // Only the send resource is released here; any accept address opened earlier
                    // for cmdGUID is left in place.
                    VOIPClientLib.VOIP_ReleaseSendResource(callRecordReport.cmdGUID);
                    return;
                }

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.Info, callSession.ToString());
                callSession.CallStatusReport(callRecordReport);

                bool isMute = callSession.IsMute;
                // Example for status 0: on an unmuted panel, an individual call whose ReceiverID
                // equals this user's call ID plays the private-call tone. With be-called authority
                // it also opens the receive path. On a muted panel status 0 only deletes the
                // accept address.
                switch (callRecordReport.CallStatus)
                {
                    case 0://空闲态
                        if (isMute)//静音
                        {
                            VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordReport.cmdGUID);
                        }

                        if (!isMute)//非静音
                        {
                            // The private-call tone plays only for an individual call addressed to
                            // this user's own call ID.
                            if (callRecordReport.CallType == CallType.Individual && callRecordReport.ReceiverID == EquipmentList.GetIntance.UserAccountInfo.GetCallID())
                            {
                                SendPlayCallSuccessMusic();
                            }

                            // The receive path is opened only when
                            // DispatchHelper.HasBeCalledAuthority allows it; otherwise an unmuted
                            // status 0 changes no VOIP state beyond the tone.
                            if (DispatchHelper.HasBeCalledAuthority(callRecordReport))
                            {
                                // Record, codec and encryption stay 0 unless the master is a
                                // repeater; codec and encryption also need RTPEnable and a current
                                // channel.
                                int codeType = 0, encryptType = 0, recordValue = 0;

                                IDMRDigitMaster dmrMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                                if (dmrMaster != null && dmrMaster.MasterType == MasterType.RepeaterMaster)
                                {
                                    IVolume volume = dmrMaster.GetVolume();
                                    if (volume != null)
                                    {
                                        recordValue = volume.GetRecord();
                                    }

                                    if (dmrMaster.RTPEnable)
                                    {
                                        int channelID = dmrMaster.CurrentChannelID;
                                        int zoneID = dmrMaster.CurrentZoneID;
                                        IChannel channel = dmrMaster.GetCurrentChannel(zoneID, channelID);
                                        if (channel != null)
                                        {
                                            channel.GetEncryptID();
                                            encryptType = channel.GetEncryptType();
                                            codeType = channel.GetCodeType();
                                        }
                                    }
                                }


                                //判断是否是哑音组呼叫，如果是则不添加发起接口
                                bool flag = false;
                                bool inMuteGroup = false;
                                // For group and all calls the receiver ID is checked with
                                // ISinMuteGroups; a hit deletes any accept address for cmdGUID and
                                // skips the add below.
                                if (callRecordReport.CallType == CallType.Group || callRecordReport.CallType == CallType.AllCall)
                                {
                                    if (ISinMuteGroups(callRecordReport.ReceiverID))
                                    {
                                        //在哑音组中
                                        inMuteGroup = true;
                                        VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordReport.cmdGUID);
                                    }
                                }
                                if (!inMuteGroup)
                                {
                                    // Opens the receive path for cmdGUID from the server IP and
                                    // the call's source RTP port, played on the configured sound
                                    // card and the panel's SoundChannel.
                                    flag = VOIPClientLib.VOIP_AddAcceptAddress(callRecordReport.cmdGUID, callRecordReport.SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, callSession.SoundChannel, recordValue, codeType, encryptType);
                                }
                                if (flag)
                                {
                                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddAcceptAddress  is successfully");
                                }
                                else
                                {
                                    int errorCode = VOIPClientLib.VOIP_GetLastError();
                                    string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                                }
                            }
                        }
                        break;
                    case 1://忙态
                        {
                            IDMRDigitMaster dmrMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                            if (dmrMaster != null && dmrMaster.MasterType == MasterType.RepeaterMaster)
                            {
                                int channelID = dmrMaster.CurrentChannelID;
                                int zoneID = dmrMaster.CurrentZoneID;
                                IChannel channel = dmrMaster.GetCurrentChannel(zoneID, channelID);
                                if (channel != null)
                                {
                                    int encryptID = channel.GetEncryptID();
                                    int encryptType = channel.GetEncryptType();
                                    int encryptType1 = channel.GetCodeType();
                                }
                            }
                            // Busy: the call-success tone is requested through ProcessBusinessData
                            // and the send path to the server at the call's source RTP port is
                            // opened. If VOIP_AddDestinations fails, the panel cancels its call
                            // request.
                            BusinessData businessData = new BusinessData();
                            businessData.SetCommandGUID(GlobalCommandName.GUID);
                            businessData.SetCommandName("PlayCallSuccessMusic");
                            _pBusinessCenter.ProcessBusinessData(businessData);
                            bool isSucess = VOIPClientLib.VOIP_AddDestinations(callRecordReport.cmdGUID, GlobalDispatch.GetInstance.GetServerIP(), callRecordReport.SrcRTPPort);
                            if (isSucess)
                            {
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddDestinations  is successfully");
                            }
                            else
                            {
                                callSession.OnCancelCallRequest();
                                int errorCode = VOIPClientLib.VOIP_GetLastError();
                                string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddDestinations is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                            }
                        }
                        break;
                    // Status 3 deletes the accept address here, then SetDeleteWaveDLL releases the
                    // send resource, and the stored CallInfo for cmdGUID is dropped.
                    case 3://胜出
                        VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordReport.cmdGUID);
                        SetDeleteWaveDLL(callRecordReport, isMute);

                        RomoveCallInfoDictionary(callRecordReport.cmdGUID);
                        break;
                    // Status 2 changes no VOIP state; the panel already received the report above.
                    case 2://接收态
                        break;
                    // Statuses 4, 5, 6 and any unknown value are logged, close both the receive
                    // and the send side, and drop the stored CallInfo.
                    case 4://失败
                    case 5://强拆
                    case 6://空闲还未收到ACK                        
                    default:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.Info, string.Format("Status= {0} ,innormal status.", callRecordReport.CallStatus));
                        VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordReport.cmdGUID);
                        VOIPClientLib.VOIP_ReleaseSendResource(callRecordReport.cmdGUID);
                        RomoveCallInfoDictionary(callRecordReport.cmdGUID);
                        break;
                }
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.Info, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        private void MuteButtonStateControl(IMiniCallSession callSession)
        {
            try
            {
                UCMasterCallPanel ucMasterPanel = callSession as UCMasterCallPanel;
                if (ucMasterPanel != null && (!ucMasterPanel.MuteButtonClicked))
                {
                    ucMasterPanel.IsMute = ucMasterPanel.OriginalMuteState;
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteButtonStateControl:静音按钮未被点击过，还原静音按钮至呼叫前的状态", BusinessCenter.WriteLogType.WantToSee, "");
                }

                FrmMasterCallPanel frmMasterPanel = callSession as FrmMasterCallPanel;
                if (frmMasterPanel != null && (!frmMasterPanel.MuteButtonClicked))
                {
                    frmMasterPanel.IsMute = frmMasterPanel.OriginalMuteState;
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteButtonStateControl:静音按钮未被点击过，还原静音按钮至呼叫前的状态", BusinessCenter.WriteLogType.WantToSee, "");
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteButtonStateControl", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }            
        }

        private void SetCallSession_MuteButtonClickedToFalse(IMiniCallSession callSession)
        {
            UCMasterCallPanel ucMasterPanel = callSession as UCMasterCallPanel;
            if (ucMasterPanel != null)
            {
                ucMasterPanel.MuteButtonClicked = false;
            }

            FrmMasterCallPanel frmMasterPanel = callSession as FrmMasterCallPanel;
            if (frmMasterPanel != null)
            {
                frmMasterPanel.MuteButtonClicked = false;
            }
        }

        private void SetOriginalMuteStateTOCallPanel(IMiniCallSession callSession)
        {
            try
            {
                UCMasterCallPanel ucMasterPanel = callSession as UCMasterCallPanel;
                if (ucMasterPanel != null)
                {
                    ucMasterPanel.OriginalMuteState = callSession.IsMute;
                }

                FrmMasterCallPanel frmMasterPanel = callSession as FrmMasterCallPanel;
                if (frmMasterPanel != null)
                {
                    frmMasterPanel.OriginalMuteState = callSession.IsMute;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetOriginalMuteStateTOCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 静音组控制音频播放：对讲（多呼组）、电台（组呼）、电话（组呼）
        /// </summary>
        /// <param name="receiverID"></param>
        /// <param name="isMute"></param>
        private void MuteGroupCallPanelSoundControl(string receiverID, bool isMute)
        {
            try
            {
                //对讲（多呼组），判断接收地址
                Dictionary<string, ICallSession> tmpActiveGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpActiveGuidCallDictionary)
                {
                    if (kvp.Value.GetCallStatusParam != null &&
                        (kvp.Value.GetCallStatusParam.CallType == CallType.Group || kvp.Value.GetCallStatusParam.CallType == CallType.AllCall) &&
                        kvp.Value.CallPanelStatus == CallPanelStatus.CallFree)
                    {
                        if (receiverID == kvp.Value.GetCallStatusParam.ReceiverID)
                        {
                            kvp.Value.IsMute = isMute;
                        }
                    }
                }

                //电台（组呼），根据接收地址
                Dictionary<string, IMiniCallSession> tmpminiCallDictionary = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<string, IMiniCallSession> kvp in tmpminiCallDictionary)
                {
                    if (kvp.Value.GetCallStatusParam != null &&
                        (kvp.Value.GetCallStatusParam.CallType == CallType.Group || kvp.Value.GetCallStatusParam.CallType == CallType.AllCall) &&
                        kvp.Value.CallPanelStatus == CallPanelStatus.CallFree)
                    {
                        if (receiverID == kvp.Value.GetCallStatusParam.ReceiverID)
                        {
                            kvp.Value.IsMute = isMute;
                        }
                    }
                }
                //电话（组呼）
                Dictionary<string, ICallSession> tmpPopUpCallPanelDic = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpPopUpCallPanelDic)
                {
                    if (kvp.Value.GetCallStatusParam != null &&
                        (kvp.Value.GetCallStatusParam.CallType == CallType.Group || kvp.Value.GetCallStatusParam.CallType == CallType.AllCall) &&
                        kvp.Value.CallPanelStatus == CallPanelStatus.CallFree)
                    {
                        if (receiverID == kvp.Value.GetCallStatusParam.ReceiverID)
                        {
                            kvp.Value.IsMute = isMute;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteGroupCallPanelSoundControl", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 主面板控制音频播放：对讲（多呼组）、电台（组呼）、电话
        /// </summary>
        /// <param name="isMute"></param>
        private void MainMuteCallPanel(bool isMute)
        {
            try
            {
                //对讲（多呼组）
                Dictionary<string, ICallSession> tmpActiveGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpActiveGuidCallDictionary)
                {
                    if (kvp.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        kvp.Value.IsMute = isMute;
                    }
                }

                //电台（组呼）
                Dictionary<string, IMiniCallSession> tmpminiCallDictionary = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<string, IMiniCallSession> kvp in tmpminiCallDictionary)
                {
                    if (kvp.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        kvp.Value.IsMute = isMute;
                    }
                }
                //电话（点呼）
                Dictionary<string, ICallSession> tmpPopUpCallPanelDic = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpPopUpCallPanelDic)
                {
                    if (kvp.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        kvp.Value.IsMute = isMute;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Requests the tone for a successful private call to this dispatcher, by command name
        /// through ProcessBusinessData.
        /// </summary>
        private void SendPlayCallSuccessMusic()
        {
            BusinessData businessData = new BusinessData();
            businessData.SetCommandGUID(GlobalCommandName.GUID);
            businessData.SetCommandName("PlayReceivePrivateCallSuccessMusic");
            _pBusinessCenter.ProcessBusinessData(businessData);
        }

        /// <summary>
        /// Monitor counterpart of OnCallStatusReport. There is no retry, and a missing or CallNot
        /// panel releases nothing. Statuses 0 and 1 both only open the receive path, with no
        /// mute-group check and no tone. Stored CallInfo is never removed here.
        /// </summary>
        public void OnCallStatusMonitor(ICallStatusParam callRecordMonitor)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "callRecordMonitor", BusinessCenter.WriteLogType.Info, "Begin");
                string masterGuid = callRecordMonitor.MasterGUID;
                IMiniCallSession callSession = SetChooseShowCallPanel(masterGuid, callRecordMonitor);

                if (callSession == null)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.WantToSee, "callSession == null");
                    return;
                }

                if (callSession.CallPanelStatus == CallPanelStatus.CallNot)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.WantToSee, "callSession.CallPanelStatus == CallPanelStatus.CallNot");
                    return;
                }

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", BusinessCenter.WriteLogType.Info, "callRecordMonitor.CallStatus = " + callRecordMonitor.CallStatus);

                callSession.CallStatusMonitor(callRecordMonitor);

                // Read after CallStatusMonitor, as in the report handler.
                bool isMute = callSession.IsMute;
                switch (callRecordMonitor.CallStatus)
                {
                    case 0://空闲态
                    case 1://忙态
                        // Muted panels, and calls that DispatchHelper.HasOtherDispatcherAuthority
                        // rejects, get no receive path.
                        if (isMute || !DispatchHelper.HasOtherDispatcherAuthority(callRecordMonitor))
                        {
                            break;
                        }
                        int codeType = 0, encryptType = 0, recordValue = 0;
                        IDMRDigitMaster dmrMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                        if (dmrMaster != null && dmrMaster.MasterType == MasterType.RepeaterMaster)
                        {
                            IVolume volume = dmrMaster.GetVolume();
                            if (volume != null)
                            {
                                recordValue = volume.GetRecord();
                            }

                            if (dmrMaster.RTPEnable)
                            {
                                int channelID = dmrMaster.CurrentChannelID;
                                int zoneID = dmrMaster.CurrentZoneID;
                                IChannel channel = dmrMaster.GetCurrentChannel(zoneID, channelID);
                                if (channel != null)
                                {
                                    channel.GetEncryptID();
                                    encryptType = channel.GetEncryptType();
                                    codeType = channel.GetCodeType();
                                }
                            }
                        }

                        // The same receive-path call as in OnCallStatusReport, using the
                        // repeater's current channel values when they were found.
                        bool flag = VOIPClientLib.VOIP_AddAcceptAddress(callRecordMonitor.cmdGUID, callRecordMonitor.SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, callSession.SoundChannel, recordValue, codeType, encryptType);
                        if (flag)
                        {
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddAcceptAddress  is successfully");
                        }
                        else
                        {
                            int errorCode = VOIPClientLib.VOIP_GetLastError();
                            string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                        }
                        break;
                    case 3://胜出
                        // Closes the receive side and releases the send resource as in
                        // OnCallStatusReport, but keeps any stored CallInfo.
                        VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordMonitor.cmdGUID);
                        SetDeleteWaveDLL(callRecordMonitor, isMute);
                        break;
                    case 2://接收态
                        break;
                    case 4://失败
                    case 5://强拆
                    case 6://空闲还未收到ACK                        
                    default:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusMonitor", BusinessCenter.WriteLogType.Info, string.Format("Status= {0} ,innormal status.", callRecordMonitor.CallStatus));
                        VOIPClientLib.VOIP_DeleteAcceptAddress(callRecordMonitor.cmdGUID);
                        VOIPClientLib.VOIP_ReleaseSendResource(callRecordMonitor.cmdGUID);
                        break;
                }
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "callRecordMonitor", BusinessCenter.WriteLogType.Info, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusMonitor", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Closes the audio of a finished call. The send resource is always released; the accept
        /// address is deleted only for unmuted panels. Callers pass the mute state read after the
        /// panel processed the report.
        /// </summary>
        private void SetDeleteWaveDLL(ICallStatusParam callStatusParam, bool isMute)
        {
            try
            {
                VOIPClientLib.VOIP_ReleaseSendResource(callStatusParam.cmdGUID);

                if (!isMute)
                {
                    bool flag = VOIPClientLib.VOIP_DeleteAcceptAddress(callStatusParam.cmdGUID);
                    if (flag)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_DeleteAcceptAddress  is successfully");
                    }
                    else
                    {
                        int errorCode = VOIPClientLib.VOIP_GetLastError();
                        string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_DeleteAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                    }
                }
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "OnCallStatusReport is successfully");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetDeleteWaveDLL", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);

            }
        }

        private ICallSession CreateCallMasterPanel(IDMRMaster dmrMaster,BusinessCenter.CallType callType,string sendCallObject,bool IsCall)
        {
            string masterGuid = dmrMaster.GetEquipmentGUID();
            if (CallSessionList.GetIntance.IsExistCallSession(masterGuid))
            {
                ICallSession callsessionEx = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                callsessionEx.SetSendCallObject(callType, sendCallObject, IsCall);
                return callsessionEx;
            }

            ICallSession callSession = _myDispatchMain.AddCallPanel(dmrMaster, callType, sendCallObject, IsCall);

            callSession.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;//面板中静音
            SoundDirection _interPhoneSound = (ClientConfig.AppConfig.GetInstance.DSSoundDirection == 1) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;//音频左右声道
            callSession.SoundDirection = _interPhoneSound;
            CallSessionList.GetIntance.AddCallSession(masterGuid, callSession);
            return callSession;
        }

        private ICallSession CreateCallDispatcherPanel(BusinessCenter.CallType callType, string sendCallObject, bool IsCall)
        {
            if (CallSessionList.GetIntance.IsExistCallSession(GlobalDispatch.GetInstance.DispatcherCallGuid))
            {
                ICallSession callsessionEx = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(GlobalDispatch.GetInstance.DispatcherCallGuid);
                callsessionEx.SetSendCallObject(callType, sendCallObject, IsCall);
                return callsessionEx;
            }


            ICallSession callSession = _myDispatchMain.AddDispatcherCallPanel(sendCallObject, callType, IsCall);
            callSession.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;//面板中静音
            SoundDirection _interPhoneSound = (ClientConfig.AppConfig.GetInstance.IntercommVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
            callSession.SoundDirection = _interPhoneSound;//音频左右声道
            CallSessionList.GetIntance.AddCallSession(GlobalDispatch.GetInstance.DispatcherCallGuid, callSession);
            return callSession;
        }

        /// <summary>
        /// Returns the main-view SIP panel for sipCallGuid, creating and registering it when
        /// missing. An existing panel only gets SetSendCallObject with sipCallGuid as the send
        /// object. A new one gets AppConfig.IsMute and the SipConnectVoice direction ("0" left,
        /// otherwise right).
        /// </summary>
        private ICallSession CreateCallSIPPanel(BusinessCenter.CallType callType, string sipCallGuid, bool IsCall)
        {
            if (CallSessionList.GetIntance.IsExistCallSession(sipCallGuid))
            {
                ICallSession callsessionEx = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(sipCallGuid);
                callsessionEx.SetSendCallObject(callType, sipCallGuid, IsCall);
                return callsessionEx;
            }

            ICallSession callSession = _myDispatchMain.AddSIPCallPanel(sipCallGuid);            
            callSession.IsMute = ClientConfig.AppConfig.GetInstance.IsMute;//面板中静音
            SoundDirection _interPhoneSound = (ClientConfig.AppConfig.GetInstance.SipConnectVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
            callSession.SoundDirection = _interPhoneSound;//音频左右声道
            CallSessionList.GetIntance.AddCallSession(sipCallGuid, callSession);
            return callSession;
        }

        /// <summary>
        /// Returns the mini panel for masterGuid, creating and registering one in the active panel
        /// when none exists, so repeated calls for the same GUID return the same panel. Returns
        /// null when no active panel is set or on exception.
        /// </summary>
        public IMiniCallSession CreateMiniCallPanel(string masterGuid)
        {
            try
            {
                if (_myActivePanel == null)
                {
                    return null;
                }
                bool flag = miniCallPanelList.GetIntance.IsExistCallSession(masterGuid);
                if (flag)
                {
                    return miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                }

                IMiniCallSession panel =  _myActivePanel.AddMiniCallPanel(masterGuid);
                miniCallPanelList.GetIntance.AppendMiniCallPanel(masterGuid, panel);
                return panel;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreateMiniCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the pop-up panel for a master. An existing one only gets the new send object.
        /// Otherwise the resource tree builds it and a non-null result is registered under the
        /// master GUID. Without a tree the result is null; a null dmrMaster makes GetEquipmentGUID
        /// throw, which is logged and returns null.
        /// </summary>
        public ICallSession CreatePopUpCallPanel(IDMRMaster dmrMaster, BusinessCenter.CallType callType, string sendCallObject, bool IsCall)
        {
            try
            {
                string masterGUID = dmrMaster.GetEquipmentGUID();
                ICallSession callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGUID);
                if (callSession == null)
                {
                    if (_myResourceTree != null)
                    {
                        callSession = _myResourceTree.CreatePopUpCallPanel(dmrMaster, callType, sendCallObject,IsCall);
                        if (callSession != null)
                        {
                            PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(masterGUID, callSession);
                        }
                    }
                }
                else
                {
                    callSession.SetSendCallObject(callType, sendCallObject, IsCall);
                }
                return callSession;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreatePopUpCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Dispatcher version of CreatePopUpCallPanel, registered under
        /// GlobalDispatch.DispatcherCallGuid.
        /// </summary>
        public ICallSession CreateDispatcherPopUpCallPanel(BusinessCenter.CallType callType, string sendCallObject, bool IsCall)
        {
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.DispatcherCallGuid;
                ICallSession callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                if (callSession == null)
                {
                    if (_myResourceTree != null)
                    {
                        callSession = _myResourceTree.CreateDispatcherPopUpCallPanel(callType, sendCallObject,IsCall);
                        if (callSession != null)
                        {
                            PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(masterGuid, callSession);
                        }
                    }
                }
                else
                {
                    callSession.SetSendCallObject(callType, sendCallObject, IsCall);
                }
                return callSession;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreateDispatcherPopUpCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// SIP version, registered under the GUID GetSipCallGuid derives from lineID. Unlike the
        /// two methods above, an existing pop-up panel is returned without SetSendCallObject.
        /// </summary>
        public ICallSession CreateSipCallPopUpCallPanel(BusinessCenter.CallType callType, string lineID, bool IsCall)
        {
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.GetSipCallGuid(lineID);
                ICallSession callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                if (callSession == null && _myResourceTree != null)
                {
                    callSession = _myResourceTree.CreateSIPPopUpCallPanel(callType, masterGuid, IsCall);
                    if (callSession != null)
                    {
                        PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(masterGuid, callSession);
                    }
                }


                return callSession;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreateSipCallPopUpCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Forwards a channel switch result to the main-view panel and the pop-up panel for
        /// masterGuid; mini panels are not notified.
        /// </summary>
        public void OnSwitchChannel(int zoneID, int channel, int result, string masterGuid, BasicDataContainer.MasterType masterMode, bool isACK)
        {
            try
            {
                ICallSession session = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                if (session != null)
                {
                    session.OnSwitchChannel(masterGuid, zoneID, channel, result,masterMode,isACK);
                }
                ICallSession sessionEx = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                if (sessionEx != null)
                {
                    sessionEx.OnSwitchChannel(masterGuid, zoneID, channel, result,masterMode,isACK);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSwitchChannel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// After updating the tree, online 1 maps to CallNormal and any other value to CallNot on
        /// the main-view and pop-up panels. The mini panel for the master is deleted in both cases.
        /// Example: online 0 sets both panels to CallNot and deletes the mini panel; online 1 sets
        /// both to CallNormal and still deletes it.
        /// </summary>
        public void OnMasterRadioStatusChange(string masterGuid, int online)
        {
            try
            {
                if (_myResourceTree != null)
                {
                    _myResourceTree.MasterRadioStatusChange(masterGuid, online);
                }
                ICallSession session = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                if (session != null)
                {
                    if (online == 1)
                    {
                        session.CallPanelStatus = CallPanelStatus.CallNormal;
                    }
                    else
                    {
                        session.CallPanelStatus = CallPanelStatus.CallNot;
                    }
                }
                IMiniCallSession sessionEx = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                if (sessionEx != null)
                {
                    sessionEx.DeleteMySelf(false);
                }
                ICallSession sessionep = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                if (sessionep != null)
                {
                    if (online == 1)
                    {
                        sessionep.CallPanelStatus = CallPanelStatus.CallNormal;
                    }
                    else
                    {
                        sessionep.CallPanelStatus = CallPanelStatus.CallNot;
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMasterRadioStatusChange", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the device status change to the tree; nothing happens until a tree is set.
        /// </summary>
        public void OnDeviceStatusChange(string masterGuid, string radioGuid, int online, bool isSuccess)
        {
            if(_myResourceTree != null)
            {
                _myResourceTree.DeviceStatusChange(masterGuid, radioGuid, online,isSuccess);
            }
        }

        /// <summary>
        /// Asks the server to start quick GPS tracking for the radio. Only the radio ID is filled
        /// in, and an unknown radioGuid sends nothing.
        /// </summary>
        public void OnSendTrackingQuickGps(string radioGuid)
        {
            try
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                if (radio != null)
                {
                    GPSTrackingStartBusinessData businessData = new GPSTrackingStartBusinessData();
                    string cmdGuid = GlobalCommandName.GUID;
                    businessData.SetCommandGUID(cmdGuid);
                    businessData.SetCommandName("QuickGPS Tracking Start");
                    businessData.RadioID = radio.GetRadioID();
                    _pBusinessCenter.SendBusinessData(businessData, 0);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSendTrackingQuickGps", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts regular GPS tracking with the interval, and/or flag, distance and login master
        /// taken from the radio record. The start and end time strings are fixed, and MaxTime is
        /// 24*60*60, which is 86400.
        /// </summary>
        public void OnSendTrackingGps(string radioGuid)
        {
            try
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                if (radio != null)
                {
                    GPSTrackingStartBusinessData businessData = new GPSTrackingStartBusinessData();
                    string cmdGuid = GlobalCommandName.GUID;
                    businessData.SetCommandGUID(cmdGuid);
                    businessData.SetCommandName("GPS Tracking Start");
                    businessData.MasterGUID = radio.GetLoginMasterGUID();
                    businessData.RadioID = radio.GetRadioID();
                    businessData.IntervalTime = radio.GetGpsInterval();
                    businessData.StartTime = "0000-00-00 00:00:00";
                    businessData.EndTime = "0000-00-00 00:00:00";
                    businessData.AndOrFlag = radio.GetAndOrFlag();
                    businessData.Distance = radio.GetDistance();
                    businessData.MaxTime = 24 * 60 * 60;
                    _pBusinessCenter.SendBusinessData(businessData, 0);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSendTrackingGps", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a dispatcher status change. For status 0 the dispatcher panels in the main view
        /// and pop-up get the new user name, and a mini dispatcher panel whose individual call
        /// targets that user name is cancelled. For every status the tree is updated, except when
        /// the user name is this client's own.
        /// </summary>
        public void OnDispatcherStatusChange(string guid, int status, string userName)
        {
            if (status == 0)
            {
                ICallSession session = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (session != null)
                {
                    session.UpdateMasterInfo(userName); 
                }
                //修改弹出面板
                session = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (session != null)
                {
                    session.UpdateMasterInfo(userName);
                }

                IMiniCallSession callSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(GlobalDispatch.GetInstance.DispatcherCallGuid);

                if (callSession != null)
                {
                    ICallStatusParam  callStatusParam = callSession.GetCallStatusParam;
                    if(callStatusParam != null && callStatusParam.CallType == CallType.Individual)
                    {
                        // The receiver ID is compared with the user name as a string; group and
                        // all calls are not cancelled.
                        if(callStatusParam.ReceiverID.Equals(userName))
                        {
                            callSession.OnCancelCallRequest();
                        }
                    }
                }
            }
            if (_myResourceTree != null && userName != AppConfig.GetInstance.UserName)
            {
                _myResourceTree.DispatcherStatusChange(guid, status);
            }
        }

        /// <summary>
        /// Clears the radio's busy flag for cmdName. A successful tracking start, quick tracking
        /// start or GPS query shows the radio on the map. A non-zero result opens the failure
        /// window only when SetRadioBusyStatusEx returned true, passing the status it had before.
        /// </summary>
        public void OnGPSCommandResponse(string radioGuid,string cmdName,int result)
        {
            try
            {
                if (_myResourceTree != null)
                {
                    int previousStatus = 0;
                    bool busyFlag = _myResourceTree.SetRadioBusyStatusEx( radioGuid,cmdName, ref previousStatus);
                    //当执行定位功能返回结果为成功时，判定是否需要发送定位
                    if (cmdName == "GPS Tracking Start" || cmdName == "QuickGPS Tracking Start" || cmdName == "GPS Data Query")
                    {
                        if (result == 0)
                        {
                            _myResourceTree.SendShowOnMap(EquipmentType.ET_MOBILESTATION, radioGuid, true,false);
                        }
                    }
                    if (result !=0 )
                    {
                        if (busyFlag)
                        {
                            //创建查询失败提示窗体
                            _myResourceTree.ShowOutResult(radioGuid,cmdName,previousStatus,0,false);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSCommandResponse", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// A GPS data report only refreshes the tree view.
        /// </summary>
        public void OnGPSDataReport()
        {
            try
            {
                if (_myResourceTree != null)
                {
                    _myResourceTree.RefreshTreeView();
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSDataReport", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the radio's busy state. A result starting with "00" refreshes the selected
        /// radio's info. Otherwise status 0 shows the wake-up failure and status 2 the disable
        /// failure, and any other status shows nothing.
        /// </summary>
        public void OnWakeUpResponse(string masterGuid,string radioGuid,int status,string result)
        {
            try
            {
                if (_myResourceTree != null)
                {
                    int previousStatus = _myResourceTree.SetRadioBusyStatus(radioGuid, "Wakeup Response");

                    if (result.StartsWith("00"))
                    {
                        //根据radioGuid 从资源树中找到对应的节点
                        _myResourceTree.UpdateChooseRadioInfo(radioGuid);
                    }
                    else
                    {
                        if (status == 0)
                        {
                            _myResourceTree.ShowOutResult(radioGuid,"WakeupResponseWakeup",previousStatus,0,false);
                        }
                        else if(status == 2)
                        {
                            _myResourceTree.ShowOutResult(radioGuid, "WakeupResponseDisable",previousStatus,0,false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnWakeUpResponse", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the radio by numeric ID, clears its busy state and shows a failure only when
        /// result does not start with "00"; an unknown ID or a missing tree does nothing.
        /// </summary>
        public void OnRemoteMonitorRequestACK(int radioID, string result)
        {
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (_myResourceTree != null && radio != null)
            {
                int previousStatus = _myResourceTree.SetRadioBusyStatus(radio.GetEquipmentGUID(), "Remote monitor request ACK");
                if (!result.StartsWith("00"))
                {
                    _myResourceTree.ShowOutResult(radio.GetEquipmentGUID(),"Remote monitor request ACK",previousStatus,0,false);
                }
            }
        }

        /// <summary>
        /// Same flow as OnRemoteMonitorRequestACK for alert call acknowledgements.
        /// </summary>
        public void OnAlertCallRequestACK(int radioID, string result)
        {
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (_myResourceTree != null && radio != null)
            {
                int previousStatus = _myResourceTree.SetRadioBusyStatus(radio.GetEquipmentGUID(), "Alert Call Request ACK");
                if (!result.StartsWith("00"))
                {
                    _myResourceTree.ShowOutResult(radio.GetEquipmentGUID(),"Alert Call Request ACK",previousStatus,0,false);
                }
            }
        }

        /// <summary>
        /// Always shows the outcome, with show parsed from the first two characters of result.
        /// Int32.TryParse sets show to 0 when they are not a number, so -1 remains only for results
        /// shorter than two characters. Examples: "03..." gives 3, "zz" gives 0, "7" gives -1.
        /// </summary>
        public void OnTPStdStatusReport(int radioID, string result)
        {
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (_myResourceTree != null && radio != null)
            {
                int previousStatus = _myResourceTree.SetRadioBusyStatus(radio.GetEquipmentGUID(), "TP StdStatus Report");
                int show =-1;
                if (result.Length >= 2 && !string.IsNullOrEmpty(result.Substring(0, 2)))
                {
					Int32.TryParse(result.Substring(0, 2), out show);
                }
                _myResourceTree.ShowOutResult(radio.GetEquipmentGUID(),"TP StdStatus Report",previousStatus,0, false,show);
            }
        }

        /// <summary>
        /// Same parsing and display as OnTPStdStatusReport, for remote control replies.
        /// </summary>
        public void OnTPRemoteCtrlResponse(int radioID, string result)
        {
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (_myResourceTree != null && radio != null)
            {
                int previousStatus = _myResourceTree.SetRadioBusyStatus(radio.GetEquipmentGUID(), "TP RemoteCtrl Response");
                int show = -1;
                if (result.Length >= 2 && !string.IsNullOrEmpty(result.Substring(0, 2)))
                {
					Int32.TryParse(result.Substring(0, 2), out show);
                }
                _myResourceTree.ShowOutResult(radio.GetEquipmentGUID(),"TP RemoteCtrl Response",previousStatus,0, false,show);

            }
        }

        /// <summary>
        /// The numeric result and its source are passed straight to the tree's result view.
        /// </summary>
        public void OnAirConfigReply(int radioID, int result, int source)
        {
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (_myResourceTree != null && radio != null)
            {
                int previousStatus = _myResourceTree.SetRadioBusyStatus(radio.GetEquipmentGUID(), "AirConfigRequest");
                _myResourceTree.ShowOutResult(radio.GetEquipmentGUID(),"AirConfigRequest",previousStatus,source,false,result);
            }
        }


        /// <summary>
        /// Applies a master's changed settings. Digit masters are used directly and repeaters
        /// through their RepeaterDigitMaster; other types are ignored. A data master is queued for
        /// deletion instead, matching InitTalkMasterGroup, which gives data masters no panel.
        /// Otherwise the tree and the panel for the GUID in each of the three registries refresh
        /// their master info.
        /// </summary>
        public void OnMasterInfoChange(IDMRMaster pMaster)
        {
            try
            {
                if (_myResourceTree == null)
                {
                    return;
                }
                BasicDataContainer.IDMRDigitMaster tmpMaster = null;
                if (pMaster.MasterType == BasicDataContainer.MasterType.DigitMaster)
                {
                    tmpMaster = pMaster as BasicDataContainer.IDMRDigitMaster;
                }
                else if (pMaster.MasterType == BasicDataContainer.MasterType.RepeaterMaster)
                {
                    BasicDataContainer.IDMRRepeaterMaster repeater = pMaster as BasicDataContainer.IDMRRepeaterMaster;
                    tmpMaster = repeater.RepeaterDigitMaster;
                }
                if (tmpMaster == null)
                {
                    return;
                }

                if (tmpMaster.GetIsDataMaster())
                {
                    OnMasterInfoDelete(tmpMaster.GetEquipmentGUID());
                }
                else
                {
                    _myResourceTree.MasterInfoChange(tmpMaster);

                    string masterGUID = tmpMaster.GetEquipmentGUID();
                    IMiniCallSession session = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGUID);
                    if (session != null)
                    {
                        session.UpdateMasterInfo(masterGUID);
                    }
                    session = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGUID);
                    if (session != null)
                    {
                        session.UpdateMasterInfo(masterGUID);
                    }
                    session = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGUID);
                    if (session != null)
                    {
                        session.UpdateMasterInfo(masterGUID);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMasterInfoChange", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Queues masterGuid and restarts a one-shot timer: due time 1000 ms and period -1, which
        /// System.Threading.Timer treats as no repeat. Each call disposes the previous timer, so
        /// deletes arriving within a second of each other are handled in one pass. Example: deletes
        /// at 0 ms and 600 ms run one callback at about 1600 ms.
        /// </summary>
        public void OnMasterInfoDelete(string masterGuid)
        {

            _deleteMasterGuids.Add(masterGuid);
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            _timeOut = new System.Threading.Timer(_timerDelegate, null, 1000, -1);
        }

        /// <summary>
        /// Runs on a thread-pool timer thread under _lock. A main-view or pop-up panel for a queued
        /// GUID is deleted only when it is CallNormal or CallNot, and its tree node goes with it.
        /// With no panel at all only the tree node is removed. A GUID whose panel is in another
        /// status stays queued until the next OnMasterInfoDelete restarts the one-shot timer. The
        /// timer is disposed once the queue is empty.
        /// </summary>
        private void OnDeleteMasterAndTree(object state)
        {
            try
            {
                lock (_lock)
                {
                    if(_deleteMasterGuids.Count > 0)
                    {
                        // Handled GUIDs are collected and removed after the loop, because changing
                        // _deleteMasterGuids while enumerating it would throw.
                        List<string> tmpDelete = new List<string>();
                        foreach (string masterGuid in _deleteMasterGuids)
                        {
                            ICallSession ucPanel = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                            if (ucPanel != null)
                            {
                                if (ucPanel.CallPanelStatus == CallPanelStatus.CallNormal || ucPanel.CallPanelStatus == CallPanelStatus.CallNot)
                                {
                                    ucPanel.DeleteMySelf(false);
                                    CallSessionList.GetIntance.RemoveSession(masterGuid);
                                    if (_myResourceTree != null)
                                    {
                                        _myResourceTree.MasterInfoDelete(masterGuid);
                                    }
                                    tmpDelete.Add(masterGuid);
                                }
                            }
                            ICallSession topUcPnel = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                            if (topUcPnel != null)
                            {
                                if (topUcPnel.CallPanelStatus == CallPanelStatus.CallNormal || topUcPnel.CallPanelStatus == CallPanelStatus.CallNot)
                                {
                                    topUcPnel.DeleteMySelf(false);
                                    PopUpCallPanelList.GetIntance.RemovePopUpCallPanel(masterGuid);
                                    if (_myResourceTree != null)
                                    {
                                        _myResourceTree.MasterInfoDelete(masterGuid);
                                    }
                                    tmpDelete.Add(masterGuid);
                                }
                            }
                            // Mini panels are not checked, so a master with only a mini panel
                            // counts as having no panel here.
                            if (ucPanel == null && topUcPnel == null)
                            {
                                if (_myResourceTree != null)
                                {
                                    _myResourceTree.MasterInfoDelete(masterGuid);
                                }
                                tmpDelete.Add(masterGuid);
                            }
                        }

                        // A GUID can be collected twice when both its main and pop-up panels were
                        // deleted; Contains turns the second removal into a no-op.
                        foreach (string masterGuid in tmpDelete)
                        {
                            if (_deleteMasterGuids.Contains(masterGuid))
                            {
                                _deleteMasterGuids.Remove(masterGuid);
                            }
                        }
                        tmpDelete.Clear();
                    }

                    if (_deleteMasterGuids.Count == 0)
                    {
                        if (_timeOut != null)
                        {
                            _timeOut.Dispose();
                        }
                        _timeOut = null;

                    }
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnDeleteMasterAndTree", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);            
            }
        }

        /// <summary>
        /// Routes an incoming call request by kind to the dispatcher or telephone handler; other
        /// kinds are only written to the console.
        /// </summary>
        public void OnSendCallRequest(ICallStatusParam callRecordReport)
        {
            try
            {
                if (callRecordReport.CallKind == CallKind.CK_DISPATCHER)
                {
                    SendCallRequest_Dispatcher(callRecordReport);                   
                }              
                else if(callRecordReport.CallKind == CallKind.CK_TELEPHONE)
                {
                    SendCallRequest_SipCall(callRecordReport);
                }
                else
                {
                    Console.WriteLine(callRecordReport.CallKind.ToString());
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSendCallRequest", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Accepts or rejects an incoming dispatcher call and then sends "Send Call Response". The
        /// result starts at 1 and becomes 0 only when no dispatcher call is in progress and a panel
        /// for DispatcherCallGuid is found or created. That panel gets the call parameters. Unless
        /// it is muted, the receive path opens with record, codec and encryption 0. A failed open
        /// only returns the panel to CallNormal and the reply still carries 0.
        /// </summary>
        private void SendCallRequest_Dispatcher(ICallStatusParam callRecordReport)
        {
            try
            {
                bool IsDispatchCall = GlobalDispatch.GetInstance.IsDispatchCall;

                int result = 1;
                if (!IsDispatchCall)
                {
                    //SetChooseShowCallPanel方法默认返回CallSession，已根据_IsShowDispatchPlanel，判断当前显示的是调度界面还是弹出界面
                    IMiniCallSession callSession = SetChooseShowCallPanel(GlobalDispatch.GetInstance.DispatcherCallGuid, callRecordReport);
                    if (callSession != null)
                    {
                        callSession.SetCallStatusParam(callRecordReport);
                        bool flag = callSession.IsMute;
                        if (!flag)
                        {
                            bool isSucess =VOIPClientLib.VOIP_AddAcceptAddress(callRecordReport.cmdGUID,callRecordReport.SrcRTPPort,GlobalDispatch.GetInstance.GetServerIP(),ClientConfig.AppConfig.GetInstance.SoundCardID,callSession.SoundChannel,0,0,0);
                            if (isSucess)
                            {
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddAcceptAddress  is successfully");
                            }
                            else
                            {
                                callSession.CallPanelStatus = CallPanelStatus.CallNormal;
                                int errorCode = VOIPClientLib.VOIP_GetLastError();
                                string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                            }
                        }
                        result = 0;
                    }
                }

                SendCallResponseBusinessData msg = new SendCallResponseBusinessData();
                msg.SetCommandGUID(callRecordReport.cmdGUID);
                msg.SetCommandName("Send Call Response");
                msg.Result = result;
                msg.SessionID = callRecordReport.SessionID;
                // The reply echoes the caller's session ID, source IP converted from uint to text,
                // and source RTP port.
                msg.IpAddress = GlobalDispatch.GetInstance.UInt32ToIP(callRecordReport.SrcIpAddress);
                msg.RTPSendPort = (int)callRecordReport.SrcRTPPort;
                _pBusinessCenter.SendBusinessData(msg, 0);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallRequest_Dispatcher", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 发起方取消呼叫
        /// </summary>
        /// <param name="cmdGuid"></param>
        public void OnCancelCallRequest(string cmdGuid, uint session, ushort rtpPort, string rtpIP)
        {
            // The caller cancelled an incoming dispatcher call. The dispatcher panel is looked up
            // in the main view while it is shown, then in mini and pop-up panels. The cancel is
            // ignored when that panel is CallNot, has no call parameters or holds a different
            // cmdGUID, so it cannot end a newer call. Otherwise the panel cancels and the receive
            // path for cmdGuid is deleted.
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.DispatcherCallGuid;
                IMiniCallSession callSession = null;
                if (_IsShowDispatchPlanel)
                {
                    callSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                }
                if (callSession == null)
                {
                    callSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                    if (callSession == null)
                    {
                        callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                    }
                }

                if (callSession == null)
                {
                    return;
                }
                if (callSession.CallPanelStatus == CallPanelStatus.CallNot)
                {
                    return;
                }
                ICallStatusParam tmpCallParam = callSession.GetCallStatusParam;
                if (tmpCallParam == null)
                {
                    return;
                }
                if (tmpCallParam.cmdGUID != cmdGuid)
                {
                    return;
                }
      
                callSession.OnCancelCallRequest();

                bool flag = VOIPClientLib.VOIP_DeleteAcceptAddress(cmdGuid);
                if (flag)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_DeleteAcceptAddress  is successfully");
                }
                else
                {
                    int errorCode = VOIPClientLib.VOIP_GetLastError();
                    string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_DeleteAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCancelCallRequest",BusinessCenter.WriteLogType.WantToSee,ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Handles an incoming telephone call. The report is flagged as an incoming phone call and
        /// given CallStatus 5 before the panel sees it. Its MasterGUID is used as the SIP line and
        /// turned into the panel GUID with GetSipCallGuid. The panel, possibly a new mini panel,
        /// then takes the request through SetSipCallRequest; no VOIP path is opened here.
        /// </summary>
        private void SendCallRequest_SipCall(ICallStatusParam callRecordReport)
        {
            try
            {
                callRecordReport.IsPhoneCallIn = true;
                callRecordReport.CallStatus = 5;
                string tmpGuid = GlobalDispatch.GetInstance.GetSipCallGuid(callRecordReport.MasterGUID);
                IMiniCallSession callSession = SetChooseShowCallPanel(tmpGuid, callRecordReport);
                if(callSession == null)
                {
                    return;
                }
                callSession.SetSipCallRequest(callRecordReport);
                 
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallRequest_SipCall", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Finds the panel for cmdGUID in the main view regardless of which view is shown, then in
        /// mini and pop-up panels, and passes the acknowledgement with true;
        /// OnSipCallConverRequestAck below does the same with false.
        /// </summary>
        public void OnSipCallPTTUpAck(string cmdGUID, string result)
        {
            try
            {
                IMiniCallSession callSession = CallSessionList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                if (callSession == null)
                {
                    callSession = miniCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                    if (callSession == null)
                    {
                        callSession = PopUpCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                    }
                }

                if (callSession != null)
                {
                    callSession.OnSipCallRequestAck(true, result);
                }
            }
            catch  (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallPTTUpAck", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 接收方接受对方的电话会议通讯
        /// </summary>
        /// <param name="cmdGUID"></param>
        /// <param name="result"></param>
        public void OnSipCallConverRequestAck(string cmdGUID, string result)
        {
            try
            {
                IMiniCallSession callSession = CallSessionList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                if (callSession == null)
                {
                    callSession = miniCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                    if (callSession == null)
                    {
                        callSession = PopUpCallPanelList.GetIntance.GetCallSessionByCmdGUID(cmdGUID);
                    }
                }

                if (callSession != null)
                {
                    callSession.OnSipCallRequestAck(false, result);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallConverRequestAck", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Status report for a SIP line. The panel is found through the line's GUID and always gets
        /// the parameters. Status 0 closes the line's audio and sets line status 0; 1 sets line
        /// status 1; 2 opens the send path and sets line status 1. Anything else is logged as an
        /// error.
        /// </summary>
        public void OnSipCallStatusReport(string reviceAlias, ICallStatusParam pCallStatusParam)
        {
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.GetSipCallGuid(pCallStatusParam.MasterGUID);
                IMiniCallSession callSession = SetChooseShowCallPanel(masterGuid, pCallStatusParam);
                if(callSession == null)
                {
                    return;
                }

                callSession.SetCallStatusParam(pCallStatusParam);

                if (pCallStatusParam.CallStatus == 0)
                {
                    SipCallStatusReport_Free(pCallStatusParam);
                }
                else if (pCallStatusParam.CallStatus == 1)
                {
                    SipCallStatusReport_Busy(pCallStatusParam);                    
                }
                else if (pCallStatusParam.CallStatus == 2)
                {
                    SipCallStatusReport_CallConnected(pCallStatusParam);
                }
                else
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallStatusReport", BusinessCenter.WriteLogType.Error,string.Format("CallStatus is Error!={0}",pCallStatusParam.CallStatus));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallStatusReport", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Monitor version for SIP lines. It works like OnCallStatusMonitor, but there is no
        /// CallNot or authority check, and the receive path uses 0 for record, codec and
        /// encryption.
        /// </summary>
        public void OnSipCallStatusMonitor(string reviceAlias, ICallStatusParam pCallStatusParam)
        {
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.GetSipCallGuid(pCallStatusParam.MasterGUID);
                IMiniCallSession callSession = SetChooseShowCallPanel(masterGuid, pCallStatusParam);
                if (callSession == null)
                {
                    return;
                }

                callSession.CallStatusMonitor(pCallStatusParam);

                bool isMute = callSession.IsMute;
                switch (pCallStatusParam.CallStatus)
                {
                    case 0://空闲态
                    case 1://忙态
                        if (isMute)
                        {
                            break;
                        }

                        bool flag = VOIPClientLib.VOIP_AddAcceptAddress(pCallStatusParam.cmdGUID, pCallStatusParam.SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), ClientConfig.AppConfig.GetInstance.SoundCardID, callSession.SoundChannel, 0, 0, 0);
                        if (flag)
                        {
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddAcceptAddress  is successfully");
                        }
                        else
                        {
                            int errorCode = VOIPClientLib.VOIP_GetLastError();
                            string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                        }
                        break;
                    case 3://胜出
                        VOIPClientLib.VOIP_DeleteAcceptAddress(pCallStatusParam.cmdGUID);
                        SetDeleteWaveDLL(pCallStatusParam, isMute);
                        break;
                    case 2://接收态
                        break;
                    case 4://失败
                    case 5://强拆
                    case 6://空闲还未收到ACK                        
                    default:
                        VOIPClientLib.VOIP_DeleteAcceptAddress(pCallStatusParam.cmdGUID);
                        VOIPClientLib.VOIP_ReleaseSendResource(pCallStatusParam.cmdGUID);
                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallStatusMonitor", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Connected: opens the send path to the server for cmdGUID, then sets line status 1 and
        /// refreshes the SIP panel even if the open failed.
        /// </summary>
        private void SipCallStatusReport_CallConnected(ICallStatusParam pCallStatusParam)
        {
            try
            {
                bool flag = VOIPClientLib.VOIP_AddDestinations(pCallStatusParam.cmdGUID, GlobalDispatch.GetInstance.GetServerIP(), pCallStatusParam.SrcRTPPort);
                if (flag)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddDestinations  is successfully");
                }
                else
                {
                    int errorCode = VOIPClientLib.VOIP_GetLastError();
                    string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddDestinations is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                }

                SIPLineList.GetIntance.ChangeLineStatus(pCallStatusParam.MasterGUID,1);
                if(_myResourceTree != null)
                {
                    _myResourceTree.RefreshSIPPanel();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SipCallStatusReport_CallConnected", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Free: deletes the receive path, releases the send resource, sets line status 0 and
        /// refreshes the SIP panel; a failed delete is logged and the remaining steps still run.
        /// </summary>
        private void SipCallStatusReport_Free(ICallStatusParam pCallStatusParam)
        {
            try
            {

                bool flag = VOIPClientLib.VOIP_DeleteAcceptAddress(pCallStatusParam.cmdGUID);
                if (flag)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_DeleteAcceptAddress  is successfully");
                }
                else
                {
                    int errorCode = VOIPClientLib.VOIP_GetLastError();
                    string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_DeleteAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                }
                VOIPClientLib.VOIP_ReleaseSendResource(pCallStatusParam.cmdGUID);

                SIPLineList.GetIntance.ChangeLineStatus(pCallStatusParam.MasterGUID,0); 
                if(_myResourceTree != null)
                {
                    _myResourceTree.RefreshSIPPanel();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SipCallStatusReport_Free", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);

            }
        }

        /// <summary>
        /// Busy: only the line status and the SIP panel change; no VOIP path is opened.
        /// </summary>
        private void SipCallStatusReport_Busy(ICallStatusParam pCallStatusParam)
        {
            SIPLineList.GetIntance.ChangeLineStatus(pCallStatusParam.MasterGUID, 1);
            if (_myResourceTree != null)
            {
                _myResourceTree.RefreshSIPPanel();
            }
        }

        private void SipCallStatusReport_Monitor(int soundChannel, ICallStatusParam pCallStatusParam)
        {
            try
            {
                if (pCallStatusParam != null)
                {
                    bool flag = VOIPClientLib.VOIP_AddAcceptAddress(pCallStatusParam.cmdGUID, pCallStatusParam.SrcRTPPort,
                                                            GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID,
                                                            soundChannel, 0, 0, 0);
                    if (flag)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Info, "VOIP_AddAcceptAddress  is successfully");
                    }
                    else
                    {
                        int errorCode = VOIPClientLib.VOIP_GetLastError();
                        string errorString = VOIPClientLib.VOIP_GetErrorString(errorCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.WantToSee, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorString));
                    }
                    VOIPClientLib.VOIP_ReleaseSendResource(pCallStatusParam.cmdGUID);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SipCallStatusReport_Monitor", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Folding passes 33 and unfolding passes 282 to SetEquipmentFold.
        /// </summary>
        public void OnResourceTreeViewFold(bool bFold)
        {
            if (_myResourceTree != null)
            {
                if (bFold)
                {
                    _myResourceTree.SetEquipmentFold(33);
                }
                else
                {
                    _myResourceTree.SetEquipmentFold(282);
                }
            }
        }

        public void OnAudioLinkEditFinish()
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.UpdateAudioLink();
            }
        }

        /// <summary>
        /// Sends RTP Port Request with the configured local RTP port; OnRTPPortResponse handles the
        /// reply. Called from the constructor and after every reconnect.
        /// </summary>
        public void OnInitFunction()
        {
            BusinessCenter.RTPPortRequestBusinessData msg = new RTPPortRequestBusinessData();
            msg.SetCommandName("RTP Port Request");
            msg.SetCommandGUID(GlobalCommandName.GUID);
            msg.LocalRTPPort = AppConfig.GetInstance.RTPPort;
            _pBusinessCenter.SendBusinessData(msg, 0);
            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", WriteLogType.Normal, string.Format("RTP Port Request--Port:{0}", AppConfig.GetInstance.RTPPort));
        }
        /// <summary>
        /// 更新资源树
        /// </summary>
        public void UpdateTreeResource()
        {
            try
            {
                if (_myResourceTree != null)
                {
                    _myResourceTree.RefreshTreeView();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateTreeResource", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 更新当前登录用户
        /// </summary>
        public void UpdateLoginUserInfo()
        {
            // This method and the synchronize methods below only forward to the tree and do
            // nothing while no tree is set.
            if (_myResourceTree != null)
            {
                _myResourceTree.UpdateLoginPanel();
            }
        }
        /// <summary>
        /// 更新在线的调度用户
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="dispatcherName"></param>
        public void UpdateOnlineDispatcher(string userGuid, string dispatcherName)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.UpdateDispatcherOnline(userGuid, dispatcherName);
            }
        }

        public void DeviceSynchronizeOperate(string radioGuid, string cmdName)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.DeviceSynchronizeOperate(radioGuid, cmdName);
            }
        }

        /// <summary>
        /// 哑音组管理员，启用状态，组成员批量更改
        /// </summary>
        /// <param name="muteGroupGuid"></param>
        /// <param name="cmdName"></param>
        public void MuteGroupSynchronizeOperate(string muteGroupGuid, string cmdName, string groupIDs, bool muteEnable)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.MuteGroupSynchronizeOperate(muteGroupGuid, cmdName, groupIDs, muteEnable);
            }
        }

        public void LogicGroupShipSynchronizeOperate(string logicGroupGuid, string radioGuid, string cmdName)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.LogicGroupShipSynchronizeOperate(logicGroupGuid, radioGuid, cmdName);
            }
        }

        public void TalkGroupSynchronizeOperate(string groupGuid, string cmdName, int groupID)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.TalkGroupSynchronizeOperate(groupGuid, cmdName, groupID);
            }
        }

        public void LogicGroupSynchronizeOperate(string logicGroupGuid,string ParentGUID, string cmdName)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.LogicGroupSynchronizeOperate(logicGroupGuid, ParentGUID, cmdName);
            }
        }
        public void AudioLinkSynchronizeOperate(string audioLinkGuid, string cmdName)
        {
            if (_myResourceTree != null)
            {
                _myResourceTree.AudioLinkSynchronizeOperate(audioLinkGuid, cmdName);
            }        
        }

        /// <summary>
        /// Re-applies the configuration to open panels, in a fixed order. First mute-related UI is
        /// refreshed on main and pop-up panels; mini panels are not refreshed. Then the intercom
        /// direction goes to the dispatcher panel in all three registries, the master direction to
        /// every other non-SIP panel, and the SIP direction to the four SIP line panels. The passes
        /// cover disjoint keys, so each panel gets exactly one direction.
        /// </summary>
        public void OnSettingFileEdit()
        {
            try
            {
                //应用配置文件发生变化时，相关属性做变化处理
                _IsPopUpCallPanel = AppConfig.GetInstance.IsPopUpWindow;
                //对讲静音
                //根据静音改变界面
                Dictionary<string, ICallSession> tmpGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionary)
                {
                    ICallSession callSession = kvp.Value;
                    if (callSession != null)
                    {
                        callSession.OnSettingFileEdit();
                    }
                }
                //小面板静音
                //根据静音改变界面
                Dictionary<string, ICallSession> tmpGuidPopWindowCallDictionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidPopWindowCallDictionary)
                {
                    ICallSession callSession = kvp.Value;
                    if (callSession != null)
                    {
                        callSession.OnSettingFileEdit();
                    }
                }
                //对讲音频方向--调度--小面板
                _interCommSound = (AppConfig.GetInstance.IntercommVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                // The dispatcher panel can exist in each registry, so all three are updated.
                IMiniCallSession tmpMiniCallSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (tmpMiniCallSession != null )
                {                    
                    tmpMiniCallSession.SoundDirection = _interCommSound;//音频左右声道
                }
                tmpMiniCallSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (tmpMiniCallSession != null)
                {
                    tmpMiniCallSession.SoundDirection = _interCommSound;//音频左右声道
                }

                tmpMiniCallSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (tmpMiniCallSession != null)
                {
                    tmpMiniCallSession.SoundDirection = _interCommSound;//音频左右声道
                }
                //对讲带二代码 FrmMasterCallPanel的声音方向
                //界面控件----声音方向
                //小面板
                _masterSound = (AppConfig.GetInstance.DSCallVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                // The master direction goes to every key except the dispatcher GUID and the four
                // SIP GUIDs; for example a base-station key with DSCallVoice "1" gets SoundRight.
                Dictionary<string, ICallSession> tmpGuidCallDictionaryA = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionaryA)
                {
                    //排除掉调度对讲、sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour) )
                    {
                        continue;
                    }
                    kvp.Value.SoundDirection = _masterSound;//音频左右声道

                    //更新当前!AppConfig.GetInstance.IsShowCallRadio
                    if (!AppConfig.GetInstance.IsShowCallRadio)
                    {
                        // With IsShowCallRadio off, main and pop-up panels also get
                        // SetShowPrivateCall; mini panels do not.
                        kvp.Value.SetShowPrivateCall();
                    }
                }
                //小面板音频方向
                Dictionary<string, IMiniCallSession> tmpMiniGuidCallDictionary = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<string, IMiniCallSession> kvp in tmpMiniGuidCallDictionary)
                {
                    //排除掉调度对讲、sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour) )
                    {
                        continue;
                    }
                    kvp.Value.SoundDirection = _masterSound;//音频左右声道
                }
                //对讲带二代码 FrmMasterCallPanel的声音方向
                //界面控件----声音方向
                //小面板
                Dictionary<string, ICallSession> tmpPopUpGuidCallDictionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpPopUpGuidCallDictionary)
                {
                    //排除掉调度对讲、sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour) )
                    {
                        continue;
                    }
                    kvp.Value.SoundDirection = _masterSound;//音频左右声道
                    //更新当前IsShowCallRadio
                    if (!AppConfig.GetInstance.IsShowCallRadio)
                    {
                        kvp.Value.SetShowPrivateCall();
                    }
                }
                //sip音频方向
                _sipSound = (AppConfig.GetInstance.SipConnectVoice == "0") ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                // Only the four SIP line GUIDs get the SIP direction.
                Dictionary<string, ICallSession> tmpGuidCallDictionaryB = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionaryB)
                {
                    //只处理sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour))
                    {
                        kvp.Value.SoundDirection = _sipSound;//音频左右声道
                    }                    
                }
                //小面板
                Dictionary<string, IMiniCallSession> tmpMiniGuidCallDictionaryB = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<string, IMiniCallSession> kvp in tmpMiniGuidCallDictionaryB)
                {
                    //只处理sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour))
                    {
                        kvp.Value.SoundDirection = _sipSound;//音频左右声道
                    }
                }
                //小面板
                Dictionary<string, ICallSession> tmpPopUpGuidCallDictionaryB = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpPopUpGuidCallDictionaryB)
                {
                    //只处理sip面板
                    if (kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) || 
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) ||
                        kvp.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour))
                    {
                        kvp.Value.SoundDirection = _sipSound;//音频左右声道
                    }
                }  
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSettingFileEdit", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes a key press to every main-view panel while that view is shown and to every pop-up
        /// panel in either view; mini panels get none.
        /// </summary>
        public void OnPressKeyBoard(bool bKeyDown, string keyData)
        {
            try
            {
                if (_IsShowDispatchPlanel)
                {
                    Dictionary<string, ICallSession> tmpGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                    foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionary)
                    {
                        ICallSession callSession = kvp.Value;
                        if (callSession != null)
                        {
                            callSession.SetPressKeyBoard(bKeyDown,keyData);
                        }                                              
                    }                    
                }

                Dictionary<string, ICallSession> tmpMiniGuidCallDictionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpMiniGuidCallDictionary)
                {
                    ICallSession callSession = kvp.Value;
                    if (callSession != null)
                    {
                        callSession.SetPressKeyBoard(bKeyDown,keyData);
                    }   
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnPressKeyBoard", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same routing as OnPressKeyBoard, for the external PTT state.
        /// </summary>
        public void OnExternelPTTStatus(bool bDown)
        {
            try
            {
                if (_IsShowDispatchPlanel)
                {
                    Dictionary<string, ICallSession> tmpGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                    foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionary)
                    {
                        ICallSession callSession = kvp.Value;
                        if (callSession != null)
                        {
                            callSession.SetUserExterPTT(bDown);
                        }
                    }                    
                }

                Dictionary<string, ICallSession> tmpMiniGuidCallDictionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> kvp in tmpMiniGuidCallDictionary)
                {
                    ICallSession callSession = kvp.Value;
                    if (callSession != null)
                    {
                        callSession.SetUserExterPTT(bDown);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnExternelPTTStatus", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Switches between the main dispatch view and the pop-up view. The flag changes before
        /// SwitchCallPanel runs, so inside it SetChooseShowCallPanel skips main-view panels when
        /// leaving and returns them when coming back. Nothing moves if the view is unchanged, but
        /// the main view still gets focus whenever it is shown, which requires SetDispatchMain to
        /// have run.
        /// </summary>
        public void OnSwitchCurrentPlugin(bool isDispatch)
        {
            if (_IsShowDispatchPlanel != isDispatch)
            {
                _IsShowDispatchPlanel = isDispatch;
                // Leaving the main view passes true, which moves calls out of main panels;
                // entering passes false, which moves them back in.
                SwitchCallPanel(!_IsShowDispatchPlanel);
                GlobalDispatch.GetInstance.IsShowDispatcher = isDispatch;
            }
            if (_IsShowDispatchPlanel)
            {
                _myDispatchMain.SetDispatchMainFocus();
            }
        }

        /// <summary>
        /// 转换callpanel
        /// </summary>
        /// <param name="isSwichCallPanel">true:conver</param>
        private void SwitchCallPanel(bool isSwichCallPanel)
        {
            // true moves active calls out of the main view: each main panel with a call copies
            // mute, status, direction and call parameters to a pop-up or mini panel and is reset
            // with SetCallStatusInit. false moves calls back: pop-up and mini panels whose key
            // also has a main panel copy active calls into it and are then deleted.
            try
            {
                if (isSwichCallPanel)
                {
                    //只在CallSession
                    Dictionary<string, ICallSession> tmpGuidCallDictionary = CallSessionList.GetIntance.GetCallSessionList();
                    foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidCallDictionary)
                    {
                        ICallSession popUpCallPanel = kvp.Value;
                        // Only panels that are not CallNot and have a command GUID are moved;
                        // other main panels stay as they are.
                        if (popUpCallPanel.CallPanelStatus != CallPanelStatus.CallNot && !string.IsNullOrEmpty(popUpCallPanel.CmdGUID))
                        {
                            // With the flag already false, this returns an existing pop-up or a
                            // mini panel, never the main panel being emptied.
                            IMiniCallSession miniCallPanel = SetChooseShowCallPanel(kvp.Key, popUpCallPanel.GetCallStatusParam);
                            if (miniCallPanel != null)
                            {
                                miniCallPanel.IsMute = popUpCallPanel.IsMute;
                                miniCallPanel.CallPanelStatus = popUpCallPanel.CallPanelStatus;
                                miniCallPanel.SoundDirection = popUpCallPanel.SoundDirection;//音频左右声道
                                miniCallPanel.SetCallStatusParam(popUpCallPanel.GetCallStatusParam);
                            }
                            // The main panel is reset even when no target panel was returned.
                            popUpCallPanel.SetCallStatusInit();
                        }
                    }                    
                }
                else
                {

                    //-----------------------只在popup
                    //设置信息，创建一个小面板，删除界面
                    Dictionary<string, ICallSession> tmpGuidMiniDictionary = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                    List<IMiniCallSession> tmpSessionList = new List<IMiniCallSession>();
                    foreach (KeyValuePair<string, ICallSession> kvp in tmpGuidMiniDictionary)
                    {
                        string key = kvp.Key;
                        ICallSession callSession = kvp.Value;
                        ICallStatusParam callRecord = callSession.GetCallStatusParam;
                        // A pop-up with a main counterpart is deleted whether or not it carried an
                        // active call; pop-ups without one stay open.
                        if (CallSessionList.GetIntance.IsExistCallSession(key) && callRecord != null && callSession.CallPanelStatus != CallPanelStatus.CallNot)
                        {
                            // With the flag already true, this returns the main panel for the key.
                            IMiniCallSession miniCallPanel = SetChooseShowCallPanel(kvp.Key, callSession.GetCallStatusParam);
                            if (miniCallPanel != null)
                            {
                                miniCallPanel.IsMute = callSession.IsMute;
                                miniCallPanel.CallPanelStatus = callSession.CallPanelStatus;
                                miniCallPanel.SoundDirection = callSession.SoundDirection;//音频左右声道
                                miniCallPanel.SetCallStatusParam(callRecord);
                            }
                            tmpSessionList.Add(callSession);
                        }
                        else
                        {
                            bool flag = CallSessionList.GetIntance.IsExistCallSession(key);
                            if (flag)
                            {
                                tmpSessionList.Add(callSession);
                            }
                        }
                    }
                    // Deletion runs after the loop, outside the enumeration of the shared pop-up
                    // dictionary.
                    foreach (IMiniCallSession popupPanel in tmpSessionList)
                    {
                        popupPanel.DeleteMySelf(false);
                    }
                    tmpSessionList.Clear();

                    //-----------------------只在mini
                    Dictionary<string, IMiniCallSession> tmpGuidminiCallDictionary = miniCallPanelList.GetIntance.GetMiniCallSession();
                    foreach (KeyValuePair<string, IMiniCallSession> kvp in tmpGuidminiCallDictionary)
                    {
                        string key = kvp.Key;
                        IMiniCallSession callSession = kvp.Value;
                        ICallStatusParam callRecord = callSession.GetCallStatusParam;
                        // Unlike pop-ups, a mini panel is deleted only when it carried an active
                        // call and has a main counterpart.
                        if (CallSessionList.GetIntance.IsExistCallSession(key) && callRecord != null && callSession.CallPanelStatus != CallPanelStatus.CallNot)
                        {
                            IMiniCallSession miniCallPanel = SetChooseShowCallPanel(kvp.Key, callSession.GetCallStatusParam);
                            if (miniCallPanel != null)
                            {
                                miniCallPanel.IsMute = callSession.IsMute;
                                miniCallPanel.CallPanelStatus = callSession.CallPanelStatus;
                                miniCallPanel.SoundDirection = callSession.SoundDirection;//音频左右声道
                                miniCallPanel.SetCallStatusParam(callRecord);
                            }
                            tmpSessionList.Add(callSession);
                        }
                    }
                    foreach (IMiniCallSession popupPanel in tmpSessionList)
                    {
                        popupPanel.DeleteMySelf(false);
                    }
                    tmpSessionList.Clear();
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SwitchCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the tree's tool menu for equipment clicked in the GPS plugin. Digit masters always
        /// pass true as the switch flag, radios pass isSwitch, and other equipment does nothing.
        /// The tree is used without a null check, so without one the call ends in the logged
        /// exception.
        /// </summary>
        public void OnGPSPluginClickMenu(string equipmentGuid, BusinessCenter.ClickMenuType menuType,int screenIndex,bool isSwitch = true)
        {
            try
            {
                BasicDataContainer.IEquipment equip = BasicDataContainer.EquipmentList.GetIntance.GetEquipment(equipmentGuid);
                if (equip is BasicDataContainer.IDMRDigitMaster)
                {
                    _myResourceTree.OnClickToolMenuEvent(BasicDataContainer.EquipmentType.ET_DIGITALMASTER, string.Empty, equipmentGuid, menuType,screenIndex,true);
                }
                else if (equip is BasicDataContainer.IDMRRadio)
                {
                    _myResourceTree.OnClickToolMenuEvent(BasicDataContainer.EquipmentType.ET_MOBILESTATION, string.Empty, equipmentGuid, menuType,screenIndex,isSwitch);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSPluginClickMenu", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);            
            }
        }

        /// <summary>
        /// Forwards a telemetry click to the tree, marked incoming or not by isIncome.
        /// </summary>
        public void OnGPSPluginClickTelemetry(string equipmentGuid, BasicDataContainer.TelemetryVIO telemetry, int screenIndex, bool isIncome = true)
        {
            try
            {
                _myResourceTree.RadioOnClickTelemetryEvent(isIncome,equipmentGuid,telemetry);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnGPSPluginClickTelemetry", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 点击切换窗体事件
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <param name="panelType"></param>
        /// <param name="callStatusParam"></param>
        /// <param name="callSession"></param>
        public void OnCloseCallPanelEvent(string masterGuid, BusinessCenter.CallPanelType panelType, BusinessCenter.ICallStatusParam callStatusParam,IMiniCallSession callSession)
        {
            // Moves a call from the panel being closed into another panel. The closing panel's
            // status, direction and mute are saved first. panelType picks the target: a mini
            // panel, a pop-up panel (or the main-view panel when that view is shown and has one),
            // or for master panels the main-view panel or a mini panel. The target then receives
            // the saved state and callStatusParam.
            try
            {
                CallPanelStatus panel_CallPanelStatus = callSession.CallPanelStatus;
                SoundDirection panel_SoundDirection = callSession.SoundDirection;
                bool panel_IsMute = callSession.IsMute;

                switch (panelType)
                {
                    case CallPanelType.CPT_SMALlCALLPANEL:

                        IMiniCallSession miniCallSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                        if (miniCallSession == null)
                        {
                            miniCallSession = CreateMiniCallPanel(masterGuid);
                            miniCallSession.SoundDirection = panel_SoundDirection;
                        }
                        if (miniCallSession != null)
                        {
                            miniCallSession.IsMute = panel_IsMute;
                            miniCallSession.CallPanelStatus = panel_CallPanelStatus;
                            miniCallSession.SoundDirection = panel_SoundDirection;
                            miniCallSession.SetCallStatusParam(callStatusParam);
                        }
                        break;
                    case CallPanelType.CPT_POPUPCALLPANEL:
                        ICallSession topCallSession = null;
                        if (_IsShowDispatchPlanel)
                        {
                            topCallSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                            if (topCallSession == null)
                            {
                                topCallSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                                if (topCallSession == null)
                                {
                                    // A new pop-up is chosen by call kind: dispatcher, telephone
                                    // using the report's MasterGUID as the SIP line, or a master
                                    // pop-up for masterGuid.
                                    if (callStatusParam.CallKind == CallKind.CK_DISPATCHER)
                                    {
                                        topCallSession = CreateDispatcherPopUpCallPanel(callStatusParam.CallType , string.Empty, false);
                                    }
                                    else if (callStatusParam.CallKind == CallKind.CK_TELEPHONE)
                                    {
                                        topCallSession = CreateSipCallPopUpCallPanel(callStatusParam.CallType, callStatusParam.MasterGUID, false);
                                    }
                                    else
                                    {
                                        IDMRMaster dmrMaster = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRMaster;
                                        topCallSession = CreatePopUpCallPanel(dmrMaster, callStatusParam.CallType, string.Empty, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            topCallSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                            if (topCallSession == null)
                            {
                                if (callStatusParam.CallKind == CallKind.CK_DISPATCHER)
                                {
                                    topCallSession = CreateDispatcherPopUpCallPanel(callStatusParam.CallType, string.Empty, false);
                                }
                                else if (callStatusParam.CallKind == CallKind.CK_TELEPHONE)
                                {
                                    topCallSession = CreateSipCallPopUpCallPanel(callStatusParam.CallType, callStatusParam.MasterGUID, false);
                                }
                                else
                                {
                                    IDMRMaster dmrMaster = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRMaster;
                                    topCallSession = CreatePopUpCallPanel(dmrMaster, callStatusParam.CallType, string.Empty, false);
                                }
                            } 
                        }

                        // When OnCallInfoUpdate stored details for this command, the sender,
                        // receiver and call type on callStatusParam are overwritten with them
                        // before the target takes it; the caller's object is changed in place.
                        if (_callInfoDictionary.ContainsKey(callStatusParam.cmdGUID))
                        {
                            CallInfo callInfo = _callInfoDictionary[callStatusParam.cmdGUID];

                            if (callInfo != null)
                            {
                                callStatusParam.SendID = callInfo.SendID;
                                callStatusParam.SendAlias = callInfo.SendAlias;
                                callStatusParam.ReceiverID = callInfo.ReceiverID;
                                callStatusParam.ReceiverAlias = callInfo.ReceiverAlias;
                                callStatusParam.CallType = callInfo.CallType;
                            }
                        }

                        if (topCallSession != null)
                        {
                            topCallSession.IsMute = panel_IsMute;
                            topCallSession.CallPanelStatus = panel_CallPanelStatus;
                            topCallSession.SoundDirection = panel_SoundDirection;
                            topCallSession.SetCallStatusParam(callStatusParam);
                        }
                        break;
                    case CallPanelType.CPT_MASTERCALLPANEL:
                        IMiniCallSession callSession1 = null;
                        if (_IsShowDispatchPlanel)
                        {
                            // Master panels return to the main view when it is shown and has a
                            // panel; otherwise a mini panel is reused or created.
                            callSession1 = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                            if (callSession1 == null)
                            {
                                callSession1 = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                                if (callSession1 == null)
                                {
                                    callSession1 = CreateMiniCallPanel(masterGuid);
                                }
                            }
                        }
                        else
                        {
                            callSession1 = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                            if (callSession1 == null)
                            {
                                callSession1 = CreateMiniCallPanel(masterGuid);
                            }
                        }
                        if (callSession1 != null)
                        {
                            callSession1.IsMute = panel_IsMute;
                            callSession1.CallPanelStatus = panel_CallPanelStatus;
                            callSession1.SoundDirection = panel_SoundDirection;
                            callSession1.SetCallStatusParam(callStatusParam);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCloseCallPanelEvent", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 创建基站呼叫面板
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <param name="callType"></param>
        /// <param name="sendCallObject"></param>
        /// <param name="IsCall"></param>
        private void OnCreateMasterCallPanel(string masterGuid,BusinessCenter.CallType callType,string sendCallObject,bool IsCall)
        {
            // Opens or retargets a call to a base station. While the main view is shown and has a
            // panel for the master, that panel only gets the new send object. Otherwise an
            // existing mini panel stops the request with a log entry, and an existing pop-up gets
            // the send object. With neither, a pop-up is created with AppConfig.IsMute, status
            // from "Online" (1 means CallNormal) and direction from DSSoundDirection (1 left,
            // otherwise right).
            try
            {
                bool IsMute = AppConfig.GetInstance.IsMute;
                CallPanelStatus callPanelStatus = CallPanelStatus.CallNot;//当前状态
                SoundDirection _interPhoneSound = (AppConfig.GetInstance.DSSoundDirection == 1) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                if (_IsShowDispatchPlanel)
                {
                    IMiniCallSession callSessionEx = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                    if (callSessionEx != null)
                    {
                        callSessionEx.SetSendCallObject(callType, sendCallObject, IsCall);
                        return;
                    }
                }

                IMiniCallSession miniCallPanel = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                if (miniCallPanel == null)
                {
                    miniCallPanel = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                    if (miniCallPanel == null)
                    {
                        //可能在主面板点击，然后弹出小面板（带呼叫功能）
                        IDMRMaster dmrMaster = EquipmentList.GetIntance.GetEquipment(masterGuid) as IDMRMaster;

                        if (callPanelStatus == CallPanelStatus.CallNot)
                        {
                            callPanelStatus = (((IDMREquipment)dmrMaster).GetStatus("Online") == 1) ? CallPanelStatus.CallNormal : CallPanelStatus.CallNot;
                        }
                        // This path requires the resource tree to be set.
                        ICallSession callSession = _myResourceTree.CreatePopUpCallPanel(dmrMaster, callType, sendCallObject,IsCall);
                        //静音，状态属性赋值
                        if (callSession != null)
                        {
                            callSession.IsMute = IsMute;
                            callSession.CallPanelStatus = callPanelStatus;
                            callSession.SoundDirection = _interPhoneSound;
                            PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(masterGuid, callSession);
                        }
                    }
                    else
                    {
                        miniCallPanel.SetSendCallObject(callType, sendCallObject, IsCall);
                    }
                }
                else
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCreateMasterCallPanel", BusinessCenter.WriteLogType.Info, "call form is exist.");
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCreateMasterCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Dispatcher counterpart of OnCreateMasterCallPanel. A new pop-up starts as CallNormal
        /// with direction from IntComSoundDirection (1 left, otherwise right). An existing mini
        /// panel gets the send object instead of stopping the request.
        /// </summary>
        private void OnCreateDispatcherCallPanel(BusinessCenter.CallType callType, string sendCallObject, bool IsCall)
        {
            try
            {
                bool IsMute = AppConfig.GetInstance.IsMute;
                string masterGuid = GlobalDispatch.GetInstance.DispatcherCallGuid;
                CallPanelStatus callPanelStatus = CallPanelStatus.CallNormal;//当前状态
                SoundDirection _interPhoneSound = (AppConfig.GetInstance.IntComSoundDirection == 1) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                if (_IsShowDispatchPlanel)
                {
                    IMiniCallSession callSessionEx = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                    if (callSessionEx != null)
                    {
                        callSessionEx.SetSendCallObject(callType, sendCallObject, IsCall);
                        return;
                    }
                }
                IMiniCallSession miniCallPanel = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                if (miniCallPanel == null)
                {
                    miniCallPanel = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                    if (miniCallPanel == null)
                    {
                        //可能在主面板点击，然后弹出小面板（带呼叫功能）
                        ICallSession callSession = _myResourceTree.CreateDispatcherPopUpCallPanel(callType, sendCallObject,IsCall);
                        //静音，状态属性赋值
                        if (callSession != null)
                        {
                            callSession.IsMute = IsMute;
                            callSession.CallPanelStatus = callPanelStatus;
                            callSession.SoundDirection = _interPhoneSound;
                            PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(masterGuid, callSession);
                        }
                    }
                    else
                    {
                        miniCallPanel.SetSendCallObject(callType, sendCallObject, IsCall);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCreateDispatcherCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Brings a SIP line's panel into the current view. In the main view with no main panel
        /// yet, a mini panel (checked first) or pop-up hands its state to a new main SIP panel and
        /// is deleted; an existing main panel leaves everything unchanged. In the pop-up view the
        /// main or mini panel's state moves to the pop-up from CreateSipCallPopUpCallPanel and that
        /// panel is deleted. Without an earlier panel the defaults are CallNormal, no call
        /// parameters and SIPSoundDirection (1 left, otherwise right).
        /// </summary>
        private void OnCreateSIPCallPanel(BusinessCenter.CallType callType, string lineID, bool IsCall)
        {
            try
            {
                string masterGuid = GlobalDispatch.GetInstance.GetSipCallGuid(lineID);
                ICallStatusParam callRecord = null;
                CallPanelStatus callPanelStatus = CallPanelStatus.CallNormal;//当前状态
                SoundDirection _interPhoneSound = (AppConfig.GetInstance.SIPSoundDirection == 1) ? SoundDirection.SoundLeft : SoundDirection.SoundRight;
                if (_IsShowDispatchPlanel)
                {
                    IMiniCallSession callSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                    if (callSession == null)
                    {
                        callSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                        if (callSession == null)
                        {
                            callSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(masterGuid);
                            if (callSession != null)
                            {
                                callRecord = callSession.GetCallStatusParam;
                                callPanelStatus = callSession.CallPanelStatus;
                                _interPhoneSound = callSession.SoundDirection;
                                callSession.DeleteMySelf(false);
                            }
                        }
                        else
                        {
                            callRecord = callSession.GetCallStatusParam;
                            callPanelStatus = callSession.CallPanelStatus;
                            _interPhoneSound = callSession.SoundDirection;
                            callSession.DeleteMySelf(false);
                        }
                        callSession = CreateCallSIPPanel(callType, masterGuid, IsCall);
                        callSession.CallPanelStatus = callPanelStatus;
                        callSession.SoundDirection = _interPhoneSound;
                        callSession.SetCallStatusParam(callRecord);
                    }
                } 
                else//小面板
                {
                    IMiniCallSession callSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(masterGuid);
                    if (callSession == null)
                    {
                        callSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(masterGuid);
                        if (callSession != null)
                        {
                            callRecord = callSession.GetCallStatusParam;
                            callPanelStatus = callSession.CallPanelStatus;
                            _interPhoneSound = callSession.SoundDirection;
                            callSession.DeleteMySelf(false);
                        }
                    }
                    else
                    {
                        callRecord = callSession.GetCallStatusParam;
                        callPanelStatus = callSession.CallPanelStatus;
                        _interPhoneSound = callSession.SoundDirection;
                        callSession.DeleteMySelf(false);
                    }
                    callSession = CreateSipCallPopUpCallPanel(callType, lineID, IsCall);
                    callSession.CallPanelStatus = callPanelStatus;
                    callSession.SoundDirection = _interPhoneSound;
                    callSession.SetCallStatusParam(callRecord);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCreateSIPCallPanel", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 语言切换
        /// </summary>
        public void OnLanguageChange()
        {
            // Re-applies the language to the tree and the main view; pop-up and mini panels are
            // not called here.
            try
            {
                if (_myResourceTree != null)
                {
                    _myResourceTree.LanguageChange();
                }
                if(_myDispatchMain != null)
                {
                    _myDispatchMain.LanguageChange();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnLanguageChange", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);            
            }
        }

        /// <summary>
        /// Stores the newest CallInfo under its command GUID, replacing any earlier one, and shows
        /// it in the tree. Nothing is stored while no tree is set. Only the dictionary write is
        /// under _lock; the tree update runs outside it.
        /// </summary>
        public void OnCallInfoUpdate(CallInfo callInfo)
        {
            try
            {
                if (_myResourceTree != null && callInfo != null)
                {
                    lock (_lock)
                    {
                        if (_callInfoDictionary.ContainsKey(callInfo.CommandGUID))
                        {
                            _callInfoDictionary[callInfo.CommandGUID] = callInfo;
                        }
                        else
                        {
                            _callInfoDictionary.Add(callInfo.CommandGUID, callInfo);
                        }
                    }

                    _myResourceTree.CallInfoUpdate(callInfo);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallInfoUpdate", BusinessCenter.WriteLogType.WantToSee, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Drops the stored CallInfo for commandGUID under _lock; an unknown GUID is ignored.
        /// OnCallStatusReport calls this when a call ends.
        /// </summary>
        public void RomoveCallInfoDictionary(string commandGUID)
        {
            lock (_lock)
            {
                if (_callInfoDictionary.ContainsKey(commandGUID))
                {
                    _callInfoDictionary.Remove(commandGUID);
                }
            }
        }
        #endregion

        #region ==========请求指令最大发出时间点
        /// <summary>
        /// 位置跟踪请求指令最大发出时间点
        /// </summary>
        /// <param name="radioGUID"></param>
        /// <param name="commandGUID"></param>
        /// <returns></returns>
        public bool IsLastGpsTrackingCommand(string radioGUID, string commandGUID)
        {
            // Delegates to the tree, which must already be set.
            return _myResourceTree.IsLastGpsTrackingCommand(radioGUID, commandGUID);
        }
        #endregion
    }
}

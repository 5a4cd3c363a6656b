/*
 * Drives one fixed-size call panel for a single master device: it paints the panel's state and
 * starts, cancels and tracks voice calls through that master. The PTT button, history clicks,
 * keyboard keys and an external PTT all lead to SendCallResquest and CancelCallRequest. These send
 * business-data commands and reserve or release a VOIP send resource keyed by CmdGUID. Server
 * replies and status reports then move the CallPanelStatus property, whose setter updates children
 * and images on the UI thread through ChangeCallPanelStatus. Two targets are shared across these
 * paths: the stored choice in the _choosed fields, persisted through MasterPTTSettingList, and the
 * drawn and dialed target in the _callSend fields, which stop and reset paths copy back from the
 * choice. A SessionID of 0 marks the panel idle, and the group and channel pickers open only then.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BusinessCenter;
using ClientConfig;
using BasicDataContainer;
using MsgBox;

namespace DispatchPlugin
{
    /// <summary>
    /// A docked panel bound to one master. The public constructor is the only way to create one,
    /// because the parameterless constructor is private and is only reached by chaining. The panel
    /// answers both the full and the mini call session interfaces from the same fields. Fields
    /// declared after the constructors are still initialised before either constructor body runs,
    /// as C# field initialisers are.
    /// </summary>
    public class UCMasterCallPanel : DockControl, ICallSession, IMiniCallSession
    {
        /// <summary>
        /// The background, title strip and overlay images are swapped per state by
        /// ChangeCallPanelStatus. They start in the normal look until the first state change.
        /// </summary>
        private Image _imageBack = Resource.PanelBg;
        private Image _imageCallLabel = Resource.Lable_normal;
        /// <summary>
        /// Hit area of the title strip. OnMouseDown forwards a left press to the base class only
        /// when the press falls inside this strip and outside the close and check boxes, so clicks
        /// on those boxes are not passed on.
        /// </summary>
        private Rectangle _rectCallLabel = new Rectangle(5, 3, 358, 25);
        /// <summary>
        /// Display name after truncation. It is set by the public constructor and again by
        /// UpdateMasterInfo, each time cut by InterceptString to fit 270 pixels in the big bold
        /// font.
        /// </summary>
        private string _callPanelName = string.Empty;

        /// <summary>
        /// Image and hit-rectangle pairs for the check box, close box and settings gear. The mouse
        /// handlers test the rectangles, while DrawCallBackImage draws the images at its own fixed
        /// points (13,7), (342,7) and (338,147). Moving a rectangle therefore moves only the hot
        /// zone, not the drawing.
        /// </summary>
        private Image _imageCheck = Resource.checkbox3;
        private Rectangle _rectCheck = new Rectangle(13, 7, 19, 19);
        private Image _imageClose = Resource.ClosePanel;
        private Rectangle _rectClose = new Rectangle(342, 7, 18, 18);
        private Point _mouseMove = new Point();
        private Image _imageSetting = Resource.setting;
        private Rectangle _rectSetting = new Rectangle(338, 147, 17, 19);
        /// <summary>
        /// Parent-drawing state. DrawBackImage stores the parent's rectangle here and raises the
        /// flag only for the length of its own DrawCallBackImage call, so the composed bitmap lands
        /// at the rectangle's top-left corner instead of at (0,0).
        /// </summary>
        private Rectangle m_rc;
        private bool m_bParentGrap = false;
        /// <summary>
        /// Child controls. The history panel and the info panel share one location, and
        /// ChangeCallPanelStatus keeps exactly one of them visible. The PTT and sound buttons raise
        /// the events handled further down.
        /// </summary>
        private UCCallShowPanel _ucCallShowPanel = new UCCallShowPanel();
        private UCCallInfoPanel _ucCallInfoPanel = new UCCallInfoPanel();
        private UCPTTButton _ucPTTButton = new UCPTTButton();
        private UCSoundButton _ucSoundButton = new UCSoundButton();

        private string _allCallName = "All Call";
        /// <summary>
        /// Backing field of CallPanelStatus. Most paths go through the property, which also updates
        /// the child controls and images on the UI thread. Writing the field directly, as the
        /// history-click handler does, skips those side effects until the property is set.
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        /// <summary>
        /// Whether this panel is checked. The global PTT hot key in IsAnswerPressKey and the
        /// external PTT in SetUserExterPTT act on this panel only while it is set. The equipment
        /// object holds a copy, and a toggle in OnMouseUp writes both the copy and the stored
        /// setting.
        /// </summary>
        private bool _IsCheckCallPanel = false;

        private Image _imagePeople = Resource.DefautImage_MRD;
        private Image _imageMic = Resource.Mic_callout;
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        private Rectangle _rectMic = new Rectangle(15, 83, 64, 18);

        private Image _imageChannel = Resource.textbox;
        private Rectangle _rectChannel = new Rectangle(219, 34, 138, 28);
        private Image _imageGroup = Resource.textbox;
        private Rectangle _rectGroup = new Rectangle(219, 63, 138, 28);
        private Image _imageChannelType = Resource.DigitalCH; //数字通道或者模拟通道图标
        private Rectangle _rectChannelType = new Rectangle(225, 39, 16, 16);
        private Image _imageChannelRefresh = Resource.RefreshS_all;

        /// <summary>
        /// The target currently shown in the group box and dialed by every PTT path. It can differ
        /// from the stored choice while a call or monitor runs, because status reports overwrite
        /// it; the stop and reset paths copy the choice back.
        /// </summary>
        private BusinessCenter.CallType _callSendType = BusinessCenter.CallType.CallTypeAll;
        private string _callSendAlias = string.Empty;
        private int _callSendID;


        /// <summary>
        /// Channel state of the master as last known here. It comes from the master at
        /// construction, from OnSwitchChannel, from UpdateMasterInfo and from the channel picker.
        /// The mode decides analog versus digital behaviour in SetChannelImage, IsExistCallObject
        /// and SetInitGroupID.
        /// </summary>
        private string _CurrentChannelAlias = string.Empty;

        private MasterType _CurrentMasterType = MasterType.AnalogMaster;
        private int _CurrentChannelID;
        private int _CurrentZoneID;

        /// <summary>
        /// Status line, drawn in amber at (88,148). When only the tip changes, just
        /// _callMasterTipRect is repainted.
        /// </summary>
        private string _callMasterTip = string.Empty;
        private Rectangle _callMasterTipRect = new Rectangle(88, 146, 300, 30);
        private string _callNameDispatcher = "Dispatcher";

        /// <summary>
        /// The single group or channel picker window; null means none is open. The click handlers
        /// create it only when it is null. CloseChooseInfoForm, CallStatusReport and
        /// CallStatusMonitor close it, dispose it and set it to null.
        /// </summary>
        private UCChooseInfo _ucChooseInfo = null;


        /// <summary>
        /// Set from status reports and passed back in requests. Besides marking the panel idle, it
        /// decides in ChangeCallPanelStatus whether a CallNormal panel keeps its boxes locked,
        /// which is the case during hang time.
        /// </summary>
        private uint SessionID { get; set; }//0为空闲状态
        /// <summary>
        /// Command GUID of the current call. SendCallResquest creates one only when it is empty and
        /// uses it to reserve the VOIP send resource. CancelCallRequest sends and releases by it.
        /// The stop and reset paths clear it so the next call gets a fresh one.
        /// </summary>
        public string CmdGUID { get; set; }


        /// <summary>
        /// Prefix for log entries; each handler appends its own method name.
        /// </summary>
        private string className = "DispatchPlugin.UCMasterCallPanel.";

        /// <summary>
        /// Localized status texts, loaded by the constructor and reloaded by ChangeLanguage. Tip0
        /// is shown when sending, Tip7 while talking and Tip1 at hang time. Tip2 and Tip3 are the
        /// error texts that timer state 3 clears again after three seconds.
        /// </summary>
        private string CallPanel_Tip0 = string.Empty;
        private string CallPanel_Tip1 = string.Empty;
        private string CallPanel_Tip2 = string.Empty;
        private string CallPanel_Tip3 = string.Empty;
        private string CallPanel_Tip4 = string.Empty;
        private string CallPanel_Tip7 = string.Empty;

        /// <summary>
        /// Idle and offline portraits. The public constructor swaps in repeater versions for
        /// repeater masters. The stop and reset paths restore the idle portrait, and the CallNot
        /// state shows the offline one.
        /// </summary>
        private Image _defautImage = Resource.DefautImage_MRD;
        private Image _defautImageOffline = Resource.DefautImage_offline_MRD;



        //初始化默认群组信息
        private BusinessCenter.CallType _choosedCallType = BusinessCenter.CallType.CallTypeAll;
        /// <summary>
        /// The stored choice, written through MasterPTTSettingList whenever it changes. Stop,
        /// monitor stop and SetCallStatusInit copy it back into the _callSend fields, so a call to
        /// another target does not change what the panel dials next. It starts at the all-call
        /// number and name.
        /// </summary>
        private int _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
        private string _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
        private string _choosedRadioGuid = string.Empty;

        /// <summary>
        /// Time of the last cancel sent; a cancel within 500 ms of it is dropped. For example, a
        /// cancel at t=0 and a second release at t=300 ms produce one request, while a release at
        /// t=600 ms sends another.
        /// </summary>
        private DateTime _cancelDateTime = DateTime.Now;
        /// <summary>
        /// Audio side. LeftSound maps to VOIP channel 1 and any other value maps to 2, in
        /// SoundChannel and in both sound handlers.
        /// </summary>
        private SoundDirection _soundDirection = SoundDirection.RightSound;
        /// <summary>
        /// Guard for hold mode: a key-down within one second of this time is ignored. Releasing the
        /// key sets the time one second into the past, which lifts the guard at once.
        /// </summary>
        private DateTime longPressKeyDownTime = DateTime.Now;



        #region 构造函数
        /// <summary>
        /// Shared setup for the public constructor: paint styles, timer callbacks, configuration,
        /// fixed size, child controls and localized texts. An exception here is only logged, so a
        /// partly built panel can still be returned.
        /// </summary>
        private UCMasterCallPanel()
        {
            try
            {
                // User painting with double buffering. DrawCallBackImage also composes into its
                // own bitmap before drawing it, so the panel is painted in one step.
                this.SetStyle(ControlStyles.UserPaint
                    | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.EnableNotifyMessage
                    | ControlStyles.OptimizedDoubleBuffer,
                    true);

                // Both callbacks are made once and reused. StartOverTime builds its one-shot
                // timers from the first, and the channel picker builds the 50 ms refresh timer
                // from the second.
                _timerDelegate = new System.Threading.TimerCallback(OnOverTime);
                _timerChannelDelegate = new System.Threading.TimerCallback(OnChannelRefresh);

                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

                // PTT modes from configuration. Press-trigger selects the toggle behaviour in
                // SetPressKeyBoard, and external PTT enables SetUserExterPTT. OnSettingFileEdit
                // reloads both.
                _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
                _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;


                //初始化绘图
                this.Width = 368;
                this.Height = 176;
                // Equal minimum and maximum sizes pin the panel at 368 by 176 pixels, which the
                // hard-coded coordinates in DrawCallBackImage and the hit rectangles rely on.
                this.MinimumSize = new System.Drawing.Size(368, 176);
                this.MaximumSize = new System.Drawing.Size(368, 176);
                _ucCallShowPanel.Location = new System.Drawing.Point(87, 34);
                _ucCallShowPanel.OnMouseClickCallRecord += new Action<CallRecord>(_ucCallShowPanel_OnMouseClickCallRecord);
                _ucCallInfoPanel.Location = new System.Drawing.Point(87, 34);
                _ucCallInfoPanel.Visible = false;
                _ucPTTButton.Location = new System.Drawing.Point(220, 92);
                _ucPTTButton.OnCallOut += new Action<bool>(_ucPTTButton_OnCallOut);
                // At this point the check state is still false. The public constructor calls
                // SetPTTStatus again once the stored setting is loaded.
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);

                _ucSoundButton.Location = new System.Drawing.Point(12, 143);
                _ucSoundButton.OnChangeSoundDirection += new Action<SoundDirection>(_ucSoundButton_OnChangeSoundDirection);
                _ucSoundButton.OnChangeSoundStatus += new Action<bool>(_ucSoundButton_OnChangeSoundStatus);
                this.Controls.AddRange(new Control[] { _ucCallInfoPanel, _ucCallShowPanel, _ucPTTButton, _ucSoundButton });

                // Localized texts are fetched by key; ChangeLanguage repeats the same loads.
                CallPanel_Tip0 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip0");
                CallPanel_Tip1 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip1");
                CallPanel_Tip2 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip2");
                CallPanel_Tip3 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip3");
                CallPanel_Tip4 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip4");
                CallPanel_Tip7 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip7");
                _callNameDispatcher = GlobalDispatch.GetInstance.GetLanguageName("CallNameDispatcher");
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UCMasterCallPanel", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Binds the panel to a master. A repeater master gets the name alias_name (alias R1 and
        /// name M2 give R1_M2) and the repeater portraits. For masters that implement
        /// IDMRDigitMaster, the channel, shortcut, check state and stored target come from the
        /// master and MasterPTTSettingList. For other masters the target stays at the All Call
        /// field defaults.
        /// </summary>
        public UCMasterCallPanel(IDMRMaster dmrMaster, BusinessCenter.CallKind callKind)
            : this()
        {
            _allCallName = GlobalDispatch.GetInstance.AllCallName;
            _pEquipment = dmrMaster;
            string equipmentName = _pEquipment.GetEquipmentName();
            // The cast result is used without a null check, so a master that reports
            // RepeaterMaster must implement IDMRDigitMaster.
            if (dmrMaster.MasterType == MasterType.RepeaterMaster)
            {
                IDMRDigitMaster pMaster = dmrMaster as IDMRDigitMaster;
                string repeaterAlias = pMaster.RepeaterAlias;
                equipmentName = string.Format("{0}_{1}", repeaterAlias, equipmentName);
                _defautImage = Resource.DefautImage_Repeater;
                _defautImageOffline = Resource.DefautImage_offline_Repeater;
            }
            Font fontSp = AppConfig.GetInstance.BigFontBold;
            // Truncated to 270 pixels. The title strip is 358 pixels wide and the name starts at
            // x=33, which leaves room for the close box.
            _callPanelName = InterceptString(equipmentName, "", fontSp, 270);
            _bInitSendSuccess = false;
            _CurrentChannelID = dmrMaster.CurrentChannelID;
            _CurrentZoneID = dmrMaster.CurrentZoneID;

            IDMRDigitMaster digitalMaster = dmrMaster as IDMRDigitMaster;
            if (digitalMaster != null)
            {
                _CurrentMasterType = digitalMaster.Mode;
                _CurrentChannelAlias = digitalMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                _ucPTTButton.SetShortKeyPTT(digitalMaster.IsShortCutKey, digitalMaster.ShortCutKey);
                // Called after _CurrentMasterType is set, so analog modes get the analog icon set.
                SetChannelImage(0);
                MasterPTTSetting setting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(digitalMaster.GetEquipmentGUID());
                // A stored setting restores the check state on both the panel and the equipment,
                // refreshes the PTT button with it, and passes the stored target to
                // SetInitGroupID. SetInitGroupID falls back to All Call or the first group if that
                // target no longer exists.
                if (setting != null)
                {
                    IsCheckCallPanel = setting.IsChecked;
                    _pEquipment.IsCheckCallPanel = setting.IsChecked;
                    _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
                    SetInitGroupID(digitalMaster, setting.ChooseGroupID, (BusinessCenter.CallType)setting.CallType);
                }
                else
                {
                    SetInitGroupID(digitalMaster);
                }
            }
            // Copies the resolved choice into the drawn and dialed target, so the group box shows
            // it on the first paint.
            SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
        }


        #region test
        /// <summary>
        /// Source address and RTP port from the last status report. The port is used when unmuting
        /// re-adds the accept address.
        /// </summary>
        private uint _SrcIpAddress = 0;
        private ushort _SrcRTPPort = 0;


        /// <summary>
        /// Last call status received; null means no call is known. It drives the hang-time flag in
        /// requests, the authority checks before PTT, the audio routing in the sound handlers, and
        /// whether closing the panel sends a notice.
        /// </summary>
        private BusinessCenter.ICallStatusParam _callStatusReport = null; //呼叫参数
        /// <summary>
        /// One-shot timer for delayed work such as clearing error tips. StartOverTime disposes the
        /// previous timer before starting another.
        /// </summary>
        private System.Threading.Timer _timeOut = null;
        private System.Threading.TimerCallback _timerDelegate = null;
        /// <summary>
        /// A 50 ms repeating timer that animates the channel icon while a switch is pending;
        /// non-null means it is running. OnSwitchChannel and the CallNot state dispose it.
        /// </summary>
        private System.Threading.Timer _timeChannelRefresh = null;
        private System.Threading.TimerCallback _timerChannelDelegate = null;

        /// <summary>
        /// The microphone overlay is drawn only when this is set and the panel is CallOut. Failure
        /// and cancel responses clear it.
        /// </summary>
        private bool _bInitSendSuccess = false;
        private BusinessCenter.CallKind _CallKind = CallKind.CallKindNormal;
        /// <summary>
        /// Two history entries for the current call: one names the other party and one times the
        /// call. They are created on the first Send or Receive report and kept through repeated
        /// reports. AddCallRecord or a successful cancel appends them to the history panel and sets
        /// them to null.
        /// </summary>
        private CallRecord _CallEquipmentRecord = null;
        private CallRecord _CallTimeRecord = null;

        /// <summary>
        /// Business center for sending requests and logging, and the master this panel drives.
        /// CallPanelStatus can replace _pEquipment when the master comes back online.
        /// </summary>
        private IBusinessCenter _pBusinessCenter = null;
        private IDMRMaster _pEquipment;
        private bool _OriginalMuteState = true;
        private bool _MuteButtonClicked = false;

        //channelrefresh
        private bool _bChannelRefresh = false;
        /// <summary>
        /// Current frame of the refresh animation, 0 to 11, advanced by OnChannelRefresh through
        /// CheckOnlineOffset.
        /// </summary>
        private int _ChannelImageOffset = 0;

        /// <summary>
        /// Local mute state. While it is set, direction changes do not reroute audio and the normal
        /// state shows the muted speaker.
        /// </summary>
        private bool _bSoundMute = false;
        private bool _isPressTrigger = false;
        /// <summary>
        /// Hold-mode latch. It is set when a held key starts a call, so auto-repeated key-downs do
        /// not send again. It is cleared on release and on entering CallNormal.
        /// </summary>
        private bool _bLongPress = false;
        /// <summary>
        /// Toggle-mode flag. It is set by a key-down that arrives while no new call can start, so
        /// the following key-up cancels the running call.
        /// </summary>
        private bool _bShortFlag = false;

        private bool _isUserExterPTT = false;


        private bool _isMasterCall = true;


        #endregion test


        #endregion

        //设置通道图标，0正常，1禁用，2离线
        private void SetChannelImage(int isFlag)
        {
            // Analog masters always show the analog channel icons. Flag 0 is normal, 1 is disabled,
            // 2 is offline.
            if (_CurrentMasterType == MasterType.AnalogMaster || _CurrentMasterType == MasterType.RepeaterAnalogMaster)
            {
                if (isFlag == 2)
                {
                    _imageChannelType = Resource.AnologCH_offline;
                }
                else if (isFlag == 1)
                {
                    _imageChannelType = Resource.AnologCH_disable;
                }
                else
                {
                    _imageChannelType = Resource.AnologCH;
                }
            }
            else
            {
                // Every mode other than the two analog ones uses the digital icon set.
                if (isFlag == 2)
                {
                    _imageChannelType = Resource.DigitalCH_offline;
                }
                else if (isFlag == 1)
                {
                    _imageChannelType = Resource.DigitalCH_disable;
                }
                else
                {
                    _imageChannelType = Resource.DigitalCH;
                }
            }
        }

        /// <summary>
        /// Sets the target from outside and can dial it at once. With IsCall set, a busy panel
        /// returns before anything changes. Each type resolves its equipment by GUID; if a lookup
        /// fails, the previous target stays and may still be stored and dialed. A type not listed
        /// reverts to the stored choice. A target that IsExistCallObject accepts becomes the stored
        /// choice. With IsCall, a disabled private radio stops the call, but the choice is kept.
        /// </summary>
        public void SetSendCallObject(BusinessCenter.CallType callType, string sendCallGuid, bool IsCall)
        {
            try
            {
                string radioGuid = string.Empty;
                if (IsCall && _callPanelStatus != CallPanelStatus.CallNormal)
                {
                    return;
                }
                switch (callType)
                {
                    case BusinessCenter.CallType.CallTypeGroup:
                        {
                            IDMRGroup group = EquipmentList.GetIntance.GetEquipment(sendCallGuid) as IDMRGroup;
                            if (group != null)
                            {
                                _callSendType = callType;
                                _callSendID = group.GetRadioID();
                                _callSendAlias = group.GetEquipmentName();
                                if (string.IsNullOrEmpty(_callSendAlias))
                                {
                                    _callSendAlias = _callSendID.ToString();
                                }
                                // A group whose radio ID equals the all-call number is treated as
                                // an All call, for example the all-call group picked from a group
                                // list.
                                if (_callSendID == GlobalDispatch.GetInstance.AllCallNumber)
                                {
                                    _callSendType = BusinessCenter.CallType.CallTypeAll;
                                }
                            }
                        }
                        break;
                    case BusinessCenter.CallType.CallTypeRadio:
                        {
                            IDMRRadio radio = EquipmentList.GetIntance.GetEquipment(sendCallGuid) as IDMRRadio;
                            if (radio != null)
                            {
                                _callSendType = callType;
                                _callSendID = radio.GetRadioID();
                                _callSendAlias = radio.GetEquipmentName();
                                radioGuid = radio.GetEquipmentGUID();
                                if (string.IsNullOrEmpty(_callSendAlias))
                                {
                                    _callSendAlias = _callSendID.ToString();
                                }
                            }
                        }
                        break;
                    // All Call is taken only for a digital master whose group list holds the
                    // all-call number and whose all-call group exists. Otherwise the previous
                    // target is left as it is.
                    case BusinessCenter.CallType.CallTypeAll:
                        {
                            IDMRDigitMaster digitMaster = _pEquipment as IDMRDigitMaster;
                            int allCallNumber = GlobalDispatch.GetInstance.AllCallNumber;
                            IDMRGroup allGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(allCallNumber);
                            if (digitMaster != null && allGroup != null && digitMaster.GetGroupIDs().Contains(allCallNumber))
                            {
                                _callSendType = callType;
                                _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                                _callSendID = GlobalDispatch.GetInstance.AllCallNumber;
                            }
                        }
                        break;
                    default:
                        _callSendType = _choosedCallType;
                        _callSendID = _choosedCallID;
                        _callSendAlias = _choosedCallAlias;
                        break;
                }

                // Only a verified target is stored. radioGuid is empty for every type except a
                // private radio, so choosing a group clears any remembered radio GUID.
                bool isExist = IsExistCallObject(_callSendType, _callSendID);
                if (isExist)
                {
                    _choosedCallType = _callSendType;
                    _choosedCallID = _callSendID;
                    _choosedCallAlias = _callSendAlias;
                    _choosedRadioGuid = radioGuid;
                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
                }

                if (IsCall)
                {
                    if (_callSendType == BusinessCenter.CallType.CallTypeRadio)
                    {
                        bool bOffLine = IsRadioOffLine(_callSendID);
                        if (bOffLine)
                        {
                            return;
                        }
                    }
                    SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                }

                // Invoke runs the repaint synchronously on the control's thread, so this method
                // can be called from a worker thread once the handle exists.
                Invoke((Action)(() =>
                {
                    Invalidate();
                }));
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetSendCallObject", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }



        #region 绘图

        /// <summary>
        /// Repaints the whole panel on every paint, regardless of the clip rectangle. A drawing
        /// failure is logged instead of leaving the paint event.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                DrawCallBackImage(e.Graphics);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnPaint", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Lets a parent draw this panel into its own surface at rc. The flag is raised only around
        /// this call, so a regular OnPaint keeps drawing at (0,0).
        /// </summary>
        public override void DrawBackImage(Graphics graphic, Rectangle rc)
        {
            m_rc = rc;
            m_bParentGrap = true;
            DrawCallBackImage(graphic);
            m_bParentGrap = false;
        }

        /// <summary>
        /// Hover feedback with a fixed priority: close box, then check box, then gear. Check-box
        /// and gear hover apply only while the panel is not offline. Moving anywhere else restores
        /// the plain images of all three at once: the selected box image if the panel is checked,
        /// and the disabled gear if the panel is offline.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            _MuteButtonClicked = true;
            base.OnMouseMove(e);
            Point pt = new Point(e.X, e.Y);
            _mouseMove = pt;
            if (_rectClose.Contains(pt))
            {
                _imageClose = Resource.ClosePanel_on;
                this.Invalidate(_rectClose);
            }
            else if (_rectCheck.Contains(pt))
            {
                if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    if (_IsCheckCallPanel)
                    {
                        _imageCheck = Resource.checkbox3_selected_on;
                    }
                    else
                    {
                        _imageCheck = Resource.checkbox3_on;
                    }
                    this.Invalidate(_rectCheck);
                }

            }
            else if (_rectSetting.Contains(pt))
            {
                if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting_on;
                    this.Invalidate(_rectSetting);
                }
            }
            else
            {
                _imageClose = Resource.ClosePanel;
                this.Invalidate(_rectClose);

                if (_IsCheckCallPanel)
                {
                    _imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    _imageCheck = Resource.checkbox3;
                }
                this.Invalidate(_rectCheck);

                if (_callPanelStatus == CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting_disable;
                }
                else
                {
                    _imageSetting = Resource.setting;
                }
                this.Invalidate(_rectSetting);
            }

        }
        /// <summary>
        /// Shows the pressed look of the area under the pointer. Only a left press while the
        /// control holds mouse capture counts. The check box shows its pressed look even when
        /// offline, although OnMouseUp then ignores the toggle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (base.Capture && e.Button == MouseButtons.Left)
            {
                Point pt = new Point(e.X, e.Y);
                // Presses are forwarded to the base class only inside the title strip and outside
                // the close and check boxes; every other press stays with this panel.
                if (_rectCallLabel.Contains(pt) && !_rectClose.Contains(pt) & !_rectCheck.Contains(pt))
                {
                    base.OnMouseDown(e);
                }

                if (_rectClose.Contains(pt))
                {
                    _imageClose = Resource.ClosePanel_down;
                    this.Invalidate(_rectClose);
                }
                else if (_rectCheck.Contains(pt))
                {
                    if (_IsCheckCallPanel)
                    {
                        _imageCheck = Resource.checkbox3_selected_down;
                    }
                    else
                    {
                        _imageCheck = Resource.checkbox3_down;
                    }
                    this.Invalidate(_rectCheck);
                }
                else if (_rectSetting.Contains(pt))
                {
                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        _imageSetting = Resource.setting_down;
                        this.Invalidate(_rectSetting);
                    }
                }
            }

        }
        /// <summary>
        /// Acts on a release inside a zone. The close box removes the panel through
        /// DeleteMySelf(true), the check box toggles the panel, the gear opens the PTT key dialog,
        /// and the group or channel box opens a picker. The check box, gear and both boxes do
        /// nothing while offline, and the boxes also need an idle panel with SessionID 0.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (base.Capture & e.Button == MouseButtons.Left)
            {
                Point pt = new Point(e.X, e.Y);
                if (_rectClose.Contains(pt))  //关闭界面
                {
                    _imageClose = Resource.ClosePanel;
                    this.Invalidate(_rectClose);

                    DeleteMySelf(true);
                }
                else if (_rectCheck.Contains(pt))
                {
                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        _imageCheck = _IsCheckCallPanel ? Resource.checkbox3_selected : Resource.checkbox3;
                        this.Invalidate(_rectCheck);

                        // The new check state goes to the panel, the equipment, the PTT button and
                        // the stored setting, in that order, so the hot-key test in
                        // IsAnswerPressKey sees it at once.
                        _IsCheckCallPanel = !_IsCheckCallPanel;
                        _pEquipment.IsCheckCallPanel = _IsCheckCallPanel;
                        _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
                        MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _IsCheckCallPanel);
                    }
                }
                else if (_rectSetting.Contains(pt)) //PTT键设置
                {
                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        _imageSetting = Resource.setting;
                        this.Invalidate(_rectSetting);
                        this.SetPTTSetting();
                    }
                }
                else
                {
                    // The group picker is for digital masters only and opens once at a time. It is
                    // seeded with the current target and placed at the group box's screen corner.
                    // Its choice comes back through _ucChooseInfo_OnChooseGroup with type 1.
                    if (_rectGroup.Contains(pt) && _callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
                    {
                        if (_CurrentMasterType != MasterType.AnalogMaster
                           && _CurrentMasterType != MasterType.RepeaterAnalogMaster
                           && _ucChooseInfo == null)
                        {
                            _ucChooseInfo = new UCChooseInfo();
                            _ucChooseInfo.OnChooseGroup += new Action<int, string, BusinessCenter.CallType>(_ucChooseInfo_OnChooseGroup);
                            _ucChooseInfo.OnCloseForm += new Action(_ucChooseInfo_OnCloseForm);

                            _ucChooseInfo.SetChooseEquipment(_callSendID, _pEquipment.GetEquipmentGUID(), _callSendType);
                            Point pp = this.PointToScreen(_rectGroup.Location);
                            _ucChooseInfo.Location = pp;
                            _ucChooseInfo.Show(this);
                        }
                        this.Invalidate(_rectGroup);
                    }
                    else if (_rectChannel.Contains(pt) && _callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
                    {
                        // The channel picker needs the changechn permission; without it the click
                        // is ignored. It shares the picker field and callback with the group
                        // picker, and its choice comes back with type 0.
                        if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("changechn"))
                        {
                            return;
                        }
                        if (_ucChooseInfo == null)
                        {
                            _ucChooseInfo = new UCChooseInfo();
                            _ucChooseInfo.OnChooseGroup += new Action<int, string, BusinessCenter.CallType>(_ucChooseInfo_OnChooseGroup);
                            _ucChooseInfo.OnCloseForm += new Action(_ucChooseInfo_OnCloseForm);

                            _ucChooseInfo.SetChooseEquipment(_CurrentZoneID, _CurrentChannelID, _pEquipment.GetEquipmentGUID());
                            Point pp = this.PointToScreen(_rectChannel.Location);
                            _ucChooseInfo.Location = pp;
                            _ucChooseInfo.Show(this);
                        }
                        this.Invalidate(_rectGroup);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the PTT key dialog modally with the master's current shortcut. Only OK applies the
        /// result, to the equipment, the PTT button and the stored setting; Cancel leaves
        /// everything unchanged.
        /// </summary>
        private void SetPTTSetting()
        {
            FrmPTTSetting ff = new FrmPTTSetting(_pEquipment.IsShortCutKey, _pEquipment.ShortCutKey);
            if (ff.ShowDialog(this) == DialogResult.OK)
            {
                bool bShortCutKey = ff.IsShortCutKey;
                string shortKey = ff.ShortCutKey;
                _pEquipment.IsShortCutKey = bShortCutKey;
                _pEquipment.ShortCutKey = shortKey;
                _ucPTTButton.SetShortKeyPTT(bShortCutKey, shortKey);

                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(EquipmentGUID, bShortCutKey, shortKey);
            }
        }
        private void _ucChooseInfo_OnCloseForm()
        {
            CloseChooseInfoForm();
        }
        /// <summary>
        /// Closing and disposing before setting the field to null lets the next click build a fresh
        /// picker. With no picker open, it only sets the field to null.
        /// </summary>
        private void CloseChooseInfoForm()
        {
            if (_ucChooseInfo != null)
            {
                _ucChooseInfo.Close();
                _ucChooseInfo.Dispose();
            }
            _ucChooseInfo = null;
        }
        /// <summary>
        /// Receives the picker's choice: type 0 is a channel, type 1 is a call target, and any
        /// other value only closes the picker. In every case the picker is closed, focus returns
        /// and the panel repaints. Exceptions are logged.
        /// </summary>
        private void _ucChooseInfo_OnChooseGroup(int type, string chooseValue, BusinessCenter.CallType callType)
        {
            try
            {
                if (type == 0)//选择通道信息
                {
                    // A value that does not parse becomes channel 0. Only a different channel
                    // triggers the switch. The local channel and alias change at once, and the
                    // spinner runs until OnSwitchChannel answers.
                    int channelID = 0;
                    int.TryParse(chooseValue, out channelID);
                    if (channelID != _CurrentChannelID)
                    {
                        _CurrentChannelID = channelID;
                        IDMRDigitMaster digital = _pEquipment as IDMRDigitMaster;
                        _CurrentChannelAlias = digital.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                        //switch channel
                        this.SwitchChannel(_CurrentZoneID, _CurrentChannelID);

                        // Starts the spinner with no delay and a 50 ms period, so a full cycle of
                        // 12 frames takes 600 ms. A timer that is already running is not replaced.
                        if (_timeChannelRefresh == null)
                        {
                            _bChannelRefresh = true;
                            _timeChannelRefresh = new System.Threading.Timer(_timerChannelDelegate, null, 0, 50);
                        }
                    }
                }
                else if (type == 1) //选择群组信息
                {
                    // For a target, the number is parsed the same way and the type comes from the
                    // picker. If the group or radio lookup fails, the alias keeps its previous
                    // text while the ID changes. Both the drawn target and the stored choice are
                    // updated. Only a private radio leaves a GUID for UpdateRadioInfo to match.
                    string Guid = string.Empty;
                    int groupID = 0;
                    int.TryParse(chooseValue, out groupID);
                    _callSendType = callType;
                    if (callType == BusinessCenter.CallType.CallTypeAll)
                    {
                        _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                    }
                    else if (callType == BusinessCenter.CallType.CallTypeGroup)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupID);
                        if (group != null)
                        {
                            _callSendAlias = group.GetEquipmentName();
                        }
                    }
                    else if (callType == BusinessCenter.CallType.CallTypeRadio)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(groupID);
                        if (radio != null)
                        {
                            Guid = radio.GetEquipmentGUID();
                            _callSendAlias = radio.GetEquipmentName();
                        }
                    }
                    _callSendID = groupID;
                    _choosedCallType = _callSendType;
                    _choosedCallID = _callSendID;
                    _choosedCallAlias = _callSendAlias;
                    _choosedRadioGuid = Guid;



                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
                }
                this.CloseChooseInfoForm();
                this.Focus();
                this.Invalidate();
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucChooseInfo_OnChooseGroup", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }



        //绘图
        public void DrawCallBackImage(Graphics g)
        {
            // Composes everything into a bitmap of the control's size, then draws that bitmap once
            // onto g, either at (0,0) or at the parent's rectangle. A new bitmap is created and
            // disposed on every call.
            Bitmap m_bitmap = new Bitmap(this.Width, this.Height);
            using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(m_bitmap))
            {
                graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphic.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                int x = 0;
                int y = 0;

                DrawImage(_imageBack, new Point(0, 0), graphic);
                DrawImage(_imageCallLabel, new Point(5, 3), graphic);
                DrawImage(_imageCheck, new Point(13, 7), graphic);

                System.Drawing.Font fontSp = AppConfig.GetInstance.BigFontBold;
                SizeF sizeCCS = graphic.MeasureString(_callPanelName, fontSp);
                float height = sizeCCS.Height;
                // Centres the name vertically in the 25-pixel title strip that starts at y=4. For
                // text 19 pixels high, y = 4 + (25 - 19) / 2 = 7.
                graphic.DrawString(_callPanelName, fontSp, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(33, 4 + (25 - height) / 2));

                DrawImage(_imageClose, new Point(342, 7), graphic);
                DrawImage(_imageSetting, new Point(338, 147), graphic);
                graphic.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));

                if (_callPanelStatus == CallPanelStatus.CallOut && _bInitSendSuccess)
                {
                    DrawImage(_imageMic, new Point(15, 83), graphic);
                }

                System.Drawing.Font fontType = AppConfig.GetInstance.LittleFontRegular;
                DrawImage(_imageChannel, new Point(219, 34), graphic);
                if (_bChannelRefresh)
                {
                    // The refresh image is a strip of 17-pixel frames, and frame n is copied from
                    // x = 17 * n; frame 5 comes from x = 85. Otherwise the static channel-type
                    // icon is drawn in the same spot.
                    graphic.DrawImage(Resource.RefreshS_all, new Rectangle(225, 40, 17, 17), new Rectangle(17 * _ChannelImageOffset, 0, 17, 17), GraphicsUnit.Pixel);
                }
                else
                {
                    DrawImage(_imageChannelType, new Point(225, 39 + 1), graphic);
                }
                // The alias is cut to 104 pixels and centred in a 104-pixel field starting at x =
                // 246. Text 60 pixels wide gets an offset of 22 and is drawn at x = 268.
                string text = InterceptString(_CurrentChannelAlias, "", fontType, 104);
                SizeF sizeTest = graphic.MeasureString(text, fontType);
                float singWidth = sizeTest.Width;
                float point = (float)(104 - singWidth) / 2;
                graphic.DrawString(text, fontType, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(246 + point, 34 + 7));

                DrawImage(_imageGroup, new Point(219, 63), graphic);
                // The group text uses the same truncation and centring as the channel text, one
                // row lower.
                string textGroup = InterceptString(_callSendAlias, "", fontType, 104);
                singWidth = graphic.MeasureString(textGroup, fontType).Width;
                point = (float)(104 - singWidth) / 2;
                graphic.DrawString(textGroup, fontType, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(246 + point, 63 + 7));

                //draw callgroup image
                Image imageGroup = GetDrawImageGroup();
                // The call-type icon sits inside the group box, 6 pixels right of and 5 pixels
                // below its corner.
                DrawImage(imageGroup, new Point(219 + 6, 63 + 5), graphic);

                //txtShowInfo
                graphic.DrawString(_callMasterTip, fontType, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), new PointF(88, 148));

                if (m_bParentGrap)
                {
                    x = m_rc.Left;
                    y = m_rc.Top;
                }

                g.DrawImage(m_bitmap, x, y);
            }

            m_bitmap.Dispose();
        }

        /// <summary>
        /// Picks the call-type icon from two inputs. The state selects the family: offline for
        /// CallNot, normal for CallNormal, and disabled for any other state. The type selects the
        /// icon: All gets the all-call icon, Group and Combined the group icon, and any other type
        /// the private icon.
        /// </summary>
        private Image GetDrawImageGroup()
        {
            Image imgGroup = Resource.GroupCall;
            if (CallPanelStatus == CallPanelStatus.CallNot)
            {
                switch (_callSendType)
                {
                    case BusinessCenter.CallType.CallTypeAll:
                        imgGroup = Resource.AllCall_offline;
                        break;
                    case BusinessCenter.CallType.CallTypeGroup:
                    case BusinessCenter.CallType.CallTypeCombined:
                        imgGroup = Resource.GroupCall_offline;
                        break;
                    default:
                        imgGroup = Resource.PrivateCall_offline;
                        break;
                }
            }
            else if (CallPanelStatus == CallPanelStatus.CallNormal)
            {
                switch (_callSendType)
                {
                    case BusinessCenter.CallType.CallTypeAll:
                        imgGroup = Resource.AllCall;
                        break;
                    case BusinessCenter.CallType.CallTypeGroup:
                    case BusinessCenter.CallType.CallTypeCombined:
                        imgGroup = Resource.GroupCall;
                        break;
                    default:
                        imgGroup = Resource.PrivateCall;
                        break;
                }
            }
            else
            {
                switch (_callSendType)
                {
                    case BusinessCenter.CallType.CallTypeAll:
                        imgGroup = Resource.AllCall_disable;
                        break;
                    case BusinessCenter.CallType.CallTypeGroup:
                    case BusinessCenter.CallType.CallTypeCombined:
                        imgGroup = Resource.GroupCall_disable;
                        break;
                    default:
                        imgGroup = Resource.PrivateCall_disable;
                        break;
                }
            }
            return imgGroup;
        }
        /// <summary>
        /// Sets the drawn and dialed target only; callers repaint themselves.
        /// </summary>
        private void SetDrawCallName(BusinessCenter.CallType callType, int sendID, string sendAlias)
        {
            _callSendType = callType;
            _callSendID = sendID;
            _callSendAlias = sendAlias;
        }
        /// <summary>
        /// Derives the drawn target from a status report. Group and Combined show the receiver, All
        /// shows the localized all-call name with the receiver ID, and any other type shows the
        /// sender. A non-numeric ID leaves the previous _callSendID in place, so the alias and the
        /// ID can then belong to different parties.
        /// </summary>
        private void SetDrawCallName(BusinessCenter.ICallStatusParam callStatusParam)
        {
            try
            {
                _callSendType = callStatusParam.CallType;
                int crrentCallID = 0;
                if (_callSendType == CallType.CallTypeGroup || _callSendType == CallType.CallTypeCombined)
                {
                    _callSendAlias = callStatusParam.ReceiverAlias;
                    if (int.TryParse(callStatusParam.ReceiverID, out crrentCallID))
                    {
                        _callSendID = int.Parse(callStatusParam.ReceiverID);
                    }
                }
                else if (_callSendType == CallType.CallTypeAll)
                {
                    _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                    if (int.TryParse(callStatusParam.ReceiverID, out crrentCallID))
                    {
                        _callSendID = int.Parse(callStatusParam.ReceiverID);
                    }
                }
                else
                {
                    _callSendAlias = callStatusParam.SendAlias;
                    if (int.TryParse(callStatusParam.SendID, out crrentCallID))
                    {
                        _callSendID = int.Parse(callStatusParam.SendID);
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetDrawCallName", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Fills the rectangle with the image tiled from the rectangle's corner. Shifting the
        /// texture by the location aligns the first tile with the rectangle instead of with the
        /// control's origin.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (var brush = new TextureBrush(img))
            {
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(brush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }
        /// <summary>
        /// Draws the image at its pixel size, so the image's stored resolution does not scale it.
        /// </summary>
        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }
        /// <summary>
        /// Returns showText plus addText if the text measures narrower than length. Otherwise it
        /// drops one character from the end of showText at a time and puts "..." between it and
        /// addText until the whole string fits; the dots count toward the width. For a name 300
        /// pixels wide against a limit of 270, characters are removed until the name plus dots is
        /// under 270.
        /// </summary>
        private string InterceptString(string showText, string addText, Font f, float length)
        {
            string textReturn = string.Format("{0}{1}", showText, addText);
            // Measures with a Graphics of this control, so the widths match what DrawCallBackImage
            // draws.
            using (Graphics graphics = base.CreateGraphics())
            {
                SizeF textSize = graphics.MeasureString(textReturn, f);

                if (textSize.Width < length)
                {
                    return textReturn;
                }


                do
                {
                    showText = showText.Remove(showText.Length - 1);
                    textReturn = string.Format("{0}...{1}", showText, addText);
                    textSize = graphics.MeasureString(textReturn, f);

                } while (!(textSize.Width < length));
                return textReturn;
            }
        }

        /// <summary>
        /// Applies the look of a state, and for CallNot also the session cleanup. In, Out and
        /// Emergency show the info panel and grey out both boxes. Normal shows the history and
        /// unlocks the boxes only when SessionID is 0. CallNot clears the session, GUID, busy flag,
        /// report and tip and stops any channel spinner. The panel is repainted at the end.
        /// </summary>
        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            try
            {
                switch (panelStatus)
                {
                    case CallPanelStatus.CallIn:
                        _imageCallLabel = Resource.Lable_callin;
                        _imageBack = Resource.PanelBg_callin;
                        _imageGroup = Resource.textbox_disable;
                        _imageChannel = Resource.textbox_disable;
                        SetChannelImage(1);
                        _ucCallShowPanel.Visible = false;
                        _ucCallShowPanel._bVisible = false;
                        _ucCallInfoPanel.Visible = true;
                        _ucCallInfoPanel._bVisible = true;
                        break;
                    case CallPanelStatus.CallOut:
                        _imageCallLabel = Resource.Lable_callout;
                        _imageBack = Resource.PanelBg_callout;
                        _imageMic = Resource.Mic_callout;
                        _imageGroup = Resource.textbox_disable;
                        _imageChannel = Resource.textbox_disable;
                        SetChannelImage(1);
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        _ucCallShowPanel._bVisible = false;
                        _ucCallInfoPanel._bVisible = true;
                        break;
                    case CallPanelStatus.CallEmergency:
                        _imageCallLabel = Resource.Lable_emerg;
                        _imageBack = Resource.PanelBg_emerg;
                        _imageGroup = Resource.textbox_disable;
                        _imageChannel = Resource.textbox_disable;
                        SetChannelImage(1);
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        _ucCallShowPanel._bVisible = false;
                        _ucCallInfoPanel._bVisible = true;
                        break;
                    // Back to normal: the history panel is visible, the speaker shows muted or
                    // ready according to _bSoundMute, and the gear is enabled.
                    case CallPanelStatus.CallNormal:
                        _imageCallLabel = Resource.Lable_normal;
                        _imageBack = Resource.PanelBg;
                        _ucCallShowPanel.Visible = true;
                        _ucCallInfoPanel.Visible = false;
                        _ucCallShowPanel._bVisible = true;
                        _ucCallInfoPanel._bVisible = false;
                        if (_bSoundMute)
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.MuteNotSound;
                        }
                        else
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.NotSound;
                        }
                        _imageSetting = Resource.setting;

                        //Check master call has locked?
                        if (SessionID != 0)
                        {
                            //lock
                            _imageGroup = Resource.textbox_disable;
                            // A live session, as during hang time, keeps both boxes disabled and
                            // keeps the caller's portrait.
                            _imageChannel = Resource.textbox_disable;
                            SetChannelImage(1);
                        }
                        else
                        {
                            // Only a fully idle panel unlocks the boxes and restores the default
                            // portrait.
                            _imageGroup = Resource.textbox;
                            _imageChannel = Resource.textbox;
                            SetChannelImage(0);
                            _imagePeople = _defautImage;
                        }

                        // Clearing both PTT flags lets the next key-down start a new call.
                        this._bLongPress = false;
                        this._bShortFlag = false;
                        break;
                    case CallPanelStatus.CallNot:
                        {
                            // Going offline ends any session on this side. The session, GUID, busy
                            // flag, report and tip are cleared before the offline images are set.
                            SessionID = 0;
                            CmdGUID = string.Empty;
                            _pEquipment.IsBusy = false;
                            _callStatusReport = null;
                            _callMasterTip = string.Empty;

                            _imageCallLabel = Resource.Lable_offline;
                            _imageBack = Resource.PanelBg_offline;

                            _ucSoundButton.SoundStatus = SoundStatus.DisableSound;
                            _imageSetting = Resource.setting_disable;

                            _imageChannel = Resource.textbox_offline;
                            _imageGroup = Resource.textbox_offline;
                            _imagePeople = _defautImageOffline;
                            SetChannelImage(2);

                            _callMasterTip = string.Empty;
                            _ucCallShowPanel.Visible = true;
                            _ucCallInfoPanel.Visible = false;
                            _ucCallShowPanel._bVisible = true;
                            _ucCallInfoPanel._bVisible = false;

                            // A pending channel switch is dropped when the master goes offline.
                            // The timer is disposed and the offline icon is set again in place of
                            // the spinner.
                            if (_timeChannelRefresh != null)
                            {
                                _bChannelRefresh = false;
                                _timeChannelRefresh.Dispose();
                                _timeChannelRefresh = null;
                                SetChannelImage(2);
                            }
                        }
                        break;
                }
                this.Invalidate();
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeCallPanelStatus", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }


        #endregion 绘图


        #region 属性
        /// <summary>
        /// Changing the state writes the backing field at once. Then a synchronous Invoke updates
        /// the PTT button, the history panel and the images on the UI thread, so a setter called
        /// from a worker thread blocks until the UI has applied the change.
        /// </summary>
        public CallPanelStatus CallPanelStatus
        {
            get { return _callPanelStatus; }
            set
            {
                // When an offline master returns to normal, the equipment object is fetched again
                // by GUID and its check flag restored from the stored setting. Later calls then
                // use the object the equipment list holds now.
                if (_callPanelStatus == CallPanelStatus.CallNot && value == CallPanelStatus.CallNormal)
                {
                    _pEquipment = EquipmentList.GetIntance.GetEquipment(_pEquipment.GetEquipmentGUID()) as IDMRMaster;
                    MasterPTTSetting setting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(_pEquipment.GetEquipmentGUID());
                    if (setting != null)
                    {
                        _pEquipment.IsCheckCallPanel = setting.IsChecked;
                    }
                }
                _callPanelStatus = value;
                this.Invoke((Action)(() =>
                {
                    _ucPTTButton.CallPanelStatus = value;
                    _ucCallShowPanel.CallPanelStatus = value;
                    this.ChangeCallPanelStatus(value);

                }));
            }
        }
        /// <summary>
        /// Sets the flag and repaints the box only. Callers must also update the equipment, the PTT
        /// button and the stored setting, as the constructor does.
        /// </summary>
        public bool IsCheckCallPanel
        {
            get { return _IsCheckCallPanel; }
            set
            {
                _IsCheckCallPanel = value;
                if (_IsCheckCallPanel)
                {
                    _imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    _imageCheck = Resource.checkbox3;
                }
                this.Invalidate(_rectCheck);
            }
        }

        public bool OriginalMuteState
        {
            get { return _OriginalMuteState; }
            set { _OriginalMuteState = value; }
        }
        public bool MuteButtonClicked
        {
            get { return _MuteButtonClicked; }
            set { _MuteButtonClicked = value; }
        }

        /// <summary>
        /// Exposes the master. EquipmentGUID reads the GUID on every call, so it follows any
        /// replacement made in CallPanelStatus.
        /// </summary>
        public IDMRMaster MasterEquipment
        {
            get { return _pEquipment; }
        }
        public string EquipmentGUID
        {
            get { return _pEquipment.GetEquipmentGUID(); }
        }

        #endregion 属性


        #region 呼叫处理
        //PTT按钮主动呼叫事件
        private void _ucPTTButton_OnCallOut(bool bCallOut)
        {
            // Pressing starts a call to the current target unless the last report denies the
            // caller or the target is a disabled private radio; with no report, the authority
            // check is skipped. Releasing sends a cancel, limited to one per 500 ms.
            if (bCallOut)
            {
                if (_callStatusReport != null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                {
                    _pBusinessCenter.GetWriteLogFileContent(className + "_ucPTTButton_OnCallOut", (int)MsgLogChannel.MsgLogFive, "user has no permission to call");
                    return;
                }

                if (_callSendType == BusinessCenter.CallType.CallTypeRadio)
                {
                    bool bOffLine = IsRadioOffLine(_callSendID);
                    if (bOffLine)
                    {
                        return;
                    }
                }
                SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
            }
            else
            {
                if (_cancelDateTime.AddMilliseconds(500) < DateTime.Now)
                {
                    CancelCallRequest();
                    _cancelDateTime = DateTime.Now;
                }
            }
        }

        //enterprisecallhistory
        private void _ucCallShowPanel_OnMouseClickCallRecord(CallRecord callRecord)
        {
            // Redials a history entry, only from an idle panel. Authority is checked by the
            // entry's ID, and a disabled radio blocks the call. The entry becomes the drawn target
            // but not the stored choice, so after the call the panel returns to the stored target.
            if (_callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
            {
                if (!DispatchHelper.HasCallerAuthority(callRecord.CallID.ToString()))
                {
                    _pBusinessCenter.GetWriteLogFileContent(className + "_ucCallShowPanel_OnMouseClickCallRecord", (int)MsgLogChannel.MsgLogFive, "user has no permission to call");
                    return;
                }

                if (callRecord.CallType == BusinessCenter.CallType.CallTypeRadio)
                {
                    bool bOffLine = IsRadioOffLine(callRecord.CallID);
                    if (bOffLine)
                    {
                        return;
                    }
                }
                SetDrawCallName(callRecord.CallType, callRecord.CallID, callRecord.ShowName);

                // The field is set before the request so the panel counts as busy at once. The
                // property set afterwards pushes CallOut to the children and images.
                _callPanelStatus = CallPanelStatus.CallOut;
                SendCallResquest(callRecord.CallType, SessionID, callRecord.CallID.ToString());

                _ucPTTButton.CallPanelStatus = _callPanelStatus;
                CallPanelStatus = CallPanelStatus.CallOut;

                Invalidate();
            }
        }

        /// <summary>
        /// A radio counts as offline when its Disable status is non-zero. An unknown radio ID or
        /// any exception returns false, so the call is attempted anyway.
        /// </summary>
        private bool IsRadioOffLine(int radioID)
        {
            try
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                if (radio != null)
                {
                    bool result = radio.GetStatus("Disable") == 0 ? false : true;
                    return result;
                }
                return false;
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IsRadioOffLine", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
                return false;
            }
        }

        //发送呼叫请求
        public void SendCallResquest(BusinessCenter.CallType callType, uint sessionID, string receiverID)
        {
            try
            {
                // Starts a call. The panel turns CallOut before the request goes out; then the
                // VOIP send resource is reserved, the request is sent, and the panel shows the
                // caller's own portrait and the target. An exception after the state change is
                // logged and leaves the panel in CallOut.
                _callMasterTip = string.Empty;
                CallPanelStatus = CallPanelStatus.CallOut;
                
                SendCallRequestBusinessData requestData = new SendCallRequestBusinessData();

                // An existing GUID is reused, which keeps a hang-time session on the same GUID.
                // Only an empty one gets a fresh GUID, which is stored in CmdGUID for the later
                // cancel and release.
                string cmdGuid = CmdGUID;
                if (string.IsNullOrEmpty(cmdGuid))
                {
                    cmdGuid = GlobalCommandName.GUID;
                    CmdGUID = cmdGuid;
                    Console.WriteLine("判断为空，重新赋值 SendCallResquest GUID:----" + cmdGuid);
                }
                int codeType = 0;
                int keyType = 0;
                int keyID = 0;

                //获取加密信息
                IDMRDigitMaster pRepeater = _pEquipment as IDMRDigitMaster;
                // Encryption and codec values are read only for a repeater master with RTP enabled.
                // In every other case, zeros are sent.
                if (pRepeater != null && _pEquipment.MasterType == MasterType.RepeaterMaster && pRepeater.RTPEnable)
                {
                    int channelID = _pEquipment.CurrentChannelID;
                    int zoneID = _pEquipment.CurrentZoneID;
                    IChannel channel = pRepeater.GetCurrentChannel(zoneID, channelID);
                    if (channel != null)
                    {
                        keyID = channel.GetEncryptID();
                        keyType = channel.GetEncryptType();
                        codeType = channel.GetCodeType();
                    }
                }

                //通知语音通讯库做发送准备，获取srcport，当srcport==0时，表示麦克风不可用
                int srcPort = VOIPClientLib.VOIP_GetSendResource(cmdGuid, codeType, keyType, keyID);
                // A zero port is only logged; the request is still sent, carrying port 0.
                if (srcPort == 0)
                {
                    _pBusinessCenter.GetWriteLogFileContent(className, (int)MsgLogChannel.MsgLogOne, string.Format("Error:Have no mic"));
                }

                requestData.SetCommandGUID(cmdGuid);
                requestData.SetCommandName("Send Call Request");
                // The flag becomes "1" only when the last report was hang time, which marks a
                // press made during hang time.
                string hangTimeFlag = "0";
                if (_callStatusReport != null)
                {
                    if (_callStatusReport.CallStatus == (int)DMRCallStatus.CallStatusHangTime)
                    {
                        hangTimeFlag = "1";
                    }
                }
                // The request carries the logged-in user name as sender ID and the display name as
                // alias. It also carries the given session and receiver, a source address of 0,
                // and the codec and encryption values read above.
                CallStatusParam callStatusParam = new CallStatusParam();
                callStatusParam.SessionID = sessionID;
                callStatusParam.CallType = callType;
                callStatusParam.CallKind = CallKind.CallKindNormal;
                callStatusParam.MasterGUID = _pEquipment.GetEquipmentGUID();
                callStatusParam.SendID = AppConfig.GetInstance.UserName;
                callStatusParam.SendAlias = AppConfig.GetInstance.DisplayName;
                callStatusParam.HangTimeFlag = hangTimeFlag;
                callStatusParam.ReceiverID = receiverID;
                callStatusParam.SrcIpAddress = 0;
                // The port from the VOIP library is narrowed to 16 bits for the RTP field.
                callStatusParam.SrcRTPPort = (ushort)srcPort;
                callStatusParam.CodecType = codeType;
                callStatusParam.EncryptType = keyType;
                callStatusParam.EncryptKeyID = keyID;

                requestData.CallStatusParam = callStatusParam;

                _pBusinessCenter.SendBusinessData(requestData);

                // The master is marked busy as soon as the request is sent; replies and reports
                // clear it again.
                _pEquipment.IsBusy = true;
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)MsgLogChannel.MsgLogTwo, string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3} ; MicName:{4}",
                     callType.ToString(), receiverID, AppConfig.GetInstance.ServerIP, AppConfig.GetInstance.ServerRTPPort.ToString(), AppConfig.GetInstance.MicCardName));

                // Shows the dispatcher's own portrait: a local file if one is available, otherwise
                // a default while a download is requested.
                string userPictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                GetShowPicture(userPictureGuid);

                // A call to the all-call number is labelled with the literal text All Call instead
                // of the stored alias.
                if (receiverID == GlobalDispatch.GetInstance.AllCallNumber.ToString())
                {
                    _callSendAlias = "All Call";
                }
                // The info panel shows Combined calls as group calls. Its callee slot gets the
                // dispatcher's name, and its caller slot gets the target with its ID, for example
                // "Team A(1201)".
                _ucCallInfoPanel.CallTypeInfo = callType == CallType.CallTypeCombined ? CallType.CallTypeGroup : callType;
                _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
                _ucCallInfoPanel.CallerName = string.Format("{0}({1})", _callSendAlias, _callSendID);
                _ucCallInfoPanel.Invalidate();

                _callMasterTip = CallPanel_Tip0;
                Invalidate(_callMasterTipRect);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }



        /// <summary>
        /// Shows a portrait by GUID. GetPicturePath turns the GUID into a path and returns whether
        /// one is available. If so, the image is loaded from disk; otherwise a download request is
        /// sent and the generic default image is shown.
        /// </summary>
        private void GetShowPicture(string pictureGuid)
        {
            try
            {
                string sPath = pictureGuid;
                bool hasPic = GlobalDispatch.GetInstance.GetPicturePath(ref sPath);
                if (hasPic)
                {
                    _imagePeople = Image.FromFile(sPath);
                }
                else
                {
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData);

                    _imagePeople = Resource.DefautImage;
                }
                Invalidate(_rectPeople);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetShowPicture", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        #endregion


        #region //应答响应

        /// <summary>
        /// Handles the server's reply to a call request, but only failures; a result of 0 does
        /// nothing here. On failure, the send resource is released, the session cleared and the
        /// panel returned to normal unless offline. The records are dropped, the error sound plays
        /// and Tip3 shows for three seconds.
        /// </summary>
        public void SendCallResponse(string cmdGUID, int result, uint sessionID, ushort rtpPort, uint rtpIP) //发送端的发送请求响应
        {
            Console.WriteLine("应答回复");
            try
            {
                if (result != 0)
                {
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                    SessionID = 0;
                    CmdGUID = string.Empty;
                    _bInitSendSuccess = false;

                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        CallPanelStatus = CallPanelStatus.CallNormal;
                    }

                    _CallTimeRecord = null;
                    _CallEquipmentRecord = null;
                    _pEquipment.IsBusy = false;

                    //没有麦克风资源之声音提示
                    this._imagePeople = _defautImage;
                    _callMasterTip = CallPanel_Tip3;
                    this.SendPlayCallErrorMusic();

                    Invoke((Action)(() =>
                    {
                        Invalidate(_rectPeople);
                        Invalidate(_callMasterTipRect);
                    }));

                    // Timer state 3 after 3 seconds: OnOverTime then clears the tip if it is still
                    // an error text.
                    this.StartOverTime(3, 3);

                    return;
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResponse", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the reply to a cancel. On success (0), both history entries are added, with the
        /// duration entry labelled by start time and length. They are then cleared, the master
        /// freed, the session zeroed and the send resource released. On failure, a panel that is
        /// not offline is forced back to CallOut and marked busy. Success does not change the panel
        /// state here.
        /// </summary>
        public void CancelCallResponse(int result, uint sessionID, string lpGuid)  //发送端的取消请求响应
        {
            try
            {
                if (result == 0)
                {
                    _bInitSendSuccess = false;
                    if (_CallEquipmentRecord != null)
                    {
                        Invoke((Action)(() =>
                        {
                            _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord);
                            _ucCallShowPanel.Invalidate();
                        }));
                    }
                    if (_CallTimeRecord != null)
                    {
                        DateTime start = _CallTimeRecord.StartTime;
                        DateTime wind = DateTime.Now;
                        TimeSpan ts = wind - start;
                        // Duration label: a call started at 14:03:05 and cancelled 12.7 seconds
                        // later becomes "14:03:05 (12s)", since the cast drops the fraction.
                        _CallTimeRecord.ShowName = string.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)ts.TotalSeconds);
                        _CallTimeRecord.IsCall = false;
                        Invoke((Action)(() =>
                        {
                            _ucCallShowPanel.AppendCallRecord(_CallTimeRecord);
                            _ucCallShowPanel.Invalidate();
                        }));
                    }


                    _CallTimeRecord = null;
                    _CallEquipmentRecord = null;
                    _pEquipment.IsBusy = false;

                    SessionID = 0;
                    VOIPClientLib.VOIP_ReleaseSendResource(lpGuid);
                }
                else
                {
                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        CallPanelStatus = CallPanelStatus.CallOut;
                        _pEquipment.IsBusy = true;
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallResponse", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }


        //发送取消命令
        //MasterButtonDown, MasterMuteButtonDown,MasterButtonUp等操作处理以及 退出和PTT状态改变等状态，发送Cancel命令
        //CancelCallResponse()处理
        public void CancelCallRequest()  //发送端的取消请求
        {
            // Sends the cancel with the current GUID and session, and releases the VOIP send
            // resource straight away without waiting for CancelCallResponse. CancelCallResponse
            // also releases by the GUID it receives.
            try
            {
                Console.WriteLine("呼叫取消");
                CancelCallRequestBusinessData cancelRequest = new CancelCallRequestBusinessData();
                cancelRequest.SetCommandGUID(CmdGUID);
                Console.WriteLine("CancelCallRequest GUID:----" + CmdGUID);
                cancelRequest.SetCommandName("Cancel Call Request");
                cancelRequest.SessionID = SessionID;
                cancelRequest.masterGUID = _pEquipment.GetEquipmentGUID();
                _pBusinessCenter.SendBusinessData(cancelRequest);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)MsgLogChannel.MsgLogFive, "Cancel Call Request");

                VOIPClientLib.VOIP_ReleaseSendResource(CmdGUID);
            }
            catch (global::System.Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallRequest", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks the server to switch the master's channel, with a new command GUID each time.
        /// Nothing local changes here; OnSwitchChannel handles the outcome.
        /// </summary>
        public void SwitchChannel(int zoneID, int channelID)  //发送端的切换通道请求
        {
            SwitchChannelBusinessData switchChannelBusinessData = new SwitchChannelBusinessData();
            switchChannelBusinessData.SetCommandGUID(GlobalCommandName.GUID);
            switchChannelBusinessData.SetCommandName("Switch Channel");
            switchChannelBusinessData.MasterGUID = _pEquipment.GetEquipmentGUID();
            switchChannelBusinessData.ZoneID = zoneID;
            switchChannelBusinessData.ChannelID = channelID;
            _pBusinessCenter.SendBusinessData(switchChannelBusinessData);
            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)MsgLogChannel.MsgLogFour, string.Format("SwitchChannel:   ZoneID:{0}  ChannelID:{1}", zoneID, channelID));
        }

        /// <summary>
        /// Handles the switch result, and the spinner stops in every case. A non-ACK reply reloads
        /// the channel, zone, mode and alias from the equipment list when the master is found
        /// there; an ACK keeps the values chosen locally. In both cases the target is reset and
        /// SetInitGroupID picks the default for the new channel.
        /// </summary>
        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, MasterType masterMode, bool isACK) //发送端的切换通道响应
        {
            try
            {
                if (_timeChannelRefresh != null)
                {
                    _bChannelRefresh = false;
                    _timeChannelRefresh.Dispose();
                    _timeChannelRefresh = null;
                }
                if (!isACK)
                {
                    IDMRDigitMaster digitalMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                    if (digitalMaster != null)
                    {
                        _CurrentChannelID = digitalMaster.CurrentChannelID;
                        _CurrentZoneID = digitalMaster.CurrentZoneID;
                        _CurrentMasterType = masterMode;
                        _CurrentChannelAlias = digitalMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                        SetChannelImage(0);
                    }
                }

                //初始化群组信息
                _choosedCallType = BusinessCenter.CallType.CallTypeAll;
                _choosedRadioGuid = string.Empty;
                _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                this.SetDrawCallName(BusinessCenter.CallType.CallTypeAll, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);
                // With default arguments, SetInitGroupID takes its fallback path: All Call if the
                // master's groups contain it, otherwise the first existing group. It also stores
                // the result.
                this.SetInitGroupID(_pEquipment as IDMRDigitMaster);

                Invoke((Action)(() =>
                {
                    Invalidate();
                }));
            }
            catch (global::System.Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSwitchChannel", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        //主呼叫面板CallStatusReport处理
        public void CallStatusReport(ICallStatusParam callRecordReport)  //发送端的呼叫状态请求
        {
            // Entry point for status reports about this panel's own calls. The report and its
            // source address are kept, then the status picks the handler. Error and unknown
            // statuses both end the call; an error also plays a sound and shows a three-second
            // tip. Afterwards any open picker is closed on the UI thread and the panel repainted.
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)MsgLogChannel.MsgLogFive, "Begin");
                _callMasterTip = string.Empty;
                _callStatusReport = callRecordReport;
                _SrcIpAddress = callRecordReport.SrcIpAddress;
                _SrcRTPPort = callRecordReport.SrcRTPPort;

                switch (callRecordReport.CallStatus)
                {
                    case (int)DMRCallStatus.CallStatusReceive:
                        Console.WriteLine("接收语音" + callRecordReport.cmdGUID);
                        CallReport_Receive(callRecordReport);
                        break;
                    case (int)DMRCallStatus.CallStatusSend:
                        Console.WriteLine("发射语音" + callRecordReport.cmdGUID);
                        CallReport_Send(callRecordReport);
                        break;
                    case (int)DMRCallStatus.CallStatusHangTime:
                        Console.WriteLine("挂起" + callRecordReport.cmdGUID);
                        CallReport_HangTime(callRecordReport);
                        break;
                    case (int)DMRCallStatus.CallStatusStop:
                        Console.WriteLine("结束" + callRecordReport.cmdGUID);
                        CallReport_Stop();
                        break;
                    // The stop handler clears the tip, so the error text has to be set after it.
                    case (int)DMRCallStatus.CallStatusError:
                        {
                            this.SendPlayCallErrorMusic();
                            //错误提示显示3s后自动清除
                            this.CallReport_Stop();
                            _callMasterTip = CallPanel_Tip2;
                            Invoke((Action)(() =>
                            {
                                Invalidate(_callMasterTipRect);
                            }));

                            this.StartOverTime(3, 3);
                        }
                        break;
                    default:
                        _callMasterTip = string.Empty;
                        CallReport_Stop();
                        break;
                }
                // After every report, an open picker is closed on the UI thread before the
                // repaint.
                Invoke((Action)(() =>
                {
                    if (_ucChooseInfo != null)
                    {
                        _ucChooseInfo.Close();
                        _ucChooseInfo.Dispose();
                        _ucChooseInfo = null;
                    }
                    Invalidate();
                }));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)MsgLogChannel.MsgLogFive, "End");
            }
            catch (global::System.Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }


        //没有麦克风资源之声音提示
        private void SendPlayCallErrorMusic()
        {
            // The error-sound command goes to ProcessBusinessData, not to SendBusinessData, which
            // the server requests use.
            BusinessData playMusic= new BusinessData();
            playMusic.SetCommandGUID(GlobalCommandName.GUID);
            playMusic.SetCommandName("PlayCallErrorMusic");

            _pBusinessCenter.ProcessBusinessData(playMusic);
        }

        //发送端发送状态
        private void CallReport_Send(ICallStatusParam callRecordReport)
        {
            // This dispatcher's voice is on air. The session and report are stored, the panel goes
            // CallOut, and the target comes from the report. ReceiverID must be numeric: int.Parse
            // throws otherwise, the rest of this method is skipped, and the exception ends in
            // CallStatusReport's handler.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Send", (int)MsgLogChannel.MsgLogFive, "Begin CmdGUID= " + CmdGUID);
            _callStatusReport = callRecordReport;
            SessionID = callRecordReport.SessionID;
            CallPanelStatus = CallPanelStatus.CallOut;
            this.SetDrawCallName(callRecordReport.CallType, int.Parse(callRecordReport.ReceiverID), callRecordReport.ReceiverAlias);

            this.Invoke((Action)(() =>
            {
                this.Invalidate(_rectMic);
            }));

            string sendID = callRecordReport.SendID;
            string pictureID = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(sendID);
            if (!string.IsNullOrEmpty(pictureID))
            {
                GetShowPicture(pictureID);
            }

            // The entries are created only once per call, so repeated Send reports keep the first
            // start time. The party entry names this dispatcher and is typed as Sip with the
            // current target ID.
            if (_CallTimeRecord == null)
            {
                _CallTimeRecord = new CallRecord();
                _CallTimeRecord.StartTime = DateTime.Now;
                _CallTimeRecord.IsCall = false;
            }
            if (_CallEquipmentRecord == null)
            {
                _CallEquipmentRecord = new CallRecord(AppConfig.GetInstance.DisplayName, false);
                _CallEquipmentRecord.CallStatus = CallPanelStatus;
                _CallEquipmentRecord.CallID = _callSendID;
                _CallEquipmentRecord.CallType = BusinessCenter.CallType.CallTypeSip;
                _CallEquipmentRecord.CallKind = _CallKind;
            }
            _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType;
            _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
            _ucCallInfoPanel.CallerName = string.Format("{0}({1})", callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
            _ucCallInfoPanel.Invalidate();

            _callMasterTip = CallPanel_Tip7;
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Send", (int)MsgLogChannel.MsgLogFive, "End");
        }
        //发送端收到
        private void CallReport_Receive(ICallStatusParam callRecordReport)
        {
            // Someone else is talking. The state becomes CallIn, or CallEmergency for a Combined
            // call, with the session and GUID taken from the report. The sender's portrait is
            // looked up by radio ID, the history entries are created once, and the master is
            // marked busy.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Receive", (int)MsgLogChannel.MsgLogFive, "Begin CmdGUID= " + CmdGUID);
            _callStatusReport = callRecordReport;
            CallPanelStatus = CallPanelStatus.CallIn;
            SessionID = callRecordReport.SessionID;
            CmdGUID = callRecordReport.cmdGUID;

            if (callRecordReport.CallType == BusinessCenter.CallType.CallTypeCombined)
            {
                CallPanelStatus = CallPanelStatus.CallEmergency;
            }
            this.SetDrawCallName(callRecordReport);

            int nSendID = 0;
            // A non-numeric SendID parses as 0, so the portrait lookup finds a radio only if one
            // has ID 0.
            int.TryParse(callRecordReport.SendID, out nSendID);
            IDMRRadio sendRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(nSendID);
            if (sendRadio != null)
            {
                string pictureID = sendRadio.GetImageGUID();
                GetShowPicture(pictureID);
            }

            if (_CallTimeRecord == null)
            {
                _CallTimeRecord = new CallRecord();
                _CallTimeRecord.StartTime = DateTime.Now;
                _CallTimeRecord.IsCall = false;
            }
            if (_CallEquipmentRecord == null)
            {
                _CallEquipmentRecord = new CallRecord(callRecordReport.SendAlias, true);
                _CallEquipmentRecord.CallStatus = CallPanelStatus;
                // The ID parsed for the lookup above is reused, so a non-numeric SendID gives 0.
                _CallEquipmentRecord.CallID = nSendID;
                _CallEquipmentRecord.CallType = BusinessCenter.CallType.CallTypeRadio;
                _CallEquipmentRecord.CallKind = _CallKind;
            }
            _pEquipment.IsBusy = true;

            _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType == BusinessCenter.CallType.CallTypeCombined ? CallType.CallTypeGroup : callRecordReport.CallType;
            _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callRecordReport.SendAlias, callRecordReport.SendID);
            // The caller slot shows the dispatcher name for private calls aimed at a master, and
            // for types other than All, Group, Combined and Radio. Any other call shows the
            // receiver with its ID, so a private call from one radio to another shows that other
            // radio.
            if (callRecordReport.CallType != CallType.CallTypeAll && callRecordReport.CallType != CallType.CallTypeGroup && callRecordReport.CallType != CallType.CallTypeCombined
                && (callRecordReport.CallType != CallType.CallTypeRadio || DispatchHelper.IsMaster(callRecordReport.ReceiverID)))
            {
                _ucCallInfoPanel.CallerName = _callNameDispatcher;
            }
            else
            {
                _ucCallInfoPanel.CallerName = string.Format("{0}({1})", callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
            }
            _ucCallInfoPanel.Invalidate();

            _callMasterTip = CallPanel_Tip7;
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Receive", (int)MsgLogChannel.MsgLogFive, "End");
        }

        private void CallReport_HangTime(ICallStatusParam callRecordReport)
        {
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_HangTime", (int)MsgLogChannel.MsgLogFive, "Begin CmdGUID= " + CmdGUID);
            _callStatusReport = callRecordReport;
            // Hang time closes out the history entries first, then frees the master while keeping
            // the session and GUID from the report. Because SessionID is set before the state,
            // ChangeCallPanelStatus sees a live session and keeps the boxes locked, and a later
            // SendCallResquest reuses the GUID.
            AddCallRecord();//用这个通知保存记录

            _pEquipment.IsBusy = false;
            SessionID = callRecordReport.SessionID;
            CmdGUID = callRecordReport.cmdGUID;

            this.CallPanelStatus = CallPanelStatus.CallNormal;
            _callMasterTip = CallPanel_Tip1;
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_HangTime", (int)MsgLogChannel.MsgLogFive, "End");
        }
        /// <summary>
        /// 添加呼叫记录
        /// </summary>
        private void AddCallRecord()
        {
            // Appends the party entry and then the duration entry to the history panel. Invoke is
            // synchronous, so the closures have used the entries before the fields are set to
            // null; an asynchronous call here would read null.
            try
            {
                if (_CallEquipmentRecord != null)
                {
                    Invoke((Action)(() =>
                    {
                        _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord);
                    }));
                    _CallEquipmentRecord = null;
                }
                if (_CallTimeRecord != null)
                {
                    DateTime start = _CallTimeRecord.StartTime;
                    DateTime wind = DateTime.Now;
                    TimeSpan ts = wind - start;
                    _CallTimeRecord.ShowName = string.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)ts.TotalSeconds);
                    _CallTimeRecord.IsCall = false;
                    Invoke((Action)(() =>
                    {
                        _ucCallShowPanel.AppendCallRecord(_CallTimeRecord);
                    }));
                    _CallTimeRecord = null;
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "AddCallRecord", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        //处理语音停止信号
        private void CallReport_Stop()
        {
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Stop", (int)MsgLogChannel.MsgLogFive, "Begin CmdGUID= " + CmdGUID);
            // SessionID is zeroed before the state change, so ChangeCallPanelStatus takes the idle
            // branch and unlocks the boxes. The history is written before the GUID is cleared.
            SessionID = 0;
            AddCallRecord();
            CmdGUID = string.Empty;
            Console.WriteLine("CallReport_Stop赋值空" + CmdGUID);
            // The drawn target reverts to the stored choice.
            this.SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);

            this.CallPanelStatus = CallPanelStatus.CallNormal;
            _pEquipment.IsBusy = false;

            _imagePeople = _defautImage;

            _callMasterTip = string.Empty;
            _callStatusReport = null;

            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Stop", (int)MsgLogChannel.MsgLogFive, "End");
        }
        //处理监听状态
        public void CallStatusMonitor(ICallStatusParam callRecordReport)
        {
            // Handles reports about a call this panel only monitors. The info panel is filled
            // first, then the status sets the state. For Receive, Send and HangTime the PTT button
            // is set to CallIn after the property has set it, so the button ends in CallIn for
            // those. Monitoring creates no history entries. Stop and unknown statuses go to
            // CallStatusMonitorStop.
            try
            {
                _imagePeople = _defautImage;
                _callMasterTip = string.Empty;
                _callStatusReport = callRecordReport;
                _SrcIpAddress = callRecordReport.SrcIpAddress;
                _SrcRTPPort = callRecordReport.SrcRTPPort;

                CmdGUID = callRecordReport.cmdGUID;
                _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType;
                _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callRecordReport.SendAlias, callRecordReport.SendID);
                // Caller slot: the dispatcher name for every type except All, Group and Combined,
                // which show the receiver.
                if (callRecordReport.CallType != CallType.CallTypeAll && callRecordReport.CallType != CallType.CallTypeGroup && callRecordReport.CallType != CallType.CallTypeCombined)
                {
                    _ucCallInfoPanel.CallerName = _callNameDispatcher;
                }
                else
                {
                    _ucCallInfoPanel.CallerName = string.Format("{0}({1})", callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
                }

                switch (callRecordReport.CallStatus)
                {
                    case (int)DMRCallStatus.CallStatusReceive:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Receive", (int)MsgLogChannel.MsgLogFive, "Begin ");
                        this.SetDrawCallName(callRecordReport);
                        this.CallPanelStatus = CallPanelStatus.CallIn;
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Receive", (int)MsgLogChannel.MsgLogFive, "End");
                        break;
                    case (int)DMRCallStatus.CallStatusSend:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Send", (int)MsgLogChannel.MsgLogFive, "Begin ");
                        this.SetDrawCallName(callRecordReport);
                        this.CallPanelStatus = CallPanelStatus.CallOut;
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;
                        // A monitored Send of any type except All and Group shows the sender and
                        // receiver in the info panel and uses the receiver as the drawn target
                        // name.
                        if (callRecordReport.CallType != CallType.CallTypeAll && callRecordReport.CallType != CallType.CallTypeGroup)
                        {
                            _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callRecordReport.SendAlias, callRecordReport.SendID);
                            _ucCallInfoPanel.CallerName = string.Format("{0}({1})", callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
                            _callSendAlias = callRecordReport.ReceiverAlias;
                        }
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Send", (int)MsgLogChannel.MsgLogFive, "End ");
                        break;
                    case (int)DMRCallStatus.CallStatusHangTime:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_hangtime", (int)MsgLogChannel.MsgLogFive, "Begin ");
                        this.CallPanelStatus = CallPanelStatus.CallNormal;
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;
                        _callMasterTip = CallPanel_Tip1;
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_hangtime", (int)MsgLogChannel.MsgLogFive, "End ");
                        break;
                    case (int)DMRCallStatus.CallStatusStop:
                        this.CallStatusMonitorStop();
                        break;
                    default:
                        this.CallStatusMonitorStop();
                        break;
                }
                _ucCallInfoPanel.Invalidate();
                Invoke((Action)(() =>
                {
                    if (_ucChooseInfo != null)
                    {
                        _ucChooseInfo.Close();
                        _ucChooseInfo.Dispose();
                        _ucChooseInfo = null;
                    }
                    Invalidate();
                }));
            }
            catch (global::System.Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        //处理监听状态
        private void CallStatusMonitorStop()
        {
            // Returns a monitoring panel to idle: the session and GUID are cleared, the stored
            // target restored and the master freed. Unlike CallReport_Stop, it adds no history and
            // leaves the portrait as it is.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitorStop", (int)MsgLogChannel.MsgLogFive, "Begin ");
            SessionID = 0;
            CmdGUID = string.Empty;
            this.CallPanelStatus = CallPanelStatus.CallNormal;
            this.SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);

            _pEquipment.IsBusy = false;
            _callMasterTip = string.Empty;
            _callStatusReport = null;
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitorStop", (int)MsgLogChannel.MsgLogFive, "End ");
        }

        /// <summary>
        /// Starts a one-shot timer. Seconds are converted to milliseconds, and a period of -1 means
        /// no repeat, so 3 gives a single tick after 3000 ms. Any earlier timer is disposed first.
        /// </summary>
        private void StartOverTime(int timeInterval, object state)//开启超时处理
        {
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            _timeOut = new System.Threading.Timer(_timerDelegate, state, timeInterval * 1000, -1);
        }

        /// <summary>
        /// Runs on a timer thread, with the state parsed as an integer command. States 0 and 1
        /// reset the panel after a request timed out, and 1 also clears the session. State 3 clears
        /// the tip only if it is still an error text, so a newer tip is not wiped.
        /// </summary>
        private void OnOverTime(object state)
        {
            try
            {
                // A state that is not an integer throws and is logged; an unknown number does
                // nothing.
                int nCommand = int.Parse(state.ToString());
                switch (nCommand)
                {
                    case 0:
                        CmdGUID = string.Empty;
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            CallPanelStatus = CallPanelStatus.CallNormal;
                        }
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)MsgLogChannel.MsgLogThree, string.Format("Send Call Request is overtime"));
                        break;
                    case 1:
                        CmdGUID = string.Empty;
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            CallPanelStatus = CallPanelStatus.CallNormal;
                        }
                        SessionID = 0;
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)MsgLogChannel.MsgLogThree, string.Format("Cancel Call Request is overtime"));
                        break;
                    case 3:
                        {
                            if (CallPanel_Tip2.Equals(_callMasterTip) || CallPanel_Tip3.Equals(_callMasterTip))
                            {
                                _callMasterTip = string.Empty;
                            }
                            Invoke((Action)(() =>
                            {
                                Invalidate(_callMasterTipRect);
                            }));
                        }
                        break;
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnOverTime", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Stops and forgets any pending one-shot timer. With none running, it only sets the field
        /// to null.
        /// </summary>
        private void StopOverTime()
        {
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            _timeOut = null;
        }

        #endregion 响应


        #region ICallSession 成员
        /// <summary>
        /// Stores the request's parameters as the last report and accepts the request.
        /// </summary>
        public bool OnSendCallRequest(ICallStatusParam callSendRequest)
        {
            _callStatusReport = callSendRequest;
            return true;
        }
        //发射端收到无权限通知
        public void OnCancelCallRequest()
        {
            CancelCallRequest();
        }
        /// <summary>
        /// 更新数字群组信息
        /// </summary>
        /// <param name="radioGuid"></param>
        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {
            try
            {
                // Runs only when the changed radio is the stored private target. For updates and
                // deletions alike, SetInitGroupID's fallback then recomputes the target. A null
                // GUID throws and is logged.
                if (radioGuid.Equals(_choosedRadioGuid))
                {
                    this.SetInitGroupID(_pEquipment as IDMRDigitMaster);
                    Invoke((Action)(() =>
                    {
                        this.Invalidate();
                    }));
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateRadioInfo", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        //当主机切换通道时更新通道信息和默认组信息
        public void UpdateMasterInfo(string equipmentGuid)
        {
            // Refreshes the panel after the master changed channel. The channel, zone, mode, alias
            // and display name are reloaded, and analog modes fall back to All Call. For digital
            // modes, the stored target is kept while the master's group list contains it or the
            // list is empty. Whenever the master is found, the target is stored again.
            try
            {
                IDMRDigitMaster digitalMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(equipmentGuid) as IDMRDigitMaster;
                if (digitalMaster != null)
                {
                    _CurrentChannelID = digitalMaster.CurrentChannelID;
                    _CurrentZoneID = digitalMaster.CurrentZoneID;
                    _CurrentMasterType = digitalMaster.Mode;
                    _CurrentChannelAlias = digitalMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                    SetChannelImage(0);
                    string equipmentName = digitalMaster.GetEquipmentName();
                    if (digitalMaster.MasterType == MasterType.RepeaterMaster)
                    {
                        IDMRDigitMaster pMaster = digitalMaster;
                        string repeaterAlias = pMaster.RepeaterAlias;
                        equipmentName = string.Format("{0}_{1}", repeaterAlias, equipmentName);
                    }
                    Font fontSp = AppConfig.GetInstance.BigFontBold;
                    _callPanelName = InterceptString(equipmentName, "", fontSp, 270);

                    if (_CurrentMasterType == MasterType.AnalogMaster || _CurrentMasterType == MasterType.RepeaterAnalogMaster)
                    {
                        _choosedCallType = BusinessCenter.CallType.CallTypeAll;
                        _choosedRadioGuid = string.Empty;
                        _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                        _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                        this.SetDrawCallName(BusinessCenter.CallType.CallTypeAll, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);
                    }
                    else
                    {
                        List<int> groupIDs = digitalMaster.GetGroupIDs();
                        // The stored ID is compared with the group IDs whatever its type, so a
                        // private radio target is replaced too. For groups 5 and 9 and a target of
                        // 7, the result is All Call if the list has the all-call number and its
                        // group exists; otherwise group 5 if it exists, else 9.
                        if (groupIDs.Count > 0 && !groupIDs.Contains(_choosedCallID))
                        {
                            //处理默认组为空群组，这里需要判断这个组是否是all call组，如果是设置为all call
                            int allCallNumber = GlobalDispatch.GetInstance.AllCallNumber;
                            IDMRGroup allCallgroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(allCallNumber);
                            if (groupIDs.Contains(allCallNumber) && allCallgroup != null)
                            {
                                //其余全部初始化为AllCall
                                _choosedRadioGuid = string.Empty;
                                _choosedCallType = BusinessCenter.CallType.CallTypeAll;
                                _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                                _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                                this.SetDrawCallName(BusinessCenter.CallType.CallTypeAll, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);
                            }
                            else
                            {
                                foreach (int id in groupIDs)//获取该主机第一个群组作为默认群组
                                {
                                    IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(id);
                                    if (group != null)
                                    {
                                        //其余全部初始化为第一个
                                        _choosedRadioGuid = string.Empty;
                                        _choosedCallType = BusinessCenter.CallType.CallTypeGroup;
                                        _choosedCallID = id;
                                        _choosedCallAlias = group.GetEquipmentName();
                                        this.SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    Invoke((Action)(() =>
                    {
                        this.Invalidate();
                    }));

                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        public void UpdateGroupInfo(int groupID, bool isDelete)
        {
            try
            {
                // Matches on the number alone, regardless of _choosedCallType. A deletion
                // recomputes the target; a change only renames the stored and drawn alias.
                if (groupID == _choosedCallID)
                {
                    if (isDelete)
                    {
                        this.SetInitGroupID(_pEquipment as IDMRDigitMaster);
                    }
                    else
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupID);
                        if (group != null)
                        {
                            _choosedCallAlias = group.GetEquipmentName();
                            _callSendAlias = _choosedCallAlias;
                        }
                    }

                    Invoke((Action)(() =>
                    {
                        this.Invalidate();
                    }));
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateGroupInfo", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        //delete form
        public void DeleteMySelf(bool bCreate)
        {
            // Everything runs on the UI thread. The picker closes and the session is removed from
            // CallSessionList by GUID. With bCreate set, a close event is sent unless the last
            // report is Send, Receive or HangTime; with no report, no event is sent. The panel
            // then disposes itself.
            try
            {
                Invoke((Action)(() =>
                {
                    CloseChooseInfoForm();
                    CallSessionList.GetIntance.RemoveSession(EquipmentGUID);
                    if (bCreate)
                    {
                        if (_callStatusReport != null)
                        {
                            switch (_callStatusReport.CallStatus)
                            {
                                case (int)DMRCallStatus.CallStatusSend:
                                case (int)DMRCallStatus.CallStatusReceive:
                                case (int)DMRCallStatus.CallStatusHangTime:
                                    break;
                                default:
                                    SendCloseCallPanel();
                                    break;
                            }
                        }
                    }
                    this.Dispose();
                }));
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeleteMySelf", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        private void SendCloseCallPanel()
        {
            CloseCallPanelData closePanelData = new CloseCallPanelData();
            closePanelData.SetCommandGUID(GlobalCommandName.GUID);
            closePanelData.SetCommandName("CallPanelCloseEvent");
            closePanelData.masterGuid = this.EquipmentGUID;
            closePanelData.PanelType = CallPanelType.CallPanelMobile;
            closePanelData.CallStatusParam = _callStatusReport;

            // The panel passes itself as the session, together with the last report and the mobile
            // panel type.
            closePanelData.callSession = this;
            _pBusinessCenter.ProcessBusinessData(closePanelData);
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion


        #region 声音处理
        /// <summary>
        /// Stores the new side. The live stream is moved only in Normal, Emergency or Out, with a
        /// report and without mute; CallIn is not included. The stored setting is written unless an
        /// exception occurs first.
        /// </summary>
        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection soundDirection)
        {
            try
            {
                _soundDirection = soundDirection;
                if (this.CallPanelStatus == CallPanelStatus.CallNormal ||
                    this.CallPanelStatus == CallPanelStatus.CallEmergency ||
                    this.CallPanelStatus == CallPanelStatus.CallOut)
                {
                    if (_callStatusReport != null && _bSoundMute == false)
                    {
                        int channel = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                        VOIPClientLib.VOIP_ModifyAcceptVocChannel(_callStatusReport.cmdGUID, channel);
                    }
                }
                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), (int)_soundDirection);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucSoundButton_OnChangeSoundDirection", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        //处理声音通道状态
        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            // Muting removes the accept address in Normal, Emergency or Out when a report exists.
            // Unmuting re-adds it only in Normal or Emergency, and only if DispatchHelper grants
            // receive authority. The address uses the stored source port, the server IP, the
            // configured sound card and the side from _soundDirection. The mute state is stored
            // either way.
            try
            {
                _bSoundMute = bMute;
                if (this.CallPanelStatus == CallPanelStatus.CallNormal ||
                    this.CallPanelStatus == CallPanelStatus.CallEmergency ||
                    this.CallPanelStatus == CallPanelStatus.CallOut)
                {
                    if (_callStatusReport != null)
                    {
                        if (bMute)
                        {
                            VOIPClientLib.VOIP_DeleteAcceptAddress(_callStatusReport.cmdGUID);
                        }
                        else if (this.CallPanelStatus == CallPanelStatus.CallNormal || this.CallPanelStatus == CallPanelStatus.CallEmergency)
                        {
                            if (DispatchHelper.HasBeCalledAuthority(_callStatusReport))
                            {
                                int codeType = 0;
                                int keyType = 0;
                                int keyID = 0;
                                int volume = 0;
                                IDMRDigitMaster pRepeater = _pEquipment as IDMRDigitMaster;
                                // Volume comes only from a repeater master, and codec and
                                // encryption come from it only when RTP is enabled. In other cases
                                // those values are sent as zeros.
                                if (pRepeater != null && pRepeater.MasterType == MasterType.RepeaterMaster)
                                {
                                    IVolume digitVolume = pRepeater.GetVolume();
                                    if (digitVolume != null)
                                    {
                                        volume = digitVolume.GetRecord();
                                    }
                                    if (pRepeater.RTPEnable)
                                    {
                                        int channelID = pRepeater.CurrentChannelID;
                                        int zoneID = pRepeater.CurrentZoneID;
                                        IChannel channel = pRepeater.GetCurrentChannel(zoneID, channelID);
                                        if (channel != null)
                                        {
                                            keyID = channel.GetEncryptID();
                                            keyType = channel.GetEncryptType();
                                            codeType = channel.GetCodeType();
                                        }
                                    }
                                }
                                int channelNumber = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                                VOIPClientLib.VOIP_AddAcceptAddress(_callStatusReport.cmdGUID, _SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, channelNumber, volume, codeType, keyType);
                            }
                        }
                    }
                }
                MasterPTTSettingList.GetInstance.SetMasterPTTSettingMute(_pEquipment.GetEquipmentGUID(), _bSoundMute);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucSoundButton_OnChangeSoundStatus", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 声音方向
        /// </summary>
        public SoundDirection SoundDirection
        {
            get { return _soundDirection; }
            set
            {
                // Applied from outside: the sound button is updated on the UI thread and the side
                // is stored. Unlike the button handler, this does not move the live audio.
                _soundDirection = value;
                try
                {
                    //修改为从主界面设置，处理也需要分段
                    Invoke((Action)(() =>
                    {
                        if (_ucSoundButton != null)
                        {
                            _ucSoundButton.SoundDirection = value;
                        }
                    }));
                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), (int)_soundDirection);
                }
                catch (global::System.Exception ex)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SoundDirection", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
                }
            }
        }
        /// <summary>
        /// Same mapping as the handlers: Left is 1, anything else 2.
        /// </summary>
        public int SoundChannel
        {
            get
            {
                if (_soundDirection == SoundDirection.LeftSound)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }
        public bool IsMute
        {
            get { return _bSoundMute; }
            set
            {
                _bSoundMute = value;
                try
                {
                    // The handler applies the audio change and stores the flag. The button is then
                    // redrawn as muted or ready unless the panel is offline.
                    this._ucSoundButton_OnChangeSoundStatus(_bSoundMute);

                    //修改为从主界面设置，处理也需要分段
                    Invoke((Action)(() =>
                    {
                        if (_ucSoundButton != null && _callPanelStatus != CallPanelStatus.CallNot)
                        {
                            SoundStatus soundStatus = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                            _ucSoundButton.SoundStatus = soundStatus;
                        }
                    }));
                }
                catch (global::System.Exception ex)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IsMute", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
                }
            }
        }

        #endregion 声音处理


        #region 设置处理

        /// <summary>
        /// Reloads the PTT mode flags after the settings file changed and pushes them, with the
        /// current check state, to the PTT button on the UI thread.
        /// </summary>
        public void OnSettingFileEdit()
        {
            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            Invoke((Action)(() =>
            {
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            }));
        }

        /// <summary>
        /// Keyboard PTT; keys that IsAnswerPressKey rejects are ignored. A new call needs
        /// CallNormal with either no report or a hang-time report that is not a monitor. A disabled
        /// radio target or a denied authority blocks it. Press-trigger mode toggles on successive
        /// presses; otherwise the call lasts while the key is held.
        /// </summary>
        public void SetPressKeyBoard(bool bKeyDown, string keyData) //设置短按,长按 PTT方式
        {
            try
            {
                bool bPress = IsAnswerPressKey(keyData);
                if (!bPress)
                {
                    return;
                }

                if (_isPressTrigger)//短按方式 
                {
                    DateTime dt = DateTime.Now;
                    if (bKeyDown)
                    {
                        // Toggle mode, traced: the first press in Normal sends and clears the
                        // flag. The second press arrives in CallOut, so it only sets the flag. Its
                        // release then cancels, at most once per 500 ms.
                        if (_callPanelStatus == CallPanelStatus.CallNormal && (_callStatusReport == null || (_callStatusReport.CallStatus == (int)DMRCallStatus.CallStatusHangTime && !_callStatusReport.IsCallMonitor)))
                        {
                            this._bShortFlag = false;
                            dt = DateTime.Now;
                            if (_callSendType == BusinessCenter.CallType.CallTypeRadio)
                            {
                                bool bOffLine = IsRadioOffLine(_callSendID);
                                if (bOffLine)
                                {
                                    return;
                                }
                            }

                            if (_callStatusReport != null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                            {
                                _pBusinessCenter.GetWriteLogFileContent(className + "SetPressKeyBoard-shotPress", (int)MsgLogChannel.MsgLogFive, "user has no permission to call");
                                return;
                            }

                            SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                        }
                        else
                        {
                            this._bShortFlag = true;
                        }
                    }
                    else
                    {
                        if (((DateTime.Now - dt).TotalMilliseconds) > 1000 && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                        }
                        else
                        {
                            if (this._bShortFlag && _callPanelStatus == CallPanelStatus.CallOut)
                            {
                                if (_cancelDateTime.AddMilliseconds(500) < DateTime.Now)
                                {
                                    CancelCallRequest();
                                    _cancelDateTime = DateTime.Now;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Hold mode: a key-down within one second of the last call start is ignored,
                    // and _bLongPress stops auto-repeated key-downs from sending again. A release
                    // in CallOut clears the latch and cancels.
                    if (bKeyDown)
                    {
                        if (DateTime.Now <= longPressKeyDownTime.AddSeconds(1))
                        {
                            return;
                        }
                        if (_callPanelStatus == CallPanelStatus.CallNormal && (_callStatusReport == null || (_callStatusReport.CallStatus == (int)DMRCallStatus.CallStatusHangTime && !_callStatusReport.IsCallMonitor))
                            && !_bLongPress)
                        {
                            longPressKeyDownTime = DateTime.Now;
                            if (_callSendType == BusinessCenter.CallType.CallTypeRadio)
                            {
                                bool bOffLine = IsRadioOffLine(_callSendID);
                                if (bOffLine)
                                {
                                    return;
                                }
                            }
                            if (_callStatusReport != null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                            {
                                _pBusinessCenter.GetWriteLogFileContent(className + "SetPressKeyBoard-longPress", (int)MsgLogChannel.MsgLogFive, "user has no permission to call");
                                return;
                            }
                            _bLongPress = true;
                            SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                        }
                    }
                    else
                    {
                        if (_callPanelStatus == CallPanelStatus.CallOut)
                        {
                            _bLongPress = false;
                            if (_cancelDateTime.AddMilliseconds(500) < DateTime.Now)
                            {
                                CancelCallRequest();
                                _cancelDateTime = DateTime.Now;
                                // Moving the guard one second back lets a new press count right
                                // after a release.
                                longPressKeyDownTime = DateTime.Now.AddSeconds(-1);
                            }
                        }
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetPressKeyBoard", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// A key answers if it is this master's enabled shortcut, or if it is the global PTT hot
        /// key while that key is enabled and the panel is checked. For example, with the hot key F8
        /// enabled, F8 reaches only checked panels, while a master's own shortcut works whether or
        /// not the panel is checked.
        /// </summary>
        private bool IsAnswerPressKey(string keyData)
        {
            bool isShortCutKey = _pEquipment.IsShortCutKey;
            string shortCutKey = _pEquipment.ShortCutKey;
            bool isPPTHotKey = AppConfig.GetInstance.IsPPTHotKey;
            string pptHotKey = AppConfig.GetInstance.PPTHotkey;
            bool bHotShortcut = isShortCutKey && shortCutKey.Equals(keyData);
            bool bCheckPanel = _pEquipment.IsCheckCallPanel;
            if (isPPTHotKey)
            {
                if (bCheckPanel && pptHotKey.Equals(keyData))
                {
                    return true;
                }
            }
            return bHotShortcut;
        }


        /// <summary>
        /// External PTT acts only on a checked panel with external PTT enabled. Down in Normal
        /// calls the target after the disabled-radio test, but without the hang-time and authority
        /// tests of the keyboard path. Up in CallOut cancels unless the last report is a monitor.
        /// </summary>
        public void SetUserExterPTT(bool bDown)
        {
            if (_IsCheckCallPanel && _isUserExterPTT)
            {
                if (bDown)
                {
                    if (_callPanelStatus == CallPanelStatus.CallNormal)
                    {
                        if (_callSendType == BusinessCenter.CallType.CallTypeRadio)
                        {
                            bool bOffLine = IsRadioOffLine(_callSendID);
                            if (bOffLine)
                            {
                                return;
                            }
                        }
                        SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                    }
                }
                else
                {
                    if (_callPanelStatus == CallPanelStatus.CallOut)
                    {
                        if (_callStatusReport == null || !_callStatusReport.IsCallMonitor)
                        {
                            CancelCallRequest();
                        }
                    }
                }
            }
        }

        #endregion 设置处理


        #region 文本替换
        /// <summary>
        /// Replaces every {0} in logContent with value0. A null logContent throws inside, the
        /// exception is logged and null is returned.
        /// </summary>
        public string ReplaceContent(string value0, string logContent)
        {
            try
            {
                if (logContent.Contains("{0}"))
                {
                    logContent = logContent.Replace("{0}", value0);
                }
                return logContent;
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ReplaceContent", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
                return logContent;
            }
        }
        #endregion 文本替换

        //通道刷新定时器
        private void OnChannelRefresh(object state)
        {
            // Timer-thread tick every 50 ms: it advances the spinner frame and repaints only the
            // channel-type icon.
            CheckOnlineOffset += 1;
            Invalidate(_rectChannelType);
        }

        /// <summary>
        /// Wraps the frame at 12: setting 12 gives 0, so the frames run from 0 to 11.
        /// </summary>
        private int CheckOnlineOffset
        {
            get { return _ChannelImageOffset; }
            set
            {
                if (value >= 12)
                {
                    _ChannelImageOffset = 0;
                }
                else
                {
                    _ChannelImageOffset = value;
                }
            }
        }

        /// <summary>
        /// Seeds the panel with an existing call. It sets the check state from the equipment, then
        /// the report, session and GUID. It then routes the call to the monitor or own-call handler
        /// and refreshes the shortcut on the PTT button. A null parameter is only logged, and true
        /// is returned either way.
        /// </summary>
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusParam", (int)MsgLogChannel.MsgLogFive, "Begin");
            if (pCallStatusParam != null)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusParam", (int)MsgLogChannel.MsgLogOne, "CallStatus =" + pCallStatusParam.CallStatus);
                IsCheckCallPanel = _pEquipment.IsCheckCallPanel;
                _callStatusReport = pCallStatusParam;
                SessionID = pCallStatusParam.SessionID;
                CmdGUID = pCallStatusParam.cmdGUID;
                bool bIsCallMonitor = pCallStatusParam.IsCallMonitor;
                if (bIsCallMonitor)
                {
                    CallStatusMonitor(pCallStatusParam);
                }
                else
                {
                    CallStatusReport(pCallStatusParam);
                }
                _ucPTTButton.SetShortKeyPTT(_pEquipment.IsShortCutKey, _pEquipment.ShortCutKey);
            }
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusParam", (int)MsgLogChannel.MsgLogFive, "End");
            return true;
        }
        public ICallStatusParam GetCallStatusParam
        {
            get { return _callStatusReport; }
        }
        public bool IsMasterCall
        {
            get { return _isMasterCall; }
            set { _isMasterCall = value; }
        }

        public void OnSipCallRequestAck(bool isPTTUp, string result)
        {

        }

        public void SetSipCallRequest(BusinessCenter.ICallStatusParam callRecordStatus)
        {

        }
        /// <summary>
        /// Forces the panel idle without writing history. The session and GUID are cleared first,
        /// the stored target is restored, and then the state is set so the boxes unlock. Both
        /// history entries are discarded.
        /// </summary>
        public void SetCallStatusInit()
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", (int)MsgLogChannel.MsgLogFive, "Begin");
                if (_callStatusReport != null)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", (int)MsgLogChannel.MsgLogFive, "CallStatus=" + _callStatusReport.CallStatus);
                }
                SessionID = 0;
                CmdGUID = string.Empty;
                this.SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
                CallPanelStatus = CallPanelStatus.CallNormal;
                _pEquipment.IsBusy = false;
                _imagePeople = _defautImage;
                _callMasterTip = string.Empty;
                _CallEquipmentRecord = null;
                _CallTimeRecord = null;
                _callStatusReport = null;
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", (int)MsgLogChannel.MsgLogFive, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        //全球化考虑
        public void ChangeLanguage()
        {
            _allCallName = GlobalDispatch.GetInstance.AllCallName;
            if (_callSendID == GlobalDispatch.GetInstance.AllCallNumber)
            {
                _callSendAlias = _allCallName;
            }

            CallPanel_Tip0 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip0");
            CallPanel_Tip1 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip1");
            CallPanel_Tip2 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip2");
            CallPanel_Tip3 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip3");
            CallPanel_Tip4 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip4");
            CallPanel_Tip7 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip7");
            _callNameDispatcher = GlobalDispatch.GetInstance.GetLanguageName("CallNameDispatcher");

            _ucCallInfoPanel.ChangeLanguage();
            _ucCallInfoPanel.Invalidate();

            Invalidate();
        }

        /// <summary>
        /// Falls back to the default group when the stored target is a private radio, and does
        /// nothing otherwise.
        /// </summary>
        public void SetShowPrivateCall()
        {
            try
            {
                if (_choosedCallType == CallType.CallTypeRadio)
                {
                    //初始化群组信息
                    this.SetInitGroupID(_pEquipment as IDMRDigitMaster);
                    Invoke((Action)(() =>
                    {
                        Invalidate();
                    }));
                }
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetShowPrivateCall", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Checks whether a target may be stored. For digital masters, All and Group need only the
        /// group to exist in the equipment list, not in this master's list, and Radio needs the
        /// radio to exist. Any other type passes only if the master lists the all-call number and
        /// that group exists. Exceptions count as not existing.
        /// </summary>
        private bool IsExistCallObject(CallType callType, int callID)
        {
            try
            {
                int ALLCall = GlobalDispatch.GetInstance.AllCallNumber;
                // On analog masters, only the all-call number counts as an existing target.
                if (_CurrentMasterType != MasterType.AnalogMaster && _CurrentMasterType != MasterType.RepeaterAnalogMaster)
                {
                    IDMRDigitMaster digiMaster = _pEquipment as IDMRDigitMaster;
                    int groupCount = digiMaster.GetGroupCount();
                    List<int> groupIDs = digiMaster.GetGroupIDs();
                    bool isExist = false;
                    if (callType == CallType.CallTypeAll)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (group != null)
                        {
                            isExist = true;
                        }
                    }
                    else if (callType == CallType.CallTypeGroup)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (group != null)
                        {
                            isExist = true;
                        }
                    }
                    else if (callType == CallType.CallTypeRadio)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(callID);
                        if (radio != null)
                        {
                            isExist = true;
                        }
                    }
                    else
                    {
                        IDMRGroup allGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(ALLCall);
                        if (groupIDs.Contains(ALLCall) && allGroup != null)
                        {
                            isExist = true;
                        }
                    }
                    return isExist;
                }
                else
                {
                    if (callID == ALLCall)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IsExistCallObject", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Resolves the stored target for a digital master in order: the requested type and ID if
        /// valid; the all-call group for any other type, including the default; otherwise the first
        /// group in the master's list that exists. A group ID equal to the all-call number becomes
        /// type All. If nothing fits, the old choice stays. The result is copied into the drawn
        /// target and stored.
        /// </summary>
        private void SetInitGroupID(IDMRDigitMaster pDigitMaster, int chooseGroupID = -1, BusinessCenter.CallType callType = BusinessCenter.CallType.CallTypeSip)
        {
            try
            {
                // Analog masters always use All Call.
                if (_CurrentMasterType != MasterType.AnalogMaster
                    && _CurrentMasterType != MasterType.RepeaterAnalogMaster)
                {
                    // pDigitMaster is used only in digital modes. If it is null there, the
                    // exception is logged and neither the choice nor the drawn target changes.
                    int groupCount = pDigitMaster.GetGroupCount();
                    List<int> groupIDs = pDigitMaster.GetGroupIDs();
                    bool isExist = false;
                    if (callType == CallType.CallTypeAll)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(chooseGroupID);
                        if (group != null)
                        {
                            _choosedCallType = CallType.CallTypeAll;
                            _choosedCallID = chooseGroupID;
                            _choosedCallAlias = group.GetEquipmentName();
                            _choosedRadioGuid = string.Empty;
                            isExist = true;
                        }
                    }
                    else if (callType == CallType.CallTypeGroup)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(chooseGroupID);
                        if (group != null)
                        {
                            _choosedCallID = chooseGroupID;
                            if (_choosedCallID == GlobalDispatch.GetInstance.AllCallNumber)
                            {
                                _choosedCallType = CallType.CallTypeAll;
                            }
                            else
                            {
                                _choosedCallType = CallType.CallTypeGroup;
                            }
                            _choosedCallAlias = group.GetEquipmentName();
                            _choosedRadioGuid = string.Empty;
                            isExist = true;
                        }
                    }
                    else if (callType == CallType.CallTypeRadio)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(chooseGroupID);
                        if (radio != null)
                        {
                            // A disabled radio is not accepted as the stored target and drops
                            // through to the group fallback below.
                            bool bShow = radio.GetStatus("Disable") == 0 ? true : false;
                            if (bShow)
                            {
                                _choosedRadioGuid = radio.GetEquipmentGUID();
                                _choosedCallType = CallType.CallTypeRadio;
                                _choosedCallID = chooseGroupID;
                                _choosedCallAlias = radio.GetEquipmentName();
                                isExist = true;
                            }
                        }
                    }
                    else
                    {
                        int allCallNumber = GlobalDispatch.GetInstance.AllCallNumber;
                        IDMRGroup allGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(allCallNumber);
                        if (groupIDs.Contains(allCallNumber) && allGroup != null)
                        {
                            _choosedRadioGuid = string.Empty;
                            _choosedCallType = CallType.CallTypeAll;
                            _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                            _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                            isExist = true;
                        }
                    }

                    if (!isExist)
                    {
                        foreach (int id in groupIDs)//获取该主机第一个群组作为默认群组
                        {
                            IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(id);
                            if (group != null)
                            {
                                _choosedCallID = id;
                                if (_choosedCallID == GlobalDispatch.GetInstance.AllCallNumber)
                                {
                                    _choosedCallType = CallType.CallTypeAll;
                                }
                                else
                                {
                                    _choosedCallType = CallType.CallTypeGroup;
                                }
                                _choosedCallAlias = group.GetEquipmentName();
                                _choosedRadioGuid = string.Empty;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    _choosedCallType = CallType.CallTypeAll;
                    _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                    _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                    _choosedRadioGuid = string.Empty;
                }
                _callSendType = _choosedCallType;
                _callSendID = _choosedCallID;
                _callSendAlias = _choosedCallAlias;

                // The target is stored even when unchanged, so the setting matches what the panel
                // shows.
                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
            }
            catch (global::System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetInitGroupID", (int)MsgLogChannel.MsgLogOne, ex.Message + ex.StackTrace);
            }
        }

        //将群组呼叫信息同步到信息面板中显示
        public void OnCallInfoUpdate(CallInfo callInfo)
        {
            // Updates a running call from a call-info notice, on the UI thread; a null notice is
            // ignored. The party entry, if any, takes the sender's name and ID. The drawn type and
            // ID take the notice's type and sender, with a non-numeric sender ID parsed as 0,
            // while the alias stays. The info panel shows the dispatcher name as caller and the
            // sender as callee.
            if (callInfo != null)
            {
                Invoke((Action)(() =>
                {
                    if (_CallEquipmentRecord != null)
                    {
                        _CallEquipmentRecord.ShowName = callInfo.SendAlias;
                        int sendID = 0;
                        int.TryParse(callInfo.SendID, out sendID);
                        _CallEquipmentRecord.CallID = sendID;
                    }
                    else
                    {
                        this._pBusinessCenter.GetWriteLogFileContent(className + "OnCallInfoUpdate", (int)MsgLogChannel.MsgLogFive, "_CallEquipmentRecord ==null");
                    }

                    _callSendType = callInfo.CallType;
                    int.TryParse(callInfo.SendID, out _callSendID);

                    _ucCallInfoPanel.CallTypeInfo = callInfo.CallType;
                    _ucCallInfoPanel.CallerName = _callNameDispatcher;
                    _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callInfo.SendAlias, callInfo.SendID);
                    _ucCallInfoPanel.Invalidate();
                }));
            }
        }
    }
}

/*
 * A borderless, fixed-size call panel for one DMR master. It paints its own chrome into an
 * off-screen bitmap, lets the user pick a channel or a call target (All Call, a group or a private
 * radio), and starts or cancels push-to-talk calls through the business center and the VOIP
 * library. Server events arrive through SetCallStatusParam, CallStatusReport, CallStatusMonitor,
 * SendCallResponse and CancelCallResponse, which update SessionID, CmdGUID and the panel status.
 * The CallPanelStatus setter then marshals the visible change to the UI thread. The chosen target
 * (_choosed* fields) is kept apart from the displayed target (_callSend* fields), so calls can
 * overwrite the display and the choice returns when they end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlFactroy;
using BasicDataContainer;
using BusinessCenter;
using System.Threading;
using ClientConfig;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using Timer = System.Threading.Timer;


namespace DispatchPlugin
{
    public partial class FrmMasterCallPanel : ImageDlgBase, ICallSession, IMiniCallSession
    {
        #region //变量
        /// <summary>
        /// State of the title-bar check box. It is copied to the master's IsCheckCallPanel and to
        /// the PTT button, and external PTT handling only acts while it is set.
        /// </summary>
        private bool _IsCheckCallPanel = false;
        /// <summary>
        /// Together with the CallOut state it gates the microphone overlay in DrawCallBackImage. It
        /// is reset to false at construction, on a failed send response and on a successful cancel.
        /// </summary>
        private bool _bInitSendSuccess = false;
        private CallKind _CallKind=CallKind.Normal;//默认电台
        /// <summary>
        /// Pending history entries for the current call. The party record and the timed record are
        /// created when a call turn starts, then appended to the history list by AddCallRecord or
        /// CancelCallResponse and set back to null.
        /// </summary>
        private CallRecord _CallEquipmentRecord = null;//
        private CallRecord _CallTimeRecord = null;
        private IBusinessCenter _pBusinessCenter = null;
        private IDMRMaster _pEquipment = null;
        /// <summary>
        /// _callSendType, _callSendID and _callSendAlias describe the target drawn in the group box
        /// and used by every PTT path. Incoming and monitored calls overwrite them, and the stop
        /// handlers restore them from the _choosed* fields.
        /// </summary>
        private int _callSendID = 0;
        /// <summary>
        /// Drop-down chooser for a group or a channel. At most one exists at a time, and the field
        /// is null whenever it is closed, which is what the click handlers test before opening
        /// another.
        /// </summary>
        private UCChooseInfo _ucChooseInfo = null;
        /// <summary>
        /// Zone and channel of the master as last known here; read in the constructor and refreshed
        /// by OnSwitchChannel, UpdateMasterInfo and a channel pick.
        /// </summary>
        private int _CurrentChannelID = 0;
        private int _CurrentZoneID = 0;
        /// <summary>
        /// One-shot timeout timer created by StartOverTime. Its callback OnOverTime runs on a
        /// thread-pool thread, not the UI thread.
        /// </summary>
        private Timer _timeOut = null;
        private TimerCallback _timerDelegate = null;
        /// <summary>
        /// Periodic timer that animates the channel spinner while a switch is pending. It is
        /// created on a channel pick and disposed either in OnSwitchChannel or when the panel goes
        /// offline.
        /// </summary>
        private Timer _timeChannelRefresh = null;
        private TimerCallback _timerChannelDelegate = null;
        /// <summary>
        /// Source RTP endpoint copied from the latest call report or monitor update; the port is
        /// passed back to the VOIP library when audio is unmuted during an incoming call.
        /// </summary>
        private uint _SrcIpAddress = 0;
        private ushort _SrcRTPPort = 0;
        /// <summary>
        /// Latest call status from the server, or null when no call is tracked. Its CallStatus
        /// value 2 (hang time) sets the hold flag in SendCallResquest and counts as idle for
        /// keyboard PTT.
        /// </summary>
        private ICallStatusParam _callStatusReport = null;
        private bool _OriginalMuteState = false;
        private bool _MuteButtonClicked = false;//默认设置为未点击
        private bool _bSoundMute = false; 
        /// <summary>
        /// Select between the two keyboard branches of SetPressKeyBoard, and enable
        /// SetUserExterPTT; both are reloaded by OnSettingFileEdit.
        /// </summary>
        private bool _isPressTrigger = false;
        /// <summary>
        /// _bLongPress marks a call already started by a held key, so repeated key-down events do
        /// not send again. _bShortFlag records a key-down that arrived while not idle, so the
        /// matching release cancels an outgoing call.
        /// </summary>
        private bool _bLongPress = false;
        private bool _bShortFlag = false;
        private bool _isUserExterPTT = false;
        /// <summary>
        /// True while the spinner frame is drawn in place of the channel-type icon.
        /// </summary>
        private bool _bChannelRefresh = false;
        #endregion
        //呼叫界面背景
        private Image _imageBack = Resource.PanelBg;
        //呼叫状态
        private Image _imageCallLabel = Resource.Lable_normal;
        /// <summary>
        /// Title-bar strip. A left press inside it, but outside the check box and the close button,
        /// drags the window through WndProc.
        /// </summary>
        private Rectangle _rectCallLabel = new Rectangle(5, 3, 358, 25);
        //标题
        private string _callPanelName = string.Empty;
        //按钮复选框
        private Image _imageCheck = Resource.checkbox3;
        /// <summary>
        /// Hit areas in client coordinates. Each matches the point where DrawCallBackImage paints
        /// its image, so moving a picture also means moving its rectangle here.
        /// </summary>
        private Rectangle _rectCheck = new Rectangle(13, 7, 19, 19);
        //关闭
        private Image _imageClose = Resource.ClosePanel;
        private Rectangle _rectClose = new Rectangle(342, 7, 18, 18);
        //鼠标移动坐标
        private Point _mouseMove = new Point();
        //设置
        private Image _imageSetting = Resource.setting;
        private Rectangle _rectSetting = new Rectangle(338, 147, 17, 19);
        //人
        private Image _imagePeople = Resource.DefautImage_MRD;
        private Image _imageMic = Resource.Mic_callout;
        /// <summary>
        /// The microphone rectangle lies inside the lower part of the person picture, so the
        /// overlay sits on top of it.
        /// </summary>
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        private Rectangle _rectMic = new Rectangle(15, 83, 64, 18);
        //信道
        private Image _imageChannel = Resource.textbox;
        private Rectangle _rectChannel = new Rectangle(219, 34, 138, 28);
        //组
        private Image _imageGroup = Resource.textbox;
        private Rectangle _rectGroup = new Rectangle(219, 63, 138, 28);

        private Image _imageChannelType = Resource.DigitalCH;
        private Rectangle _rectChannelType = new Rectangle(225, 39, 16, 16);

        /// <summary>
        /// Strip of 17-pixel spinner frames. _ChannelImageOffset selects the frame, from 0 to 11.
        /// </summary>
        private Image _imageChannelRefresh = Resource.RefreshS_all;
        private int _ChannelImageOffset = 0;

        //呼叫记录数据显示界面
        private UCCallShowPanel _ucCallShowPanel = new UCCallShowPanel();

        //呼叫信息文本显示界面
        private UCCallInfoPanel _ucCallInfoPanel = new UCCallInfoPanel();

        //呼叫按钮
        private UCPTTButton _ucPTTButton = new UCPTTButton();

        //声音按钮
        private UCSoundButton _ucSoundButton = new UCSoundButton();
        #region //属性
        /// <summary>
        /// Localized All Call label, refreshed by ChangeLanguage and used to rename an All Call
        /// target.
        /// </summary>
        private string _allCallName = "All Call";
        /// <summary>
        /// 呼叫面板状态con
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        /// <summary>
        /// Starts as All Call; SetInitGroupID replaces it in the constructor for digital masters.
        /// </summary>
        private CallType _callSendType = CallType.CallPanel;
        private string _callSendAlias = string.Empty;
        private string _CurrentChannelAlias = string.Empty;
        private MasterType _CurrentMasterType = MasterType.AnalogMaster;
        private string _callMasterTip = string.Empty;
        /// <summary>
        /// Area repainted alone when only the tip text changes; the text itself is drawn at (88,
        /// 146) in yellow.
        /// </summary>
        private Rectangle _callMasterTipRect = new Rectangle(84, 144, 300, 30);

        /// <summary>
        /// Localized tips: Tip0 after a call request is sent, Tip1 during hang time, Tip2 on a
        /// no-permission report, Tip3 after a failed send response, Tip7 while a call is talking.
        /// </summary>
        private string CallPanel_Tip0 = string.Empty;
        private string CallPanel_Tip1 = string.Empty;
        private string CallPanel_Tip2 = string.Empty;
        private string CallPanel_Tip3 = string.Empty;
        private string CallPanel_Tip4 = string.Empty;
        private string CallPanel_Tip7 = string.Empty;
        private string _callNameDispatcher = "Dispatcher";

        /// <summary>
        /// Idle and offline person images; the constructor switches both to the repeater images for
        /// repeater masters.
        /// </summary>
        private Image _defautImageOffline = Resource.DefautImage_offline_MRD;
        private Image _defautImage = Resource.DefautImage_MRD;


        /// <summary>
        /// The chosen call target. It starts as All Call, is saved through MasterPTTSettingList
        /// whenever it changes, and is copied back into the displayed target whenever a call ends.
        /// </summary>
        private CallType _choosedCallType = CallType.CallPanel;
        private int _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
        private string _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
        /// <summary>
        /// GUID of the chosen private radio, empty for group and All Call targets, so
        /// UpdateRadioInfo can tell whether a radio edit touches the choice.
        /// </summary>
        private string _choosedRadioGuid = string.Empty;

        private string className = "DispatchPlugin.FrmMasterCallPanel.";
        /// <summary>
        /// Time of the last cancel sent on PTT release; another release sends a cancel only once
        /// more than 500 ms have passed since it.
        /// </summary>
        private DateTime _cancelDateTime = DateTime.Now;

        private SoundDirection _soundDirection = SoundDirection.RightSound;

        /// <summary>
        /// Time of the last accepted long-press key-down; another key-down within one second of it
        /// is ignored.
        /// </summary>
        private DateTime longPressKeyDownTime = DateTime.Now;
        private bool _isMasterCall = true;
        /// <summary>
        /// Server session of the active call. 0 means none, and the choosers and the call-history
        /// click only react while it is 0.
        /// </summary>
        private uint SessionID { get; set; }
        /// <summary>
        /// Command GUID of the current call. SendCallResquest reuses it or creates one, the same
        /// GUID keys the VOIP send resource and the cancel request, and it is cleared whenever a
        /// call ends.
        /// </summary>
        public string CmdGUID { get; set; }
        public bool IsMasterCall
        {
            get
            {
                return _isMasterCall;
            }
            set
            {
                _isMasterCall = value;
            }
        }

        #endregion

        #region //Load前加载的部分
        /// <summary>
        /// 构造方法
        /// </summary>
        public FrmMasterCallPanel()
        {
            this.DlgBgImg = _imageBack;//设置窗体背景
            InitializeComponent();//设置窗体样式

            //重写部分效果
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage |
                     ControlStyles.OptimizedDoubleBuffer, true);

            // KeyPreview lets the form see key events before its child controls, so OnKeyDown and
            // OnKeyUp can turn configured keys into PTT presses.
            this.KeyPreview = true;
            // The timer callbacks are created once and reused by every timer instance created
            // later.
            _timerDelegate = new TimerCallback(OnOverTime);

            _timerChannelDelegate = new TimerCallback(OnChannelRefresh);

            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            // Equal minimum and maximum sizes pin the panel at 368 x 176; every hit rectangle and
            // drawing position assumes that size.
            this.Width = 368;
            this.Height = 176;
            this.MinimumSize = new Size(368, 176);
            this.MaximumSize = new Size(368, 176);
            // The history list and the call-info panel share one spot; ChangeCallPanelStatus shows
            // one of them at a time.
            _ucCallShowPanel.Location = new Point(87, 34);
            _ucCallShowPanel.OnMouseClickCallRecord += new Action<CallRecord>(_ucCallShowPanel_OnMouseClickCallRecord);
            _ucCallInfoPanel.Location = new Point(87, 34);
            _ucCallInfoPanel.Visible = false;
            _ucPTTButton.Location = new Point(220, 92);
            _ucPTTButton.OnCallOut += new Action<bool>(_ucPTTButton_OnCallOut);
            // This first PTT state uses the unchecked default; the master constructor sets it
            // again after loading the stored setting.
            _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            _ucSoundButton.Location = new Point(12, 143);
            _ucSoundButton.OnChangeSoundDirection += new Action<SoundDirection>(_ucSoundButton_OnChangeSoundDirection);

            _ucSoundButton.OnChangeSoundStatus += new Action<bool>(_ucSoundButton_OnChangeSoundStatus);
            this.Controls.AddRange(new Control[] { _ucCallInfoPanel, _ucCallShowPanel, _ucPTTButton, _ucSoundButton });

            // Localized strings are loaded here and again in ChangeLanguage.
            CallPanel_Tip0 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip0");
            CallPanel_Tip1 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip1");
            CallPanel_Tip2 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip2");
            CallPanel_Tip3 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip3");
            CallPanel_Tip4 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip4");
            CallPanel_Tip7 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip7");
            _callNameDispatcher = GlobalDispatch.GetInstance.GetLanguageName("CallNameDispatcher");
            // Closing by any other path still runs DeleteMySelf. DeleteMySelf removes this handler
            // before its own Close call, so the two do not call each other again.
            this.FormClosed += new FormClosedEventHandler(FrmMasterCallPanel_FormClosed);
        }
        
        /// <summary>
        /// Binds the panel to one master: builds the title, reads the current channel, and restores
        /// the stored check state and call target. Any exception is logged and leaves the remaining
        /// defaults in place.
        /// </summary>
        public FrmMasterCallPanel(IDMRMaster dmrMaster)
            : this()
        {
            try
            {
                _allCallName = "All Call";
                _allCallName = GlobalDispatch.GetInstance.AllCallName;
                _pEquipment = dmrMaster;
                string callPanelName = _pEquipment.GetEquipmentName();
                Font f = AppConfig.GetInstance.BigFontBold;
                // Repeater masters get the title "alias_name", e.g. alias R1 and name Base give
                // R1_Base, and use the repeater person images.
                if (dmrMaster.MasterType == MasterType.RepeaterMaster)
                {
                    IDMRDigitMaster dmrDigitMaster = dmrMaster as IDMRDigitMaster;
                    string repeaterAlias = dmrDigitMaster.RepeaterAlias;
                    callPanelName = string.Format("{0}_{1}", repeaterAlias, callPanelName);

                    _defautImage = Resource.DefautImage_Repeater;
                    _defautImageOffline = Resource.DefautImage_offline_Repeater;
                }
                // The title is cut to fit under 270 pixels in the bold font, ending in "..." when
                // too long.
                _callPanelName = InterceptString(callPanelName, "", f, 270);
                _bInitSendSuccess = false;

                _CurrentChannelID = dmrMaster.CurrentChannelID;
                _CurrentZoneID = dmrMaster.CurrentZoneID;
                // Only masters that implement IDMRDigitMaster supply mode, channel alias, shortcut
                // key and a stored target; otherwise the All Call defaults from the field
                // initializers stay.
                IDMRDigitMaster digitMaster = dmrMaster as IDMRDigitMaster;
                if (digitMaster != null)
                {
                    _CurrentMasterType = digitMaster.Mode;
                    _CurrentChannelAlias = digitMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);

                    _ucPTTButton.SetShortKeyPTT(_pEquipment.IsShortCutKey, _pEquipment.ShortCutKey);
                    SetChannelImage(0);
                    // A stored setting restores the check box on the panel, the PTT button and the
                    // master, and tries its saved target; without one the default target is
                    // picked.
                    MasterPTTSetting pttSetting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(dmrMaster.GetEquipmentGUID());
                    if(pttSetting!=null)
                    {
                        IsCheckCallPanel = pttSetting.IsChecked;
                        _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
                        _pEquipment.IsCheckCallPanel = pttSetting.IsChecked;
                        // SetInitGroupID falls back to All Call or the first known group when the
                        // saved target no longer exists.
                        SetInitGroupID(digitMaster, pttSetting.ChooseGroupID, (CallType)pttSetting.CallType);
                    }
                    else
                    {
                        SetInitGroupID(digitMaster, -1, CallType.Dispatcher);
                    }
                }
                // Copies the chosen target into the displayed target; for digital masters
                // SetInitGroupID has already done the same.
                SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "FrmMasterCallPanel", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Picks the channel-type icon from mode and state: 0 normal, 1 disabled during a call, 2
        /// offline. Analog and analog-repeater masters use the analog icons for 0 and 1; state 2
        /// uses the same offline icon for every mode.
        /// </summary>
        private void SetChannelImage(int isFlag)
        {
            if (_CurrentMasterType == MasterType.AnalogMaster || _CurrentMasterType == MasterType.RepeaterAnalogMaster)
            {
                if (isFlag == 2)
                {
                    _imageChannelType = Resource.DigitalCH_offline;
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
        /// 设置 发送呼叫 对象
        /// </summary>
        /// <param name="callType">呼叫类型</param>
        /// <param name="sendCallGuid">呼叫人guid</param>
        /// <param name="IsCall">是否呼叫标志</param>
        public void SetSendCallObject(CallType callType, string sendCallGuid, bool IsCall)
        {
            // Resolves a target picked elsewhere (a group, a radio or All Call) into the displayed
            // target, keeps it as the chosen target when it exists for this master, and with
            // IsCall also starts a call. A request with IsCall while the panel is not idle is
            // dropped entirely.
            try
            {
                string radioGuid = string.Empty;
                // A call may only start from the idle state; a plain selection without IsCall is
                // accepted in any state.
                if (IsCall && CallPanelStatus != CallPanelStatus.CallNormal)
                    return;
                switch (callType)
                {
                    case CallType.Group:
                        // An unknown GUID or a GUID of another equipment type leaves the current
                        // target unchanged.
                        IDMRGroup dmrGroup = EquipmentList.GetIntance.GetEquipment(sendCallGuid) as IDMRGroup;
                        if (dmrGroup != null)
                        {
                            _callSendType = callType;
                            _callSendID = dmrGroup.GetRadioID();
                            _callSendAlias = dmrGroup.GetEquipmentName();
                            // An empty name falls back to the numeric ID, e.g. group 1001 shows as
                            // "1001".
                            if (string.IsNullOrEmpty(_callSendAlias))
                            {
                                _callSendAlias = _callSendID.ToString();
                            }
                            // A group carrying the All Call number is treated as an All Call
                            // target.
                            if (_callSendID == GlobalDispatch.GetInstance.AllCallNumber)//AllCall
                            {
                                _callSendType = CallType.CallPanel;
                            }
                        }
                        break;
                    case CallType.CallRadio:
                        IDMRRadio dmrRadio = EquipmentList.GetIntance.GetEquipment(sendCallGuid) as IDMRRadio;
                        if (dmrRadio != null)
                        {
                            _callSendType = callType;
                            _callSendID = dmrRadio.GetRadioID();
                            _callSendAlias = dmrRadio.GetEquipmentName();
                            
                            radioGuid = dmrRadio.GetEquipmentGUID();
                            if (string.IsNullOrEmpty(_callSendAlias))
                            {
                                _callSendAlias = _callSendID.ToString();
                            }
                        }
                        break;
                    // All Call is accepted only if the All Call group is known and is also in this
                    // master's group list.
                    case CallType.CallPanel:
                        IDMRDigitMaster digitMaster = _pEquipment as IDMRDigitMaster;
                        int callID = GlobalDispatch.GetInstance.AllCallNumber;
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (digitMaster != null && group != null && digitMaster.GetGroupIDs().Contains(callID))//AllCall
                        {
                            _callSendType = callType;
                            _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                            _callSendID = GlobalDispatch.GetInstance.AllCallNumber;
                        }
                        
                        break;
                    // Any other type keeps the current choice as the target.
                    case CallType.M99Call:
                    default:
                        _callSendType = _choosedCallType;
                        _callSendID = _choosedCallID;
                        _callSendAlias = _choosedCallAlias;
                        break;
                }

                // Only a target that exists for this master becomes the saved choice; any other is
                // still shown and may be called.
                bool bExist = IsExistCallObject(_callSendType, _callSendID);
                if (bExist)
                {
                    _choosedRadioGuid = radioGuid;

                    _choosedCallType = _callSendType;
                    _choosedCallID = _callSendID;
                    _choosedCallAlias = _callSendAlias;
                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);

                }

                //呼叫
                if (IsCall)
                {
                    // An offline radio target is skipped without a message.
                    if (_callSendType == CallType.CallRadio)
                    {
                        bool isRadioOffLine = IsRadioOffLine(_callSendID);
                        if (isRadioOffLine)
                        {
                           
                            return;
                        }
                    }

                    //发起呼叫
                    SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                }

                // Invoke runs the repaint on the UI thread because callers may be on another
                // thread; it needs the window handle to exist.
                this.Invoke(new Action(() =>
                {
                    this.Invalidate();

                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetSendCallObject", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// All drawing is done in the DrawCallBackImage override; this method only calls the base.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }


        /// <summary>
        /// Updates hover images and records the cursor for WndProc. Each branch repaints only the
        /// rectangle it changed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            _MuteButtonClicked = true;
            base.OnMouseMove(e);
            Point mouseMove = new Point(e.X, e.Y);
            _mouseMove = mouseMove;
            if (_rectClose.Contains(mouseMove))
            {
                _imageClose = Resource.ClosePanel_on;

                this.Invalidate(_rectClose);
            }
            else if (_rectCheck.Contains(mouseMove))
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
            else if (_rectSetting.Contains(mouseMove))
            {
                // The settings button gets no hover image while offline.
                if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting_on;
                    this.Invalidate(_rectSetting);
                }
                
            }
            else
            {
                // Outside every hot spot all three buttons return to their resting images, the
                // settings one disabled while offline.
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
        /// Shows pressed images only; the actions happen in OnMouseUp. Only left presses while the
        /// mouse is captured are handled.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Capture)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point mouseDown = new Point(e.X, e.Y);

                    // A press on the bare title bar goes to the base handler; the drag itself
                    // comes from WndProc.
                    if (_rectCallLabel.Contains(mouseDown) &&!_rectClose.Contains(mouseDown) & !_rectCheck.Contains(mouseDown))
                    {
                        base.OnMouseDown(e);
                    }
                    else if (_rectClose.Contains(mouseDown))
                    {
                        _imageClose = Resource.ClosePanel_down;

                        this.Invalidate(_rectClose);
                    }
                    else if (_rectCheck.Contains(mouseDown))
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
                    else if (_rectSetting.Contains(mouseDown))
                    {
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            _imageSetting = Resource.setting_down;
                            this.Invalidate(_rectSetting);
                        }
                    }
                    else if (_rectGroup.Contains(mouseDown) && _callPanelStatus == CallPanelStatus.CallNormal)
                    {
                        return;
                    }
                    else if (_rectChannel.Contains(mouseDown) && _callPanelStatus == CallPanelStatus.CallNormal)
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Runs when the form closes by any other path, so the panel is still unregistered and the
        /// close event still sent.
        /// </summary>
        private void FrmMasterCallPanel_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ShowInTaskbar = true;
            DeleteMySelf(true);
        }
        /// <summary>
        /// Acts on a left-button release over a hot spot, like a click; the base handler runs
        /// first.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Capture)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point mouseUp = new Point(e.X, e.Y);
                    if (_rectClose.Contains(mouseUp))
                    {
                        this.ShowInTaskbar = true;
                        _imageClose = Resource.ClosePanel;
                        this.Invalidate(_rectClose);
                        // DeleteMySelf closes and disposes the form, so nothing after this call
                        // may use the panel.
                        DeleteMySelf(true);
                    }
                    else if (_rectCheck.Contains(mouseUp))
                    {
                        if (_IsCheckCallPanel)
                        {
                            _imageCheck = Resource.checkbox3_selected;
                        }
                        else
                        {
                            _imageCheck = Resource.checkbox3;
                        }

                        this.Invalidate(_rectCheck);
                        // The new state goes to the master, the PTT button and the stored
                        // settings, so a new panel for the same master starts the same way.
                        _IsCheckCallPanel = !_IsCheckCallPanel;
                        this._pEquipment.IsCheckCallPanel = _IsCheckCallPanel;
                        _ucPTTButton.SetPTTStatus(_IsCheckCallPanel,_isUserExterPTT,_isPressTrigger);
                        MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(),_IsCheckCallPanel);
                    }
                    else if (_rectSetting.Contains(mouseUp))
                    {
                        // PTT settings can't be opened while offline.
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            _imageSetting = Resource.setting;
                            this.Invalidate(_rectSetting);

                            SetPTTSetting();
                        }
                    }
                    else if (_rectGroup.Contains(mouseUp) && _callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
                    {
                        // The target chooser opens only while idle with no session, and only for
                        // digital masters; analog masters always call All Call.
                        if (_CurrentMasterType != MasterType.AnalogMaster && _CurrentMasterType != MasterType.RepeaterAnalogMaster)
                        {
                            // A chooser that is already open is left as it is; CloseChooseInfoForm
                            // clears the field when it closes.
                            if (_ucChooseInfo == null)
                            {
                                _ucChooseInfo = new UCChooseInfo();
                               
                                _ucChooseInfo.OnChooseGroup += new Action<int, string, CallType>(_ucChooseInfo_OnChooseGroup);
                                _ucChooseInfo.OnCloseForm+=new Action(_ucChooseInfo_OnCloseForm);
                                _ucChooseInfo.SetChooseEquipment(_callSendID, _pEquipment.GetEquipmentGUID(), _callSendType);
                                // The chooser pops up at the screen position of the group box's
                                // top-left corner.
                                Point showPoint = base.PointToScreen(_rectGroup.Location);
                                _ucChooseInfo.Location = showPoint;
                                _ucChooseInfo.Show(this);
                            }
                        }
                        this.Invalidate(_rectGroup);
                    }
                    else if (_rectChannel.Contains(mouseUp) && _callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
                    {
                        // Channel changes need the "changechn" permission; without it the click
                        // does nothing.
                        if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("changechn"))
                        {
                            return;
                        }
                        if (_ucChooseInfo == null)
                        {
                            _ucChooseInfo = new UCChooseInfo();
                            _ucChooseInfo.OnChooseGroup += new Action<int, string, CallType>(_ucChooseInfo_OnChooseGroup);
                            _ucChooseInfo.OnCloseForm += new Action(_ucChooseInfo_OnCloseForm);
                            // The channel chooser uses the zone and channel overload; its pick
                            // comes back through the same OnChooseGroup event with type 0.
                            _ucChooseInfo.SetChooseEquipment(_CurrentZoneID, _CurrentChannelID, _pEquipment.GetEquipmentGUID());
                            Point showPoint = base.PointToScreen(_rectChannel.Location);
                            _ucChooseInfo.Location = showPoint;
                            _ucChooseInfo.Show(this);
                        }
                        this.Invalidate(_rectGroup);


                    }
                }
            }
        }

        /// <summary>
        /// Shows the shortcut-key dialog modally. On OK the key goes to the master, the PTT button
        /// and the stored settings; any other result changes nothing.
        /// </summary>
        private void SetPTTSetting()
        {
            FrmPTTSetting frmPTTSetting = new FrmPTTSetting(_pEquipment.IsShortCutKey, _pEquipment.ShortCutKey);
            DialogResult result = frmPTTSetting.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                bool isShortCutKey = frmPTTSetting.IsShortCutKey;
                string shortCutKey = frmPTTSetting.ShortCutKey;
                _pEquipment.IsShortCutKey = isShortCutKey;
                _pEquipment.ShortCutKey = shortCutKey;
                _ucPTTButton.SetShortKeyPTT(isShortCutKey, shortCutKey);
                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(EquipmentGUID, isShortCutKey, shortCutKey);
            }
        }

        private void _ucChooseInfo_OnCloseForm()
        {
            CloseChooseInfoForm();
        }

        /// <summary>
        /// Closes and disposes the chooser if open and always clears the field, so the next click
        /// builds a new one.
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
        /// Handles a chooser pick. Type 0 carries a channel ID as text, type 1 a call ID with its
        /// call type. Either way the chooser closes and focus returns to the panel.
        /// </summary>
        private void _ucChooseInfo_OnChooseGroup(int type, string chooseValue, CallType callType)
        {
            try
            {
                if (type == 0)
                {
                    int chooseChannelID = 0;
                    // Text that fails to parse gives 0, which counts as a change unless the
                    // current channel is already 0.
                    int.TryParse(chooseValue, out chooseChannelID);
                    if (chooseChannelID != _CurrentChannelID)
                    {
                        _CurrentChannelID = chooseChannelID;
                        IDMRDigitMaster digitMaster = _pEquipment as IDMRDigitMaster;
                        _CurrentChannelAlias = digitMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                        // The switch is only requested here; OnSwitchChannel receives the result
                        // and stops the spinner started next.
                        SwitchChannel(_CurrentZoneID, _CurrentChannelID);
                        if (_timeChannelRefresh == null)
                        {
                            _bChannelRefresh = true;
                            // Due time 0 and period 50 ms: OnChannelRefresh advances one frame
                            // every 50 ms, so the 12-frame cycle repeats every 600 ms.
                            _timeChannelRefresh = new Timer(_timerChannelDelegate, null, 0, 50);
                        }
                    }
                }
                else if (type == 1)
                {
                    string radioGuid = string.Empty;
                    //绘制名称;
                    int chooseCallID = 0;
                    int.TryParse(chooseValue, out chooseCallID);
                    _callSendType = callType;
                    // The alias comes from the matching type; if no group or radio is found, the
                    // previous alias stays next to the new ID.
                    if (callType == CallType.CallPanel)
                    {
                        _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                    }
                    else if (callType == CallType.Group)
                    {                        
                        IDMRGroup dmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(chooseCallID);
                        if (dmrGroup != null)
                        {
                            _callSendAlias = dmrGroup.GetEquipmentName();
                        }
                    }
                    else if (_callSendType == CallType.CallRadio)
                    {
                        
                        //绘制private call 名称
                        IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(chooseCallID);
                        if (dmrRadio != null)
                        {
                            radioGuid = dmrRadio.GetEquipmentGUID();
                            _callSendAlias = dmrRadio.GetEquipmentName();
                        }
                    }
                    _callSendID = chooseCallID;
                    // The pick becomes the chosen target at once and is saved; unlike
                    // SetSendCallObject, no existence check is made here.
                    _choosedCallType = _callSendType;
                    _choosedCallID = _callSendID;
                    _choosedCallAlias = _callSendAlias;
                    _choosedRadioGuid = radioGuid;
                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
                }
                CloseChooseInfoForm();



                this.Focus();
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucChooseInfo_OnChooseGroup", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Composes the whole panel into an off-screen bitmap and copies it to g in one call. Order
        /// matters: background first, then label, buttons, person, channel and group boxes, and the
        /// tip text on top.
        /// </summary>
        protected override void DrawCallBackImage(Graphics g)
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics bitmapGraph = Graphics.FromImage(bmp);
            bitmapGraph.SmoothingMode = SmoothingMode.HighQuality;
            bitmapGraph.PixelOffsetMode = PixelOffsetMode.HighQuality;
            //绘制窗体背景;
            DrawImage(_imageBack, new Point(0, 0), bitmapGraph);
            //绘制呼叫状态
            DrawImage(_imageCallLabel, new Point(5, 3), bitmapGraph);
            //绘制复选框
            DrawImage(_imageCheck, new Point(13, 7), bitmapGraph);

            Font f = AppConfig.GetInstance.BigFontBold;
  
            //绘制设备名称
            SizeF ssz = bitmapGraph.MeasureString(_callPanelName, f);
            float originNameHeight = ssz.Height;

            // The name is centered in the 25-pixel label strip starting at y 4: a text height of
            // 17 gives y = 4 + 4 = 8.
            bitmapGraph.DrawString(_callPanelName, f, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(33, 4+(25-originNameHeight)/2));


            //绘制关闭按钮
            DrawImage(_imageClose, new Point(342, 7), bitmapGraph);

            //绘制设置按钮
            DrawImage(_imageSetting, new Point(338, 147), bitmapGraph);

            //绘制人
            bitmapGraph.DrawImage(_imagePeople
                , new Rectangle(12,34,70,73));

            //绘制 mic等待
            if (_callPanelStatus == CallPanelStatus.CallOut && _bInitSendSuccess)
            {
                // The microphone overlay appears only for an outgoing call whose send was marked
                // successful.
                DrawImage(_imageMic, new Point(15, 83), bitmapGraph);
            }

            //绘制 信道
            f = AppConfig.GetInstance.LittleFontRegular;
            DrawImage(_imageChannel, new Point(219, 34), bitmapGraph);

            // While a switch is pending the current frame is cut from the strip: offset 3 copies
            // source x 51 to 67 into the icon spot.
            if (_bChannelRefresh)
            {
                bitmapGraph.DrawImage(Resource.RefreshS_all,
                    new Rectangle(225, 39, 17, 17),
                    new Rectangle(17 * _ChannelImageOffset, 0, 17, 17), GraphicsUnit.Pixel);
            }
            else
            {
                DrawImage(_imageChannelType, new Point(225, 39), bitmapGraph);
            }

            // Aliases are cut to 104 pixels and centered in a 104-pixel slot starting at x 246: a
            // 60-pixel alias gives posX 22 and is drawn at x 268.
            string channelAlias = InterceptString(_CurrentChannelAlias, "", f, 104);
            SizeF szAlias = bitmapGraph.MeasureString(channelAlias, f);
            float width = szAlias.Width;
            float posX = (104f - width) / 2f;
            bitmapGraph.DrawString(channelAlias, f, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(246f + posX, 41f));
            //绘制呼叫组
            DrawImage(_imageGroup, new Point(219, 63), bitmapGraph);

            string groupAlias = InterceptString(_callSendAlias, "", f, 104);
            width = bitmapGraph.MeasureString(groupAlias, f).Width;
            posX = (104f - width) / 2f;
            bitmapGraph.DrawString(groupAlias, f, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#1a1d29")), new PointF(246f + posX, 70f));


            // The call-type icon depends on both the panel state and the target type.
            Image drawImageGroup = GetDrawImageGroup();
            DrawImage(drawImageGroup, new Point(225, 68), bitmapGraph);


            //提示信息
            bitmapGraph.DrawString(_callMasterTip, f, new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#f1bd01")), new PointF(88f, 146f));


            // The finished bitmap is copied in one step; the bitmap and its Graphics are then
            // disposed.
            g.DrawImage(bmp, 0, 0);
            bitmapGraph.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// Maps state and target type to an icon: offline variants when CallNot, normal ones when
        /// idle, disabled ones during any call. M99Call shares the group icon, and private or any
        /// other type uses the private icon.
        /// </summary>
        private Image GetDrawImageGroup()
        {
            Image image = Resource.GroupCall;
            if (CallPanelStatus == CallPanelStatus.CallNot)
            {
                switch (_callSendType)
                {
                    case CallType.CallPanel:
                        image = Resource.AllCall_offline;
                        break;
                    case CallType.M99Call:
                    case CallType.Group:
                        image = Resource.GroupCall_offline;
                        break;
                    case CallType.CallRadio:
                    default:
                        image = Resource.PrivateCall_offline;
                        break;
                }
            }
            else if (CallPanelStatus == CallPanelStatus.CallNormal)
            {
                switch (_callSendType)
                {
                    case CallType.CallPanel:
                        image = Resource.AllCall;
                        break;
                    case CallType.M99Call:
                    case CallType.Group:
                        image = Resource.GroupCall;
                        break;
                    case CallType.CallRadio:
                    default:
                        image = Resource.PrivateCall;
                        break;
                }
            }
            else
            {
                switch (_callSendType)
                {
                    case CallType.CallPanel:
                        image = Resource.AllCall_disable;
                        break;
                    case CallType.M99Call:
                    case CallType.Group:
                        image = Resource.GroupCall_disable;
                        break;
                    case CallType.CallRadio:
                    default:
                        image = Resource.PrivateCall_disable;
                        break;
                }
            }

            return image;
        }

        /// <summary>
        /// Tiles img over a rectangle of the given size; the brush is shifted so the first tile
        /// starts at locationPT.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush brush = new TextureBrush(img))
            {
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(brush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }
        /// <summary>
        /// Draws the image at its natural size with its top-left corner at location.
        /// </summary>
        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        /// <summary>
        /// Returns showText plus addText when it measures under length pixels. Otherwise it drops
        /// one trailing character at a time and puts "..." before addText until the result fits,
        /// e.g. a long group name might become "Emergency Gr..." for length 104. Measuring uses a
        /// Graphics created from this form.
        /// </summary>
        private string InterceptString(string showText, string addText, Font f, float length)
        {
            string totalText = string.Format("{0}{1}", showText, addText);
            Graphics graphics = this.CreateGraphics();
            SizeF sz = graphics.MeasureString(totalText, f);
            if (sz.Width < length)
            {
                graphics.Dispose();
                return totalText;
            }
            else
            {
                do
                {
                    showText = showText.Remove(showText.Length - 1);
                    totalText = string.Format("{0}...{1}", showText, addText);
                    sz = graphics.MeasureString(totalText, f);

                } while (sz.Width >= length);
                graphics.Dispose();
                return totalText;
            }
        }

        /// <summary>
        /// 改变呼叫面板状态
        /// </summary>
        /// <param name="panelStatus"></param>
        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            // Swaps images and child-panel visibility for a new state. It runs on the UI thread
            // from the CallPanelStatus setter, after the field has been stored. During calls the
            // group and channel boxes are disabled and the info panel replaces the history list.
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
                        _ucCallInfoPanel.Visible = true;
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
                        break;

                    case CallPanelStatus.CallEmergency:
                        _imageCallLabel = Resource.Lable_emerg;
                        _imageBack = Resource.PanelBg_emerg;

                        _imageGroup = Resource.textbox_disable;
                        _imageChannel = Resource.textbox_disable;
                        SetChannelImage(1);
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        break;
                    // Idle: the sound button follows the mute flag, and the boxes stay disabled
                    // while a session is still open (hang time), so target and channel can't be
                    // changed mid-session.
                    case CallPanelStatus.CallNormal:
                        _imageCallLabel = Resource.Lable_normal;
                        _imageBack = Resource.PanelBg;

                        _ucCallShowPanel.Visible = true;
                        _ucCallInfoPanel.Visible = false;
                        if (_bSoundMute)
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.MuteNotSound;
                        }
                        else
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.NotSound;
                        }
                        _imageSetting = Resource.setting;
                        if (SessionID != 0)
                        {
                            _imageGroup = Resource.textbox_disable;
                            _imageChannel = Resource.textbox_disable;
                            SetChannelImage(1);

                        }
                        else
                        {
                            _imageGroup = Resource.textbox;
                            _imageChannel = Resource.textbox;
                            SetChannelImage(0);

                            _imagePeople = _defautImage;
                        }
                        _bLongPress = false;
                        _bShortFlag = false;
                        break;
                    // Offline clears the session, command GUID and call report, frees the master
                    // and stops any channel spinner, so none of it survives into a reconnect.
                    case CallPanelStatus.CallNot:

                        SessionID = 0;
                        CmdGUID = string.Empty;
                        // Other panels or services read IsBusy from the shared master object, so
                        // every path that ends or aborts a call resets it.
                        _pEquipment.IsBusy = false;
                        _callStatusReport = null;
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
                        if (_timeChannelRefresh != null)
                        {
                            _bChannelRefresh = false;
                            _timeChannelRefresh.Dispose();
                            _timeChannelRefresh = null;
                            SetChannelImage(2);
                        }
                        break;
                }
                // One full repaint picks up every image changed above.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeCallPanelStatus", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// 面板状态
        /// </summary>
        public CallPanelStatus CallPanelStatus
        {
            // On a return from offline to idle the master is looked up again in EquipmentList by
            // GUID and its stored check state reapplied before the state changes.
            set
            {
                if (_callPanelStatus == CallPanelStatus.CallNot && value==CallPanelStatus.CallNormal)
                {
                    _pEquipment = EquipmentList.GetIntance.GetEquipment(_pEquipment.GetEquipmentGUID()) as IDMRMaster;
                    MasterPTTSetting pttSetting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(_pEquipment.GetEquipmentGUID());
                    if (pttSetting != null)
                    {
                        _pEquipment.IsCheckCallPanel = pttSetting.IsChecked;
                    }
                }
                // The field changes at once on the calling thread; the visible update follows
                // through Invoke, which waits until the UI thread has run it.
                _callPanelStatus = value;

                this.Invoke(new Action(() =>
                {
                    _ucPTTButton.CallPanelStatus = value;
                    _ucCallShowPanel.CallPanelStatus = value;
                    ChangeCallPanelStatus(value);
                }));
            }
            get
            {
                return _callPanelStatus;
            }
        }

        /// <summary>
        /// 复选框选正面板标记
        /// </summary>
        public bool IsCheckCallPanel
        {
            // The setter updates only the field and the check-box image; callers push the state to
            // the master and the PTT button themselves.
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
            get
            {
                return _IsCheckCallPanel;
            }
        }

        public bool OriginalMuteState
        {

            get
            {
                return _OriginalMuteState;
            }
            set
            {
                _OriginalMuteState = value;
            }
        }

        public bool MuteButtonClicked
        {
            get
            {
                return _MuteButtonClicked;
            }
            set
            {
                _MuteButtonClicked = value;
            }
        }

        public IDMRMaster MasterEquipment
        {
            get
            {
                return this._pEquipment;
            }
        }

        public string EquipmentGUID
        {
            get
            {
                return _pEquipment.GetEquipmentGUID();
            }
        }

        #region //呼叫按住
        /// <summary>
        /// 呼叫按钮
        /// </summary>
        /// <param name="bCallOut"></param>
        private void _ucPTTButton_OnCallOut(bool bCallOut)
        {
            // PTT button handler: pressing starts a call to the displayed target, releasing sends
            // a cancel. Pressing is refused when a stored report says the user lacks authority, or
            // when the target radio is offline.
            if (bCallOut)
            {
                if(_callStatusReport!=null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucPTTButton_OnCallOut", 4, "user has no permission to call");
                    return;
                }
                if (_callSendType == CallType.CallRadio)
                {
                    bool isRadioOffLine = IsRadioOffLine(_callSendID);
                    if (isRadioOffLine)
                    {
                   
                        return;
                    }
                }
                //发起呼叫
                SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
            }
            else
            {
                // Releases are debounced: releases at 0 ms and 300 ms send one cancel, a third at
                // 600 ms sends another.
                if (_cancelDateTime.AddMilliseconds(500) < DateTime.Now)
                {
                    CancelCallRequest();
                    _cancelDateTime = DateTime.Now;
                }                
            }
        }
        #endregion

        /// <summary>
        /// Calls back the party of a clicked history record; it only acts while idle with no
        /// session.
        /// </summary>
        private void _ucCallShowPanel_OnMouseClickCallRecord(CallRecord callRecord)
        {
            if (_callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0)
            {
                //自动回叫
                if (!DispatchHelper.HasCallerAuthority(callRecord.CallID.ToString()))
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucCallShowPanel_OnMouseClickCallRecord", 4, "user has no permission to call");
                    return;
                }
                if (callRecord.CallType == CallType.CallRadio)
                {
                    bool isRadioOffLine = IsRadioOffLine(callRecord.CallID);
                    if (isRadioOffLine)
                    {

                        return;
                    }
                }
                // The record becomes the displayed target but not the chosen one, so
                // CallReport_Stop later restores the previous choice.
                SetDrawCallName(callRecord.CallType, callRecord.CallID, callRecord.ShowName);
                _callPanelStatus = CallPanelStatus.CallOut;
                SendCallResquest(callRecord.CallType, SessionID, callRecord.CallID.ToString());
                _ucPTTButton.CallPanelStatus = _callPanelStatus;
                CallPanelStatus = CallPanelStatus.CallOut;

                this.Invalidate();
            }
        }

        #region //呼叫请求
        /// <summary>
        /// 呼叫发射
        /// </summary>
        /// <param name="callType">呼叫类型</param>
        /// <param name="receiverID">呼叫人id</param>
        public void SendCallResquest(CallType callType, uint sessionID, string receiverID)
        {
            // Sends a call request: moves to CallOut, reserves a VOIP send resource keyed by
            // CmdGUID, fills a CallStatusParam and marks the master busy. On any exception the
            // panel goes back to idle. The server answers through SendCallResponse and
            // CallStatusReport.
            try
            {
                _callMasterTip = string.Empty;
                CallPanelStatus = CallPanelStatus.CallOut;

                SendCallRequestBusinessData data = new SendCallRequestBusinessData();
                string guid = CmdGUID;
                // A new GUID is made only when none is stored; during hang time the stored GUID is
                // reused, so the send resource and a later cancel share it.
                if (string.IsNullOrEmpty(guid))
                {
                    guid = BusinessCenter.GlobalCommandName.GUID;
                    CmdGUID = guid;
                    Console.WriteLine("判断为空，重新赋值 SendCallResquest GUID:----" + guid);
                }
                int codeType = 0;
                int encryptType = 0;
                int encryptKeyID = 0;

                // Codec and encryption stay 0 unless the master is a repeater with RTP enabled and
                // a current channel is found.
                IDMRDigitMaster IHDM = this._pEquipment as IDMRDigitMaster;
                // Codec and encryption come from the current channel only on a repeater master with
                // RTP enabled. In every other case all three are sent as 0.
                if (null != IHDM && this._pEquipment.MasterType == MasterType.RepeaterMaster)
                {
                    if (IHDM.RTPEnable)
                    {
                        int channelID = IHDM.CurrentChannelID;
                        int zoneID = IHDM.CurrentZoneID;
                        IChannel myChannel = IHDM.GetCurrentChannel(zoneID, channelID);
                        if (null != myChannel)
                        {
                            encryptKeyID = myChannel.GetEncryptID();
                            encryptType = myChannel.GetEncryptType();
                            codeType = myChannel.GetCodeType();
                        }
                    }
                }

                // The returned local port is sent as SrcRTPPort after a cast to ushort, so only
                // values 0 to 65535 come through unchanged.
                int rtpPort = VOIPClientLib.VOIP_GetSendResource(guid, codeType, encryptType, encryptKeyID);

                Console.WriteLine("SendCallResquest GUID:----" + guid);
                data.SetCommandGUID(guid);
                data.SetCommandName("Send Call Request");
                string holdFlag = "0";

                // The hold flag is "1" when the last report was hang time (status 2), i.e. the
                // user talks again within the same session.
                if (_callStatusReport != null)
                {
                    if (_callStatusReport.CallStatus == 2)
                    {
                        holdFlag = "1";
                    }
                }
                CallStatusParam call = new CallStatusParam();
                call.SessionID = sessionID;
                call.CallType = callType;
                call.CallKind = CallKind.Normal;
                call.MasterGUID = _pEquipment.GetEquipmentGUID();
                call.SendID = AppConfig.GetInstance.UserName;
                call.SendAlias = AppConfig.GetInstance.DisplayName;
                call.HangTimeFlag = holdFlag;
                call.ReceiverID = receiverID;
                call.SrcIpAddress = 0;
                call.SrcRTPPort = (ushort)rtpPort;
                call.CodecType = codeType;
                call.EncryptType = encryptType;
                call.EncryptKeyID = encryptKeyID;

                data.CallStatusParam = call;
                _pBusinessCenter.SendBusinessData(data, 0);
                // The master stays busy until a failed response, a cancel, hang time, a stop or
                // going offline clears it.
                _pEquipment.IsBusy = true;
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3}",
                  callType.ToString(), receiverID, AppConfig.GetInstance.ServerIP, AppConfig.GetInstance.ServerRTPPort.ToString()));

                string pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                GetShowPicture(pictureGuid);

                // An All Call target shows the fixed English label here rather than the localized
                // name.
                if (receiverID == GlobalDispatch.GetInstance.AllCallNumber.ToString())
                {
                    _callSendAlias = "All Call";
                }
                // M99 calls are shown as group calls in the info panel.
                _ucCallInfoPanel.CallTypeInfo = callType == CallType.M99Call ? CallType.Group : callType;
                _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
                _ucCallInfoPanel.CallerName = string.Format("{0}({1})", _callSendAlias, _callSendID);
                _ucCallInfoPanel.Invalidate();

                // Tip0 stays until the next status report clears or replaces it.
                _callMasterTip = CallPanel_Tip0;
                this.Invalidate(_callMasterTipRect);
                _ucCallInfoPanel.Invalidate();
            }
            catch (Exception ex)
            {
                CallPanelStatus = CallPanelStatus.CallNormal;
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows a person picture: loaded from a local file when GlobalDispatch knows its path,
        /// otherwise a download request is sent and the default image shows meanwhile.
        /// </summary>
        private void GetShowPicture(string pictureGuid)
        {
            try
            {
                string picturePath = pictureGuid;
                bool bFind = GlobalDispatch.GetInstance.GetPicturePath(ref picturePath);
                if (bFind)
                {
                    _imagePeople = Image.FromFile(picturePath); 
                }
                else
                {
                    // 得到图案
                    PictureBusinessData picData = new PictureBusinessData();
                    picData.SetEquipmentGUID(pictureGuid);
                    picData.SetCommandName("Download Picture Request");
                    picData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(picData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                
                this.Invalidate(_rectPeople);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetShowPicture", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion
        #region //呼叫应答
        /// <summary>
        /// 发起呼叫的应答
        /// </summary>
        /// <param name="result"></param>
        /// <param name="rtpPort"></param>
        public void SendCallResponse(string cmdGUID, int result, uint sessionID, ushort rtpPort, uint rtpIP)
        {
            // Handles the server answer to a call request. Result 0 needs nothing here; the call
            // continues through later status reports. Any other result frees the send resource,
            // returns to idle unless offline, drops pending records, plays the error tone and
            // shows Tip3.
            Console.WriteLine("应答回复");
            try
            {
                switch (result)
                {
                    case 0:
                        break;
                    default:
                        {
                            VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                            SessionID = 0;
                            _bInitSendSuccess = false;
                            // Offline wins: a failure never moves an offline panel back to idle.
                            if (_callPanelStatus != CallPanelStatus.CallNot)
                            {
                                CallPanelStatus = CallPanelStatus.CallNormal;
                            }

                            _CallTimeRecord = null;
                            _CallEquipmentRecord = null;
                            _pEquipment.IsBusy = false;
                            _imagePeople = _defautImage;

                            // Tip3 is cleared three seconds later by OnOverTime with state 3,
                            // unless a newer tip has replaced it by then.
                            _callMasterTip = CallPanel_Tip3;
                            //播放提示音
                            SendPlayCallErrorMusic();
                            this.Invoke(new Action(() =>
                            {
                                this.Invalidate(_rectPeople);

                                this.Invalidate(_callMasterTipRect);
                            }));
                            //提示信息
                            StartOverTime(3, 3);
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 1, string.Format("SendCallResponse is Error. Error Result:{0} ", ex.Message + ex.Message));
            }
        }
        #endregion

        #region //呼叫取消
        /// <summary>
        /// 发起呼叫取消请求
        /// </summary>
        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {
            // Handles the answer to a cancel. Result 0 ends the turn: pending records go to the
            // history, the master is freed, the session cleared and the send resource for lpGuid
            // released. Any other result leaves the panel in CallOut with the master busy, unless
            // offline.
            try
            {
                switch (result)
                {
                    case 0:
                        _bInitSendSuccess = false;
                        if (_CallEquipmentRecord != null)
                        {
                            this.Invoke(new Action(() =>
                            {
                                _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord);
                                _ucCallShowPanel.Invalidate();

                            }));
                        }
                        if (_CallTimeRecord != null)
                        {
                            DateTime dt = _CallTimeRecord.StartTime;
                            TimeSpan ts = DateTime.Now - dt;
                            // The timed record shows start time and whole seconds elapsed: started
                            // 12:00:05 and ended 7.8 s later gives "12:00:05 (7s)".
                            _CallTimeRecord.ShowName = string.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)ts.TotalSeconds);
                            _CallTimeRecord.IsCall = false;

                            this.Invoke(new Action(() =>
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
                        break;
                    default:
                        {
                            if (_callPanelStatus != CallPanelStatus.CallNot)
                            {
                                CallPanelStatus = CallPanelStatus.CallOut;
                                _pEquipment.IsBusy = true;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends a cancel for the current session and releases the local send resource at once,
        /// without waiting for CancelCallResponse.
        /// </summary>
        public void CancelCallRequest()
        {
            try
            {
                Console.WriteLine("呼叫取消");
                CancelCallRequestBusinessData data = new CancelCallRequestBusinessData();
                data.SetCommandGUID(CmdGUID);
                Console.WriteLine("CancelCallRequest GUID:----" + CmdGUID);
                data.SetCommandName("Cancel Call Request");
                data.SessionID = SessionID;
                data.masterGUID = _pEquipment.GetEquipmentGUID();

                _pBusinessCenter.SendBusinessData(data, 0);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "Cancel Call Request");
                VOIPClientLib.VOIP_ReleaseSendResource(CmdGUID);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallRequest", 0, ex.Message + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// 切换信道
        /// </summary>
        /// <param name="zoneID"></param>
        /// <param name="channelID"></param>
        public void SwitchChannel(int zoneID, int channelID)
        {
            // Asks the server to move the master to the given zone and channel; the answer arrives
            // through OnSwitchChannel.
            SwitchChannelBusinessData switchChannelData = new SwitchChannelBusinessData();
            switchChannelData.SetCommandGUID(GlobalCommandName.GUID);
            switchChannelData.SetCommandName("Switch Channel");

            switchChannelData.MasterGUID = _pEquipment.GetEquipmentGUID();
            switchChannelData.ZoneID = zoneID;
            switchChannelData.ChannelID = channelID;

            _pBusinessCenter.SendBusinessData(switchChannelData, 0);
            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 3, string.Format("SwitchChannel:   ZoneID:{0}  ChannelID:{1}",
                                                                 zoneID, channelID));


        }
        /// <summary>
        /// Handles a channel-switch answer: stops the spinner, and when isACK is false reloads
        /// zone, channel, mode and alias from the master in EquipmentList. The target then resets
        /// to All Call and SetInitGroupID picks the default for the new channel.
        /// </summary>
        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, MasterType masterMode, bool isACK)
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
                    IDMRDigitMaster digitMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                    if (digitMaster != null)
                    {
                        _CurrentChannelID = digitMaster.CurrentChannelID;
                        _CurrentZoneID = digitMaster.CurrentZoneID;
                        _CurrentMasterType = masterMode;
                        _CurrentChannelAlias = digitMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                        SetChannelImage(0);
                    }
                }
                _choosedCallType = CallType.CallPanel;
                _choosedRadioGuid = string.Empty;
                _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;

                SetDrawCallName(CallType.CallPanel, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);

                SetInitGroupID(_pEquipment as IDMRDigitMaster, -1, CallType.Dispatcher);
                this.Invoke(new Action(() =>
                {
                    this.Invalidate();

                }));
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSwitchChannel", 0, ex.Message + ex.StackTrace);
            }
        }

        #region //呼叫状态更新

        /// <param name="callRecordReport"></param>
        public void CallStatusReport(ICallStatusParam callRecordReport)
        {
            // Entry for calls this panel takes part in. The report is stored first so each handler
            // and later key presses see it. Status 0 goes to CallReport_Receive, 1 to
            // CallReport_Send, 2 to CallReport_HangTime, 3 and 6 and anything else end the call; 4
            // ends it, plays the error tone and shows Tip2. Afterwards any open chooser closes and
            // the panel repaints on the UI thread.
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", 4, "Begin");


                _callMasterTip = string.Empty;
                _callStatusReport = callRecordReport;
                _SrcIpAddress = callRecordReport.SrcIpAddress;
                _SrcRTPPort = callRecordReport.SrcRTPPort;
                switch (callRecordReport.CallStatus)
                {
                    case 0:
                        Console.WriteLine("接收语音" + callRecordReport.cmdGUID);
                        CallReport_Receive(callRecordReport);
                        break;
                    case 1:
                        Console.WriteLine("发射语音" + callRecordReport.cmdGUID);
                        CallReport_Send(callRecordReport);
                        break;
                    case 2:
                        Console.WriteLine("挂起" + callRecordReport.cmdGUID);
                        CallReport_HangTime(callRecordReport);
                        break;
                    case 3:
                        Console.WriteLine("结束" + callRecordReport.cmdGUID);
                        CallReport_Stop();
                        break;
                    case 4:
                        //播放提示音
                        SendPlayCallErrorMusic();
                        CallReport_Stop();
                        //提示 没有权限
                        _callMasterTip = CallPanel_Tip2;
                        this.Invoke(new Action(() =>
                        {
                            this.Invalidate(_callMasterTipRect);
                        }));
                        // Same three-second tip timeout as after a failed send response.
                        StartOverTime(3, 3);
                        break;
                    case 6:
                        _callMasterTip = string.Empty;
                        CallReport_Stop();
                        break;
                    default:
                        {
                            _callMasterTip = string.Empty;
                            CallReport_Stop();
                        }
                        break;
                }

                this.Invoke(new Action(() =>
                {
                    if (_ucChooseInfo != null)
                    {
                        _ucChooseInfo.Close();
                        _ucChooseInfo.Dispose();
                        _ucChooseInfo = null;
                    }
                    this.Invalidate();
                }));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", 4, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", 0, ex.Message + ex.StackTrace);
            }
        }

        ///<summary>
        /// 发送错误音乐
        ///</summary>
        void SendPlayCallErrorMusic()
        {
            // Asks the business center to play the error tone; ProcessBusinessData is used rather
            // than SendBusinessData, which the server requests use.
            BusinessData data = new BusinessData();
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName("PlayCallErrorMusic");
            _pBusinessCenter.ProcessBusinessData(data);
        }
        /// <summary>
        /// 接到 话权(自己发射)
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallReport_Send(ICallStatusParam callRecordReport)
        {
            // Our turn to talk: stores the session, enters CallOut, shows the receiver as target
            // and the dispatcher picture, and opens history records if none are pending. Records
            // persist across turns until AddCallRecord or a cancel flushes them.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Send", 4, "Begin");

            _callStatusReport = callRecordReport;

            SessionID = callRecordReport.SessionID;
            CallPanelStatus = CallPanelStatus.CallOut;

            // int.Parse throws for a non-numeric receiver ID; CallStatusReport then logs the
            // exception and the rest of this handler is skipped.
            SetDrawCallName(callRecordReport.CallType, int.Parse(callRecordReport.ReceiverID),
                callRecordReport.ReceiverAlias);
            this.Invoke(new Action(() =>
            {
                this.Invalidate(_rectMic);

            }));

            string sendID = callRecordReport.SendID;
            //显示图像
            string pictureGuid = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(sendID);
            if (!string.IsNullOrEmpty(pictureGuid))
            {
                GetShowPicture(pictureGuid);
            }

            //界面记录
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
                _CallEquipmentRecord.CallType = CallType.Dispatcher;
                _CallEquipmentRecord.CallKind = _CallKind;
            }
            //更改呼叫名
            _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType;
            _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
            _ucCallInfoPanel.CallerName = string.Format("{0}({1})", callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
            _ucCallInfoPanel.Invalidate();
            _callMasterTip = CallPanel_Tip7;
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Send", 4, "End");
        }

        /// <summary>
        /// 接收到 话权
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallReport_Receive(ICallStatusParam callRecordReport)
        {

            // Someone else is talking: enters CallIn, or CallEmergency for M99 calls, keeps
            // session and command GUID, shows the sender, loads the sender radio's picture, opens
            // records and marks the master busy.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Receive", 4, "Begin CmdGUID= " + CmdGUID);

            _callStatusReport = callRecordReport;
            // CallIn is set first, so for M99 calls the emergency state replaces it right after.
            CallPanelStatus = CallPanelStatus.CallIn;

 

            SessionID = callRecordReport.SessionID;
            CmdGUID = callRecordReport.cmdGUID;
            if (callRecordReport.CallType == CallType.M99Call)
            {
                CallPanelStatus = CallPanelStatus.CallEmergency;
            }

            SetDrawCallName(callRecordReport);

            int id = 0;
            int.TryParse(callRecordReport.SendID, out id);
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(id);
            if (radio != null)
            {
                string GUID = radio.GetImageGUID();
                GetShowPicture(GUID);
            }
            #region //记录信息
            //绘制record;
            if (_CallTimeRecord == null)
            {
                _CallTimeRecord = new CallRecord();
                _CallTimeRecord.StartTime = DateTime.Now;
                _CallTimeRecord.IsCall = false;
            }
            if (_CallEquipmentRecord == null)
            {
                // The sender record is flagged true here and the own-transmission record false in
                // CallReport_Send.
                _CallEquipmentRecord = new CallRecord(callRecordReport.SendAlias, true);
                _CallEquipmentRecord.CallStatus = CallPanelStatus;
                // The ID parsed for the picture lookup above is reused, so a non-numeric SendID
                // gives 0.
                _CallEquipmentRecord.CallID = id;
                _CallEquipmentRecord.CallType = CallType.CallRadio;
                _CallEquipmentRecord.CallKind = _CallKind;
            }
            #endregion
            _pEquipment.IsBusy = true;
            _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType == CallType.M99Call ? CallType.Group : callRecordReport.CallType;
            _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callRecordReport.SendAlias, callRecordReport.SendID);
            // The caller line shows the dispatcher label for private calls to a master and for
            // types other than All Call, group and M99; the others show "alias(id)".
            if (callRecordReport.CallType != CallType.CallPanel && callRecordReport.CallType != CallType.Group && callRecordReport.CallType != CallType.M99Call
                && (callRecordReport.CallType != CallType.CallRadio || DispatchHelper.IsMaster(callRecordReport.ReceiverID)))
            {
                _ucCallInfoPanel.CallerName = _callNameDispatcher;
            }
            else
            {
                _ucCallInfoPanel.CallerName = string.Format("{0}({1})",
                    callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
            }
            _ucCallInfoPanel.Invalidate();
            _callMasterTip = CallPanel_Tip7;

            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Receive", 4, "End");
        }
        /// <summary>
        /// 说话挂起
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallReport_HangTime(ICallStatusParam callRecordReport)
        {
            // The turn ended but the session stays: records are flushed, the master freed and the
            // panel goes idle while keeping SessionID and CmdGUID, so the next press continues the
            // session with hold flag "1".
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_HangTime", 4, "Begin CmdGUID= " + CmdGUID);

            _callStatusReport = callRecordReport;
            AddCallRecord();
            _pEquipment.IsBusy = false;
            // SessionID is set before the state change so ChangeCallPanelStatus sees an open
            // session and keeps the boxes disabled.
            SessionID = callRecordReport.SessionID;
            CmdGUID = callRecordReport.cmdGUID;
            CallPanelStatus = CallPanelStatus.CallNormal;


            _callMasterTip = CallPanel_Tip1;

            // In a private call between a radio and someone other than this user (receiver not our
            // call ID and not "-1") the PTT button is disabled until a stop handler enables it
            // again.
            if (callRecordReport.SendID != EquipmentList.GetIntance.UserAccountInfo.GetUserName()
                && callRecordReport.CallType == CallType.CallRadio
                && callRecordReport.ReceiverID != EquipmentList.GetIntance.UserAccountInfo.GetCallID() && callRecordReport.ReceiverID != "-1")
            {
                this.Invoke(new Action(() => {
                    _ucPTTButton.Enabled = false;
                    _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;
                }));
            }

            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_HangTime", 4, "End");
        }

        /// <summary>
        /// Sets only the displayed target; the chosen target is left alone.
        /// </summary>
        private void SetDrawCallName(CallType callType, int sendID, string sendAlias)
        {
            _callSendType = callType;
            _callSendID = sendID;
            _callSendAlias = sendAlias;
        }
        /// <summary>
        /// Builds the displayed target from a report: group and M99 calls show the receiver group,
        /// All Call the localized name, other types the sender. An ID that fails to parse leaves
        /// _callSendID as it was.
        /// </summary>
        private void SetDrawCallName(ICallStatusParam callStatusParam)
        {
            try
            {
                _callSendType = callStatusParam.CallType;

                int callerID = 0;
                if (_callSendType == CallType.Group || _callSendType == CallType.M99Call)
                {
                    _callSendAlias = callStatusParam.ReceiverAlias;
                    if (int.TryParse(callStatusParam.ReceiverID, out callerID))
                    {
                        _callSendID = int.Parse(callStatusParam.ReceiverID);
                    }
                }
                else if (_callSendType == CallType.CallPanel)
                {
                    _callSendAlias = GlobalDispatch.GetInstance.AllCallName;
                    if (int.TryParse(callStatusParam.ReceiverID, out callerID))
                    {
                        _callSendID = int.Parse(callStatusParam.ReceiverID);
                    }
                }
                else
                {
                    _callSendAlias = callStatusParam.SendAlias;
                    if (int.TryParse(callStatusParam.SendID, out callerID))
                    {
                        _callSendID = int.Parse(callStatusParam.SendID);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetDrawCallName", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Moves pending records into the history list on the UI thread and clears them; the timed
        /// record gets its duration text first. With nothing pending it does nothing.
        /// </summary>
        private void AddCallRecord()
        {
            try
            {
                if (_CallEquipmentRecord != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord);
                    }));
                    _CallEquipmentRecord = null;
                }
                if (_CallTimeRecord != null)
                {
                    DateTime dt = _CallTimeRecord.StartTime;
                    TimeSpan ts = DateTime.Now - dt;
                    _CallTimeRecord.ShowName = string.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)ts.TotalSeconds);
                    _CallTimeRecord.IsCall = false;

                    this.Invoke(new Action(() =>
                    {
                        _ucCallShowPanel.AppendCallRecord(_CallTimeRecord);

                    }));
                    _CallTimeRecord = null;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "AddCallRecord", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 停止说话
        /// </summary>
        private void CallReport_Stop()
        {
            // Ends the call: SessionID is cleared before the state change so the idle branch
            // re-enables the boxes, records are flushed, the chosen target restored, the report
            // cleared and the PTT button enabled again.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Stop", 4, "Begin CmdGUID= " + CmdGUID);

            SessionID = 0;
            AddCallRecord();

            CmdGUID = string.Empty;
            Console.WriteLine("CallReport_Stop赋值空" + CmdGUID);
            SetDrawCallName(_choosedCallType,_choosedCallID,_choosedCallAlias);

            CallPanelStatus = CallPanelStatus.CallNormal;
            _pEquipment.IsBusy = false;
            _imagePeople = _defautImage;
            _callMasterTip = string.Empty;

            _callStatusReport = null;
            this.Invoke(new Action(() =>
            {               
                _ucPTTButton.Enabled = true;
            }));
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallReport_Stop", 4, "End");
        }
        #endregion

        #region //监听呼叫更新
        /// <summary>
        /// 监听 呼叫状态更新
        /// </summary>
        /// <param name="callRecordReport"></param>
        public void CallStatusMonitor(ICallStatusParam callRecordReport)
        {
            // Handles calls this panel only listens to. Caller and callee text is set first, then
            // the status picks the state, and in each active case the PTT button is held at CallIn
            // so the user can't talk into the monitored call. No history records are created here.
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor", 0, "Begin");


                _imagePeople = _defautImage;

                _callMasterTip = string.Empty;
                _callStatusReport = callRecordReport;
                _SrcIpAddress = callRecordReport.SrcIpAddress;
                _SrcRTPPort = callRecordReport.SrcRTPPort;
                CmdGUID = callRecordReport.cmdGUID;
                _ucCallInfoPanel.CallTypeInfo = callRecordReport.CallType;

                _ucCallInfoPanel.CalleeName = string.Format("{0}({1})", callRecordReport.SendAlias, callRecordReport.SendID);
                // Types other than All Call, group, M99 and private show the dispatcher label; so
                // do private calls to a master. Other private and group calls show "alias(id)".
                if (callRecordReport.CallType != CallType.CallPanel && callRecordReport.CallType != CallType.Group && callRecordReport.CallType != CallType.M99Call && callRecordReport.CallType != CallType.CallRadio)
                {
                    _ucCallInfoPanel.CallerName = _callNameDispatcher;
                }
                else if (callRecordReport.CallType == CallType.CallRadio && DispatchHelper.IsMaster(callRecordReport.ReceiverID))
                {
                    _ucCallInfoPanel.CallerName = _callNameDispatcher;
                }
                else if (callRecordReport.CallType == CallType.CallRadio)
                {
                    _ucCallInfoPanel.CallerName = string.Format("{0}({1})",
                       callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
                }
                else
                {
                    _ucCallInfoPanel.CallerName = string.Format("{0}({1})",
                       callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
                }


                switch (callRecordReport.CallStatus)
                {
                    case 0:
                        //响应接收 call
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Receive", 4, "Begin ");


                        SetDrawCallName(callRecordReport);
                        CallPanelStatus = CallPanelStatus.CallIn;
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;

                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Receive", 4, "End");
                        break;
                    case 1:
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Send", 4, "Begin ");

                        SetDrawCallName(callRecordReport);
                        CallPanelStatus = CallPanelStatus.CallOut;
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;


                        // For private and M99 calls the info text and the drawn target switch to
                        // the receiver.
                        if (callRecordReport.CallType != CallType.CallPanel && callRecordReport.CallType != CallType.Group)
                        {
                            _ucCallInfoPanel.CalleeName = string.Format("{0}({1})",
                                callRecordReport.SendAlias, callRecordReport.SendID);
                            _ucCallInfoPanel.CallerName = string.Format("{0}({1})",
                                callRecordReport.ReceiverAlias, callRecordReport.ReceiverID);
                            _callSendAlias = callRecordReport.ReceiverAlias;
                        }                       

                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_Send", 4, "End ");
                        break;
                    case 2:
                        //响应挂起
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_hangtime", 4, "Begin ");



                        CallPanelStatus = CallPanelStatus.CallNormal;
                       
                        // The button stays at CallIn even during hang time of a monitored call, so
                        // the user can't take the turn.
                        _ucPTTButton.CallPanelStatus = CallPanelStatus.CallIn;
                        _callMasterTip = CallPanel_Tip1;
                        

                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor_hangtime", 4, "End ");
                        break;
                    case 3:
                        //监听切换话权
                        CallStatusMonitorStop();
                        break;
                    case 6:
                    default:
                        //监听的话权结束
                        CallStatusMonitorStop();
                        break;
                }
                _ucCallInfoPanel.Invalidate();
                this.Invoke(new Action(() =>
                {
                    if (_ucChooseInfo != null)
                    {
                        _ucChooseInfo.Close();
                        _ucChooseInfo.Dispose();
                        _ucChooseInfo = null;
                    }
                    this.Invalidate();

                }));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor", 0, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 监听的话权结束
        /// </summary>
        private void CallStatusMonitorStop()
        {
            // Ends a monitored call: clears session and GUID before idling, restores the chosen
            // target, frees the master, clears the report and enables the PTT button again.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitorStop", 4, "Begin ");

            SessionID = 0;
            CmdGUID = string.Empty;
            CallPanelStatus = CallPanelStatus.CallNormal;

            SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
            _pEquipment.IsBusy = false;
            _callMasterTip = string.Empty;
            _callStatusReport = null;
            this.Invoke(new Action(()=>
            {
                _ucPTTButton.Enabled = true;
            }));
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitorStop", 4, "End ");
        }
        #endregion


        #region //对超时进行设置
        /// <summary>
        /// Replaces any running timeout with a one-shot timer firing after timeInterval seconds (3
        /// gives 3000 ms) and passes state to OnOverTime.
        /// </summary>
        private void StartOverTime(int timeInterval, object state)
        {
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }

            _timeOut = new Timer(_timerDelegate, state, timeInterval * 1000, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread. States 0 and 1 reset a stalled request or cancel back to
        /// idle unless offline; 3 clears an error tip only if it is still Tip2 or Tip3, so a newer
        /// tip stays. Any other state does nothing.
        /// </summary>
        private void OnOverTime(object state)
        {
            try
            {
                // The state object is read through its text, so an int 3 and the string "3" act
                // the same.
                int iType = int.Parse(state.ToString());
                switch (iType)
                {
                    case 0:
                        CmdGUID = string.Empty;
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            CallPanelStatus = CallPanelStatus.CallNormal;
                        }
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 2, "Send Call Request is overtime");
                        break;
                    case 1:
                        CmdGUID = string.Empty;
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            CallPanelStatus = CallPanelStatus.CallNormal;
                        }
                        SessionID = 0;
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 2, "Cancel Call Request is overtime");
                        break;
                    case 3:
                        if (CallPanel_Tip2.Equals(_callMasterTip) || CallPanel_Tip3.Equals(_callMasterTip))
                        {
                            _callMasterTip = string.Empty;
                        }

                        this.Invoke(new Action(() =>
                        {
                            this.Invalidate(_callMasterTipRect);
                        }));
                        
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnOverTime", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Disposes any running timeout and clears the field.
        /// </summary>
        private void StopOverTime()
        {
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            _timeOut = null;
        }
        #endregion

        #region 旧接口
        /// <summary>
        /// Always returns true and does nothing else.
        /// </summary>
        public bool OnSendCallRequest(ICallStatusParam callSendRequest)
        {
            return true;
        }

        public void OnCancelCallRequest()
        {
            CancelCallRequest();
        }
        #endregion

        #region //联系人/组 更新
        /// <summary>
        /// 联系人资料更新，判断性是否为已联系的资料
        /// </summary>
        /// <param name="radioGuid"></param>
        /// <param name="bDelete"></param>
        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {
            //如果更新的是PrivateCall界面显示资料，则返回这个更新值判断[所有联系人界面PrivateCall始终显示为AllCall]
            try
            {
                // Only an edit of the chosen private radio matters here; it resets the choice to
                // the default target.
                if (radioGuid.Equals(_choosedRadioGuid))
                {
                    SetInitGroupID(_pEquipment as IDMRDigitMaster, -1, CallType.Dispatcher);
                    this.Invoke(new Action(() =>
                    {
                        this.Invalidate();
                    }));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateRadioInfo", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reloads channel, mode and title after the master changed, then checks the chosen target
        /// still fits. Analog masters always use All Call. Digital masters keep the choice if its
        /// ID is in the master's group list, else switch to All Call when available or to the first
        /// known group. The result is saved.
        /// </summary>
        public void UpdateMasterInfo(string equipmentGuid)
        {
            try
            {
                IDMRDigitMaster digitMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(equipmentGuid) as IDMRDigitMaster;
                if (digitMaster != null)
                {
                    _CurrentChannelID = digitMaster.CurrentChannelID;
                    _CurrentZoneID = digitMaster.CurrentZoneID;
                    _CurrentMasterType = digitMaster.Mode;
                    _CurrentChannelAlias = digitMaster.GetChannelAlias(_CurrentZoneID, _CurrentChannelID);
                    SetChannelImage(0);

                    string callPanelName = digitMaster.GetEquipmentName();
                    if (digitMaster.MasterType == MasterType.RepeaterMaster)
                    {
                        IDMRDigitMaster dmrDigitMaster = digitMaster;
                        string repeaterAlias = dmrDigitMaster.RepeaterAlias;
                        callPanelName = string.Format("{0}_{1}", repeaterAlias, callPanelName);
                    }
                    Font f = AppConfig.GetInstance.BigFontBold;
                    _callPanelName = InterceptString(callPanelName, "", f, 270);
                    if (_CurrentMasterType == MasterType.AnalogMaster || _CurrentMasterType == MasterType.RepeaterAnalogMaster)
                    {
                        _choosedCallType = CallType.CallPanel;
                        _choosedRadioGuid = string.Empty;
                        _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                        _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                        SetDrawCallName(CallType.CallPanel, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);
                    }
                    else
                    {
                        List<int> groupIDs = digitMaster.GetGroupIDs();
                        // With an empty group list the current choice is kept.
                        if (groupIDs.Count > 0)
                        {
                            if (!groupIDs.Contains(_choosedCallID))
                            {
                                int callID = GlobalDispatch.GetInstance.AllCallNumber;
                                IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                                if (group != null && groupIDs.Contains(callID))
                                {
                                    _choosedCallType = CallType.CallPanel;
                                    _choosedRadioGuid = string.Empty;
                                    _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                                    _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                                    SetDrawCallName(CallType.CallPanel, GlobalDispatch.GetInstance.AllCallNumber, GlobalDispatch.GetInstance.AllCallName);
                                }
                                else
                                {
                                    foreach (int groupID in groupIDs)
                                    {

                                        IDMRGroup dmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupID);
                                        if (dmrGroup != null)
                                        {
                                            _choosedRadioGuid = string.Empty;
                                            _choosedCallType = CallType.Group;
                                            _choosedCallID = groupID;
                                            _choosedCallAlias = dmrGroup.GetEquipmentName();
                                            SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }

                    this.Invoke(new Action(() =>
                    {
                        this.Invalidate();
                    }));
                    MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", 0, ex.Message + ex.StackTrace);
            }




        }

        /// <summary>
        /// Acts only on the chosen group: a deletion resets to the default target, an edit
        /// refreshes the shown alias.
        /// </summary>
        public void UpdateGroupInfo(int groupID, bool isDelete)
        {
            try
            {
                if (groupID == _choosedCallID)
                {
                    if (isDelete)
                    {
                        SetInitGroupID(_pEquipment as IDMRDigitMaster, -1, CallType.Dispatcher);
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
                    this.Invoke(new Action(() =>
                    {
                        this.Invalidate();
                    }));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateGroupInfo", 0, ex.Message + ex.StackTrace);
            }
        }

        #endregion


        #region 关闭面板事件
        /// <summary>
        /// Tears the panel down on the UI thread: removes the FormClosed handler so Close doesn't
        /// call back in, closes the chooser and unregisters from PopUpCallPanelList. The form is
        /// closed and disposed last, so nothing may use it afterwards.
        /// </summary>
        public void DeleteMySelf(bool bCreate)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    this.FormClosed -= new FormClosedEventHandler(FrmMasterCallPanel_FormClosed);
                    CloseChooseInfoForm();
                    PopUpCallPanelList.GetIntance.RemovePopUpCallPanel(EquipmentGUID);

                    if (bCreate)
                    {
                        // The close event needs the stored report, so with bCreate false or no
                        // report nothing is sent.
                        if (_callStatusReport != null)
                        {
                            if (_callStatusReport.CallStatus != (int)CallStatus.START_RECEIVE || _callStatusReport.CallStatus != (int)CallStatus.START_SEND || _callStatusReport.CallStatus != (int)CallStatus.HOT_RECEIVE)
                            {
                                SendCloseCallPanel();
                            }
                        }
                    }
                    this.Close();
                    this.Dispose();
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeleteMySelf", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Publishes a close event for this master, typed as a mini panel, carrying the stored
        /// report and this session object.
        /// </summary>
        private void SendCloseCallPanel()
        {
            CloseCallPanelData data = new CloseCallPanelData();
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName("CallPanelCloseEvent");
            data.masterGuid = EquipmentGUID;
            data.PanelType = CallPanelType.MiniPanel;
            data.CallStatusParam = _callStatusReport;
            data.callSession = this;
            _pBusinessCenter.ProcessBusinessData(data);
        }
        #endregion


        #region 会话界面重构新增
        /// <summary>
        /// 声音按钮事件
        /// </summary>
        /// <param name="soundDirection"></param>
        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection soundDirection)
        {
            // Stores the direction and, during any call with audio not muted, moves playback of
            // the call's GUID to channel 1 for left or 2 for right.
            try
            {
                _soundDirection = soundDirection;

                if (CallPanelStatus == CallPanelStatus.CallIn || CallPanelStatus == CallPanelStatus.CallEmergency || CallPanelStatus == CallPanelStatus.CallOut)
                {

                    if (_callStatusReport != null && !_bSoundMute)
                    {
                        int soundChannel = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                        VOIPClientLib.VOIP_ModifyAcceptVocChannel(_callStatusReport.cmdGUID, soundChannel);

                    }
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundDirection is Fail Reason:" + ex.Message);
            }
        }

        /// <summary>
        /// 声音开关按钮事件
        /// </summary>
        /// <param name="bMute"></param>
        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            // Mute removes the receive address for the call's GUID. Unmute re-adds it only while
            // receiving (CallIn or emergency) and when the user may be called. Repeater masters
            // supply initial volume, and with RTP also codec and encryption; otherwise zeros are
            // used.
            try
            {
                _bSoundMute = bMute;
                if (CallPanelStatus == CallPanelStatus.CallIn || CallPanelStatus == CallPanelStatus.CallEmergency || CallPanelStatus == CallPanelStatus.CallOut)
                {
                    if (_callStatusReport != null)
                    {
                        if (bMute)
                        {                         
                            VOIPClientLib.VOIP_DeleteAcceptAddress(_callStatusReport.cmdGUID);
                        }
                        else
                        {
                            if (CallPanelStatus == CallPanelStatus.CallIn || CallPanelStatus == CallPanelStatus.CallEmergency)
                            {
                                if(DispatchHelper.HasBeCalledAuthority(_callStatusReport))
                                {
                                    int volumeOfInit = 0;
                                    int codeType = 0;
                                    int encryptType = 0;
                                    int encryptKeyID = 0;
                                    IDMRDigitMaster dGMaster = _pEquipment as IDMRDigitMaster;
                                    if (dGMaster != null && dGMaster.MasterType == MasterType.RepeaterMaster)
                                    {
                                        if (dGMaster.GetVolume() != null)
                                        {
                                            volumeOfInit = dGMaster.GetVolume().GetRecord();
                                        }
                                        if (dGMaster.RTPEnable)
                                        {
                                            int channelID = dGMaster.CurrentChannelID;
                                            int zoneID = dGMaster.CurrentZoneID;
                                            IChannel myChannel = dGMaster.GetCurrentChannel(zoneID, channelID);
                                            if (null != myChannel)
                                            {
                                                encryptKeyID = myChannel.GetEncryptID();
                                                encryptType = myChannel.GetEncryptType();
                                                codeType = myChannel.GetCodeType();
                                            }
                                        }
                                    }

                                    int soundChanel = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                                    VOIPClientLib.VOIP_AddAcceptAddress(_callStatusReport.cmdGUID, _SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID,
                                                                        soundChanel, volumeOfInit, codeType, encryptType);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundStatus is Fail Reason:" + ex.Message);
            }
        }

        public SoundDirection SoundDirection
        {
            get
            {
                return _soundDirection;
            }
            set
            {
                _soundDirection = value;
                this.Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        _ucSoundButton.SoundDirection = value;
                    }
                }));

            }
        }

        /// <summary>
        /// 1 for left, 2 for right, the same mapping the VOIP calls above use.
        /// </summary>
        public int SoundChannel
        {
            get
            {
                return _soundDirection == SoundDirection.LeftSound ? 1 : 2;
            }
        }
        /// <summary>
        /// Setting applies the mute through the sound-button handler, then mirrors it on the button
        /// unless offline.
        /// </summary>
        public bool IsMute
        {
            get
            {
                return _bSoundMute;
            }
            set
            {
                _bSoundMute = value;
                _ucSoundButton_OnChangeSoundStatus(value);
                this.Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null && _callPanelStatus != CallPanelStatus.CallNot)
                    {
                        SoundStatus status = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                        _ucSoundButton.SoundStatus = status;
                    }
                }));
            }
        }

        /// <summary>
        /// Reloads the PTT mode flags after the settings file changed and pushes them to the PTT
        /// button on the UI thread.
        /// </summary>
        public void OnSettingFileEdit()
        {
            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            this.Invoke(new Action(() =>
            {
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel,_isUserExterPTT,_isPressTrigger);
            }));
        }

        /// <summary>
        /// Keyboard PTT; keys not assigned to this panel are ignored. Press-trigger mode: key-down
        /// while idle starts a call, otherwise it sets _bShortFlag so the release cancels an
        /// outgoing call with 500 ms debounce. Long-press mode: holding starts one call, at most
        /// one start per second, and release cancels.
        /// </summary>
        public void SetPressKeyBoard(bool bKeyDown, string keyData)
        {
            try
            {
                bool isPressKey = IsAnswerPressKey(keyData);
                if (!isPressKey)
                {
                    return;
                }
                if (_isPressTrigger)
                {
                    //一次沟通
                    DateTime startTime = DateTime.Now;
                    if (bKeyDown)
                    {
                        // Idle means no report, or hang time of a call that is not only monitored;
                        // && binds tighter than || here.
                        if (_callPanelStatus == CallPanelStatus.CallNormal
                            && (_callStatusReport == null || _callStatusReport.CallStatus == 2 && !_callStatusReport.IsCallMonitor))
                        {
                            _bShortFlag = false;
                            startTime = DateTime.Now;
                            if (_callSendType == CallType.CallRadio)
                            {
                                bool isRadioOffLine = IsRadioOffLine(_callSendID);
                                if (isRadioOffLine)
                                {
                                    return;
                                }
                            }

                            if (_callStatusReport != null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                            {
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetPressKeyBoard-shotPress", 4, "user has no permission to call");
                                return;
                            }
                            //发起呼叫
                            SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                        }
                        else
                        {
                            _bShortFlag = true;
                        }
                    }
                    else
                    {
                        if ((DateTime.Now - startTime).TotalMilliseconds > 1000 && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                        }
                        else if (_bShortFlag)
                        {
                            if (_callPanelStatus == CallPanelStatus.CallOut)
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
                    //长按
                    if (bKeyDown)
                    {
                        //保证1秒内只能按下一次
                        if (DateTime.Now <= longPressKeyDownTime.AddSeconds(1))
                        {
                            return;
                        }
                        if (_callPanelStatus == CallPanelStatus.CallNormal && !_bLongPress)
                        {
                            if (_callStatusReport == null || _callStatusReport.CallStatus == 2 && !_callStatusReport.IsCallMonitor)
                            {
                                // E.g. a key-down accepted at t = 0 blocks others until t = 1 s;
                                // together with _bLongPress this filters key autorepeat while
                                // held.
                                longPressKeyDownTime = DateTime.Now;
                                if (_callSendType == CallType.CallRadio)
                                {
                                    bool isRadioOffLine = IsRadioOffLine(_callSendID);
                                    if (isRadioOffLine)
                                    {
                                        return;
                                    }
                                }
                                if (_callStatusReport != null && !DispatchHelper.HasCallerAuthority(_callStatusReport, _callPanelStatus))
                                {
                                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetPressKeyBoard-longPress", 4, "user has no permission to call");
                                    return;
                                }
                                _bLongPress = true;
                                //发起呼叫
                                SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                            }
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
                                // Back-dating by one second lets the next key-down start a call at
                                // once.
                                longPressKeyDownTime = DateTime.Now.AddSeconds(-1);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetPressKeyBoard", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 判断radio 是否离线
        /// </summary>
        /// <param name="radioID"></param>
        /// <returns></returns>
        private bool IsRadioOffLine(int radioID)
        {
            // A radio counts as offline when its "Disable" status is nonzero; unknown IDs and
            // lookup errors count as online, so the call goes ahead.
            try
            {
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                if (radio != null)
                {
                    bool bOffLine = (((IDMREquipment)radio).GetStatus("Disable") == 0 ? 0 : 1) != 0;
                    return bOffLine;
                }
                return false;
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IsRadioOffLine", 0, ex.Message + ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// A key belongs to this panel when it matches the master's own shortcut (if enabled), or
        /// matches the global PTT hotkey while that hotkey is enabled and this panel is checked.
        /// keyData is Keys text such as "F5".
        /// </summary>
        private bool IsAnswerPressKey(string keyData)
        {
            bool isShortKeyPtt = _pEquipment.IsShortCutKey;
            string shorkKey = _pEquipment.ShortCutKey;
            bool isPPlusHotKey = AppConfig.GetInstance.IsPPTHotKey;
            string pttHotkey = AppConfig.GetInstance.PPTHotkey;
            bool bShortKeyPressed = isShortKeyPtt && shorkKey.Equals(keyData);
            bool isCallPanelPressed = _pEquipment.IsCheckCallPanel;
            if (isPPlusHotKey)
            {
                if (isCallPanelPressed && pttHotkey.Equals(keyData))
                {
                    return true;
                }
            }
            return bShortKeyPressed;
        }

        /// <summary>
        /// External PTT device input; it acts only while this panel is checked and external PTT is
        /// enabled. Down starts a call while idle, skipping offline radios; up cancels an outgoing
        /// call unless the report marks it monitored.
        /// </summary>
        public void SetUserExterPTT(bool bDown)
        {
            if (_IsCheckCallPanel && _isUserExterPTT)
            {
                if (bDown)
                {
                    if (_callPanelStatus == CallPanelStatus.CallNormal)
                    {
                        if (_callSendType == CallType.CallRadio)
                        {
                            bool isRadioOffLine = IsRadioOffLine(_callSendID);
                            if (isRadioOffLine)
                            {

                                return;
                            }
                        }
                        //发起呼叫
                        SendCallResquest(_callSendType, SessionID, _callSendID.ToString());
                    }
                }
                else
                {
                    if (_callPanelStatus == CallPanelStatus.CallOut && (_callStatusReport == null || !_callStatusReport.IsCallMonitor))
                    {
                        CancelCallRequest();
                    }
                }
            }
        }
        #endregion




        /// <summary>
        /// 替换内容
        /// </summary>
        /// <param name="value0"></param>
        /// <param name="logContent"></param>
        /// <returns></returns>
        public string ReplaceContent(string value0, string logContent)
        {
            // Replaces every "{0}" in logContent with value0, e.g. ("5", "Group {0}") gives "Group
            // 5"; text without it comes back unchanged.
            try
            {
                if (logContent.Contains("{0}"))
                {
                    logContent = logContent.Replace("{0}", value0);
                }
                return logContent;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ReplaceContent", 0, ex.Message + ex.StackTrace);
                return logContent;
            }
        }

        /// <summary>
        /// Timer callback: advances the spinner frame and repaints only the icon area.
        /// </summary>
        private void OnChannelRefresh(object state)
        {
            CheckOnlineOffset = CheckOnlineOffset + 1;
            this.Invalidate(_rectChannelType);
        }


        private int CheckOnlineOffset
        {
            set
            {
                // Wraps at 12: 11 + 1 gives 0, so the frames run 0 to 11.
                if (value >= 12)
                {
                    _ChannelImageOffset = 0;
                }
                else
                {
                    _ChannelImageOffset = value;
                }
            }
            get
            {
                return _ChannelImageOffset;
            }
        }





        //拖动窗口
        protected override void WndProc(ref Message m)
        {
            // A left press on the title bar, not on the check box or close button, is rewritten as
            // WM_NCLBUTTONDOWN on the caption, so Windows drags this borderless form.
            if (m.Msg == 0x201 && _rectCallLabel.Contains(_mouseMove)
                && !_rectCheck.Contains(_mouseMove) && !_rectClose.Contains(_mouseMove))//WM_LBUTTONDOWN
            {
                m.Msg = 0xA1;
                m.LParam = IntPtr.Zero;
                m.WParam = new IntPtr(2); //HTCAPTION
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Entry for a call handed to the panel: syncs the check box from the master, stores
        /// report, session and GUID, then routes to monitor or report handling. A null argument is
        /// ignored, and it returns true either way.
        /// </summary>
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            if (pCallStatusParam != null)
            {
                IsCheckCallPanel = _pEquipment.IsCheckCallPanel;



                //处理呼叫
                _callStatusReport = pCallStatusParam;
                SessionID = pCallStatusParam.SessionID;
                CmdGUID = pCallStatusParam.cmdGUID;

                bool bCallMonitor = pCallStatusParam.IsCallMonitor;
                if (bCallMonitor)
                {
                    CallStatusMonitor(pCallStatusParam);
                }
                else
                {
                    CallStatusReport(pCallStatusParam);
                }
            }
            return true;
        }

        /// <summary>
        /// Latest stored report, or null when no call is tracked.
        /// </summary>
        public ICallStatusParam GetCallStatusParam
        {
            get
            {
                return _callStatusReport;
            }
        }


        /// <summary>
        /// Key events reach SetPressKeyBoard as Keys text after the base handler has run.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SetPressKeyBoard(true, e.KeyData.ToString());
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            SetPressKeyBoard(false, e.KeyData.ToString());
        }


        public void OnSipCallRequestAck(bool isPTTUp, string result)
        {

        }

        public void SetSipCallRequest(ICallStatusParam callRecordStatus)
        {

        }

        /// <summary>
        /// Forces idle without telling the server: clears session, GUID, pending records and
        /// report, restores the chosen target and frees the master.
        /// </summary>
        public void SetCallStatusInit()
        {
            try
            {
                SessionID = 0;
                CmdGUID = string.Empty;
                SetDrawCallName(_choosedCallType, _choosedCallID, _choosedCallAlias);

                CallPanelStatus = CallPanelStatus.CallNormal;
                _pEquipment.IsBusy = false;
                _imagePeople = _defautImage;
                _callMasterTip = string.Empty;

                _CallEquipmentRecord = null;
                _CallTimeRecord = null;
                _callStatusReport = null;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reloads localized strings; an All Call target gets the new name at once, other targets
        /// keep their alias.
        /// </summary>
        public void ChangeLanguage()
        {
            Font font = AppConfig.GetInstance.BigFontBold;

            _allCallName = GlobalDispatch.GetInstance.AllCallName;
            _allCallName = GlobalDispatch.GetInstance.AllCallName;

            if(_callSendID==GlobalDispatch.GetInstance.AllCallNumber)
            {
                _callSendAlias = _allCallName;
            }


            //呼叫提示
            CallPanel_Tip0 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip0");
            CallPanel_Tip1 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip1");
            CallPanel_Tip2 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip2");
            CallPanel_Tip3 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip3");
            CallPanel_Tip4 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip4");
            CallPanel_Tip7 = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_Tip7");
            _callNameDispatcher = GlobalDispatch.GetInstance.GetLanguageName("CallNameDispatcher");

            _ucCallInfoPanel.ChangeLanguage();
            _ucCallInfoPanel.Invalidate();
            this.Invalidate();
        }
        /// <summary>
        /// When a private radio is the chosen target, resets to the default target.
        /// </summary>
        public void SetShowPrivateCall()
        {
            try
            {
                if (_choosedCallType == CallType.CallRadio)
                {
                    SetInitGroupID(_pEquipment as IDMRDigitMaster, -1, CallType.Dispatcher);
                    this.Invoke(new Action(() =>
                    {
                        this.Invalidate();
                    }));
                }
            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetShowPrivateCall", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks a target is usable on this master. Digital: All Call and group need a known group
        /// with callID, a radio a known radio, other types the All Call group known and in the
        /// master's list. Analog masters accept only the All Call number. Errors give false.
        /// </summary>
        private bool IsExistCallObject(CallType callType,int callID)
        {
            try
            {
                //选择 先不通过Master管理判断
                int allCallID=GlobalDispatch.GetInstance.AllCallNumber;
                if (_CurrentMasterType != MasterType.AnalogMaster && _CurrentMasterType != MasterType.RepeaterAnalogMaster)
                {
                    IDMRDigitMaster digitMaster = _pEquipment as IDMRDigitMaster;
                    int groupCount = digitMaster.GetGroupCount();
                    List<int> groupIDs = digitMaster.GetGroupIDs();
                    bool bExist = false;

                    if (callType == CallType.CallPanel)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (group != null)
                        {
                            bExist = true;
                        }
                    }
                    else if(callType == CallType.Group)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (group != null)
                        {
                            bExist = true;
                        }
                    }
                    else if(callType == CallType.CallRadio)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(callID);
                        if(radio!=null)
                        {
                            bExist = true;
                        }
                    }
                    else
                    {
                        //先通过Master管理判断
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(allCallID);
                        if (groupIDs.Contains(allCallID) && group!=null)
                        {
                            bExist = true;
                        }
                    }
                    return bExist;
                }
                return callID==allCallID;

            }
            catch(Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IsExistCallObject", 0, ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Picks the chosen target, copies it to the displayed target and saves it. Digital: the
        /// requested type and ID when found (a radio must also be online), the default type meaning
        /// All Call if the master has it; otherwise the first group in the master's list known to
        /// EquipmentList. Analog: All Call.
        /// </summary>
        private void SetInitGroupID(IDMRDigitMaster pDigitMaster,int chooseGroupID=-1, CallType callType = CallType.Dispatcher)
        {
            try
            {
                if (_CurrentMasterType != MasterType.AnalogMaster && _CurrentMasterType != MasterType.RepeaterAnalogMaster)
                {

                    int groupCount = pDigitMaster.GetGroupCount();
                    List<int> groupIDs = pDigitMaster.GetGroupIDs();
                    //去查询有没有设置，设置过就用设置好的
                    bool bFind = false;
                    if(callType == CallType.CallPanel)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(chooseGroupID);
                        if (group != null)
                        {
                            _choosedCallType = CallType.CallPanel;
                            _choosedCallID = chooseGroupID;
                            _choosedCallAlias = group.GetEquipmentName();
                            _choosedRadioGuid = string.Empty;
                            bFind = true;
                        }
                        
                    }
                    else if(callType== CallType.Group)
                    {
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(chooseGroupID);
                        if (group != null)
                        {
                            _choosedCallID = chooseGroupID;
                            // A group with the All Call number is stored as an All Call target.
                            if (_choosedCallID == GlobalDispatch.GetInstance.AllCallNumber)
                            {
                                _choosedCallType = CallType.CallPanel;
                            }
                            else
                            {
                                _choosedCallType = CallType.Group;
                            }
                            _choosedCallAlias = group.GetEquipmentName();
                            _choosedRadioGuid = string.Empty;
                            bFind = true;
                        }

                    }
                    else if(callType == CallType.CallRadio)
                    {
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(chooseGroupID);
                        if(radio!=null)
                        {
                            // Only an online radio, with "Disable" status 0, is accepted as a
                            // restored private target.
                            bool bOnLine = radio.GetStatus("Disable") == 0;
                            if(bOnLine)
                            {
                                _choosedRadioGuid = radio.GetEquipmentGUID();
                                _choosedCallType = CallType.CallRadio;
                                _choosedCallID = chooseGroupID;
                                _choosedCallAlias = radio.GetEquipmentName();
                                bFind = true;
                            }
                        }

                    }
                    else
                    {
                        int callID = GlobalDispatch.GetInstance.AllCallNumber;
                        IDMRGroup group = EquipmentList.GetIntance.GetDMRGroupByGroupID(callID);
                        if (groupIDs.Contains(callID) && group != null)
                        {
                            _choosedRadioGuid = string.Empty;
                            _choosedCallType = CallType.CallPanel;
                            _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                            _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                            bFind = true;
                        }
                    }

                    // If nothing matched and none of the master's groups is known, the previous
                    // choice stays.
                    if (!bFind)
                    {
                        foreach (int groupID in groupIDs)
                        {
                            IDMRGroup dmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupID);
                            if (dmrGroup != null)
                            {
                                _choosedCallID = groupID;
                                if (_choosedCallID == GlobalDispatch.GetInstance.AllCallNumber)
                                {
                                    _choosedCallType = CallType.CallPanel;
                                }
                                else
                                {
                                    _choosedCallType = CallType.Group;
                                }
                                _choosedCallID = groupID;
                                _choosedCallAlias = dmrGroup.GetEquipmentName();
                                _choosedRadioGuid = string.Empty;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Analog masters always use All Call.
                    _choosedCallType = CallType.CallPanel;
                    _choosedCallID = GlobalDispatch.GetInstance.AllCallNumber;
                    _choosedCallAlias = GlobalDispatch.GetInstance.AllCallName;
                    _choosedRadioGuid = string.Empty;
                }

                // The displayed target follows the choice, so the group box and PTT use it right
                // away.
                _callSendType = _choosedCallType;
                _callSendID = _choosedCallID;
                _callSendAlias = _choosedCallAlias;

                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_pEquipment.GetEquipmentGUID(), _choosedCallID, (int)_choosedCallType);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetInitGroupID", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the sender from a call-info message into the pending party record and the
        /// displayed target on the UI thread, and shows the dispatcher label as caller. A null
        /// message is ignored.
        /// </summary>
        public void OnCallInfoUpdate(CallInfo callInfo)
        {
            if (callInfo != null)
            {
                this.Invoke(new Action(() =>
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
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallInfoUpdate", 4, "_CallEquipmentRecord ==null");
                    }
                    _callSendType = callInfo.CallType;
                    // A non-numeric SendID gives 0 as the displayed ID.
                    int.TryParse(callInfo.SendID, out _callSendID);


                    _ucCallInfoPanel.CallTypeInfo = callInfo.CallType;
                    _ucCallInfoPanel.CallerName = _callNameDispatcher;
                    _ucCallInfoPanel.CalleeName = string.Format("{0}({1})",
                        callInfo.SendAlias, callInfo.SendID);
                    _ucCallInfoPanel.Invalidate();
                }));
            }
        }
    }
}

/*
 * Shows one active call as a fixed 150x32 owner-drawn strip: a state-dependent background image, a
 * caller name cut to fit, an optional call-kind icon and an optional speaker/mute icon. Status
 * objects arrive through SetCallStatusParam, CallStatusReport or CallStatusMonitor. These store
 * the status, pick the name and images for SIP, dispatcher or any other (master) call kind, and
 * then repaint through Invoke on the control's thread. Muting goes to the VOIP library through
 * SetVolueMute, which removes or re-registers the receive address for the call's cmdGUID. An
 * incoming SIP request loops a ring wave through DirectSound until the call connects or the panel
 * is deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.DirectSound;
using System.IO;
using DispatchPlugin;
using BusinessCenter;
using BasicDataContainer;

namespace DispatchPlugin
{
    /// <summary>
    /// Each instance is identified by the guid given at construction, and every close or popup
    /// event carries that guid.
    /// </summary>
    public class miniCallPanel : Control, IMiniCallSession
    {
        /// <summary>
        /// Raised with the panel's current guid when the call ends, is refused or cancelled, or the
        /// user clicks the panel; the panel itself is passed along with it.
        /// </summary>
        public event Action<string, miniCallPanel> OnCloseMiniCallPanel;
        /// <summary>
        /// Raised only by OnCancelCallRequest, carrying the CmdGUID of the call being cancelled.
        /// </summary>
        public event Action<string> OnSendCancelResponse;
        /// <summary>
        /// Raised only from DeleteMySelf(true), so only after a left click outside the volume icon;
        /// it passes the stored status object.
        /// </summary>
        public event Action<string, ICallStatusParam, IMiniCallSession> OnClickPopUpCallPanel;
        /// <summary>
        /// Call-kind icon drawn at _Recttitle; the master handlers never set it, so master calls
        /// show no icon.
        /// </summary>
        private Image _titleImage = null;
        /// <summary>
        /// Background image, replaced whenever a status report or CallPanelStatus changes; it
        /// starts as the call-ended picture.
        /// </summary>
        private Image _miniCallPanel = Resource.MiniPanel_callend;
        private Image _volueImage = Resource.MiniPanel_volume;
        private Rectangle _Recttitle = new Rectangle(8, 7, 16, 16);
        /// <summary>
        /// Serves both as the hit area for the mute toggle in OnMouseUp and as the place the volume
        /// icon is drawn; both need _volueFlag.
        /// </summary>
        private Rectangle _rectVolue = new Rectangle(120, 6, 24, 24);
        private string _callShowName = string.Empty;
        /// <summary>
        /// Key sent with close and popup events; CallStatusReport_SIP replaces it with the SIP call
        /// guid.
        /// </summary>
        private string _masterGuid = string.Empty;
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        /// <summary>
        /// Latest status object; it is null until the first report arrives, and SetVolueMute does
        /// nothing while it is null.
        /// </summary>
        private ICallStatusParam _pCallRecordReport = null;
        private bool _isMute = false;
        private SoundDirection _soundDirection = SoundDirection.left;
        /// <summary>
        /// Set true only by a Connecting status. Every report or monitor call resets it to false
        /// first, so the volume icon disappears on any later state.
        /// </summary>
        private bool _volueFlag = false;
        private Font _font = ClientConfig.AppConfig.GetInstance.BigFontBold;
        private Color _fontColort = ColorTranslator.FromHtml("#1a1d29");
        private string className = "DispatchPlugin.miniCallPanel.";
        /// <summary>
        /// Looping ring buffer, created on the first SIP request and reused afterwards; it stays
        /// null if no matching device or wave file was found.
        /// </summary>
        private SecondaryBuffer secondary_buffer;

        public miniCallPanel(string masterGuid)
        {
            // UserPaint with double buffering makes DrawBackImage the only thing painting the
            // control.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage, true);
            _masterGuid = masterGuid;
            // Equal minimum and maximum sizes pin the control to 150x32, which matches the
            // hard-coded rectangles used in DrawBackImage.
            MinimumSize = new Size(150, 32);
            MaximumSize = new Size(150, 32);
        }

        public bool IsMute
        {
            get { return _isMute; }
            // Applies the mute to the VOIP library at once, then repaints through Invoke so the
            // property can be set from any thread; an Invoke failure, such as no window handle
            // yet, is swallowed after the mute has already been applied.
            set
            {
                _isMute = value;
                SetVolueMute();
                try
                {
                    Action action = () =>
                    {
                        Invalidate();
                    };
                    base.Invoke(action);
                }
                catch
                {
                }
            }
        }

        public SoundDirection SoundDirection
        {
            get { return _soundDirection; }
            set { _soundDirection = value; }
        }

        public int SoundChannel
        {
            // Returns 1 for a left direction and 2 for any other direction; the value is passed to
            // VOIP_AddAcceptAddress as the sound channel.
            get
            {
                if (_soundDirection == SoundDirection.left)
                {
                    return 1;
                }
                return 2;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackImage(e.Graphics);
        }

        /// <summary>
        /// Composes the whole strip in an off-screen bitmap and then copies it onto the control.
        /// When a status exists and its kind is not CK_Master, the name starts at x=25 and is cut
        /// to 100 px, leaving room for the icon at 8..24. Otherwise it starts at x=3 with 120 px.
        /// </summary>
        private void DrawBackImage(Graphics g)
        {
            Bitmap img = new Bitmap(this.Width, this.Height);
            using (Graphics imgg = Graphics.FromImage(img))
            {
                imgg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                imgg.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                imgg.DrawImage(_miniCallPanel, new Rectangle(0, 0, 150, 32));
                PointF pt = new PointF(3, 8);
                int length = 120;
                if ((_pCallRecordReport != null) && (_pCallRecordReport.CallKind != CallKind.CK_Master)) 
                {
                    pt = new PointF(25, 8);
                    length = 100;
                }
                string Name = InterceptString(_callShowName, _font, length);
                imgg.DrawString(Name, _font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), pt);
                if (_volueFlag == true)
                {
                    // Choosing the mute or volume picture at paint time means a mute toggle only
                    // needs a repaint.
                    _volueImage = _isMute ? Resource.MiniPanel_mute : Resource.MiniPanel_volume;
                    imgg.DrawImage(_volueImage, _rectVolue);
                }

                if (_titleImage != null)
                {
                    imgg.DrawImage(_titleImage, _Recttitle);
                }

                g.DrawImage(img, 0, 0);
                imgg.Dispose();
                img.Dispose();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A left click inside the visible volume icon toggles mute; a left click anywhere else
            // deletes the panel and requests the full call panel.
            if (e.Button == MouseButtons.Left)
            {
                if ((_volueFlag == true) && (_rectVolue.Contains(e.Location) == true))
                {
                    // Writes the field directly instead of going through IsMute, so no Invoke is
                    // made and only the icon rectangle is repainted.
                    _isMute = !_isMute;
                    SetVolueMute();
                    Invalidate(_rectVolue);
                }
                else
                {
                    DeleteMySelf(true);
                }
            }
        }

        /// <summary>
        /// 删除界面接口
        /// </summary>
        public void DeleteMySelf(bool bCreate)
        {
            try
            {
                // Runs on the control's thread. The close event fires first, then the popup
                // request when bCreate is true, then the ring is stopped for guids containing the
                // SIP call marker. The SIP Connecting state passes false so the panel closes
                // without a popup. Exceptions are logged.
                Action action = () =>
                {
                    if (OnCloseMiniCallPanel != null)
                    {
                        OnCloseMiniCallPanel(_masterGuid, this);
                    }
                    if ((bCreate == true) && (OnClickPopUpCallPanel != null))
                    {
                        OnClickPopUpCallPanel(_masterGuid, (ICallStatusParam)this._pCallRecordReport, this);
                    }
                    if (_masterGuid.Contains("{SIPCallGuid"))
                    {
                        StopPhoneRing();
                    }
                };
                base.Invoke(action);
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeleteMySelf", (int)LogOption.DefaultLevel, err.Message + err.StackTrace);
            }
        }

        private void SetVolueMute()
        {
            // Muting removes the receive address for cmdGUID. Unmuting re-registers it with the
            // server IP, the configured sound card, SoundChannel and volume, codec and encryption
            // values. Those three values stay 0 unless the panel's guid maps to a repeater-type
            // digit master. Codec and encryption also need RTPEnable and a current channel.
            if (_pCallRecordReport != null)
            {
                if (_isMute == true)
                {
                    VOIPClientLib.VOIP_DeleteAcceptAddress(_pCallRecordReport.cmdGUID);
                }
                else
                {
                    int nVolumn = 0;
                    int nCode = 0;
                    int nEnct = 0;

                    // The lookup uses the panel's own guid, not the MasterGUID of the status
                    // object.
                    IDMRDigitMaster dMRMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(_masterGuid) as IDMRDigitMaster;
                    if ((dMRMaster != null) && (dMRMaster.MasterType == MasterType.RepeaterMaster))
                    {
                        IVolume volume = dMRMaster.GetVolume();
                        if (volume != null)
                        {
                            nVolumn = volume.GetRecord();
                        }

                        if (dMRMaster.RTPEnable == true)
                        {
                            int currentChannelID = dMRMaster.CurrentChannelID;
                            int currentZoneID = dMRMaster.CurrentZoneID;
                            IChannel channel = dMRMaster.GetCurrentChannel(currentZoneID, currentChannelID) as IChannel;
                            if (channel != null)
                            {
                                channel.GetEncryptID();
                                nEnct = channel.GetEncryptType();
                                nCode = channel.GetCodeType();
                            }
                        }
                    }

                    VOIPClientLib.VOIP_AddAcceptAddress(_pCallRecordReport.cmdGUID, _pCallRecordReport.SrcRTPPort,
                        GlobalDispatch.GetInstance.GetServerIP(), ClientConfig.AppConfig.GetInstance.SoundCardID,SoundChannel, nVolumn, nCode, nEnct);
                }
            }
        }

        private string InterceptString(string showText, Font f, float length)
        {            
            // Returns the text unchanged if it measures narrower than length. Otherwise it drops
            // the last character, one at a time, until the shortened text plus "..." measures
            // under length. For example, with length 100 and a name measuring 130 px, characters
            // are removed until the text with the ellipsis is below 100 px.
            SizeF sz;
            using (Graphics mg = base.CreateGraphics())
            {
                sz = mg.MeasureString(showText, f);
            }
            if (sz.Width < length)
            {
                return showText;
            }
            else
            {
                do
                {
                    showText = showText.Remove(showText.Length - 1);
                    string newShowText = showText + "...";
                    using (Graphics mg = base.CreateGraphics())
                    {
                        sz = mg.MeasureString(newShowText, f);
                    }
                } while (sz.Width >= length);
                return showText + "...";
            }
        }
        #region Master呼叫界面

        public string EquipmentGUID
        {
            // For SIP calls this is the value returned by GetSipCallGuid, not the guid passed to
            // the constructor.
            get { return _masterGuid; }
        }
        /// <summary>
        /// 呼叫上报处理
        /// </summary>
        /// <param name="callRecordReport"></param>
        public void CallStatusReport(ICallStatusParam callRecordReport)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)LogOption.TelnetLevel, "Begin");
                // The status is stored before dispatching because the SIP handler and SetVolueMute
                // read _pCallRecordReport. SIP and dispatcher kinds get their own handlers, and
                // every other kind is handled as a master call. The repaint uses Invoke, and any
                // exception, including one from Invoke, is logged.
                _volueFlag = false;
                _pCallRecordReport = callRecordReport;
                this.CmdGUID = callRecordReport.cmdGUID;
                if (_pCallRecordReport.CallKind == CallKind.CK_SIP)
                {
                    CallStatusReport_SIP(callRecordReport);
                }
                else if (_pCallRecordReport.CallKind == CallKind.CK_Dispatcher)
                {
                    CallStatusReport_Dispatcher(callRecordReport);
                }
                else
                {
                    CallStatusReport_Master(callRecordReport);
                }
                Action action = () =>
                {
                    Invalidate();
                };
                base.Invoke(action);
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)LogOption.TelnetLevel, "End");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", (int)LogOption.TelnetLevel, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 调度台呼叫状态上报处理
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallStatusReport_Dispatcher(ICallStatusParam callRecordReport)
        {
            // Set on every dispatcher report. Only the close branch below and OnCancelCallRequest
            // clear it.
            GlobalDispatch.GetInstance.IsDispatchCall = true;
            _callShowName = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
            _fontColort = ColorTranslator.FromHtml("#1a1d29");
            // Connecting shows an incoming intercom with the volume icon. Connected only sets the
            // icon and keeps the background. Finished shows the ended look. Refused, Dealed,
            // Monitor and any other state raise the close event on the calling thread.
            switch (callRecordReport.CallStatus)
            {
                case CallStatus.CS_Connecting:
                    _titleImage = Resource.MiniPanel_INTERCOMico;
                    _volueFlag = true;
                    _miniCallPanel = Resource.MiniPanel_callin;
                    _callPanelStatus = CallPanelStatus.CallIn;
                    break;
                case CallStatus.CS_Connected:
                    _titleImage = Resource.MiniPanel_INTERCOMico;
                    break;
                case CallStatus.CS_CallFinished:
                    _titleImage = Resource.MiniPanel_INTERCOMico_callend;
                    _miniCallPanel = Resource.MiniPanel_callend;
                    _callPanelStatus = CallPanelStatus.CallNormal;
                    _fontColort = ColorTranslator.FromHtml("#acb3ea");
                    break;
                case CallStatus.CS_Refused:
                case CallStatus.CS_Dealed:
                case CallStatus.CS_Monitor:
                default:
                    GlobalDispatch.GetInstance.IsDispatchCall = false;
                    if (OnCloseMiniCallPanel != null)
                    {
                        OnCloseMiniCallPanel(_masterGuid, this);
                    }
                    _callPanelStatus = CallPanelStatus.CallNormal;
                    break;
            }
        }
        /// <summary>
        /// Master呼叫状态上报处理
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallStatusReport_Master(ICallStatusParam callRecordReport)
        {
            // Any exception in this handler, for example from the equipment lookup or the casts,
            // is swallowed, and the name and images keep their previous values.
            try
            {
                IDMRMaster dMRMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(callRecordReport.MasterGUID) as IDMRMaster;
                if (dMRMaster.MasterType == MasterType.RepeaterMaster)
                {
                    IDMRDigitMaster digitMaster = dMRMaster as IDMRDigitMaster;
                    string repeaterAlias = digitMaster.RepeaterAlias;
                    string equipmentName = dMRMaster.GetEquipmentName();
                    // A repeater named by alias "R1" with equipment name "Base" is shown as
                    // "R1_Base".
                    _callShowName = string.Format("{0}_{1}", repeaterAlias, equipmentName);
                }
                else
                {
                    _callShowName = dMRMaster.GetEquipmentName();
                }
                _fontColort = ColorTranslator.FromHtml("#1a1d29");
                switch (callRecordReport.CallStatus)
                {
                    case CallStatus.CS_Connecting:
                        _volueFlag = true;
                        // Emergency calls differ only in the Connecting background; the status is
                        // still CallIn.
                        if (callRecordReport.CallType == CallType.RT_Emergency)
                        {
                            _miniCallPanel = Resource.MiniPanel_emerg;
                        }
                        else
                        {
                            _miniCallPanel = Resource.MiniPanel_callin;
                        }
                        _callPanelStatus = CallPanelStatus.CallIn;
                        break;
                    case CallStatus.CS_Connected:
                        _miniCallPanel = Resource.MiniPanel_callout;
                        _callPanelStatus = CallPanelStatus.CallOut;
                        break;
                    case CallStatus.CS_CallFinished:
                        _miniCallPanel = Resource.MiniPanel_callend;
                        _callPanelStatus = CallPanelStatus.CallNormal;
                        _fontColort = ColorTranslator.FromHtml("#acb3ea");
                        break;
                    case CallStatus.CS_Refused:
                    case CallStatus.CS_Dealed:
                    case CallStatus.CS_Monitor:
                    default:
                        if (OnCloseMiniCallPanel != null)
                        {
                            OnCloseMiniCallPanel(_masterGuid, this);
                        }
                        _callPanelStatus = CallPanelStatus.CallNormal;
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// SIP上报状态处理
        /// </summary>
        /// <param name="callRecordReport"></param>
        private void CallStatusReport_SIP(ICallStatusParam callRecordReport)
        {
            // The display name comes from a language key built from MasterGUID. The panel guid is
            // swapped for the SIP call guid before any branch below raises an event with it.
            string lable = string.Format("ResourceTree_SIPLine{0}", callRecordReport.MasterGUID);
            _callShowName = GlobalDispatch.GetInstance.GetLanguageName(lable);
            _masterGuid = GlobalDispatch.GetInstance.GetSipCallGuid(callRecordReport.MasterGUID);
            _fontColort = ColorTranslator.FromHtml("#1a1d29");
            // Connecting closes the panel without a popup, which also stops the ring. Connected
            // shows busy and stops the ring. Finished sets CallIn for incoming SIP calls and
            // CallOut otherwise, through the property so the background is redrawn. Dealed is
            // treated as a new incoming request and starts ringing. Other states change nothing
            // beyond the name.
            switch (callRecordReport.CallStatus)
            {
                case CallStatus.CS_Connecting:
                    DeleteMySelf(false);
                    break;
                case CallStatus.CS_Connected:
                    _titleImage = Resource.MiniPanel_SIPico;
                    _pCallRecordReport.isPhoneConnected = false;
                    _miniCallPanel = Resource.MiniPanel_busy;
                    StopPhoneRing();
                    break;
                case CallStatus.CS_CallFinished:
                    _titleImage = Resource.MiniPanel_SIPico;
                    _pCallRecordReport.isPhoneConnected = true;
                    if (callRecordReport.CallType == CallType.RT_SipCallIn)
                    {
                        CallPanelStatus = CallPanelStatus.CallIn;
                    }
                    else
                    {
                        CallPanelStatus = CallPanelStatus.CallOut;
                    }
                    break;
                case CallStatus.CS_Dealed:
                    SetSipCallRequest(callRecordReport);
                    break;
            }
        }
        public string CmdGUID
        {
            get;
            set;
        }
        #region Send_Callback
        public void SendCallResponse(string cmdGUID, int result, uint sessinID, ushort rtpPort, uint rtpIP)
        {
            try
            {
                // Only a failed result has an effect: the send resources for cmdGUID are released
                // and the panel is closed. A success changes nothing here.
                if (result != (int)CallResult.CallSuccess)
                {
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                    _callPanelStatus = CallPanelStatus.CallNormal;
                    if (OnCloseMiniCallPanel != null)
                    {
                        OnCloseMiniCallPanel(_masterGuid, this);
                    }
                }
            }
            catch
            {

            }
        }

        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {
            try
            {
                // Releases the send resources for lpGuid whatever the result is; exceptions are
                // swallowed.
                VOIPClientLib.VOIP_ReleaseSendResource(lpGuid);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 更新中继信息、
        /// </summary>
        /// <param name="radioGuid"></param>
        public void UpdateRadioInfo(string radioGuid,bool bDelete)
        {
        }

        /// <summary>
        /// 更新台站信息
        /// </summary>
        /// <param name="equipmentGuid"></param>
        public void UpdateMasterInfo(string equipmentGuid)
        {
        }
        #endregion
        #region Mon_Callback

        public void CallStatusMonitor(ICallStatusParam callRecordMonitor)
        {
            try
            {
                // Monitored calls start as CallIn. Only SIP calls get an icon here. Unlike the
                // master report handler, a master guid that cannot be found leaves the name
                // unchanged instead of aborting.
                _callPanelStatus = CallPanelStatus.CallIn;
                _volueFlag = false;
                _pCallRecordReport = callRecordMonitor;
                this.CmdGUID = callRecordMonitor.cmdGUID;
                if (_pCallRecordReport.CallKind == CallKind.CK_SIP)
                {
                    this._titleImage = Resource.MiniPanel_SIPico;
                    string lable = string.Format("ResourceTree_SIPLine{0}", callRecordMonitor.MasterGUID);
                    this._callShowName = GlobalDispatch.GetInstance.GetLanguageName(lable);
                }
                else if (_pCallRecordReport.CallKind == CallKind.CK_Dispatcher)
                {
                    this._callShowName = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
                }
                else
                {
                    IDMRMaster dMRMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(callRecordMonitor.MasterGUID) as IDMRMaster;
                    if (dMRMaster != null)
                    {
                        if (dMRMaster.MasterType == MasterType.RepeaterMaster)
                        {
                            IDMRDigitMaster digitMaster = dMRMaster as IDMRDigitMaster;
                            string repeaterAlias = digitMaster.RepeaterAlias;
                            string equipmentName = dMRMaster.GetEquipmentName();
                            this._callShowName = string.Format("{0}_{1}", repeaterAlias, equipmentName);
                        }
                        else
                        {
                            this._callShowName = dMRMaster.GetEquipmentName();
                        }
                    }
                }
                _fontColort = ColorTranslator.FromHtml("#1a1d29");
                // Same branching as the master report, except there is no emergency background and
                // Connected keeps the status as CallIn. Every exception, including one from
                // Invoke, is swallowed.
                switch (callRecordMonitor.CallStatus)
                {
                    case CallStatus.CS_Connecting:
                        _miniCallPanel = Resource.MiniPanel_callin;
                        _volueFlag = true;
                        break;
                    case CallStatus.CS_Connected:
                        _miniCallPanel = Resource.MiniPanel_callout;
                        break;
                    case CallStatus.CS_CallFinished:
                        _miniCallPanel = Resource.MiniPanel_callend;
                        _callPanelStatus = CallPanelStatus.CallNormal;
                        _fontColort = ColorTranslator.FromHtml("#acb3ea");
                        break;
                    case CallStatus.CS_Refused:
                    case CallStatus.CS_Dealed:
                    case CallStatus.CS_Monitor:
                    default:
                        _callPanelStatus = CallPanelStatus.CallNormal;
                        if (OnCloseMiniCallPanel != null)
                        {
                            OnCloseMiniCallPanel(_masterGuid, this);
                        }
                        break;
                }

                Action action = () =>
                {
                    Invalidate();
                };
                base.Invoke(action);
            }
            catch
            {

            }
        }

        #endregion
        #region CancelRequest

        public void OnCancelCallRequest()
        {
            // Runs on the caller's thread in this order: clear the dispatch flag, send the cancel
            // for the current CmdGUID, then close.
            GlobalDispatch.GetInstance.IsDispatchCall = false;
            if (OnSendCancelResponse != null)
            {
                OnSendCancelResponse(this.CmdGUID);
            }
            _callPanelStatus = CallPanelStatus.CallNormal;
            if (OnCloseMiniCallPanel != null)
            {
                OnCloseMiniCallPanel(_masterGuid, this);
            }
        }
        #endregion
        #region ForCallStatusReport
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            // Once a non-SIP status is held, this method returns true without any change, so such
            // panels accept only their first status here, while SIP panels take every update. A
            // null parameter also returns true. An accepted status is routed to the monitor or
            // report handler and returns false.
            if ((_pCallRecordReport != null) && (_pCallRecordReport.CallKind != CallKind.CK_SIP))
            {
                return true;
            }
            if (pCallStatusParam != null)
            {
                _pCallRecordReport = pCallStatusParam;
                this.CmdGUID = pCallStatusParam.cmdGUID;
                bool bMonitor = pCallStatusParam.IsCallMonitor;
                if (bMonitor == true)
                {
                    CallStatusMonitor(pCallStatusParam);
                }
                else
                {
                    CallStatusReport(pCallStatusParam);
                }
                return false;
            }
            return true;
        }

        public ICallStatusParam GetCallStatusParam
        {
            get
            {
                // Null until a status has been stored.
                return _pCallRecordReport;
            }
        }

        /// <summary>
        /// 设置面板类型
        /// </summary>
        public CallPanelStatus CallPanelStatus
        {
            get
            {
                return _callPanelStatus;
            }
            set
            {
                // Setting the status always redraws through ChangeCallPanelStatus. The internal
                // handlers write _callPanelStatus directly because they pick the background
                // themselves.
                _callPanelStatus = value;
                ChangeCallPanelStatus(value);
            }
        }

        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            // Maps the status to a background image. CallNormal and CallNot both use the ended
            // picture, and only CallNormal also sets the dimmed color. The repaint goes through
            // Invoke, and failures are swallowed.
            try
            {
                _fontColort = ColorTranslator.FromHtml("#1a1d29");
                switch (panelStatus)
                {
                    case CallPanelStatus.CallIn:
                        _miniCallPanel = Resource.MiniPanel_callin;
                        break;
                    case CallPanelStatus.CallOut:
                        _miniCallPanel = Resource.MiniPanel_callout;
                        break;
                    case CallPanelStatus.CallEmergency:
                        _miniCallPanel = Resource.MiniPanel_emerg;
                        break;
                    case CallPanelStatus.CallNormal:
                        _miniCallPanel = Resource.MiniPanel_callend;
                        _fontColort = ColorTranslator.FromHtml("#acb3ea");
                        break;
                    case CallPanelStatus.CallNot:
                        _miniCallPanel = Resource.MiniPanel_callend;
                        break;
                }

                Action action = () =>
                {
                    Invalidate();
                };
                base.Invoke(action);
            }
            catch
            {

            }
        }
        #endregion

        #region SipPhoneCall
        public void OnSipCallRequestAck(bool isPTTUp, string result)
        {
        }

        #endregion
        public void SetSendCallObject(CallType callType, string sendCallGuid, bool IsCall)
        {
        }

        public void SetSipCallRequest(ICallStatusParam callRecordStatus)
        {
            // A null status does nothing. Ringing starts on the control's thread before the fields
            // are set, and the buffer is created only once. The display name becomes SendID, and
            // CallIn is set through the property so the panel repaints.
            if (callRecordStatus != null)
            {
                Action action = () =>
                {
                    if (secondary_buffer == null)
                    {
                        InitPlayDevices();
                    }
                    PlayPhoneRing();
                };
                base.Invoke(action);
                _callShowName = callRecordStatus.SendID;
                _pCallRecordReport = callRecordStatus;
                this.CmdGUID = callRecordStatus.cmdGUID;
                _titleImage = Resource.MiniPanel_SIPico;
                _pCallRecordReport.isPhoneConnected = true;
                CallPanelStatus = CallPanelStatus.CallIn;
            }
        }
        #endregion

        private void InitPlayDevices()
        {
            try
            {
                // Uses the last enumerated device whose description contains the configured sound
                // card name, together with Ring.wav in the startup folder. If either is missing,
                // the buffer stays null and ringing silently does nothing.
                Guid SoundDeviceGUID = Guid.Empty;
                string waveFile = string.Format("{0}\\Ring.wav", Application.StartupPath);
                DevicesCollection TheCollection = new DevicesCollection();
                foreach (DeviceInformation Device in TheCollection)
                {
                    if (Device.Description.Contains(ClientConfig.AppConfig.GetInstance.SoundCardName))
                    {
                        SoundDeviceGUID = Device.DriverGuid;
                    }
                }
                if (SoundDeviceGUID != Guid.Empty && File.Exists(waveFile))
                {
                    Device SoundPlayDevice = new Device(SoundDeviceGUID);
                    // Normal cooperative level is bound to this control's window; GlobalFocus lets
                    // the ring play even when another window has focus.
                    SoundPlayDevice.SetCooperativeLevel(this, CooperativeLevel.Normal);
                    BufferDescription bufferDescription = new BufferDescription();
                    bufferDescription.GlobalFocus = true;
                    bufferDescription.ControlVolume = true;
                    bufferDescription.ControlPan = true;
                    secondary_buffer = new SecondaryBuffer(waveFile, bufferDescription, SoundPlayDevice);
                    // A SipConnectVoice value of "0" pans the ring fully left. Any other value,
                    // including null, pans it right.
                    if (ClientConfig.AppConfig.GetInstance.SipConnectVoice != null && ClientConfig.AppConfig.GetInstance.SipConnectVoice.Equals("0"))//左侧
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Microsoft.DirectX.DirectSound.Pan.Left);
                    }
                    else
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Microsoft.DirectX.DirectSound.Pan.Right);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged, and the buffer stays null unless it was already
                // assigned.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitPlayDevices", (int)LogOption.DefaultLevel, ex.Message + ex.StackTrace);
            }
        }
        private void StopPhoneRing()
        {
            try
            {
                // Does nothing when no buffer was created; errors are logged.
                if (secondary_buffer != null)
                {
                    secondary_buffer.Stop();
                }
            }
            catch (System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "StopPhoneRing", (int)LogOption.DefaultLevel, ex.Message + ex.StackTrace);
            }
        }

        private void PlayPhoneRing()
        {
            try
            {
                if (secondary_buffer != null)
                {
                    // Plays from position 0 and loops until StopPhoneRing is called.
                    secondary_buffer.Play(0, BufferPlayFlags.Looping);
                }
            }
            catch (System.Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayPhoneRing", (int)LogOption.DefaultLevel, ex.Message + ex.StackTrace);
            }
        }

        public void SetCallStatusInit()
        {

        }

        public void ChangeLanguage()
        {
            // Only the font is reloaded; the displayed name keeps its old language until the next
            // status report sets it.
            _font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            Invalidate();
        }
    }
}

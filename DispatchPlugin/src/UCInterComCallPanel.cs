/*
 * Intercom dispatch call panel: a fixed 368x176 docked control that paints its own title strip,
 * checkbox, close and settings icons, caller picture and call-target box onto one off-screen
 * bitmap, and hosts child controls for call history, call info, the PTT button and the sound
 * button. Outgoing calls start from the PTT button, a click on a history entry, a keyboard
 * shortcut, the external PTT switch or SetSendCallObject, and each of these reaches
 * SendCallResquest. The server answers through SendCallResponse and CancelCallResponse, while
 * incoming calls arrive through OnSendCallRequest or SetCallStatusParam and end in
 * OnCancelCallRequest. All paths share _callPanelStatus, SessionID, _pCallStatusParam and the two
 * pending call records. The CallPanelStatus setter and several callbacks marshal work through
 * Invoke, so the control's handle must exist before they run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DispatchPlugin
{
    public class UCInterComCallPanel : DockControl, ICallSession, IMiniCallSession
    {
        /// <summary>
        /// Whether this panel is ticked as the PTT target. It is saved per dispatcher through
        /// MasterPTTSettingList and gates both the external PTT switch and the global PTT hotkey.
        /// </summary>
        private bool _IsCheckCallPanel;
        /// <summary>
        /// Set only after the server accepts an outgoing call, and cleared on failure, cancel or
        /// reset. Together with CallOut it decides whether the microphone icon is drawn over the
        /// picture.
        /// </summary>
        private bool _bInitSendSuccess;
        /// <summary>
        /// While DrawBackImage runs, m_bParentGrap is true and the composed bitmap is drawn at
        /// m_rc's top-left corner in the parent's Graphics instead of at (0,0).
        /// </summary>
        private Rectangle m_rc;
        private bool m_bParentGrap;
        /// <summary>
        /// Pending history entries. They are created once when a call starts (outgoing or
        /// incoming), appended to the history panel by AddCallRecord when the call ends, and then
        /// set back to null.
        /// </summary>
        private CallRecord _CallEquipmentRecord;
        private CallRecord _CallTimeRecord;
        private BusinessCenter.IBusinessCenter _pBusinessCenter;
        private ushort _cancelRtpPort;
        private UCChooseInfo _ucChooseInfo;
        /// <summary>
        /// Parameters of the current call. A non-null value means a call is being set up or is in
        /// progress. Cancel, sound changes, picture lookup and the CmdGUID getter all read from it.
        /// </summary>
        private BusinessCenter.ICallStatusParam _pCallStatusParam;
        /// <summary>
        /// RTP address and port from the server's response or from the incoming request.
        /// _SrcRTPPort is reused when unmuting to re-add the receive address.
        /// </summary>
        private uint _SrcIpAddress;
        private ushort _SrcRTPPort;
        private bool _bSoundMute;
        /// <summary>
        /// Chooses between the two keyboard PTT modes in SetPressKeyBoard: toggle/timed when true,
        /// hold-to-talk when false.
        /// </summary>
        private bool _isPressTrigger;
        /// <summary>
        /// Hold mode only: set on the first key down that starts a call, so auto-repeated key-down
        /// events do not send more requests. Cleared on key up.
        /// </summary>
        private bool _bLongPress;
        /// <summary>
        /// Trigger mode only: set when the key goes down while a call is already active, so the
        /// next key up cancels it.
        /// </summary>
        private bool _bShortFlag;
        private DateTime _pressStartTime = DateTime.Now;
        private bool _isUserExterPTT;
        private bool _isMasterCall;
        private Image _imageBack = Resource.PanelBg;
        private Image _imageCallLabel = Resource.Lable_normal;
        /// <summary>
        /// Hit-test rectangles. Each one must match the point where DrawCallBackImage draws its
        /// image. For example, _rectClose starts at (342,7), the same point the close icon is drawn
        /// at, so moving one without the other breaks hover and clicks.
        /// </summary>
        private Rectangle _rectCallLabel = new Rectangle(5, 3, 358, 25);
        private string _callPanelName = string.Empty;
        private Image _imageCheck = Resource.checkbox3;
        private Image _imageDispatcher = Resource.MiniPanel_INTERCOMico;
        private Rectangle _rectCheck = new Rectangle(13, 7, 19, 19);
        private Image _imageClose = Resource.ClosePanel;
        private Rectangle _rectClose = new Rectangle(342, 7, 18, 18);
        private Point _mouseMove = default(Point);
        private Image _imageSetting = Resource.setting;
        private Rectangle _rectSetting = new Rectangle(338, 147, 17, 19);
        private Image _defautImage = Resource.DefautImage_intercom;
        private Image _imagePeople = Resource.DefautImage_intercom;
        private Image _imageMic = Resource.Mic_callout;
        /// <summary>
        /// _rectPeople matches the 70x73 area the caller picture is stretched into. _rectMic lies
        /// inside it near the bottom, so invalidating either one repaints the microphone overlay.
        /// </summary>
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        private Rectangle _rectMic = new Rectangle(15, 83, 64, 18);
        private Image _imageInterCom = Resource.textbox;
        /// <summary>
        /// The call-target box. A click here opens the target chooser, but only in CallNormal.
        /// </summary>
        private Rectangle _rectInterCom = new Rectangle(219, 34, 138, 28);
        /// <summary>
        /// Only one of these two panels is visible at a time. They share a location, and
        /// ChangeCallPanelStatus switches between them: the history panel while idle or offline,
        /// the info panel during a call.
        /// </summary>
        private UCCallShowPanel _ucCallShowPanel = new UCCallShowPanel();
        private UCCallInfoPanel _ucCallInfoPanel = new UCCallInfoPanel();
        private UCPTTButton _ucPTTButton = new UCPTTButton();
        private UCSoundButton _ucSoundButton = new UCSoundButton();
        /// <summary>
        /// Panel state machine: CallNormal means idle, CallOut means sending, CallIn means
        /// receiving, CallNot means offline. Most actions are allowed only from CallNormal.
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        private BusinessCenter.CallType _callType = BusinessCenter.CallType.AllCall;
        /// <summary>
        /// _callRevName is the receiver ID put into requests; for AllCall it is the broadcast ID.
        /// _callRevNameAlias is the text shown in the target box.
        /// </summary>
        private string _callRevName = string.Empty;
        private string _callRevNameAlias = string.Empty;
        private string _cancelRtpIP = "";
        /// <summary>
        /// Prefix for exception log entries, followed by the method name.
        /// </summary>
        private string className = "DispatchPlugin.UCInterComCallPanel.";
        /// <summary>
        /// Command GUID of the current call. The CmdGUID property may replace it with the one held
        /// in _pCallStatusParam.
        /// </summary>
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// LeftSound maps to VOIP channel 1; every other direction maps to channel 2.
        /// </summary>
        private SoundDirection _soundDirection = SoundDirection.RightSound;

        public UCInterComCallPanel(string callDispatchName)
        {
            // The panel paints everything itself with double buffering. Child controls draw on top
            // of the composed bitmap.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _callRevName = callDispatchName;
            _isPressTrigger = ClientConfig.AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = ClientConfig.AppConfig.GetInstance.IsUseExterPPT;
            Font font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            _callPanelName = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
            // The title is shortened with "..." so it fits 270 pixels in the bold font before the
            // first paint.
            _callPanelName = InterceptString(_callPanelName, "", font, 270f);
            // The target always starts as the broadcast ID and name, whatever callDispatchName was
            // passed.
            _callRevName = GlobalDispatch.GetInstance.BroadCase;
            _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
            _bInitSendSuccess = false;
            this.Width = 368;
            this.Height = 176;
            // Setting the minimum and maximum size equal to the size keeps the panel fixed, which
            // the hard-coded rectangles depend on.
            this.MinimumSize = new Size(368, 176);
            this.MaximumSize = new Size(368, 176);

            _ucCallShowPanel.Location = new Point(87, 34);
            _ucCallShowPanel.OnMouseClickCallRecord += new Action<CallRecord>(_ucCallShowPanel_OnMouseClickCallRecord);
            _ucCallInfoPanel.Location = new Point(87, 34);
            _ucCallInfoPanel.Visible = false;
            _ucPTTButton.Location = new Point(220, 92);
            _ucPTTButton.OnCallOut += new Action<bool>(_ucPTTButton_OnCallOut);
            // The first call uses the default unticked state. It is repeated below once the saved
            // setting has been read.
            _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            _ucSoundButton.Location = new Point(12, 143);
            _ucSoundButton.OnChangeSoundDirection += new Action<SoundDirection>(_ucSoundButton_OnChangeSoundDirection);
            _ucSoundButton.OnChangeSoundStatus += new Action<bool>(_ucSoundButton_OnChangeSoundStatus);
            this.Controls.AddRange(new Control[] { _ucCallInfoPanel, _ucCallShowPanel, _ucPTTButton, _ucSoundButton });

            // AllCall makes SetDrawCallName set the broadcast ID and alias.
            SetDrawCallName(_callType, _callRevName);

            // The saved setting for this dispatcher restores the shortcut key and the tick. The
            // IsCheckCallPanel setter also repaints the checkbox.
            ClientConfig.MasterPTTSetting setting = ClientConfig.MasterPTTSettingList.GetInstance.GetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid);
            if (setting != null)
            {
                _ucPTTButton.SetShortKeyPTT(setting.IsShortPTT, setting.ShortData);
                IsCheckCallPanel = setting.IsChecked;
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint runs first. The saved PTT setting is then reloaded on every paint, so
            // shortcut and tick changes saved by other code show up here. A failure is logged, and
            // the panel is still drawn afterwards.
            base.OnPaint(e);
            try
            {
                ClientConfig.MasterPTTSetting setting = ClientConfig.MasterPTTSettingList.GetInstance.GetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid);
                if (setting != null)
                {
                    IsShortCutKey = setting.IsShortPTT;
                    ShortCutKey = setting.ShortData;
                    _ucPTTButton.SetShortKeyPTT(setting.IsShortPTT, setting.ShortData);
                    _IsCheckCallPanel = setting.IsChecked;
                    if (_IsCheckCallPanel)
                    {
                        _imageCheck = Resource.checkbox3_selected;
                    }
                    else
                    {
                        _imageCheck = Resource.checkbox3;
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnPaint", 0, ex.Message + ex.StackTrace);
            }
            DrawCallBackImage(e.Graphics);
        }

        public override void DrawBackImage(Graphics graphic, Rectangle rc)
        {
            // Lets a parent paint this panel into its own surface. The flag is on only for this
            // call, so normal OnPaint draws still start at the origin.
            m_rc = rc;
            m_bParentGrap = true;
            DrawCallBackImage(graphic);
            m_bParentGrap = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            base.OnMouseMove(e);
            _mouseMove = point;
            // Hover priority is close, then checkbox, then settings. Each match returns early and
            // invalidates only its rectangle.
            if (_rectClose.Contains(point))
            {
                _imageClose = Resource.ClosePanel_on;
                Invalidate(_rectClose);
                return;
            }
            if (_rectCheck.Contains(point))
            {
                if (_IsCheckCallPanel)
                {
                    _imageCheck = Resource.checkbox3_selected_on;
                }
                else
                {
                    _imageCheck = Resource.checkbox3_on;
                }
                Invalidate(_rectCheck);
                return;
            }
            if (_rectSetting.Contains(point))
            {
                // The settings icon has no hover look while offline, because the disabled icon is
                // shown then.
                if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting_on;
                    Invalidate(_rectSetting);
                }
            }
            else
            {
                // The pointer is outside close, checkbox and settings, so all three go back to
                // their resting images for the current tick and offline state.
                _imageClose = Resource.ClosePanel;
                Invalidate(_rectClose);
                if (_IsCheckCallPanel)
                {
                    _imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    _imageCheck = Resource.checkbox3;
                }
                Invalidate(_rectCheck);
                if (_callPanelStatus == CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting_disable;
                }
                else
                {
                    _imageSetting = Resource.setting;
                }
                Invalidate(_rectSetting);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button is handled. A right or middle press does not even reach
            // base.OnMouseDown.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Point point = new Point(e.X, e.Y);
            // Base handling, and any MouseDown subscribers, run only for presses on the title
            // strip that are outside the close and checkbox areas.
            if (_rectCallLabel.Contains(point) && !_rectClose.Contains(point) && !_rectCheck.Contains(point))
            {
                base.OnMouseDown(e);
            }
            if (_rectClose.Contains(point))
            {
                _imageClose = Resource.ClosePanel_down;
                Invalidate(_rectClose);
                return;
            }
            if (_rectCheck.Contains(point))
            {
                _imageCheck = _IsCheckCallPanel ? Resource.checkbox3_selected_down : Resource.checkbox3_down;
                Invalidate(_rectCheck);
                return;
            }
            // The pressed look for settings is shown only when the panel is not offline, matching
            // the hover rule.
            if (_rectSetting.Contains(point) && _callPanelStatus != CallPanelStatus.CallNot)
            {
                _imageSetting = Resource.setting_down;
                Invalidate(_rectSetting);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release is acted on only while the control holds mouse capture and only for the
            // left button.
            if (!this.Capture || e.Button != MouseButtons.Left)
            {
                return;
            }
            Point point = new Point(e.X, e.Y);
            if (_rectClose.Contains(point))
            {
                _imageClose = Resource.ClosePanel;
                Invalidate(_rectClose);
                // Closing from the panel passes true, so an active call is reported to the
                // business center before the panel disposes itself.
                DeleteMySelf(true);
                return;
            }
            if (_rectCheck.Contains(point))
            {
                if (_IsCheckCallPanel)
                {
                    _imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    _imageCheck = Resource.checkbox3;
                }
                Invalidate(_rectCheck);
                // The tick is flipped, pushed to the PTT button together with the current config
                // flags, and saved under the dispatcher call GUID, so OnPaint reads the same value
                // back.
                _IsCheckCallPanel = !_IsCheckCallPanel;
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid, _IsCheckCallPanel);
                return;
            }
            if (_rectSetting.Contains(point))
            {
                if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    _imageSetting = Resource.setting;
                    Invalidate(_rectSetting);
                    SetPTTSetting();
                }
            }
            else if (_rectInterCom.Contains(point) && _callPanelStatus == CallPanelStatus.CallNormal)
            {
                if (_ucChooseInfo == null)
                {
                    _ucChooseInfo = new UCChooseInfo();
                    _ucChooseInfo.OnChooseGroup += new Action<int, string, BusinessCenter.CallType>(_ucChooseInfo_OnChooseGroup);
                    _ucChooseInfo.OnCloseForm += new Action(_ucChooseInfo_OnCloseForm);
                    _ucChooseInfo.SetChooseEquipment(_callRevName);
                    // The chooser is a separate window, so the box's client location is converted
                    // to screen coordinates to place it over the box.
                    Point location = PointToScreen(_rectInterCom.Location);
                    _ucChooseInfo.Location = location;
                    _ucChooseInfo.Show(this);
                }
                Invalidate();
            }
        }

        private void SetPTTSetting()
        {
            // Modal editor seeded with the current shortcut. Only on OK are the new values stored
            // in the properties, pushed to the PTT button and saved under EquipmentGUID, which is
            // the dispatcher call GUID that OnPaint reads.
            FrmPTTSetting frm = new FrmPTTSetting(IsShortCutKey, ShortCutKey);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                IsShortCutKey = frm.IsShortCutKey;
                ShortCutKey = frm.ShortCutKey;
                _ucPTTButton.SetShortKeyPTT(IsShortCutKey, ShortCutKey);
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSetting(EquipmentGUID, IsShortCutKey, ShortCutKey);
            }
        }

        private void _ucChooseInfo_OnCloseForm()
        {
            CloseChooseInfoForm();
        }

        private void CloseChooseInfoForm()
        {
            // Accepts a null field. It closes and disposes the chooser, then clears the field so
            // the next click on the target box builds a fresh one.
            if (_ucChooseInfo != null)
            {
                _ucChooseInfo.Close();
                _ucChooseInfo.Dispose();
            }
            _ucChooseInfo = null;
        }

        private void _ucChooseInfo_OnChooseGroup(int type, string chooseValue, BusinessCenter.CallType callType)
        {
            _callRevName = chooseValue;
            // The broadcast ID selects AllCall with the broadcast name. Any other value becomes a
            // PrivateCall whose alias comes from the online dispatcher list.
            if (chooseValue.Equals(GlobalDispatch.GetInstance.BroadCase))
            {
                _callType = BusinessCenter.CallType.AllCall;
                _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
            }
            else
            {
                _callType = BusinessCenter.CallType.PrivateCall;
                _callRevNameAlias = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatchNameAlias(_callRevName);
            }
            CloseChooseInfoForm();
            // Focus returns to the panel and only the target box is repainted.
            Focus();
            Invalidate(_rectInterCom);
        }

        private void DrawCallBackImage(Graphics g)
        {
            // The whole panel is composed on a bitmap of the panel's size and then drawn to the
            // target Graphics in one step. Draw order matters: the background goes first, then the
            // label, checkbox and title text, icons, picture, optional mic, target box, name and
            // group icon.
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            DrawImage(_imageBack, new Point(0, 0), graphics);
            DrawImage(_imageCallLabel, new Point(5, 3), graphics);
            DrawImage(_imageCheck, new Point(13, 7), graphics);

            Font font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            SizeF nameSize = graphics.MeasureString(_callPanelName, font);
            float nameHeight = nameSize.Height;
            // The title is centred vertically in the 25-pixel label that starts at y=3. For
            // example, text 17 pixels high gives y = 4 + (25-17)/2 = 8.
            graphics.DrawString(_callPanelName, font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(33f, 4f + (25f - nameHeight) / 2f));

            DrawImage(_imageClose, new Point(342, 7), graphics);
            DrawImage(_imageSetting, new Point(338, 147), graphics);
            // Unlike the other images, the caller picture is stretched to the fixed 70x73 area,
            // whatever its size.
            graphics.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));
            // The microphone is drawn only once the server has accepted an outgoing call, not
            // while the request is still pending.
            if (_callPanelStatus == CallPanelStatus.CallOut && _bInitSendSuccess)
            {
                DrawImage(_imageMic, new Point(15, 83), graphics);
            }
            DrawImage(_imageInterCom, new Point(219, 34), graphics);

            font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            string showName = InterceptString(_callRevNameAlias, "", font, 104f);
            float nameWidth = graphics.MeasureString(showName, font).Width;
            // The target name is cut to 104 pixels and centred in that slot, which starts at
            // x=246. For example, a 64-pixel name gives offset (104-64)/2 = 20, so x = 266.
            int offset = (int)(104f - nameWidth) / 2;
            graphics.DrawString(showName, font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(246 + offset, 41f));

            Image groupImage = GetDrawImageGroup();
            DrawImage(groupImage, new Point(225, 38), graphics);

            int x = 0;
            int y = 0;
            if (m_bParentGrap)
            {
                x = m_rc.Left;
                y = m_rc.Top;
            }
            g.DrawImage(bitmap, x, y);
            graphics.Dispose();
            bitmap.Dispose();
        }

        private Image GetDrawImageGroup()
        {
            // The offline icons are used only in CallNot. Any type other than AllCall, including
            // InterComCall, gets the private-call icon.
            if (this.CallPanelStatus == CallPanelStatus.CallNot)
            {
                if (_callType == BusinessCenter.CallType.AllCall)
                {
                    return Resource.AllCall_offline;
                }
                return Resource.PrivateCall_offline;
            }
            if (_callType == BusinessCenter.CallType.AllCall)
            {
                return Resource.AllCall;
            }
            return Resource.PrivateCall;
        }

        private void SetDrawCallName(BusinessCenter.CallType callType, string revName)
        {
            // For AllCall, revName is ignored and the broadcast ID and name are used. Any other
            // type keeps revName and looks up its display alias.
            _callType = callType;
            _callRevName = revName;
            if (callType == BusinessCenter.CallType.AllCall)
            {
                _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
                _callRevName = GlobalDispatch.GetInstance.BroadCase;
            }
            else
            {
                _callRevNameAlias = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatchNameAlias(revName);
            }
        }

        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            // Tiles the image over the rectangle. The brush is shifted to the rectangle's corner
            // so the pattern starts there instead of at the surface origin.
            using (TextureBrush brush = new TextureBrush(img))
            {
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(brush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        private void DrawImage(Image image, Point location, Graphics g)
        {
            // Draws at the image's own pixel width and height, with no scaling.
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        private string InterceptString(string showText, string addText, Font f, float length)
        {
            // If showText plus addText is narrower than length, it comes back unchanged. Otherwise
            // one character at a time is taken off showText, with "..." inserted before addText,
            // until the result is narrower. For example, text measuring 120 against a limit of 104
            // keeps shrinking until something like "Broadc..." fits. If even "..." plus addText is
            // too wide, showText runs out and Remove throws.
            string result = string.Format("{0}{1}", showText, addText);
            // The measurements use a Graphics from this control, so the result depends on the
            // control's device context. It is disposed on both return paths.
            Graphics graphics = CreateGraphics();
            SizeF size = graphics.MeasureString(result, f);
            if (size.Width < length)
            {
                graphics.Dispose();
                return result;
            }
            do
            {
                showText = showText.Remove(showText.Length - 1);
                result = string.Format("{0}...{1}", showText, addText);
                size = graphics.MeasureString(result, f);
            }
            while (!(size.Width < length));
            graphics.Dispose();
            return result;
        }

        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            try
            {
                // Maps each state to its label, background and target-box images and to which
                // child panel is visible. Visible and _bVisible are always set together on both
                // panels.
                switch (panelStatus)
                {
                    case CallPanelStatus.CallIn:
                        _imageCallLabel = Resource.Lable_callin;
                        _imageBack = Resource.PanelBg_callin;
                        // During a call the target box gets its disabled look, and OnMouseUp also
                        // refuses to open the chooser.
                        _imageInterCom = Resource.textbox_disable;
                        _ucCallShowPanel.Visible = false;
                        _ucCallShowPanel._bVisible = false;
                        _ucCallInfoPanel.Visible = true;
                        _ucCallInfoPanel._bVisible = true;
                        break;
                    case CallPanelStatus.CallOut:
                        _imageCallLabel = Resource.Lable_callout;
                        _imageMic = Resource.Mic_callout;
                        _imageBack = Resource.PanelBg_callout;
                        _imageInterCom = Resource.textbox_disable;
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        _ucCallShowPanel._bVisible = false;
                        _ucCallInfoPanel._bVisible = true;
                        break;
                    case CallPanelStatus.CallNormal:
                        _imageCallLabel = Resource.Lable_normal;
                        _imageBack = Resource.PanelBg;
                        _ucCallShowPanel.Visible = true;
                        _ucCallInfoPanel.Visible = false;
                        _ucCallShowPanel._bVisible = true;
                        _ucCallInfoPanel._bVisible = false;
                        // Returning to idle restores the sound button to match the current mute
                        // flag.
                        if (_bSoundMute)
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.MuteNotSound;
                        }
                        else
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.NotSound;
                        }
                        _imageSetting = Resource.setting;
                        _imageInterCom = Resource.textbox;
                        break;
                    case CallPanelStatus.CallNot:
                        _imageCallLabel = Resource.Lable_offline;
                        _imageBack = Resource.PanelBg_offline;
                        // Offline disables the sound button and the settings icon. The history
                        // panel stays visible.
                        _ucSoundButton.SoundStatus = SoundStatus.DisableSound;
                        _imageSetting = Resource.setting_disable;
                        _imageInterCom = Resource.textbox_offline;
                        _ucCallShowPanel.Visible = true;
                        _ucCallInfoPanel.Visible = false;
                        _ucCallShowPanel._bVisible = true;
                        _ucCallInfoPanel._bVisible = false;
                        break;
                }
                Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeCallPanelStatus", 0, ex.Message + ex.StackTrace);
            }
        }

        public CallPanelStatus CallPanelStatus
        {
            get { return _callPanelStatus; }
            set
            {
                // The field changes at once on the calling thread, so later checks in the same
                // method see the new state. Child updates and the repaint go through Invoke, which
                // waits for the UI thread and needs a created handle.
                _callPanelStatus = value;
                Invoke(new Action(() =>
                {
                    _ucPTTButton.CallPanelStatus = value;
                    _ucCallShowPanel.CallPanelStatus = value;
                    ChangeCallPanelStatus(value);
                }));
            }
        }

        public bool IsCheckCallPanel
        {
            get { return _IsCheckCallPanel; }
            // Used while loading saved settings. It repaints only the checkbox and does not save
            // the value or update the PTT button.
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
                Invalidate(_rectCheck);
            }
        }

        private void _ucPTTButton_OnCallOut(bool bCallOut)
        {
            // Press with no session: a call starts, but only from CallNormal. Press during a
            // session: the PTT button is resynchronised with the panel's state. Release: the panel
            // returns to CallNormal and any pending request is cancelled.
            if (bCallOut)
            {
                if (SessionID == 0u)
                {
                    if (_callPanelStatus != CallPanelStatus.CallNormal)
                    {
                        return;
                    }
                    this.CallPanelStatus = CallPanelStatus.CallOut;
                    SendCallResquest(_callType, SessionID, _callRevName);
                    return;
                }
                _ucPTTButton.CallPanelStatus = this.CallPanelStatus;
                return;
            }
            this.CallPanelStatus = CallPanelStatus.CallNormal;
            CancelCallRequest();
        }

        private void _ucCallShowPanel_OnMouseClickCallRecord(CallRecord callRecord)
        {
            // Clicking a history entry redials its target with its call type, but only when the
            // panel is idle with no session.
            if (_callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0u)
            {
                SetDrawCallName(callRecord.CallType, callRecord.DispatchName);
                _callPanelStatus = CallPanelStatus.CallOut;
                SendCallResquest(callRecord.CallType, SessionID, callRecord.DispatchName);
                _ucPTTButton.CallPanelStatus = _callPanelStatus;
                this.CallPanelStatus = CallPanelStatus.CallOut;
                Invalidate();
            }
        }

        /// <summary>
        /// Zero means no server session. It is set from a successful response or an incoming
        /// request and reset to zero when a call ends.
        /// </summary>
        private uint SessionID { get; set; }

        public string CmdGUID
        {
            get
            {
                // While a status parameter is held, its cmdGUID overrides both the stored value
                // and any assigned value. Clearing the GUID therefore lasts only once
                // _pCallStatusParam is null.
                if (_pCallStatusParam != null)
                {
                    _cmdGuid = _pCallStatusParam.cmdGUID;
                }
                return _cmdGuid;
            }
            set
            {
                _cmdGuid = value;
                if (_pCallStatusParam != null)
                {
                    _cmdGuid = _pCallStatusParam.cmdGUID;
                }
            }
        }

        /// <summary>
        /// Builds and sends a call request, with the panel put in CallOut before it goes out, then
        /// prepares the caller picture and the info panel.
        /// Every path into it first checks for CallNormal with SessionID 0, so the session ID sent
        /// is always 0, and the server supplies the real one in SendCallResponse.
        /// </summary>
        public void SendCallResquest(BusinessCenter.CallType callType, uint sessionID, string receiverID)
        {
            try
            {
                // The global flag marks a dispatch call as active. Failure and cancel paths clear
                // it again.
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                BusinessCenter.SendCallRequestBusinessData requestData = new BusinessCenter.SendCallRequestBusinessData();
                BusinessCenter.CallStatusParam statusParam = new BusinessCenter.CallStatusParam();
                // A new command GUID for each request reserves a VOIP send resource. The
                // resource's port goes into the request as SrcRTPPort, and the same GUID is later
                // released on cancel or failure.
                string cmdGuid = BusinessCenter.GlobalCommandName.GUID;
                _cmdGuid = cmdGuid;
                int sendPort = VOIPClientLib.VOIP_GetSendResource(cmdGuid, 0, 0, 0);
                requestData.SetCommandGUID(cmdGuid);
                requestData.SetCommandName("Send Call Request");

                // The hang-time flag is "1" only when the previous call parameter was still held
                // with CallStatus 2.
                string hangTimeFlag = "0";
                if (_pCallStatusParam != null && _pCallStatusParam.CallStatus == 2)
                {
                    hangTimeFlag = "1";
                }
                // The session ID comes from the SessionID property, not from the sessionID
                // argument.
                statusParam.SessionID = SessionID;
                statusParam.CallKind = BusinessCenter.CallKind.DispatchCall;
                statusParam.CallType = callType;
                statusParam.MasterGUID = string.Empty;
                statusParam.SendID = ClientConfig.AppConfig.GetInstance.UserName;
                statusParam.SendAlias = ClientConfig.AppConfig.GetInstance.DisplayName;
                statusParam.HangTimeFlag = hangTimeFlag;
                statusParam.ReceiverID = receiverID;
                statusParam.ReceiverAlias = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatchNameAlias(receiverID);
                statusParam.SrcIpAddress = 0u;
                statusParam.SrcRTPPort = (ushort)sendPort;
                requestData.CallStatusParam = statusParam;
                statusParam.IsCallMonitor = false;
                // CallStatus 1 marks the parameter as outgoing. SetCallStatusParam uses the same
                // value to pick SetCallOut.
                statusParam.CallStatus = 1;
                statusParam.cmdGUID = cmdGuid;
                statusParam.CodecType = 0;
                statusParam.EncryptType = 0;
                // Stored before sending so that SendCallResponse, cancel and sound changes can
                // find this call's GUID and session.
                _pCallStatusParam = statusParam;
                this.CallPanelStatus = CallPanelStatus.CallOut;
                _pBusinessCenter.SendBusinessData(requestData, 0);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3}",
                    callType.ToString(), receiverID, ClientConfig.AppConfig.GetInstance.ServerIP, ClientConfig.AppConfig.GetInstance.ServerRTPPort.ToString()));

                // Shows the local user's picture if its file exists locally. Otherwise a download
                // is requested and the default picture is shown for now.
                string picturePath = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();
                if (GlobalDispatch.GetInstance.GetPicturePath(ref picturePath))
                {
                    _imagePeople = Image.FromFile(picturePath);
                }
                else
                {
                    picturePath = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();
                    BasicDataContainer.PictureBusinessData pictureData = new BasicDataContainer.PictureBusinessData();
                    pictureData.SetEquipmentGUID(picturePath);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                Invalidate(_rectPeople);

                // For an outgoing call the info panel's callee field holds the local display name
                // and the caller field holds the target.
                _ucCallInfoPanel.CallTypeInfo = callType;
                _ucCallInfoPanel.CalleeName = ClientConfig.AppConfig.GetInstance.DisplayName;
                string callerName = GetCallerName(callType, receiverID);
                _ucCallInfoPanel.CallerName = callerName;
                _ucCallInfoPanel.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", 0, ex.Message + ex.StackTrace);
            }
        }

        private string GetCallerName(BusinessCenter.CallType callType, string revID)
        {
            // AllCall shows the broadcast name, PrivateCall shows the alias from the online list,
            // and any other type shows the raw ID.
            if (callType == BusinessCenter.CallType.AllCall)
            {
                return GlobalDispatch.GetInstance.BroadcastName;
            }
            if (callType == BusinessCenter.CallType.PrivateCall)
            {
                return BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatchNameAlias(revID);
            }
            return revID.ToString();
        }

        public void SendCallResponse(string cmdGUID, int result, uint sessionID, ushort rtpPort, uint rtpIP)
        {
            try
            {
                // The RTP address and port are copied into the current parameter before the result
                // is checked, so they are kept even when the call is refused.
                _SrcRTPPort = rtpPort;
                _SrcIpAddress = rtpIP;
                if (_pCallStatusParam != null)
                {
                    _pCallStatusParam.SessionID = sessionID;
                    _pCallStatusParam.SrcIpAddress = rtpIP;
                    _pCallStatusParam.SrcRTPPort = rtpPort;
                }
                // Result 0 means accepted: the session is stored, the microphone overlay appears,
                // pending records are created once, and the server IP and returned port are added
                // as the VOIP send destination.
                if (result == 0)
                {
                    this.CallPanelStatus = CallPanelStatus.CallOut;
                    SessionID = sessionID;
                    _bInitSendSuccess = true;
                    Invoke(new Action(() => Invalidate(_rectMic)));
                    if (_CallTimeRecord == null)
                    {
                        _CallTimeRecord = new CallRecord();
                        _CallTimeRecord.StartTime = DateTime.Now;
                        _CallTimeRecord.IsCall = false;
                    }
                    if (_CallEquipmentRecord == null)
                    {
                        // The outgoing history entry is always stored as InterComCall with the
                        // current target, and the incoming flag is false.
                        _CallEquipmentRecord = new CallRecord(_pCallStatusParam.SendAlias, false);
                        _CallEquipmentRecord.CallStatus = this.CallPanelStatus;
                        _CallEquipmentRecord.DispatchName = _callRevName;
                        _CallEquipmentRecord.CallType = BusinessCenter.CallType.InterComCall;
                    }
                    this.CallPanelStatus = CallPanelStatus.CallOut;
                    Invoke(new Action(() => Invalidate(_rectMic)));

                    // Failure to add the destination is only logged. The panel stays in CallOut.
                    bool added = VOIPClientLib.VOIP_AddDestinations(cmdGUID, GlobalDispatch.GetInstance.GetServerIP(), rtpPort);
                    if (added)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "VOIP_AddDestinations  is successfully");
                    }
                    else
                    {
                        int errorCode = VOIPClientLib.VOIP_GetLastError();
                        string errorReason = VOIPClientLib.VOIP_GetErrorString(errorCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("VOIP_AddDestinations is Fail. Error Code:{0}   ;   Error Reason:{1}", errorCode, errorReason));
                    }
                }
                else if (cmdGUID == _cmdGuid)
                {
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                    _cmdGuid = string.Empty;
                    SessionID = 0u;
                    GlobalDispatch.GetInstance.IsDispatchCall = false;
                    _bInitSendSuccess = false;
                    if (_callPanelStatus != CallPanelStatus.CallNot)
                    {
                        this.CallPanelStatus = CallPanelStatus.CallNormal;
                    }
                    _CallTimeRecord = null;
                    _CallEquipmentRecord = null;
                    _pCallStatusParam = null;
                    _imagePeople = _defautImage;
                    Invalidate(_rectPeople);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResponse", 0, ex.Message + ex.StackTrace);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("SendCallResponse is Error. Error Result:{0} ", ex.Message));
            }
        }

        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {
            try
            {
                if (_pCallStatusParam != null)
                {
                    _pCallStatusParam.SessionID = sessionID;
                }
                // Result 0: the send resource is released, the call is written to history and the
                // panel returns to idle. _pCallStatusParam is cleared before CmdGUID, so the GUID
                // really becomes empty. Any other result keeps the panel in CallOut unless it is
                // offline.
                if (result == 0)
                {
                    VOIPClientLib.VOIP_ReleaseSendResource(_pCallStatusParam.cmdGUID);
                    _pCallStatusParam = null;
                    _bInitSendSuccess = false;
                    AddCallRecord();
                    SessionID = 0u;
                    GlobalDispatch.GetInstance.IsDispatchCall = false;
                    CmdGUID = string.Empty;
                    this.CallPanelStatus = CallPanelStatus.CallNormal;
                    _imagePeople = _defautImage;
                    _pCallStatusParam = null;
                }
                else if (_callPanelStatus != CallPanelStatus.CallNot)
                {
                    GlobalDispatch.GetInstance.IsDispatchCall = true;
                    this.CallPanelStatus = CallPanelStatus.CallOut;
                }
                Invoke(new Action(() => Invalidate()));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        private void SendCancelCallResponse()
        {
            try
            {
                // Reply to a peer's cancel, always sent with result "0". CmdGUID is read after
                // sending and still comes from the held parameter.
                BusinessCenter.CancelCallResponseBusinessData responseData = new BusinessCenter.CancelCallResponseBusinessData();
                responseData.Result = "0";
                responseData.SetCommandGUID(CmdGUID);
                responseData.SetCommandName("Cancel Call Response");
                _pBusinessCenter.SendBusinessData(responseData, 0);
                VOIPClientLib.VOIP_ReleaseSendResource(CmdGUID);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCancelCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        public void CancelCallRequest()
        {
            // Does nothing when no call parameter is held. It does not change the panel state: the
            // state is reset by CancelCallResponse or by the caller. The send resource is released
            // right after the request goes out.
            if (_pCallStatusParam != null)
            {
                BusinessCenter.CancelCallRequestBusinessData requestData = new BusinessCenter.CancelCallRequestBusinessData();
                requestData.SetCommandGUID(_pCallStatusParam.cmdGUID);
                requestData.SetCommandName("Cancel Call Request");
                requestData.SessionID = _pCallStatusParam.SessionID;
                requestData.RTPSendPort = _cancelRtpPort;
                requestData.IpAddress = _cancelRtpIP;
                _pBusinessCenter.SendBusinessData(requestData, 0);
                VOIPClientLib.VOIP_ReleaseSendResource(_pCallStatusParam.cmdGUID);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "Cancel Call Request");
            }
        }

        private void AddCallRecord()
        {
            try
            {
                // The target entry is appended before the timed entry, and each is cleared after
                // use so a second call adds nothing.
                if (_CallEquipmentRecord != null)
                {
                    Invoke(new Action(() => _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord)));
                    _CallEquipmentRecord = null;
                }
                if (_CallTimeRecord != null)
                {
                    TimeSpan duration = DateTime.Now - _CallTimeRecord.StartTime;
                    // The duration is truncated to whole seconds. For example, a call started at
                    // 14:03:07 and ended 12.8 s later shows "14:03:07 (12s)".
                    _CallTimeRecord.ShowName = string.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)duration.TotalSeconds);
                    _CallTimeRecord.IsCall = false;
                    Invoke(new Action(() => _ucCallShowPanel.AppendCallRecord(_CallTimeRecord)));
                    _CallTimeRecord = null;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "AddCallRecord", 0, ex.Message + ex.StackTrace);
            }
        }

        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {
        }

        public void UpdateMasterInfo(string userName)
        {
            try
            {
                // Only when the updated dispatcher is the current private-call target: any pending
                // request is cancelled and the target falls back to broadcast.
                if (userName.Equals(_callRevName) && _callType == BusinessCenter.CallType.PrivateCall)
                {
                    CancelCallRequest();
                    _callType = BusinessCenter.CallType.AllCall;
                    _callRevName = GlobalDispatch.GetInstance.BroadCase;
                    _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
                    Invoke(new Action(() => Invalidate()));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", 0, ex.Message + ex.StackTrace);
            }
        }

        public void DeleteMySelf(bool bCreate)
        {
            try
            {
                // Everything runs on the UI thread: the chooser is closed, the session is removed
                // from CallSessionList, and the panel is disposed last.
                Invoke(new Action(() =>
                {
                    CloseChooseInfoForm();
                    CallSessionList.GetIntance.RemoveSession(EquipmentGUID);
                    // Only a close started from the panel (bCreate true) that happens during
                    // CallIn or CallOut with a held parameter is reported.
                    if (bCreate && _pCallStatusParam != null)
                    {
                        if (_callPanelStatus == CallPanelStatus.CallIn || _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            SendCloseCallPanel();
                        }
                    }
                    this.Dispose();
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeleteMySelf", 0, ex.Message + ex.StackTrace);
            }
        }

        private void SendCloseCallPanel()
        {
            // Goes through ProcessBusinessData with this panel as the session, so the business
            // center handles the open call locally.
            BusinessCenter.CloseCallPanelData closeData = new BusinessCenter.CloseCallPanelData();
            closeData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            closeData.SetCommandName("CallPanelCloseEvent");
            closeData.masterGuid = EquipmentGUID;
            closeData.PanelType = BusinessCenter.CallPanelType.InterCom;
            closeData.CallStatusParam = _pCallStatusParam;
            closeData.callSession = this;
            _pBusinessCenter.ProcessBusinessData(closeData);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public string EquipmentGUID
        {
            // The panel's identity is the global dispatcher call GUID. It is the key for the
            // session list and for saved PTT settings.
            get { return GlobalDispatch.GetInstance.DispatcherCallGuid; }
        }

        public void SetSendCallObject(BusinessCenter.CallType callType, string dispatcherName, bool IsCall)
        {
            try
            {
                // Ignored unless the panel is idle with no session. IsCall sends the request at
                // once; otherwise only the target changes.
                if (_callPanelStatus != CallPanelStatus.CallNormal)
                {
                    return;
                }
                if (SessionID != 0u)
                {
                    return;
                }
                SetDrawCallName(callType, dispatcherName);
                if (IsCall)
                {
                    SendCallResquest(_callType, SessionID, _callRevName);
                }
                Invoke(new Action(() => Invalidate()));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetSendCallObject", 0, ex.Message + ex.StackTrace);
            }
        }

        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, BasicDataContainer.MasterType masterMode, bool isACK)
        {
        }

        public void CallStatusReport(BusinessCenter.ICallStatusParam callRecordReport)
        {
            // Replaces the held parameter without changing panel state, session or images.
            _pCallStatusParam = callRecordReport;
        }

        public void CallStatusMonitor(BusinessCenter.ICallStatusParam callRecordMonitor)
        {
            _pCallStatusParam = callRecordMonitor;
        }

        /// <summary>
        /// Returns true when the incoming call is not taken. That happens when the panel is already
        /// busy, offline or ringing, or when setup fails. Returns false when the panel switches to
        /// CallIn. _pCallStatusParam is only replaced when the call is taken.
        /// </summary>
        public bool OnSendCallRequest(BusinessCenter.ICallStatusParam callSendRequest)
        {
            try
            {
                // A busy, offline or ringing panel refuses. Otherwise the panel moves to CallIn
                // and takes the session and GUID from the request.
                if (this.CallPanelStatus != CallPanelStatus.CallNormal)
                {
                    return true;
                }
                _pCallStatusParam = callSendRequest;
                _SrcRTPPort = callSendRequest.SrcRTPPort;
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                this.CallPanelStatus = CallPanelStatus.CallIn;
                SessionID = callSendRequest.SessionID;
                CmdGUID = callSendRequest.cmdGUID;
                SetDrawCallName(callSendRequest.CallType, callSendRequest.SendID);
                if (_CallTimeRecord == null)
                {
                    _CallTimeRecord = new CallRecord();
                    _CallTimeRecord.StartTime = DateTime.Now;
                    _CallTimeRecord.IsCall = false;
                }
                if (_CallEquipmentRecord == null)
                {
                    // The incoming history entry uses the sender's alias, with the incoming flag
                    // set to true.
                    _CallEquipmentRecord = new CallRecord(_callRevNameAlias, true);
                    _CallEquipmentRecord.CallStatus = this.CallPanelStatus;
                    _CallEquipmentRecord.DispatchName = _callRevName;
                    _CallEquipmentRecord.CallType = callSendRequest.CallType;
                }

                string picturePath = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_callRevName);
                if (GlobalDispatch.GetInstance.GetPicturePath(ref picturePath))
                {
                    _imagePeople = Image.FromFile(picturePath);
                }
                else
                {
                    picturePath = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_callRevName);
                    BasicDataContainer.PictureBusinessData pictureData = new BasicDataContainer.PictureBusinessData();
                    pictureData.SetEquipmentGUID(picturePath);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }

                // For an incoming call the callee field shows the sender's ID and the caller field
                // shows a name derived from the sender.
                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                _ucCallInfoPanel.CalleeName = _callRevName;
                string callerName = GetCallerName(_pCallStatusParam.CallType, _pCallStatusParam.SendID);
                _ucCallInfoPanel.CallerName = callerName;
                Invoke(new Action(() =>
                {
                    _ucCallInfoPanel.Invalidate();
                    Invalidate();
                }));
                return false;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSendCallRequest", 0, ex.Message + ex.StackTrace);
                return true;
            }
        }

        public void OnCancelCallRequest()
        {
            // The reply is sent first, because it needs CmdGUID while the parameter is still held.
            // Then the call is recorded and the state is reset.
            SendCancelCallResponse();
            AddCallRecord();
            SessionID = 0u;
            GlobalDispatch.GetInstance.IsDispatchCall = false;
            CmdGUID = string.Empty;
            this.CallPanelStatus = CallPanelStatus.CallNormal;
            _imagePeople = _defautImage;
            _pCallStatusParam = null;
            Invoke(new Action(() => Invalidate()));
        }

        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection soundDirection)
        {
            try
            {
                _soundDirection = soundDirection;
                // The live channel changes only for an incoming, unmuted call. The direction is
                // saved in every case.
                if (this.CallPanelStatus == CallPanelStatus.CallIn && _pCallStatusParam != null && !_bSoundMute)
                {
                    int channel = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                    VOIPClientLib.VOIP_ModifyAcceptVocChannel(_pCallStatusParam.cmdGUID, channel);
                }
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid, (int)_soundDirection);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundDirection is Fail Reason:" + ex.Message);
            }
        }

        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            try
            {
                _bSoundMute = bMute;
                if (this.CallPanelStatus == CallPanelStatus.CallIn && _pCallStatusParam != null)
                {
                    // Mute removes the VOIP receive address. Unmute adds it again with the stored
                    // RTP port, server IP, configured sound card and current channel.
                    if (bMute)
                    {
                        VOIPClientLib.VOIP_DeleteAcceptAddress(_pCallStatusParam.cmdGUID);
                    }
                    else
                    {
                        int channel = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                        VOIPClientLib.VOIP_AddAcceptAddress(_pCallStatusParam.cmdGUID, _SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), ClientConfig.AppConfig.GetInstance.SoundCardID, channel, 0, 0, 0);
                    }
                }
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSettingMute(GlobalDispatch.GetInstance.DispatcherCallGuid, _bSoundMute);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundStatus is Fail Reason:" + ex.Message);
            }
        }

        public SoundDirection SoundDirection
        {
            get { return _soundDirection; }
            // An external set updates the sound button on the UI thread. It does not change the
            // live VOIP channel.
            set
            {
                _soundDirection = value;
                Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        _ucSoundButton.SoundDirection = value;
                    }
                }));
            }
        }

        public int SoundChannel
        {
            // LeftSound gives 1; anything else gives 2.
            get
            {
                if (_soundDirection == SoundDirection.LeftSound)
                {
                    return 1;
                }
                return 2;
            }
        }

        public bool IsMute
        {
            get { return _bSoundMute; }
            set
            {
                // Goes through the same path as the sound button, so the VOIP receive address and
                // the saved mute flag change too. Then the button icon is updated.
                _bSoundMute = value;
                _ucSoundButton_OnChangeSoundStatus(value);
                Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        _ucSoundButton.SoundStatus = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                    }
                }));
            }
        }

        public void OnSettingFileEdit()
        {
            // Reloads the PTT mode and external switch flags from config and reapplies them to the
            // PTT button on the UI thread.
            _isPressTrigger = ClientConfig.AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = ClientConfig.AppConfig.GetInstance.IsUseExterPPT;
            Invoke(new Action(() => _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger)));
        }

        public void SetPressKeyBoard(bool bKeyDown, string keyData)
        {
            try
            {
                // Keys that are neither this panel's shortcut nor the accepted global hotkey are
                // ignored.
                if (!IsAnswerPressKey(keyData))
                {
                    return;
                }
                // Trigger mode: a press while idle starts a call and records the time. Releasing
                // more than 1000 ms later cancels, which is hold-to-talk. A quick release leaves
                // the call open until the next press sets _bShortFlag, and that press's release
                // cancels. For example, a press at 0 s and release at 0.4 s keep talking.
                if (_isPressTrigger)
                {
                    if (bKeyDown)
                    {
                        if (_callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0u)
                        {
                            _bShortFlag = false;
                            _pressStartTime = DateTime.Now;
                            SendCallResquest(_callType, SessionID, _callRevName);
                        }
                        else
                        {
                            _bShortFlag = true;
                        }
                    }
                    else
                    {
                        if ((DateTime.Now - _pressStartTime).TotalMilliseconds > 1000d && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                            return;
                        }
                        if (_bShortFlag && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                        }
                    }
                }
                else if (bKeyDown)
                {
                    if (_callPanelStatus == CallPanelStatus.CallNormal && !_bLongPress && SessionID == 0u)
                    {
                        _bLongPress = true;
                        SendCallResquest(_callType, SessionID, _callRevName);
                    }
                }
                else
                {
                    _bLongPress = false;
                    if (_callPanelStatus == CallPanelStatus.CallOut)
                    {
                        CancelCallRequest();
                    }
                }
            }
            catch
            {
            }
        }

        public bool IsShortCutKey { get; set; }

        public string ShortCutKey { get; set; }

        private bool IsAnswerPressKey(string keyData)
        {
            bool isShortCutKey = IsShortCutKey;
            string shortCutKey = ShortCutKey;
            bool isPTTHotKey = ClientConfig.AppConfig.GetInstance.IsPPTHotKey;
            string pttHotKey = ClientConfig.AppConfig.GetInstance.PPTHotkey;
            // The per-panel shortcut works whenever it is enabled. The global PTT hotkey works
            // only when it is enabled and this panel is ticked.
            bool isAnswer = isShortCutKey && shortCutKey.Equals(keyData);
            if (isPTTHotKey && _IsCheckCallPanel && pttHotKey.Equals(keyData))
            {
                return true;
            }
            return isAnswer;
        }

        /// <summary>
        /// The external talk switch only acts when this panel is ticked and external PTT is
        /// enabled. Release cancels the outgoing call, whether or not the server has answered yet.
        /// </summary>
        public void SetUserExterPTT(bool bDown)
        {
            if (_IsCheckCallPanel && _isUserExterPTT)
            {
                if (bDown)
                {
                    if (_callPanelStatus == CallPanelStatus.CallNormal && SessionID == 0u)
                    {
                        SendCallResquest(_callType, SessionID, _callRevName);
                    }
                }
                else if (_callPanelStatus == CallPanelStatus.CallOut)
                {
                    CancelCallRequest();
                }
            }
        }

        public bool SetCallStatusParam(BusinessCenter.ICallStatusParam pCallStatusParam)
        {
            // Adopts an existing call only when none is held. It returns true for a refusal (a
            // parameter is already held, or null is passed) and false once adopted. CallStatus 1
            // means outgoing; any other value is treated as incoming.
            if (_pCallStatusParam != null)
            {
                return true;
            }
            if (pCallStatusParam != null)
            {
                _pCallStatusParam = pCallStatusParam;
                _SrcRTPPort = pCallStatusParam.SrcRTPPort;
                _SrcIpAddress = pCallStatusParam.SrcIpAddress;
                if (_pCallStatusParam.CallStatus == 1)
                {
                    return SetCallOut();
                }
                return SetCallIn();
            }
            return true;
        }

        private bool SetCallIn()
        {
            try
            {
                // Mirrors OnSendCallRequest, except that the picture comes from SendID, the callee
                // shows the sender's alias and the caller is derived from ReceiverID.
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                this.CallPanelStatus = CallPanelStatus.CallIn;
                SessionID = _pCallStatusParam.SessionID;
                CmdGUID = _pCallStatusParam.cmdGUID;
                SetDrawCallName(_pCallStatusParam.CallType, _pCallStatusParam.SendID);
                if (_CallTimeRecord == null)
                {
                    _CallTimeRecord = new CallRecord();
                    _CallTimeRecord.StartTime = DateTime.Now;
                    _CallTimeRecord.IsCall = false;
                }
                if (_CallEquipmentRecord == null)
                {
                    _CallEquipmentRecord = new CallRecord(_callRevNameAlias, true);
                    _CallEquipmentRecord.CallStatus = this.CallPanelStatus;
                    _CallEquipmentRecord.DispatchName = _callRevName;
                    _CallEquipmentRecord.CallType = _pCallStatusParam.CallType;
                }

                string picturePath = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_pCallStatusParam.SendID);
                if (GlobalDispatch.GetInstance.GetPicturePath(ref picturePath))
                {
                    _imagePeople = Image.FromFile(picturePath);
                }
                else
                {
                    picturePath = BasicDataContainer.OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_pCallStatusParam.SendID);
                    BasicDataContainer.PictureBusinessData pictureData = new BasicDataContainer.PictureBusinessData();
                    pictureData.SetEquipmentGUID(picturePath);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }

                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                string calleeName = _pCallStatusParam.SendAlias;
                _ucCallInfoPanel.CalleeName = calleeName;
                string callerName = GetCallerName(_pCallStatusParam.CallType, _pCallStatusParam.ReceiverID);
                _ucCallInfoPanel.CallerName = callerName;
                Invoke(new Action(() =>
                {
                    _ucCallInfoPanel.Invalidate();
                    Invalidate();
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallIn", 0, ex.Message + ex.StackTrace);
            }
            // Returns false even when setup threw. The exception is only logged.
            return false;
        }

        private bool SetCallOut()
        {
            try
            {
                // Restores an outgoing call. Unlike SetCallIn, it does not set SessionID or
                // CmdGUID and does not create history records.
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                this.CallPanelStatus = CallPanelStatus.CallOut;
                SetDrawCallName(_pCallStatusParam.CallType, _pCallStatusParam.ReceiverID);

                string picturePath = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();
                if (GlobalDispatch.GetInstance.GetPicturePath(ref picturePath))
                {
                    _imagePeople = Image.FromFile(picturePath);
                }
                else
                {
                    picturePath = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();
                    BasicDataContainer.PictureBusinessData pictureData = new BasicDataContainer.PictureBusinessData();
                    pictureData.SetEquipmentGUID(picturePath);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                Invalidate(_rectPeople);

                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                _ucCallInfoPanel.CalleeName = ClientConfig.AppConfig.GetInstance.DisplayName;
                string callerName = GetCallerName(_pCallStatusParam.CallType, _pCallStatusParam.ReceiverID);
                _ucCallInfoPanel.CallerName = callerName;
                _ucCallInfoPanel.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallOut", 0, ex.Message + ex.StackTrace);
            }
            return false;
        }

        public BusinessCenter.ICallStatusParam GetCallStatusParam
        {
            get { return _pCallStatusParam; }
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

        public void SetCallStatusInit()
        {
            try
            {
                // Resets to idle without sending anything or releasing VOIP resources. The
                // parameter is cleared first, so the CmdGUID clear lasts.
                _pCallStatusParam = null;
                _bInitSendSuccess = false;
                SessionID = 0u;
                CmdGUID = string.Empty;
                this.CallPanelStatus = CallPanelStatus.CallNormal;
                _imagePeople = _defautImage;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", 0, ex.Message + ex.StackTrace);
            }
        }

        public void ChangeLanguage()
        {
            // Reloads the title and the broadcast alias in the current language, and refreshes the
            // info panel's texts.
            _callPanelName = GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
            _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
            _ucCallInfoPanel.ChangeLanguage();
            _ucCallInfoPanel.Invalidate();
            Invalidate();
        }

        public void SetShowPrivateCall()
        {
        }

        public void UpdateGroupInfo(int groupID, bool isDelete)
        {
        }

        public void OnCallInfoUpdate(BusinessCenter.CallInfo callInfo)
        {
        }
    }
}

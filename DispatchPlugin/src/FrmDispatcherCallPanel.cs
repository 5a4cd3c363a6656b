/*
 * Runs a fixed-size, borderless intercom panel that paints its own chrome and uses child controls
 * for call history, call details, the PTT button and the sound button. Outgoing calls start from
 * the PTT button, a history click, a keyboard hotkey, an external PTT or SetSendCallObject. Each
 * of these reaches SendCallResquest, which reserves a VOIP send resource under a fresh command
 * GUID and sends the request through the business center. SendCallResponse then either completes
 * the call or rolls it back, and CancelCallRequest followed by CancelCallResponse ends it.
 * Incoming calls arrive through OnSendCallRequest or SetCallStatusParam. All paths share the panel
 * status, SessionID, the bound call parameter and two pending CallRecord objects, which
 * AddCallRecord moves into the history list when a call ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using BasicDataContainer;

namespace DispatchPlugin
{
    /// <summary>
    /// 气泡对讲面板
    /// </summary>
    public class FrmDispatcherCallPanel : ImageDlgBase, ICallSession, IMiniCallSession
    {
        #region--解决也是呼叫成功后，对方却接受不到音频包的问题
        /// <summary>
        /// Decides whether the shared PPT hotkey (IsAnswerPressKey) and the external PTT
        /// (SetUserExterPTT) drive this panel at all. The checkbox in the title strip toggles it,
        /// and the value is saved per dispatcher through MasterPTTSettingList.
        /// </summary>
        private bool _IsCheckCallPanel=false;//是否选择 = 是否开启通话面板按键
        /// <summary>
        /// Becomes true only when SendCallResponse receives result 0. DrawCallBackImage draws the
        /// microphone overlay only while this is true and the status is CallOut. A failed handshake
        /// or a confirmed cancel clears it.
        /// </summary>
        private bool _bInitSendSuccess = false;//呼叫是否成功创建 或 接听成功创建
        #endregion

        #region Private Members
        /// <summary>
        /// Only Dispose reads it. It is disposed only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Image _imageBack = Resource.PanelBg;
        private Image _imageCallLabel = Resource.Lable_normal;
        /// <summary>
        /// Title strip. WndProc turns a left press inside it, but outside the checkbox and close
        /// icon, into a caption press, which lets the borderless form be dragged.
        /// </summary>
        private Rectangle _rectCallLabel = new Rectangle(5, 3, 358, 25);
        private string _callPanelName = string.Empty;

        /// <summary>
        /// Swapped among normal, hover and pressed images, each with a selected and an unselected
        /// variant, by the mouse handlers and the IsCheckCallPanel setter.
        /// </summary>
        private Image _imageCheck = Resource.checkbox3;
        private Rectangle _rectCheck = new Rectangle(13, 7, 19, 19);

        private Image _imageClose = Resource.ClosePanel;
        private Rectangle _rectClose = new Rectangle(342, 7, 18, 18);
        /// <summary>
        /// Last pointer position seen by OnMouseMove. WndProc hit-tests with this value, not with
        /// the message's own coordinates, so it depends on a move event having arrived before the
        /// press.
        /// </summary>
        private Point _mouseMove = new Point();

        /// <summary>
        /// Only stored and returned through IsPin; no drawing or call logic reads it.
        /// </summary>
        private bool _IsPin = true;//非免手扣

        private Image _imageSetting = Resource.setting;
        /// <summary>
        /// Settings icon area. Hover, press and click on it are ignored while the status is
        /// CallNot, and it then shows the disabled image.
        /// </summary>
        private Rectangle _rectSetting = new Rectangle(338, 147, 17, 19);

        /// <summary>
        /// Portrait restored whenever a call ends or a handshake fails. _imagePeople is replaced by
        /// the caller's or user's picture while a call is being set up.
        /// </summary>
        private Image _defautImage = Resource.DefautImage_intercom; //默认人像信息
        private Image _imagePeople = Resource.DefautImage_intercom; //人像
        private Image _imageMic = Resource.Mic_callout;
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        /// <summary>
        /// Overlaps the lower part of the portrait rectangle. It is invalidated after a successful
        /// handshake so the microphone overlay appears.
        /// </summary>
        private Rectangle _rectMic = new Rectangle(15, 83, 64, 18);

        private Image _imageInterCom = Resource.textbox;
        /// <summary>
        /// Target selector box. A click inside it opens the UCChooseInfo chooser, but only while
        /// the panel is CallNormal.
        /// </summary>
        private Rectangle _rectInterCom = new Rectangle(219, 34, 138, 28);
        private UCCallShowPanel _ucCallShowPanel = new UCCallShowPanel();
        private UCPTTButton _ucPTTButton = new UCPTTButton();
        private UCSoundButton _ucSoundButton = new UCSoundButton();

        /// <summary>
        /// Panel state machine: CallNormal is idle, CallOut is transmitting, CallIn is receiving
        /// and CallNot is offline. Writing through the CallPanelStatus property also updates the
        /// PTT button, the history panel and the skin images. Writing the field directly changes
        /// only the value that the logic reads.
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        /// <summary>
        /// Current call target: the type, the receiver identifier sent in requests, and the alias
        /// that DrawCallBackImage shows in the selector box.
        /// </summary>
        private CallType _callType = CallType.Broadcast;
        private string _callRevName = string.Empty;
        private string _callRevNameAlias = string.Empty;
        /// <summary>
        /// Pending history entries, created when a call starts and only if they are still null.
        /// AddCallRecord appends them to the history panel and nulls them again.
        /// </summary>
        private CallRecord _CallEquipmentRecord;
        private CallRecord _CallTimeRecord;

        private IBusinessCenter _pBusinessCenter = null;
        //Cancel 要用到(TD下)
        private string _cancelRtpIP = "";
        /// <summary>
        /// Copied into every cancel request as the RTP send port and IP address.
        /// </summary>
        private ushort _cancelRtpPort;

        private UCCallInfoPanel _ucCallInfoPanel = new UCCallInfoPanel();
        /// <summary>
        /// Null whenever no chooser is open. CloseChooseInfoForm closes it, disposes it and resets
        /// it, so at most one chooser exists at a time.
        /// </summary>
        private UCChooseInfo _ucChooseInfo = null;
        /// <summary>
        /// Parameters of the call bound to the panel. Non-null means a call is attached:
        /// SetCallStatusParam refuses new parameters, CmdGUID reads its GUID from here, and the
        /// sound handlers act on it. It is cleared when a call ends.
        /// </summary>
        private ICallStatusParam _pCallStatusParam = null;
        /// <summary>
        /// RTP address and port reported by the server in SendCallResponse or given in
        /// SetCallStatusParam. Unmuting re-registers the receive address with this port.
        /// </summary>
        private uint _SrcIpAddress=0;
        private UInt16 _SrcRTPPort = 0;
        bool _bSoundMute;//是否静音
        /// <summary>
        /// Prefix for log entries, combined with the method name in each catch block.
        /// </summary>
        private string className = "DispatchPlugin.FrmDispatcherCallPanel.";
        /// <summary>
        /// Chooses the keyboard PTT mode in SetPressKeyBoard: when true, a press starts the call
        /// and the timing rules decide cancellation; when false, the key must be held to talk.
        /// </summary>
        private bool _isPressTrigger = false;
        private bool _bLongPress;//是否长按
        private bool _bShortFlag;//是否短按
        private DateTime _dtPressStart;//按下时间
        /// <summary>
        /// Enables SetUserExterPTT; it is read from AppConfig at construction and again in
        /// OnSettingFileEdit.
        /// </summary>
        private bool _isUserExterPTT;
        private bool _isMasterCall;
        /// <summary>
        /// Maps to the VOIP accept channel: LeftSound gives 1 and any other value gives 2, the same
        /// rule SoundChannel exposes.
        /// </summary>
        private SoundDirection _soundDirection = SoundDirection.RightSound;
        #endregion
        #region Constructor
        /// <summary>
        /// 实例
        /// </summary>
        public FrmDispatcherCallPanel()
        {
            // Hands the background image to the base dialog before the designer layout runs.
            DlgBgImg =_imageBack;
            InitializeComponent();
            //当窗口关闭时
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FrmDispatcherCallPanel_FormClosed);
        }

        /// <summary>
        /// The target always starts as broadcast: the callDispatchName argument is stored first,
        /// but it is replaced by the global broadcast identifier a few statements later and again
        /// by SetDrawCallName.
        /// </summary>
        public FrmDispatcherCallPanel(string callDispatchName)
            : this()
        {
            
            //---挪动------
             SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                 | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
             //---------------
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _callRevName = callDispatchName;

            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            Font defaltBigFontBold = AppConfig.GetInstance.BigFontBold;
            _callPanelName =  GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
            // Cuts the localized title to fit 270 px of the bold font, adding "..." when it is too
            // wide.
            _callPanelName = InterceptString(_callPanelName, "", defaltBigFontBold, 270);

            _callRevName = GlobalDispatch.GetInstance.BroadCase;
            _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
            _bInitSendSuccess = false;
            // Minimum and maximum sizes equal to the size keep the painted layout, whose
            // rectangles are hard-coded, from being resized.
            this.Width = 368;
            this.Height = 176;
            this.MinimumSize = new Size(368, 176);
            this.MaximumSize = new Size(368, 176);
            _ucCallShowPanel.Location = new Point(87, 34);
            _ucCallShowPanel.OnMouseClickCallRecord+=new Action<CallRecord>(_ucCallShowPanel_OnMouseClickCallRecord);
            _ucCallInfoPanel.Location = new Point(87, 34);
            _ucCallInfoPanel.Visible = false;
            _ucPTTButton.Location = new Point(220, 92);
            _ucPTTButton.OnCallOut += new Action<bool>(_ucPTTButton_OnCallOut);
            // The first SetPTTStatus uses the default unchecked state. The call below repeats it
            // once the saved setting has changed the checkbox.
            _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            _ucSoundButton.Location = new Point(12, 143);
            _ucSoundButton.OnChangeSoundDirection += new Action<SoundDirection>(_ucSoundButton_OnChangeSoundDirection);
            _ucSoundButton.OnChangeSoundStatus += new Action<bool>(_ucSoundButton_OnChangeSoundStatus);
            this.Controls.AddRange(new Control[] { _ucCallInfoPanel, _ucCallShowPanel, _ucPTTButton, _ucSoundButton });

            SetDrawCallName(_callType, _callRevName);

            // Per-dispatcher PTT settings keyed by DispatcherCallGuid, the same key EquipmentGUID
            // returns when they are saved. A null result leaves the defaults in place.
            MasterPTTSetting masterPTTSetting = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid);
            if (masterPTTSetting != null)
            {
                _ucPTTButton.SetShortKeyPTT(masterPTTSetting.IsShortPTT, masterPTTSetting.ShortData);
                // Goes through the property so the checkbox image matches the saved state. The
                // property does not notify the PTT button, hence the SetPTTStatus that follows.
                IsCheckCallPanel = masterPTTSetting.IsChecked;
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel, _isUserExterPTT, _isPressTrigger);
            }
        }

        /// <summary>
        /// Closing by any route ends in DeleteMySelf(true). DeleteMySelf unsubscribes this handler
        /// before it calls Close, so the Close inside it does not run this handler again.
        /// </summary>
        void FrmDispatcherCallPanel_FormClosed(object sender, FormClosedEventArgs e)
        {
            ShowInTaskbar = true;
            DeleteMySelf(true);
        }
        #endregion

        #region Events

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Hover feedback: each branch swaps only its own icon and invalidates only that rectangle.
        /// Over the settings icon while offline, nothing changes. Anywhere outside the three icons,
        /// all of them return to their resting images.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            base.OnMouseMove(e);
            this._mouseMove = pt;
            if (this._rectClose.Contains(pt))
            {
                this._imageClose = Resource.ClosePanel_on; //image hover
                this.Invalidate(this._rectClose);
                return;
            }
            else if (this._rectCheck.Contains(pt))
            {//是否开启用户双击暂停
                if (this._IsCheckCallPanel)
                {
                    this._imageCheck = Resource.checkbox3_selected_on;
                }
                else
                {
                    this._imageCheck = Resource.checkbox3_on;
                }
                this.Invalidate(this._rectCheck);
                return;
            }
            else if (this._rectSetting.Contains(pt))
            {//视频属性设置
                // While offline the settings icon keeps its disabled image and gets no hover
                // image.
                if (this._callPanelStatus != CallPanelStatus.CallNot)
                {
                    this._imageSetting = Resource.setting_on; //image hover
                    this.Invalidate(this._rectSetting);
                    return;
                }
            }
            else
            {
                // Resting images are chosen from the current checkbox state and the offline
                // status, so they stay consistent after state changes made elsewhere.
                this._imageClose = Resource.ClosePanel;
                this.Invalidate(this._rectClose);
                if (this._IsCheckCallPanel)
                {
                    this._imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    this._imageCheck = Resource.checkbox3;
                }
                this.Invalidate(this._rectCheck);
                if (this._callPanelStatus == CallPanelStatus.CallNot)
                {
                    this._imageSetting = Resource.setting_disable;
                }
                else
                {
                    this._imageSetting = Resource.setting;
                }
                this.Invalidate(this._rectSetting);
            }
        }

        /// <summary>
        /// Runs only while the form holds mouse capture and only for the left button. The base
        /// handler, and with it any MouseDown subscribers, sees only presses in the title strip
        /// outside the close and check icons.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Capture)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point pt = new Point(e.X, e.Y);
                    if (this._rectCallLabel.Contains(pt) && !this._rectClose.Contains(pt) & !this._rectCheck.Contains(pt))
                    {
                        base.OnMouseDown(e);
                    }
                    // Pressed images only; the action happens on mouse-up, so a press that is
                    // released elsewhere does nothing.
                    if (this._rectClose.Contains(pt))
                    {
                        this._imageClose = Resource.ClosePanel_down;
                        this.Invalidate(this._rectClose);
                        return;
                    }
                    else if (this._rectCheck.Contains(pt))
                    {
                        if (this._IsCheckCallPanel)
                        {
                            this._imageCheck = Resource.checkbox3_selected_down;
                        }
                        else
                        {
                            this._imageCheck = Resource.checkbox3_down;
                        }
                        this.Invalidate(this._rectCheck);
                        return;
                    }
                    else if (this._rectSetting.Contains(pt))
                    {
                        if (this._callPanelStatus != CallPanelStatus.CallNot)
                        {
                            this._imageSetting = Resource.setting_down; 
                            this.Invalidate(this._rectSetting);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Acts as the click handler. The release position picks the action, so the press and
        /// release need not fall in the same icon.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.Capture)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point pt = new Point(e.X, e.Y);
                    // Closing from the icon goes through the same DeleteMySelf(true) as any other
                    // close.
                    if (this._rectClose.Contains(pt))
                    {
                        this.ShowInTaskbar = true;
                        this._imageClose = Resource.ClosePanel;
                        this.Invalidate(this._rectClose);
                        DeleteMySelf(true);
                        return;
                    }
                    else if (this._rectCheck.Contains(pt))
                    {
                        if (this._IsCheckCallPanel)
                        {
                            this._imageCheck = Resource.checkbox3_selected;
                        }
                        else
                        {
                            this._imageCheck = Resource.checkbox3;
                        }
                        this.Invalidate(this._rectCheck);
                        //当前调度台tab页面是否选中
                        this._IsCheckCallPanel = !this._IsCheckCallPanel;
                        _ucPTTButton.SetPTTStatus(_IsCheckCallPanel,_isUserExterPTT,_isPressTrigger);
                        MasterPTTSettingList.GetInstance.SetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid, _IsCheckCallPanel);
                        return;
                    }
                    else if (this._rectSetting.Contains(pt))
                    {
                        // The PTT shortcut dialog opens only while the panel is online.
                        if (this._callPanelStatus != CallPanelStatus.CallNot)
                        {
                            this._imageSetting = Resource.setting;
                            this.Invalidate(this._rectSetting);
                            SetPTTSetting();
                            return;
                        }
                    }
                    else if (this._rectInterCom.Contains(pt))
                    {
                        // The target can be changed only while idle. If a chooser is already open,
                        // no second one is created and the panel only repaints.
                        if (this._callPanelStatus == CallPanelStatus.CallNormal)
                        {
                            if (this._ucChooseInfo == null)
                            {
                                this._ucChooseInfo = new UCChooseInfo();
                                this._ucChooseInfo.OnChooseGroup += new Action<int, string, CallType>(_ucChooseInfo_OnChooseGroup);
                                this._ucChooseInfo.OnCloseForm += new Action(_ucChooseInfo_OnCloseForm);
                                this._ucChooseInfo.SetChooseEquipment(_callRevName);

                                // The chooser is a separate window shown with this form as owner,
                                // so it is placed in screen coordinates at the selector box's
                                // top-left corner.
                                Point locationPoint = PointToScreen(_rectInterCom.Location);//控件相对于屏幕的坐标。
                                this._ucChooseInfo.Location = locationPoint;
                                this._ucChooseInfo.Show(this);
                            }
                            this.Invalidate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置PTT参数
        /// </summary>
        void SetPTTSetting()
        {
            // Modal dialog preloaded with the current shortcut. Only OK applies the values to the
            // PTT button and saves them under EquipmentGUID, the same key the constructor loads.
            FrmPTTSetting frm = new FrmPTTSetting(this.IsShortCutKey, this.ShortCutKey);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                this.IsShortCutKey = frm.IsShortCutKey;
                this.ShortCutKey = frm.ShortCutKey;
                _ucPTTButton.SetShortKeyPTT(this.IsShortCutKey, this.ShortCutKey);
                //操作完成之后保存pttSetting 值到数据库中 define类型值：PPT热键设置
                MasterPTTSettingList.GetInstance.SetMasterPTTSetting(this.EquipmentGUID, this.IsShortCutKey, this.ShortCutKey);
            }
        }

        void _ucChooseInfo_OnCloseForm()
        {
            CloseChooseInfoForm();
        }
        /// <summary>
        /// 关闭选择的提示窗口
        /// </summary>
        void CloseChooseInfoForm()
        {
            // With no chooser open it only resets the field to null, so callers invoke it
            // unconditionally before taking a call or closing.
            if (this._ucChooseInfo != null)
            {
                this._ucChooseInfo.Close();
                this._ucChooseInfo.Dispose();
            }
            this._ucChooseInfo = null;
        }

        /// <summary>
        /// Chooser callback. The call type is decided by comparing chooseValue with the global
        /// broadcast identifier: equal gives Broadcast with the broadcast name, and anything else
        /// gives PrivateCall with the alias looked up for that dispatcher.
        /// </summary>
        void _ucChooseInfo_OnChooseGroup(int type, string chooseValue, CallType callType)
        {
            //修改面板显示的呼叫信息
            this._callRevName = chooseValue;
            if (chooseValue.Equals(GlobalDispatch.GetInstance.BroadCase))
            {
                this._callType = CallType.Broadcast;
                this._callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
            }
            else
            {
                this._callType = CallType.PrivateCall;
                this._callRevNameAlias = OnlineDispatcherList.GetIntance.GetDispatchNameAlias(this._callRevName);
            }
            CloseChooseInfoForm();
            // Returns focus to the panel after the chooser closes, because keyboard PTT arrives
            // through this form's OnKeyDown and OnKeyUp.
            this.Focus();
            this.Invalidate(this._rectInterCom);
        }

        /// <summary>
        /// Composes every layer into an off-screen bitmap and copies it to the screen in one
        /// DrawImage. Drawing order matters because later layers cover earlier ones: background,
        /// label strip, checkbox, title, icons, portrait, overlay, selector box, name and group
        /// icon.
        /// </summary>
        protected override void DrawCallBackImage(Graphics g)
        {
            using (Bitmap bmpTemp = new Bitmap(Width, Height))
            using (Graphics graTemp = Graphics.FromImage(bmpTemp))
            {
                graTemp.SmoothingMode = SmoothingMode.HighQuality;
                graTemp.PixelOffsetMode = PixelOffsetMode.HighQuality;
                this.DrawImage(this._imageBack, new Point(0, 0), graTemp);
                this.DrawImage(_imageCallLabel, new Point(5, 3), graTemp);
                this.DrawImage(_imageCheck, new Point(13, 7), graTemp);

                //绘制
                Font littleBoldFont = AppConfig.GetInstance.BigFontBold;
                SizeF szTitle = graTemp.MeasureString(_callPanelName, littleBoldFont);
                // Centres the title in the 25 px label strip, which starts at y = 4. For a text
                // height of 17 the y position is 4 + (25 - 17) / 2 = 8.
                float titleMarginTop = szTitle.Height;
                graTemp.DrawString(_callPanelName, littleBoldFont,
                       new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(33, 4 + (25 - titleMarginTop) / 2));

                this.DrawImage(this._imageClose, new Point(342, 7), graTemp);
                this.DrawImage(this._imageSetting, new Point(338, 147), graTemp);

                // The portrait is scaled into the fixed 70 x 73 box, unlike the DrawImage helper,
                // which always uses an image's natural size.
                graTemp.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));
                // The microphone overlay appears only after the server has accepted the outgoing
                // call, not as soon as the button is pressed.
                if (_callPanelStatus == CallPanelStatus.CallOut && _bInitSendSuccess)
                {
                    this.DrawImage(this._imageMic, new Point(15, 83), graTemp);
                }
                this.DrawImage(_imageInterCom, new Point(219, 34), graTemp);
               
                Font littleRegulaFont = AppConfig.GetInstance.LittleFontRegular;
                // The target alias is cut to 104 px and centred in that width, starting from x =
                // 246. A name 60 px wide gives a margin of (104 - 60) / 2 = 22 and is drawn at x =
                // 268.
                string showRevName = InterceptString(_callRevNameAlias, "", littleRegulaFont, 104);
                int iMarin = (int)(104 - graTemp.MeasureString(showRevName, littleRegulaFont).Width) / 2;
                graTemp.DrawString(showRevName, littleRegulaFont,
                     new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), new PointF(246 + iMarin, 41));

                Image imgGroup = GetDrawImageGroup();
                this.DrawImage(imgGroup, new Point(225, 38), graTemp);
                
                //一次性绘制
                g.DrawImage(bmpTemp, 0, 0);
            }
        }

        /// <summary>
        /// Picks the call-type icon. When offline, Broadcast shows AllCall_offline and every other
        /// type shows PrivateCall_offline. When online, Broadcast shows AllCall and Group,
        /// PrivateCall or any other type shows PrivateCall.
        /// </summary>
        private Image GetDrawImageGroup()
        {
            Image imgGroup = Resource.GroupCall;
            if (this.CallPanelStatus == CallPanelStatus.CallNot)
            {
                switch (_callType)
                {
                    case CallType.Broadcast:
                        imgGroup = Resource.AllCall_offline;
                        break;
                    case CallType.PrivateCall:
                    default:
                        imgGroup = Resource.PrivateCall_offline;
                        break;
                }
            }
            else
            {
                switch (_callType)
                {
                    case CallType.Broadcast:
                        imgGroup = Resource.AllCall;
                        break;
                    case CallType.Group:
                    case CallType.PrivateCall:
                    default:
                        imgGroup = Resource.PrivateCall;
                        break;
                }
            }
            return imgGroup;
        }

        /// <summary>
        /// 设置绘制名字
        /// </summary>
        /// <param name="callType"></param>
        /// <param name="revName"></param>
        private void SetDrawCallName(CallType callType, string revName)
        {
            _callType = callType;
            _callRevName = revName;
            switch (callType)
            {
                case CallType.Broadcast:
                    _callRevName = GlobalDispatch.GetInstance.BroadCase;
                    _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
                    break;
                case CallType.Group:
                case CallType.PrivateCall:
                default:
                    _callRevNameAlias = OnlineDispatcherList.GetIntance.GetDispatchNameAlias(revName);
                    break;
            }
        }


        /*绘制全能按键区块*/
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (TextureBrush imgBrush = new TextureBrush(img))
            {
                imgBrush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(imgBrush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }


        /* 绘制图片 */
        private void DrawImage(Image image, Point location, Graphics g)
        {
            // Draws at natural size, so the caller's point is the top-left corner and the image's
            // own pixels decide how large it is.
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        /// <summary>
        /// Returns showText + addText unchanged when it measures narrower than length. Otherwise it
        /// removes one character at a time from the end of showText and measures showText + "..." +
        /// addText until the result is narrower. For example, "Dispatcher-North" that is too wide
        /// for 104 px becomes "Dispatcher-Nor..." or shorter.
        /// </summary>
        private string InterceptString(string showText, string addText, Font f, float length)
        {
            string retStr = string.Format("{0}{1}", showText, addText);
            var graphics = this.CreateGraphics();
            SizeF szTitle = graphics.MeasureString(retStr, f);
            if (szTitle.Width < length)
                return retStr;
            do
            {
                showText = showText.Remove(showText.Length - 1);
                retStr = string.Format("{0}...{1}", showText, addText);
                szTitle = graphics.MeasureString(retStr, f);
            } while (szTitle.Width >= length);

            return retStr;
        }

        /// <summary>
        /// Swaps the skin for a status. CallIn and CallOut show the call details and hide the
        /// history, and leave the sound and settings icons as they are. CallNormal and CallNot show
        /// the history again. Any other status changes no image and only repaints. Exceptions are
        /// swallowed, so a failed resource load leaves the previous skin.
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
                        _imageInterCom = Resource.textbox_disable;
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        break;
                    case CallPanelStatus.CallOut:
                        _imageCallLabel = Resource.Lable_callout;
                        _imageMic = Resource.Mic_callout;
                        _imageBack = Resource.PanelBg_callout;
                        _imageInterCom = Resource.textbox_disable;
                        _ucCallShowPanel.Visible = false;
                        _ucCallInfoPanel.Visible = true;
                        break;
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
                        _imageInterCom = Resource.textbox;
                        break;
                    case CallPanelStatus.CallNot:
                        _imageCallLabel = Resource.Lable_offline;
                        _imageBack = Resource.PanelBg_offline;
                        _ucSoundButton.SoundStatus = SoundStatus.DisableSound;
                        _imageSetting = Resource.setting_disable;
                        _imageInterCom = Resource.textbox_offline;
                        _ucCallShowPanel.Visible = true;
                        _ucCallInfoPanel.Visible = false;
                        break;
                }
                // One full repaint picks up every image changed above.
                Invalidate();
            }
            catch
            {
            }
        }

        #endregion

        #region Properties

        public CallPanelStatus CallPanelStatus
        {
            get { return _callPanelStatus; }
            set
            {
                // The field changes on the caller's thread. The child controls and the skin are
                // updated through Invoke, which waits for the UI thread and needs the form's
                // window handle to exist, so network callbacks can set this property directly.
                _callPanelStatus = value;
                Invoke(new Action(() =>
                {
                    _ucPTTButton.CallPanelStatus = value;
                    _ucCallShowPanel.CallPanelStatus = value;
                    ChangeCallPanelStatus(value);
                }));
            }
        }
        /// <summary>
        /// 开启面板ppt
        /// </summary>
        public bool IsCheckCallPanel
        {
            // Changes the field and the checkbox image only. Callers that need the PTT button to
            // follow must also call SetPTTStatus, as the constructor does.
            get { return _IsCheckCallPanel; }
            set 
            {
                _IsCheckCallPanel = value;
                if (_IsCheckCallPanel)
                {
                    this._imageCheck = Resource.checkbox3_selected;
                }
                else
                {
                    this._imageCheck = Resource.checkbox3;
                }
                this.Invalidate(this._rectCheck);
            }
        }

        public bool IsPin
        {
            get { return _IsPin; }
            set { _IsPin = value; }
        }

        #endregion
        
        #region 对讲相关
        /// <summary>
        /// PTT button callback. On press, a new call starts only when no session exists and the
        /// panel is idle; the status moves to CallOut before the request, so a repeated press finds
        /// the panel busy. When a session already exists, the button is only re-synced to the panel
        /// status. On release, the panel returns to CallNormal first and then sends the cancel.
        /// </summary>
        void _ucPTTButton_OnCallOut(bool bCallOut)
        {
            if (bCallOut)
            {
                if (SessionID == 0)
                {
                    if (_callPanelStatus != CallPanelStatus.CallNormal)
                    {
                        return;
                    }
                    CallPanelStatus = CallPanelStatus.CallOut;

                    SendCallResquest(_callType, this.SessionID, _callRevName);
                }
                else
                {
                    _ucPTTButton.CallPanelStatus = this.CallPanelStatus;
                }
            }
            else
            {
                CallPanelStatus = CallPanelStatus.CallNormal;
                CancelCallRequest();
            }
        }

        /// <summary>
        /// Clicking a history entry redials that entry's target, but only when the panel is idle
        /// with no session. The field is set to CallOut before the request and the property is set
        /// afterwards so the child controls and skin follow.
        /// </summary>
        private void _ucCallShowPanel_OnMouseClickCallRecord(CallRecord callRecord)
        {
            if (this._callPanelStatus == CallPanelStatus.CallNormal)
            {
                if (SessionID == 0)
                {
                    SetDrawCallName(callRecord.CallType, callRecord.DispatchName);
                    _callPanelStatus = CallPanelStatus.CallOut;
                    SendCallResquest(callRecord.CallType, this.SessionID, callRecord.DispatchName);
                    _ucPTTButton.CallPanelStatus = _callPanelStatus;
                    CallPanelStatus = CallPanelStatus.CallOut;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Zero means no server session. It is set from a successful handshake or from an incoming
        /// call, and reset to zero when a call ends or a handshake fails.
        /// </summary>
        private uint SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// Both the getter and the setter prefer the GUID of the bound call parameter. An
        /// assignment made while _pCallStatusParam is non-null therefore leaves _cmdGuid equal to
        /// that parameter's GUID; the assigned value sticks only when no parameter is bound.
        /// </summary>
        string _cmdGuid = string.Empty;
        public string CmdGUID
        {
            get
            {
                if (_pCallStatusParam != null)
                {
                    _cmdGuid = _pCallStatusParam.cmdGUID;
                }
                return _cmdGuid;
            }
            set { _cmdGuid = value;
                if (_pCallStatusParam != null)
                {
                    _cmdGuid = _pCallStatusParam.cmdGUID;
                }
            }
        }

        /// <summary>
        /// 发送呼叫请求
        /// </summary>
        public void SendCallResquest(CallType callType, uint sessionID, string receiverID)
        {
            // Builds and sends an outgoing PTT request. The new command GUID also names the VOIP
            // send resource, which is why SendCallResponse adds destinations and CancelCallRequest
            // releases resources under the same GUID. Every failure is caught and logged, so the
            // panel can be left part-way updated.
            try
            {
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                SendCallRequestBusinessData sendCallRequest = new SendCallRequestBusinessData();
                CallStatusParam pCall = new CallStatusParam();

                string cmdGUID = this.CmdGUID;
                cmdGUID = BusinessCenter.GlobalCommandName.GUID;
                this.CmdGUID = cmdGUID;
                // Reserves the local send resource before the request is sent. Its return value is
                // sent as SrcRTPPort, truncated to ushort.
                int rtpNameSend = VOIPClientLib.VOIP_GetSendResource(cmdGUID, 0, 0, 0);

                sendCallRequest.SetCommandGUID(cmdGUID);
                sendCallRequest.SetCommandName("Send Call Request");
                string hangTimeFlag = "0";
                // The hang-time flag is "1" only when the call parameter already bound from an
                // earlier call has CallStatus 2. Otherwise it is "0".
                if ((_pCallStatusParam != null) && _pCallStatusParam.CallStatus == 2)
                {
                    hangTimeFlag = "1";
                }
                pCall.SessionID = this.SessionID;
                pCall.CallKind = CallKind.PTT;
                pCall.CallType = callType;
                //MasterGUI 指派调度台的时候才赋值
                pCall.MasterGUID = string.Empty;
                
                pCall.SendID = AppConfig.GetInstance.UserName;
                pCall.SendAlias = AppConfig.GetInstance.DisplayName;
                pCall.HangTimeFlag = hangTimeFlag;
                pCall.ReceiverID = receiverID;
                pCall.ReceiverAlias = OnlineDispatcherList.GetIntance.GetDispatchNameAlias(receiverID);
                pCall.SrcIpAddress = 0;
                pCall.SrcRTPPort = (ushort)rtpNameSend;

                //申请的端口也是一样
                sendCallRequest.CallStatusParam = pCall;
                pCall.IsCallMonitor = false;
                pCall.CallStatus = 1;//CallStatus.PTT_CallOut
                pCall.cmdGUID = cmdGUID;
                pCall.CodecType = 0;
                pCall.EncryptType = 0;
                // Bound before sending so that SendCallResponse can fill in the session, IP and
                // port when the answer arrives.
                _pCallStatusParam = pCall;

                //发送呼叫
                _pBusinessCenter.SendBusinessData(sendCallRequest, 0);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3}",
                    callType.ToString(), receiverID,
                    AppConfig.GetInstance.ServerIP, AppConfig.GetInstance.ServerRTPPort.ToString()));

                //发送获取设备图片
                string pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                bool isExistPicture = GlobalDispatch.GetInstance.GetPicturePath(ref pictureGuid);
                if (isExistPicture)
                {
                    _imagePeople = Image.FromFile(pictureGuid);
                }
                else
                {//发送下载图片请求
                    pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                Invalidate(_rectPeople);

                // The details panel shows the user's own display name as callee and the target's
                // alias, from GetCallerName, as caller.
                _ucCallInfoPanel.CallTypeInfo = callType;
                _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
                string srcAlias = GetCallerName(callType, receiverID);
                _ucCallInfoPanel.CallerName = srcAlias;
                // Set again here because callers such as SetPressKeyBoard and SetSendCallObject
                // call this method without changing the status first.
                this.CallPanelStatus = CallPanelStatus.CallOut;//减少网络抖动
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 发送呼叫回应
        /// </summary>
        public void SendCallResponse(string cmdGUID, int result, uint sessionID, ushort rtpPort, uint rtpIP)
        {
            // Handles the server's answer to an outgoing request. The RTP address and port are
            // recorded in every case. Result 0 confirms the call, creates the pending records if
            // they are absent and points the VOIP sender at the server. Any other result undoes
            // the call, but only when cmdGUID matches the current command, so late answers to an
            // older request are ignored.
            try
            {
                _SrcRTPPort = rtpPort;
                _SrcIpAddress = rtpIP;
                if (_pCallStatusParam != null)
                {
                    _pCallStatusParam.SessionID = sessionID;
                    _pCallStatusParam.SrcIpAddress = rtpIP;
                    _pCallStatusParam.SrcRTPPort = rtpPort;
                }
                if (result == 0)//握手成功
                {
                    this.CallPanelStatus = CallPanelStatus.CallOut;
                    this.SessionID = sessionID;
                    _bInitSendSuccess = true;
                    Invoke(new Action(() => 
                    {
                        //绘制单向音频包的动态图片
                        Invalidate(_rectMic);
                    }));

                    // Created only when absent, so a repeated success response does not move the
                    // start time used for the duration in history.
                    if (_CallTimeRecord == null)
                    {
                        _CallTimeRecord = new CallRecord();
                        _CallTimeRecord.StartTime = DateTime.Now;
                        _CallTimeRecord.IsCall = false;
                    }
                    if (_CallEquipmentRecord == null)
                    {
                        // The outgoing record is named with the user's own SendAlias and passes
                        // false, whereas incoming calls use the caller alias and true.
                        _CallEquipmentRecord = new CallRecord(_pCallStatusParam.SendAlias, false);
                        _CallEquipmentRecord.CallStatus = CallPanelStatus;
                        _CallEquipmentRecord.DispatchName = _callRevName;
                        _CallEquipmentRecord.CallType = _callType;
                    }
                    CallPanelStatus = CallPanelStatus.CallOut;
                    Invoke(new Action(() =>
                     {
                         //绘制单向音频包的动态图片
                         Invalidate(_rectMic);
                     }));
                    // Sends the captured audio to the server IP at the port the server returned. A
                    // failure is logged with the VOIP error code and text, and the panel stays in
                    // CallOut.
                    bool ret= VOIPClientLib.VOIP_AddDestinations(cmdGUID, GlobalDispatch.GetInstance.GetServerIP(), rtpPort);
                    if (ret)
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "VOIP_AddDestinations  is successfully");
                    else
                    {
                        int iRetCode = VOIPClientLib.VOIP_GetLastError();
                        string strErr = VOIPClientLib.VOIP_GetErrorString(iRetCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0,
                                    string.Format("VOIP_AddDestinations is Fail. Error Code:{0}   ;   Error Reason:{1}", iRetCode, strErr));
                    }
                }
                else if (cmdGUID == _cmdGuid)//握手失败
                {
                    //释放资源
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                    // Rollback: the send resource is released, the session and GUID are cleared,
                    // and the panel returns to CallNormal unless it has gone offline in the
                    // meantime.
                    _cmdGuid = string.Empty;
                    this.SessionID = 0;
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
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0,
                                  string.Format("SendCallResponse is Error. Error Result:{0} ", ex.Message));
            }
        }

        /// <summary>
        /// 取消呼叫应答
        /// </summary>
        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {
            // Server answer to our cancel. Result 0 releases the send resource, moves the pending
            // records into history and resets the panel to idle. Any other result keeps the call:
            // unless offline, the panel goes back to CallOut and IsDispatchCall stays true.
            try
            {
                if (_pCallStatusParam != null)
                {
                    _pCallStatusParam.SessionID = sessionID;
                }

                switch (result)
                {
                    case 0:
                        //释放讨论组资源
                        VOIPClientLib.VOIP_ReleaseSendResource(_pCallStatusParam.cmdGUID);
                        _bInitSendSuccess = false;
                        this.AddCallRecord();
                        this.SessionID = 0;
                        GlobalDispatch.GetInstance.IsDispatchCall = false;
                        CmdGUID = string.Empty;
                        CallPanelStatus = CallPanelStatus.CallNormal;
                        _imagePeople = _defautImage;
                        _pCallStatusParam = null;
                        break;
                    default:
                        if (_callPanelStatus != CallPanelStatus.CallNot)
                        {
                            GlobalDispatch.GetInstance.IsDispatchCall = true;
                            CallPanelStatus = CallPanelStatus.CallOut;
                        }
                        break;
                }
                // Repaint is marshalled because this answer can arrive on a non-UI thread.
                Invoke(new Action(() => { Invalidate(); }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 发送取消呼叫应答
        /// </summary>
        private void SendCancelCallResponse()
        {
            // Acknowledges a cancel from the remote side with Result "0" under the current
            // CmdGUID. OnCancelCallRequest calls it before clearing the GUID so the
            // acknowledgement carries the call's GUID.
            try
            {
                CancelCallResponseBusinessData cancelCallResponse = new CancelCallResponseBusinessData();
                cancelCallResponse.Result = "0";
                cancelCallResponse.SetCommandGUID(CmdGUID);
                cancelCallResponse.SetCommandName("Cancel Call Response");

                _pBusinessCenter.SendBusinessData(cancelCallResponse, 0);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCancelCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 发送取消呼叫请求
        /// </summary>
        public void CancelCallRequest()
        {
            // Does nothing when no call parameter is bound. Otherwise it sends the cancel and
            // releases the send resource at once, without waiting for the answer. Panel state,
            // records and SessionID are left for CancelCallResponse to reset.
            if (_pCallStatusParam != null)
            {
                CancelCallRequestBusinessData cancelCallResponse = new CancelCallRequestBusinessData();
                cancelCallResponse.SetCommandGUID(_pCallStatusParam.cmdGUID);
                cancelCallResponse.SetCommandName("Cancel Call Request");
                cancelCallResponse.SessionID = _pCallStatusParam.SessionID;
                //用于终端的释放
                cancelCallResponse.RTPSendPort = _cancelRtpPort;
                cancelCallResponse.IpAddress = _cancelRtpIP;

                _pBusinessCenter.SendBusinessData(cancelCallResponse, 0);
                //释放组呼资源
                VOIPClientLib.VOIP_ReleaseSendResource(_pCallStatusParam.cmdGUID);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "Cancel Call Request");
            }
        }

        /// <summary>
        /// Moves the pending records into the history panel: first the target entry, then a timing
        /// entry named "HH:mm:ss (Ns)". A call started at 14:03:05 and ended 12.6 s later shows
        /// "14:03:05 (12s)" because the seconds are truncated. Each record is nulled after it is
        /// appended, so a second call adds nothing.
        /// </summary>
        private void AddCallRecord()
        {
            try
            {
                if (_CallEquipmentRecord != null)
                {
                    Invoke(new Action(() =>
                    {
                        _ucCallShowPanel.AppendCallRecord(_CallEquipmentRecord);
                    }));
                    _CallEquipmentRecord = null;
                }
                if (_CallTimeRecord != null)
                {
                    DateTime startTime = _CallTimeRecord.StartTime;//流水开始时间 
                    DateTime endTime = System.DateTime.Now;//stop Time流水结束时间

                    TimeSpan tSpan = endTime - startTime;
                    _CallTimeRecord.ShowName = String.Format("{0} ({1}s)", _CallTimeRecord.StartTime.ToString("HH:mm:ss"), (int)(tSpan.TotalSeconds));
                    _CallTimeRecord.IsCall = false;
                    Invoke(new Action(() =>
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

        #endregion
        /// <summary>
        /// 更新电台列表组信息
        /// </summary>
        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {
        }

        /// <summary>
        /// 更新调度台指定信息
        /// </summary>
        public void UpdateMasterInfo(string userName)
        {
            // When the private-call target named userName is updated, any active call is cancelled
            // and the target falls back to broadcast. Broadcast targets and other names are left
            // alone.
            try
            {

                if (userName.Equals(_callRevName) && _callType == CallType.PrivateCall)
                {
                    CancelCallRequest();
                    _callType = CallType.Broadcast;
                    _callRevName = GlobalDispatch.GetInstance.BroadCase;
                    _callRevNameAlias = GlobalDispatch.GetInstance.BroadcastName;
                    Invoke(new Action(() => { Invalidate(); }));
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterInfo", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 删除面板
        /// </summary>
        public void DeleteMySelf(bool bCreate)
        {
            // Removes the panel. All work runs on the UI thread through Invoke, and a failure
            // there, such as a form whose window handle is already gone, is logged.
            try
            {
                Invoke(new Action(() =>
                {
                    // Unsubscribed first so the Close below does not re-enter this method through
                    // FormClosed.
                    this.FormClosed -= new FormClosedEventHandler(FrmDispatcherCallPanel_FormClosed);
                    this.CloseChooseInfoForm();
                    PopUpCallPanelList.GetIntance.RemovePopUpCallPanel(EquipmentGUID);//这句话要放在dispose之前，不然那个数组是清空的无法找到改元素。
                    // Sends the close notice only when asked to, a call parameter is bound and the
                    // panel is idle or transmitting. Incoming or offline panels close without
                    // notice.
                    if (bCreate)
                    {
                        if (_pCallStatusParam != null)
                        {
                            if (_callPanelStatus == CallPanelStatus.CallNormal||_callPanelStatus == CallPanelStatus.CallOut)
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
        /// 发送关闭弹出窗口
        /// </summary>
        private void SendCloseCallPanel()
        {
            // Passed to ProcessBusinessData, not SendBusinessData, and carries the panel itself as
            // the call session together with the bound parameter.
            CloseCallPanelData closeCallPanel = new CloseCallPanelData();
            closeCallPanel.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            closeCallPanel.SetCommandName("CallPanelCloseEvent");
            closeCallPanel.masterGuid = this.EquipmentGUID;
            closeCallPanel.PanelType = CallPanelType.GroupCallPanel;
            closeCallPanel.CallStatusParam = _pCallStatusParam;
            closeCallPanel.callSession = this;//当前呼叫的弹出窗口
            _pBusinessCenter.ProcessBusinessData(closeCallPanel);
        }

        /// <summary>
        /// 当前调度台GUID（为上线时赋值）
        /// </summary>
        public string EquipmentGUID
        {
            get
            {
                // Read live on every access, so it follows the global dispatcher GUID instead of
                // keeping a copy.
                return GlobalDispatch.GetInstance.DispatcherCallGuid;
            }
        }

        /// <summary>
        /// 设置呼叫对象
        /// </summary>
        public void SetSendCallObject(CallType callType, string dispatcherName, bool IsCall)
        {
            // Sets the target from outside the panel. It is ignored unless the panel is idle with
            // no session. With IsCall false it only retargets and repaints; with true it also
            // sends the request.
            try
            {
                if (_callPanelStatus != CallPanelStatus.CallNormal)
                {
                    return;
                }
                if (SessionID != 0)
                {
                    return;
                }
                SetDrawCallName(callType, dispatcherName);
                if (IsCall)
                {
                    SendCallResquest(_callType, SessionID, _callRevName);
                }
                Invoke(new Action(() => { Invalidate(); }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetSendCallObject", 0, ex.Message + ex.StackTrace);
            }
        }

        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, MasterType masterMode, bool isACK)
        {
           
        }

        /// <summary>
        /// 监视类调度台呼叫状态上报
        /// </summary>
        /// <param name="callRecordReport"></param>
        public void CallStatusReport(ICallStatusParam callRecordReport)
        {
            // Replaces the bound parameter without changing status, session or display. Afterwards
            // CmdGUID reads this parameter's GUID and SetCallStatusParam refuses new parameters.
            _pCallStatusParam = callRecordReport;
        }

        /// <summary>
        /// 监视
        /// </summary>
        /// <param name="callRecordMonitor"></param>
        public void CallStatusMonitor(ICallStatusParam callRecordMonitor)
        {
            // Same binding as CallStatusReport: only the stored parameter changes.
            _pCallStatusParam = callRecordMonitor;
        }

        /// <summary>
        /// 收到呼叫请求
        /// </summary>
        /// <param name="callSendRequest"></param>
        public bool OnSendCallRequest(ICallStatusParam callSendRequest)
        {
            try
            {
                // The chooser is closed even when the call is then refused.
                CloseChooseInfoForm();
                // The incoming parameter is stored only when the panel is idle and takes the
                // call.
                // Returns true when the panel is not idle and does not take the call, and false
                // when it has taken it. An exception also returns true.
                if (CallPanelStatus != CallPanelStatus.CallNormal)
                {
                    return true;
                }
                _pCallStatusParam = callSendRequest;
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                CallPanelStatus = CallPanelStatus.CallIn;
                SessionID = callSendRequest.SessionID;
                CmdGUID = callSendRequest.cmdGUID;
                // The sender becomes the target, so its identifier and alias are shown and used
                // for the history record.
                SetDrawCallName(callSendRequest.CallType, callSendRequest.SendID);
                if (_CallTimeRecord == null)
                {
                    _CallTimeRecord = new CallRecord();
                    _CallTimeRecord.StartTime = DateTime.Now;
                    _CallTimeRecord.IsCall = false;
                }
                if (_CallEquipmentRecord == null)
                {
                    _CallEquipmentRecord = new CallRecord(_callRevNameAlias, true);
                    _CallEquipmentRecord.CallStatus = CallPanelStatus;
                    _CallEquipmentRecord.DispatchName = _callRevName;
                    _CallEquipmentRecord.CallType = callSendRequest.CallType;
                }
                //设置成为调度员的信息 
                string pictureGuid = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_callRevName);
                bool isExistPicture = GlobalDispatch.GetInstance.GetPicturePath(ref pictureGuid);
                if (isExistPicture)
                {
                    _imagePeople = Image.FromFile(pictureGuid);
                }
                else
                {//发送下载图片请求
                    pictureGuid = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_callRevName);
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                // Both names on the details panel come from the sender: the callee field gets the
                // sender identifier and the caller field gets its alias from GetCallerName.
                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                _ucCallInfoPanel.CalleeName = _callRevName;
                string srcAlias = GetCallerName(_pCallStatusParam.CallType, _pCallStatusParam.SendID);
                _ucCallInfoPanel.CallerName = srcAlias;
                Invoke(new Action(() => { 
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

        /// <summary>
        /// Broadcast yields the global broadcast name and PrivateCall yields the alias from the
        /// online dispatcher list. Any other type, such as Group, returns revID itself.
        /// </summary>
        private string GetCallerName(CallType callType, string revID)
        {
            if (callType == CallType.Broadcast)
            {
                return GlobalDispatch.GetInstance.BroadcastName;
            }
            else if (callType == CallType.PrivateCall)
            {
                return OnlineDispatcherList.GetIntance.GetDispatchNameAlias(revID);
            }
            return revID.ToString();
        }

        /// <summary>
        /// 对方取消呼叫
        /// </summary>
        public void OnCancelCallRequest()
        {
            // The acknowledgement is sent first because it reads CmdGUID, which the reset below
            // changes.
            SendCancelCallResponse();

            // The remote side ended the call, so records are moved into history and the panel
            // returns to idle without sending a cancel of its own. No VOIP resource is released
            // here.
            AddCallRecord();
            this.SessionID = 0;
            GlobalDispatch.GetInstance.IsDispatchCall = false;
            CmdGUID = string.Empty;
            CallPanelStatus = CallPanelStatus.CallNormal;
            _imagePeople = _defautImage;
            _pCallStatusParam = null;

            Invoke(new Action(() => { Invalidate(); }));
        }

        #region 喇叭操作
        //喇叭 - 半双工
        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection soundDirection)
        {
            // Half-duplex speaker direction. The new direction is always stored, but it is applied
            // to the VOIP receiver only during CallIn, CallEmergency or CallOut, with a bound
            // parameter and sound not muted. Otherwise it takes effect the next time the receive
            // address is added on unmute.
            try
            {
                this._soundDirection = soundDirection;
                if (this.CallPanelStatus == CallPanelStatus.CallIn || this.CallPanelStatus == CallPanelStatus.CallEmergency || this.CallPanelStatus == CallPanelStatus.CallOut)
                {
                    if (_pCallStatusParam != null && !_bSoundMute)
                    {
                        // LeftSound selects channel 1 and any other direction selects channel 2.
                        int sountChannel = (_soundDirection == SoundDirection.LeftSound) ? 1 : 2;
                        int ret=VOIPClientLib.VOIP_ModifyAcceptVocChannel(_pCallStatusParam.cmdGUID, sountChannel);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucSoundButton_OnChangeSoundDirection", 0, ex.Message + ex.StackTrace);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundDirection is Fail Reason:" + ex.Message);
            }
        }

        //静音
        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            try
            {
                // Muting deletes the VOIP receive address for the call. Unmuting adds it again
                // with the stored RTP port, server IP, configured sound card and current channel.
                // Outside an active call, only the flag changes.
                this._bSoundMute = bMute;
                if (this.CallPanelStatus == CallPanelStatus.CallIn || this.CallPanelStatus == CallPanelStatus.CallEmergency || this.CallPanelStatus == CallPanelStatus.CallOut)
                {
                    if (_pCallStatusParam != null)
                    {
                        if (_bSoundMute)
                        {
                            bool rett = VOIPClientLib.VOIP_DeleteAcceptAddress(_pCallStatusParam.cmdGUID);
                        }
                        else
                        {
                            int sountChannel = (_soundDirection == SoundDirection.LeftSound) ? 1 : 2;
                            bool ret=VOIPClientLib.VOIP_AddAcceptAddress(_pCallStatusParam.cmdGUID, _SrcRTPPort,
                               GlobalDispatch.GetInstance.GetServerIP(),
                               AppConfig.GetInstance.SoundCardID,
                               sountChannel,
                                   0, 0, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucSoundButton_OnChangeSoundStatus", 0, ex.Message + ex.StackTrace);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundStatus is Fail Reason:" + ex.Message);
            }
        }

        /// <summary>
        /// 获取或设置声音方向
        /// </summary>
        public SoundDirection SoundDirection
        {
            get { return _soundDirection; }
            set
            {
                _soundDirection = value;
                // Updates the button on the UI thread. The VOIP channel of an active call is not
                // changed here.
                Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        _ucSoundButton.SoundDirection = value;
                    }
                }));
            }
        }
        
        /// <summary>
        /// 获取或设置声音通道
        /// </summary>
        public int SoundChannel
        {
            // Same mapping as the direction handler: LeftSound gives 1, anything else gives 2.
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
                // Applies the VOIP change at once on the caller's thread through the button
                // handler, then updates the button icon on the UI thread.
                _bSoundMute = value;
                _ucSoundButton_OnChangeSoundStatus(value);
                Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        SoundStatus ss = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                        _ucSoundButton.SoundStatus = ss;
                    }
                }));
            }
        }
        /// <summary>
        /// PTT热键启动
        /// </summary>
        public void OnSettingFileEdit()
        {
            // Reloads the PTT mode and external-PTT switch after the settings file changes and
            // passes them, with the checkbox state, to the PTT button.
            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            Invoke(new Action(() =>
            {
                _ucPTTButton.SetPTTStatus(_IsCheckCallPanel,_isUserExterPTT,_isPressTrigger);
            }));
        }

        /// <summary>
        /// 设置按钮事件
        /// </summary>
        /// <param name="bKeyDown"></param>
        /// <param name="keyData"></param>
        public void SetPressKeyBoard(bool bKeyDown, string keyData)
        {
            try
            {
                // Keys that are not this panel's PTT keys are ignored.
                bool isAnswerCall = IsAnswerPressKey(keyData);
                if (!isAnswerCall)
                {
                    return;
                }
                if (_isPressTrigger)//按压触发
                {
                    // dtStart is read from _dtPressStart, so on key-up it holds the time of the
                    // key-down that started the call.
                    DateTime dtStart = _dtPressStart;
                    // Toggle mode. A key-down while idle starts a call and clears _bShortFlag, and
                    // a key-down during a call sets it. On key-up the call is cancelled if the key
                    // was held over 1000 ms or _bShortFlag is set. Trace: a press at 0 s starts a
                    // call, and release at 0.4 s keeps it. A second press at 5 s sets the flag,
                    // and its release cancels. A single press held for 1.5 s from idle cancels on
                    // release.
                    if (bKeyDown)
                    {
                        //当且仅当处于正常状态并且也没有正在应答的时候才产生短按操作
                        if (_callPanelStatus == CallPanelStatus.CallNormal && this.SessionID==0)
                        {
                            _bShortFlag = false;
                            _dtPressStart = dtStart = System.DateTime.Now;
                            SendCallResquest(_callType, this.SessionID, _callRevName);
                        }
                        else
                        {
                            _bShortFlag = true;
                        }
                    }
                    else
                    {
                        //按键抬起时，如果按键按下的时间大于1秒，判为长按操作取消对话
                       if ((System.DateTime.Now - dtStart).TotalMilliseconds > 1000 && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                        }
                        else if (_bShortFlag && _callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
                        }
                    }
                }
                else
                {
                    if (bKeyDown)
                    {
                        // In hold-to-talk mode, _bLongPress stops keyboard auto-repeat key-downs
                        // from sending a second request while the key is held. It is cleared by
                        // every key-up.
                        if (_callPanelStatus == CallPanelStatus.CallNormal && _bLongPress == false && this.SessionID == 0)
                        {
                            _bLongPress = true;
                            SendCallResquest(_callType, this.SessionID, _callRevName);
                        }
                    }
                    else
                    {
                        // Every key-up re-arms the next key-down and ends an outgoing call.
                        _bLongPress = false;
                        if (_callPanelStatus == CallPanelStatus.CallOut)
                        {
                            CancelCallRequest();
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
        /// Panel-specific PTT shortcut set through FrmPTTSetting and saved per dispatcher. It is
        /// compared against KeyData strings.
        /// </summary>
        public bool IsShortCutKey { get; set; }
        public string ShortCutKey { get; set; }

        /// <summary>
        /// 判断当前按键是否属于接听按键
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        private bool IsAnswerPressKey(string keyData)
        {
            // A key matches when the panel shortcut is enabled and equals keyData, or when the
            // global PPT hotkey is enabled, this panel is checked and it equals keyData. Strings
            // come from Keys.ToString, so Ctrl+F2 arrives as "F2, Control".
            bool isCallShortCut = this.IsShortCutKey;
            string callShortCutKey = this.ShortCutKey;
            bool isPPTHotkey = AppConfig.GetInstance.IsPPTHotKey;
            string pptHotKey = AppConfig.GetInstance.PPTHotkey;
            bool isPushPTT = (isCallShortCut && callShortCutKey.Equals(keyData));
            if (isPPTHotkey && _IsCheckCallPanel && pptHotKey.Equals(keyData))
            {
                return true;
            }
            return isPushPTT;
        }

        /// <summary>
        /// 设置外设PPT
        /// </summary>
        /// <param name="bDown"></param>
        public void SetUserExterPTT(bool bDown)
        {
            // Both the panel checkbox and the external-PTT setting must be on. A press starts a
            // call only when the panel is idle with no session.
            if (_IsCheckCallPanel && _isUserExterPTT)
            {
                if (bDown)
                {
                    if (_callPanelStatus == CallPanelStatus.CallNormal && this.SessionID == 0)
                    {
                        SendCallResquest(_callType, this.SessionID, _callRevName);
                    }
                }
                else
                {
                    // Releasing the button cancels the outgoing call, whether or not the server
                    // has answered yet.
                    if (_callPanelStatus == CallPanelStatus.CallOut)
                    {
                        CancelCallRequest();
                    }
                }
            }
        }


        /// <summary>
        /// 设置客户端音频参数的值
        /// </summary>
        /// <param name="pCallStatusParam"></param>
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            // Returns true when the parameter is refused: a call is already bound, a session is
            // active, or the argument is null. Otherwise it binds the parameter, records its RTP
            // address and port, and returns false through SetCallOut when CallStatus is 1 and
            // through SetCallIn for any other value.
            if (_pCallStatusParam != null)
            {
                return true;
            }
            if (SessionID != 0)
            {
                return true;
            }
            if (pCallStatusParam == null)
            {
                return true;
            }
            CloseChooseInfoForm();
            _pCallStatusParam = pCallStatusParam;
            _SrcRTPPort = pCallStatusParam.SrcRTPPort;
            _SrcIpAddress = pCallStatusParam.SrcIpAddress;
            if (_pCallStatusParam.CallStatus == 1)//呼出
            {
                return SetCallOut();
            }
            else
            {
                return SetCallIn();
            }
        }
        /// <summary>
        /// 设置客户端音频参数的值但状态为呼入的时候
        /// </summary>
        /// <returns></returns>
        private bool SetCallIn()
        {
            // Incoming variant of SetCallStatusParam. It sets status, session and GUID, makes the
            // sender the target, creates the pending records if absent and loads the sender's
            // portrait. It returns false even when an exception is caught and logged.
            try
            {
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                CallPanelStatus = CallPanelStatus.CallIn;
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
                    _CallEquipmentRecord.CallStatus = CallPanelStatus;
                    _CallEquipmentRecord.DispatchName = _callRevName;
                    _CallEquipmentRecord.CallType = _pCallStatusParam.CallType;
                }
                //设置成为调度员的信息
                string pictureGuid = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_pCallStatusParam.SendID);
                bool isExistPicture = GlobalDispatch.GetInstance.GetPicturePath(ref pictureGuid);
                if (isExistPicture)
                {
                    _imagePeople = Image.FromFile(pictureGuid);
                }
                else
                {//发送下载图片请求
                    pictureGuid = OnlineDispatcherList.GetIntance.GetDispatcherPictureGuid(_pCallStatusParam.SendID);
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                // The callee field shows the sender's alias and the caller field shows the alias
                // resolved from ReceiverID.
                string srcAlias = _pCallStatusParam.SendAlias;
                _ucCallInfoPanel.CalleeName = srcAlias;//将接受者设置成为自己的别名
                string callerName = GetCallerName(_pCallStatusParam.CallType, _pCallStatusParam.ReceiverID);
                _ucCallInfoPanel.CallerName = callerName;//设置呼叫者的别名
                _ucCallInfoPanel.Invalidate();

                Invoke(new Action(() =>
                {
                    Invalidate();
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallIn", 0, ex.Message + ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// 设置客户端音频参数的值但状态为呼出的时候
        /// </summary>
        /// <returns></returns>
        private bool SetCallOut()
        {
            // Outgoing variant. It sets only status, target and portrait: SessionID stays 0 and no
            // call records are created here. It returns false even after a logged exception.
            try
            {
                GlobalDispatch.GetInstance.IsDispatchCall = true;
                CallPanelStatus = CallPanelStatus.CallOut;
                SetDrawCallName(_pCallStatusParam.CallType, _pCallStatusParam.ReceiverID);

                string pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                bool isExistPicture = GlobalDispatch.GetInstance.GetPicturePath(ref pictureGuid);
                if (isExistPicture)
                {
                    _imagePeople = Image.FromFile(pictureGuid);
                }
                else
                {//发送下载图片请求
                    pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                Invalidate(_rectPeople);

                _ucCallInfoPanel.CallTypeInfo = _pCallStatusParam.CallType;
                _ucCallInfoPanel.CalleeName = AppConfig.GetInstance.DisplayName;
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

        /// <summary>
        /// 在标题区域按下鼠标左键时，转换为标题栏按下消息以便拖动窗口
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Standard Win32 message values. WM_NCLBUTTONDOWN with HTCAPTION makes Windows run its
            // own window-move loop.
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_NCLBUTTONDOWN = 0x00A1;
            const int HTCAPTION = 2;

            if (m.Msg == WM_LBUTTONDOWN)
            {
                if (_rectCallLabel.Contains(_mouseMove)
                    && !_rectCheck.Contains(_mouseMove)
                    && !_rectClose.Contains(_mouseMove))
                {
                    // Rewriting the message before the base handler turns the press into a caption
                    // drag. Presses on the checkbox and close icon stay client clicks, so
                    // OnMouseDown and OnMouseUp still see them.
                    m.Msg = WM_NCLBUTTONDOWN;
                    m.LParam = System.IntPtr.Zero;
                    m.WParam = new System.IntPtr(HTCAPTION);
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Exposes the bound parameter, which is null when no call is attached.
        /// </summary>
        public ICallStatusParam GetCallStatusParam
        {
            get { return _pCallStatusParam; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keyboard auto-repeat sends repeated key-downs while a key is held, which
            // SetPressKeyBoard must tolerate in both PTT modes.
            SetPressKeyBoard(true, e.KeyData.ToString());
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            SetPressKeyBoard(false, e.KeyData.ToString());
        }

        public bool IsMasterCall
        {
            get
            {
                return _isMasterCall;
            }
            set
            {
                // Only stored and returned; no call logic here reads it.
                _isMasterCall = value;
            }
        }

        public void OnSipCallRequestAck(bool isPTTUp,string result)
        {
        }

        public void SetSipCallRequest(ICallStatusParam callRecordStatus)
        {
        }

        public void SetCallStatusInit()
        {
        }


        /// <summary>
        /// 改变语言
        /// </summary>
        public void ChangeLanguage()
        {
            // Reloads the localized title and resets the displayed alias to the broadcast name.
            // Unlike the constructor, it does not cut the title to 270 px.
            Font defaltBigFontBold = AppConfig.GetInstance.BigFontBold;
            _callPanelName =  GlobalDispatch.GetInstance.GetLanguageName("CallPanel_InterCom");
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

        public void OnCallInfoUpdate(CallInfo callInfo)
        {
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when disposing, then lets the base form free its
            // handle and controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The named constructor later replaces the 284 x 262 size with the fixed
        /// 368 x 176.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmDispatcherCallPanel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmDispatcherCallPanel";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Draws a fixed-size SIP call panel and drives one SIP call through its life. The panel has a dial
 * keypad, answer/pause/transfer/ignore buttons, a caller picture and four line-status rows. Mouse
 * handlers hit-test fixed rectangles, swap hover and press images, and invalidate the matching
 * regions. Button releases send business requests through the BusinessCenter singleton and open or
 * release VOIP audio resources keyed by the command GUID. Status callbacks update the shared
 * fields _pCallRecordReport, CmdGUID, SessionID, the connection flags and CallPanelStatus, whose
 * setter restyles the panel. A DirectSound buffer loops a ring tone for incoming calls, and all
 * painting is composed in one off-screen bitmap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using ClientConfig;
using BasicDataContainer;
using System.Drawing.Drawing2D;
using BusinessCenter;
using System.IO;
using Microsoft.DirectX.DirectSound;

namespace DispatchPlugin
{
    /// <summary>
    /// The public members below are the ICallSession and IMiniCallSession callbacks. Most of them
    /// take an ICallStatusParam record and copy its state into the fields of this panel before
    /// repainting.
    /// </summary>
    public class UCSIPCallPanel : DockControl, ICallSession, IMiniCallSession
    {
        #region Fields
        /// <summary>
        /// Cached once in the constructor. Every outgoing business request and most log writes in
        /// this class go through this instance.
        /// </summary>
        private IBusinessCenter _pBusinessCenter = null;
        private string _callPanelName = string.Empty;
        /// <summary>
        /// Current panel mode. Change it through the CallPanelStatus property, not this field, so
        /// that ChangeCallPanelStatus swaps the images and resets _IsPhoneIngor.
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        private Font _font = null;
        private UCSoundButton _ucSoundButton = new UCSoundButton();
        /// <summary>
        /// Upper display row. SplitPhoneNumber fills it only when the number is longer than 12
        /// characters; otherwise it is empty and only the lower row is drawn.
        /// </summary>
        private string _phoneNum0 = string.Empty;
        /// <summary>
        /// Lower display row, holding the last 12 characters of the number, right-aligned with
        /// leading spaces.
        /// </summary>
        private string _phoneNum1 = string.Empty;
        /// <summary>
        /// Full number as typed or as reported by a status callback. Keypad entry caps it at 24
        /// characters, and SendCallResquest sends it as the ReceiverID.
        /// </summary>
        private string _phoneNum = string.Empty;

        /// <summary>
        /// Latest call record. Every status callback replaces it, and SendCallResquest replaces it
        /// after dialing. Its cmdGUID keys the VOIP accept-address calls, and pause, transfer and
        /// sound changes do nothing while it is null.
        /// </summary>
        private ICallStatusParam _pCallRecordReport = null;

        /// <summary>
        /// Equipment GUID of the SIP line. It is mapped through GetSipLineID for the title text and
        /// for MasterGUID, and it is exposed as EquipmentGUID.
        /// </summary>
        private string _sipCallGuid = string.Empty;
        /// <summary>
        /// Enables the ignore button. ChangeCallPanelStatus sets it to true for CallIn and CallOut
        /// and to false for CallNormal, so a later status change overwrites any earlier assignment.
        /// </summary>
        private bool _IsPhoneIngor = false;
        /// <summary>
        /// Set when a convert (transfer) request is sent; cleared by status reports.
        /// </summary>
        private bool _IsPhoneTransfer = false;
        /// <summary>
        /// Together with !_IsTransferSuccess, this gates the transfer button on mouse release.
        /// </summary>
        private bool _isPhoneConnected = false;
        /// <summary>
        /// Set by OnSipCallRequestAck for a non-PTT acknowledgement beginning with "00". While it
        /// is true the transfer button does nothing.
        /// </summary>
        private bool _IsTransferSuccess = false;

        /// <summary>
        /// Marks an unanswered incoming call. The answer button responds in CallIn only while this
        /// is true.
        /// </summary>
        private bool _IsPhoneCallIn = false;

        /// <summary>
        /// Remote RTP endpoint. SendCloseCallPanel copies it into the record, and the port is
        /// reused when audio is re-enabled after unmuting.
        /// </summary>
        private uint _SrcIpAddress;
        private ushort _SrcRTPPort;
        /// <summary>
        /// When true, no accept address is registered, so no audio plays for this call, and the
        /// answer sends a send port of 0.
        /// </summary>
        private bool _bSoundMute = false;
        /// <summary>
        /// Maps to VOIP sound channel 1 for RightSound and to 2 for any other value.
        /// </summary>
        private SoundDirection _soundDirection = SoundDirection.RightSound;

        /// <summary>
        /// Refreshed from AppConfig in the constructor and again in OnSettingFileEdit.
        /// </summary>
        private bool _isPressTrigger = false;
        private bool _isUserExterPTT = false;

        private Brush _myShadowBrush = new SolidBrush(ColorTranslator.FromHtml("#1a1d29"));  // 字体阴影
        private Brush _myForeBrush = Brushes.White;                                          // 字体前景色
        /// <summary>
        /// Keypad label fonts. Size 16 is used for the digits, 12 for '#', 20 for '*', and 15 for
        /// the two-row number display.
        /// </summary>
        private Font _myFont16 = new Font("OCR-B 10 BT", 16, FontStyle.Regular);
        private Font _myFont12 = new Font("OCR-B 10 BT", 12, FontStyle.Regular);
        private Font _myFont15 = new Font("OCR-B 10 BT", 15, FontStyle.Regular);
        private Font _myFont20 = new Font("OCR-B 10 BT", 20, FontStyle.Regular);
        /// <summary>
        /// Prefix for log entries; the method name is appended to it.
        /// </summary>
        private string className = "DispatchPlugin.UCSIPCallPanel.";
        private bool _isMasterCall = false;
        /// <summary>
        /// Restored into _imagePeople whenever a call ends or a response fails.
        /// </summary>
        private Image _defautImage = global::DispatchPlugin.Resource.DefautImage_SIP;
        private Image _imageSip = global::DispatchPlugin.Resource.MiniPanel_SIPico;
        /// <summary>
        /// Background and title-label images are swapped per status by ChangeCallPanelStatus.
        /// </summary>
        private Image _imageBack = global::DispatchPlugin.Resource.SIPPanelBg_normal;
        private Image _imageCallLabel = global::DispatchPlugin.Resource.SIPLable_normal;
        private Image _imageClose = global::DispatchPlugin.Resource.ClosePanel;
        private Image _imagePeople = global::DispatchPlugin.Resource.DefautImage_SIP;
        /// <summary>
        /// Drawn only while the panel is in CallOut.
        /// </summary>
        private Image _imageMic = global::DispatchPlugin.Resource.Mic_callout;
        private Image _imageLine1 = global::DispatchPlugin.Resource.Line1;
        private Image _imageLine2 = global::DispatchPlugin.Resource.Line2;
        private Image _imageLine3 = global::DispatchPlugin.Resource.Line3;
        private Image _imageLine4 = global::DispatchPlugin.Resource.Line4;
        /// <summary>
        /// Of the four status rows, only _imageStatusLine1 is reassigned by call events in this
        /// class; the other three stay signal_free.
        /// </summary>
        private Image _imageStatusLine1 = global::DispatchPlugin.Resource.signal_free;
        private Image _imageStatusLine2 = global::DispatchPlugin.Resource.signal_free;
        private Image _imageStatusLine3 = global::DispatchPlugin.Resource.signal_free;
        private Image _imageStatusLine4 = global::DispatchPlugin.Resource.signal_free;
        /// <summary>
        /// Keypad button faces. KeyPadNumber resets all twelve to btn_No on every mouse event.
        /// </summary>
        private Image _imageButton1 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton2 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton3 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton4 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton5 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton6 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton7 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton8 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton9 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButton0 = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButtonXing = global::DispatchPlugin.Resource.btn_No;
        private Image _imageButtonJing = global::DispatchPlugin.Resource.btn_No;
        /// <summary>
        /// Action-row and input-box icons. The mouse helpers swap them between their normal, _on
        /// and _down resources.
        /// </summary>
        private Image _imageAnswer = global::DispatchPlugin.Resource.answer;
        private Image _imageDel = global::DispatchPlugin.Resource.del;
        private Image _imageIgnor = global::DispatchPlugin.Resource.ignor;
        private Image _imageKeypad = global::DispatchPlugin.Resource.keypad;
        private Image _imageLinepause = global::DispatchPlugin.Resource.line_pause;
        private Image _imagePause = global::DispatchPlugin.Resource.pause;
        private Image _imageTransfer = global::DispatchPlugin.Resource.transfer;


        /// <summary>
        /// Hit-test rectangles in control coordinates. Each one matches where DrawSipPanelBack
        /// draws the same element, so moving a button means changing both places. _rectTitle only
        /// decides whether a press is forwarded to the base class.
        /// </summary>
        private Rectangle _rectTitle = new Rectangle(5, 3, 278, 25);
        private Rectangle _rectBtn1 = new Rectangle(89, 87, 60, 31);
        private Rectangle _rectBtn4 = new Rectangle(89, 120, 60, 31);
        private Rectangle _rectBtn7 = new Rectangle(89, 153, 60, 31);
        private Rectangle _rectBtnXing = new Rectangle(89, 186, 60, 31);
        private Rectangle _rectBtn2 = new Rectangle(150, 87, 60, 31);
        private Rectangle _rectBtn5 = new Rectangle(150, 120, 60, 31);
        private Rectangle _rectBtn8 = new Rectangle(150, 153, 60, 31);
        private Rectangle _rectBtn0 = new Rectangle(150, 186, 60, 31);
        private Rectangle _rectBtn3 = new Rectangle(211, 87, 60, 31);
        private Rectangle _rectBtn6 = new Rectangle(211, 120, 60, 31);
        private Rectangle _rectBtn9 = new Rectangle(211, 153, 60, 31);
        private Rectangle _rectBtnJing = new Rectangle(211, 186, 60, 31);
        /// <summary>
        /// The action row: answer, pause, transfer and ignore, from left to right.
        /// </summary>
        private Rectangle _rectAnswer = new Rectangle(89, 219, 51, 41);
        private Rectangle _rectPause = new Rectangle(142, 219, 39, 41);
        private Rectangle _rectTransfer = new Rectangle(180, 219, 39, 41);
        private Rectangle _rectIgnor = new Rectangle(220, 219, 51, 41);
        /// <summary>
        /// Delete key inside the number input box.
        /// </summary>
        private Rectangle _rectDel = new Rectangle(247, 42, 23, 13);
        /// <summary>
        /// Area repainted whenever SplitPhoneNumber changes the displayed number.
        /// </summary>
        private Rectangle _rectInPut = new Rectangle(86, 34, 189, 45);
        private Rectangle _rectKeypad = new Rectangle(253, 63, 16, 10);
        private Rectangle _rectSipTitle = new Rectangle(5, 3, 278, 25);
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        private Rectangle _rectClose = new Rectangle(262, 7, 18, 18);
        /// <summary>
        /// Target rectangle handed in by DrawBackImage; it is used only while m_bParentGrap is
        /// true.
        /// </summary>
        private Rectangle m_rc;
        /// <summary>
        /// True only for the duration of a DrawBackImage call, so a normal OnPaint always draws at
        /// 0,0.
        /// </summary>
        private bool m_bParentGrap = false;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The whole setup runs in one try block. An exception is logged and skips the remaining
        /// steps, for example the title text or the ring buffer.
        /// </summary>
        public UCSIPCallPanel(string SIPLineGuid)
        {
            try
            {
                // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer keeps all drawing
                // in OnPaint and buffers it. This matters because mouse movement invalidates
                // regions on every event.
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                  System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                  System.Windows.Forms.ControlStyles.EnableNotifyMessage |
                  System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
                _sipCallGuid = SIPLineGuid;
                _font = ClientConfig.AppConfig.GetInstance.BigFontBold;
                // The size is fixed at 288x296 to match the off-screen bitmap and the hard-coded
                // rectangles; the minimum and maximum sizes stop docking from resizing it.
                this.Width = 288;
                this.Height = 296;
                this.MinimumSize = new Size(288, 296);
                this.MaximumSize = new Size(288, 296);
                
                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

                _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
                _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
                _ucSoundButton.Location = new Point(12, 144);
                // The sound button's direction and mute events are routed to handlers that apply
                // the change to VOIP playback and save it per line.
                _ucSoundButton.OnChangeSoundDirection += new Action<SoundDirection>(_ucSoundButton_OnChangeSoundDirection);
                _ucSoundButton.OnChangeSoundStatus += new Action<bool>(_ucSoundButton_OnChangeSoundStatus);
                this.Controls.Add(_ucSoundButton);
                // Assigned through the property so that ChangeCallPanelStatus loads the
                // normal-state images and the sound button's look.
                this.CallPanelStatus = CallPanelStatus.CallNormal;

                // The title comes from a language entry built from the line id. For example, id
                // "3" gives the key "ResourceTree_SIPLine3".
                string sipLineGuid = GlobalDispatch.GetInstance.GetSipLineID(SIPLineGuid);
                string name = string.Format("ResourceTree_SIPLine{0}", sipLineGuid);
                _callPanelName = GlobalDispatch.GetInstance.GetLanguageName(name);
                // The ring buffer is prepared here so that PlayPhoneRing only has to start
                // playback.
                InitPlayDevices();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UCSIPCallPanel", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Copies the four panel flags into the stored record before returning it, so callers see
        /// the panel's current state. Returns null when no record has been set yet.
        /// </summary>
        public BusinessCenter.ICallStatusParam GetCallStatusParam
        {
            get
            {
                if (_pCallRecordReport != null)
                {
                    _pCallRecordReport.isPhoneConnected = _isPhoneConnected;
                    _pCallRecordReport.IsPhoneIngor = _IsPhoneIngor;
                    _pCallRecordReport.IsPhoneTransfer = _IsPhoneTransfer;
                    _pCallRecordReport.IsTransferSuccess = _IsTransferSuccess;
                }
                return _pCallRecordReport;
            }
        }
        #endregion Properties

        #region Method
        /// <summary>
        /// Fills a rectangle with the image used as a texture. The brush is translated so the tile
        /// origin matches the rectangle's top-left corner; a size larger than the image repeats it.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            using (System.Drawing.TextureBrush brush = new System.Drawing.TextureBrush(img))
            {
                brush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(
                                brush,
                                new Rectangle(locationPT, new Size(img_width, img_height))
                                );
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
        /// Returns showText followed by addText when the measured width is below length. Otherwise
        /// it drops one trailing character of showText per pass and inserts "..." until the result
        /// fits. For example, "LineAlpha" + "(2)" becomes "LineAlph...(2)", then "LineAlp...(2)",
        /// and so on. The Graphics is disposed on both return paths.
        /// </summary>
        private string InterceptString(string showText, string addText, Font f, float length)
        {
            string showStr = string.Format("{0}{1}", showText, addText);
            Graphics graphics = this.CreateGraphics();
            SizeF size = graphics.MeasureString(showStr, f);
            if (size.Width < length)
            {
                graphics.Dispose();
                return showStr;
            }
            do
            {
                int l = showText.Length - 1;
                showText = showText.Remove(l);
                showStr = string.Format("{0}...{1}", showText, addText);
                size = graphics.MeasureString(showStr, f);

            } while (size.Width >= length);
            graphics.Dispose();
            return showStr;
        }
        #endregion Methods

        #region Overrider Event
        #region SIPPanelInfo



        /// <summary>
        /// Only forwards to the base handler.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }


        /// <summary>
        /// The whole panel is drawn before the base class raises the Paint event.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawSipPanelBack(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Lets a parent paint this panel's look onto its own surface. m_rc supplies the offset,
        /// and the flag is reset afterwards so ordinary paints draw at the origin again.
        /// </summary>
        public override void DrawBackImage(System.Drawing.Graphics graphic, System.Drawing.Rectangle rc)
        {
            m_rc = rc;
            m_bParentGrap = true;
            DrawSipPanelBack(graphic);
            m_bParentGrap = false;
        }

        /// <summary>
        /// Composes the entire panel into a bitmap the size of the control, then copies it in one
        /// call. Every invalidated region therefore redraws everything, and the clip rectangle
        /// limits what reaches the screen.
        /// </summary>
        private void DrawSipPanelBack(Graphics g)
        {
            Bitmap bmpTmp = new Bitmap(this.Width, this.Height);
            Graphics gfx = Graphics.FromImage(bmpTmp);
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            DrawImage(_imageBack, new Point(0, 0), gfx);
            DrawImage(_imageCallLabel, new Point(5, 3), gfx);
            // Centers the title text vertically in the 25-pixel label strip, which starts at y=4.
            // A text height of 19 gives y = 4 + (25 - 19) / 2 = 7.
            float nHeight = gfx.MeasureString(_callPanelName, _font).Height;
            gfx.DrawString(_callPanelName, _font, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")), 13, (4 + (25 - nHeight) / (float)2));
            gfx.DrawImage(_imageClose, _rectClose);
            gfx.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));

            if (_callPanelStatus == global::DispatchPlugin.CallPanelStatus.CallOut)
            {
                DrawImage(_imageMic, new Point(15, 83), gfx);
            }
            // Each line row is a background strip with its status icon drawn 2 pixels lower. The
            // rows are 24 pixels apart, at y = 170, 194, 218 and 242.
            DrawImage(_imageLine1, new Point(12, 170), gfx);
            DrawImage(_imageStatusLine1, new Point(12, 172), gfx);
            DrawImage(_imageLine2, new Point(12, 194), gfx);
            DrawImage(_imageStatusLine2, new Point(12, 196), gfx);
            DrawImage(_imageLine3, new Point(12, 218), gfx);
            DrawImage(_imageStatusLine3, new Point(12, 220), gfx);
            DrawImage(_imageLine4, new Point(12, 242), gfx);
            DrawImage(_imageStatusLine4, new Point(12, 244), gfx);
            // Keypad background at 85,84 under the 3x4 grid. The columns are at x = 89, 150 and
            // 211 and the rows at y = 87, 120, 153 and 186, the same as the _rectBtn fields.
            DrawImage(global::DispatchPlugin.Resource.KeypadBtnBg, new Point(85, 84), gfx);
            DrawImage(_imageButton1, new Point(89, 87), gfx);
            DrawImage(_imageButton4, new Point(89, 120), gfx);
            DrawImage(_imageButton7, new Point(89, 153), gfx);
            DrawImage(_imageButtonXing, new Point(89, 186), gfx);
            DrawImage(_imageButton2, new Point(150, 87), gfx);
            DrawImage(_imageButton5, new Point(150, 120), gfx);
            DrawImage(_imageButton8, new Point(150, 153), gfx);
            DrawImage(_imageButton0, new Point(150, 186), gfx);
            DrawImage(_imageButton3, new Point(211, 87), gfx);
            DrawImage(_imageButton6, new Point(211, 120), gfx);
            DrawImage(_imageButton9, new Point(211, 153), gfx);
            DrawImage(_imageButtonJing, new Point(211, 186), gfx);

            // Each label is drawn twice, first in the dark shadow brush and then in the foreground
            // brush about one pixel lower.
            gfx.DrawString("1", _myFont16, _myShadowBrush, 110f, 90.0f);
            gfx.DrawString("1", _myFont16, _myForeBrush, 110f, 91.0f);
            gfx.DrawString("4", _myFont16, _myShadowBrush, 110f, 123.0f);
            gfx.DrawString("4", _myFont16, _myForeBrush, 110f, 124.0f);
            gfx.DrawString("7", _myFont16, _myShadowBrush, 110f, 156.0f);
            gfx.DrawString("7", _myFont16, _myForeBrush, 110f, 157.0f);

            gfx.DrawString("2", _myFont16, _myShadowBrush, 172f, 90.0f);
            gfx.DrawString("2", _myFont16, _myForeBrush, 172f, 91.0f);
            gfx.DrawString("5", _myFont16, _myShadowBrush, 172f, 123.0f);
            gfx.DrawString("5", _myFont16, _myForeBrush, 172f, 124.0f);
            gfx.DrawString("8", _myFont16, _myShadowBrush, 172f, 156.0f);
            gfx.DrawString("8", _myFont16, _myForeBrush, 172f, 156.0f);
            gfx.DrawString("0", _myFont16, _myShadowBrush, 172f, 188.0f);
            gfx.DrawString("0", _myFont16, _myForeBrush, 172f, 189.0f);

            gfx.DrawString("3", _myFont16, _myShadowBrush, 232f, 90.0f);
            gfx.DrawString("3", _myFont16, _myForeBrush, 232f, 91.0f);
            gfx.DrawString("6", _myFont16, _myShadowBrush, 232f, 123.0f);
            gfx.DrawString("6", _myFont16, _myForeBrush, 232f, 124.0f);
            gfx.DrawString("9", _myFont16, _myShadowBrush, 232f, 156.0f);
            gfx.DrawString("9", _myFont16, _myForeBrush, 232f, 157.0f);

            // '#' and '*' use smaller and larger fonts than the digits so they appear a similar
            // size on the keys.
            gfx.DrawString("#", _myFont12, _myShadowBrush, 233f, 191.0f);
            gfx.DrawString("#", _myFont12, _myForeBrush, 233f, 192.0f);
            gfx.DrawString("*", _myFont20, _myShadowBrush, 110f, 191.0f);
            gfx.DrawString("*", _myFont20, _myForeBrush, 110f, 192.0f);

            // Action buttons at the same positions as _rectAnswer, _rectPause, _rectTransfer and
            // _rectIgnor.
            DrawImage(_imageAnswer, new Point(89, 219), gfx);
            DrawImage(_imagePause, new Point(142, 219), gfx);
            DrawImage(_imageTransfer, new Point(180, 219), gfx);
            DrawImage(_imageIgnor, new Point(220, 219), gfx);

            DrawImage(global::DispatchPlugin.Resource.inputbox, new Point(86, 34), gfx);

            DrawImage(_imageDel, new Point(247, 42), gfx);
            DrawImage(_imageKeypad, new Point(253, 63), gfx);

            // A number of up to 12 characters is shown as one centered row in the larger font. A
            // longer number uses two rows in font 15, at y=34 and y=54.
            if (string.IsNullOrEmpty(_phoneNum0))
            {
                gfx.DrawString(_phoneNum1, _myFont16, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), new PointF(86, 44));
            }
            else
            {
                gfx.DrawString(_phoneNum0, _myFont15, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), new PointF(86, 34));
                gfx.DrawString(_phoneNum1, _myFont15, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), new PointF(86, 54));
            }

            // The bitmap goes to 0,0 for the control's own paint, or to the parent's rectangle
            // during DrawBackImage.
            int x = 0;
            int y = 0;
            if (m_bParentGrap)
            {
                x = m_rc.Left;
                y = m_rc.Top;
            }
            g.DrawImage((Image)bmpTmp, x, y);

            // A new bitmap and Graphics are created on every paint, so both are disposed here.
            gfx.Dispose();
            bmpTmp.Dispose();
        }
        #endregion BusinessBar
        #region DockControl
        /// <summary>
        /// Every move re-evaluates hover on the close button, the keypad, the action row and the
        /// input-box icons. Each helper invalidates its own area.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point actLocation = e.Location;
            base.OnMouseMove(e);
            if (_rectClose.Contains(actLocation))
            {
                _imageClose = Resource.ClosePanel_on;
                this.Invalidate(_rectClose);
            }
            else
            {
                _imageClose = Resource.ClosePanel;
                this.Invalidate(_rectClose);
            }
           
            KeyPadNumber(actLocation,MouseStatus.MouseMove);
            OperationPhone(actLocation, MouseStatus.MouseMove);
            ShowPanelNumber(actLocation, MouseStatus.MouseMove);
        }

        
        /// <summary>
        /// A press is ignored unless the control holds mouse capture and the left button is down.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!this.Capture)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                Point actLocation = e.Location;
                if (_rectTitle.Contains(actLocation)
                    && !_rectClose.Contains(actLocation))
                {
                    // Only presses on the title strip, outside the close button, reach
                    // DockControl's own mouse-down handling.
                    base.OnMouseDown(e);
                }
                KeyPadNumber(actLocation, MouseStatus.MouseDown);
                OperationPhone(actLocation, MouseStatus.MouseDown);
                ShowPanelNumber(actLocation, MouseStatus.MouseDown);
            }
        }

        /// <summary>
        /// A release over the close button calls DeleteMySelf(true), which disposes the panel on
        /// the UI thread. The hit-test helpers below still run for the same point afterwards.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point actLocation = e.Location;
            if (_rectClose.Contains(actLocation))
            {
                _imageClose = Resource.ClosePanel;
                this.Invalidate(_rectClose);
                DeleteMySelf(true);

            }
            KeyPadNumber(actLocation, MouseStatus.MouseUp);
            OperationPhone(actLocation, MouseStatus.MouseUp);
            ShowPanelNumber(actLocation, MouseStatus.MouseUp);
        }

        /// <summary>
        /// On MouseDown it passes num to PutInKeypad, which takes 0–9 as digits, 10 as '*' and 11
        /// as '#'. In every case it invalidates btnRect.
        /// </summary>
        private void setButtonStatus(MouseStatus mouseStatus, Image btnImage, int num, Rectangle btnRect)
        {
            switch (mouseStatus)
            {
                case MouseStatus.MouseMove:
                    btnImage = Resource.btn_No_on;
                    break;
                case MouseStatus.MouseDown:
                    btnImage = Resource.btn_No_down;
                    PutInKeypad(num);
                    break;
                case MouseStatus.MouseUp:
                    btnImage = Resource.btn_No;
                    break;
            }
            this.Invalidate(btnRect);
        }
        /// <summary>
        /// Resets all twelve key images and invalidates the block at 85,84 of size 189x179 before
        /// hit-testing. The first rectangle that contains the point is handled, and the rectangles
        /// do not overlap, so at most one key reacts. Digits are entered on press, not on release.
        /// </summary>
        private void KeyPadNumber(Point p, MouseStatus mouseStatus)
        {
            _imageButton1 = Resource.btn_No;
            _imageButton2 = Resource.btn_No;
            _imageButton3 = Resource.btn_No;
            _imageButton4 = Resource.btn_No;
            _imageButton5 = Resource.btn_No;
            _imageButton6 = Resource.btn_No;
            _imageButton7 = Resource.btn_No;
            _imageButton8 = Resource.btn_No;
            _imageButton9 = Resource.btn_No;
            _imageButton0 = Resource.btn_No;
            _imageButtonXing = Resource.btn_No;
            _imageButtonJing = Resource.btn_No;
            this.Invalidate(new Rectangle(85, 84, 189, 179));
            if (_rectBtn0.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton0, 0, _rectBtn0);
            }
            else if (_rectBtn1.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton1, 1, _rectBtn1);
            }
            else if (_rectBtn2.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton2, 2, _rectBtn2);
            }
            else if (_rectBtn3.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton3, 3, _rectBtn3);
            }
            else if (_rectBtn4.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton4, 4, _rectBtn4);
            }
            else if (_rectBtn5.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton5, 5, _rectBtn5);
            }
            else if (_rectBtn6.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton6, 6, _rectBtn6);
            }
            else if (_rectBtn7.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton7, 7, _rectBtn7);
            }
            else if (_rectBtn8.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton8, 8, _rectBtn8);
            }
            else if (_rectBtn9.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButton9, 9, _rectBtn9);
            }
            else if (_rectBtnXing.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButtonXing, 10, _rectBtnXing);
            }
            else if (_rectBtnJing.Contains(p))
            {
                setButtonStatus(mouseStatus, _imageButtonJing, 11, _rectBtnJing);
            }

        }
        /// <summary>
        /// Only one of the four action buttons can contain the point. On release the buttons act
        /// only in the states checked below. Pause always calls PhonePause, which itself needs a
        /// stored record.
        /// </summary>
        private void OperationPhone(Point p, MouseStatus mouseStatus)
        {
            if (_rectAnswer.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageAnswer = Resource.answer_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageAnswer = Resource.answer_down;
                        break;
                    case MouseStatus.MouseUp:
                        // In CallNormal, the answer button dials the typed number. In CallIn with
                        // an unanswered incoming call, it stops the ring and answers. In any other
                        // state the release does nothing.
                        if (_callPanelStatus == CallPanelStatus.CallNormal)
                        {
                            _imageAnswer = Resource.answer;
                            PhoneAnswer();
                        }
                        else if (_callPanelStatus == CallPanelStatus.CallIn && _IsPhoneCallIn)
                        {
                            StopPhoneRing();
                            UserSendCallResponse();
                        }
                        break;
                }
                this.Invalidate(_rectAnswer);
            }
            else if (_rectPause.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imagePause = Resource.pause_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imagePause = Resource.pause_down;
                        break;
                    case MouseStatus.MouseUp:
                        _imagePause = Resource.pause;
                        PhonePause();
                        break;
                }
                this.Invalidate(_rectPause);
            }
            else if (_rectTransfer.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageTransfer = Resource.transfer_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageTransfer = Resource.transfer_down;
                        break;
                    case MouseStatus.MouseUp:
                        // A transfer is offered only on a connected call whose earlier convert
                        // request has not been acknowledged as successful.
                        if (_isPhoneConnected && !_IsTransferSuccess)
                        {
                            PhoneTransfer();
                        }
                        break;
                }
                this.Invalidate(_rectTransfer);
            }
            else if (_rectIgnor.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageIgnor = Resource.ignor_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageIgnor = Resource.ignor_down;
                        break;
                    case MouseStatus.MouseUp:
                        if (_IsPhoneIngor)
                        {
                            PhoneIgnor();
                        }
                        break;
                }
                this.Invalidate(_rectIgnor);
            }
            else
            {
                _imageAnswer = Resource.answer;
                _imageIgnor = Resource.ignor;
                _imagePause = Resource.pause;
                _imageTransfer = Resource.transfer;
                this.Invalidate(new Rectangle(85, 218, 187, 43));
            }
        }
        /// <summary>
        /// Releasing over the delete icon removes the last character. The keypad icon only changes
        /// its image. Outside both icons, the icons are restored and repainted.
        /// </summary>
        private void ShowPanelNumber(Point p, MouseStatus mouseStatus)
        {
            if (_rectDel.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageDel = Resource.del_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageDel = Resource.del_down;
                        break;
                    case MouseStatus.MouseUp:
                        _imageDel = Resource.del;
                        DeleteKeypad();
                        break;
                }
                this.Invalidate(_rectDel);
            }
            else if (_rectKeypad.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageKeypad = Resource.keypad_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageKeypad = Resource.keypad_down;
                        break;
                    case MouseStatus.MouseUp:
                        _imageKeypad = Resource.keypad;
                        break;
                }
                this.Invalidate(_rectKeypad);
            }
            else
            {
                _imageDel = Resource.del;
                _imageKeypad = Resource.keypad;
                this.Invalidate(new Rectangle(85, 84, 189, 45));
            }
        }

        #endregion

        #endregion Overrider Event
       

        #region Other Event

        #region Pad

        /// <summary>
        /// Keys are accepted only in CallNormal, and the number is capped at 24 characters, two
        /// display rows of 12. For example, pressing 1, then 0, then key 10 builds "10*", and the
        /// rows are then rebuilt.
        /// </summary>
        private void PutInKeypad(int key)
        {
            if (CallPanelStatus != CallPanelStatus.CallNormal)
            {
                return;
            }

            if (_phoneNum.Length == 24)
            {
                return;
            }

            string curKeyPad = string.Empty;

            if (key == 10)
            {
                curKeyPad = "*";
            }
            else if (key == 11)
            {
                curKeyPad = "#";
            }
            else
            {
                curKeyPad = key.ToString();
            }
            _phoneNum = _phoneNum + curKeyPad;
            SplitPhoneNumber();
        }

        /// <summary>
        /// Removes the last character. Nothing happens when the number is empty or a call is
        /// active.
        /// </summary>
        private void DeleteKeypad()
        {
            if (_phoneNum.Length > 0 && CallPanelStatus == CallPanelStatus.CallNormal)
            {
                _phoneNum = _phoneNum.Substring(0, _phoneNum.Length - 1);
                SplitPhoneNumber();
            }
        }

        /// <summary>
        /// Splits the number into two 12-character display rows, right-aligned. For example,
        /// "12345" gives an empty row 0 and a row 1 of 7 spaces plus "12345". "123456789012345" (15
        /// characters) gives n=3, so row 0 is "123" padded with 9 leading spaces and row 1 is
        /// "456789012345".
        /// </summary>
        private void SplitPhoneNumber()
        {
            if (_phoneNum.Length > 12)
            {
                int n = _phoneNum.Length - 12;
                _phoneNum0 = _phoneNum.Substring(0, n);
                _phoneNum1 = _phoneNum.Substring(n);
                // After the split, row 0 is padded up to 12 characters. A reported number longer
                // than 24 characters leaves row 0 longer than 12, and it is kept unpadded.
                while (_phoneNum0.Length < 12)
                {
                    _phoneNum0 = _phoneNum0.Insert(0, " ");
                }
            }
            else
            {
                _phoneNum0 = string.Empty;
                _phoneNum1 = _phoneNum;
                // This branch runs only for lengths of 12 or fewer, so padding to exactly 12
                // always ends.
                while (_phoneNum1.Length != 12)
                {
                    _phoneNum1 = _phoneNum1.Insert(0, " ");
                }
            }
            this.Invalidate(_rectInPut);
        }
        #endregion Pad

        #region OperationPhone
        /// <summary>
        /// An empty number does nothing. Switching to CallOut before sending restyles the panel and
        /// locks keypad entry, because PutInKeypad accepts keys only in CallNormal.
        /// </summary>
        private void PhoneAnswer()
        {
            try
            {
                if (_phoneNum.Length == 0)
                {
                    return;
                }
                CallPanelStatus = CallPanelStatus.CallOut;
                SendCallResquest();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhoneAnswer", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds and sends "Send Call Request". The new record replaces _pCallRecordReport only at
        /// the end, so the transfer-flag check reads the previous record.
        /// </summary>
        private void SendCallResquest()
        {
            try
            {
                SendCallRequestBusinessData businessData = new SendCallRequestBusinessData();
                // An existing CmdGUID is reused. Otherwise a new GUID is generated and stored, so
                // the same id keys the VOIP send resource, the request and a later cancel.
                string cmdGUID = this.CmdGUID;
                if (string.IsNullOrEmpty(cmdGUID))
                {
                    cmdGUID = BusinessCenter.GlobalCommandName.GUID;
                    CmdGUID = cmdGUID;
                }
                // Allocates the VOIP send resource keyed by cmdGUID. The returned port is sent as
                // SrcRTPPort, and the cast keeps its low 16 bits. SendCancelRequest and a failed
                // SendCallResponse release the resource by the same key.
                int nSendRTPPort = VOIPClientLib.VOIP_GetSendResource(cmdGUID, 0, 0, 0);
                businessData.SetCommandGUID(cmdGUID);
                businessData.SetCommandName("Send Call Request");
                // The flag is "1" when the previous record has CallStatus 2; it is carried in
                // HangTimeFlag.
                string transferFlag = "0";
                if (_pCallRecordReport != null && _pCallRecordReport.CallStatus == 2)
                {
                    transferFlag = "1";
                }
                CallStatusParam param = new CallStatusParam();
                param.SessionID = SessionID;
                param.CallType = CallType.voice;
                param.CallKind = CallKind.private_call;
                // MasterGUID is the line id, which PhonePause and PhoneTransfer later send as the
                // ChannelID.
                param.MasterGUID = GlobalDispatch.GetInstance.GetSipLineID(_sipCallGuid);
                param.SendID = ClientConfig.AppConfig.GetInstance.UserName;
                param.SendAlias = ClientConfig.AppConfig.GetInstance.DisplayName;
                param.HangTimeFlag = transferFlag;
                param.ReceiverID = _phoneNum;

                param.SrcIpAddress = 0;
                param.SrcRTPPort = (ushort)(nSendRTPPort);

                param.CodecType = 0;
                param.EncryptType = 0;
                businessData.CallStatusParam = param;
                _pBusinessCenter.SendBusinessData(businessData, 0);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3}", "", _phoneNum,
                        ClientConfig.AppConfig.GetInstance.ServerIP, ClientConfig.AppConfig.GetInstance.ServerRTPPort.ToString()));
                // GetPicturePath rewrites its ref argument. On success that value is loaded as an
                // image file. Otherwise a picture download is requested for the GUID and the
                // default image is shown for now.
                string pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                bool bOk = GlobalDispatch.GetInstance.GetPicturePath(ref pictureGuid);
                if (bOk)
                {
                    _imagePeople = Image.FromFile(pictureGuid);
                }
                else
                {
                    pictureGuid = EquipmentList.GetIntance.GetUserPictureGuid();
                    PictureBusinessData pictureData = new PictureBusinessData();
                    pictureData.SetEquipmentGUID(pictureGuid);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }

                this.Invalidate(_rectPeople);

                // Status 2 is stamped on the stored record. A later DeleteMySelf(true) then sends
                // the close event, and the next SendCallResquest sets the transfer flag to "1".
                param.CallStatus = 2;
                param.cmdGUID = this.CmdGUID;
                _pCallRecordReport = param;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", 0, ex.Message + ex.StackTrace);
            }
        }

       
        /// <summary>
        /// Sends "SIP Call PTT Up" with the record's command GUID and its MasterGUID as the
        /// channel. Nothing is sent without a record.
        /// </summary>
        private void PhonePause()
        {
            try
            {
                if (_pCallRecordReport != null)
                {
                    SIPCallPTTUpBusiness businessData = new SIPCallPTTUpBusiness();
                    businessData.SetCommandGUID(_pCallRecordReport.cmdGUID);
                    businessData.SetCommandName("SIP Call PTT Up");
                    businessData.ChannelID = _pCallRecordReport.MasterGUID;
                    _pBusinessCenter.SendBusinessData(businessData, 0);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhonePause", 0, ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Shows the modal FrmSipTransfer dialog. On OK, and only when a record exists, it sends a
        /// convert request for the record's channel, with the target taken from the dialog's
        /// MasterGuid, TranferCallType and TranferObjectID and the sender fields left empty.
        /// _IsTransferSuccess, which blocks another transfer, is set in OnSipCallRequestAck.
        /// </summary>
        private void PhoneTransfer()
        {
            try
            {
                FrmSipTransfer frm = new FrmSipTransfer();
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    if (_pCallRecordReport != null)
                    {
                        _IsPhoneTransfer = true;
                        SIPCallConverRequestBusiness businessData = new SIPCallConverRequestBusiness();
                        // When CmdGUID was cleared by a status report, the record's command GUID
                        // is used so the request matches the ongoing call.
                        if (string.IsNullOrEmpty(this.CmdGUID))
                        {
                            this.CmdGUID = _pCallRecordReport.cmdGUID;
                        }
                        businessData.SetCommandGUID(this.CmdGUID);
                        businessData.SetCommandName("SIP Call Convert Request");
                        businessData.ChannelID = _pCallRecordReport.MasterGUID;

                        CallStatusParam param = new CallStatusParam();
                        param.MasterGUID = frm.MasterGuid;
                        param.CallType = frm.TranferCallType;
                        param.ReceiverID = frm.TranferObjectID.ToString();
                        param.SendID = "";
                        param.SendAlias = "";
                        businessData.CallStatusParam = param;

                        _pBusinessCenter.SendBusinessData(businessData, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhoneTransfer", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Ignoring a call is the same as cancelling it.
        /// </summary>
        private void PhoneIgnor()
        {
            SendCancelRequest();
        }

        /// <summary>
        /// Sends a cancel with the current SessionID and CmdGUID, falling back to the record's
        /// command GUID when CmdGUID is empty, then releases the VOIP send resource for that GUID.
        /// The panel state is not changed here; CancelCallResponse and CallStatusReport update it.
        /// </summary>
        private void SendCancelRequest()
        {
            try
            {
                Console.WriteLine("呼叫取消");
                CancelCallRequestBusinessData businessData = new CancelCallRequestBusinessData();
                if (string.IsNullOrEmpty(this.CmdGUID))
                {
                    this.CmdGUID = _pCallRecordReport.cmdGUID;
                }
                businessData.SetCommandGUID(this.CmdGUID);
                businessData.SetCommandName("Cancel Call Request");
                businessData.SessionID = SessionID;
                _pBusinessCenter.SendBusinessData(businessData, 0);

                VOIPClientLib.VOIP_ReleaseSendResource(this.CmdGUID);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "Cancel Call Request");
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCancelRequest", 0, ex.Message + ex.StackTrace);
            }
        }

        #endregion OperationPhone

        #endregion Other Event

        #region Service
        /// <summary>
        /// The setter calls ChangeCallPanelStatus even when the value is unchanged, so any
        /// assignment reapplies the images and resets _IsPhoneIngor.
        /// </summary>
        public CallPanelStatus CallPanelStatus
        {
            get { return _callPanelStatus; }
            set
            {
                _callPanelStatus = value;
                ChangeCallPanelStatus(value);
            }
        }

        /// <summary>
        /// Taken from OnSendCallRequest, zeroed when a call ends, and sent with call and cancel
        /// requests.
        /// </summary>
        private uint SessionID
        {
            get;
            set;
        }
        /// <summary>
        /// Swaps images per status. CallIn and CallOut enable ignore; CallNormal disables it,
        /// resets the transfer and pause images, and sets the sound button to its muted or unmuted
        /// idle look. Any other value only repaints. Because this overwrites _IsPhoneIngor, set
        /// that flag after a status change if it needs a different value.
        /// </summary>
        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            try
            {
                switch (panelStatus)
                {
                    case global::DispatchPlugin.CallPanelStatus.CallIn:

                        _imageCallLabel = Resource.SIPLable_callin;
                        _imageBack = Resource.SIPPanelBg_callin;
                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = true;
                        _imageIgnor = Resource.ignor;
                        break;
                    case global::DispatchPlugin.CallPanelStatus.CallOut:
                        _imageCallLabel = Resource.SIPLable_callout;
                        _imageBack = Resource.SIPPanelBg_callout;
                        _imageMic = Resource.Mic_callout;
                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = true;
                        _imageIgnor = Resource.ignor;
                        break;
                    case global::DispatchPlugin.CallPanelStatus.CallNormal:
                        _imageCallLabel = Resource.SIPLable_normal;
                        _imageBack = Resource.SIPPanelBg_normal;
                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = false;
                        _imageIgnor = Resource.ignor;
                        _imageTransfer = Resource.transfer;
                        _imagePause = Resource.pause;
                        if (_bSoundMute)
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.MuteNotSound;
                        }
                        else
                        {
                            _ucSoundButton.SoundStatus = SoundStatus.NotSound;
                        }
                        break;
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeCallPanelStatus", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Key used to remove this panel from CallSessionList, and the masterGuid of the close
        /// event.
        /// </summary>
        public string EquipmentGUID
        {
            get { return _sipCallGuid; }
        }

        /// <summary>
        /// Command GUID of the current call; it is emptied whenever a call ends. SendCallResquest
        /// creates one when it is empty.
        /// </summary>
        public string CmdGUID { get; set; }

        /// <summary>
        /// Adopts a request record: the RTP port, session id and command GUID, and switches the
        /// panel to CallIn. Always returns true.
        /// </summary>
        public bool OnSendCallRequest(ICallStatusParam callSendRequest)
        {
            _pCallRecordReport = callSendRequest;
            _SrcRTPPort = callSendRequest.SrcRTPPort;
            CallPanelStatus = CallPanelStatus.CallIn;
            SessionID = callSendRequest.SessionID;
            CmdGUID = callSendRequest.cmdGUID;
            return true;
        }

        /// <summary>
        /// For result 0 the call is marked connected, ignore is enabled, and unless muted an accept
        /// address is registered with the server IP, the configured sound card and the current
        /// channel. A registration failure is logged with the VOIP error code and text. Any other
        /// result releases the send resource for cmdGUID and resets the panel to idle.
        /// </summary>
        public void SendCallResponse(string cmdGUID, int result, uint sessinID, ushort rtpPort, uint rtpIP)
        {
            try
            {
                if (result == 0)
                {
                    _SrcRTPPort = rtpPort;
                    _isPhoneConnected = true;
                    _IsPhoneIngor = true;
                    result = 0;
                    if (!_bSoundMute)
                    {
                        bool ok = VOIPClientLib.VOIP_AddAcceptAddress(this.CmdGUID, rtpPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, this.SoundChannel, 0, 0, 0);
                        if (ok)
                        {
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "VOIP_AddAcceptAddress  is successfully");
                        }
                        else
                        {
                            int errCode = VOIPClientLib.VOIP_GetLastError();
                            string reason = VOIPClientLib.VOIP_GetErrorString(errCode);
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errCode, reason));
                        }
                    }
                }
                else
                {
                    // The panel returns to idle with no session, no command GUID and the default
                    // picture.
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);
                    SessionID = 0;
                    CmdGUID = string.Empty;
                    CallPanelStatus = CallPanelStatus.CallNormal;
                    _imagePeople = _defautImage;

                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Has no body; cancel requests need no action in this panel.
        /// </summary>
        public void OnCancelCallRequest()
        {
        }

        /// <summary>
        /// Result 0 clears the transfer-success flag. Any other result re-enables ignore so the
        /// user can try again; the repaint goes through Invoke so it runs on the control's thread.
        /// </summary>
        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {

            try
            {
                switch (result)
                {
                    //成功
                    case 0:
                       _IsTransferSuccess = false;
                       
                        break;
                    //不成功
                    default:
                        _IsPhoneIngor = true;
                        this.Invoke(new Action(() =>
                        {
                            this.Invalidate(_rectIgnor);
                        }));
                        
                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CancelCallResponse", 0, ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// CmdGUID and the record are replaced first for every status. Status 0 fully resets to
        /// idle with the free signal. Status 1 does the same reset but shows the transfer signal.
        /// Status 2 marks the call connected and picks the direction. Any other value only clears
        /// the flags. The whole panel is repainted at the end.
        /// </summary>
        public void CallStatusReport(ICallStatusParam callRecordReport)
        {
            try
            {
                CmdGUID = callRecordReport.cmdGUID;
                _pCallRecordReport = callRecordReport;
                switch (callRecordReport.CallStatus)
                {
                    case 0:
                        _IsTransferSuccess = false;
                        SessionID = 0;
                        CmdGUID = string.Empty;
                        CallPanelStatus = CallPanelStatus.CallNormal;
                        _imagePeople = _defautImage;
                        _isPhoneConnected = false;
                        _imageStatusLine1 = Resource.signal_free;
                        _IsPhoneTransfer = false;
                        _IsPhoneCallIn = false;
                        StopPhoneRing();
                        break;
                    case 1:

                        SessionID = 0;
                        CmdGUID = string.Empty;
                        CallPanelStatus = CallPanelStatus.CallNormal;
                        _imagePeople = _defautImage;
                        _isPhoneConnected = false;
                        _IsTransferSuccess = false;
                        _imageStatusLine1 = Resource.signal_transfer;
                        _IsPhoneTransfer = false;
                        _IsPhoneCallIn = false;
                        StopPhoneRing();
                        break;

                    case 2:
                        _isPhoneConnected = true;
                        _IsPhoneTransfer = false;
                        // A CallType equal to the enum's default value shows the incoming look,
                        // with the number taken from SendID. Any other type shows the outgoing
                        // look, with the number taken from ReceiverID.
                        if (callRecordReport.CallType == default(CallType))
                        {
                            CallPanelStatus = CallPanelStatus.CallIn;
                            _imageStatusLine1 = Resource.signal_callin;
                            _phoneNum = callRecordReport.SendID;
                            SplitPhoneNumber();
                            Console.WriteLine("电话号码：" + callRecordReport.SendID);
                        }
                        else
                        {
                            CallPanelStatus = CallPanelStatus.CallOut;
                            _imageStatusLine1 = Resource.signal_callout;
                            _phoneNum = callRecordReport.ReceiverID;
                            SplitPhoneNumber();
                            Console.WriteLine("电话号码：" + callRecordReport.ReceiverID);
                        }
                        break;
                    default:
                        _isPhoneConnected = false;
                        _IsPhoneTransfer = false;
                        _IsPhoneCallIn = false;
                        _IsTransferSuccess = false;
                        break;
                }

                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// For monitored calls, status 0 shows the incoming look, 1 shows the outgoing look, 2
        /// changes nothing, and any other value stops the ring. The connection flags are left as
        /// they are.
        /// </summary>
        public void CallStatusMonitor(ICallStatusParam callRecordMonitor)
        {
            try
            {
                _pCallRecordReport = callRecordMonitor;
                switch (callRecordMonitor.CallStatus)
                {
                    case 0:
                        this.CallPanelStatus = global::DispatchPlugin.CallPanelStatus.CallIn;
                        _imageStatusLine1 = Resource.signal_callin;
                        break;
                    case 1:
                        this.CallPanelStatus = global::DispatchPlugin.CallPanelStatus.CallOut;
                        _imageStatusLine1 = Resource.signal_callout;
                        break;
                    case 2:
                        break;
                    default:
                        StopPhoneRing();
                        break;
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusMonitor", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Has no body; channel switches do not affect this panel.
        /// </summary>
        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, MasterType masterMode, bool isACK)
        {

        }
        /// <summary>
        /// Has no body; radio updates do not affect this panel.
        /// </summary>
        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {

        }

        /// <summary>
        /// Has no body; master updates do not affect this panel.
        /// </summary>
        public void UpdateMasterInfo(string equipmentGuid)
        {
        }

        /// <summary>
        /// Only the line GUID is kept. Later title, MasterGUID and settings lookups use it.
        /// </summary>
        public void SetSendCallObject(CallType callType, string sipCallGuid, bool IsCall)
        {
            try
            {
                _sipCallGuid = sipCallGuid;
            }
            catch { }
        }

        /// <summary>
        /// A non-PTT acknowledgement whose result begins with "00" sets _IsTransferSuccess, and any
        /// other non-PTT result clears it. PTT-up acknowledgements leave the flag unchanged. For
        /// example, "00..." with isPTTUp false blocks a further transfer.
        /// </summary>
        public void OnSipCallRequestAck(bool isPTTUp, string result)
        {
            try
            {
                if (result.StartsWith("00"))//通过
                {
                    if (!isPTTUp)
                    {
                        _IsTransferSuccess = true;
                    }
                }
                else
                {
                    if (!isPTTUp)
                    {
                        _IsTransferSuccess = false;
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnSipCallRequestAck", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// All work runs on the UI thread via Invoke. It removes the panel from CallSessionList,
        /// stops the ring, may raise the close event, and disposes the control. The close event is
        /// raised only when bCreate is true, a record exists, and its status is 2, 1 or 5, or is 0
        /// while the panel is in CallIn. Exceptions are logged.
        /// </summary>
        public void DeleteMySelf(bool bCreate)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    CallSessionList.GetIntance.RemoveSession(this.EquipmentGUID);
                    StopPhoneRing();
                    if (bCreate && _pCallRecordReport != null)
                    {
                        if (_pCallRecordReport.CallStatus == 2
                            || _pCallRecordReport.CallStatus == 1
                            || _pCallRecordReport.CallStatus == 5
                            || (_pCallRecordReport.CallStatus == 0 && CallPanelStatus == CallPanelStatus.CallIn))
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

        /// <summary>
        /// Copies the final flags and the RTP endpoint into the record, then hands a
        /// CallPanelCloseEvent carrying the record, this session and the SIPPanel type to
        /// ProcessBusinessData rather than SendBusinessData. The record in the event may be null.
        /// </summary>
        private void SendCloseCallPanel()
        {
            if (_pCallRecordReport != null)
            {
                _pCallRecordReport.isPhoneConnected = _isPhoneConnected;
                _pCallRecordReport.IsPhoneIngor = _IsPhoneIngor;
                _pCallRecordReport.IsPhoneTransfer = _IsPhoneTransfer;
                _pCallRecordReport.IsTransferSuccess = _IsTransferSuccess;
                _pCallRecordReport.SrcRTPPort = _SrcRTPPort;
                _pCallRecordReport.SrcIpAddress = _SrcIpAddress;
            }

            CloseCallPanelData closeCallPanelDatae = new CloseCallPanelData();
            closeCallPanelDatae.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            closeCallPanelDatae.SetCommandName("CallPanelCloseEvent");
            closeCallPanelDatae.masterGuid = this.EquipmentGUID;
            closeCallPanelDatae.PanelType = CallPanelType.SIPPanel;
            closeCallPanelDatae.CallStatusParam = _pCallRecordReport;
            closeCallPanelDatae.callSession = this;
            _pBusinessCenter.ProcessBusinessData(closeCallPanelDatae);
        }

        /// <summary>
        /// Restores the panel from a record. The flags are copied first. An unanswered incoming
        /// call then starts the ring on the UI thread, a monitor record stores the source IP and
        /// goes to CallStatusMonitor, and any other record goes to CallStatusReport, whose status
        /// change may reset _IsPhoneIngor again. A null record is ignored. Returns false on every
        /// path.
        /// </summary>
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            if (pCallStatusParam != null)
            {
                _pCallRecordReport = pCallStatusParam;
                _IsPhoneCallIn = pCallStatusParam.IsPhoneCallIn;
                _isPhoneConnected = pCallStatusParam.isPhoneConnected;
                _IsPhoneIngor = pCallStatusParam.IsPhoneIngor;
                _IsPhoneTransfer = pCallStatusParam.IsPhoneTransfer;
                _IsTransferSuccess = pCallStatusParam.IsTransferSuccess;
                if (_IsPhoneCallIn)
                {
                    this.Invoke(new Action(() =>
                    {
                        PlayPhoneRing();
                    }));
                    
                }
                else if (_pCallRecordReport.IsCallMonitor)
                {
                    _SrcIpAddress = pCallStatusParam.SrcIpAddress;
                    CallStatusMonitor(pCallStatusParam);
                }
                else
                {
                    CallStatusReport(pCallStatusParam);
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the direction. The VOIP channel is changed only when the status is not CallNot, a
        /// record exists and audio is not muted. The direction is then saved per line in
        /// MasterPTTSettingList.
        /// </summary>
        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection obj)
        {
            try
            {
                _soundDirection = obj;
                if (CallPanelStatus != CallPanelStatus.CallNot && _pCallRecordReport != null && !_bSoundMute)
                {
                    int soundChannel = _soundDirection == SoundDirection.RightSound ? 1 : 2;

                    VOIPClientLib.VOIP_ModifyAcceptVocChannel(_pCallRecordReport.cmdGUID, soundChannel);
                }
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSetting(_sipCallGuid, (int)_soundDirection);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundDirection is Fail Reason:" + ex.Message);
            }
        }

        /// <summary>
        /// When a call is active and a record exists, muting removes the accept address and
        /// unmuting re-adds it with _SrcRTPPort and the current channel. In CallNormal only the
        /// flag and the saved setting change.
        /// </summary>
        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            try
            {
                _bSoundMute = bMute;
                if (CallPanelStatus != CallPanelStatus.CallNormal && _pCallRecordReport != null)
                {
                    if (bMute)
                    {
                        VOIPClientLib.VOIP_DeleteAcceptAddress(_pCallRecordReport.cmdGUID);
                    }
                    else
                    {
                        int soundChannel = _soundDirection == SoundDirection.RightSound ? 1 : 2;
                        VOIPClientLib.VOIP_AddAcceptAddress(_pCallRecordReport.cmdGUID, _SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, soundChannel, 0, 0, 0);
                    }
                }
                ClientConfig.MasterPTTSettingList.GetInstance.SetMasterPTTSettingMute(_sipCallGuid, _bSoundMute);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "ChangeSoundStatus is Fail Reason:" + ex.Message);
            }
        }

        /// <summary>
        /// The setter updates the stored value and the button's look on the UI thread; it does not
        /// change VOIP playback itself.
        /// </summary>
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
        /// Returns 1 for RightSound and 2 otherwise, the same mapping the sound handlers use.
        /// </summary>
        public int SoundChannel
        {
            get
            {
                return _soundDirection == SoundDirection.RightSound ? 1 : 2;
            }
        }

        /// <summary>
        /// The setter applies the audio change through the mute handler, then updates the button's
        /// look on the UI thread.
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
                    if (_ucSoundButton != null)
                    {
                        SoundStatus soundStatus = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                        _ucSoundButton.SoundStatus = soundStatus;
                    }
                }));
            }
            
        }

        /// <summary>
        /// Re-reads the trigger settings and rebuilds the ring buffer on the UI thread, because the
        /// DirectSound cooperative level is bound to this control.
        /// </summary>
        public void OnSettingFileEdit()
        {
            _isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            _isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;
            this.Invoke(new Action(() =>
            {
                InitPlayDevices();
            }));
        }

        /// <summary>
        /// Has no body; keyboard PTT does not affect this panel.
        /// </summary>
        public void SetPressKeyBoard(bool bKeyDown, string keyData)
        {
        }

        /// <summary>
        /// Has no body; external PTT does not affect this panel.
        /// </summary>
        public void SetUserExterPTT(bool bDown)
        {

        }

        /// <summary>
        /// Only stored and returned here.
        /// </summary>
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

       
        /// <summary>
        /// Looping ring-tone buffer. It stays null when no matching sound device or no Ring.wav is
        /// found, and PlayPhoneRing and StopPhoneRing check for that.
        /// </summary>
        private SecondaryBuffer secondary_buffer = null;
        /// <summary>
        /// Finds a DirectSound device whose description contains AppConfig.SoundCardName; if
        /// several match, the last one wins. Ring.wav must be in the application's startup folder.
        /// If either is missing, secondary_buffer keeps its previous value.
        /// </summary>
        private void InitPlayDevices()
        {
            try
            {
                Guid guid1 = System.Guid.Empty;

                string wfile = string.Format("{0}\\Ring.wav", Application.StartupPath);
              
                DevicesCollection devices = new DevicesCollection();
                foreach (DeviceInformation dinfo in devices)
                {
                     if (dinfo.Description.Contains(AppConfig.GetInstance.SoundCardName))
                    {
                        guid1 = dinfo.DriverGuid;
                    }
                }
                if (guid1 != Guid.Empty && File.Exists(wfile))
                {
                    Device _device_play = new Device(guid1);
                    // Normal cooperative level tied to this control. GlobalFocus lets the ring
                    // stay audible while another window has focus.
                    _device_play.SetCooperativeLevel(this, CooperativeLevel.Normal);
                    BufferDescription descriptor = new BufferDescription();
                    descriptor.GlobalFocus = true;
                    descriptor.ControlVolume = true;
                    descriptor.ControlPan = true;
                   
                    secondary_buffer = new SecondaryBuffer(wfile, descriptor, _device_play);

                    // The ring is panned fully left when SipConnectVoice is "0", and fully right
                    // otherwise, including when it is null.
                    if (AppConfig.GetInstance.SipConnectVoice!=null &&  AppConfig.GetInstance.SipConnectVoice.Equals("0"))
                    {
                        secondary_buffer.Pan = Convert.ToInt32( Pan.Left);
                     
                    }
                    else
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Pan.Right);
                       
                    }
                }


            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitPlayDevices", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loops the ring until StopPhoneRing is called. Nothing happens when no buffer was
        /// created.
        /// </summary>
        private void PlayPhoneRing()
        {
            try
            {
                if (secondary_buffer != null)
                {
                    secondary_buffer.Play(0, BufferPlayFlags.Looping);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PlayPhoneRing", 0, ex.Message + ex.StackTrace);
            }
        }

        private void StopPhoneRing()
        {
            try
            {
                if (secondary_buffer != null)
                {
                    secondary_buffer.Stop();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "StopPhoneRing", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets up an incoming call: the number comes from SendID, the record and RTP port are
        /// stored, the call is marked as an unanswered incoming call with the call-in look and
        /// signal, and the ring starts on the UI thread. A null record is ignored.
        /// </summary>
        public void SetSipCallRequest(ICallStatusParam callRecordStatus)
        {
            try
            {
                if (callRecordStatus != null)
                {
                    _phoneNum = callRecordStatus.SendID;
                    SplitPhoneNumber();
                    _pCallRecordReport = callRecordStatus;
                    _SrcRTPPort = callRecordStatus.SrcRTPPort;
                    _IsPhoneCallIn = true;
                    CallPanelStatus = CallPanelStatus.CallIn;
                    _imageStatusLine1 = Resource.signal_callin;
                    this.Invoke(new Action(() =>
                    {
                        PlayPhoneRing();
                    }));
                    
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetSipCallRequest", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Answers an incoming call. It relies on _pCallRecordReport, which is set whenever the
        /// panel is in CallIn with _IsPhoneCallIn.
        /// </summary>
        private void UserSendCallResponse()
        {
            try
            {
                int nSendRTPPort = 0;
                // Unless muted, it allocates a send port and registers an accept address for the
                // caller's SrcRTPPort. When muted, no audio path is opened and a send port of 0 is
                // sent.
                if (!_bSoundMute)
                {
                    nSendRTPPort = VOIPClientLib.VOIP_GetSendResource(_pCallRecordReport.cmdGUID, 0, 0, 0);
                    bool ok = VOIPClientLib.VOIP_AddAcceptAddress(_pCallRecordReport.cmdGUID, _pCallRecordReport.SrcRTPPort, GlobalDispatch.GetInstance.GetServerIP(), AppConfig.GetInstance.SoundCardID, SoundChannel, 0, 0, 0);
                    if (ok)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 4, "VOIP_AddAcceptAddress  is successfully");
                    }
                    else
                    {
                        int errCode = VOIPClientLib.VOIP_GetLastError();
                        string reason = VOIPClientLib.VOIP_GetErrorString(errCode);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", errCode, reason));
                    }
                }

                SendCallResponseBusinessData businessData = new SendCallResponseBusinessData();
                businessData.SetCommandGUID(_pCallRecordReport.cmdGUID);
                businessData.SetCommandName("Send Call Response");
                businessData.Result = 0;
                businessData.SessionID = _pCallRecordReport.SessionID;
                // The caller's address is stored as a uint and converted to text by UInt32ToIP
                // before sending.
                businessData.IpAddress = GlobalDispatch.GetInstance.UInt32ToIP(_pCallRecordReport.SrcIpAddress);
                businessData.RTPSendPort = nSendRTPPort;

                _pBusinessCenter.SendBusinessData(businessData, 0);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UserSendCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same idle reset as CallStatusReport status 0, except that _IsTransferSuccess and the
        /// stored record are left unchanged.
        /// </summary>
        public void SetCallStatusInit()
        { 
            try
            {
                SessionID = 0;
                CmdGUID = string.Empty;
                CallPanelStatus = CallPanelStatus.CallNormal;
                _imagePeople = _defautImage;
                _isPhoneConnected = false;
                _imageStatusLine1 = Resource.signal_free;
                _IsPhoneTransfer = false;
                _IsPhoneCallIn = false;
                StopPhoneRing();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusInit", 0, ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Re-reads the title font and the line title for the current language, then repaints.
        /// </summary>
        public void ChangeLanguage()
        {
            _font = ClientConfig.AppConfig.GetInstance.BigFontBold;
            string sipLineGuid = GlobalDispatch.GetInstance.GetSipLineID(_sipCallGuid);
            string name = string.Format("ResourceTree_SIPLine{0}", sipLineGuid);
            _callPanelName = GlobalDispatch.GetInstance.GetLanguageName(name);
            this.Invalidate();
        }

        /// <summary>
        /// Has no body; private-call display does not affect this panel.
        /// </summary>
        public void SetShowPrivateCall()
        { }

        /// <summary>
        /// Has no body; group updates do not affect this panel.
        /// </summary>
        public void UpdateGroupInfo(int groupID, bool isDelete)
        {
        }

        /// <summary>
        /// Has no body; call-info updates do not affect this panel.
        /// </summary>
        public void OnCallInfoUpdate(CallInfo callInfo)
        {
        }



        #endregion Service
    }
}

/*
 * Runs a fixed-size, borderless dialing panel for one SIP line. It paints its whole surface itself
 * and hit-tests mouse events against fixed rectangles. Keypad presses build a number of up to 24
 * characters, which is split into two display lines. The answer button either dials that number
 * or, for an incoming call, stops the ring and answers. Signalling goes to the business-center
 * singleton as business-data objects, while RTP ports and audio routing go through VOIPClientLib
 * calls keyed by the command GUID. Outside callers update the shared call record, SessionID,
 * CmdGUID and several flags, and every assignment to CallPanelStatus swaps images and repaints.
 * Closing goes through DeleteMySelf, which may report the call state before disposing the form.
 */
using BusinessCenter;
using ClientConfig;
using ControlFactroy;using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.DirectX.DirectSound;
using Buffer = Microsoft.DirectX.DirectSound.Buffer;

namespace DispatchPlugin
{
    /// <summary>
    /// One instance serves one SIP line. Its identity for the pop-up list and for close events is
    /// EquipmentGUID, which is set only through SetSendCallObject.
    /// </summary>
    public class FrmSipCallPanel : ImageDlgBase, ICallSession, IMiniCallSession
    {
        #region 界面声明
        /// <summary>
        /// 窗体名称
        /// </summary>
        private string _callPanelName = string.Empty;
        /// <summary>
        /// 呼叫窗体状态
        /// </summary>
        private CallPanelStatus _callPanelStatus = CallPanelStatus.CallNormal;
        /// <summary>
        /// 标题栏文字
        /// </summary>
        private Font _fontTitle;
        /// <summary>
        /// 语音方向组件
        /// </summary>
        private UCSoundButton _ucSoundButton = new UCSoundButton();
        /// <summary>
        /// 记录鼠标所在位置
        /// </summary>
        private Point _mouseMove = new Point();
        /// <summary>
        /// 电话号码1
        /// </summary>
        private string _phoneNum0 = string.Empty;
        /// <summary>
        /// 电话号码2
        /// </summary>
        private string _phoneNum1 = string.Empty;
        /// <summary>
        /// 电话号码
        /// </summary>
        private string _phoneNum = string.Empty;
        /// <summary>
        /// 呼叫后台传过来的标识
        /// </summary>
        string _sipCallGuid = string.Empty;
        #endregion

        #region 数字键盘相关画刷画笔
        // 阴影画刷
        Brush _myShadowBrush = new SolidBrush(ColorTranslator.FromHtml("#1a1d29"));

        // 画字符使用的画笔
        Brush _myForeBrush = Brushes.White;

        // 画字符使用的字体
        Font _myFont16 = new Font("OCR-B 10 BT", 16, FontStyle.Regular);
        /// <summary>
        /// Font sizes by use: 16 for keypad digits and for a number that fits on one line, 15 for a
        /// number split over two lines, 12 for '#' and 20 for '*'.
        /// </summary>
        Font _myFont12 = new Font("OCR-B 10 BT", 12, FontStyle.Regular);
        Font _myFont15 = new Font("OCR-B 10 BT", 15, FontStyle.Regular);
        Font _myFont20 = new Font("OCR-B 10 BT", 20, FontStyle.Regular);
        #endregion

        #region 业务与状态字段
        /// <summary>
        /// 当前呼叫状态参数
        /// </summary>
        private ICallStatusParam _pCallRecordReport;
        /// <summary>
        /// 业务中心接口
        /// </summary>
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// 是否静音
        /// </summary>
        private bool _bSoundMute = false;
        /// <summary>
        /// 按键发送
        /// </summary>
        private bool _isPressTrigger = false;
        /// <summary>
        /// 使用外部PTT
        /// </summary>
        private bool _isUserExterPTT = false;
        /// <summary>
        /// 是否主动发起的
        /// </summary>
        private bool _isMasterCall = false;

        /// <summary>
        /// The shown code never assigns components, so Dispose skips its disposal and only calls
        /// base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 界面图片
        /// <summary>
        /// Kept apart from _imagePeople so the default caller picture can be restored when a call
        /// ends or is rejected. _imagePeople may be replaced by a loaded photo while a call is
        /// active.
        /// </summary>
        private Image _defautImage = Resource.DefautImage_SIP;
        private Image _imageSip = Resource.MiniPanel_SIPico;
        private Image _imageBack = Resource.SIPPanelBg_normal;
        private Image _imageCallLabel = Resource.SIPLable_normal;
        private Image _imageClose = Resource.ClosePanel;
        private Image _imagePeople = Resource.DefautImage_SIP;
        private Image _imageMic = Resource.Mic_callout;
        private Image _imageLine1 = Resource.Line1;
        private Image _imageLine2 = Resource.Line2;
        private Image _imageLine3 = Resource.Line3;
        private Image _imageLine4 = Resource.Line4;
        /// <summary>
        /// Four status indicators are drawn, one under each line image. Only _imageStatusLine1 is
        /// ever changed by the call-state handlers; the other three stay at signal_free.
        /// </summary>
        private Image _imageStatusLine1 = Resource.signal_free;
        private Image _imageStatusLine2 = Resource.signal_free;
        private Image _imageStatusLine3 = Resource.signal_free;
        private Image _imageStatusLine4 = Resource.signal_free;
        /// <summary>
        /// KeyPadNumber switches each key image between btn_No, btn_No_on and btn_No_down to show
        /// its idle, hover and pressed looks.
        /// </summary>
        private Image _imageButton1 = Resource.btn_No;
        private Image _imageButton2 = Resource.btn_No;
        private Image _imageButton3 = Resource.btn_No;
        private Image _imageButton4 = Resource.btn_No;
        private Image _imageButton5 = Resource.btn_No;
        private Image _imageButton6 = Resource.btn_No;
        private Image _imageButton7 = Resource.btn_No;
        private Image _imageButton8 = Resource.btn_No;
        private Image _imageButton9 = Resource.btn_No;
        private Image _imageButton0 = Resource.btn_No;
        private Image _imageButtonXing = Resource.btn_No;
        private Image _imageButtonJing = Resource.btn_No;
        private Image _imageAnswer = Resource.answer;
        private Image _imageDel = Resource.del;
        private Image _imageIgnor = Resource.ignor;
        private Image _imageKeypad = Resource.keypad;
        private Image _imageLinepause = Resource.line_pause;
        private Image _imagePause = Resource.pause;
        private Image _imageTransfer = Resource.transfer;
        #endregion

        #region 界面区域
        /// <summary>
        /// These rectangles are the hit areas tested by the mouse handlers. They must match the
        /// coordinates DrawCallBackImage draws at, or clicks will land on the wrong key; for
        /// example, _rectBtn1 and the key-1 image both start at (89, 87), and keys are 60x31 on a
        /// 61-pixel column and 33-pixel row pitch.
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
        private Rectangle _rectAnswer = new Rectangle(89, 219, 51, 41);
        private Rectangle _rectPause = new Rectangle(142, 219, 39, 41);
        private Rectangle _rectTransfer = new Rectangle(180, 219, 39, 41);
        private Rectangle _rectIgnor = new Rectangle(220, 219, 51, 41);
        /// <summary>
        /// _rectDel and _rectKeypad lie inside _rectInPut (86,34,189,45), so a repaint of the input
        /// box also covers the delete and keypad icons.
        /// </summary>
        private Rectangle _rectDel = new Rectangle(247, 42, 23, 13);
        private Rectangle _rectInPut = new Rectangle(86, 34, 189, 45);
        private Rectangle _rectKeypad = new Rectangle(253, 63, 16, 10);
        private Rectangle _rectSipTitle = new Rectangle(5, 3, 278, 25);
        private Rectangle _rectPeople = new Rectangle(12, 34, 70, 73);
        private Rectangle _rectClose = new Rectangle(262, 7, 18, 18);
        #endregion

        /// <summary>
        /// Prefix for log entries, so each catch block logs
        /// "DispatchPlugin.FrmSipCallPanel.&lt;method&gt;".
        /// </summary>
        private string className = "DispatchPlugin.FrmSipCallPanel.";
        /// <summary>
        /// Any exception here is logged and swallowed, so the form may exist with only part of its
        /// setup done.
        /// </summary>
        public FrmSipCallPanel()
        {
            try
            {
                // 设置显示内容
                this.DlgBgImg = _imageBack;

                // 设置窗体背景图片与带标题栏
                InitializeComponent();

                // 初始化窗体标题字体
                _fontTitle = AppConfig.GetInstance.LittleFontBold;

                // 初始化窗体大小
                this.Width = 288;
                // Width, height, MinimumSize and MaximumSize are all set to 288x296 after
                // InitializeComponent, which overrides its 284x262 client size and keeps the panel
                // from being resized.
                this.Height = 296;
                this.MinimumSize = new Size(288, 296);
                this.MaximumSize = new Size(288, 296);

                // 初始化业务中心接口
                this._pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

                // 按键发送
                this._isPressTrigger = AppConfig.GetInstance.IsPressTrigger;

                // 使用外部PTT
                this._isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;


                // 语音组件事件
                this._ucSoundButton.Location = new Point(12, 144);
                // The sound button reports direction and mute changes back to this panel, which
                // re-routes the VOIP audio for the current call.
                this._ucSoundButton.OnChangeSoundDirection += _ucSoundButton_OnChangeSoundDirection;
                this._ucSoundButton.OnChangeSoundStatus += _ucSoundButton_OnChangeSoundStatus;
                this.Controls.Add(this._ucSoundButton);

                //默认为普通状态
                this.CallPanelStatus = CallPanelStatus.CallNormal;
            }
            catch (Exception ex)
            {
                // Failures are only logged. Level 0 is passed as the log level, as in every other
                // catch block in the panel.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "FrmSipCallPanel", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The sipGuid argument is used only to build the title here. _sipCallGuid, which backs
        /// EquipmentGUID, stays empty until SetSendCallObject is called.
        /// </summary>
        public FrmSipCallPanel(string sipGuid)
            : this()
        {
            //print用户名
            string sipLineNo = GlobalDispatch.GetInstance.GetSipLineID(sipGuid);
            // The title is looked up by a language key built from the line ID; for line ID "3" the
            // key is "ResourceTree_SIPLine3".
            string dicKey = string.Format("ResourceTree_SIPLine{0}", sipLineNo);
            _callPanelName = GlobalDispatch.GetInstance.GetLanguageName(dicKey);

            // Subscribed only in this constructor. DeleteMySelf unsubscribes it before disposing
            // the form.
            this.FormClosed += FrmSipCallPanel_FormClosed;

            // 初始化播放组件
            InitPlayDevices();
        }

        /// <summary>
        /// 窗体关闭发生的事件
        /// </summary>
        private void FrmSipCallPanel_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A form close is treated like the close button: DeleteMySelf(true) runs, so an active
            // call may be reported before the form is disposed.
            this.ShowInTaskbar = true;
            DeleteMySelf(true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the whole panel into an off-screen bitmap the size of the form, then copies it to
        /// g in one call. Later layers cover earlier ones, so the background comes first and the
        /// input text comes last.
        /// </summary>
        protected override void DrawCallBackImage(Graphics g)
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bmp);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            DrawImage(_imageBack, new Point(0, 0), graphics);
            DrawImage(_imageCallLabel, new Point(5, 3), graphics);

            // The title is centered vertically in the 25-pixel label that starts at y=4; for a
            // measured height of 17 the text lands at y = 4 + (25 - 17) / 2 = 8.
            float yTitle = graphics.MeasureString(_callPanelName, _fontTitle).Height;
            graphics.DrawString(_callPanelName, _fontTitle, new SolidBrush(ColorTranslator.FromHtml("#1a1d29")),
                new PointF(13, 4 + (25 - yTitle) / 2));

            // _imageClose is swapped by the mouse handlers among its normal, hover and pressed
            // images, and it is drawn into _rectClose so the drawn area matches the hit area.
            graphics.DrawImage(_imageClose, _rectClose);
            graphics.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));
            // The microphone icon over the caller picture appears only while the panel is in
            // CallOut.
            if (this.CallPanelStatus == CallPanelStatus.CallOut)
            {
                DrawImage(_imageMic, new Point(15, 83), graphics);
            }
            // Each line row is 24 pixels below the last, with its status indicator drawn 2 pixels
            // below the row image.
            DrawImage(_imageLine1, new Point(12, 170), graphics);
            DrawImage(_imageStatusLine1, new Point(12, 172), graphics);
            DrawImage(_imageLine2, new Point(12, 194), graphics);
            DrawImage(_imageStatusLine2, new Point(12, 196), graphics);
            DrawImage(_imageLine3, new Point(12, 218), graphics);
            DrawImage(_imageStatusLine3, new Point(12, 220), graphics);
            DrawImage(_imageLine4, new Point(12, 242), graphics);
            DrawImage(_imageStatusLine4, new Point(12, 244), graphics);
            
            // The keypad background starts at (85,84); the twelve keys are laid over it at the
            // same positions as their hit rectangles.
            DrawImage(Resource.KeypadBtnBg, new Point(85, 84), graphics);
            DrawImage(_imageButton1, new Point(89, 87), graphics);
            DrawImage(_imageButton4, new Point(89, 120), graphics);
            DrawImage(_imageButton7, new Point(89, 153), graphics);
            DrawImage(_imageButtonXing, new Point(89, 186), graphics);

            DrawImage(_imageButton2, new Point(150, 87), graphics);
            DrawImage(_imageButton5, new Point(150, 120), graphics);
            DrawImage(_imageButton8, new Point(150, 153), graphics);
            DrawImage(_imageButton0, new Point(150, 186), graphics);

            DrawImage(_imageButton3, new Point(211, 87), graphics);
            DrawImage(_imageButton6, new Point(211, 120), graphics);
            DrawImage(_imageButton9, new Point(211, 153), graphics);
            DrawImage(_imageButtonJing, new Point(211, 186), graphics);


            //// 数字键盘
            graphics.DrawString("1", _myFont16, _myShadowBrush, 110.0f, 90.0f);
            // Each label is drawn twice, first in the dark shadow brush and then in white one
            // pixel lower, leaving a dark edge along the top of each glyph.
            graphics.DrawString("1", _myFont16, _myForeBrush, 110.0f, 91.0f);
            graphics.DrawString("4", _myFont16, _myShadowBrush, 110.0f, 123.0f);
            graphics.DrawString("4", _myFont16, _myForeBrush, 110.0f, 124.0f);
            graphics.DrawString("7", _myFont16, _myShadowBrush, 110.0f, 156.0f);
            graphics.DrawString("7", _myFont16, _myForeBrush, 110.0f, 157.0f);

            graphics.DrawString("2", _myFont16, _myShadowBrush, 172.0f, 90.0f);
            graphics.DrawString("2", _myFont16, _myForeBrush, 172.0f, 91.0f);
            graphics.DrawString("5", _myFont16, _myShadowBrush, 172.0f, 123.0f);
            graphics.DrawString("5", _myFont16, _myForeBrush, 172.0f, 124.0f);
            graphics.DrawString("8", _myFont16, _myShadowBrush, 172.0f, 156.0f);
            graphics.DrawString("8", _myFont16, _myForeBrush, 172.0f, 156.0f);

            graphics.DrawString("0", _myFont16, _myShadowBrush, 172.0f, 188.0f);
            graphics.DrawString("0", _myFont16, _myForeBrush, 172.0f, 189.0f);

            graphics.DrawString("3", _myFont16, _myShadowBrush, 232.0f, 90.0f);
            graphics.DrawString("3", _myFont16, _myForeBrush, 232.0f, 91.0f);
            graphics.DrawString("6", _myFont16, _myShadowBrush, 232.0f, 123.0f);
            graphics.DrawString("6", _myFont16, _myForeBrush, 232.0f, 124.0f);
            graphics.DrawString("9", _myFont16, _myShadowBrush, 232.0f, 156.0f);
            graphics.DrawString("9", _myFont16, _myForeBrush, 232.0f, 157.0f);

            graphics.DrawString("#", _myFont12, _myShadowBrush, 233.0f, 191.0f);
            graphics.DrawString("#", _myFont12, _myForeBrush, 233.0f, 192.0f);
            graphics.DrawString("*", _myFont20, _myShadowBrush, 110.0f, 191.0f);
            graphics.DrawString("*", _myFont20, _myForeBrush, 110.0f, 192.0f);

            DrawImage(_imageAnswer, new Point(89, 219), graphics);
            DrawImage(_imagePause, new Point(142, 219), graphics);
            DrawImage(_imageTransfer, new Point(180, 219), graphics);
            DrawImage(_imageIgnor, new Point(220, 219), graphics);

            DrawImage(Resource.inputbox, new Point(86, 34), graphics);
            DrawImage(_imageDel, new Point(247, 42), graphics);
            DrawImage(_imageKeypad, new Point(253, 63), graphics);

            // When the number fits on one line (_phoneNum0 empty) it is drawn once at y=44 in the
            // 16-point font. Otherwise two lines are drawn at y=34 and y=54 in the 15-point font,
            // both 86 pixels from the left.
            if (string.IsNullOrEmpty(_phoneNum0))
            {
                graphics.DrawString(_phoneNum1, _myFont16,
                    new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), 86.0f, 44.0f);
            }
            else
            {
                graphics.DrawString(_phoneNum0, _myFont15,
                    new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), 86.0f, 34.0f);
                graphics.DrawString(_phoneNum1, _myFont15,
                    new SolidBrush(ColorTranslator.FromHtml("#f1bd01")), 86.0f, 54.0f);
            }
            // The bitmap is copied to the target and then both the off-screen Graphics and the
            // bitmap are disposed. Each new SolidBrush created above is left to the garbage
            // collector.
            g.DrawImage(bmp, 0, 0);
            graphics.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// Builds the same picture as DrawCallBackImage, but the title uses BigFontBold and starts
        /// further right.
        /// </summary>
        private void DrawSipPanelBack(Graphics g)
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bmp);

            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            DrawImage(_imageBack, new Point(0, 0), graphics);
            DrawImage(_imageCallLabel, new Point(5, 3), graphics);

            // 绘制标题
            Font titleFont = AppConfig.GetInstance.BigFontBold;
            float yTitle = graphics.MeasureString(_callPanelName, titleFont).Height;
            // x = 5 + 28 places the title 28 pixels past the label's left edge, where
            // DrawCallBackImage uses 13.
            graphics.DrawString(_callPanelName, titleFont,
                new SolidBrush(ColorTranslator.FromHtml("#1a1d29")),
                new PointF(5 + 28, 4 + (25 - yTitle) / 2));

            graphics.DrawImage(_imageClose, _rectClose);
            graphics.DrawImage(_imagePeople, new Rectangle(12, 34, 70, 73));
            if (this.CallPanelStatus == CallPanelStatus.CallOut)
            {
                DrawImage(_imageMic, new Point(15, 83), graphics);
            }
            DrawImage(_imageLine1, new Point(12, 170), graphics);
            DrawImage(_imageStatusLine1, new Point(12, 172), graphics);
            DrawImage(_imageLine2, new Point(12, 194), graphics);
            DrawImage(_imageStatusLine2, new Point(12, 196), graphics);
            DrawImage(_imageLine3, new Point(12, 218), graphics);
            DrawImage(_imageStatusLine3, new Point(12, 220), graphics);
            DrawImage(_imageLine4, new Point(12, 242), graphics);
            DrawImage(_imageStatusLine4, new Point(12, 244), graphics);
            
            DrawImage(Resource.KeypadBtnBg, new Point(85, 84), graphics);
            DrawImage(_imageButton1, new Point(89, 87), graphics);
            DrawImage(_imageButton4, new Point(89, 120), graphics);
            DrawImage(_imageButton7, new Point(89, 153), graphics);
            DrawImage(_imageButtonXing, new Point(89, 186), graphics);

            DrawImage(_imageButton2, new Point(150, 87), graphics);
            DrawImage(_imageButton5, new Point(150, 120), graphics);
            DrawImage(_imageButton8, new Point(150, 153), graphics);
            DrawImage(_imageButton0, new Point(150, 186), graphics);

            DrawImage(_imageButton3, new Point(211, 87), graphics);
            DrawImage(_imageButton6, new Point(211, 120), graphics);
            DrawImage(_imageButton9, new Point(211, 153), graphics);
            DrawImage(_imageButtonJing, new Point(211, 186), graphics);


            //// 数字键盘
            graphics.DrawString("1", _myFont16, _myShadowBrush, 110.0f, 90.0f);
            graphics.DrawString("1", _myFont16, _myForeBrush, 110.0f, 91.0f);
            graphics.DrawString("4", _myFont16, _myShadowBrush, 110.0f, 123.0f);
            graphics.DrawString("4", _myFont16, _myForeBrush, 110.0f, 124.0f);
            graphics.DrawString("7", _myFont16, _myShadowBrush, 110.0f, 156.0f);
            graphics.DrawString("7", _myFont16, _myForeBrush, 110.0f, 157.0f);

            graphics.DrawString("2", _myFont16, _myShadowBrush, 172.0f, 90.0f);
            graphics.DrawString("2", _myFont16, _myForeBrush, 172.0f, 91.0f);
            graphics.DrawString("5", _myFont16, _myShadowBrush, 172.0f, 123.0f);
            graphics.DrawString("5", _myFont16, _myForeBrush, 172.0f, 124.0f);
            graphics.DrawString("8", _myFont16, _myShadowBrush, 172.0f, 156.0f);
            graphics.DrawString("8", _myFont16, _myForeBrush, 172.0f, 156.0f);

            graphics.DrawString("0", _myFont16, _myShadowBrush, 172.0f, 188.0f);
            graphics.DrawString("0", _myFont16, _myForeBrush, 172.0f, 189.0f);

            graphics.DrawString("3", _myFont16, _myShadowBrush, 232.0f, 90.0f);
            graphics.DrawString("3", _myFont16, _myForeBrush, 232.0f, 91.0f);
            graphics.DrawString("6", _myFont16, _myShadowBrush, 232.0f, 123.0f);
            graphics.DrawString("6", _myFont16, _myForeBrush, 232.0f, 124.0f);
            graphics.DrawString("9", _myFont16, _myShadowBrush, 232.0f, 156.0f);
            graphics.DrawString("9", _myFont16, _myForeBrush, 232.0f, 157.0f);

            graphics.DrawString("#", _myFont12, _myShadowBrush, 233.0f, 191.0f);
            graphics.DrawString("#", _myFont12, _myForeBrush, 233.0f, 192.0f);
            graphics.DrawString("*", _myFont20, _myShadowBrush, 110.0f, 191.0f);
            graphics.DrawString("*", _myFont20, _myForeBrush, 110.0f, 192.0f);

            DrawImage(_imageAnswer, new Point(89, 219), graphics);
            DrawImage(_imagePause, new Point(142, 219), graphics);
            DrawImage(_imageTransfer, new Point(180, 219), graphics);
            DrawImage(_imageIgnor, new Point(220, 219), graphics);

            DrawImage(Resource.inputbox, new Point(86, 34), graphics);
            DrawImage(_imageDel, new Point(247, 42), graphics);
            DrawImage(_imageKeypad, new Point(253, 63), graphics);

            if (string.IsNullOrEmpty(_phoneNum0))
            {
                graphics.DrawString(_phoneNum1, _myFont16, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")),
                    86.0f, 44.0f);
            }
            else
            {
                graphics.DrawString(_phoneNum0, _myFont15, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")),
                    86.0f, 34.0f);
                graphics.DrawString(_phoneNum1, _myFont15, new SolidBrush(ColorTranslator.FromHtml("#f1bd01")),
                    86.0f, 54.0f);
            }

            g.DrawImage(bmp, 0, 0);
            graphics.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// Every mouse move saves the position for WndProc, refreshes the close icon's hover look,
        /// and then gives the point to all three hit-test helpers.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point point = e.Location;
            // WndProc reads this saved point when a left click arrives, because it does not decode
            // the message's own coordinates.
            _mouseMove = point;
            base.OnMouseMove(e);

            if (_rectClose.Contains(point))
            {
                _imageClose = Resource.ClosePanel_on;
                this.Invalidate(_rectClose);
            }
            else
            {
                _imageClose = Resource.ClosePanel;
                this.Invalidate(_rectClose);
            }

            // All three helpers get every event. Each one resets the looks of its own buttons that
            // the pointer is not over.
            KeyPadNumber(point, MouseStatus.MouseMove);
            OperationPhone(point, MouseStatus.MouseMove);
            ShowPanelNumber(point, MouseStatus.MouseMove);

        }

        /// <summary>
        /// Mouse-down is handled only while the form holds mouse capture and only for the left
        /// button; other buttons change nothing.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Capture && e.Button == MouseButtons.Left)
            {
                Point point = e.Location;
                // base.OnMouseDown is called only for the title area outside the close box, so a
                // press on the close box or a key does not also reach the base class.
                if (_rectTitle.Contains(point) && !_rectClose.Contains(point))
                {
                    base.OnMouseDown(e);
                }

                if (_rectClose.Contains(point))
                {
                    _imageClose = Resource.ClosePanel_down;
                    this.Invalidate(_rectClose);
                }

                KeyPadNumber(point, MouseStatus.MouseDown);
                OperationPhone(point, MouseStatus.MouseDown);
                ShowPanelNumber(point, MouseStatus.MouseDown);
            }
        }

        /// <summary>
        /// Releasing over the close box disposes the form through DeleteMySelf, possibly sending a
        /// close report first. The three helpers are then still called with the same point.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point point = e.Location;

            if (_rectClose.Contains(point))
            {
                this.ShowInTaskbar = true;
                _imageClose = Resource.ClosePanel;
                this.Invalidate(_rectClose);
                DeleteMySelf(true);
            }

            KeyPadNumber(point, MouseStatus.MouseUp);
            OperationPhone(point, MouseStatus.MouseUp);
            ShowPanelNumber(point, MouseStatus.MouseUp);
        }

        #region 按键处理，移动
        /// <summary>
        /// All twelve key images are reset first, so at most one key is highlighted. Then the first
        /// rectangle that holds the point gets the hover or pressed image. Only MouseDown adds a
        /// character, so a key press adds one character at press time, not at release.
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
            // This area (85..274 by 84..263) covers the whole keypad and the action row, so the
            // reset images are repainted even when the pointer has left every key.
            this.Invalidate(new Rectangle(85, 84, 189, 179));
            if (_rectBtn0.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton0 = Resource.btn_No_on;
                        break;
                    // The pressed image is shown and the digit is added in the same event.
                    // PutInKeypad ignores the digit unless the panel is in CallNormal.
                    case MouseStatus.MouseDown:
                        _imageButton0 = Resource.btn_No_down;
                        PutInKeypad(0);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton0 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn0);
            }
            else if (_rectBtn1.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton1 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton1 = Resource.btn_No_down;
                        PutInKeypad(1);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton1 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn1);
            }
            else if (_rectBtn2.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton2 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton2 = Resource.btn_No_down;
                        PutInKeypad(2);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton2 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn2);
            }
            else if (_rectBtn3.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton3 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton3 = Resource.btn_No_down;
                        PutInKeypad(3);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton3 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn3);
            }
            else if (_rectBtn4.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton4 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton4 = Resource.btn_No_down;
                        PutInKeypad(4);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton4 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn4);
            }
            else if (_rectBtn5.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton5 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton5 = Resource.btn_No_down;
                        PutInKeypad(5);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton5 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn5);
            }
            else if (_rectBtn6.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton6 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton6 = Resource.btn_No_down;
                        PutInKeypad(6);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton6 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn6);
            }
            else if (_rectBtn7.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton7 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton7 = Resource.btn_No_down;
                        PutInKeypad(7);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton7 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn7);
            }
            else if (_rectBtn8.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton8 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton8 = Resource.btn_No_down;
                        PutInKeypad(8);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton8 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn8);
            }
            else if (_rectBtn9.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButton9 = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButton9 = Resource.btn_No_down;
                        PutInKeypad(9);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButton9 = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtn9);
            }
            else if (_rectBtnXing.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButtonXing = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButtonXing = Resource.btn_No_down;
                        // The '*' key sends code 10 and the '#' key sends 11; PutInKeypad turns
                        // these codes into the characters.
                        PutInKeypad(10);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButtonXing = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtnXing);
            }
            else if (_rectBtnJing.Contains(p))
            {
                switch (mouseStatus)
                {
                    case MouseStatus.MouseMove:
                        _imageButtonJing = Resource.btn_No_on;
                        break;
                    case MouseStatus.MouseDown:
                        _imageButtonJing = Resource.btn_No_down;
                        PutInKeypad(11);
                        break;
                    case MouseStatus.MouseUp:
                        _imageButtonJing = Resource.btn_No;
                        break;
                }
                this.Invalidate(_rectBtnJing);
            }
        }

        /// <summary>
        /// Handles the answer, pause, transfer and ignore buttons. Actions fire on MouseUp, and
        /// each has its own condition. When the pointer is over none of them, all four images are
        /// reset.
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
                        // In CallNormal the answer button dials the typed number. PhoneAnswer
                        // switches to CallOut before the next check, so one click cannot both dial
                        // and answer.
                        if (this.CallPanelStatus == CallPanelStatus.CallNormal)
                        {
                            _imageAnswer = Resource.answer;

                            PhoneAnswer();
                        }
                        // Answering an incoming call needs both CallIn and _IsPhoneCallIn, which
                        // are set by SetSipCallRequest or by SetCallStatusParam. The ring is
                        // stopped before the response is sent.
                        if (this.CallPanelStatus == CallPanelStatus.CallIn && _IsPhoneCallIn)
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
                        // Sends "SIP Call PTT Up" on every release over the pause button, whatever
                        // the panel state. PhonePause sends nothing when there is no call record.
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

                        // Transfer opens only while the phone is connected and no transfer has
                        // been acknowledged yet. A successful acknowledgement in
                        // OnSipCallRequestAck blocks further transfers until a call-status report
                        // or a cancel response clears the flag.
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
                        // _IsPhoneIngor is true in CallIn and CallOut and false in CallNormal, so
                        // ignore sends a cancel only while a call is in progress.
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
                // When the pointer is over none of the four buttons, their images return to normal
                // and the row (85..272 by 218..261) is repainted.
                _imageAnswer = Resource.answer;
                _imageIgnor = Resource.ignor;
                _imagePause = Resource.pause;
                _imageTransfer = Resource.transfer;
                this.Invalidate(new Rectangle(85, 218, 187, 43));
            }
        }

        /// <summary>
        /// The delete icon removes the last typed character on release. The keypad icon only
        /// changes its looks.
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

                        // DeleteKeypad itself checks for CallNormal and a non-empty number, so a
                        // release here during a call changes nothing.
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
                // Outside both icons, their images reset and the upper part of the keypad area is
                // repainted.
                this.Invalidate(new Rectangle(85, 84, 189, 45));
            }
        }
        #endregion

        #region 数字处理
        /// <summary>
        /// 输入数字
        /// </summary>
        /// <param name="key"></param>
        private void PutInKeypad(int key)
        {
            // Digits are accepted only in CallNormal, so the number shown during a call cannot be
            // edited from the keypad.
            if (this.CallPanelStatus != CallPanelStatus.CallNormal)
            {
                return;
            }
            // Input stops at 24 characters, which is two display lines of 12. Numbers set from
            // call reports bypass this cap.
            if (_phoneNum.Length == 24)
            {
                return;
            }

            string str = string.Empty;
            if (key == 10)
            {
                str = "*";
            }
            else if (key == 11)
            {
                str = "#";
            }
            else
            {
                str = key.ToString();
            }
            // _phoneNum stays unpadded and is what SendCallResquest sends as ReceiverID. Padding
            // is added only to the display copies.
            _phoneNum = _phoneNum + str;
            SplitPhoneNumber();
        }

        /// <summary>
        /// 删除数字
        /// </summary>
        private void DeleteKeypad()
        {
            // Removes one trailing character; on an empty number or outside CallNormal nothing
            // happens.
            if (_phoneNum.Length > 0 && this.CallPanelStatus == CallPanelStatus.CallNormal)
            {
                _phoneNum = _phoneNum.Substring(0, _phoneNum.Length - 1);
                SplitPhoneNumber();
            }            
        }

        /// <summary>
        /// 切割字符串
        /// </summary>
        private void SplitPhoneNumber()
        {
            // Splits _phoneNum into display lines, right-aligned to 12 characters. The last 12
            // characters always go to the lower line. For "123456789012345" (15 chars),
            // phoneLength0 = 3, so the upper line is "123" padded with 9 leading spaces and the
            // lower line is "456789012345". Anything over 24 characters makes the upper line
            // longer than 12.
            if (_phoneNum.Length > 12)
            {
                // 截取所有的字符串
                int phoneLength = _phoneNum.Length;
                // 获取前11位的的长度
                int phoneLength0 = phoneLength - 12;

                _phoneNum0 = _phoneNum.Substring(0, phoneLength0);
                _phoneNum1 = _phoneNum.Substring(phoneLength0);
                while (_phoneNum0.Length < 12)
                {
                    _phoneNum0 = _phoneNum0.Insert(0, " ");
                }
            }
            else
            {
                _phoneNum0 = string.Empty;
                _phoneNum1 = _phoneNum;
                // A short number is left-padded to 12 characters; "12345" becomes 7 spaces
                // followed by "12345", so the digits line up at the right end.
                while (_phoneNum1.Length < 12)
                {
                    _phoneNum1 = _phoneNum1.Insert(0, " ");
                }
            }
            // Only the input box is repainted; the display strings are drawn by DrawCallBackImage.
            this.Invalidate(_rectInPut);
        }

        #endregion

        #region 按键处理
        /// <summary>
        /// 拨打电话
        /// </summary>
        private void PhoneAnswer()
        {
            try
            {
                // An empty number is ignored, so pressing answer with nothing typed neither
                // changes state nor sends a request.
                if (_phoneNum.Length == 0)
                {
                    return;
                }

                // The state changes to CallOut before the request is sent, so the panel shows the
                // outgoing look even if sending throws and is only logged.
                this.CallPanelStatus = CallPanelStatus.CallOut;

                // 广播呼叫请求
                SendCallResquest();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhoneAnswer", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 发送呼叫请求
        /// </summary>
        private void SendCallResquest()
        {
            try
            {
                SendCallRequestBusinessData pBusinessData = new SendCallRequestBusinessData();
                // The command GUID is reused if already set and created from GlobalCommandName
                // otherwise. The VOIP send resource requested next is keyed by it and is later
                // released under the same GUID.
                if (string.IsNullOrEmpty(CmdGUID))
                {
                    CmdGUID = GlobalCommandName.GUID;
                }

                // 申请veip接收资源
                int i32Port = VOIPClientLib.VOIP_GetSendResource(CmdGUID, 0, 0, 0);

                // The port returned by VOIP_GetSendResource just above becomes SrcRTPPort in the
                // request.
                pBusinessData.SetCommandGUID(CmdGUID);
                pBusinessData.SetCommandName("Send Call Request");

                // Read from the previous call record before it is replaced below. If the last
                // recorded status was 2, HangTimeFlag is sent as "1"; otherwise it is "0".
                string hangTimeFlag = "0";
                if (_pCallRecordReport != null)
                {
                    if (_pCallRecordReport.CallStatus == 2)
                    {
                        hangTimeFlag = "1";
                    }
                }

                CallStatusParam callRecordReport = new CallStatusParam();
                callRecordReport.SessionID = SessionID;
                callRecordReport.CallType = CallType.Private;
                callRecordReport.CallKind = CallKind.SIPCall;
                // MasterGUID carries the SIP line ID derived from _sipCallGuid, so the request
                // goes out on this panel's line.
                callRecordReport.MasterGUID = GlobalDispatch.GetInstance.GetSipLineID(_sipCallGuid);
                callRecordReport.SendID = AppConfig.GetInstance.UserName;
                callRecordReport.SendAlias = AppConfig.GetInstance.DisplayName;
                callRecordReport.HangTimeFlag = hangTimeFlag;
                callRecordReport.ReceiverID = _phoneNum;
                callRecordReport.SrcIpAddress = 0;
                // In C#'s default unchecked context an int outside 0..65535 wraps when cast to
                // ushort; for example, -1 becomes 65535.
                callRecordReport.SrcRTPPort = (ushort)i32Port;
                callRecordReport.CodecType = 0;
                callRecordReport.EncryptType = 0;
                pBusinessData.CallStatusParam = callRecordReport;

                // The request goes out before the caller picture is resolved, so a picture failure
                // that throws is logged after the request has been sent.
                _pBusinessCenter.SendBusinessData(pBusinessData, 0);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG,
                    string.Format("Send Call Request---CallType:{0};  ReceiverID:{1};   SrvIP:{2};   SrvPort:{3}"
                    , "", _phoneNum, AppConfig.GetInstance.ServerIP, AppConfig.GetInstance.ServerRTPPort.ToString()));

                // 获取图片
                string strPicUrl = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();
                // GetPicturePath takes strPicUrl by ref and may rewrite it into a file path. If a
                // local file is found it is loaded; otherwise a download is requested and the
                // default picture is shown meanwhile.
                bool bHasPic = GlobalDispatch.GetInstance.GetPicturePath(ref strPicUrl);
                if (bHasPic)
                {
                    _imagePeople = Image.FromFile(strPicUrl);
                }
                else
                {
                    // The GUID is fetched again because the ref call above may have changed
                    // strPicUrl, and the download request needs the original GUID.
                    strPicUrl = BasicDataContainer.EquipmentList.GetIntance.GetUserPictureGuid();

                    BasicDataContainer.PictureBusinessData pictureData = new BasicDataContainer.PictureBusinessData();
                    pictureData.SetEquipmentGUID(strPicUrl);
                    pictureData.SetCommandName("Download Picture Request");
                    pictureData.SetCommandGUID(GlobalCommandName.GUID);
                    _pBusinessCenter.SendBusinessData(pictureData, 0);
                    _imagePeople = Resource.DefautImage;
                }
                this.Invalidate(_rectPeople);

                // 记录下来，再次挂机时使用
                callRecordReport.CallStatus = 2;
                // The request is kept as the current call record with status 2. DeleteMySelf
                // checks that status to decide whether to send a close report, and PhonePause and
                // PhoneTransfer read its cmdGUID and MasterGUID.
                callRecordReport.cmdGUID = CmdGUID;
                _pCallRecordReport = callRecordReport;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResquest", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 按住PTT发送对讲信息给电话机
        /// </summary>
        private void PhonePause()
        {
            try
            {
                // Sends nothing without a call record. The message uses the record's cmdGUID and
                // sets its channel from the record's MasterGUID.
                if (_pCallRecordReport != null)
                {
                    SIPCallPTTUpBusiness sipCallPTTUpBusiness = new SIPCallPTTUpBusiness();
                    sipCallPTTUpBusiness.SetCommandGUID(_pCallRecordReport.cmdGUID);
                    sipCallPTTUpBusiness.SetCommandName("SIP Call PTT Up");
                    sipCallPTTUpBusiness.ChannelID = _pCallRecordReport.MasterGUID;
                    _pBusinessCenter.SendBusinessData(sipCallPTTUpBusiness, 0);
                }

            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhonePause", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 转接电话
        /// </summary>
        private void PhoneTransfer()
        {
            try
            {
                // Opens a modal transfer dialog. Only DialogResult.OK with an existing call record
                // sends the request; a cancelled dialog changes nothing.
                FrmSipTransfer frmSipTransfer = new FrmSipTransfer();
                if (frmSipTransfer.ShowDialog(this) == DialogResult.OK)
                {
                    if (_pCallRecordReport != null)
                    {
                        // 记录转接操作
                        _IsPhoneTransfer = true;

                        // _IsPhoneTransfer is set before the request is sent and is cleared again
                        // by the next CallStatusReport. The request's channel is the current line,
                        // and its CallStatusParam describes the target picked in the dialog.
                        SIPCallConverRequestBusiness pBusinessData = new SIPCallConverRequestBusiness();
                        if (string.IsNullOrEmpty(CmdGUID))
                        {
                            CmdGUID = _pCallRecordReport.cmdGUID;
                        }
                        pBusinessData.SetCommandGUID(CmdGUID);
                        pBusinessData.SetCommandName("SIP Call Convert Request");
                        pBusinessData.ChannelID = _pCallRecordReport.MasterGUID;

                        CallStatusParam callRecordReport = new CallStatusParam();
                        // Only MasterGUID, CallType, ReceiverID and empty sender fields are filled
                        // in the target description; the other CallStatusParam fields keep their
                        // defaults.
                        callRecordReport.MasterGUID = frmSipTransfer.MasterGuid;
                        CallType callType = frmSipTransfer.TranferCallType;
                        callRecordReport.CallType = callType;
                        callRecordReport.ReceiverID = frmSipTransfer.TranferObjectID.ToString();
                        callRecordReport.SendID = "";
                        callRecordReport.SendAlias = "";
                        pBusinessData.CallStatusParam = callRecordReport;
                        _pBusinessCenter.SendBusinessData(pBusinessData, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "PhoneTransfer", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 结束传唤
        /// </summary>
        private void PhoneIgnor()
        {
            // Ignore and hang-up share the same cancel path.
            SendCancelRequest();
        }

        /// <summary>
        /// 停止sip呼叫
        /// </summary>
        private void SendCancelRequest()
        {
            try
            {
                Console.WriteLine("呼叫取消");
                CancelCallRequestBusinessData pBusinessData = new CancelCallRequestBusinessData();
                // CmdGUID falls back to the call record's GUID. If both are empty, the cancel and
                // the resource release use that empty value.
                if (string.IsNullOrEmpty(CmdGUID))
                {
                    if (_pCallRecordReport != null)
                    {
                        CmdGUID = _pCallRecordReport.cmdGUID;
                    }                    
                }
                // After sending the cancel with the current SessionID, the local VOIP send
                // resource for the same GUID is released. The panel state is not changed here and
                // is left to later status reports.
                pBusinessData.SetCommandGUID(CmdGUID);
                pBusinessData.SetCommandName("Cancel Call Request");
                pBusinessData.SessionID = SessionID;
                _pBusinessCenter.SendBusinessData(pBusinessData, 0);

                // 释放本地接接收资源
                VOIPClientLib.VOIP_ReleaseSendResource(CmdGUID);

                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG, string.Format("Cancel Call Request"));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCancelRequest", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region ICallSession成员
        /// <summary>
        /// 呼叫窗体状态
        /// </summary>
        public CallPanelStatus CallPanelStatus
        {
            get
            {
                return _callPanelStatus;
            }
            set
            {
                // The field is stored before ChangeCallPanelStatus runs, so code that reads
                // CallPanelStatus during the switch sees the new value. Assigning the same value
                // again still resets images and repaints.
                _callPanelStatus = value;
                ChangeCallPanelStatus(value);
            }
        }

        /// <summary>
        /// Set from incoming requests and status reports, and reset to 0 when a call ends or is
        /// rejected. SendCancelRequest sends it as the session to cancel.
        /// </summary>
        private uint SessionID { get; set; }

        /// <summary>
        /// 切换呼叫窗体状态
        /// </summary>
        /// <param name="panelStatus"></param>
        private void ChangeCallPanelStatus(CallPanelStatus panelStatus)
        {
            try
            {
                switch (panelStatus)
                {
                    // CallIn and CallOut each swap the label and background and enable ignore
                    // (_IsPhoneIngor true). CallOut also resets the microphone image.
                    case CallPanelStatus.CallIn:
                        _imageCallLabel = Resource.SIPLable_callin;
                        _imageBack = Resource.SIPPanelBg_callin;

                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = true;
                        _imageIgnor = Resource.ignor;
                        break;
                    case CallPanelStatus.CallOut:
                        _imageCallLabel = Resource.SIPLable_callout;
                        _imageBack = Resource.SIPPanelBg_callout;
                        _imageMic = Resource.Mic_callout;

                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = true;
                        _imageIgnor = Resource.ignor;
                        break;
                    // Returning to CallNormal disables ignore and resets every action image. It
                    // also puts the sound button back into its idle look, keeping the mute state.
                    // Values with no case only get the repaint below.
                    case CallPanelStatus.CallNormal:
                        _imageCallLabel = Resource.SIPLable_normal;
                        _imageBack = Resource.SIPPanelBg_normal;

                        _imageAnswer = Resource.answer;
                        _IsPhoneIngor = false;
                        _imageIgnor = Resource.ignor;
                        _imageTransfer = Resource.transfer;
                        _imagePause = Resource.pause;

                        // The sound button's look follows _bSoundMute here, so a mute chosen
                        // during a call stays visible after it ends.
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
                // Repaints the whole form because the background and label images change.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeCallPanelStatus", 0, ex.Message + ex.StackTrace);
            }
            
        }

        public string EquipmentGUID
        {
            // Returns the GUID given to SetSendCallObject; it stays empty until that method is
            // called.
            get { return _sipCallGuid; }
        }

        /// <summary>
        /// Shared command GUID for the current call. It is set from incoming requests and reports,
        /// filled lazily before sends, and cleared when a call ends.
        /// </summary>
        public string CmdGUID { set; get; }

        /// <summary>
        /// 发送呼叫请求
        /// </summary>
        /// <param name="callSendRequest"></param>
        /// <returns></returns>
        public bool OnSendCallRequest(ICallStatusParam callSendRequest)
        {
            // 记录下来，再次挂机时使用
            _pCallRecordReport = callSendRequest;
            // Stores the incoming request's port, session and command GUID and switches to CallIn.
            // It starts no ring and no audio, and it always returns true.
            _SrcRTPPort = callSendRequest.SrcRTPPort;
            this.CallPanelStatus = CallPanelStatus.CallIn;

            SessionID = callSendRequest.SessionID;
            CmdGUID = callSendRequest.cmdGUID;

            return true;
        }

        /// <summary>
        /// 发送呼叫应答
        /// </summary>
        /// <param name="result"></param>
        /// <param name="sessinID"></param>
        /// <param name="rtpPort">接收端收端口号</param>
        /// <param name="rtpIP">接收端IP</param>
        public void SendCallResponse(string cmdGUID, int result, uint sessinID, ushort rtpPort, uint rtpIP)
        {
            try
            {

                // A result of 0 means the call was set up: the flags enable ignore and mark the
                // call connected. Audio is bound only when not muted; a later unmute binds it
                // through the sound-button handler using _SrcRTPPort.
                if (result == 0)
                {
                    _SrcRTPPort = rtpPort;
                    _isPhoneConnected = true;
                    _IsPhoneIngor = true;
                    _IsPhoneTransfer = true;

                    result = 0;//通话建立

                    // 开启声音设备
                    // 绑定音频设备
                    if(_bSoundMute == false)
                    {
                        // Audio is bound under CmdGUID, not the cmdGUID argument, at the server IP
                        // and the rtpPort given here. The chosen sound card and SoundChannel (1
                        // left, 2 right) decide where it plays. Failure is only logged with the
                        // library's error code and text.
                        bool bSucceed = VOIPClientLib.VOIP_AddAcceptAddress(CmdGUID, rtpPort,
                                    GlobalDispatch.GetInstance.GetServerIP(),
                                    AppConfig.GetInstance.SoundCardID,
                                    SoundChannel,
                                    0, 0, 0);

                        if (bSucceed)
                        {
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG, "VOIP_AddAcceptAddress  is successfully");
                        }
                        else
                        {
                            int error = VOIPClientLib.VOIP_GetLastError();
                            string str = VOIPClientLib.VOIP_GetErrorString(error);
                            _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", error, str));
                        }
                    }

                }
                else
                {
                    // 释放接收资源
                    VOIPClientLib.VOIP_ReleaseSendResource(cmdGUID);

                    // On a non-zero result, the send resource for the argument's GUID is released,
                    // session and command GUID are cleared, and the panel returns to CallNormal
                    // with the default picture.
                    SessionID = 0;
                    CmdGUID = string.Empty;

                    this.CallPanelStatus = CallPanelStatus.CallNormal;
                    _imagePeople = _defautImage;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 发送取消呼叫请求
        /// </summary>
        public void OnCancelCallRequest()
        {
             
        }

        /// <summary>
        /// 取消呼叫应答
        /// </summary>
        /// <param name="result"></param>
        public void CancelCallResponse(int result, uint sessionID, string lpGuid)
        {
            try
            {
                // A result of 0 clears the transfer-success flag. Any other result turns ignore
                // back on, so the user can try to cancel again.
                switch (result)
                {
                    case 0:
                        _IsTransferSuccess = false; 
                        break;
                    default:
                        _IsPhoneIngor = true;

                        // The repaint runs through Invoke, which runs it on the thread that owns
                        // the form's handle.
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
        /// 接收呼叫状态
        /// </summary>
        /// <param name="callRecordReport"></param>
        public void CallStatusReport(ICallStatusParam callRecordReport)
        {
            try
            {
                // 过滤修改上报状态时发过来的电话号码
                _IsPhoneTransfer = false;
                // Every report replaces the command GUID and the call record, and clears
                // _IsPhoneTransfer. The status code then picks the new panel state.
                CmdGUID = callRecordReport.cmdGUID;

                _pCallRecordReport = callRecordReport;
                switch (callRecordReport.CallStatus)
                {
                    // Status 0 (hang-up) clears the session and the call flags, returns to
                    // CallNormal with the default picture and a free line indicator, and stops any
                    // ring.
                    case 0://电话挂断
                        _IsPhoneCallIn = false;
                        SessionID = 0;
                        CmdGUID = string.Empty;
                        this.CallPanelStatus = CallPanelStatus.CallNormal;
                        _imagePeople = _defautImage;
                        _isPhoneConnected = false;
                        _imageStatusLine1 = Resource.signal_free;
                        _IsTransferSuccess = false;
                        // 电话停止铃声
                        StopPhoneRing();
                        break;
                    case 1://电话转接
                        _IsPhoneCallIn = false;
                        _IsTransferSuccess = false;
                        SessionID = 0;
                        CmdGUID = string.Empty;
                        this.CallPanelStatus = CallPanelStatus.CallNormal;
                        _imagePeople = _defautImage;
                        _isPhoneConnected = false;
                        _imageStatusLine1 = Resource.signal_transfer;
                        // 电话停止铃声
                        StopPhoneRing();
                        break;
                    // Status 2 marks the call connected. The call's direction is taken from
                    // CallType.
                    case 2://电话呼叫中
                        _isPhoneConnected = true;
                        //  如果是电话机呼叫调度台
                        if (callRecordReport.CallType == CallType.Sip)
                        {

                            // A Sip-type call counts as incoming, so the caller's number comes
                            // from SendID. Any other type counts as outgoing, and the number comes
                            // from ReceiverID.
                            this.CallPanelStatus = CallPanelStatus.CallIn;
                            _imageStatusLine1 = Resource.signal_callin;
                            _phoneNum = callRecordReport.SendID;
                            SplitPhoneNumber();
                            Console.WriteLine("电话号码：" + callRecordReport.SendID);
                        }
                        else
                        {
                            this.CallPanelStatus = CallPanelStatus.CallOut;
                            _imageStatusLine1 = Resource.signal_callout;

                            _phoneNum = callRecordReport.ReceiverID;
                            SplitPhoneNumber();

                            Console.WriteLine("电话号码：" + callRecordReport.ReceiverID);
                        }
                        break;
                    // Any other status only clears the flags; panel state, session and images stay
                    // as they were.
                    default:
                        _isPhoneConnected = false;
                        _IsPhoneTransfer = false;
                        _IsPhoneCallIn = false;
                        _IsTransferSuccess = false;
                        break;
                }
                // Repaints after every report, including unknown statuses.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallStatusReport", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 监听状态改变
        /// </summary>
        /// <param name="callRecordMonitor"></param>
        public void CallStatusMonitor(ICallStatusParam callRecordMonitor)
        {
            try
            {
                // Stores the monitor record with its source IP and port, which SendCloseCallPanel
                // later writes back into the record.
                _pCallRecordReport = callRecordMonitor;
                _SrcIpAddress = callRecordMonitor.SrcIpAddress;
                _SrcRTPPort = callRecordMonitor.SrcRTPPort;
                // Monitor status 0 shows the panel as CallIn and 1 as CallOut. Statuses 2 and 3
                // change only the stored record and cause a repaint.
                switch (callRecordMonitor.CallStatus)
                {
                    case 0://电话监听中
                        this.CallPanelStatus = CallPanelStatus.CallIn;
                        _imageStatusLine1 = Resource.signal_callin;
                        break;
                    case 1://调度台监听中
                        this.CallPanelStatus = CallPanelStatus.CallOut;
                        _imageStatusLine1 = Resource.signal_callout;
                        break;
                    case 2://电话强插监听中
                        break;
                    case 3://调度台强插监听中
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
        /// 切换电台接收信道
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <param name="zoneID"></param>
        /// <param name="channel"></param>
        /// <param name="result"></param>
        /// <param name="masterMode"></param>
        /// <param name="isACK"></param>
        public void OnSwitchChannel(string masterGuid, int zoneID, int channel, int result, BasicDataContainer.MasterType masterMode, bool isACK)
        {

        }

        //更新主机接收信道信息
        public void UpdateRadioInfo(string radioGuid, bool bDelete)
        {

        }

        /// <summary>
        /// 更新主机信息
        /// </summary>
        /// <param name="equipmentGuid"></param>
        public void UpdateMasterInfo(string equipmentGuid)
        {
        }

        /// <summary>
        /// Only the GUID is used; callType and IsCall are ignored. The GUID feeds EquipmentGUID,
        /// the line ID for outgoing calls, and ChangeLanguage.
        /// </summary>
        public void SetSendCallObject(CallType callType, string sipCallGuid, bool IsCall)
        {
            try
            {
                // 设置电话号码
                _sipCallGuid = sipCallGuid;
            }
            catch
            { }
        }

        /// <summary>
        /// 转接讲求应答
        /// </summary>
        /// <param name="isPTTUp"></param>
        /// <param name="result"></param>
        public void OnSipCallRequestAck(bool isPTTUp, string result)
        {
            try
            {
                // A result starting with "00" marks a transfer as successful and any other result
                // marks it failed. Both apply only to transfer acks (isPTTUp false); PTT-up acks
                // leave the flag as it is. A null result throws, and the exception is logged.
                if (result.StartsWith("00"))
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
        /// 删除自己
        /// </summary>
        /// <param name="bCreate"></param>
        public void DeleteMySelf(bool bCreate)
        {
            try
            {
                // The whole teardown runs through Invoke on the form's thread.
                this.Invoke(new Action(() =>
                {
                    // The FormClosed handler, which calls this method, is removed first, so a
                    // later close of this form cannot call back into it. The panel is then taken
                    // off the pop-up list and any ring is stopped.
                    this.FormClosed -= FrmSipCallPanel_FormClosed;
                    PopUpCallPanelList.GetIntance.RemovePopUpCallPanel(EquipmentGUID);

                    //如果还留有声音，则停止播放
                    StopPhoneRing();

                    // 直接关闭信令
                    if (bCreate)
                    {
                        if (_pCallRecordReport != null)
                        {
                            // With bCreate, a close report is sent only for record statuses 2, 1
                            // and 5, or for status 0 while the panel is in CallIn; other statuses
                            // dispose silently.
                            if (_pCallRecordReport.CallStatus == 2 || _pCallRecordReport.CallStatus == 1 || _pCallRecordReport.CallStatus == 5 || (_pCallRecordReport.CallStatus == 0 && this.CallPanelStatus == CallPanelStatus.CallIn))
                            {
                                // 发送消息，窗体关闭
                                SendCloseCallPanel();
                            }
                        }
                    }
                    // The form is disposed inside the same Invoke, after the report, so the report
                    // still sees the live session.
                    this.Dispose();
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeleteMySelf", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the current connection, ignore and transfer flags and the RTP address into the
        /// call record, so whoever handles the close event gets the latest state.
        /// </summary>
        private void SendCloseCallPanel()
        {
            if (_pCallRecordReport != null)
            {
                // Skipped when there is no record; the event is still built and sent with a null
                // CallStatusParam.
                _pCallRecordReport.isPhoneConnected = _isPhoneConnected;
                _pCallRecordReport.IsPhoneIngor = _IsPhoneIngor;
                _pCallRecordReport.IsPhoneTransfer = _IsPhoneTransfer;
                _pCallRecordReport.IsTransferSuccess = _IsTransferSuccess;

                _pCallRecordReport.SrcRTPPort = _SrcRTPPort;
                _pCallRecordReport.SrcIpAddress = _SrcIpAddress;
            }

            // Every close event gets a fresh command GUID. The event carries the line GUID, the
            // panel type, the record and this session object.
            CloseCallPanelData pData = new CloseCallPanelData();
            pData.SetCommandGUID(GlobalCommandName.GUID);
            pData.SetCommandName("CallPanelCloseEvent");

            pData.masterGuid = this.EquipmentGUID;
            pData.PanelType = CallPanelType.PhonePanel;
            pData.CallStatusParam = _pCallRecordReport;
            pData.callSession = this;

            // Passed to ProcessBusinessData, whereas the signalling messages elsewhere in the
            // panel go through SendBusinessData.
            _pBusinessCenter.ProcessBusinessData(pData);
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the record is stored and then handled either as an
        /// incoming ring, a monitor update or a status report. The method returns false on every
        /// path.
        /// </summary>
        public bool SetCallStatusParam(ICallStatusParam pCallStatusParam)
        {
            try
            {
                if (pCallStatusParam != null)
                {
                    _pCallRecordReport = pCallStatusParam;
                    // The RTP port and IP are copied only while _SrcRTPPort is still 0, so an
                    // address already learned from a response or an incoming request is kept.
                    if (_SrcRTPPort == 0)
                    {
                        _SrcRTPPort = pCallStatusParam.SrcRTPPort;
                        _SrcIpAddress = pCallStatusParam.SrcIpAddress;
                    }

                    _IsPhoneCallIn = pCallStatusParam.IsPhoneCallIn;

                    // An incoming call shows the caller's number and starts the ring on the form's
                    // thread. The panel state is not changed here.
                    if (_IsPhoneCallIn)
                    {
                        _phoneNum = pCallStatusParam.SendID;
                        SplitPhoneNumber();

                        this.Invoke(new Action(() =>
                        {
                            PlayPhoneRing();
                        }));
                    }
                    else
                    {
                        // For other records the IsCallMonitor flag picks the path:
                        // CallStatusMonitor for monitoring, CallStatusReport for normal status.
                        bool isCallMonitor = _pCallRecordReport.IsCallMonitor;
                        if (isCallMonitor)
                        {
                            CallStatusMonitor(pCallStatusParam);
                        }
                        else
                        {
                            CallStatusReport(pCallStatusParam);
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetCallStatusParam", 0, ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Copies the panel's current call flags into the record before returning it, so readers
        /// see up-to-date state. Returns null when no call has been recorded.
        /// </summary>
        public ICallStatusParam GetCallStatusParam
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

        public void OnCallInfoUpdate(CallInfo callInfo)
        {
        }
        #endregion

        #region ImiNiCallSession成员

        /// <summary>
        /// Starts as RightSound, so SoundChannel is 2 until the sound button or the SoundDirection
        /// setter changes it.
        /// </summary>
        private SoundDirection _soundDirection = SoundDirection.RightSound;

        /// <summary>
        /// The new direction is always stored. Live audio is re-routed only if the panel is not in
        /// CallNot, a call record exists and sound is not muted; otherwise it takes effect the next
        /// time audio is bound.
        /// </summary>
        private void _ucSoundButton_OnChangeSoundDirection(SoundDirection soundDirection)
        {
            try
            {
                _soundDirection = soundDirection;

                if (this.CallPanelStatus != CallPanelStatus.CallNot)
                {
                    if (_pCallRecordReport != null)
                    {
                        if (!_bSoundMute)
                        {
                            // LeftSound maps to channel 1 and any other direction to 2, the same
                            // mapping SoundChannel uses.
                            int direction = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                            VOIPClientLib.VOIP_ModifyAcceptVocChannel(_pCallRecordReport.cmdGUID, direction);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG,
                    "ChangeSoundDirection is Fail Reason:" + ex.Message);
            }
        }
        
        /// <summary>
        /// Muting removes the VOIP receive address for the current call. Unmuting adds it again
        /// with the stored _SrcRTPPort and the current direction. Without a call record only the
        /// flag changes.
        /// </summary>
        private void _ucSoundButton_OnChangeSoundStatus(bool bMute)
        {
            try
            {
                _bSoundMute = bMute;
                if (this.CallPanelStatus != CallPanelStatus.CallNot)
                {
                    if (_pCallRecordReport != null)
                    {
                        // Uses the record's cmdGUID, not CmdGUID, because CmdGUID may already have
                        // been cleared while the record is still held.
                        if (bMute)
                        {
                            VOIPClientLib.VOIP_DeleteAcceptAddress(_pCallRecordReport.cmdGUID);
                        }
                        else
                        {
                            int direction = _soundDirection == SoundDirection.LeftSound ? 1 : 2;
                            VOIPClientLib.VOIP_AddAcceptAddress(_pCallRecordReport.cmdGUID, _SrcRTPPort,
                                GlobalDispatch.GetInstance.GetServerIP(),
                                AppConfig.GetInstance.SoundCardID,
                                direction,
                                0, 0, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG, 
                    "ChangeSoundStatus is Fail Reason:"+ ex.Message );
            }
        }

        /// <summary>
        /// The setter stores the direction and updates the sound button's look on the form's
        /// thread. It does not call VOIP_ModifyAcceptVocChannel itself.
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
        /// Turns the direction into the channel number VOIPClientLib expects: 1 for LeftSound and 2
        /// for anything else.
        /// </summary>
        public int SoundChannel
        {
            get {
                if (_soundDirection == SoundDirection.LeftSound)
                {
                    return 1;
                }
                return 2;
            }
        }

        /// <summary>
        /// 是否静音
        /// </summary>
        public bool IsMute
        {
            get
            {
                return _bSoundMute;
            }
            // The flag is set and then the mute handler runs on the calling thread to add or
            // remove the VOIP receive address. The sound button's look is updated afterwards
            // through Invoke.
            set
            {
                _bSoundMute = value;
                // Calling the handler directly applies the same audio change as a click on the
                // sound button.
                _ucSoundButton_OnChangeSoundStatus(value);
                this.Invoke(new Action(() =>
                {
                    if (_ucSoundButton != null)
                    {
                        SoundStatus sds = _bSoundMute ? SoundStatus.MuteNotSound : SoundStatus.NotSound;
                        _ucSoundButton.SoundStatus = sds;
                    }
                }));
            }
        }

        /// <summary>
        /// Re-reads the two PTT options and rebuilds the ring buffer. If the configured card or
        /// Ring.wav is no longer found, InitPlayDevices leaves the previous buffer in place.
        /// </summary>
        public void OnSettingFileEdit()
        {
            // 按键发送
            this._isPressTrigger = AppConfig.GetInstance.IsPressTrigger;
            // 使用外部PTT
            this._isUserExterPTT = AppConfig.GetInstance.IsUseExterPPT;

            // InitPlayDevices binds DirectSound to this window, so it runs through Invoke on the
            // form's thread.
            this.Invoke(new Action(() =>
            {
                // 初始化播放组件
                InitPlayDevices();
            }));
        }

        /// <summary>
        /// 按键键盘事件
        /// </summary>
        /// <param name="bKeyDown"></param>
        /// <param name="keyData"></param>
        public void SetPressKeyBoard(bool bKeyDown,string keyData)
        {
        }

        /// <summary>
        /// 设置是否按下外部手咪
        /// </summary>
        /// <param name="bDown"></param>
        public void SetUserExterPTT(bool bDown)
        {
        }
        #endregion

        #region IMiniCallSession 成员
        /// <summary>
        /// 是否主动发起的
        /// </summary>
        public bool IsMasterCall
        {
            get {
                return _isMasterCall; 
            }
            set {
                _isMasterCall = value;
            }
        }
        #endregion

        #region 其它功能
        /// <summary>
        /// 是否提交播放语音
        /// </summary>
        private bool _isPhoneConnected = false;
        /// <summary>
        /// 是否有来电
        /// </summary>
        private bool _IsPhoneIngor = false;
        /// <summary>
        /// 是否电话转接
        /// </summary>
        private bool _IsPhoneTransfer = false;
        /// <summary>
        /// 电话转接成功
        /// </summary>
        private bool _IsTransferSuccess = false;
        /// <summary>
        /// 是否来电
        /// </summary>
        private bool _IsPhoneCallIn = false;

        /// <summary>
        /// 接收方IP地址
        /// </summary>
        private UInt32 _SrcIpAddress = 0;
        /// <summary>
        /// 接收方端口号
        /// </summary>
        private UInt16 _SrcRTPPort = 0;
        /// <summary>
        /// 标题文字区拖动窗体
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // A left click inside the title but outside the close box is rewritten as a non-client
            // click on HTCAPTION, so Windows drags the borderless form. The decision uses
            // _mouseMove saved by OnMouseMove, not the message coordinates.
            if (m.Msg == WinMessageConst.WM_LBUTTONDOWN)
            {
                if (_rectTitle.Contains(_mouseMove) && !_rectClose.Contains(_mouseMove))
                {
                    m.Msg = WinMessageConst.WM_NCLBUTTONDOWN;
                    m.LParam = IntPtr.Zero;
                    m.WParam = new System.IntPtr(WinMessageConst.HTCAPTION);
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Fills a rectangle with the image as a tiled texture. The brush is shifted to the
        /// rectangle's corner so the first tile starts there, not at the graphics origin.
        /// </summary>
        private void DrawRectangleImage(Image img, Point locationPT
            , int img_width, int img_height, Graphics g)
        {
            using (TextureBrush wlBrush = new TextureBrush(img))
            {
                wlBrush.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(wlBrush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }

        /// <summary>
        /// Draws the image at its own pixel size at the given point; every layer of the panel is
        /// placed through this helper.
        /// </summary>
        private void DrawImage(Image image, Point location, Graphics g)
        {
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }
        #endregion

        #region 字符串截取
        /// <summary>
        /// 字符串截取
        /// </summary>
        /// <param name="showText">显示字符串</param>
        /// <param name="addText">添加的字符串</param>
        /// <param name="f">字体</param>
        /// <param name="length">长度</param>
        /// <returns></returns>
        private string InterceptString(string showText, string addText, Font f, float length)
        {
            // Returns showText + addText unchanged if it is narrower than length. Otherwise it
            // removes one character at a time from showText and inserts "..." before addText until
            // the width drops below length. For example, "Station Alpha" + "(3)" that is too wide
            // could become "Station Al...(3)".
            string result = string.Format("{0}{1}", showText, addText);

            Graphics graphics = this.CreateGraphics();
            SizeF mySize = graphics.MeasureString(result, f);
            if (mySize.Width < length)
            {
                graphics.Dispose();
                return result;
            }

            // Each pass measures with the same Graphics object, which is disposed once the loop
            // ends.
            do
            {
                showText = showText.Remove(showText.Length - 1);
                result = string.Format("{0}...{1}", showText, addText);
                mySize = graphics.MeasureString(result, f);
            } while (mySize.Width >= length);
            graphics.Dispose();

            return result;
        }
        #endregion

        #region 电话铃声声音
        /// <summary>
        /// DirectSound buffer holding the ring sound. It stays null when no matching device or ring
        /// file is found, and the play and stop helpers then do nothing.
        /// </summary>
        private Microsoft.DirectX.DirectSound.SecondaryBuffer secondary_buffer = null;  //音频流
        /// <summary>
        /// 初始化设备
        /// </summary>
        private void InitPlayDevices()
        {
            try
            {
                // Looks for the output device whose description contains the configured sound-card
                // name. The loop does not break, so when several devices match, the last one wins.
                Guid deviceGuid = System.Guid.Empty;
                string strRingPath = string.Format("{0}\\Ring.wav",System.Windows.Forms.Application.StartupPath);
                DevicesCollection dc = new DevicesCollection();
                foreach (object obj in dc)
                {
                    DeviceInformation dInfo = (DeviceInformation)obj;
                    if (dInfo.Description.Contains(AppConfig.GetInstance.SoundCardName))
                    {
                        deviceGuid = dInfo.DriverGuid;
                    }
                }

                // A buffer is created only when a device matched and Ring.wav exists in the
                // application's startup folder. Volume and pan control are enabled, and
                // GlobalFocus lets the ring keep playing when the panel lacks focus.
                if (deviceGuid != Guid.Empty && File.Exists(strRingPath))
                {
                    Device device = new Device(deviceGuid);
                    device.SetCooperativeLevel(this, CooperativeLevel.Normal);
                    BufferDescription bufDesc = new BufferDescription();
                    bufDesc.GlobalFocus = true;
                    bufDesc.ControlVolume = true;
                    bufDesc.ControlPan = true;
                    secondary_buffer = new SecondaryBuffer(strRingPath, bufDesc, device);
                    // A SipConnectVoice setting of "0" pans the ring fully left. Any other value,
                    // including a missing one, pans it fully right.
                    if (AppConfig.GetInstance.SipConnectVoice != null && AppConfig.GetInstance.SipConnectVoice.Equals("0"))//调度台左边
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Pan.Left);
                    }
                    else
                    {
                        secondary_buffer.Pan = Convert.ToInt32(Pan.Right);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+ "InitPlayDevices", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Plays the ring in a loop until StopPhoneRing is called. Without a buffer nothing
        /// happens.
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

        /// <summary>
        /// Marks an incoming SIP call: shows the caller's number, stores the record and its RTP
        /// port, switches to CallIn with the incoming indicator, and starts the ring through
        /// Invoke. A null argument does nothing.
        /// </summary>
        public void SetSipCallRequest(ICallStatusParam callRecordStatus)
        {
            if (callRecordStatus != null)
            {
                _phoneNum = callRecordStatus.SendID;
                SplitPhoneNumber();

                _pCallRecordReport = callRecordStatus;
                _SrcRTPPort = callRecordStatus.SrcRTPPort;

                _IsPhoneCallIn = true;
                this.CallPanelStatus = CallPanelStatus.CallIn;

                _imageStatusLine1 = Resource.signal_callin;

                // The ring starts after the state change, so the answer button is already in its
                // CallIn form while it rings.
                this.Invoke(new Action(() =>
                {
                    PlayPhoneRing();
                }));
            }
        }

        /// <summary>
        /// 停止电话铃声
        /// </summary>
        private void StopPhoneRing()
        {
            // Stopping is safe to repeat and does nothing without a buffer, which lets hang-up,
            // answer and teardown all call it.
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
        /// 电话呼叫
        /// </summary>
        private void UserSendCallResponse()
        {
            try
            {
                // Binds audio first, then sends the response. When muted, no port is requested and
                // the response carries RTPSendPort 0. With no call record the first access throws,
                // and the exception is logged.
                int i32Port = 0;
                //  响应sip电话的时候打开声音设备
                
                if (_bSoundMute == false)
                {
                    // 返回接收端口号
                    i32Port = VOIPClientLib.VOIP_GetSendResource(_pCallRecordReport.cmdGUID, 0, 0, 0);

                    // Audio comes from the record's SrcRTPPort at the server IP and plays on the
                    // chosen card and SoundChannel.
                    bool bSucceed = VOIPClientLib.VOIP_AddAcceptAddress(_pCallRecordReport.cmdGUID, _pCallRecordReport.SrcRTPPort,
                                GlobalDispatch.GetInstance.GetServerIP(),
                                AppConfig.GetInstance.SoundCardID, SoundChannel,
                                0, 0, 0);
                    if (bSucceed)
                    {
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)LogLevel.LOG_LEVEL_DEBUG, "VOIP_AddAcceptAddress  is successfully");
                    }
                    else
                    {
                        int error = VOIPClientLib.VOIP_GetLastError();
                        string str = VOIPClientLib.VOIP_GetErrorString(error);
                        _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", 0, string.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", error, str));
                    }
                }
                // 发送响应消息给电话机
                SendCallResponseBusinessData pBusinessData = new SendCallResponseBusinessData();
                
                // The response reuses CmdGUID when set, and otherwise the record's GUID. Result 0
                // tells the phone the call is accepted.
                if (string.IsNullOrEmpty(CmdGUID))
                {
                    CmdGUID = _pCallRecordReport.cmdGUID;
                }
                pBusinessData.SetCommandGUID(CmdGUID);
                pBusinessData.SetCommandName("Send Call Response");
                pBusinessData.Result = 0;
                pBusinessData.SessionID = _pCallRecordReport.SessionID;
                // The caller's 32-bit source address is turned into text with
                // GlobalDispatch.UInt32ToIP before sending.
                pBusinessData.IpAddress = GlobalDispatch.GetInstance.UInt32ToIP(_pCallRecordReport.SrcIpAddress);
                // The locally allocated send port goes back to the phone so it knows where to send
                // audio.
                pBusinessData.RTPSendPort = i32Port;
                _pBusinessCenter.SendBusinessData(pBusinessData, 0);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UserSendCallResponse", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion


        #region IMiniCallSession成员

        public void SetCallStatusInit()
        {
        }

        #endregion

        #region ICallSession 成员


        /// <summary>
        /// Rebuilds the title from _sipCallGuid in the current language and repaints. This differs
        /// from the constructor, which used its sipGuid argument.
        /// </summary>
        public void ChangeLanguage()
        {
            _fontTitle = AppConfig.GetInstance.LittleFontBold;
            //print用户名
            string sipLineNo = GlobalDispatch.GetInstance.GetSipLineID(_sipCallGuid);
            string dicKey = string.Format("ResourceTree_SIPLine{0}", sipLineNo);
            _callPanelName = GlobalDispatch.GetInstance.GetLanguageName(dicKey);
            this.Invalidate();
        }

        #endregion

        #region ICallSession 成员


        public void SetShowPrivateCall()
        {
            
        }

        #endregion

        #region ICallSession 成员


        public void UpdateGroupInfo(int groupID, bool isDelete)
        {
        }

        #endregion

        #region 窗体设计
        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here; the images, fonts, brushes and the DirectSound
            // buffer held in fields are not released by this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a borderless form centered on screen. The constructor then overrides the 284x262
        /// client size with a fixed 288x296 outer size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmSipCallPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 262);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmSipCallPanel";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmSipCallPanel";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

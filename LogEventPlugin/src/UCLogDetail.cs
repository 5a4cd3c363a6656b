/*
 * A WinForms control that shows the details of one log entry over a background it paints itself.
 * SetDetailData hides every sub-panel and stores the entry's GUID. It then fills in and shows the
 * call, message or other panel according to ModuleType. On a call entry the user may edit the
 * remark. btnSave_Click builds an "Update Log Comment" request carrying the stored GUID, raises
 * OnSaveComment, then hands the request to the business center. The constructor calls
 * InitializeComponent before applying fonts, captions and docking, because all of those touch
 * controls that InitializeComponent creates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ClientConfig;
using BusinessCenter;

namespace LogEventPlugin
{
    /// <summary>
    /// Detail panel that shows one of three overlapping sub-panels (call, message or other) for the
    /// selected log entry. Only the call panel offers an editable remark with a save button.
    /// </summary>
    public class UCLogDetail : UserControl
    {
        /// <summary>
        /// Bold font from AppConfig, applied in the constructor to the caption labels. It replaces
        /// the SimSun font the designer sets on them.
        /// </summary>
        private Font _titleFont;
        /// <summary>
        /// Regular font from AppConfig, applied to the controls that hold entry values.
        /// </summary>
        private Font _font;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Left column of the call panel, 470 px wide, holding the sender, receiver, station and
        /// time captions and values.
        /// </summary>
        private ControlFactroy.PanelUserPaint pnlCallDetailLeft;
        private System.Windows.Forms.Label lblSender;
        private System.Windows.Forms.Label lblDSText;
        private System.Windows.Forms.Label lblReceiver;
        private System.Windows.Forms.Label lbldatetimetext;
        private System.Windows.Forms.Label lblDatetime;
        private System.Windows.Forms.Label lblDS;
        private ControlFactroy.PanelUserPaint pnlMessageDetail;
        private System.Windows.Forms.TextBox txtCallSender;
        /// <summary>
        /// Left column of the message panel, laid out like pnlCallDetailLeft.
        /// </summary>
        private ControlFactroy.PanelUserPaint pnlMsgDetailLeft;
        private System.Windows.Forms.TextBox txtMsgSender;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblMsgSender;
        private System.Windows.Forms.Label lblMsgDSText;
        private System.Windows.Forms.Label lblMsgReceiver;
        private System.Windows.Forms.Label lblMsgDateTimeText;
        private System.Windows.Forms.Label lblMsgDateTime;
        private System.Windows.Forms.Label lblMsgDS;
        private ControlFactroy.PanelUserPaint pnlMsgDetailText;
        private System.Windows.Forms.TextBox txtSendText;
        /// <summary>
        /// A 10 px spacer docked at the top, which pushes txtSendText down inside pnlMsgDetailText.
        /// </summary>
        private ControlFactroy.PanelUserPaint pnlMsgDetailTextTop;
        private ControlFactroy.PanelUserPaint pnlOtherDetail;
        private ControlFactroy.PanelUserPaint panelUserPaint2;
        private System.Windows.Forms.TextBox txtContenttext;
        /// <summary>
        /// A 10 px spacer docked at the top, which pushes txtContenttext down inside
        /// panelUserPaint2.
        /// </summary>
        private ControlFactroy.PanelUserPaint panelUserPaint3;
        private ControlFactroy.PanelUserPaint panelUserPaint4;
        private System.Windows.Forms.Label lblcontent;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblOtherDatetimetxt;
        private System.Windows.Forms.Label lblOtherDatetime;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.TextBox txtCallReceiver;
        private System.Windows.Forms.TextBox txtMsgReceiver;
        private System.Windows.Forms.Label lblRemake;
        private ControlFactroy.PanelUserPaint pnlCallDetail;
        /// <summary>
        /// The only editable text box. It docks to fill the right side of pnlCallDetail, below
        /// panelUserPaint5.
        /// </summary>
        private System.Windows.Forms.TextBox txtRemake;
        private ControlFactroy.PanelUserPaint panelUserPaint5;
        /// <summary>
        /// Sits on top of txtRemake. txtRemake_SizeChanged keeps it pinned to the corner of the
        /// call panel.
        /// </summary>
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// A comment is being sent: the log panel keeps it until the server acknowledges it.
        /// </summary>
        public event Action<UpdateLogInfo> OnSaveComment;

        public UCLogDetail()
        {
            // Every later statement uses controls created here, so this call must come first or
            // they would still be null.
            InitializeComponent();
            // The background is painted by hand in OnPaint. Double buffering keeps each repaint
            // from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                                               | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);

            // This overrides the designer height of 272. The painted strip starts at y=7 and is 77
            // high, so 7 + 77 + 7 = 91 leaves an even margin above and below.
            Height = 91;

            // Both fonts come from the shared AppConfig instance. lblRemake and btnSave are not
            // reassigned, so they keep their designer fonts.
            _font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            _titleFont = AppConfig.GetInstance.LittleFontBold;

            lblSender.Font = _titleFont;
            lblDS.Font = _titleFont;
            lblReceiver.Font = _titleFont;
            lblDatetime.Font = _titleFont;

            lblMsgDateTime.Font = _titleFont;
            lblMsgDS.Font = _titleFont;
            lblMsgReceiver.Font = _titleFont;
            lblMsgSender.Font = _titleFont;
            lblMessage.Font = _titleFont;

            lblType.Font = _titleFont;
            lblOtherDatetime.Font = _titleFont;
            lblcontent.Font = _titleFont;

            // lblDSText and lbldatetimetext are labels, but they hold values, so they take the
            // regular font like the text boxes.
            txtCallSender.Font=_font;
            txtCallReceiver.Font = _font;
            lblDSText.Font = _font;
            lbldatetimetext.Font = _font;

            txtMsgSender.Font=_font;
            txtMsgReceiver.Font = _font;
            lblMsgDSText.Font = _font;
            lblMsgDateTimeText.Font = _font;
            txtSendText.Font = _font;

            txtType.Font = _font;
            lblOtherDatetimetxt.Font = _font;
            txtContenttext.Font = _font;

          
            // Replaces the designer captions with the current language's text.
            InitLanguageText();
            // All three panels fill the same area and overlap, so visibility alone decides which
            // one is seen. They start hidden until SetDetailData picks one.
            pnlCallDetail.Dock = DockStyle.Fill;
            pnlMessageDetail.Dock = DockStyle.Fill;
            pnlOtherDetail.Dock = DockStyle.Fill;

            pnlCallDetail.Visible = false;
            pnlMessageDetail.Visible = false;
            pnlOtherDetail.Visible = false;
        }

        /// <summary>
        /// GUID of the entry most recently passed to SetDetailData with a non-null value.
        /// btnSave_Click sends it to identify the entry.
        /// </summary>
        private string _logGuid=string.Empty;
        /// <summary>
        /// 初始化多语言文本
        /// </summary>
        public void InitLanguageText()
        {
            // If a key has no translation, the designer text is kept.
            lblSender.Text = GetLanguageName("lblSender").Equals(string.Empty) ? lblSender.Text : GetLanguageName("lblSender");
            lblReceiver.Text = GetLanguageName("lblReceiver").Equals(string.Empty) ? lblReceiver.Text : GetLanguageName("lblReceiver");
            lblDS.Text = GetLanguageName("lblDS").Equals(string.Empty) ? lblDS.Text : GetLanguageName("lblDS");
            lblDatetime.Text = GetLanguageName("lblDatetime").Equals(string.Empty) ? lblDatetime.Text : GetLanguageName("lblDatetime");

            // The message and other panels reuse the call panel's keys, so matching captions
            // always show the same translation.
            lblMsgDateTime.Text = GetLanguageName("lblDatetime").Equals(string.Empty) ? lblMsgDateTime.Text : GetLanguageName("lblDatetime");
            lblMsgDS.Text = GetLanguageName("lblDS").Equals(string.Empty) ? lblMsgDS.Text : GetLanguageName("lblDS");
            lblMsgReceiver.Text = GetLanguageName("lblReceiver").Equals(string.Empty) ? lblMsgReceiver.Text : GetLanguageName("lblReceiver");
            lblMsgSender.Text = GetLanguageName("lblSender").Equals(string.Empty) ? lblMsgSender.Text : GetLanguageName("lblSender");
            lblMessage.Text = GetLanguageName("lblMessage").Equals(string.Empty) ? lblMessage.Text : GetLanguageName("lblMessage");
            lblRemake.Text = GetLanguageName("lblRemake").Equals(string.Empty) ? lblRemake.Text : GetLanguageName("lblRemake");

            lblType.Text = GetLanguageName("lblType").Equals(string.Empty) ? lblType.Text : GetLanguageName("lblType");
            lblOtherDatetime.Text = GetLanguageName("lblDatetime").Equals(string.Empty) ? lblOtherDatetime.Text : GetLanguageName("lblDatetime");
            lblcontent.Text = GetLanguageName("lblcontent").Equals(string.Empty) ? lblcontent.Text : GetLanguageName("lblcontent");
            btnSave.Text = GetLanguageName("contentSave");
        }

        /// <summary>
        /// 获得当前语言输出
        /// </summary>
        private string GetLanguageName(string key)
        {
            // Looks up the key under the plugin name "LogEventPlugin" and converts the result with
            // ToString. Each caption line above calls this twice for the same key.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", key).ToString();
        }

        /// <summary>
        /// 当窗体重绘时的调用的操作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // AllPaintingInWmPaint skips the separate background erase, so this draw must cover
            // the whole client area. The Clear in DrawBackImage does that.
            DrawBackImage(e.Graphics);
        }

        /// <summary>
        /// 隐藏所有的详细信息面板
        /// </summary>
        public void ClearDetail()
        {
            // Only visibility changes. The panels keep their text and _logGuid keeps its value
            // until the next SetDetailData.
            pnlCallDetail.Visible = false;
            pnlMessageDetail.Visible = false;
            pnlOtherDetail.Visible = false;
        }

        /// <summary>
        /// 设置详细日志的信息呈现
        /// </summary>
        /// <param name="passdata"></param>
        public void SetDetailData(LogEventBusinessData passdata)
        {
            // Hiding everything first means the previous entry's panel never stays visible. A null
            // entry leaves all panels hidden and keeps the old _logGuid.
            ClearDetail();
            if (passdata!= null)
            {
                // This is set for every entry type. A later save always targets the entry shown
                // last, even if it was not a call.
                _logGuid = passdata.GUID;
                // Emptied before the branch, so a non-call entry never leaves an earlier remark
                // behind in the hidden call panel.
                txtRemake.Text = "";
                // ModuleType is compared as a string: "8" selects the call panel and "4" the
                // message panel. Anything else, including null, falls through to the other panel.
                if (passdata.ModuleType!= null && passdata.ModuleType.Equals("8"))
                {
                    pnlCallDetail.Visible = true;
                    // Shows the alias when it is present and falls back to the ID otherwise. For
                    // example, SenderAlias "" with SenderID "1001" shows "1001".
                    txtCallSender.Text = string.IsNullOrEmpty(passdata.SenderAlias) ? passdata.SenderID : passdata.SenderAlias;
                    txtCallReceiver.Text = string.IsNullOrEmpty(passdata.ReceiverAlias) ? passdata.ReceiverID : passdata.ReceiverAlias;
                    // Station alias and date-time are shown exactly as they arrive, with no
                    // formatting.
                    lblDSText.Text = passdata.DispStationAlias;
                    lbldatetimetext.Text = passdata.DateTime;
                    // The remark box starts from the current comment, so Save sends the edited
                    // full text rather than an addition to it.
                    txtRemake.Text = passdata.CommentText;
                }
                else if (passdata.ModuleType != null && passdata.ModuleType.Equals("4"))
                {
                    pnlMessageDetail.Visible = true;
                    txtMsgSender.Text = string.IsNullOrEmpty(passdata.SenderAlias) ? passdata.SenderID : passdata.SenderAlias;
                    txtMsgReceiver.Text = string.IsNullOrEmpty(passdata.ReceiverAlias) ? passdata.ReceiverID : passdata.ReceiverAlias;
                    lblMsgDSText.Text = passdata.DispStationAlias;
                    lblMsgDateTimeText.Text = passdata.DateTime;
                    // Text must not be null here, because Trim is called on it directly.
                    txtSendText.Text = passdata.Text.Trim();
                }
                else
                {
                    pnlOtherDetail.Visible = true;
                    // For other entries the Type box shows CommentText, not a type field.
                    txtType.Text = passdata.CommentText.Trim();
                    lblOtherDatetimetxt.Text = passdata.DateTime;
                    // MessageType 401 to 404 show Text as content. Every other type shows
                    // MessageData.
                    switch(passdata.MessageType)
                    {
                        case "401":
                        case "402":
                        case "403":
                        case "404":
                            // The comparison is on strings, so "402" takes Text, while "405" or a
                            // null MessageType reaches the default branch and takes MessageData.
                            txtContenttext.Text = passdata.Text.Trim(); break;
                        default:
                            txtContenttext.Text = passdata.MessageData.Trim(); break;
                    }
                }
            }
        }

        /// <summary>
        /// 绘制需要的背景图
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackImage(Graphics g)
        {
            // The control is composed on an offscreen bitmap of its own size, then copied in one
            // call.
            Bitmap bitmap = new Bitmap(Width, Height);
            // Drawing goes onto the bitmap, and the screen Graphics is touched only once, at the
            // end.
            Graphics g1 = Graphics.FromImage(bitmap);
            // High-quality smoothing and half-pixel offset apply to the image draws that follow.
            g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g1.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // #737793 is RGB(115, 119, 147), the same as the designer BackColor, so unpainted
            // edges match.
            g1.Clear(ColorTranslator.FromHtml("#737793"));

            // The middle strip runs from x=12 for Width - 24, leaving 12 px at each side for the
            // end caps. The caps are drawn after it so they sit on top.
            DrawRectangleImage(Resource.DetailBg_M, new Point(12,7), Width - 24, 77, g1);
            // The left cap goes at x=7 and the right at Width-12. For a width of 724 the strip
            // covers x=12 to 712, and the right cap starts at 712.
            DrawImage(Resource.DetailBg_L, new Point(7, 7), g1);
            DrawImage(Resource.DetailBg_R, new Point(Width-12,7), g1);
            // The finished bitmap is copied at the origin, covering the whole control.
            g.DrawImage(bitmap, 0, 0);
            // A new bitmap and Graphics are made and disposed on every repaint.
            g1.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// 画平铺图片
        /// </summary>
        /// <param name="img"></param>
        /// <param name="g"></param>
        private void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {
            // The using block releases the brush once the fill is done.
            using (TextureBrush texBrush = new TextureBrush(img))
            {
                // This shifts the texture origin to the rectangle's corner, so tiling starts at
                // the image's top-left instead of at the control's origin.
                texBrush.TranslateTransform(locationPT.X, locationPT.Y);
                // A texture brush repeats the image in both directions, so the strip fills any
                // width. A 724-wide control gives a 700x77 rectangle.
                g.FillRectangle(texBrush, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }
        /// <summary>
        /// 画图片
        /// </summary>
        /// <param name="image">图片</param>
        private void DrawImage(Image image, Point location, Graphics g)
        { 
            // The image is drawn at its own pixel size, without scaling.
            g.DrawImage(image, new Rectangle(location, new Size(image.Width, image.Height)));
        }

        private void txtRemake_SizeChanged(object sender, EventArgs e)
        {
            // txtRemake fills pnlCallDetail, so it resizes whenever the panel does. This keeps the
            // button 2 px inside the panel's bottom-right corner. For example, a 704x62 panel and
            // a 48x28 button give (654, 32).
            btnSave.Location = new Point(pnlCallDetail.Width - btnSave.Width-2, pnlCallDetail.Height - btnSave.Height - 2); 
        }

        /// <summary>
        /// Sends the edited remark of the entry last shown as an update request and tells
        /// subscribers about it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Any exception in the block is caught and ignored, so a failure shows the user
            // nothing, and the event may already have fired.
            try
            {
                // The remark is at most 256 characters (MaxLength) and is trimmed before sending.
                string msg = txtRemake.Text.Trim();
                LogEventBusinessData passdata = new LogEventBusinessData();
                // The command GUID identifies this request. The log entry itself is identified by
                // _logGuid, which is an empty string if no entry has been shown yet.
                string guid = BusinessCenter.GlobalCommandName.GUID;
                // The request carries its own command GUID and name, separate from the entry GUID
                // in passdata.GUID.
                passdata.SetCommandGUID(guid);
                passdata.SetCommandName("Update Log Comment");
                passdata.GUID = this._logGuid;
                // The comment is attributed to the user name held by AppConfig.
                passdata.CommentAuthor = AppConfig.GetInstance.UserName;
                passdata.CommentText =msg;
                // Subscribers hear of the comment before the request is sent, so they can record
                // it before any reply arrives.
                if (OnSaveComment != null)
                {
                    // UpdateLogInfo carries the command GUID, the entry GUID and the trimmed text,
                    // the same three values placed in passdata.
                    OnSaveComment(new UpdateLogInfo(guid, this._logGuid, msg));
                }
                // Hands the request to the business center singleton.
                BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(passdata, 0);
               
            }
            catch 
            { 
            
            }
        }

        /// <summary>
        /// Standard disposal. The fonts come from AppConfig and are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The three detail panels are placed at different points here, but the
        /// constructor then docks all of them to fill the control. Each panel has a 470 px left
        /// column docked left and a right area that fills the rest. SuspendLayout and ResumeLayout
        /// batch the layout work until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCallDetailLeft = new ControlFactroy.PanelUserPaint();
            this.lblRemake = new System.Windows.Forms.Label();
            this.txtCallReceiver = new System.Windows.Forms.TextBox();
            this.txtCallSender = new System.Windows.Forms.TextBox();
            this.lblDatetime = new System.Windows.Forms.Label();
            this.lblSender = new System.Windows.Forms.Label();
            this.lblDSText = new System.Windows.Forms.Label();
            this.lblReceiver = new System.Windows.Forms.Label();
            this.lbldatetimetext = new System.Windows.Forms.Label();
            this.lblDS = new System.Windows.Forms.Label();
            this.pnlMessageDetail = new ControlFactroy.PanelUserPaint();
            this.pnlMsgDetailText = new ControlFactroy.PanelUserPaint();
            this.txtSendText = new System.Windows.Forms.TextBox();
            this.pnlMsgDetailTextTop = new ControlFactroy.PanelUserPaint();
            this.pnlMsgDetailLeft = new ControlFactroy.PanelUserPaint();
            this.txtMsgReceiver = new System.Windows.Forms.TextBox();
            this.txtMsgSender = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblMsgSender = new System.Windows.Forms.Label();
            this.lblMsgDSText = new System.Windows.Forms.Label();
            this.lblMsgReceiver = new System.Windows.Forms.Label();
            this.lblMsgDateTimeText = new System.Windows.Forms.Label();
            this.lblMsgDateTime = new System.Windows.Forms.Label();
            this.lblMsgDS = new System.Windows.Forms.Label();
            this.pnlOtherDetail = new ControlFactroy.PanelUserPaint();
            this.panelUserPaint2 = new ControlFactroy.PanelUserPaint();
            this.txtContenttext = new System.Windows.Forms.TextBox();
            this.panelUserPaint3 = new ControlFactroy.PanelUserPaint();
            this.panelUserPaint4 = new ControlFactroy.PanelUserPaint();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lblcontent = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblOtherDatetimetxt = new System.Windows.Forms.Label();
            this.lblOtherDatetime = new System.Windows.Forms.Label();
            this.pnlCallDetail = new ControlFactroy.PanelUserPaint();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtRemake = new System.Windows.Forms.TextBox();
            this.panelUserPaint5 = new ControlFactroy.PanelUserPaint();
            this.pnlCallDetailLeft.SuspendLayout();
            this.pnlMessageDetail.SuspendLayout();
            this.pnlMsgDetailText.SuspendLayout();
            this.pnlMsgDetailLeft.SuspendLayout();
            this.pnlOtherDetail.SuspendLayout();
            this.panelUserPaint2.SuspendLayout();
            this.panelUserPaint4.SuspendLayout();
            this.pnlCallDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCallDetailLeft
            // 
            this.pnlCallDetailLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnlCallDetailLeft.Controls.Add(this.lblRemake);
            this.pnlCallDetailLeft.Controls.Add(this.txtCallReceiver);
            this.pnlCallDetailLeft.Controls.Add(this.txtCallSender);
            this.pnlCallDetailLeft.Controls.Add(this.lblDatetime);
            this.pnlCallDetailLeft.Controls.Add(this.lblSender);
            this.pnlCallDetailLeft.Controls.Add(this.lblDSText);
            this.pnlCallDetailLeft.Controls.Add(this.lblReceiver);
            this.pnlCallDetailLeft.Controls.Add(this.lbldatetimetext);
            this.pnlCallDetailLeft.Controls.Add(this.lblDS);
            this.pnlCallDetailLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlCallDetailLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlCallDetailLeft.Name = "pnlCallDetailLeft";
            this.pnlCallDetailLeft.Size = new System.Drawing.Size(470, 62);
            this.pnlCallDetailLeft.TabIndex = 12;
            // 
            // lblRemake
            // 
            this.lblRemake.AutoSize = true;
            this.lblRemake.BackColor = System.Drawing.Color.Transparent;
            this.lblRemake.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRemake.Location = new System.Drawing.Point(404, 6);
            this.lblRemake.Name = "lblRemake";
            this.lblRemake.Size = new System.Drawing.Size(56, 13);
            this.lblRemake.TabIndex = 22;
            this.lblRemake.Text = "Remake:";
            // 
            // txtCallReceiver
            // 
            this.txtCallReceiver.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtCallReceiver.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCallReceiver.ForeColor = System.Drawing.Color.Black;
            this.txtCallReceiver.Location = new System.Drawing.Point(229, 4);
            this.txtCallReceiver.Multiline = true;
            this.txtCallReceiver.Name = "txtCallReceiver";
            this.txtCallReceiver.ReadOnly = true;
            this.txtCallReceiver.Size = new System.Drawing.Size(171, 20);
            this.txtCallReceiver.TabIndex = 13;
            // 
            // txtCallSender
            // 
            this.txtCallSender.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtCallSender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCallSender.ForeColor = System.Drawing.Color.Black;
            this.txtCallSender.Location = new System.Drawing.Point(5, 22);
            this.txtCallSender.Multiline = true;
            this.txtCallSender.Name = "txtCallSender";
            this.txtCallSender.ReadOnly = true;
            this.txtCallSender.Size = new System.Drawing.Size(155, 37);
            this.txtCallSender.TabIndex = 12;
            // 
            // lblDatetime
            // 
            this.lblDatetime.AutoSize = true;
            this.lblDatetime.BackColor = System.Drawing.Color.Transparent;
            this.lblDatetime.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDatetime.Location = new System.Drawing.Point(162, 47);
            this.lblDatetime.Name = "lblDatetime";
            this.lblDatetime.Size = new System.Drawing.Size(70, 13);
            this.lblDatetime.TabIndex = 3;
            this.lblDatetime.Text = "DateTime:";
            // 
            // lblSender
            // 
            this.lblSender.AutoSize = true;
            this.lblSender.BackColor = System.Drawing.Color.Transparent;
            this.lblSender.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSender.Location = new System.Drawing.Point(2, 6);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new System.Drawing.Size(56, 13);
            this.lblSender.TabIndex = 0;
            this.lblSender.Text = "Sender:";
            // 
            // lblDSText
            // 
            this.lblDSText.AutoSize = true;
            this.lblDSText.BackColor = System.Drawing.Color.Transparent;
            this.lblDSText.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDSText.Location = new System.Drawing.Point(235, 27);
            this.lblDSText.Name = "lblDSText";
            this.lblDSText.Size = new System.Drawing.Size(56, 13);
            this.lblDSText.TabIndex = 8;
            this.lblDSText.Text = "Sender:";
            // 
            // lblReceiver
            // 
            this.lblReceiver.AutoSize = true;
            this.lblReceiver.BackColor = System.Drawing.Color.Transparent;
            this.lblReceiver.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblReceiver.Location = new System.Drawing.Point(162, 6);
            this.lblReceiver.Name = "lblReceiver";
            this.lblReceiver.Size = new System.Drawing.Size(70, 13);
            this.lblReceiver.TabIndex = 2;
            this.lblReceiver.Text = "Receiver:";
            // 
            // lbldatetimetext
            // 
            this.lbldatetimetext.AutoSize = true;
            this.lbldatetimetext.BackColor = System.Drawing.Color.Transparent;
            this.lbldatetimetext.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbldatetimetext.Location = new System.Drawing.Point(236, 47);
            this.lbldatetimetext.Name = "lbldatetimetext";
            this.lbldatetimetext.Size = new System.Drawing.Size(70, 13);
            this.lbldatetimetext.TabIndex = 7;
            this.lbldatetimetext.Text = "DateTime:";
            // 
            // lblDS
            // 
            this.lblDS.AutoSize = true;
            this.lblDS.BackColor = System.Drawing.Color.Transparent;
            this.lblDS.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDS.Location = new System.Drawing.Point(162, 27);
            this.lblDS.Name = "lblDS";
            this.lblDS.Size = new System.Drawing.Size(28, 13);
            this.lblDS.TabIndex = 6;
            this.lblDS.Text = "DS:";
            // 
            // pnlMessageDetail
            // 
            this.pnlMessageDetail.BackColor = System.Drawing.Color.Transparent;
            this.pnlMessageDetail.Controls.Add(this.pnlMsgDetailText);
            this.pnlMessageDetail.Controls.Add(this.pnlMsgDetailLeft);
            this.pnlMessageDetail.Location = new System.Drawing.Point(13, 88);
            this.pnlMessageDetail.Name = "pnlMessageDetail";
            this.pnlMessageDetail.Size = new System.Drawing.Size(705, 71);
            this.pnlMessageDetail.TabIndex = 13;
            // 
            // pnlMsgDetailText
            // 
            this.pnlMsgDetailText.Controls.Add(this.txtSendText);
            this.pnlMsgDetailText.Controls.Add(this.pnlMsgDetailTextTop);
            this.pnlMsgDetailText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMsgDetailText.Location = new System.Drawing.Point(470, 0);
            this.pnlMsgDetailText.Name = "pnlMsgDetailText";
            this.pnlMsgDetailText.Size = new System.Drawing.Size(235, 71);
            this.pnlMsgDetailText.TabIndex = 13;
            // 
            // txtSendText
            // 
            this.txtSendText.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtSendText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSendText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSendText.ForeColor = System.Drawing.Color.Black;
            this.txtSendText.Location = new System.Drawing.Point(0, 10);
            this.txtSendText.Multiline = true;
            this.txtSendText.Name = "txtSendText";
            this.txtSendText.ReadOnly = true;
            this.txtSendText.Size = new System.Drawing.Size(235, 61);
            this.txtSendText.TabIndex = 14;
            // 
            // pnlMsgDetailTextTop
            // 
            this.pnlMsgDetailTextTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMsgDetailTextTop.Location = new System.Drawing.Point(0, 0);
            this.pnlMsgDetailTextTop.Name = "pnlMsgDetailTextTop";
            this.pnlMsgDetailTextTop.Size = new System.Drawing.Size(235, 10);
            this.pnlMsgDetailTextTop.TabIndex = 0;
            // 
            // pnlMsgDetailLeft
            // 
            this.pnlMsgDetailLeft.Controls.Add(this.txtMsgReceiver);
            this.pnlMsgDetailLeft.Controls.Add(this.txtMsgSender);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMessage);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgSender);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgDSText);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgReceiver);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgDateTimeText);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgDateTime);
            this.pnlMsgDetailLeft.Controls.Add(this.lblMsgDS);
            this.pnlMsgDetailLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMsgDetailLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlMsgDetailLeft.Name = "pnlMsgDetailLeft";
            this.pnlMsgDetailLeft.Size = new System.Drawing.Size(470, 71);
            this.pnlMsgDetailLeft.TabIndex = 12;
            // 
            // txtMsgReceiver
            // 
            this.txtMsgReceiver.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtMsgReceiver.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMsgReceiver.ForeColor = System.Drawing.Color.Black;
            this.txtMsgReceiver.Location = new System.Drawing.Point(229, 6);
            this.txtMsgReceiver.Multiline = true;
            this.txtMsgReceiver.Name = "txtMsgReceiver";
            this.txtMsgReceiver.ReadOnly = true;
            this.txtMsgReceiver.Size = new System.Drawing.Size(171, 20);
            this.txtMsgReceiver.TabIndex = 23;
            // 
            // txtMsgSender
            // 
            this.txtMsgSender.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtMsgSender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMsgSender.ForeColor = System.Drawing.Color.Black;
            this.txtMsgSender.Location = new System.Drawing.Point(4, 24);
            this.txtMsgSender.Multiline = true;
            this.txtMsgSender.Name = "txtMsgSender";
            this.txtMsgSender.ReadOnly = true;
            this.txtMsgSender.Size = new System.Drawing.Size(155, 37);
            this.txtMsgSender.TabIndex = 22;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMessage.Location = new System.Drawing.Point(403, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(63, 13);
            this.lblMessage.TabIndex = 21;
            this.lblMessage.Text = "Message:";
            // 
            // lblMsgSender
            // 
            this.lblMsgSender.AutoSize = true;
            this.lblMsgSender.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgSender.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgSender.Location = new System.Drawing.Point(1, 8);
            this.lblMsgSender.Name = "lblMsgSender";
            this.lblMsgSender.Size = new System.Drawing.Size(56, 13);
            this.lblMsgSender.TabIndex = 14;
            this.lblMsgSender.Text = "Sender:";
            // 
            // lblMsgDSText
            // 
            this.lblMsgDSText.AutoSize = true;
            this.lblMsgDSText.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgDSText.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgDSText.Location = new System.Drawing.Point(234, 29);
            this.lblMsgDSText.Name = "lblMsgDSText";
            this.lblMsgDSText.Size = new System.Drawing.Size(56, 13);
            this.lblMsgDSText.TabIndex = 19;
            this.lblMsgDSText.Text = "Sender:";
            // 
            // lblMsgReceiver
            // 
            this.lblMsgReceiver.AutoSize = true;
            this.lblMsgReceiver.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgReceiver.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgReceiver.Location = new System.Drawing.Point(162, 8);
            this.lblMsgReceiver.Name = "lblMsgReceiver";
            this.lblMsgReceiver.Size = new System.Drawing.Size(70, 13);
            this.lblMsgReceiver.TabIndex = 15;
            this.lblMsgReceiver.Text = "Receiver:";
            // 
            // lblMsgDateTimeText
            // 
            this.lblMsgDateTimeText.AutoSize = true;
            this.lblMsgDateTimeText.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgDateTimeText.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgDateTimeText.Location = new System.Drawing.Point(235, 49);
            this.lblMsgDateTimeText.Name = "lblMsgDateTimeText";
            this.lblMsgDateTimeText.Size = new System.Drawing.Size(70, 13);
            this.lblMsgDateTimeText.TabIndex = 18;
            this.lblMsgDateTimeText.Text = "DateTime:";
            // 
            // lblMsgDateTime
            // 
            this.lblMsgDateTime.AutoSize = true;
            this.lblMsgDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgDateTime.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgDateTime.Location = new System.Drawing.Point(162, 49);
            this.lblMsgDateTime.Name = "lblMsgDateTime";
            this.lblMsgDateTime.Size = new System.Drawing.Size(70, 13);
            this.lblMsgDateTime.TabIndex = 16;
            this.lblMsgDateTime.Text = "DateTime:";
            // 
            // lblMsgDS
            // 
            this.lblMsgDS.AutoSize = true;
            this.lblMsgDS.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgDS.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsgDS.Location = new System.Drawing.Point(162, 29);
            this.lblMsgDS.Name = "lblMsgDS";
            this.lblMsgDS.Size = new System.Drawing.Size(28, 13);
            this.lblMsgDS.TabIndex = 17;
            this.lblMsgDS.Text = "DS:";
            // 
            // pnlOtherDetail
            // 
            this.pnlOtherDetail.BackColor = System.Drawing.Color.Transparent;
            this.pnlOtherDetail.Controls.Add(this.panelUserPaint2);
            this.pnlOtherDetail.Controls.Add(this.panelUserPaint4);
            this.pnlOtherDetail.Location = new System.Drawing.Point(10, 168);
            this.pnlOtherDetail.Name = "pnlOtherDetail";
            this.pnlOtherDetail.Size = new System.Drawing.Size(705, 71);
            this.pnlOtherDetail.TabIndex = 14;
            // 
            // panelUserPaint2
            // 
            this.panelUserPaint2.Controls.Add(this.txtContenttext);
            this.panelUserPaint2.Controls.Add(this.panelUserPaint3);
            this.panelUserPaint2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUserPaint2.Location = new System.Drawing.Point(470, 0);
            this.panelUserPaint2.Name = "panelUserPaint2";
            this.panelUserPaint2.Size = new System.Drawing.Size(235, 71);
            this.panelUserPaint2.TabIndex = 13;
            // 
            // txtContenttext
            // 
            this.txtContenttext.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtContenttext.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtContenttext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtContenttext.ForeColor = System.Drawing.Color.Black;
            this.txtContenttext.Location = new System.Drawing.Point(0, 10);
            this.txtContenttext.Multiline = true;
            this.txtContenttext.Name = "txtContenttext";
            this.txtContenttext.ReadOnly = true;
            this.txtContenttext.Size = new System.Drawing.Size(235, 61);
            this.txtContenttext.TabIndex = 14;
            // 
            // panelUserPaint3
            // 
            this.panelUserPaint3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUserPaint3.Location = new System.Drawing.Point(0, 0);
            this.panelUserPaint3.Name = "panelUserPaint3";
            this.panelUserPaint3.Size = new System.Drawing.Size(235, 10);
            this.panelUserPaint3.TabIndex = 0;
            // 
            // panelUserPaint4
            // 
            this.panelUserPaint4.Controls.Add(this.txtType);
            this.panelUserPaint4.Controls.Add(this.lblcontent);
            this.panelUserPaint4.Controls.Add(this.lblType);
            this.panelUserPaint4.Controls.Add(this.lblOtherDatetimetxt);
            this.panelUserPaint4.Controls.Add(this.lblOtherDatetime);
            this.panelUserPaint4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelUserPaint4.Location = new System.Drawing.Point(0, 0);
            this.panelUserPaint4.Name = "panelUserPaint4";
            this.panelUserPaint4.Size = new System.Drawing.Size(470, 71);
            this.panelUserPaint4.TabIndex = 12;
            // 
            // txtType
            // 
            this.txtType.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.txtType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtType.ForeColor = System.Drawing.Color.Black;
            this.txtType.Location = new System.Drawing.Point(7, 24);
            this.txtType.Multiline = true;
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new System.Drawing.Size(155, 37);
            this.txtType.TabIndex = 23;
            // 
            // lblcontent
            // 
            this.lblcontent.AutoSize = true;
            this.lblcontent.BackColor = System.Drawing.Color.Transparent;
            this.lblcontent.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblcontent.Location = new System.Drawing.Point(403, 8);
            this.lblcontent.Name = "lblcontent";
            this.lblcontent.Size = new System.Drawing.Size(63, 13);
            this.lblcontent.TabIndex = 21;
            this.lblcontent.Text = "Content:";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.BackColor = System.Drawing.Color.Transparent;
            this.lblType.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblType.Location = new System.Drawing.Point(1, 8);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(42, 13);
            this.lblType.TabIndex = 14;
            this.lblType.Text = "Type:";
            // 
            // lblOtherDatetimetxt
            // 
            this.lblOtherDatetimetxt.AutoSize = true;
            this.lblOtherDatetimetxt.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherDatetimetxt.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblOtherDatetimetxt.Location = new System.Drawing.Point(235, 10);
            this.lblOtherDatetimetxt.Name = "lblOtherDatetimetxt";
            this.lblOtherDatetimetxt.Size = new System.Drawing.Size(70, 13);
            this.lblOtherDatetimetxt.TabIndex = 18;
            this.lblOtherDatetimetxt.Text = "DateTime:";
            // 
            // lblOtherDatetime
            // 
            this.lblOtherDatetime.AutoSize = true;
            this.lblOtherDatetime.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherDatetime.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblOtherDatetime.Location = new System.Drawing.Point(162, 10);
            this.lblOtherDatetime.Name = "lblOtherDatetime";
            this.lblOtherDatetime.Size = new System.Drawing.Size(70, 13);
            this.lblOtherDatetime.TabIndex = 16;
            this.lblOtherDatetime.Text = "DateTime:";
            // 
            // pnlCallDetail
            // 
            this.pnlCallDetail.BackColor = System.Drawing.Color.Transparent;
            this.pnlCallDetail.Controls.Add(this.btnSave);
            this.pnlCallDetail.Controls.Add(this.txtRemake);
            this.pnlCallDetail.Controls.Add(this.panelUserPaint5);
            this.pnlCallDetail.Controls.Add(this.pnlCallDetailLeft);
            this.pnlCallDetail.Location = new System.Drawing.Point(14, 13);
            this.pnlCallDetail.Name = "pnlCallDetail";
            this.pnlCallDetail.Size = new System.Drawing.Size(704, 62);
            this.pnlCallDetail.TabIndex = 15;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(540, 27);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(48, 28);
            this.btnSave.TabIndex = 23;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtRemake
            // 
            this.txtRemake.BackColor = System.Drawing.Color.FromArgb(186, 192, 233);
            this.txtRemake.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRemake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRemake.ForeColor = System.Drawing.Color.Black;
            this.txtRemake.Location = new System.Drawing.Point(470, 10);
            this.txtRemake.MaxLength = 256;
            this.txtRemake.Multiline = true;
            this.txtRemake.Name = "txtRemake";
            this.txtRemake.Size = new System.Drawing.Size(234, 52);
            this.txtRemake.TabIndex = 15;
            this.txtRemake.SizeChanged += new System.EventHandler(this.txtRemake_SizeChanged);
            // 
            // panelUserPaint5
            // 
            this.panelUserPaint5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUserPaint5.Location = new System.Drawing.Point(470, 0);
            this.panelUserPaint5.Name = "panelUserPaint5";
            this.panelUserPaint5.Size = new System.Drawing.Size(234, 10);
            this.panelUserPaint5.TabIndex = 13;
            // 
            // UCLogDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(115, 119, 147);
            this.Controls.Add(this.pnlCallDetail);
            this.Controls.Add(this.pnlOtherDetail);
            this.Controls.Add(this.pnlMessageDetail);
            this.Name = "UCLogDetail";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(724, 272);
            this.pnlCallDetailLeft.ResumeLayout(false);
            this.pnlCallDetailLeft.PerformLayout();
            this.pnlMessageDetail.ResumeLayout(false);
            this.pnlMsgDetailText.ResumeLayout(false);
            this.pnlMsgDetailText.PerformLayout();
            this.pnlMsgDetailLeft.ResumeLayout(false);
            this.pnlMsgDetailLeft.PerformLayout();
            this.pnlOtherDetail.ResumeLayout(false);
            this.panelUserPaint2.ResumeLayout(false);
            this.panelUserPaint2.PerformLayout();
            this.panelUserPaint4.ResumeLayout(false);
            this.panelUserPaint4.PerformLayout();
            this.pnlCallDetail.ResumeLayout(false);
            this.pnlCallDetail.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

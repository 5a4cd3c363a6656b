/*
 * A user control that shows one sent message: a top bar with the sender's name, a read-only
 * multiline text box with the content, and the send time at the lower right. The constructor sizes
 * the control's height from the text's line count and gives the control a fresh unique Name. Mouse
 * handlers shared across the child panels show a close button while the pointer is over the
 * message. Clicking that button sends a "CloseTMSendControlEvent" command to the business center,
 * carrying this control's Name and a target key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ControlFactroy;
using BusinessCenter;
using ClientConfig;

namespace MessagePlugin
{
    public class UCSendFrom : UserControl
    {
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Together with _sendType, forms the target key sent by the close command.
        /// </summary>
        private string _targetID = null;

        private string _sendFromName;

        private string _sendType;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private Panel pnlTopBottom;
        private Panel pnlRightCorner;
        private Panel panel1;
        private Label lblSender;
        private Panel pnlbottom;
        private Panel pnlMain;
        private TextBox txtSendText;
        private Panel pnlLeftCorner;
        private Label lblSendTime;
        private MyButton btnClose;

        /// <summary>
        /// Reports the height the constructor derived from the message's line count.
        /// </summary>
        public int ControlHight
        {
            get { return this.Height; }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public UCSendFrom(string targetID, string sendContent, string sendtime, string sendType, string sendFromName)
        {
            InitializeComponent();

            try
            {
                pnlMain.Padding = new Padding(16, 0, 12, 0);
                this.btnClose.Size = new Size(12, 12);
                this.pnlLeftCorner.Size = new Size(12, 12);
                this.pnlTop.Height = 30;
                this.pnlTopBottom.Height = 12;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);

                this._font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
                this._titleFont = ClientConfig.AppConfig.GetInstance.LittleFontBold;

                txtSendText.Font = this._font;
                lblSender.Font = this.lblSender.Font = new Font(_font.Name, 12, FontStyle.Bold, GraphicsUnit.Pixel, _font.GdiCharSet);

                txtSendText.Text = sendContent;

                _sendType = sendType;
                _sendFromName = sendFromName;

                _targetID = targetID;

                // GetLineFromCharIndex at the text's end gives the zero-based index of the last
                // line. Text with index below 3 gets 12*3+32 = 68 pixels. Index 5 gives
                // 12*(5+3)+64 = 160.
                int sendRichLines = txtSendText.GetLineFromCharIndex(this.txtSendText.Text.Length);
                if (sendRichLines < 3)
                {
                    sendRichLines = 3;
                    this.Height = 12 * sendRichLines + 32;
                }
                else
                {
                    this.Height = 12 * (sendRichLines + 3) + 32 + 32;
                }
                lblSender.Text = sendFromName;
                lblSendTime.Text = sendtime;
                // Right-aligns the auto-sized time label 18 pixels from the control's right edge.
                lblSendTime.Location = new Point(this.Width - lblSendTime.Width - 18, lblSendTime.Location.Y);


                // The 32-hex-digit GUID lets the close command identify this exact instance.
                this.Name = Guid.NewGuid().ToString("N");
                this.btnClose.Visible = false;
            }
            catch
            { }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            SendMessageBusinessData sendSetDefaultPicInfo = new SendMessageBusinessData();
            sendSetDefaultPicInfo.SetCommandGUID(GlobalCommandName.GUID);
            sendSetDefaultPicInfo.SetCommandName("CloseTMSendControlEvent");
            sendSetDefaultPicInfo.ControlName = this.Name;
            // The target key is the target ID followed directly by the send type.
            sendSetDefaultPicInfo.TargetName = _targetID + _sendType;
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(sendSetDefaultPicInfo);
        }

        /// <summary>
        /// Wired to MouseMove on the text box, main panel, bottom panel and top strip, so hovering
        /// any of them reveals the close button.
        /// </summary>
        private void txtSendText_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
            this.btnClose.Visible = true;
        }

        private void txtSendText_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
            // The button is hidden only when the cursor has left the whole control, so moving
            // between child panels keeps it visible.
            if (!(this.ClientRectangle.Contains(this.PointToClient(Cursor.Position))))
            {
                this.btnClose.Visible = false;
            }
        }

        private void pnlMain_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
            Point p = new Point(Cursor.Position.X, Cursor.Position.Y);
            // Unlike the text box handler, this tests the cursor against pnlMain's client
            // rectangle rather than the whole control's.
            if (!(this.pnlMain.ClientRectangle.Contains(this.PointToClient(p))))
            {
                this.btnClose.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out in reverse order of addition, so pnlTop and pnlbottom claim
        /// their edges first and pnlMain fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSendFrom));
            this.pnlTop = new Panel();
            this.btnClose = new MyButton();
            this.lblSender = new Label();
            this.pnlTopBottom = new Panel();
            this.pnlLeftCorner = new Panel();
            this.pnlRightCorner = new Panel();
            this.panel1 = new Panel();
            this.pnlbottom = new Panel();
            this.pnlMain = new Panel();
            this.lblSendTime = new Label();
            this.txtSendText = new TextBox();
            this.pnlTop.SuspendLayout();
            this.pnlTopBottom.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(221, 224, 244);
            this.pnlTop.Controls.Add(this.btnClose);
            this.pnlTop.Controls.Add(this.lblSender);
            this.pnlTop.Controls.Add(this.pnlTopBottom);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(604, 30);
            this.pnlTop.TabIndex = 0;
            this.pnlTop.MouseLeave += new EventHandler(this.txtSendText_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = Color.FromArgb(124, 197, 118);
            this.btnClose.BackgroundImage = Resource.delete;
            this.btnClose.BackMouseDownImage = Resource.delete_down;
            this.btnClose.BackMouseOnImage = Resource.delete_on;
            this.btnClose.BackNormalImage = Resource.delete;
            this.btnClose.Location = new Point(579, 18);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(12, 12);
            this.btnClose.TabIndex = 8;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblSender
            // 
            this.lblSender.AutoSize = true;
            this.lblSender.Font = new Font("SimSun", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lblSender.ForeColor = Color.FromArgb(78, 82, 129);
            this.lblSender.Location = new Point(3, 0);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new Size(56, 13);
            this.lblSender.TabIndex = 2;
            this.lblSender.Text = "lblFrom";
            // 
            // pnlTopBottom
            // 
            this.pnlTopBottom.BackColor = Color.FromArgb(124, 197, 118);
            this.pnlTopBottom.Controls.Add(this.pnlLeftCorner);
            this.pnlTopBottom.Controls.Add(this.pnlRightCorner);
            this.pnlTopBottom.Controls.Add(this.panel1);
            this.pnlTopBottom.Dock = DockStyle.Bottom;
            this.pnlTopBottom.Location = new Point(0, 18);
            this.pnlTopBottom.Name = "pnlTopBottom";
            this.pnlTopBottom.Size = new Size(604, 12);
            this.pnlTopBottom.TabIndex = 0;
            this.pnlTopBottom.MouseLeave += new EventHandler(this.txtSendText_MouseLeave);
            this.pnlTopBottom.MouseMove += new MouseEventHandler(this.txtSendText_MouseMove);
            // 
            // pnlLeftCorner
            // 
            this.pnlLeftCorner.BackColor = Color.FromArgb(221, 224, 244);
            this.pnlLeftCorner.BackgroundImage = (Image)resources.GetObject("pnlLeftCorner.BackgroundImage");
            this.pnlLeftCorner.BackgroundImageLayout = ImageLayout.None;
            this.pnlLeftCorner.Dock = DockStyle.Left;
            this.pnlLeftCorner.Location = new Point(4, 0);
            this.pnlLeftCorner.Name = "pnlLeftCorner";
            this.pnlLeftCorner.Size = new Size(12, 12);
            this.pnlLeftCorner.TabIndex = 8;
            // 
            // pnlRightCorner
            // 
            this.pnlRightCorner.BackColor = Color.FromArgb(221, 224, 244);
            this.pnlRightCorner.Dock = DockStyle.Right;
            this.pnlRightCorner.Location = new Point(592, 0);
            this.pnlRightCorner.Name = "pnlRightCorner";
            this.pnlRightCorner.Size = new Size(12, 12);
            this.pnlRightCorner.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(221, 224, 244);
            this.panel1.BackgroundImageLayout = ImageLayout.None;
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(4, 12);
            this.panel1.TabIndex = 0;
            // 
            // pnlbottom
            // 
            this.pnlbottom.BackColor = Color.FromArgb(221, 224, 244);
            this.pnlbottom.Dock = DockStyle.Bottom;
            this.pnlbottom.Location = new Point(0, 105);
            this.pnlbottom.Name = "pnlbottom";
            this.pnlbottom.Size = new Size(604, 12);
            this.pnlbottom.TabIndex = 2;
            this.pnlbottom.MouseLeave += new EventHandler(this.txtSendText_MouseLeave);
            this.pnlbottom.MouseMove += new MouseEventHandler(this.txtSendText_MouseMove);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = Color.FromArgb(221, 224, 244);
            this.pnlMain.Controls.Add(this.lblSendTime);
            this.pnlMain.Controls.Add(this.txtSendText);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 30);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new Padding(16, 0, 12, 0);
            this.pnlMain.Size = new Size(604, 75);
            this.pnlMain.TabIndex = 3;
            this.pnlMain.MouseLeave += new EventHandler(this.pnlMain_MouseLeave);
            this.pnlMain.MouseMove += new MouseEventHandler(this.txtSendText_MouseMove);
            // 
            // lblSendTime
            // 
            this.lblSendTime.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblSendTime.AutoSize = true;
            this.lblSendTime.BackColor = Color.FromArgb(124, 197, 118);
            this.lblSendTime.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lblSendTime.ForeColor = Color.FromArgb(202, 242, 198);
            this.lblSendTime.Location = new Point(535, 60);
            this.lblSendTime.Name = "lblSendTime";
            this.lblSendTime.Size = new Size(35, 12);
            this.lblSendTime.TabIndex = 3;
            this.lblSendTime.Text = "19:15";
            // 
            // txtSendText
            // 
            this.txtSendText.BackColor = Color.FromArgb(124, 197, 118);
            this.txtSendText.BorderStyle = BorderStyle.None;
            this.txtSendText.Dock = DockStyle.Fill;
            this.txtSendText.ForeColor = Color.White;
            this.txtSendText.Location = new Point(16, 0);
            this.txtSendText.Multiline = true;
            this.txtSendText.Name = "txtSendText";
            this.txtSendText.ReadOnly = true;
            this.txtSendText.Size = new Size(576, 75);
            this.txtSendText.TabIndex = 0;
            this.txtSendText.TabStop = false;
            this.txtSendText.MouseLeave += new EventHandler(this.txtSendText_MouseLeave);
            this.txtSendText.MouseMove += new MouseEventHandler(this.txtSendText_MouseMove);
            // 
            // UCSendFrom
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(47, 50, 76);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlbottom);
            this.Controls.Add(this.pnlTop);
            this.Name = "UCSendFrom";
            this.Size = new Size(604, 117);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlTopBottom.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

namespace AdminSetPlugin
{
    partial class UCMailManage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCMailManage));
            this.pnlPOP3 = new ControlFactroy.PanelUserPaint();
            this.numInterval = new System.Windows.Forms.TextBox();
            this.lblSecond = new System.Windows.Forms.Label();
            this.lblPop3Timer = new System.Windows.Forms.Label();
            this.btnTestPop3 = new ControlFactroy.MyButton();
            this.txtPopPwd = new System.Windows.Forms.TextBox();
            this.txtPopUserName = new System.Windows.Forms.TextBox();
            this.lblPopPwd = new System.Windows.Forms.Label();
            this.lblPopUserName = new System.Windows.Forms.Label();
            this.cbxPOP3LoginType = new ControlFactroy.ComBoxControl();
            this.lblPOP3LoginType = new System.Windows.Forms.Label();
            this.ucChkPop3UseSSL = new ControlFactroy.UCCheckBoxS();
            this.txtPOP3ServerPort = new System.Windows.Forms.TextBox();
            this.lblPOP3ServerPort = new System.Windows.Forms.Label();
            this.txtPOP3ServerIP = new System.Windows.Forms.TextBox();
            this.lblPOP3ServerIP = new System.Windows.Forms.Label();
            this.ucChkForwardEmailToRadio = new ControlFactroy.UCCheckBoxS();
            this.pnlSMTP = new ControlFactroy.PanelUserPaint();
            this.btnTestSMT = new ControlFactroy.MyButton();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.cbxSMTPLoginType = new ControlFactroy.ComBoxControl();
            this.lblSMTPLoginType = new System.Windows.Forms.Label();
            this.ucChkUseSSL = new ControlFactroy.UCCheckBoxS();
            this.txtSMTPServerPort = new System.Windows.Forms.TextBox();
            this.lblSMTPServerPort = new System.Windows.Forms.Label();
            this.txtSMTPServerIP = new System.Windows.Forms.TextBox();
            this.lblSMTPServerIP = new System.Windows.Forms.Label();
            this.lblRecipients = new System.Windows.Forms.Label();
            this.txtRecipients = new System.Windows.Forms.TextBox();
            this.txtSender = new System.Windows.Forms.TextBox();
            this.lblSender = new System.Windows.Forms.Label();
            this.ucChkSendOutputMessage = new ControlFactroy.UCCheckBoxS();
            this.ucChkSendInputMessage = new ControlFactroy.UCCheckBoxS();
            this.ucChkSendAlarmMessage = new ControlFactroy.UCCheckBoxS();
            this.mailtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlGroupType = new ControlFactroy.PanelUserPaint();
            this.btnSMTP = new ControlFactroy.MyButton();
            this.btnPOP3 = new ControlFactroy.MyButton();
            this.pnlTopLine = new ControlFactroy.PanelExt();
            this.pnlMailTilte = new ControlFactroy.PanelUserPaint();
            this.pnlPOP3.SuspendLayout();
            this.pnlSMTP.SuspendLayout();
            this.pnlGroupType.SuspendLayout();
            this.pnlMailTilte.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPOP3
            // 
            this.pnlPOP3.Controls.Add(this.numInterval);
            this.pnlPOP3.Controls.Add(this.lblSecond);
            this.pnlPOP3.Controls.Add(this.lblPop3Timer);
            this.pnlPOP3.Controls.Add(this.btnTestPop3);
            this.pnlPOP3.Controls.Add(this.txtPopPwd);
            this.pnlPOP3.Controls.Add(this.txtPopUserName);
            this.pnlPOP3.Controls.Add(this.lblPopPwd);
            this.pnlPOP3.Controls.Add(this.lblPopUserName);
            this.pnlPOP3.Controls.Add(this.cbxPOP3LoginType);
            this.pnlPOP3.Controls.Add(this.lblPOP3LoginType);
            this.pnlPOP3.Controls.Add(this.ucChkPop3UseSSL);
            this.pnlPOP3.Controls.Add(this.txtPOP3ServerPort);
            this.pnlPOP3.Controls.Add(this.lblPOP3ServerPort);
            this.pnlPOP3.Controls.Add(this.txtPOP3ServerIP);
            this.pnlPOP3.Controls.Add(this.lblPOP3ServerIP);
            this.pnlPOP3.Controls.Add(this.ucChkForwardEmailToRadio);
            this.pnlPOP3.Location = new System.Drawing.Point(3, 329);
            this.pnlPOP3.Name = "pnlPOP3";
            this.pnlPOP3.Size = new System.Drawing.Size(554, 243);
            this.pnlPOP3.TabIndex = 36;
            // 
            // numInterval
            // 
            this.numInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numInterval.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.numInterval.Location = new System.Drawing.Point(167, 227);
            this.numInterval.MaxLength = 5;
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new System.Drawing.Size(66, 22);
            this.numInterval.TabIndex = 79;
            this.numInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numInterval_KeyPress);
            this.numInterval.MouseEnter += new System.EventHandler(this.numInterval_MouseEnter);
            // 
            // lblSecond
            // 
            this.lblSecond.AutoSize = true;
            this.lblSecond.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecond.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSecond.Location = new System.Drawing.Point(239, 230);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(31, 16);
            this.lblSecond.TabIndex = 78;
            this.lblSecond.Text = "Sec";
            // 
            // lblPop3Timer
            // 
            this.lblPop3Timer.AutoSize = true;
            this.lblPop3Timer.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPop3Timer.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPop3Timer.Location = new System.Drawing.Point(11, 230);
            this.lblPop3Timer.Name = "lblPop3Timer";
            this.lblPop3Timer.Size = new System.Drawing.Size(92, 16);
            this.lblPop3Timer.TabIndex = 76;
            this.lblPop3Timer.Text = "Time Interval";
            // 
            // btnTestPop3
            // 
            this.btnTestPop3.BackgroundImage = Resource.btn_sendtestmsg;
            this.btnTestPop3.BackMouseDownImage = Resource.btn_sendtestmsg_down;
            this.btnTestPop3.BackMouseOnImage = Resource.btn_sendtestmsg_on;
            this.btnTestPop3.BackNormalImage = Resource.btn_sendtestmsg;
            this.btnTestPop3.Location = new System.Drawing.Point(163, 259);
            this.btnTestPop3.Name = "btnTestPop3";
            this.btnTestPop3.Size = new System.Drawing.Size(163, 30);
            this.btnTestPop3.TabIndex = 7;
            this.btnTestPop3.Text = "Receive test Message";
            this.btnTestPop3.UseVisualStyleBackColor = true;
            this.btnTestPop3.Click += new System.EventHandler(this.btnTestPop3_Click);
            // 
            // txtPopPwd
            // 
            this.txtPopPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPopPwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPopPwd.Location = new System.Drawing.Point(264, 195);
            this.txtPopPwd.MaxLength = 16;
            this.txtPopPwd.Name = "txtPopPwd";
            this.txtPopPwd.PasswordChar = '*';
            this.txtPopPwd.Size = new System.Drawing.Size(202, 22);
            this.txtPopPwd.TabIndex = 5;
            // 
            // txtPopUserName
            // 
            this.txtPopUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPopUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPopUserName.Location = new System.Drawing.Point(264, 164);
            this.txtPopUserName.Name = "txtPopUserName";
            this.txtPopUserName.Size = new System.Drawing.Size(202, 22);
            this.txtPopUserName.TabIndex = 4;
            // 
            // lblPopPwd
            // 
            this.lblPopPwd.AutoSize = true;
            this.lblPopPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPopPwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPopPwd.Location = new System.Drawing.Point(164, 198);
            this.lblPopPwd.Name = "lblPopPwd";
            this.lblPopPwd.Size = new System.Drawing.Size(69, 16);
            this.lblPopPwd.TabIndex = 74;
            this.lblPopPwd.Text = "Password";
            // 
            // lblPopUserName
            // 
            this.lblPopUserName.AutoSize = true;
            this.lblPopUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPopUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPopUserName.Location = new System.Drawing.Point(164, 167);
            this.lblPopUserName.Name = "lblPopUserName";
            this.lblPopUserName.Size = new System.Drawing.Size(73, 16);
            this.lblPopUserName.TabIndex = 73;
            this.lblPopUserName.Text = "UserName";
            // 
            // cbxPOP3LoginType
            // 
            this.cbxPOP3LoginType.ControlHeight = 24;
            this.cbxPOP3LoginType.DataType = 0;
            this.cbxPOP3LoginType.Location = new System.Drawing.Point(167, 131);
            this.cbxPOP3LoginType.Margin = new System.Windows.Forms.Padding(4);
            this.cbxPOP3LoginType.Name = "cbxPOP3LoginType";
            this.cbxPOP3LoginType.NodeColor = System.Drawing.Color.Empty;
            this.cbxPOP3LoginType.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxPOP3LoginType.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxPOP3LoginType.ReturnSelectTag = "";
            this.cbxPOP3LoginType.SelectID = "";
            this.cbxPOP3LoginType.SendGroupType = ((uint)(0u));
            this.cbxPOP3LoginType.SendToRadioID = ((uint)(0u));
            this.cbxPOP3LoginType.ShowDataTable = null;
            this.cbxPOP3LoginType.Size = new System.Drawing.Size(299, 24);
            this.cbxPOP3LoginType.TabIndex = 3;
            this.cbxPOP3LoginType.Tag = "TOPONE";
            this.cbxPOP3LoginType.TreeDoubleClick = false;
            // 
            // lblPOP3LoginType
            // 
            this.lblPOP3LoginType.AutoSize = true;
            this.lblPOP3LoginType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPOP3LoginType.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPOP3LoginType.Location = new System.Drawing.Point(10, 131);
            this.lblPOP3LoginType.Name = "lblPOP3LoginType";
            this.lblPOP3LoginType.Size = new System.Drawing.Size(110, 16);
            this.lblPOP3LoginType.TabIndex = 69;
            this.lblPOP3LoginType.Text = "POP3LoginType";
            // 
            // ucChkPop3UseSSL
            // 
            this.ucChkPop3UseSSL.Location = new System.Drawing.Point(169, 99);
            this.ucChkPop3UseSSL.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkPop3UseSSL.Name = "ucChkPop3UseSSL";
            this.ucChkPop3UseSSL.Selected = false;
            this.ucChkPop3UseSSL.SetShowText = "";
            this.ucChkPop3UseSSL.SetTag = "";
            this.ucChkPop3UseSSL.Size = new System.Drawing.Size(188, 20);
            this.ucChkPop3UseSSL.TabIndex = 68;
            // 
            // txtPOP3ServerPort
            // 
            this.txtPOP3ServerPort.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPOP3ServerPort.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPOP3ServerPort.Location = new System.Drawing.Point(169, 71);
            this.txtPOP3ServerPort.MaxLength = 5;
            this.txtPOP3ServerPort.Name = "txtPOP3ServerPort";
            this.txtPOP3ServerPort.Size = new System.Drawing.Size(297, 22);
            this.txtPOP3ServerPort.TabIndex = 2;
            this.txtPOP3ServerPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPOP3ServerPort_KeyPress);
            // 
            // lblPOP3ServerPort
            // 
            this.lblPOP3ServerPort.AutoSize = true;
            this.lblPOP3ServerPort.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPOP3ServerPort.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPOP3ServerPort.Location = new System.Drawing.Point(11, 74);
            this.lblPOP3ServerPort.Name = "lblPOP3ServerPort";
            this.lblPOP3ServerPort.Size = new System.Drawing.Size(119, 16);
            this.lblPOP3ServerPort.TabIndex = 67;
            this.lblPOP3ServerPort.Text = "POP3 Server Port";
            // 
            // txtPOP3ServerIP
            // 
            this.txtPOP3ServerIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPOP3ServerIP.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPOP3ServerIP.Location = new System.Drawing.Point(169, 38);
            this.txtPOP3ServerIP.MaxLength = 30;
            this.txtPOP3ServerIP.Name = "txtPOP3ServerIP";
            this.txtPOP3ServerIP.Size = new System.Drawing.Size(297, 22);
            this.txtPOP3ServerIP.TabIndex = 1;
            // 
            // lblPOP3ServerIP
            // 
            this.lblPOP3ServerIP.AutoSize = true;
            this.lblPOP3ServerIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPOP3ServerIP.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPOP3ServerIP.Location = new System.Drawing.Point(11, 41);
            this.lblPOP3ServerIP.Name = "lblPOP3ServerIP";
            this.lblPOP3ServerIP.Size = new System.Drawing.Size(150, 16);
            this.lblPOP3ServerIP.TabIndex = 65;
            this.lblPOP3ServerIP.Text = "POP3 server host or IP";
            // 
            // ucChkForwardEmailToRadio
            // 
            this.ucChkForwardEmailToRadio.Location = new System.Drawing.Point(14, 11);
            this.ucChkForwardEmailToRadio.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkForwardEmailToRadio.Name = "ucChkForwardEmailToRadio";
            this.ucChkForwardEmailToRadio.Selected = false;
            this.ucChkForwardEmailToRadio.SetShowText = "";
            this.ucChkForwardEmailToRadio.SetTag = "";
            this.ucChkForwardEmailToRadio.Size = new System.Drawing.Size(387, 20);
            this.ucChkForwardEmailToRadio.TabIndex = 0;
            // 
            // pnlSMTP
            // 
            this.pnlSMTP.Controls.Add(this.btnTestSMT);
            this.pnlSMTP.Controls.Add(this.txtPwd);
            this.pnlSMTP.Controls.Add(this.txtUserName);
            this.pnlSMTP.Controls.Add(this.lblPwd);
            this.pnlSMTP.Controls.Add(this.lblUserName);
            this.pnlSMTP.Controls.Add(this.cbxSMTPLoginType);
            this.pnlSMTP.Controls.Add(this.lblSMTPLoginType);
            this.pnlSMTP.Controls.Add(this.ucChkUseSSL);
            this.pnlSMTP.Controls.Add(this.txtSMTPServerPort);
            this.pnlSMTP.Controls.Add(this.lblSMTPServerPort);
            this.pnlSMTP.Controls.Add(this.txtSMTPServerIP);
            this.pnlSMTP.Controls.Add(this.lblSMTPServerIP);
            this.pnlSMTP.Controls.Add(this.lblRecipients);
            this.pnlSMTP.Controls.Add(this.txtRecipients);
            this.pnlSMTP.Controls.Add(this.txtSender);
            this.pnlSMTP.Controls.Add(this.lblSender);
            this.pnlSMTP.Controls.Add(this.ucChkSendOutputMessage);
            this.pnlSMTP.Controls.Add(this.ucChkSendInputMessage);
            this.pnlSMTP.Controls.Add(this.ucChkSendAlarmMessage);
            this.pnlSMTP.Location = new System.Drawing.Point(3, 37);
            this.pnlSMTP.Name = "pnlSMTP";
            this.pnlSMTP.Size = new System.Drawing.Size(557, 342);
            this.pnlSMTP.TabIndex = 35;
            // 
            // btnTestSMT
            // 
            this.btnTestSMT.BackgroundImage = Resource.btn_sendtestmsg;
            this.btnTestSMT.BackMouseDownImage = Resource.btn_sendtestmsg_down;
            this.btnTestSMT.BackMouseOnImage = Resource.btn_sendtestmsg_on;
            this.btnTestSMT.BackNormalImage = Resource.btn_sendtestmsg;
            this.btnTestSMT.Location = new System.Drawing.Point(166, 332);
            this.btnTestSMT.Name = "btnTestSMT";
            this.btnTestSMT.Size = new System.Drawing.Size(163, 30);
            this.btnTestSMT.TabIndex = 10;
            this.btnTestSMT.Text = "Send test Message";
            this.btnTestSMT.UseVisualStyleBackColor = true;
            this.btnTestSMT.Click += new System.EventHandler(this.btnTestSMT_Click);
            // 
            // txtPwd
            // 
            this.txtPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPwd.Location = new System.Drawing.Point(267, 299);
            this.txtPwd.MaxLength = 16;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(199, 22);
            this.txtPwd.TabIndex = 9;
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtUserName.Location = new System.Drawing.Point(267, 268);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(199, 22);
            this.txtUserName.TabIndex = 8;
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPwd.Location = new System.Drawing.Point(163, 302);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(69, 16);
            this.lblPwd.TabIndex = 61;
            this.lblPwd.Text = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblUserName.Location = new System.Drawing.Point(163, 271);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(73, 16);
            this.lblUserName.TabIndex = 60;
            this.lblUserName.Text = "UserName";
            // 
            // cbxSMTPLoginType
            // 
            this.cbxSMTPLoginType.ControlHeight = 24;
            this.cbxSMTPLoginType.DataType = 0;
            this.cbxSMTPLoginType.Location = new System.Drawing.Point(166, 235);
            this.cbxSMTPLoginType.Margin = new System.Windows.Forms.Padding(4);
            this.cbxSMTPLoginType.Name = "cbxSMTPLoginType";
            this.cbxSMTPLoginType.NodeColor = System.Drawing.Color.Empty;
            this.cbxSMTPLoginType.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxSMTPLoginType.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxSMTPLoginType.ReturnSelectTag = "";
            this.cbxSMTPLoginType.SelectID = "";
            this.cbxSMTPLoginType.SendGroupType = ((uint)(0u));
            this.cbxSMTPLoginType.SendToRadioID = ((uint)(0u));
            this.cbxSMTPLoginType.ShowDataTable = null;
            this.cbxSMTPLoginType.Size = new System.Drawing.Size(300, 24);
            this.cbxSMTPLoginType.TabIndex = 7;
            this.cbxSMTPLoginType.Tag = "TOPONE";
            this.cbxSMTPLoginType.TreeDoubleClick = false;
            // 
            // lblSMTPLoginType
            // 
            this.lblSMTPLoginType.AutoSize = true;
            this.lblSMTPLoginType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSMTPLoginType.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSMTPLoginType.Location = new System.Drawing.Point(9, 235);
            this.lblSMTPLoginType.Name = "lblSMTPLoginType";
            this.lblSMTPLoginType.Size = new System.Drawing.Size(112, 16);
            this.lblSMTPLoginType.TabIndex = 56;
            this.lblSMTPLoginType.Text = "SMTPLoginType";
            // 
            // ucChkUseSSL
            // 
            this.ucChkUseSSL.Location = new System.Drawing.Point(168, 203);
            this.ucChkUseSSL.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkUseSSL.Name = "ucChkUseSSL";
            this.ucChkUseSSL.Selected = false;
            this.ucChkUseSSL.SetShowText = "";
            this.ucChkUseSSL.SetTag = "";
            this.ucChkUseSSL.Size = new System.Drawing.Size(188, 20);
            this.ucChkUseSSL.TabIndex = 6;
            // 
            // txtSMTPServerPort
            // 
            this.txtSMTPServerPort.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSMTPServerPort.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtSMTPServerPort.Location = new System.Drawing.Point(168, 175);
            this.txtSMTPServerPort.MaxLength = 5;
            this.txtSMTPServerPort.Name = "txtSMTPServerPort";
            this.txtSMTPServerPort.Size = new System.Drawing.Size(298, 22);
            this.txtSMTPServerPort.TabIndex = 5;
            this.txtSMTPServerPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSMTPServerPort_KeyPress);
            // 
            // lblSMTPServerPort
            // 
            this.lblSMTPServerPort.AutoSize = true;
            this.lblSMTPServerPort.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSMTPServerPort.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSMTPServerPort.Location = new System.Drawing.Point(10, 178);
            this.lblSMTPServerPort.Name = "lblSMTPServerPort";
            this.lblSMTPServerPort.Size = new System.Drawing.Size(121, 16);
            this.lblSMTPServerPort.TabIndex = 54;
            this.lblSMTPServerPort.Text = "SMTP Server Port";
            // 
            // txtSMTPServerIP
            // 
            this.txtSMTPServerIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSMTPServerIP.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtSMTPServerIP.Location = new System.Drawing.Point(168, 142);
            this.txtSMTPServerIP.MaxLength = 30;
            this.txtSMTPServerIP.Name = "txtSMTPServerIP";
            this.txtSMTPServerIP.Size = new System.Drawing.Size(298, 22);
            this.txtSMTPServerIP.TabIndex = 4;
            // 
            // lblSMTPServerIP
            // 
            this.lblSMTPServerIP.AutoSize = true;
            this.lblSMTPServerIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSMTPServerIP.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSMTPServerIP.Location = new System.Drawing.Point(10, 145);
            this.lblSMTPServerIP.Name = "lblSMTPServerIP";
            this.lblSMTPServerIP.Size = new System.Drawing.Size(152, 16);
            this.lblSMTPServerIP.TabIndex = 52;
            this.lblSMTPServerIP.Text = "SMTP server host or IP";
            // 
            // lblRecipients
            // 
            this.lblRecipients.AutoSize = true;
            this.lblRecipients.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecipients.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRecipients.Location = new System.Drawing.Point(10, 96);
            this.lblRecipients.Name = "lblRecipients";
            this.lblRecipients.Size = new System.Drawing.Size(74, 16);
            this.lblRecipients.TabIndex = 50;
            this.lblRecipients.Text = "Recipients";
            // 
            // txtRecipients
            // 
            this.txtRecipients.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRecipients.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtRecipients.Location = new System.Drawing.Point(168, 90);
            this.txtRecipients.MaxLength = 500;
            this.txtRecipients.Multiline = true;
            this.txtRecipients.Name = "txtRecipients";
            this.txtRecipients.Size = new System.Drawing.Size(298, 43);
            this.txtRecipients.TabIndex = 3;
            this.txtRecipients.MouseEnter += new System.EventHandler(this.txtRecipients_MouseEnter);
            // 
            // txtSender
            // 
            this.txtSender.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSender.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtSender.Location = new System.Drawing.Point(168, 59);
            this.txtSender.MaxLength = 100;
            this.txtSender.Name = "txtSender";
            this.txtSender.Size = new System.Drawing.Size(298, 22);
            this.txtSender.TabIndex = 2;
            // 
            // lblSender
            // 
            this.lblSender.AutoSize = true;
            this.lblSender.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSender.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSender.Location = new System.Drawing.Point(10, 59);
            this.lblSender.Name = "lblSender";
            this.lblSender.Size = new System.Drawing.Size(54, 16);
            this.lblSender.TabIndex = 48;
            this.lblSender.Text = "Sender";
            // 
            // ucChkSendOutputMessage
            // 
            this.ucChkSendOutputMessage.Location = new System.Drawing.Point(12, 33);
            this.ucChkSendOutputMessage.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkSendOutputMessage.Name = "ucChkSendOutputMessage";
            this.ucChkSendOutputMessage.Selected = false;
            this.ucChkSendOutputMessage.SetShowText = "";
            this.ucChkSendOutputMessage.SetTag = "";
            this.ucChkSendOutputMessage.Size = new System.Drawing.Size(387, 20);
            this.ucChkSendOutputMessage.TabIndex = 1;
            // 
            // ucChkSendInputMessage
            // 
            this.ucChkSendInputMessage.Location = new System.Drawing.Point(12, 7);
            this.ucChkSendInputMessage.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkSendInputMessage.Name = "ucChkSendInputMessage";
            this.ucChkSendInputMessage.Selected = false;
            this.ucChkSendInputMessage.SetShowText = "";
            this.ucChkSendInputMessage.SetTag = "";
            this.ucChkSendInputMessage.Size = new System.Drawing.Size(387, 20);
            this.ucChkSendInputMessage.TabIndex = 0;
            // 
            // ucChkSendAlarmMessage
            // 
            this.ucChkSendAlarmMessage.Location = new System.Drawing.Point(16, 298);
            this.ucChkSendAlarmMessage.Margin = new System.Windows.Forms.Padding(4);
            this.ucChkSendAlarmMessage.Name = "ucChkSendAlarmMessage";
            this.ucChkSendAlarmMessage.Selected = false;
            this.ucChkSendAlarmMessage.SetShowText = "";
            this.ucChkSendAlarmMessage.SetTag = "";
            this.ucChkSendAlarmMessage.Size = new System.Drawing.Size(94, 20);
            this.ucChkSendAlarmMessage.TabIndex = 0;
            this.ucChkSendAlarmMessage.Visible = false;
            // 
            // pnlGroupType
            // 
            this.pnlGroupType.BackColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.pnlGroupType.Controls.Add(this.btnPOP3);
            this.pnlGroupType.Controls.Add(this.btnSMTP);
            this.pnlGroupType.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGroupType.Location = new System.Drawing.Point(0, 0);
            this.pnlGroupType.Name = "pnlGroupType";
            this.pnlGroupType.Size = new System.Drawing.Size(359, 32);
            this.pnlGroupType.TabIndex = 2;
            // 
            // btnSMTP
            // 
            this.btnSMTP.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSMTP.BackgroundImage")));
            this.btnSMTP.BackMouseDownImage = null;
            this.btnSMTP.BackMouseOnImage = null;
            this.btnSMTP.BackNormalImage = null;
            this.btnSMTP.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSMTP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSMTP.ForeColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.btnSMTP.Location = new System.Drawing.Point(0, 0);
            this.btnSMTP.Name = "btnSMTP";
            this.btnSMTP.Size = new System.Drawing.Size(179, 32);
            this.btnSMTP.TabIndex = 0;
            this.btnSMTP.Text = "SMTP";
            this.btnSMTP.UseVisualStyleBackColor = false;
            this.btnSMTP.Click += new System.EventHandler(this.btnSMTP_Click);
            // 
            // btnPOP3
            // 
            this.btnPOP3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPOP3.BackgroundImage")));
            this.btnPOP3.BackMouseDownImage = null;
            this.btnPOP3.BackMouseOnImage = null;
            this.btnPOP3.BackNormalImage = null;
            this.btnPOP3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPOP3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPOP3.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.btnPOP3.Location = new System.Drawing.Point(179, 0);
            this.btnPOP3.Name = "btnPOP3";
            this.btnPOP3.Size = new System.Drawing.Size(180, 32);
            this.btnPOP3.TabIndex = 2;
            this.btnPOP3.Text = "POP3";
            this.btnPOP3.UseVisualStyleBackColor = false;
            this.btnPOP3.Click += new System.EventHandler(this.btnPOP3_Click);
            // 
            // pnlTopLine
            // 
            this.pnlTopLine.BordColor = System.Drawing.Color.Black;
            this.pnlTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopLine.DrawBord = true;
            this.pnlTopLine.Location = new System.Drawing.Point(359, 0);
            this.pnlTopLine.Name = "pnlTopLine";
            this.pnlTopLine.Size = new System.Drawing.Size(294, 1);
            this.pnlTopLine.TabIndex = 38;
            // 
            // pnlMailTilte
            // 
            this.pnlMailTilte.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlMailTilte.Controls.Add(this.pnlTopLine);
            this.pnlMailTilte.Controls.Add(this.pnlGroupType);
            this.pnlMailTilte.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMailTilte.Location = new System.Drawing.Point(0, 0);
            this.pnlMailTilte.Name = "pnlMailTilte";
            this.pnlMailTilte.Size = new System.Drawing.Size(653, 32);
            this.pnlMailTilte.TabIndex = 34;
            // 
            // UCMailManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.pnlPOP3);
            this.Controls.Add(this.pnlSMTP);
            this.Controls.Add(this.pnlMailTilte);
            this.Name = "UCMailManage";
            this.Size = new System.Drawing.Size(653, 575);
            this.Load += new System.EventHandler(this.UCMailManage_Load);
            this.pnlPOP3.ResumeLayout(false);
            this.pnlPOP3.PerformLayout();
            this.pnlSMTP.ResumeLayout(false);
            this.pnlSMTP.PerformLayout();
            this.pnlGroupType.ResumeLayout(false);
            this.pnlMailTilte.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ControlFactroy.PanelUserPaint pnlSMTP;
        private ControlFactroy.PanelUserPaint pnlPOP3;
        private ControlFactroy.UCCheckBoxS ucChkSendAlarmMessage;
        private ControlFactroy.UCCheckBoxS ucChkSendInputMessage;
        private ControlFactroy.UCCheckBoxS ucChkSendOutputMessage;
        private ControlFactroy.UCCheckBoxS ucChkUseSSL;
        private System.Windows.Forms.TextBox txtSMTPServerPort;
        private System.Windows.Forms.Label lblSMTPServerPort;
        private System.Windows.Forms.TextBox txtSMTPServerIP;
        private System.Windows.Forms.Label lblSMTPServerIP;
        private System.Windows.Forms.Label lblRecipients;
        private System.Windows.Forms.TextBox txtRecipients;
        private System.Windows.Forms.TextBox txtSender;
        private System.Windows.Forms.Label lblSender;
        private ControlFactroy.ComBoxControl cbxSMTPLoginType;
        private System.Windows.Forms.Label lblSMTPLoginType;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.Label lblUserName;
        private ControlFactroy.MyButton btnTestSMT;
        private ControlFactroy.MyButton btnTestPop3;
        private System.Windows.Forms.TextBox txtPopPwd;
        private System.Windows.Forms.TextBox txtPopUserName;
        private System.Windows.Forms.Label lblPopPwd;
        private System.Windows.Forms.Label lblPopUserName;
        private ControlFactroy.ComBoxControl cbxPOP3LoginType;
        private System.Windows.Forms.Label lblPOP3LoginType;
        private ControlFactroy.UCCheckBoxS ucChkPop3UseSSL;
        private System.Windows.Forms.TextBox txtPOP3ServerPort;
        private System.Windows.Forms.Label lblPOP3ServerPort;
        private System.Windows.Forms.TextBox txtPOP3ServerIP;
        private System.Windows.Forms.Label lblPOP3ServerIP;
        private ControlFactroy.UCCheckBoxS ucChkForwardEmailToRadio;
        private System.Windows.Forms.Label lblPop3Timer;
        private System.Windows.Forms.Label lblSecond;
        private System.Windows.Forms.TextBox numInterval;
        private System.Windows.Forms.ToolTip mailtoolTip;
        private ControlFactroy.PanelUserPaint pnlGroupType;
        private ControlFactroy.MyButton btnPOP3;
        private ControlFactroy.MyButton btnSMTP;
        private ControlFactroy.PanelExt pnlTopLine;
        private ControlFactroy.PanelUserPaint pnlMailTilte;
    }
}

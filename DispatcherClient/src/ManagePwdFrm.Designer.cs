namespace DispatcherClient
{
    partial class ManagePwdFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTopTitle = new ControlFactroy.PanelExt();
            this.lblTilte = new System.Windows.Forms.Label();
            this.btnClose = new ControlFactroy.MyButton();
            this.panlMain = new ControlFactroy.PanelExt();
            this.pnlBottom = new ControlFactroy.PanelExt();
            this.btnCancel = new ControlFactroy.MyButton();
            this.btnSure = new ControlFactroy.MyButton();
            this.txtAgainPwd = new System.Windows.Forms.TextBox();
            this.lblAgainPwd = new System.Windows.Forms.Label();
            this.txtNewPwd = new System.Windows.Forms.TextBox();
            this.lblNewPwd = new System.Windows.Forms.Label();
            this.txtOldPwd = new System.Windows.Forms.TextBox();
            this.lblOldPwd = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.TextBox();
            this.pnlTopTitle.SuspendLayout();
            this.panlMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTopTitle
            // 
            this.pnlTopTitle.BackColor = System.Drawing.Color.FromArgb(62, 66, 115);
            this.pnlTopTitle.BackgroundImage = global::DispatcherClient.Properties.Resources.WindowsHeaderM;
            this.pnlTopTitle.BordColor = System.Drawing.Color.Transparent;
            this.pnlTopTitle.Controls.Add(this.lblTilte);
            this.pnlTopTitle.Controls.Add(this.btnClose);
            this.pnlTopTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopTitle.DrawBord = false;
            this.pnlTopTitle.Location = new System.Drawing.Point(2, 1);
            this.pnlTopTitle.Name = "pnlTopTitle";
            this.pnlTopTitle.Size = new System.Drawing.Size(256, 28);
            this.pnlTopTitle.TabIndex = 4;
            this.pnlTopTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTopTitle_MouseDown);
            // 
            // lblTilte
            // 
            this.lblTilte.AutoSize = true;
            this.lblTilte.BackColor = System.Drawing.Color.Transparent;
            this.lblTilte.Font = new System.Drawing.Font("SimSun", 9.75F);
            this.lblTilte.ForeColor = System.Drawing.Color.White;
            this.lblTilte.Location = new System.Drawing.Point(0, 4);
            this.lblTilte.Name = "lblTilte";
            this.lblTilte.Size = new System.Drawing.Size(63, 13);
            this.lblTilte.TabIndex = 6;
            this.lblTilte.Text = "lblTilte";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = global::DispatcherClient.Properties.Resources.Close;
            this.btnClose.BackMouseDownImage = global::DispatcherClient.Properties.Resources.Close_down;
            this.btnClose.BackMouseOnImage = global::DispatcherClient.Properties.Resources.Close_on;
            this.btnClose.BackNormalImage = global::DispatcherClient.Properties.Resources.Close;
            this.btnClose.Location = new System.Drawing.Point(236, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(18, 18);
            this.btnClose.TabIndex = 0;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panlMain
            // 
            this.panlMain.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.panlMain.BordColor = System.Drawing.Color.Transparent;
            this.panlMain.Controls.Add(this.pnlBottom);
            this.panlMain.Controls.Add(this.txtAgainPwd);
            this.panlMain.Controls.Add(this.lblAgainPwd);
            this.panlMain.Controls.Add(this.txtNewPwd);
            this.panlMain.Controls.Add(this.lblNewPwd);
            this.panlMain.Controls.Add(this.txtOldPwd);
            this.panlMain.Controls.Add(this.lblOldPwd);
            this.panlMain.Controls.Add(this.lblInfo);
            this.panlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panlMain.DrawBord = false;
            this.panlMain.Location = new System.Drawing.Point(2, 29);
            this.panlMain.Name = "panlMain";
            this.panlMain.Size = new System.Drawing.Size(256, 260);
            this.panlMain.TabIndex = 5;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.pnlBottom.BordColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnSure);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.DrawBord = true;
            this.pnlBottom.Location = new System.Drawing.Point(0, 197);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(256, 63);
            this.pnlBottom.TabIndex = 28;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1;
            this.btnCancel.BackMouseDownImage = global::DispatcherClient.Properties.Resources.btn1_down;
            this.btnCancel.BackMouseOnImage = global::DispatcherClient.Properties.Resources.btn1_on;
            this.btnCancel.BackNormalImage = global::DispatcherClient.Properties.Resources.btn1;
            this.btnCancel.Location = new System.Drawing.Point(160, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "myButton1";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSure
            // 
            this.btnSure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSure.BackgroundImage = global::DispatcherClient.Properties.Resources.btn1;
            this.btnSure.BackMouseDownImage = global::DispatcherClient.Properties.Resources.btn1_down;
            this.btnSure.BackMouseOnImage = global::DispatcherClient.Properties.Resources.btn1_on;
            this.btnSure.BackNormalImage = global::DispatcherClient.Properties.Resources.btn1;
            this.btnSure.Location = new System.Drawing.Point(10, 11);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(86, 40);
            this.btnSure.TabIndex = 0;
            this.btnSure.Text = "myButton1";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // txtAgainPwd
            // 
            this.txtAgainPwd.Location = new System.Drawing.Point(13, 142);
            this.txtAgainPwd.MaxLength = 16;
            this.txtAgainPwd.Name = "txtAgainPwd";
            this.txtAgainPwd.PasswordChar = '*';
            this.txtAgainPwd.Size = new System.Drawing.Size(230, 21);
            this.txtAgainPwd.TabIndex = 23;
            this.txtAgainPwd.TextChanged += new System.EventHandler(this.txtAgainPwd_TextChanged);
            // 
            // lblAgainPwd
            // 
            this.lblAgainPwd.AutoSize = true;
            this.lblAgainPwd.Location = new System.Drawing.Point(12, 121);
            this.lblAgainPwd.Name = "lblAgainPwd";
            this.lblAgainPwd.Size = new System.Drawing.Size(41, 12);
            this.lblAgainPwd.TabIndex = 26;
            this.lblAgainPwd.Text = "label3";
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Location = new System.Drawing.Point(13, 88);
            this.txtNewPwd.MaxLength = 16;
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Size = new System.Drawing.Size(230, 21);
            this.txtNewPwd.TabIndex = 22;
            this.txtNewPwd.TextChanged += new System.EventHandler(this.txtNewPwd_TextChanged);
            // 
            // lblNewPwd
            // 
            this.lblNewPwd.AutoSize = true;
            this.lblNewPwd.Location = new System.Drawing.Point(12, 67);
            this.lblNewPwd.Name = "lblNewPwd";
            this.lblNewPwd.Size = new System.Drawing.Size(41, 12);
            this.lblNewPwd.TabIndex = 25;
            this.lblNewPwd.Text = "label3";
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Location = new System.Drawing.Point(13, 34);
            this.txtOldPwd.MaxLength = 16;
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.PasswordChar = '*';
            this.txtOldPwd.Size = new System.Drawing.Size(230, 21);
            this.txtOldPwd.TabIndex = 21;
            this.txtOldPwd.TextChanged += new System.EventHandler(this.txtOldPwd_TextChanged);
            // 
            // lblOldPwd
            // 
            this.lblOldPwd.AutoSize = true;
            this.lblOldPwd.Location = new System.Drawing.Point(12, 13);
            this.lblOldPwd.Name = "lblOldPwd";
            this.lblOldPwd.Size = new System.Drawing.Size(41, 12);
            this.lblOldPwd.TabIndex = 24;
            this.lblOldPwd.Text = "label3";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.lblInfo.Location = new System.Drawing.Point(15, 167);
            this.lblInfo.Multiline = true;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.ReadOnly = true;
            this.lblInfo.Size = new System.Drawing.Size(223, 32);
            this.lblInfo.TabIndex = 257;
            this.lblInfo.TabStop = false;
            // 
            // ManagePwdFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.ClientSize = new System.Drawing.Size(260, 291);
            this.Controls.Add(this.panlMain);
            this.Controls.Add(this.pnlTopTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ManagePwdFrm";
            this.Padding = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConfigFrm";
            this.pnlTopTitle.ResumeLayout(false);
            this.pnlTopTitle.PerformLayout();
            this.panlMain.ResumeLayout(false);
            this.panlMain.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ControlFactroy.PanelExt pnlTopTitle;
        private System.Windows.Forms.Label lblTilte;
        private ControlFactroy.MyButton btnClose;
        private ControlFactroy.PanelExt panlMain;
        private ControlFactroy.PanelExt pnlBottom;
        private ControlFactroy.MyButton btnCancel;
        private ControlFactroy.MyButton btnSure;
        private System.Windows.Forms.TextBox txtAgainPwd;
        private System.Windows.Forms.Label lblAgainPwd;
        private System.Windows.Forms.TextBox txtNewPwd;
        private System.Windows.Forms.Label lblNewPwd;
        private System.Windows.Forms.TextBox txtOldPwd;
        private System.Windows.Forms.Label lblOldPwd;
        private System.Windows.Forms.TextBox lblInfo;
    }
}

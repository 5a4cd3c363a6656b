namespace AdminSetPlugin
{
    partial class UCTimeMessage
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

        private void InitializeComponent()
        {
            this.lblMessageContent = new System.Windows.Forms.Label();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.lblRuleContent = new System.Windows.Forms.Label();
            this.lblSendPattern = new System.Windows.Forms.Label();
            this.cbxSendMode = new System.Windows.Forms.ComboBox();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.dtpSendTime = new System.Windows.Forms.DateTimePicker();
            this.lblWeekDay = new System.Windows.Forms.Label();
            this.clbWeekDays = new System.Windows.Forms.CheckedListBox();
            this.lblChooseRadio = new System.Windows.Forms.Label();
            this.clbRadios = new System.Windows.Forms.CheckedListBox();
            this.lblRuleRadio = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessageContent
            // 
            this.lblMessageContent.AutoSize = true;
            this.lblMessageContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageContent.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMessageContent.Location = new System.Drawing.Point(20, 20);
            this.lblMessageContent.Name = "lblMessageContent";
            // 
            // txtContent
            // 
            this.txtContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtContent.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtContent.Location = new System.Drawing.Point(20, 40);
            this.txtContent.MaxLength = 140;
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(400, 60);
            // 
            // lblRuleContent
            // 
            this.lblRuleContent.AutoSize = true;
            this.lblRuleContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleContent.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleContent.Location = new System.Drawing.Point(426, 40);
            this.lblRuleContent.Name = "lblRuleContent";
            this.lblRuleContent.Text = "*";
            // 
            // lblSendPattern
            // 
            this.lblSendPattern.AutoSize = true;
            this.lblSendPattern.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSendPattern.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSendPattern.Location = new System.Drawing.Point(20, 112);
            this.lblSendPattern.Name = "lblSendPattern";
            // 
            // cbxSendMode
            // 
            this.cbxSendMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSendMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxSendMode.Location = new System.Drawing.Point(126, 109);
            this.cbxSendMode.Name = "cbxSendMode";
            this.cbxSendMode.Size = new System.Drawing.Size(161, 24);
            this.cbxSendMode.SelectedIndexChanged += new System.EventHandler(this.cbxSendMode_SelectedIndexChanged);
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartTime.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblStartTime.Location = new System.Drawing.Point(20, 144);
            this.lblStartTime.Name = "lblStartTime";
            // 
            // dtpSendTime
            // 
            this.dtpSendTime.CustomFormat = "HH:mm:ss";
            this.dtpSendTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpSendTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSendTime.Location = new System.Drawing.Point(126, 141);
            this.dtpSendTime.Name = "dtpSendTime";
            this.dtpSendTime.ShowUpDown = true;
            this.dtpSendTime.Size = new System.Drawing.Size(161, 22);
            // 
            // lblWeekDay
            // 
            this.lblWeekDay.AutoSize = true;
            this.lblWeekDay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWeekDay.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblWeekDay.Location = new System.Drawing.Point(20, 176);
            this.lblWeekDay.Name = "lblWeekDay";
            // 
            // clbWeekDays
            // 
            this.clbWeekDays.CheckOnClick = true;
            this.clbWeekDays.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbWeekDays.Location = new System.Drawing.Point(126, 176);
            this.clbWeekDays.Name = "clbWeekDays";
            this.clbWeekDays.Size = new System.Drawing.Size(161, 130);
            // 
            // lblChooseRadio
            // 
            this.lblChooseRadio.AutoSize = true;
            this.lblChooseRadio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChooseRadio.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblChooseRadio.Location = new System.Drawing.Point(330, 112);
            this.lblChooseRadio.Name = "lblChooseRadio";
            // 
            // clbRadios
            // 
            this.clbRadios.CheckOnClick = true;
            this.clbRadios.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbRadios.Location = new System.Drawing.Point(436, 112);
            this.clbRadios.Name = "clbRadios";
            this.clbRadios.Size = new System.Drawing.Size(220, 194);
            // 
            // lblRuleRadio
            // 
            this.lblRuleRadio.AutoSize = true;
            this.lblRuleRadio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleRadio.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleRadio.Location = new System.Drawing.Point(662, 112);
            this.lblRuleRadio.Name = "lblRuleRadio";
            this.lblRuleRadio.Text = "*";
            // 
            // UCTimeMessage
            // 
            this.Controls.Add(this.lblMessageContent);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.lblRuleContent);
            this.Controls.Add(this.lblSendPattern);
            this.Controls.Add(this.cbxSendMode);
            this.Controls.Add(this.lblStartTime);
            this.Controls.Add(this.dtpSendTime);
            this.Controls.Add(this.lblWeekDay);
            this.Controls.Add(this.clbWeekDays);
            this.Controls.Add(this.lblChooseRadio);
            this.Controls.Add(this.clbRadios);
            this.Controls.Add(this.lblRuleRadio);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Name = "UCTimeMessage";
            this.Size = new System.Drawing.Size(700, 320);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMessageContent;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label lblRuleContent;
        private System.Windows.Forms.Label lblSendPattern;
        private System.Windows.Forms.ComboBox cbxSendMode;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.DateTimePicker dtpSendTime;
        private System.Windows.Forms.Label lblWeekDay;
        private System.Windows.Forms.CheckedListBox clbWeekDays;
        private System.Windows.Forms.Label lblChooseRadio;
        private System.Windows.Forms.CheckedListBox clbRadios;
        private System.Windows.Forms.Label lblRuleRadio;
    }
}

namespace DispatcherClient
{
    partial class FrmEmgAlarm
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
            this.pictureBoxEmg = new System.Windows.Forms.PictureBox();
            this.lblAlarmInfo = new System.Windows.Forms.Label();
            this.btnDone = new ControlFactroy.MyButton();
            this.lblEmgTime = new System.Windows.Forms.Label();
            this.lblReceive = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmg)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxEmg
            // 
            this.pictureBoxEmg.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxEmg.BackgroundImage = global::DispatcherClient.Properties.Resources.emergency;
            this.pictureBoxEmg.Location = new System.Drawing.Point(34, 9);
            this.pictureBoxEmg.Name = "pictureBoxEmg";
            this.pictureBoxEmg.Size = new System.Drawing.Size(33, 28);
            this.pictureBoxEmg.TabIndex = 257;
            this.pictureBoxEmg.TabStop = false;
            // 
            // lblAlarmInfo
            // 
            this.lblAlarmInfo.AutoSize = true;
            this.lblAlarmInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblAlarmInfo.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAlarmInfo.ForeColor = System.Drawing.Color.White;
            this.lblAlarmInfo.Location = new System.Drawing.Point(133, 17);
            this.lblAlarmInfo.Name = "lblAlarmInfo";
            this.lblAlarmInfo.Size = new System.Drawing.Size(71, 15);
            this.lblAlarmInfo.TabIndex = 256;
            this.lblAlarmInfo.Text = "Radio121";
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.BackColor = System.Drawing.SystemColors.Control;
            this.btnDone.BackgroundImage = global::DispatcherClient.Properties.Resources.done;
            this.btnDone.BackMouseDownImage = global::DispatcherClient.Properties.Resources.done_down;
            this.btnDone.BackMouseOnImage = global::DispatcherClient.Properties.Resources.done_on;
            this.btnDone.BackNormalImage = global::DispatcherClient.Properties.Resources.done;
            this.btnDone.Location = new System.Drawing.Point(538, 11);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(74, 29);
            this.btnDone.TabIndex = 258;
            this.btnDone.TabStop = false;
            this.btnDone.Text = " Done";
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblEmgTime
            // 
            this.lblEmgTime.AutoSize = true;
            this.lblEmgTime.BackColor = System.Drawing.SystemColors.Control;
            this.lblEmgTime.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEmgTime.ForeColor = System.Drawing.Color.White;
            this.lblEmgTime.Location = new System.Drawing.Point(416, 17);
            this.lblEmgTime.Name = "lblEmgTime";
            this.lblEmgTime.Size = new System.Drawing.Size(39, 15);
            this.lblEmgTime.TabIndex = 259;
            this.lblEmgTime.Text = "time";
            // 
            // lblReceive
            // 
            this.lblReceive.AutoSize = true;
            this.lblReceive.BackColor = System.Drawing.SystemColors.Control;
            this.lblReceive.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblReceive.ForeColor = System.Drawing.Color.White;
            this.lblReceive.Location = new System.Drawing.Point(304, 17);
            this.lblReceive.Name = "lblReceive";
            this.lblReceive.Size = new System.Drawing.Size(71, 15);
            this.lblReceive.TabIndex = 260;
            this.lblReceive.Text = "Receive:";
            // 
            // FrmEmgAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 48);
            this.Controls.Add(this.lblReceive);
            this.Controls.Add(this.lblEmgTime);
            this.Controls.Add(this.pictureBoxEmg);
            this.Controls.Add(this.lblAlarmInfo);
            this.Controls.Add(this.btnDone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmEmgAlarm";
            this.Text = "Frmtest";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmEmgAlarm_FormClosed);
            this.MouseLeave += new System.EventHandler(this.FrmEmgAlarm_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmEmgAlarm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBoxEmg;
        private System.Windows.Forms.Label lblAlarmInfo;
        private ControlFactroy.MyButton btnDone;
        private System.Windows.Forms.Label lblEmgTime;
        private System.Windows.Forms.Label lblReceive;
    }
}

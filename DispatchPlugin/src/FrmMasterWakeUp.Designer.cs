namespace DispatchPlugin
{
    partial class FrmMasterWakeUp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbMasterName = new System.Windows.Forms.TextBox();
            this.tbRadioID = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbMasterName
            // 
            this.tbMasterName.Location = new System.Drawing.Point(41, 61);
            this.tbMasterName.Name = "tbMasterName";
            this.tbMasterName.Size = new System.Drawing.Size(252, 21);
            this.tbMasterName.TabIndex = 0;
            // 
            // tbRadioID
            // 
            this.tbRadioID.Location = new System.Drawing.Point(41, 118);
            this.tbRadioID.MaxLength = 8;
            this.tbRadioID.Name = "tbRadioID";
            this.tbRadioID.Size = new System.Drawing.Size(252, 21);
            this.tbRadioID.TabIndex = 1;
            this.tbRadioID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRadioID_KeyPress);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(44, 146);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 12);
            this.lblMsg.TabIndex = 2;
            // 
            // FrmMasterWakeUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 232);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.tbRadioID);
            this.Controls.Add(this.tbMasterName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMasterWakeUp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmMasterWakeUp";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbMasterName;
        private System.Windows.Forms.TextBox tbRadioID;
        private System.Windows.Forms.Label lblMsg;
    }
}

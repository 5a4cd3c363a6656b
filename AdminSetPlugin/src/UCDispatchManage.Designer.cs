namespace AdminSetPlugin
{
    partial class UCDispatchManage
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
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.txtRadioID = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblMasterSN = new System.Windows.Forms.Label();
            this.txtMasterSN = new System.Windows.Forms.TextBox();
            this.lblDataMaster = new System.Windows.Forms.Label();
            this.txtDataMaster = new System.Windows.Forms.TextBox();
            this.lblLongitude = new System.Windows.Forms.Label();
            this.txtLongitude = new System.Windows.Forms.TextBox();
            this.lblLatitude = new System.Windows.Forms.Label();
            this.txtLatitude = new System.Windows.Forms.TextBox();
            this.lblRecord = new System.Windows.Forms.Label();
            this.numRecord = new System.Windows.Forms.NumericUpDown();
            this.lblPlayback = new System.Windows.Forms.Label();
            this.numPlayback = new System.Windows.Forms.NumericUpDown();
            this.lblRepeaterAlias = new System.Windows.Forms.Label();
            this.txtRepeaterAlias = new System.Windows.Forms.TextBox();
            this.lblIPSiteID = new System.Windows.Forms.Label();
            this.txtIPSiteID = new System.Windows.Forms.TextBox();
            this.lblSlotID = new System.Windows.Forms.Label();
            this.txtSlotID = new System.Windows.Forms.TextBox();
            this.chkRTPEnable = new System.Windows.Forms.CheckBox();
            this.lblGroupList = new System.Windows.Forms.Label();
            this.clbGroups = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // lblDeviceID
            // 
            this.lblDeviceID.AutoSize = true;
            this.lblDeviceID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDeviceID.Location = new System.Drawing.Point(20, 20);
            this.lblDeviceID.Name = "lblDeviceID";
            // 
            // txtRadioID
            // 
            this.txtRadioID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRadioID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtRadioID.Location = new System.Drawing.Point(126, 17);
            this.txtRadioID.Name = "txtRadioID";
            this.txtRadioID.Size = new System.Drawing.Size(161, 22);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblName.Location = new System.Drawing.Point(330, 20);
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtName.Location = new System.Drawing.Point(470, 17);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(161, 22);
            // 
            // lblMasterSN
            // 
            this.lblMasterSN.AutoSize = true;
            this.lblMasterSN.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterSN.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMasterSN.Location = new System.Drawing.Point(20, 52);
            this.lblMasterSN.Name = "lblMasterSN";
            // 
            // txtMasterSN
            // 
            this.txtMasterSN.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMasterSN.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtMasterSN.Location = new System.Drawing.Point(126, 49);
            this.txtMasterSN.Name = "txtMasterSN";
            this.txtMasterSN.Size = new System.Drawing.Size(161, 22);
            // 
            // lblDataMaster
            // 
            this.lblDataMaster.AutoSize = true;
            this.lblDataMaster.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataMaster.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDataMaster.Location = new System.Drawing.Point(330, 52);
            this.lblDataMaster.Name = "lblDataMaster";
            // 
            // txtDataMaster
            // 
            this.txtDataMaster.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDataMaster.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDataMaster.Location = new System.Drawing.Point(470, 49);
            this.txtDataMaster.Name = "txtDataMaster";
            this.txtDataMaster.Size = new System.Drawing.Size(161, 22);
            // 
            // lblLongitude
            // 
            this.lblLongitude.AutoSize = true;
            this.lblLongitude.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLongitude.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblLongitude.Location = new System.Drawing.Point(20, 84);
            this.lblLongitude.Name = "lblLongitude";
            // 
            // txtLongitude
            // 
            this.txtLongitude.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLongitude.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtLongitude.Location = new System.Drawing.Point(126, 81);
            this.txtLongitude.MaxLength = 16;
            this.txtLongitude.Name = "txtLongitude";
            this.txtLongitude.Size = new System.Drawing.Size(161, 22);
            // 
            // lblLatitude
            // 
            this.lblLatitude.AutoSize = true;
            this.lblLatitude.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatitude.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblLatitude.Location = new System.Drawing.Point(330, 84);
            this.lblLatitude.Name = "lblLatitude";
            // 
            // txtLatitude
            // 
            this.txtLatitude.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLatitude.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtLatitude.Location = new System.Drawing.Point(470, 81);
            this.txtLatitude.MaxLength = 16;
            this.txtLatitude.Name = "txtLatitude";
            this.txtLatitude.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRecord
            // 
            this.lblRecord.AutoSize = true;
            this.lblRecord.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecord.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRecord.Location = new System.Drawing.Point(20, 116);
            this.lblRecord.Name = "lblRecord";
            // 
            // numRecord
            // 
            this.numRecord.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRecord.Location = new System.Drawing.Point(126, 113);
            this.numRecord.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numRecord.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numRecord.Name = "numRecord";
            this.numRecord.Size = new System.Drawing.Size(80, 22);
            // 
            // lblPlayback
            // 
            this.lblPlayback.AutoSize = true;
            this.lblPlayback.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPlayback.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPlayback.Location = new System.Drawing.Point(330, 116);
            this.lblPlayback.Name = "lblPlayback";
            // 
            // numPlayback
            // 
            this.numPlayback.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numPlayback.Location = new System.Drawing.Point(470, 113);
            this.numPlayback.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numPlayback.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numPlayback.Name = "numPlayback";
            this.numPlayback.Size = new System.Drawing.Size(80, 22);
            // 
            // lblRepeaterAlias
            // 
            this.lblRepeaterAlias.AutoSize = true;
            this.lblRepeaterAlias.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRepeaterAlias.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRepeaterAlias.Location = new System.Drawing.Point(20, 148);
            this.lblRepeaterAlias.Name = "lblRepeaterAlias";
            // 
            // txtRepeaterAlias
            // 
            this.txtRepeaterAlias.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRepeaterAlias.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtRepeaterAlias.Location = new System.Drawing.Point(126, 145);
            this.txtRepeaterAlias.MaxLength = 32;
            this.txtRepeaterAlias.Name = "txtRepeaterAlias";
            this.txtRepeaterAlias.Size = new System.Drawing.Size(161, 22);
            // 
            // lblIPSiteID
            // 
            this.lblIPSiteID.AutoSize = true;
            this.lblIPSiteID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIPSiteID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblIPSiteID.Location = new System.Drawing.Point(330, 148);
            this.lblIPSiteID.Name = "lblIPSiteID";
            // 
            // txtIPSiteID
            // 
            this.txtIPSiteID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIPSiteID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtIPSiteID.Location = new System.Drawing.Point(470, 145);
            this.txtIPSiteID.MaxLength = 8;
            this.txtIPSiteID.Name = "txtIPSiteID";
            this.txtIPSiteID.Size = new System.Drawing.Size(161, 22);
            // 
            // lblSlotID
            // 
            this.lblSlotID.AutoSize = true;
            this.lblSlotID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSlotID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblSlotID.Location = new System.Drawing.Point(20, 180);
            this.lblSlotID.Name = "lblSlotID";
            // 
            // txtSlotID
            // 
            this.txtSlotID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSlotID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtSlotID.Location = new System.Drawing.Point(126, 177);
            this.txtSlotID.MaxLength = 1;
            this.txtSlotID.Name = "txtSlotID";
            this.txtSlotID.Size = new System.Drawing.Size(161, 22);
            // 
            // chkRTPEnable
            // 
            this.chkRTPEnable.AutoSize = true;
            this.chkRTPEnable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRTPEnable.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.chkRTPEnable.Location = new System.Drawing.Point(330, 180);
            this.chkRTPEnable.Name = "chkRTPEnable";
            // 
            // lblGroupList
            // 
            this.lblGroupList.AutoSize = true;
            this.lblGroupList.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupList.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroupList.Location = new System.Drawing.Point(20, 212);
            this.lblGroupList.Name = "lblGroupList";
            // 
            // clbGroups
            // 
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbGroups.Location = new System.Drawing.Point(20, 232);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.Size = new System.Drawing.Size(300, 94);
            // 
            // UCDispatchManage
            // 
            this.Controls.Add(this.lblDeviceID);
            this.Controls.Add(this.txtRadioID);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblMasterSN);
            this.Controls.Add(this.txtMasterSN);
            this.Controls.Add(this.lblDataMaster);
            this.Controls.Add(this.txtDataMaster);
            this.Controls.Add(this.lblLongitude);
            this.Controls.Add(this.txtLongitude);
            this.Controls.Add(this.lblLatitude);
            this.Controls.Add(this.txtLatitude);
            this.Controls.Add(this.lblRecord);
            this.Controls.Add(this.numRecord);
            this.Controls.Add(this.lblPlayback);
            this.Controls.Add(this.numPlayback);
            this.Controls.Add(this.lblRepeaterAlias);
            this.Controls.Add(this.txtRepeaterAlias);
            this.Controls.Add(this.lblIPSiteID);
            this.Controls.Add(this.txtIPSiteID);
            this.Controls.Add(this.lblSlotID);
            this.Controls.Add(this.txtSlotID);
            this.Controls.Add(this.chkRTPEnable);
            this.Controls.Add(this.lblGroupList);
            this.Controls.Add(this.clbGroups);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Name = "UCDispatchManage";
            this.Size = new System.Drawing.Size(640, 340);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblDeviceID;
        private System.Windows.Forms.TextBox txtRadioID;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblMasterSN;
        private System.Windows.Forms.TextBox txtMasterSN;
        private System.Windows.Forms.Label lblDataMaster;
        private System.Windows.Forms.TextBox txtDataMaster;
        private System.Windows.Forms.Label lblLongitude;
        private System.Windows.Forms.TextBox txtLongitude;
        private System.Windows.Forms.Label lblLatitude;
        private System.Windows.Forms.TextBox txtLatitude;
        private System.Windows.Forms.Label lblRecord;
        private System.Windows.Forms.NumericUpDown numRecord;
        private System.Windows.Forms.Label lblPlayback;
        private System.Windows.Forms.NumericUpDown numPlayback;
        private System.Windows.Forms.Label lblRepeaterAlias;
        private System.Windows.Forms.TextBox txtRepeaterAlias;
        private System.Windows.Forms.Label lblIPSiteID;
        private System.Windows.Forms.TextBox txtIPSiteID;
        private System.Windows.Forms.Label lblSlotID;
        private System.Windows.Forms.TextBox txtSlotID;
        private System.Windows.Forms.CheckBox chkRTPEnable;
        private System.Windows.Forms.Label lblGroupList;
        private System.Windows.Forms.CheckedListBox clbGroups;
    }
}

namespace AdminSetPlugin
{
    partial class UCDeviceManage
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
            this.lblRadioID = new System.Windows.Forms.Label();
            this.txtRadioID = new System.Windows.Forms.TextBox();
            this.lblRuleRadioID = new System.Windows.Forms.Label();
            this.lblRadioName = new System.Windows.Forms.Label();
            this.txtAlias = new System.Windows.Forms.TextBox();
            this.lblRuleRadioName = new System.Windows.Forms.Label();
            this.lblRadioType = new System.Windows.Forms.Label();
            this.cbxRadioType = new System.Windows.Forms.ComboBox();
            this.lblIcon = new System.Windows.Forms.Label();
            this.cbxIcon = new System.Windows.Forms.ComboBox();
            this.lblRuleIcon = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cbxGroup = new System.Windows.Forms.ComboBox();
            this.lblRuleGroup = new System.Windows.Forms.Label();
            this.lblRRSInterval = new System.Windows.Forms.Label();
            this.numRRSInterval = new System.Windows.Forms.NumericUpDown();
            this.chkHasGps = new System.Windows.Forms.CheckBox();
            this.chkEnableGps = new System.Windows.Forms.CheckBox();
            this.chkHasTms = new System.Windows.Forms.CheckBox();
            this.lblGPSUploadType = new System.Windows.Forms.Label();
            this.cbxAndorflag = new System.Windows.Forms.ComboBox();
            this.lblGpsInterval = new System.Windows.Forms.Label();
            this.numGpsInterval = new System.Windows.Forms.NumericUpDown();
            this.lblDistance = new System.Windows.Forms.Label();
            this.numDistance = new System.Windows.Forms.NumericUpDown();
            this.lblLogicGroup = new System.Windows.Forms.Label();
            this.clbLogicGroups = new System.Windows.Forms.CheckedListBox();
            this.lblDes = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPicture = new System.Windows.Forms.Label();
            this.pbxPicture = new System.Windows.Forms.PictureBox();
            this.btnPicture = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRadioID
            // 
            this.lblRadioID.AutoSize = true;
            this.lblRadioID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRadioID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRadioID.Location = new System.Drawing.Point(20, 20);
            this.lblRadioID.Name = "lblRadioID";
            // 
            // txtRadioID
            // 
            this.txtRadioID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRadioID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtRadioID.Location = new System.Drawing.Point(126, 17);
            this.txtRadioID.MaxLength = 8;
            this.txtRadioID.Name = "txtRadioID";
            this.txtRadioID.Size = new System.Drawing.Size(161, 22);
            this.txtRadioID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRadioID_KeyPress);
            // 
            // lblRuleRadioID
            // 
            this.lblRuleRadioID.AutoSize = true;
            this.lblRuleRadioID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleRadioID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleRadioID.Location = new System.Drawing.Point(292, 20);
            this.lblRuleRadioID.Name = "lblRuleRadioID";
            this.lblRuleRadioID.Text = "*";
            // 
            // lblRadioName
            // 
            this.lblRadioName.AutoSize = true;
            this.lblRadioName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRadioName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRadioName.Location = new System.Drawing.Point(330, 20);
            this.lblRadioName.Name = "lblRadioName";
            // 
            // txtAlias
            // 
            this.txtAlias.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAlias.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtAlias.Location = new System.Drawing.Point(470, 17);
            this.txtAlias.MaxLength = 16;
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRuleRadioName
            // 
            this.lblRuleRadioName.AutoSize = true;
            this.lblRuleRadioName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleRadioName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleRadioName.Location = new System.Drawing.Point(636, 20);
            this.lblRuleRadioName.Name = "lblRuleRadioName";
            this.lblRuleRadioName.Text = "*";
            // 
            // lblRadioType
            // 
            this.lblRadioType.AutoSize = true;
            this.lblRadioType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRadioType.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRadioType.Location = new System.Drawing.Point(20, 52);
            this.lblRadioType.Name = "lblRadioType";
            // 
            // cbxRadioType
            // 
            this.cbxRadioType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRadioType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxRadioType.Location = new System.Drawing.Point(126, 49);
            this.cbxRadioType.Name = "cbxRadioType";
            this.cbxRadioType.Size = new System.Drawing.Size(161, 24);
            // 
            // lblIcon
            // 
            this.lblIcon.AutoSize = true;
            this.lblIcon.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIcon.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblIcon.Location = new System.Drawing.Point(330, 52);
            this.lblIcon.Name = "lblIcon";
            // 
            // cbxIcon
            // 
            this.cbxIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIcon.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxIcon.Location = new System.Drawing.Point(470, 49);
            this.cbxIcon.Name = "cbxIcon";
            this.cbxIcon.Size = new System.Drawing.Size(161, 24);
            // 
            // lblRuleIcon
            // 
            this.lblRuleIcon.AutoSize = true;
            this.lblRuleIcon.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleIcon.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleIcon.Location = new System.Drawing.Point(636, 52);
            this.lblRuleIcon.Name = "lblRuleIcon";
            this.lblRuleIcon.Text = "*";
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroup.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroup.Location = new System.Drawing.Point(20, 84);
            this.lblGroup.Name = "lblGroup";
            // 
            // cbxGroup
            // 
            this.cbxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxGroup.Location = new System.Drawing.Point(126, 81);
            this.cbxGroup.Name = "cbxGroup";
            this.cbxGroup.Size = new System.Drawing.Size(161, 24);
            // 
            // lblRuleGroup
            // 
            this.lblRuleGroup.AutoSize = true;
            this.lblRuleGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleGroup.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleGroup.Location = new System.Drawing.Point(292, 84);
            this.lblRuleGroup.Name = "lblRuleGroup";
            this.lblRuleGroup.Text = "*";
            // 
            // lblRRSInterval
            // 
            this.lblRRSInterval.AutoSize = true;
            this.lblRRSInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRRSInterval.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRRSInterval.Location = new System.Drawing.Point(330, 84);
            this.lblRRSInterval.Name = "lblRRSInterval";
            // 
            // numRRSInterval
            // 
            this.numRRSInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRRSInterval.Location = new System.Drawing.Point(470, 81);
            this.numRRSInterval.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numRRSInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numRRSInterval.Name = "numRRSInterval";
            this.numRRSInterval.Size = new System.Drawing.Size(80, 22);
            // 
            // chkHasGps
            // 
            this.chkHasGps.AutoSize = true;
            this.chkHasGps.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkHasGps.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.chkHasGps.Location = new System.Drawing.Point(20, 116);
            this.chkHasGps.Name = "chkHasGps";
            // 
            // chkEnableGps
            // 
            this.chkEnableGps.AutoSize = true;
            this.chkEnableGps.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnableGps.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.chkEnableGps.Location = new System.Drawing.Point(126, 116);
            this.chkEnableGps.Name = "chkEnableGps";
            // 
            // chkHasTms
            // 
            this.chkHasTms.AutoSize = true;
            this.chkHasTms.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkHasTms.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.chkHasTms.Location = new System.Drawing.Point(330, 116);
            this.chkHasTms.Name = "chkHasTms";
            // 
            // lblGPSUploadType
            // 
            this.lblGPSUploadType.AutoSize = true;
            this.lblGPSUploadType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGPSUploadType.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGPSUploadType.Location = new System.Drawing.Point(20, 148);
            this.lblGPSUploadType.Name = "lblGPSUploadType";
            // 
            // cbxAndorflag
            // 
            this.cbxAndorflag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAndorflag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxAndorflag.Location = new System.Drawing.Point(126, 145);
            this.cbxAndorflag.Name = "cbxAndorflag";
            this.cbxAndorflag.Size = new System.Drawing.Size(161, 24);
            // 
            // lblGpsInterval
            // 
            this.lblGpsInterval.AutoSize = true;
            this.lblGpsInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGpsInterval.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGpsInterval.Location = new System.Drawing.Point(330, 148);
            this.lblGpsInterval.Name = "lblGpsInterval";
            // 
            // numGpsInterval
            // 
            this.numGpsInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numGpsInterval.Location = new System.Drawing.Point(470, 145);
            this.numGpsInterval.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numGpsInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numGpsInterval.Name = "numGpsInterval";
            this.numGpsInterval.Size = new System.Drawing.Size(80, 22);
            // 
            // lblDistance
            // 
            this.lblDistance.AutoSize = true;
            this.lblDistance.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDistance.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDistance.Location = new System.Drawing.Point(20, 180);
            this.lblDistance.Name = "lblDistance";
            // 
            // numDistance
            // 
            this.numDistance.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDistance.Location = new System.Drawing.Point(126, 177);
            this.numDistance.Maximum = new decimal(new int[] { 30000, 0, 0, 0 });
            this.numDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numDistance.Name = "numDistance";
            this.numDistance.Size = new System.Drawing.Size(80, 22);
            // 
            // lblLogicGroup
            // 
            this.lblLogicGroup.AutoSize = true;
            this.lblLogicGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogicGroup.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblLogicGroup.Location = new System.Drawing.Point(330, 180);
            this.lblLogicGroup.Name = "lblLogicGroup";
            // 
            // clbLogicGroups
            // 
            this.clbLogicGroups.CheckOnClick = true;
            this.clbLogicGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbLogicGroups.Location = new System.Drawing.Point(470, 180);
            this.clbLogicGroups.Name = "clbLogicGroups";
            this.clbLogicGroups.Size = new System.Drawing.Size(190, 76);
            // 
            // lblDes
            // 
            this.lblDes.AutoSize = true;
            this.lblDes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDes.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDes.Location = new System.Drawing.Point(20, 244);
            this.lblDes.Name = "lblDes";
            // 
            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDescription.Location = new System.Drawing.Point(20, 264);
            this.txtDescription.MaxLength = 200;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(516, 50);
            // 
            // lblPicture
            // 
            this.lblPicture.AutoSize = true;
            this.lblPicture.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPicture.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPicture.Location = new System.Drawing.Point(680, 20);
            this.lblPicture.Name = "lblPicture";
            // 
            // pbxPicture
            // 
            this.pbxPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxPicture.Location = new System.Drawing.Point(680, 40);
            this.pbxPicture.Name = "pbxPicture";
            this.pbxPicture.Size = new System.Drawing.Size(90, 90);
            this.pbxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxPicture.TabStop = false;
            // 
            // btnPicture
            // 
            this.btnPicture.Location = new System.Drawing.Point(680, 136);
            this.btnPicture.Name = "btnPicture";
            this.btnPicture.Size = new System.Drawing.Size(90, 24);
            this.btnPicture.Text = "...";
            this.btnPicture.UseVisualStyleBackColor = true;
            this.btnPicture.Click += new System.EventHandler(this.btnPicture_Click);
            // 
            // UCDeviceManage
            // 
            this.Controls.Add(this.lblRadioID);
            this.Controls.Add(this.txtRadioID);
            this.Controls.Add(this.lblRuleRadioID);
            this.Controls.Add(this.lblRadioName);
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.lblRuleRadioName);
            this.Controls.Add(this.lblRadioType);
            this.Controls.Add(this.cbxRadioType);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.cbxIcon);
            this.Controls.Add(this.lblRuleIcon);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.cbxGroup);
            this.Controls.Add(this.lblRuleGroup);
            this.Controls.Add(this.lblRRSInterval);
            this.Controls.Add(this.numRRSInterval);
            this.Controls.Add(this.chkHasGps);
            this.Controls.Add(this.chkEnableGps);
            this.Controls.Add(this.chkHasTms);
            this.Controls.Add(this.lblGPSUploadType);
            this.Controls.Add(this.cbxAndorflag);
            this.Controls.Add(this.lblGpsInterval);
            this.Controls.Add(this.numGpsInterval);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.lblLogicGroup);
            this.Controls.Add(this.clbLogicGroups);
            this.Controls.Add(this.lblDes);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblPicture);
            this.Controls.Add(this.pbxPicture);
            this.Controls.Add(this.btnPicture);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Name = "UCDeviceManage";
            this.Size = new System.Drawing.Size(790, 330);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblRadioID;
        private System.Windows.Forms.TextBox txtRadioID;
        private System.Windows.Forms.Label lblRuleRadioID;
        private System.Windows.Forms.Label lblRadioName;
        private System.Windows.Forms.TextBox txtAlias;
        private System.Windows.Forms.Label lblRuleRadioName;
        private System.Windows.Forms.Label lblRadioType;
        private System.Windows.Forms.ComboBox cbxRadioType;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.ComboBox cbxIcon;
        private System.Windows.Forms.Label lblRuleIcon;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.ComboBox cbxGroup;
        private System.Windows.Forms.Label lblRuleGroup;
        private System.Windows.Forms.Label lblRRSInterval;
        private System.Windows.Forms.NumericUpDown numRRSInterval;
        private System.Windows.Forms.CheckBox chkHasGps;
        private System.Windows.Forms.CheckBox chkEnableGps;
        private System.Windows.Forms.CheckBox chkHasTms;
        private System.Windows.Forms.Label lblGPSUploadType;
        private System.Windows.Forms.ComboBox cbxAndorflag;
        private System.Windows.Forms.Label lblGpsInterval;
        private System.Windows.Forms.NumericUpDown numGpsInterval;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.NumericUpDown numDistance;
        private System.Windows.Forms.Label lblLogicGroup;
        private System.Windows.Forms.CheckedListBox clbLogicGroups;
        private System.Windows.Forms.Label lblDes;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblPicture;
        private System.Windows.Forms.PictureBox pbxPicture;
        private System.Windows.Forms.Button btnPicture;
    }
}

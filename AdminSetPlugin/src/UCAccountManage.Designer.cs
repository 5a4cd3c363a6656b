namespace AdminSetPlugin
{
    partial class UCAccountManage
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
            this.lblUserCode = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblRuleUserCode = new System.Windows.Forms.Label();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.txtDisplayName = new System.Windows.Forms.TextBox();
            this.lblRuleDisplayName = new System.Windows.Forms.Label();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblRulePwd = new System.Windows.Forms.Label();
            this.lblRePwd = new System.Windows.Forms.Label();
            this.txtRePassword = new System.Windows.Forms.TextBox();
            this.lblRuleRePwd = new System.Windows.Forms.Label();
            this.lblCallID = new System.Windows.Forms.Label();
            this.txtCallID = new System.Windows.Forms.TextBox();
            this.lblRole = new System.Windows.Forms.Label();
            this.cbxRole = new System.Windows.Forms.ComboBox();
            this.lblMasterList = new System.Windows.Forms.Label();
            this.clbMasters = new System.Windows.Forms.CheckedListBox();
            this.lblGroupList = new System.Windows.Forms.Label();
            this.clbGroups = new System.Windows.Forms.CheckedListBox();
            this.lblPermission = new System.Windows.Forms.Label();
            this.clbPermissions = new System.Windows.Forms.CheckedListBox();
            this.lblDes = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblPicture = new System.Windows.Forms.Label();
            this.pbxPicture = new System.Windows.Forms.PictureBox();
            this.btnPicture = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserCode
            // 
            this.lblUserCode.AutoSize = true;
            this.lblUserCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserCode.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblUserCode.Location = new System.Drawing.Point(20, 20);
            this.lblUserCode.Name = "lblUserCode";
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtUserName.Location = new System.Drawing.Point(126, 17);
            this.txtUserName.MaxLength = 32;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRuleUserCode
            // 
            this.lblRuleUserCode.AutoSize = true;
            this.lblRuleUserCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleUserCode.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleUserCode.Location = new System.Drawing.Point(292, 20);
            this.lblRuleUserCode.Name = "lblRuleUserCode";
            this.lblRuleUserCode.Text = "*";
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDisplayName.Location = new System.Drawing.Point(330, 20);
            this.lblDisplayName.Name = "lblDisplayName";
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDisplayName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDisplayName.Location = new System.Drawing.Point(470, 17);
            this.txtDisplayName.MaxLength = 32;
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRuleDisplayName
            // 
            this.lblRuleDisplayName.AutoSize = true;
            this.lblRuleDisplayName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleDisplayName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleDisplayName.Location = new System.Drawing.Point(636, 20);
            this.lblRuleDisplayName.Name = "lblRuleDisplayName";
            this.lblRuleDisplayName.Text = "*";
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPwd.Location = new System.Drawing.Point(20, 52);
            this.lblPwd.Name = "lblPwd";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtPassword.Location = new System.Drawing.Point(126, 49);
            this.txtPassword.MaxLength = 32;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRulePwd
            // 
            this.lblRulePwd.AutoSize = true;
            this.lblRulePwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRulePwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRulePwd.Location = new System.Drawing.Point(292, 52);
            this.lblRulePwd.Name = "lblRulePwd";
            this.lblRulePwd.Text = "*";
            // 
            // lblRePwd
            // 
            this.lblRePwd.AutoSize = true;
            this.lblRePwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRePwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRePwd.Location = new System.Drawing.Point(330, 52);
            this.lblRePwd.Name = "lblRePwd";
            // 
            // txtRePassword
            // 
            this.txtRePassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRePassword.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtRePassword.Location = new System.Drawing.Point(470, 49);
            this.txtRePassword.MaxLength = 32;
            this.txtRePassword.Name = "txtRePassword";
            this.txtRePassword.PasswordChar = '*';
            this.txtRePassword.Size = new System.Drawing.Size(161, 22);
            // 
            // lblRuleRePwd
            // 
            this.lblRuleRePwd.AutoSize = true;
            this.lblRuleRePwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleRePwd.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleRePwd.Location = new System.Drawing.Point(636, 52);
            this.lblRuleRePwd.Name = "lblRuleRePwd";
            this.lblRuleRePwd.Text = "*";
            // 
            // lblCallID
            // 
            this.lblCallID.AutoSize = true;
            this.lblCallID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCallID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblCallID.Location = new System.Drawing.Point(20, 84);
            this.lblCallID.Name = "lblCallID";
            // 
            // txtCallID
            // 
            this.txtCallID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCallID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtCallID.Location = new System.Drawing.Point(126, 81);
            this.txtCallID.MaxLength = 8;
            this.txtCallID.Name = "txtCallID";
            this.txtCallID.Size = new System.Drawing.Size(161, 22);
            this.txtCallID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCallID_KeyPress);
            // 
            // lblRole
            // 
            this.lblRole.AutoSize = true;
            this.lblRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRole.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRole.Location = new System.Drawing.Point(330, 84);
            this.lblRole.Name = "lblRole";
            // 
            // cbxRole
            // 
            this.cbxRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxRole.Location = new System.Drawing.Point(470, 81);
            this.cbxRole.Name = "cbxRole";
            this.cbxRole.Size = new System.Drawing.Size(161, 24);
            // 
            // lblMasterList
            // 
            this.lblMasterList.AutoSize = true;
            this.lblMasterList.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterList.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMasterList.Location = new System.Drawing.Point(20, 116);
            this.lblMasterList.Name = "lblMasterList";
            // 
            // clbMasters
            // 
            this.clbMasters.CheckOnClick = true;
            this.clbMasters.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbMasters.Location = new System.Drawing.Point(20, 136);
            this.clbMasters.Name = "clbMasters";
            this.clbMasters.Size = new System.Drawing.Size(190, 94);
            // 
            // lblGroupList
            // 
            this.lblGroupList.AutoSize = true;
            this.lblGroupList.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupList.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroupList.Location = new System.Drawing.Point(230, 116);
            this.lblGroupList.Name = "lblGroupList";
            // 
            // clbGroups
            // 
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbGroups.Location = new System.Drawing.Point(230, 136);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.Size = new System.Drawing.Size(190, 94);
            // 
            // lblPermission
            // 
            this.lblPermission.AutoSize = true;
            this.lblPermission.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPermission.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPermission.Location = new System.Drawing.Point(440, 116);
            this.lblPermission.Name = "lblPermission";
            // 
            // clbPermissions
            // 
            this.clbPermissions.CheckOnClick = true;
            this.clbPermissions.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbPermissions.Location = new System.Drawing.Point(440, 136);
            this.clbPermissions.Name = "clbPermissions";
            this.clbPermissions.Size = new System.Drawing.Size(190, 94);
            // 
            // lblDes
            // 
            this.lblDes.AutoSize = true;
            this.lblDes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDes.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDes.Location = new System.Drawing.Point(20, 240);
            this.lblDes.Name = "lblDes";
            // 
            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDescription.Location = new System.Drawing.Point(20, 260);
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
            // UCAccountManage
            // 
            this.Controls.Add(this.lblUserCode);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblRuleUserCode);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.lblRuleDisplayName);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblRulePwd);
            this.Controls.Add(this.lblRePwd);
            this.Controls.Add(this.txtRePassword);
            this.Controls.Add(this.lblRuleRePwd);
            this.Controls.Add(this.lblCallID);
            this.Controls.Add(this.txtCallID);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.cbxRole);
            this.Controls.Add(this.lblMasterList);
            this.Controls.Add(this.clbMasters);
            this.Controls.Add(this.lblGroupList);
            this.Controls.Add(this.clbGroups);
            this.Controls.Add(this.lblPermission);
            this.Controls.Add(this.clbPermissions);
            this.Controls.Add(this.lblDes);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblPicture);
            this.Controls.Add(this.pbxPicture);
            this.Controls.Add(this.btnPicture);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Name = "UCAccountManage";
            this.Size = new System.Drawing.Size(790, 320);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblUserCode;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblRuleUserCode;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.TextBox txtDisplayName;
        private System.Windows.Forms.Label lblRuleDisplayName;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblRulePwd;
        private System.Windows.Forms.Label lblRePwd;
        private System.Windows.Forms.TextBox txtRePassword;
        private System.Windows.Forms.Label lblRuleRePwd;
        private System.Windows.Forms.Label lblCallID;
        private System.Windows.Forms.TextBox txtCallID;
        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.ComboBox cbxRole;
        private System.Windows.Forms.Label lblMasterList;
        private System.Windows.Forms.CheckedListBox clbMasters;
        private System.Windows.Forms.Label lblGroupList;
        private System.Windows.Forms.CheckedListBox clbGroups;
        private System.Windows.Forms.Label lblPermission;
        private System.Windows.Forms.CheckedListBox clbPermissions;
        private System.Windows.Forms.Label lblDes;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblPicture;
        private System.Windows.Forms.PictureBox pbxPicture;
        private System.Windows.Forms.Button btnPicture;
    }
}

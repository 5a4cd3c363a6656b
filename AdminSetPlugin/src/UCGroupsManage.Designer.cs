namespace AdminSetPlugin
{
    partial class UCGroupsManage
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
            this.components = new System.ComponentModel.Container();
            this.lblRuleName = new System.Windows.Forms.Label();
            this.lblRuleID = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.txtGroupID = new System.Windows.Forms.TextBox();
            this.lblGroupName = new System.Windows.Forms.Label();
            this.lblGroupID = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDes = new System.Windows.Forms.Label();
            this.lblDS = new System.Windows.Forms.Label();
            this.txtAff = new System.Windows.Forms.TextBox();
            this.lblAff = new System.Windows.Forms.Label();
            this.groupToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblRuleName
            // 
            this.lblRuleName.AutoSize = true;
            this.lblRuleName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleName.Location = new System.Drawing.Point(293, 56);
            this.lblRuleName.Name = "lblRuleName";
            this.lblRuleName.Size = new System.Drawing.Size(17, 16);
            this.lblRuleName.TabIndex = 41;
            this.lblRuleName.Text = "* ";
            // 
            // lblRuleID
            // 
            this.lblRuleID.AutoSize = true;
            this.lblRuleID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleID.Location = new System.Drawing.Point(292, 23);
            this.lblRuleID.Name = "lblRuleID";
            this.lblRuleID.Size = new System.Drawing.Size(13, 16);
            this.lblRuleID.TabIndex = 40;
            this.lblRuleID.Text = "*";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGroupName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtGroupName.Location = new System.Drawing.Point(126, 52);
            this.txtGroupName.MaxLength = 32;
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(161, 22);
            this.txtGroupName.TabIndex = 1;
            // 
            // txtGroupID
            // 
            this.txtGroupID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGroupID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtGroupID.Location = new System.Drawing.Point(126, 20);
            this.txtGroupID.MaxLength = 8;
            this.txtGroupID.Name = "txtGroupID";
            this.txtGroupID.Size = new System.Drawing.Size(161, 22);
            this.txtGroupID.TabIndex = 0;
            this.txtGroupID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGroupID_KeyPress);
            this.txtGroupID.MouseEnter += new System.EventHandler(this.txtGroupID_MouseEnter);
            // 
            // lblGroupName
            // 
            this.lblGroupName.AutoSize = true;
            this.lblGroupName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroupName.Location = new System.Drawing.Point(20, 55);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(88, 16);
            this.lblGroupName.TabIndex = 36;
            this.lblGroupName.Text = "Group Name";
            // 
            // lblGroupID
            // 
            this.lblGroupID.AutoSize = true;
            this.lblGroupID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblGroupID.Location = new System.Drawing.Point(20, 20);
            this.lblGroupID.Name = "lblGroupID";
            this.lblGroupID.Size = new System.Drawing.Size(64, 16);
            this.lblGroupID.TabIndex = 35;
            this.lblGroupID.Text = "Group ID";
            // 
            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDescription.Location = new System.Drawing.Point(20, 108);
            this.txtDescription.MaxLength = 200;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(516, 50);
            this.txtDescription.TabIndex = 3;
            // 
            // lblDes
            // 
            this.lblDes.AutoSize = true;
            this.lblDes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDes.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDes.Location = new System.Drawing.Point(20, 88);
            this.lblDes.Name = "lblDes";
            this.lblDes.Size = new System.Drawing.Size(79, 16);
            this.lblDes.TabIndex = 44;
            this.lblDes.Text = "Description";
            // 
            // lblDS
            // 
            this.lblDS.AutoSize = true;
            this.lblDS.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDS.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDS.Location = new System.Drawing.Point(274, 174);
            this.lblDS.Name = "lblDS";
            this.lblDS.Size = new System.Drawing.Size(17, 16);
            this.lblDS.TabIndex = 47;
            this.lblDS.Text = "* ";
            this.lblDS.Visible = false;
            // 
            // txtAff
            // 
            this.txtAff.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAff.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtAff.Location = new System.Drawing.Point(108, 170);
            this.txtAff.Name = "txtAff";
            this.txtAff.Size = new System.Drawing.Size(161, 22);
            this.txtAff.TabIndex = 2;
            this.txtAff.Visible = false;
            // 
            // lblAff
            // 
            this.lblAff.AutoSize = true;
            this.lblAff.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAff.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblAff.Location = new System.Drawing.Point(20, 174);
            this.lblAff.Name = "lblAff";
            this.lblAff.Size = new System.Drawing.Size(87, 16);
            this.lblAff.TabIndex = 45;
            this.lblAff.Text = "Affiliated DS";
            this.lblAff.Visible = false;
            // 
            // UCGroupsManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.lblDS);
            this.Controls.Add(this.txtAff);
            this.Controls.Add(this.lblAff);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDes);
            this.Controls.Add(this.lblRuleName);
            this.Controls.Add(this.lblRuleID);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.txtGroupID);
            this.Controls.Add(this.lblGroupName);
            this.Controls.Add(this.lblGroupID);
            this.Name = "UCGroupsManage";
            this.Size = new System.Drawing.Size(575, 326);
            this.SizeChanged += new System.EventHandler(this.UCGroupsManage_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblRuleName;
        private System.Windows.Forms.Label lblRuleID;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.TextBox txtGroupID;
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.Label lblGroupID;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDes;
        private System.Windows.Forms.Label lblDS;
        private System.Windows.Forms.TextBox txtAff;
        private System.Windows.Forms.Label lblAff;
        private System.Windows.Forms.ToolTip groupToolTip1;
    }
}

namespace AdminSetPlugin
{
    partial class UCLogicGroup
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
            this.pnlLogicEdit = new ControlFactroy.PanelUserPaint();
            this.label1 = new System.Windows.Forms.Label();
            this.txtParentName = new System.Windows.Forms.TextBox();
            this.lblLogicParent = new System.Windows.Forms.Label();
            this.lblDes = new System.Windows.Forms.Label();
            this.lblRuleUserName = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtLogicGroupName = new System.Windows.Forms.TextBox();
            this.lblLogicGroupName = new System.Windows.Forms.Label();
            this.tvLogicGroups = new System.Windows.Forms.TreeView();
            this.pnlLogicEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLogicEdit
            // 
            this.pnlLogicEdit.Controls.Add(this.label1);
            this.pnlLogicEdit.Controls.Add(this.txtParentName);
            this.pnlLogicEdit.Controls.Add(this.lblLogicParent);
            this.pnlLogicEdit.Controls.Add(this.lblDes);
            this.pnlLogicEdit.Controls.Add(this.lblRuleUserName);
            this.pnlLogicEdit.Controls.Add(this.txtDescription);
            this.pnlLogicEdit.Controls.Add(this.txtLogicGroupName);
            this.pnlLogicEdit.Controls.Add(this.lblLogicGroupName);
            this.pnlLogicEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLogicEdit.Location = new System.Drawing.Point(0, 106);
            this.pnlLogicEdit.Name = "pnlLogicEdit";
            this.pnlLogicEdit.Size = new System.Drawing.Size(525, 182);
            this.pnlLogicEdit.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.label1.Location = new System.Drawing.Point(335, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 16);
            this.label1.TabIndex = 48;
            this.label1.Text = "* ";
            // 
            // txtParentName
            // 
            this.txtParentName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtParentName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtParentName.Location = new System.Drawing.Point(109, 8);
            this.txtParentName.MaxLength = 100;
            this.txtParentName.Name = "txtParentName";
            this.txtParentName.Size = new System.Drawing.Size(222, 22);
            this.txtParentName.TabIndex = 46;
            // 
            // lblLogicParent
            // 
            this.lblLogicParent.AutoSize = true;
            this.lblLogicParent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogicParent.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblLogicParent.Location = new System.Drawing.Point(20, 8);
            this.lblLogicParent.Name = "lblLogicParent";
            this.lblLogicParent.Size = new System.Drawing.Size(50, 16);
            this.lblLogicParent.TabIndex = 47;
            this.lblLogicParent.Text = "Parent";
            // 
            // lblDes
            // 
            this.lblDes.AutoSize = true;
            this.lblDes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDes.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblDes.Location = new System.Drawing.Point(20, 77);
            this.lblDes.Name = "lblDes";
            this.lblDes.Size = new System.Drawing.Size(79, 16);
            this.lblDes.TabIndex = 45;
            this.lblDes.Text = "Description";
            // 
            // lblRuleUserName
            // 
            this.lblRuleUserName.AutoSize = true;
            this.lblRuleUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleUserName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleUserName.Location = new System.Drawing.Point(335, 47);
            this.lblRuleUserName.Name = "lblRuleUserName";
            this.lblRuleUserName.Size = new System.Drawing.Size(17, 16);
            this.lblRuleUserName.TabIndex = 34;
            this.lblRuleUserName.Text = "* ";
            // 
            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtDescription.Location = new System.Drawing.Point(20, 96);
            this.txtDescription.MaxLength = 300;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(466, 76);
            this.txtDescription.TabIndex = 32;
            // 
            // txtLogicGroupName
            // 
            this.txtLogicGroupName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLogicGroupName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtLogicGroupName.Location = new System.Drawing.Point(109, 43);
            this.txtLogicGroupName.MaxLength = 16;
            this.txtLogicGroupName.Name = "txtLogicGroupName";
            this.txtLogicGroupName.Size = new System.Drawing.Size(222, 22);
            this.txtLogicGroupName.TabIndex = 31;
            // 
            // lblLogicGroupName
            // 
            this.lblLogicGroupName.AutoSize = true;
            this.lblLogicGroupName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogicGroupName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblLogicGroupName.Location = new System.Drawing.Point(20, 43);
            this.lblLogicGroupName.Name = "lblLogicGroupName";
            this.lblLogicGroupName.Size = new System.Drawing.Size(45, 16);
            this.lblLogicGroupName.TabIndex = 33;
            this.lblLogicGroupName.Text = "Name";
            // 
            // tvLogicGroups
            // 
            this.tvLogicGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLogicGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvLogicGroups.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.tvLogicGroups.Location = new System.Drawing.Point(0, 0);
            this.tvLogicGroups.Name = "tvLogicGroups";
            this.tvLogicGroups.Size = new System.Drawing.Size(525, 106);
            this.tvLogicGroups.TabIndex = 2;
            this.tvLogicGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLogicGroups_AfterSelect);
            this.tvLogicGroups.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvLogicGroups_MouseDoubleClick);
            // 
            // UCLogicGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.tvLogicGroups);
            this.Controls.Add(this.pnlLogicEdit);
            this.Name = "UCLogicGroup";
            this.Size = new System.Drawing.Size(525, 288);
            this.SizeChanged += new System.EventHandler(this.UCLogicGroup_SizeChanged);
            this.pnlLogicEdit.ResumeLayout(false);
            this.pnlLogicEdit.PerformLayout();
            this.ResumeLayout(false);
        }

        private ControlFactroy.PanelUserPaint pnlLogicEdit;
        private System.Windows.Forms.Label lblRuleUserName;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtLogicGroupName;
        private System.Windows.Forms.Label lblLogicGroupName;
        private System.Windows.Forms.Label lblDes;
        private System.Windows.Forms.TreeView tvLogicGroups;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtParentName;
        private System.Windows.Forms.Label lblLogicParent;
    }
}

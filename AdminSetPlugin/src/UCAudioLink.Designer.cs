namespace AdminSetPlugin
{
    partial class UCAudioLink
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
            this.lblRuleID = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.groupToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblMemberList1 = new System.Windows.Forms.Label();
            this.lblMemberList2 = new System.Windows.Forms.Label();
            this.txtHotkey = new System.Windows.Forms.TextBox();
            this.lblHotKey = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.ucCheckQuick = new ControlFactroy.UCCheckBox();
            this.btnAddList20 = new ControlFactroy.MyButton();
            this.btnDelList20 = new ControlFactroy.MyButton();
            this.cbxMasterList20 = new ControlFactroy.ComBoxControl();
            this.cbxTalkGroupsList20 = new ControlFactroy.ComBoxControl();
            this.btnAddList10 = new ControlFactroy.MyButton();
            this.btnDelList10 = new ControlFactroy.MyButton();
            this.cbxMasterList10 = new ControlFactroy.ComBoxControl();
            this.cbxTalkGroupsList10 = new ControlFactroy.ComBoxControl();
            this.ucChkActive = new ControlFactroy.UCCheckBox();
            this.cbxMode = new ControlFactroy.ComBoxControl();
            this.SuspendLayout();
            // 
            // lblRuleID
            // 
            this.lblRuleID.AutoSize = true;
            this.lblRuleID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleID.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleID.Location = new System.Drawing.Point(375, 23);
            this.lblRuleID.Name = "lblRuleID";
            this.lblRuleID.Size = new System.Drawing.Size(13, 16);
            this.lblRuleID.TabIndex = 40;
            this.lblRuleID.Text = "*";
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMode.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMode.Location = new System.Drawing.Point(20, 55);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(43, 16);
            this.lblMode.TabIndex = 36;
            this.lblMode.Text = "Mode";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblName.Location = new System.Drawing.Point(20, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(45, 16);
            this.lblName.TabIndex = 35;
            this.lblName.Text = "Name";
            // 
            // lblMemberList1
            // 
            this.lblMemberList1.AutoSize = true;
            this.lblMemberList1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemberList1.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMemberList1.Location = new System.Drawing.Point(22, 123);
            this.lblMemberList1.Name = "lblMemberList1";
            this.lblMemberList1.Size = new System.Drawing.Size(89, 16);
            this.lblMemberList1.TabIndex = 43;
            this.lblMemberList1.Text = "MemberList1";
            // 
            // lblMemberList2
            // 
            this.lblMemberList2.AutoSize = true;
            this.lblMemberList2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemberList2.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblMemberList2.Location = new System.Drawing.Point(397, 123);
            this.lblMemberList2.Name = "lblMemberList2";
            this.lblMemberList2.Size = new System.Drawing.Size(89, 16);
            this.lblMemberList2.TabIndex = 48;
            this.lblMemberList2.Text = "MemberList2";
            // 
            // txtHotkey
            // 
            this.txtHotkey.BackColor = System.Drawing.Color.FromArgb(115, 119, 147);
            this.txtHotkey.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHotkey.ForeColor = System.Drawing.Color.White;
            this.txtHotkey.Location = new System.Drawing.Point(494, 52);
            this.txtHotkey.MaxLength = 8;
            this.txtHotkey.Name = "txtHotkey";
            this.txtHotkey.Size = new System.Drawing.Size(161, 22);
            this.txtHotkey.TabIndex = 53;
            this.txtHotkey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHotkey.Visible = false;
            this.txtHotkey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHotkey_KeyDown);
            this.txtHotkey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHotkey_KeyPress);
            // 
            // lblHotKey
            // 
            this.lblHotKey.AutoSize = true;
            this.lblHotKey.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHotKey.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblHotKey.Location = new System.Drawing.Point(402, 54);
            this.lblHotKey.Name = "lblHotKey";
            this.lblHotKey.Size = new System.Drawing.Size(53, 16);
            this.lblHotKey.TabIndex = 2;
            this.lblHotKey.Text = "Hot key";
            this.lblHotKey.Visible = false;
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.txtName.Location = new System.Drawing.Point(89, 19);
            this.txtName.MaxLength = 16;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(280, 22);
            this.txtName.TabIndex = 0;
            // 
            // ucCheckQuick
            // 
            this.ucCheckQuick.Location = new System.Drawing.Point(392, 25);
            this.ucCheckQuick.Name = "ucCheckQuick";
            this.ucCheckQuick.Selected = false;
            this.ucCheckQuick.SetShowText = "Quick Dispatch";
            this.ucCheckQuick.SetTag = "";
            this.ucCheckQuick.Size = new System.Drawing.Size(266, 20);
            this.ucCheckQuick.TabIndex = 52;
            this.ucCheckQuick.Visible = false;
            this.ucCheckQuick.Click += new System.EventHandler(this.ucCheckQuick_Click);
            // 
            // btnAddList20
            // 
            this.btnAddList20.BackgroundImage = Resource.btn_add;
            this.btnAddList20.BackMouseDownImage = Resource.btn_add_down;
            this.btnAddList20.BackMouseOnImage = Resource.btn_add_on;
            this.btnAddList20.BackNormalImage = Resource.btn_add;
            this.btnAddList20.Location = new System.Drawing.Point(701, 153);
            this.btnAddList20.Name = "btnAddList20";
            this.btnAddList20.Size = new System.Drawing.Size(20, 20);
            this.btnAddList20.TabIndex = 51;
            this.btnAddList20.Text = "-";
            this.btnAddList20.UseVisualStyleBackColor = true;
            this.btnAddList20.Click += new System.EventHandler(this.btnAddList21_Click);
            // 
            // btnDelList20
            // 
            this.btnDelList20.BackgroundImage = Resource.btn_delete;
            this.btnDelList20.BackMouseDownImage = Resource.btn_delete_down;
            this.btnDelList20.BackMouseOnImage = Resource.btn_delete_on;
            this.btnDelList20.BackNormalImage = Resource.btn_delete;
            this.btnDelList20.Location = new System.Drawing.Point(678, 153);
            this.btnDelList20.Name = "btnDelList20";
            this.btnDelList20.Size = new System.Drawing.Size(20, 20);
            this.btnDelList20.TabIndex = 50;
            this.btnDelList20.Text = "-";
            this.btnDelList20.UseVisualStyleBackColor = true;
            this.btnDelList20.Click += new System.EventHandler(this.btnDelList20_Click);
            // 
            // cbxMasterList20
            // 
            this.cbxMasterList20.ControlHeight = 24;
            this.cbxMasterList20.DataType = 0;
            this.cbxMasterList20.Location = new System.Drawing.Point(399, 151);
            this.cbxMasterList20.Name = "cbxMasterList20";
            this.cbxMasterList20.NodeColor = System.Drawing.Color.Empty;
            this.cbxMasterList20.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxMasterList20.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxMasterList20.ReturnSelectTag = "";
            this.cbxMasterList20.SelectID = "";
            this.cbxMasterList20.SelectName = "";
            this.cbxMasterList20.SendGroupType = 0u;
            this.cbxMasterList20.SendToRadioID = 0u;
            this.cbxMasterList20.ShowDataTable = null;
            this.cbxMasterList20.Size = new System.Drawing.Size(170, 24);
            this.cbxMasterList20.TabIndex = 6;
            this.cbxMasterList20.Tag = "0";
            this.cbxMasterList20.TreeDoubleClick = false;
            this.cbxMasterList20.SizeChanged += new System.EventHandler(this.cbxMasterList10_SizeChanged);
            // 
            // cbxTalkGroupsList20
            // 
            this.cbxTalkGroupsList20.ControlHeight = 24;
            this.cbxTalkGroupsList20.DataType = 0;
            this.cbxTalkGroupsList20.Location = new System.Drawing.Point(576, 151);
            this.cbxTalkGroupsList20.Name = "cbxTalkGroupsList20";
            this.cbxTalkGroupsList20.NodeColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList20.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList20.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList20.ReturnSelectTag = "";
            this.cbxTalkGroupsList20.SelectID = "";
            this.cbxTalkGroupsList20.SelectName = "";
            this.cbxTalkGroupsList20.SendGroupType = 0u;
            this.cbxTalkGroupsList20.SendToRadioID = 0u;
            this.cbxTalkGroupsList20.ShowDataTable = null;
            this.cbxTalkGroupsList20.Size = new System.Drawing.Size(99, 24);
            this.cbxTalkGroupsList20.TabIndex = 7;
            this.cbxTalkGroupsList20.Tag = "0";
            this.cbxTalkGroupsList20.TreeDoubleClick = false;
            // 
            // btnAddList10
            // 
            this.btnAddList10.BackgroundImage = Resource.btn_add;
            this.btnAddList10.BackMouseDownImage = Resource.btn_add_down;
            this.btnAddList10.BackMouseOnImage = Resource.btn_add_on;
            this.btnAddList10.BackNormalImage = Resource.btn_add;
            this.btnAddList10.Location = new System.Drawing.Point(326, 153);
            this.btnAddList10.Name = "btnAddList10";
            this.btnAddList10.Size = new System.Drawing.Size(20, 20);
            this.btnAddList10.TabIndex = 46;
            this.btnAddList10.Text = "-";
            this.btnAddList10.UseVisualStyleBackColor = true;
            this.btnAddList10.Click += new System.EventHandler(this.btnAddList11_Click);
            // 
            // btnDelList10
            // 
            this.btnDelList10.BackgroundImage = Resource.btn_delete;
            this.btnDelList10.BackMouseDownImage = Resource.btn_delete_down;
            this.btnDelList10.BackMouseOnImage = Resource.btn_delete_on;
            this.btnDelList10.BackNormalImage = Resource.btn_delete;
            this.btnDelList10.Location = new System.Drawing.Point(302, 153);
            this.btnDelList10.Name = "btnDelList10";
            this.btnDelList10.Size = new System.Drawing.Size(20, 20);
            this.btnDelList10.TabIndex = 45;
            this.btnDelList10.Text = "-";
            this.btnDelList10.UseVisualStyleBackColor = true;
            this.btnDelList10.Click += new System.EventHandler(this.btnDelList10_Click);
            // 
            // cbxMasterList10
            // 
            this.cbxMasterList10.ControlHeight = 24;
            this.cbxMasterList10.DataType = 0;
            this.cbxMasterList10.Location = new System.Drawing.Point(24, 151);
            this.cbxMasterList10.Name = "cbxMasterList10";
            this.cbxMasterList10.NodeColor = System.Drawing.Color.Empty;
            this.cbxMasterList10.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxMasterList10.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxMasterList10.ReturnSelectTag = "";
            this.cbxMasterList10.SelectID = "";
            this.cbxMasterList10.SelectName = "";
            this.cbxMasterList10.SendGroupType = 0u;
            this.cbxMasterList10.SendToRadioID = 0u;
            this.cbxMasterList10.ShowDataTable = null;
            this.cbxMasterList10.Size = new System.Drawing.Size(170, 24);
            this.cbxMasterList10.TabIndex = 4;
            this.cbxMasterList10.Tag = "0";
            this.cbxMasterList10.TreeDoubleClick = false;
            this.cbxMasterList10.SizeChanged += new System.EventHandler(this.cbxMasterList10_SizeChanged);
            // 
            // cbxTalkGroupsList10
            // 
            this.cbxTalkGroupsList10.ControlHeight = 24;
            this.cbxTalkGroupsList10.DataType = 0;
            this.cbxTalkGroupsList10.Location = new System.Drawing.Point(200, 151);
            this.cbxTalkGroupsList10.Name = "cbxTalkGroupsList10";
            this.cbxTalkGroupsList10.NodeColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList10.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList10.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxTalkGroupsList10.ReturnSelectTag = "";
            this.cbxTalkGroupsList10.SelectID = "";
            this.cbxTalkGroupsList10.SelectName = "";
            this.cbxTalkGroupsList10.SendGroupType = 0u;
            this.cbxTalkGroupsList10.SendToRadioID = 0u;
            this.cbxTalkGroupsList10.ShowDataTable = null;
            this.cbxTalkGroupsList10.Size = new System.Drawing.Size(99, 24);
            this.cbxTalkGroupsList10.TabIndex = 5;
            this.cbxTalkGroupsList10.Tag = "0";
            this.cbxTalkGroupsList10.TreeDoubleClick = false;
            // 
            // ucChkActive
            // 
            this.ucChkActive.Location = new System.Drawing.Point(23, 93);
            this.ucChkActive.Name = "ucChkActive";
            this.ucChkActive.Selected = false;
            this.ucChkActive.SetShowText = "Active";
            this.ucChkActive.SetTag = "";
            this.ucChkActive.Size = new System.Drawing.Size(266, 20);
            this.ucChkActive.TabIndex = 3;
            // 
            // cbxMode
            // 
            this.cbxMode.ControlHeight = 24;
            this.cbxMode.DataType = 255;
            this.cbxMode.Location = new System.Drawing.Point(89, 51);
            this.cbxMode.Name = "cbxMode";
            this.cbxMode.NodeColor = System.Drawing.Color.Empty;
            this.cbxMode.NodeOnMouseClickColor = System.Drawing.Color.Empty;
            this.cbxMode.NodeOnMouseOverColor = System.Drawing.Color.Empty;
            this.cbxMode.ReturnSelectTag = "";
            this.cbxMode.SelectID = "";
            this.cbxMode.SelectName = "";
            this.cbxMode.SendGroupType = 0u;
            this.cbxMode.SendToRadioID = 0u;
            this.cbxMode.ShowDataTable = null;
            this.cbxMode.Size = new System.Drawing.Size(280, 24);
            this.cbxMode.TabIndex = 54;
            this.cbxMode.TreeDoubleClick = false;
            this.cbxMode.SizeChanged += new System.EventHandler(this.cbxMode_SizeChanged);
            // 
            // UCAudioLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.cbxMode);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtHotkey);
            this.Controls.Add(this.lblHotKey);
            this.Controls.Add(this.ucCheckQuick);
            this.Controls.Add(this.btnAddList20);
            this.Controls.Add(this.btnDelList20);
            this.Controls.Add(this.lblMemberList2);
            this.Controls.Add(this.cbxMasterList20);
            this.Controls.Add(this.cbxTalkGroupsList20);
            this.Controls.Add(this.btnAddList10);
            this.Controls.Add(this.btnDelList10);
            this.Controls.Add(this.lblMemberList1);
            this.Controls.Add(this.cbxMasterList10);
            this.Controls.Add(this.cbxTalkGroupsList10);
            this.Controls.Add(this.ucChkActive);
            this.Controls.Add(this.lblRuleID);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.lblName);
            this.Name = "UCAudioLink";
            this.Size = new System.Drawing.Size(790, 360);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblRuleID;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.ToolTip groupToolTip1;
        private ControlFactroy.UCCheckBox ucChkActive;
        private ControlFactroy.MyButton btnDelList10;
        private ControlFactroy.ComBoxControl cbxMasterList10;
        private ControlFactroy.ComBoxControl cbxTalkGroupsList10;
        private System.Windows.Forms.Label lblMemberList1;
        private ControlFactroy.MyButton btnAddList10;
        private ControlFactroy.MyButton btnAddList20;
        private ControlFactroy.MyButton btnDelList20;
        private System.Windows.Forms.Label lblMemberList2;
        private ControlFactroy.ComBoxControl cbxMasterList20;
        private ControlFactroy.ComBoxControl cbxTalkGroupsList20;
        private ControlFactroy.UCCheckBox ucCheckQuick;
        private System.Windows.Forms.TextBox txtHotkey;
        private System.Windows.Forms.Label lblHotKey;
        private System.Windows.Forms.TextBox txtName;
        private ControlFactroy.ComBoxControl cbxMode;
    }
}

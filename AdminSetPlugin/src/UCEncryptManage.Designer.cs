namespace AdminSetPlugin
{
    partial class UCEncryptManage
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
            this.lblEncryptAlias = new System.Windows.Forms.Label();
            this.txtAlias = new System.Windows.Forms.TextBox();
            this.rdo10 = new System.Windows.Forms.RadioButton();
            this.rdo32 = new System.Windows.Forms.RadioButton();
            this.rdo64 = new System.Windows.Forms.RadioButton();
            this.lblEncryptID = new System.Windows.Forms.Label();
            this.txtEncryptID = new System.Windows.Forms.TextBox();
            this.lblEncryptValue = new System.Windows.Forms.Label();
            this.txtEncryptValue = new System.Windows.Forms.TextBox();
            this.lblRuleName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpKeyLenth = new System.Windows.Forms.GroupBox();
            this.grpKeyLenth.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEncryptAlias
            // 
            this.lblEncryptAlias.AutoSize = true;
            this.lblEncryptAlias.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblEncryptAlias.Location = new System.Drawing.Point(236, 109);
            this.lblEncryptAlias.Name = "lblEncryptAlias";
            this.lblEncryptAlias.Size = new System.Drawing.Size(39, 16);
            this.lblEncryptAlias.TabIndex = 0;
            this.lblEncryptAlias.Text = "Alias";
            // 
            // txtAlias
            // 
            this.txtAlias.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtAlias.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtAlias.Location = new System.Drawing.Point(338, 106);
            this.txtAlias.MaxLength = 15;
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(137, 22);
            this.txtAlias.TabIndex = 1;
            // 
            // rdo10
            // 
            this.rdo10.AutoSize = true;
            this.rdo10.Checked = true;
            this.rdo10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.rdo10.Location = new System.Drawing.Point(28, 28);
            this.rdo10.Name = "rdo10";
            this.rdo10.Size = new System.Drawing.Size(112, 20);
            this.rdo10.TabIndex = 2;
            this.rdo10.TabStop = true;
            this.rdo10.Text = "10 Characters";
            this.rdo10.UseVisualStyleBackColor = true;
            this.rdo10.Click += new System.EventHandler(this.rdo_Click);
            // 
            // rdo32
            // 
            this.rdo32.AutoSize = true;
            this.rdo32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.rdo32.Location = new System.Drawing.Point(174, 28);
            this.rdo32.Name = "rdo32";
            this.rdo32.Size = new System.Drawing.Size(112, 20);
            this.rdo32.TabIndex = 3;
            this.rdo32.Text = "32 Characters";
            this.rdo32.UseVisualStyleBackColor = true;
            this.rdo32.Click += new System.EventHandler(this.rdo_Click);
            // 
            // rdo64
            // 
            this.rdo64.AutoSize = true;
            this.rdo64.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.rdo64.Location = new System.Drawing.Point(320, 28);
            this.rdo64.Name = "rdo64";
            this.rdo64.Size = new System.Drawing.Size(112, 20);
            this.rdo64.TabIndex = 4;
            this.rdo64.Text = "64 Characters";
            this.rdo64.UseVisualStyleBackColor = true;
            this.rdo64.Click += new System.EventHandler(this.rdo_Click);
            // 
            // lblEncryptID
            // 
            this.lblEncryptID.AutoSize = true;
            this.lblEncryptID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblEncryptID.Location = new System.Drawing.Point(15, 112);
            this.lblEncryptID.Name = "lblEncryptID";
            this.lblEncryptID.Size = new System.Drawing.Size(68, 16);
            this.lblEncryptID.TabIndex = 0;
            this.lblEncryptID.Text = "EncryptID";
            // 
            // txtEncryptID
            // 
            this.txtEncryptID.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtEncryptID.Location = new System.Drawing.Point(98, 109);
            this.txtEncryptID.MaxLength = 3;
            this.txtEncryptID.Name = "txtEncryptID";
            this.txtEncryptID.Size = new System.Drawing.Size(106, 22);
            this.txtEncryptID.TabIndex = 1;
            this.txtEncryptID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEncryptID_KeyPress);
            // 
            // lblEncryptValue
            // 
            this.lblEncryptValue.AutoSize = true;
            this.lblEncryptValue.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblEncryptValue.Location = new System.Drawing.Point(15, 139);
            this.lblEncryptValue.Name = "lblEncryptValue";
            this.lblEncryptValue.Size = new System.Drawing.Size(91, 16);
            this.lblEncryptValue.TabIndex = 0;
            this.lblEncryptValue.Text = "EncryptValue";
            // 
            // txtEncryptValue
            // 
            this.txtEncryptValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtEncryptValue.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtEncryptValue.Location = new System.Drawing.Point(18, 165);
            this.txtEncryptValue.Name = "txtEncryptValue";
            this.txtEncryptValue.Size = new System.Drawing.Size(457, 22);
            this.txtEncryptValue.TabIndex = 1;
            this.txtEncryptValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEncryptValue_KeyPress);
            this.txtEncryptValue.Leave += new System.EventHandler(this.txtEncryptValue_Leave);
            // 
            // lblRuleName
            // 
            this.lblRuleName.AutoSize = true;
            this.lblRuleName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRuleName.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRuleName.Location = new System.Drawing.Point(206, 113);
            this.lblRuleName.Name = "lblRuleName";
            this.lblRuleName.Size = new System.Drawing.Size(17, 16);
            this.lblRuleName.TabIndex = 42;
            this.lblRuleName.Text = "* ";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.label1.Location = new System.Drawing.Point(481, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 16);
            this.label1.TabIndex = 42;
            this.label1.Text = "* ";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.label2.Location = new System.Drawing.Point(481, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "* ";
            // 
            // grpKeyLenth
            // 
            this.grpKeyLenth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpKeyLenth.Controls.Add(this.rdo64);
            this.grpKeyLenth.Controls.Add(this.rdo10);
            this.grpKeyLenth.Controls.Add(this.rdo32);
            this.grpKeyLenth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.grpKeyLenth.Location = new System.Drawing.Point(17, 29);
            this.grpKeyLenth.Name = "grpKeyLenth";
            this.grpKeyLenth.Size = new System.Drawing.Size(458, 63);
            this.grpKeyLenth.TabIndex = 43;
            this.grpKeyLenth.TabStop = false;
            this.grpKeyLenth.Text = "Key length";
            // 
            // UCEncryptManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.grpKeyLenth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblRuleName);
            this.Controls.Add(this.txtEncryptValue);
            this.Controls.Add(this.txtEncryptID);
            this.Controls.Add(this.lblEncryptValue);
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.lblEncryptID);
            this.Controls.Add(this.lblEncryptAlias);
            this.Name = "UCEncryptManage";
            this.Size = new System.Drawing.Size(512, 313);
            this.grpKeyLenth.ResumeLayout(false);
            this.grpKeyLenth.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblEncryptAlias;
        private System.Windows.Forms.TextBox txtAlias;
        private System.Windows.Forms.RadioButton rdo10;
        private System.Windows.Forms.RadioButton rdo32;
        private System.Windows.Forms.RadioButton rdo64;
        private System.Windows.Forms.Label lblEncryptID;
        private System.Windows.Forms.TextBox txtEncryptID;
        private System.Windows.Forms.Label lblEncryptValue;
        private System.Windows.Forms.TextBox txtEncryptValue;
        private System.Windows.Forms.Label lblRuleName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grpKeyLenth;
    }
}

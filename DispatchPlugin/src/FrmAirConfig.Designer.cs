namespace DispatchPlugin
{
    partial class FrmAirConfig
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cbxColor = new System.Windows.Forms.ComboBox();
            this.txtRadioID = new System.Windows.Forms.TextBox();
            this.txtTx = new System.Windows.Forms.TextBox();
            this.txtRx = new System.Windows.Forms.TextBox();
            this.cbxSlot = new System.Windows.Forms.ComboBox();
            this.txtNewAlias = new System.Windows.Forms.TextBox();
            this.txtRxCallID = new System.Windows.Forms.TextBox();
            this.cbxCallType = new System.Windows.Forms.ComboBox();
            this.txtCallID = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbxColor
            // 
            this.cbxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxColor.FormattingEnabled = true;
            this.cbxColor.Location = new System.Drawing.Point(133, 213);
            this.cbxColor.Name = "cbxColor";
            this.cbxColor.Size = new System.Drawing.Size(93, 20);
            this.cbxColor.TabIndex = 2;
            // 
            // txtRadioID
            // 
            this.txtRadioID.Location = new System.Drawing.Point(133, 144);
            this.txtRadioID.MaxLength = 8;
            this.txtRadioID.Name = "txtRadioID";
            this.txtRadioID.Size = new System.Drawing.Size(93, 21);
            this.txtRadioID.TabIndex = 0;
            this.txtRadioID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_KeyPress);
            // 
            // txtTx
            // 
            this.txtTx.Location = new System.Drawing.Point(133, 275);
            this.txtTx.MaxLength = 10;
            this.txtTx.Name = "txtTx";
            this.txtTx.Size = new System.Drawing.Size(93, 21);
            this.txtTx.TabIndex = 4;
            this.txtTx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTx_KeyPress);
            // 
            // txtRx
            // 
            this.txtRx.Location = new System.Drawing.Point(133, 307);
            this.txtRx.MaxLength = 10;
            this.txtRx.Name = "txtRx";
            this.txtRx.Size = new System.Drawing.Size(93, 21);
            this.txtRx.TabIndex = 5;
            this.txtRx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRx_KeyPress);
            // 
            // cbxSlot
            // 
            this.cbxSlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSlot.FormattingEnabled = true;
            this.cbxSlot.Location = new System.Drawing.Point(133, 244);
            this.cbxSlot.Name = "cbxSlot";
            this.cbxSlot.Size = new System.Drawing.Size(93, 20);
            this.cbxSlot.TabIndex = 3;
            // 
            // txtNewAlias
            // 
            this.txtNewAlias.Location = new System.Drawing.Point(413, 144);
            this.txtNewAlias.MaxLength = 16;
            this.txtNewAlias.Name = "txtNewAlias";
            this.txtNewAlias.Size = new System.Drawing.Size(127, 21);
            this.txtNewAlias.TabIndex = 1;
            this.txtNewAlias.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNewAlias_KeyPress);
            // 
            // txtRxCallID
            // 
            this.txtRxCallID.Location = new System.Drawing.Point(413, 344);
            this.txtRxCallID.MaxLength = 8;
            this.txtRxCallID.Name = "txtRxCallID";
            this.txtRxCallID.Size = new System.Drawing.Size(127, 21);
            this.txtRxCallID.TabIndex = 9;
            this.txtRxCallID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_KeyPress);
            // 
            // cbxCallType
            // 
            this.cbxCallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCallType.FormattingEnabled = true;
            this.cbxCallType.Location = new System.Drawing.Point(413, 240);
            this.cbxCallType.Name = "cbxCallType";
            this.cbxCallType.Size = new System.Drawing.Size(127, 20);
            this.cbxCallType.TabIndex = 10;
            this.cbxCallType.SelectedIndexChanged += new System.EventHandler(this.cbxCallType_SelectedIndexChanged);
            // 
            // txtCallID
            // 
            this.txtCallID.Location = new System.Drawing.Point(413, 274);
            this.txtCallID.MaxLength = 8;
            this.txtCallID.Name = "txtCallID";
            this.txtCallID.Size = new System.Drawing.Size(127, 21);
            this.txtCallID.TabIndex = 8;
            this.txtCallID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_KeyPress);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(413, 208);
            this.txtName.MaxLength = 16;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(127, 21);
            this.txtName.TabIndex = 6;
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // FrmAirConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(659, 512);
            this.Controls.Add(this.cbxColor);
            this.Controls.Add(this.txtRadioID);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtTx);
            this.Controls.Add(this.txtCallID);
            this.Controls.Add(this.cbxCallType);
            this.Controls.Add(this.txtRx);
            this.Controls.Add(this.txtRxCallID);
            this.Controls.Add(this.cbxSlot);
            this.Controls.Add(this.txtNewAlias);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmAirConfig";
            this.Padding = new System.Windows.Forms.Padding(2, 30, 2, 2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AirConfigFrm";
            this.Load += new System.EventHandler(this.FrmAirConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtRadioID;
        private System.Windows.Forms.TextBox txtTx;
        private System.Windows.Forms.TextBox txtRx;
        private System.Windows.Forms.ComboBox cbxSlot;
        private System.Windows.Forms.TextBox txtNewAlias;
        private System.Windows.Forms.TextBox txtRxCallID;
        private System.Windows.Forms.ComboBox cbxCallType;
        private System.Windows.Forms.TextBox txtCallID;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.ComboBox cbxColor;
    }
}

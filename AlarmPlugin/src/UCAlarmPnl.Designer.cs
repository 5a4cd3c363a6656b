namespace AlarmPlugin
{
    partial class UCAlarmPnl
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
            this.SuspendLayout();
            // 
            // UCAlarmPnl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UCAlarmPnl";
            this.Size = new System.Drawing.Size(594, 77);
            this.Load += new System.EventHandler(this.UCAlarmPnl_Load);
            this.ResumeLayout(false);

        }
    }
}

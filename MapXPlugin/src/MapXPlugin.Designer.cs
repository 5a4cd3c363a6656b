namespace MapXPlugin
{
    partial class MapXPlugin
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapXPlugin));
            this.pictureDown = new System.Windows.Forms.PictureBox();
            this.axMapX = new AxMapXLib.AxMap();
            this.axMapXEagle = new AxMapXLib.AxMap();
            this.pictureUp = new System.Windows.Forms.PictureBox();
            this.panel_Eagle = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapXEagle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUp)).BeginInit();
            this.panel_Eagle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureDown
            // 
            this.pictureDown.BackColor = System.Drawing.Color.White;
            this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
            this.pictureDown.Location = new System.Drawing.Point(463, 280);
            this.pictureDown.Name = "pictureDown";
            this.pictureDown.Size = new System.Drawing.Size(15, 15);
            this.pictureDown.TabIndex = 6;
            this.pictureDown.TabStop = false;
            // 
            // axMapX
            // 
            this.axMapX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMapX.Enabled = true;
            this.axMapX.Location = new System.Drawing.Point(0, 0);
            this.axMapX.Name = "axMapX";
            this.axMapX.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMapX.OcxState")));
            this.axMapX.Size = new System.Drawing.Size(712, 482);
            this.axMapX.TabIndex = 3;
            this.axMapX.MouseDownEvent += new AxMapXLib.CMapXEvents_MouseDownEventHandler(this.axMapX_MouseDownEvent);
            this.axMapX.ToolUsed += new AxMapXLib.CMapXEvents_ToolUsedEventHandler(this.axMapX_ToolUsed);
            // 
            // axMapXEagle
            // 
            this.axMapXEagle.Enabled = true;
            this.axMapXEagle.Location = new System.Drawing.Point(10, 10);
            this.axMapXEagle.Name = "axMapXEagle";
            this.axMapXEagle.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMapXEagle.OcxState")));
            this.axMapXEagle.Size = new System.Drawing.Size(111, 111);
            this.axMapXEagle.TabIndex = 3;
            // 
            // pictureUp
            // 
            this.pictureUp.BackColor = System.Drawing.Color.White;
            this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
            this.pictureUp.Location = new System.Drawing.Point(463, 280);
            this.pictureUp.Margin = new System.Windows.Forms.Padding(0);
            this.pictureUp.Name = "pictureUp";
            this.pictureUp.Size = new System.Drawing.Size(15, 15);
            this.pictureUp.TabIndex = 4;
            this.pictureUp.TabStop = false;
            // 
            // panel_Eagle
            // 
            this.panel_Eagle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Eagle.BackgroundImage")));
            this.panel_Eagle.Controls.Add(this.axMapXEagle);
            this.panel_Eagle.Location = new System.Drawing.Point(517, 288);
            this.panel_Eagle.Name = "panel_Eagle";
            this.panel_Eagle.Size = new System.Drawing.Size(124, 124);
            this.panel_Eagle.TabIndex = 5;
            // 
            // MapXPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axMapX);
            this.Controls.Add(this.pictureUp);
            this.Controls.Add(this.panel_Eagle);
            this.Controls.Add(this.pictureDown);
            this.Name = "MapXPlugin";
            this.Size = new System.Drawing.Size(712, 482);
            ((System.ComponentModel.ISupportInitialize)(this.pictureDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapXEagle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUp)).EndInit();
            this.panel_Eagle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureDown;
        private AxMapXLib.AxMap axMapX;
        private AxMapXLib.AxMap axMapXEagle;
        private System.Windows.Forms.PictureBox pictureUp;
        private System.Windows.Forms.Panel panel_Eagle;
    }
}

namespace GoogleMapLocalPlugin
{
    partial class GoogleMapLocalPlugin
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.axGoogleMap = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // axGoogleMap
            // 
            this.axGoogleMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGoogleMap.Location = new System.Drawing.Point(0, 0);
            this.axGoogleMap.Margin = new System.Windows.Forms.Padding(0);       
            this.axGoogleMap.MinimumSize = new System.Drawing.Size(20, 20);
            this.axGoogleMap.Name = "axGoogleMap";
            this.axGoogleMap.ScrollBarsEnabled = false;
            this.axGoogleMap.Size = new System.Drawing.Size(462, 332);
            this.axGoogleMap.TabIndex = 1;
            this.axGoogleMap.WebBrowserShortcutsEnabled = false;
            this.axGoogleMap.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(axGoogleMap_DocumentCompleted);
            // 
            // GoogleMapLocalPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axGoogleMap);       
            this.Name = "GoogleMapLocalPlugin";
            this.Size = new System.Drawing.Size(462, 332);
            this.ResumeLayout(false);            
        }
        #endregion
        private System.Windows.Forms.WebBrowser axGoogleMap;
    }
}

namespace ControlFactroy
{
    partial class UCCheckBox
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
            this.pbxChecked = new System.Windows.Forms.PictureBox();
            this.lblShowText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbxChecked)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxChecked
            // 
            this.pbxChecked.Location = new System.Drawing.Point(0, 0);
            this.pbxChecked.Name = "pbxChecked";
            this.pbxChecked.Size = new System.Drawing.Size(19, 20);
            this.pbxChecked.TabIndex = 0;
            this.pbxChecked.TabStop = false;
            this.pbxChecked.Click += new System.EventHandler(this.pbxChecked_Click);
            this.pbxChecked.DoubleClick += new System.EventHandler(this.pbxChecked_Click);
            this.pbxChecked.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxChecked_MouseDown);
            this.pbxChecked.MouseLeave += new System.EventHandler(this.pbxChecked_MouseLeave);
            this.pbxChecked.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxChecked_MouseMove);
            // 
            // lblShowText
            // 
            this.lblShowText.AutoSize = true;
            this.lblShowText.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShowText.Location = new System.Drawing.Point(19, 0);
            this.lblShowText.Name = "lblShowText";
            this.lblShowText.Size = new System.Drawing.Size(88, 16);
            this.lblShowText.TabIndex = 1;
            this.lblShowText.Text = "lblShowText";
            this.lblShowText.Click += new System.EventHandler(this.lblShowText_Click);
            this.lblShowText.DoubleClick += new System.EventHandler(this.lblShowText_Click);
            this.lblShowText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxChecked_MouseDown);
            this.lblShowText.MouseLeave += new System.EventHandler(this.pbxChecked_MouseLeave);
            this.lblShowText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxChecked_MouseMove);
            // 
            // UCCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblShowText);
            this.Controls.Add(this.pbxChecked);
            this.Name = "UCCheckBox";
            this.Size = new System.Drawing.Size(97, 20);
            this.Click += new System.EventHandler(this.UCCheckBox_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pbxChecked)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbxChecked;
        private System.Windows.Forms.Label lblShowText;
    }
}

using MessagePlugin.Properties;

namespace MessagePlugin
{
    partial class UCModel
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlRightPop = new System.Windows.Forms.Panel();
            this.lblDelteRow = new System.Windows.Forms.Label();
            this.lblEditModel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlGridView = new System.Windows.Forms.Panel();
            this.dgvTMModel = new ControlFactroy.DataGridViewExt();
            this.pnlTopBtn = new ControlFactroy.PanelUserPaint();
            this.btnTempModel = new ControlFactroy.MyButton();
            this.btnSaveTemp = new ControlFactroy.MyButton();
            this.pnlRightPop.SuspendLayout();
            this.pnlGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTMModel)).BeginInit();
            this.pnlTopBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRightPop
            // 
            this.pnlRightPop.BackColor = System.Drawing.Color.FromArgb(68, 74, 105);
            this.pnlRightPop.Controls.Add(this.lblDelteRow);
            this.pnlRightPop.Controls.Add(this.lblEditModel);
            this.pnlRightPop.Location = new System.Drawing.Point(151, 49);
            this.pnlRightPop.Name = "pnlRightPop";
            this.pnlRightPop.Size = new System.Drawing.Size(47, 46);
            this.pnlRightPop.TabIndex = 24;
            // 
            // lblDelteRow
            // 
            this.lblDelteRow.AutoSize = true;
            this.lblDelteRow.ForeColor = System.Drawing.Color.White;
            this.lblDelteRow.Location = new System.Drawing.Point(5, 22);
            this.lblDelteRow.Name = "lblDelteRow";
            this.lblDelteRow.Size = new System.Drawing.Size(29, 12);
            this.lblDelteRow.TabIndex = 1;
            this.lblDelteRow.Text = "删除";
            // 
            // lblEditModel
            // 
            this.lblEditModel.AutoSize = true;
            this.lblEditModel.ForeColor = System.Drawing.Color.White;
            this.lblEditModel.Location = new System.Drawing.Point(5, 1);
            this.lblEditModel.Name = "lblEditModel";
            this.lblEditModel.Size = new System.Drawing.Size(29, 12);
            this.lblEditModel.TabIndex = 0;
            this.lblEditModel.Text = "编辑";
            // 
            // pnlGridView
            // 
            this.pnlGridView.BackColor = System.Drawing.Color.FromArgb(88, 93, 140);
            this.pnlGridView.Controls.Add(this.dgvTMModel);
            this.pnlGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGridView.Location = new System.Drawing.Point(0, 30);
            this.pnlGridView.Name = "pnlGridView";
            this.pnlGridView.Padding = new System.Windows.Forms.Padding(1);
            this.pnlGridView.Size = new System.Drawing.Size(261, 139);
            this.pnlGridView.TabIndex = 33;
            // 
            // dgvTMModel
            // 
            this.dgvTMModel.AllowUserToAddRows = false;
            this.dgvTMModel.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(232, 233, 247);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvTMModel.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTMModel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTMModel.BackgroundColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.dgvTMModel.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTMModel.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTMModel.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTMModel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTMModel.ColumnHeadersVisible = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTMModel.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTMModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTMModel.GridColor = System.Drawing.Color.White;
            this.dgvTMModel.Location = new System.Drawing.Point(1, 1);
            this.dgvTMModel.MultiSelect = false;
            this.dgvTMModel.Name = "dgvTMModel";
            this.dgvTMModel.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTMModel.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTMModel.RowHeadersVisible = false;
            this.dgvTMModel.RowTemplate.Height = 28;
            this.dgvTMModel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTMModel.ShowCellErrors = false;
            this.dgvTMModel.ShowCellToolTips = false;
            this.dgvTMModel.ShowEditingIcon = false;
            this.dgvTMModel.ShowRowErrors = false;
            this.dgvTMModel.Size = new System.Drawing.Size(259, 137);
            this.dgvTMModel.TabIndex = 40;
            // 
            // pnlTopBtn
            // 
            this.pnlTopBtn.Controls.Add(this.btnSaveTemp);
            this.pnlTopBtn.Controls.Add(this.btnTempModel);
            this.pnlTopBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopBtn.Location = new System.Drawing.Point(0, 0);
            this.pnlTopBtn.Name = "pnlTopBtn";
            this.pnlTopBtn.Size = new System.Drawing.Size(261, 30);
            this.pnlTopBtn.TabIndex = 30;
            this.pnlTopBtn.MouseLeave += new System.EventHandler(this.dgvTMModel_MouseLeave);
            // 
            // btnTempModel
            // 
            this.btnTempModel.BackgroundImage = Resource.SavedMsg;
            this.btnTempModel.BackMouseDownImage = Resource.SavedMsg_down;
            this.btnTempModel.BackMouseOnImage = Resource.SavedMsg_on;
            this.btnTempModel.BackNormalImage = Resource.SavedMsg;
            this.btnTempModel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnTempModel.Location = new System.Drawing.Point(0, 0);
            this.btnTempModel.Name = "btnTempModel";
            this.btnTempModel.Size = new System.Drawing.Size(28, 30);
            this.btnTempModel.TabIndex = 8;
            this.btnTempModel.UseVisualStyleBackColor = true;
            this.btnTempModel.Click += new System.EventHandler(this.btnTempModel_Click);
            this.btnTempModel.MouseEnter += new System.EventHandler(this.btnTempModel_MouseEnter);
            // 
            // btnSaveTemp
            // 
            this.btnSaveTemp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSaveTemp.Location = new System.Drawing.Point(28, 0);
            this.btnSaveTemp.Name = "btnSaveTemp";
            this.btnSaveTemp.Size = new System.Drawing.Size(86, 30);
            this.btnSaveTemp.TabIndex = 9;
            this.btnSaveTemp.UseVisualStyleBackColor = true;
            this.btnSaveTemp.Click += new System.EventHandler(this.btnSaveTemp_Click);
            // 
            // UCModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.Controls.Add(this.pnlGridView);
            this.Controls.Add(this.pnlTopBtn);
            this.Controls.Add(this.pnlRightPop);
            this.Name = "UCModel";
            this.Size = new System.Drawing.Size(261, 169);
            this.pnlRightPop.ResumeLayout(false);
            this.pnlRightPop.PerformLayout();
            this.pnlGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTMModel)).EndInit();
            this.pnlTopBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlRightPop;
        private System.Windows.Forms.Label lblDelteRow;
        private System.Windows.Forms.Label lblEditModel;
        private System.Windows.Forms.ToolTip toolTip;
        private ControlFactroy.PanelUserPaint pnlTopBtn;
        private ControlFactroy.MyButton btnTempModel;
        private ControlFactroy.MyButton btnSaveTemp;
        private System.Windows.Forms.Panel pnlGridView;
        private ControlFactroy.DataGridViewExt dgvTMModel;
    }
}

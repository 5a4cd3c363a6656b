namespace ReportingPlugin
{
    partial class ReportingLeftControl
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
            this.pnlReportLeft = new System.Windows.Forms.Panel();
            this.dtEnd = new ControlFactroy.DateTimePickerText();
            this.dtStart = new ControlFactroy.DateTimePickerText();
            this.btnQuery = new ControlFactroy.MyButton();
            this.cbxAlarmType = new ControlFactroy.ComBoxControl();
            this.lblCalltype = new System.Windows.Forms.Label();
            this.lblCalled = new System.Windows.Forms.Label();
            this.labSenderID = new System.Windows.Forms.Label();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblContents = new System.Windows.Forms.Label();
            this.cbxContents = new ControlFactroy.ComBoxControl();
            this.cbxCallType = new ControlFactroy.ComBoxControl();
            this.cbxReceiveID = new ControlFactroy.ComBoxControl();
            this.cbxSendID = new ControlFactroy.ComBoxControl();
            this.pnlReportLeftTile = new ControlFactroy.PanelUserPaint();
            this.lblReportTile = new System.Windows.Forms.Label();
            this.panelExt1 = new ControlFactroy.PanelExt();
            this.cmbKeyword = new ControlFactroy.ComBoxControl();
            this.pnlReportLeft.SuspendLayout();
            this.pnlReportLeftTile.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlReportLeft
            // 
            this.pnlReportLeft.BackColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.pnlReportLeft.Controls.Add(this.cmbKeyword);
            this.pnlReportLeft.Controls.Add(this.dtEnd);
            this.pnlReportLeft.Controls.Add(this.dtStart);
            this.pnlReportLeft.Controls.Add(this.btnQuery);
            this.pnlReportLeft.Controls.Add(this.cbxAlarmType);
            this.pnlReportLeft.Controls.Add(this.lblCalltype);
            this.pnlReportLeft.Controls.Add(this.lblCalled);
            this.pnlReportLeft.Controls.Add(this.labSenderID);
            this.pnlReportLeft.Controls.Add(this.lblEndTime);
            this.pnlReportLeft.Controls.Add(this.lblStartTime);
            this.pnlReportLeft.Controls.Add(this.lblContents);
            this.pnlReportLeft.Controls.Add(this.cbxContents);
            this.pnlReportLeft.Controls.Add(this.cbxCallType);
            this.pnlReportLeft.Controls.Add(this.cbxReceiveID);
            this.pnlReportLeft.Controls.Add(this.cbxSendID);
            this.pnlReportLeft.Controls.Add(this.pnlReportLeftTile);
            this.pnlReportLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReportLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlReportLeft.Name = "pnlReportLeft";
            this.pnlReportLeft.Size = new System.Drawing.Size(249, 668);
            this.pnlReportLeft.TabIndex = 7;
            // 
            // dtEnd
            // 
            this.dtEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.dtEnd.DateTimeFormat = "yyyy/MM/dd   HH:mm:ss";
            this.dtEnd.ForeColor = System.Drawing.Color.FromArgb(221, 225, 245);
            this.dtEnd.LineColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.dtEnd.Location = new System.Drawing.Point(9, 203);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(227, 21);
            this.dtEnd.TabIndex = 55;
            this.dtEnd.Text = "dateTimePickerText1";
            this.dtEnd.TextBackColor = System.Drawing.Color.FromArgb(18, 23, 37);
            this.dtEnd.Value = new System.DateTime(2013, 5, 2, 18, 59, 34, 438);
            // 
            // dtStart
            // 
            this.dtStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.dtStart.DateTimeFormat = "yyyy/MM/dd   HH:mm:ss";
            this.dtStart.ForeColor = System.Drawing.Color.FromArgb(221, 225, 245);
            this.dtStart.LineColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.dtStart.Location = new System.Drawing.Point(9, 138);
            this.dtStart.Name = "dtStart";
            this.dtStart.Size = new System.Drawing.Size(227, 21);
            this.dtStart.TabIndex = 54;
            this.dtStart.Text = "myDateTimePicker1";
            this.dtStart.TextBackColor = System.Drawing.Color.FromArgb(18, 23, 37);
            this.dtStart.Value = new System.DateTime(2013, 5, 2, 18, 59, 34, 453);
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnQuery.BackgroundImage = Resource.BtnSearch;
            this.btnQuery.BackMouseDownImage = Resource.BtnSearch_down;
            this.btnQuery.BackMouseOnImage = Resource.BtnSearch_on;
            this.btnQuery.BackNormalImage = Resource.BtnSearch;
            this.btnQuery.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.btnQuery.Location = new System.Drawing.Point(8, 587);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(231, 58);
            this.btnQuery.TabIndex = 7;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // cbxAlarmType
            // 
            this.cbxAlarmType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxAlarmType.ControlHeight = 24;
            this.cbxAlarmType.DataType = 255;
            this.cbxAlarmType.Location = new System.Drawing.Point(9, 398);
            this.cbxAlarmType.Name = "cbxAlarmType";
            this.cbxAlarmType.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cbxAlarmType.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cbxAlarmType.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cbxAlarmType.ReturnSelectTag = "";
            this.cbxAlarmType.SelectID = "";
            this.cbxAlarmType.SendGroupType = 0U;
            this.cbxAlarmType.SendToRadioID = 0U;
            this.cbxAlarmType.ShowDataTable = null;
            this.cbxAlarmType.Size = new System.Drawing.Size(227, 24);
            this.cbxAlarmType.TabIndex = 6;
            this.cbxAlarmType.TreeDoubleClick = false;
            this.cbxAlarmType.Visible = false;
            // 
            // lblCalltype
            // 
            this.lblCalltype.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblCalltype.AutoSize = true;
            this.lblCalltype.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCalltype.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblCalltype.Location = new System.Drawing.Point(6, 376);
            this.lblCalltype.Name = "lblCalltype";
            this.lblCalltype.Size = new System.Drawing.Size(53, 12);
            this.lblCalltype.TabIndex = 53;
            this.lblCalltype.Text = "呼叫类型";
            // 
            // lblCalled
            // 
            this.lblCalled.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblCalled.AutoSize = true;
            this.lblCalled.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCalled.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblCalled.Location = new System.Drawing.Point(6, 311);
            this.lblCalled.Name = "lblCalled";
            this.lblCalled.Size = new System.Drawing.Size(89, 12);
            this.lblCalled.TabIndex = 52;
            this.lblCalled.Text = "被叫方ID或别名";
            // 
            // labSenderID
            // 
            this.labSenderID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labSenderID.AutoSize = true;
            this.labSenderID.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSenderID.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.labSenderID.Location = new System.Drawing.Point(6, 246);
            this.labSenderID.Name = "labSenderID";
            this.labSenderID.Size = new System.Drawing.Size(89, 12);
            this.labSenderID.TabIndex = 51;
            this.labSenderID.Text = "主叫方ID或别名";
            // 
            // lblEndTime
            // 
            this.lblEndTime.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblEndTime.AutoSize = true;
            this.lblEndTime.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblEndTime.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblEndTime.Location = new System.Drawing.Point(6, 182);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new System.Drawing.Size(53, 12);
            this.lblEndTime.TabIndex = 50;
            this.lblEndTime.Text = "结束时间";
            // 
            // lblStartTime
            // 
            this.lblStartTime.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStartTime.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblStartTime.Location = new System.Drawing.Point(6, 117);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(53, 12);
            this.lblStartTime.TabIndex = 49;
            this.lblStartTime.Text = "开始时间";
            // 
            // lblContents
            // 
            this.lblContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblContents.AutoSize = true;
            this.lblContents.BackColor = System.Drawing.Color.Transparent;
            this.lblContents.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContents.ForeColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.lblContents.Location = new System.Drawing.Point(6, 52);
            this.lblContents.Name = "lblContents";
            this.lblContents.Size = new System.Drawing.Size(63, 14);
            this.lblContents.TabIndex = 47;
            this.lblContents.Text = "Contents";
            // 
            // cbxContents
            // 
            this.cbxContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxContents.ControlHeight = 24;
            this.cbxContents.DataType = 255;
            this.cbxContents.Location = new System.Drawing.Point(10, 73);
            this.cbxContents.Name = "cbxContents";
            this.cbxContents.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cbxContents.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cbxContents.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cbxContents.ReturnSelectTag = "";
            this.cbxContents.SelectID = "";
            this.cbxContents.SendGroupType = 0U;
            this.cbxContents.SendToRadioID = 0U;
            this.cbxContents.ShowDataTable = null;
            this.cbxContents.Size = new System.Drawing.Size(227, 24);
            this.cbxContents.TabIndex = 0;
            this.cbxContents.TreeDoubleClick = false;
            this.cbxContents.SizeChanged += new System.EventHandler(this.cbxContents_SizeChanged);
            // 
            // cbxCallType
            // 
            this.cbxCallType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxCallType.ControlHeight = 24;
            this.cbxCallType.DataType = 255;
            this.cbxCallType.Location = new System.Drawing.Point(9, 398);
            this.cbxCallType.Name = "cbxCallType";
            this.cbxCallType.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cbxCallType.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cbxCallType.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cbxCallType.ReturnSelectTag = "";
            this.cbxCallType.SelectID = "";
            this.cbxCallType.SendGroupType = 0U;
            this.cbxCallType.SendToRadioID = 0U;
            this.cbxCallType.ShowDataTable = null;
            this.cbxCallType.Size = new System.Drawing.Size(227, 24);
            this.cbxCallType.TabIndex = 5;
            this.cbxCallType.TreeDoubleClick = false;
            // 
            // cbxReceiveID
            // 
            this.cbxReceiveID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxReceiveID.ControlHeight = 24;
            this.cbxReceiveID.DataType = 255;
            this.cbxReceiveID.Location = new System.Drawing.Point(9, 333);
            this.cbxReceiveID.Name = "cbxReceiveID";
            this.cbxReceiveID.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cbxReceiveID.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cbxReceiveID.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cbxReceiveID.ReturnSelectTag = "";
            this.cbxReceiveID.SelectID = "";
            this.cbxReceiveID.SendGroupType = 0U;
            this.cbxReceiveID.SendToRadioID = 0U;
            this.cbxReceiveID.ShowDataTable = null;
            this.cbxReceiveID.Size = new System.Drawing.Size(227, 24);
            this.cbxReceiveID.TabIndex = 4;
            this.cbxReceiveID.TreeDoubleClick = false;
            this.cbxReceiveID.SizeChanged += new System.EventHandler(this.cbxReceiveID_SizeChanged);
            // 
            // cbxSendID
            // 
            this.cbxSendID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxSendID.ControlHeight = 24;
            this.cbxSendID.DataType = 255;
            this.cbxSendID.Location = new System.Drawing.Point(9, 266);
            this.cbxSendID.Name = "cbxSendID";
            this.cbxSendID.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cbxSendID.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cbxSendID.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cbxSendID.ReturnSelectTag = "";
            this.cbxSendID.SelectID = "";
            this.cbxSendID.SendGroupType = 0U;
            this.cbxSendID.SendToRadioID = 0U;
            this.cbxSendID.ShowDataTable = null;
            this.cbxSendID.Size = new System.Drawing.Size(227, 24);
            this.cbxSendID.TabIndex = 3;
            this.cbxSendID.Tag = "TOPONE";
            this.cbxSendID.TreeDoubleClick = false;
            this.cbxSendID.SizeChanged += new System.EventHandler(this.cbxSendID_SizeChanged);
            // 
            // pnlReportLeftTile
            // 
            this.pnlReportLeftTile.BackgroundImage = Resource.Search_Lable;
            this.pnlReportLeftTile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlReportLeftTile.Controls.Add(this.lblReportTile);
            this.pnlReportLeftTile.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlReportLeftTile.Location = new System.Drawing.Point(0, 0);
            this.pnlReportLeftTile.Name = "pnlReportLeftTile";
            this.pnlReportLeftTile.Size = new System.Drawing.Size(249, 33);
            this.pnlReportLeftTile.TabIndex = 0;
            // 
            // lblReportTile
            // 
            this.lblReportTile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblReportTile.AutoSize = true;
            this.lblReportTile.BackColor = System.Drawing.Color.Transparent;
            this.lblReportTile.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblReportTile.ForeColor = System.Drawing.Color.White;
            this.lblReportTile.Location = new System.Drawing.Point(4, 8);
            this.lblReportTile.Name = "lblReportTile";
            this.lblReportTile.Size = new System.Drawing.Size(109, 16);
            this.lblReportTile.TabIndex = 31;
            this.lblReportTile.Text = "Report Search";
            // 
            // panelExt1
            // 
            this.panelExt1.BordColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.panelExt1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExt1.DrawBord = true;
            this.panelExt1.Location = new System.Drawing.Point(0, 0);
            this.panelExt1.Name = "panelExt1";
            this.panelExt1.Size = new System.Drawing.Size(249, 1);
            this.panelExt1.TabIndex = 8;
            // 
            // cmbKeyword
            // 
            this.cmbKeyword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbKeyword.ControlHeight = 24;
            this.cmbKeyword.DataType = 255;
            this.cmbKeyword.Location = new System.Drawing.Point(9, 398);
            this.cmbKeyword.Name = "cmbKeyword";
            this.cmbKeyword.NodeColor = System.Drawing.Color.FromArgb(62, 65, 95);
            this.cmbKeyword.NodeOnMouseClickColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.cmbKeyword.NodeOnMouseOverColor = System.Drawing.Color.FromArgb(78, 82, 129);
            this.cmbKeyword.ReturnSelectTag = "";
            this.cmbKeyword.SelectID = "";
            this.cmbKeyword.SendGroupType = 0U;
            this.cmbKeyword.SendToRadioID = 0U;
            this.cmbKeyword.ShowDataTable = null;
            this.cmbKeyword.Size = new System.Drawing.Size(227, 24);
            this.cmbKeyword.TabIndex = 56;
            this.cmbKeyword.TreeDoubleClick = false;
            // 
            // ReportingLeftControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelExt1);
            this.Controls.Add(this.pnlReportLeft);
            this.Name = "ReportingLeftControl";
            this.Size = new System.Drawing.Size(249, 668);
            this.pnlReportLeft.ResumeLayout(false);
            this.pnlReportLeft.PerformLayout();
            this.pnlReportLeftTile.ResumeLayout(false);
            this.pnlReportLeftTile.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlReportLeft;
        private ControlFactroy.PanelExt panelExt1;
        private ControlFactroy.PanelUserPaint pnlReportLeftTile;
        private System.Windows.Forms.Label lblReportTile;
        private ControlFactroy.ComBoxControl cbxSendID;
        private ControlFactroy.ComBoxControl cbxReceiveID;
        private System.Windows.Forms.Label lblContents;
        private ControlFactroy.ComBoxControl cbxContents;
        private ControlFactroy.ComBoxControl cbxCallType;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblEndTime;
        private System.Windows.Forms.Label labSenderID;
        private System.Windows.Forms.Label lblCalled;
        private System.Windows.Forms.Label lblCalltype;
        private ControlFactroy.ComBoxControl cbxAlarmType;
        private ControlFactroy.MyButton btnQuery;
        private ControlFactroy.DateTimePickerText dtEnd;
        private ControlFactroy.DateTimePickerText dtStart;
        private ControlFactroy.ComBoxControl cmbKeyword;
    }
}

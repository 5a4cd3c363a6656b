/*
 * Drives the report search panel on the left. It fills the report, call-type and alarm lists with
 * localized names, shows or hides the filter boxes that fit the chosen report, and sends query
 * requests to the shared business center. Each resize of cbxContents re-lays the filters through
 * initGridCol and, if the selected report name changed, sends a ReportQueryType request. The query
 * button checks the inputs, then SendBusinessData builds a ReportQueryCondition request and locks
 * the inputs through setSearchStatus(false). OnMessageProcess unlocks them when a query or export
 * ends or the connection drops, and re-localizes every box on a language change.
 */
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using MessageCenter;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ReportingPlugin
{
    public partial class ReportingLeftControl : UserControl, IMessageProcess
    {
        /// <summary>
        /// Guards creation of the single shared instance in GetInstance, so two threads calling at
        /// once cannot build two controls.
        /// </summary>
        private static object _Lock = new object();
        /// <summary>
        /// The one shared instance. It is created on the first GetInstance call and returned by
        /// every later call.
        /// </summary>
        private static ReportingLeftControl _myControl = null;
        /// <summary>
        /// The report display name last passed to initGridCol. It is kept so the current filter
        /// layout can be read back.
        /// </summary>
        private string queryType = string.Empty;
        /// <summary>
        /// Prefix for log entries. The method name is appended to it, for example
        /// "ReportingPlugin.ReportingLeftControl.OnMessageProcess".
        /// </summary>
        private string className = "ReportingPlugin.ReportingLeftControl.";
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// The report display name for which a ReportQueryType request was last sent. It starts
        /// empty, so the first named selection always triggers a request.
        /// </summary>
        string _type = string.Empty;
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// The tip window now on screen, if any. showTipsForm closes and disposes it before opening
        /// a new one, so at most one tip is open at a time.
        /// </summary>
        private TipsNormalForm _tipsFrm;
        /// <summary>
        /// Region alarm choices with the tags "Leave" and "Enter". They are rebuilt on each
        /// initLanguageText call and swapped into cbxAlarmType by initGridCol.
        /// </summary>
        System.Data.DataTable resultDtAlarm;
        /// <summary>
        /// Over-speed choices with the tags "Alarm" and "UnAlarm". They are rebuilt and swapped in
        /// the same way as resultDtAlarm.
        /// </summary>
        System.Data.DataTable dtOverSpeedAlarm;


        #region 初始化

        /// <summary>
        /// Builds the panel and applies the runtime styling. It then selects the Call report as the
        /// default, sets the time range to the last 24 hours and hides the keyword box. Any
        /// exception is logged rather than thrown, so a failure partway through leaves a
        /// half-styled control instead of failing the caller.
        /// </summary>
        public ReportingLeftControl(ReportingPlugin my)
        {
            InitializeComponent();
            try
            {
                // The date format comes from AppConfig rather than the designer's fixed pattern.
                // It is set again near the end of the constructor and in initLanguageText.
                this.dtEnd.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
                this.dtStart.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
                this.Size = new System.Drawing.Size(249, 668);
                this.pnlReportLeftTile.Size = new System.Drawing.Size(249, 33);
                ReportLeftControlBusinessCenter centerRouting = new ReportLeftControlBusinessCenter(this);
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
                this._font = AppConfig.GetInstance.BigFontBold;
                this._titleFont = AppConfig.GetInstance.BigFontBold;
                // The business center must be assigned before any query method runs, because
                // SendBusinessData and SendQueryTypeData send their requests through this field.
                this._pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;

                // Runs before the default report is selected below, because SetTxtContent on
                // cbxContents needs the list table that initLanguageText attaches.
                this.initLanguageText();
                // Default range: for example, if opened at 10:00 on a Tuesday, the start is 10:00
                // Monday and the end is 10:00 Tuesday.
                this.dtEnd.SetValue(DateTime.Now);
                this.dtStart.SetValue(DateTime.Now.AddDays(-1));

                this.cbxContents.Height = 24;
                // Moving the box out of pnlReportLeft and onto this control makes it a sibling of
                // the other reparented boxes. BringToFront and SendToBack in the SizeChanged
                // handlers then order it among them and above the docked panel.
                this.cbxContents.Parent = this;
                this.cbxContents.NodeColor = Color.FromArgb(78, 82, 129);
                this.cbxContents.TextFont = this._font;
                this.cbxContents.SetComboxShowType(1);
                this.cbxContents.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                // The report list is read-only, so a report can only be chosen from the list. The
                // empty-text check in btnQuery_Click therefore catches only the case where nothing
                // is chosen.
                this.cbxContents.SetTxtReadOnly(true);
                this.cbxContents.BringToFront();
                this.cbxContents.Location = new Point(10, 73);
                this.cbxContents.Size = new Size(227, 24);
                lblContents.Location = new Point(6, 52);

                // Sets the same defaults as the SetValue calls above, this time through the Value
                // property.
                this.dtStart.Value = System.DateTime.Now.AddDays(-1);
                this.dtEnd.Value = System.DateTime.Now;

                this.cbxSendID.Height = 24;
                this.cbxSendID.Parent = this;
                this.cbxSendID.NodeColor = Color.FromArgb(78, 82, 129);
                this.cbxSendID.SetComboxShowType(1);
                this.cbxSendID.TextFont = this._font;
                // The sender and receiver boxes get data types 6 and 4 here. initGridCol resets
                // them to these values before changing them per report.
                this.cbxSendID.DataType = 6;
                this.cbxSendID.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                this.cbxSendID.BringToFront();
                this.cbxSendID.Size = new Size(227, 24);
                this.cbxSendID.Location = new Point(9, 266);
                labSenderID.Location = new Point(6, 246);

                this.cbxReceiveID.Height = 24;
                this.cbxReceiveID.Parent = this;
                this.cbxReceiveID.NodeColor = Color.FromArgb(78, 82, 129);
                this.cbxReceiveID.SetComboxShowType(1);
                this.cbxReceiveID.TextFont = this._font;
                this.cbxReceiveID.DataType = 4;
                this.cbxReceiveID.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                this.cbxReceiveID.BringToFront();
                this.cbxReceiveID.Size = new Size(227, 24);
                this.cbxReceiveID.Location = new Point(9, 333);
                lblCalled.Location = new Point(6, 311);

                this.cbxCallType.Height = 24;
                this.cbxCallType.Parent = this;
                this.cbxCallType.NodeColor = Color.FromArgb(78, 82, 129);
                this.cbxCallType.SetComboxShowType(1);
                this.cbxCallType.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
                this.cbxCallType.SetTxtReadOnly(true);

                this.cbxCallType.Size = new Size(227, 24);
                this.cbxCallType.Location = new Point(9, 398);
                this.lblCalltype.Location = new Point(6, 376);

                // The alarm box starts tagged "Enter" with the localized "enter" text as its
                // default text, while staying hidden until a region or over-speed report is
                // chosen.
                this.cbxAlarmType.ReturnSelectTag = "Enter";
                this.cbxAlarmType.DefaultText = GetLanguageName("ReportingPlugin", "txtAlarmtypeIn");
                this.cbxAlarmType.Height = 24;
                this.cbxAlarmType.Parent = this;
                this.cbxAlarmType.NodeColor = Color.FromArgb(78, 82, 129);
                this.cbxAlarmType.SetComboxShowType(1);
                this.cbxAlarmType.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");

                this.cbxAlarmType.BringToFront();

                // The call-type box, the alarm box and the keyword box all sit at y 398.
                // Visibility decides which one shows for the current report.
                this.cbxAlarmType.Visible = false;
                lblCalltype.Visible = true;
                cbxCallType.Visible = true;
                this.cbxCallType.BringToFront();

                dtStart.Parent = this;
                dtEnd.Parent = this;
                dtStart.BringToFront();
                dtEnd.BringToFront();

                // Selecting a value in code is wrapped by setting TreeDoubleClick to true and back
                // to false. The same wrapping is used for every SetTxtContent call in this file.
                // The tag QueryEnum.Call is what SendQueryTypeData and SendBusinessData send as
                // QueryName.
                this.cbxContents.TreeDoubleClick = true;
                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextCall"), QueryEnum.Call.ToString());
                this.cbxContents.TreeDoubleClick = false;

                lblStartTime.Location = new Point(6, 117);
                lblEndTime.Location = new Point(6, 182);

                dtStart.Location = new Point(9, 138);
                dtStart.Size = new Size(227, 21);
                dtEnd.Location = new Point(9, 203);
                dtEnd.Size = new Size(227, 21);

                btnQuery.Location = new Point(8, 587);
                btnQuery.Size = new Size(231, 58);

                dtEnd.LineColor = System.Drawing.ColorTranslator.FromHtml("#4e5281");
                dtStart.LineColor = System.Drawing.ColorTranslator.FromHtml("#4e5281");

                dtEnd.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
                dtStart.DateTimeFormat = AppConfig.GetInstance.TimeFormat;

                // The date values are set a final time after the format and line colour are
                // applied. The range ends as now and one day earlier.
                dtEnd.SetValue(DateTime.Now);
                dtStart.SetValue(DateTime.Now.AddDays(-1));

                this.cmbKeyword.Visible = false;
                // The keyword box stays hidden until initGridCol shows it for the text message
                // report.
                this.cmbKeyword.SetComboxShowType(3);
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged. The control is still returned to
                // the caller even if styling stopped partway.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ReportingLeftControl", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets every label and button text from the plugin language file. It also rebuilds the
        /// report, call-type and alarm tables, so it serves both at startup and on each
        /// LanguageChange message. Each table has an ID column holding a tag and an Alias column
        /// holding the localized display name.
        /// </summary>
        private void initLanguageText()
        {
            this.lblReportTile.Text = GetLanguageName("ReportingPlugin", "ReportingPluginAttributeName");
            this.lblReportTile.Font = this._titleFont;
            lblContents.Text = GetLanguageName("ReportingPlugin", "lblContents");
            lblContents.Font = this._font;
            lblStartTime.Text = GetLanguageName("ReportingPlugin", "lblStartTime");
            lblStartTime.Font = this._font;
            lblEndTime.Text = GetLanguageName("ReportingPlugin", "lblEndTime");
            lblEndTime.Font = this._font;
            labSenderID.Text = GetLanguageName("ReportingPlugin", "labSenderID");
            labSenderID.Font = this._font;
            lblCalled.Text = GetLanguageName("ReportingPlugin", "lblCalled");
            lblCalled.Font = this._font;
            lblCalltype.Text = GetLanguageName("ReportingPlugin", "lblCalltype");
            lblCalltype.Font = this._font;
            this.btnQuery.Text = GetLanguageName("ReportingPlugin", "btnQueryText");
            this.btnQuery.Font = this._titleFont;

            // The report list. Its IDs are QueryEnum values, and the rest of the file compares
            // ReturnSelectTag against the names of these values.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Alias", typeof(string));

            DataRow dr = dt.NewRow();
            dr[0] = QueryEnum.All;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextAll");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.Telemetry;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextTelemetry");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.OverSpeed;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.Emegency;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextEmg");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.RegionAlarm;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextAlarm");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.RRS;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextStaus");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.Message;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextTM");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = QueryEnum.Call;
            dr[1] = GetLanguageName("ReportingPlugin", "treeViewTextCall");
            dt.Rows.Add(dr);
            cbxContents.ShowDataTable = dt;

            // The call-type list shows the tags in the order 0, 5, 4, 1, 2, 3. SendBusinessData
            // maps the chosen display name to a message type, and the LanguageChange handler maps
            // the tag back to its new display name.
            System.Data.DataTable dt1 = new System.Data.DataTable();
            dt1.Columns.Add("ID", typeof(string));
            dt1.Columns.Add("Alias", typeof(string));
            DataRow dr1 = dt1.NewRow();
            dr1[0] = "0";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypeAlltype");
            dt1.Rows.Add(dr1);

            dr1 = dt1.NewRow();
            dr1[0] = "5";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypeSipCall");
            dt1.Rows.Add(dr1);

            dr1 = dt1.NewRow();
            dr1[0] = "4";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypeEachOther");
            dt1.Rows.Add(dr1);

            dr1 = dt1.NewRow();
            dr1[0] = "1";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypePrivate");
            dt1.Rows.Add(dr1);

            dr1 = dt1.NewRow();
            dr1[0] = "2";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypeGroup");
            dt1.Rows.Add(dr1);

            dr1 = dt1.NewRow();
            dr1[0] = "3";
            dr1[1] = GetLanguageName("ReportingPlugin", "callTypeAll");
            dt1.Rows.Add(dr1);

            this.cbxCallType.TextFont = this._font;
            this.cbxCallType.ShowDataTable = dt1;

            // Replacing the field with a new table means initGridCol picks up the newly localized
            // texts the next time it swaps tables.
            resultDtAlarm = new System.Data.DataTable();
            resultDtAlarm.Columns.Add("ID", typeof(string));
            resultDtAlarm.Columns.Add("Alias", typeof(string));
            DataRow drAlarm = resultDtAlarm.NewRow();
            drAlarm[0] = "Leave";
            drAlarm[1] = GetLanguageName("ReportingPlugin", "txtAlarmtypeLeave");
            resultDtAlarm.Rows.Add(drAlarm);
            drAlarm = resultDtAlarm.NewRow();
            drAlarm[0] = "Enter";
            drAlarm[1] = GetLanguageName("ReportingPlugin", "txtAlarmtypeIn");
            resultDtAlarm.Rows.Add(drAlarm);
            this.cbxAlarmType.TextFont = this._font;
            this.cbxAlarmType.ShowDataTable = resultDtAlarm;

            dtOverSpeedAlarm = new System.Data.DataTable();
            dtOverSpeedAlarm.Columns.Add("ID", typeof(string));
            dtOverSpeedAlarm.Columns.Add("Alias", typeof(string));
            DataRow drOverSpeedAlarm = dtOverSpeedAlarm.NewRow();
            drOverSpeedAlarm[0] = "Alarm";
            drOverSpeedAlarm[1] = GetLanguageName("ReportingPlugin", "txtOverSpeedAlarm");
            dtOverSpeedAlarm.Rows.Add(drOverSpeedAlarm);
            drOverSpeedAlarm = dtOverSpeedAlarm.NewRow();
            drOverSpeedAlarm[0] = "UnAlarm";
            drOverSpeedAlarm[1] = GetLanguageName("ReportingPlugin", "txtOverSpeedUnAlarm");
            dtOverSpeedAlarm.Rows.Add(drOverSpeedAlarm);
            this.cbxAlarmType.TextFont = this._font;
            // The alarm box holds the region alarm table while that report is selected and the
            // over-speed table otherwise. initGridCol swaps in resultDtAlarm or dtOverSpeedAlarm
            // by reference for the alarm types.
            this.cbxAlarmType.ShowDataTable = QueryEnum.RegionAlarm.ToString().Equals(this.cbxContents.ReturnSelectTag) ? resultDtAlarm : dtOverSpeedAlarm;

            // Puts the configured format back on both date pickers, since this method also runs on
            // every language change.
            this.dtEnd.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
            this.dtStart.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
        }

        /// <summary> 
        /// 切换界面语言时使用 
        /// </summary> 
        private string GetLanguageName(string modelName, string key)
        {
            // Looks up the text for a key in the given plugin's language data and turns it into a
            // string. Many checks in this file compare a box's selected name against this result,
            // so they match only text in the current language.
            return AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// Returns the shared control and creates it on the first call only. An argument passed on
        /// any later call has no effect, because the existing instance is returned.
        /// </summary>
        public static ReportingLeftControl GetInstance(ReportingPlugin my)
        {
            lock (_Lock)
            {
                if (_myControl == null)
                {
                    _myControl = new ReportingLeftControl(my);
                }
            }
            return ReportingLeftControl._myControl;
        }
        #endregion

        #region 动态设置报表查询数据
         
        /// <summary>
        /// 类型框改变大小设置查询框的显示
        /// </summary>
        private void cbxContents_SizeChanged(object sender, EventArgs e)
        {
            // At its 24-pixel closed height the report box leaves the date pickers visible. Once
            // it grows past 62 pixels both pickers are hidden, and they reappear when it shrinks
            // back.
            if (this.cbxContents.Height > 62)
            {
                this.dtStart.Visible = false;
                this.dtEnd.Visible = false;
            }
            else
            {
                this.dtStart.Visible = true;
                this.dtEnd.Visible = true;
            }
            // Runs on every resize, not only on a change of report, so the sender, receiver,
            // call-type and alarm inputs are cleared each time this fires.
            initGridCol(this.cbxContents.SelectName);
            // Sends a ReportQueryType request only when the selected name differs from the last
            // one sent, then records the new name, so repeated resizes for one report send only
            // one request.
            if (!_type.Equals(cbxContents.SelectName))
            {
                SendQueryTypeData();
                _type = this.cbxContents.SelectName;
            }
        }

        /// <summary>
        /// Sends the start picker to the back of the stacking order when passed "1", and brings it
        /// to the front for any other value.
        /// </summary>
        private void cbxVisibleChange(string type)
        {
            if (type.Equals("1"))
            {
                this.dtStart.SendToBack();
            }
            else
            {
                this.dtStart.BringToFront();
            }
        }
        /// <summary>
        /// Keeps the sender box's expanded area on top of the boxes below it. Past 63 pixels tall
        /// the receiver box goes behind it, and past 120 pixels the call-type and alarm boxes go
        /// behind it as well. At 63 pixels or less all three are brought back to the front.
        /// </summary>
        private void cbxSendID_SizeChanged(object sender, EventArgs e)
        {
            if (cbxSendID.Height > 63)
            {
                cbxReceiveID.SendToBack();
                if (cbxSendID.Height > 120)
                {
                    cbxCallType.SendToBack();
                    cbxAlarmType.SendToBack();
                }
                else
                {
                    cbxCallType.BringToFront();
                    cbxAlarmType.BringToFront();
                }
                // For the region alarm and over-speed reports, initGridCol moves the alarm box to
                // the receiver box's position, so the alarm box goes behind the sender box
                // whenever the sender box is taller than 63 pixels, however tall it grows.
                if (this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextAlarm")) || this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm")))
                {
                    cbxAlarmType.SendToBack();
                }
            }
            else
            {
                cbxReceiveID.BringToFront();
                cbxCallType.BringToFront();
                cbxAlarmType.BringToFront();
            }
        }

        /// <summary>
        /// Past 63 pixels tall, the receiver box pushes the call-type and alarm boxes at y 398
        /// behind it. Once it is 63 pixels or shorter, they come back to the front.
        /// </summary>
        private void cbxReceiveID_SizeChanged(object sender, EventArgs e)
        {
            if (cbxReceiveID.Height > 63)
            {
                cbxCallType.SendToBack();
                cbxAlarmType.SendToBack();
            }
            else
            {
                cbxCallType.BringToFront();
                cbxAlarmType.BringToFront();
            }
        }

        /// <summary>
        /// Checks the inputs before sending a query. A start time later than the end time, or no
        /// report chosen, shows a type-2 tip and stops. Equal start and end times pass the check.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (this.dtStart.Value > this.dtEnd.Value)
            {
                this.showTipsForm(2, GetLanguageName("ReportingPlugin", "reportQueryDataTimeErr"));                
                return;
            }

            if (this.cbxContents.TxtContent.Length <= 0)
            {
                this.showTipsForm(2, GetLanguageName("ReportingPlugin", "reportQueryTypeErr"));                
                return;
            }

            // The request goes out only after both checks pass. SendBusinessData then locks the
            // inputs until a reply message unlocks them.
            SendBusinessData();
        }

        /// <summary>
        /// Passing true unlocks all query inputs and restores the normal search image. Passing
        /// false locks them, shows the disabled image and sets the shared IsBingReportQuery flag,
        /// marking that a query is running. The flag is always the opposite of the inputs' enabled
        /// state.
        /// </summary>
        private void setSearchStatus(bool flag)
        {
            if (flag)
            {
                AppConfig.GetInstance.IsBingReportQuery = false;
            }
            else 
            {
                AppConfig.GetInstance.IsBingReportQuery = true;
            }
            this.cbxContents.Enabled = flag;
            this.cbxSendID.Enabled = flag;
            this.cbxReceiveID.Enabled = flag;
            this.cbxAlarmType.Enabled = flag;
            this.cbxCallType.Enabled = flag;
            this.cmbKeyword.Enabled = flag;
            this.dtStart.Enabled = flag;
            this.dtEnd.Enabled = flag;
            this.btnQuery.Enabled = flag;
            if (flag)
            {
                this.btnQuery.BackgroundImage = Resource.BtnSearch;
                return;
            }
            this.btnQuery.BackgroundImage = Resource.BtnSearch_disable;
        }

        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="type"></param>
        /// <param name="text"></param>
        private void showTipsForm(int type, string text)
        {
            // Runs through Invoke so it can be called from worker threads as well as the UI
            // thread.
            this.Invoke(new Action(() =>
                {
                    if (_tipsFrm != null)
                    {
                        _tipsFrm.Close();
                        _tipsFrm.Dispose();
                    }
                    _tipsFrm = new TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
                    _tipsFrm.Name = "TIPS";
                    _tipsFrm.ShowInTaskbar = false;
                    _tipsFrm.StartPosition = FormStartPosition.Manual;

                    Screen myScreen = Screen.FromControl(this);
                    // Centres the tip horizontally on the screen that holds this control, with the
                    // width widened by 282 pixels. Example: on a screen 1920 wide starting at 0,
                    // with a 400-pixel tip, x = (1920 + 282 - 400) / 2 = 901. The vertical
                    // position is always 102.
                    int x = myScreen.Bounds.Left + ((myScreen.Bounds.Width + 282) - _tipsFrm.Width) / 2;
                    _tipsFrm.Location = new System.Drawing.Point(x, 102);

                    // Showing the tip with this control as owner ties it to this control's window.
                    _tipsFrm.Show(this);
                }));
        }

        /// <summary>
        /// Sets the filter layout for a report display name. It first clears the sender, receiver,
        /// call-type and alarm boxes and resets the data types, then runs the branch whose
        /// localized name matches. Any name that matches no branch, including the Call report, gets
        /// the call layout in the final else.
        /// </summary>
        private void initGridCol(string selectName)
        {
            queryType = selectName;

            this.cbxSendID.TreeDoubleClick = true;
            this.cbxSendID.SetTxtContent("", "");
            this.cbxSendID.TreeDoubleClick = false;
            // Resetting the data types here means a branch that leaves a type alone gets 6 for the
            // sender and 4 for the receiver, not the value left by the previous report.
            this.cbxSendID.DataType = 6;
            this.cbxReceiveID.DataType = 4;

            this.cbxReceiveID.TreeDoubleClick = true;
            this.cbxReceiveID.SetTxtContent("", "");
            this.cbxReceiveID.TreeDoubleClick = false;

            this.cbxCallType.TreeDoubleClick = true;
            this.cbxCallType.SetTxtContent("", "");
            this.cbxCallType.TreeDoubleClick = false;

            this.cbxAlarmType.TreeDoubleClick = true;
            this.cbxAlarmType.SetTxtContent("", "");
            this.cbxAlarmType.TreeDoubleClick = false;

            this.labSenderID.Visible = true;
            this.cbxSendID.Visible = true;

            // Text message report: the call-type label is relabelled and the keyword box at y 398
            // shows in place of the call-type box. SendBusinessData sends this keyword as KeyWord
            // only for this report.
            if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextTM")))
            {
                this.cbxSendID.DataType = 6;
                this.cbxReceiveID.DataType = 0;
                this.lblCalltype.Visible = true;
                this.cbxCallType.Visible = false;
                this.lblCalled.Visible = true;
                this.lblCalled.Text = GetLanguageName("ReportingPlugin", "lblCalledName");
                this.cbxReceiveID.Visible = true;
                this.cbxAlarmType.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSenderID");
                this.lblCalltype.Text = GetLanguageName("ReportingPlugin", "lblFuzzy");
                this.cmbKeyword.Visible = true;
            }
            else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextStaus")))
            {
                // For this report only the sender box and the date range show, with the sender box
                // using data type 7.
                this.cbxSendID.DataType = 7;
                this.lblCalled.Visible = false;
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = false;
                this.cbxCallType.Visible = false;
                this.lblCalltype.Visible = false;
                this.cmbKeyword.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
            }
            else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextAlarm")))
            {
                // Region alarm report: the alarm box takes the receiver box's place and uses the
                // enter/leave table, and the receiver label is reused as the alarm type label.
                this.cbxSendID.DataType = 2;
                this.lblCalled.Visible = true;
                this.lblCalled.Text = GetLanguageName("ReportingPlugin", "lblAlarmType");
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = true;
                this.cbxAlarmType.ShowDataTable = resultDtAlarm;
                cbxAlarmType.Location = cbxReceiveID.Location;
                this.cbxCallType.Visible = false;
                this.lblCalltype.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                this.cmbKeyword.Visible = false;
            }
            else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm")))
            {
                this.cbxSendID.DataType = 2;
                this.lblCalled.Visible = true;
                this.lblCalled.Text = GetLanguageName("ReportingPlugin", "lblOverSpeedAlarm");
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = true;
                // Over-speed report: the same layout as the region alarm report, but the alarm box
                // uses the Alarm/UnAlarm table.
                this.cbxAlarmType.ShowDataTable = dtOverSpeedAlarm;
                this.cbxAlarmType.Location = cbxReceiveID.Location;
                this.cbxCallType.Visible = false;
                this.lblCalltype.Visible = false;
                this.cmbKeyword.Visible = false;
            }
            else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextEmg")))
            {
                this.cbxSendID.DataType = 2;
                this.lblCalled.Visible = false;
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = false;
                this.cbxCallType.Visible = false;
                this.lblCalltype.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                this.cmbKeyword.Visible = false;
            }else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextTelemetry")))
            {
                this.cbxSendID.DataType = 2;
                this.lblCalled.Visible = false;
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = false;
                this.cbxCallType.Visible = false;
                this.lblCalltype.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                this.cmbKeyword.Visible = false;
            }
            else if (queryType.Equals(GetLanguageName("ReportingPlugin", "treeViewTextAll")))
            {
                // For the All report every ID and type filter is hidden, which leaves only the
                // date range.
                this.cbxSendID.DataType = 4;
                this.labSenderID.Visible = false;
                this.lblCalltype.Visible = false;
                this.lblCalled.Visible = false;
                this.cbxSendID.Visible = false;
                this.cbxReceiveID.Visible = false;
                this.cbxAlarmType.Visible = false;
                this.cbxCallType.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                this.cmbKeyword.Visible = false;
            }
            else 
            {
                this.lblCalltype.Text = GetLanguageName("ReportingPlugin", "lblCalltype");
                this.cmbKeyword.Visible = false;
                this.lblCalltype.Visible = true;
                this.cbxCallType.Visible = true;
                this.lblCalled.Visible = true;
                this.lblCalled.Text = GetLanguageName("ReportingPlugin", "tmReportColumnCalled");
                this.cbxReceiveID.Visible = true;
                this.cbxAlarmType.Visible = false;
                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "tmReportColumnCallFrom");
                // The call layout brings the call-type box and both date pickers to the front, so
                // they are not covered by boxes left in front by an earlier layout.
                this.cbxCallType.BringToFront();
                this.dtStart.BringToFront();
                this.dtEnd.BringToFront();
            }
        }

        /// <summary>
        /// 发送查询报表内容
        /// </summary>
        private void SendBusinessData()
        {
            // The sender and receiver each use the ID chosen from the list. If none was chosen,
            // the typed text is trimmed and used instead, and if both are empty the value stays
            // empty.
            string sendID = this.cbxSendID.SelectID;
            if (sendID.Equals(string.Empty) && this.cbxSendID.TxtContent.Length > 0)
            {
                sendID = this.cbxSendID.TxtContent.Trim();
            }

            string receiveID = this.cbxReceiveID.SelectID;
            if (receiveID.Equals(string.Empty) && this.cbxReceiveID.TxtContent.Length > 0)
            {
                receiveID = this.cbxReceiveID.TxtContent.Trim();
            }

            ReportingPluginBusinessRequest reportingRequest = new ReportingPluginBusinessRequest();
            reportingRequest.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            reportingRequest.SetCommandName("ReportQueryCondition");
            reportingRequest.QueryName = this.cbxContents.ReturnSelectTag;
             
            // The region alarm and emergency reports send "0" as the sender when none was given.
            // Every other report sends an empty sender.
            if (this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextAlarm")) || this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextEmg")))
            {
                if (sendID.Equals(string.Empty))
                {
                    sendID = "0";
                }
            }
            if (this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextTM")))
            {
                reportingRequest.KeyWord = this.cmbKeyword.TxtContent;
            }

            // For the over-speed report the alarm status is "Alarm", "UnAlarm", or, when neither
            // tag is selected, both joined as "Alarm,UnAlarm".
            if (this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm")))
            {
                if (this.cbxAlarmType.ReturnSelectTag == "Alarm")
                {
                    reportingRequest.AlarmStatus = "Alarm";
                }
                else if (this.cbxAlarmType.ReturnSelectTag == "UnAlarm")
                {
                    reportingRequest.AlarmStatus = "UnAlarm";
                }
                else
                {
                    reportingRequest.AlarmStatus = "Alarm,UnAlarm";
                }
            }
            reportingRequest.SenderID = sendID;
            reportingRequest.TargetID = receiveID;
            // Formatting to whole seconds and parsing back drops the milliseconds. For example,
            // 18:59:34.438 is sent as 18:59:34.
            reportingRequest.StartTime = DateTime.Parse(this.dtStart.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            reportingRequest.EndTime = DateTime.Parse(this.dtEnd.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            // The message type is set by a chain in which later checks override earlier ones.
            // First comes the call-type name, then 0 when the call-type text is empty, then the
            // region alarm choice, and last the telemetry report. For example, a telemetry query
            // with "group" still selected in the call-type box ends as 0x28D.
            reportingRequest.MessageType = 0;
            if (this.cbxCallType.SelectName.Equals(GetLanguageName("ReportingPlugin", "callTypeGroup")))
            {
                reportingRequest.MessageType = 801;
            }
            else if (this.cbxCallType.SelectName.Equals(GetLanguageName("ReportingPlugin", "callTypeAll")))
            {
                reportingRequest.MessageType = 802;
            }
            else if (this.cbxCallType.SelectName.Equals(GetLanguageName("ReportingPlugin", "callTypePrivate")))
            {
                reportingRequest.MessageType = 800;
            }
            else if (this.cbxCallType.SelectName.Equals(GetLanguageName("ReportingPlugin", "callTypeEachOther")))
            {
                reportingRequest.MessageType = 803;
            }
            else if (this.cbxCallType.SelectName.Equals(GetLanguageName("ReportingPlugin", "callTypeSipCall")))
            {
                reportingRequest.MessageType = 804;
            }

            // A cleared call-type box sends 0 even if its last selected name still matches one of
            // the types above.
            if (this.cbxCallType.TxtContent.Equals(string.Empty))
            {
                reportingRequest.MessageType = 0;
            }

            // These literals are plain decimal 0, 1 and 2, because C# reads leading zeros as
            // decimal. The "leave" choice gives 0, "enter" gives 1, and no match or empty alarm
            // text gives 2.
            if (this.cbxContents.SelectName.Equals(GetLanguageName("ReportingPlugin", "treeViewTextAlarm")))
            {
                if (this.cbxAlarmType.SelectName.Equals(GetLanguageName("ReportingPlugin", "txtAlarmtypeLeave")))
                {
                    reportingRequest.MessageType = 000;
                }
                else if (this.cbxAlarmType.SelectName.Equals(GetLanguageName("ReportingPlugin", "txtAlarmtypeIn")))
                {
                    reportingRequest.MessageType = 001;
                }
                else
                {
                    reportingRequest.MessageType = 002;
                }
                if (this.cbxAlarmType.TxtContent.Trim().Equals(string.Empty))
                {
                    reportingRequest.MessageType = 002;
                }
            }

            if (this.cbxContents.SelectName.Equals(this.GetLanguageName("ReportingPlugin", "treeViewTextTelemetry")))
            {
                reportingRequest.MessageType = 0x28D;
            }
            
            // Inputs are locked only after the request has been handed to the business center. The
            // BingQuery or BingExporting reply in OnMessageProcess unlocks them.
            this._pBusinessCenter.ProcessBusinessData(reportingRequest);
            setSearchStatus(false);

        }

        /// <summary>
        /// Tells the business center which report is now selected, identified by its tag.
        /// cbxContents_SizeChanged sends this only when the selected name changes.
        /// </summary>
        private void SendQueryTypeData()
        {
            ReportingPluginBusinessRequest reportingRequest = new ReportingPluginBusinessRequest();
            reportingRequest.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
            reportingRequest.SetCommandName("ReportQueryType");
            reportingRequest.QueryName = this.cbxContents.ReturnSelectTag;
            this._pBusinessCenter.ProcessBusinessData(reportingRequest);
        }

        /// <summary>
        /// 消息响应
        /// </summary>
        /// <param name="message"></param>
        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                string commandName = message.CommandName;
                switch (commandName)
                {
                    // A finished query unlocks the inputs.
                    case "BingQuery":
                        this.Invoke(new MethodInvoker(() => {
                            setSearchStatus(true);
                        }));                        
                        break;
                    case "BingExporting":
                        // While an export runs the inputs stay locked, and once IsExport is false
                        // they unlock. This case reads reportListData without checking it for
                        // null, so an exception from it is caught and logged below.
                        ReportingPluginBusinessRequest reportListData = message.Message as ReportingPluginBusinessRequest;
                        this.Invoke(new MethodInvoker(()=>
                        {
                            if (reportListData.IsExport)
                            {
                                this.setSearchStatus(false);
                            }
                            else
                            {
                                this.setSearchStatus(true);
                            }                            
                        }));
                        break;
                    case "HaveReConnectionEvent":
                        ReportingPluginBusinessRequest reportingbusinessires = message.Message as ReportingPluginBusinessRequest;
                        // Only a report of a lost connection unlocks the inputs, so the panel does
                        // not stay locked waiting for a reply. Messages that are not requests, or
                        // that report a live connection, change nothing.
                        if (reportingbusinessires != null && !reportingbusinessires.IsConnected)
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                 setSearchStatus(true);
                            }));
                        }
                        break;
                    case "LanguageChange":
                        this.Invoke(new Action(() =>
                        {
                            // Rebuilds the labels and list tables in the new language first. The
                            // blocks below then rewrite each box's shown text from its
                            // language-independent tag, so later comparisons of selected names
                            // against GetLanguageName still match.
                            this.initLanguageText();
                            this.cbxContents.TreeDoubleClick = true;
                            if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.Call.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextCall"), QueryEnum.Call.ToString());
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.Message.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextTM"), QueryEnum.Message.ToString());
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.RRS.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextStaus"), QueryEnum.RRS.ToString());
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.RegionAlarm.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextAlarm"), QueryEnum.RegionAlarm.ToString());
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.Emegency.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextEmg"), QueryEnum.Emegency.ToString());
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.OverSpeed.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm"), QueryEnum.OverSpeed.ToString());
                                // The over-speed layout sets these label texts in initGridCol
                                // rather than in initLanguageText, so they are restored here as
                                // well.
                                this.lblCalled.Text = GetLanguageName("ReportingPlugin", "lblOverSpeedAlarm");
                                this.labSenderID.Text = GetLanguageName("ReportingPlugin", "lblSendDevID");
                            }
                            else if (this.cbxContents.ReturnSelectTag.Equals(QueryEnum.Telemetry.ToString()))
                            {
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextTelemetry"), QueryEnum.Telemetry.ToString());
                            }
                            else
                            {
                                // Any report tag not listed above, including an empty one, is
                                // reset to the All report.
                                this.cbxContents.SetTxtContent(GetLanguageName("ReportingPlugin", "treeViewTextAll"), QueryEnum.All.ToString());
                            }
                            this.cbxContents.TreeDoubleClick = false;
                            this.cbxAlarmType.TreeDoubleClick = true;
                            if (this.cbxAlarmType.ReturnSelectTag.Equals("Leave"))
                            {
                                this.cbxAlarmType.SetTxtContent(GetLanguageName("ReportingPlugin", "txtAlarmtypeLeave"), "Leave");
                            }
                            else if (this.cbxAlarmType.ReturnSelectTag.Equals("Enter"))
                            {
                                this.cbxAlarmType.SetTxtContent(GetLanguageName("ReportingPlugin", "txtAlarmtypeIn"), "Enter");
                            }
                            else if (this.cbxAlarmType.ReturnSelectTag.Equals("Alarm"))
                            {
                                this.cbxAlarmType.SetTxtContent(GetLanguageName("ReportingPlugin", "txtOverSpeedAlarm"), "Alarm");
                            }
                            else if (this.cbxAlarmType.ReturnSelectTag.Equals("UnAlarm"))
                            {
                                this.cbxAlarmType.SetTxtContent(GetLanguageName("ReportingPlugin", "txtOverSpeedUnAlarm"), "UnAlarm");
                            }
                            else
                            {
                                // An alarm box with no known tag is cleared.
                                this.cbxAlarmType.SetTxtContent("", "");
                            }
                            this.cbxAlarmType.TreeDoubleClick = false;
                            this.cbxCallType.TreeDoubleClick = true;
                            if (this.cbxCallType.ReturnSelectTag.Equals("3"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypeAll"), "3");
                            }
                            else if (this.cbxCallType.ReturnSelectTag.Equals("2"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypeGroup"), "2");
                            }
                            else if (this.cbxCallType.ReturnSelectTag.Equals("1"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypePrivate"), "1");
                            }
                            else if (this.cbxCallType.ReturnSelectTag.Equals("4"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypeEachOther"), "4");
                            }
                            else if (this.cbxCallType.ReturnSelectTag.Equals("5"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypeSipCall"), "5");
                            }
                            else if (this.cbxCallType.ReturnSelectTag.Equals("0"))
                            {
                                this.cbxCallType.SetTxtContent(GetLanguageName("ReportingPlugin", "callTypeAlltype"), "0");
                            }
                            else
                            {
                                // A call-type box with no known tag is cleared. SendBusinessData
                                // then sends message type 0.
                                this.cbxCallType.SetTxtContent("", "");
                            }
                            this.cbxCallType.TreeDoubleClick = false;

                            // Focus is moved to the query button once all boxes are rewritten.
                            this.btnQuery.Focus();
                        }));
                        break;
                }

            }
            catch (Exception ex)
            {
                // The log entry is tagged with this method's name after the class prefix.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMessageProcess", 0, ex.Message + ex.StackTrace);
            }
        }

        #endregion

    }
}

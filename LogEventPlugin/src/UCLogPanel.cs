/*
 * Keeps the event log's entries and the telemetry table, and switches the view between them.
 * Entries live in _logList and are mirrored as rows of _dtLogEvent, which dgvLogEvent shows
 * through data binding; telemetry rows in _dtTelemetry are keyed by RadioID and updated in place.
 * A row's name and content are built from language templates when it is created and rebuilt by
 * LanguageChange. Comments saved in the detail strip wait in _updateLogList until SetLogInfo
 * reports the server's answer. _chooseLogEvent, _showDetail and _folded together decide which grid
 * is visible and whether the detail strip is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace LogEventPlugin
{
    /// <summary>
    /// The event log at the bottom of the main window (control Name "LogEvent"): the title bar
    /// (LogEventTitle) chooses the list shown, log events (0), GPS events (1) or the telemetry
    /// radios (2); under the list the detail strip (UCShowDetail holding UCLogDetail) shows the
    /// selected entry. The sink calls it from the message thread, so every member goes through the
    /// UI thread.
    /// </summary>
    public class UCLogPanel : UserControl
    {
        /// <summary>
        /// Indexed by module number to build language keys, e.g. module "8" gives "Eight"; modules
        /// outside 0-9 keep their raw text.
        /// </summary>
        private static readonly string[] ModuleWords = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

        private LogEventTitle logEventTitle;
        private ControlFactroy.DataGridViewExt dgvLogEvent;
        private ControlFactroy.DataGridViewExt dgvTelemetry;
        private UCShowDetail ucShowDetail;
        private UCLogDetail ucLogDetail;

        /// <summary>The entries, newest first; the grid's rows follow them.</summary>
        private List<LogEventBusinessData> _logList = new List<LogEventBusinessData>();
        /// <summary>
        /// Bound to dgvLogEvent; its DefaultView filter applies the GPS event choice.
        /// </summary>
        private DataTable _dtLogEvent = new DataTable();
        /// <summary>
        /// One row per radio ID, created on first use by GetTelemetryRow.
        /// </summary>
        private DataTable _dtTelemetry = new DataTable();
        /// <summary>Comments sent and not yet acknowledged.</summary>
        private List<UpdateLogInfo> _updateLogList = new List<UpdateLogInfo>();
        /// <summary>
        /// Set only from the title bar; read by SetDataGridViewVisible.
        /// </summary>
        private int _chooseLogEvent = 0;
        private bool _showDetail = false;
        private bool _folded = false;
        /// <summary>
        /// Height restored on unfold; it stays 200 until a fold first records the parent's height.
        /// </summary>
        private int _unfoldHeight = 200;

        public UCLogPanel()
        {
            // Must run first, because the column and binding setup below uses the grids.
            InitializeComponent();
            _dtLogEvent.Columns.Add("GUID", typeof(string));
            _dtLogEvent.Columns.Add("ModuleType", typeof(string));
            _dtLogEvent.Columns.Add("DateTime", typeof(string));
            _dtLogEvent.Columns.Add("Name", typeof(string));
            _dtLogEvent.Columns.Add("Content", typeof(string));
            _dtTelemetry.Columns.Add("RadioID", typeof(string));
            _dtTelemetry.Columns.Add("Radio", typeof(string));
            // Six columns VIO1 to VIO6, one per value of a status report.
            for (int i = 1; i <= 6; i++)
            {
                _dtTelemetry.Columns.Add("VIO" + i, typeof(string));
            }
            _dtTelemetry.Columns.Add("DateTime", typeof(string));
            _dtTelemetry.Columns.Add("Content", typeof(string));
            // The grids show these columns of the tables; the keys (GUID, ModuleType, RadioID) stay
            // in the tables only.
            foreach (string column in new[] { "DateTime", "Name", "Content" })
            {
                dgvLogEvent.Columns.Add(new DataGridViewTextBoxColumn { Name = column, DataPropertyName = column });
            }
            // The telemetry grid shows every table column except RadioID.
            foreach (DataColumn column in _dtTelemetry.Columns)
            {
                if (column.ColumnName != "RadioID")
                {
                    dgvTelemetry.Columns.Add(new DataGridViewTextBoxColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName });
                }
            }
            // Set before DataSource so that binding does not add the key columns as extra grid
            // columns.
            dgvLogEvent.AutoGenerateColumns = false;
            dgvTelemetry.AutoGenerateColumns = false;
            dgvLogEvent.DataSource = _dtLogEvent;
            dgvTelemetry.DataSource = _dtTelemetry;
            // Runs after the columns exist, since it sets their headers by column name; there are
            // no rows yet to rebuild.
            LanguageChange();
            ucLogDetail.OnSaveComment += new Action<UpdateLogInfo>(ucLogDetail_OnSaveComment);
            logEventTitle.OnChooseLogEvent += new Action<int>(logEventTitle_OnChooseLogEvent);
            logEventTitle.OnShowDetail += new Action<bool>(logEventTitle_OnShowDetail);
            logEventTitle.OnClearLogEvent += new Action(logEventTitle_OnClearLogEvent);
            logEventTitle.OnVisibleLogEvent += new Action<bool>(logEventTitle_OnVisibleLogEvent);
            // Attached after the initial binding, so selection changes made by the binding at
            // construction do not reach ShowSelectedDetail.
            dgvLogEvent.SelectionChanged += new EventHandler(dgvLogEvent_SelectionChanged);
        }

        #region 日志
        /// <summary>
        /// A live event (isQuery false) goes to the top at once; queried history is appended in
        /// the order received and shown by SetDataTable. At most LogEventCount entries are kept.
        /// </summary>
        public void AddLogRecord(LogEventBusinessData logEventData, bool isQuery)
        {
            // Query entries are only added to the list; their rows appear when SetDataTable
            // rebuilds the table.
            OnUiThread(delegate
            {
                if (isQuery)
                {
                    _logList.Add(logEventData);
                }
                else
                {
                    _logList.Insert(0, logEventData);
                    _dtLogEvent.Rows.InsertAt(NewLogRow(logEventData), 0);
                }
                int maxCount = AppConfig.GetInstance.LogEventCount;
                // The oldest entry is dropped until the limit holds; a limit of 0 or less means no
                // limit. Example: limit 3, three entries, a live add makes four entries and four
                // rows, and the last of each is removed. When the list is full, an appended query
                // entry is itself the one dropped.
                while (_logList.Count > maxCount && maxCount > 0)
                {
                    _logList.RemoveAt(_logList.Count - 1);
                    // A row is removed only while there are more rows than entries, which keeps
                    // rows and entries aligned during a query, when rows are not added.
                    if (_dtLogEvent.Rows.Count > _logList.Count)
                    {
                        _dtLogEvent.Rows.RemoveAt(_dtLogEvent.Rows.Count - 1);
                    }
                }
            });
        }

        /// <summary>
        /// Rebuilds the rows from the entries, after a query's entries have been added.
        /// </summary>
        public void SetDataTable()
        {
            // Discards every row and adds one per entry in list order, so rows follow the entries
            // again after a query.
            OnUiThread(delegate
            {
                _dtLogEvent.Rows.Clear();
                foreach (LogEventBusinessData data in _logList)
                {
                    _dtLogEvent.Rows.Add(NewLogRow(data));
                }
            });
        }

        public void ClearDataGrid()
        {
            OnUiThread(delegate
            {
                // Comments still waiting for an answer are kept; their entries are gone, so a
                // later success finds nothing to update.
                _logList.Clear();
                _dtLogEvent.Rows.Clear();
                ucLogDetail.ClearDetail();
            });
        }

        /// <summary>
        /// The server's answer to a comment this client sent: on success the entry keeps it.
        /// </summary>
        public void SetLogInfo(string cmdGuid, bool bSuccess)
        {
            // An unknown command GUID is ignored. Failure only drops the pending comment; success
            // stores this user's name and the comment text on the entry.
            OnUiThread(delegate
            {
                UpdateLogInfo info = _updateLogList.Find(u => u.CommandGuid == cmdGuid);
                if (info == null)
                {
                    return;
                }
                _updateLogList.Remove(info);
                if (bSuccess)
                {
                    SetComment(info.LogGuid, AppConfig.GetInstance.UserName, info.Remake);
                }
            });
        }

        /// <summary>
        /// A comment another client saved on an entry.
        /// </summary>
        public void UpdateLogInfo(string logGuid, string commentAuthor, string commentText)
        {
            // An unknown entry GUID is ignored; the grid has no comment column, so no row changes.
            OnUiThread(delegate
            {
                SetComment(logGuid, commentAuthor, commentText);
            });
        }

        /// <summary>
        /// Returns the first entry with the GUID, or null; it does not go through OnUiThread, and
        /// every call within this class already runs inside OnUiThread or a control event.
        /// </summary>
        public LogEventBusinessData GetLogRecord(string logGuid)
        {
            return _logList.Find(d => d.GUID == logGuid);
        }

        private void SetComment(string logGuid, string commentAuthor, string commentText)
        {
            LogEventBusinessData data = GetLogRecord(logGuid);
            if (data != null)
            {
                data.CommentAuthor = commentAuthor;
                data.CommentText = commentText;
            }
        }

        private void ucLogDetail_OnSaveComment(UpdateLogInfo info)
        {
            _updateLogList.Add(info);
        }

        /// <summary>
        /// Created from the table so it has all its columns, but not yet added to the table;
        /// callers choose the position.
        /// </summary>
        private DataRow NewLogRow(LogEventBusinessData data)
        {
            DataRow dr = _dtLogEvent.NewRow();
            dr["GUID"] = data.GUID;
            dr["ModuleType"] = data.ModuleType;
            dr["DateTime"] = data.DateTime;
            dr["Name"] = GetLogName(data);
            dr["Content"] = GetLogContent(data);
            return dr;
        }

        /// <summary>
        /// The entry's kind, from the language texts LogEvent_Name_[module]_[message type], e.g.
        /// LogEvent_Name_Eight_801 (module 8 calls, 801 a group call).
        /// </summary>
        private string GetLogName(LogEventBusinessData data)
        {
            return GetLanguageName(string.Format("LogEvent_Name_{0}_{1}", ModuleWord(data.ModuleType), data.MessageType));
        }

        /// <summary>
        /// The entry's text: the template LogEvent_Content_[module]_[message type] with [{0}] the
        /// sender, [{1}] the receiver and [{2}] the entry's text; status entries (module 2) take
        /// LogEvent_Content_Two_Online/Offline after MessageData "1"/other; message type 90 carries
        /// its own template in Text. Without a template the text itself.
        /// </summary>
        private string GetLogContent(LogEventBusinessData data)
        {
            // The alias is used when present, otherwise the ID, e.g. an empty sender alias shows
            // the sender ID.
            string sender = string.IsNullOrEmpty(data.SenderAlias) ? data.SenderID : data.SenderAlias;
            string receiver = string.IsNullOrEmpty(data.ReceiverAlias) ? data.ReceiverID : data.ReceiverAlias;
            string module = ModuleWord(data.ModuleType);
            string template;
            // The status module is checked before message type 90, so a module 2 entry always
            // takes the Online/Offline template.
            if (data.ModuleType == "2")
            {
                template = GetLanguageName(string.Format("LogEvent_Content_Two_{0}", data.MessageData == "1" ? "Online" : "Offline"));
            }
            else if (data.MessageType == "90")
            {
                template = data.Text;
            }
            else
            {
                template = GetLanguageName(string.Format("LogEvent_Content_{0}_{1}", module, data.MessageType));
            }
            if (string.IsNullOrEmpty(template))
            {
                return data.Text;
            }
            return AppConfig.GetInstance.SystemLogContent(sender, receiver, data.Text, template);
        }

        /// <summary>
        /// "3" gives "Three"; "12", "-1" or non-numeric text come back unchanged and go into the
        /// key as they are.
        /// </summary>
        private static string ModuleWord(string moduleType)
        {
            int module;
            if (int.TryParse(moduleType, out module) && module >= 0 && module < ModuleWords.Length)
            {
                return ModuleWords[module];
            }
            return moduleType;
        }
        #endregion

        #region 遥测
        /// <summary>
        /// Creates the row if missing and sets only the radio's name; VIO values, time and content
        /// keep their earlier values.
        /// </summary>
        public void TelemetryPanelAdd(IDMRRadio radio)
        {
            OnUiThread(delegate
            {
                GetTelemetryRow(radio.GetRadioID().ToString())["Radio"] = radio.GetEquipmentName();
            });
        }

        public void TelemetryPanelUpdate(IDMRRadio radio)
        {
            TelemetryPanelAdd(radio);
        }

        public void TelemetryPanelDelete(string radioID)
        {
            OnUiThread(delegate
            {
                // Single quotes are doubled for the Select expression, so ID a'b becomes 'a''b'.
                DataRow[] rows = _dtTelemetry.Select(string.Format("RadioID = '{0}'", radioID.Replace("'", "''")));
                foreach (DataRow row in rows)
                {
                    _dtTelemetry.Rows.Remove(row);
                }
            });
        }

        /// <summary>
        /// A radio's status report (VIO1..VIO6) or extended report (its text).
        /// </summary>
        public void AddTPStdStatusReportInfo(TelemeteryReponseBusinessData telemetryData)
        {
            OnUiThread(delegate
            {
                // A report for an unknown radio creates its row, named by its ID until a name
                // arrives.
                DataRow row = GetTelemetryRow(telemetryData.TargetID);
                if (!string.IsNullOrEmpty(telemetryData.RadioName))
                {
                    row["Radio"] = telemetryData.RadioName;
                }
                string[] vio = { telemetryData.VIO1, telemetryData.VIO2, telemetryData.VIO3, telemetryData.VIO4, telemetryData.VIO5, telemetryData.VIO6 };
                // A null VIO keeps the earlier value; any other value, empty included, replaces
                // it.
                for (int i = 0; i < vio.Length; i++)
                {
                    if (vio[i] != null)
                    {
                        row["VIO" + (i + 1)] = vio[i];
                    }
                }
                // The time the report reached this client, formatted with the configured time
                // format.
                row["DateTime"] = DateTime.Now.ToString(AppConfig.GetInstance.TimeFormat);
                row["Content"] = telemetryData.MsgText;
            });
        }

        /// <summary>
        /// Returns the first row for the ID; a new row takes the ID as its placeholder radio name.
        /// </summary>
        private DataRow GetTelemetryRow(string radioID)
        {
            DataRow[] rows = _dtTelemetry.Select(string.Format("RadioID = '{0}'", radioID.Replace("'", "''")));
            if (rows.Length > 0)
            {
                return rows[0];
            }
            DataRow row = _dtTelemetry.NewRow();
            row["RadioID"] = radioID;
            row["Radio"] = radioID;
            _dtTelemetry.Rows.Add(row);
            return row;
        }
        #endregion

        #region 标题栏
        private void logEventTitle_OnChooseLogEvent(int choose)
        {
            _chooseLogEvent = choose;
            SetDataGridViewVisible();
        }

        /// <summary>
        /// Shows the list of the current choice: GPS events are the radios' status entries
        /// (module 2), the telemetry list its own grid.
        /// </summary>
        public void SetDataGridViewVisible()
        {
            // Choice 1 filters the log grid to rows with ModuleType '2'; choices 0 and 2 clear the
            // filter. The detail strip is visible only with detail on, the panel unfolded and the
            // log grid shown.
            OnUiThread(delegate
            {
                _dtLogEvent.DefaultView.RowFilter = _chooseLogEvent == 1 ? "ModuleType = '2'" : string.Empty;
                dgvLogEvent.Visible = _chooseLogEvent != 2;
                dgvTelemetry.Visible = _chooseLogEvent == 2;
                ucShowDetail.Visible = _showDetail && !_folded && _chooseLogEvent != 2;
            });
        }

        private void logEventTitle_OnShowDetail(bool showDetail)
        {
            // The list is updated first, then the current row's detail is filled in.
            _showDetail = showDetail;
            SetDataGridViewVisible();
            ShowSelectedDetail();
        }

        private void logEventTitle_OnClearLogEvent()
        {
            ClearDataGrid();
        }

        /// <summary>
        /// The title's arrow: down folds the panel to the title bar, up unfolds it to its last
        /// height; the main window sets the height (LogEventViewFold).
        /// </summary>
        private void logEventTitle_OnVisibleLogEvent(bool arrowDown)
        {
            _folded = arrowDown;
            // The parent's height is recorded only when folding and only if it is taller than the
            // title, so folding an already folded panel keeps the earlier height; e.g. parent 260
            // and title 30 send 30 on fold and 260 on unfold.
            if (_folded && Parent != null && Parent.Height > logEventTitle.Height)
            {
                _unfoldHeight = Parent.Height;
            }
            SetDataGridViewVisible();
            // The main window receives the wanted height through BusinessCenter; IsMain false
            // marks the request as coming from this panel.
            LogEventViewFoldBusinessData fold = new LogEventViewFoldBusinessData();
            fold.SetCommandGUID(GlobalCommandName.GUID);
            fold.SetCommandName("LogEventViewFold");
            fold.IsViewFold = _folded;
            fold.IsMain = false;
            fold.Height = _folded ? logEventTitle.Height : _unfoldHeight;
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(fold);
        }

        /// <summary>
        /// The main window set the log area itself: the title's arrow and detail flags start over,
        /// the panel counts as unfolded.
        /// </summary>
        public void SetLogEventTitleFold()
        {
            // _unfoldHeight is kept, so a later fold and unfold still use the last recorded
            // height.
            OnUiThread(delegate
            {
                logEventTitle.SetLogEventTitle();
                _folded = false;
            });
            // Outside the delegate because SetDataGridViewVisible does its own marshalling.
            SetDataGridViewVisible();
        }

        private void dgvLogEvent_SelectionChanged(object sender, EventArgs e)
        {
            ShowSelectedDetail();
        }

        /// <summary>
        /// Does nothing while detail is hidden or no row is current. The entry is found through the
        /// row's GUID, because with a filter active the grid's row index no longer matches the
        /// position in _logList.
        /// </summary>
        private void ShowSelectedDetail()
        {
            if (_showDetail && dgvLogEvent.CurrentRow != null)
            {
                ucLogDetail.SetDetailData(GetLogRecord(Convert.ToString(((DataRowView)dgvLogEvent.CurrentRow.DataBoundItem)["GUID"])));
            }
        }
        #endregion

        /// <summary>
        /// Headers and each row's name and content are rebuilt in the new language; rows whose GUID
        /// has no entry keep their old texts.
        /// </summary>
        public void LanguageChange()
        {
            OnUiThread(delegate
            {
                logEventTitle.LanguageChange();
                ucLogDetail.InitLanguageText();
                dgvLogEvent.Columns["DateTime"].HeaderText = GetLanguageName("LogEventColumnTime");
                dgvLogEvent.Columns["Name"].HeaderText = GetLanguageName("LogEventColumnName");
                dgvLogEvent.Columns["Content"].HeaderText = GetLanguageName("LogEventColumnContent");
                dgvTelemetry.Columns["Radio"].HeaderText = GetLanguageName("TelemetryColumnRadio");
                dgvTelemetry.Columns["DateTime"].HeaderText = GetLanguageName("LogEventColumnTime");
                dgvTelemetry.Columns["Content"].HeaderText = GetLanguageName("LogEventColumnContent");
                foreach (DataRow row in _dtLogEvent.Rows)
                {
                    LogEventBusinessData data = GetLogRecord(Convert.ToString(row["GUID"]));
                    if (data != null)
                    {
                        row["Name"] = GetLogName(data);
                        row["Content"] = GetLogContent(data);
                    }
                }
            });
        }

        private string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("LogEventPlugin", key);
        }

        private void OnUiThread(MethodInvoker action)
        {
            // Invoke is used only when another thread calls and the handle exists; otherwise the
            // action runs directly on the calling thread, as it does during construction.
            if (InvokeRequired && IsHandleCreated)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Controls are added in this order because WinForms docks the control added last first:
        /// the title takes the top, the detail strip the bottom, and the two grids fill the space
        /// left.
        /// </summary>
        private void InitializeComponent()
        {
            this.logEventTitle = new LogEventTitle();
            this.dgvLogEvent = new ControlFactroy.DataGridViewExt();
            this.dgvTelemetry = new ControlFactroy.DataGridViewExt();
            this.ucShowDetail = new UCShowDetail();
            this.ucLogDetail = new UCLogDetail();
            this.SuspendLayout();
            // 
            // logEventTitle
            // 
            this.logEventTitle.Dock = DockStyle.Top;
            this.logEventTitle.Name = "logEventTitle";
            // 
            // dgvLogEvent / dgvTelemetry
            // 
            foreach (ControlFactroy.DataGridViewExt grid in new[] { this.dgvLogEvent, this.dgvTelemetry })
            {
                grid.AllowUserToAddRows = false;
                grid.AllowUserToResizeRows = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grid.BackgroundColor = Color.FromArgb(221, 224, 244);
                grid.Dock = DockStyle.Fill;
                grid.MultiSelect = false;
                grid.ReadOnly = true;
                grid.RowHeadersVisible = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            this.dgvLogEvent.Name = "dgvLogEvent";
            this.dgvTelemetry.Name = "dgvTelemetry";
            this.dgvTelemetry.Visible = false;
            // 
            // ucShowDetail
            // 
            this.ucShowDetail.Controls.Add(this.ucLogDetail);
            this.ucShowDetail.Dock = DockStyle.Bottom;
            this.ucShowDetail.Name = "ucShowDetail";
            this.ucShowDetail.Visible = false;
            this.ucLogDetail.Dock = DockStyle.Fill;
            this.ucLogDetail.Name = "ucLogDetail";
            // 
            // UCLogPanel
            // 
            this.BackColor = Color.FromArgb(115, 119, 147);
            this.Controls.Add(this.dgvLogEvent);
            this.Controls.Add(this.dgvTelemetry);
            this.Controls.Add(this.ucShowDetail);
            this.Controls.Add(this.logEventTitle);
            this.Name = "LogEvent";
            this.Size = new Size(886, 200);
            this.ResumeLayout(false);
        }
    }
}

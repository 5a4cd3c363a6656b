/*
 * A panel that shows GPS track records for one radio in a read-only grid and exports that grid's
 * table to a file on a background thread. The constructor builds the grid and a nine-column
 * DataTable whose localized column names become the headers, and binds the two together.
 * OnQueryResult refills the table from a GPSNode list and keeps that list, so a double-click on a
 * row can raise OnMarkerCenter with the node at the same index, and OnPlaySort can move the
 * current row during playback. For export, BeginExport picks and checks the target file, shows a
 * cancellable progress dialog and starts a worker thread that hands the table to ExportFacade;
 * StopExportExcel closes the dialog and opens the file, and cancelling the dialog aborts the
 * worker. Most public methods marshal onto the UI thread with Invoke, so the control's window
 * handle must exist before they are called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using BusinessCenter;
using ControlFactroy;
using System.Threading;
using ClientConfig;
using System.Text;

namespace HistoryTrackPlugin
{
    public class UCRecordControl : Panel
    {
        /// <summary>
        /// 可见更改事件
        /// </summary>
        public event Action<int> OnVisibleChange;

        /// <summary>
        /// Raised with the GPSNode behind a double-clicked row, found by matching the row index to
        /// the index in _resultGPSNodeList.
        /// </summary>
        public event Action<GPSNode> OnMarkerCenter;

        private ControlFactroy.DataGridViewExt dgvTrackRecord;

        /// <summary>
        /// Copied into column 1 of every row when OnQueryResult runs, so SetRadioName must be
        /// called before the query result arrives; ClearDataGrid resets it to empty.
        /// </summary>
        private string _radioName = string.Empty;

        /// <summary>
        /// Nine columns in a fixed order: OnQueryResult writes cells by position 0 to 8 and
        /// LanguageChange renames columns by position, so adding or reordering a column means
        /// changing all three places together.
        /// </summary>
        private DataTable _dtLogEvent;

        /// <summary>
        /// Holds the list passed to the last OnQueryResult, in the same order as the grid rows; the
        /// double-click handler relies on row i showing node i.
        /// </summary>
        public List<GPSNode> _resultGPSNodeList;

        /// <summary>
        /// Worker that runs doExport; BeginExport creates a new one only when this is null, aborted
        /// or stopped.
        /// </summary>
        private Thread _exportThread=null;

        /// <summary>
        /// Set by BeginExport before the worker starts, then read by doExport for writing and by
        /// StopExportExcel for opening the file.
        /// </summary>
        private string fileExportPathName=string.Empty;

        private string className = "HistoryTrackPlugin.UCRecordControl.";

        private ExportFacade exportFacade;

        /// <summary>
        /// Written on the export thread in doExport and read later by StopExportExcel to choose how
        /// to open the finished file.
        /// </summary>
        private ExportMenuEnum exportType;

        /// <summary>
        /// At most one of the two tips forms is kept open: showTipsForm and showQueryForm each
        /// close and dispose both before creating a new one.
        /// </summary>
        private TipsNormalForm _tipsFrm;

        private TipsQueryForm _tipsQuery;

        /// <summary>
        /// Separator placed between gpstype labels when a value carries more than one flag.
        /// </summary>
        private string pad = "|";

        /// <summary>
        /// Compared against the characters of the binary string built in GetGpsType.
        /// </summary>
        private char haveValue = '1';
        private char haveNoValue = '0';

        public UCRecordControl()
        {
            this.Name = "RecordControl";

            try
            {
                // The grid must exist before the DataSource assignment further down, so this call
                // comes first.
                InitDataGridView();
                //初始化datatable
                _dtLogEvent = new DataTable();
                // The localized column names become the grid headers once the table is bound, and
                // LanguageChange later renames them in place.
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioID"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioName"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GPSDateTime"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Longitude"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Latitude"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Speed"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Dricetion"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsType"));
                _dtLogEvent.Columns.Add(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsContent"));
                _dtLogEvent.TableName = GlobalHistoryTrack.GetInstance.GetLanguageName("QueryResult_GpsData");

                dgvTrackRecord.DataSource = _dtLogEvent;

                exportFacade = new ExportFacade();
            }
            catch (Exception ex)
            {
                // Any failure here is only logged at level 0; the constructor still returns
                // normally.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UCRecordControl", 0, ex.Message + ex.Source);
            }
        }

        private void InitDataGridView()
        {
            this.dgvTrackRecord = new ControlFactroy.DataGridViewExt();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            // 
            // dgvTrackRecord
            // 
            this.dgvTrackRecord.AllowUserToAddRows = false;
            this.dgvTrackRecord.AllowUserToResizeRows = false;
            // Alternate rows get a light tint and selected rows a gold background with black text.
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(232, 233, 247);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvTrackRecord.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTrackRecord.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTrackRecord.BackgroundColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.dgvTrackRecord.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTrackRecord.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTrackRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTrackRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTrackRecord.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTrackRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTrackRecord.GridColor = System.Drawing.Color.White;
            this.dgvTrackRecord.Location = new System.Drawing.Point(0, 0);
            this.dgvTrackRecord.MultiSelect = false;
            this.dgvTrackRecord.Name = "dgvTrackRecord";
            this.dgvTrackRecord.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTrackRecord.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTrackRecord.RowHeadersVisible = false;
            this.dgvTrackRecord.RowTemplate.Height = 28;
            this.dgvTrackRecord.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrackRecord.Size = new System.Drawing.Size(615, 265);
            this.dgvTrackRecord.TabIndex = 0;
            // 
            // RecordControl
            // 
            this.dgvTrackRecord.DefaultCellStyle.Font = AppConfig.GetInstance.BigFontRegular;
            // These two font assignments come after the Arial fonts set above and replace them
            // with the configured large regular font for cells and headers.
            this.dgvTrackRecord.ColumnHeadersDefaultCellStyle.Font = AppConfig.GetInstance.BigFontRegular;
            //注册cell双击事件
            this.dgvTrackRecord.CellDoubleClick += dgvTrackRecord_CellDoubleClick;
            dgvTrackRecord.Dock = DockStyle.Fill;
            // The grid docks to fill the whole panel, so resizing the panel resizes the grid.
            this.Controls.Add(this.dgvTrackRecord);

        }

        private void dgvTrackRecord_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Nothing happens until a query result has been stored and a listener is attached.
                if (_resultGPSNodeList != null && OnMarkerCenter != null)
                {
                    // A double-click on the column header gives RowIndex -1, and the list indexer
                    // then throws ArgumentOutOfRangeException, which the catch below logs.
                    int rowIndex = e.RowIndex;
                    GPSNode targetGPS = _resultGPSNodeList[rowIndex];
                    OnMarkerCenter(targetGPS);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "dgvTrackRecord_CellDoubleClick", 0, ex.Message + ex.Source);
            }
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewTextBoxColumn RadioID;
            System.Windows.Forms.DataGridViewTextBoxColumn RadioName;
            System.Windows.Forms.DataGridViewTextBoxColumn GPSDateTime;
            System.Windows.Forms.DataGridViewTextBoxColumn Longitude;
            System.Windows.Forms.DataGridViewTextBoxColumn Latitude;
            System.Windows.Forms.DataGridViewTextBoxColumn Speed;
            System.Windows.Forms.DataGridViewTextBoxColumn direction;
            System.Windows.Forms.DataGridViewTextBoxColumn GpsType;
            System.Windows.Forms.DataGridViewTextBoxColumn GpsContent;

            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvTrackRecord = new ControlFactroy.DataGridViewExt();
            RadioID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            RadioName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            GPSDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Longitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Latitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Speed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            direction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            GpsType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            GpsContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackRecord)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvTrackRecord
            // 
            this.dgvTrackRecord.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(26, 29, 41);
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(241, 189, 1);
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dgvTrackRecord.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTrackRecord.AllowUserToAddRows = false;
            this.dgvTrackRecord.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTrackRecord.BackgroundColor = Color.FromArgb(26, 29, 41);
            this.dgvTrackRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrackRecord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            RadioID,
            RadioName,
            GPSDateTime,
            Longitude,
            Latitude,
            Speed,
            direction,
            GpsType,
            GpsContent});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(36, 40, 58);
            dataGridViewCellStyle2.Font = AppConfig.GetInstance.LittleFontRegular;
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(147, 154, 205);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(241, 189, 1);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTrackRecord.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTrackRecord.GridColor = Color.FromArgb(57, 62, 87);
            this.dgvTrackRecord.Location = new System.Drawing.Point(45, 36);
            this.dgvTrackRecord.Name = "dgvTrackRecord";
            this.dgvTrackRecord.ReadOnly = true;
            this.dgvTrackRecord.RowHeadersVisible = false;
            this.dgvTrackRecord.RowTemplate.Height = 21;
            this.dgvTrackRecord.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrackRecord.Size = new System.Drawing.Size(615, 265);
            this.dgvTrackRecord.TabIndex = 0;
            // 
            // RadioID
            // 
            RadioID.FillWeight = 30.16415F;
            RadioID.Name = "RadioID";
            RadioID.ReadOnly = true;
            RadioID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RadioName
            // 
            RadioName.FillWeight = 101.5228F;
            RadioName.Name = "RadioName";
            RadioName.ReadOnly = true;
            RadioName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GPSDateTime
            // 
            GPSDateTime.FillWeight = 138.1565F;
            GPSDateTime.Name = "GPSDateTime";
            GPSDateTime.ReadOnly = true;
            GPSDateTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Longitude
            // 
            Longitude.FillWeight = 138.1565F;
            Longitude.Name = "Longitude";
            Longitude.ReadOnly = true;
            Longitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Latitude
            // 
            Latitude.Name = "Latitude";
            Latitude.ReadOnly = true;
            Latitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Speed
            // 
            Speed.Name = "Speed";
            Speed.ReadOnly = true;
            Speed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // direction
            // 
            direction.Name = "direction";
            direction.ReadOnly = true;
            direction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GpsType
            // 
            GpsType.Name = "GpsType";
            GpsType.ReadOnly = true;
            GpsType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            GpsType.Name = "GpsContent";
            GpsType.ReadOnly = true;
            GpsType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RecordControl
            // 
            this.dgvTrackRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.dgvTrackRecord);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackRecord)).EndInit();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// 接受返回结果
        /// </summary>
        /// <param name="gpsNodeList"></param>
        public void OnQueryResult(List<GPSNode> gpsNodeList)
        {
            // Invoke runs the body synchronously on the UI thread, so the calling thread waits
            // until the table has been rebuilt.
            this.Invoke(new Action(() =>
            {
                // The list reference itself is kept, so later double-clicks and playback index
                // into the caller's list.
                _resultGPSNodeList = gpsNodeList;
                //清除
                _dtLogEvent.Rows.Clear();
                //单位string=“km/s” ,单位转换系数（1表示km/h）
                string speedUnitStr = string.Format("GPS_SpeedUnit{0}",AppConfig.GetInstance.Unit);
                // The lookup key is "GPS_SpeedUnit" followed by the configured unit value, and the
                // text it returns is appended to every speed cell.
                string speedUnit = GlobalHistoryTrack.GetInstance.GetLanguageName(speedUnitStr);
                //新建row
                int a = 1;
                foreach (GPSNode node in gpsNodeList)
                {
                    string longitude = GlobalHistoryTrack.GetInstance.GetLongitudeName(node.Longitude);
                    string latitude = GlobalHistoryTrack.GetInstance.GetLatitudeName(node.Latitude);
                    //convert速度
                    double doubleSpeed = node.Speed*AppConfig.GetInstance.ReducedSpeedUnit;
                    // Speed is scaled by the configured factor and written with two decimals; for
                    // example, a speed of 10 with a factor of 1.5 gives "15.00" followed by the
                    // unit text.
                    string gpsSpeed = string.Format("{0}{1}", doubleSpeed.ToString("f2"), speedUnit);

                    string toward = GlobalHistoryTrack.GetInstance.GetOrientationName(node.Direction);
                    DataRow dr = _dtLogEvent.NewRow();
                    // Column 0 holds a running row number starting at 1, not an identifier taken
                    // from the node.
                    dr[0] = a.ToString();   //id
                    dr[1] = _radioName;   //name
                    dr[2] = node.GpsTime;
                    dr[3] = longitude;
                    dr[4] = latitude;
                    dr[5] = gpsSpeed;
                    dr[6] = toward;
                    // The raw type string is turned into one or more localized labels by
                    // GetGpsType.
                    dr[7] = GetGpsType(node.GpsType);
                    dr[8] = node.GpsContext;
                    _dtLogEvent.Rows.Add(dr);
                    //序号加一
                    a++;
                }
                // Rebinding to the default view makes the grid pick up the rebuilt rows.
                dgvTrackRecord.DataSource = _dtLogEvent.DefaultView;
                Invalidate();
            }));
        }

        #region 获取gpstype

        /// <summary>
        /// Reads the type as a six-bit flag set, where string index 0 is the 32 bit and index 5 is
        /// the 1 bit. Indexes 0, 1, 3 and 4 each add an alarm-style label, joined by the pad
        /// separator. Index 2 or 5 adds a label only when no alarm label was added. For example, 48
        /// gives "110000", which produces OverSpeed|RegionAlarm.
        /// </summary>
        private string GetGpsType(string gpsType)
        {
            int gpsTypeValue = 0;
            // Null, empty or non-numeric input falls back to the normal GPS label.
            if (string.IsNullOrEmpty(gpsType) || !int.TryParse(gpsType, out gpsTypeValue))
            {
                return GlobalHistoryTrack.GetInstance.GetLanguageName("collumn_gpstype_NormalGPS");
            }
            //处理越界
            if (gpsTypeValue < 0 || gpsTypeValue > 63)//只有6位二进制
            {
                // Values outside 0 to 63 also fall back to the normal GPS label, because they do
                // not fit in six bits.
                return GlobalHistoryTrack.GetInstance.GetLanguageName("collumn_gpstype_NormalGPS");
            }

            StringBuilder result = new StringBuilder();
            //提取转化
            string binaryString = Convert.ToString(gpsTypeValue, 2);
            // Left-pads with '0' to six characters; for example, 5 becomes "101" and then
            // "000101", which sets index 3 (telemetry) and index 5.
            binaryString = binaryString.PadLeft(6, haveNoValue);
            int lenth = binaryString.Length;
            // Always true here, because values from 0 to 63 never need more than six binary
            // digits.
            if (lenth == 6)
            {
                // Over-speed is checked first, so it is always the leftmost label when present.
                if (binaryString[0] == haveValue)
                {
                    result.Append(GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_OverSpeed"));
                }

                if (binaryString[1] == haveValue)
                {
                    AppendGpsTypeString(result, GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_RegionAlarm"));
                }
                if (binaryString[3] == haveValue)
                {
                    AppendGpsTypeString(result, GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_Telemetry"));
                }
                if (binaryString[4] == haveValue)
                {
                    AppendGpsTypeString(result, GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_Emergency"));
                }

                //具有位置信息
                if (binaryString[2] == haveValue)
                {
                    // Index 2 takes precedence over index 5 because of the else-if: 8 ("001000")
                    // gives QuickGPS, and 9 ("001001") also gives QuickGPS.
                    if (result.Length == 0)
                    {
                        result.Append(GlobalHistoryTrack.GetInstance.GetLanguageName("collumn_gpstype_QuickGPS"));
                    }
                }
                else if (binaryString[5] == haveValue)
                {
                    // For example, 1 ("000001") gives NormalGPS, while 5 ("000101") already holds
                    // Telemetry, so nothing is added here.
                    if (result.Length == 0)
                    {
                        result.Append(GlobalHistoryTrack.GetInstance.GetLanguageName("collumn_gpstype_NormalGPS"));
                    }
                }

            }
            // Value 0 sets no flag and returns an empty string; 41 ("101001") returns only
            // OverSpeed, because indexes 2 and 5 are skipped once a label exists.
            return result.ToString();
        }

        /// <summary>
        /// The separator is added only between entries, so a single label never carries a leading
        /// pad.
        /// </summary>
        private void AppendGpsTypeString(StringBuilder result, string gpsType)
        {
            if (result.Length > 0)
            {
                result.Append(pad);
            }
            result.Append(gpsType);
        }

        #endregion

        /// <summary>
        /// Clears the rows and the radio name on the UI thread and leaves the column layout intact.
        /// </summary>
        public void ClearDataGrid()
        {
            this.Invoke(new Action(() =>
                {
                    _radioName = string.Empty;
                    if (_dtLogEvent != null)
                    {
                        _dtLogEvent.Rows.Clear();
                        dgvTrackRecord.DataSource = _dtLogEvent.DefaultView;
                    }
                }));
        }

        /// <summary>
        /// This assignment is not marshalled; it only affects rows built by later OnQueryResult
        /// calls.
        /// </summary>
        public void SetRadioName(string radioName)
        {
            _radioName = radioName;
        }


        #region 回放排序

        /// <summary>
        /// Makes the grid's row at index the current row by setting its first cell as CurrentCell.
        /// An index outside the rows throws inside Invoke, and the catch logs it.
        /// </summary>
        public void OnPlaySort(int index)
        {
            Action act = null;
            try
            {
                if (act == null)
                {
                    act = new Action(() =>
                    {
                        dgvTrackRecord.CurrentCell = dgvTrackRecord.Rows[index].Cells[0];
                    });
                }
                this.Invoke(act);
            }
            catch (Exception exp)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnPlaySort", 0, exp.Message + exp.Source);
            }
        }
        #endregion

        #region 主界面大小变化时调整datagridview滚动条

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Runs after the base handler so the grid adjusts its scroll bars to the new size
            // before repainting.
            dgvTrackRecord.SetScrollBarEx();
            dgvTrackRecord.Refresh();
        }
        
        #endregion
       
        #region 控件显示时改变父容器大小

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            //显示改变时
            if (Visible)
            {
                if (OnVisibleChange != null)
                {
                    // The height passed to listeners is capped at 230; below 10 rows it is rows ×
                    // 18 + 18. For example, 4 rows give 90, 0 rows give 18, and 10 or more give
                    // 230.
                    int tableHight = 230;
                    if (dgvTrackRecord.Rows.Count < 10)
                    {
                        tableHight = dgvTrackRecord.Rows.Count * 18 + 18;
                    }
                    OnVisibleChange(tableHight);
                }
            }
        }

        #endregion

        /// <summary>
        /// 语言改变
        /// </summary>
        public void LanguageChange()
        {
            // Columns are renamed in place by position, so the existing rows and the binding
            // survive a language switch.
            this.Invoke(new Action(() =>
                {
                    if (_dtLogEvent.Columns.Count > 0)
                    {
                        //修改title语言
                        _dtLogEvent.Columns[0].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioID");
                        _dtLogEvent.Columns[1].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_RadioName");
                        _dtLogEvent.Columns[2].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GPSDateTime");
                        _dtLogEvent.Columns[3].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Longitude");
                        _dtLogEvent.Columns[4].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Latitude");
                        _dtLogEvent.Columns[5].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Speed");
                        _dtLogEvent.Columns[6].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_Dricetion");
                        _dtLogEvent.Columns[7].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsType");
                        _dtLogEvent.Columns[8].ColumnName = GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GpsContent");

                        _dtLogEvent.TableName = GlobalHistoryTrack.GetInstance.GetLanguageName("QueryResult_GpsData");

                    }
                }));
        }

        #region 导出

        /// <summary>
        /// Does nothing when there are no rows. Otherwise it resolves the target path, stops if the
        /// file is locked, deletes any old file and starts a worker, but only when no export is
        /// already running. A call made while a worker is alive returns silently.
        /// </summary>
        public void BeginExport(ExportParameter parameter)
        {
            if (_dtLogEvent != null && _dtLogEvent.Rows.Count > 0)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExportExcel", 4, "begin export...");

                // The facade chooses the file name from the selected export menu item.
                fileExportPathName = exportFacade.GetFileName(parameter.MenuItem);
                if (File.Exists(fileExportPathName) == true)
                {
                    // When the file is locked, any running worker is aborted, a tip is shown, a
                    // "file busy" notice is sent and the export is abandoned.
                    if (UCRecordControl.IsFileInUse(fileExportPathName) == true)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            if (_exportThread != null)
                            {
                                _exportThread.Abort();
                            }
                        }));
                        showTipsForm(2, global::HistoryTrackPlugin.GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_FileInUse"));
                        global::HistoryTrackPlugin.GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackFileIsBusy");
                        return;
                    }
                    // The existing file is removed so the export writes a new one.
                    File.Delete(fileExportPathName);
                }

                if (_exportThread == null || _exportThread.ThreadState == ThreadState.Aborted || _exportThread.ThreadState == ThreadState.Stopped)
                {
                    // The cancellable progress dialog is shown before the worker starts, so a
                    // cancel always has a thread to act on.
                    showQueryForm(1, global::HistoryTrackPlugin.GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_GPSExporting"), global::HistoryTrackPlugin.GlobalHistoryTrack.GetInstance.GetLanguageName("ExportCancel"));

                    _exportThread = new Thread(new ParameterizedThreadStart(doExport));
                    // The worker runs at the lowest priority so the UI thread stays responsive
                    // during a long export.
                    _exportThread.Priority = ThreadPriority.Lowest;
                    _exportThread.Start(parameter);
                }
            }
        }

        /// <summary>
        /// Tries to open the file with no sharing; any exception counts as "in use". That includes
        /// a file that does not exist or cannot be read, so the method returns false only when the
        /// exclusive open succeeds.
        /// </summary>
        public static bool IsFileInUse(string fileName)
        {
            bool inUse = true;

            FileStream fs = null;
            try
            {
                //直接打开这个Excel文件，如果Excel在使用，就会引起一个异常，下面一次捕获这个异常，就可以判断Excel是否在使用
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);//直接打开这个Excel文件，如果Excel在使用，就会引起一个异常
                // Reached only when the exclusive open succeeded; the finally block then closes
                // the stream.
                inUse = false;
            }
            catch
            {
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return inUse;//true表示正在使用,false没有使用  
        }

        /// <summary>
        /// Runs on the export thread and passes the shared table and the path chosen by BeginExport
        /// to the facade; errors are logged at level 0.
        /// </summary>
        private void doExport(object parameter)
        {
            try
            {

                // If the argument is not an ExportParameter, the cast gives null, the next line
                // throws and the catch logs it.
                ExportParameter para = parameter as ExportParameter;
                exportType = para.MenuItem;
                exportFacade.BeginExport(para.MenuItem, _dtLogEvent, fileExportPathName, para.Distance);

            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "doExport", 0, ex.Message + ex.Source);
            }
        }

        /// <summary>
        /// 判断系统是否安装了excel
        /// </summary>
        private bool IsExistExcel
        {
            get
            {
                // When the EnforceExportCsv setting is "1", this reports that Excel is absent
                // regardless of what is installed.
                if ("1".Equals(AppConfig.GetInstance.GetConfigString("EnforceExportCsv")))
                {
                    return false;
                }
                // Looks up the "Excel.Application" COM ProgID; a null type means it is not
                // registered.
                Type type = Type.GetTypeFromProgID("Excel.Application");
                return type != null;
            }
        }

        /// <summary>
        /// After a 500 ms pause it switches to the UI thread, closes the progress dialog, asks the
        /// facade to open the exported file, and then aborts the worker if one exists.
        /// </summary>
        public void StopExportExcel()
        {
            // The calling thread is blocked for this pause before anything is marshalled.
            Thread.Sleep(500);
            this.Invoke(new MethodInvoker(() =>
                {
                    if (_tipsQuery != null)
                    {
                        _tipsQuery.Close();
                        _tipsQuery.Dispose();
                    }
                    try
                    {
                        if (exportFacade != null)
                        {
                            // Uses the export type recorded by doExport, which matches the file
                            // written.
                            exportFacade.ShowFile(exportType, fileExportPathName);
                        }
                        else
                        {
                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "StopExportExcel", 0, "exportFacade is null.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure to open the file is logged at level 1 and does not stop the
                        // worker abort below.
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin", 1, "启动excel失败:" + ex.Message);
                    }

                    if (_exportThread != null)
                    {
                        _exportThread.Abort();
                    }
                }));
        }

        /// <summary>
        /// Replaces any open tips or progress form with a plain tips form owned by this control. X
        /// is the screen's left edge plus (screen width + 282 − form width) / 2, and Y is 102. For
        /// example, a 1920-wide screen at left 0 and a 400-wide form gives X = 901.
        /// </summary>
        private void showTipsForm(int type, string text)
        {
            this.Invoke(new Action(() =>
            {
                if (_tipsFrm != null)
                {
                    _tipsFrm.Close();
                    _tipsFrm.Dispose();
                }
                if (_tipsQuery != null)
                {
                    _tipsQuery.Close();
                    _tipsQuery.Dispose();
                }
                _tipsFrm = new TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
                _tipsFrm.ShowInTaskbar = false;
                _tipsFrm.StartPosition = FormStartPosition.Manual;
                Screen screen = Screen.FromControl(this);
                int tickWidth = screen.Bounds.Left +
                    (screen.Bounds.Width + 282 - _tipsFrm.Width) / 2;
                _tipsFrm.Location = new Point(tickWidth, 182 - 80);
                // Show with this control as owner keeps the form modeless and above its owner.
                _tipsFrm.Show(this);
            }));
        }

        /// <summary>
        /// Same placement and replacement rules as showTipsForm, but it creates the cancellable
        /// progress form and wires its cancel event to abort the export.
        /// </summary>
        private void showQueryForm(int type, string text,string text2)
        {
            this.Invoke(new Action(() =>
            {
                if (_tipsFrm != null)
                {
                    _tipsFrm.Close();
                    _tipsFrm.Dispose();
                }
                if (_tipsQuery != null)
                {
                    _tipsQuery.Close();
                    _tipsQuery.Dispose();
                }
                _tipsQuery = new TipsQueryForm(type, text, text2);
                // The handler is attached to each new instance, because the previous form has been
                // disposed.
                _tipsQuery.OnCancelEventArgs += _tipsQuery_OnCancelEventArgs;
                _tipsQuery.ShowInTaskbar = false;
                _tipsQuery.StartPosition = FormStartPosition.Manual;
                Screen screen = Screen.FromControl(this);
                int tickWidth = screen.Bounds.Left +
                    (screen.Bounds.Width + 282 - _tipsQuery.Width) / 2;
                _tipsQuery.Location = new Point(tickWidth, 102);
                _tipsQuery.Show(this);
            }));
        }

        /// <summary>
        /// Handles the progress dialog's cancel on the UI thread. It aborts the worker unless it is
        /// already aborted, then sends a cancel notice; any exception is logged at level 0.
        /// </summary>
        private void _tipsQuery_OnCancelEventArgs()
        {
            Action act = null;
            try
            {
                if (act == null)
                {
                    act = new Action(() =>
                    {
                        if (_exportThread != null && _exportThread.ThreadState != ThreadState.Aborted)
                        {
                            _exportThread.Abort();
                        }

                        // The cancel notice is sent even when there was no thread left to abort.
                        GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryTrackCancelExport");
                    });
                }
                this.Invoke(act);
            }
            catch (Exception exp)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_tipsQuery_OnCancelEventArgs", 0, exp.Message + exp.Source);
            }
        }

        #endregion
    }
}

using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using Microsoft.DirectX.DirectSound;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace ReportingPlugin
{
    /// <summary>
    /// GetInstance hands out a single instance. Its public methods receive server answers, media
    /// events, connection changes and language changes, and most of them reach controls through
    /// Invoke; the chunk handlers also serialize on _lock. The state of the current request lives
    /// in instance fields shared by the request, response, timeout and cancel paths, so a change to
    /// one of those paths usually has to be matched in the others, above all the GUID check, the
    /// chunk counter and the chunk stores.
    /// </summary>
    public class ReportingControl : UserControl
    {


        #region  underlying data
        /// <summary>
        /// This is the name of an extra hidden column. It keeps a raw value beside a column whose
        /// text is localized, so that text can be rebuilt after a language change.
        /// </summary>
        private const string OnlyUsedAsKey = "OnlyUsedAsKey";
        #region define variable
        /// <summary>
        /// Width in pixels of column 0. CreateTempTableEnd, InitCommonColumn and initCallListCol
        /// give column 0 this width and divide the rest of the grid width evenly among the other
        /// named columns.
        /// </summary>
        private const int FIRSTCOLUMNWIDTH = 65; //第一列序列号列表宽度
        /// <summary>
        /// _Lock guards singleton creation; _lock serializes the data-response handlers.
        /// </summary>
        private static object _Lock = new object();
        /// <summary>
        /// The single control handed out by GetInstance. It is created on the first request, and
        /// nothing in this class sets it back to null.
        /// </summary>
        private static ReportingControl _myControl = null;
        /// <summary>
        /// LogRecordQueryResponse, GeofencingAlarmQueryResponse, EmergencyAlarmList and
        /// OverSpeedAlarmResponse hold this lock for their whole body, so building the table,
        /// binding the grid and showing the tip also happen while it is held.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Module filter sent with log count and data queries and with emergency queries.
        /// initGridCol, ReportQueryCondition and btnExport_Click set it per report type. The
        /// geofence and over-speed requests do not carry it, so it keeps its value while those
        /// reports are in use.
        /// </summary>
        private UInt32 _modeType = (UInt32)ModelEnum.All;
        /// <summary>
        /// Holds the name of a QueryEnum value as text. Every branch that picks a report compares
        /// it with QueryEnum.X.ToString(), and ReportResponse turns it back into the enum with
        /// Enum.Parse, so it has to hold an exact enum name. When it is empty, ReportQueryCondition
        /// sends nothing and initGridCol falls back to the call layout.
        /// </summary>
        private string queryType = string.Empty;
        /// <summary>
        /// Bold and regular large fonts from AppConfig. initLanguageText applies them to the export
        /// button, the pager labels and the grid.
        /// </summary>
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Owning plugin. The constructor uses it only to obtain reportingPluginBusiness.
        /// </summary>
        private ReportingPlugin myPlugin;
        /// <summary>
        /// Sends every outgoing request: count, data, cancel, media download and session confirm.
        /// The answers come back later through the public response methods of this control, each
        /// carrying the GUID or session it belongs to.
        /// </summary>
        private IReportingPluginBusiness reportingPluginBusiness;
        /// <summary>
        /// When not null, this thread is aborted after a view result has been bound and when a
        /// query is cancelled.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// True from the moment ReportQueryCondition sends a count query until the result is bound
        /// or the query times out, fails or is cancelled. While it is true, another
        /// ReportQueryCondition call only resets fields and sends no request.
        /// </summary>
        private bool _queryWork;
        /// <summary>
        /// Last table built for a result. CreateTempTableEnd sets it and beginExport and doExport
        /// read it. A report switch, a cancel and the start of an export clear it, so an export
        /// never writes a table left from an earlier result.
        /// </summary>
        private DataTable _dtTemp;

        /// <summary>
        /// Full temp path where the downloaded recording ends up. While the audio arrives it is
        /// written to this path plus .tmp, and Media_RecordTransEnd renames the file to this path
        /// when the transfer ends.
        /// </summary>
        private string _tempWavPathFileName = string.Empty;
        /// <summary>
        /// Bare file name handed to the player after a download. Media_Record_ACK copies it from
        /// _wavFileName when the request is accepted.
        /// </summary>
        private string _tempFileName = string.Empty;

        /// <summary>
        /// Last segment of the selected row's recording path, set on each play click. It names the
        /// copy in the temp folder and is the name the player shows for direct and cached playback.
        /// </summary>
        private string _wavFileName = string.Empty;
        private string _path = string.Empty;

        /// <summary>
        /// Counter sent as the file ID of each download request. It starts at 0, so the first
        /// request sends 1.
        /// </summary>
        private int _fileID;
        /// <summary>
        /// True while a download request waits for its ACK. Further play clicks return early while
        /// it is set, and Media_Record_ACK acts only while it is set. The ACK, the watchdog and the
        /// click handler's catch clear it.
        /// </summary>
        private bool _playWork;
        /// <summary>
        /// Cleared when a download is requested and set by a matching ACK with a status, whether
        /// the request was accepted or rejected. PlayTimeCount reports a timeout only while it is
        /// false.
        /// </summary>
        private bool _playSuccess;
        /// <summary>
        /// _from, _to and _callType are read from the selected row at click time. They go to the
        /// player both for direct play and when a download finishes later, so a later click
        /// overwrites what a pending download will use.
        /// </summary>
        private string _from = string.Empty;
        private string _to = string.Empty;
        private string _callType = string.Empty;

        /// <summary>
        /// Time the last download request went out. PlayTimeCount measures its 30-second limit from
        /// this moment.
        /// </summary>
        private DateTime _playStarTime = DateTime.MinValue;
        /// <summary>
        /// Thread running PlayTimeCount. A new one is started only when this is null, aborted or
        /// stopped, so at most one watchdog is started at a time from here.
        /// </summary>
        private Thread _playThread;

        //record query time out
        private System.Threading.Timer _timeOut;
        /// <summary>
        /// OnQueryTimeOut wrapped once in the constructor and reused by every timeout timer, both
        /// the one created for a new query and the ones created by StartTimer.
        /// </summary>
        private TimerCallback _timerDelegate;

        private SortedDictionary<int, List<CallLogInfo>> _callDataList = new SortedDictionary<int, List<CallLogInfo>>();
        /// <summary>
        /// Chunk store shared by all log-based reports: call, message, status, all and telemetry.
        /// Keys come from _listKey. The Set*DataToDataTable methods for these reports read it, and
        /// it is cleared after each built page, on timeout, on release and on a new query.
        /// </summary>
        private SortedDictionary<long, List<TextMsgInfo>> _msgDataList = new SortedDictionary<long, List<TextMsgInfo>>();
        private SortedDictionary<long, List<RRSInfo>> _rrsDataList = new SortedDictionary<long, List<RRSInfo>>();
        /// <summary>
        /// Chunk stores for the geofence, emergency and over-speed reports. Each is filled by its
        /// own chunk handler and cleared right after its table has been built.
        /// </summary>
        private SortedDictionary<long, List<AlarmInfo>> _alarmDataList = new SortedDictionary<long, List<AlarmInfo>>();
        private SortedDictionary<long, List<EmgAlarmInfo>> _emgDataList = new SortedDictionary<long, List<EmgAlarmInfo>>(); 
        private SortedDictionary<long, List<OverSpeedAlarmInfo>> _overSpeedDataList = new SortedDictionary<long, List<OverSpeedAlarmInfo>>();
       
        /// <summary>
        /// Records received so far for the current request, compared with _currentCount to decide
        /// when the page is complete.
        /// </summary>
        private int count = 0;

        /// <summary>
        /// File chosen by exportFacade for the current export. beginExport deletes an existing file
        /// at this path first, and StopExportExcel asks exportFacade to show it.
        /// </summary>
        private string fileExportPathName = string.Empty;

        /// <summary>
        /// Runs doExport at lowest priority. It is aborted when an export fails or is refused, on
        /// disconnect, on cancel and at the end of StopExportExcel.
        /// </summary>
        private Thread _exportThread;

        private DataTable _callDt;
        /// <summary>
        /// _pageNum is the page count, _count the total from the count query, and _currentCount the
        /// rows expected for the current request (the full total when exporting).
        /// </summary>
        private int _pageNum;
        /// <summary>
        /// Page shown on screen, counted from 1. The navigation buttons change it first and
        /// LoadData then requests that page; after a count answer ReportBegin sets it back to 1.
        /// </summary>
        private int _pageCurrent = 1;
        /// <summary>
        /// Set by ReportBegin, ReportExport and LoadData. A chunk handler that finds it at 0
        /// restarts the timer but neither counts nor stores the chunk.
        /// </summary>
        private int _currentCount;
        private int _count;
        /// <summary>
        /// Rows per page. It is recomputed from the grid height, so 20 is only a start value.
        /// </summary>
        private int _countOfPage = 20;
        //导出标志位
        private bool _isExport = false;

        /// <summary>
        /// Port given to VOIP_AddRecordAddress in Media_Record_ACK. Media_RecordTransEnd removes
        /// the same registration with this port.
        /// </summary>
        private UInt32 _port;
        private UInt32 _ip;
        /// <summary>
        /// Message-type filter sent with log queries. A report switch resets it to 0, the telemetry
        /// report forces 653, and ReportQueryCondition copies it from the request.
        /// </summary>
        private uint _messageType = 0;
        /// <summary>
        /// Rising key for received chunks, reset by ReleaseQuery.
        /// </summary>
        private int _listKey = 0;
        /// <summary>
        /// Rises with each tip or query window and becomes that window's Name.
        /// </summary>
        private int _tipsKey = 0;
        /// <summary>
        /// _tipsFrm is the last tip window and _tipsQuery the last in-progress window. showTipsForm
        /// and showQueryForm close and dispose both before opening a new one, so each of them
        /// leaves only the window it just opened.
        /// </summary>
        private ControlFactroy.TipsNormalForm _tipsFrm;
        private ControlFactroy.TipsQueryForm _tipsQuery;

        /// <summary>
        /// GUID of the request whose responses are currently accepted; empty once a result is
        /// complete.
        /// </summary>
        private string _guid = string.Empty;
        //此值与服务器有关,也可以在配置文件中设置
        private int _maxCountOfPage = 100000;

        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Outputs of getLogContent for the record being turned into a row. SetAllDataToDataTable
        /// reads them right after each call.
        /// </summary>
        private string _logMsgcontent =string.Empty;
        private string _logName = string.Empty;

        /// <summary>
        /// Filters of the last query, kept so paging and export repeat the same request. _startTime
        /// and _endTime start at DateTime.MaxValue until ReportQueryCondition sets them; a report
        /// switch clears the sender and target filters.
        /// </summary>
        private string _senderID = string.Empty;
        private string _targetID=string.Empty;
        private DateTime _startTime = DateTime.MaxValue;
        private DateTime _endTime = DateTime.MaxValue;
        private string _KeyWord = string.Empty;
        /// <summary>
        /// Drop-down list of export formats opened by btnExportMore. The chosen format comes back
        /// through exportMenuStrip_OnClickMenuFunction.
        /// </summary>
        private ExportMenuStrip exportMenuStrip;
        /// <summary>
        /// Format for the next export. A click on the Export button itself resets it to Excel, and
        /// the menu handler sets it before calling the same click handler.
        /// </summary>
        private ExportMenuEnum exportType = ExportMenuEnum.ExportAsExcel;
        
        //数据类型对象
        private QueryResult _callResult = new QueryResult();
        /// <summary>
        /// Each report type has its own QueryResult with its column names, its last page table and
        /// its pager values, so a report switch can bring back that report's last result instead of
        /// an empty grid.
        /// </summary>
        private QueryResult _messageResult = new QueryResult();
        private QueryResult _rrsResult = new QueryResult();
        private QueryResult _overSpeedResult = new QueryResult();
        private QueryResult _regionAlarmResult = new QueryResult();
        private QueryResult _allResult = new QueryResult();
        private QueryResult _emergencyResult = new QueryResult();
        private QueryResult _telemetryResult = new QueryResult();
        /// <summary>
        /// Chooses the export file name, writes the table in the chosen format and opens the
        /// finished file.
        /// </summary>
        private ExportFacade exportFacade;
        /// <summary>
        /// Session confirmed in Media_Record_ACK. Media_RecordTransEnd handles only this one.
        /// </summary>
        private int _SessionID;
        /// <summary>
        /// Passed to System.Threading.Timer as milliseconds: 300000 is five minutes.
        /// </summary>
        private int _maxtimeOutSec = 300000;
        /// <summary>
        /// Set by the cancel handler so the failure path that follows a cancel shows no tip.
        /// ReportQueryCondition and LoadData clear it again.
        /// </summary>
        bool _isCancled = false;
        /// <summary>
        /// 1 while a download should start playing when it finishes; 2 otherwise.
        /// </summary>
        private int _playstate = 2;
        /// <summary>
        /// False when the user's role lacks the recorder permission or the license has no record
        /// server. The player panel then stays at height 0 for every report.
        /// </summary>
        private bool _havePlayRight = true;
        /// <summary>
        /// Prefix of the method names written to the log.
        /// </summary>
        private string className="ReportingPlugin.ReportingControl.";

        /// <summary>
        /// GUID of the current playback request, matched in Media_Record_ACK.
        /// </summary>
        private string _tempguid = string.Empty;
        /// <summary>
        /// Over-speed status filter of the last query, reused by paging and export.
        /// </summary>
        private string _alarmStatus = string.Empty;
        /// <summary>
        /// Geofence alarm filter. It starts at 2 and is replaced with the request's MessageType on
        /// each geofence query.
        /// </summary>
        private uint _geoAlarmType = 2;
        #endregion

        #region 界面控件
        /// <summary>
        /// Designer container, released by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// pnlMessageReport fills the control. Inside it pnlMsgReportSearch is docked to the top
        /// and holds the player, and pnlMsgReportBody fills the rest with the grid above the pager
        /// panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlMessageReport;
        private System.Windows.Forms.Panel pnlMsgReportBody;
        /// <summary>
        /// Read-only grid with single full-row selection and 28-px rows. This is why the page size
        /// is the grid height minus one 28-px header row, divided by 28.
        /// </summary>
        private ControlFactroy.DataGridViewExt dgvMsgReport;
        private System.Windows.Forms.Panel pnlPageBottom;
        private ControlFactroy.MyButton btnSkip;
        private System.Windows.Forms.Label lblPageCount;
        /// <summary>
        /// Page entry box. KeyPress lets only digits and backspace through, TextChanged clears
        /// values outside 1 to _pageNum, and Enter runs the page jump.
        /// </summary>
        private System.Windows.Forms.TextBox txtCurrentPage;
        private ControlFactroy.MyButton btnFirst;
        private ControlFactroy.MyButton btnLast;
        private ControlFactroy.MyButton btnPre;
        private ControlFactroy.MyButton btnNext;
        private ControlFactroy.MyButton btnExport;
        private System.Windows.Forms.Panel pnlMsgReportSearch;
        private System.Windows.Forms.PictureBox pbxSearch;
        /// <summary>
        /// Shows the total. SetQueryResult parses this text back into the cache, so it has to hold
        /// a number or be empty whenever a result is bound.
        /// </summary>
        private System.Windows.Forms.Label lblRecordCount;
        /// <summary>
        /// Recording player. It is disabled while a download is pending and re-enabled by each path
        /// that ends one.
        /// </summary>
        private UCVoicePlay ucVoicePlay1;
        private ControlFactroy.MyButton btnExportMore;
        #endregion
        #endregion

        #region 查询结果转换为表格
        /// <summary>
        /// 通话记录转换为表格
        /// </summary>
        private DataTable SetLogCallDataToDataTable()
        {
            // Builds the call table from _msgDataList. It returns null only when that list is
            // null; with no chunks it returns a table with the call columns plus ReplayReco and no
            // rows.
            DataTable dt = null;
            if (_msgDataList != null)
            {
                dt = new DataTable();
                // Names are taken by position, 0 to Count - 1, from _callResult, so the columns
                // follow the order in which InitQueryResult added them.
                for (int i = 0; i < _callResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_callResult.CollunmNameList[i], typeof(string));
                }
                // This seventh column receives MessageData, the recording path that playback reads
                // from Cells[6].
                dt.Columns.Add("ReplayReco", typeof(string));
                // Chunks come out in key order, which is arrival order, and the rows of a chunk
                // keep their list order, so the serials follow the order in which the server sent
                // the records.
                foreach (KeyValuePair<long, List<TextMsgInfo>> pair in _msgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (TextMsgInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            DateTime beginTime = DateTime.MinValue;
                            DateTime endTime = DateTime.MinValue;
                            if (info.Datetime != string.Empty)
                            {
                                // For call records the start time comes from Datetime and the end
                                // time from Text. An empty value leaves MinValue. A non-empty
                                // value that is not a date throws, and the whole response ends in
                                // ReportCatch.
                                beginTime = DateTime.Parse(info.Datetime);
                            }
                            if (info.Text != string.Empty)
                            {
                                endTime = DateTime.Parse(info.Text);
                            }
                            // Example: a start of 10:00:00 and an end of 10:01:30 give a span of
                            // 90 seconds.
                            TimeSpan span = endTime - beginTime;
                            if (!_isExport)
                            {
                                // In view mode the serial continues across pages; exports number
                                // from 1. Example: page 3 at 16 rows per page starts at (3 - 1) *
                                // 16 + 0 + 1 = 33.
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // An ID of "-1" is shown without brackets: the alias alone, or "-1"
                            // when the alias is blank.
                            if (!info.SenderID.Equals("-1"))
                            {
                                dr[1] = info.SenderAlias + "(" + info.SenderID + ")";
                            }
                            else
                            {
                                dr[1] = info.SenderAlias.Trim().Equals(string.Empty) ? info.SenderID : info.SenderAlias;
                            }
                            if (!info.ReceiverID.Equals("-1"))
                            {
                                dr[2] = info.ReceiverAlias + "(" + info.ReceiverID + ")";
                            }
                            else
                            {
                                dr[2] = info.ReceiverAlias.Trim().Equals(string.Empty) ? info.ReceiverID : info.ReceiverAlias;
                            }
                            // Raw call type code. CREPORTCall2List replaces it with localized
                            // text, and the play handler later maps that text back to a code for
                            // the player.
                            dr[3] = info.MessageType;
                            // Start time in the configured format, blank if it does not parse; the
                            // strict parse above has already used the same text for the duration.
                            dr[4] = GetValidDataTime(info.Datetime);
                            // Only the hours, minutes and seconds parts of the span are shown, so
                            // whole days are dropped. Example: 90 seconds gives "00:01:30".
                            dr[5] = span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
                            // A zero-length call is displayed as one second.
                            if (dr[5].ToString() == "00:00:00")
                            {
                                dr[5] = "00:00:01";
                            }
                            dr[6] = info.MessageData;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 短信记录转换为表格
        /// </summary>
        private DataTable SetTMDataToDataTable()
        {
            // Builds the message table from _msgDataList, with the same null and empty rules as
            // the call builder and no extra column.
            DataTable dt = null;
            if (_msgDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _messageResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_messageResult.CollunmNameList[i], typeof(string));
                }
                foreach (KeyValuePair<long, List<TextMsgInfo>> pair in _msgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (TextMsgInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // Here the IDs are trimmed before the "-1" test, so an ID with spaces
                            // around "-1" also counts as "-1".
                            if (!info.SenderID.Trim().Equals("-1"))
                            {
                                dr[1] = info.SenderAlias + "(" + info.SenderID + ")";
                            }
                            else
                            {
                                dr[1] = info.SenderAlias.Trim().Equals(string.Empty) ? info.SenderID : info.SenderAlias;
                            }
                            if (!info.ReceiverID.Trim().Equals("-1"))
                            {
                                dr[2] = info.ReceiverAlias + "(" + info.ReceiverID + ")";
                            }
                            else
                            {
                                dr[2] = info.ReceiverAlias.Trim().Equals(string.Empty) ? info.ReceiverID : info.ReceiverAlias;
                            }
                            // Send time in the configured format, blank if it does not parse.
                            dr[3] = GetValidDataTime(info.Datetime);
                            dr[4] = info.Text;
                            // Raw message type code. CREPORTMsgList turns it into private or group
                            // text.
                            dr[5] = info.MessageType;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 状态记录转换为表格
        /// </summary>
        private DataTable SetRRSDataToDataTable()
        {
            // Builds the status table from _msgDataList, one row per status record, plus the
            // hidden column that keeps the raw status.
            DataTable dt = null;
            if (_msgDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _rrsResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_rrsResult.CollunmNameList[i], typeof(string));
                }
                // In the hidden key column, dr[4] repeats the raw status so it survives after
                // dr[3] is replaced with localized text.
                dt.Columns.Add(OnlyUsedAsKey, typeof(string));
                foreach (KeyValuePair<long, List<TextMsgInfo>> pair in _msgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (TextMsgInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // The device column shows the alias with the ID in brackets for every
                            // row; there is no "-1" case here.
                            dr[1] = info.SenderAlias + "(" + info.SenderID.ToString() + ")";
                            dr[2] = GetValidDataTime(info.Datetime);
                            // Raw status for display. CREPORTDeviceRRSList localizes this cell and
                            // leaves the copy in dr[4] as it is.
                            dr[3] = info.MessageData;
                            dr[4] = info.MessageData;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 越界报警记录转换为表格
        /// </summary>
        private DataTable SetAlarmDataToDataTable()
        {
            // Builds the geofence table from _alarmDataList, which GeofencingAlarmQueryResponse
            // fills.
            DataTable dt = null;
            if (_alarmDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _regionAlarmResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_regionAlarmResult.CollunmNameList[i], typeof(string));
                }
                foreach (KeyValuePair<long, List<AlarmInfo>> pair in _alarmDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (AlarmInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // As in the call table, an ID of "-1" is shown without brackets: the
                            // alias alone, or "-1" when the alias is blank.
                            if (!info.RadioId.Equals("-1"))
                            {
                                dr[1] = info.RadioAlias + "(" + info.RadioId + ")";
                            }
                            else
                            {
                                dr[1] = info.RadioAlias.Trim().Equals(string.Empty) ? info.RadioId : info.RadioAlias;
                            }
                            dr[2] = GetValidDataTime(info.AlarmDatetime);
                            // The rule name is shown as received.
                            dr[3] = info.RuleName;
                            string content;
                            // AlarmType "1" is shown as entering; any other value is shown as
                            // leaving.
                            if (info.AlarmType.Equals("1"))
                            {
                                content = GetLanguageName("ReportingPlugin", "alarmTypeEnter");
                            }
                            else
                            {
                                content = GetLanguageName("ReportingPlugin", "alarmTypeLeave");
                            }
                            // The localized direction text goes to SystemLogContent together with
                            // the alias and the rule name, and the returned text becomes the
                            // content column.
                            content = AppConfig.GetInstance.SystemLogContent(info.RadioAlias, info.RuleName, content);
                            dr[4] = content;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 紧急告警记录转换为表格
        /// </summary>
        private DataTable SetEmgDataToDataTable()
        {
            // Builds the emergency table from _emgDataList, which EmergencyAlarmList fills.
            DataTable dt = null;
            if (_emgDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _emergencyResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_emergencyResult.CollunmNameList[i], typeof(string));
                }
                foreach (KeyValuePair<long, List<EmgAlarmInfo>> pair in _emgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (EmgAlarmInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            if (!info.RadioID.Equals("-1"))
                            {
                                dr[1] = info.RadioAlias + "(" + info.RadioID + ")";
                            }
                            else
                            {
                                dr[1] = info.RadioAlias.Trim().Equals(string.Empty) ? info.RadioID : info.RadioAlias;
                            }
                            dr[2] = GetValidDataTime(info.AlarmDatetime);
                            // The names of the person who locked the alarm and the person who
                            // handled it are shown as received.
                            dr[3] = info.Locker;
                            // A zero date or a null lock time is shown blank. Other values that do
                            // not parse also come out blank through GetValidDataTime.
                            if ("0000-00-00 00:00:00".Equals(info.LockDatetime) || info.LockDatetime == null)
                            {
                                dr[4] = "";
                            }
                            else
                            {
                                dr[4] = GetValidDataTime(info.LockDatetime);
                            }
                            dr[5] = info.UnLocker;
                            if ("0000-00-00 00:00:00".Equals(info.UnAlarmDatetime) || info.UnAlarmDatetime == null)
                            {
                                dr[6] = "";
                            }
                            else
                            {
                                dr[6] = GetValidDataTime(info.UnAlarmDatetime);
                            }
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 限速报警记录转换为表格
        /// </summary>
        private DataTable SetOverSpeedDataToDataTable()
        {
            // Builds the over-speed table from _overSpeedDataList, which OverSpeedAlarmResponse
            // fills, plus the hidden raw status column at index 7.
            DataTable dt = null;
            if (_overSpeedDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _overSpeedResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_overSpeedResult.CollunmNameList[i], typeof(string));
                }
                dt.Columns.Add(OnlyUsedAsKey, typeof(string));
                foreach (KeyValuePair<long, List<OverSpeedAlarmInfo>> pair in _overSpeedDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (OverSpeedAlarmInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // Only the alias is shown, without the ID.
                            dr[1] = info.RadioAlias;
                            // Only the exact text "Alarm" counts as the active state. Anything
                            // else, empty included, shows as cleared.
                            if (info.AlarmStatus == "Alarm")
                            {
                                // The status text is localized here, not in
                                // CREPORTDeviceOverSpeedList. Column 7 keeps the raw value so the
                                // text can be rebuilt in another language.
                                dr[2] = GetLanguageName("ReportingPlugin", "txtOverSpeedAlarm");
                            }
                            else
                            {
                                dr[2] = GetLanguageName("ReportingPlugin", "txtOverSpeedUnAlarm");
                            }
                            dr[3] = GetValidDataTime(info.AlarmTime);
                            // The clear time is shown only for a non-empty status other than
                            // "Alarm".
                            if (!string.IsNullOrEmpty(info.AlarmStatus) && info.AlarmStatus != "Alarm")
                            {
                                dr[4] = GetValidDataTime(info.UnAlarmTime);
                            }
                            else
                            {
                                dr[4] = string.Empty;
                            }
                            // An unparsable speed stays 0 and shows as "0.00". Both speeds are
                            // scaled by ReducedSpeedUnit. Example: "50" with factor 1 gives
                            // "50.00".
                            double alarmSpeed = 0;
                            double.TryParse(info.AlarmSpeed, out alarmSpeed);
                            alarmSpeed *= AppConfig.GetInstance.ReducedSpeedUnit;
                            double maxSpeed = 0;
                            double.TryParse(info.CfgMaxSpeed, out maxSpeed);
                            maxSpeed *= AppConfig.GetInstance.ReducedSpeedUnit;
                            dr[5] = alarmSpeed.ToString("f2");
                            dr[6] = maxSpeed.ToString("f2");
                            // Raw status copied into the hidden key column.
                            // changedgvMsgReportContent reads it after a language change.
                            dr[7] = info.AlarmStatus;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Pads the over-speed table, then binds or exports it through CreateTempTableEnd. No cell
        /// text is rewritten here, because the builder has already localized the status.
        /// </summary>
        private void CREPORTDeviceOverSpeedList(DataTable dtOverSpeedList)
        {
            if (dtOverSpeedList != null && dtOverSpeedList.Rows.Count > 0)
            {
                CreatTempTable(dtOverSpeedList, _overSpeedResult);
                _dtTemp = dtOverSpeedList;
                CreateTempTableEnd(dtOverSpeedList, _overSpeedResult);
                // In export mode the grid is not bound, so its columns are left alone.
                if (!_isExport)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // Column 7 holds the raw alarm status and is kept only to rebuild the
                        // status text after a language change, so it is hidden.
                        dgvMsgReport.Columns[7].Visible = false;
                    }));
                }
            }
        }

        /// <summary>
        /// 全部日志转换为表格
        /// </summary>
        private DataTable SetAllDataToDataTable()
        {
            // Builds the all-log table from _msgDataList, one row per record, with getLogContent
            // supplying the module name and content columns.
            DataTable dt = null;
            if (_msgDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _allResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_allResult.CollunmNameList[i], typeof(string));
                }
                foreach (KeyValuePair<long, List<TextMsgInfo>> pair in _msgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (TextMsgInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            // getLogContent writes _logName and _logMsgcontent. They are read
                            // below for this row before the next record overwrites them.
                            getLogContent(info.ModuleType, info.MessageType, info);
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            dr[1] = _logName;
                            dr[2] = GetValidDataTime(info.Datetime);
                            dr[3] = _logMsgcontent;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 遥测记录转换为表格
        /// </summary>
        private DataTable SetTelemetryDataToDataTable()
        {
            // Builds the telemetry table from _msgDataList, one row per record returned by the
            // telemetry query.
            DataTable dt = null;
            if (_msgDataList != null)
            {
                dt = new DataTable();
                for (int i = 0; i < _telemetryResult.CollunmNameList.Count; i++)
                {
                    dt.Columns.Add(_telemetryResult.CollunmNameList[i], typeof(string));
                }
                foreach (KeyValuePair<long, List<TextMsgInfo>> pair in _msgDataList)
                {
                    if (pair.Value != null)
                    {
                        foreach (TextMsgInfo info in pair.Value)
                        {
                            DataRow dr = dt.NewRow();
                            getLogContent(info.ModuleType, info.MessageType, info);
                            if (!_isExport)
                            {
                                dr[0] = ((_pageCurrent - 1) * _countOfPage + dt.Rows.Count + 1).ToString();
                            }
                            else
                            {
                                dr[0] = (dt.Rows.Count + 1).ToString();
                            }
                            // The sender is shown as alias with the ID in brackets, with no "-1"
                            // case.
                            dr[1] = info.SenderAlias + "(" + info.SenderID.ToString() + ")";
                            dr[2] = GetValidDataTime(info.Datetime);
                            // GPS fix time, formatted like the report time and blank if it does
                            // not parse.
                            dr[3] = GetValidDataTime(info.GpsTime);
                            // Zero or out-of-range coordinates come back as 0 and are shown blank.
                            dr[4] = GetLongitudeName(GetValidLongitude(info.Longitude));
                            dr[5] = GetLatitudeName(GetValidLatitude(info.Latitude));
                            // Speed after the 1.852 and ReducedSpeedUnit scaling in GetSpeed,
                            // blank when the value is missing.
                            dr[6] = GetSpeed(info.Speed);
                            // Text and TelemetryText fill the status and message columns as
                            // received.
                            dr[7] = info.Text;
                            dr[8] = info.TelemetryText;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Pads the message table, replaces the type code of each real row with localized private
        /// or group text, then binds or exports the table through CreateTempTableEnd.
        /// </summary>
        private void CREPORTMsgList(DataTable dtTMList)
        {
            if (dtTMList != null && dtTMList.Rows.Count > 0)
            {
                // Padding is added first; the loop below recognizes padding by its empty serial
                // and leaves it blank.
                CreatTempTable(dtTMList, _messageResult);
                foreach (DataRow row in dtTMList.Rows)
                {
                    // Padding rows have an empty serial and are skipped.
                    if (!row[0].Equals(string.Empty) && row[5] != null)
                    {
                        // Message types 750, 752 and 754 show as private; every other code shows
                        // as group.
                        if (row[5].ToString().Equals("750") || row[5].ToString().Equals("752") || row[5].ToString().Equals("754"))
                        {
                            row[5] = GetLanguageName("ReportingPlugin", "tmTypePrivate");
                        }
                        else
                        {
                            row[5] = GetLanguageName("ReportingPlugin", "tmTypeGroup");
                        }
                    }
                }
                CreateTempTableEnd(dtTMList, _messageResult);
            }
        }

        /// <summary>
        /// Pads the call table, localizes the call type of each real row and binds or exports the
        /// table. In view mode it also hides the recording path column.
        /// </summary>
        private void CREPORTCall2List(DataTable dtCallList)
        {
            if (dtCallList != null && dtCallList.Rows.Count > 0)
            {
                CreatTempTable(dtCallList, _callResult);
                foreach (DataRow row in dtCallList.Rows)
                {
                    if (!row[0].Equals(string.Empty) && row[3] != null)
                    {
                        // Codes other than 800 to 804 keep their raw value.
                        if (row[3].ToString().Equals("801"))
                        {
                            // The texts written in this chain are the ones ucVoicePlay1_playclick
                            // compares against when it maps the selected row back to a code, so
                            // both places have to use the same resource keys.
                            row[3] = GetLanguageName("ReportingPlugin", "callTypeGroup");
                        }
                        else if (row[3].ToString().Equals("802"))
                        {
                            row[3] = GetLanguageName("ReportingPlugin", "callTypeAll");
                        }
                        else if (row[3].ToString().Equals("800"))
                        {
                            row[3] = GetLanguageName("ReportingPlugin", "callTypePrivate");
                        }
                        else if (row[3].ToString().Equals("803"))
                        {
                            // Type 803 is split by the receiver text: "ALL" reads as a dispatcher
                            // call to all, anything else as a private dispatcher call.
                            if (row[2].ToString().Equals("ALL"))
                            {
                                row[3] = GetLanguageName("ReportingPlugin", "callTypeDispatcherCallAll");
                            }
                            else
                            {
                                row[3] = GetLanguageName("ReportingPlugin", "callTypeDispatcherCallPrivate");
                            }
                        }
                        else if (row[3].ToString().Equals("804"))
                        {
                            row[3] = GetLanguageName("ReportingPlugin", "callTypeSipCall");
                        }
                    }
                }
                CreateTempTableEnd(dtCallList, _callResult);
                if (!_isExport)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // Column 6 holds the recording path that playback reads. It stays in the
                        // table but is hidden.
                        dgvMsgReport.Columns[6].Visible = false;
                    }));
                }
            }
        }

        /// <summary>
        /// Pads the status table, localizes the status of each real row and binds or exports the
        /// table. In view mode the raw status column is hidden.
        /// </summary>
        private void CREPORTDeviceRRSList(DataTable dtRRSList)
        {
            if (dtRRSList != null && dtRRSList.Rows.Count > 0)
            {
                CreatTempTable(dtRRSList, _rrsResult);
                foreach (DataRow row in dtRRSList.Rows)
                {
                    if (!row[0].Equals(string.Empty) && row[3] != null)
                    {
                        // Status "0" shows as offline; any other value, empty included, shows as
                        // online.
                        if (row[3].ToString().Equals("0"))
                        {
                            row[3] = GetLanguageName("ReportingPlugin", "strOffline");
                        }
                        else
                        {
                            row[3] = GetLanguageName("ReportingPlugin", "strOnline");
                        }
                    }
                }
                CreateTempTableEnd(dtRRSList, _rrsResult);
                if (!_isExport)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // Column 4 repeats the raw status value for changedgvMsgReportContent and
                        // is hidden.
                        dgvMsgReport.Columns[4].Visible = false;
                    }));
                }
            }
        }

        /// <summary>
        /// 不满一页时补充空行
        /// </summary>
        private void CreatTempTable(DataTable dtList, QueryResult qr)
        {
            if (dtList != null && dtList.Rows.Count > 0)
            {
                // Padding happens only in view mode, so a short page still fills the grid and
                // exports contain only real rows. Padded rows have an empty serial in column 0,
                // which is how the rest of the control tells them apart from data. Example: 20
                // rows per page and 5 results add 15 empty rows.
                if (dtList.Rows.Count < _countOfPage && !_isExport)
                {
                    int emptyCount = _countOfPage - dtList.Rows.Count;
                    for (int i = 0; i < emptyCount; i++)
                    {
                        DataRow dr = dtList.NewRow();
                        // Only the named columns are set. An extra hidden key column stays DBNull
                        // in padding rows.
                        for (int j = 0; j < qr.CollumnCount; j++)
                        {
                            dr[j] = string.Empty;
                        }
                        dtList.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Used for the reports whose built table needs no further localization: it pads the table,
        /// then binds or exports it. A null or empty table does nothing, so nothing is bound and
        /// nothing is released here.
        /// </summary>
        private void CREPORTCommon(DataTable dtList, QueryResult qr)
        {
            if (dtList != null && dtList.Rows.Count > 0)
            {
                CreatTempTable(dtList, qr);
                CreateTempTableEnd(dtList, qr);
            }
        }

        /// <summary>
        /// Last step of every non-empty result. In view mode it binds the table, caches it in qr,
        /// sizes the columns and releases the query on the UI thread, then marks the query
        /// finished. In export mode it hands the table to beginExport instead.
        /// </summary>
        private void CreateTempTableEnd(DataTable dtList, QueryResult qr)
        {
            // _dtTemp keeps the last built table, and beginExport writes it out in export mode.
            _dtTemp = dtList;
            if (!_isExport)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    // Columns are cleared before rebinding, so the new report's columns replace
                    // the old ones instead of being merged.
                    dgvMsgReport.Columns.Clear();
                    // The DefaultView is bound, so the DataTable cached in qr is the one behind
                    // the grid, and changes to its rows, such as re-localization, appear in the
                    // grid.
                    dgvMsgReport.DataSource = dtList.DefaultView;
                    // Keeping the table in this report's QueryResult lets initGridCol restore it
                    // when the user switches back to this report type.
                    qr.QueryResultData = dtList;
                    // This copies the page count, current page and record-count label into the
                    // cache, so the label must already hold the final count.
                    SetQueryResult(qr);
                    // The widths are set after binding, because the grid creates its columns only
                    // once DataSource is assigned.
                    dgvMsgReport.Columns[0].Width = FIRSTCOLUMNWIDTH;
                    // The serial column is fixed at 65 px and the remaining columns share what is
                    // left. Example: a grid 785 px wide with 6 columns gives (785 - 65) / 5 = 144
                    // px each.
                    int columnListWidth = ((dgvMsgReport.Width - FIRSTCOLUMNWIDTH) / (qr.CollumnCount - 1));
                    for (int i = 1; i < qr.CollumnCount; i++)
                    {
                        dgvMsgReport.Columns[i].Width = columnListWidth;
                    }
                    for (int i = 0; i < dgvMsgReport.Columns.Count; i++)
                    {
                        // Sorting is turned off so padding rows and the serial column keep their
                        // order.
                        dgvMsgReport.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    // ReleaseQuery runs after the binding, so it finds a serial in row 0 and
                    // enables Export.
                    ReleaseQuery();
                }));
                // Set after Invoke returns, so _queryWork stays true until the grid has been
                // filled.
                _queryWork = false;
                if (_thread != null)
                {
                    _thread.Abort();
                }
            }
            else
            {
                // In export mode the grid is left untouched and the table goes straight to the
                // file export.
                beginExport();
            }
        }
        #endregion

        #region 查询响应
        /// <summary>
        /// Answer to a log count query, for viewing or for exporting. It checks the GUID and the
        /// status prefix, then sends the first data request, reports zero records or runs the
        /// failure path.
        /// </summary>
        public void LogRecordCountQueryResponse(string guid, string result, int count)
        {
            try
            {
                // A different GUID belongs to an earlier or cancelled request and is ignored. An
                // empty result is ignored too, and the timeout then ends the query. Inside this
                // method count is the parameter, not the chunk counter field.
                if (guid.Equals(_guid))
                {
                    if (result.Length > 0)
                    {
                        // The first two characters of result are the status, and "00" means the
                        // count query succeeded. A one-character result throws here and ends in
                        // ReportCatch.
                        string resultCode = result.Substring(0, 2);
                        if (resultCode.Equals("00"))
                        {
                            if (count > 0)
                            {
                                _guid = GlobalCommandName.GUID;
                                if (!_isExport)
                                {
                                    // Only in view mode; an export leaves the player as it is.
                                    ucVoicePlay1.ResetStatus();
                                }
                                // ReportHasData issues a fresh GUID and sets the paging state. The
                                // data query below must carry that GUID so its chunks pass the
                                // check in the data response.
                                int pageSize = ReportHasData(count);
                                // The data query asks for page 1 using the size ReportHasData
                                // returned. When viewing, this is one screen page. When exporting,
                                // it is NumMaxCountPerPage, so everything comes back under one
                                // request.
                                reportingPluginBusiness.LogRecordQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", pageSize, 1, _guid, _KeyWord);
                            }
                            else
                            {
                                // No records: the pager is cleared, and the success branch of
                                // OnQueryTimeOut rebuilds an empty grid.
                                ReportZero();
                            }
                        }
                        else
                        {
                            // Any status other than "00" counts as a failed count query.
                            ReportError();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LogRecordCountQueryResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// Receives one chunk of log records. Chunks for the active GUID are stored until the
        /// expected count has arrived; then the table for the current log report type is built and
        /// bound or exported, and the counter and store are reset.
        /// </summary>
        public void LogRecordQueryResponse(string guid, ReceiveTMDataList dataList, bool isLast)
        {
            try
            {
                // The lock serializes chunk handlers, so count and the data lists are never
                // updated by two responses at once.
                lock (_lock)
                {
                    // Responses for an earlier page, query or export carry an older GUID and are
                    // dropped here.
                    if (guid.Equals(_guid))
                    {
                        // Each chunk restarts the one-shot timeout. A long result therefore fails
                        // only when the gap between two chunks exceeds the timeout, not when the
                        // total time does.
                        StartTimer();
                        if (dataList != null && dataList.reportQueryStruct.Count > 0)
                        {
                            // With nothing expected, the chunk is dropped without being counted or
                            // stored.
                            if (_currentCount > 0)
                            {
                                count += dataList.reportQueryStruct.Count;
                                // Chunks are stored under a rising key so the SortedDictionary
                                // returns them in arrival order when the table is built. The key
                                // is reset only by ReleaseQuery, so keys never repeat within a
                                // request.
                                _msgDataList.Add(_listKey++, dataList.reportQueryStruct);
                                // A page is complete only when the chunks received for this
                                // request add up to the expected count. In view mode the running
                                // total must also stay within one page. In export mode the whole
                                // result arrives under one request, so only the expected total
                                // matters. Example: 45 records at 20 per page; the request for
                                // page 3 completes once 5 rows have arrived.
                                if (count >= _currentCount && (count <= _countOfPage || _isExport))
                                {
                                    // Clearing _guid makes any late chunk for this request fail
                                    // the check above, so it is ignored.
                                    _guid = string.Empty;
                                    if (!_isExport)
                                    {
                                        // The label is finished before the table is bound, because
                                        // CreateTempTableEnd copies the label text into the
                                        // report's cache.
                                        SetlblRecordCount();
                                    }
                                    // The timeout is stopped before the table is built, so it
                                    // cannot run the failure path while the grid is being filled.
                                    _timeOut.Dispose();
                                    // Only the five log-based types are built here. For any other
                                    // queryType no table is built, but the counter and the list
                                    // are still reset below.
                                    if (queryType.Equals(QueryEnum.Call.ToString()))
                                    {
                                        DataTable dtCall = SetLogCallDataToDataTable();
                                        // The call table is also kept in _callDt.
                                        _callDt = dtCall;
                                        CREPORTCall2List(dtCall);
                                    }
                                    else if (queryType.Equals(QueryEnum.Message.ToString()))
                                    {
                                        DataTable dtMessage = SetTMDataToDataTable();
                                        CREPORTMsgList(dtMessage);
                                    }
                                    else if (queryType.Equals(QueryEnum.RRS.ToString()))
                                    {
                                        DataTable dtRRS = SetRRSDataToDataTable();
                                        CREPORTDeviceRRSList(dtRRS);
                                    }
                                    else if (queryType.Equals(QueryEnum.All.ToString()))
                                    {
                                        DataTable dtAll = SetAllDataToDataTable();
                                        CREPORTCommon(dtAll, _allResult);
                                    }
                                    else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                                    {
                                        DataTable dtTelemetry = SetTelemetryDataToDataTable();
                                        CREPORTCommon(dtTelemetry, _telemetryResult);
                                    }
                                    if (!_isExport)
                                    {
                                        // Shown after the grid is bound. showTipsForm also closes
                                        // the in-progress window.
                                        showTipsForm(0, GetLanguageName("ReportingPlugin", "txtQuerySuccess"));
                                        // initSearchBtn re-enables the controls, then disables
                                        // those that _pageNum and _pageCurrent rule out.
                                        initSearchBtn();
                                    }
                                    // Both are reset after the table is built, so the next request
                                    // starts counting from zero.
                                    count = 0;
                                    _msgDataList.Clear();
                                }
                            }
                        }
                        else
                        {
                            // A response with no rows for a request that is still accepted is
                            // handled as a failure.
                            ReportCatch();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LogRecordQueryResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// Answer to a geofence count query. It makes the same checks as the log count handler, but
        /// sends GeofencingAlarmQuery with the stored alarm type and does not reset the player.
        /// </summary>
        public void GeofencingAlarmCountQueryResponse(string guid, string result, int count)
        {
            try
            {
                if (guid.Equals(_guid))
                {
                    if (result.Length > 0)
                    {
                        string resultCode = result.Substring(0, 2);
                        if (resultCode.Equals("00"))
                        {
                            if (count > 0)
                            {
                                int pageSize = ReportHasData(count);
                                // Page 1 is requested with the size and the GUID that
                                // ReportHasData has just set.
                                reportingPluginBusiness.GeofencingAlarmQuery(_geoAlarmType, _senderID, _startTime, _endTime, pageSize, 1, _guid);
                            }
                            else
                            {
                                ReportZero();
                            }
                        }
                        else
                        {
                            ReportError();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GeofencingAlarmCountQueryResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// Chunk handler for geofence alarms. It follows the same GUID, timer and counting rules as
        /// the log handler, with the build step in ReportResponse.
        /// </summary>
        public void GeofencingAlarmQueryResponse(string guid, ReceiveAlarmDataList dataList, bool isLast)
        {
            try
            {
                lock (_lock)
                {
                    if (guid.Equals(_guid))
                    {
                        StartTimer();
                        if (dataList != null && dataList.reportQueryStruct.Count > 0)
                        {
                            if (_currentCount > 0)
                            {
                                count += dataList.reportQueryStruct.Count;
                                _alarmDataList.Add(_listKey++, dataList.reportQueryStruct);
                                if (count >= _currentCount && (count <= _countOfPage || _isExport))
                                {
                                    // ReportResponse clears _guid, stops the timer, builds the
                                    // table, binds or exports it and resets the counter; the list
                                    // is cleared afterwards, still under the lock.
                                    ReportResponse();
                                    _alarmDataList.Clear();
                                }
                            }
                        }
                        else
                        {
                            ReportCatch();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GeofencingAlarmQueryResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// Answer to an emergency count query. It also copies the data-query GUID into
        /// AppConfig.TempGUID before sending the data request.
        /// </summary>
        public void EmergencyAlarmCountQueryResponse(string guid, string result, int count)
        {
            try
            {
                if (guid.Equals(_guid))
                {
                    if (result.Length > 0)
                    {
                        string resultCode = result.Substring(0, 2);
                        if (resultCode.Equals("00"))
                        {
                            if (count > 0)
                            {
                                int pageSize = ReportHasData(count);
                                // Set after ReportHasData, so TempGUID holds the new data GUID and
                                // not the count GUID.
                                ClientConfig.AppConfig.GetInstance.TempGUID = _guid;
                                // Emergency data requests carry whatever _modeType holds now,
                                // besides the sender and time range.
                                reportingPluginBusiness.EmergencyAlarmQuery(_senderID, _modeType, _startTime, _endTime, pageSize, 1, _guid);
                            }
                            else
                            {
                                ReportZero();
                            }
                        }
                        else
                        {
                            ReportError();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "EmergencyAlarmCountQueryResponse", 0, ex.StackTrace + ex.Message);
                ReportCatch();
            }
        }

        /// <summary>
        /// Chunk handler for emergency alarms, where each chunk is a plain list; counting and
        /// completion work as in the geofence handler.
        /// </summary>
        public void EmergencyAlarmList(string guid, List<EmgAlarmInfo> dataList, bool isLast)
        {
            try
            {
                lock (_lock)
                {
                    if (guid.Equals(_guid))
                    {
                        StartTimer();
                        if (dataList != null && dataList.Count > 0)
                        {
                            if (_currentCount > 0)
                            {
                                count += dataList.Count;
                                _emgDataList.Add(_listKey++, dataList);
                                if (count >= _currentCount && (count <= _countOfPage || _isExport))
                                {
                                    ReportResponse();
                                    _emgDataList.Clear();
                                }
                            }
                        }
                        else
                        {
                            ReportCatch();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "EmergencyAlarmList", 0, ex.StackTrace + ex.Message);
                ReportCatch();
            }
        }

        /// <summary>
        /// Answer to an over-speed count query; the data request repeats the stored status filter.
        /// </summary>
        public void OverSpeedAlarmCountQueryResponse(string guid, string result, int count)
        {
            try
            {
                if (guid.Equals(_guid))
                {
                    if (result.Length > 0)
                    {
                        string resultCode = result.Substring(0, 2);
                        if (resultCode.Equals("00"))
                        {
                            if (count > 0)
                            {
                                int pageSize = ReportHasData(count);
                                // The stored status filter and the sender go with page 1, so the
                                // data request matches the count it answers.
                                reportingPluginBusiness.OverSpeedAlarmPageQuery(_alarmStatus, _senderID, _startTime, _endTime, pageSize, 1, _guid);
                            }
                            else
                            {
                                ReportZero();
                            }
                        }
                        else
                        {
                            ReportError();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OverSpeedAlarmCountQueryResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// Chunk handler for over-speed alarms; counting and completion work as in the geofence
        /// handler.
        /// </summary>
        public void OverSpeedAlarmResponse(string guid, List<OverSpeedAlarmInfo> dataList, bool isLast)
        {
            try
            {
                lock (_lock)
                {
                    if (guid.Equals(_guid))
                    {
                        StartTimer();
                        if (dataList != null && dataList.Count > 0)
                        {
                            if (_currentCount > 0)
                            {
                                count += dataList.Count;
                                _overSpeedDataList.Add(_listKey++, dataList);
                                if (count >= _currentCount && (count <= _countOfPage || _isExport))
                                {
                                    ReportResponse();
                                    _overSpeedDataList.Clear();
                                }
                            }
                        }
                        else
                        {
                            ReportCatch();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OverSpeedAlarmResponse", 0, ex.Message + ex.StackTrace);
                ReportCatch();
            }
        }

        /// <summary>
        /// The chunk handlers call this in view mode once a page is complete, before the table is
        /// built.
        /// </summary>
        private void SetlblRecordCount()
        {
            // Only the last page can change the displayed total.
            if (_pageNum == _pageCurrent)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    // On the last page the total is corrected by the difference between rows
                    // received and rows expected. Example: _count 45, last page expecting 5, 7
                    // rows arrive: the label shows 47.
                    int recordCount = _count + (count - _currentCount);
                    lblRecordCount.Text = recordCount.ToString();
                }));
            }
        }

        /// <summary>
        /// 根据记录总数计算分页
        /// </summary>
        private int ReportBegin(int count)
        {
            // This sets the total, the page count and the rows expected for page 1 from the
            // count-query total, and moves the pager to page 1. Example: 45 records at 20 rows per
            // page gives 45 / 20 = 2, plus one for the remainder 5, so 3 pages with 20 rows
            // expected now.
            _count = count;
            // Inside this method count is the parameter. Example: exactly 20 records at 20 per
            // page skip this branch and take the next one, which gives one page that expects 20
            // rows.
            if (count > _countOfPage)
            {
                _pageNum = count / _countOfPage;
                if (count % _countOfPage > 0)
                {
                    _pageNum++;
                }
                // Every page but the last expects a full page; LoadData later lowers the expected
                // count when the last page is requested.
                _currentCount = _countOfPage;
            }
            else if (count > 0 && count <= _countOfPage)
            {
                _pageNum = 1;
                // A total that fits on one page expects exactly that many rows. A total of 0
                // leaves the previous values, but callers only come here with a positive count.
                _currentCount = count;
            }
            // Called from a network callback, so the labels are set through Invoke.
            this.Invoke(new Action(delegate
            {
                lblPageCount.Text = "/" + _pageNum.ToString();
                txtCurrentPage.Text = "1";
                lblRecordCount.Text = count.ToString();
                // lblRecordCount sizes itself to its text, so its right edge is put 30 px left of
                // btnFirst each time the text changes.
                lblRecordCount.Location = new System.Drawing.Point(btnFirst.Location.X - lblRecordCount.Width - 30, lblPageCount.Location.Y);
                // _pageCurrent is set inside the same Invoke as the text box, so both show page 1
                // once the call returns.
                _pageCurrent = 1;
            }));
            // This always returns the screen page size, which is used for the data query.
            return _countOfPage;
        }

        /// <summary>
        /// Handles a count answer whose status is not "00".
        /// </summary>
        private void ReportError()
        {
            // In view mode the failure path runs at once. In export mode only the query state is
            // released and the export thread stopped, without a tip.
            if (!_isExport)
            {
                _timeOut.Dispose();
                // A null state selects the failure branch of OnQueryTimeOut, which shows a failure
                // tip unless the query was cancelled.
                OnQueryTimeOut(null);
            }
            else
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    ReleaseQuery();
                    if (_exportThread != null)
                    {
                        _exportThread.Abort();
                    }
                }));
            }
        }

        /// <summary>
        /// It calls Dispose on _timeOut without a null check, so a timer has to exist already;
        /// ReportQueryCondition creates one for each new query.
        /// </summary>
        private void ReportCatch()
        {
            // Shared failure path for exceptions and empty chunks.
            _timeOut.Dispose();
            OnQueryTimeOut(null);
        }

        /// <summary>
        /// Turns a positive count answer into the first data request: it issues the data GUID and
        /// returns the page size, taken from ReportBegin when viewing or from ReportExport when
        /// exporting.
        /// </summary>
        private int ReportHasData(int count)
        {
            // The data query gets a new GUID, so the count-query GUID is no longer accepted.
            _guid = GlobalCommandName.GUID;
            int pageSize = 0;
            if (!_isExport)
            {
                pageSize = ReportBegin(count);
            }
            else
            {
                // A return of 0 means ReportExport has abandoned the export.
                pageSize = ReportExport(count);
            }
            return pageSize;
        }

        private void ReportZero()
        {
            // An empty result clears the pager and passes true, so OnQueryTimeOut takes its
            // success branch. That branch shows the success tip and drops the cached table for
            // this report type.
            this.Invoke(new Action(delegate
            {
                _pageNum = 0;
                // Recomputed from the grid height when OnQueryTimeOut rebuilds the grid through
                // initGridCol.
                _countOfPage = 0;
                lblPageCount.Text = "/0";
                lblRecordCount.Text = string.Empty;
                txtCurrentPage.Text = "";
            }));
            _timeOut.Dispose();
            OnQueryTimeOut(true);
        }

        /// <summary>
        /// Prepares the single data request of an export from the count total.
        /// </summary>
        private int ReportExport(int count)
        {
            // Export takes everything in one request, capped by NumMaxCountPerPage from config,
            // and the expected count is the full total.
            _maxCountOfPage = ClientConfig.AppConfig.GetInstance.NumMaxCountPerPage;
            _currentCount = count;
            // Above the cap the export is abandoned with a tip, and 0 is returned as the page
            // size.
            if (count > _maxCountOfPage)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    // The release runs on the UI thread before the tip is shown.
                    ReleaseQuery();
                    if (_exportThread != null)
                    {
                        _exportThread.Abort();
                    }
                }));
                showTipsForm(2, GetLanguageName("ReportingPlugin", "outMaxExportNum"));
                return 0;
            }
            // The cap, not the total, is returned as the page size, so one page covers every row.
            // Example: a cap of 100000 and 2500 records request page 1 with size 100000 and expect
            // 2500 rows.
            return _maxCountOfPage;
        }

        /// <summary>
        /// Replaces the timeout timer. Each accepted chunk calls this.
        /// </summary>
        private void StartTimer()
        {
            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            // One-shot timer: it fires OnQueryTimeOut once after _maxtimeOutSec milliseconds and
            // never again unless restarted here.
            _timeOut = new System.Threading.Timer(_timerDelegate, null, _maxtimeOutSec, Timeout.Infinite);
        }

        /// <summary>
        /// Completion step for the three alarm reports. Their chunk handlers call it under _lock
        /// once the expected count has arrived.
        /// </summary>
        private void ReportResponse()
        {
            // Cleared first so later chunks for this request are ignored.
            _guid = string.Empty;
            if (!_isExport)
            {
                SetlblRecordCount();
            }
            _timeOut.Dispose();
            // queryType holds the enum name, so Enum.Parse turns it back into QueryEnum. Only the
            // alarm report types are handled here; the log-based types go through
            // LogRecordQueryResponse.
            QueryEnum queryEnum = (QueryEnum)Enum.Parse(typeof(QueryEnum), queryType);
            DataTable dt = null;
            // Other enum values match no case and build nothing, while the success tip below still
            // appears in view mode.
            switch (queryEnum)
            {
                case QueryEnum.Emegency:
                    dt = SetEmgDataToDataTable();
                    CREPORTCommon(dt, _emergencyResult);
                    break;
                case QueryEnum.OverSpeed:
                    dt = SetOverSpeedDataToDataTable();
                    CREPORTDeviceOverSpeedList(dt);
                    break;
                case QueryEnum.RegionAlarm:
                    dt = SetAlarmDataToDataTable();
                    CREPORTCommon(dt, _regionAlarmResult);
                    break;
            }
            if (!_isExport)
            {
                showTipsForm(0, GetLanguageName("ReportingPlugin", "txtQuerySuccess"));
                initSearchBtn();
            }
            // Only the counter is reset here; each caller clears its own chunk list afterwards.
            count = 0;
        }
        #endregion

        #region 查询结果缓存
        /// <summary>
        /// Zeroes the pager values in a report's cache when a new query for that report starts. The
        /// cached table stays until a result replaces it.
        /// </summary>
        private void ResetQueryResult(QueryResult qr)
        {
            if (qr != null)
            {
                qr.PageCount = 0;
                qr.PageNum = 0;
                qr.RecordCount = 0;
            }
        }

        /// <summary>
        /// Writes a cache's pager values back into the labels and the page box.
        /// </summary>
        private void SetQueryResultLable(QueryResult qr)
        {
            lblPageCount.Text = "/ " + qr.PageCount.ToString();
            txtCurrentPage.Text = qr.PageNum.ToString();
            lblRecordCount.Text = qr.RecordCount.ToString();
        }

        /// <summary>
        /// Copies the current pager state into a report's cache. CreateTempTableEnd calls it for
        /// every bound result.
        /// </summary>
        private void SetQueryResult(QueryResult qr)
        {
            qr.PageCount = _pageNum;
            qr.PageNum = _pageCurrent;
            // The total is read back from the label. An empty label counts as 0, and non-numeric
            // text throws.
            qr.RecordCount = lblRecordCount.Text.Equals(string.Empty) ? 0 : int.Parse(lblRecordCount.Text);
        }

        private void SetQueryResultLocal(QueryResult qr)
        {
            // Restores the pager fields from a report's cache when the user switches back to it.
            _pageNum = qr.PageCount;
            _pageCurrent = qr.PageNum;
            _count = qr.RecordCount;
        }

        /// <summary>
        /// Restores a cached report: labels from the cache, controls re-enabled, and the cached
        /// table returned for binding.
        /// </summary>
        private DataTable InitStart(QueryResult qr)
        {
            DataTable dt = qr.QueryResultData;
            SetQueryResultLable(qr);
            initSearchBtn();
            return dt;
        }

        /// <summary>
        /// Binds either the cached table or a blank page for a report and sizes its columns the
        /// same way CreateTempTableEnd does.
        /// </summary>
        private void InitCommonColumn(QueryResult qr)
        {
            DataTable dt = new DataTable();
            // Shows the cached table if this report was queried before; otherwise a page of empty
            // rows.
            if (qr.QueryResultData != null)
            {
                dt = InitStart(qr);
            }
            else
            {
                // 添加列
                for (int i = 0; i < qr.CollumnCount; i++)
                {
                    dt.Columns.Add(qr.CollunmNameList[i], typeof(string));
                }
                // 添加行
                for (int i = 0; i < _countOfPage; i++)
                {
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < qr.CollumnCount; j++)
                    {
                        dr[j] = string.Empty;
                    }
                    dt.Rows.Add(dr);
                }
            }
            // The DataTable itself is bound here, while CreateTempTableEnd binds its DefaultView.
            dgvMsgReport.DataSource = dt;
            dgvMsgReport.Columns[0].Width = FIRSTCOLUMNWIDTH;

            // Example: a grid 785 px wide with 4 columns gives (785 - 65) / 3 = 240 px for each
            // column after the serial.
            int columnListWidth = ((dgvMsgReport.Width - FIRSTCOLUMNWIDTH) / (qr.CollumnCount - 1));

            for (int i = 1; i < qr.CollumnCount; i++)
            {
                dgvMsgReport.Columns[i].Width = columnListWidth;
            }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// Returns true when serverIP exactly matches the text form of one of this host's IPv4
        /// addresses; IPv6 addresses are skipped.
        /// </summary>
        public bool IsEqualWithServerIPByIPV4(string serverIP)
        {
            try
            {
                // The server address is compared only with this host's IPv4 addresses. A DNS
                // failure counts as not equal.
                string hostName = Dns.GetHostName();
                IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
                for (int i = 0; i < hostEntry.AddressList.Length; i++)
                {
                    // The test is plain string equality, so another spelling of the same address,
                    // such as one with leading zeros, does not match.
                    if (hostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork && serverIP.Equals(hostEntry.AddressList[i].ToString()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.GetLocalIP", 0, ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 客户端与服务器是否在同一台机器上
        /// </summary>
        private bool ServerClientOnSameCompute
        {
            // Evaluated on each access. The play handler reads it only for .wav names, and then
            // the host lookup runs unless the configured server IP is exactly the loopback text.
            get
            {
                // Loopback, or one of the host's own IPv4 addresses, means the recording may be
                // read directly from disk.
                return ClientConfig.AppConfig.GetInstance.ServerIP.Equals("127.0.0.1") || IsEqualWithServerIPByIPV4(ClientConfig.AppConfig.GetInstance.ServerIP);
            }
        }

        private string GetSpeed(string speed)
        {
            try
            {
                if (string.IsNullOrEmpty(speed))
                {
                    return string.Empty;
                }
                double speedValue = AppConfig.GetInstance.StringToDouble(speed);
                // Raw speed times 1.852 times ReducedSpeedUnit, to two decimals. Example: "10"
                // with factor 1 gives "18.52". Empty input or a conversion failure yields an empty
                // string.
                speedValue = speedValue * 1.852 * AppConfig.GetInstance.ReducedSpeedUnit;
                return string.Format("{0}", speedValue.ToString("f2"));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private string GetValidDataTime(string strDateTime)
        {
            DateTime dateTime = DateTime.MinValue;
            // Unparsable or empty text leaves MinValue and shows as blank. Output uses the
            // configured TimeFormat.
            DateTime.TryParse(strDateTime, out dateTime);
            if (dateTime != DateTime.MinValue)
            {
                return dateTime.ToString(AppConfig.GetInstance.TimeFormat);
            }
            return string.Empty;
        }

        private double GetValidLongitude(string strLongitude)
        {
            double longitude = 0;
            double.TryParse(strLongitude, out longitude);
            // Zero and out-of-range values return 0, which GetLongitudeName shows as blank, so an
            // exact 0 also comes out blank. The range check uses double.TryParse in the current
            // culture, while the returned value comes from AppConfig.StringToDouble.
            if (longitude != 0 && longitude <= 180 && longitude >= -180)
            {
                return AppConfig.GetInstance.StringToDouble(strLongitude);
            }
            return 0;
        }

        private double GetValidLatitude(string strLatitude)
        {
            double latitude = 0;
            double.TryParse(strLatitude, out latitude);
            // Same rule for latitude, with the range -90 to 90.
            if (latitude != 0 && latitude <= 90 && latitude >= -90)
            {
                return AppConfig.GetInstance.StringToDouble(strLatitude);
            }
            return 0;
        }

        /// <summary>
        /// The value is written with default double formatting, so it shows as many decimals as the
        /// number has.
        /// </summary>
        public string GetLongitudeName(double longitude)
        {
            string name = string.Empty;
            if (longitude == 0)
            {
                return name;
            }
            if (longitude > 0)
            {
                name = GetLanguageName("GPS_EastLongitude");
            }
            else
            {
                name = GetLanguageName("GPS_WestLongitude");
            }
            // The sign selects the label and stays in the number, for example the west label
            // followed by ":-74.5".
            return string.Format("{0}:{1}", name, longitude);
        }

        public string GetLatitudeName(double latitude)
        {
            string name = string.Empty;
            if (latitude == 0)
            {
                return name;
            }
            if (latitude > 0)
            {
                name = GetLanguageName("GPS_NorthLatitude");
            }
            else
            {
                name = GetLanguageName("GPS_SouthLatitude");
            }
            return string.Format("{0}:{1}", name, latitude);
        }

        /// <summary>
        /// If the lookup returns null, ToString throws; InitQueryResult catches that for each
        /// report separately.
        /// </summary>
        private string GetLanguageName(string modelName, string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// Shorthand for lookups in the ReportingPlugin resources.
        /// </summary>
        private string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", key).ToString();
        }
        #endregion

        /// <summary>
        /// Builds the control: fixed sizes, page size, playback permission, event wiring and column
        /// names. An exception is logged and leaves the control partly set up.
        /// </summary>
        public ReportingControl(ReportingPlugin my)
        {
            // Controls exist only after InitializeComponent, so every line below depends on it
            // having run.
            InitializeComponent();
            try
            {
                // These fixed pixel sizes replace the designer sizes of the player, the export
                // button and the pager buttons.
                ucVoicePlay1.Size = new System.Drawing.Size(761, 57);
                btnExport.Size = new System.Drawing.Size(93, 40);
                btnFirst.Size = new System.Drawing.Size(31, 30);
                btnPre.Size = new System.Drawing.Size(31, 30);
                btnSkip.Size = new Size(25, 30);
                btnNext.Size = new System.Drawing.Size(31, 30);
                btnLast.Size = new System.Drawing.Size(31, 30);
                _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);


                _font = AppConfig.GetInstance.BigFontRegular;
                _titleFont = AppConfig.GetInstance.BigFontBold;
                myPlugin = my;
                // Taken once; every query and media request goes through this object.
                reportingPluginBusiness = myPlugin.GetReportingPluginBusiness();
                // Rows per page follow the grid height, with one 28-px row reserved for the
                // header. Example: a 490-px grid gives (490 - 28) / 28 = 16 rows.
                _countOfPage = ((dgvMsgReport.Height - 28) / (28));

                initLanguageText();

                // Playback starts as allowed. Role 0 skips the permission check, and any other
                // role needs the recorder permission.
                _havePlayRight = true;
                //是否有播放权限
                if (AppConfig.GetInstance.Role != 0)
                {
                    IUserAccount pUserInfo = EquipmentList.GetIntance.UserAccountInfo;
                    bool bResult = pUserInfo.GetPermissionByName("recorder");
                    if (!bResult)
                    {
                        _havePlayRight = false;
                    }
                }
                //是否有播放媒体服务器
                if (_havePlayRight && !LicenseInfo.GetIntance.IsRecordServer)
                {
                    // Even with the permission, playback needs a record server in the license.
                    _havePlayRight = false;
                }

                if (_havePlayRight)
                {
                    // The 77-px search panel hosts the voice player and is shown only when
                    // playback is allowed.
                    pnlMsgReportSearch.Height = 77;
                }

                _queryWork = false;
                _dtTemp = null;

                // The delegate is created once and reused for every new timeout timer.
                _timerDelegate = new TimerCallback(OnQueryTimeOut);

                ucVoicePlay1.ResetStatus();
                // The player's play button raises playclick, which ucVoicePlay1_playclick handles.
                ucVoicePlay1.playclick += new EventHandler<EventArgs>(ucVoicePlay1_playclick);
                // The Export images follow its Enabled state through btnExport_EnabledChanged.
                btnExport.EnabledChanged += new EventHandler(btnExport_EnabledChanged);
                // Paging and export start disabled until a query returns data.
                setSearchBtn(false);
                lblRecordCount.Location = new System.Drawing.Point(btnFirst.Location.X - lblRecordCount.Width-30, lblPageCount.Location.Y);

                Name = "Reporting";
                // The export menu is created here, and its choice is passed to
                // exportMenuStrip_OnClickMenuFunction.
                exportMenuStrip = new ExportMenuStrip();
                exportMenuStrip.OnClickMenuFunction += new Action<ExportMenuEnum>(exportMenuStrip_OnClickMenuFunction);
                exportFacade = new ExportFacade();
                // Column names are loaded last because they come from the current language
                // resources.
                InitQueryResult();
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingControl", 0, ex.Message + ex.StackTrace);
            }
          

        }


        void exportMenuStrip_OnClickMenuFunction(ExportMenuEnum exportMemu)
        {
            // The chosen type is set before btnExport_Click sends the queries: their answers can
            // come back, and the file be written, before it returns.
            exportType = exportMemu;
            // The null sender keeps btnExport_Click from resetting the menu's choice to Excel.
            btnExport_Click(null, null);
        }

        /// <summary>
        /// Applies the fonts and the localized export text, clears the count label and selects the
        /// call report as the starting type.
        /// </summary>
        private void initLanguageText()
        {
            btnExport.Text = " " + GetLanguageName("ReportingPlugin", "btnExportText");
            btnExport.Font = _titleFont;
            lblPageCount.Font = _font;
            lblRecordCount.Font = _font;
            lblRecordCount.Text = string.Empty;
            txtCurrentPage.Font = AppConfig.GetInstance.LittleFontRegular;
            // 初始化查询须知
            queryType = QueryEnum.Call.ToString();

            //表格
            dgvMsgReport.ColumnHeadersDefaultCellStyle.Font = _font;
            dgvMsgReport.DefaultCellStyle.Font = _font;
        }
       

        /// <summary>
        /// Enables or disables all paging controls and Export together. With false it also greys
        /// the labels; with true it leaves the label colours as they are.
        /// </summary>
        private void setSearchBtn(bool flag)
        {
            if (!flag)
            {
                btnLast.BackgroundImage = Resource.last_disable;
                btnNext.BackgroundImage = Resource.next_disable;
                btnFirst.BackgroundImage = Resource.first_disable;
                btnPre.BackgroundImage = Resource.forward_disable;
                btnSkip.BackgroundImage = Resource.TurnTo_disable;
                lblPageCount.ForeColor = Color.FromArgb(115, 119, 147);
                lblRecordCount.ForeColor = Color.FromArgb(115, 119, 147);
            }
            else {

                btnLast.BackgroundImage = Resource.last;
                btnNext.BackgroundImage = Resource.next;

                btnFirst.BackgroundImage = Resource.first;
                btnPre.BackgroundImage = Resource.forward;
                btnSkip.BackgroundImage = Resource.TurnTo;
            }
            btnLast.Enabled = flag;
            btnNext.Enabled = flag;
            btnFirst.Enabled = flag;
            btnPre.Enabled = flag;
            btnSkip.Enabled = flag;
            // Setting Enabled raises btnExport_EnabledChanged, which swaps the Export images and
            // copies Enabled to btnExportMore.
            btnExport.Enabled = flag;
            txtCurrentPage.Enabled = flag;

        }


        /// <summary>
        /// 初始化序列记录表
        /// </summary>
        private void initCallListCol()
        {
            // Prepares the call grid: the cached call table if there is one, otherwise a blank
            // page with the hidden path column.
            DataTable dt = new DataTable();

           
            // A cached result from an earlier call query is shown again instead of an empty grid.
            if(_callResult.QueryResultData!=null)
            {
                dt = InitStart(_callResult);
            }
            else
            {
               // 添加列
                for (int i = 0; i < _callResult.CollumnCount; i++)
                {
                    dt.Columns.Add(_callResult.CollunmNameList[i], typeof(string));
                }
                // The hidden path column sits at index CollumnCount, matching the ReplayReco
                // column of a filled call table.
                dt.Columns.Add("colCallHisRecFilePath", typeof(string));
                // 添加行
                for (int i = 0; i < _countOfPage; i++)
                {
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < _callResult.CollumnCount; j++)
                    {
                        dr[j] = string.Empty;
                    }
                    dr[_callResult.CollumnCount] = string.Empty;
                    dt.Rows.Add(dr);
                }
            }
            dgvMsgReport.DataSource = dt;
            dgvMsgReport.Columns[0].Width = FIRSTCOLUMNWIDTH; ;

            int columnListWidth = ((dgvMsgReport.Width - FIRSTCOLUMNWIDTH) / (_callResult.CollumnCount - 1));

            for (int i = 1; i < _callResult.CollumnCount; i++)
            {
                dgvMsgReport.Columns[i].Width = columnListWidth;
            }
            // Hidden for a cached table too, where the same index holds ReplayReco.
            dgvMsgReport.Columns[_callResult.CollumnCount].Visible = false;
        }
        #region 初始化单例
        /// <summary>
        /// 初始化单例
        /// </summary>
        public static ReportingControl GetInstance(ReportingPlugin my)
        {
            // Only the first call creates the control. The plugin argument of later calls is
            // ignored.
            lock (_Lock)
            {
                // The check runs inside the lock, so two callers arriving at once still get one
                // control.
                if (_myControl == null)
                {
                    _myControl = new ReportingControl(my);
                }
                return _myControl;
            }
        }
        #endregion

        #region 播放
        //播放
        void ucVoicePlay1_playclick(object sender, EventArgs e)
        {
            try
            {
                // Entry point of playback. It takes the selected row's recording and either plays
                // it from its original path, plays a copy already in the temp folder, or starts a
                // download request.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "bengin cuVoicePlay button");
                // A download is already in progress. Further clicks are ignored until it ends or
                // times out.
                if (_playWork)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "_playWork = true.");
                    return;
                }
                // SelectedRows[0] throws when nothing is selected. The catch then re-enables the
                // player and shows a failure tip.
                object rowKey = dgvMsgReport.SelectedRows[0].Cells[0].Value;
                // Padding rows have an empty serial and cannot be played.
                if (rowKey == null || rowKey.ToString() == string.Empty)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "rowKey == null .");
                    return;
                }
                // btnExport is enabled only while the grid holds real data and no query is
                // running, so here it serves as the results-ready flag.
                if (btnExport.Enabled)
                {
                    // Column 6 is the hidden recording path.
                    object path = this.dgvMsgReport.SelectedRows[0].Cells[6].Value;
                    // An empty path means the row has no recording; the player is re-enabled and a
                    // failure tip is shown.
                    if (path.ToString().Trim().Length <= 0)
                    {
                        if (ucVoicePlay1 != null)
                        {
                            ucVoicePlay1.Enabled = true;
                            ucVoicePlay1.SetPlayBtnImg();
                        }
                        showTipsForm(1, GetLanguageName("ReportingPlugin", "txtPlayFailed"));
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "file length is 0.");
                        return;
                    }
                    if (path != null)
                    {
                        // Caller, callee and localized call type come from the selected row and go
                        // to the player.
                        _from = this.dgvMsgReport.SelectedRows[0].Cells[1].Value.ToString();
                        _to = this.dgvMsgReport.SelectedRows[0].Cells[2].Value.ToString();
                        _callType = this.dgvMsgReport.SelectedRows[0].Cells[3].Value.ToString();
                        // The localized call type is mapped back to the code the player takes: "1"
                        // private, "2" group, "804", "803" for both dispatcher kinds, and "3" for
                        // anything else.
                        if (_callType.Equals(GetLanguageName("ReportingPlugin", "callTypePrivate")))
                        {
                            _callType = "1";
                        }
                        else if (_callType.Equals(GetLanguageName("ReportingPlugin", "callTypeGroup")))
                        {
                            _callType = "2";
                        }
                        else if (_callType.Equals(GetLanguageName("ReportingPlugin", "callTypeSipCall")))
                        {
                            _callType = "804";
                        }
                        else if (_callType.Equals(GetLanguageName("ReportingPlugin", "callTypeDispatcherCallAll")) || _callType.Equals(GetLanguageName("ReportingPlugin", "callTypeDispatcherCallPrivate")))
                        {
                            _callType = "803";
                        }
                        else
                        {
                            _callType = "3";
                        }

                        // Only the part after the last backslash is kept. Downloads land in the
                        // user's temp folder under that name.
                        string[] pathArr = path.ToString().Split('\\');
                        // Example: a path ending in \rec\a.wav gives a.wav, which is looked up in
                        // the temp folder and downloaded there under that name.
                        _wavFileName = pathArr[pathArr.Length - 1];
                        string tem = System.IO.Path.GetTempPath() + _wavFileName;
                        if (pathArr.Length >= 2)
                        {
                            tem = System.IO.Path.GetTempPath() + _wavFileName;
                        }
                        // Any current playback is stopped before another file starts.
                        ucVoicePlay1.PlayStop();

                        //如果文件不是加密的 并且客户端与服务器在同一台机子上直接播放文件
                        if (isNotEcryptFile(_wavFileName) && ServerClientOnSameCompute
                            && System.IO.File.Exists(path.ToString()))
                        {
                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "Not Encrypt ,SameCompute ,Exist.");
                            // Direct play reads the file at its original path, so no download, ACK
                            // or watchdog is involved.
                            StartPlayVoice(path.ToString());
                        }
                        else //否则播放已下载的文件,没有则请求下载
                        {
                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "Encrypt or not same compute or not exist file.");
                            // A file downloaded earlier is reused from the temp folder instead of
                            // being requested again.
                            if (File.Exists(tem))
                            {
                                StartPlayVoice(tem);

                            }
                            else
                            {
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick ", 4, "Start send request .");
                                // _fileID rises with each download request and is sent as its file
                                // ID.
                                _fileID++;
                                if (!_playWork)
                                {
                                    // _playstate 1 means play automatically when the transfer
                                    // ends. ReleaseQuery and a new query set it back to 2, which
                                    // cancels that.
                                    _playstate = 1;
                                    _playWork = true;

                                    // Playback uses its own GUID, so its ACK is matched
                                    // independently of report queries.
                                    _tempguid = GlobalCommandName.GUID;
                                    // The player stays disabled until the ACK, the transfer end,
                                    // the watchdog or an error re-enables it.
                                    ucVoicePlay1.Enabled = false;
                                    _playStarTime = DateTime.Now;
                                    _playSuccess = false;

                                    // The watchdog thread starts only when none is running. It
                                    // gives up on the request after 30 seconds without an answer.
                                    if (_playThread == null || _playThread.ThreadState == ThreadState.Aborted || _playThread.ThreadState == ThreadState.Stopped)
                                    {
                                        _playThread = new Thread(new ThreadStart(PlayTimeCount));
                                        _playThread.Start();
                                    }

                                    // The request carries the playback GUID, the file ID and the
                                    // server-side path; the answer arrives in Media_Record_ACK.
                                    CMEDIARecordReq(_tempguid, _fileID.ToString(), path.ToString());
                                    string strMsg = GetLanguageName("ReportingPlugin", "msgBingDowloadWav");
                                    showQueryForm(0, strMsg, "");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.ucVoicePlay1_playclick error:", 0, ex.Message + ex.StackTrace);
                // Clearing _playWork lets the next click through again.
                _playWork = false;
                if (ucVoicePlay1 != null)
                {
                    ucVoicePlay1.Enabled = true;
                    ucVoicePlay1.SetPlayBtnImg();
                }
                showTipsForm(1, GetLanguageName("ReportingPlugin", "txtPlayFailed"));
            }


        }

        /// <summary>
        /// 判断文件是不是非加密文件,以wav结尾的不是加密文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool isNotEcryptFile(string fileName)
        { 
            // EndsWith is case- and culture-sensitive, so ".WAV" does not match and takes the
            // download route.
            return fileName.EndsWith(".wav");
        }

        /// <summary>
        /// Used for direct play and for a copy already in the temp folder. FileInfo.Length throws
        /// if the file is missing, and the click handler's catch then shows the failure tip.
        /// </summary>
        private void StartPlayVoice(string tempFileName)
        {
            FileInfo fileInfo = new FileInfo(tempFileName);
            // Files of 100 bytes or less count as failed downloads. A short download is still
            // renamed into the temp folder, so this check also catches it when it is found there
            // on a later click.
            if (fileInfo.Length > 100)
            {
                ucVoicePlay1.Play(tempFileName, _wavFileName, _from, _to, _callType);
            }
            else
            {
                showTipsForm(1, GetLanguageName("ReportingPlugin", "txtDownloadPlayFailed"));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.StartPlayVoice", 4, " file is little than 100 bite,can't play.");
            }
        }

        /// <summary>
        /// Answer to a download request, run on the UI thread. On acceptance it registers a local
        /// receive address for the audio and confirms the session; on rejection it re-enables the
        /// player and shows a tip. For any non-empty result the wait ends and the watchdog is
        /// aborted.
        /// </summary>
        public void Media_Record_ACK(string guid,  string Result, int SessionID, uint port, string ip, int VocGainLevel)
        {
            this.Invoke(new MethodInvoker(delegate
            {
                try
                {
                    // Only the ACK for the current playback request counts, and only while it is
                    // still being waited for.
                    if (guid.Equals(_tempguid) && _playWork)
                    {
                        int Length = Result.Length;
                        if (Length > 0)
                        {
                            // The first character of Result is the status, and "0" means the
                            // request was accepted.
                            string str = Result.Substring(0, 1);
                            string Phone = Result.Substring(1, Length - 1);
                            if (str.Equals("0"))
                            {
                                _tempFileName = _wavFileName;

                                // Example: the temp folder plus a.wav; the audio is received into
                                // that path plus .tmp.
                                _tempWavPathFileName = System.IO.Path.GetTempPath() + _tempFileName;

                                //服务器IP
                                uint IP_LOCAL = this.IPToUInt32(ClientConfig.AppConfig.GetInstance.ServerIP);

                                // This registers the port so incoming audio is written to the temp
                                // file name plus ".tmp". The file gets its final name only in
                                // Media_RecordTransEnd, so an unfinished transfer never sits under
                                // the playable name.
                                VoipRTPAppInterface.VOIP_AddRecordAddress(port, IP_LOCAL, _tempWavPathFileName + ".tmp", VocGainLevel);

                                // _port is kept so the same registration can be removed when the
                                // transfer ends.
                                _port = port;
                                _ip = IPToUInt32(ip);

                                // This confirms the session. The transfer end arrives later in
                                // Media_RecordTransEnd with this SessionID.
                                reportingPluginBusiness.CMEDIARecordConfirm(SessionID, 0);
                                _SessionID = SessionID;

                            }
                            else
                            {
                                if (ucVoicePlay1 != null)
                                {
                                    ucVoicePlay1.Enabled = true;
                                    ucVoicePlay1.SetPlayBtnImg();
                                }
                                showTipsForm(1, GetLanguageName("ReportingPlugin", "txtPlayFailed"));
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_Record_ACK", 4, " receive record play resopnse.but error.");
                            }
                            // Set on both acceptance and rejection, so the 30-second watchdog does
                            // not fire afterwards.
                            _playSuccess = true;
                            _playWork = false;
                            if (_playThread != null)
                            {
                                _playThread.Abort();
                            }

                        }

                    }
                }
                catch (Exception ex)
                {
                    if (ucVoicePlay1 != null)
                    {
                        ucVoicePlay1.Enabled = true;
                        ucVoicePlay1.SetPlayBtnImg();
                    }
                    showTipsForm(1, GetLanguageName("ReportingPlugin", "txtPlayFailed"));
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_Record_ACK error:", 0, ex.Message + ex.StackTrace);
                }


            }));

        }
        /// <summary>
        /// Transfer-end notice, run on the UI thread. For the confirmed session it removes the
        /// receive address, renames the .tmp file to its final name, checks its size and plays it
        /// if automatic play is still pending.
        /// </summary>
        public void Media_RecordTransEnd(int SessionID, string Status)
        {
            this.Invoke(new MethodInvoker(delegate
            {
                try
                {
                    bool isOk = false;
                    // Zero or negative IDs, and any session other than the confirmed one, are
                    // ignored.
                    if (SessionID > 0 && _SessionID == SessionID)
                    {
                        //服务器IP
                        uint IP_LOCAL = this.IPToUInt32(ClientConfig.AppConfig.GetInstance.ServerIP);

                        // The recording address is removed before the file is touched. If removal
                        // fails, the file is left alone and the failure tip is shown.
                        if (VoipRTPAppInterface.VOIP_DeleteRecordAddress(_port, IP_LOCAL))
                        {
                            // A missing .tmp file means no audio was received.
                            if (System.IO.File.Exists(_tempWavPathFileName + ".tmp"))
                            {
                                if (_tempWavPathFileName != string.Empty && _tempFileName != string.Empty)
                                {
                                    // The file is renamed first and its size checked afterwards.
                                    // MoveTo throws if the final name already exists, which lands
                                    // in the catch.
                                    FileInfo file = new FileInfo(_tempWavPathFileName + ".tmp");

                                    //文件重命名
                                    file.MoveTo(_tempWavPathFileName);

                                    //文件大小不是太小
                                    if (file.Length > 100)
                                    {
                                        Thread.Sleep(50);
                                        // The in-progress window is closed only outside export, so
                                        // the window of a running export stays open.
                                        if (_tipsQuery != null && !_isExport)
                                        {
                                            _tipsQuery.Close();
                                            _tipsQuery.Dispose();
                                        }

                                        if (ucVoicePlay1 != null)
                                        {
                                            ucVoicePlay1.Enabled = true;
                                            ucVoicePlay1.SetPlayBtnImg();
                                        }

                                        // Plays only if no new query or release has reset
                                        // _playstate since the request.
                                        if (_playstate == 1)
                                        {
                                            ucVoicePlay1.Play(_tempWavPathFileName, _tempFileName, _from, _to, _callType);
                                            if (_playThread != null)
                                            {
                                                _playThread.Abort();
                                            }
                                        }
                                        // isOk is set even when automatic play was cancelled, so
                                        // no failure tip appears then.
                                        isOk = true;
                                    }
                                    else
                                    {
                                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_RecordTransEnd ", 4, "download file failed ,file is too small=" + file.Length);
                                    }
                                }
                                else
                                {
                                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_RecordTransEnd ", 4, "download file failed ,_tempWavPathFileName is empty");
                                }
                            }
                            else
                            {
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_RecordTransEnd ", 4, "download file failed ,tmp file not created:" + _tempWavPathFileName);
                            }

                        }

                    }
                    // Every path that did not start playback ends here, with the player re-enabled
                    // and a tip shown.
                    if (!isOk)
                    {
                        if (ucVoicePlay1 != null)
                        {
                            ucVoicePlay1.Enabled = true;
                            ucVoicePlay1.SetPlayBtnImg();
                        }
                        showTipsForm(1, GetLanguageName("ReportingPlugin", "txtDownloadPlayFailed"));
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_RecordTransEnd ", 4, "download file failed Status=" + Status);
                    }


                }
                catch (Exception ex)
                {
                    if (ucVoicePlay1 != null)
                    {
                        ucVoicePlay1.Enabled = true;
                        ucVoicePlay1.SetPlayBtnImg();
                    }
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.Media_RecordTransEnd", 0, _tempWavPathFileName + " " + ex.Message + ex.StackTrace);
                    showTipsForm(1, GetLanguageName("ReportingPlugin", "txtDownloadPlayFailed"));
                }



            }));
        }
        #endregion

        #region  构造运营日志查询列表
        /// <summary>
        /// 根据查询类型构建列
        /// </summary>
        private void initGridCol(string selectName)
        {
            // Switches the grid to another report type on the UI thread: panel height, page size,
            // queryType, filters and cached pager state first, then the columns.
            this.Invoke(new MethodInvoker(delegate
            {

                // Only the call report, and only with play right, gets the player panel.
                if (selectName.Equals(QueryEnum.Call.ToString()) && _havePlayRight)
                {
                    pnlMsgReportSearch.Height = 77;
                }
                else
                {
                    pnlMsgReportSearch.Height = 0;
                }
                // This is recomputed after the search panel height is set, because the grid is
                // docked to fill whatever space the panel leaves.
                _countOfPage = ((dgvMsgReport.Height - 28) / (28));

                queryType = selectName;
                // The grid is unbound and its columns cleared, so the next report's column set is
                // built from scratch.
                dgvMsgReport.DataSource = null;
                dgvMsgReport.Columns.Clear();
                _dtTemp = null;
                ucVoicePlay1.ResetStatus();
                // Filters are reset on a report switch; each report sets its own values below.
                _messageType = 0;
                _senderID = "";
                _targetID="";
                if (!queryType.Equals(string.Empty))
                {
                    //通话
                    if (queryType.Equals(QueryEnum.Call.ToString()))
                    {
                        // Module filter for call logs.
                        _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.Call);
                        // Restores the cached page count, current page and total for this report
                        // type.
                        if (_callResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_callResult);
                        }
                    }
                    else if (queryType.Equals(QueryEnum.Message.ToString())) //短信
                    {
                        _modeType = (uint)ModelEnum.Message;
                        if (_messageResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_messageResult);
                        }
                        
                    }
                    else if (queryType.Equals(QueryEnum.RRS.ToString())) //2、状态记录
                    {
                        _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.RRS);
                        if (_rrsResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_rrsResult);
                        }

                    }
                    else if (queryType.Equals(QueryEnum.RegionAlarm.ToString())) //4、越界报警
                    {
                        // RegionAlarm leaves _modeType unchanged, since geofence requests do not
                        // carry it.
                        if (_regionAlarmResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_regionAlarmResult);
                        }

                    }
                    else if (queryType.Equals(QueryEnum.Emegency.ToString())) //5、紧急告警
                    {
                        // Emergency requests send this value as their mode filter.
                        _modeType = 0x02;
                        if (_emergencyResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_emergencyResult);
                        }

                    }
                    else if (queryType.Equals(QueryEnum.All.ToString())) //6、全部
                    {
                        _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.All);
                        if (_allResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_allResult);
                        }

                    }
                    else if (queryType.Equals(QueryEnum.Telemetry.ToString())) //遥测
                    {
                        _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.System);
                        // Telemetry is read from system-module log records filtered by message
                        // type 653.
                        _messageType = 653;
                        if (_telemetryResult.QueryResultData != null)
                        {
                            SetQueryResultLocal(_telemetryResult);
                        }

                    }
                    
                }
                // Every type but Call goes through InitCommonColumn. Call needs the hidden path
                // column, and an empty or unknown queryType also gets the call layout.
                if (queryType.Equals(QueryEnum.Message.ToString()))
                {
                    InitCommonColumn(_messageResult);
                    
                }
               else if (queryType.Equals(QueryEnum.RRS.ToString()))
                {
                    InitCommonColumn(_rrsResult); 
                   
                }
                else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                {
                    InitCommonColumn(_overSpeedResult);

                }
               else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                {
                    InitCommonColumn(_regionAlarmResult);
                   
                }
               else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                {
                    InitCommonColumn(_emergencyResult);
                   
                }
                else if (queryType.Equals(QueryEnum.All.ToString()))
                {
                    InitCommonColumn(_allResult);
                  
                }
                else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                {
                    InitCommonColumn(_telemetryResult);

                }
                else
                {

                    initCallListCol();
                }

            }));
        }
       
       
        #endregion
        #region 构建并填充日志记录

        private void dataGridViewExt_Grid_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            e.Column.HeaderCell = new DGVColumnHeader(); //使用自己定义的列标题样式

        }
        //构建日志记录
        private void ReportingControl_Load(object sender, EventArgs e)
        {
            // Page size is recomputed once the control has its real grid height.
            _countOfPage = ((dgvMsgReport.Height - 28) / (28));
            // The call grid comes first, matching the call type selected by initLanguageText.
            initCallListCol();
        }
        //释放全局资源
        private void ReleaseQuery()
        {
            // Ends the current request on the UI side: it closes the in-progress window, sends a
            // BingQuery request to the business center, sets Export from row 0 and resets the
            // chunk state.
            if (_tipsQuery != null)
            {
                _tipsQuery.Close();
                _tipsQuery.Dispose();
            }
            ReportingPluginBusinessRequest request = new ReportingPluginBusinessRequest();
            request.SetCommandGUID(GlobalCommandName.GUID);
            request.SetCommandName("BingQuery");
            _pBusinessCenter.ProcessBusinessData(request);

            // Export is offered only when the first row holds a serial, meaning the grid shows
            // real data rather than padding.
            if (dgvMsgReport.Rows.Count > 0 && dgvMsgReport.Rows[0].Cells[0].Value != null
                && !dgvMsgReport.Rows[0].Cells[0].Value.Equals(string.Empty))
            {
                btnExport.Enabled = true;
            }
            else
            {
                btnExport.Enabled = false;
            }

            // The chunk accumulators are reset, so the next request starts from empty lists and
            // key 0.
            count = 0;
            _listKey = 0;
            _callDataList.Clear();
            _msgDataList.Clear();
            _rrsDataList.Clear();
            _alarmDataList.Clear();
            _emgDataList.Clear();
            _queryWork = false;
            // Cancels any automatic play still pending from a download.
            _playstate = 2;
        }

        private void AddImgBtn()
        {

        }

        private void CMEDIARecordReq(string guid, string FileID, string Filename)
        {
            // Passes the download request on unchanged.
            reportingPluginBusiness.CMEDIARecordReq(guid, FileID, Filename);
        }
        //查询超时处理
        private void OnQueryTimeOut(object state)
        {
            // Called by the timeout timer on a pool thread and directly by the response handlers.
            // A null state means failure; true means the query returned no records.
            try
            {
                //退出程序时记录报表正在查询时，会直接弹出超时，此时客户端已经断开连接
                string _islogout = ClientConfig.AppConfig.GetInstance.GetConfigString("IsLogout");
                // After logout nothing is reset and no tip is shown.
                if (!_islogout.Equals("1"))
                {
                    // Chunk state is reset before the UI work. That work runs through Invoke, so
                    // it has finished before the branches below run.
                    count = 0;
                    _callDataList.Clear();
                    _msgDataList.Clear();
                    _rrsDataList.Clear();
                    _alarmDataList.Clear();
                    _emgDataList.Clear();
                    _overSpeedDataList.Clear();
                    _queryWork = false;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        if (!_isExport)
                        {
                            // In export mode neither this release nor the grid rebuild below runs.
                            ReleaseQuery();
                            // If the grid still shows rows from before, it is rebuilt for the
                            // current report type.
                            if (dgvMsgReport.Rows.Count > 0 && dgvMsgReport.Rows[0].Cells[0].Value != null
                                && !dgvMsgReport.Rows[0].Cells[0].Value.Equals(string.Empty))
                            {
                                dgvMsgReport.Columns.Clear();
                                // initGridCol binds this type's cached table again, or a blank
                                // page.
                                initGridCol(queryType);
                            }
                        }

                    }));

                    // true comes from ReportZero: the query succeeded with no records, so this
                    // type's cached table is dropped and the grid rebuilt empty.
                    if (state != null && state.Equals(true))
                    {

                        showTipsForm(0, GetLanguageName("ReportingPlugin", "txtQuerySuccess"));

                        this.Invoke(new MethodInvoker(delegate
                        {
                            ReleaseQuery();
                            dgvMsgReport.Columns.Clear();
                            // Only the cache of the current report is dropped; the other reports
                            // keep theirs.
                            if (queryType.Equals(QueryEnum.Message.ToString()))
                            {
                                _messageResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.RRS.ToString()))
                            {
                                _rrsResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                            {
                                _regionAlarmResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                            {
                                _emergencyResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.All.ToString()))
                            {
                                _allResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                            {
                                _overSpeedResult.QueryResultData = null;
                            }
                            else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                            {
                                _telemetryResult.QueryResultData = null;
                            }
                            else
                            {
                                // Any other type, Call included, falls through to the call cache.
                                _callResult.QueryResultData = null;
                            }
                            // With the cache cleared, the rebuild shows a blank page.
                            initGridCol(queryType);
                            initSearchBtn();

                        }));

                    }
                    else
                    {
                        //是发送取消命令 不给出提示
                        if (!_isCancled)
                        {
                            showTipsForm(1, GetLanguageName("ReportingPlugin", "txtQueryFailed"));
                        }
                        // The controls come back according to _pageNum and _pageCurrent.
                        initSearchBtn();
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.OnQueryTimeOut", 4, "record query time out!");
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.OnQueryTimeOut error:", 0, ex.Message+ex.StackTrace);
            }

        }

        private void getLogContent(string modeltype, string messageType, TextMsgInfo info)
        {
            // Results go into the two fields rather than a return value. Callers must read them
            // before the next call overwrites them.
            _logMsgcontent = string.Empty;
            _logName = string.Empty;
            // Name and content come from LogEventPlugin resources keyed by module and message
            // type. Example: module "8" with type T looks up LogEvent_Name_Eight_T and
            // LogEvent_Content_Eight_T. Module "4" fills its template with sender, receiver and
            // text.
            if (modeltype.Equals("4"))
            {
                _logName = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Name_Four_{0}", messageType));
                // Each party falls back from its alias to its ID when the alias is empty.
                string sender = string.IsNullOrEmpty(info.SenderAlias) ? info.SenderID : info.SenderAlias;
                string Text = info.Text;
                string receiver = string.IsNullOrEmpty(info.ReceiverAlias) ? info.ReceiverID : info.ReceiverAlias;
                // Module 4 content keys start with Report_Content instead of LogEvent_Content.
                _logMsgcontent = GetLanguageName("LogEventPlugin", string.Format("Report_Content_Four_{0}", messageType));
                _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, receiver, Text, _logMsgcontent); 
            }
            else if (modeltype.Equals("8"))
            {
                 _logName = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Name_Eight_{0}", messageType));
                string sender = string.IsNullOrEmpty(info.SenderAlias) ? info.SenderID : info.SenderAlias;
                string receiver = string.IsNullOrEmpty(info.ReceiverAlias) ? info.ReceiverID : info.ReceiverAlias;
                _logMsgcontent = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Content_Eight_{0}", messageType));
                _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, receiver, _logMsgcontent);

            }
            else if (modeltype.Equals("9"))
            {
                _logName = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Name_Nine_{0}", messageType));
                string sender = string.IsNullOrEmpty(info.SenderAlias) ? info.SenderID : info.SenderAlias;
                string receiver = string.IsNullOrEmpty(info.ReceiverAlias) ? info.ReceiverID : info.ReceiverAlias;
                _logMsgcontent = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Content_Nine_{0}", messageType));
                _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, receiver, _logMsgcontent);

            }
            else if (modeltype.Equals("1"))
            {
                // Module "1" puts the sender and the text into its template by default; the
                // message types below change what goes into those places.
                _logName = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Name_One_{0}", messageType));
                string datetime = info.Datetime;
                _logMsgcontent = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Content_One_{0}", messageType));
                string sender = string.IsNullOrEmpty(info.SenderAlias) ? info.SenderID : info.SenderAlias;
                string Text = info.Text;
                // For these message types the sender position takes Text, and the receiver's alias
                // or ID fills the text position.
                if (messageType == "401" || messageType == "402" || messageType == "403" || messageType == "404")
                {
                    sender = info.Text;
                    Text = string.IsNullOrEmpty(info.ReceiverAlias)? info.ReceiverID : info.ReceiverAlias;
                }
                else if (messageType.Equals("611"))
                {
                    sender = info.SenderAlias;
                    Text = info.Text;
                }
                else if (messageType == "90")
                {
                    // Type 90 uses the record's own Text as the template instead of the language
                    // resource.
                    _logMsgcontent = info.Text;
                }
              

                // These types fill a template with three values: sender, receiver and the record
                // text.
                if (messageType == "655" || messageType.Equals("654")|| messageType == "653" || messageType == "670" )
                {
                    Text = string.IsNullOrEmpty(info.ReceiverAlias)?info.ReceiverID : info.ReceiverAlias;
                    _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, Text, info.Text, _logMsgcontent);
                }
                else
                {
                    _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, Text, _logMsgcontent);
                }
            }
            else if (modeltype.Equals("2"))
            {
                // Module "2" picks its content by online or offline state and fills it with the
                // sender only.
                _logName = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Name_Two_{0}", messageType));
                string sender = string.IsNullOrEmpty(info.SenderAlias) ? info.SenderID : info.SenderAlias;
                string _logSendStatusMessage = info.MessageData;
                // MessageData "1" selects the Online text; anything else selects Offline.
                string _logSendStatus = (_logSendStatusMessage == "1") ? "Online" : "Offline";
                _logMsgcontent = GetLanguageName("LogEventPlugin", string.Format("LogEvent_Content_Two_{0}", _logSendStatus));
                _logMsgcontent = AppConfig.GetInstance.SystemLogContent(sender, _logMsgcontent);
            }
            else
            {
                // Unknown module types get one generic label for both name and content.
                _logMsgcontent = GetLanguageName("ReportingPlugin", "ModuleNameSysLog");
                _logName = _logMsgcontent;
            }
        }
        #region 异步更新
       
      
        /// <summary>
        /// Watchdog loop on its own thread. It checks the time every millisecond and ends only when
        /// it is aborted.
        /// </summary>
        private void PlayTimeCount()
        {
            while (true)
            {
                DateTime now = System.DateTime.Now;
                TimeSpan span = now - _playStarTime;
                // Watchdog for a download request: after 30 seconds without _playSuccess it
                // releases the player and shows a failure tip. _playStarTime is set just before
                // each request.
                if (span.TotalSeconds > 30 && !_playSuccess)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.PlayTimeCount ", 4, "Play Time out:30 seconds");
                    this.Invoke(new MethodInvoker(delegate
                    {
                        _playWork = false;
                        if (_playThread != null)
                        {
                            _playThread.Abort();
                        }
                        if (ucVoicePlay1 != null)
                        {
                            ucVoicePlay1.Enabled = true;
                            ucVoicePlay1.SetPlayBtnImg();
                        }
                        if (_tipsQuery != null)
                        {
                            _tipsQuery.Close();
                            _tipsQuery.Dispose();
                        }
                        showTipsForm(1, GetLanguageName("ReportingPlugin", "txtPlayFailed"));
                    }));
                }
                Thread.Sleep(1);
            }
        }
        #endregion

        #endregion

        #region 事件
        //取消查询,关闭查询界面
        private void _messageInfo_OnCancelEventArgs()
        {
            // Cancel button of the query window: it asks the server to cancel the current GUID,
            // stops waiting and leaves export mode.
            _queryWork = false;
            // _isCancled stops the later timeout path from showing a failure tip.
            _isCancled = true;
            // The server is told to cancel the request under the current GUID.
            reportingPluginBusiness.SendCancelCommand(_guid);

            this.Invoke(new MethodInvoker(delegate
            {
                ReleaseQuery();
            }));
            if (_thread != null)
            {
                _thread.Abort();
            }
            if (_exportThread != null)
            {
                _exportThread.Abort();
            }
            // The controls come back according to the last pager values.
            initSearchBtn();

            if (_timeOut != null)
            {
                _timeOut.Dispose();
            }
            _dtTemp = null;
            count = 0;
            _isExport = false;
            // For a non-call report while the search panel still has height, that height is
            // counted as grid space when sizing the page.
            if (!queryType.Equals(QueryEnum.Call.ToString()) && pnlMsgReportSearch.Height > 0)
            {
                _countOfPage = ((dgvMsgReport.Height + pnlMsgReportSearch.Height - 28) / (28));
            }
            else
            {
                _countOfPage = ((dgvMsgReport.Height - 28) / (28));
            }
        }
        /// <summary>
        /// Called by ReportQueryCondition and by the page-jump button.
        /// </summary>
        private void defaultQueryCondition()
        { 
            //查询中止
            _isExport = false;
            // Leaves export mode and sizes the page to the grid.
            _countOfPage = ((dgvMsgReport.Height - 28) / (28));
            
        }
       
        /// <summary>
        /// 导出查询记录到EXCel表
        /// 在导出的时候判断是否是正在导出的文件  线程启动时防止事件重复注册函数
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Starts an export by repeating the last query's count request with _isExport set. The
            // answers go through the normal handlers, which request all rows at once and hand the
            // built table to beginExport.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin.ReportingControl.btnExport_Click ", 4, "bengin export button");
            // The Export button itself exports to Excel; the export menu has set its own type.
            if (sender == btnExport)
            {
                exportType = ExportMenuEnum.ExportAsExcel;
            }
            // Export is offered only when the grid shows real rows. It repeats the last query's
            // conditions under a new GUID.
            if (dgvMsgReport.RowCount > 0 && dgvMsgReport.Rows[0].Cells[0].Value != null
                && dgvMsgReport.Rows[0].Cells[0].Value.ToString() != string.Empty)
            {
                // _isExport is set before the requests go out, so every response handler takes the
                // export branch.
                _isExport = true;
                _maxCountOfPage = ClientConfig.AppConfig.GetInstance.NumMaxCountPerPage;
                _dtTemp = null;
                // A new GUID makes late chunks for the page on screen fail the GUID check.
                _guid = GlobalCommandName.GUID;
                if (queryType.Equals(QueryEnum.Call.ToString()))
                {
                    _modeType = (uint)ModelEnum.Call;
                    // The call export sends no keyword; among the log reports, only the message
                    // export passes _KeyWord.
                    reportingPluginBusiness.LogRecordCountQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _guid, "");
                }               
                else if (queryType.Equals(QueryEnum.Message.ToString()))
                {
                    _modeType = (uint)ModelEnum.Message;
                    reportingPluginBusiness.LogRecordCountQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _guid, _KeyWord);
                }               
                else if (queryType.Equals(QueryEnum.RRS.ToString()))
                {
                    _modeType = (uint)ModelEnum.RRS;
                    reportingPluginBusiness.LogRecordCountQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _guid, "");
                }              
                else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                {
                    // Geofence, emergency and over-speed exports use their own count queries with
                    // the stored filters.
                    reportingPluginBusiness.GeofencingAlarmCountQuery(_geoAlarmType, _senderID, _startTime, _endTime, _guid);
                }             
                else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                {
                    // Emergency export reuses the current _modeType.
                    reportingPluginBusiness.EmergencyAlarmCountQuery(_senderID, _modeType, _startTime, _endTime, _guid);
                }      
                else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                {
                    _modeType = (uint)ModelEnum.System;
                    _messageType = 653;
                    reportingPluginBusiness.LogRecordCountQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _guid, "");
                }
                else if (queryType.Equals(QueryEnum.All.ToString()))
                {
                    _modeType = (uint)ModelEnum.All;
                    reportingPluginBusiness.LogRecordCountQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _guid, "");
                }              
                else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                {
                    reportingPluginBusiness.OverSpeedAlarmCountQuery(_alarmStatus, _senderID, _startTime, _endTime, _guid);
                }

                string strMsg = GetLanguageName("ReportingPlugin", "reportExporting");
                // The progress window gets a Cancel label, so the user can stop the export through
                // the cancel handler.
                showQueryForm(1, strMsg, ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Cancel"));
                setSearchBtn(false);

                // A BingExporting request with IsExport set is passed to the business center.
                ReportingPluginBusinessRequest request2 = new ReportingPluginBusinessRequest();
                request2.SetCommandGUID(GlobalCommandName.GUID);
                request2.SetCommandName("BingExporting");
                request2.IsExport = true;
                _pBusinessCenter.ProcessBusinessData(request2);
            }
        }


        public static bool IsFileInUse(string fileName)
        {
            // This starts as true, so any failure to open the file exclusively counts as in use,
            // not only a lock held by another process.
            bool inUse = true;
            FileStream fs = null;
            try
            {
                // FileShare.None asks for exclusive access, and finally closes the stream again.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read,
                FileShare.None);
                inUse = false;
            }
            catch
            {
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return inUse;//true表示正在使用,false没有使用

        }

        /// <summary>
        /// CreateTempTableEnd calls this in export mode, on the caller's thread. It picks the file,
        /// removes an old one, names the sheet after the report and starts the export thread.
        /// </summary>
        private void beginExport()
        {
            if (_dtTemp != null && _dtTemp.Rows.Count > 0)
            {
                try
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", 4, "begin export...");                     
                    fileExportPathName = exportFacade.GetFileName(exportType);
                    // An existing file is deleted and rewritten. If it cannot be opened
                    // exclusively, the export stops with a tip instead.
                    if (File.Exists(fileExportPathName))
                    {
                        if (IsFileInUse(fileExportPathName))
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                ReleaseQuery();
                                initSearchBtn();
                                if (_exportThread != null)
                                {
                                    _exportThread.Abort();
                                }
                            }));
                            showTipsForm(2, GetLanguageName("ReportingPlugin", "exportFileIsInUse"));
                            return;
                        }
                        File.Delete(fileExportPathName);
                    }
                    string sheetName = string.Empty;
                    if (queryType.Equals(QueryEnum.Call.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextCall");
                    }
                    else if (queryType.Equals(QueryEnum.Message.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextTM");
                    }
                    else if (queryType.Equals(QueryEnum.RRS.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextStaus");
                    }
                    else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextAlarm");
                    }
                    else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextEmg");
                    }
                    else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextSpeedAlarm");
                    }
                    else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextTelemetry");
                    }
                    else
                    {
                        sheetName = GetLanguageName("ReportingPlugin", "treeViewTextAll");
                    }
                    // The table name becomes the sheet name.
                    _dtTemp.TableName = sheetName;
                    // A new export thread is started only when none is alive, and it runs at
                    // lowest priority.
                    if (_exportThread == null || _exportThread.ThreadState == ThreadState.Aborted
                    || _exportThread.ThreadState == ThreadState.Stopped)
                    {
                        _exportThread = new Thread(new ThreadStart(doExport));
                        _exportThread.Priority = ThreadPriority.Lowest;
                        _exportThread.Start();
                    }
                }
                catch (Exception ex)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("beginExport", 0, ex.Message + ex.StackTrace);
                    this.Invoke(new MethodInvoker(delegate
                    {
                        ReleaseQuery();
                        if (_exportThread != null)
                        {
                            _exportThread.Abort();
                            initSearchBtn();
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Runs on the export thread. Only its exception path calls StopExportExcel.
        /// </summary>
        private void doExport()
        {
            try
            {
                // Runs on the export thread and writes _dtTemp to fileExportPathName in the chosen
                // format.
                if (exportFacade != null)
                {
                    exportFacade.BeginExport(exportType, _dtTemp, queryType, fileExportPathName);
                }
                else
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "doExport", 0, "exportFacade is null.");
                }
            }
            catch (Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportOut", 4, ex.ToString());
                StopExportExcel();
            }

        }
        /// <summary>
        /// Ends an export: after a half-second pause it leaves export mode, releases the query,
        /// re-enables the controls, asks exportFacade to show the file and aborts the export
        /// thread.
        /// </summary>
        public void StopExportExcel()
        {
            Thread.Sleep(500);
            // Reached from the export thread, so every state change goes through Invoke.
            this.Invoke(new MethodInvoker(delegate
            {
                _isExport = false;
                ReleaseQuery();
                initSearchBtn();
                if (exportFacade != null)
                {
                    exportFacade.ShowFile(exportType, fileExportPathName);
                }
                else
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "StopExportExcel", 0, "exportFacade is null.");
                }
                if (_exportThread != null)
                {
                    _exportThread.Abort();
                }
            }));
        }


        //首页
        private void btnFirst_Click(object sender, EventArgs e)
        {
            // The page buttons act whenever the grid has rows, padding included.
            if (dgvMsgReport.RowCount > 0)
            {
                _isExport = false;
                _pageCurrent = 1;
                LoadData();
            }
        }
        //上一页
        private void btnPre_Click(object sender, EventArgs e)
        {
            if (dgvMsgReport.RowCount > 0)
            {
                _isExport = false;

                // Stepping before page 1 shows a tip and stays on page 1 without a query.
                _pageCurrent--;
                if (_pageCurrent <= 0)
                {
                    showTipsForm(2, GetLanguageName("ReportingPlugin", "msgbeenfirstPage"));
                    _pageCurrent = 1;
                }
                else
                {
                    LoadData();
                }
            }
        }
        //下一页
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (dgvMsgReport.RowCount > 0)
            {
                _isExport = false;
                // A current page of 0 with "1" in the box counts as page 1 before the step.
                if (_pageCurrent == 0 && txtCurrentPage.Text.Trim().Equals("1"))
                {
                    _pageCurrent = 1;
                }

                // Stepping past the last page shows a tip and stays on the last page without a
                // query.
                _pageCurrent++;
                if (_pageCurrent > _pageNum)
                {
                    showTipsForm(2, GetLanguageName("ReportingPlugin", "msgbeenLastPage"));
                    _pageCurrent = _pageNum;
                }
                else
                {
                    LoadData();
                }
            }
        }
        //末页
        private void btnLast_Click(object sender, EventArgs e)
        {
            if (dgvMsgReport.RowCount > 0)
            {
                _isExport = false;
                // LoadData works out the shorter row count of the last page.
                _pageCurrent = _pageNum;
                LoadData();
            }
        }
        //速转
        private void btnSearch_Click(object sender, System.EventArgs e)
        {

            // Leaves export mode and recomputes the page size before the box is read.
            defaultQueryCondition();
            // Empty text keeps the current page. Non-numeric text becomes 0 and is rejected below.
            if (!string.IsNullOrEmpty(txtCurrentPage.Text.Trim()))
            {
                int pagenum = 0;
                if (int.TryParse(txtCurrentPage.Text.Trim(), out pagenum))
                {
                    _pageCurrent = pagenum;
                }
                else
                {
                    _pageCurrent = 0;
                }
            }
            // Example: with 3 pages, 4 or 0 is rejected and the box is cleared.
            if (_pageCurrent > _pageNum || _pageCurrent <= 0)
            {
                showTipsForm(2, GetLanguageName("ReportingPlugin", "msgPleasePutNum"));
                txtCurrentPage.Text = "";
                txtCurrentPage.Focus();
            }
            else
            {
                //记录报表
                if (dgvMsgReport.RowCount > 0)
                {
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Requests the page in _pageCurrent with the stored filters and disables navigation until
        /// the answer arrives. Nothing happens while _pageNum is 0.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // A new page load is not a cancel, so failure tips are shown again.
                _isCancled = false;
                if (_pageNum > 0)
                {

                    // This sets the rows expected for the requested page. Example: with 45 records
                    // at 20 per page, pages 1 and 2 expect 20 and page 3 expects 45 % 20 = 5.
                    if (_count > _countOfPage)
                    {
                        _currentCount = _countOfPage;

                        if (_pageNum == _pageCurrent && _count % _countOfPage > 0)
                        {
                            _currentCount = _count % _countOfPage;
                        }
                    }
                    else if ((_count > 0) && (_count <= _countOfPage))
                    {
                        _currentCount = _count;
                    }

                    lblPageCount.Text = "/ " + _pageNum.ToString();
                    lblPageCount.ForeColor = Color.FromArgb(26, 29, 41);
                    lblRecordCount.ForeColor = Color.FromArgb(26, 29, 41);
                    txtCurrentPage.Text = Convert.ToString(_pageCurrent);

                    // A fresh GUID means chunks still arriving for the previous page are ignored.
                    _guid = GlobalCommandName.GUID;
                    ClientConfig.AppConfig.GetInstance.TempGUID = _guid;

                    // The chunk counter restarts for the new page.
                    count = 0;

                    string strMsg = GetLanguageName("ReportingPlugin", "msgBingQuery");
                    showQueryForm(0, strMsg, "");

                    if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                    {
                        // The page number is read back from the text box, which was just set from
                        // _pageCurrent.
                        reportingPluginBusiness.GeofencingAlarmQuery(_geoAlarmType, _senderID, _startTime, _endTime, _countOfPage, Int32.Parse(txtCurrentPage.Text.Trim()), _guid);

                    }
                    else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                    {
                        reportingPluginBusiness.EmergencyAlarmQuery(_senderID, _modeType, _startTime, _endTime, _countOfPage, Int32.Parse(txtCurrentPage.Text.Trim()), _guid);
                    }
                    else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                    {
                        reportingPluginBusiness.OverSpeedAlarmPageQuery(_alarmStatus, _senderID, _startTime, _endTime, _countOfPage, Int32.Parse(txtCurrentPage.Text.Trim()), _guid);
                    }
                    else
                    {
                        // Every other type, meaning the log reports, uses LogRecordQuery with the
                        // stored module, message type and keyword.
                        reportingPluginBusiness.LogRecordQuery(_modeType, _messageType, _startTime, _endTime, _senderID, _targetID, "", "", _countOfPage, Int32.Parse(txtCurrentPage.Text.Trim()), _guid, _KeyWord);
                    }

                    // Paging and export stay disabled until the response or the timeout re-enables
                    // them through initSearchBtn.
                    btnLast.Enabled = false;
                    btnLast.BackgroundImage = Resource.last_disable;
                    btnNext.Enabled = false;
                    btnNext.BackgroundImage = Resource.next_disable;

                    btnFirst.Enabled = false;
                    btnFirst.BackgroundImage = Resource.first_disable;
                    btnPre.Enabled = false;

                    btnPre.BackgroundImage = Resource.forward_disable;
                    btnSkip.Enabled = false;
                    btnSkip.BackgroundImage = Resource.TurnTo_disable;
                    btnExport.Enabled = false;
                    btnExport.BackgroundImage = Resource.export_disable;
                    btnExport.ForeColor = Color.FromArgb(115, 119, 147);
                    lblPageCount.ForeColor = Color.FromArgb(115, 119, 147);
                    lblRecordCount.ForeColor = lblPageCount.ForeColor;    
                    txtCurrentPage.Enabled = false;

                    // The same BingExporting request as for an export is sent with each page load.
                    ReportingPluginBusinessRequest request2 = new ReportingPluginBusinessRequest();
                    request2.SetCommandGUID(GlobalCommandName.GUID);
                    request2.SetCommandName("BingExporting");
                    request2.IsExport = true;
                    _pBusinessCenter.ProcessBusinessData(request2);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LoadData", 0, ex.Message + ex.StackTrace);
                // On failure the request is dropped and ReleaseQuery closes the window.
                _queryWork = false;
                this.Invoke(new MethodInvoker(delegate
                {
                    ReleaseQuery();
                }));
            }
        }
        #endregion
        //导出按钮btnExport可用性影响导出按钮的显示
        private void btnExport_EnabledChanged(object sender, EventArgs e)
        {
            // btnExportMore follows btnExport, so the format menu is available only when plain
            // export is.
            if (btnExport.Enabled)
            {
                btnExport.BackgroundImage = Resource.export;
                btnExport.ForeColor = Color.FromArgb(26, 29, 41);
                btnExportMore.BackgroundImage = Resource.export_more;
            }
            else
            {
                btnExport.BackgroundImage = Resource.export_disable;
                btnExportMore.BackgroundImage = Resource.export_more_disable;
                btnExport.ForeColor = Color.FromArgb(115, 119, 147);
            }
            btnExportMore.Enabled = btnExport.Enabled;

        }

        /// <summary>
        /// Re-enables paging and export after a request ends, then disables what the current page
        /// rules out. Example: page 1 of 3 turns off First and Previous, page 3 of 3 turns off Next
        /// and Last, and page 2 of 3 leaves all of them on.
        /// </summary>
        private void initSearchBtn()
        {
            this.Invoke(new MethodInvoker(delegate
            {
                if (ucVoicePlay1 != null)
                {
                    ucVoicePlay1.Enabled = true;
                    ucVoicePlay1.SetPlayBtnImg();
                }
                
                btnLast.Enabled = true;
                btnLast.BackgroundImage = Resource.last;


                btnNext.Enabled = true;
                btnNext.BackgroundImage = Resource.next;

                btnFirst.Enabled = true;
                btnFirst.BackgroundImage = Resource.first;
                btnPre.Enabled = true;

                btnPre.BackgroundImage = Resource.forward;
                btnSkip.Enabled = true;
                btnSkip.BackgroundImage = Resource.TurnTo;
                btnExport.Enabled = true;
                lblPageCount.ForeColor = Color.FromArgb(26, 29, 41);
                lblRecordCount.ForeColor = lblPageCount.ForeColor;             
                txtCurrentPage.Enabled = true;
                // With no pages, or a single page on screen, all paging controls are off. Export
                // stays on unless there are no pages.
                if (_pageNum == 0 || (_pageNum == 1 && _pageNum == _pageCurrent))
                {
                    btnLast.Enabled = false;
                    btnLast.BackgroundImage = Resource.last_disable;

                    btnNext.Enabled = false;
                    btnNext.BackgroundImage = Resource.next_disable;

                    btnFirst.Enabled = false;
                    btnFirst.BackgroundImage = Resource.first_disable;
                    btnPre.Enabled = false;

                    btnPre.BackgroundImage = Resource.forward_disable;
                    btnSkip.Enabled = false;
                    btnSkip.BackgroundImage = Resource.TurnTo_disable;

                    if (_pageNum == 0)
                    {
                        btnExport.Enabled = false;
                    }
                    lblPageCount.ForeColor = Color.FromArgb(115, 119, 147);
                    lblRecordCount.ForeColor = Color.FromArgb(115, 119, 147);
                    txtCurrentPage.Enabled = false;
                }
                //如果是最后一页和第一页分别禁用
                if (_pageNum == _pageCurrent)
                {
                    btnLast.Enabled = false;
                    btnLast.BackgroundImage = Resource.last_disable;

                    btnNext.Enabled = false;
                    btnNext.BackgroundImage = Resource.next_disable;
                }
                if (1 == _pageCurrent)
                {
                    btnFirst.Enabled = false;
                    btnFirst.BackgroundImage = Resource.first_disable;
                    btnPre.Enabled = false;

                    btnPre.BackgroundImage = Resource.forward_disable;
                }
            }));
        }

        /// <summary>
        /// Packs a dotted IPv4 string into a number with the first part in the high byte, by
        /// writing each part as two hex digits and parsing the joined text. Example: parts 1, 2, 3
        /// and 4 give hex 01020304, which is 16909060. Text with fewer than four parts is logged
        /// and gives 0.
        /// </summary>
        private uint IPToUInt32(String str)
        {
            try
            {
                uint _Phone = 0;
                String[] ipClass = str.Split(new Char[] { '.' });
                String ip1 = int.Parse(ipClass[0]).ToString("X");
                String ip2 = int.Parse(ipClass[1]).ToString("X");
                String ip3 = int.Parse(ipClass[2]).ToString("X");
                String ip4 = int.Parse(ipClass[3]).ToString("X");
                String strIP = ip1.PadLeft(2, '0') + ip2.PadLeft(2, '0') + ip3.PadLeft(2, '0') + ip4.PadLeft(2, '0');
                _Phone = System.Convert.ToUInt32(strIP, 16);
                return _Phone;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "IPToUInt32", 0, ex.Message + ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 响应菜单点击查询前清空历史数据
        /// </summary>
        /// <param name="paras">查询参数</param>
        public void ReportQueryCondition(BusinessCenter.ReportingPluginBusinessRequest paras)
        {
            // Column names are reloaded, so any language change since the last query is picked up.
            InitQueryResult();
            // Entry point of a new query: it stores the filters, resets paging and the chunk
            // stores, then sends the count query for the selected type on the UI thread.
            _isCancled = false;
            // Conditions are kept in fields so paging and export repeat the same query.
            _messageType = paras.MessageType;

            _senderID = paras.SenderID;
            _targetID = paras.TargetID;
            _startTime = paras.StartTime;
            _endTime = paras.EndTime;
            _KeyWord = paras.KeyWord;
            //查询的时候
            defaultQueryCondition();
            // _pageNum 0 keeps LoadData idle until a count answer sets paging.
            _pageNum = 0;
            count = 0;
            _msgDataList.Clear();
            _alarmDataList.Clear();
            _emgDataList.Clear();
            _overSpeedDataList.Clear();
            queryType = paras.QueryName;
            _playstate = 2;

            // While a query is running, no new request is sent.
            if (!queryType.Equals(string.Empty) && !_queryWork)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    setSearchBtn(false);
                }));

                _queryWork = true;
                if (_timeOut != null)
                {
                    _timeOut.Dispose();
                }
                // One-shot timeout for the count query. Each data chunk restarts it through
                // StartTimer.
                _timeOut = new System.Threading.Timer(_timerDelegate, null, _maxtimeOutSec, Timeout.Infinite);
                //记录查询
                try
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        string strMsg = GetLanguageName("ReportingPlugin", "msgBingQuery");
                        showQueryForm(0, strMsg, "");
                        ucVoicePlay1.ResetStatus();
                        // The GUID is issued inside the UI delegate, just before the count request
                        // that carries it.
                        _guid = GlobalCommandName.GUID;

                        // Call reports need the player panel, so it is grown back if an earlier
                        // report collapsed it.
                        if (queryType.Equals(QueryEnum.Call.ToString()) && _havePlayRight && pnlMsgReportSearch.Height < 77)
                        {
                            pnlMsgReportSearch.Height = 77;
                        }

                        if (queryType.Equals(QueryEnum.Call.ToString()))
                        {
                            _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.Call);
                            // The request's own filters are sent here; they are equal to the
                            // fields stored above.
                            reportingPluginBusiness.LogRecordCountQuery(_modeType, paras.MessageType, paras.StartTime, paras.EndTime, paras.SenderID, paras.TargetID, "", "", _guid, "");
                            ResetQueryResult(_callResult);
                        }
                        else if (queryType.Equals(QueryEnum.Message.ToString()))
                        {
                            _modeType = (uint)ModelEnum.Message;
                            reportingPluginBusiness.LogRecordCountQuery(_modeType, paras.MessageType, paras.StartTime, paras.EndTime, paras.SenderID, paras.TargetID, "", "", _guid, _KeyWord);
                            ResetQueryResult(_messageResult);
                        }
                        else if (queryType.Equals(QueryEnum.RRS.ToString()))
                        {
                            _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.RRS);
                            reportingPluginBusiness.LogRecordCountQuery(_modeType, paras.MessageType, paras.StartTime, paras.EndTime, paras.SenderID, paras.TargetID, "", "", _guid, "");
                            ResetQueryResult(_rrsResult);
                        }
                        else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
                        {
                            // The geofence alarm type is kept for paging and export.
                            _geoAlarmType = paras.MessageType;
                            // Geofence counts take the message type as their alarm filter.
                            reportingPluginBusiness.GeofencingAlarmCountQuery(paras.MessageType, paras.SenderID, paras.StartTime, paras.EndTime,  _guid);
                            ResetQueryResult(_regionAlarmResult);
                        }
                        else if (queryType.Equals(QueryEnum.Emegency.ToString()))
                        {
                            // Emergency counts send whatever _modeType holds; initGridCol sets it
                            // to 0x02 when the emergency report is selected.
                            reportingPluginBusiness.EmergencyAlarmCountQuery(paras.SenderID, _modeType, paras.StartTime, paras.EndTime, _guid);
                            ResetQueryResult(_emergencyResult);
                        }
                        else if (queryType.Equals(QueryEnum.All.ToString()))
                        {
                            _modeType = (uint)ModelEnum.All;
                            reportingPluginBusiness.LogRecordCountQuery(_modeType, paras.MessageType, paras.StartTime, paras.EndTime, paras.SenderID, paras.TargetID, "", "", _guid, "");
                            ResetQueryResult(_allResult);
                        }
                        else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
                        {
                            // The alarm status filter is kept for paging and export.
                            _alarmStatus = paras.AlarmStatus;
                            reportingPluginBusiness.OverSpeedAlarmCountQuery(_alarmStatus, paras.SenderID,  paras.StartTime, paras.EndTime, _guid);
                            ResetQueryResult(_overSpeedResult);
                        }
                        else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
                        {
                            _modeType = EnumTool.ToValue<ModelEnum>(ModelEnum.System);
                            reportingPluginBusiness.LogRecordCountQuery(_modeType, paras.MessageType, paras.StartTime, paras.EndTime, paras.SenderID, paras.TargetID, "", "", _guid, "");
                            ResetQueryResult(_telemetryResult);
                        }

                    }));
                }
                catch (Exception ex)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ReportQueryCondition", 0, ex.Message + ex.StackTrace);
                    // On failure the pager shows no pages and the query state is released.
                    _queryWork = false;
                    this.Invoke(new Action(delegate
                    {
                        lblPageCount.Text = "/0";
                        lblPageCount.ForeColor = Color.FromArgb(115, 119, 147);
                        txtCurrentPage.Text = "";
                        lblRecordCount.Text=string.Empty;
                    }));

                    this.Invoke(new MethodInvoker(delegate
                    {
                        ReleaseQuery();
                    }));
                }
            }
        }
        private void ReportingControl_SizeChanged(object sender, EventArgs e)
        {
        }

        private void txtCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the page box acts like the jump button.
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// 显示TipsForm 提示信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="text"></param>
        private void showTipsForm(int type, string text)
        {
            // The window is built inside Invoke, so this can be called from any thread.
            this.Invoke(new Action(delegate
            {
                // Only one tip window is open at a time; any open tip or query window is closed
                // first.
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
                _tipsFrm = new ControlFactroy.TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
                _tipsFrm.Name = (_tipsKey++).ToString();
                _tipsFrm.ShowInTaskbar = false;
                _tipsFrm.StartPosition = FormStartPosition.Manual;
                Screen tempScreen = Screen.FromControl(this);
                // The tip is centred on the screen with a 282-px offset, 102 px from the top.
                // Example: screen left 0, width 1920, tip width 400 gives (282 + 1920 - 400) / 2 =
                // 901.
                int left = tempScreen.Bounds.Left + (282 + tempScreen.Bounds.Width - _tipsFrm.Width) / 2;
                _tipsFrm.Location = new Point(left, 102);
                // Shown with this control as its owner.
                _tipsFrm.Show(this);
            }));
        }

        /// <summary>
        /// 显示处于查询中的提示信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="text"></param>
        /// <param name="text2"></param>
        private void showQueryForm(int type, string text, string text2)
        {
            this.Invoke(new Action(delegate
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
                // text2 is the Cancel label during an export and empty for queries and downloads.
                _tipsQuery = new ControlFactroy.TipsQueryForm(type, text, text2);
                _tipsQuery.Name = (_tipsKey++).ToString();
                // The cancel handler is attached to each new query window.
                _tipsQuery.OnCancelEventArgs += new TipsQueryForm.OnCancelEventHandler(_messageInfo_OnCancelEventArgs);
                _tipsQuery.ShowInTaskbar = false;
                _tipsQuery.StartPosition = FormStartPosition.Manual;
                Screen tempScreen = Screen.FromControl(this);
                int left = tempScreen.Bounds.Left + (282 + tempScreen.Bounds.Width - _tipsQuery.Width) / 2;
                _tipsQuery.Location = new Point(left, 102);
                _tipsQuery.Show(this);


            }));
        }

        public void ReportQuerySelect(BusinessCenter.ReportingPluginBusinessRequest paras)
        {
            // Switching to another report type clears the pager and rebuilds the grid; reselecting
            // the same type keeps it.
            if (!queryType.Equals(paras.QueryName))
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    setSearchBtn(false);
                    lblPageCount.Text = "/0";            
                    txtCurrentPage.Text = "";
                    lblRecordCount.Text = string.Empty;
                }));
                // initGridCol makes its own Invoke and runs after the labels have been reset.
                initGridCol(paras.QueryName);
            }
        }

        private void txtCurrentPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtCurrentPage.ImeMode = System.Windows.Forms.ImeMode.Off;//只允许输入数字  
            // Only digits and backspace are accepted.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void txtCurrentPage_TextChanged(object sender, EventArgs e)
        {
            if (txtCurrentPage.Text.Trim().Length > 0)
            {
                // Values outside 1 to _pageNum clear the box.
                if (int.Parse(txtCurrentPage.Text.Trim()) > _pageNum || int.Parse(txtCurrentPage.Text.Trim()) <= 0)
                {
                    txtCurrentPage.Text = "";
                }
            }
        }
        #region 处理与服务器连接的状态变化
        public void HaveReConnectionEvent(bool isConected)
        {
            try
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    // On disconnect the running query, playback and export all stop. On reconnect
                    // only the player is re-enabled.
                    if (!isConected)
                    {
                        if (_tipsQuery != null)
                        {
                            _tipsQuery.Close();
                            _tipsQuery.Dispose();
                        }
                        ReleaseQuery();
                        if (ucVoicePlay1 != null)
                        {
                            ucVoicePlay1.ResetStatus();
                        }
                        //客户端停止导出报表服务
                        if (_exportThread != null)
                        {
                            _exportThread.Abort();
                        }
                    }
                    else
                    {
                        if (ucVoicePlay1 != null)
                        {
                            ucVoicePlay1.Enabled = true;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "HaveReConnectionEvent", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds every language-dependent text on the UI thread: the export label, the column
        /// names, the grid headers, the re-localized cached cells and the export menu.
        /// </summary>
        public void LanguageChange()
        {
            this.Invoke(new Action(delegate
            {
                btnExport.Text = " " + GetLanguageName("ReportingPlugin", "btnExportText");
                // Names are reloaded before headers are set and cached rows re-localized, since
                // both read from them.
                InitQueryResult();
                initGridColName(queryType);
                changedgvMsgReportContent();
                if (exportMenuStrip != null)
                {
                    exportMenuStrip.SetLanguageChange();
                }
            }));
        }

        #region 修改日志报表值内容和状态都是变成英文的问题
        /// <summary>
        /// Re-localizes the cached over-speed and status tables from their raw key columns. Because
        /// the grid is bound to the cached table, the visible grid changes too while it shows one
        /// of them.
        /// </summary>
        private void changedgvMsgReportContent()
        {
            try
            {
                if (_overSpeedResult.QueryResultData != null)
                {
                    foreach (DataRow row in _overSpeedResult.QueryResultData.Rows)
                    {
                        // The status text in column 2 is rebuilt from the raw status kept in
                        // hidden column 7. Padding rows match neither value and are left alone.
                        if (row[7].ToString() == "Alarm")
                        {
                            row[2] = GetLanguageName("ReportingPlugin", "txtOverSpeedAlarm");
                        }
                        else if (row[7].ToString() == "UnAlarm")
                        {
                            row[2] = GetLanguageName("ReportingPlugin", "txtOverSpeedUnAlarm");
                        }

                    }
                }
                if (_rrsResult.QueryResultData != null)
                {
                    foreach (DataRow row in _rrsResult.QueryResultData.Rows)
                    {
                        if (row[3] != null)
                        {
                            // Column 4 keeps the raw value. Only "0" and "1" are re-localized
                            // here, so padding rows stay empty.
                            if (row[4].ToString().Equals("0"))
                            {
                                row[3] = GetLanguageName("ReportingPlugin", "strOffline");
                            }
                            else if (row[4].ToString().Equals("1"))
                            {
                                row[3] = GetLanguageName("ReportingPlugin", "strOnline");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "changedgvMsgReportContent", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion


        #region 统计信息的语言的切换操作
        /// <summary>
        /// 统计信息的语言的切换
        /// </summary>
        /// <param name="selectName"></param>
        private void initGridColName(string selectName)
        {
            // Picks, by the current queryType, the cache whose names go to the headers.
            if (queryType.Equals(QueryEnum.Message.ToString()))
            {
                SetDatagridvieHeaderText(_messageResult);
            }
            else if (queryType.Equals(QueryEnum.RRS.ToString()))
            {
                SetDatagridvieHeaderText(_rrsResult);
            }
            else if (queryType.Equals(QueryEnum.RegionAlarm.ToString()))
            {
                SetDatagridvieHeaderText(_regionAlarmResult);
            }
            else if (queryType.Equals(QueryEnum.Emegency.ToString()))
            {
                SetDatagridvieHeaderText(_emergencyResult);
            }
            else if (queryType.Equals(QueryEnum.All.ToString()))
            {
                SetDatagridvieHeaderText(_allResult);
            }
            else if (queryType.Equals(QueryEnum.OverSpeed.ToString()))
            {
                SetDatagridvieHeaderText(_allResult);
            }
            else if (queryType.Equals(QueryEnum.Telemetry.ToString()))
            {
                SetDatagridvieHeaderText(_telemetryResult);
            }
            else
            {
                SetDatagridvieHeaderText(_callResult);
            }
        }

        /// <summary>
        /// 统计信息的语言的切换
        /// </summary>
        /// <param name="qr"></param>
        private void SetDatagridvieHeaderText(QueryResult qr)
        {
            // Headers are renamed only when the grid has exactly as many columns as names. Grids
            // with a hidden key column have one more and keep their headers. Column 0 keeps its
            // header.
            if (dgvMsgReport.ColumnCount == qr.CollumnCount)
            {             
                for (int i = 1; i < qr.CollumnCount; i++)
                {
                    // Example: a message grid has 6 columns and 6 names, so headers 1 to 5 are
                    // renamed; a status grid has 5 columns for 4 names and keeps its headers.
                    dgvMsgReport.Columns[i].HeaderText = qr.CollunmNameList[i];
                }
            }
        }

        /// <summary>
        /// 初始化统计列
        /// </summary>
        private void InitQueryResult()
        {
            try
            {
                #region 初始化统计列
                // Cleared first, so rebuilding after a language change starts from empty lists.
                _messageResult.CollunmNameList.Clear();
                _rrsResult.CollunmNameList.Clear();
                _callResult.CollunmNameList.Clear();
                _telemetryResult.CollunmNameList.Clear();
                _regionAlarmResult.CollunmNameList.Clear();
                _emergencyResult.CollunmNameList.Clear();
                _allResult.CollunmNameList.Clear();
                _overSpeedResult.CollunmNameList.Clear();


                string unitName = string.Empty;

                //状态
                #region 状态
                try
                {
                    // Each report has its own try, so a missing resource leaves only that report's
                    // names incomplete.
                    _rrsResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _rrsResult.CollunmNameList.Add(1, GetLanguageName("tmReportColumnDevName"));
                    _rrsResult.CollunmNameList.Add(2, GetLanguageName("tmReportColumnTime"));
                    _rrsResult.CollunmNameList.Add(3, GetLanguageName("tmReportColumnSatus"));

                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, ((QueryEnum.RRS).ToString() + " Language has no resource"));
                }
                #endregion

                //限速报警
                try
                {
                    // unitName is set here and reused by the telemetry block below, so this block
                    // must stay before it.
                    unitName = string.Format("SpeedUnit{0}", ClientConfig.AppConfig.GetInstance.Unit);

                    // The unit resource key is SpeedUnit followed by the configured unit, and each
                    // speed header reads as name(unit).
                    string speedAlarm = string.Format("{0}({1})", GetLanguageName("reportColspeedAlarmSpeed"), GetLanguageName(unitName));
                    string speedAlarmConfig = string.Format("{0}({1})", GetLanguageName("reportColspeedAlarmConfigSpeed"), GetLanguageName(unitName));
                    // Indexes 0 to 6 line up with dr[0] to dr[6] in SetOverSpeedDataToDataTable;
                    // the raw status column 7 has no name.
                    _overSpeedResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _overSpeedResult.CollunmNameList.Add(1, GetLanguageName("reportColAlarmName"));
                    _overSpeedResult.CollunmNameList.Add(2, GetLanguageName("reportColspeedAlarmStatus"));
                    _overSpeedResult.CollunmNameList.Add(3, GetLanguageName("reportColAlarmTime"));
                    _overSpeedResult.CollunmNameList.Add(4, GetLanguageName("reportColspeedUnAlarmTime"));
                    _overSpeedResult.CollunmNameList.Add(5, speedAlarm);
                    _overSpeedResult.CollunmNameList.Add(6, speedAlarmConfig);
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, ((QueryEnum.OverSpeed).ToString() + " Language has no resource"));
                }
                #region 紧急告警
                try
                {
                    // Seven names for the seven cells that SetEmgDataToDataTable fills.
                    _emergencyResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _emergencyResult.CollunmNameList.Add(1, GetLanguageName("reportColAlarmName"));
                    _emergencyResult.CollunmNameList.Add(2, GetLanguageName("reportColAlarmTime"));
                    _emergencyResult.CollunmNameList.Add(3, GetLanguageName("reportColEmgLocker"));
                    _emergencyResult.CollunmNameList.Add(4, GetLanguageName("reportColEmgLockTime"));
                    _emergencyResult.CollunmNameList.Add(5, GetLanguageName("reportColEmgDealManID"));
                    _emergencyResult.CollunmNameList.Add(6, GetLanguageName("reportColEmgDealTime"));
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, ((QueryEnum.Emegency).ToString() + " Language has no resource"));
                }
                #endregion


                #region 区域报警
                try
                {
                    // Five names for the five geofence cells.
                    _regionAlarmResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _regionAlarmResult.CollunmNameList.Add(1, GetLanguageName("reportColAlarmName"));
                    _regionAlarmResult.CollunmNameList.Add(2, GetLanguageName("reportColAlarmTime"));
                    _regionAlarmResult.CollunmNameList.Add(3, GetLanguageName("reportColAlarmRule"));
                    _regionAlarmResult.CollunmNameList.Add(4, GetLanguageName("reportColAlarmContent"));
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, (QueryEnum.RegionAlarm).ToString() + " Language has no resource");
                }
                #endregion

                #region 短信
                try
                {
                    // Six names; column 5 holds the type that CREPORTMsgList localizes.
                    _messageResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _messageResult.CollunmNameList.Add(1, GetLanguageName("tmReportColumnSendName"));
                    _messageResult.CollunmNameList.Add(2, GetLanguageName("tmReportColumnRecieveName"));
                    _messageResult.CollunmNameList.Add(3, GetLanguageName("tmReportColumnSendTime"));
                    _messageResult.CollunmNameList.Add(4, GetLanguageName("tmReportColumnTMContent"));
                    _messageResult.CollunmNameList.Add(5, GetLanguageName("tmReportColumnTMType"));
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, (QueryEnum.Message).ToString() + " Language has no resource");
                }
                #endregion

                #region 通话
                try
                {
                    // Six names; the hidden path column follows as a seventh.
                    _callResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _callResult.CollunmNameList.Add(1, GetLanguageName("tmReportColumnCallFrom"));
                    _callResult.CollunmNameList.Add(2, GetLanguageName("tmReportColumnCalled"));
                    _callResult.CollunmNameList.Add(3, GetLanguageName("tmReportColumnCallType"));
                    _callResult.CollunmNameList.Add(4, GetLanguageName("tmReportColumnBeginTime"));
                    _callResult.CollunmNameList.Add(5, GetLanguageName("tmReportColumnSpanTime"));
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, (QueryEnum.Call).ToString() + " Language has no resource");
                }
                #endregion

                #region 遥测
                try
                {
                    // Nine names for the nine telemetry cells; the speed header carries the unit.
                    string telemetrySpeed = string.Format("{0}({1})", GetLanguageName("telemetryReportColumnSpeed"), GetLanguageName(unitName));
                    _telemetryResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _telemetryResult.CollunmNameList.Add(1, GetLanguageName("telemetryReportColumnSender"));
                    _telemetryResult.CollunmNameList.Add(2, GetLanguageName("telemetryReportColumnReportTime"));
                    _telemetryResult.CollunmNameList.Add(3, GetLanguageName("telemetryReportColumnGPSTime"));
                    _telemetryResult.CollunmNameList.Add(4, GetLanguageName("telemetryReportColumnLongitude"));
                    _telemetryResult.CollunmNameList.Add(5, GetLanguageName("telemetryReportColumnLatitude"));
                    _telemetryResult.CollunmNameList.Add(6, telemetrySpeed);
                    _telemetryResult.CollunmNameList.Add(7, GetLanguageName("telemetryReportColumnStatus"));
                    _telemetryResult.CollunmNameList.Add(8, GetLanguageName("telemetryReportColumnMessage"));
                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, (QueryEnum.Telemetry).ToString() + " Language has no resource");
                }
                #endregion


                #region 全部
                try
                {
                    // Four names for serial, module, time and content.
                    _allResult.CollunmNameList.Add(0, GetLanguageName("tmReportColumnSerial"));
                    _allResult.CollunmNameList.Add(1, GetLanguageName("tmReportColumnModuleName"));
                    _allResult.CollunmNameList.Add(2, GetLanguageName("tmReportColumnTime"));
                    _allResult.CollunmNameList.Add(3, GetLanguageName("tmReportColumnContent"));

                }
                catch (Exception)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, (QueryEnum.All).ToString() + " Language has no resource");
                }
                #endregion
                #endregion


            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "InitQueryResult", 0, ex.Message + ex.StackTrace);
            }
        }

        #endregion

        private void btnExportMore_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu opens at the button's right edge, halfway down.
                exportMenuStrip.ShowMenu(btnExportMore, new Point(btnExportMore.Width, btnExportMore.Height / 2));
            }
            catch (Exception ex)
            {

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "btnExportMore_Click", 0, ex.Message + ex.StackTrace);
            }
        }

        #region 组件设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only when disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The player panel is created at height 0, so the constructor and
        /// initGridCol decide whether it shows, and the grid fills pnlMsgReportBody above a 66-px
        /// pager panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlMessageReport = new System.Windows.Forms.Panel();
            this.pnlMsgReportBody = new System.Windows.Forms.Panel();
            this.dgvMsgReport = new ControlFactroy.DataGridViewExt();
            this.pnlPageBottom = new System.Windows.Forms.Panel();
            this.lblRecordCount = new System.Windows.Forms.Label();
            this.btnExportMore = new ControlFactroy.MyButton();
            this.btnExport = new ControlFactroy.MyButton();
            this.btnSkip = new ControlFactroy.MyButton();
            this.lblPageCount = new System.Windows.Forms.Label();
            this.txtCurrentPage = new System.Windows.Forms.TextBox();
            this.btnFirst = new ControlFactroy.MyButton();
            this.btnLast = new ControlFactroy.MyButton();
            this.btnPre = new ControlFactroy.MyButton();
            this.btnNext = new ControlFactroy.MyButton();
            this.pnlMsgReportSearch = new System.Windows.Forms.Panel();
            this.ucVoicePlay1 = new UCVoicePlay();
            this.pbxSearch = new System.Windows.Forms.PictureBox();
            this.pnlMessageReport.SuspendLayout();
            this.pnlMsgReportBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMsgReport)).BeginInit();
            this.pnlPageBottom.SuspendLayout();
            this.pnlMsgReportSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMessageReport
            // 
            this.pnlMessageReport.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlMessageReport.Controls.Add(this.pnlMsgReportBody);
            this.pnlMessageReport.Controls.Add(this.pnlMsgReportSearch);
            this.pnlMessageReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMessageReport.Location = new System.Drawing.Point(0, 0);
            this.pnlMessageReport.Name = "pnlMessageReport";
            this.pnlMessageReport.Size = new System.Drawing.Size(785, 556);
            this.pnlMessageReport.TabIndex = 5;
            // 
            // pnlMsgReportBody
            // 
            this.pnlMsgReportBody.Controls.Add(this.dgvMsgReport);
            this.pnlMsgReportBody.Controls.Add(this.pnlPageBottom);
            this.pnlMsgReportBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMsgReportBody.Location = new System.Drawing.Point(0, 0);
            this.pnlMsgReportBody.Name = "pnlMsgReportBody";
            this.pnlMsgReportBody.Size = new System.Drawing.Size(785, 556);
            this.pnlMsgReportBody.TabIndex = 1;
            // 
            // dgvMsgReport
            // 
            this.dgvMsgReport.AllowUserToAddRows = false;
            this.dgvMsgReport.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.FromArgb(232, 233, 247);
            alternatingRowsStyle.ForeColor = System.Drawing.Color.Black;
            alternatingRowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            alternatingRowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvMsgReport.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvMsgReport.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMsgReport.BackgroundColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.dgvMsgReport.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvMsgReport.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMsgReport.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvMsgReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.White;
            defaultCellStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.Color.Black;
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(229, 196, 79);
            defaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMsgReport.DefaultCellStyle = defaultCellStyle;
            this.dgvMsgReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMsgReport.GridColor = System.Drawing.Color.White;
            this.dgvMsgReport.Location = new System.Drawing.Point(0, 0);
            this.dgvMsgReport.MultiSelect = false;
            this.dgvMsgReport.Name = "dgvMsgReport";
            this.dgvMsgReport.ReadOnly = true;
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMsgReport.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvMsgReport.RowHeadersVisible = false;
            this.dgvMsgReport.RowTemplate.Height = 28;
            this.dgvMsgReport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMsgReport.Size = new System.Drawing.Size(785, 490);
            this.dgvMsgReport.TabIndex = 39;
            // 
            // pnlPageBottom
            // 
            this.pnlPageBottom.BackColor = System.Drawing.Color.FromArgb(172, 179, 234);
            this.pnlPageBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPageBottom.Controls.Add(this.lblRecordCount);
            this.pnlPageBottom.Controls.Add(this.btnExportMore);
            this.pnlPageBottom.Controls.Add(this.btnExport);
            this.pnlPageBottom.Controls.Add(this.btnSkip);
            this.pnlPageBottom.Controls.Add(this.lblPageCount);
            this.pnlPageBottom.Controls.Add(this.txtCurrentPage);
            this.pnlPageBottom.Controls.Add(this.btnFirst);
            this.pnlPageBottom.Controls.Add(this.btnLast);
            this.pnlPageBottom.Controls.Add(this.btnPre);
            this.pnlPageBottom.Controls.Add(this.btnNext);
            this.pnlPageBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPageBottom.Location = new System.Drawing.Point(0, 490);
            this.pnlPageBottom.Name = "pnlPageBottom";
            this.pnlPageBottom.Size = new System.Drawing.Size(785, 66);
            this.pnlPageBottom.TabIndex = 38;
            // 
            // lblRecordCount
            // 
            this.lblRecordCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRecordCount.AutoSize = true;
            this.lblRecordCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecordCount.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblRecordCount.Location = new System.Drawing.Point(438, 22);
            this.lblRecordCount.Name = "lblRecordCount";
            this.lblRecordCount.Size = new System.Drawing.Size(26, 21);
            this.lblRecordCount.TabIndex = 9;
            this.lblRecordCount.Text = "/0";
            // 
            // btnExportMore
            // 
            this.btnExportMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportMore.BackgroundImage = Resource.export_more;
            this.btnExportMore.BackMouseDownImage = null;
            this.btnExportMore.BackMouseOnImage = Resource.export_more;
            this.btnExportMore.BackNormalImage = Resource.export_more;
            this.btnExportMore.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.btnExportMore.Location = new System.Drawing.Point(98, 12);
            this.btnExportMore.Name = "btnExportMore";
            this.btnExportMore.Size = new System.Drawing.Size(29, 40);
            this.btnExportMore.TabIndex = 8;
            this.btnExportMore.UseVisualStyleBackColor = true;
            this.btnExportMore.Click += new System.EventHandler(this.btnExportMore_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.BackgroundImage = Resource.export;
            this.btnExport.BackMouseDownImage = Resource.export;
            this.btnExport.BackMouseOnImage = Resource.export;
            this.btnExport.BackNormalImage = Resource.export;
            this.btnExport.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.btnExport.Location = new System.Drawing.Point(16, 12);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(81, 40);
            this.btnExport.TabIndex = 8;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkip.BackgroundImage = Resource.TurnTo;
            this.btnSkip.BackMouseDownImage = Resource.TurnTo_down;
            this.btnSkip.BackMouseOnImage = Resource.TurnTo_on;
            this.btnSkip.BackNormalImage = Resource.TurnTo;
            this.btnSkip.Location = new System.Drawing.Point(620, 17);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(25, 30);
            this.btnSkip.TabIndex = 6;
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblPageCount
            // 
            this.lblPageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPageCount.AutoSize = true;
            this.lblPageCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPageCount.ForeColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.lblPageCount.Location = new System.Drawing.Point(647, 22);
            this.lblPageCount.Name = "lblPageCount";
            this.lblPageCount.Size = new System.Drawing.Size(26, 21);
            this.lblPageCount.TabIndex = 5;
            this.lblPageCount.Text = "/0";
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCurrentPage.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.txtCurrentPage.Location = new System.Drawing.Point(565, 20);
            this.txtCurrentPage.Name = "txtCurrentPage";
            this.txtCurrentPage.Size = new System.Drawing.Size(55, 25);
            this.txtCurrentPage.TabIndex = 4;
            this.txtCurrentPage.TextChanged += new System.EventHandler(this.txtCurrentPage_TextChanged);
            this.txtCurrentPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCurrentPage_KeyDown);
            this.txtCurrentPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurrentPage_KeyPress);
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFirst.BackgroundImage = Resource.first;
            this.btnFirst.BackMouseDownImage = Resource.first_down;
            this.btnFirst.BackMouseOnImage = Resource.first_on;
            this.btnFirst.BackNormalImage = Resource.first;
            this.btnFirst.Location = new System.Drawing.Point(500, 17);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(31, 30);
            this.btnFirst.TabIndex = 3;
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnLast
            // 
            this.btnLast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLast.BackgroundImage = Resource.last;
            this.btnLast.BackMouseDownImage = Resource.last_down;
            this.btnLast.BackMouseOnImage = Resource.last_on;
            this.btnLast.BackNormalImage = Resource.last;
            this.btnLast.Location = new System.Drawing.Point(736, 17);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(31, 30);
            this.btnLast.TabIndex = 2;
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnPre
            // 
            this.btnPre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPre.BackgroundImage = Resource.forward;
            this.btnPre.BackMouseDownImage = Resource.forward_down;
            this.btnPre.BackMouseOnImage = Resource.forward_on;
            this.btnPre.BackNormalImage = Resource.forward;
            this.btnPre.Location = new System.Drawing.Point(534, 17);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(31, 30);
            this.btnPre.TabIndex = 1;
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackgroundImage = Resource.next;
            this.btnNext.BackMouseDownImage = Resource.next_down;
            this.btnNext.BackMouseOnImage = Resource.next_on;
            this.btnNext.BackNormalImage = Resource.next;
            this.btnNext.Location = new System.Drawing.Point(702, 17);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(31, 30);
            this.btnNext.TabIndex = 0;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlMsgReportSearch
            // 
            this.pnlMsgReportSearch.BackColor = System.Drawing.Color.FromArgb(221, 224, 244);
            this.pnlMsgReportSearch.Controls.Add(this.ucVoicePlay1);
            this.pnlMsgReportSearch.Controls.Add(this.pbxSearch);
            this.pnlMsgReportSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMsgReportSearch.Location = new System.Drawing.Point(0, 0);
            this.pnlMsgReportSearch.Name = "pnlMsgReportSearch";
            this.pnlMsgReportSearch.Padding = new System.Windows.Forms.Padding(10);
            this.pnlMsgReportSearch.Size = new System.Drawing.Size(785, 0);
            this.pnlMsgReportSearch.TabIndex = 0;
            // 
            // ucVoicePlay1
            // 
            this.ucVoicePlay1.BackgroundImage = Resource.replay_bg;
            this.ucVoicePlay1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ucVoicePlay1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucVoicePlay1.Location = new System.Drawing.Point(10, 10);
            this.ucVoicePlay1.Name = "ucVoicePlay1";
            this.ucVoicePlay1.Size = new System.Drawing.Size(761, 0);
            this.ucVoicePlay1.TabIndex = 10;
            // 
            // pbxSearch
            // 
            this.pbxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxSearch.BackColor = System.Drawing.Color.FromArgb(147, 154, 205);
            this.pbxSearch.Location = new System.Drawing.Point(911, 114);
            this.pbxSearch.Margin = new System.Windows.Forms.Padding(0);
            this.pbxSearch.Name = "pbxSearch";
            this.pbxSearch.Size = new System.Drawing.Size(18, 20);
            this.pbxSearch.TabIndex = 9;
            this.pbxSearch.TabStop = false;
            // 
            // ReportingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(26, 29, 41);
            this.Controls.Add(this.pnlMessageReport);
            this.Name = "ReportingControl";
            this.Size = new System.Drawing.Size(785, 556);
            this.Load += new System.EventHandler(this.ReportingControl_Load);
            this.SizeChanged += new System.EventHandler(this.ReportingControl_SizeChanged);
            this.pnlMessageReport.ResumeLayout(false);
            this.pnlMsgReportBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMsgReport)).EndInit();
            this.pnlPageBottom.ResumeLayout(false);
            this.pnlPageBottom.PerformLayout();
            this.pnlMsgReportSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxSearch)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}

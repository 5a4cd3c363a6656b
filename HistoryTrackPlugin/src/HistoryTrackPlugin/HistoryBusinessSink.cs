/*
 * Connects the history-track map, query and record controls to the business center: it registers
 * its processor and protocol stack, turns UI events into business messages, and takes query
 * results back. A query sends a GPS record request tagged with a fresh GUID and starts a
 * two-minute timeout. Response pieces with that GUID are appended to _sortedGpsNodeList until the
 * last piece fills the result views. Playback runs on a BackgroundWorker that walks the list from
 * _playIndex, drawing each node and sleeping _playInterval seconds. _playStatus and
 * _AddMapSuccess, changed by UI and map events, decide whether that loop continues.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessCenter;
using System.ComponentModel;
using System.Threading;
using ClientConfig;
namespace HistoryTrackPlugin
{
    /// <summary>
    /// 历史轨迹Sink
    /// </summary>
    public class HistoryBusinessSink : IHistoryBusinessSink
    {
        /// <summary>
        /// Name returned by the map control for the queried radio; reused as the track name in KML
        /// export.
        /// </summary>
        private String _radioName = String.Empty;
        private HistoryTrackProcessor _pHistoryTrackProcessor = new HistoryTrackProcessor();
        private HistoryProtocalStack _pHistoryTrackStack = new HistoryProtocalStack();

        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// 地图是否添加成功
        /// </summary>
        private bool _AddMapSuccess;

        private object _lock = new object();
        /// <summary>
        /// Filled piecewise by OnGpsRecordQueryResponse in arrival order; it is the single source
        /// for playback, all-track drawing, distance and KML export.
        /// </summary>
        private List<GPSNode> _sortedGpsNodeList = new List<GPSNode>();
        /// <summary>
        /// Next node to draw; it survives a pause, so resuming Play continues from the same node,
        /// and only Stop, a finished run or a new query resets it to 0.
        /// </summary>
        private int _playIndex = 0;

        private UCMapControl _pUCMapControl;
        private UCRecordControl _pUCRecordControl;
        private UCQueryControl _pUCQueryControl;

        private BackgroundWorker _pBackGroundWorker;

        /// <summary>
        /// GUID of the outstanding query; responses with any other GUID are dropped, and the
        /// timeout clears it so late pieces are ignored.
        /// </summary>
        private String _queryCMDGuid = String.Empty;

        private Timer _timeOut;

        private TimerCallback _timerDelegate;

        private PlayStatus _playStatus = PlayStatus.Stop;

        /// <summary>
        /// Seconds between drawn nodes; 0.2 gives a 200 ms sleep per node.
        /// </summary>
        private double _playInterval = 0.2;

        private String className = "HistoryTrackPlugin.HistoryBusinessSink.";

        public HistoryBusinessSink()
        {
            _pHistoryTrackProcessor.SetHistoryBusinessSink(this);
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProcessor(_pHistoryTrackProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pHistoryTrackStack);
            // The callback is created once and reused by every one-shot timeout timer built in
            // _pUCQueryControl_OnQueryGPSData.
            _timerDelegate = new TimerCallback(OnQueryTrackingGPSData);
        }

        ~HistoryBusinessSink()
        {
            _pBusinessCenter.RegisterProcessor(_pHistoryTrackProcessor);
            _pBusinessCenter.RegisterProtocalStack(_pHistoryTrackStack);
        }

        #region UI事件相关定义

        /// <summary>
        /// 地图控件
        /// </summary>
        /// <param name="mapControl"></param>
        public void SetMapControl(UCMapControl mapControl)
        {
            _pUCMapControl = mapControl;
            // Takes whatever record control is set at this moment; SetQueryControl assigns it
            // again, so setting the record control before the query control also reaches the map.
            _pUCMapControl.RecordControl = _pUCRecordControl;
            _pUCMapControl.OnAddMapCompletedEvent += new Action(_pUCMapControl_OnAddMapCompletedEvent);
            _pUCMapControl.OnRadioExportKMLEvent += new Action(_pUCMapControl_OnRadioExportKMLEvent);
        }

        private void _pUCMapControl_OnRadioExportKMLEvent()
        {
            try
            {
                _pUCMapControl.SetHistoryTrackToKml(_radioName, _sortedGpsNodeList);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "_pUCMapControl_OnRadioExportKMLEvent", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// A Play command that arrives while the map is still loading only sets _playStatus; the
        /// worker loop exits at once, and playback starts here when the map finishes.
        /// </summary>
        void _pUCMapControl_OnAddMapCompletedEvent()
        {
            _AddMapSuccess = true;
            if (_playStatus == PlayStatus.Play)//如果地图添加完成之前，有播放指令，则现在开始
            {
                InitBackGroundWorker();
            }
        }

        /// <summary>
        /// 查询控件
        /// </summary>
        /// <param name="queryControl"></param>
        public void SetQueryControl(UCQueryControl queryControl)
        {
            _pUCQueryControl = queryControl;
            if (_pUCMapControl != null)
            {
                _pUCMapControl.RecordControl = _pUCRecordControl;
            }
            _pUCQueryControl.OnQueryGPSData += new Action<GpsQueryParameter>(_pUCQueryControl_OnQueryGPSData);

            _pUCQueryControl.OnPlayGPSData += new Action<PlayStatus>(_pUCQueryControl_OnPlayGPSData);

            _pUCQueryControl.OnPlayInterval += new Action<Double>(_pUCQueryControl_OnPlayInterval);



            _pUCQueryControl.OnCancelQuery += new Action(_pUCQueryControl_OnCancelQuery);

            _pUCQueryControl.OnIsPlayGPSTrackingEvent += new Action<bool>(_pUCQueryControl_OnIsPlayGPSTrackingEvent);

            _pUCQueryControl.OnExport += new Action<ExportParameter>(_pUCQueryControl_OnExport);
        }

        private void _pUCQueryControl_OnExport(ExportParameter parameter)
        {
            PlayGPSTrackingRecord playGPSTrackingRecord = new PlayGPSTrackingRecord();
            playGPSTrackingRecord.SetCommandGUID(GlobalCommandName.GUID);
            playGPSTrackingRecord.SetCommandName("HistoryTrackBingExporting");
            playGPSTrackingRecord.Distance = parameter.Distance;
            playGPSTrackingRecord.ExportMenuItem = parameter.MenuItem;
            _pBusinessCenter.ProcessBusinessData(playGPSTrackingRecord);
        }

        void _pUCQueryControl_OnIsPlayGPSTrackingEvent(bool isEnd)
        {
            PlayGPSTrackingRecord playGPSTrackingRecord = new PlayGPSTrackingRecord();
            playGPSTrackingRecord.SetCommandGUID(GlobalCommandName.GUID);
            playGPSTrackingRecord.SetCommandName("PlayGPSTracking");
            playGPSTrackingRecord.IsEnd = isEnd;
            _pBusinessCenter.ProcessBusinessData(playGPSTrackingRecord);
        }

        void _pUCQueryControl_OnCancelQuery()
        {
            CancelCommand cancelCommand = new CancelCommand();
            cancelCommand.SetCommandName("Cancel Command");
            cancelCommand.SetCommandGUID(_queryCMDGuid);
            _pBusinessCenter.SendBusinessData(cancelCommand, 0);
        }

        void _pUCQueryControl_OnPlayInterval(Double interval)
        {
            _playInterval = interval;
        }

        /// <summary>
        /// 0-播放，1-暂停，2-停止,3-绘制所有轨迹,4-播放按钮可用，暂停、停止按纽不可用
        /// </summary>
        /// <param name="playStatus"></param>
        private void _pUCQueryControl_OnPlayGPSData(PlayStatus playStatus)
        {
            _playStatus = playStatus;
            switch (playStatus)
            {
                case PlayStatus.Play:
                    InitBackGroundWorker();
                    break;
                case PlayStatus.Pause:
                    break;
                case PlayStatus.Stop:
                    DisposeBackGroundWorker();
                    // Resetting to 0 makes the next Play clear the map and start from the first
                    // node.
                    _playIndex = 0;
                    if (_pUCMapControl != null)
                    {
                        _pUCMapControl.ClearHistory();
                    }
                    break;
                case PlayStatus.AllTrack:
                    if (_pUCMapControl != null)
                    {
                        // Only the last 3000 nodes are drawn; with 4500 nodes startIndex is 1500
                        // and indices 1500 to 4499 are sent, and the query control is told the
                        // track was cut.
                        if (_sortedGpsNodeList.Count > 3000)
                        {
                            _pUCQueryControl.ShowAllTrackingCount();
                        }
                        int startIndex = _sortedGpsNodeList.Count - 3000;
                        if (startIndex < 0)
                        {
                            startIndex = 0;
                        }
                        StringBuilder sb = new StringBuilder();
                        for (int pointIndex = startIndex; pointIndex < _sortedGpsNodeList.Count; pointIndex++)
                        {
                            GPSNode gpsNode = _sortedGpsNodeList[pointIndex];
                            String longitude = AppConfig.GetInstance.DoubleToString(gpsNode.Longitude);
                            String latitude = AppConfig.GetInstance.DoubleToString(gpsNode.Latitude);
                            // Each point is appended as longitude, "p", latitude, "F", so the map
                            // control receives one string of all points in order.
                            sb.Append(String.Format("{0}p{1}F", longitude, latitude));
                        }
                        _pUCMapControl.MapControl_MapDrawAllPoint(sb);
                    }
                    break;
                case PlayStatus.Disable:
                    break;
            }
        }

        /// <summary>
        /// Any running worker is cancelled and dropped first, so at most one worker referenced here
        /// draws at a time.
        /// </summary>
        private void InitBackGroundWorker()
        {
            try
            {
                if (_pBackGroundWorker != null)
                {
                    DisposeBackGroundWorker();
                }
                _pBackGroundWorker = new BackgroundWorker();
                _pBackGroundWorker.WorkerSupportsCancellation = true;
                _pBackGroundWorker.DoWork += _pBackGroundWorker_DoWork;
                _pBackGroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_pBackGroundWorker_RunWorkerCompleted);
                _pBackGroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "InitBackGroundWorker", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        private void DisposeBackGroundWorker()
        {
            try
            {
                if (_pBackGroundWorker != null)
                {
                    // Cancellation is only a request; the old worker stops at its next
                    // CancellationPending check, after its current sleep.
                    _pBackGroundWorker.CancelAsync();
                    _pBackGroundWorker.Dispose();
                }
                _pBackGroundWorker = null;
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "DisposeBackGroundWorker", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        void _pBackGroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        void _pBackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each pass draws one node and advances _playIndex, so the loop ends at the list
                // end, on cancellation, or when playback is paused, stopped or waiting for the
                // map.
                while (_playIndex < _sortedGpsNodeList.Count)
                {
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        break;
                    }
                    if (_playStatus != PlayStatus.Play || _AddMapSuccess == false)
                    {
                        // Leaves the loop rather than waiting; playback restarts only through
                        // InitBackGroundWorker, from a Play command or map load completion.
                        Thread.Sleep(100);
                        break;
                    }
                    if (_playIndex == 0)
                    {
                        // Starting from node 0 wipes earlier drawing, so a restarted track is not
                        // drawn over the old one.
                        _pUCMapControl.ClearHistory();
                    }
                    GPSNode gpsNode = _sortedGpsNodeList[_playIndex];
                    if (_pUCMapControl.IsCurrentMapSurpportPatrolline)
                    {
                        // Maps with patrol-line support receive the previous node's GPS time with
                        // each node; the first node has no predecessor and gets the literal
                        // "gpstime".
                        String Utime = "gpstime";
                        if (_playIndex > 0)
                        {
                            Utime = _sortedGpsNodeList[_playIndex - 1].GpsTime;
                        }
                        _pUCMapControl.DrawHistoryTrackWithTip(gpsNode, Utime, _playIndex);
                    }
                    else
                    {
                        _pUCMapControl.DrawHistoryTrack(gpsNode);
                    }

                    _pUCRecordControl.OnPlaySort(_playIndex);

                    // The query control shows a 1-based position, so node 0 is listed as "1".
                    Int32 testIndex = _playIndex + 1;
                    _pUCQueryControl.DrawGPSNode(testIndex.ToString(), gpsNode);
 
                    _playIndex++;
                    Thread.Sleep((int)(_playInterval * 1000));
                }
                // Reached only when the whole list was drawn; an empty list also lands here at
                // once, so TrackLinePlayOver fires even with nothing to play.
                if (_playIndex == _sortedGpsNodeList.Count)
                {
                    _playIndex = 0;
                    _playStatus = PlayStatus.Stop;
                    _pUCQueryControl.TrackLinePlayOver();
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "_pBackGroundWorker_DoWork", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs 120 seconds after a query unless a response piece disposed the timer first;
        /// clearing the GUID makes any later pieces of that query be ignored.
        /// </summary>
        private void OnQueryTrackingGPSData(Object status)
        {
            try
            {
                _queryCMDGuid = String.Empty;
                _pUCQueryControl.CloseQueryForm();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnQueryTrackingGPSData", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        private void _pUCQueryControl_OnQueryGPSData(GpsQueryParameter gpsQueryParameter)
        {
            try
            {
                _pUCRecordControl.ClearDataGrid();
                _sortedGpsNodeList.Clear();
                // Stops any playback and clears the map before the new request, so old nodes are
                // not drawn against new results.
                _pUCQueryControl_OnPlayGPSData(PlayStatus.Stop);
                GPSRecordQueryBusinessData gpsRecordQueryBusinessData = new GPSRecordQueryBusinessData();
                String guid = GlobalCommandName.GUID;
                gpsRecordQueryBusinessData.SetCommandGUID(guid);
                gpsRecordQueryBusinessData.SetCommandName("GPS Record Query");
                gpsRecordQueryBusinessData.RadioID = gpsQueryParameter.RadioId;
                gpsRecordQueryBusinessData.GpsEventType = ((int)gpsQueryParameter.GpsEventType).ToString();
                gpsRecordQueryBusinessData.StartDateTime = gpsQueryParameter.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                gpsRecordQueryBusinessData.EndDateTime = gpsQueryParameter.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
                // Stored before sending so a response arriving immediately can already match it.
                _queryCMDGuid = guid;
                _pBusinessCenter.SendBusinessData(gpsRecordQueryBusinessData, 0);

                // A non-numeric RadioId throws here after the request was sent; the catch logs it
                // and skips the radio name, view height and timeout steps.
                Int32 radioID = int.Parse(gpsQueryParameter.RadioId);
                _radioName = _pUCMapControl.SetRadioImage(radioID);
                _pUCRecordControl.SetRadioName(_radioName);

                Int32 BottomViewHeight = 230;
                SendBottomViewBusinessData(BottomViewHeight);
                if (_timeOut != null)
                {
                    _timeOut.Dispose();
                }
                // One-shot timer: a period of -1 means it fires once, after 120000 ms.
                _timeOut = new Timer(_timerDelegate, null, 120000, -1);
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "_pUCQueryControl_OnQueryGPSData", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 记录控件
        /// </summary>
        /// <param name="recordControl"></param>
        public void SetRecordControl(UCRecordControl recordControl)
        {
            _pUCRecordControl = recordControl;
            _pUCRecordControl.OnVisibleChange += new Action<Int32>(_pUCRecordControl_OnVisibleChange);
            _pUCRecordControl.OnMarkerCenter += new Action<GPSNode>(_pUCRecordControl_OnMarkerCenter);
        }

        void _pUCRecordControl_OnMarkerCenter(GPSNode node)
        {
            if (_pUCMapControl != null)
            {
                _pUCMapControl.CenterOnMap(node);
            }
        }
        #endregion

        #region UI显示用Sink

        /// <summary>
        /// The status is set to Stop before the Stop handling so a running worker sees it at once
        /// and exits.
        /// </summary>
        public void OnSockerDisconnect()
        {
            try
            {
                _pUCQueryControl.OnSocketDisConnect();
                _playStatus = PlayStatus.Stop;
                _pUCQueryControl_OnPlayGPSData(PlayStatus.Stop);
                _sortedGpsNodeList.Clear();
                _pUCRecordControl.ClearDataGrid();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnSockerDisconnect", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 重新加载完地图
        /// </summary>
        public void OnSwitchMap(String mapName)
        {
            // Marks the map as not ready; the worker loop exits until OnAddMapCompleted sets it
            // again and restarts playback if the status is still Play.
            _AddMapSuccess = false;
            if (_pUCMapControl != null)
            {
                _pUCMapControl.ChangeMapPlugin();
            }
        }

        /// <summary>
        /// 轨迹回放结果处理
        /// </summary>
        /// <param name="gpsRecord"></param>
        public void OnGpsRecordQueryResponse(GPSRecordQueryResponseBusinessData gpsRecord)
        {
            try
            {
                String guid = gpsRecord.GetCommandGUID();
                // Drops responses to cancelled, timed-out or replaced queries.
                if (!_queryCMDGuid.Equals(guid))
                {
                    return;
                }
                // Any piece of the current query cancels the pending timeout; no new timer is
                // started for the remaining pieces.
                if (_timeOut != null)
                {
                    _timeOut.Dispose();
                }
                List<GPSNode> GPSNodeList = gpsRecord.GetGPSNode();

                GPSNodeList.ForEach(delegate(GPSNode currentGpsNode) { _sortedGpsNodeList.Add(currentGpsNode); });
                // The views are filled only after the last piece; earlier pieces just add their
                // nodes to the list.
                if (gpsRecord.LastPiece)
                {
                    Int32 BottomViewHeight = 230;
                    if (_sortedGpsNodeList.Count == 0)
                    {
                        // With no results the bottom view is set to 18 instead of 230.
                        BottomViewHeight = 18;
                    }
                    SendBottomViewBusinessData(BottomViewHeight);

                    String totalDistance = GetTotalDistance(_sortedGpsNodeList);
                    _pUCQueryControl.OnQueryResult(_sortedGpsNodeList.Count, totalDistance);
                    _pUCRecordControl.OnQueryResult(_sortedGpsNodeList);
                }
                // The nodes were already copied into _sortedGpsNodeList, so clearing the piece's
                // list does not affect the stored track.
                GPSNodeList.Clear();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnGpsRecordQueryResponse", (int)LogGrade.Error, ex.Message + ex.StackTrace);
                // Resets the query control to an empty result so it is not left waiting.
                _pUCQueryControl.OnQueryResult(0, "");
            }
        }

        /// <summary>
        /// 计算总里程
        /// </summary>
        public String GetTotalDistance(List<GPSNode> GPSlist)
        {
            double total_dis = 0;
            // With zero or one node no segment exists and the distance stays 0.
            if (GPSlist.Count > 1)
            {
                int index = 0;
                GPSNode PrevPoint = new GPSNode();
                foreach (GPSNode currPoint in GPSlist)
                {
                    if (index != 0)
                    {
                        // Segments are summed between consecutive nodes in list order, longitude
                        // passed as X and latitude as Y.
                        total_dis += GetDistanceByPoints(PrevPoint.Longitude, (float)PrevPoint.Latitude, (float)currPoint.Longitude, (float)currPoint.Latitude);
                    }
                    PrevPoint = currPoint;
                    index++;
                }
            }
            // The sum is in metres; ReducedUnit rescales it and Unit picks the localized unit
            // name, e.g. 1234.567 m with a factor of 0.001 shows "1.23" and the unit text.
            double dis = total_dis * AppConfig.GetInstance.ReducedUnit;
            String text = String.Format("LengthUnit{0}", AppConfig.GetInstance.Unit);
            String LengthUnit = GlobalHistoryTrack.GetInstance.GetLanguageName(text);
            return String.Format("{0} {1}", dis.ToString("f2"), LengthUnit);
        }

        /// <summary>
        /// Haversine great-circle distance: Y arguments are latitudes and X arguments longitudes in
        /// degrees, and the result is in metres on a 6371 km sphere; points one degree of latitude
        /// apart give about 111195 m.
        /// </summary>
        public double GetDistanceByPoints(double fromX, double fromY, double toX, double toY)
        {
            double detX = ToRadian(toY - fromY);
            double detY = ToRadian(toX - fromX);
            double a = Math.Sin(detX / 2) * Math.Sin(detX / 2) + Math.Cos(ToRadian(fromY)) * Math.Cos(ToRadian(toY)) * Math.Sin(detY / 2) * Math.Sin(detY / 2);
            // Math.Min keeps the Asin argument at or below 1 when rounding pushes sqrt(a) slightly
            // above it.
            double c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
            double d = 6371 * c * 1000;
            return d;
        }

        private double ToRadian(double val)
        {
            // Multiplies by pi/180 to turn degrees into radians.
            return 0.01745329251994329500 * val;
        }

        public void OnSetEquipment(String radioGUID)
        {
            if (_pUCQueryControl != null)
            {
                _pUCQueryControl.SetComboxText(radioGUID);
            }
        }

        #endregion

        #region 自定义方法
        public void SendLeftViewBusinessData(Boolean bFold)
        {
            ResourceTreeViewBusinessData resourceTreeViewBusinessData = new ResourceTreeViewBusinessData();
            resourceTreeViewBusinessData.SetCommandGUID(GlobalCommandName.GUID);
            resourceTreeViewBusinessData.SetCommandName("ResourceTreeViewFold");
            resourceTreeViewBusinessData.IsFold = bFold;
            _pBusinessCenter.ProcessBusinessData(resourceTreeViewBusinessData);
        }

        /// <summary>
        /// Folds the bottom log view and sets its height; the query, response and record-visibility
        /// paths call it.
        /// </summary>
        public void SendBottomViewBusinessData(Int32 height)
        {
            LogEventViewFoldBusinessData logEventViewFoldBusinessData = new LogEventViewFoldBusinessData();
            logEventViewFoldBusinessData.SetCommandGUID(GlobalCommandName.GUID);
            logEventViewFoldBusinessData.SetCommandName("LogEventViewFold");
            logEventViewFoldBusinessData.IsViewFold = true;
            logEventViewFoldBusinessData.IsMain = false;
            logEventViewFoldBusinessData.Height = height;
            _pBusinessCenter.ProcessBusinessData(logEventViewFoldBusinessData);
        }

        void _pUCRecordControl_OnVisibleChange(Int32 height)
        {
            SendBottomViewBusinessData(height);
        }

        public void OnLanguageChange()
        {
            try
            {
                _pUCQueryControl.LanguageChange();
                _pUCRecordControl.LanguageChange();
                _pUCMapControl.LanguageChange();
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnLanguageChange", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        public void OnSwitchPlugin()
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCQueryControl.SetFocus();
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnSwitchPlugin", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        public void OnExportGpsData(ExportParameter distance)
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCRecordControl.BeginExport(distance);
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnExportGpsData", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        public void OnExportGpsDataEnd()
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCRecordControl.StopExportExcel();
                    _pUCQueryControl.ResetControlStatus();
                }

            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnExportGpsDataEnd", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }


        public void FileIsBusy()
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCQueryControl.ResetControlStatus();
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "FileIsBusy", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        public void OnCancelExport()
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCQueryControl.ResetControlStatus();
                }
            }
            catch (Exception ex)
            {
                _pBusinessCenter.GetWriteLogFileContent(className + "OnCancelExport", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// A line is drawn and centred only if it is the line currently selected in the query
        /// control; other line GUIDs are ignored.
        /// </summary>
        public void ShowLine(String lineGuid)
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    if (lineGuid.Equals(_pUCQueryControl.SelectedLineGuid))
                    {
                        _pUCMapControl.ShowLine(lineGuid);
                        _pUCMapControl.CenterLineOnMap(lineGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ShowLine", (int)LogGrade.Error, ex.Message);
            }
        }
        public void RemoveLine(String lineGuid)
        {
            try
            {
                if (_pUCQueryControl != null)
                {
                    _pUCMapControl.RemoveLine(lineGuid);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.RemoveLine", (int)LogGrade.Error, ex.Message);
            }
        }
        /// <summary>
        /// Only Del and Add operations act; any other RegionOperate value changes nothing.
        /// </summary>
        public void SynchronismLine(PatrolLineLocationMapCenter mapCenter)
        {
            if (mapCenter.RegionOperate == RegionOperate.Del)
            {
                RemoveLine(mapCenter.Location.LineGuid);
            }
            else if (mapCenter.RegionOperate == RegionOperate.Add)
            {
                ShowLine(mapCenter.Location.LineGuid);
            }
        }
        #endregion

    }
}

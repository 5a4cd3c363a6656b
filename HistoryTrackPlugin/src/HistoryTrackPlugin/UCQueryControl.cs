/*
 * Runs a history-track query and its playback from one panel. The Query button checks the time
 * range and radio, clears the previous result, shows a cancellable waiting tip and raises
 * OnQueryGPSData. The answer comes back through OnQueryResult, CloseQueryForm or
 * OnSocketDisConnect, and each of them closes the tip and enables Query again. _count and
 * _distance hold the last result: they decide which playback and export buttons are enabled and
 * fill the result and position labels. Playback buttons raise OnPlayGPSData, and TrackLinePlayOver
 * returns the buttons to their idle state; export keeps its button disabled until
 * ResetControlStatus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// The query panel of the history track (left side): a radio, a GPS type and a time range to
    /// query, the number of positions found and the track's length, playback (play, pause, stop,
    /// the whole track at once, the seconds per position) with the position being drawn, and the
    /// export menu. The sink calls its public methods from other threads; they run on the panel's
    /// thread through Invoke.
    /// </summary>
    public class UCQueryControl : Panel
    {
        /// <summary>
        /// Raised by btnQuery_Click only after the time range and radio pass their checks; Query
        /// then stays disabled until OnQueryResult, CloseQueryForm, OnSocketDisConnect or the
        /// waiting tip's Cancel enables it again.
        /// </summary>
        public event Action<GpsQueryParameter> OnQueryGPSData;
        /// <summary>
        /// Raised for every playback button, Pause and AllTrack included, after Play has already
        /// set the buttons.
        /// </summary>
        public event Action<PlayStatus> OnPlayGPSData;
        /// <summary>
        /// Receives the speed bar's value unchanged.
        /// </summary>
        public event Action<double> OnPlayInterval;
        /// <summary>
        /// Raised only from the waiting tip's Cancel, never by the panel itself.
        /// </summary>
        public event Action OnCancelQuery;
        /// <summary>
        /// false when playback starts, true when it ends or is stopped.
        /// </summary>
        public event Action<bool> OnIsPlayGPSTrackingEvent;
        /// <summary>
        /// Carries the chosen menu item and the length text of the last query.
        /// </summary>
        public event Action<ExportParameter> OnExport;

        private Label lblTitle;
        private Label lblRadio;
        private ComBoxControl cbxRadio;
        private Label lblGpsType;
        private ComBoxControl cbxGpsType;
        private Label lblStartTime;
        private DateTimePickerText dtStart;
        private Label lblEndTime;
        private DateTimePickerText dtEnd;
        private MyButton btnQuery;
        private Label lblResult;
        private MyButton btnPlay;
        private MyButton btnPause;
        private MyButton btnStop;
        private MyButton btnAllTrack;
        private Label lblSpeed;
        private SpeedProgressBar speedProgressBar;
        private Label lblNode;
        private MyButton btnExport;

        /// <summary>
        /// Opened below the export button; its item clicks lead to OnExport.
        /// </summary>
        private ExportMenuStrip _exportMenuStrip;
        /// <summary>
        /// At most one normal tip is open, because showTipsForm closes the old one before creating
        /// the next.
        /// </summary>
        private TipsNormalForm _tipsFrm;
        /// <summary>
        /// Non-null only while a query waits; CloseTipsQuery sets it back to null.
        /// </summary>
        private TipsQueryForm _tipsQuery;

        /// <summary>
        /// The result of the last query: the number of positions and the track's length text.
        /// </summary>
        private int _count;
        /// <summary>
        /// Empty until a query answers; a new query and a disconnect empty it again.
        /// </summary>
        private string _distance = string.Empty;

        /// <summary>
        /// Prefix for log entries, followed by the method name, e.g.
        /// "HistoryTrackPlugin.UCQueryControl._tipsQuery_OnCancelEventArgs".
        /// </summary>
        private string className = "HistoryTrackPlugin.UCQueryControl.";

        public UCQueryControl()
        {
            this.Name = "QueryControl";
            this.Size = new Size(249, 668);
            this.BackColor = Color.FromArgb(47, 50, 76);

            lblTitle = AddLabel("lblTitle", 8);
            lblTitle.Font = AppConfig.GetInstance.BigFontBold;
            lblTitle.ForeColor = Color.White;

            lblRadio = AddLabel("lblRadio", 45);
            cbxRadio = AddComBox("cbxRadio", 66);
            // The radio list: every radio as "name(ID)", its ID the selected tag.
            cbxRadio.DataType = 2;

            lblGpsType = AddLabel("lblGpsType", 100);
            cbxGpsType = AddComBox("cbxGpsType", 121);
            cbxGpsType.SetTxtReadOnly(true);

            lblStartTime = AddLabel("lblStartTime", 155);
            dtStart = AddDateTime("dtStart", 176);
            lblEndTime = AddLabel("lblEndTime", 205);
            dtEnd = AddDateTime("dtEnd", 226);
            // The default range ends now and starts 24 hours earlier.
            dtEnd.SetValue(DateTime.Now);
            dtStart.SetValue(DateTime.Now.AddDays(-1));

            btnQuery = AddButton("btnQuery", 9, 258, 231);
            btnQuery.Click += new EventHandler(btnQuery_Click);

            lblResult = AddLabel("lblResult", 296);
            lblResult.Size = new Size(231, 36);

            btnPlay = AddButton("btnPlay", 9, 338, 56);
            btnPause = AddButton("btnPause", 67, 338, 56);
            btnStop = AddButton("btnStop", 125, 338, 56);
            btnAllTrack = AddButton("btnAllTrack", 183, 338, 57);
            // All four playback buttons go through Play, so button states and events change in one
            // place.
            btnPlay.Click += delegate { Play(PlayStatus.Play); };
            btnPause.Click += delegate { Play(PlayStatus.Pause); };
            btnStop.Click += delegate { Play(PlayStatus.Stop); };
            btnAllTrack.Click += delegate { Play(PlayStatus.AllTrack); };

            lblSpeed = AddLabel("lblSpeed", 374);
            speedProgressBar = new SpeedProgressBar();
            speedProgressBar.Name = "speedProgressBar";
            speedProgressBar.Font = AppConfig.GetInstance.LittleFontRegular;
            speedProgressBar.Location = new Point(9, 395);
            speedProgressBar.ValueChanged += new Action<double>(speedProgressBar_ValueChanged);
            this.Controls.Add(speedProgressBar);

            lblNode = AddLabel("lblNode", 425);
            lblNode.Size = new Size(231, 54);

            btnExport = AddButton("btnExport", 9, 485, 231);
            btnExport.Click += new EventHandler(btnExport_Click);
            _exportMenuStrip = new ExportMenuStrip();
            _exportMenuStrip.OnClickMenuFunction += new Action<ExportMenuEnum>(_exportMenuStrip_OnClickMenuFunction);

            // Must run after every control and the export menu exist, since it sets their texts
            // and fills the GPS type list.
            SetLanguageText();
            // Nothing has been queried yet, so all playback buttons and export start disabled.
            SetPlayButtons(false, false);
            btnExport.Enabled = false;
        }

        public string SelectedLineGuid { get; set; }

        #region 控件

        /// <summary>
        /// Every label starts at x 6 with one line (231 x 20); callers enlarge those showing more,
        /// such as the result label (36 high) and the position label (54 high).
        /// </summary>
        private Label AddLabel(string name, int top)
        {
            Label label = new Label();
            label.Name = name;
            label.AutoSize = false;
            label.BackColor = Color.Transparent;
            label.ForeColor = Color.FromArgb(221, 224, 244);
            label.Font = AppConfig.GetInstance.LittleFontRegular;
            label.Location = new Point(6, top);
            label.Size = new Size(231, 20);
            this.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Each combo is 227 x 24 at x 9 with the same colours and font; only the vertical position
        /// differs.
        /// </summary>
        private ComBoxControl AddComBox(string name, int top)
        {
            ComBoxControl comBox = new ComBoxControl();
            comBox.Name = name;
            comBox.NodeColor = Color.FromArgb(78, 82, 129);
            comBox.SetComboxShowType(1);
            comBox.TextFont = AppConfig.GetInstance.LittleFontRegular;
            comBox.SetPnlTopBorderColor = ColorTranslator.FromHtml("#f1bd01");
            comBox.Location = new Point(9, top);
            comBox.Size = new Size(227, 24);
            this.Controls.Add(comBox);
            // An open list lies over the fields below it.
            comBox.BringToFront();
            return comBox;
        }

        private DateTimePickerText AddDateTime(string name, int top)
        {
            DateTimePickerText dateTime = new DateTimePickerText();
            dateTime.Name = name;
            dateTime.DateTimeFormat = AppConfig.GetInstance.TimeFormat;
            dateTime.ForeColor = Color.FromArgb(221, 225, 245);
            dateTime.LineColor = Color.FromArgb(172, 179, 234);
            dateTime.TextBackColor = Color.FromArgb(18, 23, 37);
            dateTime.Location = new Point(9, top);
            dateTime.Size = new Size(227, 21);
            this.Controls.Add(dateTime);
            // Date fields and buttons are sent to the back so that the combos brought to the front
            // stay above them.
            dateTime.SendToBack();
            return dateTime;
        }

        private MyButton AddButton(string name, int left, int top, int width)
        {
            MyButton button = new MyButton();
            button.Name = name;
            button.BackColor = Color.FromArgb(172, 179, 234);
            button.ForeColor = Color.FromArgb(26, 29, 41);
            button.Font = AppConfig.GetInstance.LittleFontBold;
            button.Location = new Point(left, top);
            button.Size = new Size(width, 30);
            this.Controls.Add(button);
            button.SendToBack();
            return button;
        }

        /// <summary>
        /// Also called by LanguageChange: every text is reloaded and the GPS type list is rebuilt
        /// in the new language.
        /// </summary>
        private void SetLanguageText()
        {
            lblTitle.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("QueryControl_Title");
            lblRadio.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("lblRadio");
            lblGpsType.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("lblGpsType");
            lblStartTime.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("lblStartTime");
            lblEndTime.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("lblEndTime");
            btnQuery.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnQuery");
            btnPlay.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnPlay");
            btnPause.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnPause");
            btnStop.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnStop");
            btnAllTrack.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnAllTrack");
            lblSpeed.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("lblSpeed");
            btnExport.Text = GlobalHistoryTrack.GetInstance.GetLanguageName("btnExport");
            _exportMenuStrip.SetLanguageChange();

            // The GPS types a query can ask for (GpsEnum), "all" first; the chosen one stays chosen.
            string gpsType = string.IsNullOrEmpty(cbxGpsType.ReturnSelectTag) ? ((int)GpsEnum.All).ToString() : cbxGpsType.ReturnSelectTag;
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Alias", typeof(string));
            dt.Rows.Add(((int)GpsEnum.All).ToString(), GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_All"));
            dt.Rows.Add(((int)GpsEnum.Emegency).ToString(), GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_Emergency"));
            dt.Rows.Add(((int)GpsEnum.Telemetry).ToString(), GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_Telemetry"));
            dt.Rows.Add(((int)GpsEnum.RegionAlarm).ToString(), GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_RegionAlarm"));
            dt.Rows.Add(((int)GpsEnum.OverSpeed).ToString(), GlobalHistoryTrack.GetInstance.GetLanguageName("comboxItem_gpstype_OverSpeed"));
            cbxGpsType.ShowDataTable = dt;
            foreach (DataRow dr in dt.Rows)
            {
                // Only the row matching the kept tag is written into the box; TreeDoubleClick is
                // set only around SetTxtContent, the same pattern SetComboxText uses.
                if (dr[0].ToString() == gpsType)
                {
                    cbxGpsType.TreeDoubleClick = true;
                    cbxGpsType.SetTxtContent(dr[1].ToString(), gpsType);
                    cbxGpsType.TreeDoubleClick = false;
                }
            }
            // The result label is rebuilt as well, because its template is a language text.
            SetResultText();
        }

        private void SetResultText()
        {
            // {0} is the number of positions and {1} the length text; after a reset these are 0
            // and an empty string.
            lblResult.Text = string.Format(GlobalHistoryTrack.GetInstance.GetLanguageName("QueryResult_Text"), _count, _distance);
        }

        /// <summary>
        /// Play and the whole track when there is a track; pause and stop while it plays.
        /// </summary>
        private void SetPlayButtons(bool hasTrack, bool playing)
        {
            // (true, false) enables Play and AllTrack; (true, true) enables Pause and Stop; with
            // hasTrack false every playback button is off.
            btnPlay.Enabled = hasTrack && !playing;
            btnAllTrack.Enabled = hasTrack && !playing;
            btnPause.Enabled = hasTrack && playing;
            btnStop.Enabled = hasTrack && playing;
        }

        #endregion

        #region 查询

        /// <summary>
        /// Checks come first, then the old result is cleared, the tip shown and only then the event
        /// raised, so a stale count can never enable playback while the new query runs.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Equal start and end times are accepted; only a start later than the end is refused.
            if (dtStart.Value > dtEnd.Value)
            {
                showTipsForm(2, GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_QueryTimeError"));
                return;
            }
            int radioId;
            // A radio counts only when the list's selected tag parses as an integer; otherwise a
            // tip asks for one and nothing is sent.
            if (!int.TryParse(cbxRadio.ReturnSelectTag, out radioId))
            {
                showTipsForm(2, GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_SelectRadio"));
                return;
            }
            GpsEnum gpsType = GpsEnum.All;
            int gpsTypeValue;
            // An unparsable GPS type tag leaves the query at All.
            if (int.TryParse(cbxGpsType.ReturnSelectTag, out gpsTypeValue))
            {
                gpsType = (GpsEnum)gpsTypeValue;
            }

            _count = 0;
            _distance = string.Empty;
            SetResultText();
            lblNode.Text = string.Empty;
            SetPlayButtons(false, false);
            btnExport.Enabled = false;
            // Disabled so a second query cannot start while this one waits.
            btnQuery.Enabled = false;
            showQueryForm();

            if (OnQueryGPSData != null)
            {
                // RadioId is the parsed integer written back as text, so a tag such as "0012" is
                // sent as "12".
                OnQueryGPSData(new GpsQueryParameter { RadioId = radioId.ToString(), StartTime = dtStart.Value, EndTime = dtEnd.Value, GpsEventType = gpsType });
            }
        }

        /// <summary>
        /// The last piece of the answer: the number of positions and the track's length.
        /// </summary>
        public void OnQueryResult(int count, string distance)
        {
            // Example: count 120 enables Play, AllTrack and export and shows 120 in the result
            // label; count 0 leaves them disabled and shows the no-data tip.
            this.Invoke(new Action(() =>
            {
                CloseTipsQuery();
                btnQuery.Enabled = true;
                _count = count;
                _distance = distance;
                SetResultText();
                SetPlayButtons(count > 0, false);
                btnExport.Enabled = count > 0;
                if (count == 0)
                {
                    showTipsForm(1, GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_NoGPSData"));
                }
            }));
        }

        /// <summary>
        /// The query timed out: it is given up.
        /// </summary>
        public void CloseQueryForm()
        {
            // Only the tip and the Query button change; the result was already cleared when the
            // query started.
            this.Invoke(new Action(() =>
            {
                CloseTipsQuery();
                btnQuery.Enabled = true;
            }));
        }

        /// <summary>
        /// The resource tree's "tracking history": the radio becomes the one to query.
        /// </summary>
        public void SetComboxText(string radioGuid)
        {
            // An unknown GUID leaves the radio box as it was.
            this.Invoke(new Action(() =>
            {
                IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                if (pRadio != null)
                {
                    cbxRadio.TreeDoubleClick = true;
                    // Same form as the list entries: text "name(ID)" with the ID as the selected
                    // tag.
                    cbxRadio.SetTxtContent(string.Format("{0}({1})", pRadio.GetEquipmentName(), pRadio.GetRadioID()), pRadio.GetRadioID().ToString());
                    cbxRadio.TreeDoubleClick = false;
                }
            }));
        }

        public void SetFocus()
        {
            this.Invoke(new Action(() => cbxRadio.Focus()));
        }

        #endregion

        #region 回放

        /// <summary>
        /// Pause enables only Play and disables only Pause, so Stop stays available while paused;
        /// Play resumes through SetPlayButtons(true, true). AllTrack changes no button and raises
        /// no tracking event.
        /// </summary>
        private void Play(PlayStatus playStatus)
        {
            if (playStatus == PlayStatus.Play)
            {
                SetPlayButtons(true, true);
                if (OnIsPlayGPSTrackingEvent != null)
                {
                    OnIsPlayGPSTrackingEvent(false);
                }
            }
            else if (playStatus == PlayStatus.Pause)
            {
                btnPlay.Enabled = true;
                btnPause.Enabled = false;
            }
            else if (playStatus == PlayStatus.Stop)
            {
                SetPlayButtons(true, false);
                // Stop also clears the shown position, which the next playback fills again.
                lblNode.Text = string.Empty;
                if (OnIsPlayGPSTrackingEvent != null)
                {
                    OnIsPlayGPSTrackingEvent(true);
                }
            }
            if (OnPlayGPSData != null)
            {
                OnPlayGPSData(playStatus);
            }
        }

        private void speedProgressBar_ValueChanged(double value)
        {
            // The bar's value, 0.2 to 2.0, is the seconds between two positions.
            if (OnPlayInterval != null)
            {
                OnPlayInterval(value);
            }
        }

        /// <summary>
        /// The position being drawn, index counted from 1.
        /// </summary>
        public void DrawGPSNode(string index, GPSNode gpsNode)
        {
            // Arguments of PlayNode_Text: {0} index, {1} the number of positions, {2} the GPS
            // time, {3} longitude, {4} latitude; e.g. position 5 of 120.
            this.Invoke(new Action(() =>
            {
                lblNode.Text = string.Format(GlobalHistoryTrack.GetInstance.GetLanguageName("PlayNode_Text"), index, _count, gpsNode.GpsTime,
                    GlobalHistoryTrack.GetInstance.GetLongitudeName(gpsNode.Longitude), GlobalHistoryTrack.GetInstance.GetLatitudeName(gpsNode.Latitude));
            }));
        }

        public void TrackLinePlayOver()
        {
            this.Invoke(new Action(() =>
            {
                // Uses _count rather than true, so after a disconnect has reset the count the
                // buttons stay off.
                SetPlayButtons(_count > 0, false);
                if (OnIsPlayGPSTrackingEvent != null)
                {
                    OnIsPlayGPSTrackingEvent(true);
                }
            }));
        }

        /// <summary>
        /// More positions than the map draws at once: only the last ones are drawn.
        /// </summary>
        public void ShowAllTrackingCount()
        {
            // Can be called from any thread, because showTipsForm does its own Invoke.
            showTipsForm(1, GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_AllTrackingCount"));
        }

        #endregion

        #region 导出

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The menu opens at the button's lower left corner.
            _exportMenuStrip.ShowMenu(btnExport, new Point(0, btnExport.Height));
        }

        private void _exportMenuStrip_OnClickMenuFunction(ExportMenuEnum menuItem)
        {
            // Enabled again when the export has ended, was cancelled or its file was busy.
            btnExport.Enabled = false;
            if (OnExport != null)
            {
                OnExport(new ExportParameter { MenuItem = menuItem, Distance = _distance });
            }
        }

        public void ResetControlStatus()
        {
            this.Invoke(new Action(() =>
            {
                // Export is enabled again only when the last query found positions.
                btnExport.Enabled = _count > 0;
            }));
        }

        #endregion

        /// <summary>
        /// Same reset as the start of a query, but Query is enabled again and no new tip is shown.
        /// </summary>
        public void OnSocketDisConnect()
        {
            this.Invoke(new Action(() =>
            {
                CloseTipsQuery();
                btnQuery.Enabled = true;
                _count = 0;
                _distance = string.Empty;
                SetResultText();
                lblNode.Text = string.Empty;
                SetPlayButtons(false, false);
                btnExport.Enabled = false;
            }));
        }

        public void LanguageChange()
        {
            this.Invoke(new Action(() =>
            {
                SetLanguageText();
            }));
        }

        #region 提示框

        /// <summary>
        /// type is passed to TipsNormalForm unchanged. x centres the tip on the screen width plus
        /// 282 and y is fixed at 102; e.g. screen left 0, width 1920 and tip width 400 give x =
        /// (1920 + 282 - 400) / 2 = 901.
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
                _tipsFrm = new TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
                _tipsFrm.Name = "Tips";
                _tipsFrm.ShowInTaskbar = false;
                _tipsFrm.StartPosition = FormStartPosition.Manual;
                Screen screen = Screen.FromControl(this);
                int x = screen.Bounds.Left + (screen.Bounds.Width + 282 - _tipsFrm.Width) / 2;
                _tipsFrm.Location = new Point(x, 102);
                // Shown modeless with the panel as owner, so the panel stays usable while the tip
                // is open.
                _tipsFrm.Show(this);
            }));
        }

        /// <summary>
        /// Shown while the query runs; its Cancel gives the query up.
        /// </summary>
        private void showQueryForm()
        {
            // Only called from the Query button on the UI thread, so it needs no Invoke; a tip
            // still open from an earlier query is closed first.
            CloseTipsQuery();
            _tipsQuery = new TipsQueryForm(1, GlobalHistoryTrack.GetInstance.GetLanguageName("Tips_GPSQuerying"), GlobalHistoryTrack.GetInstance.GetLanguageName("QueryCancel"));
            _tipsQuery.OnCancelEventArgs += new TipsQueryForm.OnCancelEventHandler(_tipsQuery_OnCancelEventArgs);
            _tipsQuery.ShowInTaskbar = false;
            _tipsQuery.StartPosition = FormStartPosition.Manual;
            Screen screen = Screen.FromControl(this);
            int x = screen.Bounds.Left + (screen.Bounds.Width + 282 - _tipsQuery.Width) / 2;
            _tipsQuery.Location = new Point(x, 102);
            _tipsQuery.Show(this);
        }

        /// <summary>
        /// Exceptions from the Query button or the OnCancelQuery handlers are written to the log
        /// instead of reaching the tip form.
        /// </summary>
        private void _tipsQuery_OnCancelEventArgs()
        {
            try
            {
                btnQuery.Enabled = true;
                if (OnCancelQuery != null)
                {
                    OnCancelQuery();
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace go to the log at Error grade under the class prefix.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_tipsQuery_OnCancelEventArgs", (int)LogGrade.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does nothing when no tip is open; setting the field to null makes a later call from
        /// another answer path do nothing as well.
        /// </summary>
        private void CloseTipsQuery()
        {
            if (_tipsQuery != null)
            {
                _tipsQuery.Close();
                _tipsQuery.Dispose();
                _tipsQuery = null;
            }
        }

        #endregion
    }
}

/*
 * Builds and maintains the dispatch client's resource panel. The panel stacks collapsible sections
 * for subscribers, online dispatchers, SIP lines and audio links above a server-status box and a
 * login box. The subscriber section holds three interchangeable trees of masters, work groups and
 * logic groups, built from the shared EquipmentList and related singletons and then patched in
 * place by the public ...Change and ...SynchronizeOperate methods, which move their work onto the
 * UI thread with Invoke. Context-menu clicks arrive through OnClickToolMenuEvent, which sends
 * request messages via the business center. A request that awaits a radio reply marks the radio
 * busy and is recorded in _radioBusyCommand, which the 50 ms _timeOut timer polls until
 * SetRadioBusyStatus or SetRadioBusyStatusEx clears the entry or it expires. Call panels are
 * requested from the host through OnCreateCallPanel and OnAddTalkMasterEvent, or created directly
 * by the CreatePopUp... methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BusinessCenter;
using MessageCenter;
using ComPlugin;
using MsgBox;
using ControlFactroy;
using ClientConfig;
using BasicDataContainer;
using System.Linq;
using Timer = System.Threading.Timer;

namespace DispatchPlugin
{
    public class UCResourceTree : Panel
    {

        #region Event

        /// <summary>
        /// Backing delegate for OnCreateCallPanel. Code in this class reads it directly and checks
        /// it for null before invoking it, so with no subscriber a call-panel request is dropped
        /// without error.
        /// </summary>
        private Action<PanelType, IDMRMaster, CallType, String, bool> _createCallPanel;
        /// <summary>
        /// Custom accessors make subscribing lock-free: each add or remove builds a new combined
        /// delegate and publishes it with Interlocked.CompareExchange instead of taking a lock.
        /// </summary>
        public event Action<PanelType, IDMRMaster, CallType, String, bool> OnCreateCallPanel
        {
            add
            {
                Action<PanelType, IDMRMaster, CallType, String, bool> handler = _createCallPanel;
                Action<PanelType, IDMRMaster, CallType, String, bool> comparand;
                // Retry loop: CompareExchange stores comparand + value only if _createCallPanel
                // still equals the snapshot. If another thread changed the field in between, the
                // returned current value becomes the next snapshot and the combination is rebuilt,
                // so no concurrent subscription is lost.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action<PanelType, IDMRMaster, CallType, String, bool>>(ref _createCallPanel, comparand + value, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                Action<PanelType, IDMRMaster, CallType, String, bool> handler = _createCallPanel;
                Action<PanelType, IDMRMaster, CallType, String, bool> comparand;
                // Same retry loop as add, taking value out of the snapshot. Removing a handler
                // that was never added leaves the delegate unchanged, and the loop ends on the
                // first pass.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action<PanelType, IDMRMaster, CallType, String, bool>>(ref _createCallPanel, comparand - value, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// Backing delegate for OnAddTalkMasterEvent. It is invoked with a panel type and a GUID (a
        /// master GUID, DispatcherCallGuid or SIPCallGuidOne) when a talk panel is to be added, and
        /// is null-checked before each call.
        /// </summary>
        private Action<PanelType, String> _addTalkMasterEvent;
        public event Action<PanelType, String> OnAddTalkMasterEvent
        {
            add
            {
                Action<PanelType, String> handler = _addTalkMasterEvent;
                Action<PanelType, String> comparand;
                // Same lock-free combine-and-swap loop as OnCreateCallPanel, here for the
                // talk-panel event.
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action<PanelType, String>>(ref _addTalkMasterEvent, comparand + value, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                Action<PanelType, String> handler = _addTalkMasterEvent;
                Action<PanelType, String> comparand;
                do
                {
                    comparand = handler;
                    handler = System.Threading.Interlocked.CompareExchange<Action<PanelType, String>>(ref _addTalkMasterEvent, comparand - value, comparand);
                }
                while (handler != comparand);
            }
        }

        #endregion Event

        #region UI 定義

        private IContainer components;
        private System.Windows.Forms.Panel MainPanel;
        /// <summary>
        /// Tree type shown in the subscriber section. The synchronize methods and MasterInfoChange
        /// rebuild the search list from it, and SearchTreeView uses it to pick which tree to
        /// search.
        /// </summary>
        private ChooseTreeType _chooseTreeType;
        /// <summary>
        /// Radio filter (all, online, offline, GPS) used by the three tree builders and by the
        /// node-state mapping in DeviceStatusChange and MasterInfoChange. It keeps the enum's
        /// default value until the user picks a filter, and the constructor's first build uses that
        /// default.
        /// </summary>
        private ChooseTreeEquipment _chooseTreeEquip;
        private UCEquipmentTitle ucEquipmentTitle;
        /// <summary>
        /// Dialog forms kept as single instances and reused on the next request. _frmAirConfig and
        /// _frmReset are released by their dialog-result handlers. _frmMasterWakeUp is closed when
        /// its master goes offline.
        /// </summary>
        private FrmResetTracking _frmReset;
        private FrmAirConfig _frmAirConfig;
        private FrmMasterWakeUp _frmMasterWakeUp;
        private FrmLoneWoke _frmLoneWoke;
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Shared 50 ms polling timer that runs OnRadioBusyOverTime while commands are pending.
        /// Senders create it only when the field is null, and it is disposed and nulled once
        /// _radioBusyCommand is empty, so the field holds at most one timer at a time.
        /// </summary>
        private System.Threading.Timer _timeOut;
        private TimerCallback _timerDelegate;
        private ControlFactroy.TipsNormalForm _tipsNormoalForm;
        /// <summary>
        /// One-shot timer started by TrackingRadioByRecord. It restores saved tracking and map
        /// state ten seconds after construction and is disposed by its own callback.
        /// </summary>
        private System.Threading.Timer timeTracking;
        /// <summary>
        /// Set to true by SaveRadioStatus and SendAllCommandWhenRadioConnect. _MapOnRadio is
        /// cleared only while this flag is still false.
        /// </summary>
        private bool _isDisconnect;
        private Color _fontColor = ColorTranslator.FromHtml("#acb3ea");

        private Color _showPanelColor = Color.FromArgb(26, 29, 41);
        /// <summary>
        /// The four collapsible sections, stacked vertically. The _tn..._OnExpand handlers collapse
        /// the other three whenever one expands and recompute their positions, so at most one
        /// section is open.
        /// </summary>
        private TreePanel _tnSubscribers = new TreePanel();
        private TreePanel _tnAutoLink = new TreePanel();
        private TreePanel _tnDispatchers = new TreePanel();
        private TreePanel _tnSip = new TreePanel();
        private RadioServerStatusShow _ucRadioServer = new RadioServerStatusShow();
        private SIPPanel _ucSIPPanel = new SIPPanel();
        private AudioLinkPanel _ucAudioLink = new AudioLinkPanel();
        private LoginStatusShow _ucLoginInfo = new LoginStatusShow();

        private MasterTreeView _masterTreeview = new MasterTreeView();
        private GroupTreeView _groupTreeview = new GroupTreeView();
        private LogicGroupTreeView _logicGroupTreeview = new LogicGroupTreeView();
        private DispatcherTreeView _dispatcherTreeview = new DispatcherTreeView();
        /// <summary>
        /// Height of an expanded section. The initial 26 is replaced in SetTreeViewPanel by a value
        /// derived from the control height, and every tree and panel inside the sections is sized
        /// from it.
        /// </summary>
        private int _treeResoureHeight = 26;
        private UCEquipmentFold _ucEquipFold = new UCEquipmentFold();
        private UCSearchEquipment _ucSearchEquipment = new UCSearchEquipment();
        private UCChooseTree _ucTreeChoose = new UCChooseTree();
        private UCChooseEquipment _ucChooseEquip = new UCChooseEquipment();
        private ComBoxControl _searchControl = new ComBoxControl();

        /// <summary>
        /// Pending commands keyed by radio GUID. Each entry holds the expected reply name, the
        /// command GUID and the screen index where the result tip should appear. An entry keeps the
        /// radio busy until a matching reply, a timeout, a cancel or its master going offline
        /// removes it.
        /// </summary>
        private Dictionary<string, RadioBusyObject> _radioBusyCommand = new Dictionary<string, RadioBusyObject>();
        /// <summary>
        /// Guards _radioBusyCommand in the busy-status methods, the timer callback and
        /// IsLastGpsTrackingCommand. It also serialises the master-tree build, DeviceStatusChange
        /// and the disconnect and reconnect bookkeeping.
        /// </summary>
        private object _lock = new object();
        private object _lockSendCommand = new object();
        /// <summary>
        /// Prefix for log source names; each catch block appends its method name to it.
        /// </summary>
        private string className = "DispatchPlugin.UCResourceTree.";
        /// <summary>
        /// GUIDs of radios that were shown on the map when the connection was dropped.
        /// SendAllCommandWhenRadioConnect shows each of them again and removes it from the list.
        /// </summary>
        private List<String> _MapOnRadio = new List<String>();

        #endregion UI 定義

        #region 初始化

        /// <summary>
        /// Releases the components container when disposing, then lets the base control dispose its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates MainPanel docked to fill the control. Every section and selector is later added
        /// to MainPanel, so hiding MainPanel when folded hides all of them at once while keeping
        /// their state.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // MainPanel
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(280, 702);
            this.MainPanel.TabIndex = 0;
            // UCResourceTree
            this.BackColor = System.Drawing.Color.FromArgb(47, 50, 76);
            this.Controls.Add(this.MainPanel);
            this.Name = "ResourceTree";
            this.Size = new System.Drawing.Size(280, 702);
            this.Resize += new System.EventHandler(this.UCResourceTree_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the whole panel. The control is 282 wide and as tall as the screen minus 71, and
        /// every child position below derives from this Height. Any exception stops the remaining
        /// setup and is only logged.
        /// </summary>
        public UCResourceTree()
        {
            InitializeComponent();
            this.SuspendLayout();
            this.Name = "ResourceTree";
            // Screen.GetBounds returns the bounds of the screen that holds this control. On a
            // 1080-pixel-high screen Height becomes 1009, the value used in the layout examples
            // further down.
            Rectangle ra = Screen.GetBounds(this);    // 獲取工作區大小。
            this.Width = 282;
            this.Height = ra.Height - 71;
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _fontColor = ColorTranslator.FromHtml("#acb3ea");
            // The polling callback is created once and reused each time a new _timeOut timer is
            // started.
            _timerDelegate = new TimerCallback(OnRadioBusyOverTime);
            try
            {
                // The fold strip is 33 pixels wide, the width the control shrinks to when folded.
                _ucEquipFold.Size = new Size(33, this.Height);
                _ucEquipFold.Location = new System.Drawing.Point(0, 0);
                _ucEquipFold.EquipmentName = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title");
                _ucEquipFold.Font = AppConfig.GetInstance.BigFontBold;
                _ucEquipFold.ShowEquipment += new EventHandler(_ucEquipFold_ShowEquipment);

                ucEquipmentTitle = new UCEquipmentTitle();
                ucEquipmentTitle.EquipmentName = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title");
                ucEquipmentTitle.Size = new Size(280, 33);
                ucEquipmentTitle.Location = new Point(0, 0);
                ucEquipmentTitle.Font = AppConfig.GetInstance.BigFontBold;
                ucEquipmentTitle.VisibleEquipment += new EventHandler(ucEquipmentTitle_VisibleEquipment);
                ucEquipmentTitle.IsToolTipEvent += new Action<bool>(ucEquipmentTitle_IsToolTipEvent);

                _ucSearchEquipment.Size = new Size(264, 28);
                _ucSearchEquipment.Location = new Point(7, 42);
                _ucSearchEquipment.OnSearchEvent += new Action(_ucSearchEquipment_OnSearchEvent);
                // Order matters here. SetRadioServer reads _ucLoginInfo.Height, SetTreeViewPanel
                // reads both status boxes, and the dispatcher, audio-link and SIP setups size
                // their contents from the _treeResoureHeight that SetTreeViewPanel computes.
                SetLoginPanel();
                SetRadioServer();
                SetTreeViewPanel();
                SetTreeOnlineDispatcher();
                SetAudioLinkControl();
                SetSipCall();

                // Schedules the one-shot restore of recorded tracking and map state ten seconds
                // from now.
                TrackingRadioByRecord();

                // Each section reports its own expand or collapse, and the matching handler
                // restacks the others.
                _tnSubscribers.OnExpand += new Action<bool>(_tnSubscribers_OnExpand);
                _tnAutoLink.OnExpand += new Action<bool>(_tnAutoLink_OnExpand);
                _tnDispatchers.OnExpand += new Action<bool>(_tnDispatchers_OnExpand);
                _tnSip.OnExpand += new Action<bool>(_tnSip_OnExpand);

                _ucTreeChoose.OnChooseTreeType += new Action<ChooseTreeType>(_ucTreeChoose_OnChooseTreeType);
                _ucTreeChoose.Location = new Point(243, 82);
                _ucChooseEquip.Location = new Point(150, 81);
                _ucChooseEquip.Font = AppConfig.GetInstance.BigFontBold;
                _ucChooseEquip.OnChooseTreeEquipment += new Action<ChooseTreeEquipment>(_ucChooseEquip_OnChooseTreeEquipment);

                InitSearchText();
                // In AddRange the first control ends up frontmost in z-order. _searchControl is
                // listed first, so it stays above _ucSearchEquipment, which occupies almost the
                // same area.
                MainPanel.Controls.AddRange(new Control[] { _searchControl, _ucChooseEquip, _ucTreeChoose, ucEquipmentTitle, _ucSearchEquipment, _tnSubscribers, _tnAutoLink, _tnDispatchers, _tnSip, _ucRadioServer, _ucLoginInfo });
                this.ResumeLayout(false);

                // Loads the search list for the master tree. The restored tree type just below
                // loads it again for the saved type.
                _searchControl.ShowDataTable = SearchTextContent(ChooseTreeType.DispatchStation);

                // Restores the last tree type and tooltip setting saved in OperateRecordList. The
                // handlers are called directly so that the trees and the search list follow the
                // saved values, and the selector controls are then set to display them.
                int chooseTreeType = OperateRecordList.GetInstance.ChooseShowOrg;
                _ucTreeChoose_OnChooseTreeType((ChooseTreeType)chooseTreeType);
                _ucTreeChoose.ChooseTreeType = (ChooseTreeType)chooseTreeType;
                bool isShowDetail = OperateRecordList.GetInstance.IsShowDetail;
                ucEquipmentTitle_IsToolTipEvent(isShowDetail);
                ucEquipmentTitle.IsShowToolTip = isShowDetail;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UCResourceTree", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Callback of the one-shot timeTracking timer. The first pass restarts tracking for each
        /// recorded radio that is online and not tracking, passing bRefresh false so that no busy
        /// entry or record change is made. The second pass shows every recorded radio that still
        /// exists on the map, whether it is online or not. The timer is then disposed because it
        /// never fires again.
        /// </summary>
        private void TrackingRadioTime(Object state)
        {
            try
            {
                ArrayList radioIdArr = TrackingRecordList.GetInstance.GetTrackingRadios();
                // foreach unboxes each ArrayList item as int; any other item type throws, and the
                // catch then ends the whole pass.
                foreach (int radioId in radioIdArr)
                {
                    IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId);
                    if (dmrRadio != null && dmrRadio.GetStatus("Online") == 1)
                    {
                        if (!dmrRadio.IsTracking)
                        {
                            SendGPSTracking(dmrRadio.GetEquipmentGUID(), true, 0, false);
                        }
                    }
                }
                TrackingRecordList.GetInstance.GetOnMapRadios();
                foreach (int radioId in radioIdArr)
                {
                    IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId);
                    if (dmrRadio != null)
                    {
                        SendShowOnMap(EquipmentType.DIGITALRADIO, dmrRadio.GetEquipmentGUID(), true, false);
                    }
                }
                if (timeTracking != null)
                {
                    timeTracking.Dispose();
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "TrackingRadioTime", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        //按记录追踪
        private void TrackingRadioByRecord()
        {
            TimerCallback time = new TimerCallback(TrackingRadioTime);
            // Due time 10000 ms and period -1 (Timeout.Infinite): the callback runs once, on a
            // thread-pool thread.
            timeTracking = new System.Threading.Timer(time, null, 10000, -1);

        }


        /// <summary>
        /// Runs a search from the search button. The subscriber section is expanded first if it is
        /// folded, because the results appear only in its trees. The selected ID then goes to
        /// SearchTreeView for the current tree type.
        /// </summary>
        private void _ucSearchEquipment_OnSearchEvent()
        {
            try
            {
                if (!_tnSubscribers.Expand)
                {
                    _tnSubscribers.Expand = true;
                    _tnSubscribers.ShowHeight = _treeResoureHeight;
                    this._tnSubscribers_OnExpand(true);
                }

                String SearchContent = _searchControl.SelectID;
                //搜索节点
                SearchTreeView(SearchContent);

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucSearchEquipment_OnSearchEvent", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Applies the detail-tooltip setting to the three subscriber trees and stores it in both
        /// AppConfig and OperateRecordList. The constructor restores it from OperateRecordList at
        /// the next start.
        /// </summary>
        private void ucEquipmentTitle_IsToolTipEvent(bool isShowToolTip)
        {
            try
            {
                if (_masterTreeview != null)
                {
                    _masterTreeview.setToolTipShow(isShowToolTip);
                }
                if (_groupTreeview != null)
                {
                    _groupTreeview.setToolTipShow(isShowToolTip);
                }
                if (_logicGroupTreeview != null)
                {
                    _logicGroupTreeview.setToolTipShow(isShowToolTip);
                }
                AppConfig.GetInstance.IsShowTip = isShowToolTip;
                OperateRecordList.GetInstance.IsShowDetail = isShowToolTip;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ucEquipmentTitle_IsToolTipEvent", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Configures the search combo box. DataType is assigned twice and the later value, 189, is
        /// the one that stays. Parent is set to this control here, but the constructor's AddRange
        /// later moves the combo into MainPanel.
        /// </summary>
        private void InitSearchText()
        {
            // searchControl
            this._searchControl.ControlHeight = 24;
            this._searchControl.DataType = 0;
            this._searchControl.Location = new Point(18, 44);
            this._searchControl.Name = "_searchControl";
            this._searchControl.NodeColor = Color.FromArgb(115, 119, 147);
            this._searchControl.NodeOnMouseClickColor = Color.FromArgb(47, 50, 76);
            this._searchControl.NodeOnMouseOverColor = Color.FromArgb(78, 82, 129);
            this._searchControl.ReturnSelectTag = "";
            this._searchControl.SendGroupType = 0U;
            this._searchControl.SendToRadioID = 0u;
            this._searchControl.ShowDataTable = null;
            this._searchControl.Size = new System.Drawing.Size(226, 24);
            this._searchControl.TabIndex = 0;
            this._searchControl.TabStop = false;
            this._searchControl.TreeDoubleClick = false;
            this._searchControl.SetNormalImage = Resource.dropdown1;
            this._searchControl.SetInputNormalImage = Resource.dropdown1;
            this._searchControl.SetDownImage = Resource.dropdown1;
            this._searchControl.SetOnImage = Resource.dropdown1;
            this._searchControl.Height = 24;
            this._searchControl.Parent = this;
            this._searchControl.SetBorderColor = ColorTranslator.FromHtml("#4e5281");
            this._searchControl.SetComboxShowType(2);
            this._searchControl.TextFont = this.Font;
            this._searchControl.DataType = 189;
            this._searchControl.BringToFront();
            // Pressing Enter in the combo runs the same search as the search button.
            this._searchControl.enterClick += new EventHandler<EventArgs>(_searchControl_enterClick);
        }

        /// <summary>
        /// Same steps as _ucSearchEquipment_OnSearchEvent, triggered by Enter in the combo box.
        /// </summary>
        private void _searchControl_enterClick(object sender, EventArgs e)
        {
            try
            {
                if (!_tnSubscribers.Expand)
                {
                    _tnSubscribers.Expand = true;
                    _tnSubscribers.ShowHeight = _treeResoureHeight;
                    _tnSubscribers_OnExpand(true);
                }
                String SearchContent = _searchControl.SelectID;
                //搜索节点
                SearchTreeView(SearchContent);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_searchControl_enterClick", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        #endregion

        #region 界面显示数据

        /// <summary>
        /// Pins the login box near the bottom. With Height 1009 it starts at y 924, so its 78
        /// pixels end at 1002, 7 pixels above the bottom edge.
        /// </summary>
        private void SetLoginPanel()
        {
            _ucLoginInfo.Height = 78;
            _ucLoginInfo.Width = 266;
            _ucLoginInfo.Location = new Point(7, this.Height - 85);
        }

        /// <summary>
        /// Invoke runs the repaint request on the UI thread and blocks the caller until it has run,
        /// so this method can be called from any thread.
        /// </summary>
        public void UpdateLoginPanel()
        {
            this.Invoke(new Action(delegate()
            {
                _ucLoginInfo.Invalidate();
            }));
        }

        /// <summary>
        /// Both arguments are ignored; only a repaint of the dispatcher tree is requested on the UI
        /// thread.
        /// </summary>
        public void UpdateDispatcherOnline(string userGuid, string dispatcherName)
        {
            this.Invoke(new Action(delegate()
            {
                _dispatcherTreeview.Invalidate();
            }));
        }

        /// <summary>
        /// Places the server box above the login box at y = Height - 78 - 60, which is 871 for a
        /// 1009-high control. Its 50 pixels end at 921, 3 pixels above the login box.
        /// </summary>
        private void SetRadioServer()
        {
            _ucRadioServer.Height = 50;
            _ucRadioServer.Width = 266;
            _ucRadioServer.Location = new Point(7, this.Height - _ucLoginInfo.Height - 60);
        }

        /// <summary>
        /// Computes the expanded-section height as Height minus both status boxes, minus 104 and
        /// minus 79: 1009 - 78 - 50 - 104 - 79 = 698. The three lower sections start collapsed and
        /// are stacked upwards from the server box in 30-pixel steps (841, 811, 781). The
        /// subscriber section starts expanded at y 79, and the expand handlers restack the sections
        /// later.
        /// </summary>
        private void SetTreeViewPanel()
        {
            _treeResoureHeight = this.Height - _ucLoginInfo.Height - _ucRadioServer.Height - 104 - 79;
            _tnAutoLink.Expand = false;
            _tnAutoLink.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_AutoLink");
            _tnAutoLink.Location = new Point(7, _ucRadioServer.Location.Y - 30);
            _tnAutoLink.ShowHeight = _treeResoureHeight;

            _tnSip.Expand = false;
            _tnSip.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_SIP");
            _tnSip.Location = new Point(7, _tnAutoLink.Location.Y - 30);
            _tnSip.ShowHeight = _treeResoureHeight;

            _tnDispatchers.Expand = false;
            _tnDispatchers.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_Dispatchers");
            _tnDispatchers.Location = new Point(7, _tnSip.Location.Y - 30);
            _tnDispatchers.ShowHeight = _treeResoureHeight;

            _tnSubscribers.Expand = true;
            _tnSubscribers.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_Subscribers");
            _tnSubscribers.Location = new Point(7, 79);
            _tnSubscribers.ShowHeight = _treeResoureHeight;
            _tnSubscribers.AutoScroll = false;
            //派台树
            _masterTreeview.Location = new Point(2, 28);
            // Each content control sits at (2, 28) inside its section and is 35 pixels shorter
            // than an expanded section, so 663 tall for a 698 section. The dispatcher, SIP and
            // audio-link contents use the same box.
            _masterTreeview.Size = new Size(262,
                _treeResoureHeight - 35);
            _masterTreeview.Font = AppConfig.GetInstance.LittleFontRegular;
            // All three subscriber trees share the menu and telemetry handlers, so an action
            // behaves the same whichever view raised it. For talk-group entries, parentGuid
            // carries the master under which the group was clicked.
            _masterTreeview.OnClickToolMenuEvent += new Action<EquipmentType, string, string, ClickMenuType, int>(OnClickToolMenuEventEX);
            _masterTreeview.OnClickTelemetryEvent += new Action<bool, string, TelemetryVIO>(RadioOnClickTelemetryEvent);
            // Only the master tree starts visible; _ucTreeChoose_OnChooseTreeType switches the
            // visible tree afterwards.
            _masterTreeview.Visible = true;
            //组群树
            _groupTreeview.Location = new Point(2, 28);
            _groupTreeview.Size = new Size(262,
            _treeResoureHeight - 35);
            _groupTreeview.Font = AppConfig.GetInstance.LittleFontRegular;
            _groupTreeview.OnClickToolMenuEvent += new Action<EquipmentType, string, string, ClickMenuType, int>(OnClickToolMenuEventEX);
            _groupTreeview.OnClickTelemetryEvent += new Action<bool, string, TelemetryVIO>(RadioOnClickTelemetryEvent);
            _groupTreeview.Visible = false;
            //逻辑组
            _logicGroupTreeview.Location = new Point(2, 28);
            _logicGroupTreeview.Size = new Size(262,
                _treeResoureHeight - 35);
            _logicGroupTreeview.Font = AppConfig.GetInstance.LittleFontRegular;
            _logicGroupTreeview.OnClickToolMenuEvent += new Action<EquipmentType, string, string, ClickMenuType, int>(OnClickToolMenuEventEX);
            _logicGroupTreeview.OnClickTelemetryEvent += new Action<bool, string, TelemetryVIO>(RadioOnClickTelemetryEvent);
            _logicGroupTreeview.Visible = false;

            _tnSubscribers.Controls.AddRange(new Control[] { _masterTreeview, _groupTreeview, _logicGroupTreeview });

            // Builds all three trees with _chooseTreeEquip, which still holds its default filter
            // value at this point.
            SetMasterResourceTree(_chooseTreeEquip);
            EquipmentList.GetIntance.SetLogicGrouprelationship();
            SetGroupResourceTree(_chooseTreeEquip);
            SetLogicGroupTree(_chooseTreeEquip);
        }

        /// <summary>
        /// Both request methods return false for an unknown or busy radio, and that result is
        /// ignored here, so such a click does nothing visible.
        /// </summary>
        internal void RadioOnClickTelemetryEvent(bool bIncome, string radioGuid, TelemetryVIO telemetry)
        {
            if (bIncome) //bIncome true：读状态  false：写控制
                this.SendTPStdStatusRequest(radioGuid);
            else
                this.SendTPRemoteCtrlRequest(radioGuid, telemetry);
        }

        /// <summary>
        /// 创建遥测控制发送
        /// </summary>
        /// <param name="radioGuid"></param>
        /// <param name="telemetry"></param>
        /// <returns></returns>
        private bool SendTPRemoteCtrlRequest(string radioGuid, TelemetryVIO telemetry)
        {
            try
            {
                IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                if (pRadio != null)
                {
                    // A radio with a pending command is refused. Its busy flag stays set until
                    // that earlier entry is cleared by a reply, a timeout or a cancel.
                    if (pRadio.IsBusy)
                    {
                        return false;
                    }
                    //1.向服务器发送遥测控制请求  
                    TelemetryBusinessData telemetryBusiness = new TelemetryBusinessData();


                    // A fresh command GUID is created for this request and passed to the busy
                    // entry below as well.
                    string commandGuid = GlobalCommandName.GUID;
                    telemetryBusiness.SetCommandName("TP RemoteCtrl Request");
                    telemetryBusiness.SetCommandGUID(commandGuid);
                    telemetryBusiness.MasterGUID = pRadio.GetLoginMasterGUID();
                    telemetryBusiness.TargetID = pRadio.GetRadioID().ToString();
                    telemetryBusiness.enumCallType = BusinessCenter.CallType.UnitCall;
                    telemetryBusiness.VIO = telemetry.VIO.ToString();
                    telemetryBusiness.Operation = telemetry.Telemetry.Action.ToString();
                    telemetryBusiness.Description = telemetry.Telemetry.Description;
                    //发送到服务器转发给基站 再由基站转发给电台
                    _pBusinessCenter.SendBusinessData(telemetryBusiness, 0);

                    // Busy pattern shared by the radio requests: mark the radio busy, start the 50
                    // ms polling timer if none is running (its first tick is immediate), and
                    // record the expected reply. The entry is added only when none exists for the
                    // radio, so an older pending entry is kept.
                    pRadio.IsBusy = true;
                    if (_timeOut == null)
                    {
                        _timeOut = new Timer(_timerDelegate, null, 0, 50);
                    }
                    if (!_radioBusyCommand.ContainsKey(radioGuid))
                    {
                        // The stored reply name TP RemoteCtrl Response is also the ShowOutResult
                        // case for this request. The tip goes to screen 0 because no screen index
                        // reaches this method.
                        RadioBusyObject busyObject = new RadioBusyObject("TP RemoteCtrl Response", commandGuid, 0);
                        _radioBusyCommand.Add(radioGuid, busyObject);
                    }

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendTPRemoteCtrlRequest", (int)GlobalLogType.DebugLogScreen, ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Same flow as SendTPRemoteCtrlRequest, but it asks for the standard status report, so no
        /// VIO, operation or description is set.
        /// </summary>
        private bool SendTPStdStatusRequest(string radioGuid)
        {
            try
            {
                IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                if (pRadio != null)
                {
                    if (pRadio.IsBusy)
                    {
                        return false;
                    }
                    //1.向服务器发送遥测请求
                    TelemetryBusinessData telemetryBusiness = new TelemetryBusinessData();
                    string commandGuid = GlobalCommandName.GUID;
                    telemetryBusiness.SetCommandName("TP StdStatus Request");
                    telemetryBusiness.SetCommandGUID(commandGuid);
                    telemetryBusiness.MasterGUID = pRadio.GetLoginMasterGUID();
                    telemetryBusiness.TargetID = pRadio.GetRadioID().ToString();
                    telemetryBusiness.enumCallType = BusinessCenter.CallType.UnitCall;
                    //发送到服务器转发给各活动基站 再由基站转发给电台
                    _pBusinessCenter.SendBusinessData(telemetryBusiness, 0);

                    pRadio.IsBusy = true;
                    if (_timeOut == null)
                    {
                        _timeOut = new Timer(_timerDelegate, null, 0, 50);
                    }
                    if (!_radioBusyCommand.ContainsKey(radioGuid))
                    {
                        // Expects TP StdStatus Report, which is also the ShowOutResult case that
                        // reports the outcome.
                        RadioBusyObject busyObject = new RadioBusyObject("TP StdStatus Report", commandGuid, 0);
                        _radioBusyCommand.Add(radioGuid, busyObject);
                    }

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendTPStdStatusRequest", (int)GlobalLogType.DebugLogScreen, ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Sizes the dispatcher tree like the subscriber trees and fills it once. Later changes
        /// arrive through DispatcherStatusChange, UpdateDispatcherOnline and
        /// RadioServerConnectFinish.
        /// </summary>
        private void SetTreeOnlineDispatcher()
        {
            _dispatcherTreeview.Location = new Point(2, 28);
            _dispatcherTreeview.Size = new Size(262,
                _treeResoureHeight - 35);
            _dispatcherTreeview.Font = AppConfig.GetInstance.LittleFontRegular;
            _dispatcherTreeview.OnDispatcherCall += new Action<String, ClickMenuType, bool>(_tvOnlineDispatcher_OnDispatcherCall);
            _tnDispatchers.Controls.Add(_dispatcherTreeview);

            SetOnlineDispatcher();
        }

        /// <summary>
        /// The SIP panel is added only when the licence enables SIP phones. Without it the SIP
        /// section is still shown and still takes part in stacking, but it is empty.
        /// </summary>
        private void SetSipCall()
        {
            if (LicenseInfo.GetIntance.IsSipPhone)
            {
                _ucSIPPanel.Location = new Point(2, 28);
                _ucSIPPanel.Size = new Size(262,
                    _treeResoureHeight - 35);
                _ucSIPPanel.Font = AppConfig.GetInstance.LittleFontRegular;
                _ucSIPPanel.OnSIPCall += new Action<string, ClickMenuType>(_ucSIPPanel_OnSIPCall);
                _tnSip.Controls.Add(_ucSIPPanel);
            }
        }

        /// <summary>
        /// Only line "1" is handled: a dispatcher-call action there adds the talk panel for
        /// SIPCallGuidOne. Other lines and other menu types are ignored.
        /// </summary>
        private void _ucSIPPanel_OnSIPCall(String lineID, ClickMenuType menuType)
        {
            if ((menuType == ClickMenuType.DispatcherCall) && (_addTalkMasterEvent != null) && lineID == "1")
            {
                _addTalkMasterEvent(PanelType.SIPPanel, GlobalDispatch.GetInstance.SIPCallGuidOne);
            }
        }

        /// <summary>
        /// Loads the audio-link list once at construction. AudioLinkSynchronizeOperate and
        /// RadioServerConnectFinish reload it later.
        /// </summary>
        private void SetAudioLinkControl()
        {
            _ucAudioLink.Location = new Point(2, 28);
            _ucAudioLink.Size = new Size(262,
                 _treeResoureHeight - 35);
            _ucAudioLink.Font = AppConfig.GetInstance.LittleFontRegular;
            _ucAudioLink.OnAudioLinkActiveStatusEvent += new Action<string, bool>(_ucAudioLink_OnAudioLinkActiveStatusEvent);
            _tnAutoLink.Controls.Add(_ucAudioLink);

            _ucAudioLink.SetAudioLinkList(AudioLinkList.GetIntance.GetAudioLinkList());
        }

        /// <summary>
        /// Forwards a user toggle of an audio link as an AudioLink Active Status message with a
        /// fresh command GUID. No local state changes here; the panel is updated when the
        /// synchronisation comes back.
        /// </summary>
        private void _ucAudioLink_OnAudioLinkActiveStatusEvent(string audioLinkGuid, bool Active)
        {
            AudioLinkActiveStatusData audioLinkActive = new AudioLinkActiveStatusData();
            audioLinkActive.SetCommandName("AudioLink Active Status");
            audioLinkActive.SetCommandGUID(GlobalCommandName.GUID);
            audioLinkActive.Active = Active;
            audioLinkActive.AudioLinkGUID = audioLinkGuid;
            _pBusinessCenter.SendBusinessData(audioLinkActive);
        }

        /// <summary>
        /// Routes dispatcher-tree actions. A dispatcher call adds the shared dispatcher talk panel.
        /// A unit call asks the host for a dispatcher call panel unless GlobalDispatch reports a
        /// dispatcher call in progress. Kick-out sends a KickOut request for that dispatcher.
        /// </summary>
        private void _tvOnlineDispatcher_OnDispatcherCall(String dispatcher, ClickMenuType menuType, bool IsCall)
        {
            switch (menuType)
            {
                case ClickMenuType.DispatcherCall:
                    if (_addTalkMasterEvent != null)
                    {
                        _addTalkMasterEvent(PanelType.DispatcherPanel, GlobalDispatch.GetInstance.DispatcherCallGuid);
                    }
                    break;
                case ClickMenuType.UNITCALL:
                    if ((_createCallPanel != null) && (!GlobalDispatch.GetInstance.IsDispatchCall))
                    {
                        _createCallPanel(PanelType.DispatcherPanel, null, CallType.UnitCall, dispatcher, IsCall);
                    }
                    break;
                case ClickMenuType.KICKOUT:
                    SendKickOut(dispatcher);
                    break;
            }
        }

        /// <summary>
        /// The request is addressed by client GUID, looked up from the dispatcher name. An unknown
        /// name gives an empty GUID and nothing is sent. The name itself travels in Reason.
        /// </summary>
        private void SendKickOut(String dispatcherName)
        {
            String userGuid = OnlineDispatcherList.GetIntance.GetDispatcherGuid(dispatcherName);
            if (!String.IsNullOrEmpty(userGuid))
            {
                KickOutBusinessData kickout = new KickOutBusinessData();
                kickout.SetCommandGUID(GlobalCommandName.GUID);
                kickout.SetCommandName("KickOut");
                kickout.ClientGUID = userGuid;
                kickout.Reason = dispatcherName;
                _pBusinessCenter.SendBusinessData(kickout);
            }
        }

        #endregion

        #region 折叠显示资源树

        /// <summary>
        /// Folds the panel to the 33-pixel strip. MainPanel is hidden rather than removed, so the
        /// trees keep their state, and the strip is added only if it is not already present. The
        /// new width is reported through a MainLeftViewFold message to the business center.
        /// </summary>
        private void ucEquipmentTitle_VisibleEquipment(object sender, EventArgs e)
        {
            this.Width = 33;
            if (!this.Controls.Contains(_ucEquipFold))
            {
                this.Controls.Add(_ucEquipFold);
            }
            MainPanel.Visible = false;
            MainLeftViewFoldBusinessData businessData = new MainLeftViewFoldBusinessData(33);
            businessData.SetCommandGUID(GlobalCommandName.GUID);
            businessData.SetCommandName("MainLeftViewFold");
            _pBusinessCenter.ProcessBusinessData(businessData);
        }

        /// <summary>
        /// Applies a fold width decided elsewhere: exactly 282 unfolds, and any other width folds.
        /// Unlike the two click handlers, this method sends no MainLeftViewFold message.
        /// </summary>
        public void SetEquipmentFold(int width)
        {
            Action setEquipmentFold = delegate()
            {
                this.Width = width;
                if (width == 282)
                {
                    if (this.Controls.Contains(_ucEquipFold))
                    {
                        this.Controls.Remove(_ucEquipFold);
                    }
                    MainPanel.Visible = true;
                }
                else
                {
                    if (!this.Controls.Contains(_ucEquipFold))
                    {
                        this.Controls.Add(_ucEquipFold);
                    }
                    MainPanel.Visible = false;
                }
            };
            try
            {
                this.Invoke(setEquipmentFold);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetEquipmentFold", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Asks the audio-link panel to refresh itself; this call does not go through Invoke.
        /// </summary>
        public void UpdateAudioLink()
        {
            if (_ucAudioLink != null)
            {
                _ucAudioLink.UpdateAudioLinkPanel();
            }
        }

        /// <summary>
        /// Reverse of ucEquipmentTitle_VisibleEquipment: restores the 282 width, removes the strip,
        /// shows MainPanel and reports width 282.
        /// </summary>
        private void _ucEquipFold_ShowEquipment(object sender, EventArgs e)
        {
            this.Width = 282;
            if (this.Controls.Contains(_ucEquipFold))
            {
                this.Controls.Remove(_ucEquipFold);
            }
            MainPanel.Visible = true;
            MainLeftViewFoldBusinessData businessData = new MainLeftViewFoldBusinessData(282);
            businessData.SetCommandGUID(GlobalCommandName.GUID);
            businessData.SetCommandName("MainLeftViewFold");
            _pBusinessCenter.ProcessBusinessData(businessData);
        }

        #endregion

        #region 选择切换

        /// <summary>
        /// Changes the radio filter. The subscriber section is expanded first. The three trees are
        /// rebuilt only when the filter actually differs, and _chooseTreeEquip is updated after the
        /// rebuild.
        /// </summary>
        private void _ucChooseEquip_OnChooseTreeEquipment(ChooseTreeEquipment chooseEquipment)
        {
            try
            {
                if (!_tnSubscribers.Expand)
                {
                    _tnSubscribers.Expand = true;
                    _tnSubscribers.ShowHeight = _treeResoureHeight;
                    _tnSubscribers_OnExpand(true);
                }
                if (_chooseTreeEquip != chooseEquipment)
                {
                    SetMasterResourceTree(chooseEquipment);
                    SetGroupResourceTree(chooseEquipment);
                    SetLogicGroupTree(chooseEquipment);
                    _chooseTreeEquip = chooseEquipment;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucChooseEquip_OnChooseTreeEquipment", (int)GlobalLogType.DebugLogScreen, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Switches which of the three stacked trees is visible and in front, reloads the search
        /// list for the new type, and saves the choice in OperateRecordList for the next start. A
        /// value outside the three cases changes no visibility but is still stored.
        /// </summary>
        private void _ucTreeChoose_OnChooseTreeType(ChooseTreeType chooseType)
        {
            try
            {
                if (!_tnSubscribers.Expand)
                {
                    _tnSubscribers.Expand = true;
                    _tnSubscribers.ShowHeight = _treeResoureHeight;
                    _tnSubscribers_OnExpand(true);
                }
                _chooseTreeType = chooseType;
                _searchControl.ShowDataTable = SearchTextContent(chooseType);
                switch (chooseType)
                {
                    case ChooseTreeType.DispatchStation:
                        _masterTreeview.Visible = true;
                        _groupTreeview.Visible = false;
                        _logicGroupTreeview.Visible = false;
                        _masterTreeview.BringToFront();
                        break;
                    case ChooseTreeType.LogicGroup:
                        _logicGroupTreeview.Visible = true;
                        _groupTreeview.Visible = false;
                        _masterTreeview.Visible = false;
                        _logicGroupTreeview.BringToFront();
                        break;
                    case ChooseTreeType.WorkGroup:
                        _groupTreeview.Visible = true;
                        _logicGroupTreeview.Visible = false;
                        _masterTreeview.Visible = false;
                        _groupTreeview.BringToFront();
                        break;
                }
                OperateRecordList.GetInstance.ChooseShowOrg = (int)chooseType;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_ucTreeChoose_OnChooseTreeType", (int)GlobalLogType.DebugLogScreen, ex.Message + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Restacks the sections below the subscriber section. Expanded, with Y 79 and height 698:
        /// dispatchers at 79 + 698 + 3 = 780, SIP at 810, audio links at 840. Collapsed: 109, 139
        /// and 169.
        /// </summary>
        private void _tnSubscribers_OnExpand(bool bExpand)
        {
            if (bExpand)
            {
                _tnAutoLink.Expand = false;
                _tnDispatchers.Expand = false;
                _tnSip.Expand = false;
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + _treeResoureHeight + 3);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
            else
            {
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
        }

        /// <summary>
        /// Collapses the other sections and stacks dispatchers, SIP and audio links at 109, 139 and
        /// 169 whether the audio-link section opens or closes, since it is the lowest section and
        /// its content extends below those positions.
        /// </summary>
        private void _tnAutoLink_OnExpand(bool bExpand)
        {
            if (bExpand)
            {
                _tnSubscribers.Expand = false;
                _tnDispatchers.Expand = false;
                _tnSip.Expand = false;
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
            else
            {
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
        }

        /// <summary>
        /// With the dispatcher section open, SIP moves below its content to 109 + 698 + 3 = 810 and
        /// audio links to 840; closing it returns to 109, 139, 169.
        /// </summary>
        private void _tnDispatchers_OnExpand(bool bExpand)
        {
            if (bExpand)
            {
                _tnSubscribers.Expand = false;
                _tnAutoLink.Expand = false;
                _tnSip.Expand = false;
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + _treeResoureHeight + 3);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
            else
            {
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
        }

        /// <summary>
        /// With the SIP section open, audio links move below its content to 139 + 698 + 3 = 840;
        /// closing it returns to 109, 139, 169.
        /// </summary>
        private void _tnSip_OnExpand(bool bExpand)
        {
            if (bExpand)
            {
                _tnSubscribers.Expand = false;
                _tnAutoLink.Expand = false;
                _tnDispatchers.Expand = false;
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + _treeResoureHeight + 3);
            }
            else
            {
                _tnDispatchers.Location = new Point(7, _tnSubscribers.Location.Y + 30);
                _tnSip.Location = new Point(7, _tnDispatchers.Location.Y + 30);
                _tnAutoLink.Location = new Point(7, _tnSip.Location.Y + 30);
            }
        }

        #region 資源樹

        /// <summary>
        /// Rebuilds the master tree from scratch under the given radio filter. Each non-data digit
        /// master gets a node with its talk groups. Each radio that passes the filter goes under
        /// its login master or under the catch-all node keyed by OtherRadioGuid. The finished
        /// dictionary replaces the view's list and EditMasterInfo redraws it.
        /// </summary>
        private void SetMasterResourceTree(ChooseTreeEquipment chooseTree)
        {
            try
            {
                _masterTreeview.ClearMasterNodeList();

                Dictionary<String, DrawMasterNode> MasterNodeList = new Dictionary<string, DrawMasterNode>();
                Dictionary<String, IDMRDigitMaster> dmMasterList = EquipmentList.GetIntance.GetDigitMaster();
                lock (_lock)
                {
                    foreach (KeyValuePair<String, IDMRDigitMaster> pSource in dmMasterList)
                    {
                        // PTT shortcut settings are copied onto every master, data masters
                        // included, although data masters are not added to the tree.
                        SetMasterPTTSetting(pSource.Value);
                        IDMRDigitMaster pDMRMaster = pSource.Value;
                        DrawMasterNode drawMaster = new DrawMasterNode(pSource.Key);
                        drawMaster.EquipmentNodeType = EquipmentType.DIGITALMASTER;
                        // Repeater masters carry their own node type plus alias and slot ID, which
                        // other masters leave unset.
                        if (pDMRMaster.MasterType == MasterType.RepeaterMaster)
                        {
                            drawMaster.EquipmentNodeType = EquipmentType.REPEATERMASTER;
                            drawMaster.RepeaterMasterAlias = pDMRMaster.RepeaterAlias;
                            drawMaster.RepeaterSlotID = pDMRMaster.SlotID;
                        }
                        // Offline masters still get a node but no talk groups.
                        int onlineFlag = pDMRMaster.GetStatus("Online");
                        if (onlineFlag == 1)
                        {
                            List<int> dmrGroupList = pDMRMaster.GetGroupIDs();
                            // A master with no configured group IDs is shown with every group: the
                            // all-call group first, then every other group. The all-call group is
                            // skipped in the second loop so it is not listed twice.
                            if (dmrGroupList.Count > 0)
                            {
                                foreach (int groupId in dmrGroupList)
                                {
                                    IDMRGroup dmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupId);
                                    if (dmrGroup != null)
                                    {
                                        DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(dmrGroup.GetEquipmentGUID());
                                        drawMaster.AppendMasterTalkGroup(dmrGroup.GetEquipmentGUID(), drawMasterGroup);
                                    }
                                }
                            }
                            else
                            {
                                IDMRGroup idmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(GlobalDispatch.GetInstance.AllCallNumber);
                                if (idmrGroup != null)
                                {
                                    string groupGuid = idmrGroup.GetEquipmentGUID();
                                    DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(groupGuid);
                                    drawMaster.AppendMasterTalkGroup(groupGuid, drawMasterGroup);
                                }
                                Dictionary<String, IDMRGroup> dmrGroup = EquipmentList.GetIntance.GetDMRGroup();
                                foreach (KeyValuePair<String, IDMRGroup> IDMRGroup in dmrGroup)
                                {
                                    if (IDMRGroup.Value.GetRadioID() != GlobalDispatch.GetInstance.AllCallNumber)
                                    {
                                        DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(IDMRGroup.Key);
                                        drawMaster.AppendMasterTalkGroup(IDMRGroup.Key, drawMasterGroup);
                                    }
                                }
                            }
                        }

                        if (!pDMRMaster.GetIsDataMaster()) //此处屏蔽所有数据台
                        {
                            MasterNodeList.Add(pSource.Key, drawMaster);
                        }
                    }
                }
                //以上是关联的主台和群组
                DrawMasterNode otherRadio = new DrawMasterNode(GlobalDispatch.GetInstance.OtherRadioGuid);
                // Radios that are not placed under a listed, online master are collected under
                // this catch-all node, which is added last.
                Dictionary<String, IDMRRadio> dmrRadioList = EquipmentList.GetIntance.GetRadioList();
                lock (_lock)
                {
                    foreach (KeyValuePair<String, IDMRRadio> pSource in dmrRadioList)
                    {
                        IDMRRadio pRadio = pSource.Value;
                        DrawRadioNode drawRadio = new DrawRadioNode(pSource.Key);

                        Boolean isOnline = pRadio.GetStatus("Online") == 1 ? true : false;
                        Boolean isGps = pRadio.IsOrientation;
                        bool bAdd = false;
                        // The same four-way filter test is used in SetGroupResourceTree and
                        // GetChildLogicGroup. A filter value outside these cases adds no radio.
                        switch (chooseTree)
                        {
                            case ChooseTreeEquipment.AllEquipment:
                                bAdd = true;
                                break;
                            case ChooseTreeEquipment.GPSEquipment:
                                bAdd = isGps;
                                break;
                            case ChooseTreeEquipment.OfflineEquipment:
                                bAdd = !isOnline;
                                break;
                            case ChooseTreeEquipment.OnlineEquipment:
                                bAdd = isOnline;
                                break;
                        }
                        if (bAdd)
                        {
                            // A radio goes under its login master only if that master is in
                            // MasterNodeList (so it is a non-data digit master) and is online. A
                            // radio whose master is offline, unknown or a data master goes under
                            // the catch-all node.
                            String loginGuid = pRadio.GetLoginMasterGUID();
                            if (MasterNodeList.ContainsKey(loginGuid))
                            {
                                IDMRMaster masterEquipment = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(loginGuid);
                                if (masterEquipment != null && masterEquipment.GetStatus("Online") == 1)
                                {
                                    DrawMasterNode pNode = MasterNodeList[loginGuid];
                                    pNode.AppendMasterLoginRadio(pSource.Key, drawRadio);
                                }
                                else
                                {
                                    otherRadio.AppendMasterLoginRadio(pRadio.GetEquipmentGUID(), drawRadio);
                                }
                            }
                            else
                            {
                                otherRadio.AppendMasterLoginRadio(pRadio.GetEquipmentGUID(), drawRadio);
                            }
                        }
                    }
                }

                // The catch-all node is added after all masters. The dictionary then replaces the
                // view's list, and EditMasterInfo redraws from it.
                MasterNodeList.Add(GlobalDispatch.GetInstance.OtherRadioGuid, otherRadio);
                _masterTreeview.DrawMasterNodeList = MasterNodeList;
                _masterTreeview.EditMasterInfo();
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetMasterResourceTree", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Copies the saved PTT shortcut (enabled flag and key data) for this master onto the
        /// master object. A master without a saved setting keeps its current values.
        /// </summary>
        private void SetMasterPTTSetting(IDMRDigitMaster pDMRMaster)
        {
            try
            {
                String pDMRMasterGuid = pDMRMaster.GetEquipmentGUID();
                MasterPTTSetting masterPTT = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(pDMRMasterGuid);
                if (masterPTT != null)
                {
                    pDMRMaster.IsShortCutKey = masterPTT.IsShortPTT;
                    pDMRMaster.ShortCutKey = masterPTT.ShortData;
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetMasterPTTSetting", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the work-group tree: one node per group except the all-call group, each holding
        /// the member radios that pass the filter.
        /// </summary>
        private void SetGroupResourceTree(ChooseTreeEquipment chooseTree)
        {
            try
            {
                _groupTreeview.ClearGroupNodeList();
                Dictionary<String, DrawTalkGroupNode> GroupNodeList = new Dictionary<String, DrawTalkGroupNode>();

                Dictionary<String, IDMRGroup> dmrGroupList = EquipmentList.GetIntance.GetDMRGroup();
                foreach (KeyValuePair<String, IDMRGroup> pSource in dmrGroupList)
                {
                    IDMRGroup dmrGroup = pSource.Value;
                    int radioId = dmrGroup.GetRadioID();
                    // The all-call group never gets its own node. Every other group does, even
                    // when none of its radios passes the filter.
                    if (radioId != GlobalDispatch.GetInstance.AllCallNumber)
                    {
                        DrawTalkGroupNode drawGroupNode = new DrawTalkGroupNode(pSource.Key);
                        Dictionary<String, IDMRRadio> dmrRadioList = EquipmentList.GetIntance.GetDMRDeviceByGroupGuid(pSource.Key);

                        foreach (KeyValuePair<String, IDMRRadio> radioNode in dmrRadioList)
                        {
                            DrawRadioNode drawRadioNode = new DrawRadioNode(radioNode.Key);

                            Boolean isOnline = radioNode.Value.GetStatus("Online") == 1 ? true : false;
                            Boolean isGps = radioNode.Value.IsOrientation;
                            bool bAdd = false;
                            switch (chooseTree)
                            {
                                case ChooseTreeEquipment.AllEquipment:
                                    bAdd = true;
                                    break;
                                case ChooseTreeEquipment.GPSEquipment:
                                    bAdd = isGps;
                                    break;
                                case ChooseTreeEquipment.OfflineEquipment:
                                    bAdd = !isOnline;
                                    break;
                                case ChooseTreeEquipment.OnlineEquipment:
                                    bAdd = isOnline;
                                    break;
                            }
                            if (bAdd)
                            {
                                drawGroupNode.AppendMasterLoginRadio(radioNode.Key, drawRadioNode);
                            }
                        }
                        GroupNodeList.Add(pSource.Key, drawGroupNode);
                    }
                }

                _groupTreeview.DrawGroupNodeList = GroupNodeList;
                _groupTreeview.EditGroupInfo();
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetGroupResourceTree", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the logic-group tree from its roots. Nodes carry their depth in NodeLength,
        /// starting at 0 for roots. The view is only invalidated here, not edited as the other two
        /// trees are.
        /// </summary>
        private void SetLogicGroupTree(ChooseTreeEquipment chooseTree)
        {
            try
            {
                _logicGroupTreeview.ClearLogicGroupNodeList();
                Dictionary<String, DrawLogicGroupNode> LogicGroupNodeList = new Dictionary<String, DrawLogicGroupNode>();
                Dictionary<String, ILogicGroup> ilogicList = EquipmentList.GetIntance.GetLogicGroupList();
                int nodeLength = 0;
                foreach (KeyValuePair<String, ILogicGroup> pSource in ilogicList)
                {
                    ILogicGroup dmrGroup = pSource.Value;
                    String parentGuid = dmrGroup.GetParentLogicGroupGUID();
                    // Only groups without a parent are roots. Children are reached through
                    // GetChildLogicGroup, so each group appears once, under its parent.
                    if (String.IsNullOrEmpty(parentGuid))
                    {
                        DrawLogicGroupNode drawLogicGroup = new DrawLogicGroupNode(pSource.Key);
                        drawLogicGroup.NodeLength = nodeLength;
                        GetChildLogicGroup(drawLogicGroup, dmrGroup, chooseTree);
                        LogicGroupNodeList.Add(pSource.Key, drawLogicGroup);
                    }
                }
                _logicGroupTreeview.DrawLogicGroupNodeList = LogicGroupNodeList;
                _logicGroupTreeview.Invalidate();
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetLogicGroupTree", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Fills one logic-group node recursively. Member radios that pass the filter and child
        /// groups are placed one level deeper than the node. For a root at 0: its radios and
        /// subgroups get 1, and a subgroup's radios get 2. An exception is caught per call, so one
        /// failing branch leaves its siblings intact.
        /// </summary>
        private void GetChildLogicGroup(DrawLogicGroupNode drawLogicGroup, ILogicGroup pLogicGroup, ChooseTreeEquipment chooseTree)
        {
            try
            {
                List<String> childRadioList = pLogicGroup.GetChildRadioList();
                foreach (String radioGuid in childRadioList)
                {
                    IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                    if (pRadio != null)
                    {
                        Boolean isOnline = pRadio.GetStatus("Online") == 1 ? true : false;
                        Boolean isGps = pRadio.IsOrientation;
                        bool bAdd = false;
                        switch (chooseTree)
                        {
                            case ChooseTreeEquipment.AllEquipment:
                                bAdd = true;
                                break;
                            case ChooseTreeEquipment.GPSEquipment:
                                bAdd = isGps;
                                break;
                            case ChooseTreeEquipment.OfflineEquipment:
                                bAdd = !isOnline;
                                break;
                            case ChooseTreeEquipment.OnlineEquipment:
                                bAdd = isOnline;
                                break;
                        }
                        if (bAdd)
                        {
                            DrawRadioNode drawRadioNode = new DrawRadioNode(radioGuid);
                            drawRadioNode.NodeLength = drawLogicGroup.NodeLength + 1;
                            drawLogicGroup.AppendMasterLoginRadio(radioGuid, drawRadioNode);
                        }
                    }
                }

                // Children are built fully before they are attached to their parent.
                Dictionary<String, ILogicGroup> childLogicGroupList = pLogicGroup.GetChildGroupList();
                foreach (KeyValuePair<String, ILogicGroup> childLogic in childLogicGroupList)
                {
                    DrawLogicGroupNode childDrawLogicGroup = new DrawLogicGroupNode(childLogic.Key);
                    childDrawLogicGroup.NodeLength = drawLogicGroup.NodeLength + 1;
                    GetChildLogicGroup(childDrawLogicGroup, childLogic.Value, chooseTree);
                    drawLogicGroup.AppendLogicGroup(childLogic.Key, childDrawLogicGroup);
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetChildLogicGroup", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        #endregion

        #region 在线调度台资源树

        /// <summary>
        /// Rebuilds the dispatcher list. Entries whose user name equals the local AppConfig user
        /// name are left out, so the local dispatcher is not listed.
        /// </summary>
        private void SetOnlineDispatcher()
        {
            try
            {
                _dispatcherTreeview.ClearDispatcherList();

                Dictionary<String, DrawDispathcer> dispatcherList = new Dictionary<String, DrawDispathcer>();

                Dictionary<String, IOnlineDispatcher> onlineDispathcerList = OnlineDispatcherList.GetIntance.GetOnlineDispatchers();
                foreach (KeyValuePair<String, IOnlineDispatcher> pDispatcher in onlineDispathcerList)
                {
                    if (pDispatcher.Value.UserName != AppConfig.GetInstance.UserName)
                    {
                        DrawDispathcer drawDispatcher = new DrawDispathcer(pDispatcher.Key);
                        dispatcherList.Add(pDispatcher.Key, drawDispatcher);
                    }
                }

                _dispatcherTreeview.DispatcherList = dispatcherList;

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetOnlineDispatcher", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        #endregion

        #region 调整大小

        private void UCResourceTree_Resize(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 派台信息修改处理
        /// </summary>
        /// <param name="modityStatus">0-insert 1-Edit 2-delete</param>
        /// <param name="masterGuid">主台GUID</param>
        public void MasterInfoModify(int modityStatus, String masterGuid)
        {
        }

        /// <summary>
        /// 主台在线状态变化
        /// </summary>
        /// <param name="masterGuid"></param>
        /// <param name="online"></param>
        public void MasterRadioStatusChange(String masterGuid, int online)
        {
            // Applies a master's online change on the UI thread. Going offline moves every radio
            // node under the master to the catch-all node and empties the master's radio and group
            // lists. Coming online rebuilds the whole master tree.
            Action masterStatusChange = delegate()
            {
                Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
                if (mpMasterNode.ContainsKey(masterGuid))
                {
                    if (online == 0)
                    {
                        //主台处于离线的时候将所有挂载到上面的电台都移除
                        Dictionary<String, DrawRadioNode> nodeChild = mpMasterNode[masterGuid].GetRadioNodeList();
                        foreach (KeyValuePair<String, DrawRadioNode> pNode in nodeChild)
                        {
                            //将资源分类结构中的主台关系一并删除（删除后资源树上没有该主台下的任何设备）
                            IDMRRadio pRadio = (EquipmentList.GetIntance.GetEquipment(pNode.Key) as IDMRRadio);
                            if (pRadio != null)
                            {
                                // Each radio is set offline, without position and not busy,
                                // written back with PushEquipment, listed under the catch-all
                                // node, and has its pending busy entry dropped.
                                pRadio.SetStatus("Online", 0);
                                pRadio.IsOrientation = false;
                                pRadio.IsBusy = false;
                                EquipmentList.GetIntance.PushEquipment(pRadio);

                                DrawRadioNode otherRadio = new DrawRadioNode(pNode.Key);
                                // The catch-all key is indexed without a check;
                                // SetMasterResourceTree adds that key at the end of each build.
                                DrawMasterNode identifyMaster = mpMasterNode[GlobalDispatch.GetInstance.OtherRadioGuid];
                                identifyMaster.AppendMasterLoginRadio(pNode.Key, otherRadio);

                                if (_radioBusyCommand.ContainsKey(pNode.Key))
                                {
                                    _radioBusyCommand.Remove(pNode.Key);
                                }
                            }
                        }
                        mpMasterNode[masterGuid].ClearMasterLoginRadio();
                        mpMasterNode[masterGuid].ClearMasterTalkGroup();
                        // An open wake-up form for this master is closed and released, since the
                        // master is offline.
                        if (_frmMasterWakeUp != null && !_frmMasterWakeUp.IsDisposed && _frmMasterWakeUp.GetMasterGuid.Equals(masterGuid))
                        {
                            _frmMasterWakeUp.Close();
                            _frmMasterWakeUp.Dispose();
                            _frmMasterWakeUp = null;
                        }
                    }
                    else
                    {
                        // Coming online triggers a full rebuild so that the master's talk groups
                        // and logged-in radios are reattached with the current filter.
                        SetMasterResourceTree(_chooseTreeEquip);
                    }
                }
                // Also runs for a master GUID that is not in the tree, in which case it only
                // redraws.
                _masterTreeview.EditMasterInfo();
            };
            try
            {
                this.Invoke(masterStatusChange);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MasterRadioStatusChange", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        //判断子组是否已经存在
        private bool IsExistChildGroup(TreeNode tnMaster, String groupGuid)
        {
            foreach (TreeNode pNode in tnMaster.Nodes)
            {
                TreeNodeEquipment pTreeNodeEquipment = pNode as TreeNodeEquipment;
                if (pTreeNodeEquipment != null && pTreeNodeEquipment.OneselfGUID.Equals(groupGuid))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles a radio's status report. A matching check-online request is completed and its
        /// result tip shown. Going offline refreshes call sessions and closes an air-config form
        /// open for that radio. For online values 0 and 1, each tree node is given a state derived
        /// from the current filter.
        /// </summary>
        public void DeviceStatusChange(String masterGuid, String radioGuid, int online, bool isSuccess)
        {
            try
            {
                lock (_lock)
                {
                    int screenIndexTemp = 0;
                    // SendCheckOnline stores its entry under the name Device Status. On a match
                    // the stored screen index comes back through the ref, and the tip uses the
                    // Device Status Check text.
                    if (SetRadioBusyStatusEx(radioGuid, "Device Status", ref screenIndexTemp))
                    {
                        ShowOutResult(radioGuid, "Device Status Check", screenIndexTemp, online, isSuccess);
                    }

                    // The form is closed through Invoke because it belongs to the UI thread.
                    if (online == 0)
                    {
                        UpdateChooseRadioInfo(radioGuid);
                        Action closeRadioAirConfig = delegate()
                        {
                            if (_frmAirConfig != null && !_frmAirConfig.IsDisposed && _frmAirConfig.GetRadioGuid.Equals(radioGuid))
                            {
                                _frmAirConfig.Close();
                                _frmAirConfig.Dispose();
                                _frmAirConfig = null;
                            }
                        };
                        this.Invoke(closeRadioAirConfig);
                    }
                    // Online value 2 skips the node refresh; ShowOutResult reports values other
                    // than 0 and 1 as a check timeout. State 0 means no filter. Otherwise 1 marks
                    // a radio that fails the active filter and 2 one that passes. Example: under
                    // the offline filter a radio reporting online 1 gets 1, and one reporting 0
                    // gets 2.
                    if (online != 2)
                    {
                        //重置状态
                        int newState = 0;
                        switch (_chooseTreeEquip)
                        {
                            case ChooseTreeEquipment.AllEquipment:
                                newState = 0;
                                break;
                            case ChooseTreeEquipment.OfflineEquipment:
                                newState = online == 1 ? 1 : 2;
                                break;
                            case ChooseTreeEquipment.OnlineEquipment:
                                newState = online == 0 ? 1 : 2;
                                break;
                            case ChooseTreeEquipment.GPSEquipment:
                                IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                                newState = (pRadio.IsOrientation == false) ? 1 : 2;
                                break;
                        }
                        this.Invoke(new Action(delegate()
                        {
                            _masterTreeview.RadioStatusRefresh(masterGuid, radioGuid, newState);
                            _groupTreeview.RadioStatusRefresh(radioGuid, newState);
                            _logicGroupTreeview.RadioStatusRefresh(radioGuid, newState);
                        }));
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeviceStatusChange", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a dispatcher's online value to the dispatcher tree on the UI thread.
        /// </summary>
        public void DispatcherStatusChange(String guid, int online)
        {
            Action changeDispatcherStatus = delegate()
            {
                _dispatcherTreeview.TreeNodeStatusRefresh(guid, online);
            };
            try
            {
                this.Invoke(changeDispatcherStatus);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DispatcherStatusChange", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }


        /// <summary>
        /// 设备参数修改后更新会话对象相关的值
        /// </summary>
        /// <param name="radioGuid"></param>
        public void UpdateChooseRadioInfo(String radioGuid)
        {
            try
            {
                // Tells every main and pop-up call session to reload its data for this radio; mini
                // sessions are not included.
                Dictionary<String, ICallSession> dicCallSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    pair.Value.UpdateRadioInfo(radioGuid, true);
                }
                dicCallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    pair.Value.UpdateRadioInfo(radioGuid, true);
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateChooseRadioInfo", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// 设置电台为空闲
        /// </summary>
        /// <param name="radioGuid"></param>
        /// <param name="cmdName"></param>
        /// <returns></returns>
        public int SetRadioBusyStatus(String radioGuid, String cmdName)
        {
            try
            {
                // Clears the radio's entry only if its stored reply name matches cmdName through
                // IsCmdEquals, then returns that entry's screen index, or 0 when nothing matched.
                // The radio's nodes are refreshed and the trees repainted in either case, and the
                // timer stops once no entries remain.
                int screenIndex = 0;
                lock (_lock)
                {
                    if (_radioBusyCommand.ContainsKey(radioGuid) && _radioBusyCommand[radioGuid].IsCmdEquals(cmdName))
                    {
                        IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                        if (pRadio != null)
                        {
                            pRadio.IsBusy = false;
                        }
                        screenIndex = _radioBusyCommand[radioGuid].ScreenIndex;
                        _radioBusyCommand.Remove(radioGuid);
                    }
                    Action updateRadioMasterTreeView = new Action(delegate()
                    {
                        _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                        _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                        _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, radioGuid);
                    });
                    this.Invoke(updateRadioMasterTreeView);
                    if (_radioBusyCommand.Count == 0 && _timeOut != null)
                    {
                        _timeOut.Dispose();
                        _timeOut = null;
                    }
                }
                Action refreshTreeViewAction = delegate()
                {
                    _groupTreeview.Invalidate();
                    _masterTreeview.Invalidate();
                    _logicGroupTreeview.Invalidate();
                };
                this.Invoke(refreshTreeViewAction);
                return screenIndex;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateChooseRadioInfo", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Like SetRadioBusyStatus, but it returns whether an entry matched and passes the screen
        /// index back through the ref. The ref value is left untouched when nothing matches.
        /// </summary>
        public bool SetRadioBusyStatusEx(String radioGuid, String cmdName, ref int screenIndex)
        {
            try
            {
                bool checkResult = false;
                lock (_lock)
                {
                    if (_radioBusyCommand.ContainsKey(radioGuid) && _radioBusyCommand[radioGuid].IsCmdEquals(cmdName))
                    {
                        IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                        if (pRadio != null)
                        {
                            pRadio.IsBusy = false;
                        }
                        screenIndex = _radioBusyCommand[radioGuid].ScreenIndex;
                        _radioBusyCommand.Remove(radioGuid);
                        checkResult = true;
                        Action updateRadioMasterTreeView = new Action(delegate()
                        {
                            _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                            _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                            _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, radioGuid);
                        });
                        this.Invoke(updateRadioMasterTreeView);
                    }
                    if (_radioBusyCommand.Count == 0 && _timeOut != null)
                    {
                        _timeOut.Dispose();
                        _timeOut = null;
                    }
                    // Node refresh and repaint run whether or not an entry matched, so this method
                    // also serves as a plain refresh for the radio.
                    Action updateRadioMasterTreeView1 = new Action(delegate()
                    {
                        _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                        _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                        _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, radioGuid);
                    });
                    this.Invoke(updateRadioMasterTreeView1);
                    Action refreshTreeViewAction = delegate()
                    {
                        _groupTreeview.Invalidate();
                        _masterTreeview.Invalidate();
                        _logicGroupTreeview.Invalidate();
                    };
                    this.Invoke(refreshTreeViewAction);
                }
                return checkResult;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetRadioBusyStatusEx", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Timer callback, every 50 ms while commands are pending. On each tick it posts a node
        /// refresh for each pending radio, drops entries whose IsOverTime is true, and switches the
        /// trees' busy refresh on or off. When nothing is left pending it stops the timer.
        /// </summary>
        private void OnRadioBusyOverTime(Object state)
        {
            try
            {
                lock (_lock)
                {
                    // Expired keys are collected first and removed after the loop, because a
                    // Dictionary cannot be modified while it is being enumerated.
                    List<String> overRadio = new List<String>();
                    foreach (KeyValuePair<String, RadioBusyObject> pair in _radioBusyCommand)
                    {
                        if (pair.Value.IsOverTime) //指令超出有效时间
                        {
                            overRadio.Add(pair.Key);
                        }
                        IDMRRadio busyRadio = EquipmentList.GetIntance.GetEquipment(pair.Key) as IDMRRadio;
                        if (busyRadio != null)
                        {
                            // The delegate captures this iteration's own copy of pair and reads
                            // only its key, so it stays correct when it runs after _lock is left.
                            // BeginInvoke does not wait for the UI thread while _lock is held.
                            Action updateRadioMasterTreeView = new Action(delegate()
                            {
                                _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, pair.Key);
                                _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, pair.Key);
                                _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, pair.Key);
                            });
                            this.BeginInvoke(updateRadioMasterTreeView);
                        }
                    }
                    // An expired radio is made idle and its entry removed; no result tip is shown
                    // for a timeout here.
                    foreach (String radioGuid in overRadio)
                    {
                        IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                        if (pRadio != null)
                        {
                            pRadio.IsBusy = false;
                        }
                        _radioBusyCommand.Remove(radioGuid);
                    }
                    // The boolean seems to switch the trees' busy refresh on while any radio is
                    // pending and off once none are left. Each refresh calls Invoke itself, so
                    // they are posted with BeginInvoke and run on the UI thread, where that Invoke
                    // runs at once, instead of waiting on the UI thread while _lock is held.
                    if (_radioBusyCommand.Count > 0)
                    {
                        this.BeginInvoke(new Action(delegate()
                        {
                            _masterTreeview.MasterTreeViewRefresh(true);
                            _groupTreeview.GroupTreeViewRefresh(true);
                            _logicGroupTreeview.LogicGroupTreeViewRefresh(true);
                        }));
                    }
                    else
                    {
                        this.BeginInvoke(new Action(delegate()
                        {
                            _masterTreeview.MasterTreeViewRefresh(false);
                            _groupTreeview.GroupTreeViewRefresh(false);
                            _logicGroupTreeview.LogicGroupTreeViewRefresh(false);
                        }));
                        if (_timeOut != null)
                        {
                            _timeOut.Dispose();
                        }
                        _timeOut = null;
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnRadioBusyOverTime", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Matches the five-argument menu signature of the tree events. isSwitch keeps its default
        /// of true, so ShowOnMap from a tree also switches plugin.
        /// </summary>
        public void OnClickToolMenuEventEX(EquipmentType equipmentType, string parentGuid, String equipmentGuid, ClickMenuType menuType, int screenIndex)
        {
            OnClickToolMenuEvent(equipmentType, parentGuid, equipmentGuid, menuType, screenIndex);
        }

        /// <summary>
        /// Dispatches a context-menu action by menuType. Requests to radios go through the Send...
        /// helpers. Call actions raise OnCreateCallPanel or OnAddTalkMasterEvent, and map and
        /// history actions also call SwitchPlugin. Unknown menu types do nothing, and any exception
        /// is logged.
        /// </summary>
        public void OnClickToolMenuEvent(EquipmentType equipmentType, string parentGuid, String equipmentGuid, ClickMenuType menuType, int screenIndex, bool isSwitch = true)
        {
            try
            {
                // Each menu action is logged to file before it runs.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("menuType=[{0}]", menuType.ToString()));
                switch (menuType)
                {
                    case ClickMenuType.MuteIN:
                    case ClickMenuType.MuteOUT:
                        SetMuteGroup(equipmentGuid, menuType);
                        break;
                    case ClickMenuType.DispatcherCall:
                        if (_addTalkMasterEvent != null)
                        {
                            _addTalkMasterEvent(PanelType.MasterPanel, equipmentGuid);
                        }
                        break;
                    case ClickMenuType.CHECKONLINE:
                        //检查在线状态
                        SendCheckOnline(equipmentGuid, screenIndex);
                        break;
                    case ClickMenuType.UNITCALL:
                        switch (equipmentType)
                        {
                            case EquipmentType.DIGITALMASTER:
                            case EquipmentType.REPEATERMASTER:
                                {
                                    // A master unit call opens a call panel with NoneCall and an
                                    // empty target, so the panel starts without a preset callee.
                                    IDMRMaster pDMRMaster = EquipmentList.GetIntance.GetEquipment(equipmentGuid) as IDMRMaster;
                                    if (_createCallPanel != null && (pDMRMaster != null) && (!pDMRMaster.IsBusy))
                                    {
                                        _createCallPanel(PanelType.MasterPanel, pDMRMaster, CallType.NoneCall, String.Empty, true);
                                    }
                                    else
                                    {
                                        // Refusals are only logged, recording which conditions
                                        // failed (no subscriber, unknown master, or busy master).
                                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("OnCreateCallPanel == null =[{0}],pDMRMaster == null=[{1}]", _createCallPanel == null, pDMRMaster == null));
                                        if (pDMRMaster != null)
                                        {
                                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("pDMRMaster.IsBusy=[{0}]", pDMRMaster.IsBusy));
                                        }
                                    }
                                    break;
                                }
                            case EquipmentType.DIGITALTALKGROUP:
                                {
                                    // A talk-group call goes through the master under which the
                                    // group was clicked (parentGuid), with the group GUID as the
                                    // callee.
                                    IDMRMaster pMaster = EquipmentList.GetIntance.GetEquipment(parentGuid) as IDMRMaster;
                                    if (_createCallPanel != null && (pMaster != null) && (!pMaster.IsBusy)) //请求呼叫
                                    {
                                        _createCallPanel(PanelType.MasterPanel, pMaster, CallType.GroupCall, equipmentGuid, true);
                                    }
                                    else
                                    {
                                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("OnCreateCallPanel == null =[{0}],pDMRMaster == null=[{1}]", _createCallPanel == null, pMaster == null));
                                        if (pMaster != null)
                                        {
                                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("pDMRMaster.IsBusy=[{0}]", pMaster.IsBusy));
                                        }
                                    }
                                    break;
                                }
                            case EquipmentType.DIGITALRADIO:
                                {
                                    IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(equipmentGuid) as IDMRRadio;
                                    if (pRadio != null)
                                    {
                                        String pMasterGuid = pRadio.GetLoginMasterGUID();
                                        IDMRDigitMaster pDMRMaster = EquipmentList.GetIntance.GetEquipment(pMasterGuid) as IDMRDigitMaster;
                                        if (_createCallPanel != null && (pDMRMaster != null))
                                        {
                                            // If the radio's login master is busy and has a pseudo
                                            // ID greater than 0, the call is placed through
                                            // another master that shares that pseudo ID and is
                                            // idle. With no pseudo ID, or no idle partner, nothing
                                            // happens and nothing is logged.
                                            if (pDMRMaster.IsBusy)
                                            {
                                                int pseudoid = pDMRMaster.GetPseudoID(); //获取到假Mid      
                                                //如果有假ID
                                                if (pseudoid > 0)
                                                {                                                //找到使用这个假ID的派台发出呼叫
                                                    pDMRMaster = EquipmentList.GetIntance.GetDMRMasterByPseudoID(pseudoid, pMasterGuid);
                                                    if ((pDMRMaster != null) && (!pDMRMaster.IsBusy))
                                                    {
                                                        _createCallPanel(PanelType.MasterPanel, pDMRMaster, CallType.UnitCall, equipmentGuid, true); //派呼叫 
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                _createCallPanel(PanelType.MasterPanel, pDMRMaster, CallType.UnitCall, equipmentGuid, true);    //派呼叫
                                            }
                                        }
                                    }
                                    else
                                    {
                                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogFile, String.Format("pDMRRadio==null = [{0}]", pRadio == null));
                                    }
                                    break;
                                }
                        }
                        break;
                    case ClickMenuType.ALERTCALL:
                        SendAlertCall(equipmentGuid, screenIndex);
                        break;
                    case ClickMenuType.MONITOR:
                        SendRemoteMonitor(equipmentGuid, screenIndex);
                        break;
                    case ClickMenuType.ShortMessage:
                        // Message target type: 1 for a talk group, 0 for a radio. Other equipment
                        // types send nothing.
                        if (equipmentType == EquipmentType.DIGITALTALKGROUP)
                        {
                            SendTextMessage(1, equipmentGuid);
                        }
                        else if (equipmentType == EquipmentType.DIGITALRADIO)
                        {
                            SendTextMessage(0, equipmentGuid);
                        }
                        break;
                    case ClickMenuType.WakeUp:
                        // Both actions share SendWakeUpEquipment: status 1 wakes the radio, 0
                        // disables it.
                        SendWakeUpEquipment(equipmentGuid, 1, screenIndex);
                        break;
                    case ClickMenuType.Disable:
                        SendWakeUpEquipment(equipmentGuid, 0, screenIndex);
                        break;
                    case ClickMenuType.QueryLocation:
                        // The plugin is switched before the query is sent.
                        SwitchPlugin(2);
                        SendGPSDataQuery(equipmentGuid, screenIndex);
                        break;
                    case ClickMenuType.TrackingStart:
                        SwitchPlugin(2);
                        SendGPSTracking(equipmentGuid, true, screenIndex, true);
                        break;
                    case ClickMenuType.TrackingStop:
                        SendGPSTracking(equipmentGuid, false, screenIndex, true);
                        break;
                    case ClickMenuType.TrackingReset:
                        // Opening dialogs through Invoke creates them on the UI thread; the
                        // air-config and lone-work actions below do the same.
                        Action resetTracking = delegate()
                        {
                            SendResetTracking(equipmentGuid, screenIndex);
                        };
                        this.Invoke(resetTracking);
                        break;
                    case ClickMenuType.TrackingHistory:
                        SwitchPlugin(5);
                        SendTrackingHistory(equipmentGuid);
                        break;
                    case ClickMenuType.ShowOnMap:
                        SendShowOnMap(equipmentType, equipmentGuid, true, false);
                        if (isSwitch)
                            SwitchPlugin(2);
                        break;
                    case ClickMenuType.UnShowOnMap:
                        SendShowOnMap(equipmentType, equipmentGuid, false, false);
                        break;
                    case ClickMenuType.ShowOnMapCenter:
                        SendShowOnMap(equipmentType, equipmentGuid, true, true);
                        SwitchPlugin(2);
                        break;
                    case ClickMenuType.MasterCommand:
                        SendCancelCommand(equipmentGuid);
                        break;
                    case ClickMenuType.AirConfig:
                        Action sendAirConfig = delegate()
                        {
                            SendAirConfig(equipmentGuid, screenIndex);
                        };
                        this.Invoke(sendAirConfig);
                        break;
                    case ClickMenuType.StandAloneWork:
                        Action onClickStandAloneActionHandle = delegate()
                        {
                            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(equipmentGuid) as IDMRRadio;
                            if (pRadio != null)
                            {
                                // Lone work on (status "Lonework" 1) leads to a stop-lone-work
                                // request, and anything else opens the lone-work form.
                                SendStandAloneRequest(equipmentGuid, pRadio.GetStatus("Lonework") == 1, screenIndex);
                            }
                        };
                        this.Invoke(onClickStandAloneActionHandle);
                        break;
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnClickToolMenuEvent", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Asks the business center to switch to the plugin with the given sort number; the call
        /// goes through ProcessBusinessData rather than SendBusinessData.
        /// </summary>
        private void SwitchPlugin(int pluginSortNum)
        {
            SwitchPluginBusinessData switchPlugin = new SwitchPluginBusinessData();
            switchPlugin.SetCommandGUID(GlobalCommandName.GUID);
            switchPlugin.SetCommandName("SwitchPlugin");
            switchPlugin.pluginSortNum = pluginSortNum;
            _pBusinessCenter.ProcessBusinessData(switchPlugin);
        }

        /// <summary>
        /// Cancels the radio's pending command. If the pending command was a GPS tracking start or
        /// stop, the local tracking flag and tracking record are reverted and a Cancel GPS Track
        /// Command carrying the resulting status is sent. Any other pending command gets a generic
        /// Cancel Command. A radio without a pending entry is ignored.
        /// </summary>
        private void SendCancelCommand(string radioGuid)
        {
            try
            {
                if (_radioBusyCommand.ContainsKey(radioGuid))
                {
                    RadioBusyObject busyObject = _radioBusyCommand[radioGuid];
                    _radioBusyCommand.Remove(radioGuid);
                    IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                    String commandName = busyObject.CommandName;
                    Boolean bGpsTracking = false;
                    // Cancelling a start means the radio is not tracking. Its record is kept only
                    // if the radio is shown on the map, and deleted otherwise.
                    if (commandName == "GPS Tracking Start" || commandName == "QuickGPS Tracking Start")
                    {
                        pRadio.IsTracking = false;
                        if (pRadio.IsOnShowMap)
                        {
                            TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), false, true);
                            TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                        }
                        else
                        {
                            TrackingRecordList.GetInstance.DeleteTrackingRadio(pRadio.GetRadioID());
                        }
                        bGpsTracking = true;
                    }
                    else if (commandName == "GPS Tracking Stop" || commandName == "QuickGPS Tracking Stop")
                    {
                        pRadio.IsTracking = true;
                        TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), false, true);
                        TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                        bGpsTracking = true;
                    }
                    if (bGpsTracking)
                    {
                        CancelGPSTrackCommand cancelGpsTrack = new CancelGPSTrackCommand();
                        String commandGuid = GlobalCommandName.GUID;
                        cancelGpsTrack.SetCommandName("Cancel GPS Track Command");
                        cancelGpsTrack.SetCommandGUID(commandGuid);
                        cancelGpsTrack.RadioID = pRadio.GetRadioID().ToString();
                        // TrackingStatus is "1" when tracking remains on after the revert and "0"
                        // otherwise.
                        cancelGpsTrack.TrackingStatus = pRadio.IsTracking ? "1" : "0";
                        _pBusinessCenter.SendBusinessData(cancelGpsTrack);
                    }
                    else
                    {
                        //向服务器发送取消操作指令
                        CancelCommand cancelCommand = new CancelCommand();
                        String commandGuid = GlobalCommandName.GUID;
                        cancelCommand.SetCommandName("Cancel Command");
                        cancelCommand.SetCommandGUID(commandGuid);
                        _pBusinessCenter.SendBusinessData(cancelCommand);
                    }
                    pRadio.IsBusy = false;
                    // Same rule as everywhere else: the polling timer stops once no entry is left.
                    if (_radioBusyCommand.Count == 0 && _timeOut != null)
                    {
                        _timeOut.Dispose();
                        _timeOut = null;
                    }
                    // All three trees refresh the radio's node and repaint.
                    _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                    _groupTreeview.Invalidate();
                    _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, radioGuid);
                    _logicGroupTreeview.Invalidate();
                    _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, radioGuid);
                    _masterTreeview.Invalidate();
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendCancelCommand", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Mutes or unmutes a talk group. The group number is added to or removed from the
        /// comma-separated group list of a mute-group record, the record is sent as Update
        /// MuteGroup, and then audio is stopped or restarted for matching calls in progress.
        /// </summary>
        private void SetMuteGroup(string equipmentGuid, ClickMenuType menuType)
        {
            try
            {
                // 客户端静音控制：
                //静音/恢复某一个群组          
                bool MuggExit = false;
                string[] ugRadioArry = new string[] { "" };//用于存储静音组编号    
                string ugRadio = String.Empty;
                MuteGroupBusinessData mugg = null;
                IDMRGroup idmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(equipmentGuid);
                String GroupNumber = idmrGroup.GetRadioID().ToString();  //获取选择群组编号

                //先把存储静音组编号的字符转换成数组
                Dictionary<string, MuteGroupBusinessData> muteGroupList = EquipmentList.GetIntance.GetMuteGroupList();
                // After the loop, ugRadio, ugRadioArry and mugg hold the values of the last entry
                // enumerated. With an empty list they keep their initial values, and mugg stays
                // null, so no update is sent.
                foreach (KeyValuePair<String, MuteGroupBusinessData> muteGroup in muteGroupList)
                {

                    ugRadio = muteGroup.Value.GetGroups().ToString().TrimEnd(',');
                    String radioTemp = muteGroup.Value.GetGroups().ToString().TrimEnd(',');
                    ugRadioArry = radioTemp.Split(',');
                    mugg = muteGroup.Value;
                }


                //遍历数组是否存在该编号
                if (ugRadioArry.Contains(GroupNumber))
                {
                    MuggExit = true;
                }

                //静音
                if (menuType == ClickMenuType.MuteIN)
                {
                    // Example: "101,102" becomes "101,102,103" for group 103. An empty list gives
                    // ",103", which TrimStart reduces to "103".
                    ugRadio = ugRadio + "," + GroupNumber;
                    ugRadio = ugRadio.TrimStart(',');
                }

                //恢复静音
                if (menuType == ClickMenuType.MuteOUT)
                {
                    if (MuggExit)
                    {
                        // Wrapping the list in commas lets every number be matched as ",n,".
                        // Example: removing 102 from "101,102" turns ",101,102," into ",101,",
                        // trimmed to "101".
                        ugRadio = "," + ugRadio + ",";
                        ugRadio = ugRadio.Replace("," + GroupNumber + ",", ",").Trim(',');
                    }
                }

                // Without a mute-group record the list change is not sent, but the sound change
                // below still runs.
                if (mugg != null)
                {
                    mugg.SetGroups(ugRadio);
                    mugg.SetCommandGUID(GlobalCommandName.GUID);
                    mugg.SetCommandName("Update MuteGroup");
                    _pBusinessCenter.SendBusinessData(mugg);    //只发送到服务器
                }

                //静音和恢复静音处理-主台通话界面、小窗口通话界面、弹出派台通话界面              
                if (menuType == ClickMenuType.MuteIN)
                {
                    MuteGroupSoundControl(equipmentGuid, true);
                }
                if (menuType == ClickMenuType.MuteOUT)
                {
                    if (MuggExit)
                    {
                        MuteGroupSoundControl(equipmentGuid, false);
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetMuteGroup", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Re-registers a call's audio stream with the VoIP library, but only when the call passes
        /// DispatchHelper.HasBeCalledAuthority. For repeater masters the record volume is read, and
        /// with RTP enabled the current channel's code and encryption types are read too. Other
        /// masters send zeros. A failure is logged with the library's error code and text.
        /// </summary>
        private void ActivateSound(ICallStatusParam callRecordReport, int SoundChannel)
        {
            String masterGuid = callRecordReport.MasterGUID;
            if (DispatchHelper.HasBeCalledAuthority(callRecordReport))
            {
                Int32 codeType = 0;
                Int32 encryptType = 0;
                Int32 cfObeyWithRecordVolume = 0;
                IDMRDigitMaster dmrMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGuid) as IDMRDigitMaster;
                if (dmrMaster != null)
                {
                    if (dmrMaster.MasterType == MasterType.RepeaterMaster)
                    {
                        IVolume voimner = dmrMaster.GetVolume();
                        if (voimner != null)
                        {
                            cfObeyWithRecordVolume = voimner.GetRecord();
                        }
                        if (dmrMaster.RTPEnable)
                        {
                            Int32 channelID = dmrMaster.CurrentChannelID;
                            Int32 zoneId = dmrMaster.CurrentZoneID;
                            IChannel channel = dmrMaster.GetCurrentChannel(zoneId, channelID);
                            if (channel != null)
                            {
                                channel.GetEncryptID();
                                encryptType = channel.GetEncryptType();
                                codeType = channel.GetCodeType();
                            }
                        }
                    }
                }
                bool loopFlag = false;
                {
                    // The stream is identified by the call's command GUID and source RTP port,
                    // with the server IP, the configured sound card and the session's sound
                    // channel.
                    loopFlag = VOIPClientLib.VOIP_AddAcceptAddress(
                                                        callRecordReport.cmdGUID,
                                                        callRecordReport.SrcRTPPort,
                                                        GlobalDispatch.GetInstance.GetServerIP(),
                                                        AppConfig.GetInstance.SoundCardID,
                                                        SoundChannel,
                                                        cfObeyWithRecordVolume,
                                                        codeType,
                                                        encryptType);
                }
                if (loopFlag)
                {
                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogFile, "VOIP_AddAcceptAddress  is successfully");
                }
                else
                {
                    int iError = VOIPClientLib.VOIP_GetLastError();
                    string strError = VOIPClientLib.VOIP_GetErrorString(iError);

                    _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogScreen, String.Format("VOIP_AddAcceptAddress is Fail. Error Code:{0}   ;   Error Reason:{1}", iError, strError));
                }
            }
        }

        /// <summary>
        /// Mutes or unmutes live audio for one talk group in the main, mini and pop-up session
        /// lists. Only group and emergency calls in normal status whose receiver ID equals the
        /// group number are affected. Muting removes the stream by command GUID, and unmuting adds
        /// it again through ActivateSound.
        /// </summary>
        private void MuteGroupSoundControl(String radioGuid, bool isMute)
        {
            try
            {
                //当前组
                IDMRGroup CurrentDMRGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(radioGuid);
                Dictionary<String, ICallSession> dicCallSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if ((pair.Value.GetCallStatusParam.CallType == CallType.GroupCall) || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {
                                // The receiver ID is compared as text with the group's radio ID,
                                // trimmed.
                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    if (isMute)
                                    {
                                        VOIPClientLib.VOIP_DeleteAcceptAddress(pair.Value.GetCallStatusParam.cmdGUID);
                                    }
                                    else
                                    {
                                        ActivateSound(pair.Value.GetCallStatusParam, pair.Value.SoundChannel);
                                    }
                                }
                            }
                        }
                    }
                }

                //小窗口
                Dictionary<String, IMiniCallSession> dicMiniCallSessionList = miniCallPanelList.GetIntance.GetMiniCallSession();
                // Mini panels are checked with the same conditions as the main sessions.
                foreach (KeyValuePair<String, IMiniCallSession> pair in dicMiniCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if (  (pair.Value.GetCallStatusParam.CallType == CallType.GroupCall)
                            || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {
                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    if (isMute)
                                    {
                                        VOIPClientLib.VOIP_DeleteAcceptAddress(pair.Value.GetCallStatusParam.cmdGUID);
                                    }
                                    else
                                    {
                                        ActivateSound(pair.Value.GetCallStatusParam, pair.Value.SoundChannel);
                                    }
                                }
                            }
                        }
                    }
                }

                //弹出派台通话化界面
                Dictionary<String, ICallSession> dicPopUpCallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                // Pop-up master panels are checked with the same conditions.
                foreach (KeyValuePair<String, ICallSession> pair in dicPopUpCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if ((pair.Value.GetCallStatusParam.CallType == CallType.GroupCall) || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {
                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    if (isMute)
                                    {
                                        VOIPClientLib.VOIP_DeleteAcceptAddress(pair.Value.GetCallStatusParam.cmdGUID);
                                    }
                                    else
                                    {
                                        ActivateSound(pair.Value.GetCallStatusParam, pair.Value.SoundChannel);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteGroupSoundControl", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Sets the mute flag of the matching call panels instead of touching the audio stream. The
        /// matching is the same as in MuteGroupSoundControl. A panel whose OriginalMuteState is
        /// true keeps its own mute setting.
        /// </summary>
        private void MuteGroupCallPanelSoundControl(string radioGuid, bool isMute)
        {
            try
            {
                //当前组
                IDMRGroup CurrentDMRGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(radioGuid);
                //遍历CallPanelList
                Dictionary<String, ICallSession> dicCallSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if ((pair.Value.GetCallStatusParam.CallType == CallType.GroupCall) || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {
                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    UCMasterCallPanel ucMasterCallPanel = pair.Value as UCMasterCallPanel;
                                    if (ucMasterCallPanel != null)
                                    {
                                        if (!ucMasterCallPanel.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }

                                    FrmMasterCallPanel frm = pair.Value as FrmMasterCallPanel;
                                    if (frm != null)
                                    {
                                        if (!frm.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //pop小窗口
                Dictionary<String, IMiniCallSession> dicMiniCallSessionList = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<String, IMiniCallSession> pair in dicMiniCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if ((pair.Value.GetCallStatusParam.CallType == CallType.GroupCall) || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {

                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    UCMasterCallPanel ucMasterCallPanel = pair.Value as UCMasterCallPanel;
                                    if (ucMasterCallPanel != null)
                                    {
                                        if (!ucMasterCallPanel.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }

                                    FrmMasterCallPanel frm = pair.Value as FrmMasterCallPanel;
                                    if (frm != null)
                                    {
                                        if (!frm.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                //弹出派台通话化界面
                Dictionary<String, ICallSession> dicPopUpCallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicPopUpCallSessionList)
                {
                    if (pair.Value.GetCallStatusParam != null)
                    {
                        if ((pair.Value.GetCallStatusParam.CallType == CallType.GroupCall) || (pair.Value.GetCallStatusParam.CallType == CallType.EmergencyCall))
                        {
                            if ((int)pair.Value.CallPanelStatus == (int)CallPanelStatus.CallNormal)
                            {
                                if (CurrentDMRGroup.GetRadioID().ToString().Trim() == pair.Value.GetCallStatusParam.ReceiverID)
                                {
                                    UCMasterCallPanel ucMasterCallPanel = pair.Value as UCMasterCallPanel;
                                    if (ucMasterCallPanel != null)
                                    {
                                        if (!ucMasterCallPanel.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }

                                    FrmMasterCallPanel frm = pair.Value as FrmMasterCallPanel;
                                    if (frm != null)
                                    {
                                        if (!frm.OriginalMuteState)
                                        {
                                            pair.Value.IsMute = isMute;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteGroupCallPanelSoundControl", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Sends a Device Status Check for one radio and records it under Device Status with the
        /// caller's screen index. DeviceStatusChange later completes the entry and shows the result
        /// tip. It returns false for an unknown or busy radio.
        /// </summary>
        private bool SendCheckOnline(String radioGuid, int screenIndex)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pRadio != null)
            {
                if (pRadio.IsBusy)
                {
                    return false;
                }
                DeviceStatusCheckBusinessData deviceStatus = new DeviceStatusCheckBusinessData();
                String commandGuid = GlobalCommandName.GUID;
                deviceStatus.SetCommandName("Device Status Check");
                deviceStatus.SetCommandGUID(commandGuid);
                deviceStatus.MasterGUID = pRadio.GetLoginMasterGUID();
                deviceStatus.RadioGUID = radioGuid;
                deviceStatus.RadioID = pRadio.GetRadioID();
                _pBusinessCenter.SendBusinessData(deviceStatus);
                pRadio.IsBusy = true;
                if (_timeOut == null)
                {
                    _timeOut = new Timer(_timerDelegate, null, 0, 50);
                }
                if (!_radioBusyCommand.ContainsKey(radioGuid))
                {
                    RadioBusyObject busyObject = new RadioBusyObject("Device Status", commandGuid, screenIndex);
                    _radioBusyCommand.Add(radioGuid, busyObject);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 发送设备是否显示在地图上
        /// </summary>
        public void SendShowOnMap(EquipmentType equipType, String equipGuid, bool onMap, bool isCentered)
        {
            // Shows or hides equipment on the map. For a radio, the local on-map flag and tracking
            // record are updated and a GPSOnMap message is processed. For a talk group, one
            // message is sent per member radio. For a master, one message is sent with IsRadio
            // false.
            try
            {
                if (equipType == EquipmentType.DIGITALRADIO)
                {
                    IDMRRadio equipment = EquipmentList.GetIntance.GetEquipment(equipGuid) as IDMRRadio;
                    if (equipment != null)
                    {
                        equipment.IsOnShowMap = onMap;
                        // The record is kept while the radio is either on the map or tracking,
                        // storing both current flags, and deleted once neither holds. This is how
                        // TrackingRadioTime and the reconnect path find radios to restore.
                        if (onMap || equipment.IsTracking)
                        {
                            TrackingRecordClass recordClass = new TrackingRecordClass(equipment.GetRadioID(), equipment.IsTracking, onMap);
                            TrackingRecordList.GetInstance.AddTrackingRadio(equipment.GetRadioID(), recordClass);
                        }
                        else
                        {
                            TrackingRecordList.GetInstance.DeleteTrackingRadio(equipment.GetRadioID());
                        }
                        SetUpdateRadioImage(equipGuid);
                    }
                    // The GPSOnMap message is processed even when the radio GUID is not found in
                    // EquipmentList.
                    GPSOnMapBusinessData gpsOnMap = new GPSOnMapBusinessData();
                    gpsOnMap.SetCommandGUID(GlobalCommandName.GUID);
                    gpsOnMap.SetCommandName("GPSOnMap");
                    gpsOnMap.RadioGuid = equipGuid;
                    gpsOnMap.OnMap = onMap;
                    gpsOnMap.IsCentered = isCentered;
                    gpsOnMap.IsRadio = true;
                    _pBusinessCenter.ProcessBusinessData(gpsOnMap);
                }
                else if (equipType == EquipmentType.DIGITALTALKGROUP)
                {
                    IDMRGroup IDMRGroup = EquipmentList.GetIntance.GetEquipment(equipGuid) as IDMRGroup;
                    if (IDMRGroup != null)
                    {
                        IDMRGroup.IsOnShowMap = onMap;
                    }

                    //对群组进行处理
                    Dictionary<String, IDMRRadio> radioList = EquipmentList.GetIntance.GetDMRDeviceByGroupGuid(equipGuid);
                    // Members are marked one by one, and each gets its own message carrying the
                    // group's on-map and centring flags.
                    foreach (KeyValuePair<String, IDMRRadio> pair in radioList)        //地理位置显示
                    {
                        if (pair.Value != null)
                        {
                            pair.Value.IsOnShowMap = onMap;
                        }
                        GPSOnMapBusinessData gpsOnMap = new GPSOnMapBusinessData();
                        gpsOnMap.SetCommandGUID(GlobalCommandName.GUID);
                        gpsOnMap.SetCommandName("GPSOnMap");
                        gpsOnMap.RadioGuid = pair.Key;
                        gpsOnMap.OnMap = onMap;
                        gpsOnMap.IsCentered = isCentered;
                        gpsOnMap.IsRadio = true;
                        _pBusinessCenter.ProcessBusinessData(gpsOnMap);
                    }
                }
                else if (equipType == EquipmentType.DIGITALMASTER || equipType == EquipmentType.REPEATERMASTER)
                {
                    //发送定位指令
                    GPSOnMapBusinessData gpsOnMap = new GPSOnMapBusinessData();
                    // Masters get no local flag change and no tracking record, only the message.
                    gpsOnMap.SetCommandGUID(GlobalCommandName.GUID);
                    gpsOnMap.SetCommandName("GPSOnMap");
                    gpsOnMap.RadioGuid = equipGuid;
                    gpsOnMap.OnMap = onMap;
                    gpsOnMap.IsCentered = isCentered;
                    gpsOnMap.IsRadio = false;
                    _pBusinessCenter.ProcessBusinessData(gpsOnMap);
                }
            }
            catch  (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendShowOnMap", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        private void SetUpdateRadioImage(String equipmentGuid)
        {
            // Refreshes one radio's node in all three trees and repaints them on the UI thread, so
            // that map or tracking changes show on its icon.
            Action updateRadioDrawMap = delegate()
            {
                _masterTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, equipmentGuid);
                _masterTreeview.Invalidate();
                _groupTreeview.UpdateMasterInfo(EquipmentType.DIGITALRADIO, equipmentGuid);
                _groupTreeview.Invalidate();
                _logicGroupTreeview.UpdateLogicGroupInfo(EquipmentType.DIGITALRADIO, equipmentGuid);
                _logicGroupTreeview.Invalidate();
            };
            try
            {
                this.Invoke(updateRadioDrawMap);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetUpdateRadioImage", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Shows a transient tip for a command result. The text is chosen by command name and, for
        /// some commands, by the result or online value. A "{0}" placeholder is replaced with the
        /// radio name. The tip is placed on the requested screen; any earlier tip is closed first,
        /// so only one is shown at a time.
        /// </summary>
        public void ShowOutResult(String radioGuid, String cmdCommand, int screenIndex, int online = 0, bool bSuccess = false, int result = 0)
        {
            try
            {
                string showContent = String.Empty;
                IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGuid);
                String radioName = pRadio.GetEquipmentName();
                switch (cmdCommand)
                {
                    case "AirConfigRequest":
                        if (result == 0)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigSuccess");
                        }
                        else if (result == 1)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigSourceSendFail");
                        }
                        else if (result == 2)
                        {
                            // For air config, online carries the reason code. Example: code 5
                            // looks up Tips_AirConfigSourceFail5. If no text exists for the code,
                            // the generic unknown-error text is used and the code is logged.
                            String languageKey = String.Format("Tips_AirConfigSourceFail{0}", online);//此处的online是配置同步原因值
                            showContent = GlobalDispatch.GetInstance.GetLanguageName(languageKey);
                            if (String.IsNullOrEmpty(showContent))
                            {
                                showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigUnknowError");
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RadioAirConfigRequest", (int)GlobalLogType.DebugLogFile, String.Format("result = {0},Source ={1}", result, online));
                            }
                        }
                        else if (result == 3)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigNoAck");
                        }
                        else if (result == 4)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigDataError");
                        }
                        else
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AirConfigUnknowError");
                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RadioAirConfigRequest", (int)GlobalLogType.DebugLogFile, String.Format("result = {0},Source ={1}", result, online));
                        }
                        break;
                    case "GPS Tracking Start":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_GPSTrackingStart_Fail");
                        break;
                    case "QuickGPS Tracking Start":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_QuickGPSTrackingStart_Fail");
                        break;
                    case "QuickGPS Tracking Stop":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_QuickGPSTrackingStop_Fail");
                        break;
                    case "GPS Tracking Stop":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_GPSTrackingStop_Fail");
                        break;
                    case "GPS Data Query":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_GPSDataQuery_Fail");
                        break;
                    case "Device Status Check":
                        // bSuccess false means the check itself failed. Otherwise online 0 reports
                        // offline, 1 online, and any other value a timeout.
                        if (bSuccess)
                        {
                            if (online == 0)
                            {
                                showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_CheckOnline_Success_Offline");
                            }
                            else if (online == 1)
                            {
                                showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_CheckOnline_Success_Online");
                            }
                            else
                            {
                                showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_CheckOnline_Success_TimeOut");
                            }
                        }
                        else
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_CheckOnline_Fail");
                        }
                        break;
                    case "WakeupResponseWakeup":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_WakeUpEable_Fail");
                        break;
                    case "WakeupResponseDisable":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_WakeUpDisable_Fail");
                        break;
                    case "Alert Call Request ACK":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_AlertCall_Fail");
                        break;
                    case "Remote monitor request ACK":
                        showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_RemoteMonitor_Fail");
                        break;
                    case "TP StdStatus Report":
                        if (result == 0)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_Telemetry_Status_Succuss");
                        }
                        else
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_TPStdStatusReport_Fail");
                        }
                        break;
                    case "TP RemoteCtrl Response":
                        if (result == 0)
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_Telemetry_Control_Succuss");
                        }
                        else
                        {
                            showContent = GlobalDispatch.GetInstance.GetLanguageName("Tips_TPRemoteCtrlResponse_Fail");
                        }
                        break;

                    default:
                        break;
                }
                // Command names not listed leave the text empty, and an empty tip is still shown.
                if (showContent.Contains("{0}"))
                {
                    showContent = showContent.Replace("{0}", radioName);
                }

                Action createIssueFormAction = delegate()
                {
                    // The previous tip is closed and disposed before a new one is created, so tips
                    // never pile up.
                    if (_tipsNormoalForm != null)
                    {
                        _tipsNormoalForm.Close();
                        _tipsNormoalForm.Dispose();
                    }
                    //显示提示窗口
                    _tipsNormoalForm = new ControlFactroy.TipsNormalForm(0, showContent, AppConfig.GetInstance.LittleFontRegular);
                    _tipsNormoalForm.Name = "Tips";
                    _tipsNormoalForm.ShowInTaskbar = false;
                    _tipsNormoalForm.StartPosition = FormStartPosition.Manual;
                    // An index beyond the attached screens falls back to the first screen.
                    if (screenIndex >= Screen.AllScreens.Length)
                    {
                        screenIndex = 0;
                    }
                    // The tip is centred on the screen width plus 282. Example: screen left 0,
                    // width 1920, tip width 400: (1920 + 282 - 400) / 2 = 901. The top is fixed at
                    // 102 pixels.
                    Int32 left = Screen.AllScreens[screenIndex].Bounds.Left + (Screen.AllScreens[screenIndex].Bounds.Width + 282 - _tipsNormoalForm.Width) / 2;
                    _tipsNormoalForm.Location = new Point(left, 102);
                    _tipsNormoalForm.Show(this);
                };
                this.Invoke(createIssueFormAction);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ShowOutResult", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// GPSType 0 selects the common tracking commands; any other value selects the quick
        /// variants. An unknown radio is ignored.
        /// </summary>
        private void SendGPSTracking(String radioGuid, bool bTracking, int screenIndex, bool bRefresh)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pRadio != null)
            {
                if (pRadio.GetStatus("GPSType") == 0)
                {
                    SendGPSTrackingCommon(radioGuid, bTracking, screenIndex, bRefresh);
                }
                else
                {
                    SendGPSTrackingQuick(radioGuid, bTracking, screenIndex, bRefresh);
                }
            }
        }

        /// <summary>
        /// Starts or stops ordinary GPS tracking. IsTracking is set at once, before any reply
        /// arrives. With bRefresh true the radio is marked busy and the tracking record is updated.
        /// With false, as used by the automatic restore paths, only the command is sent.
        /// </summary>
        private void SendGPSTrackingCommon(String radioGuid, bool bTracking, int screenIndex, bool bRefresh = true)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pRadio != null)
            {
                pRadio.IsTracking = bTracking;
                if (bTracking)
                {
                    GPSTrackingStartBusinessData trackingStart = new GPSTrackingStartBusinessData();
                    String commandGuid = GlobalCommandName.GUID;
                    trackingStart.SetCommandGUID(commandGuid);
                    trackingStart.SetCommandName("GPS Tracking Start");
                    trackingStart.MasterGUID = pRadio.GetLoginMasterGUID();
                    trackingStart.RadioID = pRadio.GetRadioID();
                    trackingStart.IntervalTime = pRadio.GetGpsInterval();
                    trackingStart.StartTime = "0000-00-00 00:00:00";
                    trackingStart.EndTime = "0000-00-00 00:00:00";
                    trackingStart.AndOrFlag = pRadio.GetAndOrFlag();
                    trackingStart.Distance = pRadio.GetDistance();
                    // MaxTime is sent as a fixed value, and the start and end times as all-zero
                    // placeholders.
                    trackingStart.MaxTime = 0x00015180;                    //固定值

                    _pBusinessCenter.SendBusinessData(trackingStart);

                    if (bRefresh)
                    {
                        pRadio.IsBusy = true;
                        if (_timeOut == null)
                        {
                            _timeOut = new Timer(_timerDelegate, null, 0, 50);
                        }
                        RadioBusyObject busyObject = new RadioBusyObject("GPS Tracking Start", commandGuid, screenIndex);
                        busyObject.CommandGUID = commandGuid;
                        // The indexer replaces any pending entry, so the newest tracking command
                        // is the one IsLastGpsTrackingCommand recognises.
                        _radioBusyCommand[radioGuid] = busyObject;
                        TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), true, true);
                        TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                    }
                }
                else
                {
                    GPSTrackingStopBusinessData trackingStart = new GPSTrackingStopBusinessData();
                    String commandGuid = GlobalCommandName.GUID;
                    trackingStart.SetCommandGUID(commandGuid);
                    trackingStart.SetCommandName("GPS Tracking Stop");
                    trackingStart.MasterGUID = pRadio.GetLoginMasterGUID();
                    trackingStart.RadioID = pRadio.GetRadioID();

                    _pBusinessCenter.SendBusinessData(trackingStart);

                    if (bRefresh)
                    {
                        pRadio.IsBusy = true;
                        if (_timeOut == null)
                        {
                            _timeOut = new Timer(_timerDelegate, null, 0, 50);
                        }
                        RadioBusyObject busyObject = new RadioBusyObject("GPS Tracking Stop", commandGuid, screenIndex);
                        busyObject.CommandGUID = commandGuid;
                        _radioBusyCommand[radioGuid] = busyObject;
                        // After a stop, the record is kept only for radios still shown on the map,
                        // and deleted otherwise.
                        if (pRadio.IsOnShowMap)
                        {
                            TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), false, true);
                            TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                        }
                        else
                        {
                            TrackingRecordList.GetInstance.DeleteTrackingRadio(pRadio.GetRadioID());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Quick-GPS variant of SendGPSTrackingCommon. The commands carry only the radio ID, with
        /// no master, interval or distance, and their entries use the QuickGPS names that
        /// ShowOutResult and SendCancelCommand recognise.
        /// </summary>
        private void SendGPSTrackingQuick(String radioGuid, bool bTracking, int screenIndex, bool bRefresh = true)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pRadio != null)
            {
                pRadio.IsTracking = bTracking;
                if (bTracking)
                {
                    GPSTrackingStartBusinessData trackingStart = new GPSTrackingStartBusinessData();
                    String commandGuid = GlobalCommandName.GUID;
                    trackingStart.SetCommandGUID(commandGuid);
                    trackingStart.SetCommandName("QuickGPS Tracking Start");
                    trackingStart.RadioID = pRadio.GetRadioID();

                    _pBusinessCenter.SendBusinessData(trackingStart);

                    if (bRefresh)
                    {
                        pRadio.IsBusy = true;
                        if (_timeOut == null)
                        {
                            _timeOut = new Timer(_timerDelegate, null, 0, 50);
                        }
                        RadioBusyObject busyObject = new RadioBusyObject("QuickGPS Tracking Start", commandGuid, screenIndex);
                        busyObject.CommandGUID = commandGuid;
                        _radioBusyCommand[radioGuid] = busyObject;
                        TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), true, true);
                        TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                    }
                }
                else
                {
                    GPSTrackingStopBusinessData trackingStart = new GPSTrackingStopBusinessData();
                    String commandGuid = GlobalCommandName.GUID;
                    trackingStart.SetCommandGUID(commandGuid);
                    trackingStart.SetCommandName("QuickGPS Tracking Stop");
                    trackingStart.RadioID = pRadio.GetRadioID();

                    _pBusinessCenter.SendBusinessData(trackingStart);

                    if (bRefresh)
                    {
                        pRadio.IsBusy = true;
                        if (_timeOut == null)
                        {
                            _timeOut = new Timer(_timerDelegate, null, 0, 50);
                        }
                        RadioBusyObject busyObject = new RadioBusyObject("QuickGPS Tracking Stop", commandGuid, screenIndex);
                        busyObject.CommandGUID = commandGuid;
                        _radioBusyCommand[radioGuid] = busyObject;
                        if (pRadio.IsOnShowMap)
                        {
                            TrackingRecordClass recordClass = new TrackingRecordClass(pRadio.GetRadioID(), false, true);
                            TrackingRecordList.GetInstance.AddTrackingRadio(pRadio.GetRadioID(), recordClass);
                        }
                        else
                        {
                            TrackingRecordList.GetInstance.DeleteTrackingRadio(pRadio.GetRadioID());
                        }
                    }
                }
            }
        }

        private void SendStandAloneRequest(String radioGuid, bool aloneWoke, int screenIndex)
        {
            // Start and end of each request are logged to file.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendStandAloneRequest", (int)GlobalLogType.DebugLogFile, String.Format("[Start]"));
            IDMRRadio radio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (radio != null)
            {
                // No busy entry is made for lone work: a stop is sent at once, and a start opens
                // the lone-work form for the radio.
                if (aloneWoke)
                {
                    StopAloneWorkBusinessData stand = new StopAloneWorkBusinessData();
                    stand.SetCommandGUID(GlobalCommandName.GUID);
                    stand.SetCommandName("StopLoneWorkRequest");
                    stand.RadioID = radio.GetRadioID();
                    BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(stand);
                }
                else
                {
                    // An existing, undisposed form is reused and pointed at the new radio;
                    // otherwise a new one is created.
                    if (_frmLoneWoke != null && !_frmLoneWoke.IsDisposed)
                    {
                        _frmLoneWoke.SetRadio(radio);
                        _frmLoneWoke.Show(this);
                    }
                    else
                    {
                        _frmLoneWoke = new FrmLoneWoke(radio);
                        _frmLoneWoke.Show(this);
                    }

                    if (screenIndex >= Screen.AllScreens.Length)
                    {
                        screenIndex = 0;
                    }
                    Screen sr = Screen.AllScreens[screenIndex];

                    _frmLoneWoke.StartPosition = FormStartPosition.Manual;
                    int x = sr.Bounds.Left;
                    // The form is centred on the chosen screen. Example: screen left 0, 1920 by
                    // 1080, form 500 by 300: x = 0 + 1420 / 2 = 710, y = 780 / 2 = 390. y is
                    // measured from 0 and does not add the screen's top edge.
                    int y = sr.Bounds.Width - _frmLoneWoke.Width;
                    int z = sr.Bounds.Height - _frmLoneWoke.Height;
                    _frmLoneWoke.Location = new Point(x + y / 2, z / 2);
                }
            }
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendStandAloneRequest", (int)GlobalLogType.DebugLogFile, String.Format("[End]"));
        }

        /// <summary>
        /// Opens the air-config form for an idle radio and centres it on the chosen screen the same
        /// way as the lone-work form. The request is sent from the form, and it reports back
        /// through _frmAirConfig_OnEventDialogResult. It returns false for an unknown or busy
        /// radio.
        /// </summary>
        private bool SendAirConfig(String radioGuid, int screenIndex)
        {
            try
            {
                IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                if (pRadio == null)
                {
                    return false;
                }
                if (pRadio.IsBusy)
                {
                    return false;
                }
                // A form still held here is pointed at the new radio instead of being recreated. A
                // new form gets the result handler and is shown with this control as owner.
                if (_frmAirConfig != null)
                {
                    _frmAirConfig.SetTargetRadio(pRadio);
                }
                else
                {
                    _frmAirConfig = new FrmAirConfig(pRadio);
                    _frmAirConfig.OnEventDialogResult += new Action<bool, bool, string, string>(_frmAirConfig_OnEventDialogResult);
                    _frmAirConfig.Show(this);
                }

                if (screenIndex >= Screen.AllScreens.Length)
                {
                    screenIndex = 0;
                }
                Screen sr = Screen.AllScreens[screenIndex];
                _frmAirConfig.StartPosition = FormStartPosition.Manual;
                int left = sr.Bounds.Left;
                int difWidth = sr.Bounds.Width - _frmAirConfig.Width;
                int difHeight = sr.Bounds.Height - _frmAirConfig.Height;
                _frmAirConfig.Location = new Point(left + difWidth / 2, difHeight / 2);

                return true;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendAirConfig", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Handles results from the air-config form. A non-empty cmdGuid means a request was sent,
        /// so the radio gets an AirConfigRequest entry and the polling timer is started. The
        /// radio's busy flag is not set here. bClose releases the form so the next request creates
        /// a new one.
        /// </summary>
        private void _frmAirConfig_OnEventDialogResult(bool bClose, bool bError, string cmdGuid, string radioGuid)
        {
            try
            {
                if (!String.IsNullOrEmpty(cmdGuid))
                {
                    if (_timeOut == null)
                    {
                        _timeOut = new Timer(_timerDelegate, null, 0, 50);
                    }
                    if (!_radioBusyCommand.ContainsKey(radioGuid))
                    {
                        RadioBusyObject busyObject = new RadioBusyObject("AirConfigRequest", cmdGuid, 0);
                        _radioBusyCommand.Add(radioGuid, busyObject);
                    }
                    // With an empty radioGuid the cmdGuid text is shown as a tip on the first
                    // screen, using the same placement as ShowOutResult.
                    if (String.IsNullOrEmpty(radioGuid))
                    {
                        if (_tipsNormoalForm != null)
                        {
                            _tipsNormoalForm.Close();
                            _tipsNormoalForm.Dispose();
                        }
                        _tipsNormoalForm = new ControlFactroy.TipsNormalForm(0, cmdGuid, AppConfig.GetInstance.LittleFontRegular);
                        _tipsNormoalForm.Name = "Tips";
                        _tipsNormoalForm.ShowInTaskbar = false;
                        _tipsNormoalForm.StartPosition = FormStartPosition.Manual;
                        Int32 left = Screen.AllScreens[0].Bounds.Left + (Screen.AllScreens[0].Bounds.Width + 282 - _tipsNormoalForm.Width) / 2;
                        _tipsNormoalForm.Location = new Point(left, 102);
                        _tipsNormoalForm.Show(this);
                    }
                }
                if (bClose)
                {
                    _frmAirConfig.Dispose();
                    _frmAirConfig = null;
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_frmAirConfig_OnEventDialogResult", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Opens the reset-tracking form for an idle radio and centres it on the chosen screen. It
        /// returns false for an unknown or busy radio.
        /// </summary>
        private bool SendResetTracking(String radioGuid, int screenIndex)
        {
            try
            {
                IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
                if (pRadio == null)
                {
                    return false;
                }
                if (pRadio.IsBusy)
                {
                    return false;
                }
                if (_frmReset != null)
                {
                    _frmReset.SetResetTrackingRadio(pRadio);
                }
                else
                {
                    _frmReset = new FrmResetTracking(pRadio);
                    _frmReset.OnEventDialogResult += new Action<Boolean, String, string, int>(_frmReset_OnEventDialogResult);
                    _frmReset.Show(this);
                }

                if (screenIndex >= Screen.AllScreens.Length)
                {
                    screenIndex = 0;
                }
                Screen sr = Screen.AllScreens[screenIndex];
                _frmReset.StartPosition = FormStartPosition.Manual;
                int left = sr.Bounds.Left;
                int difWidth = sr.Bounds.Width - _frmReset.Width;
                int difHeight = sr.Bounds.Height - _frmReset.Height;
                _frmReset.Location = new Point(left + difWidth / 2, difHeight / 2);

                return true;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendResetTracking", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Handles the reset-tracking form's result. On OK the plugin is switched and, if a command
        /// was sent, a GPS Tracking Start entry replaces any pending entry for the radio. The form
        /// is released in every case.
        /// </summary>
        private void _frmReset_OnEventDialogResult(bool bOk, String radioGuid, string cmdGuid, int screenIndex)
        {
            try
            {
                if (bOk)
                {
                    SwitchPlugin(2);
                    if (!String.IsNullOrEmpty(cmdGuid))
                    {
                        if (_timeOut == null)
                        {
                            _timeOut = new Timer(_timerDelegate, null, 0, 50);
                        }
                        RadioBusyObject busyObject = new RadioBusyObject("GPS Tracking Start", cmdGuid, screenIndex);
                        _radioBusyCommand[radioGuid] = busyObject;
                    }
                }
                _frmReset.Dispose();
                _frmReset = null;
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_frmReset_OnEventDialogResult", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Requests the tracking history for the radio through ProcessBusinessData; no busy entry
        /// is created.
        /// </summary>
        private void SendTrackingHistory(String radioGuid)
        {
            TrackingHistoryBusinessData trackingHistory = new TrackingHistoryBusinessData();
            trackingHistory.SetCommandGUID(GlobalCommandName.GUID);
            trackingHistory.SetCommandName("TrackingHistory");
            trackingHistory.EquipmentGUID = radioGuid;
            _pBusinessCenter.ProcessBusinessData(trackingHistory);
        }

        /// <summary>
        /// Sends a GPS Data Query for an idle radio and records it under GPS Data Query, which is
        /// also the ShowOutResult case. Unknown or busy radios are ignored.
        /// </summary>
        private void SendGPSDataQuery(String radioGuid, int screenIndex)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pRadio != null)
            {
                if (pRadio.IsBusy)
                {
                    return;
                }
                GPSDataQueryBusinessData GPSDataQuery = new GPSDataQueryBusinessData();
                String commandGuid = GlobalCommandName.GUID;
                GPSDataQuery.SetCommandGUID(commandGuid);
                GPSDataQuery.SetCommandName("GPS Data Query");
                GPSDataQuery.RadioID = pRadio.GetRadioID();
                GPSDataQuery.MasterGUID = pRadio.GetLoginMasterGUID();
                //发送到服务器转发给各活动基站 再由基站转发给电台
                _pBusinessCenter.SendBusinessData(GPSDataQuery);
                pRadio.IsBusy = true;
                if (_timeOut == null)
                {
                    _timeOut = new Timer(_timerDelegate, null, 0, 50);
                }
                if (!_radioBusyCommand.ContainsKey(radioGuid))
                {
                    RadioBusyObject busyObject = new RadioBusyObject("GPS Data Query", commandGuid, screenIndex);
                    _radioBusyCommand.Add(radioGuid, busyObject);
                }
            }
        }

        //发送短消息
        private void SendTextMessage(int objectType, String guid)
        {
            SendMessageBusinessData data = new SendMessageBusinessData();
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName("TextMessage");
            data.EquipmentGUID = guid;
            data.EquipmentType = objectType;
            _pBusinessCenter.ProcessBusinessData(data);
        }

        //远程监听
        private void SendRemoteMonitor(string radioGuid, int screenIndex)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if ((pRadio != null) && (!pRadio.IsBusy))
            {
                string masterGuid = pRadio.GetLoginMasterGUID();
                //发送远程监听指令到电台 

                RemoteMonitorBusinessData data = new RemoteMonitorBusinessData();
                string commandGuid = GlobalCommandName.GUID;
                data.SetCommandGUID(commandGuid);
                data.SetCommandName("Remote monitor request");
                data.RadioID = pRadio.GetRadioID().ToString();
                data.MasterGUID = masterGuid;
                _pBusinessCenter.SendBusinessData(data);
                pRadio.IsBusy = true;
                if (_timeOut == null)
                {
                    _timeOut = new Timer(_timerDelegate, null, 0, 50);
                }
                if (!_radioBusyCommand.ContainsKey(radioGuid))
                {
                    RadioBusyObject busyObject = new RadioBusyObject("Remote monitor request ACK", commandGuid, screenIndex);
                    _radioBusyCommand.Add(radioGuid, busyObject);
                }
            }
        }
        //报警电话
        private void SendAlertCall(String radioGuid, int screenIndex)
        {
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if ((pRadio != null) && (!pRadio.IsBusy))
            {
                string masterGuid = pRadio.GetLoginMasterGUID();
                //发送报警电话指令到电台            
                AlertCallBusiness data = new AlertCallBusiness();
                string commandGuid = GlobalCommandName.GUID;
                data.SetCommandGUID(commandGuid);
                data.SetCommandName("Alert Call Request");
                data.RadioID = pRadio.GetRadioID().ToString();
                data.MasterGUID = masterGuid;
                _pBusinessCenter.SendBusinessData(data);
                pRadio.IsBusy = true;
                if (_timeOut == null)
                {
                    _timeOut = new Timer(_timerDelegate, null, 0, 50);
                }
                if (!_radioBusyCommand.ContainsKey(radioGuid))
                {
                    RadioBusyObject busyObject = new RadioBusyObject("Alert Call Request ACK", commandGuid, screenIndex);
                    _radioBusyCommand.Add(radioGuid, busyObject);
                }
            }
        }

        //唤醒与失效
        private void SendWakeUpEquipment(String radioGuid, int status, int screenIndex)
        {
            try
            {
                IEquipment pEquipment = EquipmentList.GetIntance.GetEquipment(radioGuid);
                if (pEquipment is IDMRRadio)
                {
                    IDMRRadio pRadio = pEquipment as IDMRRadio;
                    string messageContent = string.Empty;
                    // status 1 (WakeUp, as the menu sends it) selects the first text and 0
                    // (Disable) the second. The placeholder is replaced by the equipment name.
                    if (status == 1)
                    {
                        messageContent = GlobalDispatch.GetInstance.GetLanguageName("MessageBox_WakeUpContent");  //确定要唤醒吗？                    
                    }
                    else
                    {
                        messageContent = GlobalDispatch.GetInstance.GetLanguageName("MessageBox_DisableContent");  //确定要禁用吗？                    
                    }
                    messageContent = messageContent.Replace("{0}", pEquipment.GetEquipmentName());

                    if (screenIndex >= Screen.AllScreens.Length)
                    {
                        screenIndex = 0;
                    }
                    Screen sc = Screen.AllScreens[screenIndex];

                    //结果通知
                    MsgBoxDialogResult dResult = MsgBoxDialogResult.NO;
                    // The message box runs on the UI thread. Invoke blocks until it closes, so
                    // dResult holds the answer when it is read below.
                    this.Invoke(new Action(delegate()
                    {
                        dResult = MyMessageBox.Show(messageContent, String.Empty, MsgBoxButtons.YESNO, MsgBoxIcon.INFORMATION, sc, this);
                    }));

                    if (dResult != MsgBoxDialogResult.YES)
                    {
                        return;
                    }
                    // Busy is checked after the confirmation, so a command that starts while the
                    // dialog is open still blocks this one.
                    if (pRadio.IsBusy)
                    {
                        return;
                    }
                    //2.向主台发送唤醒电台请求
                    WakeUpRequestBusinessData wakeUpRequest = new WakeUpRequestBusinessData();
                    String commandGuid = GlobalCommandName.GUID;
                    wakeUpRequest.SetCommandGUID(commandGuid);
                    wakeUpRequest.SetCommandName("Wakeup Request");
                    wakeUpRequest.MasterGUID = pRadio.GetLoginMasterGUID();
                    wakeUpRequest.RadioID = pRadio.GetRadioID();
                    wakeUpRequest.LockUser = AppConfig.GetInstance.UserName;
                    wakeUpRequest.Description = "WakeUp";
                    wakeUpRequest.Status = status;
                    _pBusinessCenter.SendBusinessData(wakeUpRequest);

                    pRadio.IsBusy = true;
                    if (_timeOut == null)
                    {
                        _timeOut = new Timer(_timerDelegate, null, 0, 50);
                    }
                    if (!_radioBusyCommand.ContainsKey(radioGuid))
                    {
                        RadioBusyObject busyObject = new RadioBusyObject("Wakeup Response", commandGuid, screenIndex);
                        _radioBusyCommand.Add(radioGuid, busyObject);
                    }
                }
                else if (pEquipment is IDMRMaster)
                {
                    IDMRMaster pMaster = pEquipment as IDMRMaster;
                    // A form that was closed and disposed is replaced with a new one that gets the
                    // handler; a live form is only pointed at the new master.
                    if (_frmMasterWakeUp != null)
                    {
                        if (_frmMasterWakeUp.IsDisposed)
                        {
                            _frmMasterWakeUp = new FrmMasterWakeUp();
                            _frmMasterWakeUp.OnWakeUpUnKnownRadio += new Action<string, int, int>(_frmMasterWakeUp_OnWakeUpUnKnownRadio);
                            _frmMasterWakeUp.Show(this);
                        }
                        _frmMasterWakeUp.SetMasterGuid(radioGuid, pMaster.GetEquipmentName());
                    }
                    else
                    {
                        _frmMasterWakeUp = new FrmMasterWakeUp();
                        _frmMasterWakeUp.SetMasterGuid(radioGuid, pMaster.GetEquipmentName());
                        _frmMasterWakeUp.Show(this);
                        _frmMasterWakeUp.OnWakeUpUnKnownRadio += new Action<string, int, int>(_frmMasterWakeUp_OnWakeUpUnKnownRadio);
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SendWakeUpEquipment", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Sends a Wakeup Request from the master wake-up form for a radio ID that may not be in
        /// the equipment list. No busy entry or timer is involved, because the radio may have no
        /// GUID to key it by.
        /// </summary>
        private void _frmMasterWakeUp_OnWakeUpUnKnownRadio(string masterGuid, int UnKnownRadioID, int wakeUpFlag)
        {
            try
            {
                WakeUpRequestBusinessData wakeUpRequest = new WakeUpRequestBusinessData();
                string commandGuid = GlobalCommandName.GUID;
                wakeUpRequest.SetCommandGUID(commandGuid);
                wakeUpRequest.SetCommandName("Wakeup Request");

                wakeUpRequest.MasterGUID = masterGuid;
                wakeUpRequest.RadioID = UnKnownRadioID;
                wakeUpRequest.LockUser = AppConfig.GetInstance.UserName;
                wakeUpRequest.Description = "WakeUp";
                wakeUpRequest.Status = wakeUpFlag;
                _pBusinessCenter.SendBusinessData(wakeUpRequest);

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_frmMasterWakeUp_OnWakeUpUnKnownRadio", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        #region 终端数据更新

        /// <summary>
        /// Adds or updates one master node on the UI thread. The search list is reloaded, data
        /// masters are left out, the master's talk groups are refreshed, and each online radio
        /// logged in to it gets a filter state. The log entry after Invoke is written only if no
        /// exception occurred.
        /// </summary>
        public void MasterInfoChange(IDMRDigitMaster pMaster)
        {
            try
            {
                String masterGuid = pMaster.GetEquipmentGUID();
                this.Invoke(new Action(delegate()
                {
                    _searchControl.ShowDataTable = SearchTextContent(_chooseTreeType);
                    Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
                    bool contain = mpMasterNode.ContainsKey(masterGuid);
                    DrawMasterNode drawMaster = null;
                    if (contain)
                    {
                        drawMaster = mpMasterNode[masterGuid];
                    }
                    else
                    {
                        drawMaster = new DrawMasterNode(masterGuid);
                        IDMRDigitMaster masterEquipment = pMaster as IDMRDigitMaster;
                        // A new data master ends the delegate early with return, so no tree edit
                        // runs, but the search list has already been reloaded.
                        if (masterEquipment != null && !masterEquipment.GetIsDataMaster())//此处屏蔽所有数据台
                        {
                            mpMasterNode.Add(masterGuid, drawMaster);
                        }
                        else
                        {
                            //数据台不添加资源树
                            return;
                        }
                    }

                    switch (pMaster.MasterType)
                    {
                        case MasterType.DigitMaster:
                        case MasterType.RepeaterMaster:
                            if (pMaster.MasterType == MasterType.DigitMaster)
                            {
                                drawMaster.EquipmentNodeType = EquipmentType.DIGITALMASTER;
                            }
                            else if (pMaster.MasterType == MasterType.RepeaterMaster)
                            {
                                drawMaster.EquipmentNodeType = EquipmentType.REPEATERMASTER;
                            }
                            IDMRDigitMaster master = pMaster;
                            if (master.GetStatus("Online") == 1)
                            {
                                List<int> dmrGroupList = master.GetGroupIDs();
                                // With configured groups, the old group nodes are cleared and
                                // rebuilt from the IDs.
                                if (dmrGroupList.Count > 0)
                                {
                                    drawMaster.ClearMasterTalkGroup();
                                    foreach (int groupId in dmrGroupList)
                                    {
                                        IDMRGroup dmrGroup = EquipmentList.GetIntance.GetDMRGroupByGroupID(groupId);
                                        if (dmrGroup != null)
                                        {
                                            DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(dmrGroup.GetEquipmentGUID());
                                            drawMaster.AppendMasterTalkGroup(dmrGroup.GetEquipmentGUID(), drawMasterGroup);
                                        }
                                    }
                                }
                                else
                                {
                                    // A master without configured groups gets every group, the
                                    // all-call group included, and existing group nodes are not
                                    // cleared first.
                                    Dictionary<String, IDMRGroup> dmrGroup = EquipmentList.GetIntance.GetDMRGroup();
                                    foreach (KeyValuePair<String, IDMRGroup> IDMRGroup in dmrGroup)
                                    {
                                        DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(IDMRGroup.Key);
                                        drawMaster.AppendMasterTalkGroup(IDMRGroup.Key, drawMasterGroup);
                                    }
                                }
                                Dictionary<String, IDMRRadio> dmrRadioList = EquipmentList.GetIntance.GetRadioList();
                                foreach (KeyValuePair<String, IDMRRadio> pSource in dmrRadioList)
                                {
                                    IDMRRadio pRadio = pSource.Value;
                                    int isOnline = pRadio.GetStatus("Online");
                                    String loginMasterGuid = pRadio.GetLoginMasterGUID();
                                    // Only online radios of this master are refreshed, so the
                                    // filter state is fixed: 0 for all, 1 under the offline
                                    // filter, 2 under the online filter, and under GPS 1 or 2 by
                                    // location.
                                    if (isOnline == 1 && loginMasterGuid.Equals(masterGuid))
                                    {
                                        int newState = 0;
                                        switch (_chooseTreeEquip)
                                        {
                                            case ChooseTreeEquipment.AllEquipment:
                                                newState = 0;
                                                break;
                                            case ChooseTreeEquipment.OfflineEquipment:
                                                newState = isOnline == 1 ? 1 : 2;
                                                break;
                                            case ChooseTreeEquipment.OnlineEquipment:
                                                newState = isOnline == 0 ? 1 : 2;
                                                break;
                                            case ChooseTreeEquipment.GPSEquipment:
                                                Boolean isGps = pRadio.IsOrientation;
                                                newState = (isGps == false) ? 1 : 2;
                                                break;
                                        }
                                        _masterTreeview.RadioStatusRefresh(masterGuid, pRadio.GetEquipmentGUID(), newState);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    _masterTreeview.EditMasterInfo();
                    _ucAudioLink.Invalidate();
                }));
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogFile, "MasterInfoChange is successfully.");
            }
            catch (Exception em)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogScreen, String.Format("MasterInfoChange is Fail. Error Result:{0}  ", em.Message + em.StackTrace));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MasterInfoChange", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Removes a master node on the UI thread and moves its radio nodes, as the same objects,
        /// under the catch-all node.
        /// </summary>
        public void MasterInfoDelete(String masterGuid)
        {
            Action updateMasterInfo = delegate()
            {
                _searchControl.ShowDataTable = SearchTextContent(_chooseTreeType);
                Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
                bool contain = mpMasterNode.ContainsKey(masterGuid);
                if (contain)
                {
                    DrawMasterNode deleteMasterNode = mpMasterNode[masterGuid];
                    mpMasterNode.Remove(masterGuid);
                    if (mpMasterNode.ContainsKey(GlobalDispatch.GetInstance.OtherRadioGuid))
                    {
                        DrawMasterNode identifyMaster = mpMasterNode[GlobalDispatch.GetInstance.OtherRadioGuid];
                        Dictionary<String, DrawRadioNode> childNode = deleteMasterNode.GetRadioNodeList();
                        foreach (KeyValuePair<String, DrawRadioNode> pair in childNode)       //派台删除后，要求Other组中也有这些电台，刷新
                        {
                            identifyMaster.AppendMasterLoginRadio(pair.Key, pair.Value);
                        }
                    }
                }
                _masterTreeview.EditMasterInfo();
            };
            try
            {
                this.Invoke(updateMasterInfo);
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogFile, "MasterInfoDelete is successfully. ");
            }
            catch (Exception em)
            {
                _pBusinessCenter.GetWriteLogFileContent("DispatchPlugin", (int)GlobalLogType.DebugLogScreen, String.Format("MasterInfoDelete is Fail. Error Result:{0}  ", em.Message + em.StackTrace));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MasterInfoDelete", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Applies a device add, delete or update received as cmdName on the UI thread, after
        /// reloading the search list. Other command names change nothing but the search list.
        /// </summary>
        public void DeviceSynchronizeOperate(String radioGuid, String cmdName)
        {
            Action deviceSynchronize = delegate()
            {
                _searchControl.ShowDataTable = SearchTextContent(_chooseTreeType);
                if (cmdName == "Add Device")
                {
                    DeviceSynchronizeOperate_Add(radioGuid);
                }
                else if (cmdName == "Delete Device")
                {
                    DeviceSynchronizeOperate_Delete(radioGuid);
                    UpdateChooseRadioInfo(radioGuid); //更新
                }
                else if (cmdName == "Update Device")
                {
                    DeviceSynchronizeOperate_Update(radioGuid);
                }
            };
            try
            {
                this.Invoke(deviceSynchronize);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DeviceSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        //将Device结构增删改操作
        private void DeviceSynchronizeOperate_Add(String radioGuid)
        {
            // Adds the radio under its login master when it is online and that master is in the
            // tree, and otherwise under the catch-all node. It also adds the radio under its talk
            // group when that group has a node. The same DrawRadioNode object is used in both
            // trees. The logic-group tree is not touched here.
            IDMRRadio pDMRRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if (pDMRRadio != null)
            {
                //先在主台下寻找并更新
                int onlineFlag = pDMRRadio.GetStatus("Online");
                String loginMasterGuid = pDMRRadio.GetLoginMasterGUID();
                Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
                bool isMasterExist = mpMasterNode.ContainsKey(loginMasterGuid);
                DrawRadioNode drawRadioNode = new DrawRadioNode(radioGuid);
                if (onlineFlag == 1 && isMasterExist != false)
                {
                    DrawMasterNode findMaster = mpMasterNode[loginMasterGuid];
                    findMaster.AppendMasterLoginRadio(radioGuid, drawRadioNode);
                }
                else
                {
                    DrawMasterNode identifyMaster = mpMasterNode[GlobalDispatch.GetInstance.OtherRadioGuid];
                    identifyMaster.AppendMasterLoginRadio(radioGuid, drawRadioNode);
                }

                //在组群结构中寻找并更新
                String talkGroupGuid = pDMRRadio.GetTalkGroupGUID();
                Dictionary<String, DrawTalkGroupNode> groupNodeList = _groupTreeview.DrawGroupNodeList;
                bool isGroupExist = groupNodeList.ContainsKey(talkGroupGuid);
                if (isGroupExist)
                {
                    DrawTalkGroupNode tnTalkGroup = groupNodeList[talkGroupGuid];
                    tnTalkGroup.AppendMasterLoginRadio(radioGuid, drawRadioNode);
                }
                _masterTreeview.EditMasterInfo();
                _groupTreeview.EditGroupInfo();
            }
        }

        /// <summary>
        /// Refreshes the radio's attributes in the master and group trees if a node exists there,
        /// then has the logic-group view update the radio, and redraws all three trees.
        /// </summary>
        private void DeviceSynchronizeOperate_Update(String radioGuid)
        {
            String macthMasterTreeGuid = String.Empty;
            DrawRadioNode drawRadioNode = _masterTreeview.GetMasterTreeRadioNode(radioGuid, out macthMasterTreeGuid);
            if (drawRadioNode != null)
            {
                drawRadioNode.UpdateRadioAttribute();
            }
            _masterTreeview.EditMasterInfo();
            String macthGroupTreeGuid = String.Empty;
            DrawRadioNode drawRadioNode1 = _groupTreeview.GetGroupTreeRadioNode(radioGuid, out macthGroupTreeGuid);
            if (drawRadioNode1 != null)
            {
                drawRadioNode1.UpdateRadioAttribute();
            }
            _groupTreeview.EditGroupInfo();
            _logicGroupTreeview.UpdateRadioInfo(radioGuid);
            _logicGroupTreeview.EditLogicGroupInfo();
        }

        /// <summary>
        /// Removes the radio from the first master node and the first group node that contain it,
        /// stopping at the first match in each tree.
        /// </summary>
        private void DeviceSynchronizeOperate_Delete(String radioGuid)
        {
            Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
            foreach (KeyValuePair<String, DrawMasterNode> pair in mpMasterNode)
            {
                DrawMasterNode masterNode = pair.Value;
                bool isExist = masterNode.IsExistRadio(radioGuid);
                if (isExist)
                {
                    masterNode.RemoveRadioNode(radioGuid);
                    break;
                }
            }
            _masterTreeview.EditMasterInfo();

            Dictionary<String, DrawTalkGroupNode> groupNodeList = _groupTreeview.DrawGroupNodeList;
            foreach (KeyValuePair<String, DrawTalkGroupNode> pair in groupNodeList)
            {
                DrawTalkGroupNode groupNode = pair.Value;
                bool isExist = groupNode.IsExistRadio(radioGuid);
                if (isExist)
                {
                    groupNode.RemoveRadioNode(radioGuid);
                    break;
                }
            }
            _groupTreeview.EditGroupInfo();
        }

        /// <summary>
        /// Applies a change to the link between a logic group and a radio on the UI thread, after
        /// reloading the search list, then redraws the logic-group tree.
        /// </summary>
        public void LogicGroupShipSynchronizeOperate(String logicGroupGuid, String radioGuid, String cmdName)
        {
            Action LogicGroupShipSynchronizeOperate = delegate()
            {
                _searchControl.ShowDataTable = SearchTextContent(_chooseTreeType);
                if (cmdName == "Add Logic Group relationship")
                {
                    LogicGroupShipSynchronizeOperate_Add(logicGroupGuid, radioGuid);
                }
                else if (cmdName == "Delete Logic Group relationship")
                {
                    LogicGroupShipSynchronizeOperate_Delete(logicGroupGuid, radioGuid);
                }
                else if (cmdName == "Update Logic Group relationship")
                {
                    LogicGroupShipSynchronizeOperate_Update(logicGroupGuid, radioGuid);
                }
                _logicGroupTreeview.EditLogicGroupInfo();
            };
            try
            {
                this.Invoke(LogicGroupShipSynchronizeOperate);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LogicGroupShipSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Adds the radio one level below its logic group, which may be at any depth. Nothing is
        /// added if either the group node or the radio is missing.
        /// </summary>
        private void LogicGroupShipSynchronizeOperate_Add(String logicGroupGuid, String radioGuid)
        {
            DrawLogicGroupNode pLogicGroup = GetLogicGroupNodeByGuid(logicGroupGuid);
            IDMRRadio pRadio = EquipmentList.GetIntance.GetEquipment(radioGuid) as IDMRRadio;
            if ((pLogicGroup != null) && (pRadio != null))
            {
                DrawRadioNode pDrawRadio = new DrawRadioNode(radioGuid);
                pDrawRadio.NodeLength = pLogicGroup.NodeLength + 1;
                pLogicGroup.AppendMasterLoginRadio(radioGuid, pDrawRadio);
            }
        }

        /// <summary>
        /// Finds a logic-group node at any depth. Roots are checked first, then each root's subtree
        /// depth-first. It returns null when the GUID is nowhere in the tree.
        /// </summary>
        private DrawLogicGroupNode GetLogicGroupNodeByGuid(String logicGroupGuid)
        {
            Dictionary<String, DrawLogicGroupNode> logicGroupNodeList = _logicGroupTreeview.DrawLogicGroupNodeList;
            DrawLogicGroupNode pLogicGroup = null;
            if (logicGroupNodeList.ContainsKey(logicGroupGuid))
            {
                pLogicGroup = logicGroupNodeList[logicGroupGuid];
            }
            else
            {
                foreach (KeyValuePair<String, DrawLogicGroupNode> pair in logicGroupNodeList)
                {
                    pLogicGroup = GetLogicGroupNode(logicGroupGuid, pair.Value);
                    if (pLogicGroup != null)
                    {
                        break;
                    }
                }
            }
            return pLogicGroup;
        }

        /// <summary>
        /// Checks a node's direct children first, then recurses into each child in order and
        /// returns the first match, or null.
        /// </summary>
        private DrawLogicGroupNode GetLogicGroupNode(String logicGroupGuid, DrawLogicGroupNode logicGroupNode)
        {
            bool exist = logicGroupNode.GetLogicGroupList().ContainsKey(logicGroupGuid);
            if (exist)
            {
                return logicGroupNode.GetLogicGroupList()[logicGroupGuid];
            }
            else
            {
                Dictionary<String, DrawLogicGroupNode> childLogicGroupList = logicGroupNode.GetLogicGroupList();
                DrawLogicGroupNode returnLogicGroupNode = null;
                foreach (KeyValuePair<String, DrawLogicGroupNode> childLogic in childLogicGroupList)
                {
                    returnLogicGroupNode = GetLogicGroupNode(logicGroupGuid, childLogic.Value);
                    if (returnLogicGroupNode != null)
                    {
                        return returnLogicGroupNode;
                    }
                }
                return returnLogicGroupNode;
            }
        }

        /// <summary>
        /// Removes the radio from the logic group's node if that group exists; the radio's other
        /// logic groups are untouched.
        /// </summary>
        private void LogicGroupShipSynchronizeOperate_Delete(String logicGroupGuid, String radioGuid)
        {
            DrawLogicGroupNode pLogicGroup = GetLogicGroupNodeByGuid(logicGroupGuid);
            if (pLogicGroup != null)
            {
                pLogicGroup.RemoveRadioNode(radioGuid);
            }
        }

        private void LogicGroupShipSynchronizeOperate_Update(String logicGroupGuid, String radioGuid)
        {
        }

        /// <summary>
        /// The arguments are ignored; the master and group trees are only redrawn, without Invoke.
        /// </summary>
        public void MuteGroupSynchronizeOperate(String muteGroupGuid, String cmdName, string groupIDs, bool muteEnable)
        {
            try
            {
                _masterTreeview.EditMasterInfo();
                _groupTreeview.EditGroupInfo();
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MuteGroupSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        public void TalkGroupSynchronizeOperate(String groupGuid, String cmdName, int groupID)
        {
            // Applies a talk-group add, delete or update on the UI thread, after reloading the
            // search list and repainting the audio links, then redraws the master and group trees.
            Action TalkGroupSynchronizeOperate = delegate()
            {
                _searchControl.ShowDataTable = SearchTextContent(_chooseTreeType);
                //通话组中rtpEnable变化的话，电台的图标也需要修改
                _ucAudioLink.Invalidate();
                if (cmdName == "Add Group")
                {
                    TalkGroupSynchronizeOperate_Add(groupGuid, groupID);
                }
                else if (cmdName == "Delete Group")
                {
                    TalkGroupSynchronizeOperate_Delete(groupGuid, groupID);
                }
                else if (cmdName == "Update Group")
                {
                    TalkGroupSynchronizeOperate_Update(groupGuid,groupID);
                }
                _masterTreeview.EditMasterInfo();
                _groupTreeview.EditGroupInfo();
            };
            try
            {
                this.Invoke(TalkGroupSynchronizeOperate);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "TalkGroupSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// A master with no configured groups (GetGroupCount 0) gets the new group. A master with
        /// configured groups gets it only if the group's number is among its IDs. The group tree
        /// gets a new empty node unless the group is all-call or already present.
        /// </summary>
        private void TalkGroupSynchronizeOperate_Add(String groupGuid, int addGroupID)
        {
            Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
            foreach (KeyValuePair<String, DrawMasterNode> pair in mpMasterNode)
            {
                IDMRDigitMaster pDMRMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(pair.Key) as IDMRDigitMaster;
                if (pDMRMaster != null)
                {
                    int count = pDMRMaster.GetGroupCount();
                    if (count == 0)
                    {
                        DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(groupGuid);
                        pair.Value.AppendMasterTalkGroup(groupGuid, drawMasterGroup);
                    }
                    else
                    {
                        IDMRGroup pGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(groupGuid);
                        if (pGroup != null)
                        {
                            int groupId = pGroup.GetRadioID();
                            Boolean isExist = pDMRMaster.GetGroupIDs().Contains(groupId);
                            if (isExist)
                            {
                                DrawMasterGroupNode drawMasterGroup = new DrawMasterGroupNode(groupGuid);
                                pair.Value.AppendMasterTalkGroup(groupGuid, drawMasterGroup);
                            }
                        }
                    }
                }
            }

            Dictionary<String, DrawTalkGroupNode> groupNodeList = _groupTreeview.DrawGroupNodeList;
            bool isGroupExist = groupNodeList.ContainsKey(groupGuid);
            if (!isGroupExist && addGroupID != GlobalDispatch.GetInstance.AllCallNumber)
            {
                DrawTalkGroupNode drawTalkGroupNode = new DrawTalkGroupNode(groupGuid);
                groupNodeList.Add(groupGuid, drawTalkGroupNode);
            }
        }

        /// <summary>
        /// Removes the group from every master node and from the group tree, then tells open call
        /// panels that the group was deleted.
        /// </summary>
        private void TalkGroupSynchronizeOperate_Delete(String groupGuid, int groupID)
        {
            Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
            foreach (KeyValuePair<String, DrawMasterNode> pair in mpMasterNode)
            {
                DrawMasterNode masterNode = pair.Value;
                if (masterNode.GetMasterGroupNodeList().ContainsKey(groupGuid))
                {
                    masterNode.GetMasterGroupNodeList().Remove(groupGuid);
                }
            }
            Dictionary<String, DrawTalkGroupNode> groupNodeList = _groupTreeview.DrawGroupNodeList;
            bool isGroupExist = groupNodeList.ContainsKey(groupGuid);
            if (isGroupExist)
            {
                groupNodeList.Remove(groupGuid);
            }

            UpdateMasterCallPanelGroup(groupID, true);
        }

        /// <summary>
        /// Passes a group change to the main and pop-up call sessions. Sessions keyed by the
        /// dispatcher-call GUID or one of the four SIP-line GUIDs are skipped.
        /// </summary>
        private void UpdateMasterCallPanelGroup(int groupID, bool isDelete)
        {
            try
            {
                Dictionary<String, ICallSession> dicCallSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    if (!pair.Key.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid) && !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) &&
                        !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) && !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) &&
                        !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour))
                    {
                        pair.Value.UpdateGroupInfo(groupID, isDelete);
                    }
                }

                dicCallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    if (!pair.Key.Equals(GlobalDispatch.GetInstance.DispatcherCallGuid) && !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidOne) &&
                        !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidTwo) && !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidThree) &&
                        !pair.Key.Equals(GlobalDispatch.GetInstance.SIPCallGuidFour))
                    {
                        pair.Value.UpdateGroupInfo(groupID, isDelete);
                    }
                }
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "UpdateMasterCallPanelGroup", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes the group's name under each master that lists it, then tells call panels the
        /// group changed (isDelete false).
        /// </summary>
        private void TalkGroupSynchronizeOperate_Update(String groupGuid, int groupID)
        {
            Dictionary<String, DrawMasterNode> mpMasterNode = _masterTreeview.DrawMasterNodeList;
            foreach (KeyValuePair<String, DrawMasterNode> pair in mpMasterNode)
            {
                DrawMasterNode masterNode = pair.Value;
                if (masterNode.GetMasterGroupNodeList().ContainsKey(groupGuid))
                {
                    DrawMasterGroupNode masterGroup = masterNode.GetMasterGroupNodeList()[groupGuid];
                    masterGroup.UpdateGroupName();
                }
            }

            UpdateMasterCallPanelGroup(groupID, false);
        }

        public void LogicGroupSynchronizeOperate(String logicGroupGuid,String ParentGUID, String cmdName)
        {
            // Applies a logic-group add, delete or update on the UI thread, then redraws the
            // logic-group tree.
            Action logicGroupSync = delegate()
            {
                if (cmdName == "Add Logic Group")
                {
                    LogicGroupSynchronizeOperate_Add(logicGroupGuid, ParentGUID);
                }
                else if (cmdName == "Delete Logic Group")
                {
                    LogicGroupSynchronizeOperate_Delete(logicGroupGuid);
                }
                else if (cmdName == "Update Logic Group")
                {
                    LogicGroupSynchronizeOperate_Update(logicGroupGuid, ParentGUID);
                }
                _logicGroupTreeview.EditLogicGroupInfo();
            };
            try
            {
                this.Invoke(logicGroupSync);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LogicGroupSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Adds the new group one level below its parent, which may be at any depth. A group whose
        /// parent is not in the tree, a root group included, is not added here; the next full
        /// rebuild of the logic-group tree picks it up.
        /// </summary>
        private void LogicGroupSynchronizeOperate_Add(String logicGroupGuid, String ParentGUID)
        {
            DrawLogicGroupNode pLogicGroup = GetLogicGroupNodeByGuid(ParentGUID);
            ILogicGroup childLogicGroup = EquipmentList.GetIntance.GetEquipment(logicGroupGuid) as ILogicGroup;
            if ((pLogicGroup != null) && (childLogicGroup != null))
            {
                DrawLogicGroupNode pLogicGroupNode = new DrawLogicGroupNode(logicGroupGuid);
                pLogicGroupNode.NodeLength = pLogicGroup.NodeLength + 1;
                pLogicGroup.AppendLogicGroup(logicGroupGuid, pLogicGroupNode);
            }
        }

        /// <summary>
        /// A root is removed directly. Otherwise every root's subtree is searched, so the group is
        /// removed wherever it appears.
        /// </summary>
        private void LogicGroupSynchronizeOperate_Delete(String logicGroupGuid)
        {
            Dictionary<String, DrawLogicGroupNode> logicGroupNodeList = _logicGroupTreeview.DrawLogicGroupNodeList;
            if (logicGroupNodeList.ContainsKey(logicGroupGuid))
            {
                logicGroupNodeList.Remove(logicGroupGuid);
            }
            else
            {
                foreach (KeyValuePair<String, DrawLogicGroupNode> pair in logicGroupNodeList)
                {
                    RemoveLogicGroupNode(logicGroupGuid, pair.Value);
                }
            }
        }

        /// <summary>
        /// Removes the group from the first node that lists it as a direct child; otherwise
        /// recurses into every child.
        /// </summary>
        private void RemoveLogicGroupNode(String logicGroupGuid, DrawLogicGroupNode logicGroupNode)
        {
            bool exist = logicGroupNode.GetLogicGroupList().ContainsKey(logicGroupGuid);
            if (exist)
            {
                logicGroupNode.RemoveLogicGroupNode(logicGroupGuid);
            }
            else
            {
                Dictionary<String, DrawLogicGroupNode> childLogicGroupList = logicGroupNode.GetLogicGroupList();
                foreach (KeyValuePair<String, DrawLogicGroupNode> childLogic in childLogicGroupList)
                {
                    RemoveLogicGroupNode(logicGroupGuid, childLogic.Value);
                }
            }
        }

        /// <summary>
        /// The GUIDs are ignored; the logic-group tree is only redrawn.
        /// </summary>
        private void LogicGroupSynchronizeOperate_Update(String logicGroupGuid, String ParentGUID)
        {
            _logicGroupTreeview.EditLogicGroupInfo();
        }

        /// <summary>
        /// Both arguments are ignored: any audio-link change reloads the whole list into the panel
        /// on the UI thread.
        /// </summary>
        public void AudioLinkSynchronizeOperate(String audioLinkGuid, String cmdName)
        {
            Action audioLinkOperate = delegate()
            {
                _ucAudioLink.SetAudioLinkList(AudioLinkList.GetIntance.GetAudioLinkList());
                _ucAudioLink.UpdateAudioLinkPanel();
            };
            try
            {
                this.Invoke(audioLinkOperate);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "AudioLinkSynchronizeOperate", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        private void AudioLinkSynchronizeOperate_Add(String audioLinkGuid)
        {
        }

        private void AudioLinkSynchronizeOperate_Delete(String audioLinkGuid)
        {
        }

        private void AudioLinkSynchronizeOperate_Update(String audioLinkGuid)
        {
        }

        /// <summary>
        /// Shows the server connection status on the UI thread. Exceptions, for example when Invoke
        /// cannot run, are swallowed without logging.
        /// </summary>
        public void RadioServerStatus(int connectStatus)
        {
            Action radioConnect = delegate()
            {
                _ucRadioServer.SetServerStatus(connectStatus);
                _ucRadioServer.Invalidate();
            };
            try
            {
                this.Invoke(radioConnect);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets everything after a disconnect. Pending commands and the polling timer are
        /// dropped, the on-map radios are saved and the shared lists cleared through ClearAllData,
        /// the trees are emptied, and they are repainted on the UI thread. Errors are swallowed.
        /// </summary>
        public void ClearTreeViewData()
        {
            try
            {
                _radioBusyCommand.Clear();
                if (_timeOut != null)
                {
                    _timeOut.Dispose();
                    _timeOut = null;
                }

                ClearAllData();//每次断开后返回登录都执行一次清除
                _masterTreeview.ClearMasterNodeList();
                _groupTreeview.ClearGroupNodeList();
                _logicGroupTreeview.ClearLogicGroupNodeList();
                _dispatcherTreeview.ClearDispatcherList();
                Action updateTreeView = delegate()
                {
                    _masterTreeview.Invalidate();
                    _groupTreeview.Invalidate();
                    _logicGroupTreeview.Invalidate();
                    _dispatcherTreeview.Invalidate();
                    _ucAudioLink.Invalidate();
                };
                this.Invoke(updateTreeView);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The on-map radios are saved first, because they are read from EquipmentList before
        /// ClearEquipment empties it. Audio links, online dispatchers, licence modules and user
        /// accounts are cleared after it.
        /// </summary>
        private void ClearAllData()
        {
            try
            {
                SaveRadioStatus();
                BasicDataContainer.EquipmentList.GetIntance.ClearEquipment();
                BasicDataContainer.AudioLinkList.GetIntance.ClearAudioLink();
                BasicDataContainer.OnlineDispatcherList.GetIntance.ClearOnLineDispatcher();
                BasicDataContainer.LicenseInfo.GetIntance.ClearModule();
                BasicDataContainer.UserAccountList.GetIntance.ClearUserAccount();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the GUIDs of radios shown on the map. The list is cleared only while
        /// _isDisconnect is still false; since that flag is then set to true, later saves add to
        /// what remains in the list.
        /// </summary>
        private void SaveRadioStatus()
        {
            try
            {
                lock (_lock)
                {
                    if (!_isDisconnect)
                    {
                        _MapOnRadio.Clear();
                    }
                    _isDisconnect = true;
                    Dictionary<String, IDMRRadio> radiolist = EquipmentList.GetIntance.GetRadioList();
                    foreach (KeyValuePair<String, IDMRRadio> pair in radiolist)        //保存要上位置的电台
                    {
                        IDMRRadio radio = pair.Value;
                        if (radio.IsOnShowMap)
                        {
                            _MapOnRadio.Add(pair.Key);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores state after reconnecting. Each online radio with a tracking record that is not
        /// tracking gets its tracking restarted without busy marking. Each radio saved in
        /// _MapOnRadio is shown on the map again and removed from the list. It runs on the caller's
        /// thread, not through Invoke.
        /// </summary>
        private void SendAllCommandWhenRadioConnect()
        {
            try
            {
                lock (_lock)
                {
                    _isDisconnect = true;
                    Dictionary<String, IDMRRadio> radiolist = EquipmentList.GetIntance.GetRadioList();
                    foreach (KeyValuePair<String, IDMRRadio> pair in radiolist)
                    {
                        IDMRRadio radio = pair.Value;
                        String radioguid = pair.Key;
                        int isOnline = radio.GetStatus("Online");
                        if (isOnline == 1)
                        {
                            bool isExistTracking = TrackingRecordList.GetInstance.IsExistRadio(radio.GetRadioID());
                            if (isExistTracking)
                            {
                                if (!radio.IsTracking)     //轨迹显示
                                {
                                    SendGPSTracking(radioguid, true, 0, false);
                                }
                            }
                        }
                        if (_MapOnRadio.Contains(radioguid))    //定位到地图
                        {
                            SendShowOnMap(EquipmentType.DIGITALRADIO, radioguid, true, false);
                            _MapOnRadio.Remove(radioguid);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the server connected (status 0), rebuilds all trees and the audio-link list on the
        /// UI thread, and then resends tracking and map commands. Exceptions are only written to
        /// the console.
        /// </summary>
        public void RadioServerConnectFinish()
        {
            Action resourceTreeRefresh = delegate()
            {
                this.SetMasterResourceTree(_chooseTreeEquip);
                this.SetGroupResourceTree(_chooseTreeEquip);
                this.SetLogicGroupTree(_chooseTreeEquip);
                this.SetOnlineDispatcher();
                this._ucAudioLink.SetAudioLinkList(AudioLinkList.GetIntance.GetAudioLinkList());
                this._ucAudioLink.Invalidate();
            };

            try
            {
                this.RadioServerStatus(0);
                this.Invoke(resourceTreeRefresh);
                this.SendAllCommandWhenRadioConnect();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        public void RefreshSIPPanel()
        {
            _ucSIPPanel.Invalidate();
        }

        /// <summary>
        /// Redraws all three subscriber trees from their current node lists on the UI thread,
        /// without rebuilding them.
        /// </summary>
        public void RefreshTreeView()
        {
            Action refreshTreeView = new Action(delegate()
            {
                _masterTreeview.EditMasterInfo();
                _groupTreeview.EditGroupInfo();
                _logicGroupTreeview.EditLogicGroupInfo();
            });
            try
            {
                this.Invoke(refreshTreeView);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "RefreshTreeView", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        /// <summary>
        /// Creates, places and shows a pop-up master call panel on the UI thread, registers it
        /// under the master's GUID and sets its call target. It returns null if anything fails.
        /// Invoke has finished by the time frm is returned.
        /// </summary>
        public FrmMasterCallPanel CreatePopUpCallPanel(IDMRMaster dmrMaster, CallType callType, String sendCallObject, bool IsCall)
        {
            try
            {
                FrmMasterCallPanel frm = null;
                this.Invoke(new Action(delegate()
                {
                    frm = new FrmMasterCallPanel(dmrMaster);
                    frm.CallPanelStatus = CallPanelStatus.CallNormal;
                    frm.IsMute = AppConfig.GetInstance.IsMute;

                    SoundDirection soundDirection;
                    soundDirection = AppConfig.GetInstance.DSSoundDirection == 1 ? SoundDirection.Earphone : SoundDirection.MicroPhone;
                    frm.SoundDirection = soundDirection;
                    Point pSubPoint = PopUpCallPanelList.GetIntance.GetPopupFormLocation();
                    Rectangle scRect = Screen.GetBounds(this);
                    int x = pSubPoint.X;
                    int y = pSubPoint.Y;
                    // A new panel goes 370 pixels right of the list's popup point when 740 pixels
                    // fit from there. Otherwise it moves to x 0 and 176 pixels down if there is
                    // room. Example: screen 1920 by 1080, point (100, 50) gives (470, 50); point
                    // (1300, 300) gives (0, 476).
                    if (scRect.Width >= pSubPoint.X + 740)
                    {
                        x = pSubPoint.X + 370;
                    }
                    else
                    {
                        x = 0;
                        if (scRect.Height > pSubPoint.Y + 352)
                        {
                            y = pSubPoint.Y + 176;
                        }
                        else
                        {
                            y = 0;
                        }
                    }
                    frm.ShowInTaskbar = false;
                    frm.Location = new Point(x, y);
                    //显示到最前端
                    frm.TopMost = true;
                    // Setting TopMost before Show brings the panel in front of other windows, and
                    // clearing it afterwards keeps it from staying above them.
                    frm.Show(this);
                    frm.TopMost = false;
                    PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(dmrMaster.GetEquipmentGUID(), frm);
                    frm.SetSendCallObject(callType, sendCallObject, IsCall);
                }));
                return frm;

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreatePopUpCallPanel", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Creates the dispatcher pop-up call panel on the UI thread with the dispatcher-call PTT
        /// shortcut, mute setting and intercom sound direction, and returns it, or null on failure.
        /// </summary>
        public FrmDispatcherCallPanel CreateDispatcherPopUpCallPanel(CallType callType, String sendCallObject, bool IsCall)
        {
            try
            {
                FrmDispatcherCallPanel frm = null;
                this.Invoke(new Action(delegate()
                {
                    frm = new FrmDispatcherCallPanel(sendCallObject);
                    frm.CallPanelStatus = CallPanelStatus.CallNormal;
                    //当短按位设置键是需要根据设置值修改快捷PTT
                    ClientConfig.MasterPTTSetting masterPTT = MasterPTTSettingList.GetInstance.GetMasterPTTSetting(GlobalDispatch.GetInstance.DispatcherCallGuid);
                    if (masterPTT != null)
                    {
                        frm.IsShortCutKey = masterPTT.IsShortPTT;
                        frm.ShortCutKey = masterPTT.ShortData;
                    }
                    frm.IsMute = AppConfig.GetInstance.IsMute;

                    SoundDirection soundDirection;
                    soundDirection = AppConfig.GetInstance.IntComSoundDirection == 1 ? SoundDirection.Earphone : SoundDirection.MicroPhone;
                    frm.SoundDirection = soundDirection;
                    // Here the panel is registered before the popup point is read, while
                    // CreatePopUpCallPanel reads the point first and registers after showing.
                    PopUpCallPanelList.GetIntance.AppendPopUpCallPanel(GlobalDispatch.GetInstance.DispatcherCallGuid, frm);
                    frm.SetSendCallObject(callType, sendCallObject, IsCall);
                    Point pSubPoint = PopUpCallPanelList.GetIntance.GetPopupFormLocation();
                    Rectangle scRect = Screen.GetBounds(this);
                    int x = pSubPoint.X;
                    int y = pSubPoint.Y;
                    if (scRect.Width >= pSubPoint.X + 740)
                    {
                        x = pSubPoint.X + 370;
                    }
                    else
                    {
                        x = 0;
                        if (scRect.Height > pSubPoint.Y + 352)
                        {
                            y = pSubPoint.Y + 176;
                        }
                        else
                        {
                            y = 0;
                        }
                    }
                    frm.ShowInTaskbar = false;
                    frm.Location = new Point(x, y);
                    //显示到最前端
                    frm.TopMost = true;
                    frm.Show(this);
                    frm.TopMost = false;
                }));
                return frm;

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreatePopUpCallPanel", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Creates a SIP pop-up call panel on the UI thread with the same placement rule. The call
        /// target is set before the panel is shown, and mute and SIP sound direction are set after.
        /// It returns the panel, or null on failure.
        /// </summary>
        public FrmSipCallPanel CreateSIPPopUpCallPanel(CallType callType, String sipCallGuid, bool IsCall)
        {
            try
            {
                FrmSipCallPanel frm = null;
                this.Invoke(new Action(delegate()
                {
                    frm = new FrmSipCallPanel(sipCallGuid);
                    frm.CallPanelStatus = CallPanelStatus.CallNormal;

                    Point pSubPoint = PopUpCallPanelList.GetIntance.GetPopupFormLocation();
                    Rectangle scRect = Screen.GetBounds(this);
                    int x = pSubPoint.X;
                    int y = pSubPoint.Y;
                    if (scRect.Width >= pSubPoint.X + 740)
                    {
                        x = pSubPoint.X + 370;
                    }
                    else
                    {
                        x = 0;
                        if (scRect.Height > pSubPoint.Y + 352)
                        {
                            y = pSubPoint.Y + 176;
                        }
                        else
                        {
                            y = 0;
                        }
                    }

                    frm.SetSendCallObject(callType, sipCallGuid, IsCall);
                    frm.Location = new Point(x, y);
                    frm.ShowInTaskbar = false;
                    //显示到最前端
                    frm.TopMost = true;
                    frm.Show(this);
                    frm.TopMost = false;
                    SoundDirection soundDirection;
                    soundDirection = AppConfig.GetInstance.SIPSoundDirection == 1 ? SoundDirection.Earphone : SoundDirection.MicroPhone;
                    frm.SoundDirection = soundDirection;
                    frm.IsMute = AppConfig.GetInstance.IsMute;
                }));
                return frm;

            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CreatePopUpCallPanel", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
                return null;
            }
        }

        #endregion
        #region 搜索结点
        /// <summary>
        /// Runs the search on the visible tree only, then repaints that tree. Errors are swallowed.
        /// </summary>
        private void SearchTreeView(String searchID)
        {
            try
            {
                switch (_chooseTreeType)
                {
                    case ChooseTreeType.DispatchStation:
                        {
                            _masterTreeview.SearchInitMasterInfo(searchID);
                            _masterTreeview.Invalidate();
                            break;
                        }
                    case ChooseTreeType.LogicGroup:
                        {
                            _logicGroupTreeview.SearchInitLogicGroupInfo(searchID);
                            _logicGroupTreeview.Invalidate();
                            break;
                        }
                    case ChooseTreeType.WorkGroup:
                        {
                            _groupTreeview.SearchInitGroupInfo(searchID);
                            _groupTreeview.Invalidate();
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取搜索的文本内容
        /// </summary>
        /// <param name="chooseType">选择的搜索类型</param>
        /// <returns></returns>
        private System.Data.DataTable SearchTextContent(ChooseTreeType chooseType)
        {
            // Picks which kinds of rows the search list holds: masters, work groups and radios for
            // the master tree; logic groups and radios for the logic-group tree; work groups and
            // radios for the group tree. Any other type returns null.
            switch (chooseType)
            {
                case ChooseTreeType.DispatchStation:
                    return SearchTextContent(true, true, false, true);
                case ChooseTreeType.LogicGroup:
                    return SearchTextContent(false, false, true, true);
                case ChooseTreeType.WorkGroup:
                    return SearchTextContent(false, true, false, true);
            }
            return null;
        }

        /// <summary>
        /// 获取搜索的文本内容
        /// </summary>
        /// <param name="isNeedMaster">是否需要主台搜索</param>
        /// <param name="isNeedWorkGroup">是否需要工作组搜索</param>
        /// <param name="isNeedLogicGroup">是否需要逻辑组搜索</param>
        /// <param name="isNeedRadio">是否需要电台搜索</param>
        /// <returns></returns>
        private System.Data.DataTable SearchTextContent(bool isNeedMaster, bool isNeedWorkGroup, bool isNeedLogicGroup, bool isNeedRadio)
        {
            // Builds the search list as a DataTable, then sorts it. Column 0 ("Guid") holds the
            // numeric ID for groups and radios and is empty for masters and logic groups. Column 1
            // holds the display name, column 2 ("Type") the equipment GUID, and column 3 the
            // category. The search box text is reset first, and any error returns null.
            try
            {
                _searchControl.SetTxtContent("", "");
                System.Data.DataTable searchContent = new System.Data.DataTable();
                searchContent.Columns.Add("Guid");
                searchContent.Columns.Add("Name");
                searchContent.Columns.Add("Type");
                searchContent.Columns.Add("TypeCategory");
                if (isNeedMaster)
                {
                    Dictionary<String, IDMRDigitMaster> masterList = EquipmentList.GetIntance.GetDigitMaster();
                    foreach (KeyValuePair<String, IDMRDigitMaster> master in masterList)
                    {
                        bool iDataMaster = master.Value.GetIsDataMaster();
                        if (!iDataMaster)
                        {
                            System.Data.DataRow row = searchContent.NewRow();
                            row[0] = "";
                            row[1] = master.Value.GetEquipmentName();
                            row[2] = master.Value.GetEquipmentGUID();
                            // Categories: 3 for masters, 2 for work groups, 1 for logic groups, 0
                            // for radios.
                            row[3] = "3";
                            searchContent.Rows.Add(row);
                        }
                    }
                }
                if (isNeedWorkGroup)
                {
                    Dictionary<String, IDMRGroup> radioGroupList = EquipmentList.GetIntance.GetGroupList();
                    foreach (KeyValuePair<String, IDMRGroup> pair in radioGroupList)
                    {
                        IDMRGroup radioGroup = pair.Value;
                        System.Data.DataRow row = searchContent.NewRow();
                        row[0] = radioGroup.GetRadioID();
                        // Groups and radios are shown as name plus number, for example "Team
                        // A(101)".
                        row[1] = radioGroup.GetEquipmentName() + "(" + radioGroup.GetRadioID().ToString() + ")";
                        row[2] = radioGroup.GetEquipmentGUID();
                        row[3] = "2";
                        searchContent.Rows.Add(row);
                    }
                }
                if (isNeedLogicGroup)
                {
                    Dictionary<String, ILogicGroup> logicGroupList = EquipmentList.GetIntance.GetLogicGroupList();
                    foreach (KeyValuePair<String, ILogicGroup> pair in logicGroupList)
                    {
                        ILogicGroup logicGroup = pair.Value;
                        System.Data.DataRow row = searchContent.NewRow();
                        row[0] = "";
                        row[1] = logicGroup.GetEquipmentName();
                        row[2] = logicGroup.GetEquipmentGUID();
                        row[3] = "1";
                        searchContent.Rows.Add(row);
                    }
                }
                if (isNeedRadio)
                {
                    Dictionary<String, IDMRRadio> radioList = EquipmentList.GetIntance.GetRadioList();
                    foreach (KeyValuePair<String, IDMRRadio> pair in radioList)
                    {
                        IDMRRadio radio = pair.Value;
                        int radioLCount = radio.GetLogicGroupList().Count;
                        // For the logic-group list, radios that belong to no logic group are left
                        // out; otherwise every radio is listed.
                        if ((!isNeedLogicGroup) || (radioLCount != 0))
                        {
                            System.Data.DataRow row = searchContent.NewRow();
                            row[0] = radio.GetRadioID();
                            row[1] = radio.GetEquipmentName() + "(" + radio.GetRadioID().ToString() + ")";
                            row[2] = radio.GetEquipmentGUID();
                            searchContent.Rows.Add(row);
                            // Column 3 is set after Rows.Add; the row is already in the table, so
                            // the value is stored.
                            row[3] = "0";
                        }
                    }
                }
                // The columns default to string, so sorting is textual: categories ascending put
                // radios first and masters last, and IDs descending as text order 9, 100, 10.
                // ToTable copies the rows in that order.
                searchContent.DefaultView.Sort = "TypeCategory,Guid desc ";
                searchContent = searchContent.DefaultView.ToTable();

                return searchContent;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Reloads every visible text from the language table on the UI thread. Titles and fonts
        /// are set directly, child controls get LanguageChange, and every main, mini and pop-up
        /// call session gets ChangeLanguage.
        /// </summary>
        public void LanguageChange()
        {
            Action labelTextChangeWork = delegate()
            {
                if (_ucChooseEquip != null)
                {
                    _ucChooseEquip.LanguageChange();
                    _ucChooseEquip.Invalidate();
                }
                _ucEquipFold.EquipmentName = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title");
                _ucEquipFold.Font = AppConfig.GetInstance.BigFontBold;
                ucEquipmentTitle.EquipmentName = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title");
                ucEquipmentTitle.Font = AppConfig.GetInstance.BigFontBold;
                _tnAutoLink.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_AutoLink");
                _tnSip.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_SIP");
                _tnDispatchers.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_Dispatchers");
                _tnSubscribers.ShowTitle = GlobalDispatch.GetInstance.GetLanguageName("ResourceTree_Title_Subscribers");
                _ucRadioServer.LanguageChange();
                _ucRadioServer.Invalidate();
                _ucLoginInfo.Invalidate();
                _masterTreeview.LanguageChange();
                _masterTreeview.EditMasterInfo();
                _groupTreeview.LanguageChange();
                _logicGroupTreeview.LanguageChange();
                _ucSIPPanel.LanguageChange();
                _dispatcherTreeview.LanguageChange();
                Dictionary<String, ICallSession> dicCallSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicCallSessionList)
                {
                    pair.Value.ChangeLanguage();
                }
                Dictionary<String, IMiniCallSession> dicMiniCallSessionList = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<String, IMiniCallSession> pair in dicMiniCallSessionList)
                {
                    pair.Value.ChangeLanguage();
                }

                Dictionary<String, ICallSession> dicPopUpCallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<String, ICallSession> pair in dicPopUpCallSessionList)
                {
                    pair.Value.ChangeLanguage();
                }
            };
            try
            {
                this.Invoke(labelTextChangeWork);
            }
            catch (Exception em)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "LanguageChange", (int)GlobalLogType.DebugLogScreen, em.Message + em.StackTrace);
            }
        }

        public void CallInfoUpdate(CallInfo callInfo)
        {
            // Finds the call session for the master by looking in the main list, then the pop-up
            // list, then the mini list. Main and pop-up sessions receive OnCallInfoUpdate. A mini
            // session only has the sender, receiver and call type copied into its status object.
            // No match at all is logged.
            ICallSession pCallSession = null;
            bool findSesssion = false;
            if (CallSessionList.GetIntance.IsExistCallSession(callInfo.MasterGUID))
            {
                pCallSession = CallSessionList.GetIntance.GetCallSessionByEquipmentGUID(callInfo.MasterGUID);
                findSesssion = true;
            }
            else if (PopUpCallPanelList.GetIntance.IsExistCallSession(callInfo.MasterGUID))
            {
                pCallSession = PopUpCallPanelList.GetIntance.GetPopUpCallSessionByMasterGuid(callInfo.MasterGUID);
                findSesssion = true;
            }
            else if (miniCallPanelList.GetIntance.IsExistCallSession(callInfo.MasterGUID))
            {
                findSesssion = true;
                IMiniCallSession pMiniCallSession = miniCallPanelList.GetIntance.GetMiniCallSessionByMasterGuid(callInfo.MasterGUID);
                if (pMiniCallSession.GetCallStatusParam != null)
                {
                    pMiniCallSession.GetCallStatusParam.SendID = callInfo.SendID;
                    pMiniCallSession.GetCallStatusParam.SendAlias = callInfo.SendAlias;
                    pMiniCallSession.GetCallStatusParam.ReceiverID = callInfo.ReceiverID;
                    pMiniCallSession.GetCallStatusParam.ReceiverAlias = callInfo.ReceiverAlias;
                    pMiniCallSession.GetCallStatusParam.CallType = callInfo.CallType;
                }
            }
            if (findSesssion)
            {
                if (pCallSession != null)
                {
                    pCallSession.OnCallInfoUpdate(callInfo);
                }
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CallInfoUpdate", (int)GlobalLogType.DebugLogScreen, "can't find call panel!");
            }
        }

        /// <summary>
        /// 轨迹指令：当前电台是否是上一次发出的 点击轨迹的指令 
        /// </summary>
        /// <param name="radioGUID"></param>
        /// <param name="commandGUID"></param>
        /// <returns></returns>
        public Boolean IsLastGpsTrackingCommand(String radioGUID, String commandGUID)
        {
            // Tells whether a tracking reply belongs to the newest command. It is true when the
            // radio has no pending entry or the entry's CommandGUID equals commandGUID, and false
            // when a different command is pending. Because tracking sends replace the entry, a
            // reply to an older start or stop returns false.
            lock (_lock)
            {
                if (!_radioBusyCommand.ContainsKey(radioGUID))
                {
                    return true;
                }
                if (_radioBusyCommand.ContainsKey(radioGUID))
                {
                    RadioBusyObject busyObject = _radioBusyCommand[radioGUID];
                    if (commandGUID.Equals(busyObject.CommandGUID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

/*
 * Hosts the current map plugin's control on a panel and drives it to replay one radio's historical
 * GPS track, center on single nodes, draw patrol lines and export a track to KML. The constructor
 * builds the two map toolbars, wires their events and loads the map through ChooseCurrentMap. From
 * then on, the plugin's mapCallBackInfo callbacks feed cursor coordinates, measured lengths and
 * areas, view regions and equipment hover GUIDs into fields that the tooltip code reads.
 * SetRadioImage fills the target radio's GUID, name, icon and line color that every track-drawing
 * call passes on, so it has to run before them. The public drawing methods run their plugin calls
 * on the UI thread through Invoke, and several catch and log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MapPlugin;
using BasicDataContainer;
using ClientConfig;
using BusinessCenter;
using ControlFactroy;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// The panel is filled by the plugin's UserControl. The two toolbars are added as children once
    /// and stay in place when the plugin control is swapped.
    /// </summary>
    public class UCMapControl : Panel
    {
        /// <summary>
        /// Set by ChooseCurrentMap or ChangeMapPlugin. It stays null if the map container returns
        /// no plugin, and in that case the public drawing methods do nothing.
        /// </summary>
        private IMapPlugin _pMapPlugin;
        /// <summary>
        /// The plugin seen as a UserControl. It is kept so it can be taken out of Controls when
        /// another plugin replaces it, and so it can get focus back after the tooltip appears.
        /// MouseMoveToolTip returns early while it is null.
        /// </summary>
        private UserControl _mapControl;
        /// <summary>
        /// Main toolbar, kept horizontally centered near the bottom edge by OnResize.
        /// </summary>
        private MapTool _mapTool;
        /// <summary>
        /// Secondary toolbar that is raised and shown when the main toolbar reports it has hidden
        /// itself. OnResize pins it to the left edge.
        /// </summary>
        private MapToolOut _mapToolOut;
        /// <summary>
        /// Last operation chosen on the toolbar. MouseMoveToolTip decides from this value whether
        /// to show coordinates, a length, an area or nothing.
        /// </summary>
        private UrlOperateTool _operateTool;

        /// <summary>
        /// One tooltip instance is reused for every hover. ShowToolTipOnMap creates a new one only
        /// if this one has been disposed.
        /// </summary>
        private UCEquipmentToolTip _ucEquipmentToolTip = new UCEquipmentToolTip();
        /// <summary>
        /// Raised from _pMapPlugin_AddMapCompletedEvent, after the configured center region has
        /// already been applied to the map.
        /// </summary>
        public event Action OnAddMapCompletedEvent;    //添加地图完成事件
        /// <summary>
        /// Raised by the toolbar's export button. Any exception thrown by a subscriber is swallowed
        /// by _mapTool_OnExportKMLEvent.
        /// </summary>
        public event Action OnRadioExportKMLEvent;//轨迹导出为Kml事件

        private string _currentMapName = string.Empty;                      //当前地图名称
        /// <summary>
        /// Maps palette indexes 0 to 9 to ARGB integers. InitLineColor fills it and
        /// GetDrawLineColor reads it in rotation.
        /// </summary>
        private Dictionary<int, int> _alColor = new Dictionary<int, int>();             //线路颜色集合
        /// <summary>
        /// Holds the last region string, taken either from configuration or from the plugin's
        /// MapCenterRegion callback.
        /// </summary>
        private string _MapCenterRegion = string.Empty;                     //地图显示区域
        /// <summary>
        /// The next three fields identify the radio being replayed. SetRadioImage fills them and
        /// every track-drawing call passes them to the plugin. They are empty strings when the
        /// radio ID is not found.
        /// </summary>
        private string _aimRadioGuid = string.Empty;
        private string _aimDrawImage = string.Empty;
        private string _aimRadioName = string.Empty;
        /// <summary>
        /// Written by the CurrentLglat callback. It is also the fallback text for the measurement
        /// tooltips before the first measured value arrives.
        /// </summary>
        private string _curLglat = string.Empty;                //当前地图坐标
        /// <summary>
        /// Raw length text from the MapDistanceText callback. MouseMoveToolTip later parses it as a
        /// double, so it must hold a number whenever it is not empty.
        /// </summary>
        private string _curLength = string.Empty;               //当前测距
        /// <summary>
        /// Raw area text from the MapAreaText callback. Like the length, it is parsed as a double
        /// whenever it is not empty.
        /// </summary>
        private string _curArea = string.Empty;                 //当前测面积
        /// <summary>
        /// Next palette index, always kept between 0 and 9 by GetDrawLineColor.
        /// </summary>
        private int _currColorIndex = 0;
        /// <summary>
        /// Line color of the track being drawn. A new one is picked from the palette on each
        /// SetRadioImage call.
        /// </summary>
        private int _aimColor = 0;
        /// <summary>
        /// Last tooltip position. The callbacks compare against it so that repeated events at the
        /// same spot do not redraw the tooltip.
        /// </summary>
        private Point _movePoint = new Point();                 //上次鼠标所在位置

        /// <summary>
        /// Prefix for log entries; each method appends its own name to it.
        /// </summary>
        private string className = "HistoryTrackPlugin.UCMapControl.";

        /// <summary>
        /// The palette is filled first so that GetDrawLineColor always finds keys 0 to 9. The
        /// toolbar handlers are wired before ChooseCurrentMap adds the toolbars to the panel.
        /// </summary>
        public UCMapControl()
        {
            this.Name = "HistoryTrack";
            InitLineColor();
            _currentMapName = MapContainer.MapTypeContainer.GetInstance.CurrentMapName;
            _mapTool = new MapTool();
            // Each toolbar operation is forwarded to the plugin, and the cached measurement values
            // are reset at the same time.
            _mapTool.OnMapOperateEvent += new Action<UrlOperateTool>(_mapTool_OnMapOperateEvent);
            _mapTool.OnMapCenterRegion += new Action<bool>(_mapTool_OnMapCenterRegion);
            _mapTool.OnMapRefreshEvent += new Action(_mapTool_OnMapRefreshEvent);
            _mapTool.OnCloseToolTip += new Action(_mapTool_OnCloseToolTip);
            _mapTool.OnExportKMLEvent += new Action(_mapTool_OnExportKMLEvent);
            // When the main toolbar hides itself, the secondary toolbar is shown in its place.
            _mapTool.OnDisvisibleMapTool += _mapTool_OnDisvisibleMapTool;

            // The secondary toolbar is created here, but it only becomes a child of the panel
            // inside ChooseCurrentMap.
            _mapToolOut = new MapToolOut();
            _mapToolOut.BringToFront();
            // The secondary toolbar's event makes the main toolbar visible again.
            _mapToolOut.OnVisibleMapTool += _mapToolOut_OnVisibleMapTool;

            //第一次加载地图
            ChooseCurrentMap();
        }

        public UCRecordControl RecordControl
        {
            get;
            set;
        }

        /// <summary>
        /// 禁用二级地图操作按钮后方法
        /// </summary>
        private void _mapTool_OnDisvisibleMapTool()
        {
            // The secondary toolbar is raised above the map control before it is made visible, so
            // the map does not cover it.
            _mapToolOut.BringToFront();
            _mapToolOut.Visible = true;
        }

        /// <summary>
        /// 启用二级操作按钮
        /// </summary>
        private void _mapToolOut_OnVisibleMapTool()
        {
            // Only the main toolbar's visibility is changed here. The secondary toolbar's
            // visibility is left as it is.
            _mapTool.Visible = true;
        }

        /// <summary>
        /// 导出kml按钮事件
        /// </summary>
        private void _mapTool_OnExportKMLEvent()
        {
            // Exceptions thrown by OnRadioExportKMLEvent subscribers are caught and discarded.
            try
            {
                if (OnRadioExportKMLEvent != null)
                {
                    OnRadioExportKMLEvent();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 轨迹导出为KML
        /// </summary>
        public void SetHistoryTrackToKml(string radioName ,List<GPSNode> gpsNodeList)
        {
            // The whole method is wrapped in a handler that logs failures. A null list fails at
            // Count and ends up in that log.
            try
            {
                // With an empty list, no dialog opens. A localized tip is shown instead.
                if (gpsNodeList.Count > 0)
                {
                    SaveFileDialog theDialog = new SaveFileDialog();
                    theDialog.Filter = "Kml (*.kml)|*.kml";
                    theDialog.FilterIndex = 1;
                    theDialog.RestoreDirectory = true;
                    // Nothing is written unless the user confirms a file name.
                    if (theDialog.ShowDialog() == DialogResult.OK)
                    {
                        //初始化kml文档
                        kml setHistoryTrack = new kml("HistoryTrack");
                        //获取3000个节点，kml图形上显示3000节点
                        int size = gpsNodeList.Count - 3000;
                        // Only the last 3000 nodes are exported. Example: with 5000 nodes, size is
                        // 2000 and indexes 2000 to 4999 are written. With 1200 nodes, size is
                        // -1800, which is clamped to 0, so all 1200 nodes are written.
                        if (size < 0)
                        {
                            size = 0;
                        }

                        // Points are built as latitude then longitude, while the plugin drawing
                        // calls elsewhere take longitude first.
                        List<Placemark._Point> lp = new List<Placemark._Point>();//初始化点集合

                        for (int i = size; i < gpsNodeList.Count; i++)
                        {
                            GPSNode node = gpsNodeList[i];
                            Placemark._Point p = new Placemark._Point(node.Latitude, node.Longitude);
                            lp.Add(p);
                        }
                        // One placemark using the "pLineStyle" style carries the whole track as a
                        // line, named after the radio.
                        setHistoryTrack.Document.Add(new Placemark(radioName, "", "pLineStyle", lp));


                        // A second pass adds one point placemark per node. Each is named "P" plus
                        // its index in the full list, so with 5000 nodes the first one is named
                        // P2000.
                        for (int i = size; i < gpsNodeList.Count; i++)
                        {
                            GPSNode node = gpsNodeList[i];
                            setHistoryTrack.Document.Add(new Placemark("P" + i.ToString(), "", "", node.Latitude, node.Longitude));
                        }
                        //保存为kml格式
                        setHistoryTrack.SaveToFile(theDialog.FileName.ToString());
                    }
                }
                else//提示当前轨迹点数量为零，不需要导出
                {
                    // The tip text comes from the language table under the key MessageBox_ToKML.
                    string message = GlobalHistoryTrack.GetInstance.GetLanguageName("MessageBox_ToKML");
                    TipsNormalForm fmTips = new TipsNormalForm(0, message, AppConfig.GetInstance.LittleFontRegular);
                    fmTips.Name = "Tips";
                    fmTips.ShowInTaskbar = false;
                    fmTips.StartPosition = FormStartPosition.Manual;
                    Screen ss = Screen.FromControl(this);
                    // Computes the tip's screen position. Example: bounds left 0, width 1920 and a
                    // tip 400 wide give x = (1920 + 282 - 400) / 2 = 901. The y position is fixed
                    // at 102.
                    int x = ss.Bounds.Left + (ss.Bounds.Width + 282 - fmTips.Width) / 2;
                    fmTips.Location = new Point(x, 102);
                    // The tip is shown non-modally, owned by this panel.
                    fmTips.Show(this);
                }
            }
            catch (Exception on)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SetHistoryTrackToKml", 0, on.Message + on.StackTrace);
            }
        }

        /// <summary>
        ///添加地图完成事件
        /// </summary>
        void _pMapPlugin_AddMapCompletedEvent()
        {
            // The configured center region is applied before subscribers are told that the map has
            // finished loading.
            _pMapPlugin.MapControl_SetMapCenterRegion(ClientConfig.AppConfig.GetInstance.MapCenterRegion);
            if (OnAddMapCompletedEvent != null)
            {
                OnAddMapCompletedEvent();
            }
        }

        /// <summary>
        /// 关闭鼠标移动信息
        /// </summary>
        void _mapTool_OnCloseToolTip()
        {
            // The toolbar's close request hides the hover tooltip.
            CloseToolTip();
        }

        /// <summary>
        /// 刷新地图处理
        /// </summary>
        void _mapTool_OnMapRefreshEvent()
        {
            try
            {
                // Rebuilds the map the same way ChooseCurrentMap does: set parameters, refresh,
                // then restore the configured center region.
                if (_pMapPlugin != null)
                {
                    string tmpMapParam = MapContainer.MapTypeContainer.GetInstance.GetMapParameterXml();
                    // An exact name match is used here, while IsGoogleMap accepts any name that
                    // starts with "GoogleMap".
                    bool isGoogleMap = (_pMapPlugin.MapPluginName.Equals("GoogleMapLocal"));
                    if (isGoogleMap)
                    {
                        bool has = LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                        // The license result is appended as "@True" or "@False", following how
                        // bool formats as a string.
                        tmpMapParam = tmpMapParam + string.Format("@{0}", has);
                    }
                    _pMapPlugin.MapControl_SetParameter(tmpMapParam);
                    _pMapPlugin.MapControl_MapRefresh();
                    _pMapPlugin.MapControl_SetMapCenterRegion(ClientConfig.AppConfig.GetInstance.MapCenterRegion);
                }
            }
            catch (Exception err)
            {
                // A failed refresh is logged, and the map is left as it was.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_mapTool_OnMapRefreshEvent", 0, err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// 界面大小改变
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnResize(System.EventArgs eventargs)
        {
            // This guards resize calls that arrive before the constructor has created the
            // toolbars.
            if (_mapTool != null)
            {
                // Example: a panel 1000 by 700 with a toolbar 400 wide puts the toolbar at (300,
                // 613). The secondary toolbar sits at (0, 613).
                _mapTool.Location = new Point((this.Width - _mapTool.Width) / 2, (this.Height - 87));
                _mapToolOut.Location = new Point(0, (this.Height - 87));
            }
        }

        /// <summary>
        /// 地图操作时间
        /// </summary>
        /// <param name="operateTool"></param>
        private void _mapTool_OnMapOperateEvent(UrlOperateTool operateTool)
        {
            // Measurement values are cleared when the tool changes, so a tooltip never shows a
            // length or area from the previous operation.
            if (_pMapPlugin != null)
            {
                _curLglat = string.Empty;
                _curLength = string.Empty;
                _curArea = string.Empty;
                _operateTool = operateTool;
                _pMapPlugin.MapControl_MapOperateEvent(operateTool);
            }
        }

        /// <summary>
        /// 地图当前视角保存事件
        /// </summary>
        /// <param name="bCenter"></param>
        private void _mapTool_OnMapCenterRegion(bool bCenter)
        {
            // True restores the region saved in configuration. False asks the plugin for its
            // current region instead.
            if (bCenter)
            {
                _MapCenterRegion = ClientConfig.AppConfig.GetInstance.MapCenterRegion;
                _pMapPlugin.MapControl_SetMapCenterRegion(_MapCenterRegion);
            }
            else
            {
                // The plugin reports the region through mapCallBackInfo. The MapCenterRegion case
                // there stores it and saves it to configuration.
                _pMapPlugin.MapControl_GetMapCenterRegion();
            }
        }

        /// <summary>
        /// 选择当前地图
        /// </summary>
        public bool ChooseCurrentMap()
        {
            // Called once from the constructor. It returns false only when an exception is caught
            // and logged.
            try
            {
                IMapPlugin tempMapControl = MapContainer.MapTypeContainer.GetInstance.GetCurrentMapType();
                // The as cast gives null when the plugin is not a UserControl. In that case the
                // plugin is still stored and subscribed, but nothing is placed on the panel.
                UserControl tempUserControl = tempMapControl as UserControl;

                if (tempMapControl != null)
                {
                    _pMapPlugin = tempMapControl;
                    // Hover, coordinate and region results all come back through this callback.
                    // The load-complete event applies the center region.
                    _pMapPlugin.mapCallBackInfo += new MapCallBackEventHandler(_pMapPlugin_mapCallBackInfo);
                    _pMapPlugin.AddMapCompletedEvent += new AddMapCompletedEventHandler(_pMapPlugin_AddMapCompletedEvent);
                }

                if (tempUserControl != null)
                {
                    if (_mapControl != null)
                    {
                        // The previous plugin control is removed before the new one is added, so
                        // only one map fills the panel.
                        this.Controls.Remove(_mapControl);
                    }
                    tempUserControl.Dock = DockStyle.Fill;
                    // The toolbars are added only the first time a map control is placed.
                    if (!this.Controls.Contains(_mapTool))
                    {
                        this.Controls.Add(_mapTool);
                        this.Controls.Add(this._mapToolOut);
                    }
                    // The map is added after the toolbars. WinForms draws earlier children on top,
                    // so the docked map stays below the toolbars.
                    this.Controls.Add(tempUserControl);
                    _mapControl = tempUserControl;
                    string tmpMapParam = MapContainer.MapTypeContainer.GetInstance.GetMapParameterXml();
                    bool isGoogleMap = (_pMapPlugin.MapPluginName.Equals("GoogleMapLocal"));
                    if (isGoogleMap)
                    {
                        bool has = LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                        tmpMapParam = tmpMapParam + string.Format("@{0}", has);
                    }
                    // The order matters: parameters are set first, then the map is refreshed, then
                    // the configured region is applied to the refreshed view.
                    _pMapPlugin.MapControl_SetParameter(tmpMapParam);
                    _pMapPlugin.MapControl_MapRefresh();
                    _pMapPlugin.MapControl_SetMapCenterRegion(ClientConfig.AppConfig.GetInstance.MapCenterRegion);
                }
                // True is also returned when the container gave no plugin at all.
                return true;
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChooseCurrentMap", 0, er.Message + er.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 切换地图类型
        /// </summary>
        public void ChangeMapPlugin()
        {
            // Performs the same steps as ChooseCurrentMap, but inside Invoke so it can be called
            // from a non-UI thread.
            System.Action func = null;
            try
            {
                func=() =>
                    {
                        IMapPlugin tempMapControl = MapContainer.MapTypeContainer.GetInstance.GetCurrentMapType();
                        UserControl tempUserControl = tempMapControl as UserControl;

                        if (tempMapControl != null)
                        {
                            _pMapPlugin = tempMapControl;
                            _pMapPlugin.mapCallBackInfo += new MapCallBackEventHandler(_pMapPlugin_mapCallBackInfo);
                            _pMapPlugin.AddMapCompletedEvent += new AddMapCompletedEventHandler(_pMapPlugin_AddMapCompletedEvent);
                        }
                        if (tempUserControl != null)
                        {
                            if (_mapControl != null)
                            {
                                this.Controls.Remove(_mapControl);
                            }
                            tempUserControl.Dock = DockStyle.Fill;
                            if (!this.Controls.Contains(_mapTool))
                            {
                                this.Controls.Add(_mapTool);
                                this.Controls.Add(this._mapToolOut);
                            }
                            this.Controls.Add(tempUserControl);
                            _mapControl = tempUserControl;
                            string tmpMapParam = MapContainer.MapTypeContainer.GetInstance.GetMapParameterXml();
                            bool isGoogleMap = (_pMapPlugin.MapPluginName.Equals("GoogleMapLocal"));
                            if (isGoogleMap)
                            {
                                bool has = LicenseInfo.GetIntance.IsFuntion("GoogleMapLocal");
                                tmpMapParam = tmpMapParam + string.Format("@{0}", has);
                            }
                            _pMapPlugin.MapControl_SetParameter(tmpMapParam);
                            _pMapPlugin.MapControl_MapRefresh();
                            _pMapPlugin.MapControl_SetMapCenterRegion(ClientConfig.AppConfig.GetInstance.MapCenterRegion);
                        }
                    };
                // Invoke blocks until the delegate has finished. An exception inside it reaches
                // the catch below and is logged.
                this.Invoke(func);
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ChangeMapPlugin", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// 清除所有历史轨迹
        /// </summary>
        public void ClearHistory()
        {
            // This method has no handler, so an exception from Invoke reaches the caller.
            System.Action func = null;
            if (_pMapPlugin != null)
            {
                func=() => 
                    {
                        // Removes the "Default" marker that CenterOnMap places, and then every
                        // track line.
                        _pMapPlugin.MapControl_MapDeletePoint("Default"); //清除咱位置点
                        _pMapPlugin.MapControl_MapDeleteTrackLine();    //清除历史轨迹
                    };
                this.Invoke(func);
            }
        }

        /// <summary>
        /// 设置显示的Radio的显示样式
        /// </summary>
        /// <param name="radioID"></param>
        public string SetRadioImage(int radioID)
        {
            // The palette advances on every call, even when the radio is not found. Calls one to
            // ten get indexes 0 to 9, and the eleventh gets index 0 again.
            _aimColor = GetDrawLineColor();
            //使用GUID
            BasicDataContainer.IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
            if (pRadio != null)
            {
                _aimDrawImage = GetOnMapShowImageName(pRadio);
                _aimRadioName = pRadio.GetEquipmentName();
                _aimRadioGuid = pRadio.GetEquipmentGUID();
            }
            else
            {
                // Empty strings are passed to the plugin when the radio ID is unknown.
                _aimDrawImage = "";
                _aimRadioName = "";
                _aimRadioGuid = "";
            }
            // Returns the radio name, or an empty string when the radio was not found.
            return _aimRadioName;
        }


        /// <summary>
        ///绘画历史轨迹线
        /// </summary>
        /// <param name="gpsNode"></param>
        public void DrawHistoryTrack(GPSNode gpsNode)
        {
            // Each call appends one node to the current radio's track with a line width of 4. The
            // order is: remove the Default marker, check the view, center on the node, then draw.
            System.Action func = null;
            try
            {
                if (_pMapPlugin != null)
                {
                    func=() =>
                        {
                            _pMapPlugin.MapControl_MapDeletePoint("Default"); //清除咱位置点
                            _pMapPlugin.MapControl_IsViewPoint(gpsNode.Longitude, gpsNode.Latitude);//判断当前点是否在当前视图可见范围
                            _pMapPlugin.MapControl_SetCenterPoint(gpsNode.Longitude, gpsNode.Latitude);
                            // The track is identified by the GUID, name, icon and color cached by
                            // SetRadioImage.
                            _pMapPlugin.MapControl_MapDrawTrackLine(gpsNode.Longitude, gpsNode.Latitude, _aimRadioGuid, _aimRadioName, _aimDrawImage, _aimColor, 4);
                        };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "DrawHistoryTrack", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// 单list列表对应的graph和节点json串
        /// </summary>
        /// <param name="gpsNode"></param>
        /// <param name="preNodeGpsTime"></param>
        /// <param name="index"></param>
        public void DrawHistoryTrackWithTip(GPSNode gpsNode, string preNodeGpsTime, long index)
        {
            // Draws the node with a tooltip label. The zero-based index is shown one-based, so
            // index 0 is labelled "1".
            System.Action func = null;
            try
            {
                if (_pMapPlugin != null)
                {
                    func=() =>
                        {
                            _pMapPlugin.MapControl_MapDeletePoint("Default"); //清除咱位置点
                            _pMapPlugin.MapControl_IsViewPoint(gpsNode.Longitude, gpsNode.Latitude);//判断当前点是否在当前视图可见范围
                            // The draw, the log entry and the centering are done under _lock.
                            // Unlike DrawHistoryTrack, centering happens after the point is drawn.
                            lock (_lock)
                            {
                                _pMapPlugin.MapControl_MapDrawTrackLineWithTip(gpsNode.Longitude, gpsNode.Latitude, _aimRadioGuid, _aimRadioName, _aimDrawImage, _aimColor, 4, gpsNode.GpsTime, (index + 1).ToString());
                                // Each drawn node writes its longitude, latitude and GPS time to
                                // the log.
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DrawHistoryTrackWithTip", 0, string.Format("lng ={0} lat ={1} gpstime ={2}", gpsNode.Longitude, gpsNode.Latitude, gpsNode.GpsTime));
                                _pMapPlugin.MapControl_SetCenterPoint(gpsNode.Longitude, gpsNode.Latitude);
                            }
                        };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                // Failures are printed to the console instead of the log file.
                Console.WriteLine(er.Message);
            }
        }

        /// <summary>
        /// 地图中，centeron某点坐标
        /// </summary>
        /// <param name="node"></param>
        public void CenterOnMap(GPSNode node)
        {
            // Centers the view on a node. On maps whose plugin name starts with "GoogleMap", it
            // also places a marker there.
            System.Action func = null;
            try
            {
                if (_pMapPlugin != null)
                {
                    func=() => 
                    {
                        // for google only
                        if (this.IsGoogleMap())
                        {
                            // The node is kept so that the EquipmentMouseMove callback can pass it
                            // to the tooltip on these maps.
                            this.nodeToShowOnMap = node;
                            _pMapPlugin.MapControl_MapDeletePoint("Default");
                            // The format string has no placeholders, so the marker id is always
                            // "Default". That is the id the drawing methods delete.
                            _pMapPlugin.MapControl_MapAddPoint(string.Format("Default", node.Longitude, node.Latitude), "Current Node", "current_node", node.Longitude, node.Latitude);
                        }
                        // The view is centered on every map type, not only the Google ones.
                        _pMapPlugin.MapControl_SetCenterPoint(node.Longitude, node.Latitude);
                    };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CenterOnMap", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// Returns false when no plugin is loaded.
        /// </summary>
        public bool IsCurrentMapSurpportPatrolline
        {
            get
            {
                return this._pMapPlugin != null && this._pMapPlugin.IsSupportPatrolLline;
            }
        }

        /// <summary>
        /// 地图控件画所有点
        /// </summary>
        /// <param name="points"></param>
        public void MapControl_MapDrawAllPoint(StringBuilder points)
        {
            // Draws a whole track in one call with a line width of 2, using the colors and
            // identity set by SetRadioImage.
            System.Action func = null;
            try
            {
                if (_pMapPlugin != null)
                {
                    func=() =>
                        {
                            _pMapPlugin.MapControl_MapDeletePoint("Default"); //清除咱位置点
                            // The final character of the buffer is dropped, so "a;b;" is passed as
                            // "a;b". An empty buffer makes Substring throw inside Invoke, and that
                            // exception is logged by the catch below.
                            _pMapPlugin.MapControl_MapDrawTrackAllLine(points.ToString().Substring(0, points.ToString().Length - 1), _aimRadioGuid, _aimRadioName, _aimDrawImage, _aimColor, 2);
                        };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "MapControl_MapDrawAllPoint", 0, er.Message + er.StackTrace);
            }
        }

        /// <summary>
        /// GUID of the equipment under the cursor. While it is set, coordinate callbacks show the
        /// equipment tip instead of coordinates, until an empty GUID arrives.
        /// </summary>
        private string _moveEquipmentGuid = string.Empty;

        /// <summary>
        /// Dispatches plugin callbacks by type: e selects the case and result carries the value as
        /// text.
        /// </summary>
        private void _pMapPlugin_mapCallBackInfo(int e, object result)
        {
            try
            {
                // Callbacks with a null result are ignored.
                if (result == null)
                {
                    return;
                }
                switch (e)
                {
                    //获取当前鼠标在地图上点击的经纬度回调
                    case (int)MapComInfoType.CurrentLglat:
                        {
                            // The value is stored before the duplicate-position check, so it stays
                            // current even when the tooltip is not redrawn.
                            _curLglat = result.ToString();
                            // The tooltip is placed 5 pixels right of and below the cursor.
                            Point p = new Point(System.Windows.Forms.Cursor.Position.X + 5, System.Windows.Forms.Cursor.Position.Y + 5);
                            // Example: two callbacks at cursor (100, 200) both give (105, 205).
                            // The second one returns here without touching the tooltip.
                            if (_movePoint.Equals(p))
                            {
                                return;
                            }
                            _movePoint = p;
                            if (string.IsNullOrEmpty(_moveEquipmentGuid))
                            {
                                MouseMoveToolTip(p);
                            }
                            else
                            {
                                // When IsShowTip is off, the coordinate tooltip is shown even
                                // though equipment is under the cursor.
                                bool isShowTipIfNoOnline = ClientConfig.AppConfig.GetInstance.IsShowTip;
                                if (!isShowTipIfNoOnline)
                                {
                                    MouseMoveToolTip(p);
                                    return;
                                }
                                // Flag 0 shows the tooltip for the equipment GUID.
                                ShowToolTipOnMap(0, _moveEquipmentGuid, p);
                            }
                            break;
                        }
                    case (int)MapComInfoType.MapDistanceText:
                        {
                            // The length is stored, and the shared tooltip then shows it through
                            // MouseMoveToolTip.
                            _curLength = result.ToString();
                            //显示经纬度文本
                            Point p = new Point(System.Windows.Forms.Cursor.Position.X + 5, System.Windows.Forms.Cursor.Position.Y + 5);
                            if (_movePoint.Equals(p))
                            {
                                return;
                            }
                            _movePoint = p;
                            MouseMoveToolTip(p);
                            break;
                        }
                    case (int)MapComInfoType.MapAreaText:
                        {
                            // The area is stored the same way and shown through the same tooltip
                            // path.
                            _curArea = result.ToString();
                            //显示经纬度文本
                            Point p = new Point(System.Windows.Forms.Cursor.Position.X + 5, System.Windows.Forms.Cursor.Position.Y + 5);
                            if (_movePoint.Equals(p))
                            {
                                return;
                            }
                            _movePoint = p;
                            MouseMoveToolTip(p);
                            break;
                        }
                    //获取地图当前视图范围
                    case (int)MapComInfoType.MapCenterRegion:
                        {
                            // The field is overwritten even when the value is empty. Configuration
                            // is only updated when the value is not empty.
                            _MapCenterRegion = result.ToString();
                            if (!string.IsNullOrEmpty(_MapCenterRegion))
                            {
                                ClientConfig.AppConfig.GetInstance.MapCenterRegion = _MapCenterRegion;
                                // The region is saved under the key "MapCenterRectange" so that
                                // later sessions start from it.
                                ClientConfig.AppConfig.GetInstance.SetAppConfigValue("MapCenterRectange", _MapCenterRegion);
                            }
                            break;
                        }
                    // This case has no position check, so every hover event refreshes the tooltip.
                    case (int)MapComInfoType.EquipmentMouseMove:
                        _moveEquipmentGuid = string.Empty;
                        _moveEquipmentGuid = result.ToString();
                        //显示经纬度文本
                        {
                            Point p = new Point(System.Windows.Forms.Cursor.Position.X + 5, System.Windows.Forms.Cursor.Position.Y + 5);
                            if (string.IsNullOrEmpty(_moveEquipmentGuid))
                            {
                                MouseMoveToolTip(p);
                            }
                            else
                            {
                                bool isShowTipIfNoOnline = ClientConfig.AppConfig.GetInstance.IsShowTip;
                                if (!isShowTipIfNoOnline)
                                {
                                    MouseMoveToolTip(p);
                                    return;
                                }
                                // On Google maps, the node stored by CenterOnMap goes along as
                                // extra information. It is null if CenterOnMap has not run.
                                if (IsGoogleMap())
                                {
                                    ShowToolTipOnMap(0, _moveEquipmentGuid, p, this.nodeToShowOnMap);
                                }
                                else
                                {
                                    ShowToolTipOnMap(0, _moveEquipmentGuid, p);
                                }
                            }
                        }
                        break;
                    // Line hover events are accepted and ignored.
                    case (int)MapComInfoType.LineMouseMove:
                        break;
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "_pMapPlugin_mapCallBackInfo", 0, er.Message + er.StackTrace);
            }
        }

        bool IsGoogleMap()
        {
            // Prefix match on the plugin name, so "GoogleMapLocal" also counts. It reads
            // _pMapPlugin without checking it for null.
            return !string.IsNullOrEmpty(this._pMapPlugin.MapPluginName) && this._pMapPlugin.MapPluginName.StartsWith("GoogleMap");
        }

        /// <summary>
        /// 获取绘制线路颜色
        /// </summary>
        /// <returns></returns>
        private int GetDrawLineColor()
        {
            // Returns the current entry and then advances. Example: at index 9 it returns entry 9
            // and resets the index to 0.
            int aimColor = _alColor[_currColorIndex];
            _currColorIndex++;
            if (_currColorIndex > 9)
            {
                _currColorIndex = 0;
            }
            return aimColor;
        }

        /// <summary>
        /// 初始化线路颜色
        /// </summary>
        private void InitLineColor()
        {
            // Ten entries with keys 0 to 9, matching the wrap point in GetDrawLineColor.
            _alColor.Add(0, ColorTranslator.FromHtml("#c71b18").ToArgb());
            _alColor.Add(1, ColorTranslator.FromHtml("#1c3e95").ToArgb());
            _alColor.Add(2, ColorTranslator.FromHtml("#16813e").ToArgb());
            _alColor.Add(3, ColorTranslator.FromHtml("#a56600").ToArgb());
            _alColor.Add(4, ColorTranslator.FromHtml("#870059").ToArgb());
            _alColor.Add(5, ColorTranslator.FromHtml("#3495d6").ToArgb());
            _alColor.Add(6, ColorTranslator.FromHtml("#7db440").ToArgb());
            _alColor.Add(7, ColorTranslator.FromHtml("#d67f1c").ToArgb());
            _alColor.Add(8, ColorTranslator.FromHtml("#d6859e").ToArgb());
            _alColor.Add(9, ColorTranslator.FromHtml("#84cfbb").ToArgb());
        }

        /// <summary>
        /// 语言修改
        /// </summary>
        public void LanguageChange()
        {
            // Runs on the UI thread, so it can be called from other threads.
            this.Invoke(new Action(() =>
            {
                //重置button页面，按钮工具
                if (_mapTool != null)
                {
                    _mapTool.LanguageChange();
                    _mapToolOut.LanguageChange();
                }
            }));
        }

        /// <summary>
        /// 获取地图要显示的图片名称
        /// </summary>
        /// <param name="pRadio"></param>
        /// <returns></returns>
        public string GetOnMapShowImageName(IDMRRadio pRadio)
        {
            //是否在线
            bool bOnLine = (pRadio.GetStatus("Online") == 1);
            //是否报警
            int emeState = pRadio.GetStatus("EmgAlarm");
            // An emergency alarm counts when EmgAlarm is 1 or 4. Every other value counts as no
            // alarm.
            bool bEmeAlarm = false;
            if ((emeState == 1) || (emeState == 4))
            {
                bEmeAlarm = true;
            }
            else
            {
                bEmeAlarm = false;
            }
            // Emergency, general and speed alarms are folded into a single flag before an icon
            // family is chosen.
            bool bGenAlarm = (pRadio.GetStatus("GenAlarm") == 1);
            bool bSpeedAlarm = (pRadio.GetStatus("SpeedAlarm") == 1);
            bool bUseGps = pRadio.IsOrientation;
            // Disable matters only for offline, non-alarmed radios, where any nonzero value picks
            // the _disable icon.
            int disable = pRadio.GetStatus("Disable");

            string icon = pRadio.GetIconGUID();

            // The icon GUID picks the family: "0" bike, "1" car, "2" mobile, "3" motorbike, "4" or
            // "5" truck, and any other value portable.
            switch (icon)
            {
                case "0":
                    return this.GetBikeImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);

                case "1":
                    return this.GetCarImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);

                case "2":
                    return this.GetMobileImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);

                case "3":
                    return this.GetMotobikeImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);

                case "5":                   
                case "4":
                    return GetTruckImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);
                default:
                    return GetPortableImage(bUseGps, bOnLine, bEmeAlarm || bGenAlarm || bSpeedAlarm, disable);
            }
        }

        /// <summary>
        /// Alarm takes priority: _emerg, or _emerg_offline when offline. Otherwise an online radio
        /// gets _gps if it has a position, or _online if not. An offline radio gets _offline, or
        /// _disable when disable is nonzero.
        /// </summary>
        private string GetBikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MBike_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MBike_emerg";
                if (!bOnline)
                {
                    emapImageName = "MBike_emerg_offline";
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MBike_gps");
                }
            }
            else
            {
                emapImageName = "MBike_offline";
                if (disable != 0)
                {
                    emapImageName = "MBike_disable";
                }
            }
            return emapImageName;
        }

        /// <summary>
        /// Same rules as GetBikeImage, with the MPoliceCar prefix.
        /// </summary>
        private string GetCarImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MPoliceCar_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MPoliceCar_emerg";
                if (!bOnline)
                {
                    emapImageName = ("MPoliceCar_emerg_offline");
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MPoliceCar_gps");
                }
            }
            else
            {
                emapImageName = ("MPoliceCar_offline");
                if (disable != 0)
                {
                    emapImageName = ("MPoliceCar_disable");
                }
            }
            return emapImageName;
        }

        /// <summary>
        /// Same rules as GetBikeImage, with the MMobile prefix.
        /// </summary>
        private string GetMobileImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MMobile_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MMobile_emerg";
                if (!bOnline)
                {
                    emapImageName = ("MMobile_emerg_offline");
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MMobile_gps");
                }
            }
            else
            {
                //离线
                emapImageName = ("MMobile_offline");
                if (disable != 0)
                {
                    emapImageName = ("MMobile_disable");
                }
            }
            return emapImageName;
        }

        /// <summary>
        /// Same rules as GetBikeImage, with the MMotocycle prefix.
        /// </summary>
        private string GetMotobikeImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MMotocycle_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MMotocycle_emerg";
                if (!bOnline)
                {
                    emapImageName = ("MMotocycle_emerg_offline");
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MMotocycle_gps");
                }
            }
            else
            {
                emapImageName = ("MMotocycle_offline");
                if (disable != 0)
                {
                    emapImageName = ("MMotocycle_disable");
                }

            }
            return emapImageName;
        }

        /// <summary>
        /// Same rules as GetBikeImage, with the MPortable prefix; this is also the fallback for
        /// unknown icons.
        /// </summary>
        private string GetPortableImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MPortable_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MPortable_emerg";
                if (!bOnline)
                {
                    emapImageName = ("MPortable_emerg_offline");
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MPortable_gps");
                }
            }
            else
            {
                emapImageName = ("MPortable_offline");
                if (disable != 0)
                {
                    emapImageName = ("MPortable_disable");
                }
            }
            return emapImageName;
        }

        /// <summary>
        /// Same rules as GetBikeImage, with the MTruck prefix, shared by icons "4" and "5".
        /// </summary>
        private string GetTruckImage(bool IsOrientation, bool bOnline, bool bAlarm, int disable)
        {
            string emapImageName = "MTruck_online";
            if (bAlarm)
            {
                //有人报警，就显示警报图标
                emapImageName = "MTruck_emerg";
                if (!bOnline)
                {
                    emapImageName = ("MTruck_emerg_offline");
                }
                return emapImageName;
            }

            //在线
            if (bOnline)
            {
                //GPS定位
                if (IsOrientation)
                {
                    emapImageName = ("MTruck_gps");
                }
            }
            else
            {
                emapImageName = ("MTruck_offline");
                if (disable != 0)
                {
                    emapImageName = ("MTruck_disable");
                }
            }
            return emapImageName;
        }

        /// <summary>
        /// 移动时弹出tip
        /// </summary>
        /// <param name="p"></param>
        private void MouseMoveToolTip(Point p)
        {
            // No tooltip is shown until a map control has been placed.
            if (_mapControl == null)
            {
                return;
            }
            // Flag 1 shows raw coordinates, and flag 2 below shows a measurement text.
            if (this._operateTool == UrlOperateTool.UrlCurrentLglat)
            {
                ShowToolTipOnMap(1, _curLglat, p);
            }
            else if (this._operateTool == UrlOperateTool.UrlMeasureDistance)
            {
                string toolTipArea = string.Empty;
                // Until the first length arrives, the tooltip shows the cursor coordinates
                // instead.
                if (string.IsNullOrEmpty(this._curLength))
                {
                    toolTipArea = _curLglat;
                }
                else
                {
                    // The language key ends with the configured unit, and the localized text must
                    // contain "{0}" for the value.
                    string tmpToolTip = string.Format("ToolTip_Length{0}", AppConfig.GetInstance.Unit);
                    toolTipArea = GlobalHistoryTrack.GetInstance.GetLanguageName(tmpToolTip);
                    // Example: a length of 1500 with ReducedUnit 0.001 becomes "1.50". Parsing
                    // uses the current culture.
                    double reducedArea = double.Parse(this._curLength)  * AppConfig.GetInstance.ReducedUnit;
                    toolTipArea = toolTipArea.Replace("{0}", reducedArea.ToString("f2"));
                }
                ShowToolTipOnMap(2, toolTipArea, p);
            }
            else if (this._operateTool == UrlOperateTool.UrlMeasureArea)
            {
                string toolTipArea = string.Empty;
                if (string.IsNullOrEmpty(this._curArea))
                {
                    toolTipArea = _curLglat;
                }
                else
                {
                    string tmpToolTip = string.Format("ToolTip_Area{0}", AppConfig.GetInstance.Unit);
                    toolTipArea = GlobalHistoryTrack.GetInstance.GetLanguageName(tmpToolTip);
                    // Area is scaled by the square of the factor. Example: 2000000 times 0.001
                    // times 0.001 gives "2.00".
                    double reducedArea = double.Parse(_curArea)  * AppConfig.GetInstance.ReducedUnit *AppConfig.GetInstance.ReducedUnit;
                    toolTipArea = toolTipArea.Replace("{0}", reducedArea.ToString("f2"));
                }
                ShowToolTipOnMap(2, toolTipArea, p);
            }
            else
            {
                // Any other tool hides the tooltip.
                CloseToolTip();
            }
        }

        /// <summary>
        /// Set by CenterOnMap on Google maps and read when equipment is hovered.
        /// </summary>
        GPSNode nodeToShowOnMap;
        /// <summary>
        /// Shows the tooltip normally, then hands the extra object to the tooltip through
        /// SetEquipmentEx.
        /// </summary>
        private void ShowToolTipOnMap(int flag, String showString, Point p, object showMoreInfo)
        {
            ShowToolTipOnMap(flag, showString, p);
            this._ucEquipmentToolTip.SetEquipmentEx(flag, showString, showMoreInfo);
        }

        /// <summary>
        /// 鼠标移动到地图上时弹出的tip
        /// </summary>
        /// <param name="flag"></param>
        private void ShowToolTipOnMap(int flag, String showString, Point p)
        {
            try
            {
                if (_ucEquipmentToolTip != null)
                {
                    // A disposed tooltip is replaced, so later hovers can still show one.
                    if (_ucEquipmentToolTip.IsDisposed)
                    {
                        _ucEquipmentToolTip = new UCEquipmentToolTip();
                    }
                    // The content is set before positioning, so the clamping below reads the
                    // tooltip's size as it is after SetEquipment.
                    _ucEquipmentToolTip.SetEquipment(this, flag, showString);
                    Screen ss = Screen.FromControl(this);//根据控件获取控件当前在那个屏幕显示

                    int tmp_x = p.X;
                    //编辑提示框X坐标位置，使其不超出显示屏幕的右边界
                    int tmp_y = p.Y;
                    //编辑提示框Y坐标位置，使其不超出显示屏幕的下边界
                    // Keeps the tooltip inside the screen's right edge. Example: width 1920,
                    // tooltip 300, x 1800 moves it to 1620.
                    if (tmp_x + _ucEquipmentToolTip.Width > ss.Bounds.Right)
                    {
                        tmp_x = ss.Bounds.Right - _ucEquipmentToolTip.Width;
                    }

                    // Example: screen bottom 1080, tooltip height 150 and y 1000 move the tooltip
                    // up to 930.
                    if (tmp_y + _ucEquipmentToolTip.Height > ss.Bounds.Bottom)
                    {
                        tmp_y = ss.Bounds.Bottom - _ucEquipmentToolTip.Height;
                    }
                    //设置提示信息显示的坐标位置
                    _ucEquipmentToolTip.Location = new Point(tmp_x, tmp_y);

                    // The tooltip is shown only when it is hidden. Later calls only move and raise
                    // it.
                    if (!this._ucEquipmentToolTip.Visible)
                    {
                        _ucEquipmentToolTip.Visible = false;
                        // The panel's parent is the owner window.
                        _ucEquipmentToolTip.Show(this.Parent);
                        // The tip takes activation, and Mono gives the wheel to the focused
                        // window: the map's form and the map get them back, so the wheel zooms.
                        this.FindForm().Activate();
                        _mapControl.Focus();
                    }

                    // Raised on every call so that it stays above other windows of the owner.
                    _ucEquipmentToolTip.BringToFront();
                }
            }
            catch (Exception err)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "ShowToolTipOnMap", 0, err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// 关闭鼠标移动时弹出的tip
        /// </summary>
        private void CloseToolTip()
        {
            try
            {
                // The tooltip is hidden only when IsAccessible is true. Its timer is stopped
                // before it is hidden.
                if (_ucEquipmentToolTip != null && _ucEquipmentToolTip.IsAccessible)
                {
                    _ucEquipmentToolTip.setTimeStop();
                    _ucEquipmentToolTip.Visible = false;
                    _ucEquipmentToolTip.Hide();
                }
            }
            catch (Exception er)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "CloseToolTip", 0, er.Message + er.StackTrace);
            }
        }

        private void _ucEquipmentToolTip_MouseEnter(object sender, EventArgs e)
        {
            if (_ucEquipmentToolTip != null)
            {
                _ucEquipmentToolTip.Location.Offset(5, 5);
            }
        }

        /// <summary>
        /// 显示地图线路
        /// </summary>
        /// <param name="lineGuid"></param>
        public void ShowLine(string lineGuid)
        {
            // The line is looked up before Invoke. Nothing is drawn if the line or the plugin is
            // missing.
            System.Action func = null;
            try
            {
                LineInfo lineInfo = PatrolLineList.GetInstance.GetLineInfoByGuid(lineGuid);
                if (_pMapPlugin != null && lineInfo != null)
                {
                    func=() =>
                        {
                            // The plugin receives the line's GUID, color, name and the encoded
                            // locations from GetPatrolLocations.
                            _pMapPlugin.MapControl_AddLine(lineInfo.LineGUID, lineInfo.LineColor, lineInfo.LineName, GetPatrolLocations(lineInfo));
                        };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                // Failures are printed to the console.
                Console.WriteLine(er.Message);
            }
        }

        //获取线路上的巡更点
        private string GetPatrolLocations(LineInfo lineInfo)
        {
            // Encodes the line's locations in sorted order as guid''name''first''second<> per
            // location. Example: "g1''Gate''113.2''23.1<>". A line with no locations gives an
            // empty string.
            if (lineInfo != null && lineInfo.LocationCount > 0)
            {
                StringBuilder recordGuid = new StringBuilder("");
                foreach (string placeGuid in lineInfo.SortLocationList)
                {
                    PatrolLocation gppoint = lineInfo.GetPatrolLocationByGuid(placeGuid);
                    if (gppoint == null)
                    {
                        // A missing location is logged with level 3.
                        BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "GetPatrolLocations", 3, "数据不一致！");
                    }
                    string[] t = gppoint.Coordinates.Split(',');
                    // Only coordinates that split into exactly two parts are written. Anything
                    // else is skipped without a log entry.
                    if (t.Length == 2)
                    {
                        recordGuid.Append(gppoint.GUID);
                        recordGuid.Append("''");
                        recordGuid.Append(gppoint.PatrolLocationName);
                        recordGuid.Append("''");
                        recordGuid.Append(t[0]);
                        recordGuid.Append("''");
                        recordGuid.Append(t[1]);
                        recordGuid.Append("<>");
                    }
                }
                return recordGuid.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 地图中定位巡更线路（居中显示）
        /// </summary>
        /// <param name="lineGuid"></param>
        public void CenterLineOnMap(string lineGuid)
        {
            // Asks the plugin to show the line. This method has no handler, so an Invoke failure
            // reaches the caller.
            System.Action func = null;
            if (_pMapPlugin != null)
            {
                func=() =>
                    {
                        _pMapPlugin.MapControl_ShowPatrolLine(lineGuid);
                    };
                this.Invoke(func);
            }
        }

        /// <summary>
        /// 移除地图线路
        /// </summary>
        /// <param name="lineGuid"></param>
        public void RemoveLine(string lineGuid)
        {
            // Deletes the patrol line from the map by GUID. Failures are printed to the console.
            System.Action func = null;
            try
            {
                if (_pMapPlugin != null)
                {
                    func=() =>
                        {
                            _pMapPlugin.MapControl_MapDeletePatrolLine(lineGuid);
                        };
                    this.Invoke(func);
                }
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
            }
        }
          /// <summary>
          /// Lock object used by DrawHistoryTrackWithTip. Its field initializer runs at
          /// construction, even though it is declared last.
          /// </summary>
          private object _lock = new object();
    }
}

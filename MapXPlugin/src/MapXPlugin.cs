/*
 * Hosts a MapX map control as a map plugin. It loads a geoset file, builds temporary layers for
 * device markers, interest points, follow tails, track lines, regions and tool drawings, and
 * offers add, update, delete and view operations on them. Callers set a path with
 * MapControl_SetParameter and load it through MapControl_MapRefresh, which calls
 * MapControl_InitMapFile; every layer field stays null until MapControl_InitMap runs.
 * Caller-supplied string keys map to MapX feature IDs in dictionaries. Mouse and tool events
 * become mapCallBackInfo messages, and several methods exchange points as "XpY" pairs joined by
 * 'F'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Globalization;


using MapPlugin;
using MapXLib;
using AxMapXLib;
using stdole;
using Point = MapXLib.Point;

namespace MapXPlugin
{
    public partial class MapXPlugin : UserControl, IMapPlugin
    {
        /// <summary>
        /// Tool numbers registered as MapX custom tools in the constructor. The event handlers
        /// compare e.toolNum against these values, and MapControl_MapOperateEvent casts them to
        /// ToolConstants to make a tool current. GET_COORDINATE is never registered; the
        /// GET_COORDINATE operation selects CHOOSE_CROSS instead.
        /// </summary>
        private enum UrlToolNumber
        {
            /// <summary>
            /// 定位
            /// </summary>
            CHOOSE_CROSS = 94,
            /// <summary>
            /// 多边形选择
            /// </summary>
            CHOOSE_POLYGON = 95,
            /// <summary>
            /// 矩形选择
            /// </summary>
            CHOOSE_RECTANGLE = 96,
            /// <summary>
            /// 圆形选择
            /// </summary>
            CHOOSE_CIRCULAR = 97,
            /// <summary>
            /// 测距
            /// </summary>
            MEASURE_DISTANCE = 98,
            /// <summary>
            /// 测面积
            /// </summary>
            MEASURE_AREA = 99,
            /// <summary>
            /// 获取坐标
            /// </summary>
            GET_COORDINATE = 100
        }

        /// <summary>
        /// One-shot timer created by MapControl_InitMapFile. Its first tick raises
        /// AddMapCompletedEvent, then disposes the timer and resets this field to null, so a later
        /// load can create a new one.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Geoset path set by MapControl_SetParameter and loaded again by MapControl_MapRefresh.
        /// </summary>
        protected string g_MapPath = string.Empty;

        /// <summary>
        /// Gets the same value as g_MapPath in MapControl_SetParameter and is passed as the second
        /// argument of MapControl_InitMapFile.
        /// </summary>
        protected string g_MapEyePath = string.Empty;
        /// <summary>
        /// 标注图层
        /// </summary>
        protected MapXLib.Layer g_layerInterestPoint;

        /// <summary>
        /// 标注数据集
        /// </summary>
        protected MapXLib.Dataset g_datasetInterestPoint;

        /// <summary>
        /// 基站图层
        /// </summary>
        protected MapXLib.Layer g_layerMarker;

        /// <summary>
        /// 基站数据集
        /// </summary>
        protected MapXLib.Dataset g_datasetMarker;

        /// <summary>
        /// Key:PointID,Value:FeatureID
        /// </summary>
        protected Dictionary<string, int> g_marker = new Dictionary<string, int>();

        /// <summary>
        /// Wraps the feature insert plus dictionary add, and the dictionary remove, for g_marker
        /// and g_InterestPointList. The ContainsKey checks that come before these steps run outside
        /// it.
        /// </summary>
        protected object _lock = new object();

        /// <summary>
        /// Key:腿id，Value:最近N个点
        /// </summary>
        protected Dictionary<string, Queue> g_followPoints = new Dictionary<string, Queue>();

        /// <summary>
        /// Key:腿ID,Value:跟踪要素
        /// </summary>
        protected Dictionary<string, Feature> g_followLine = new Dictionary<string, Feature>();

        /// <summary>
        /// 跟踪线图层
        /// </summary>
        protected MapXLib.Layer g_layerFollowLine;

        /// <summary>
        /// 移动跟踪图层
        /// </summary>
        protected MapXLib.Layer g_layerTrackLine;

        /// <summary>
        /// 记录跟踪的点，跟踪的时候，清空
        /// </summary>
        protected Queue g_trackingPoints = new Queue();

        /// <summary>
        /// Current polyline on g_layerTrackLine. While it is null, the next
        /// MapControl_MapDrawTrackLine call starts a new line.
        /// </summary>
        protected MapXLib.Feature g_featureLine;
        /// <summary>
        /// Moving bitmap marker on g_layerTrackLine. Once it is set, later positions only move it.
        /// </summary>
        protected MapXLib.Feature g_featureMarker;

        /// <summary>
        /// 区域图层
        /// </summary>
        protected MapXLib.Layer g_layerRegion;
        /// <summary>
        /// Key: regionID passed to MapControl_AddRegion, Value: the FeatureID of that region in
        /// g_layerRegion.
        /// </summary>
        protected Dictionary<string, int> g_region = new Dictionary<string, int>();

        /// <summary>
        /// 临时标注列表
        /// </summary>
        protected Dictionary<string, int> g_InterestPointList = new Dictionary<string, int>();

        //当前区域要素
        protected Feature g_RegionFeature;

        //特殊图层
        protected MapXLib.Layer g_layerTool;
        /// <summary>
        /// Colour used for shapes drawn with the CHOOSE_POLYGON tool. MapControl_SetRegionColor
        /// replaces it.
        /// </summary>
        protected Color _colorRegion = Color.Red;
        /// <summary>
        /// Last mouse screen position as "xFy". It is set on every mouse move and sent again as
        /// MESSAGE_TOOL_DRAG after each measurement result.
        /// </summary>
        protected string _movePoint = string.Empty;
        #region IMapPlugin 成员
        /// <summary>
        /// Raised with a MapCallBackType value cast to int and a text payload whose format depends
        /// on the message type.
        /// </summary>
        public event MapCallBackEventHandler mapCallBackInfo;
        /// <summary>
        /// Raised once per map load, from timer_Tick, about one second after MapControl_InitMapFile
        /// succeeds.
        /// </summary>
        public event AddMapCompletedEventHandler AddMapCompletedEvent;

        /// <summary>
        /// 是否支持二维地图导航栏
        /// </summary>
        public bool AppConfig
        {
            // Always true.
            get { return true; }
        }
        /// <summary>
        /// 是否全屏
        /// </summary>
        public bool FullSize { get; set; }

        /// <summary>
        /// 地图插件名称
        /// </summary>
        public string MapPluginName
        {
            get { return "MapX"; }
        }
        /// <summary>
        /// The getter truncates the control's double zoom, so 12.7 reads as 12. The setter widens
        /// the int back to double.
        /// </summary>
        public int Zoom
        {
            get { return (int)this.axMapX.Zoom; }
            set { this.axMapX.Zoom = (double)value; }
        }
        /// <summary>
        /// Always reports true, and the setter ignores assignments.
        /// </summary>
        public bool EagleView
        {
            get
            {
                return true;
            }
            set
            {

            }
        }
        #endregion

        #region UserControl 成员
        /// <summary>
        /// InitializeComponent must run first, because the custom tools and event subscriptions
        /// need axMapX to exist. axMapX_PolyToolUsed handles MEASURE_DISTANCE, MEASURE_AREA and
        /// CHOOSE_POLYGON, and axMapX_ToolUsed handles CHOOSE_CROSS. CHOOSE_CIRCULAR and
        /// CHOOSE_RECTANGLE are registered but have no branch in either handler.
        /// </summary>
        public MapXPlugin()
        {
            InitializeComponent();
            axMapX.CreateCustomTool((short)UrlToolNumber.MEASURE_DISTANCE, ToolTypeConstants.miToolTypePoly, CursorConstants.miCrossCursor, CursorConstants.miCrossCursor, CursorConstants.miCrossCursor, false);
            axMapX.CreateCustomTool((short)UrlToolNumber.MEASURE_AREA, ToolTypeConstants.miToolTypePolygon, CursorConstants.miCrossCursor, CursorConstants.miCrossCursor, CursorConstants.miCrossCursor, false);
            axMapX.CreateCustomTool((short)UrlToolNumber.CHOOSE_CIRCULAR, ToolTypeConstants.miToolTypeCircle, CursorConstants.miRadiusSelectCursor, CursorConstants.miRadiusSelectCursor, CursorConstants.miRadiusSelectCursor, false);
            axMapX.CreateCustomTool((short)UrlToolNumber.CHOOSE_RECTANGLE, ToolTypeConstants.miToolTypeMarquee, CursorConstants.miRectSelectCursor, CursorConstants.miRectSelectCursor, CursorConstants.miRectSelectCursor, false);
            axMapX.CreateCustomTool((short)UrlToolNumber.CHOOSE_POLYGON, ToolTypeConstants.miToolTypePolygon, CursorConstants.miPolygonSelectCursor, CursorConstants.miPolygonSelectCursor, CursorConstants.miPolygonSelectCursor, false);
            axMapX.CreateCustomTool((short)UrlToolNumber.CHOOSE_CROSS, ToolTypeConstants.miToolTypePoint, CursorConstants.miCenterCursor, CursorConstants.miCenterCursor, CursorConstants.miCenterCursor, false);
            axMapX.PolyToolUsed += axMapX_PolyToolUsed;
            axMapX.ToolUsed += axMapX_ToolUsed;
            axMapX.MouseMoveEvent += axMapX_MouseMoveEvent;
            this.axMapX.MousewheelSupport = MousewheelSupportConstants.miFullMousewheelSupport;
            this.axMapX.RedrawInterval = 1000;

        }
        /// <summary>
        /// Handles the polyline and polygon custom tools. When the flag is 3, it clears g_layerTool
        /// and redraws the shape drawn so far as a preview line or region. When the flag is 1, it
        /// computes the result: total distance, area, or the chosen polygon, which is stored in
        /// g_RegionFeature and sent as a closed point string. Other flag values do nothing, and
        /// exceptions are caught and ignored.
        /// </summary>
        void axMapX_PolyToolUsed(object sender, CMapXEvents_PolyToolUsedEvent e)
        {
            try
            {
                // Cleared on every event so that an earlier selection is not reported later. Only
                // the CHOOSE_POLYGON branch with flag 1 sets it again.
                g_RegionFeature = null;
                Feature pFeature;
                Points points = (Points)e.points;
                FeatureFactory pFeatureFactory = this.axMapX.FeatureFactory;

                if (e.flags == 3)
                {
                    pFeature = new FeatureClass();
                    // Clearing first leaves only the current preview in the tool layer.
                    // MapControl_MapDeleteAllFeatures also nulls g_RegionFeature here.
                    this.MapControl_MapDeleteAllFeatures(ref g_layerTool);
                    short toolNum = e.toolNum;
                    switch (toolNum)
                    {
                        case (short)UrlToolNumber.MEASURE_DISTANCE:
                            pFeature = pFeatureFactory.CreateLine(points);
                            // Worked example of RGBToUint: (249, 133, 132) gives 249 + 133·256 +
                            // 132·65536 = 8685049.
                            pFeature.Style.LineColor = RGBToUint(Color.FromArgb(249, 133, 132));
                            pFeature.Style.LineWidth = 5;
                            pFeature.Style.LineStyle = PenStyleConstants.miPenSolid;
                            // AddFeature returns the feature as stored in the layer, and that
                            // returned object is the one updated.
                            pFeature = g_layerTool.AddFeature(pFeature);
                            pFeature.Update(pFeature);
                            break;
                        case (short)UrlToolNumber.MEASURE_AREA:
                            // A region needs at least three vertices. With two or fewer points
                            // nothing is drawn until a later event brings more.
                            if (points.Count > 2)
                            {
                                pFeature = pFeatureFactory.CreateRegion(points);
                                Style style = new StyleClass();
                                style.RegionPattern = FillPatternConstants.miPatternSolid;
                                style.RegionBorderColor = RGBToUint(ColorTranslator.FromHtml("#f33f00"));
                                style.RegionBorderWidth = 2;
                                style.RegionColor = RGBToUint(Color.FromArgb(246, 194, 192));
                                style.RegionTransparent = true;
                                pFeature.Style = style;
                                pFeature = g_layerTool.AddFeature(pFeature, new RowValuesClass());
                                pFeature.Update(pFeature, new RowValuesClass());
                            }
                            break;
                        case (short)UrlToolNumber.CHOOSE_POLYGON:
                            // Same three-vertex rule as for area. The fill is cross-hatched and
                            // transparent, and both border and fill take _colorRegion.
                            if (points.Count > 2)
                            {
                                pFeature = pFeatureFactory.CreateRegion(points);
                                Style style = new StyleClass();
                                style.RegionPattern = FillPatternConstants.miPatternCross;
                                style.RegionBorderColor = RGBToUint(_colorRegion);
                                style.RegionBorderWidth = 2;
                                style.RegionColor = RGBToUint(_colorRegion);
                                style.RegionTransparent = true;
                                pFeature.Style = style;
                                pFeature.KeyValue = "DrawRegion";
                                pFeature = g_layerTool.AddFeature(pFeature, new RowValuesClass());
                                pFeature.Update(pFeature, new RowValuesClass());
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (e.flags == 1)
                {
                    switch (e.toolNum)
                    {
                        case (short)UrlToolNumber.MEASURE_DISTANCE:
                            // Adds MapX Distance over consecutive vertex pairs and formats the
                            // total with at most two decimals, so 1234.5678 becomes "1234.57". The
                            // value is sent as MESSAGE_UPDATE_DISTANCE, then the last screen
                            // position as MESSAGE_TOOL_DRAG.
                            double dSumDistance = 0.0;
                            for (int i = 1; i < points.Count; ++i)
                            {
                                Point pTempPoint = points[i];
                                Point pPoint = points[i + 1];
                                dSumDistance += this.axMapX.Distance(pTempPoint.X, pTempPoint.Y, pPoint.X, pPoint.Y);
                            }
                            string strDistance = string.Format("{0}", dSumDistance.ToString("0.##"));
                            if (mapCallBackInfo != null)
                            {
                                mapCallBackInfo((int)MapCallBackType.MESSAGE_UPDATE_DISTANCE, strDistance);
                                mapCallBackInfo((int)MapCallBackType.MESSAGE_TOOL_DRAG, _movePoint);
                            }
                            break;
                        case (short)UrlToolNumber.MEASURE_AREA:
                            if (points.Count > 2)
                            {
                                // Builds a region only to read its Area. This region is never
                                // added to a layer.
                                pFeature = pFeatureFactory.CreateRegion(points);
                                double value = pFeature.Area;
                                string strValue = string.Format("{0}", value.ToString("0.##"));
                                if (mapCallBackInfo != null)
                                {
                                    mapCallBackInfo((int)MapCallBackType.MESSAGE_UPDATE_AREA, strValue);
                                    mapCallBackInfo((int)MapCallBackType.MESSAGE_TOOL_DRAG, _movePoint);
                                }
                            }
                            break;
                        case (short)UrlToolNumber.CHOOSE_POLYGON:
                            {
                                if (points.Count > 2)
                                {
                                    // The finished polygon stays in g_RegionFeature, and
                                    // MapControl_GetCurrentRegionCoor turns it into text such as
                                    // "1p2F3p4F5p6F1p2".
                                    pFeature = pFeatureFactory.CreateRegion(points);
                                    g_RegionFeature = pFeature;
                                    string strRegion = MapControl_GetCurrentRegionCoor();
                                    mapCallBackInfo((int)MapCallBackType.MESSAGE_CHECKED_REGION, strRegion);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Converts the cursor's screen position to map coordinates and reports it as "X:… Y:…"
        /// with up to six decimals. It then searches g_layerMarker at that point and reports the
        /// DeviceCode of the first hit, or an empty string, as MESSAGE_TOOL_MOVING, followed by the
        /// screen position as MESSAGE_TOOL_DRAG. Before a map is loaded g_layerMarker is null, so
        /// the search throws after the coordinate message and the catch ignores it.
        /// </summary>
        private void axMapX_MouseMoveEvent(object sender, CMapXEvents_MouseMoveEvent e)
        {
            try
            {
                //e.x,e.y为鼠标当前位置屏幕点,当地图显示发生变化后,需要重计算
                double X = 0.0, Y = 0.0;
                this.axMapX.ConvertCoord(ref e.x, ref e.y, ref X, ref Y, ConversionConstants.miScreenToMap);
                string strMousedownCoorPoint = string.Format("X:{0}  Y:{1}", X.ToString("0.######"), Y.ToString("0.######"));
                // Screen position as "xFy"; for example, 120 and 45 become "120F45".
                _movePoint = string.Format("{0}F{1}", e.x, e.y);

                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo((int)MapCallBackType.MESSAGE_COORDINATE, strMousedownCoorPoint);
                }
                //通过查询得到当前经纬度存在的marker图层对象数及名称  
                Point pt = new PointClass();
                pt.Set(X, Y);
                // Hits are limited to g_layerMarker, so interest points and track features never
                // appear here.
                Features pFeatures = g_layerMarker.SearchAtPoint(pt, SearchResultTypeConstants.miSearchResultRegion);
                string strShowMouseMarker = string.Empty;
                if (pFeatures != null)
                {
                    if (pFeatures.Count > 0)
                    {
                        // MapX collections are indexed from 1, so this is the first feature found.
                        Feature pPtFeature = pFeatures[1];
                        // The DeviceCode column exists because MapControl_MapCreateDataset binds
                        // it when the layer's dataset is created.
                        strShowMouseMarker = g_datasetMarker.get_Value(pPtFeature.FeatureID, "DeviceCode").ToString();
                    }
                }
                if (mapCallBackInfo != null)
                {
                    this.mapCallBackInfo((int)MapCallBackType.MESSAGE_TOOL_MOVING, strShowMouseMarker);
                    this.mapCallBackInfo((int)MapCallBackType.MESSAGE_TOOL_DRAG, _movePoint);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends the CHOOSE_CROSS tool's x1 and y1 as "x1Fy1" in MESSAGE_CUSTOM_POINT and ignores
        /// other tool numbers. With no subscriber, Invoke throws and the catch ignores it, so
        /// nothing is sent.
        /// </summary>
        void axMapX_ToolUsed(object sender, CMapXEvents_ToolUsedEvent e)
        {
            try
            {
                if (e.toolNum == (short)UrlToolNumber.CHOOSE_CROSS)
                {
                    this.mapCallBackInfo.Invoke((int)MapCallBackType.MESSAGE_CUSTOM_POINT, string.Format("{0}F{1}", e.x1, e.y1));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only on the right button (button 2), and only when the click lands on a marker. In
        /// that case MESSAGE_MARKER carries the DeviceCode, then MESSAGE_RIGHT_CLICK carries the
        /// screen click point "xFy". Right-clicks on empty map send nothing.
        /// </summary>
        private void axMapX_MouseDownEvent(object sender, AxMapXLib.CMapXEvents_MouseDownEvent e)
        {
            try
            {
                if (e.button == 2)
                {
                    //e.x,e.y为鼠标单击位置屏幕点
                    string strShowMap_DownPoints = string.Format("{0}F{1}", e.x, e.y);

                    //e.x,e.y为鼠标当前位置屏幕点,当地图显示发生变化后,需要重计算
                    Point pt = new PointClass();
                    double X = 0.0, Y = 0.0;
                    this.axMapX.ConvertCoord(ref e.x, ref e.y, ref X, ref Y, ConversionConstants.miScreenToMap);
                    pt.Set(X, Y);

                    // Same marker lookup as in axMapX_MouseMoveEvent, using the click position
                    // converted to map coordinates.
                    Features pFeatures = this.g_layerMarker.SearchAtPoint(pt, SearchResultTypeConstants.miSearchResultRegion);

                    if (pFeatures != null)
                    {
                        if (pFeatures.Count > 0)
                        {
                            Feature pPtFeature = pFeatures[1];

                            string strClickMarker = this.g_datasetMarker.get_Value(pPtFeature.FeatureID, "DeviceCode").ToString();
                            if (mapCallBackInfo != null)
                            {
                                //基站信息
                                this.mapCallBackInfo((int)MapCallBackType.MESSAGE_MARKER, strClickMarker);
                            }

                            if (mapCallBackInfo != null)
                            {
                                this.mapCallBackInfo((int)MapCallBackType.MESSAGE_RIGHT_CLICK, strShowMap_DownPoints);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the working layers after a geoset load: first the tool layer for measure and
        /// selection shapes, then temporary layers for markers, interest points, follow tails,
        /// track lines and regions. Only the marker and interest-point layers get a dataset,
        /// because only they read DeviceCode and DeviceName back. If a step throws, every field
        /// after it stays null.
        /// </summary>
        private void MapControl_InitMap()
        {
            try
            {
                // Created directly rather than through MapControl_CreateTempLayer, so this layer
                // has no fields and no label settings.
                g_layerTool = this.axMapX.Layers.CreateLayer("ToolLayer", null, 1, 32, this.axMapX.DisplayCoordSys);

                //临时基站
                g_layerMarker = this.MapControl_CreateTempLayer("DeviceImageLayer");
                g_datasetMarker = this.MapControl_MapCreateDataset(g_layerMarker);

                
                //涂鸦
                g_layerInterestPoint = this.MapControl_CreateTempLayer("InterestLayer");
                g_datasetInterestPoint = this.MapControl_MapCreateDataset(g_layerInterestPoint);

                g_layerFollowLine = this.MapControl_CreateTempLayer("FollowLineLayer");


                g_layerTrackLine = this.MapControl_CreateTempLayer("TrackRoadLine");

                g_layerRegion = this.MapControl_CreateTempLayer("RegionLayer");
            }
            catch
            {

            }

        }

        /// <summary>
        /// 新建图层
        /// </summary>
        /// <param name="strLayerName"></param>
        private MapXLib.Layer MapControl_CreateTempLayer(string strLayerName)
        {
            // Returns null for an empty name or on any failure. It first removes layers with the
            // same name, then adds a temp layer named "<name>.Tab" with three string fields of
            // width 50, DeviceName being the indexed one. Labels are automatic, placed top-centre
            // with offset 16, drawn after the features, in bold 10-point black Arial with a halo
            // on a light blue background.
            try
            {
                if (strLayerName.Length == 0)
                    return null;

                int i;
                // Layers are indexed from 1 to Count.
                for (i = 1; i <= this.axMapX.Layers.Count; ++i)
                {
                    if (this.axMapX.Layers[i]._Name == strLayerName)
                        this.axMapX.Layers.Remove(i);
                }

                MapXLib.Layer pLayer = null;
                Fields pFields = new FieldsClass();
                pFields.AddStringField("DeviceName", 50, true);
                pFields.AddStringField("DeviceCode", 50);
                pFields.AddStringField("DeviceState", 50);


                MapXLib.LayerInfo pLayerInfo = new LayerInfoClass();
                pLayerInfo.Type = LayerInfoTypeConstants.miLayerInfoTypeTemp;
                pLayerInfo.AddParameter("FileSpec", string.Format("{0}.Tab", strLayerName));
                pLayerInfo.AddParameter("Name", strLayerName);
                pLayerInfo.AddParameter("Fields", pFields);
                pLayerInfo.AddParameter("OverwriteFile", 1);
                pLayer = this.axMapX.Layers.Add(pLayerInfo, 0);
                pLayer.AutoLabel = true;

                //设置标注
                pLayer.LabelProperties.Position = PositionConstants.miPositionTC;
                pLayer.LabelProperties.Overlap = true;
                pLayer.LabelProperties.Offset = 16;
                pLayer.LabelProperties.Style.TextFontColor = this.RGBToUint(Color.Black);
                pLayer.LabelProperties.Style.TextFontBackColor = this.RGBToUint(ColorTranslator.FromHtml("#acb3ea"));
                pLayer.LabelProperties.Style.TextFontHalo = true;
                pLayer.LabelProperties.Style.TextFont.Bold = true;
                pLayer.LabelProperties.Style.TextFont.Name = "Arial";
                pLayer.LabelProperties.Style.TextFont.Size = 10;
                pLayer.DrawLabelsAfter = true;

                return pLayer;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a style with no fill, border width fixed at 2, and border and line both in the
        /// given colour. The line width comes from the argument. Returns null if building the style
        /// throws.
        /// </summary>
        private Style MapControl_SetFeatureStyle(Color cLineColor, short sLineWidth)
        {
            try
            {
                Style style = new StyleClass();
                style.RegionPattern = FillPatternConstants.miPatternNoFill;
                style.RegionBorderColor = RGBToUint(cLineColor);
                style.RegionBorderWidth = 2;
                style.RegionTransparent = true;
                style.LineColor = RGBToUint(cLineColor);
                style.LineWidth = sLineWidth;
                style.LineStyle = PenStyleConstants.miPenSolid;
                return style;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Searches axMapX.DataSets, indexed from 1, for a dataset whose name compares equal to the
        /// layer's name. Returns null if none matches or on error. MapControl_MapCreateDataset
        /// relies on this naming.
        /// </summary>
        private MapXLib.Dataset MapControl_MapGetDataset(MapXLib.Layer lyr)
        {
            try
            {
                int nCount = this.axMapX.DataSets.Count;
                string pTemp;
                for (int i = 1; i <= nCount; ++i)
                {
                    pTemp = this.axMapX.DataSets[i].Name;
                    if (pTemp.CompareTo(lyr.Name) == 0)
                        return this.axMapX.DataSets[i];
                }

                return null;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Deletes every feature of the layer by always removing item 1 until AllFeatures is empty,
        /// because each delete shrinks the collection. It also clears g_RegionFeature, so clearing
        /// the tool layer drops any selected polygon. The ref parameter is only read.
        /// </summary>
        private void MapControl_MapDeleteAllFeatures(ref MapXLib.Layer pLayer)
        {
            try
            {
                g_RegionFeature = null;
                while ((pLayer.AllFeatures.Count) > 0)
                {
                    pLayer.DeleteFeature(pLayer.AllFeatures[1].FeatureKey);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reuses the dataset already bound to this layer; otherwise it adds one named after the
        /// layer with DeviceState, DeviceCode and DeviceName as individual string fields. A null
        /// result makes the add methods return false.
        /// </summary>
        private MapXLib.Dataset MapControl_MapCreateDataset(MapXLib.Layer lyr)
        {
            try
            {
                MapXLib.Dataset pDataset = MapControl_MapGetDataset(lyr);
                if (pDataset == null)
                {
                    Fields pFields = new FieldsClass();
                    pFields.Add("DeviceState", "DeviceState", AggregationFunctionConstants.miAggregationIndividual, FieldTypeConstants.miTypeString);
                    pFields.Add("DeviceCode", "DeviceCode", AggregationFunctionConstants.miAggregationIndividual, FieldTypeConstants.miTypeString);
                    pFields.Add("DeviceName", "DeviceName", AggregationFunctionConstants.miAggregationIndividual, FieldTypeConstants.miTypeString);
                    pDataset = this.axMapX.DataSets.Add(DatasetTypeConstants.miDataSetLayer, lyr, lyr.Name, "DeviceName", 0, 0, pFields, false);
                }

                return pDataset;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 计算两点间的方向  点为经纬度
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private int MapPointsBearing(Point from, Point to)
        {
            // Initial great-circle bearing from 'from' to 'to' in whole degrees, clockwise from
            // north, with X as longitude and Y as latitude in degrees. Trace: from (0,0) to (1,0)
            // gives −atan2(−sin1°, 0) = π/2, which is 90, east. From (0,0) to (0,1) gives 0,
            // north. The cast truncates, so 89.9 becomes 89.
            double brng;
            double radtodeg = 180 / Math.PI;
            double to_lat = to.Y / radtodeg;
            double to_lon = to.X / radtodeg;
            double from_lat = from.Y / radtodeg;
            double from_lon = from.X / radtodeg;
            const double PI = 3.1415926535897932384626433832795;

            brng = -Math.Atan2((Math.Sin(from_lon - to_lon) * Math.Cos(to_lat)), (Math.Cos(from_lat) * Math.Sin(to_lat) - Math.Sin(from_lat) * Math.Cos(to_lat) * Math.Cos(from_lon - to_lon)));
            // Moves atan2's range (−π, π] onto [0, 2π), so a bearing of −90° becomes 270°.
            if (brng < 0) brng += 2 * PI;
            brng = brng * radtodeg;//convert to degrees

            return (int)brng;
        }
        /// <summary>
        /// Packs a Color in the Windows COLORREF order used by MapX styles: red in the low byte,
        /// green shifted 8 bits, blue shifted 16, alpha dropped. Pure red gives 255 and pure blue
        /// gives 16711680.
        /// </summary>
        private uint RGBToUint(Color color)
        {
            uint R = (uint)color.R;
            uint G = (uint)color.G;
            uint B = (uint)color.B;
            G <<= 8;
            B <<= 16;
            return (R | G | B);
        }
        #endregion

        #region 地图功能函数
        /// <summary>
        /// 初始化地图系统
        /// </summary>
        /// <param name="strGstFile">地图文件路径</param>
        /// <returns></returns>
        private int MapControl_InitMapFile(string strGstFile, string strGstEagleFile)
        {
            // Returns ERR_MAPFILE_CANT_OPEN for an empty or missing file, ERR_UN_KNOWN if anything
            // throws (a null path included), and ERR_OK otherwise. It removes all layers, points
            // GeoSet at the new file, sets meter map units and rebuilds the working layers, then
            // starts the completion timer.
            try
            {
                if (strGstFile.Length == 0 || !File.Exists(strGstFile))
                    return (int)MapError.ERR_MAPFILE_CANT_OPEN;

                this.axMapX.Layers.RemoveAll();
                this.axMapX.GeoSet = "";  //清空地图文件链接
                this.axMapX.GeoSet = strGstFile;
                this.axMapX.TitleText = "";
                this.axMapX.MapUnit = MapUnitConstants.miUnitMeter;
                this.axMapX.DefaultConversionResolution = 1000;
                // Must come after the GeoSet assignment, because RemoveAll and the geoset load
                // discard earlier working layers.
                this.MapControl_InitMap();

                //gst加载完之后开始加基站，包括临时基站层
                if (timer == null)
                {
                    // A timer is created only when none is pending, so two loads within the same
                    // second raise AddMapCompletedEvent once.
                    timer = new System.Windows.Forms.Timer();
                    timer.Tick += new EventHandler(timer_Tick);
                    timer.Interval = 1000;
                    timer.Start();
                }

                return (int)MapError.ERR_OK;
            }
            catch
            {
                return (int)MapError.ERR_UN_KNOWN;
            }
        }
        /// <summary>
        /// Raises AddMapCompletedEvent on the first tick, then stops and disposes the timer, so the
        /// notification fires once per load.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (AddMapCompletedEvent != null)
                AddMapCompletedEvent();


            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// 增加基站
        /// </summary>
        public bool MapControl_MapAddPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            // Adds a device marker at (longitude, latitude) as a 32-pixel transparent bitmap
            // symbol named pointImage plus ".bmp" ("car" becomes "car.bmp"), and records pointCode
            // → FeatureID in g_marker. Returns false if the code already exists, if no map is
            // loaded (layer or dataset null), or on any error.
            try
            {
                pointImage += ".bmp";
                if (!g_marker.ContainsKey(pointCode))
                {
                    if (g_layerMarker != null && g_datasetMarker != null)
                    {
                        lock (_lock)
                        {
                            RowValues pRowValues = null;
                            // The RowValues object from get_RowValues(0) is filled with DeviceCode
                            // and DeviceName and passed to AddFeature, so the new row carries both
                            // values.
                            pRowValues = g_datasetMarker.get_RowValues(0);
                            pRowValues["DeviceCode"].Value = pointCode;
                            pRowValues["DeviceName"].Value = pointName;
                            Point pPoint = new PointClass();
                            pPoint.Set(longitude, latitude);
                            // The symbol starts from the layer style and is then switched to a
                            // bitmap.
                            Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerMarker.Style);
                            pTempFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeBitmap;
                            pTempFeature.Style.SymbolBitmapSize = 32;
                            pTempFeature.Style.SymbolBitmapName = pointImage;
                            pTempFeature.Style.SymbolBitmapTransparent = true;
                            pTempFeature = g_layerMarker.AddFeature(pTempFeature, pRowValues);
                            // This FeatureID is what update, delete and GetFeatureByID use later.
                            g_marker.Add(pointCode, pTempFeature._FeatureID);
                        }
                        return true;
                    }
                    else
                        return false;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Same steps as MapControl_MapAddPoint, but on g_layerInterestPoint with 24-pixel bitmaps
        /// and the code recorded in g_InterestPointList. The two lists are separate, so one code
        /// may exist in both.
        /// </summary>
        public bool MapControl_MapAddInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            try
            {
                pointImage += ".bmp";
                if (!g_InterestPointList.ContainsKey(pointCode))
                {
                    if (g_layerInterestPoint != null && g_datasetInterestPoint != null)
                    {
                        lock (_lock)
                        {
                            RowValues pRowValues = null;
                            pRowValues = g_datasetInterestPoint.get_RowValues(0);
                            pRowValues["DeviceCode"].Value = pointCode;
                            pRowValues["DeviceName"].Value = pointName;
                            Point pPoint = new PointClass();
                            pPoint.Set(longitude, latitude);
                            Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerInterestPoint.Style);
                            pTempFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeBitmap;
                            pTempFeature.Style.SymbolBitmapSize = 24;
                            pTempFeature.Style.SymbolBitmapName = pointImage;
                            pTempFeature.Style.SymbolBitmapTransparent = true;
                            pTempFeature = g_layerInterestPoint.AddFeature(pTempFeature, pRowValues);
                            g_InterestPointList.Add(pointCode, pTempFeature._FeatureID);
                        }
                        return true;
                    }
                    else
                        return false;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Finds the feature through g_marker and returns false for an unknown code. An empty
        /// pointImage keeps the current bitmap, and a zero longitude or latitude leaves the
        /// position unchanged, so (0, 30) does not move the marker. With bChangeName, the dataset
        /// row whose DeviceCode matches gets the new name and is saved with the feature. If no row
        /// matches, or bChangeName is false, the feature is saved without row values.
        /// </summary>
        public bool MapControl_MapUpdatePoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                if (g_marker.ContainsKey(pointCode))
                {
                    int FeatureID = g_marker[pointCode];
                    Feature pTempFeature = g_layerMarker.GetFeatureByID(FeatureID);
                    if (pointImage != "")
                    {
                        pointImage += ".bmp";
                        pTempFeature.Style.SymbolBitmapName = pointImage;
                    }
                    if (latitude != 0 && longitude != 0)
                    {
                        // Changes the feature's point in memory; the Update call below writes the
                        // change to the layer.
                        pTempFeature.Point.Set(longitude, latitude);
                    }
                    if (bChangeName)
                    {
                        // Scans rows in order, and the first row whose DeviceCode matches ends the
                        // method.
                        for (int i = 0; i < g_datasetMarker.RowCount; ++i)
                        {
                            if (g_datasetMarker.get_Value(i, "DeviceCode").ToString() == pointCode)
                            {
                                RowValues pRowValues = g_datasetMarker.get_RowValues(i);
                                pRowValues["DeviceName"].Value = pointName;
                                pTempFeature.Update(pTempFeature, pRowValues);
                                return true;
                            }
                        }
                    }
                    pTempFeature.Update(pTempFeature, Type.Missing);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Mirror of MapControl_MapUpdatePoint for g_layerInterestPoint, g_datasetInterestPoint and
        /// g_InterestPointList, with the same empty-image and zero-coordinate rules.
        /// </summary>
        public bool MapControl_MapUpdateInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                if (g_InterestPointList.ContainsKey(pointCode))
                {
                    int FeatureID = g_InterestPointList[pointCode];
                    Feature pTempFeature = g_layerInterestPoint.GetFeatureByID(FeatureID);
                    if (pointImage != "")
                    {
                        pointImage += ".bmp";
                        pTempFeature.Style.SymbolBitmapName = pointImage;
                    }
                    if (latitude != 0 && longitude != 0)
                    {
                        pTempFeature.Point.Set(longitude, latitude);
                    }
                    if (bChangeName)
                    {
                        for (int i = 0; i < g_datasetInterestPoint.RowCount; ++i)
                        {
                            if (g_datasetInterestPoint.get_Value(i, "DeviceCode").ToString() == pointCode)
                            {
                                RowValues pRowValues = g_datasetInterestPoint.get_RowValues(i);
                                pRowValues["DeviceName"].Value = pointName;
                                pTempFeature.Update(pTempFeature, pRowValues);
                                return true;
                            }
                        }
                    }
                    pTempFeature.Update(pTempFeature, Type.Missing);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Deletes the marker feature first, then removes its code under _lock. If the delete
        /// throws, the entry stays and the method returns false.
        /// </summary>
        public bool MapControl_MapDeletePoint(string pointCode)
        {
            try
            {
                if (g_marker.ContainsKey(pointCode))
                {
                    g_layerMarker.DeleteFeature(g_marker[pointCode]);
                    lock (_lock)
                    {
                        g_marker.Remove(pointCode);
                    }
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Same order as MapControl_MapDeletePoint, applied to interest points.
        /// </summary>
        public bool MapControl_MapDeleteInterestPoint(string pointCode)
        {
            try
            {
                if (g_InterestPointList.ContainsKey(pointCode))
                {
                    g_layerInterestPoint.DeleteFeature(g_InterestPointList[pointCode]);
                    lock (_lock)
                    {
                        g_InterestPointList.Remove(pointCode);
                    }
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Recolours the border and fill of the first feature on g_layerTool, reading regionColor
        /// as packed ARGB. Returns false on every path, and MapControl_SetRegionColor ignores that
        /// result.
        /// </summary>
        bool MapControl_MapChangeRegionColor(int regionColor)
        {
            try
            {
                Features pFeatures = g_layerTool.AllFeatures;
                if (pFeatures != null)
                {
                    if (pFeatures.Count > 0)
                    {
                        Feature pFeature = pFeatures[1];
                        pFeature.Style.RegionBorderColor = RGBToUint(Color.FromArgb(regionColor));
                        pFeature.Style.RegionColor = RGBToUint(Color.FromArgb(regionColor));
                        pFeature.Update(pFeature, Type.Missing);
                    }

                }
                return false;
            }
            catch
            {
                return false;
            }

        }
        #region 路线跟踪（尾巴）
        /// <summary>
        /// Recolours the tail line of pointID. Color.FromArgb(int) reads the value as 0xAARRGGBB,
        /// so 0x00FF00 gives green. Returns true even for an unknown pointID or a null feature, and
        /// false only when something throws.
        /// </summary>
        public bool MapControl_MapChangeFollowLineColor(string pointID, int lineColor)
        {
            try
            {
                if (g_followLine.ContainsKey(pointID))
                {
                    Feature feature = g_followLine[pointID];
                    if (feature != null)
                    {
                        feature.Style.LineColor = RGBToUint(Color.FromArgb(lineColor));
                        feature.Update(feature, Type.Missing);
                        g_followLine[pointID] = feature;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Keeps a tail for each pointID on g_layerFollowLine: a polyline plus one direction arrow
        /// per vertex. The first call creates the line from two copies of the point plus two
        /// arrows. Each later call appends the point, adds an arrow pointing from the previous
        /// arrow's centre to the new point, and trims the oldest arrow and vertex once the queue
        /// exceeds the limit. Returns false on any error.
        /// </summary>
        public bool MapControl_MapDrawFollowLine(double longitude, double latitude, string pointID, int lineColor, short lineWidth)
        {
            try
            {
                g_layerFollowLine.BeginAccess(LayerBeginAccessConstants.miAccessRead);
                // The tail limit shrinks as markers are added: 200 divided by the g_marker count,
                // or 20 when there are no markers or the quotient is below 10. For example, 5
                // markers give 40, 20 give 10, 21 give 9 and so fall back to 20, and 0 give 20.
                int tailCount = g_marker.Count;

                int num = 20;
                if (tailCount > 0)
                    num = 200 / tailCount;
                if (num < 10)
                    num = 20;

                Point pPoint = new PointClass();
                pPoint.Set(longitude, latitude);

                //已经开始跟踪
                if (g_followLine.ContainsKey(pointID))
                {
                    Feature feature = g_followLine[pointID];

                    // Parts are indexed from 1, and this line has a single part.
                    Points points = feature.Parts[1];
                    points.Add(pPoint);
                    Queue queue = g_followPoints[pointID];
                    //get last feature
                    object arrowID = queue.ToArray()[queue.Count - 1];
                    Feature lastFeature = g_layerFollowLine.GetFeatureByID(int.Parse(arrowID.ToString()));
                    Point prePoint = new PointClass();
                    prePoint.Set(lastFeature.CenterX, lastFeature.CenterY);
                    int direct = MapPointsBearing(prePoint, pPoint);

                    Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerFollowLine.Style);
                    pTempFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeTrueTypeFont;
                    pTempFeature.Style.SymbolFont.Name = "MapX Arrows";
                    // angleImageFont picks the character code for the bearing's 30-degree sector.
                    pTempFeature.Style.SymbolCharacter = angleImageFont(direct);
                    pTempFeature.Style.SymbolVectorSize = 10;
                    pTempFeature.Style.SymbolVectorColor = RGBToUint(Color.Black);
                    pTempFeature = g_layerFollowLine.AddFeature(pTempFeature);

                    // The queue holds arrow FeatureIDs, oldest first, and stays in step with the
                    // line's vertices.
                    queue.Enqueue(pTempFeature.FeatureID);

                    int count = queue.Count;
                    // Removes one arrow and the first line vertex together, so after each call the
                    // tail holds num arrows and the line holds num vertices.
                    if (count > num)
                    {
                        object obj = queue.Dequeue();
                        if (obj != null)
                        {
                            // The dequeued value is the boxed FeatureID that was enqueued earlier.
                            g_layerFollowLine.DeleteFeature(obj);
                            points.Remove(1);
                        }

                    }

                    // Writes the changed vertex list back to the layer.
                    feature.Update(feature, Type.Missing);
                    g_followLine[pointID] = feature;
                    g_followPoints[pointID] = queue;
                }
                else
                {
                    //first time draw
                    Points points = new PointsClass();
                    // A line needs two points, so the start position is added twice. This also
                    // matches the two arrows queued below.
                    points.Add(pPoint);
                    points.Add(pPoint);
                    FeatureFactory pFeatureFactory = this.axMapX.FeatureFactory;
                    Style pStyle = new StyleClass();
                    pStyle.RegionPattern = FillPatternConstants.miPatternNoFill;
                    pStyle.LineColor = RGBToUint(Color.FromArgb(lineColor));
                    pStyle.LineWidth = lineWidth;
                    pStyle.LineStyle = PenStyleConstants.miPenSolid;
                    Feature pFeature = new FeatureClass();
                    pFeature = pFeatureFactory.CreateLine(points, pStyle);
                    pFeature = g_layerFollowLine.AddFeature(pFeature);
                    g_followLine.Add(pointID, pFeature);



                    //MapX Arrows
                    Style pMapXArrowStyle = new StyleClass();
                    pMapXArrowStyle.SymbolType = SymbolTypeConstants.miSymbolTypeTrueTypeFont;
                    pMapXArrowStyle.SymbolFont.Name = "MapX Arrows";
                    // 33 is the code angleImageFont returns for bearings under 30 degrees, so the
                    // starting arrows match a northward heading.
                    pMapXArrowStyle.SymbolCharacter = 33;
                    pMapXArrowStyle.SymbolVectorSize = 10;
                    pMapXArrowStyle.SymbolVectorColor = RGBToUint(Color.Black);
                    Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerFollowLine.Style);
                    pTempFeature.Style = pMapXArrowStyle;
                    pTempFeature = g_layerFollowLine.AddFeature(pTempFeature);

                    Feature pTempFeature2 = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerFollowLine.Style);
                    pTempFeature2.Style = pMapXArrowStyle;
                    pTempFeature2 = g_layerFollowLine.AddFeature(pTempFeature2);

                    Queue queue = new Queue();
                    queue.Enqueue(pTempFeature.FeatureID);
                    queue.Enqueue(pTempFeature2.FeatureID);
                    // Two IDs are queued to match the two starting vertices, which keeps trimming
                    // aligned.
                    g_followPoints.Add(pointID, queue);
                }


                // Closes the layer access opened at the start of the method.
                g_layerFollowLine.EndAccess();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the tail line and every arrow queued for lineID, then both dictionary entries,
        /// writing each deleted arrow ID to the console. Returns true for an unknown lineID as
        /// well.
        /// </summary>
        public bool MapControl_MapDeleteFollowLine(string lineID)
        {
            try
            {
                if (g_followLine.ContainsKey(lineID))
                {
                    Feature feature = g_followLine[lineID];
                    if (feature != null)
                    {
                        g_layerFollowLine.DeleteFeature(feature.FeatureID);
                    }
                    g_followLine.Remove(lineID);

                    Queue queue = g_followPoints[lineID];
                    if (queue != null)
                    {
                        object[] objs = queue.ToArray();
                        foreach (object o in objs)
                        {
                            // IDs were enqueued as ints, and parsing the boxed value's text
                            // recovers them.
                            int id = int.Parse(o.ToString());
                            g_layerFollowLine.DeleteFeature(id);
                            Console.WriteLine("个数：{0}    FeatureID：{1}", queue.Count, id);
                        }
                        queue.Clear();
                    }
                    g_followPoints.Remove(lineID);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes every feature on g_layerFollowLine, including any not tracked in the
        /// dictionaries, then clears both dictionaries. Before a map is loaded it does nothing but
        /// return true.
        /// </summary>
        public bool MapControl_MapDeleteAllFollowLine()
        {
            try
            {
                if (g_layerFollowLine != null)
                {
                    Features pAllFeature = g_layerFollowLine.AllFeatures;
                    if (pAllFeature != null)
                    {
                        if (pAllFeature.Count > 0)
                        {
                            foreach (Feature pFeature in pAllFeature)
                            {
                                g_layerFollowLine.DeleteFeature(pFeature);
                            }
                        }

                    }
                    this.g_followLine.Clear();
                    this.g_followPoints.Clear();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 路线跟踪（移动标记+尾迹线）
        /// <summary>
        /// Replaces the single track on g_layerTrackLine. It removes the previous line, marker and
        /// arrows, parses points as "xpy" pairs joined by 'F' (for example
        /// "116.3p39.9F116.4p39.95"), draws the line, puts a 32-pixel bitmap marker at the last
        /// vertex, and fits the view to the line. Segments that do not split into exactly two parts
        /// are skipped. An empty string or fewer than two valid points returns false after the old
        /// track is cleared.
        /// </summary>
        public bool MapControl_MapDrawTrackAllLine(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                g_layerTrackLine.BeginAccess(LayerBeginAccessConstants.miAccessRead);
                // ".bmp" is appended, so "bus" becomes "bus.bmp".
                pngName = pngName + ".bmp";
                //清除线和图标
                if (g_featureLine != null)
                {
                    g_layerTrackLine.DeleteFeature(g_featureLine.FeatureID);
                }
                if (g_featureMarker != null)
                {
                    g_layerTrackLine.DeleteFeature(g_featureMarker.FeatureID);
                }
                // Arrow IDs queued by MapControl_MapDrawTrackLine are deleted here, so arrows from
                // an earlier live track do not remain.
                foreach (object obj in g_trackingPoints.ToArray())
                {
                    g_layerTrackLine.DeleteFeature(obj);
                }
                g_trackingPoints.Clear();
                g_featureLine = null;
                g_featureMarker = null;
                //创建线
                if (points.Length != 0)
                {
                    string[] pointlist = points.Split('F');
                    Points pointpoints = new PointsClass();
                    for (int i = 0; i < pointlist.Length; i++)
                    {
                        string temp = pointlist[i];
                        string[] p = temp.Split('p');
                        if (p.Length == 2)
                        {
                            double x = this.StringToDouble(p[0]);
                            double y = this.StringToDouble(p[1]);
                            pointpoints.AddXY(x, y, i + 1);
                        }
                    }

                    if (pointpoints != null && pointpoints.Count > 1)
                    {
                        FeatureFactory ff = this.axMapX.FeatureFactory;
                        Style oldstyle = new StyleClass();
                        oldstyle.RegionPattern = FillPatternConstants.miPatternNoFill;
                        oldstyle.LineColor = RGBToUint(Color.FromArgb(lineColor));
                        oldstyle.LineWidth = lineWidth;
                        oldstyle.LineStyle = PenStyleConstants.miPenSolid;
                        //draw
                        MapXLib.Feature Feature = new FeatureClass();
                        Feature = ff.CreateLine(pointpoints, oldstyle);
                        Feature pFeature = g_layerTrackLine.AddFeature(Feature);
                        this.g_featureLine = pFeature;

                        Point lastPoint = new PointClass();
                        // Points are indexed from 1, so index Count is the last vertex, the newest
                        // position.
                        lastPoint = pointpoints[pointpoints.Count];
                        Feature pMarkerFeature = this.axMapX.FeatureFactory.CreateSymbol(lastPoint, g_layerMarker.Style);
                        pMarkerFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeBitmap;
                        pMarkerFeature.Style.SymbolBitmapSize = 32;
                        pMarkerFeature.Style.SymbolBitmapName = pngName;
                        pMarkerFeature.Style.SymbolBitmapTransparent = true;
                        pMarkerFeature.KeyValue = pointName;
                        pMarkerFeature = g_layerTrackLine.AddFeature(pMarkerFeature);
                        g_featureMarker = pMarkerFeature;

                        // Sets the visible area to the line's bounding rectangle.
                        this.axMapX.CtlBounds = g_featureLine.Bounds;
                        g_layerTrackLine.EndAccess();
                        return true;
                    }
                    else
                    {
                        g_layerTrackLine.EndAccess();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes every feature on g_layerTrackLine and resets the arrow queue and both
        /// current-feature fields, so the next MapControl_MapDrawTrackLine starts a new line.
        /// </summary>
        public bool MapControl_MapDeleteTrackLine()
        {
            try
            {
                g_trackingPoints.Clear();
                foreach (Feature pFeature in g_layerTrackLine.AllFeatures)
                {
                    g_layerTrackLine.DeleteFeature(pFeature.FeatureID);
                }


                g_featureLine = null;
                g_featureMarker = null;

                g_layerTrackLine.Refresh();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Live track of a single moving object. It moves the existing marker or creates a 32-pixel
        /// bitmap marker. It then either appends the point to g_featureLine with a direction arrow
        /// or, on first use, creates the line from two copies of the point with two starting
        /// arrows. lineColor and lineWidth only take effect when the line is first created.
        /// </summary>
        public bool MapControl_MapDrawTrackLine(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                g_layerTrackLine.BeginAccess(LayerBeginAccessConstants.miAccessRead);

                pngName = pngName + ".bmp";
                if (g_featureMarker != null)
                {
                    g_featureMarker.Point.Set(longitude, latitude);
                    g_featureMarker.Update(g_featureMarker, Type.Missing);
                }
                else
                {
                    Point pPoint = new PointClass();
                    pPoint.Set(longitude, latitude);

                    Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint, g_layerMarker.Style);
                    pTempFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeBitmap;
                    pTempFeature.Style.SymbolBitmapSize = 32;
                    pTempFeature.Style.SymbolBitmapName = pngName;
                    pTempFeature.Style.SymbolBitmapTransparent = true;
                    pTempFeature.KeyValue = pointName;
                    pTempFeature = g_layerTrackLine.AddFeature(pTempFeature);
                    g_featureMarker = pTempFeature;
                }


                //线段
                if (g_featureLine != null)
                {
                    Point ppPoint = new PointClass();
                    ppPoint.Set(longitude, latitude);

                    Points points = g_featureLine.Parts[1];
                    //排序
                    Point preXY = new PointClass();
                    // The previous position is the line's last vertex, read before the new point
                    // is appended, so the bearing runs from it to the new point.
                    preXY.Set(points[points.Count].X, points[points.Count].Y);
                    points.Add(ppPoint);
                    int direct = MapPointsBearing(preXY, ppPoint);
                    //draw
                    Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(ppPoint, g_layerFollowLine.Style);
                    pTempFeature.Style.SymbolType = SymbolTypeConstants.miSymbolTypeTrueTypeFont;
                    pTempFeature.Style.SymbolFont.Name = "MapX Arrows";
                    pTempFeature.Style.SymbolCharacter = angleImageFont(direct);
                    pTempFeature.Style.SymbolVectorSize = 10;
                    pTempFeature.Style.SymbolVectorColor = RGBToUint(Color.Black);
                    pTempFeature = g_layerTrackLine.AddFeature(pTempFeature);

                    //箭头
                    g_trackingPoints.Enqueue(pTempFeature.FeatureID);
                    int count = g_trackingPoints.Count;
                    // Arrows are capped at 250. The 251st queued arrow removes the oldest arrow
                    // and the line's first vertex, which leaves 250.
                    if (count > 250)
                    {
                        object obj = g_trackingPoints.Dequeue();
                        if (obj != null)
                        {
                            g_layerTrackLine.DeleteFeature(obj);
                            points.Remove(1);
                        }

                    }


                    // Writes the appended or trimmed vertex list back to the layer.
                    g_featureLine.Update(g_featureLine, Type.Missing);
                }
                else
                {
                    //第一次放置marker
                    Point pPoint = new PointClass();
                    pPoint.Set(longitude, latitude);

                    Points points = new PointsClass();
                    points.Add(pPoint);
                    points.Add(pPoint);
                    FeatureFactory pFeatureFactory = this.axMapX.FeatureFactory;
                    Style pStyle = new StyleClass();
                    pStyle.RegionPattern = FillPatternConstants.miPatternNoFill;
                    pStyle.LineColor = RGBToUint(Color.FromArgb(lineColor));
                    pStyle.LineWidth = lineWidth;
                    pStyle.LineStyle = PenStyleConstants.miPenSolid;
                    Feature pFeature = new FeatureClass();
                    pFeature = pFeatureFactory.CreateLine(points, pStyle);
                    pFeature = g_layerTrackLine.AddFeature(pFeature);
                    g_featureLine = pFeature;


                    //MapX Arrows
                    Style pMapXArrowStyle = new StyleClass();
                    pMapXArrowStyle.SymbolType = SymbolTypeConstants.miSymbolTypeTrueTypeFont;
                    pMapXArrowStyle.SymbolFont.Name = "MapX Arrows";
                    pMapXArrowStyle.SymbolCharacter = 33;
                    pMapXArrowStyle.SymbolVectorSize = 10;
                    pMapXArrowStyle.SymbolVectorColor = RGBToUint(Color.Black);
                    Feature pTempFeature = this.axMapX.FeatureFactory.CreateSymbol(pPoint);
                    pTempFeature.Style = pMapXArrowStyle;
                    pTempFeature = g_layerTrackLine.AddFeature(pTempFeature);

                    Feature pTempFeature2 = this.axMapX.FeatureFactory.CreateSymbol(pPoint);
                    pTempFeature2.Style = pMapXArrowStyle;
                    pTempFeature2 = g_layerTrackLine.AddFeature(pTempFeature2);

                    // Two IDs are queued to match the line's two starting vertices, as in
                    // MapControl_MapDrawFollowLine.
                    g_trackingPoints.Enqueue(pTempFeature.FeatureID);
                    g_trackingPoints.Enqueue(pTempFeature2.FeatureID);
                }
                g_layerTrackLine.EndAccess();
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Maps a bearing in degrees to one of twelve consecutive character codes, one for each
        /// 30-degree sector starting at north: 0–29 gives 33, 90–119 gives 36, 330–359 gives 44.
        /// Negative values fall into the first branch and values of 360 or more reach the final
        /// return, so both give 33.
        /// </summary>
        private short angleImageFont(int dir)
        {
            if (dir < 30)
                return 33;
            else if (dir >= 30 && dir < 60)
                return 34;
            else if (dir >= 60 && dir < 90)
                return 35;
            else if (dir >= 90 && dir < 120)
                return 36;
            else if (dir >= 120 && dir < 150)
                return 37;
            else if (dir >= 150 && dir < 180)
                return 38;
            else if (dir >= 180 && dir < 210)
                return 39;
            else if (dir >= 210 && dir < 240)
                return 40;
            else if (dir >= 240 && dir < 270)
                return 41;
            else if (dir >= 270 && dir < 300)
                return 42;
            else if (dir >= 300 && dir < 330)
                return 43;
            else if (dir >= 330 && dir < 360)
                return 44;

            return 33;
        }

        #region 区域绘制（协警专用）
        /// <summary>
        /// Parses points the same way as MapControl_MapDrawTrackAllLine. It builds a transparent
        /// cross-hatched region with border and fill in regionColor (packed ARGB) and records
        /// regionID → FeatureID in g_region. An empty string or fewer than two valid points adds
        /// nothing but still returns true. If regionID is already in g_region, Dictionary.Add
        /// throws and the method returns false.
        /// </summary>
        public bool MapControl_AddRegion(string points, string regionID, int regionColor, short lineWidth)
        {
            try
            {
                if (points.Length != 0)
                {
                    string[] pointlist = points.Split('F');
                    Points pPoints = new PointsClass();
                    for (int i = 0; i < pointlist.Length; i++)
                    {
                        string temp = pointlist[i];
                        string[] p = temp.Split('p');
                        if (p.Length == 2)
                        {
                            double x = this.StringToDouble(p[0]);
                            double y = this.StringToDouble(p[1]);
                            pPoints.AddXY(x, y, i + 1);
                        }
                    }
                    if (pPoints != null && pPoints.Count > 1)
                    {
                        Color cColor = Color.FromArgb(regionColor);
                        FeatureFactory pFeatureFactory = this.axMapX.FeatureFactory;
                        Feature pFeature = pFeatureFactory.CreateRegion(pPoints, g_layerRegion.Style);
                        Style pStyle = new StyleClass();
                        pStyle.RegionPattern = FillPatternConstants.miPatternCross;
                        pStyle.RegionBorderColor = RGBToUint(cColor);
                        pStyle.RegionBorderWidth = 2;
                        pStyle.RegionColor = RGBToUint(cColor);
                        pStyle.RegionTransparent = true;

                        pFeature.Style = pStyle;
                        pFeature = g_layerRegion.AddFeature(pFeature);
                        g_region.Add(regionID, pFeature.FeatureID);
                    }

                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fits the view to the region's bounds. Returns true for any known regionID, even when the
        /// feature is not found, and false for an unknown one.
        /// </summary>
        public bool MapControl_ShowRegion(string regionID)
        {
            try
            {
                if (g_region.ContainsKey(regionID))
                {
                    int FeatureID = g_region[regionID];
                    Feature pFeature = g_layerRegion.GetFeatureByID(FeatureID);
                    if (pFeature != null)
                    {
                        this.axMapX.CtlBounds = pFeature.Bounds;
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the region feature and then removes its ID, so an ID stays in g_region if the
        /// delete throws.
        /// </summary>
        public bool MapControl_DeleteRegion(string regionID)
        {
            try
            {
                if (g_region.ContainsKey(regionID))
                {
                    int FeatureID = g_region[regionID];
                    g_layerRegion.DeleteFeature(FeatureID);
                    g_region.Remove(regionID);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns g_RegionFeature's first part into "XpY" pairs joined by 'F' and repeats the first
        /// vertex at the end to close the ring: vertices (1,2), (3,4), (5,6) give
        /// "1p2F3p4F5p6F1p2". Returns an empty string when no polygon is selected or on error.
        /// Numbers use current-culture formatting.
        /// </summary>
        public string MapControl_GetCurrentRegionCoor()
        {
            try
            {
                string strPos = "";
                if (g_RegionFeature != null)
                {

                    Points pPoints = g_RegionFeature.Parts[1];
                    string strFirstPoint = string.Empty;
                    foreach (Point p in pPoints)
                    {
                        if (strPos == "")
                        {
                            strPos += string.Format("{0}p{1}", p.X, p.Y);
                            strFirstPoint = strPos;
                        }
                        else
                        {
                            strPos += string.Format("F{0}p{1}", p.X, p.Y);
                        }
                    }
                    // Appending the first point again closes the ring.
                    strPos = string.Format("{0}F{1}", strPos, strFirstPoint);
                }
                return strPos;
            }
            catch
            {
                return "";
            }

        }
        #endregion

        #region 设置（协警专用）

        /// <summary>
        /// "CenterXpCenterY" with default double formatting, for example "116.4p39.9".
        /// </summary>
        public string MapControl_GetCenterPoint()
        {
            return string.Format("{0}p{1}", this.axMapX.CenterX, this.axMapX.CenterY);
        }

        /// <summary>
        /// 设置地图区域
        /// </summary>
        /// <param name="points">以p分隔的四个坐标值</param>
        public void MapControl_SetMapCenterRegion(string points)
        {
            // Needs exactly four values and passes them to Rectangle.Set in left, top, right,
            // bottom order. Any other count, or a string without 'p', leaves the view unchanged.
            // Values that fail to parse become 0 through StringToDouble.
            try
            {
                if (!string.IsNullOrEmpty(points) && points.Contains("p"))
                {

                    string str = points.ToString();
                    char[] sep ={ 'p' };
                    string[] strs = str.Split(sep);
                    if (strs.Length == 4)
                    {
                        double left = StringToDouble(strs[0]);
                        double top = StringToDouble(strs[1]);
                        double right = StringToDouble(strs[2]);
                        double bottom = StringToDouble(strs[3]);

                        MapXLib.Rectangle rectangle = new RectangleClass();
                        rectangle.Set(left, top, right, bottom);
                        this.axMapX.CtlBounds = rectangle;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends the current view rectangle as "XMaxpYMaxpXMinpYMin" in MESSAGE_CHANGE_REGION.
        /// Nothing is returned.
        /// </summary>
        public void MapControl_GetMapCenterRegion()
        {
            MapXLib.Rectangle rectangle = this.axMapX.CtlBounds;
            string areaPlace = string.Format("{0}p{1}p{2}p{3}", rectangle.XMax, rectangle.YMax, rectangle.XMin, rectangle.YMin);

            if (mapCallBackInfo != null)
            {
                mapCallBackInfo((int)MapCallBackType.MESSAGE_CHANGE_REGION, areaPlace);
            }
        }

        /// <summary>
        /// Calling ZoomTo with the current zoom moves the centre without changing the scale.
        /// </summary>
        public bool MapControl_SetCenterPoint(double longitude, double latitude)
        {
            try
            {
                this.axMapX.ZoomTo(this.axMapX.Zoom, longitude, latitude);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool MapControl_SetMapZoom(int zoom)
        {
            try
            {
                this.axMapX.Zoom = (double)zoom;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the colour for later CHOOSE_POLYGON shapes and recolours the first feature on
        /// g_layerTool right away. Always returns true.
        /// </summary>
        public bool MapControl_SetRegionColor(int color)
        {
            _colorRegion = Color.FromArgb(color);
            this.MapControl_MapChangeRegionColor(color);
            return true;
        }

        #endregion
        #region 使用工具

        /// <summary>
        /// 地图操作工具
        /// </summary>
        /// <param name="operateTool">操作工具类型</param>
        public void MapControl_MapOperateEvent(UrlOperateTool operateTool)
        {
            // Turns each UrlOperateTool into a MapX action: the built-in arrow, zoom, pan or
            // centre tools; the custom measure tools; CHOOSE_POLYGON for PLAY and CHOOSE_CROSS for
            // GET_COORDINATE; clearing the tool layer; a full-extent fit; or a screenshot. Other
            // values are ignored, and exceptions are caught and ignored.
            try
            {
                {
                    switch (operateTool)
                    {
                        case UrlOperateTool.ALLVIEW:
                            {
                                this.axMapX.CurrentTool = ToolConstants.miArrowTool;
                                this.axMapX.MousePointer = CursorConstants.miDefaultCursor;
                                break;
                            }
                        case UrlOperateTool.ZOOMIN:
                            {
                                this.axMapX.CurrentTool = ToolConstants.miZoomInTool;
                                break;
                            }
                        case UrlOperateTool.ZOOMOUT:
                            {
                                this.axMapX.CurrentTool = ToolConstants.miZoomOutTool;
                                break;
                            }
                        case UrlOperateTool.PAN:
                            {
                                this.axMapX.CurrentTool = ToolConstants.miPanTool;
                                break;
                            }
                        case UrlOperateTool.FULLEXTENT:
                            {
                                // Layers are indexed from 1, so with several layers this fits the
                                // second-to-last layer, and with one layer it fits that layer.
                                // With no layers the indexer throws and the catch ignores it.
                                if (this.axMapX.Layers.Count > 1)
                                {
                                    this.axMapX.CtlBounds = this.axMapX.Layers[this.axMapX.Layers.Count - 1].Bounds;
                                }
                                else
                                {
                                    this.axMapX.CtlBounds = this.axMapX.Layers[1].Bounds;
                                }
                                break;
                            }
                        case UrlOperateTool.ORIGINAL:
                            {
                                this.axMapX.CurrentTool = ToolConstants.miCenterTool;
                                break;
                            }
                        case UrlOperateTool.MEASURE_DISTANCE:
                            {
                                // Custom tool numbers go into the same CurrentTool property as the
                                // built-in ToolConstants, hence the cast.
                                this.axMapX.CurrentTool = ((ToolConstants)UrlToolNumber.MEASURE_DISTANCE);
                                break;
                            }
                        case UrlOperateTool.MEASURE_AREA:
                            {
                                this.axMapX.CurrentTool = ((ToolConstants)UrlToolNumber.MEASURE_AREA);
                                break;
                            }
                        case UrlOperateTool.CLEAR:
                            {
                                this.MapControl_MapDeleteAllFeatures(ref g_layerTool);
                                break;
                            }
                        case UrlOperateTool.SCREENSHOT:
                            // Exports to a fixed file name, map.png, in the temp folder, then
                            // opens it with the shell's default handler if the file exists.
                            string strPath = Path.Combine(Path.GetTempPath(), "map.png");
                            this.axMapX.ExportMap(strPath, ExportFormatConstants.miFormatPNG);
                            if (System.IO.File.Exists(strPath))
                            {
                                System.Diagnostics.Process.Start(strPath);
                            }
                            break;
                        case UrlOperateTool.PLAY:
                            this.axMapX.CurrentTool = ((ToolConstants)UrlToolNumber.CHOOSE_POLYGON);
                            break;
                        case UrlOperateTool.GET_COORDINATE:
                            this.axMapX.CurrentTool = ((ToolConstants)UrlToolNumber.CHOOSE_CROSS);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears g_layerTool and the selected polygon. Always returns true.
        /// </summary>
        public bool MapControl_ClearOperateTrack()
        {
            this.MapControl_MapDeleteAllFeatures(ref g_layerTool);
            return true;
        }
        #endregion

        /// <summary>
        /// Converts the map point to screen coordinates and checks that it lies strictly inside
        /// axMapX.Bounds, so a point on the edge counts as outside. Returns false on error.
        /// </summary>
        public bool MapControl_IsViewPoint(double longitude, double latitude)
        {
            try
            {
                float x = 0;//点所对应的像素点的横坐标
                float y = 0;
                this.axMapX.ConvertCoord(ref x, ref y, ref longitude, ref latitude, ConversionConstants.miMapToScreen);
                System.Drawing.Rectangle rectangle = this.axMapX.Bounds;
                if (rectangle.X < x && rectangle.Y < y
                    && x < (rectangle.X + rectangle.Width) && y < (rectangle.Y + rectangle.Height))
                {

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the region's style to transparent cross-hatch with border width 2, border and
        /// fill both in color (packed ARGB). Returns false for an unknown regionID or on error.
        /// </summary>
        public bool MapControl_UpdateRegionColor(string regionID, int color)
        {
            try
            {
                if (g_region.ContainsKey(regionID))
                {
                    int FeatureID = g_region[regionID];
                    Feature pFeature = g_layerRegion.GetFeatureByID(FeatureID);

                    pFeature.Style.RegionPattern = FillPatternConstants.miPatternCross;
                    pFeature.Style.RegionBorderColor = RGBToUint(Color.FromArgb(color));
                    pFeature.Style.RegionBorderWidth = 2;
                    pFeature.Style.RegionColor = RGBToUint(Color.FromArgb(color));
                    pFeature.Style.RegionTransparent = true;
                    pFeature.Update();
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void MapControl_MapRefresh()
        {
            //清空资源
            this.g_InterestPointList.Clear();
            // The dictionaries and layer fields must be emptied because MapControl_InitMapFile
            // removes every layer, which would leave the stored FeatureIDs pointing at nothing.
            // The map is then reloaded from g_MapPath. If that path is empty or missing, the
            // reload returns an error and the fields stay null.
            this.g_marker.Clear();
            this.g_trackingPoints.Clear();
            this.g_followPoints.Clear();
            this.g_followLine.Clear();
            this.g_region.Clear();
            this.g_datasetInterestPoint = null;
            this.g_layerInterestPoint = null;
            this.g_layerMarker = null;
            this.g_datasetMarker = null;
            this.g_layerFollowLine = null;
            this.g_layerTrackLine = null;
            this.g_featureLine = null;
            this.g_featureMarker = null;
            this.g_layerRegion = null;
            this.g_RegionFeature = null;
            this.g_layerTool = null;

            //重新加载
            this.MapControl_InitMapFile(this.g_MapPath, this.g_MapEyePath);
        }

        #endregion

        #region 地图不支持功能
        /// <summary>
        /// Operations not implemented by this control report success without doing anything.
        /// </summary>
        public bool MapControl_MapAddLocation(string lineGuid, string locationGuid, string locationName, string beginTime, string EndTime, string description, double longitude, double latitude)
        {
            return true;
        }
        public bool MapControl_MapUpdateLocation(string lineGuid, string locationGuid, string locationName, string beginTime, string EndTime, string description, double longitude, double latitude)
        {
            return true;
        }
        public bool MapControl_MapDeletePatrolLine(string lineGuid)
        {
            return true;
        }
        public bool MapControl_AddLine(string lineGuid, string lineColor, string lineName, string points)
        {
            return true;
        }
        public bool MapControl_UpdateLine(string lineGuid, string lineColor, string lineName)
        {
            return true;
        }
        public bool MapControl_EnablePatrolLineEditable(string lineGuid, string lineColor, string lineName, string points, bool editable)
        {
            return true;
        }
        public bool MapControl_ShowPatrolLine(string lineGuid)
        {
            return true;
        }

        public bool MapControl_CancelUpdateLocation(string lineGuid, string locationGuid,bool isAdd,string lineColor)
        {
            return true;
        }
        #endregion
        /// <summary>
        /// These also report success and do nothing.
        /// </summary>
        public bool MapControl_MapDrawTrackLineWithTip(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth, string time, string preNodeGpsTime)
        {
            return true;
        }
        public bool MapControl_MapDrawTrackAllLineWithMarker(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            return true;
        }
        public bool MapControl_UpdatePatrolLineColor(string regionID, string lineColor)
        {
            return true;
        }

        /// <summary>
        /// Tells the host that patrol lines are not supported.
        /// </summary>
        public bool IsSupportPatrolLline
        {
            get { return false; }
        }


        #region 参数请求
        /// <summary>
        /// Reads a MapParameter XML. Only when it holds exactly one parameter does a parameter
        /// named MapPath set both g_MapPath and g_MapEyePath. Null, empty or unparseable input
        /// changes nothing. This method does not reload the map; MapControl_MapRefresh does.
        /// </summary>
        public void MapControl_SetParameter(string xml)
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                    return;

                MapParameter mapSetting = Deserialize<MapParameter>(xml);
                if (mapSetting != null && mapSetting.parameters != null && mapSetting.parameters.Count == 1)
                {
                    //path
                    foreach (Parameter param in mapSetting.parameters)
                    {
                        if (param.ParameterName == "MapPath")
                        {
                            g_MapPath = param.Value;
                            g_MapEyePath = param.Value;
                        }
                    }

                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 获取地图特有参数
        /// </summary>
        /// <returns></returns>
        public string MapControl_GetParameter()
        {
            // Describes the one parameter the host should request: a path ending in "gst", empty
            // by default. The result is the XML text from Serialize.
            MapParameter info = new MapParameter();
            info.parameterCount = 1;
            info.mapPluginName = "MapXControl";

            //地图路径
            Parameter param = new Parameter();
            param.ParameterName = "MapPath";
            param.IsPath = true;
            param.IsChoose = false;
            param.Value = "";
            param.Suffix = "gst";
            info.parameters.Add(param);

            return Serialize(info);
        }

        #region XMl序列化与反序列化

        /// <summary>
        /// Parses the text into an XmlDocument, then deserializes the root element as T. Returns
        /// default(T), which is null for reference types, on malformed XML or a type mismatch.
        /// </summary>
        public T Deserialize<T>(string s)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the XML are not fetched.
            document.XmlResolver = null;
            try
            {
                document.LoadXml(s);
                XmlNodeReader xmlReader = new XmlNodeReader(document.DocumentElement);
                XmlSerializer xSer = new XmlSerializer(typeof(T));
                object classObject = xSer.Deserialize(xmlReader);
                return (T)classObject;
            }
            catch
            {
                return (T)default(T);
            }
        }

        /// <summary>
        /// 类对象转换为XML格式数据
        /// </summary>
        /// <param name="classObject"></param>
        /// <returns></returns>
        public string Serialize(object classObject)
        {
            // Writes the object as XML with no declaration, no xmlns attributes, tab indentation,
            // CRLF line breaks and each attribute on its own line. Returns an empty string if
            // serialization throws.
            try
            {
                //填充XmlSerializerNamespaces
                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                // An empty prefix and namespace pair stops the default xsi and xsd declarations
                // from being written.
                ns.Add("", "");
                System.Xml.Serialization.XmlSerializer xSer
                    = new System.Xml.Serialization.XmlSerializer(classObject.GetType());

                System.IO.StringWriter strWriter = new System.IO.StringWriter();
                System.Xml.XmlWriterSettings xSetting = new System.Xml.XmlWriterSettings();
                xSetting.OmitXmlDeclaration = true;
                xSetting.Indent = true;
                xSetting.IndentChars = "\t";
                xSetting.NewLineChars = "\r\n";
                xSetting.NewLineHandling = System.Xml.NewLineHandling.None;
                xSetting.NewLineOnAttributes = true;

                System.Xml.XmlWriter xWriter = System.Xml.XmlWriter.Create(strWriter, xSetting);
                xSer.Serialize(xWriter, classObject, ns);
                return strWriter.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        #endregion

        #region 外部基础功能函数
        /// <summary>
        /// Returns 0 for null, empty or unparseable input, so "" and "abc" both read as 0. Only the
        /// decimal separator comes from the current culture; other settings are the defaults of a
        /// new NumberFormatInfo. NumberStyles.Any also accepts signs, whitespace, thousands
        /// separators, currency symbols and exponents.
        /// </summary>
        private double StringToDouble(string strDouble)
        {
            try
            {
                if (string.IsNullOrEmpty(strDouble))
                    return 0;

                System.Globalization.NumberFormatInfo numInfo = new System.Globalization.NumberFormatInfo();
                numInfo.NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                return double.Parse(strDouble, System.Globalization.NumberStyles.Any, numInfo);
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}

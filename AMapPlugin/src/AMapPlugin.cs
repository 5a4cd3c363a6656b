/*
 * Hosts a WinForms WebBrowser that shows a local HTML/JavaScript map page and connects it to the
 * host application through IMapPlugin. Host calls are marshalled onto the UI thread with
 * Control.Invoke and forwarded by name to page functions through Document.InvokeScript. Most of
 * these methods return true, or false when an exception is caught. The class is COM-visible and
 * set as ObjectForScripting, so the page can call the public JavaScrip_ methods, which turn its
 * strings into mapCallBackInfo events. A per-city longitude/latitude offset is read from
 * AMapConfig.xml at construction and chosen by MapControl_SetParameter; it is added to coordinates
 * going into the page and subtracted from coordinates coming back. Script calls fail until
 * MapControl_InitMapFile or MapControl_MapRefresh has navigated to a page, and
 * AddMapCompletedEvent fires about two seconds after a load completes.
 */
using MapPlugin;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;
using ClientConfig;
using BusinessCenter;

namespace AMapPlugin
{
    /// <summary>
    /// 地图插件类.
    /// </summary>
    /// <remarks>
    /// 继承自UserControl.
    /// </remarks>
    [ComVisibleAttribute(true)]
    public class AMapPlugin : UserControl, IMapPlugin
    {
        #region --构造函数--
        /// <summary>
        /// 插件构造函数.
        /// </summary>
        /// <remarks>
        /// 初始化地图,矫正偏移量.
        /// </remarks>
        public AMapPlugin()
        {
            // InitializeComponent must run first because it creates axGoogleMap, which every
            // following statement configures, and hooks DocumentCompleted to the timer that raises
            // AddMapCompletedEvent.
            InitializeComponent();
            axGoogleMap.ObjectForScripting = this; //允许在网页中访问插件中的方法： external.方法
            axGoogleMap.AllowWebBrowserDrop = false;//禁止拖动网页元素到当前区域
            axGoogleMap.IsWebBrowserContextMenuEnabled = false;//禁止右键弹出菜单
            axGoogleMap.WebBrowserShortcutsEnabled = false;//禁用某个功能时,说明功能可能还是可用的,只是屏蔽了快捷键
            axGoogleMap.ScriptErrorsSuppressed = true;//禁止脚本调试

            // City offsets are loaded once per instance. The boolean result later decides whether
            // MapControl_GetParameter returns anything, and the filled dictionary is where
            // MapControl_SetParameter and Google_RectifyCoor look cities up. No page is loaded
            // here, so script calls fail until a navigation happens.
            _isExistConfig = Google_InitRectifyXml();
        }
        #endregion

        #region --事件定义--
        /// <summary>
        /// 地图回调事件.
        /// </summary>
        public event MapCallBackEventHandler mapCallBackInfo;

        /// <summary>
        /// 地图加载完成事件.
        /// </summary>
        public event AddMapCompletedEventHandler AddMapCompletedEvent;
        #endregion       

        #region --属性--

        /// <summary>
        /// 插件参数选项
        /// </summary>
        /// <returns>true:可配置,false:不可配置</returns>
        public bool AppConfig
        {
            // Constant true: the plugin reports configurable parameters even when
            // MapControl_GetParameter returns an empty string because no config file was found.
            get { return true; }
        }

        /// <summary>
        /// 插件是否全屏.
        /// </summary>
        public bool FullSize { get; set; }

        /// <summary>
        /// 插件名称.
        /// </summary>
        public string MapPluginName
        {
            // Fixed identifier reported to the host; it differs from the "AMapControl" name
            // written into the XML by MapControl_GetParameter.
            get { return "AMap"; }
        }

        /// <summary>
        /// 地图级数.
        /// </summary>
        public int Zoom
        {
            get
            {
                // The result is filled inside the Invoke lambda because the browser document must
                // be touched on the UI thread. Invoke blocks until the lambda finishes, so the
                // value is final before it is read below.
                object objZoom = null;
                this.Invoke(new Action(() =>
                {
                    objZoom = axGoogleMap.Document.InvokeScript("GetZoom");
                }));
                // A null script result falls back to level 12. A result that is not integer text
                // makes int.Parse throw, and because the getter has no try block that exception
                // reaches the caller.
                if (objZoom == null)
                    return 12;
                return int.Parse(objZoom.ToString());
            }
            set 
            {
                // The setter also has no try block, so a missing document or an uncreated window
                // handle surfaces as an exception rather than as a false result.
                int zoom = value;
                this.Invoke(new Action(() =>
                {
                    axGoogleMap.Document.InvokeScript("SetZoom", new object[] { zoom });
                }));
            }
        }

        /// <summary>
        /// 鹰眼状态.
        /// </summary>
        /// <remarks>true:鹰眼部件已显示,false:鹰眼部件未显示.</remarks>
        public bool EagleView
        {
            // The getter asks the page directly through isEagleView; the setter goes through
            // MapControl_MapEagleShowOrHide, which swallows every error, so a failed set is not
            // reported.
            get { return isEagleView(); }
            set { MapControl_MapEagleShowOrHide(value); }
        }
        #endregion

        #region --地图操作函数定义--
        /// <summary>
        /// 初始化地图.
        /// </summary>
        /// <remarks>
        /// 当vipclient应用程序启动,初始化地图.vipclient只在启动时初始化一次地图内核,但可以重复初始化地图文件
        /// </remarks>
        /// <param name="strMapFile"> 要装载的文件名称(含路径,该文件名后缀为VML文件)</param>
        /// <param name="strCityName"> 城市名称</param>
        /// <returns>
        /// 0:成功,-1:指定的文件未找到或加载出错
        /// </returns>
        int MapControl_InitMapFile(string strMapFile, string strCityName)
        {
            try
            {
                // Only the file's existence is checked; its content and extension are not
                // inspected before navigation.
                if (File.Exists(strMapFile))
                {
                    // Navigate returns before the page has loaded. DocumentCompleted later starts
                    // the two-second timer behind AddMapCompletedEvent, so script calls made
                    // straight after this return may not find the page functions yet.
                    axGoogleMap.Navigate(strMapFile);
                    // Re-applies the offsets of the city last stored by MapControl_SetParameter.
                    // When that name is empty or not in the dictionary, the current offsets stay
                    // as they are.
                    Google_RectifyCoor(_correctCityName);
                    return 0;
                }
                else
                {
                    // Both a missing file and any exception during navigation give -1, so the
                    // caller cannot tell them apart.
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 在地图上新增定位点标记(车辆、车辆临时位置).
        /// </summary>
        /// <param name="pointCode">定位点编号,唯一.</param>
        /// <param name="pointName">定位点名称.</param>
        /// <param name="pointImage">图标名称.</param>
        /// <param name="longitude">定位点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">定位点纬度,WGS84偏移坐标.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapAddPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            try
            {
                // The caller passes a bare icon name and ".png" is always appended, so "car"
                // becomes "car.png" and an empty name becomes ".png". The point is then shifted by
                // the city offsets: (114, 38) with offsets (0.5, 0.25) becomes (114.5, 38.25).
                pointImage += ".png";
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                // This flag is written inside the UI-thread lambda and read after Invoke returns.
                // Invoke is synchronous, so the flag already holds the script's verdict.
                bool bAdd = false;
                this.Invoke(new Action(() =>
                {
                    // Argument order is latitude first, then longitude, a fixed 16, name, code,
                    // the named colour red as HTML text, and the icon file. Both coordinates are
                    // the shifted ones.
                    object rcode = axGoogleMap.Document.InvokeScript("AddGpsMarker", new object[] { latitude, longitude, 16, pointName, pointCode, ColorTranslator.ToHtml(Color.Red), pointImage });
                    // Only a script result whose text is exactly "1" counts as success; null, "0",
                    // "true" or any other value leaves the flag false.
                    if (rcode != null && rcode.ToString() == "1")
                    {
                        bAdd = true;
                    }
                }));
                return bAdd;
            }
            catch
            {
                // Any exception returns false, including Invoke throwing because the window handle
                // does not exist yet, or a null Document.
                return false;
            }
        }

        /// <summary>
        /// 更新车辆标记点的车牌号、名称、位置.
        /// </summary>
        /// <param name="pointCode">定位点编号,唯一.</param>
        /// <param name="pointName">定位点名称.</param>
        /// <param name="pointImage">图标名称.</param>
        /// <param name="longitude">定位点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">定位点纬度,WGS84偏移坐标.</param>
        /// <param name="bChangeName">true:更新编号与名称,false:只更新坐标与图片</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapUpdatePoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                // An empty icon name stays empty here, unlike MapControl_MapAddPoint; a non-empty
                // one gets ".png".
                if (pointImage != "") pointImage += ".png";

                //经纬度矫正
                if (longitude != 0 && latitude != 0)
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                // Coordinates were shifted only when both are nonzero. (114, 38) with offsets
                // (0.5, 0.25) goes out as (114.5, 38.25), but (0, 38) goes out unchanged as (0,
                // 38).
                this.Invoke(new Action(() =>
                {
                    // bChangeName is passed to the page unchanged. The script's return value is
                    // ignored, so true only means no exception occurred.
                    axGoogleMap.Document.InvokeScript("UpdateMarker", new object[] { latitude, longitude, pointName, pointCode, pointImage, bChangeName });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除标记点.
        /// </summary>
        /// <param name="strPointCode">定位点编号,唯一.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeletePoint(string pointCode)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // As with the other removals, true means the script call completed without an
                    // exception, not that a marker with this code existed.
                    axGoogleMap.Document.InvokeScript("RemoveMarker", new object[] { pointCode });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 在地图上新增兴趣点标记.
        /// </summary>
        /// <param name="pointCode">定位点编号,唯一.</param>
        /// <param name="pointName">定位点名称.</param>
        /// <param name="pointImage">图标名称.</param>
        /// <param name="longitude">定位点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">定位点纬度,WGS84偏移坐标.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapAddInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            try
            {
                // Icon and offset handling match MapControl_MapAddPoint; only the target script
                // function differs.
                pointImage += ".png";
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                bool bAdd = false;
                this.Invoke(new Action(() =>
                {
                    object rcode = axGoogleMap.Document.InvokeScript("AddInterestPoint", new object[] { latitude, longitude, 16, pointName, pointCode, ColorTranslator.ToHtml(Color.Red), pointImage });
                    // Success again requires the literal text "1" from the script.
                    if (rcode != null && rcode.ToString() == "1")
                    {
                        bAdd = true;
                    }
                }));
                return bAdd;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 地图店铺定位.
        /// </summary>
        /// <param name="lineGuid">定位轨迹线ID.</param>
        /// <param name="locationGuid">定位点ID.</param>
        /// <param name="locationName">定位点名称.</param>
        /// <param name="color">定位颜色.</param>
        /// <param name="time">抵达时间.</param>
        /// <param name="description">占位器容描述.</param>
        /// <param name="longitude">定位点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">定位点纬度,WGS84偏移坐标.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapAddLocation(string lineGuid, string locationGuid, string locationName, string color, string EndTime, string description, double longitude, double latitude)
        {
            try
            {
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                // The point is shifted before this, with no zero check, exactly like the add
                // methods for markers.
                bool bAdd = false;
                this.Invoke(new Action(() =>
                {
                    // Argument order is latitude, longitude, 16, lineGuid, locationGuid, color,
                    // locationName, then three empty strings. The colour string is forwarded
                    // without being parsed or checked.
                    object rcode = axGoogleMap.Document.InvokeScript("AddPatrolLocation", new object[] { latitude, longitude, 16, lineGuid, locationGuid, color, locationName, "", "", "" });
                    if (rcode != null && rcode.ToString() == "1")
                    {
                        bAdd = true;
                    }
                }));
                return bAdd;
            }
            catch
            {
                return false;
            }
        }       

        /// <summary>
        /// 指定线的编号,将地图上的线与地点标记删除.
        /// </summary>
        /// <param name="lineGuid">点线ID.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeletePatrolLine(string lineGuid)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Takes only the line id; true means the call did not throw.
                    axGoogleMap.Document.InvokeScript("RemovePatrolLine", new object[] { lineGuid });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 编辑点名字,颜色.
        /// </summary>
        /// <param name="lineGuid">定位轨迹线ID.</param>
        /// <param name="locationGuid">定位点ID.</param>
        /// <param name="locationName">定位点名称.</param>
        /// <param name="color">定位颜色.</param>
        /// <param name="time">抵达时间.</param>
        /// <param name="description">占位器容描述.</param>
        /// <param name="longitude">定位点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">定位点纬度,WGS84偏移坐标.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapUpdateLocation(string lineGuid, string locationGuid, string locationName, string color, string time, string description, double longitude, double latitude)
        {
            try
            {
                //经纬度矫正
                if (longitude != 0 && latitude != 0)
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                // Shifting happened only when both coordinates are nonzero, as in
                // MapControl_MapUpdatePoint. Time and description are forwarded unchanged.
                this.Invoke(new Action(() =>
                {
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLocation", new object[] { latitude, longitude, lineGuid, locationGuid, color, locationName, time, description });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将一条线加载到地图上.
        /// </summary>
        /// <param name="lineGuid">点线ID.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineName">线的名称.</param>
        /// <param name="points">有序数据点集,格式为: 位置1<>位置2<>位置n («位置1» ="经纬度" «位置2»="经纬度"  «位置n»="经纬度" 经纬度:两点之间利用符号 '' 进行分割),经纬度集合以WGS84偏移坐标表示.</param>
        /// <returns>true:成功,false:失败.</returns>
        /// <remarks>
        /// 线的颜色值如:
        /// <para>R=255,G=127,B=36 颜色代码#FF7F24</para>
        /// </remarks>
        public bool MapControl_AddLine(string lineGuid, string lineColor, string lineName, string points)
        {
            //判断lineColor 是否有效.
            try
            {
                // FromHtml serves only as a check. A string it cannot convert throws and the
                // method returns false before the page is called. Accepted strings, such as
                // "#FF7F24" or "Red", reach the page as given, not as the parsed Color.
                Color cLineColor = ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(() =>
                {
                    // getRightCoordinates runs inside the lambda, so each point is shifted on the
                    // UI thread just before being handed over. Input without any "<>" separator
                    // reaches the page as an empty string.
                    axGoogleMap.Document.InvokeScript("AddPatrolLine", new object[] { lineGuid, lineColor, lineName, getRightCoordinates(points) });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将数据中心数据转换为GoogleMap地图池的数据
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        private string getRightCoordinates(string points)
        {
            // Regex.Split treats its pattern as a regular expression, but "<>" and "''" contain no
            // special characters, so both act as literal separators.
            string[] items_1 = Regex.Split(points, "<>");
            StringBuilder builder = new StringBuilder();

            // A single segment, meaning no "<>" anywhere, returns an empty string even when that
            // segment is a well-formed point.
            if (items_1.Length <= 1)
            {
                return builder.ToString();
            }
            else
            {
                foreach (var item in items_1)
                {
                    // Each point must have four fields joined by two apostrophes: two leading
                    // fields copied unchanged, then longitude and latitude.
                    string[] items_2 = Regex.Split(item, "''");
                    // Items with any other field count are skipped without error, including the
                    // empty item that follows a trailing "<>".
                    if (items_2.Length == 4)
                    {
                        builder.Append(items_2[0]);
                        builder.Append("''");
                        builder.Append(items_2[1]);
                        builder.Append("''");
                        // Parsing and formatting go through the ClientConfig singleton helpers,
                        // not this class's private StringToDouble and DoubleToString.
                        double longitude = ClientConfig.AppConfig.GetInstance.StringToDouble(items_2[2]);
                        double latitude = ClientConfig.AppConfig.GetInstance.StringToDouble(items_2[3]);

                        //经纬度矫正
                        Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                        builder.Append(ClientConfig.AppConfig.GetInstance.DoubleToString(longitude));
                        builder.Append("''");
                        builder.Append(ClientConfig.AppConfig.GetInstance.DoubleToString(latitude));
                        builder.Append("<>");
                    }
                }

                // With offsets (0.5, 0.25) and helpers that read and write plain decimals,
                // "a''b''114''38<>c''d''115''39" becomes
                // "a''b''114.5''38.25<>c''d''115.5''39.25<>". Every kept point, the last included,
                // is followed by "<>".
                return builder.ToString();
            }
        }

        /// <summary>
        /// 编辑线名字,颜色.
        /// </summary>
        /// <param name="lineGuid">点线ID.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineName">线的名称.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_UpdateLine(string lineGuid, string lineColor, string lineName)
        {
            try
            {
                //判断lineColor 是否有效.
                Color cLineColor = ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(() =>
                {
                    // lineColor is sent as both the second and the fourth argument. As in
                    // MapControl_AddLine, it is checked by FromHtml but forwarded unparsed.
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLine", new object[] { lineGuid, lineColor, lineName, lineColor });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Enables the patrol line editable.
        /// </summary>
        /// <param name="lineGuid">点线ID.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineName">线的名称.</param>
        /// <param name="points">有序数据点集,格式为: 位置1<>位置2<>位置n («位置1» ="经纬度" «位置2»="经纬度"  «位置n»="经纬度" 经纬度:两点之间利用符号 '' 进行分割),经纬度集合以WGS84偏移坐标表示.</param>
        /// <param name="editable">if set to <c>true</c> [editable].</param>
        /// <returns></returns>
        public bool MapControl_EnablePatrolLineEditable(string lineGuid, string lineColor, string lineName, string points, bool editable)
        {
            try
            {
                //判断lineColor 是否有效.
                Color cLineColor = ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(() =>
                {
                    // The points string goes to the page as received, without passing through
                    // getRightCoordinates, so no offset is added here.
                    axGoogleMap.Document.InvokeScript("EnablePatrolLineEditable", new object[] { lineGuid, lineColor, lineName, points, editable });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the patrol line.
        /// </summary>
        /// <param name="lineGuid">点线ID.</param>
        /// <returns></returns>
        public bool MapControl_ShowPatrolLine(string lineGuid)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Only the line id is sent; the script's result is ignored.
                    axGoogleMap.Document.InvokeScript("ShowPatrolLine", new object[] { lineGuid });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cancels the update location.
        /// </summary>
        /// <param name="lineGuid">Line unique identifier.</param>
        /// <param name="locationGuid">Location unique identifier.</param>
        /// <param name="isAdd">if set to <c>true</c> [is add].</param>
        /// <param name="lineColor">Color of the line.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_CancelUpdateLocation(string lineGuid, string locationGuid, bool isAdd, string lineColor)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // isAdd and lineColor are forwarded unchanged, and the colour is not checked
                    // with FromHtml here.
                    axGoogleMap.Document.InvokeScript("CancelUpdatePatrolLocation", new object[] { lineGuid, locationGuid, isAdd, lineColor });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制一条带标记的折线
        /// </summary>
        /// <param name="points">the points.</param>
        /// <param name="pointID">the point unique identifier.</param>
        /// <param name="pointName">the point name.</param>
        /// <param name="pngName">the PNG name.</param>
        /// <param name="lineColor">Color of the line RGB值.</param>
        /// <param name="lineWidth">Width of the line.</param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackAllLineWithMarker(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // The icon suffix is added unconditionally, so an empty name becomes ".png".
                pngName += ".png";

                // Color.FromArgb(int) reads the packed value as 0xAARRGGBB. ToHtml on such an
                // unnamed colour writes "#RRGGBB" and drops alpha, so 0xFFFF7F24 and 0x00FF7F24
                // both become "#FF7F24".
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    // The bulk point string is sent untouched together with the current longitude
                    // and latitude offsets, instead of being shifted point by point in C# as
                    // single points are.
                    axGoogleMap.Document.InvokeScript("DrawTrackAllLineWithMarker", new object[] { 
                            points, _correctLongitude, _correctLatitude,
                            ColorTranslator.ToHtml(cLineColor), lineWidth,
                            pointID, pointName, pngName });
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Updates the color of the patrol line.
        /// </summary>
        /// <param name="lineGuid">Line unique identifier.</param>
        /// <param name="lineColor">Color of the line.</param>
        /// <returns> true:成功,false:失败</returns>
        public bool MapControl_UpdatePatrolLineColor(string lineGuid, string lineColor)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The colour string passes straight through without the FromHtml check used by
                    // the other line methods.
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLineColor", new object[] { lineGuid, lineColor});
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制一条轨迹
        /// </summary>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <param name="pointID">坐标ID</param>
        /// <param name="pointName">坐标名称</param>
        /// <param name="pngName">人员或车辆图标</param>
        /// <param name="lineColor">轨迹颜色</param>
        /// <param name="lineWidth">线条宽度</param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackLineWithTip(double longitude, double latitude, string pointID,
            string pointName, string pngName, int lineColor, short lineWidth, string time, string preNodeGpsTime)
        {
            try
            {
                // The icon suffix is added before the point is shifted by the city offsets.
                pngName += ".png";

                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    // Argument order is latitude, longitude, pointID, colour, width, name, icon,
                    // then time and preNodeGpsTime unchanged.
                    axGoogleMap.Document.InvokeScript("DrawTrackLineWithTip", new object[]{
                        latitude,longitude,pointID,ColorTranslator.ToHtml(cLineColor),
                        lineWidth,pointName, pngName, time, preNodeGpsTime});
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新地图上的兴趣点的Marker.
        /// </summary>
        /// <param name="pointCode">兴趣点编号,唯一.</param>
        /// <param name="pointName">兴趣点名称.</param>
        /// <param name="pointImage">图标名称.</param>
        /// <param name="longitude">兴趣点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">兴趣点纬度,WGS84偏移坐标.</param>
        /// <param name="bChangeName">true:更新编号与名称,false:只更新坐标与图片</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapUpdateInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                // Same rules as MapControl_MapUpdatePoint: an empty icon stays empty, and
                // coordinates are shifted only when both are nonzero.
                if (pointImage != "") pointImage += ".png";

                //经纬度矫正
                if (longitude != 0 && latitude != 0)
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                this.Invoke(new Action(() =>
                {
                    axGoogleMap.Document.InvokeScript("UpdateInterestPoint", new object[] { latitude, longitude, pointName, pointCode, pointImage, bChangeName });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除地图上的兴趣点标记.
        /// </summary>
        /// <param name="pointCode">定位点编号,唯一.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeleteInterestPoint(string pointCode)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Removal by code. The result is true whenever the call does not throw.
                    axGoogleMap.Document.InvokeScript("RemoveInterestPoint", new object[] { pointCode });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制跟随线.
        /// </summary>
        /// <param name="longitude">点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">点纬度,WGS84偏移坐标.</param>
        /// <param name="lineID">跟随线编号,唯一.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineWidth">宽度.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDrawFollowLine(double longitude, double latitude, string lineID, int lineColor, short lineWidth)
        {
            try
            {
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                // The shifted point and the colour converted from its packed int are sent for
                // lineID; the page receives latitude before longitude.
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    axGoogleMap.Document.InvokeScript("DrawFollowLine", new object[] { latitude, longitude, lineID, ColorTranslator.ToHtml(cLineColor), lineWidth });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 改变跟随线的颜色.
        /// </summary>
        /// <param name="pointID">点编号,唯一.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapChangeFollowLineColor(string pointID, int lineColor)
        {
            try
            {
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    // Colour conversion follows the same 0xAARRGGBB to "#RRGGBB" rule; the line is
                    // addressed by pointID.
                    axGoogleMap.Document.InvokeScript("ChangeFollowLine", new object[] { pointID, ColorTranslator.ToHtml(cLineColor) });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除单条跟随线.
        /// </summary>
        /// <param name="lineID">线ID,唯一.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeleteFollowLine(string lineID)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Deletes by id; no check is made that the id exists.
                    axGoogleMap.Document.InvokeScript("DeleteFollowLine", new object[] { lineID });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除所有跟随线.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeleteAllFollowLine()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function is called with no arguments.
                    axGoogleMap.Document.InvokeScript("DeleteAllFollowLine");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 开始绘制轨迹线.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDrawBeginTrackLine()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function takes no arguments; only page state changes.
                    axGoogleMap.Document.InvokeScript("DrawBeginTrackLine");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 结束绘制轨迹线.
        /// </summary>
        /// <param name="longitude">点经度,WGS84偏移坐标.</param>
        /// <param name="latitude">点纬度,WGS84偏移坐标.</param>
        /// <param name="pointID">点编号,唯一.</param>
        /// <param name="pointName">点名称.</param>
        /// <param name="pngName">图标名称.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineWidth">宽度.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDrawTrackLine(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // Suffix first, then the single point is shifted before being sent.
                pngName += ".png";

                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    // One shifted point is sent per call, in latitude, longitude order, with id,
                    // colour, width, name and icon.
                    axGoogleMap.Document.InvokeScript("DrawTrackLine", new object[] { latitude, longitude, pointID, ColorTranslator.ToHtml(cLineColor), lineWidth, pointName, pngName });
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除轨迹线.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDeleteTrackLine()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function is called with no arguments and its result is ignored.
                    axGoogleMap.Document.InvokeScript("DeleteTrackLine");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制多条连续轨迹线.
        /// </summary>
        /// <param name="points">点集,格式为: 位置1,位置2,位置n («位置1» ="经纬度" «位置2»="经纬度"  «位置n»="经纬度" 经纬度:两点之间利用符号 '' 进行分割).</param>
        /// <param name="pointID">点编号,唯一.</param>
        /// <param name="pointName">点名称.</param>
        /// <param name="pngName">图标名称.</param>
        /// <param name="lineColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineWidth">宽度.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_MapDrawTrackAllLine(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                pngName += ".png";

                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(() =>
                {
                    // Same argument layout as MapControl_MapDrawTrackAllLineWithMarker: the raw
                    // point string plus the current offsets, sent to the DrawTrackAllLine
                    // function.
                    axGoogleMap.Document.InvokeScript("DrawTrackAllLine", new object[] { 
                            points, _correctLongitude, _correctLatitude,
                            ColorTranslator.ToHtml(cLineColor), lineWidth,
                            pointID, pointName, pngName });
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加区域.
        /// </summary>
        /// <param name="points">点集,格式为: 位置1,位置2,位置n («位置1» ="经纬度" «位置2»="经纬度"  «位置n»="经纬度" 经纬度:两点之间利用符号 '' 进行分割).</param>
        /// <param name="regionID">区域编号,唯一.</param>
        /// <param name="regionColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <param name="lineWidth">宽度.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_AddRegion(string points, string regionID, int regionColor, short lineWidth)
        {
            try
            {
                Color cLineColor = Color.FromArgb(regionColor);
                this.Invoke(new Action(() =>
                {
                    // Region points stay raw and the offsets travel alongside them. The int colour
                    // becomes "#RRGGBB" as elsewhere.
                    axGoogleMap.Document.InvokeScript("AddRegion", new object[] { points, _correctLongitude, _correctLatitude, regionID, ColorTranslator.ToHtml(cLineColor), lineWidth});
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 显示区域.
        /// </summary>
        /// <param name="regionID">区域编号,唯一.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_ShowRegion(string regionID)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Shows by id; true means no exception occurred.
                    axGoogleMap.Document.InvokeScript("ShowRegion", new object[] { regionID });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除区域.
        /// </summary>
        /// <param name="regionID">The region unique identifier.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_DeleteRegion(string regionID)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Deletes by id; true means no exception occurred.
                    axGoogleMap.Document.InvokeScript("DeleteRegion", new object[] { regionID });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 开始创建多边形区域.
        /// </summary>
        /// <param name="regionColor">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_BeginCreateRegion(int regionColor)
        {
            try
            {
                Color cColor = Color.FromArgb(regionColor);
                this.Invoke(new Action(() =>
                {
                    // The temporary region colour is converted from its packed int before drawing
                    // starts.
                    axGoogleMap.Document.InvokeScript("BeginDrawTempRegion", new object[] { ColorTranslator.ToHtml(cColor) });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 结束创建多边形区域.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_EndCreateRegion()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function is called with no arguments.
                    axGoogleMap.Document.InvokeScript("EndDrawTempRegion");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 清除临时区域.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_ClearTempRegion()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function is called with no arguments.
                    axGoogleMap.Document.InvokeScript("DeleteTempRegion");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取当前区域坐标.
        /// </summary>
        /// <returns>点集,格式为: 位置1,位置2,位置n («位置1» ="经纬度" «位置2»="经纬度"  «位置n»="经纬度" 经纬度:两点之间利用符号空格进行分割,经纬度集合以WGS84偏移坐标表示.</returns>
        public string MapControl_GetCurrentRegionCoor()
        {
            try
            {
                // Built inside the lambda and returned after Invoke, which waits for it to finish.
                string returnPoints = string.Empty;
                this.Invoke(new Action(() =>
                {
                    object objPoints = axGoogleMap.Document.InvokeScript("GetCurrentRegionCoor");
                    if (objPoints != null && objPoints.ToString().Length > 0)
                    {
                        // Points are separated by 'F', and each point splits on 'p' into longitude
                        // and latitude.
                        string[] items = objPoints.ToString().Split(new char[] { 'F' });
                        foreach (string item in items)
                        {
                            // Offsets are subtracted to turn page coordinates back into caller
                            // coordinates. "114.5p38.25F115.5p39.25" with offsets (0.5, 0.25)
                            // yields "114p38F115p39".
                            double dbLongitude = StringToDouble(item.Split('p')[0]) - _correctLongitude;
                            double dbLatitude = StringToDouble(item.Split('p')[1]) - _correctLatitude;
                            // The first point is written without a leading 'F', so the output
                            // keeps the input's separator layout.
                            if (string.IsNullOrEmpty(returnPoints))
                            {
                                returnPoints += string.Format("{0}p{1}", dbLongitude, dbLatitude);
                            }
                            else
                            {
                                returnPoints += string.Format("F{0}p{1}", dbLongitude, dbLatitude);
                            }
                        }
                    }
                }));
                // The result is empty when the script returns null or an empty string. A point
                // without 'p' throws inside the lambda, Invoke rethrows it, and the catch turns
                // the whole result into an empty string.
                return returnPoints;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取地图中心位置.
        /// </summary>
        /// <returns>地图中心位置,WGS84偏移坐标,经度p纬度.</returns>
        public string MapControl_GetCenterPoint()
        {
            try
            {
                object objPoint = null;
                this.Invoke(new Action(() =>
                {
                    objPoint = axGoogleMap.Document.InvokeScript("GetCenterPoint");
                }));
                if (objPoint != null)
                {
                    string strPoint = objPoint.ToString();
                    // "114.5p38.25" with offsets (0.5, 0.25) becomes "114p38". The numbers are
                    // written with default formatting, so the decimal separator follows the
                    // current culture.
                    double longitude = StringToDouble(strPoint.Split('p')[0]) - _correctLongitude;
                    double latitude = StringToDouble(strPoint.Split('p')[1]) - _correctLatitude;
                    return string.Format("{0}p{1}", longitude, latitude);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置地图中心点.
        /// </summary>
        /// <param name="longitude">经度,WGS84偏移坐标.</param>
        /// <param name="latitude">纬度,WGS84偏移坐标.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_SetCenterPoint(double longitude, double latitude)
        {
            try
            {
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                this.Invoke(new Action(() =>
                {
                    // The shifted pair is sent longitude first here, unlike the marker methods,
                    // which send latitude first.
                    axGoogleMap.Document.InvokeScript("SetCenterPoint", new object[] { longitude, latitude });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置地图级数.
        /// </summary>
        /// <param name="zoom">地图级数.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_SetMapZoom(int zoom)
        {
            try
            {
                // Returns true without touching the map; the Zoom property setter is what calls
                // the page's SetZoom.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置地图操作工具.
        /// </summary>
        /// <param name="operateTool">操作工具 <see cref="MapPlugin.UrlOperateTool"/>.</param> 
        public void MapControl_MapOperateEvent(UrlOperateTool operateTool)
        {
            try
            {
                // A log line is written before the mapping, and another after the script call
                // succeeds.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl", (int)(ELogType.OtherInfo), "SetMouseOperate1");
                // Any enum value not listed below keeps this default, so the page receives
                // "reset".
                string strOperate = "reset";

                switch (operateTool)
                {
                    case UrlOperateTool.UO_Reset:
                        strOperate = "reset";
                        break;
                    case UrlOperateTool.UO_ZoomOut:
                        strOperate = "zoomout";
                        break;
                    case UrlOperateTool.UO_ZoomIn:
                        strOperate = "zoomin";
                        break;
                    case UrlOperateTool.UO_Pan:
                        strOperate = "pan";
                        break;
                    case UrlOperateTool.UO_Full:
                        strOperate = "full";
                        break;
                    case UrlOperateTool.UO_Center:
                        strOperate = "center";
                        break;
                    case UrlOperateTool.UO_Distance:
                        strOperate = "distance";
                        break;
                    case UrlOperateTool.UO_Area:
                        strOperate = "area";
                        break;
                    case UrlOperateTool.UO_DrawRegion:
                        strOperate = "drawRegion";
                        break;
                    case UrlOperateTool.UO_DrawPoint:
                        strOperate = "drawPoint";
                        break;
                    case UrlOperateTool.UO_DrawLocation:
                        strOperate = "drawLocation";
                        break;
                    default: break;
                }

                this.Invoke(new Action(() =>
                {
                    // The keyword is sent and then logged inside the UI-thread lambda, so the
                    // second log entry only appears when the script call did not throw.
                    axGoogleMap.Document.InvokeScript("SetMouseOperate", new object[] { strOperate });
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl", (int)(ELogType.OtherInfo), "SetMouseOperate:" + strOperate);
                }));
            }
            catch(Exception ex)
            {
                // Unlike most methods, failures here are logged with the exception message and
                // stack trace; the caller gets no return value either way.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl.SetMouseOperate", (int)(ELogType.ExceptionInfo), ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 设置多边形区域的颜色.
        /// </summary>
        /// <param name="color">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_SetRegionColor(int color)
        {
            try
            {
                Color cColor = Color.FromArgb(color);
                this.Invoke(new Action(() =>
                {
                    // The int colour is converted to "#RRGGBB" for the page.
                    axGoogleMap.Document.InvokeScript("SetRegionColor", new object[] { ColorTranslator.ToHtml(cColor) });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 显示多边形区域的颜色.
        /// </summary>
        /// <param name=" regionID">区域ID.</param>
        /// <param name="color">颜色值(如:Red shiver LightBlue #FFBFBF).</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_UpdateRegionColor(string regionID, int color)
        {
            try
            {
                Color cColor = Color.FromArgb(color);
                this.Invoke(new Action(() =>
                {
                    // The region is addressed by id, with the same colour conversion.
                    axGoogleMap.Document.InvokeScript("UpdateRegionColor", new object[] { regionID, ColorTranslator.ToHtml(cColor) });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 清除地图操作痕迹,测距、测面、画区域等操作痕迹.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_ClearOperateTrack()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The script function is called with no arguments.
                    axGoogleMap.Document.InvokeScript("ClearOperateTrack");
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 判断点是否在当前视野范围内.
        /// </summary>
        /// <param name="longitude">点经度.</param>
        /// <param name="latitude">点纬度.</param>
        /// <returns>true:在当前视野范围内,false:不在当前视野范围内</returns>
        public bool MapControl_IsViewPoint(double longitude, double latitude)
        {
            try
            {
                // Starts as a boxed false, but it is replaced by whatever the script returns,
                // including null.
                object bView = false;
                //经纬度矫正
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);

                this.Invoke(new Action(() =>
                {
                    // The shifted pair is sent longitude first.
                    bView = axGoogleMap.Document.InvokeScript("IsViewPoint", new object[] { longitude, latitude });
                }));

                // bool.Parse accepts "True" or "true" in any case. A null result throws
                // NullReferenceException and other text throws FormatException; both end in false.
                return bool.Parse(bView.ToString());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 刷新地图.
        /// </summary>
        public void MapControl_MapRefresh()
        {
            try
            {
                // The path is that of the plugin assembly, not of the host executable, so the page
                // must sit beside the plugin.
                string strExePath = Assembly.GetExecutingAssembly().Location;

                strExePath = strExePath.Substring(0, strExePath.LastIndexOf("\\"));
                // With _mapScrip = "map" this resolves to <plugin folder>\AMapJScript\map.html.
                string strMapFile = string.Format("{0}\\AMapJScript\\{1}.html", strExePath,_mapScrip);

                axGoogleMap.Navigate(strMapFile);
                // The offsets for the stored city are re-applied after navigation starts. Every
                // exception, including a missing page, is swallowed.
                Google_RectifyCoor(_correctCityName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 地图插件参数设置.
        /// </summary>
        /// <param name="xml">XML格式的字符串.</param>
        /// <remarks>
        /// xml 字符串格式如下:
        /// <code>
        /// <![CDATA[ 
        /// <?xml version="1.0" encoding="UTF-8"?>
        /// <MapPlugin>
        ///     <param key="CityName" ><![CDATA[石家庄市]]></param>
        /// </MapPlugin> 
        /// ]]>
        /// </code>
        /// </remarks>.
        public void MapControl_SetParameter(string xml)
        {
            try
            {
                // The page name is reset before the empty check, so even an empty call sets it
                // back to "map".
                _mapScrip = "map";
                
                // Empty input leaves the stored city name and offsets as they were.
                if (string.IsNullOrEmpty(xml)) return;

                // Deserialize returns null for XML that does not load or map, which skips the
                // block below.
                MapParameter parameter = Deserialize<MapParameter>(xml);
                if (parameter != null && parameter.parameters != null)
                {
                    // Only the first parameter is read, as the city name. An empty parameter list
                    // throws, and the catch leaves the earlier settings in place.
                    _correctCityName = parameter.parameters[0].Value;
                    // A known city copies its configured offsets into the fields that every
                    // coordinate conversion reads.
                    if (!string.IsNullOrEmpty(_correctCityName) && _rectifyCoor.ContainsKey(_correctCityName))
                    {
                        CityInfo tempCity = _rectifyCoor[_correctCityName];
                        _correctLongitude = tempCity.Longitude;
                        _correctLatitude = tempCity.Latitude;
                    }
                    else
                    {
                        // An unknown or empty city zeroes both offsets, so coordinates pass to and
                        // from the page unchanged.
                        _mapScrip = "map";
                        _correctLongitude = 0;
                        _correctLatitude = 0;
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// 获取地图参数设置.
        /// </summary>
        /// <returns>XML格式的字符串,具体请参考<see cref="MapControl_SetParameter"/> xml字符串格式.</returns>
        public string MapControl_GetParameter()
        {
            // Without a loaded AMapConfig.xml no parameter description is offered and the result
            // is an empty string.
            if (_isExistConfig)
            {
                MapParameter param = new MapParameter();
                param.parameterCount = 1;
                param.mapPluginName = "AMapControl";
                List<Parameter> paramList = new List<Parameter>();

                Parameter cityName = new Parameter();
                cityName.ParameterName = "CityName";
                cityName.IsPath = false;
                // Value is always empty, so the current selection is not reported back.
                cityName.Value = "";

                // Each configured city becomes one selectable choice, in the dictionary's
                // enumeration order. With no cities, the parameter is marked as free input.
                if (_rectifyCoor.Count > 0)
                {
                    cityName.IsChoose = true;
                    List<ChooseArray> chooseArrayList = new List<ChooseArray>();
                    ChooseArray chooseArray = null;
                    foreach (KeyValuePair<string, CityInfo> item in _rectifyCoor)
                    {
                        chooseArray = new ChooseArray();
                        chooseArray.Choose = item.Key;
                        chooseArrayList.Add(chooseArray);
                    }
                    cityName.parameters = chooseArrayList;
                }
                else
                {
                    cityName.IsChoose = false;
                }
                param.parameters.Add(cityName);
                // Serialize returns an empty string if serialization throws.
                return Serialize(param);
            }
            return string.Empty;
        }
        #endregion

        #region --刷选函数定义--
        /// <summary>
        /// 设置鹰眼部件显示状态.
        /// </summary>
        /// <param name="bShow">true:显示鹰眼部件,false:隐藏鹰眼部件</param>
        void MapControl_MapEagleShowOrHide(bool bShow)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The boolean is forwarded to the page; any error is swallowed.
                    axGoogleMap.Document.InvokeScript("EagleMapShowOrHide", new object[] { bShow });
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 根据区域选择地图
        /// </summary>
        /// <param name="points"></param>
        public void MapControl_SetMapCenterRegion(string points)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // The single & evaluates both sides. A null string therefore still reaches
                    // Contains, throws, and ends in the catch, so nothing is sent.
                    if (!string.IsNullOrEmpty(points) & points.Contains("p"))
                    {
                        string reminders = "";
                        string[] items = points.ToString().Split(new char[] { 'p' });
                        // Exactly two corners are expected, "lng0plat0plng1plat1"; any other field
                        // count sends nothing.
                        if (items.Length == 4)
                        {
                            // Offsets are added here because these coordinates go into the page.
                            double dbLongitude0 = StringToDouble(items[0]) + _correctLongitude;
                            double dbLatitude0 = StringToDouble(items[1]) + _correctLatitude;
                            double dbLongitude1 = StringToDouble(items[2]) + _correctLongitude;
                            double dbLatitude1 = StringToDouble(items[3]) + _correctLatitude;

                            // DoubleToString forces '.' decimals so the page receives the same
                            // text under any culture.
                            string temp0 = DoubleToString(dbLongitude0);
                            string temp1 = DoubleToString(dbLatitude0);
                            string temp2 = DoubleToString(dbLongitude1);
                            string temp3 = DoubleToString(dbLatitude1);

                            // The two corners become a closed five-point ring. "114p38p115p39"
                            // with offsets (0.5, 0.25) gives
                            // "114.5p38.25F114.5p39.25F115.5p39.25F115.5p38.25F114.5p38.25",
                            // ending where it started.
                            reminders = string.Format("{0}p{1}F{2}p{3}F{4}p{5}F{6}p{7}F{8}p{9}", temp0, temp1, temp0, temp3, temp2, temp3, temp2, temp1, temp0, temp1);
                            axGoogleMap.Document.InvokeScript("SetMapCenterRegion", new object[] { reminders });
                        }
                    }
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取地图当前的经纬度区域
        /// </summary>
        public void MapControl_GetMapCenterRegion()
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    // Any return value of the script is ignored. The region reaches the host only
                    // if the page calls JavaScrip_GetMapCenterRegion.
                    axGoogleMap.Document.InvokeScript("GetMapCenterRegion");
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls the script directly, without Invoke as the other script calls use. A null result
        /// or non-boolean text gives false.
        /// </summary>
        private bool isEagleView()
        {
            try
            {
                return bool.Parse(axGoogleMap.Document.InvokeScript("isEagleView").ToString());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 返回系统支持巡更(marker或者line).
        /// </summary>
        public bool IsSupportPatrolLline
        {
            // Constant false whatever the page can draw.
            get { return false; }
        }

        #region --JavaScrip调用C#
        /// <summary>
        /// 标记点右键菜单定位 .
        /// </summary>
        /// <param name="DeviceCode">The device code.</param>
        public void JavaScrip_MarkerRightButtonClick(string DeviceCode)
        {
            try
            {
                // Only the empty string is filtered out; a null code passes this check and is
                // forwarded.
                if (DeviceCode != "")
                {
                    if (mapCallBackInfo != null)
                    {
                        // Uses the same MC_MarkerID event as JavaScrip_GetMarkerID, so subscribers
                        // cannot tell the two sources apart.
                        mapCallBackInfo(EMapControl.MC_MarkerID, DeviceCode);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// JavaScrip获取地图拾取点信息.
        /// </summary>
        /// <param name="lnglat">经纬度集合[经度:纬度|s|经度:纬度].</param>
        public void JavaScrip_GetPoint(string lnglat)
        {
            try
            {
                // The input is expected as "lngplat". Input without 'p' throws
                // IndexOutOfRangeException, which is swallowed, so no event is raised.
                string[] strLnglat = lnglat.Split(new char[] { 'p' });
                double dbLongitude = StringToDouble(strLnglat[0]);
                double dbLatitude = StringToDouble(strLnglat[1]);

                //经纬度矫正
                Google_GetCoordinateGoogleToRight(ref dbLongitude, ref dbLatitude);

                // Up to six decimals with trailing zeros dropped. "114.5p38.25" with offsets (0.5,
                // 0.25) gives "X:114,Y:38".
                string result = string.Format("X:{0},Y:{1}", dbLongitude.ToString("0.######"), dbLatitude.ToString("0.######"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo(EMapControl.MC_PickPoint, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip通知测距.
        /// </summary>
        /// <param name="dLen">The d len.</param>
        public void JavaScrip_MeasureDistance(double dLen)
        {
            try
            {
                // Rounded to at most two decimals, so 1234.567 is sent as "1234.57" using the
                // current culture's separator.
                string result = string.Format("{0}", dLen.ToString("0.##"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo(EMapControl.MC_MeasureDist, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip通知测面.
        /// </summary>
        /// <param name="dArea">The d area.</param>
        public void JavaScrip_MeasureArea(double dArea)
        {
            try
            {
                // Same two-decimal rounding as the distance callback.
                string result = string.Format("{0}", dArea.ToString("0.##"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo(EMapControl.MC_MeasureArea, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip通知鼠标移动坐标点.
        /// </summary>
        /// <param name="Result">鼠标坐标点,[x:y].</param>
        public void JavaScrip_MapMouseMove(string Result)
        {
            try
            {
                // The subscriber and separator are checked before parsing, so with no listener
                // nothing is computed.
                if (mapCallBackInfo != null && Result.Contains("p"))
                {
                    string[] strLatLng = Result.Split(new char[] { 'p' });
                    double dbLongitude = StringToDouble(strLatLng[0]);
                    double dbLatitude = StringToDouble(strLatLng[1]);

                    //经纬度矫正
                    Google_GetCoordinateGoogleToRight(ref dbLongitude, ref dbLatitude);

                    // Unlike JavaScrip_GetPoint, the fields are separated by two spaces and no
                    // comma.
                    string strResult = string.Format("X:{0}  Y:{1}", dbLongitude.ToString("0.######"), dbLatitude.ToString("0.######"));
                    mapCallBackInfo(EMapControl.MC_MouseMove, strResult);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip返回地图绘制区域经纬度.
        /// </summary>
        /// <param name="result">地图绘制区域经纬度,[经度:纬度;经度:纬度..].</param>
        public void JavaScrip_ReturnDrawRegion(string result)
        {
            try
            {
                // Both 'F' and 'p' are required, so input with only one point is ignored. A null
                // result throws on ToString and is swallowed.
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F") && result.Contains("p"))
                {
                    string reminders = "";
                    string[] items = result.ToString().Split(new char[] { 'F' });
                    foreach (string item in items)
                    {
                        double dbLongitude = StringToDouble(item.Split('p')[0]) - _correctLongitude;
                        double dbLatitude = StringToDouble(item.Split('p')[1]) - _correctLatitude;
                        if (string.IsNullOrEmpty(reminders))
                        {
                            reminders += string.Format("{0}p{1}", dbLongitude, dbLatitude);
                        }
                        else
                        {
                            reminders += string.Format("F{0}p{1}", dbLongitude, dbLatitude);
                        }
                    }
                    // A drawn region is reported under MC_DrawLine with the offsets removed, in
                    // the same 'F'/'p' layout it arrived in.
                    mapCallBackInfo(EMapControl.MC_DrawLine, reminders);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip返回地图所绘制的坐标点.
        /// </summary>
        /// <param name="result">地图绘制区域经纬度,[经度F纬度].</param>
        public void JavaScrip_ReturnDrawPoint(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    // Here 'F' separates longitude from latitude, and parts after the second are
                    // ignored.
                    string[] items = result.ToString().Split(new char[] { 'F' });
                    double dbLongitude = StringToDouble(items[0]) - _correctLongitude;
                    double dbLatitude = StringToDouble(items[1]) - _correctLatitude;
                    // "114.5F38.25" with offsets (0.5, 0.25) gives "114F38", formatted with the
                    // current culture.
                    string reminders = string.Format("{0}F{1}", dbLongitude, dbLatitude);
                    mapCallBackInfo(EMapControl.MC_DrawPushpin, reminders);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip返回地图绘制定位点集合经纬度信息.
        /// </summary>
        /// <param name="result">地图绘制区域经纬度,[经度F纬度].</param>
        public void JavaScrip_ReturnDrawLocation(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    string[] items = result.ToString().Split(new char[] { 'F' });
                    double dbLongitude = StringToDouble(items[0]) - _correctLongitude;
                    double dbLatitude = StringToDouble(items[1]) - _correctLatitude;
                    // Keeps up to eight decimals, unlike JavaScrip_ReturnDrawPoint, which uses
                    // default formatting.
                    string reminders = string.Format("{0}F{1}", dbLongitude.ToString("0.########"), dbLatitude.ToString("0.########"));
                    mapCallBackInfo(EMapControl.MC_DrawLocation, reminders);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 更改店铺位置时候回调事件.
        /// </summary>
        /// <param name="result">The result.</param>
        public void JavaScrip_UpdateLocation(string locationGuid)
        {
            try
            {
                if (mapCallBackInfo != null && locationGuid.ToString().Length > 0)
                {
                    // The guid is forwarded without any coordinate work.
                    mapCallBackInfo(EMapControl.MC_LineUpdateLocation, locationGuid);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip返回地图绘制定位点集合经纬度信息.
        /// </summary>
        /// <param name="result">地图绘制区域经纬度,[经度F纬度F操作值].</param>
        public void JavaScrip_OnlyReturnDrawLocation(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    // A third 'F' field is required. With fewer fields the index throws, the
                    // exception is swallowed, and no event is raised.
                    string[] items = result.ToString().Split(new char[] { 'F' });
                    double dbLongitude = StringToDouble(items[0]) - _correctLongitude;
                    double dbLatitude = StringToDouble(items[1]) - _correctLatitude;
                    // The third field is passed through verbatim after the two shifted
                    // coordinates.
                    string reminders = string.Format("{0}F{1}F{2}", dbLongitude.ToString("0.########"), dbLatitude.ToString("0.########"), items[2]);
                    mapCallBackInfo(EMapControl.MC_MapLocationOperation, reminders);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip返回地图当前区域经纬度.
        /// </summary>
        /// <param name="result">地图当前区域经纬度,[x:y;x:y..].</param>
        public void JavaScrip_GetMapCenterRegion(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("p"))
                {
                    string reminders = "";
                    string[] items = result.ToString().Split(new char[] { 'p' });
                    // Exactly four 'p' fields, two corners, are needed; anything else raises no
                    // event.
                    if (items.Length == 4)
                    {
                        double dbLongitude0 = StringToDouble(items[0]) - _correctLongitude;
                        double dbLatitude0 = StringToDouble(items[1]) - _correctLatitude;
                        double dbLongitude1 = StringToDouble(items[2]) - _correctLongitude;
                        double dbLatitude1 = StringToDouble(items[3]) - _correctLatitude;

                        // This is the inverse of MapControl_SetMapCenterRegion's offset step:
                        // "114.5p38.25p115.5p39.25" with offsets (0.5, 0.25) gives
                        // "114p38p115p39".
                        reminders = string.Format("{0}p{1}p{2}p{3}", dbLongitude0, dbLatitude0, dbLongitude1, dbLatitude1);
                        mapCallBackInfo(EMapControl.MC_GetMapCenterRegion, reminders);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip传出通知前台控件MarkerID的操作方法(只支持某几种设备的MarkerID).
        /// </summary>
        /// <param name="result">设备代号.</param>
        public void JavaScrip_GetMarkerID(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // Forwarded verbatim once non-empty; a null result throws on ToString and is
                    // swallowed.
                    mapCallBackInfo(EMapControl.MC_MarkerID, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip传出通知前台控件MarkerPoint的操作方法.
        /// </summary>
        /// <param name="result">Mark坐标信息.</param>
        public void JavaScrip_GetMarkerPoint(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // The point text is forwarded as received, without removing the city offsets
                    // as the region and point callbacks do.
                    mapCallBackInfo(EMapControl.MC_MarkerPoint, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Javascrip传出通知前台控件MarkerPoint的操作方法.
        /// </summary>
        /// <param name="result">Mark坐标信息.</param>
        public void JavaScrip_GetMoveMarkerPoint(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // Same verbatim forwarding as JavaScrip_GetMarkerPoint, under the move event.
                    mapCallBackInfo(EMapControl.MC_MoveMarkerPoint, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the move marker unique identifier.
        /// </summary>
        /// <param name="result">Mark ID.</param>
        public void JavaScrip_GetMoveMarkerID(string result)
        {
            try
            {
                // No length check here, so an empty or null id is still forwarded.
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo(EMapControl.MC_DragMarkerID, result);
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region --矫正函数--
        #region --读取config矫正偏移量--
        /// <summary>
        /// Fills _rectifyCoor from AMapConfig.xml beside the plugin assembly. The result is true
        /// only when the file exists and loads without exception.
        /// </summary>
        private bool Google_InitRectifyXml()
        {
            try
            {
                string strExePath = Assembly.GetExecutingAssembly().Location;

                // Keeps everything before the last backslash, which is the assembly's folder.
                strExePath = strExePath.Substring(0, strExePath.LastIndexOf("\\"));
                string strConfigFile = string.Format("{0}\\AMapConfig.xml", strExePath);

                if (File.Exists(strConfigFile))
                {
                    // _languageUrl only records whether the config file was found: "Chinese" if
                    // present, "English" if absent.
                    _languageUrl = "Chinese";
                    XmlDocument configDoc = new XmlDocument();
                    // A null XmlResolver stops the parser from fetching external DTDs or entities
                    // while loading.
                    configDoc.XmlResolver = null;
                    configDoc.Load(strConfigFile);
                    // The root must be named CorrectGooglePosition. If it is missing,
                    // SelectSingleNode returns null, the property access throws, and the method
                    // returns false.
                    XmlNodeList xmlNodeList = configDoc.SelectSingleNode("CorrectGooglePosition").ChildNodes;
                    // Every child is cast to XmlElement. A comment or text node among the children
                    // throws and returns false, but cities already added stay in the dictionary.
                    foreach (XmlElement xNode in xmlNodeList)
                    {
                        // Each element needs CityName, Longitude and Latitude attributes; a
                        // missing one throws on .Value.
                        var strCityName = xNode.Attributes["CityName"].Value;
                        var strLongitude = xNode.Attributes["Longitude"].Value;
                        var strLatitude = xNode.Attributes["Latitude"].Value;

                        // The first entry for a city wins, and later duplicates are ignored.
                        if (_rectifyCoor != null && !_rectifyCoor.ContainsKey(strCityName))
                        {
                            CityInfo tempValue = new CityInfo();
                            tempValue.Longitude = StringToDouble(strLongitude);
                            tempValue.Latitude = StringToDouble(strLatitude);
                            _rectifyCoor.Add(strCityName, tempValue);
                        }
                    }
                    return true;
                }
                else
                {
                    _languageUrl = "English";
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region --矫正googlemap偏移量--
        /// <summary>
        /// Copies a known city's offsets into the active fields. Otherwise the active offsets are
        /// left as they were.
        /// </summary>
        private bool Google_RectifyCoor(string strCityName)
        {
            try
            {
                // The result is true whether or not the city was found; false only comes from an
                // exception.
                if (strCityName != "" && _rectifyCoor.ContainsKey(strCityName))
                {
                    CityInfo city = _rectifyCoor[strCityName];
                    _correctLongitude = city.Longitude;
                    _correctLatitude = city.Latitude;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 经纬度矫正.
        /// </summary>
        /// <param name="dLongitude">客户提供的经度.</param>
        /// <param name="dLatitude">客户提供的纬度.</param>
        private void Google_GetCoordinateRightToGoogle(ref double dLongitude, ref double dLatitude)
        {
            //经度矫正
            dLongitude += _correctLongitude;
            //纬度矫正
            dLatitude += _correctLatitude;
        }

        /// <summary>
        /// 经纬度矫正还原.
        /// </summary>
        /// <param name="dLongitude">客户提供的经度.</param>
        /// <param name="dLatitude">客户提供的纬度.</param>
        private void Google_GetCoordinateGoogleToRight(ref double dLongitude, ref double dLatitude)
        {
            //经度矫正
            dLongitude -= _correctLongitude;
            //纬度矫正
            dLatitude -= _correctLatitude;
        }

        #endregion
        #endregion

        #region --反序列化xml--
        /// <summary>
        /// 反序列化 xml字符串.
        /// </summary>
        /// <typeparam name="T">返回类型.</typeparam>
        /// <param name="s">xml字符串.</param>
        /// <returns>xml字符串形成的类对象.</returns>
        public T Deserialize<T>(string s)
        {
            // A null XmlResolver keeps external entities out of the parse.
            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;

            try
            {
                dom.LoadXml(s);
                // Reading starts at the document element, so the XML declaration and other prolog
                // nodes are skipped.
                XmlNodeReader xnr = new XmlNodeReader(dom.DocumentElement);
                XmlSerializer xmlFormat = new XmlSerializer(typeof(T));
                object obj = xmlFormat.Deserialize(xnr);
                return (T)obj;
            }
            catch
            {
                // Any failure returns default(T), which is null for reference types.
                // MapControl_SetParameter checks for that.
                return default(T);
            }
        }

        /// <summary>
        /// 类序列化成xml.
        /// </summary>
        /// <param name="classObject">类对象.</param>
        /// <returns>xml格式的字符串.</returns>
        public string Serialize(object classObject)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace stops the serializer from emitting
                // the default xsi and xsd namespace declarations.
                ns.Add("", "");
                //这种方式比较灵活，第一个参数指定类的数据类型，这里可以指定是子类，也可以指定为父类
                XmlSerializer xmlSer = new XmlSerializer(classObject.GetType());
                StringWriter sw = new StringWriter();
                //格式化
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                //忽略xml声明：<?xml version="1.0" encoding="utf-16"?>
                xmlWriterSettings.OmitXmlDeclaration = true;
                //设置自动换行
                xmlWriterSettings.Indent = true;
                //制表符
                xmlWriterSettings.IndentChars = "\t";
                //换行符
                xmlWriterSettings.NewLineChars = "\r\n";
                //换行符处理
                xmlWriterSettings.NewLineHandling = NewLineHandling.None;
                // Each attribute goes on its own line, indented with a tab.
                xmlWriterSettings.NewLineOnAttributes = true;
                // Output goes to a StringWriter, so the text is UTF-16 in memory, and the
                // declaration is omitted anyway.
                XmlWriter xw = XmlWriter.Create(sw, xmlWriterSettings);
                xmlSer.Serialize(xw, classObject, ns);
                // Any serialization failure returns an empty string instead of throwing.
                return sw.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #region --事件定义--

        /// <summary>
        /// DocumentCompleted can fire more than once per navigation, for example once per frame.
        /// </summary>
        void axGoogleMap_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only the first completion starts a timer. Later ones within the two-second window
            // see a non-null timer and are ignored, so the host gets a single completed event.
            if (timer == null)
            {
                timer = new Timer();
                timer.Tick += new EventHandler(timer_Tick);
                // The interval is in milliseconds, so the event follows the first completion by
                // about two seconds.
                timer.Interval = 2000;
                timer.Start();
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Raised on the UI thread, because WinForms timers tick on the thread that owns the
            // control.
            if (AddMapCompletedEvent != null)
            {
                AddMapCompletedEvent();
            }

            // The timer is stopped, disposed and cleared so the next page load can start a fresh
            // one.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        #endregion

        #region --局部辅助函数--

        /// <summary>
        /// 字符串类型的浮点数转换成浮点型.
        /// </summary>
        /// <param name="strDouble">字符串类型的浮点数.</param>
        /// <returns></returns>
        private Double StringToDouble(string strDouble)
        {
            try
            {
                // Null or empty text gives 0, and any parse failure also gives 0. Callers cannot
                // tell a genuine zero from bad input.
                if (string.IsNullOrEmpty(strDouble)) return 0;
                System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
                // Only the decimal separator is taken from the current culture; the other symbols
                // are NumberFormatInfo defaults.
                numberFormatInfo.NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // NumberStyles.Any also allows signs, surrounding whitespace, thousands
                // separators, exponents and a currency symbol. In a culture using '.', "114.5"
                // gives 114.5 and "abc" gives 0.
                return double.Parse(strDouble, System.Globalization.NumberStyles.Any, numberFormatInfo);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 浮点型转换成字符串类型的浮点数.
        /// </summary>
        /// <param name="strDouble">浮点型数据.</param>
        /// <returns></returns>
        private string DoubleToString(double doubleValue)
        {
            try
            {
                // This is the separator that double.ToString() writes under the current culture.
                string dianTemp = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                string doubleTemp = doubleValue.ToString();
                if (doubleTemp.Contains(dianTemp))
                {
                    // The culture separator is swapped for '.': in a culture using ',', 114.5
                    // prints "114,5" and is returned as "114.5".
                    return doubleTemp.Replace(dianTemp, ".");
                }
                return doubleTemp;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        #region --冗余函数，仅用于满足类图上的接口--
        /// <summary>
        /// 将当前窗口信息存入赋予的句柄中.
        /// </summary>
        /// <param name="bOpen"></param>
        /// <returns></returns>
        public void MapControl_SaveMapToBMP(bool bOpen)
        {
        }

        /// <summary>
        /// 设置地图图层的可见性.
        /// </summary>
        /// <param name="layerName">layerName.</param>
        /// <param name="bVisible">bVisible.</param>
        /// <returns>true:成功,false:失败.</returns>
        /// <remarks>
        /// 只设置当前地图的可见性.
        /// </remarks>
        public bool MapControl_SetLayerVisible(string layerName, bool bVisible)
        {
            // Returns true without doing anything; it exists only to satisfy the interface.
            return true;
        }

        /// <summary>
        /// 将地图保存为GST文件.
        /// </summary>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_SaveMapToGSTFile()
        {
            // Returns true without saving anything.
            return true;
        }

        /// <summary>
        /// 编辑图层供外部调用.
        /// </summary>
        /// <param name="layerName">layerName.</param>
        /// <returns>true:成功,false:失败.</returns>
        public bool MapControl_EditLayer(string layerName)
        {
            // Returns true without editing anything.
            return true;
        }

        /// <summary>
        /// 地图显示文本信息.
        /// </summary>
        /// <param name="text">e.</param>
        public void MapControl_AddText(string text)
        {

        }
        /// <summary>
        /// 地图数据集编辑事件.
        /// </summary>
        public void MapControl_DatasetEdit()
        {

        }
        #endregion 

        #region --设计器自动生成代码--
        /// <summary>
        /// Maps a city name to the longitude and latitude offsets for that city. It is filled only
        /// by Google_InitRectifyXml.
        /// </summary>
        private Dictionary<string, CityInfo> _rectifyCoor = new Dictionary<string, CityInfo>(); //矫正数据,存放要矫正的区域
        /// <summary>
        /// Set from the first parameter of MapControl_SetParameter and reused when a page is
        /// (re)loaded.
        /// </summary>
        private string _correctCityName = "";
        /// <summary>
        /// The active offsets. Both default to 0, so coordinates pass unchanged until a configured
        /// city is chosen.
        /// </summary>
        private double _correctLongitude;
        private double _correctLatitude;
        /// <summary>
        /// Written by Google_InitRectifyXml.
        /// </summary>
        private string _languageUrl = "English";
        /// <summary>
        /// Name of the HTML page under AMapJScript that MapControl_MapRefresh loads.
        /// </summary>
        private string _mapScrip = "map";

        /// <summary>
        /// Non-null only while a load-completed notification is pending.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Result of the config load; it gates MapControl_GetParameter.
        /// </summary>
        private bool _isExistConfig;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The browser hosting the map page. Every script call goes through its Document, and the
        /// page can call back into this control through ObjectForScripting.
        /// </summary>
        private System.Windows.Forms.WebBrowser axGoogleMap;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The browser sits in Controls, so base.Dispose releases it along with the
            // UserControl.
            base.Dispose(disposing);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.axGoogleMap = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // axGoogleMap
            // 
            this.axGoogleMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGoogleMap.Location = new System.Drawing.Point(0, 0);
            this.axGoogleMap.Margin = new System.Windows.Forms.Padding(0);
            this.axGoogleMap.MinimumSize = new System.Drawing.Size(20, 20);
            this.axGoogleMap.Name = "axGoogleMap";
            this.axGoogleMap.ScrollBarsEnabled = false;
            this.axGoogleMap.Size = new System.Drawing.Size(494, 380);
            this.axGoogleMap.TabIndex = 0;
            this.axGoogleMap.WebBrowserShortcutsEnabled = false;
            this.axGoogleMap.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.axGoogleMap_DocumentCompleted);
            // 
            // GoogleMapPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axGoogleMap);
            this.Name = "GoogleMapPlugin";
            this.Size = new System.Drawing.Size(494, 380);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Hosts a map web page in the WebBrowser control and implements IMapPlugin by turning each caller
 * request into an InvokeScript call on that page. In the other direction, page scripts call the
 * public JavaScrip_ methods through ObjectForScripting, and those methods turn the calls into
 * mapCallBackInfo events. A per-city longitude and latitude offset is read from GoogleConfig.xml
 * at construction and picked by the city name in the parameter XML. That offset is added to
 * coordinates sent to the page and subtracted from coordinates coming back, so callers keep
 * working in their own coordinate system. The expected order is this: MapControl_SetParameter with
 * "xml@bool" sets the map directory, the city and the _isRight gate; MapControl_MapRefresh then
 * navigates to map.html; DocumentCompleted starts a two-second timer that raises
 * AddMapCompletedEvent once. Script calls go through Invoke so they run on the UI thread, and most
 * methods swallow failures and report them as false, -1 or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MapPlugin;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using ClientConfig;

namespace GoogleMapLocalPlugin
{
    [ComVisible(true)]
    public partial class GoogleMapLocalPlugin : UserControl, IMapPlugin
    {
        //修正坐标系数据
        private double _correctLongitude = 0.0;
        //修正坐标系数据
        private double _correctLatitude = 0.0;

        /// <summary>
        /// Maps a city name to its offset pair and is filled once by Google_InitRectifyXml in the
        /// constructor. SetXMLParam and Google_RectifyCoor copy one entry into _correctLongitude
        /// and _correctLatitude, and MapControl_GetParameter lists its keys as the selectable
        /// cities.
        /// </summary>
        private Dictionary<string, CityInfo> _rectifyCoor = new Dictionary<string, CityInfo>();//修正坐标系数据
        /// <summary>
        /// City taken from the second parameter of the parameter XML. It stays empty until
        /// MapControl_SetParameter supplies one, and Google_RectifyCoor does nothing while it is
        /// empty.
        /// </summary>
        private string _correctCityName = "";
        /// <summary>
        /// One-shot timer created on document completion and disposed in its first tick. A null
        /// value means no completion notice is pending, which is what lets the next page load start
        /// a new timer.
        /// </summary>
        private System.Windows.Forms.Timer timer = null;

        /// <summary>
        /// Raised with an AM_MapCallBack code cast to int and a text payload for page events
        /// forwarded by the JavaScrip_ methods. Each raise first checks that there are subscribers.
        /// </summary>
        public event MapCallBackEventHandler mapCallBackInfo;
        /// <summary>
        /// Raised from timer_Tick two seconds after a page load completes, not directly from
        /// DocumentCompleted.
        /// </summary>
        public event AddMapCompletedEventHandler AddMapCompletedEvent;
        /// <summary>
        /// Directory of the map data. It is the first parameter's value with its last backslash
        /// segment removed, and MapControl_MapRefresh appends it as the path query argument of
        /// map.html.
        /// </summary>
        private string _mapPath = "";
        /// <summary>
        /// True only when GoogleConfig.xml existed and was read without an exception. It decides
        /// whether MapControl_GetParameter offers the city choice parameter.
        /// </summary>
        private bool _isExistConfig = false;
        /// <summary>
        /// Set from the text after '@' in MapControl_SetParameter. While it is false,
        /// MapControl_MapRefresh and MapControl_InitMapFile do not navigate, so no map page is
        /// loaded.
        /// </summary>
        private bool _isRight = false;

        /// <summary>
        /// Wires the browser before any page loads. ObjectForScripting must be this instance so
        /// that scripts in map.html can reach the public JavaScrip_ methods; this relies on the
        /// class being marked ComVisible.
        /// </summary>
        public GoogleMapLocalPlugin()
        {
            InitializeComponent();
            axGoogleMap.ObjectForScripting = this;
            axGoogleMap.AllowWebBrowserDrop = false;
            axGoogleMap.IsWebBrowserContextMenuEnabled = false;
            axGoogleMap.WebBrowserShortcutsEnabled = false;
            // Suppresses the browser's script error dialogs for the hosted page, so a failing page
            // script does not block the user with a popup.
            this.axGoogleMap.ScriptErrorsSuppressed = true;
            // The offset table is read only here. A later edit to GoogleConfig.xml takes effect
            // only in a newly constructed control.
            _isExistConfig = Google_InitRectifyXml();
        }

        public bool AppConfig
        {
            get { return true; }
        }

        /// <summary>
        /// 当前地图显示是否为全屏模式
        /// </summary>
        public bool FullSize { set; get; }

        /// <summary>
        /// 地图控件名称
        /// </summary>
        public string MapPluginName
        {
            get { return "GoogleMapLocal"; }
        }

        /// <summary>
        /// 设置地图Zoom
        /// </summary>
        public int Zoom
        {
            // Passes the level to the page's SetZoom function through Invoke. Invoke runs the
            // delegate on the control's UI thread and waits for it, so the setter can be called
            // from worker threads.
            set
            {
                // The value is copied into a local before it is captured by the anonymous delegate
                // that Invoke runs.
                int currenLevel = value;
                this.Invoke(new Action(delegate
                {
                    axGoogleMap.Document.InvokeScript("SetZoom", new object[] { currenLevel });
                }));
            }
            // Reads the page's GetZoom through the same blocking Invoke and parses the result as
            // an integer.
            get
            {
                object objZoom = null;
                this.Invoke(new Action(delegate
                {
                    objZoom = axGoogleMap.Document.InvokeScript("GetZoom");
                }));
                // A null script result is reported as level 12 instead of as a failure.
                if (objZoom == null)
                {
                    return 12;
                }
                // The getter has no catch, so a result that is not an integer, such as "12.5",
                // makes int.Parse throw to the caller.
                return int.Parse(objZoom.ToString());
             
            }
        }

        /// <summary>
        /// 设置鹰眼控件显示与否
        /// </summary>
        public bool EagleView
        {
            // Delegates to MapControl_MapEagleShowOrHide, which swallows any failure, so setting
            // this property never reports an error.
            set
            {
                MapControl_MapEagleShowOrHide(value);
            }
            // Asks the page through isEagleView, which turns any failure into false.
            get
            {
                return isEagleView();
            }
        }

        /// <summary>
        /// 打开地理背景图
        /// </summary>
        /// <paramname="MapFileName">地图背景url</param>
        /// <paramname="CityName">城市名称</param>
        /// <returns>成功返回0否则返回-1</returns>
        private int MapControl_InitMapFile(string strMapFile, string strCityName)
        {
            try
            {
                // Navigates only when the file exists on disk and _isRight has been set. It
                // returns 0 in that case and -1 otherwise or on any exception. strCityName is not
                // read; the offsets come from the stored _correctCityName.
                if (File.Exists(strMapFile) && _isRight)
                {
                    axGoogleMap.Navigate(strMapFile);
                    // Navigate returns before the page finishes loading. Re-applying the stored
                    // city's offsets here therefore affects coordinate conversion right away, not
                    // the page itself.
                    Google_RectifyCoor(_correctCityName);
                    return 0;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 添加Marker
        /// </summary>
        /// <returns>成功返回true,失败返回false</returns>
        public bool MapControl_MapAddPoint(string pointCode, string pointName,string pointImage, double longitude, double latitude)
        {
            try
            {
                // Moves the caller's coordinates into the page's system by adding the city offset.
                // For example, 116.4, 39.9 with offsets 0.005 and 0.002 become 116.405 and 39.902.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                // The page receives an icon file name, so "car" becomes "car.png". The suffix is
                // added even when the name is empty.
                pointImage = pointImage + ".png";
                bool bAdd = false;
                this.Invoke(new Action(delegate
                {
                    // Argument order is latitude, longitude, a fixed 16, name, code, a color
                    // string and icon. ToHtml returns "Red" here because Color.Red is a named
                    // color.
                    object value = axGoogleMap.Document.InvokeScript("AddGpsMarker", new object[] { latitude, longitude, 16, pointName, pointCode, ColorTranslator.ToHtml(Color.Red), pointImage });
                    // Only a script result whose text is "1" counts as success. Null or any other
                    // value leaves bAdd false.
                    if (value != null && value.ToString() == "1")
                    {
                        bAdd = true;
                    }
                }));
                // bAdd already holds the script's verdict here because Invoke waits for the
                // delegate to finish.
                return bAdd;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新车辆标记信息
        /// </summary>
        /// <param name="pointCode">点编号</param>
        /// <param name="pointName">名称</param>
        ///  <param name="pointImage">图标</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <param name="bChangeName">是否修改Marker名称</param>
        /// <returns></returns>
        public bool MapControl_MapUpdatePoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                // An empty icon name is passed to the page as empty, without the ".png" suffix the
                // add path always appends.
                if (pointImage != "")
                {
                    pointImage = pointImage + ".png";
                }
                // Correction is skipped when either coordinate is exactly zero. A zero therefore
                // reaches the page as zero rather than as the offset value, and the other,
                // non-zero coordinate is also sent uncorrected.
                if (longitude != 0 && latitude != 0)
                {
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                }

                this.Invoke(new Action(delegate
                {
                    // The script result is not examined, so true from this method only means that
                    // no exception occurred.
                    axGoogleMap.Document.InvokeScript("UpdateMarker", new object[] { latitude, longitude, pointName, pointCode, pointImage, bChangeName});
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除车辆标记
        /// </summary>
        ///<param name="pointCode">点编号</param>
        /// <returns></returns>
        public bool MapControl_MapDeletePoint(string pointCode)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Returns true whenever the script call completes. Whether a marker with this
                    // code existed is not checked.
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
        /// 添加POIMarker
        /// </summary>
        /// <returns>成功返回true,失败返回false</returns>
        public bool MapControl_MapAddInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            try
            {
                // Same conversion, ".png" suffix and "1"-means-success rule as
                // MapControl_MapAddPoint, but the page function is AddInterestPoint, which keeps
                // these points apart from vehicle markers.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                pointImage = pointImage + ".png";
                bool bAdd = false;
                this.Invoke(new Action(delegate
                {
                    object value = axGoogleMap.Document.InvokeScript("AddInterestPoint", new object[] { latitude, longitude, 16, pointName, pointCode, ColorTranslator.ToHtml(Color.Red), pointImage });
                    if (value != null && value.ToString() == "1")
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
        /// 更新POIMarker信息
        /// </summary>
        /// <param name="pointCode">点编号</param>
        /// <param name="pointName">名称</param>
        ///  <param name="pointImage">图标</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <param name="bChangeName">是否修改Marker名称</param>
        /// <returns></returns>
        public bool MapControl_MapUpdateInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {
                // Follows the same rules as MapControl_MapUpdatePoint: an empty icon stays empty
                // and a zero coordinate skips the offset for both values.
                if (pointImage != "")
                {
                    pointImage = pointImage + ".png";
                }
                if (longitude != 0 && latitude != 0)
                {
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                }

                this.Invoke(new Action(delegate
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
        /// 删除POI标记
        /// </summary>
        ///<param name="pointCode">点编号</param>
        /// <returns></returns>
        public bool MapControl_MapDeleteInterestPoint(string pointCode)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Like MapControl_MapDeletePoint, success only means the script call did not
                    // throw.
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
        /// 定位绘制实时轨迹线
        /// </summary>
        /// <param name="longitude">定位点经度</param>
        /// <param name="latitude">定位点纬度</param>
        /// <param name="lineID">轨迹线ID</param>
        /// <param name="lineColor">线的颜色</param>
        /// <param name="lineWidth">线宽度</param>
        /// <returns></returns>
        public bool MapControl_MapDrawFollowLine(double longitude, double latitude, string lineID, int lineColor, short lineWidth)
        {
            try
            {
                // Only the single new position is corrected. The growing line identified by lineID
                // is kept on the page side between calls.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                // lineColor is a packed ARGB int. For example, 0xFF0000 becomes red with zero
                // alpha, and ToHtml then yields "#FF0000", dropping alpha, because a color built
                // from a number is not a named color.
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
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
        /// 修改轨迹线的颜色
        /// </summary>
        /// <param name="pointID">车辆ID</param>
        /// <param name="lineColor">线颜色</param>
        /// <returns></returns>
        public bool MapControl_MapChangeFollowLineColor(string pointID, int lineColor)
        {
            try
            {
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
                {
                    // Sends pointID and the converted color to ChangeFollowLine; no coordinate
                    // conversion is involved.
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
        /// 删除一条实时轨迹
        /// </summary>
        /// <param name="lineID">轨迹ID</param>
        /// <returns></returns>
        public bool MapControl_MapDeleteFollowLine(string lineID)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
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
        /// 删除所以实时轨迹线
        /// </summary>
        /// <returns></returns>
        public bool MapControl_MapDeleteAllFollowLine()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Removes all follow lines with one script call and no arguments.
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
        /// 绘制回放轨迹
        /// </summary>
        /// <param name="longitude">定位点经度</param>
        /// <param name="latitude">定位点纬度</param>
        /// <param name="lineID">轨迹线ID</param>
        /// <param name="lineColor">线的颜色</param>
        /// <param name="lineWidth">线宽度</param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackLine(double longitude, double latitude, string pointID,string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // Playback draws one corrected point per call and carries the point's name and
                // icon, so the same ".png" suffix rule as for markers applies.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                pngName = pngName + ".png";
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
                {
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
        /// 删除轨迹回放线
        /// </summary>
        /// <returns></returns>
        public bool MapControl_MapDeleteTrackLine()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Clears the playback line with one script call; no identifier is passed.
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
        /// 绘制轨迹回放一次绘制所有点
        /// </summary>
        /// <param name="points">点集合</param>
        /// <param name="lineID">轨迹线ID</param>
        /// <param name="lineColor">线的颜色</param>
        /// <param name="lineWidth">线宽度</param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackAllLine(string points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // Unlike the single-point methods, the points string is not corrected in C#.
                pngName = pngName + ".png";
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
                {
                    // The raw points string and the two current offsets are passed as separate
                    // arguments, followed by color, width, id, name and icon.
                    axGoogleMap.Document.InvokeScript("DrawTrackAllLine", new object[] { points, _correctLongitude, _correctLatitude, ColorTranslator.ToHtml(cLineColor), lineWidth, pointID, pointName, pngName });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 画区域
        /// </summary>
        /// <param name="points">点坐标集合</param>
        /// <param name="regionID">区域ID</param>
        /// <param name="regionColor">区域颜色</param>
        /// <param name="lineWidth">线宽度</param>
        /// <returns></returns>
        public bool MapControl_AddRegion(string points, string regionID, int regionColor, short lineWidth)
        {
            try
            {
                Color cLineColor = Color.FromArgb(regionColor);
                this.Invoke(new Action(delegate
                {
                  // Region points are sent uncorrected, with the current offsets as separate
                  // arguments, in the same way as the full-track methods.
                  axGoogleMap.Document.InvokeScript("AddRegion", new object[] { points, _correctLongitude, _correctLatitude, regionID, ColorTranslator.ToHtml(cLineColor), lineWidth });
                }));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 显示区域
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <returns></returns>
        public bool MapControl_ShowRegion(string regionID)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Shows the region by its identifier only; the page resolves the identifier.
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
        /// 删除区域
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <returns></returns>
        public bool MapControl_DeleteRegion(string regionID)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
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
        /// 获取当前围栏的坐标集合
        /// </summary>
        /// <returns></returns>
        public string MapControl_GetCurrentRegionCoor()
        {
            try
            {
                string returnPoints = string.Empty;
                this.Invoke(new Action(delegate
                {
                    // The page returns the current fence as pairs of the form "lngplat" joined by
                    // 'F'.
                    object objPoints = axGoogleMap.Document.InvokeScript("GetCurrentRegionCoor");
                    if (objPoints != null && objPoints.ToString().Length > 0)
                    {
                        // For example, "116.405p39.902F116.5p40.0" with offsets 0.005 and 0.002
                        // becomes "116.4p39.9F116.495p39.998".
                        string[] lnglatArray = objPoints.ToString().Split(new char[] { 'F' });
                        foreach (string lnglat in lnglatArray)
                        {
                            // A pair without 'p' throws IndexOutOfRangeException. Invoke passes
                            // that back, and the catch returns an empty string, discarding any
                            // pairs already converted.
                            double longitude = StringToDouble(lnglat.Split(new char[] { 'p' })[0]) - _correctLongitude;
                            double latitude = StringToDouble(lnglat.Split(new char[] { 'p' })[1]) - _correctLatitude;
                            if (string.IsNullOrEmpty(returnPoints))
                            {
                                // The first pair has no leading 'F', so the output keeps the same
                                // shape as the input. Numbers are formatted with the current
                                // culture by string.Format, not through DoubleToString.
                                returnPoints += string.Format("{0}p{1}", longitude, latitude);
                            }
                            else
                            {
                                returnPoints += string.Format("F{0}p{1}", longitude, latitude);
                            }
                        }
                    }
                }));
                return returnPoints;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取地图中心点
        /// </summary>
        public string MapControl_GetCenterPoint()
        {
            try
            {
                object objPoint = null;
                this.Invoke(new Action(delegate
                {
                    // The centre comes back from the page as one "lngplat" string in the page's
                    // system.
                    objPoint = axGoogleMap.Document.InvokeScript("GetCenterPoint");
                }));
                if (objPoint != null)
                {
                    string strPoint = objPoint.ToString();
                    // The offsets are subtracted so the caller sees its own coordinates. A string
                    // without 'p' throws, and the catch turns that into an empty result.
                    double longitude = StringToDouble(strPoint.Split('p')[0]) - _correctLongitude;
                    double latitude = StringToDouble(strPoint.Split('p')[1]) - _correctLatitude;
                    return string.Format("{0}p{1}", longitude, latitude);
                }
                // A null script result also yields an empty string, the same as a failure.
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置地图中心点
        /// </summary>
        public bool MapControl_SetCenterPoint(double longitude, double latitude)
        {
            try
            {
                // The corrected pair is passed to SetCenterPoint longitude first, unlike the
                // marker calls, which pass latitude first.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                this.Invoke(new Action(delegate
                {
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
        /// 设置地图Zoom
        /// </summary>
        public bool MapControl_SetMapZoom(int zoom)
        {
            try
            {

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 地图控件各种操作事件工具条
        /// </summary>
        public void MapControl_MapOperateEvent(UrlOperateTool operateTool)
        {
            try
            {
                // "reset" is also the result for any enum value not listed in the switch.
                string strOperate = "reset";
                switch (operateTool)
                {
                    case UrlOperateTool.XLI_RESET:
                        strOperate = "reset";
                        break;
                    case UrlOperateTool.XLI_ZOOM_OUT:
                        strOperate = "zoomout";
                        break;
                    case UrlOperateTool.XLI_ZOOM_IN:
                        strOperate = "zoomin";
                        break;
                    case UrlOperateTool.XLI_PAN:
                        strOperate = "pan";
                        break;
                    case UrlOperateTool.XLI_FULLSCREEN:
                        strOperate = "full";
                        break;
                    case UrlOperateTool.XLI_CENTER:
                        strOperate = "center";
                        break;
                    case UrlOperateTool.XLI_DISTANCE:
                        strOperate = "distance";
                        break;
                    case UrlOperateTool.XLI_AREA:
                        strOperate = "area";
                        break;
                    case UrlOperateTool.XLI_DRAWREGION:
                        strOperate = "drawRegion";
                        break;                    
                    case UrlOperateTool.XLI_ADDPOINT:
                        strOperate = "drawPoint";
                        break;
                    case UrlOperateTool.XLI_LOCATION:
                        strOperate = "drawLocation";
                        break;

                }
                this.Invoke(new Action(delegate
                {
                    // The chosen mode names the page's mouse behaviour, for example "distance" for
                    // measuring or "drawRegion" for fence drawing. The page later reports the
                    // outcome through the JavaScrip_ callbacks.
                    axGoogleMap.Document.InvokeScript("SetMouseOperate", new object[] { strOperate });
                    // The mode is written to the BusinessCenter log with level 4. The catch writes
                    // the message and stack trace with level 0 and returns nothing to the caller.
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl",4,"SetMouseOperate:" + strOperate);
                }));
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("UCMapControl.SetMouseOperate", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 设置默认围栏颜色
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public bool MapControl_SetRegionColor(int color)
        {
            try
            {
                // The int is converted to an HTML color string the same way as line colors, for
                // example 0x00FF00 becomes "#00FF00".
                Color cColor = Color.FromArgb(color);
                this.Invoke(new Action(delegate
                {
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
        /// 更新围栏颜色
        /// </summary>
        /// <param name="regionID">区域ID</param>
        /// <param name="color">颜色</param>
        /// <returns></returns>
        public bool MapControl_UpdateRegionColor(string regionID,int color)
        {
             try
             {
                 Color cColor = Color.FromArgb(color);
                 this.Invoke(new Action(delegate
                 {
                     // Recolors an existing fence by regionID; returns true whenever the script
                     // call completes.
                     axGoogleMap.Document.InvokeScript("UpdateRegionColor", new object[] { regionID,ColorTranslator.ToHtml(cColor) });
                 }));
                return true;
             }
             catch
             {
                 return false;
             }
        }

        /// <summary>
        /// 清除地图当前操作痕迹
        /// </summary>
        public bool MapControl_ClearOperateTrack()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Clears whatever the current mouse operation has drawn, such as measurement
                    // lines.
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
        /// 地图指定点是否在可视区域范围内
        /// </summary>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <returns>TRUE在可视区域范围内,FALSE不在可视区域范围内</returns>
        public bool MapControl_IsViewPoint(double longitude, double latitude)
        {
            try
            {
                // Starts as boxed false so that a failed script call still leaves a value to
                // parse.
                object bView = false;
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                this.Invoke(new Action(delegate
                {
                    // The corrected pair is passed longitude first.
                    bView = axGoogleMap.Document.InvokeScript("IsViewPoint", new object[] { longitude, latitude });
                }));
                // bool.Parse accepts "true" or "false" in any letter case. A null result throws
                // NullReferenceException on ToString, and other text throws FormatException; both
                // are caught and reported as false.
                return bool.Parse(bView.ToString());
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 刷新地图
        /// </summary>
        public void MapControl_MapRefresh()
        {
            try
            {
                // Nothing happens until MapControl_SetParameter has set _isRight to true. Errors
                // are swallowed, so a failed refresh is silent.
                if (_isRight)
                {
                    string strPath = Assembly.GetExecutingAssembly().Location;
                    // Cuts the assembly file name off its full path at the last backslash, leaving
                    // the directory the page files are looked up in.
                    strPath = strPath.Substring(0, strPath.LastIndexOf("\\"));
                    string MapFileName = string.Format("{0}\\GoogleMapLocalJScrip\\map.html",strPath);
                    // For example, it produces "<assembly
                    // dir>\GoogleMapLocalJScrip\map.html?path=D:\Maps\Town". _mapPath is inserted
                    // as it stands, without URL encoding.
                    MapFileName = string.Format("{0}?path={1}", MapFileName, _mapPath);
                    axGoogleMap.Navigate(MapFileName);
                    // Re-applies the stored city's offsets so conversions match the city chosen
                    // with the last parameters.
                    Google_RectifyCoor(_correctCityName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="xmlPara">XML参数</param>
        public void MapControl_SetParameter(string xmlPara)
        {
            try
            {
                string strMapPath = string.Empty;
                if (xmlPara.Contains("@"))
                {
                    string[] strArray = xmlPara.Split(new char[] { '@' });
                    // Exactly one '@' is needed. With more than one, the split gives more than two
                    // parts, nothing is applied, and _isRight keeps its old value.
                    if (strArray.Length == 2)
                    {
                        SetXMLParam(strArray[0]);
                        // TryParse writes false to _isRight when the text is not "true" or
                        // "false", so a malformed flag disables loading.
                        bool.TryParse(strArray[1], out _isRight);
                    }
                }
            }
            catch
            {
            }
        }

        private void SetXMLParam(string xml)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    // Deserialize returns null on any XML or schema error, which the null check
                    // below turns into doing nothing.
                    MapParameter mapParameter = Deserialize<MapParameter>(xml);
                    if (mapParameter != null && mapParameter.parameters != null)
                    {
                        // For example, "D:\Maps\Town\index.googleMap" gives the map directory
                        // "D:\Maps\Town".
                        _mapPath = mapParameter.parameters[0].Value;
                        // If the value has no backslash, LastIndexOf gives -1 and Substring
                        // throws. _mapPath then keeps the full value, and the city step below is
                        // skipped.
                        _mapPath = _mapPath.Substring(0, _mapPath.LastIndexOf("\\"));
                        // The city is read only when the XML says there are two parameters.
                        // Otherwise the offsets keep whatever values they had before.
                        if (mapParameter.parameterCount == 2)
                        {
                            _correctCityName = mapParameter.parameters[1].Value;
                            // An unknown city resets both offsets to zero, so coordinates pass
                            // through unchanged.
                            if (_rectifyCoor.ContainsKey(_correctCityName))
                            {
                                CityInfo cityInfo = _rectifyCoor[_correctCityName];
                                _correctLongitude = cityInfo.Longitude;
                                _correctLatitude = cityInfo.Latitude;
                            }
                            else
                            {
                                _correctLongitude = 0;
                                _correctLatitude = 0;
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
        /// 获取地图地址
        /// </summary>
        /// <returns></returns>
        public string MapControl_GetParameter()
        {
            if (_isExistConfig)
            {
                // Describes the parameters this plugin wants to the settings UI as serialized
                // MapParameter XML: a map path with suffix "googleMap", and a city name when the
                // config file was read.
                MapParameter mapParameter = new MapParameter();
                mapParameter.parameterCount = 2;
                mapParameter.mapPluginName = "GoogleMapLocalJScrip";
                List<Parameter> paraList = new List<Parameter>();
                Parameter para = new Parameter();
                para.ParameterName = "GoogleLocalMapPath";
                para.IsPath = true;
                para.IsChoose = false;
                para.Value = "";
                para.Suffix = "googleMap";
                mapParameter.parameters.Add(para);

                Parameter para1 = new Parameter();
                para1.ParameterName = "GoogleLocalCityName";
                para1.IsPath = false;
                para1.Value = "";
                // The city becomes a choice list only when the table has entries; each city name
                // becomes one ChooseArray option, in the dictionary's enumeration order.
                if (_rectifyCoor.Count > 0)
                {
                    para1.IsChoose = true;
                    List<ChooseArray> listCity = new List<ChooseArray>();
                    foreach (KeyValuePair<string, CityInfo> kvp in _rectifyCoor)
                    {
                        ChooseArray chooseArray = new ChooseArray();
                        chooseArray.Choose = kvp.Key;
                        listCity.Add(chooseArray);
                    }
                    para1.parameters = listCity;
                }
                else
                {
                    para1.IsChoose = false;
                }
              
                mapParameter.parameters.Add(para1);
                // Serialize returns an empty string if serialization fails.
                return Serialize(mapParameter);
            }
            else
            {
                // Without GoogleConfig.xml only the path parameter is added, so SetXMLParam later
                // never sees a city, and the offsets stay at zero unless an earlier call set them.
                MapParameter mapParameter = new MapParameter();
                mapParameter.parameterCount = 2;
                mapParameter.mapPluginName = "GoogleMapLocalJScrip";
                List<Parameter> paraList = new List<Parameter>();
                Parameter para = new Parameter();
                para.ParameterName = "GoogleLocalMapPath";
                para.IsPath = true;
                para.IsChoose = false;
                para.Value = "";
                para.Suffix = "googleMap";
                 mapParameter.parameters.Add(para);
                return Serialize(mapParameter);
            }
        }
 

        /// <summary>
        /// 设置鹰眼控件显示与否
        /// </summary>
        private void MapControl_MapEagleShowOrHide(bool bShow)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Toggles the overview map through the page's EagleMapShowOrHide; failures are
                    // ignored.
                    axGoogleMap.Document.InvokeScript("EagleMapShowOrHide", new object[] { bShow });
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        ///  地图显示到指定区域
        /// </summary>
        /// <param name="points">坐标点1p1F坐标点2p2F坐标点3p3... </param>
        public void MapControl_SetMapCenterRegion(string points)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // With a null points argument, Contains still runs because & does not
                    // short-circuit. The resulting exception is caught below, and nothing is sent.
                    if (!string.IsNullOrEmpty(points) & points.Contains("p"))
                    {
                        string lefttoppoints = "";
                      
                        string[] pointArray = points.ToString().Split(new char[] { 'p' });
                        // Expects exactly four 'p'-separated numbers: west longitude, north
                        // latitude, east longitude, south latitude. Any other count sends nothing.
                        if (pointArray.Length == 4)
                        {
                            // The offsets are added, moving the rectangle into the page's system.
                            double dLongitudeMin = StringToDouble(pointArray[0]) + _correctLongitude;
                            double dLatitudeMax = StringToDouble(pointArray[1]) + _correctLatitude;
                            double dLongitudeMax = StringToDouble(pointArray[2]) + _correctLongitude;
                            double dLatitudeMin = StringToDouble(pointArray[3]) + _correctLatitude;

                            // DoubleToString forces '.' as the decimal separator, so the page gets
                            // the same text under any culture.
                            string strLongitudeMin = DoubleToString(dLongitudeMin);
                            string strLatitudeMin = DoubleToString(dLatitudeMax);
                            string strLongitudeMax = DoubleToString(dLongitudeMax);
                            string strLatitudeMax = DoubleToString(dLatitudeMin);
                            // Builds a closed ring of five corners that starts and ends at
                            // west-north: (W,N), (W,S), (E,S), (E,N), (W,N). strLatitudeMin holds
                            // the north value and strLatitudeMax the south. For example,
                            // "116p40p117p39" with zero offsets gives
                            // "116p40F116p39F117p39F117p40F116p40".
                            lefttoppoints = string.Format("{0}p{1}F{2}p{3}F{4}p{5}F{6}p{7}F{8}p{9}",
                            strLongitudeMin, strLatitudeMin,
                            strLongitudeMin, strLatitudeMax,
                            strLongitudeMax, strLatitudeMax,
                            strLongitudeMax, strLatitudeMin,
                            strLongitudeMin, strLatitudeMin);


                            axGoogleMap.Document.InvokeScript("SetMapCenterRegion", new object[] { lefttoppoints });
                        }
                    }
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 得到地图显示当前区域点集合
        /// </summary>
        public void MapControl_GetMapCenterRegion()
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // The script's return value is discarded, and this method reports nothing
                    // itself.
                    axGoogleMap.Document.InvokeScript("GetMapCenterRegion");
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 判断是否在鹰眼图
        /// </summary>
        /// <returns></returns>
        private bool isEagleView()
        {
            try
            {
                // This script call is made directly rather than through Invoke. A null result or
                // text other than true or false throws and yields false.
                return bool.Parse(this.axGoogleMap.Document.InvokeScript("isEagleView").ToString());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加巡更路线上巡更点
        /// </summary>
        /// <param name="lineGuid">线ID</param>
        /// <param name="locationGuid">巡更地点ID</param>
        /// <param name="locationName">巡更地点名称</param>
        /// <param name="color">巡更路线颜色</param>
        /// <param name="EndTime">截止时间</param>
        /// <param name="description">巡更说明</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <returns></returns>
        public bool MapControl_MapAddLocation(string lineGuid, string locationGuid, string locationName, string color, string EndTime, string description, double longitude, double latitude)
        {
            try
            {
                // Only the location's own position is corrected here; the line's points go through
                // getRightCoordinates when the line is added.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                bool bAdd = false;
                this.Invoke(new Action(delegate
                {
                    // Argument order is latitude, longitude, a fixed 16, line id, location id,
                    // color, name and three empty strings. EndTime and description are not among
                    // the arguments.
                    object value = axGoogleMap.Document.InvokeScript("AddPatrolLocation", new object[] { latitude, longitude,16,lineGuid, locationGuid,color, locationName,"", "", "" });
                    // As with markers, only a script result of "1" counts as added.
                    if (value != null && value.ToString() == "1")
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
        /// 删除巡更路线（包含巡更路线上所以巡更点）
        /// </summary>
        /// <param name="lineGuid">路线ID</param>
        /// <returns></returns>
        public bool MapControl_MapDeletePatrolLine(string lineGuid)
        {
            try
            {
                this.Invoke(new Action(delegate
                {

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
        /// 更新巡更路线上巡更点信息
        /// </summary>
        /// <param name="lineGuid">巡更ID</param>
        /// <param name="locationGuid">地点ID</param>
        /// <param name="locationName">地点名称</param>
        /// <param name="color">颜色</param>
        /// <param name="time">更新时间</param>
        /// <param name="description">巡更说明</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <returns></returns>
        public bool MapControl_MapUpdateLocation(string lineGuid, string locationGuid, string locationName, string color, string time, string description, double longitude, double latitude)
        {
            try
            {
                // A zero in either coordinate skips correction for both, the same rule as the
                // marker updates.
                if (longitude != 0 && latitude != 0)
                {
                    Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                }
                this.Invoke(new Action(delegate
                {

                    // Unlike the add call, this one passes time and description through to the
                    // page.
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLocation", new object[] { latitude, longitude,lineGuid, locationGuid,color,locationName,time,description });

                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加新巡更路线
        /// </summary>
        /// <param name="lineGuid">ID</param>
        /// <param name="lineColor">颜色</param>
        /// <param name="lineName">名称</param>
        /// <param name="points">坐标集合</param>
        /// <returns></returns>
        public bool MapControl_AddLine(string lineGuid, string lineColor, string lineName, string points)
        {
            try
            {
                // The parsed color is discarded; the call only checks the text. A string FromHtml
                // cannot parse makes it throw, so the method returns false before any script runs.
                ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(delegate
                {

                  // The line's points are corrected into the page's system first; lineColor is
                  // passed as the caller's text, not normalized.
                  axGoogleMap.Document.InvokeScript("AddPatrolLine", new object[] { lineGuid, lineColor, lineName, getRightCoordinates(points) });

                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        private string getRightCoordinates(string points)
        {
            StringBuilder sb = new StringBuilder();

            // Points are separated by "<>", and each point has four fields separated by two
            // apostrophes, with longitude and latitude in the last two fields.
            string[] pointArrays = Regex.Split(points, "<>");
            // Input with no "<>" at all yields an empty string, even when it holds one well-formed
            // point.
            if (pointArrays.Length <= 1)
                return sb.ToString();
            foreach (string str in pointArrays)
            {
                string[] strArr = Regex.Split(str, "''");
                // Segments without exactly four fields are dropped, including the empty piece
                // after a trailing "<>".
                if (strArr.Length == 4)
                {
                    sb.Append(strArr[0]);
                    sb.Append("''");
                    sb.Append(strArr[1]);
                    sb.Append("''");
                    double dlne = ClientConfig.AppConfig.GetInstance.StringToDouble(strArr[2]);
                    double dlat = ClientConfig.AppConfig.GetInstance.StringToDouble(strArr[3]);
                    // For example, "a''b''116.4''39.9<>" with offsets 0.005 and 0.002 gives
                    // "a''b''116.405''39.902<>". The first two fields are copied unchanged.
                    Google_GetCoordinateRightToGoogle(ref dlne,ref dlat);
                    // Parsing and formatting here use the ClientConfig AppConfig helpers rather
                    // than this class's StringToDouble and DoubleToString.
                    sb.Append(ClientConfig.AppConfig.GetInstance.DoubleToString(dlne));
                    sb.Append("''");
                    sb.Append(ClientConfig.AppConfig.GetInstance.DoubleToString(dlat));
                    sb.Append("<>");
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// 更新巡更路线信息
        /// </summary>
        /// <param name="lineGuid">ID</param>
        /// <param name="lineColor">路线颜色</param>
        /// <param name="lineName">名称</param>
        /// <returns></returns>
        public bool MapControl_UpdateLine(string lineGuid, string lineColor, string lineName)
        {
            try
            {
                // Validates lineColor in the same way as MapControl_AddLine before anything is
                // sent.
                ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(delegate
                {

                    // lineColor appears twice in the argument list, in the second and fourth
                    // positions.
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLine", new object[] { lineGuid, lineColor, lineName,lineColor });

                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 编辑修改路线,点击后出现锚点，锚点可拉动，
        /// </summary>
        /// <param name="lineGuid">ID</param>
        /// <param name="lineColor">路线颜色</param>
        /// <param name="lineName">名称</param>
        /// <param name="points">坐标集合</param>
        /// <param name="editable">是否可编辑</param>
        /// <returns></returns>
        public bool MapControl_EnablePatrolLineEditable(string lineGuid, string lineColor, string lineName, string points, bool editable)
        {
            try
            {
                // Validates the color text first. The points string is then sent without offset
                // correction, unlike MapControl_AddLine.
                ColorTranslator.FromHtml(lineColor);
                this.Invoke(new Action(delegate
                {

                    axGoogleMap.Document.InvokeScript("EnablePatrolLineEditable", new object[] { lineGuid, lineColor, lineName,points,editable });

                }));
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 显示轨迹
        /// </summary>
        /// <param name="lineGuid">ID</param>
        /// <returns></returns>
        public bool MapControl_ShowPatrolLine(string lineGuid)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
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
        /// 取消已修改的巡更点
        /// </summary>
        /// <param name="lineGuid">轨迹线ID</param>
        /// <param name="locationGuid">巡更点ID</param>
        /// <returns></returns>
        public bool MapControl_CancelUpdateLocation(string lineGuid, string locationGuid,bool isAdd,string lineColor)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // Passes isAdd and lineColor through, so the page can restore the location.
                    axGoogleMap.Document.InvokeScript("CancelUpdatePatrolLocation", new object[] { lineGuid, locationGuid,isAdd,lineColor });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制轨迹回放一次绘制所有点
        /// </summary>
        /// <param name="points">点集合</param>
        /// <param name="lineID">轨迹线ID</param>
        /// <param name="lineColor">线的颜色</param>
        /// <param name="lineWidth">线宽度</param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackAllLineWithMarker(string points,string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // Same argument layout as MapControl_MapDrawTrackAllLine: raw points plus the
                // current offsets, then color, width, id, name and icon; only the page function
                // differs.
                pngName = pngName + ".png";
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
                {
                    axGoogleMap.Document.InvokeScript("DrawTrackAllLineWithMarker", new object[] { points, _correctLongitude, _correctLatitude, ColorTranslator.ToHtml(cLineColor), lineWidth, pointID, pointName, pngName });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 更新路线颜色
        /// </summary>
        public bool MapControl_UpdatePatrolLineColor(string lineGuid, string lineColor)
        {
            try
            {
                this.Invoke(new Action(delegate
                {
                    // The color text is passed without the FromHtml check the other line methods
                    // perform.
                    axGoogleMap.Document.InvokeScript("UpdatePatrolLineColor", new object[] { lineGuid, lineColor });
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool MapControl_MapDrawTrackLineWithTip(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth, string time, string preNodeGpsTime)
        {
            try
            {
                // Like MapControl_MapDrawTrackLine, it corrects and draws one point, then adds the
                // point's time and the previous GPS time as extra script arguments.
                Google_GetCoordinateRightToGoogle(ref longitude, ref latitude);
                pngName = pngName + ".png";
                Color cLineColor = Color.FromArgb(lineColor);
                this.Invoke(new Action(delegate
                {
                    axGoogleMap.Document.InvokeScript("DrawTrackLineWithTip", new object[] { latitude, longitude, pointID, ColorTranslator.ToHtml(cLineColor), lineWidth, pointName, pngName ,time,preNodeGpsTime});
                }));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 支持巡更路线
        /// </summary>
        public bool IsSupportPatrolLline
        {
            get { return true; }
        }

         /// <summary>
        /// JavaScrip调用C#方法，Result返回点击Marker的返回值 
        /// </summary>
        public void JavaScrip_MarkerLeftButtonClick(string result)
        {
            try
            {
                // An empty result is dropped. A null result throws on Length and is swallowed.
                if (mapCallBackInfo != null && result.Length > 0)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_ELEMENTEVENT, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#方法，MARKER的编号
        /// </summary>
        public void JavaScrip_MarkerRightButtonClick(string DeviceCode)
        {
            try
            {
                if (DeviceCode != "" && mapCallBackInfo != null)
                {
                    // A null code is not equal to "", so it is forwarded.
                    mapCallBackInfo((int)AM_MapCallBack.MAP_RIGHTMENU, DeviceCode);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#方法，返回鼠标定位时的经纬度
        /// </summary>
        public void JavaScrip_GetPoint(string lnglat)
        {
            try
            {
                // The page sends "lngplat" in its own system; a missing 'p' throws and is
                // swallowed.
                string[] lnglatArray = lnglat.Split(new char[] { 'p' });
                double longitude = StringToDouble(lnglatArray[0]);
                double latitude = StringToDouble(lnglatArray[1]);
                // Subtracting the offset gives the caller's system; for example, "116.405p39.902"
                // with offsets 0.005 and 0.002 gives 116.4 and 39.9.
                Google_GetCoordinateGoogleToRight(ref longitude, ref latitude);
                // Produces, for example, "X:116.4,Y:39.9": up to six decimals are kept and
                // trailing zeros are dropped.
                string strGPS = string.Format("X:{0},Y:{1}", longitude.ToString("0.######"), latitude.ToString("0.######"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_ELEMENTEVENT, strGPS);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#方法，返回测量距离结果
        /// </summary>
        public void JavaScrip_MeasureDistance(double dLen)
        {
            try
            {
                // Two decimals at most, for example 1234.567 becomes "1234.57" and 1200 becomes
                // "1200".
                string strDistince = string.Format("{0}", dLen.ToString("0.##"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_DISTANCE, strDistince);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#方法，返回测量区域结果
        /// </summary>
        public void JavaScrip_MeasureArea(double dArea)
        {
            try
            {
                // Same "0.##" rounding as distances, but sent with the MAP_AREA code.
                string strDistince = string.Format("{0}", dArea.ToString("0.##"));
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_AREA, strDistince);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 鼠标在地图上移动JavaScrip调用C#方法，返回鼠标所在经纬度
        /// </summary>
        public void JavaScrip_MapMouseMove(string Result)
        {
            try
            {
                // Input without 'p' is ignored silently rather than forwarded.
                if (mapCallBackInfo != null && Result.Contains("p"))
                {
                    string[] lnglatArray = Result.Split(new char[] { 'p' });
                    double longitude = StringToDouble(lnglatArray[0]);
                    double latitude = StringToDouble(lnglatArray[1]);
                    Google_GetCoordinateGoogleToRight(ref longitude, ref latitude);
                    // The separator here is two spaces, not the comma used by JavaScrip_GetPoint,
                    // so the two payloads have different formats.
                    string strSite = string.Format("X:{0}  Y:{1}", longitude.ToString("0.######"), latitude.ToString("0.######"));
                    mapCallBackInfo((int)AM_MapCallBack.MAP_MOUSEMOVE, strSite);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#绘制区域完成后的返回值
        /// </summary>
        public void JavaScrip_ReturnDrawRegion(string result)
        {
            try
            {
                // Needs at least one 'F' and one 'p', so a region with a single point is never
                // reported.
                if (mapCallBackInfo != null && result.ToString().Length > 0&&result.Contains("F")&&result.Contains("p"))
                {
                    string lefttoppoints = "";
                    string[] strpoints = result.ToString().Split(new char[] {'F' });
                    foreach (string points in strpoints)
                    {
                        // Each "lngplat" pair loses the offset. For example,
                        // "116.405p39.902F116.5p40.0" with offsets 0.005 and 0.002 becomes
                        // "116.4p39.9F116.495p39.998".
                        double dLongitude = StringToDouble(points.Split(new char[] { 'p' })[0]) - _correctLongitude;
                        double dLatitude = StringToDouble(points.Split(new char[] { 'p' })[1]) - _correctLatitude;
                        if (string.IsNullOrEmpty(lefttoppoints))
                        {
                            lefttoppoints += string.Format("{0}p{1}", dLongitude, dLatitude);
                        }
                        else
                        {
                            lefttoppoints += string.Format("F{0}p{1}", dLongitude, dLatitude);
                        }
                    }
                    // The callback is raised only after every pair has converted; one bad pair
                    // aborts the whole report.
                    mapCallBackInfo((int)AM_MapCallBack.MAP_DRAW_REGION, lefttoppoints);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#获取绘制围栏内车辆
        /// </summary>
        public void JavaScrip_ReturnMarkerByRegion(string result)
        {
            try
            {
                if (mapCallBackInfo != null)
                {
                    // The text is forwarded as it arrives, without conversion or an emptiness
                    // check.
                    mapCallBackInfo((int)AM_MapCallBack.Map_RETURN_DEVICES, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#绘制地址点完成后的返回值
        /// </summary>
        public void JavaScrip_ReturnDrawPoint(string result)
        {
            try
            {
                // A drawn point arrives as "lngFlat", separated by 'F' rather than 'p'.
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    string[] strpoints = result.ToString().Split(new char[] { 'F' });
                    double dLongitude = StringToDouble(strpoints[0]) - _correctLongitude;
                    double dLatitude = StringToDouble(strpoints[1]) - _correctLatitude;
                    // The reply keeps the 'F' separator and uses current-culture formatting with
                    // full precision.
                    string location = string.Format("{0}F{1}", dLongitude, dLatitude);
                    mapCallBackInfo((int)AM_MapCallBack.MAP_DRAW_POINT, location);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#绘制巡更点完成后的返回值
        /// </summary>
        public void JavaScrip_ReturnDrawLocation(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    string[] strpoints = result.ToString().Split(new char[] { 'F' });
                    double dLongitude = StringToDouble(strpoints[0]) - _correctLongitude;
                    double dLatitude = StringToDouble(strpoints[1]) - _correctLatitude;
                    // Eight decimals at most; sent with the same Map_RETURN_DEVICES code as
                    // JavaScrip_ReturnMarkerByRegion.
                    string location = string.Format("{0}F{1}", dLongitude.ToString("0.########"), dLatitude.ToString("0.########"));
                    mapCallBackInfo((int)AM_MapCallBack.Map_RETURN_DEVICES, location);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#修改巡更点
        /// </summary>
        public void JavaScrip_UpdateLocation(string locationGuid)
        {
            try
            {

                // An empty id is dropped; a null id throws on ToString and is swallowed.
                if (mapCallBackInfo != null && locationGuid.ToString().Length > 0)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_UPDATE_PATROL, locationGuid);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#绘制巡更点完成后的返回值
        /// </summary>
        public void JavaScrip_OnlyReturnDrawLocation(string result)
        {
            try
            {
                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("F"))
                {
                    string[] strpoints = result.ToString().Split(new char[] { 'F' });
                    double dLongitude = StringToDouble(strpoints[0]) - _correctLongitude;
                    double dLatitude = StringToDouble(strpoints[1]) - _correctLatitude;
                    // The third 'F' part is appended unchanged. Input with fewer than three parts
                    // throws, is swallowed, and raises no event.
                    string location = string.Format("{0}F{1}F{2}", dLongitude.ToString("0.########"), dLatitude.ToString("0.########"),strpoints[2]);
                    mapCallBackInfo((int)AM_MapCallBack.MAP_DRAW_ONLYRETURNLOCATION, location);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#获取当前地图显示的区域
        /// </summary>
        public void JavaScrip_GetMapCenterRegion(string result)
        {
            try
            {

                if (mapCallBackInfo != null && result.ToString().Length > 0 && result.Contains("p"))
                {
                   string lefttoppoints = "";
                    string[] strpoints = result.ToString().Split(new char[] { 'p' });
                    // Exactly four 'p' parts are needed: west longitude, north latitude, east
                    // longitude, south latitude, in the page's system.
                    if (strpoints.Length == 4)
                    {
                        double dLongitudeMin = StringToDouble(strpoints[0]) - _correctLongitude;
                        double dLatitudeMax = StringToDouble(strpoints[1]) - _correctLatitude;
                        double dLongitudeMax = StringToDouble(strpoints[2]) - _correctLongitude;
                        double dLatitudeMin = StringToDouble(strpoints[3]) - _correctLatitude;

                        // The offsets are removed and the same four-part 'p' shape is returned,
                        // the inverse of the input MapControl_SetMapCenterRegion accepts.
                        lefttoppoints = string.Format("{0}p{1}p{2}p{3}",dLongitudeMin,dLatitudeMax,dLongitudeMax,dLatitudeMin);
                        mapCallBackInfo((int)AM_MapCallBack.MAP_CENTERREGION,  lefttoppoints);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#获取当前选中的车辆ID
        /// </summary>
        public void JavaScrip_GetMarkerID(string result)
        {
            try
            {

                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // Uses the MAP_RIGHTMENU code, the same one as
                    // JavaScrip_MarkerRightButtonClick.
                    mapCallBackInfo((int)AM_MapCallBack.MAP_RIGHTMENU, result);
                }
            }
            catch
            {
            }
        }

         /// <summary>
        /// JavaScrip调用C#获取当前选中的车辆坐标
        /// </summary>
        public void JavaScrip_GetMarkerPoint(string result)
        {
            try
            {

                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // The coordinate text is forwarded without the offset being subtracted.
                    mapCallBackInfo((int)AM_MapCallBack.MAP_UPDATEMARKERPOINT, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#获取当前拖动完车辆能，返回的车辆全路径坐标
        /// </summary>
        public void JavaScrip_GetMoveMarkerPoint(string result)
        {
            try
            {

                if (mapCallBackInfo != null && result.ToString().Length > 0)
                {
                    // Forwarded as it arrives; no offset is removed from the returned path.
                    mapCallBackInfo((int)AM_MapCallBack.MAPMOVEMARKERPOINT, result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// JavaScrip调用C#获取当前拖动完车辆后，返回的车辆ID
        /// </summary>
        public void JavaScrip_GetMoveMarkerID(string result)
        {
            try
            {

                // There is no length check here, so an empty id is forwarded too.
                if (mapCallBackInfo != null)
                {
                    mapCallBackInfo((int)AM_MapCallBack.MAP_MOVEMARKERID,result);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 初始化XML
        /// </summary>
        /// <returns></returns>
        private bool Google_InitRectifyXml()
        {
            try
            {
                 string strPath =Assembly.GetExecutingAssembly().Location;
                 // The config file is looked for next to the executing assembly, not in the
                 // current directory.
                 strPath = strPath.Substring(0, strPath.LastIndexOf("\\"));
                 string strRectifyFile = string.Format("{0}\\GoogleConfig.xml",strPath);

                 if (File.Exists(strRectifyFile))
                 {
                     XmlDocument docRegions = new XmlDocument();
                     docRegions.Load(strRectifyFile);
                     // The root must be a CorrectGooglePosition element. If it is missing,
                     // SelectSingleNode gives null, the access throws, and the method returns
                     // false.
                     XmlNodeList childList = docRegions.SelectSingleNode("CorrectGooglePosition").ChildNodes;
                     // Every child must be an element; a comment node fails the XmlElement cast
                     // and ends loading with false.
                     foreach (XmlElement CityEle in childList)
                     {
                         // Each element needs CityName, Longitude and Latitude attributes. A
                         // missing one throws, but entries added before it stay in the table.
                         string strCityName = CityEle.Attributes["CityName"].Value;
                         string strLongitude = CityEle.Attributes["Longitude"].Value;
                         string strLatitude = CityEle.Attributes["Latitude"].Value;

                         // For a duplicate city name the first entry wins; later ones are skipped.
                         if (_rectifyCoor != null && !_rectifyCoor.ContainsKey(strCityName))
                         {
                             CityInfo cityInfo = new CityInfo();
                             // A value StringToDouble cannot parse becomes 0, which means no
                             // offset for that axis.
                             cityInfo.Longitude = StringToDouble(strLongitude);
                             cityInfo.Latitude = StringToDouble(strLatitude);
                             _rectifyCoor.Add(strCityName, cityInfo);
                         }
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
        /// 修正数据
        /// </summary>
        /// <param name="strCityName"></param>
        /// <returns></returns>
        private bool Google_RectifyCoor(string strCityName)
        {
            try
            {
                // An empty or unknown city leaves the offsets unchanged and still returns true.
                if (strCityName != "" && _rectifyCoor.ContainsKey(strCityName))
                {
                    CityInfo cityCorrectInfo = _rectifyCoor[strCityName];
                    _correctLongitude = cityCorrectInfo.Longitude;
                    _correctLatitude = cityCorrectInfo.Latitude;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 地球坐标系转换到火星坐标
        /// </summary>
        /// <param name="dLongitude"></param>
        /// <param name="dLatitude"></param>
        private void Google_GetCoordinateRightToGoogle( ref double dLongitude, ref double dLatitude)
        {
            // Adds the offset. For example, with offsets 0.005 and 0.002, 116.4, 39.9 becomes
            // 116.405, 39.902. With zero offsets the values pass through unchanged.
            dLongitude = (dLongitude + _correctLongitude); 
            dLatitude = (dLatitude + _correctLatitude); 
        }

        /// <summary>
        /// 火星坐标转换到地球坐标系
        /// </summary>
        /// <param name="dLongitude"></param>
        /// <param name="dLatitude"></param>
        private void Google_GetCoordinateGoogleToRight(ref double dLongitude, ref double dLatitude)
        {
            // Exact inverse of Google_GetCoordinateRightToGoogle; 116.405, 39.902 returns to
            // 116.4, 39.9 with the same offsets.
            dLongitude = (dLongitude - _correctLongitude); 
            dLatitude = (dLatitude - _correctLatitude); 
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparamname="T"></typeparam>
        /// <paramname="s_Json"></param>
        /// <returns></returns>
        public T Deserialize<T>(string s)
        {
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the document from resolving external resources, such as
            // DTDs, while loading.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(s);
                // Deserializes from the root element node, so an XML declaration in the input does
                // not matter.
                XmlNodeReader reader = new XmlNodeReader(doc.DocumentElement);
                XmlSerializer ser = new XmlSerializer(typeof(T));
                object obj = ser.Deserialize(reader);
                return (T)obj;
            }
            catch
            {
                // Any parse or mapping error gives default(T), which is null for class types such
                // as MapParameter.
                return default(T);
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <paramname="classObject"></param>
        public string Serialize(object classObject)
        {
            try
            {
                //移除不需要的命名空间
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace stops XmlSerializer from adding its
                // default xsi and xsd namespace declarations.
                ns.Add("", "");
                XmlSerializer xmlSer = new XmlSerializer(classObject.GetType());

                StringWriter sw = new StringWriter();
                XmlWriterSettings settings = new XmlWriterSettings();
                // No XML declaration is written, so the text starts directly at the root element.
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;   //启用换行，否则全部都是挤在一行上
                settings.IndentChars = "\t";    //一个\t代表一个缩进，也可以是2个空格等等
                settings.NewLineChars = "\r\n";    //每一行结束后进行换行
                settings.NewLineHandling = System.Xml.NewLineHandling.None;    //对于有回车的文本处理方式，是否保持原回车，此处选NONE，会生成默认格式
                settings.NewLineOnAttributes = true; //每个属性新起一行
                XmlWriter writer = XmlWriter.Create(sw, settings);

                xmlSer.Serialize(writer, classObject, ns);
                return sw.ToString();
            }
            catch
            {
                // Any serialization failure, for example an unsupported type, is reported as an
                // empty string.
                return string.Empty;

            }
        }
   
        /// <summary>
        /// 地图加载完成
        /// </summary>
        private void axGoogleMap_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Page loads that complete while a timer is already pending share that timer, so
            // AddMapCompletedEvent fires once per two-second window.
            if (timer == null)
            {
                timer = new System.Windows.Forms.Timer();
                timer.Tick += new EventHandler(timer_Tick);
                // Two seconds, in milliseconds.
                timer.Interval = 2000;
                timer.Start();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (AddMapCompletedEvent != null)
            {
                // Raised on the UI thread, because a Windows Forms timer ticks on the thread that
                // owns the control.
                AddMapCompletedEvent();
            }
            // The timer is stopped, disposed and cleared after its first tick, making it one-shot
            // and letting the next DocumentCompleted create a new one.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// 将字符串转换为double如果转换失败，返回0
        /// </summary>
        /// <param name="strDouble">字符串</param>
        /// <returns>转换后的结果</returns>
        private double StringToDouble(string strDouble)
        {
            try
            {
                if (string.IsNullOrEmpty(strDouble))
                {
                    return 0;
                }

                // A fresh NumberFormatInfo has culture-independent settings; only the decimal
                // separator is copied from the current culture.
                NumberFormatInfo numberInfo = new NumberFormatInfo();
                numberInfo.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // NumberStyles.Any also accepts surrounding whitespace, a sign, grouping and an
                // exponent. For example, "116.4" under a '.' culture gives 116.4.
                return Double.Parse(strDouble, NumberStyles.Any, numberInfo);

            }
            catch
            {
                // Unparsable text such as "abc" becomes 0, which callers cannot tell apart from a
                // real zero coordinate.
                return 0;
            }
        }

        /// <summary>
        /// 将double装换为字符串
        /// </summary>
        /// <param name="doubleValue">double值</param>
        /// <returns>string字符串</returns>
        private string DoubleToString(double doubleValue)
        {
            try
            {
                // Finds the current culture's decimal separator so it can be replaced with '.'.
                string strFloatExcelyWrite = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                string value = doubleValue.ToString();
                if (value.Contains(strFloatExcelyWrite))
                {
                    // For example, under a culture using ',', 116.4 prints as "116,4" and is
                    // returned as "116.4".
                    return value.Replace(strFloatExcelyWrite, ".");
                }
                return value;
            }
            catch
            {
                return string.Empty;

            }
        }

        /// <summary>
        /// 浏览器地图保存成图片
        /// </summary>
        public void MapControl_SaveMapToBMP(bool bOpen)
        {
        }
    }
}

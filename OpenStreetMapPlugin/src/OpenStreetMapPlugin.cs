/*
 * A Windows Forms map control that draws a tiled web map and serves the host's map-plugin calls.
 * The host's MapControl_* methods add or change markers, interest points, follow lines, track
 * lines and regions held in this control's dictionaries and fields, then call Invalidate. Painting
 * goes through OnPaint to renderMap, which recomputes the visible tile window (topLeftTile,
 * bottomRightTile), draws the tiles and every overlay layer into an off-screen bitmap, and raises
 * DisplayedAreaChanged. Every geographic-to-pixel conversion reads that tile window, so results
 * describe the last painted frame. Mouse handlers pan, zoom, hit-test markers and collect
 * measurement or region points according to g_mouseStatus, and report to the host through
 * mapCallBackInfo with a numeric code and a string. MapControl_MapRefresh or SetDataProvider must
 * run first, because Zoom, the corner setters and painting all use tileManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MapPlugin;
using System.Drawing;
using System.IO;
using BusinessCenter;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace OpenStreetMapPlugin
{
    /// <summary>
    /// This class is a custom user control that shows the OpenStreetMap. 
    /// http://wiki.openstreetmap.org/wiki/Tutorials/JavaScript_map_using_OpenStreetMaps
    /// http://wiki.openstreetmap.org/wiki/Mercator
    /// </summary>
    [ComVisible(true)]
    public partial class OpenStreetMapPlugin : UserControl, IMapPlugin
    {
        /// <summary>
        /// Prefix joined to the method name in the log entries written by the catch blocks, giving
        /// for example "OpenStreetMapPlugin.MapControl_MapAddPoint".
        /// </summary>
        private string className="OpenStreetMapPlugin.";
        public delegate void CoordinateHandler(PointF coord);
        public delegate void CoordinatesHandler(PointF coord1, PointF coord2);
        /// <summary>
        /// Signature of DisplayedAreaChanged: the geographic top-left and bottom-right corners of
        /// the drawn area, plus the zoom level in use.
        /// </summary>
        public delegate void CoordinatesZoomHandler(PointF coord1, PointF coord2, int zoom);
        /// <summary>
        /// Backing delegate for mapCallBackInfo. Host notifications go through it with a numeric
        /// code and a payload: 0 cursor coordinate text, 1 measured distance, 2 measured area, 3
        /// marked region points, 4 displayed range, 6 and 7 right-clicked marker code and pixel, 8
        /// and 9 hovered marker code and pixel, 10 clicked coordinate.
        /// </summary>
        private MapCallBackEventHandler _MapCallBackEvent;
        /// <summary>
        /// Backing delegate for AddMapCompletedEvent. timer_Tick raises it once, about one second
        /// after MapControl_MapRefresh starts the timer.
        /// </summary>
        private AddMapCompletedEventHandler _AddMapCompletedEvent;

        /// <summary>
        /// Geographic center as (longitude, latitude). The CenterCoord setter keeps it strictly
        /// inside ±180 and ±90, but MapControl_MapRefresh writes this field directly.
        /// </summary>
        private PointF centerCoord = new PointF(0.0f, 0.0f);
        /// <summary>
        /// Current zoom level. Writes through Zoom are clamped to the tile manager's range.
        /// renderMap, the slider thumb and every coordinate conversion read this field.
        /// </summary>
        private int zoom = 1;
        /// <summary>
        /// Base folder, relative to the current directory unless it is configured as absolute.
        /// MapControl_SetParameter replaces it, MapControl_MapRefresh gives it to TileManager as
        /// the cache directory, and LoadImage reads icons from its Image subfolder.
        /// </summary>
        private String g_openStreetMapPath = @"Plugin\OSM";
        /// <summary>
        /// Tile source that MapControl_MapRefresh passes to TileManager. SetDataProvider takes its
        /// own value instead and leaves this field untouched.
        /// </summary>
        private String g_dataProvider = @"http://tile.openstreetmap.org/";

        //marter
        Dictionary<string, OverlayItem> g_marterOverlayItem = new Dictionary<string, OverlayItem>();
        //文字显示
        private Font g_MarterFont;
        //分组兴趣点
        Dictionary<string, OverlayItem> g_InterestPointOverlay = new Dictionary<string, OverlayItem>();

        //轨迹Marter
        // Starts as NormalOperate leaves it, the views' first tool (the tool bar's Pointer): a drag pans.
        UrlOperateTool g_mouseStatus = UrlOperateTool.Move;
        /// <summary>
        /// Icon that follows the track. MapControl_MapDrawTrackAllLine puts it on the last parsed
        /// point, and MapControl_MapDrawTrackLine moves it to each new point.
        /// </summary>
        OverlayItem g_TrackMarter;
        /// <summary>
        /// Track line, drawn with direction arrows. The track methods cap it at roughly 250 nodes.
        /// </summary>
        followLine g_TrackLine;
        /// <summary>
        /// Follow lines keyed by point code. MapControl_MapDrawFollowLine appends to them and trims
        /// each one to a length limit that shrinks as more lines exist.
        /// </summary>
        Dictionary<string, followLine> g_FollowLine = new Dictionary<string, followLine>();
        /// <summary>
        /// Distance-measure polyline. Left clicks build it while g_mouseStatus is Measure, and it
        /// is drawn without arrows.
        /// </summary>
        followLine g_DistanceLine;
        /// <summary>
        /// Region being drawn by left clicks. It is either an area measurement (ClearRegion status,
        /// IsMeasureArea true) or a marked region (Mark status), and it is drawn closed back to
        /// FirstPoint.
        /// </summary>
        RegionLine g_DrawRegion;
        /// <summary>
        /// Color for the next marked region. It is reset to red whenever a drawn region is cleared.
        /// </summary>
        Color g_DrawRegionColor = Color.Red;
        /// <summary>
        /// One-shot timer for the map-loaded notification. It is non-null only while that
        /// notification is pending.
        /// </summary>
        Timer timer;

        /// <summary>
        /// Corners of the marked area. Each setter recenters on the midpoint of both corners and
        /// picks a zoom that fits them, using the other corner's current value. These defaults
        /// therefore take part in the first assignment.
        /// </summary>
        private PointF topLeftCoord = new PointF(-179f, 85f);
        private PointF bottomRightCoord = new PointF(179f, -85f);

        /// <summary>
        /// Fractional tile indices of the control's top-left and bottom-right pixels, written only
        /// by renderMap. Pixel-coordinate conversions, the mouse handlers and
        /// MapControl_IsViewPoint read them, so they describe the last painted frame. Before the
        /// first paint they are (0, 0).
        /// </summary>
        private PointF topLeftTile = new PointF(0, 0);
        private PointF bottomRightTile = new PointF(0, 0);

        /// <summary>
        /// Geographic point under the left button when a Move-mode press started an action.
        /// MouseMove and MouseUp shift the center by its difference from the cursor's current
        /// coordinate.
        /// </summary>
        private PointF lastClickedCoord;
        private Point lastMouseClick;
        private Point actMousePosition;
        private Bitmap bitmap;

        /// <summary>
        /// Drag state that MouseDown sets from the modifier keys. The value none means no drag is
        /// in progress.
        /// </summary>
        private ActionType startedAction;
        private enum ActionType { none, move, mark }
        /// <summary>
        /// Exact key combinations compared with Control.ModifierKeys in MouseDown: no modifier
        /// starts a move, and Shift alone starts a mark. Mark is tested first, so if both settings
        /// are equal the result is always mark.
        /// </summary>
        private Keys moveModifiers = Keys.None;
        private Keys markModifiers = Keys.Shift;

        /// <summary>
        /// Fetches and caches tiles. It stays null until MapControl_MapRefresh or SetDataProvider
        /// runs. Zoom, the corner setters, painting and the mouse handlers all dereference it.
        /// </summary>
        private TileManager tileManager;

        //区域
        Dictionary<string, followLine> g_region = new Dictionary<string, followLine>();
        /// <summary>
        /// Initializes a new instance of the OpenStreetMapPlugin class.
        /// </summary>
        public OpenStreetMapPlugin()
        {
            // Wires the click, double-click, down, move, up and resize handlers. MouseWheel is
            // attached separately below.
            InitializeComponent();

            // Goes through the setter, which accepts (0, 0) and only invalidates, so no tile
            // manager is needed at this point.
            CenterCoord = new PointF(0.0f, 0.0f);
            this.MouseWheel += new MouseEventHandler(OpenStreetMapPlugin_MouseWheel);
            // Bold 15-pixel label font. DrawMarterOnMap and DrawTrackMarterOnMap measure text with
            // it to size each label's background box.
            g_MarterFont = new Font("Arial", 15, FontStyle.Bold,
          System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        }
        #region 受到地图插件信息回调 mapCallBackInfo
        /// <summary>
        /// 受到地图插件信息回调
        /// </summary>
        public event MapCallBackEventHandler mapCallBackInfo
        {
            add { _MapCallBackEvent += new MapCallBackEventHandler(value); }
            remove { _MapCallBackEvent -= new MapCallBackEventHandler(value); }
        }
        #endregion

        #region 地图初始化完成 AddMapCompletedEvent
        /// <summary>
        /// 地图初始化完成
        /// </summary>
        public event AddMapCompletedEventHandler AddMapCompletedEvent
        {
            add { _AddMapCompletedEvent += new AddMapCompletedEventHandler(value); }
            remove { _AddMapCompletedEvent -= new AddMapCompletedEventHandler(value); }
        }
        #endregion
        #region IMapPlugin 成员

        /// <summary>
        /// 是否需要进行配置
        /// </summary>
        public Boolean AppConfig
        {
            get { return true; }
           
        }

        public Boolean FullSize
        {
            get;
            set;
        }
        /// <summary>
        /// 地图插件名称
        /// </summary>
        public String MapPluginName
        {
            get { return "OpenStreetMap"; }
       
        }

        public bool EagleView
        {
            get
            {
                // Always false. The setter discards any value it is given.
                return false;
                
            }
            set
            {
               
            }
        }
        #endregion

        /// <summary>
        /// 初始化地图文件
        /// </summary>
        /// <param name="strMapFile"></param>
        /// <returns></returns>
        int MapControl_InitMapFile(String strMapFile,String strCityName)
        {
            // Only checks that the file exists: returns 0 when it does, and -1 when it does not or
            // when the check throws. Nothing is loaded.
            try
            {
                if (File.Exists(strMapFile))
                {
                    return 0;
                }
                else
                {
                    return -1;
                }


            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Sets the data provider and the directory for the cache.
        /// </summary>
        /// <param name="dataProvider">The data provider. The tiles are downloaded from this location.</param>
        /// <param name="cacheDirectory">The cache directory.</param>
        public void SetDataProvider(string dataProvider, string cacheDirectory)
        {
            // Replaces the tile manager wholesale. The current zoom is not re-clamped to the new
            // manager's range until Zoom is next set.
            this.tileManager = new TileManager(dataProvider, cacheDirectory);
            this.Invalidate();
        }

        /// <summary>
        /// Clears all overlay items. The map will be refreshed.
        /// </summary>
        public void ClearOverlayItems()
        {
            // Empties only the marker dictionary. Interest points, lines and regions stay on the
            // map.
            this.g_marterOverlayItem.Clear();
            this.Invalidate();
        }

        /// <summary>
        /// Adds an overlay item to the overlay list. The map will be refreshed.
        /// </summary>
        /// <param name="marterCode">marter code</param>
        /// <param name="marterLayer">overlay item</param>
        public void AddOverlayItem(string marterCode, OverlayItem marterLayer,bool IsMarter)
        {
            // A null item is ignored, and no refresh happens.
            if (marterLayer == null)
                return;
            // IsMarter picks the dictionary: true means markers, which the mouse hit-tests; false
            // means interest points. An existing code is overwritten, not rejected.
            if (IsMarter)
            {
                if (g_marterOverlayItem.ContainsKey(marterCode))
                {
                    g_marterOverlayItem[marterCode] = marterLayer;
                }
                else
                {
                    g_marterOverlayItem.Add(marterCode, marterLayer);
                }
            }
            else
            {
                if (g_InterestPointOverlay.ContainsKey(marterCode))
                {
                    g_InterestPointOverlay[marterCode] = marterLayer;
                }
                else
                {
                    g_InterestPointOverlay.Add(marterCode, marterLayer);
                }

            }
            this.Invalidate();
        }

        /// <summary>
        /// Removes an overlay item from the overlay list.
        /// </summary>
        /// <param name="marterCode">marter code</param>
        public bool RemoveOverlayItem(string marterCode,bool IsMarter)
        {
            // Removes the item without calling Invalidate, so it stays on screen until the next
            // repaint. Returns false when the code is absent from the chosen dictionary.
            if (IsMarter)
            {
                if (g_marterOverlayItem.ContainsKey(marterCode))

                    return g_marterOverlayItem.Remove(marterCode);
            }
            else
            {
                if (g_InterestPointOverlay.ContainsKey(marterCode))
                {
                    return g_InterestPointOverlay.Remove(marterCode);
                }
            }
            return false;
        }


        /// <summary>
        /// 渲染地图
        /// </summary>
        /// <param name="g">Graphic</param>
        private void renderMap(Graphics g)
        {
            // Any exception abandons the paint silently, including a null tileManager before
            // MapControl_MapRefresh. DisplayedAreaChanged is then not raised for that paint.
            try
            {
                // Fractional tile index of the center coordinate at the current zoom. The visible
                // window is built around it.
                PointF centerCoordInTile = TileCoordinatesConverter.GetTileIndex(Zoom, CenterCoord);

                // Number of tiles that fit across and down, as fractions. Example with 256×256
                // tiles: an 800×600 control gives 3.125×2.34375. A center index of (10.5, 20.25)
                // then gives topLeftTile (8.9375, 19.078125) and bottomRightTile (12.0625,
                // 21.421875).
                SizeF tilesOnScreen = new SizeF((float)this.Size.Width / tileManager.TileSize.Width, (float)this.Size.Height / tileManager.TileSize.Height);
                topLeftTile = new PointF(centerCoordInTile.X - tilesOnScreen.Width / 2, centerCoordInTile.Y - tilesOnScreen.Height / 2);
                bottomRightTile = new PointF(centerCoordInTile.X + tilesOnScreen.Width / 2, centerCoordInTile.Y + tilesOnScreen.Height / 2);

                // Everything is drawn into an off-screen bitmap first, then copied to the screen
                // with a single DrawImage.
                Bitmap background = new Bitmap(this.Size.Width, this.Size.Height);
                Graphics backgroundGraphics = Graphics.FromImage(background);
                    backgroundGraphics.Clear(Color.FromArgb(240, 240, 240));

                    // Loops over whole tile indices from the floor of each corner, inclusive. In
                    // the example x runs 8..12 and y 19..21, which is 15 tiles. Edge tiles get
                    // negative or overflowing pixel positions and are clipped by the bitmap.
                    for (int x = roundDownCoordinates(topLeftTile).X; x <= roundDownCoordinates(bottomRightTile).X; x++)
                    {
                        for (int y = roundDownCoordinates(topLeftTile).Y; y <= roundDownCoordinates(bottomRightTile).Y; y++)
                        {
                            // A null tile leaves the light-gray background showing through.
                            Tile tile = tileManager.GetTile(zoom, x, y);

                            if (tile != null)
                            {
                                // Each tile is drawn at its pixel offset from topLeftTile. In the
                                // example, tile (8, 19) lands at (-240, -20).
                                backgroundGraphics.DrawImageUnscaled(tile.Picture, getLocationForTileIndex(tile.X, tile.Y));
                            }
                        }
                    }


                    // Layer order decides what covers what. Stored regions, the drawn region,
                    // follow lines and the distance line go under interest points and markers. The
                    // track line, its icon and the toolbar go on top.
                    DrawRegionOnMap(backgroundGraphics, g_region);

                    DrawTrackRegionOnMap(backgroundGraphics, g_DrawRegion);
                    DrawLineOnMap(backgroundGraphics,g_FollowLine);
                    // The distance line is drawn without arrows. The track line drawn further down
                    // gets them.
                    DrawTrackLineOnMap(backgroundGraphics, g_DistanceLine,false);

                    //marter layer
                    DrawMarterOnMap(backgroundGraphics,g_InterestPointOverlay);
                    DrawMarterOnMap(backgroundGraphics, g_marterOverlayItem);
                    DrawTrackLineOnMap(backgroundGraphics, g_TrackLine, true);
                    DrawTrackMarterOnMap(backgroundGraphics, g_TrackMarter);
                     
                    DrawMapBar(backgroundGraphics);
                    g.DrawImage(background, 0, 0);
                    backgroundGraphics.Dispose();
                   
                    // After the bitmap is released, DisplayedAreaChanged fires on every successful
                    // paint, not only when the view moves. Its corners come from the tile window
                    // computed above.
                    background.Dispose();

                    //通知地图区域当前范围
                    displayedAreaChanged(this.TopLeftDisplay,this.BottomRightDisplay,zoom);
            }
            catch
            {

            }
        }



        #region 绘制地图工具条
        private void DrawMapBar(Graphics g)
        {
            try
            {
                // The layout depends on the control's height. Above 300 pixels there is a zoom
                // slider between the two zoom buttons. Below 300 the slider's hit box becomes
                // empty and the lower button moves up to y = 100. At exactly 300 neither branch
                // runs: nothing is drawn and the previous hit boxes stay.
                int height = this.Size.Height;
                if (height > 300)
                {
                    // Slider track and its hit box cover y 90 to 269, ten pixels per zoom level.
                    // MouseDown inverts this mapping to pick a zoom.
                    g_RectScroll = new Rectangle(19, 90, 22, 180);
                    g_RectMapZoomIn = new Rectangle(19, 270, 22, 22);
                    g.DrawImage(g_MapDirBg, new Rectangle(2, 2, 56, 56));
                    g.DrawImage(g_MapUp, g_RectMapUp);
                    g.DrawImage(g_MapLeft, g_RectMapLeft);
                    g.DrawImage(g_MapRight, g_RectMapRight);
                    g.DrawImage(g_MapDown, g_RectMapDown);
                    g.DrawImage(g_MapZoomOut, g_RectMapZoomOut);
                    DrawRectangleImage(g_MapScrollBarBg, new Point(19, 90), 22, 180, g);
                    g.DrawImage(g_MapZoomIn, g_RectMapZoomIn);
                    // Thumb position from the zoom level: zoom 18 puts it at y 90, zoom 13 at y
                    // 140 and zoom 1 at y 260.
                    Rectangle rett = new Rectangle(19, 90 + (18 - this.zoom) * 10, 22, 14);
                    g.DrawImage(g_MapZoom, rett);
                }
                else if (height < 300)
                {
                    g_RectScroll = new Rectangle(0, 0, 0, 0);
                    g_RectMapZoomIn = new Rectangle(19, 100, 22, 22);
                    g.DrawImage(g_MapDirBg, new Rectangle(2, 2, 56, 56));
                    g.DrawImage(g_MapUp, g_RectMapUp);
                    g.DrawImage(g_MapLeft, g_RectMapLeft);
                    g.DrawImage(g_MapRight, g_RectMapRight);
                    g.DrawImage(g_MapDown, g_RectMapDown);
                    g.DrawImage(g_MapZoomOut, g_RectMapZoomOut);
                    // Draws a 10-pixel stub of the track background in place of the slider.
                    DrawRectangleImage(g_MapScrollBarBg, new Point(19, 90), 22, 10, g);
                    g.DrawImage(g_MapZoomIn, g_RectMapZoomIn);
                }
            }
            catch
            {
            }

        }

        void DrawRectangleImage(Image img, Point locationPT, int img_width, int img_height, Graphics g)
        {

            // A texture brush tiles the image across the rectangle. Translating the brush to the
            // rectangle's corner makes the pattern start there instead of at the control's origin.
            using (TextureBrush TB = new TextureBrush(img))
            {
                TB.TranslateTransform(locationPT.X, locationPT.Y);
                g.FillRectangle(TB, new Rectangle(locationPT, new Size(img_width, img_height)));
            }
        }
        #endregion

        /// <summary>
        /// 绘制定位信息
        /// </summary>
        /// <param name="g"></param>
        private void DrawMarterOnMap(Graphics g, Dictionary<string, OverlayItem> marterList)
        {
            try
            {
                // One try block covers the whole loop, so an exception in one item skips the
                // remaining items for this paint.
                foreach (KeyValuePair<string, OverlayItem> item in marterList)
                {
                    OverlayItem marter = item.Value;
                    if (marter.MarterImage != null)
                    {
                        // Color keying makes the item's Transparent color fully transparent in the
                        // icon. For items made by the add methods, that color is the control's
                        // BackColor.
                        System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
                        imageAttr.SetColorKey(marter.Transparent, marter.Transparent);

                        // The icon's top-left is shifted left by half of Offset.X and up by
                        // Offset.Y. When Offset equals the icon size, the icon's bottom-center
                        // sits on the coordinate. Example: a 32×32 icon for screen point (400,
                        // 300) covers (384, 268) to (416, 300).
                        Point marterPoint = getLocationForCoordinates(marter.Coord);
                        marterPoint.X = marterPoint.X - marter.Offset.X / 2;
                        marterPoint.Y = marterPoint.Y - marter.Offset.Y;
                        Rectangle marterRectangle = new Rectangle(marterPoint, marter.MarterImage.Size);

                        using (Brush brush = new SolidBrush(System.Drawing.Color.Black))
                        using (Brush brushIntof = new SolidBrush(ColorTranslator.FromHtml("#acb3ea")))
                        {
                            SizeF sizeff = g.MeasureString(marter.MarterShortName, g_MarterFont);
                            // The label is centered on the coordinate's x and starts at its y,
                            // just below the icon. A 60-pixel-wide label in the example starts at
                            // (370, 300).
                            int x1 = marterPoint.X + marter.Offset.X / 2 - (int)sizeff.Width / 2;
                            int y1 = marterPoint.Y + marter.Offset.Y;
                            // Background box one pixel larger than the measured text. It is drawn
                            // before the text and before the icon, so the icon covers any overlap.
                            g.FillRectangle(brushIntof, new Rectangle(x1,y1,(int)sizeff.Width+1,(int)sizeff.Height+1));
                            g.DrawString(marter.MarterShortName, g_MarterFont, brush,
                                new Point(marterPoint.X + marter.Offset.X / 2 - (int)sizeff.Width / 2,
                              marterPoint.Y + marter.Offset.Y));
                              
                            g.DrawImage(marter.MarterImage, marterRectangle, 0, 0, marter.MarterImage.Size.Width, marter.MarterImage.Size.Height, GraphicsUnit.Pixel, imageAttr);
                        }
                        imageAttr.Dispose();
                    }
                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// 绘制线路
        /// </summary>
        /// <param name="g"></param>
        /// <param name="followLineList"></param>
        private void DrawLineOnMap(Graphics g,Dictionary<string, followLine> followLineList)
        {
            try
            {
                foreach (KeyValuePair<string, followLine> item in followLineList)
                {
                    followLine fline = item.Value;
                    // Lines with fewer than two nodes are skipped, because DrawLines needs at
                    // least two points.
                    int totalNode = fline.NodeCount;
                    if (totalNode > 1)
                    {
                        // The array is sized from NodeCount, so GetPointList must yield exactly
                        // that many points. More points would overflow the array, and the catch
                        // would then skip all remaining lines.
                        Point[] linePoint = new Point[totalNode];
                        List<lineArrow> arrowList = new List<lineArrow>();
                        
                        int index = 0;
                        PointF oldCoord = new PointF();
                        foreach (PointF loc in fline.GetPointList)
                        {
                            Point locationPoint = getLocationForCoordinates(loc);
                            // Each point after the first gets an arrow for the bearing from the
                            // previous point, centered on this point. The first point gets none.
                            if (index != 0)
                            {
                                int dir = fline.Bearing(oldCoord, loc);
                                // GetArrowImageByDiration reads the icon through LoadImage, so one
                                // file load happens per arrow on every paint.
                                Image img = GetArrowImageByDiration(dir);
                                Point arrowPoint = new Point(locationPoint.X - img.Width / 2,
                                                             locationPoint.Y - img.Height / 2);
                                lineArrow arrow = new lineArrow(arrowPoint, img);
                                arrowList.Add(arrow);
                            }
                            linePoint[index++] = locationPoint;
                            oldCoord = loc;
                        }

                        using (Brush brush = new SolidBrush(fline.LineColor))
                        {
                            // The polyline is drawn first and the arrows afterwards, so the arrows
                            // sit over the line.
                            g.DrawLines(new Pen(brush, fline.LineWidth), linePoint);

                            foreach (lineArrow arr in arrowList)
                            {
                                g.DrawImage(arr.ArrowImage, arr.ArrowPoint);
                            }
                            arrowList.Clear();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void DrawRegionOnMap(Graphics g, Dictionary<string, followLine> regionList)
        {
            try
            {
                foreach (KeyValuePair<string, followLine> item in regionList)
                {
                    followLine fline = item.Value;
                    int totalNode = fline.NodeCount;
                    if (totalNode > 1)
                    {
                        Point[] linePoint = new Point[totalNode];
                        int index = 0;
                        foreach (PointF loc in fline.GetPointList)
                        {
                            Point locationPoint = getLocationForCoordinates(loc);
                            linePoint[index++] = locationPoint;
                        }

                        using (Brush brush = new SolidBrush(fline.LineColor))
                        {
                            // The fill uses the outline color at alpha 100 of 255, about 40%
                            // opaque, so tiles show through it.
                            Color color = Color.FromArgb(100, fline.LineColor);
                            using (SolidBrush sb = new SolidBrush(color))
                            {
                                // FillPolygon closes the shape by itself, but DrawLines does not.
                                // The outline's last-to-first edge is drawn only if the point list
                                // repeats the first point.
                                g.FillPolygon(sb, linePoint);
                            }
                            g.DrawLines(new Pen(brush, fline.LineWidth), linePoint);
                        }
                        linePoint = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取牵引图片中箭头通过转向 
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private Image GetArrowImageByDiration(int dir)
        {
            // Picks one of twelve arrow icons by 30-degree sectors. Below 30 (negative values
            // included) gives 1.png, 30–59 gives 2.png, and so on up to 330–359 for 12.png. Values
            // of 360 or more keep the default 1.png. Example: a bearing of 95 gives 4.png.
            string retImgName = "arrow\\1.png";
            if (dir < 30)
            {
                retImgName = "arrow\\1.png";
            }
            else if (dir >= 30 && dir < 60)
            {
                retImgName = "arrow\\2.png";
            }
            else if (dir >= 60 && dir < 90)
            {
                retImgName = "arrow\\3.png";
            }
            else if (dir >= 90 && dir < 120)
            {
                retImgName = "arrow\\4.png";
            }
            else if (dir >= 120 && dir < 150)
            {
                retImgName = "arrow\\5.png";
            }
            else if (dir >= 150 && dir < 180)
            {
                retImgName = "arrow\\6.png";
            }
            else if (dir >= 180 && dir < 210)
            {
                retImgName = "arrow\\7.png";
            }
            else if (dir >= 210 && dir < 240)
            {
                retImgName = "arrow\\8.png";
            }
            else if (dir >= 240 && dir < 270)
            {
                retImgName = "arrow\\9.png";
            }
            else if (dir >= 270 && dir < 300)
            {
                retImgName = "arrow\\10.png";
            }
            else if (dir >= 300 && dir < 330)
            {
                retImgName = "arrow\\11.png";
            }
            else if (dir >= 330 && dir < 360)
            {
                retImgName = "arrow\\12.png";
            }
            // Each call loads from disk. A missing file yields the blank placeholder, and the
            // arrow then shows nothing.
            return LoadImage(retImgName);
        }

        /// <summary>
        /// An image of the Image folder under g_openStreetMapPath (which is relative to the
        /// process's current directory unless an absolute path was configured), by its name with
        /// extension, e.g. "arrow\\1.png"; the path takes the system's separator. The icons ship as
        /// no files: one that is not there is a blank 32×32 placeholder.
        /// </summary>
        private Image LoadImage(string name)
        {
            string imgPath = (g_openStreetMapPath + "\\Image\\" + name).Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(imgPath))
            {
                return new Bitmap(32, 32);
            }
            // Image.FromFile keeps the file open for as long as the returned image lives, so icon
            // files stay locked while they are in use.
            return Image.FromFile(imgPath);
        }

        /// <summary>
        /// 绘制轨迹定位信息
        /// </summary>
        /// <param name="g"></param>
        private void DrawTrackMarterOnMap(Graphics g, OverlayItem trackMarter)
        {
            try
            {
                // Null means no track is shown and nothing is drawn. Otherwise the single track
                // icon gets the same anchoring, label and color key as DrawMarterOnMap.
                if (trackMarter == null) return;
                if (trackMarter.MarterImage != null)
                {

                    System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
                    imageAttr.SetColorKey(trackMarter.Transparent, trackMarter.Transparent);

                    Point marterPoint = getLocationForCoordinates(trackMarter.Coord);
                    marterPoint.X = marterPoint.X - trackMarter.Offset.X / 2;
                    marterPoint.Y = marterPoint.Y - trackMarter.Offset.Y;
                    Rectangle marterRectangle = new Rectangle(marterPoint, trackMarter.MarterImage.Size);

                    using (Brush brush = new SolidBrush(System.Drawing.Color.Black))
                    using (Brush brushIntof = new SolidBrush(ColorTranslator.FromHtml("#acb3ea")))
                    {
                        SizeF sizeff = g.MeasureString(trackMarter.MarterShortName, g_MarterFont);
                        int x1 = marterPoint.X + trackMarter.Offset.X / 2 - (int)sizeff.Width / 2;
                        int y1 = marterPoint.Y + trackMarter.Offset.Y;
                        g.FillRectangle(brushIntof, new Rectangle(x1, y1, (int)sizeff.Width + 1, (int)sizeff.Height + 1));
                        g.DrawString(trackMarter.MarterShortName, g_MarterFont, brush,
                            new Point(marterPoint.X + trackMarter.Offset.X / 2 - (int)sizeff.Width / 2,
                          marterPoint.Y + trackMarter.Offset.Y));
                        g.DrawImage(trackMarter.MarterImage, marterRectangle, 0, 0, trackMarter.MarterImage.Size.Width, trackMarter.MarterImage.Size.Height, GraphicsUnit.Pixel, imageAttr);
                    }
                    imageAttr.Dispose();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 绘制轨迹线路
        /// </summary>
        /// <param name="g"></param>
        /// <param name="trackLine"></param>
        private void DrawTrackLineOnMap(Graphics g, followLine trackLine, bool isNeedArrow)
        {
            try
            {
                // Null means there is no line of this kind. The method serves both the distance
                // line (isNeedArrow false) and the track line (true).
                if (trackLine == null) 
                    return;
                int totalNode = trackLine.NodeCount;
                if (totalNode > 1)
                {
                    Point[] linePoint = new Point[totalNode];
                    List<lineArrow> arrowList = new List<lineArrow>();

                    int index = 0;
                    PointF oldCoord = new PointF();
                    foreach (PointF loc in trackLine.GetPointList)
                    {
                        Point locationPoint = getLocationForCoordinates(loc);

                        // Bearings and arrow images are computed only when arrows are wanted, so
                        // the distance line causes no icon file loads.
                        if (index != 0)
                        {
                            if (isNeedArrow)
                            {
                                int dir = trackLine.Bearing(oldCoord, loc);
                                Image img = GetArrowImageByDiration(dir);
                                Point arrowPoint = new Point(locationPoint.X - img.Width / 2,
                                                             locationPoint.Y - img.Height / 2);
                                lineArrow arrow = new lineArrow(arrowPoint, img);
                                arrowList.Add(arrow);
                            }
                        }
                        linePoint[index++] = locationPoint;
                        oldCoord = loc;
                    }

                    using (Brush brush = new SolidBrush(trackLine.LineColor))
                    {
                        g.DrawLines(new Pen(brush, trackLine.LineWidth), linePoint);

                        if (isNeedArrow)
                        {
                            foreach (lineArrow arr in arrowList)
                            {
                                g.DrawImage(arr.ArrowImage, arr.ArrowPoint);
                            }
                            arrowList.Clear();
                        }
                    }
                    linePoint = null;
                }
            }
            catch
            {
            }
        }

        private void DrawTrackRegionOnMap(Graphics g, RegionLine regionLine)
        {
            try
            {
                if (regionLine==null)
                    return;
                if (regionLine != null)
                {
                    int totalNode = regionLine.NodeCount;
                    if (totalNode > 1)
                    {
                        // One extra slot holds FirstPoint, appended after the listed points. This
                        // closes the ring, so DrawLines also draws the closing edge. It relies on
                        // GetPointList yielding exactly NodeCount points.
                        Point[] linePoint = new Point[totalNode+1];
                        int index = 0;
                        foreach (PointF loc in regionLine.GetPointList)
                        {
                            Point locationPoint = getLocationForCoordinates(loc);
                            linePoint[index++] = locationPoint;
                        }

                        Point tempPoint = getLocationForCoordinates(regionLine.FirstPoint);
                        linePoint[index++] = tempPoint;

                        using (Brush brush = new SolidBrush(regionLine.LineColor))
                        {
                            Color color = Color.FromArgb(100, regionLine.LineColor);
                            using (SolidBrush sb = new SolidBrush(color))
                            {
                                // Alternate fill leaves unfilled any areas enclosed an even number
                                // of times where the outline crosses itself.
                                g.FillPolygon(sb, linePoint,FillMode.Alternate);
                            }
                            g.DrawLines(new Pen(brush, regionLine.LineWidth), linePoint);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Computes the screen coordinates for a tile given by its x- and y-index. The point (0; 0) is not the upper left corner
        /// but the upper left corner of the tile with the index ([topLeftTile.X]; [topLeftTile.Y]).
        /// </summary>
        /// <returns>The location for the tile index.</returns>
        private Point getLocationForTileIndex(float x, float y)
        {
            float xBase = x - topLeftTile.X;
            float yBase = y - topLeftTile.Y;

            // Pixel offset equals the tile-index distance from topLeftTile times the tile size,
            // rounded to the nearest pixel. Math.Round rounds exact halves to the even neighbour.
            int xInPixel = (int)Math.Round(xBase * tileManager.TileSize.Width);
            int yInPixel = (int)Math.Round(yBase * tileManager.TileSize.Height);

            return new Point(xInPixel, yInPixel);
        }

        /// <summary>
        /// Computes the screen coordinates (location in this UserControl) from a location given in geographical coordinates.
        /// </summary>
        /// <param name="coord">A point in geographical coordinates to be transformed.</param>
        /// <returns>The point in screen coordinates.</returns>
        private Point getLocationForCoordinates(PointF coord)
        {
            // Two steps: geographic point to fractional tile index at the current zoom, then tile
            // index to pixels via topLeftTile. Off-screen points give negative results or results
            // past the control size.
            PointF pointCoord = TileCoordinatesConverter.GetTileIndex(zoom, coord);
            return getLocationForTileIndex(pointCoord.X, pointCoord.Y);
        }

        /// <summary>
        /// Rounds the coordinates of a point down and converts them to an Point.
        /// </summary>
        /// <param name="point">The point to be rounded.</param>
        /// <returns>The rounded point.</returns>
        private Point roundDownCoordinates(PointF point)
        {
            // Uses Math.Floor rather than a cast, so negative fractions go down: -0.5 becomes -1,
            // where a cast would give 0.
            return new Point() { X = Convert.ToInt32(Math.Floor(point.X)), Y = Convert.ToInt32(Math.Floor(point.Y)) };
        }

        /// <summary>
        /// Computes the tile coordinates from a location given in the screen coordinate system (location in the UserControl).
        /// </summary>
        /// <param name="location">A location in screen coordinates.</param>
        /// <returns>The point in tile coordinates</returns>
        private PointF getTileCoordinatesFromLocation(Point location)
        {
            // Inverse of getLocationForTileIndex, without rounding. With the renderMap example,
            // pixel (400, 300) gives (400/256 + 8.9375, 300/256 + 19.078125) = (10.5, 20.25), the
            // center tile index.
            float x = (float)location.X / tileManager.TileSize.Width + topLeftTile.X;
            float y = (float)location.Y / tileManager.TileSize.Height + topLeftTile.Y;

            return new PointF(x, y);
        }

        /// <summary>
        /// 将字符串转换成double
        /// </summary>
        /// <param name="strDouble"></param>
        /// <returns></returns>
        double StringToDouble(String strDouble)
        {
            try
            {
                // Null or empty input yields 0.0, and so does any parse failure. A malformed
                // coordinate therefore silently becomes 0.
                if (String.IsNullOrEmpty(strDouble))
                    return 0.0;
                // A fresh NumberFormatInfo has culture-independent symbols, and only the decimal
                // separator is copied from the current culture. NumberStyles.Any also accepts
                // signs, exponents, group separators, currency symbols and surrounding white
                // space.
                NumberFormatInfo neoNumberFormatInfo = new NumberFormatInfo();
                neoNumberFormatInfo.NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                return Double.Parse(strDouble, NumberStyles.Any, neoNumberFormatInfo);
            }
            catch
            {
                return 0.0;
            }
        }

       /// <summary>
        /// 将浮点型数据转换成字符串
       /// </summary>
       /// <param name="doubleValue"></param>
       /// <returns></returns>
        String DoubleToString(double doubleValue)
        {
            try
            {
                //当前区域的小数点替换为.
                String str = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // ToString formats with the current culture. Swapping its decimal separator for
                // '.' turns "12,5" into "12.5" in a culture that uses a comma. Anything that
                // throws returns an empty string.
                String dbValue = doubleValue.ToString();
                if (dbValue.Contains(str))
                {
                    return dbValue.Replace(str, ".");
                }
                return dbValue;
            }
            catch
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Gets or sets the modifiers that are needed to mark an area. If the tile map doesn't have a focus the modifier keys won't be checked.
        /// </summary>
        public Keys MarkModifiers
        {
            get { return markModifiers; }
            set { markModifiers = value; }
        }

        /// <summary>
        /// Gets or sets the modifiers that are needed to move the displayed area around. If the tile map doesn't have a focus the modifier keys won't be checked.
        /// </summary>
        public Keys MoveModifiers
        {
            get { return moveModifiers; }
            set { moveModifiers = value; }
        }

        /// <summary>
        /// Gets or sets the top left coordinate of the marked area. The map will be refreshed.
        /// </summary>
        public PointF TopLeftCoord
        {
            private get { return topLeftCoord; }
            set
            {
                topLeftCoord = value;
                // Recenters on the midpoint of both stored corners, then fits the zoom to them,
                // which needs a tile manager. Example: setting (100, 40) while the bottom-right is
                // still the default (179, -85) centers on (139.5, -22.5).
                CenterCoord = new PointF((topLeftCoord.X + BottomRightCoord.X) / 2, (topLeftCoord.Y + BottomRightCoord.Y) / 2);
                Zoom = tileManager.GetOptimalZoomLevel(this.Size, TopLeftCoord, BottomRightCoord);
            }
        }

        /// <summary>
        /// Gets or sets the bottom right coordinate of the marked area. The map will be refreshed.
        /// </summary>
        public PointF BottomRightCoord
        {
            private get { return bottomRightCoord; }
            set
            {
                bottomRightCoord = value;
                // Same recenter-then-fit as TopLeftCoord, using the stored top-left. It also needs
                // a tile manager.
                CenterCoord = new PointF((topLeftCoord.X + BottomRightCoord.X) / 2, (topLeftCoord.Y + BottomRightCoord.Y) / 2);
                Zoom = tileManager.GetOptimalZoomLevel(this.Size, TopLeftCoord, BottomRightCoord);
            }
        }

        /// <summary>
        /// Gets or sets the coordinate displayed in the center of the map. The map will be refreshed.
        /// </summary>
        public PointF CenterCoord
        {
            get { return centerCoord; }
            set
            {
                PointF tempCenterCoord = value;
                // Out-of-range values are dropped silently, without a refresh. The bounds are
                // exclusive, so a longitude of exactly 180 or a latitude of exactly 90 is
                // rejected.
                if (tempCenterCoord.X >= 180 || tempCenterCoord.X <= -180 || tempCenterCoord.Y >= 90 || tempCenterCoord.Y <= -90)
                    return;
                centerCoord = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the zoom level of the map. The value is limited to the zoom range of the tile manager.
        /// The map will be refreshed.
        /// </summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                // Clamps the value into the tile manager's MinZoom..MaxZoom range, so Zoom += 1 at
                // the top level stays at the top level. Throws when no tile manager exists yet.
                zoom = value < tileManager.MinZoom ? tileManager.MinZoom : value > tileManager.MaxZoom ? tileManager.MaxZoom : value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// 左上角坐标
        /// </summary>
        public PointF TopLeftDisplay
        {
            // Converts the tile window from the last renderMap back to coordinates. After any
            // change it stays stale until the next paint.
            get { return TileCoordinatesConverter.GetCoordinates(zoom, topLeftTile); }

        }
        /// <summary>
        /// 右下角坐标
        /// </summary>
        public PointF BottomRightDisplay
        {
            get { return TileCoordinatesConverter.GetCoordinates(zoom, bottomRightTile); }
        }

        /// <summary>
        /// Gets the data provider folder.
        /// </summary>
        public string DataProvider
        {
            // Dereferences tileManager, so it throws before MapControl_MapRefresh or
            // SetDataProvider has run; CacheDirectory below behaves the same.
            get { return tileManager.DataProvider; }
        }

        /// <summary>
        /// Gets the cache directory.
        /// </summary>
        public string CacheDirectory
        {
            get { return tileManager.CacheDirectory; }
        }

        /// <summary>
        /// This event occurs when the mouse hovers over the map.
        /// </summary>
        public event CoordinateHandler CoordinatePointed;

        /// <summary>
        /// This event occurs when the mouse clicks on the map.
        /// </summary>
        public event CoordinateHandler CoordinateClicked;

        /// <summary>
        /// This event occurs when an area on the map was marked.
        /// </summary>
        public event CoordinatesHandler CoordinatesMarked;


        public event CoordinatesZoomHandler DisplayedAreaChanged;

        /// <summary>
        /// Marks a coordinate on the map.
        /// </summary>
        /// <param name="coord">The point in the geographical coordinate system.</param>
        private void coordinatePointed(PointF coord)
        {
            // Raised on every MouseMove, before the range check. Handlers can therefore receive
            // coordinates beyond ±180/±90 when the cursor is past the map's edge.
            if (this.CoordinatePointed != null)
            {
                this.CoordinatePointed(coord);
            }
        }

        /// <summary>
        /// Marks a coordinate on the map.
        /// </summary>
        /// <param name="coord">The point in the geographical coordinate system.</param>
        private void coordinateClicked(PointF coord)
        {
            // Raised on every MouseClick with any button, including clicks on the toolbar.
            if (this.CoordinateClicked != null)
            {
                this.CoordinateClicked(coord);
            }
        }

        /// <summary>
        /// Marks an area on the map.
        /// </summary>
        /// <param name="coord1">The first point in the geographical coordinate system.</param>
        /// <param name="coord2">The second point in the geographical coordinate system.</param>
        private void coordinatesMarked(PointF coord1, PointF coord2)
        {
            if (this.CoordinatesMarked != null)
            {
                this.CoordinatesMarked(coord1, coord2);
            }
        }

        /// <summary>
        /// The zoom parameter hides the field of the same name. renderMap passes in the field's
        /// current value.
        /// </summary>
        private void displayedAreaChanged(PointF coord1, PointF coord2, int zoom)
        {
            if (DisplayedAreaChanged != null)
            {
                DisplayedAreaChanged(coord1, coord2, zoom);
            }
        }

        #region MapControl 接口方法
        /// <summary>
        /// \brief 设置地图参数
        /// \param xml:配置XML文本信息
        /// \return  void
        /// \note  IMapPlugin 接口\n
        /// 
        /// 备注说明： 插件调用该接口来对插件配置文件进行配置 \n
        /// 如：地图插件加载的地图文件路径
        /// </summary>
        public void MapControl_SetParameter(String xml)
        {

            try
            {

                // An empty string is ignored. A null deserialization result (bad XML) or a
                // parameter count other than exactly one also leaves the settings unchanged.
                if (String.IsNullOrEmpty(xml))
                    return;
                MapParameter mapParameter = Deserialize<MapParameter>(xml);
                if ((mapParameter != null) && (mapParameter.parameters != null)
                     && (mapParameter.parameters.Count == 1))
                {
                    foreach (Parameter parameter in mapParameter.parameters)
                    {
                        if (parameter.ParameterName == "OpenStreetMapPath")
                        {
                            String val = parameter.Value;
                            // Keeps the part before the last backslash, which is the directory of
                            // a file path: "Plugin\OSM\map.cfg" gives "Plugin\OSM". A value
                            // without a backslash is ignored. LoadImage uses the new folder at
                            // once; tiles use it only after the next MapControl_MapRefresh.
                            if (val.Contains("\\"))
                            {
                                int pos = parameter.Value.LastIndexOf("\\");
                                g_openStreetMapPath = parameter.Value.Substring(0, pos);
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
        /// \brief 获取配置文件（XML）信息
        /// \return  string  参数配置(XML文本)
        /// \note   IMapPlugin 接口\n
        /// 
        ///  备注说明： 插件调用该接口来获取地图插件的配置信息 \n
        /// 
        /// ①返回信息是用于 配置地图时，反序列化到MapParameter（界面控件参数使用）\n
        /// ②最后配置的结果，通过事件mapCallBackInfo（sender,stepValue=1，argument）回调 argument就是参数配置结果数据了\n
        /// 
        /// 调用范例\n
        /// /***\n
        /// string  xmlStr=MapControl_GetParameter();\n
        /// /// ***/
        /// </summary>
        public string MapControl_GetParameter()
        {
            // Describes the single setting the host must supply: a path (IsPath true, not a choice
            // list) whose directory MapControl_SetParameter will keep.
            MapParameter mapParameter = new MapParameter();
            //参数值唯一-唯一的设置
            mapParameter.parameterCount = 1;
            mapParameter.mapPluginName = "OpenStreetMap";


            //参数序列化
            Parameter p1 = new Parameter();
            //参数名称
            p1.ParameterName = "OpenStreetMapPath";
            p1.IsPath = true;
            p1.IsChoose = false;
            p1.Value = "";
            p1.Suffix = "calviria";

            mapParameter.parameters.Add(p1);

            //序列化
            return Serialize(mapParameter);
        }

        public T Deserialize<T>(string s)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // With no resolver, DTDs and external entities referenced by the XML are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(s);

                // Reads from the loaded document's root element. Any failure, such as bad XML, a
                // wrong root or a type mismatch, returns default(T), which is null for reference
                // types.
                XmlReader reader = new XmlNodeReader(xmlDoc.DocumentElement);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                object obj = xmlSerializer.Deserialize(reader);
                return (T)obj;
            }
            catch
            {
                return default(T);
            }
        }
        public string Serialize(object classObject)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix-to-namespace entry stops the serializer from adding the xsi and
                // xsd namespace declarations to the root.
                ns.Add("", "");

                XmlSerializer xmlSerializer = new XmlSerializer(classObject.GetType());

                StringWriter StrmRequestXml = new StringWriter();

                XmlWriterSettings setting = new XmlWriterSettings();
                // Settings: no XML declaration, tab indentation, CRLF between elements and each
                // attribute on its own line. The text is collected in memory by the StringWriter.
                setting.OmitXmlDeclaration = true;
                setting.Indent = true;
                setting.IndentChars = "\t";
                setting.NewLineChars = "\r\n";
                setting.NewLineHandling = NewLineHandling.None;
                setting.NewLineOnAttributes = true;

                XmlWriter writer = XmlWriter.Create(StrmRequestXml, setting);
                xmlSerializer.Serialize(writer, classObject, ns);

                return StrmRequestXml.ToString();
            }
            catch
            {
                // Returns an empty string on any failure.
                return String.Empty;
            }

        }
        /// <summary>
        /// 刷新地图：创建瓦片管理器并在1秒后通知地图加载完成
        /// </summary>
        public void MapControl_MapRefresh()
        {
            try
            {
                // Creates a new tile manager on every call, pointed at g_dataProvider with
                // g_openStreetMapPath as its cache. Painting and zooming cannot work until this
                // has happened.
                this.tileManager = new TileManager(g_dataProvider, g_openStreetMapPath);
                Invalidate();

                // Rederives the center from the control's middle pixel through the last paint's
                // tile window. It writes the field directly, bypassing the CenterCoord range check
                // and refresh.
                centerCoord = TileCoordinatesConverter.GetCoordinates(zoom,
                          getTileCoordinatesFromLocation(new Point(this.Size.Width / 2, this.Size.Height / 2)));

                //地图加载完成
                if (timer == null)
                {
                    // Only one notification can be pending: a second refresh within the second
                    // finds the timer running, so the host receives one AddMapCompletedEvent.
                    timer = new Timer();
                    timer.Tick += new EventHandler(timer_Tick);
                    timer.Interval = 1000;//1秒
                    timer.Start();

                }
            }
            catch
            {
            }
        }
        void timer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread, since this is a Windows Forms timer. It raises the completion
            // event, then stops and disposes the timer, so it fires once and a later refresh can
            // start a new one.
            if (this._AddMapCompletedEvent != null)
                this._AddMapCompletedEvent();
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }
        /// <summary>
        /// 增加地图点
        /// </summary>
        /// <param name="pointCode">标注点编号（可以理解为标注点ID）</param>
        /// <param name="pointName">标注点名称</param>
        /// <param name="pointImage">标注点图片名称（不含扩展名）</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <returns>成功/失败</returns>
        public bool MapControl_MapAddPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {

            try
            {
                // Icon names are passed without an extension. ".png" is appended and the file is
                // read from the Image folder under g_openStreetMapPath.
                pointImage = pointImage + ".png";
                // A missing icon file yields a blank 32×32 bitmap instead of an error.
                Image mmImg = LoadImage(pointImage);
                OverlayItem marter = new OverlayItem();
                marter.Coord = new PointF((float)longitude, (float)latitude);
                marter.MarterImage = mmImg;
                // An Offset equal to the icon size makes the drawing code put the icon's
                // bottom-center on the coordinate.
                marter.Offset = new System.Drawing.Point(mmImg.Size.Width, mmImg.Size.Height);
                marter.MarkerName = pointName;

                marter.MarterShortName = pointName;
                // Names longer than 10 characters are cut to 10 plus "...", so a 12-character name
                // becomes 13 characters. A null name throws here, is logged, and the method
                // returns false.
                if (pointName.Length > 10)
                {
                    marter.MarterShortName = pointName.Substring(0, 10) + "...";
                }
                // The control's background color becomes the transparent color key for this icon.
                marter.Transparent = this.BackColor;
                marter.MarterCode = pointCode;
                // The marker goes into the marker dictionary, replacing any marker with the same
                // code, and the map refreshes.
                AddOverlayItem(pointCode, marter, true);
                return true;
            }
            catch (Exception ex)
            {
                // Logs at level 1 with the method name, message and stack trace. The host only
                // sees false.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapAddPoint", 1, ex.Message+ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 更新地图点
        /// </summary>
        /// <param name="pointCode">标注点编号（可以理解为标注点ID）</param>
        /// <param name="pointName">标注点名称</param>
        /// <param name="pointImage">标注点图片名称（不含扩展名）</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <param name="bChangeName">呼号是否修改</param>
        /// <returns>成功/失败</returns>
        public bool MapControl_MapUpdatePoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {
            try
            {

                // A known code is edited in place and the map refreshes. An unknown code falls
                // through to MapControl_MapAddPoint with the same arguments.
                if (g_marterOverlayItem.ContainsKey(pointCode))
                {
                    OverlayItem marter = g_marterOverlayItem[pointCode];
                    // Only MarkerName changes. MarterShortName and Offset keep their values, so
                    // the drawn label keeps its old text and the anchor keeps the old icon size.
                    marter.MarkerName = pointName;
                    // A null or empty image name keeps the current icon.
                    if (!String.IsNullOrEmpty(pointImage))
                    {
                        pointImage = pointImage + ".png";
                        Image mmImg = LoadImage(pointImage);
                        marter.MarterImage = mmImg;

                    }
                    marter.Coord = new PointF((float)longitude, (float)latitude);

                    Invalidate();
                    return true;
                }
                else
                {

                    //如果没有这个定位信息则执行增加操作
                    return MapControl_MapAddPoint(pointCode, pointName, pointImage, longitude, latitude);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapUpdatePoint", 1, ex.Message+ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// 删除地图点
        /// </summary>
        /// <param name="pointCode">标注点编号（可以理解为标注点ID）</param>
        /// <returns >成功/失败</returns>
        public bool MapControl_MapDeletePoint(string pointCode)
        {
            try
            {
                // Absent codes still report true, unlike MapControl_MapDeleteInterestPoint.
                if (g_marterOverlayItem.ContainsKey(pointCode))
                {
                    g_marterOverlayItem.Remove(pointCode);
                    Invalidate();
                    return true;

                }
                else
                {
                    //定位信息不存在也返回true
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// \brief 创建兴趣点 实现添加标记点的功能
        /// \param pointCode:兴趣点Code
        /// \param pointName:兴趣点名称
        /// \param pointImage:兴趣点图片名称
        /// \param longitude:经度
        /// \param latitude:纬度
        /// \return  bool  是否成功\n
        /// \note   IMapcontrol接口\n
        /// 
        ///  备注说明：\n
        ///  pointCode已存在于地图上时，返回false。
        /// </summary>
        public bool MapControl_MapAddInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude)
        {
            try
            {
                // An existing code returns false and leaves that point as it is. By contrast,
                // MapControl_MapAddPoint overwrites existing markers.
                if (g_InterestPointOverlay.ContainsKey(pointCode))
                {

                    return false;
                }
                pointImage = pointImage + ".png";
                Image mmImg = LoadImage(pointImage);
                OverlayItem marter = new OverlayItem();
                marter.Coord = new PointF((float)longitude, (float)latitude);
                marter.MarterImage = mmImg;
                marter.Offset = new System.Drawing.Point(mmImg.Size.Width, mmImg.Size.Height);
                marter.MarkerName = pointName;

                marter.MarterShortName = pointName;
                if (pointName.Length > 10)
                {
                    marter.MarterShortName = pointName.Substring(0, 10) + "...";
                }
                marter.Transparent = this.BackColor;
                marter.MarterCode = pointCode;
                // IsMarter false puts the point in the interest-point dictionary. These points are
                // drawn beneath markers and the mouse does not hit-test them.
                AddOverlayItem(pointCode, marter, false);

                return true;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapAddInterestPoint", 1, ex.Message+ex.StackTrace);
                return false;
            }

        }
        /// <summary>
        /// \brief 更新兴趣点
        /// \param pointCode:兴趣点Code
        /// \param pointName:兴趣点名称
        /// \param pointImage:兴趣点图片名称
        /// \param longitude:经度
        /// \param latitude:纬度
        /// \return  bool  是否成功\n
        /// \note   IMapcontrol接口\n
        /// 
        ///  备注说明：\n
        ///  更新兴趣点，pointCode不存在与地图上时，新建兴趣点。
        /// </summary>
        public bool MapControl_MapUpdateInterestPoint(string pointCode, string pointName, string pointImage, double longitude, double latitude, bool bChangeName)
        {

            try
            {
                // Same in-place edit as MapControl_MapUpdatePoint. An unknown code is added
                // instead of updated.
                if (this.g_InterestPointOverlay.ContainsKey(pointCode))
                {
                    OverlayItem marter = g_InterestPointOverlay[pointCode];
                    marter.MarkerName = pointName;
                    if (!String.IsNullOrEmpty(pointImage))
                    {
                        pointImage = pointImage + ".png";
                        Image mmImg = LoadImage(pointImage);
                        marter.MarterImage = mmImg;

                    }
                    marter.Coord = new PointF((float)longitude, (float)latitude);
                    Invalidate();
                    return true;
                }

                return MapControl_MapAddInterestPoint(pointCode, pointName, pointImage, longitude, latitude);

            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapUpdateInterestPoint", 1, ex.Message+ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// \brief 删除兴趣点 
        /// \param pointCode:兴趣点Code
        /// \return  bool  是否成功\n
        /// \note   IMapcontrol接口\n
        /// 
        ///  备注说明：\n
        ///  根据pointCode查找兴趣点，若存在删除对应的兴趣点。
        /// 
        ///  调用范例\n
        /// /***\n
        ///  bool result = MapControl_MapDeleteInterestPoint("123")；\n
        /// /// ***/
        /// </summary>
        public bool MapControl_MapDeleteInterestPoint(string pointCode)
        {
            try
            {
                if (this.g_InterestPointOverlay.ContainsKey(pointCode))
                {
                    this.g_InterestPointOverlay.Remove(pointCode);
                    Invalidate();
                    return true;
                }
                // Returns false for an unknown code.
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 跟踪车 画线
        /// </summary>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        /// <param name="pointCode">车台号</param>
        /// <param name="lineColor"></param>
        /// <param name="lineWidth"></param>
        /// <returns></returns>
        public bool MapControl_MapDrawFollowLine(double longitude, double latitude, string pointCode, int lineColor, short lineWidth)
        {
            try
            {
                // The per-line node limit depends on how many lines exist: 200 divided by that
                // count, 20 when there are none, and 10 when the quotient drops below 5. Examples:
                // 3 lines give 66, 40 give 5, 41 give 10. The count is taken before a new code is
                // added.
                int maxNode = 20;//默认线段数20个
                PointF coord = new PointF((float)longitude, (float)latitude);
                int curFollwLineCount = g_FollowLine.Count;
                if (curFollwLineCount > 0)
                {
                    maxNode = 200 / curFollwLineCount;
                }
                if (maxNode < 5)
                    maxNode = 10;

                if (this.g_FollowLine.ContainsKey(pointCode))
                {
                    followLine position = g_FollowLine[pointCode];
                    position.InsertPoint(coord);
                    int count = position.NodeCount;
                    // Only one DeletePoint runs per insert, so a line already longer than a newly
                    // lowered limit stops growing but does not shrink back to the limit.
                    if (count > maxNode)
                    {
                        position.DeletePoint();
                    }
                }
                else
                {
                    // Color.FromArgb(int) reads the value as 32-bit ARGB, so the top byte is
                    // alpha. A plain 0xRRGGBB value therefore gives a fully transparent line.
                    // Color and width are fixed here; later calls for the same code ignore them.
                    followLine position = new followLine(Color.FromArgb(lineColor), lineWidth);
                    position.InsertPoint(coord);
                    g_FollowLine.Add(pointCode, position);
                }

                //设置重绘
                Invalidate();

                return true;
            }
            catch
            {
                return false;
            }
        }
       /// <summary>
        /// 删除跟车 线
       /// </summary>
       /// <param name="pointCode"></param>
       /// <returns></returns>
        public bool MapControl_MapDeleteFollowLine(string pointCode)
        {
            try
            {
                // Returns false when the code is unknown.
                if (g_FollowLine.ContainsKey(pointCode))
                {
                    g_FollowLine.Remove(pointCode);
                 
                    Invalidate();
                    return true;
                    
                }

            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 删除所有跟车 线
        /// </summary>
        /// <returns></returns>
        public bool MapControl_MapDeleteAllFollowLine()
        {
            try
            {
                g_FollowLine.Clear();
                Invalidate();
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 画轨迹线
        /// </summary>
        /// <param name="points">各个点坐标：经度p纬度，点之间用‘F’分开</param>
        /// <param name="pointCode"></param>
        /// <param name="lineColor"></param>
        /// <param name="lineWidth"></param>
        /// <returns></returns>
        public bool MapControl_MapDrawTrackAllLine(String points, string pointCode, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // Any previous track line and icon are dropped first, so an empty points string
                // simply clears the track.
                if (g_TrackMarter != null)
                {
                    g_TrackMarter = null;
                }
                if (g_TrackLine != null)
                {
                    
                    g_TrackLine.ClearNodeList();
                    g_TrackLine = null;
                }
                if (points.Length > 0)
                {
                    g_TrackLine = new followLine(Color.FromArgb(lineColor), lineWidth);
                    double longitude = 0.0;
                    double latitude = 0.0;

                    // Entries are separated by 'F', and each entry "longitudeplatitude" is split
                    // on 'p'. "116.3p39.9F116.4p40.0" yields two points. Entries without exactly
                    // two parts are skipped, and unparsable numbers become 0.
                    String[] info = points.Split('F');
                    for (int i = 0; i < info.Length; i++)
                    {
                        String[] s = info[i].Split('p');
                        if (s.Length == 2)
                        {
                            longitude = StringToDouble(s[0]);
                            latitude = StringToDouble(s[1]);
                            g_TrackLine.InsertPoint(new PointF((float)longitude, (float)latitude));
                            // From entry index 251 on, each insert is followed by one DeletePoint,
                            // which holds the line near 251 nodes. The index also counts skipped
                            // entries.
                            if (i > 250)
                            {
                                g_TrackLine.DeletePoint();
                            }
                        }
                    }

                    // The icon is loaded after the line has been built.
                    pngName = pngName + ".png";
                    // The icon lands on the last parsed point. If no entry parsed, longitude and
                    // latitude are still 0.0 and the icon sits at (0, 0).
                    Image mmImg = LoadImage(pngName);
                    g_TrackMarter = new OverlayItem();
                    g_TrackMarter.Coord = new PointF((float)longitude, (float)latitude);
                    g_TrackMarter.MarterImage = mmImg;
                    g_TrackMarter.Offset = new System.Drawing.Point(mmImg.Size.Width, mmImg.Size.Height);
                    g_TrackMarter.MarkerName = pointName;

                    g_TrackMarter.MarterShortName = pointName;
                    if (pointName.Length > 10)
                    {
                        g_TrackMarter.MarterShortName = pointName.Substring(0, 10) + "...";
                    }
                    g_TrackMarter.Transparent = this.BackColor;
                    g_TrackMarter.MarterCode = pointCode;
                }
                Invalidate();
                return true;
            }
            catch (Exception ex)
            {
                // A null points string throws at Length and ends up here, returning false.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapDrawTrackAllLine", 1, ex.Message+ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 清除轨迹线
        /// </summary>
        /// <returns></returns>
        public bool MapControl_MapDeleteTrackLine()
        {
            // Clears the line and the icon, then refreshes. The return value is false on every
            // path.
            if (g_TrackLine != null)
            {
                g_TrackLine.ClearNodeList();
                g_TrackLine = null;
                
            }
            g_TrackMarter = null;
            Invalidate();
            return false;
        }
       /// <summary>
        /// \brief 轨迹跟踪时 实现画线
       /// \param longitude:当前经度
       /// \param latitude:当前纬度
        /// \param pointCode:唯一值Code
        /// \param pointName:唯一值名称
        /// \param pngName:跟踪图标名称
       /// \param lineColor:线段颜色
       /// \param lineWidth:线段宽度
       /// \return  bool  是否成功\n
       /// \note   IMapcontrol接口\n
       /// 
       ///  备注说明：用于轨迹跟踪是的画线\n
        /// </summary>
        public bool MapControl_MapDrawTrackLine(double longitude, double latitude, string pointCode, string pointName, string pngName, int lineColor, short lineWidth)
        {
            try
            {
                // An existing icon is only moved. The name, image and code passed in later calls
                // are not applied.
                if (g_TrackMarter != null)
                {
                    g_TrackMarter.Coord = new PointF((float)longitude, (float)latitude);
                }
                else
                {
                    pngName = pngName + ".png";
                    Image mmImg = LoadImage(pngName);
                    g_TrackMarter = new OverlayItem();
                    g_TrackMarter.Coord = new PointF((float)longitude, (float)latitude);
                    g_TrackMarter.MarterImage = mmImg;
                    g_TrackMarter.Offset = new System.Drawing.Point(mmImg.Size.Width, mmImg.Size.Height);
                    g_TrackMarter.MarkerName = pointName;

                    g_TrackMarter.MarterShortName = pointName;
                    if (pointName.Length > 10)
                    {
                        g_TrackMarter.MarterShortName = pointName.Substring(0, 10) + "...";
                    }
                    g_TrackMarter.Transparent = this.BackColor;
                    g_TrackMarter.MarterCode = pointCode;

                }
                PointF coord = new PointF((float)longitude, (float)latitude);
                if (g_TrackLine != null)
                {
                    // Once the line passes 250 nodes, each insert is balanced by one DeletePoint.
                    g_TrackLine.InsertPoint(coord);
                    int count = g_TrackLine.NodeCount;
                    if (count > 250)
                    {
                        g_TrackLine.DeletePoint();
                    }
                }
                else
                {
                    // Color and width take effect only when the line is created.
                    g_TrackLine = new followLine(Color.FromArgb(lineColor), lineWidth);
                    g_TrackLine.InsertPoint(coord);
                }

                //设置重绘
                Invalidate();

                return true;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+"MapControl_MapAddPoint", 1, ex.Message+ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="points">各个点坐标：经度p纬度，点之间用‘F’分开</param>
        /// <param name="regionID">区域id</param>
        /// <param name="regionColor">区域颜色</param>
        /// <param name="lineWidth">线宽</param>
        public bool MapControl_AddRegion(String points, string regionID, int regionColor, short lineWidth)
        {
            try
            {
                if (points.Length > 0)
                {
                    // Uses the same 'F'/'p' point format as MapControl_MapDrawTrackAllLine.
                    String[] info = points.Split('F');
                    followLine region = new followLine(Color.FromArgb(regionColor), lineWidth);

                    for (int i = 0; i < info.Length; i++)
                    {
                        String[] s = info[i].Split('p');
                        if (s.Length == 2)
                        {
                            double longitude = StringToDouble(s[0]);
                            double latitude = StringToDouble(s[1]);
                            region.InsertPoint(new PointF((float)longitude, (float)latitude));
                        }
                    }

                    // Dictionary.Add throws on a duplicate ID, which lands in the catch and
                    // returns false, keeping the existing region. An empty points string returns
                    // true and adds nothing.
                    g_region.Add(regionID, region);
                    Invalidate();
                }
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
        /// <param name="regionID">区域id</param>
        /// <returns>成功/失败</returns>
        public bool MapControl_DeleteRegion(string regionID)
        {
            try
            {
                // Returns false for an unknown ID.
                if (g_region.ContainsKey(regionID))
                {
                    g_region.Remove(regionID);
                    Invalidate();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 返回当前绘制区域的经纬度，格式：经度p纬度，点之间用"F"分开
        /// </summary>
        /// <returns></returns>
        public string MapControl_GetCurrentRegionCoor()
        {
            try
            {
                if (g_DrawRegion != null)
                {
                    // Builds the 'p'/'F' format from the drawn region, then appends FirstPoint to
                    // close it. Points (1, 2) and (3, 4) with first point (1, 2) give
                    // "1p2F3p4F1p2". Numbers use the current culture's formatting.
                    string ret = "";
                    foreach (PointF item in g_DrawRegion.GetPointList)
                    {
                        PointF p = item;
                        if (String.IsNullOrEmpty(ret))
                        {
                            ret += String.Format("{0}p{1}", p.X, p.Y);
                        }
                        else
                        {
                            ret += String.Format("F{0}p{1}", p.X, p.Y);
                        }
                    }
                    //加最后一条线 

                    PointF first = g_DrawRegion.FirstPoint;

                    if (!String.IsNullOrEmpty(ret))
                    {
                        ret += String.Format("F{0}p{1}", first.X, first.Y);
                    }

                    return ret;
                }
            }
            catch
            {
            }
            // Returns an empty string when no region is being drawn or when formatting fails.
            return "";
        }
        
        /// <summary>
        /// 获取地图中心点
        /// </summary>
        public string MapControl_GetCenterPoint()
        {

            // Same "longitudeplatitude" form, with the current culture's number formatting.
            return String.Format("{0}p{1}", CenterCoord.X, CenterCoord.Y);
        }
        /// <summary>
        /// 设置中心点
        /// </summary>
        /// <returns></returns>
        public bool MapControl_SetCenterPoint(double longitude,double latitude)
        {

            // Returns true even when the setter drops an out-of-range center.
            CenterCoord = new PointF((float)longitude, (float)latitude);
            return true;
        }
        /// <summary>
        /// 设置缩放级别
        /// </summary>
        /// <returns></returns>
        public bool MapControl_SetMapZoom(int zoom)
        {
            // The value is first bounded to 1..18, then the Zoom setter bounds it again to the
            // tile manager's range.
            if (zoom < 1)
            {
                Zoom = 1;
            }
            else if (zoom > 18)
            {
                Zoom = 18;
            }
            else
            {
                Zoom = zoom;
            }
            return true;
            
        }
        public bool MapControl_SetRegionColor(int color)
        {
            try
            {
                // Recolors the region being drawn only if it is a marked region. With no region,
                // or with an area measurement in progress, the color is stored for the next Mark
                // region instead. Returns false on every path.
                if (g_DrawRegion != null
                    && !g_DrawRegion.IsMeasureArea)
                {
                    g_DrawRegion.LineColor = Color.FromArgb(color);
                    Invalidate();
                }
                else
                {
                    g_DrawRegionColor = Color.FromArgb(color);
                }
            }
            catch
            {
            }
            return false;
        }

        
        /// <summary>
        /// \brief 地图操作事件实现
        /// \param operateTool:操作枚举
        /// \return  bool  是否成功\n
        /// \note   IMapcontrol接口\n
        /// 
        /// 备注说明：
        /// （1）现在可以考虑的工具有：正常、放大、缩小、移动、距离
        /// （2）调用范例\n
        /// MapControl_MapOperateEvent(UrlOperateTool.NormalOperate)
        /// 
        /// </summary>
        public void MapControl_MapOperateEvent(UrlOperateTool operateTool)
        {
            try
            {
                // The tool is stored first. ZoomIn, ZoomOut, FullSize and NormalOperate then put
                // the control back in Move. Measure, ClearRegion, Mark, UnMark, MapPointInfo and
                // any other value stay, and steer MouseDown and MouseUp.
                this.g_mouseStatus = operateTool;
                switch (operateTool)
                {
                    case UrlOperateTool.NormalOperate:
                        {
                            //正常操作
                            this.Cursor = Cursors.Arrow;
                            this.g_mouseStatus = UrlOperateTool.Move;
                            break;
                        }
                    // ZoomIn and ZoomOut step one level through the clamping setter, then return
                    // to Move.
                    case UrlOperateTool.ZoomIn:
                        {
                            //放大
                            this.Zoom += 1;
                            this.g_mouseStatus = UrlOperateTool.Move;
                            break;
                        }
                    case UrlOperateTool.ZoomOut:
                        {
                            //缩小
                            this.Zoom -= 1;
                            this.g_mouseStatus = UrlOperateTool.Move;
                            break;
                        }
                    case UrlOperateTool.Move:
                        {
                            //移动操作
                            this.Cursor = Cursors.Arrow;
                            break;
                        }
                    case UrlOperateTool.FullSize:
                        {
                            //全图范围比例尺
                            this.Zoom = 1;
                            this.g_mouseStatus = UrlOperateTool.Move;
                            break;
                        }
                    case UrlOperateTool.Measure:
                        {
                            // Entering Measure discards the previous distance line, so the next
                            // clicks start a new measurement.
                            if (g_DistanceLine != null)
                            {
                                g_DistanceLine.ClearNodeList();
                                g_DistanceLine = null;
                                Invalidate();
                            }
                            //打开距离测量
                            
                            break;
                        }
                    case UrlOperateTool.ClearRegion:
                        {
                            // Discards any drawn region and resets its color. The status stays
                            // ClearRegion, and MouseDown then builds an area-measurement region
                            // under it.
                            if (g_DrawRegion != null)
                            {
                                g_DrawRegionColor = Color.Red;
                                g_DrawRegion.ClearNodeList();
                                g_DrawRegion = null;
                                Invalidate();
                                
                            }
                            break;
                        }
                    case UrlOperateTool.ClearOperateTrack:
                        {
                            // Clears both the distance line and the drawn region, and refreshes
                            // only if one of them existed.
                            bool blnClear = MapControl_ClearOperateTrack();
                            if (blnClear)
                            {
                                Invalidate();
                            }
                            break;
                        }
                    case UrlOperateTool.Mark:
                        {
                            // Discards any drawn region, so clicks start a new marked region. When
                            // a region existed, the stored color is also reset to red, which
                            // replaces a color set earlier by MapControl_SetRegionColor.
                            if (g_DrawRegion != null)
                            {
                                g_DrawRegionColor = Color.Red;
                                g_DrawRegion.ClearNodeList();
                                g_DrawRegion = null;
                                Invalidate();
                            }
                            break;
                        }
                    // UnMark and MapPointInfo only set the status. MouseDown handles MapPointInfo
                    // clicks.
                    case UrlOperateTool.UnMark:
                        {
                            break;
                        }
                    case UrlOperateTool.MapPointInfo:
                        {
                            break;
                        }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// \brief 清除所有操作图层
        /// \return  bool  是否成功\n
        /// \note   IMapcontrol接口\n
        /// 
        /// 备注说明：
        /// （1）清除所有操作图层，包括距离测量、面积标注等
        /// （2）调用范例\n
        /// MapControl_ClearOperateTrack();
        /// 
        /// </summary>
        public bool MapControl_ClearOperateTrack()
        {
            bool blnClear = false;
            if (g_DistanceLine != null)
            {
                g_DistanceLine.ClearNodeList();
                g_DistanceLine = null;
                blnClear = true;
            }
            

            if (g_DrawRegion != null)
            {
                g_DrawRegionColor = Color.Red;
                g_DrawRegion.ClearNodeList();
                g_DrawRegion = null;
                blnClear = true;
            }
            return blnClear;
        }

        /// <summary>
        /// \brief 判断点是否在当前视图中显示
        /// \param longitude:经度
        /// \param latitude：纬度
        /// \return  bool  是否\n
        /// \note   IMapcontrol接口\n
        /// 
        /// 调用范例\n
        /// /***\n
        /// bool result= MapControl_IsViewPoint(116.0123,40.23);\n
        /// /// ***/
        /// </summary>
        /// <returns></returns>
        public bool MapControl_IsViewPoint(double longitude, double latitude)
        {
           
                PointF coord = new PointF((float)longitude, (float)latitude);
                Point pntARGPX = getLocationForCoordinates(coord);
                // Uses the last paint's tile window. Lower bounds are exclusive and upper ones
                // inclusive: on an 800-pixel-wide control, x = 0 counts as outside and x = 800 as
                // inside.
                if ((pntARGPX.X > 0) && (pntARGPX.Y > 0))
                {
                    if ((Size.Width >= pntARGPX.X) && (Size.Height >= pntARGPX.Y))
                    {
                        return true;
                    }
                }
            
            return false;   

        }
        /// <summary>
        /// 修改区域颜色
        /// </summary>
        /// <param name="regionID"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public bool MapControl_UpdateRegionColor(string regionID, int color)
        {
            try
            {
                // Recolors a stored region by ID and refreshes. Returns false for an unknown ID.
                if (g_region.ContainsKey(regionID))
                {
                    followLine follow = g_region[regionID];
                    follow.LineColor = Color.FromArgb(color);
                    Invalidate();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// 地图根据区域自适应
        /// </summary>
        /// <param name="regionID"></param>
        /// <returns></returns>
        public bool MapControl_ShowRegion(string regionID)
        {
            try
            {
                if (g_region.ContainsKey(regionID))
                {
                    followLine dicInfo = g_region[regionID];
                    if (dicInfo != null)
                    {
                        PointF minPoint = new PointF();
                        PointF maxPoint = new PointF();
                        // Fills minPoint and maxPoint with the bounding box of the region's
                        // points.
                        dicInfo.GetFollowLineOutRegion(ref minPoint, ref maxPoint);

                            // The zoom is fitted before recentering, and both setters refresh. The
                            // method returns false on every path.
                            Zoom = tileManager.GetOptimalZoomLevel(this.Size, minPoint, maxPoint);


                            CenterCoord = new PointF((minPoint.X + maxPoint.X) / 2, (minPoint.Y + maxPoint.Y) / 2);
                            string retPoints = String.Format("" + "{0}p{1}" + "F" + "{2}p{3}" + "F" + "{4}p{5}" + "F" + "{6}p{7}" + "F" + "{8}p{9}",
                                                            minPoint.X, minPoint.Y,
                                                            minPoint.X, maxPoint.Y,
                                                            maxPoint.X, maxPoint.Y,
                                                            maxPoint.X, minPoint.Y,
                                                            minPoint.X, minPoint.Y);
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 地图调到区域的中心点
        /// </summary>
        /// <param name="points">左上角和右下角 格式：left.X+p+left.Y+p+right.X+p+right.Y</param>
        public void MapControl_SetMapCenterRegion(String points)
        {
            try
            {
                // The & operator evaluates both sides, so a null string still reaches Contains,
                // throws, and ends in the catch without doing anything.
                if (!String.IsNullOrEmpty(points)
                 & points.Contains("p"))
                {
                    String[] info = points.ToString().Split('p');
                    // Needs exactly four numbers in the form "lngplatplngplat"; other counts are
                    // ignored, and unparsable numbers become 0. The zoom is fitted to the two
                    // corners, then the center moves to their midpoint.
                    if (info.Length == 4)
                    {
                        //左下角
                        float leftlLng = (float)StringToDouble(info[0]);
                        float leftLat = (float)StringToDouble(info[1]);
                        //右上角
                        float rightLng = (float)StringToDouble(info[2]);
                        float rightLat = (float)StringToDouble(info[3]);

                        Zoom = tileManager.GetOptimalZoomLevel(this.Size, new PointF(leftlLng, leftLat), new PointF(rightLng, rightLat));
                        CenterCoord = new PointF((rightLng + leftlLng) / 2, (float)(rightLat + leftLat) / 2);
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// 获取地图中显示的区域范围
        /// </summary>
        public void MapControl_GetMapCenterRegion()
        {
            try
            {

                // Top-left comes from the last paint's tile window. Bottom-right is that corner
                // plus the control size in tiles, the same point renderMap stored in
                // bottomRightTile while the size is unchanged.
                PointF leftTop = new PointF(topLeftTile.X, topLeftTile.Y);
                PointF leftTopCoord = TileCoordinatesConverter.GetCoordinates(zoom, leftTop);


                PointF rightBottom = new PointF(((float)this.Size.Width / tileManager.TileSize.Width + topLeftTile.X),
                                                ((float)this.Size.Height / tileManager.TileSize.Height + topLeftTile.Y));
                PointF rightButtonCoord = TileCoordinatesConverter.GetCoordinates(zoom, rightBottom);
                string  retShow = String.Format("{0}p{1}p{2}p{3}", leftTopCoord.X, leftTopCoord.Y,
                                                 rightButtonCoord.X, rightButtonCoord.Y);
                
                if (_MapCallBackEvent != null)
                {
                    // Reported as callback 4 in "lngplatplngplat" form, the same layout
                    // MapControl_SetMapCenterRegion accepts.
                    _MapCallBackEvent(4, retShow);
                }


            }
            catch
            {
            }
        }


        /// <summary>
        /// 更改线路颜色
        /// </summary>
        /// <param name="pointCode">线路id</param>
        /// <param name="lineColor">线路颜色</param>
        /// <returns>成功/失败</returns>
        public bool MapControl_MapChangeFollowLineColor(string pointCode, int lineColor)
        {
            try
            {
                if (this.g_FollowLine.ContainsKey(pointCode))
                {
                    followLine position = g_FollowLine[pointCode];
                    // No Invalidate here, so the new color appears at the next repaint.
                    position.LineColor = Color.FromArgb(lineColor);
                    return true;
                }
                
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 增加巡更点（本插件不支持，直接返回true）
        /// </summary>
        public bool MapControl_MapAddLocation(string lineGuid, string locationGuid, string locationName, string beginTime, string EndTime, string description, double longitude, double latitude)
        {
            // Patrol and line features are not implemented in this control. This method and the
            // similar ones below accept and discard their arguments and report true.
            return true;
        }
        /// <summary>
        /// 修改巡更点（本插件不支持，直接返回true）
        /// </summary>
        public bool MapControl_MapUpdateLocation(string lineGuid, string locationGuid, string locationName, string beginTime, string EndTime, string description, double longitude, double latitude)
        {
            return true;
        }
        /// <summary>
        /// 删除巡更路线（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        /// <returns></returns>
        public bool MapControl_MapDeletePatrolLine(string lineGuid)
        {
            return true;
        }
        /// <summary>
        /// 添加线路（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        /// <param name="lineColor"></param>
        /// <param name="lineName"></param>
        /// <param name="points"></param>
        public bool MapControl_AddLine(string lineGuid, string lineColor, string lineName, string points)
        {
            return true;
        }
        /// <summary>
        /// 修改线路（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        /// <param name="lineColor"></param>
        /// <param name="lineName"></param>
        public bool MapControl_UpdateLine(string lineGuid, string lineColor, string lineName)
        {
            return true;
        }
        /// <summary>
        /// 巡更线路编辑（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        /// <param name="lineColor"></param>
        /// <param name="lineName"></param>
        /// <param name="editable"></param>
        public bool MapControl_EnablePatrolLineEditable(string lineGuid, string lineColor, string lineName, string points, bool editable)
        {
            return true;
        }
        /// <summary>
        /// 显示巡更线路（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        public bool MapControl_ShowPatrolLine(string lineGuid)
        {
            return true;
        }
        /// <summary>
        /// 取消巡更点的添加或修改（本插件不支持，直接返回true）
        /// </summary>
        /// <param name="lineGuid"></param>
        /// <param name="locationGuid"></param>
        /// <param name="isAdd"></param>
        public bool MapControl_CancelUpdateLocation(string lineGuid, string locationGuid, bool isAdd, string lineColor)
        {
            return true;
        }
        /// <summary>
        /// 轨迹跟踪－添加线路
        /// </summary>
        public bool MapControl_MapDrawTrackLineWithTip(double longitude, double latitude, string pointID, string pointName, string pngName, int lineColor, short lineWidth, string time, string preNodeGpsTime)
        {
            // A no-op that reports true, like the patrol stubs above.
            return true;
        }
        /// <summary>
        /// 轨迹回放－添加线路
        /// </summary>
        public bool MapControl_MapDrawTrackAllLineWithMarker(String points, string pointID, string pointName, string pngName, int lineColor, short lineWidth)
        {
            return true;
        }

        /// <summary>
        /// 更新巡更点线路
        /// </summary>
        /// <param name="regionID"></param>
        /// <param name="lineColor"></param>
        /// <returns></returns>
        public bool MapControl_UpdatePatrolLineColor(string regionID, string lineColor)
        {
            return true;
        }

        /// <summary>
        /// 判断是否支持巡更线绘制
        /// </summary>
        public bool IsSupportPatrolLline
        {
            // Tells the host that patrol lines cannot be drawn by this plugin.
            get { return false; }
        }

        #endregion


        /// <summary>
        /// Draws the map on the UserControl.
        /// </summary>
        /// <param name="e">The PaintEventArgs object.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                // renderMap has its own catch; this outer one guards the call as well.
                renderMap(e.Graphics);
            }
            catch
            { 
            
            }
        }
        /// <summary>
        /// Normal and pressed variants of the toolbar images. MouseMove copies one image of each
        /// pair into the g_Map* fields below.
        /// </summary>
        private Image _MapMoveDown = Resource.Map_move_down;
        private Image _MapMoveDownPress = Resource.Map_move_down_press;
        private Image _MapMoveLeft = Resource.Map_move_left;
        private Image _MapMoveLeftPress = Resource.Map_move_left_press;
        private Image _MapMoveRight = Resource.Map_move_right;
        private Image _MapMoveRightPress = Resource.Map_move_right_press;
        private Image _MapMoveUp = Resource.Map_move_up;
        private Image _MapMoveUpPress = Resource.Map_move_up_press;
        private Image _MapScrollBar = Resource.Map_ScrollBar;
        private Image _MapScrollBarPress = Resource.Map_ScrollBar_press;
        private Image _MapZoomin = Resource.Map_zoomin;
        private Image _MapZoomInPress = Resource.Map_zoomin_press;
        private Image _MapZoomOut = Resource.Map_zoomout;
        private Image _MapZoomOutPress = Resource.Map_zoomout_press;



        /// <summary>
        /// Images the toolbar currently draws. They are swapped for pressed variants while the
        /// cursor is over a button.
        /// </summary>
        private Image g_MapDirBg = Resource.Map_move;
        private Image g_MapLeft = Resource.Map_move_left;
        private Image g_MapRight = Resource.Map_move_right;
        private Image g_MapUp = Resource.Map_move_up;
        private Image g_MapDown = Resource.Map_move_down;


        private Image g_MapZoomOut = Resource.Map_zoomout;
        private Image g_MapZoomIn = Resource.Map_zoomin;
        private Image g_MapScrollBarBg = Resource.Map_ScrollBar_bg;
        private Image g_MapZoom = Resource.Map_ScrollBar;

        /// <summary>
        /// Fixed pixel hit boxes for the toolbar buttons, inside the 56×56 direction pad at (2, 2).
        /// DrawMapBar draws at them, and MouseDown and MouseMove test against them. DrawMapBar
        /// moves g_RectMapZoomIn and g_RectScroll according to the control's height.
        /// </summary>
        Rectangle g_RectMapUp = new Rectangle(24, 10, 12, 8);
        Rectangle g_RectMapLeft = new Rectangle(11, 23, 8, 12);
        Rectangle g_RectMapRight = new Rectangle(41, 23, 8, 12);
        Rectangle g_RectMapDown = new Rectangle(24, 40, 12, 8);
        Rectangle g_RectMapZoomOut = new Rectangle(19, 70, 22, 22);
        Rectangle g_RectMapZoomIn = new Rectangle(19, 270, 22, 22);
        /// <summary>
        /// An empty rectangle: Contains returns false for every point, so its branches never match
        /// while it stays empty.
        /// </summary>
        Rectangle g_RectMapZoom = new Rectangle(0, 0, 0, 0);
        Rectangle g_RectScroll = new Rectangle(0, 0, 0, 0);
        
        private void OpenStreetMapPlugin_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The cursor goes back to the default on every move; the toolbar branch below sets
                // Hand again over a button.
                this.Cursor = Cursors.Default;
                actMousePosition = e.Location;
                // Same conversion as getTileCoordinatesFromLocation: pixel to fractional tile
                // index via the last paint's tile window, then to coordinates.
                PointF topLeftOfCenterTile = new PointF(e.X / (float)tileManager.TileSize.Width + topLeftTile.X,
                                                        e.Y / (float)tileManager.TileSize.Height + topLeftTile.Y);
                PointF coord = TileCoordinatesConverter.GetCoordinates(zoom, topLeftOfCenterTile);

                // raise event if attached                
                coordinatePointed(coord);

                // Coordinates past the map's edges skip the host notifications.
                if (coord.X <= 180 && coord.X >= -180 && coord.Y <= 90 && coord.Y >= -90)
                {
                    // At most six decimals, with trailing zeros dropped, e.g. "X:116.3  Y:39.91".
                    String lngCoord = String.Format("X:{0}  Y:{1}",
                           coord.X.ToString("0.######"),
                           coord.Y.ToString("0.######"));
                    

                    if (_MapCallBackEvent != null)
                    {
                        _MapCallBackEvent(0, lngCoord);
                    }

                    {
                        //如果移动到定位点就抛出 当前点ＩＤ
                        Point movePoint = e.Location;
                        // Marker hit box: 40 pixels wide, centered on the cursor, from 6 to 53
                        // pixels below it. Icons are drawn above their coordinate, so hovering
                        // over an icon puts its coordinate in this box. With the cursor at (400,
                        // 280), any marker whose point lies within (380, 286)–(419, 333) matches.
                        Rectangle movePointRect = new Rectangle(movePoint.X - 20, e.Location.Y + 6, 40, 48);
                        string markerCode = string.Empty;
                        foreach (KeyValuePair<string, OverlayItem> item in g_marterOverlayItem)
                        {
                            OverlayItem marterLayerTemp = item.Value;
                            Point locationPointTemp = getLocationForCoordinates(marterLayerTemp.Coord);
                            if (movePointRect.Contains(locationPointTemp))
                            {
                                if (_MapCallBackEvent != null)
                                {
                                    markerCode = marterLayerTemp.MarterCode;
                                }
                                // The first match wins, so dictionary order decides among
                                // overlapping markers.
                                break;
                            }
                        }
                        // With a handler attached, callbacks 8 (marker code, empty when none) and
                        // 9 (pixel position as "xFy") are sent and the method returns here. The
                        // drag, measure and hover code below then runs only when no handler is
                        // attached or the cursor is off the map.
                        if (_MapCallBackEvent != null)
                        {
                            _MapCallBackEvent(8, markerCode);

                            string paramRet = String.Format("{0}F{1}", e.X, e.Y);
                            _MapCallBackEvent(9, paramRet);
                            return;
                        }
                    }
                    


                }
                // Drag panning, for either started action: the center moves by the coordinate
                // difference between the press point and the cursor. It moves only once that
                // difference exceeds 5 degrees in longitude or latitude, and not if the new center
                // would leave ±180/±90.
                if (g_mouseStatus == UrlOperateTool.Move
                    && startedAction != ActionType.none)
                {
                    //移动操作
                    PointF nowMove = TileCoordinatesConverter.GetCoordinates(zoom, getTileCoordinatesFromLocation(e.Location));
                    PointF tempMove = new PointF(lastClickedCoord.X - nowMove.X, lastClickedCoord.Y - nowMove.Y);
                    if (Math.Abs(tempMove.X) > 5 || Math.Abs(tempMove.Y) > 5)
                    {
                        //移动后的中心点经纬度不能超出范围
                        PointF newCenter = CenterCoord;
                        PointF newMove = new PointF(newCenter.X + tempMove.X, CenterCoord.Y + tempMove.Y);
                        if (newMove.X > 180 || newMove.X < -180 || newMove.Y > 90 || newMove.Y < -90)
                        {
                            //不能超过范围了
                        }
                        else
                        {
                            if (g_mouseStatus == UrlOperateTool.Move)
                                CenterCoord = new PointF(CenterCoord.X + tempMove.X, CenterCoord.Y + tempMove.Y);
                        }
                    }
                    return;
                }
                else if (g_mouseStatus == UrlOperateTool.Measure)
                {
                    //跟随线
                    if (startedAction != ActionType.none)
                    {
                        // While measuring with an action started, each move only repaints.
                        Invalidate();
                    }
                    return;

                }

                {
                    //鼠标移动按钮状态

                    if (new Rectangle(2, 2, 56, 290).Contains(e.Location))
                    {
                        // Over the toolbar strip, every button is reset to its normal image, then
                        // the button under the cursor gets its pressed image. The checks run in
                        // order and stop at the first hit.
                        g_MapUp = _MapMoveUp;
                        g_MapLeft = _MapMoveLeft;
                        g_MapDown = _MapMoveDown;
                        g_MapRight = _MapMoveRight;
                        g_MapZoom = _MapScrollBar;
                        g_MapZoomOut = _MapZoomOut;
                        g_MapZoomIn = _MapZoomin;

                        if (g_RectMapUp.Contains(e.Location))
                        {
                            g_MapUp = _MapMoveUpPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapLeft.Contains(e.Location))
                        {
                            g_MapLeft = _MapMoveLeftPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapDown.Contains(e.Location))
                        {
                            g_MapDown = _MapMoveDownPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapRight.Contains(e.Location))
                        {
                            g_MapRight = _MapMoveRightPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapZoom.Contains(e.Location))
                        {
                            g_MapZoom = _MapScrollBarPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapZoomOut.Contains(e.Location))
                        {
                            g_MapZoomOut = _MapZoomOutPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectMapZoomIn.Contains(e.Location))
                        {
                            g_MapZoomIn = _MapZoomInPress;
                            this.Cursor = Cursors.Hand;
                        }
                        else if (g_RectScroll.Contains(e.Location))
                        {
                            this.Cursor = Cursors.Hand;
                        }
                        // Repaints on every move over the strip, so the highlight follows the
                        // cursor.
                        Invalidate();
                    }

                }
            }
            catch
            {
            }
            
        }

       

        private void OpenStreetMapPlugin_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // One zoom level per wheel event, whatever the size of the delta; the setter clamps
            // the result.
            if (e.Delta > 0)
            {
                this.Zoom += 1;
            }
            if (e.Delta < 0)
            {
                this.Zoom -= 1;
            }
        }

        private void OpenStreetMapPlugin_MouseClick(object sender, MouseEventArgs e)
        {
            coordinateClicked(TileCoordinatesConverter.GetCoordinates(zoom, getTileCoordinatesFromLocation(e.Location)));
        }

        private void OpenStreetMapPlugin_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //全局监听
                Rectangle rectcar1 = new Rectangle(2, 2, 56, 290);

                if (e.Button == MouseButtons.Left)
                {
                    // Left presses on the toolbar strip (2, 2, 56×290) run the button actions and
                    // never reach the tool handling below, whatever g_mouseStatus is.
                    if (rectcar1.Contains(e.Location))
                    {
                        // Direction buttons pan by a quarter of the control: the new center is the
                        // coordinate at the middle pixel shifted by Height/4 or Width/4. On an
                        // 800×600 control, Up centers on pixel (400, 150), moving the view by 150
                        // pixels.
                        if (g_RectMapUp.Contains(e.Location))
                        {
                            //上键按下
                            int y = this.Size.Height / 4;
                            PointF centerCoordInTileNew = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(new Point(
                                this.Size.Width / 2, this.Size.Height / 2 - y)));
                            CenterCoord = (centerCoordInTileNew);
                        }
                        else if (g_RectMapLeft.Contains(e.Location))
                        {
                            //左键按下 
                            int x = this.Size.Width / 4;
                            PointF centerCoordInTileNew = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(new Point(
                                this.Size.Width / 2 - x, this.Size.Height / 2)));
                            CenterCoord = (centerCoordInTileNew);
                        }
                        else if (g_RectMapDown.Contains(e.Location))
                        {
                            //下键按下
                            int y = this.Size.Height / 4;

                            PointF centerCoordInTileNew = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(new Point(
                                this.Size.Width / 2, this.Size.Height / 2 + y)));
                            CenterCoord = (centerCoordInTileNew);
                        }
                        else if (g_RectMapRight.Contains(e.Location))
                        {
                            //右键按下
                            int x = this.Size.Width / 4;

                            PointF centerCoordInTileNew = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(new Point(
                                this.Size.Width / 2 + x, this.Size.Height / 2)));
                            CenterCoord = (centerCoordInTileNew);
                        }
                        else if (g_RectScroll.Contains(e.Location))
                        {
                            // A slider click inverts the thumb formula in DrawMapBar: y = 145
                            // gives 18 - 55/10 = 18 - 5 = 13. Integer division truncates, and the
                            // setter clamps the result.
                            int newZoom = 18 - (e.Y - 90) / 10;
                            Zoom = newZoom;
                        }
                        else if (g_RectMapZoom.Contains(e.Location))
                        {

                            g_MapZoom = _MapScrollBarPress;
                        }
                        else if (g_RectMapZoomOut.Contains(e.Location))
                        {
                            // g_RectMapZoomOut, the upper button, raises the zoom level by one;
                            // g_RectMapZoomIn, the lower button, lowers it by one.
                            Zoom += 1;
                        }
                        else if (g_RectMapZoomIn.Contains(e.Location))
                        {
                            Zoom -= 1;
                        }

                        Invalidate();

                    }

                    else if (g_mouseStatus == UrlOperateTool.Move)
                    {
                        // With no drag active, a press records the press point and starts an
                        // action chosen by the modifier keys. A press while an action is still
                        // active only cancels it.
                        if (startedAction == ActionType.none)
                        {

                            lastClickedCoord = TileCoordinatesConverter.GetCoordinates(zoom, getTileCoordinatesFromLocation(e.Location));
                            lastMouseClick = e.Location;

                            // The comparison is exact, so holding any extra key such as Ctrl
                            // matches neither setting and no action starts.
                            if (Control.ModifierKeys == markModifiers)
                            {
                                startedAction = ActionType.mark;
                            }
                            else if (Control.ModifierKeys == moveModifiers)
                            {
                                startedAction = ActionType.move;
                            }
                            else
                            {
                                startedAction = ActionType.none;
                            }
                        }
                        else
                        {
                            startedAction = ActionType.none;
                        }
                    }
                    //距离测量
                    else if (g_mouseStatus == UrlOperateTool.Measure)
                    {
                        // Each Measure click appends the clicked coordinate to the distance line,
                        // which is created red and 3 pixels wide on the first click. Callback 1
                        // reports its total distance.
                        PointF curCoorTemp = TileCoordinatesConverter.GetCoordinates(zoom,
                            getTileCoordinatesFromLocation(e.Location));
                        if (g_DistanceLine == null)
                        {
                            g_DistanceLine = new followLine(Color.Red, 3);
                        }
                        g_DistanceLine.InsertPoint(curCoorTemp);
                        this.Invalidate();

                        if (_MapCallBackEvent != null)
                        {
                            _MapCallBackEvent(1, g_DistanceLine.GetTotalDistance());
                        }
                    }
                    //测量区域
                    else if (g_mouseStatus == UrlOperateTool.ClearRegion)
                    {
                        // The ClearRegion status doubles as area measurement. The first click
                        // creates a red region with FirstPoint at that click and IsMeasureArea
                        // true. Each click adds a vertex, and callback 2 reports TotalArea as
                        // text.
                        PointF curCoorTemp = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(e.Location));
                        if (g_DrawRegion == null)
                        {
                            g_DrawRegion = new RegionLine(Color.Red, 3);
                            g_DrawRegion.FirstPoint = curCoorTemp;
                            g_DrawRegion.IsMeasureArea = true;
                        }
                        g_DrawRegion.InsertPoint(curCoorTemp);
                        this.Invalidate();

                        if (_MapCallBackEvent != null)
                        {
                            string areaText = String.Format("{0}", g_DrawRegion.TotalArea());
                            _MapCallBackEvent(2, areaText);
                        }
                    }
                    //绘制区域
                    else if (g_mouseStatus == UrlOperateTool.Mark)
                    {
                        // Mark builds a region the same way, in g_DrawRegionColor with
                        // IsMeasureArea false. Callback 3 sends the closed point list from
                        // MapControl_GetCurrentRegionCoor.
                        PointF curCoorTemp = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(e.Location));
                        if (g_DrawRegion == null)
                        {
                            g_DrawRegion = new RegionLine(g_DrawRegionColor, 3);
                            g_DrawRegion.FirstPoint = curCoorTemp;
                            g_DrawRegion.IsMeasureArea = false;
                        }
                        g_DrawRegion.InsertPoint(curCoorTemp);
                        this.Invalidate();

                        if (_MapCallBackEvent != null)
                        {
                            String pointListStr = MapControl_GetCurrentRegionCoor();
                            _MapCallBackEvent(3, pointListStr);
                        }
                    }
                    else if (g_mouseStatus == UrlOperateTool.MapPointInfo)
                    {
                        PointF curCoorTemp = TileCoordinatesConverter.GetCoordinates(zoom,
                                getTileCoordinatesFromLocation(e.Location));
                        {
                            if (_MapCallBackEvent != null)
                            {
                                // Callback 10 sends "longitudeFlatitude", formatted with the
                                // current culture.
                                String coor = String.Format("{0}F{1}", curCoorTemp.X , curCoorTemp.Y);
                                _MapCallBackEvent(10, coor);
                            }
                        }
                    }
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    //鼠标右击的时候弹出菜单
                    Point movePoint = e.Location;
                    // Right button: same marker hit box as in MouseMove. The first marker found
                    // sends its code (callback 6) and the pixel position (callback 7).
                    Rectangle movePointRect = new Rectangle(movePoint.X - 20, e.Location.Y + 6, 40, 48);
                    foreach (KeyValuePair<string, OverlayItem> item in g_marterOverlayItem)
                    {
                        OverlayItem marterLayerTemp = item.Value;
                        Point locationPointTemp = getLocationForCoordinates(marterLayerTemp.Coord);
                        if (movePointRect.Contains(locationPointTemp))
                        {
                            if (_MapCallBackEvent != null)
                            {
                                _MapCallBackEvent(6, marterLayerTemp.MarterCode);
                                String paramRet = String.Format("{0}F{1}", e.X, e.Y);
                                _MapCallBackEvent(7, paramRet);
                            }
                            return;
                        }
                    }
                }
            }
            catch
            { }
        }

        
        private void OpenStreetMapPlugin_MouseUp(object sender, MouseEventArgs e)
        {
            // Left releases on the toolbar were already handled in MouseDown.
            Rectangle rectcar1 = new Rectangle(2, 2, 56, 290);
            //按键的时候已经处理了
            if (!rectcar1.Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                if (g_mouseStatus == UrlOperateTool.Move)
                {
                    // Applies the press-to-release coordinate difference to the center and ends
                    // the drag. It runs on every left release in Move mode, whether or not an
                    // action was started; the CenterCoord setter drops out-of-range results.
                    PointF orgMove = TileCoordinatesConverter.GetCoordinates(zoom, getTileCoordinatesFromLocation(e.Location));
                    PointF tempMove = new PointF(lastClickedCoord.X - orgMove.X, lastClickedCoord.Y - orgMove.Y);


                    CenterCoord = new PointF(CenterCoord.X + tempMove.X, CenterCoord.Y + tempMove.Y);
                    startedAction = ActionType.none;
                }
                else if (g_mouseStatus == UrlOperateTool.CenterMove)
                {
                    //地图中心偏移
                    PointF centerCoordInTileNew = TileCoordinatesConverter.GetCoordinates(zoom, getTileCoordinatesFromLocation(e.Location));

                    // CenterMove: the released point becomes the center, but only if it lies
                    // inside the coordinate range.
                    if (centerCoordInTileNew.X > 180 || centerCoordInTileNew.X < -180 || centerCoordInTileNew.Y > 90 || centerCoordInTileNew.Y < -90)
                    {
                        return;
                    }
                    CenterCoord = (centerCoordInTileNew);
                }

            }
        }

        private void OpenStreetMapPlugin_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Centers on the double-clicked point, then zooms in one level. The MouseDown and
            // MouseClick events of the same clicks still run as usual.
            CenterCoord = TileCoordinatesConverter.GetCoordinates(
                zoom, getTileCoordinatesFromLocation(e.Location));
            Zoom += 1;
        }

        private void OpenStreetMapPlugin_Resize(object sender, EventArgs e)
        {
            // The repaint recomputes the tile window for the new size. The toolbar layout may also
            // switch when the height crosses 300 pixels.
            this.Invalidate();
        }

    }
}

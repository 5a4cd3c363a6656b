/*
 * Tests the OpenStreetMap plug-in on the UI thread through the shared MapTypeContainer, hosted in
 * an 800x600 form and pointed at a temp tile folder unique to each test. CreateMap registers and
 * configures the plug-in, Render paints it so screen positions match the painted view, and Click
 * and Invoke call the protected mouse handlers by reflection. Expected values come from the
 * slippy-map tile arithmetic in PixelToCoord and from great-circle distances in Haversine with
 * radius R. xUnit makes a new instance for each test, and Dispose closes that instance's form and
 * deletes its folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MapContainer;
using MapPlugin;
using OpenStreetMapPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The OpenStreetMap plug-in as the GPS and history views get it: through MapTypeContainer,
    /// on an 800x600 form, drawing from a local tile folder.
    /// </summary>
    [Collection("MapTypeContainer")]
    public class OpenStreetMapTests : IDisposable
    {
        /// <summary>
        /// Set by CreateMap and disposed in Dispose.
        /// </summary>
        private Form _form;
        /// <summary>
        /// A folder name made unique by a GUID for each test instance, so runs never read each
        /// other's tiles; the folder is only created when a test writes a tile.
        /// </summary>
        private string _tiles = Path.Combine(Path.GetTempPath(), "osmtiles-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void DrawsTilesFromTheLocalFolderAndBlankPlaceholders()
        {
            Ui.Run(() =>
            {
                // one red tile: zoom 3, x 4, y 2 (lon 0..45, lat 40.98..66.51)
                Directory.CreateDirectory(Path.Combine(_tiles, "3", "4"));
                // Tiles are stored as zoom/x/y.png. At zoom 3 there are 8 tiles a side, each 45
                // degrees of longitude wide, so x 4 spans 0 to 45 degrees and y 2 spans latitude
                // 66.51 down to 40.98.
                using (Bitmap tile = new Bitmap(256, 256))
                {
                    using (Graphics g = Graphics.FromImage(tile)) g.Clear(Color.Red);
                    tile.Save(Path.Combine(_tiles, "3", "4", "2.png"), ImageFormat.Png);
                }
                IMapPlugin map = CreateMap();
                // Centre (0, 50) is at tile position (4.0, about 2.71), inside the red tile, so
                // that tile covers the form's centre pixel (400, 300).
                map.MapControl_SetCenterPoint(0, 50);
                map.MapControl_SetMapZoom(3);

                using (Bitmap screen = Render(map))
                {
                    // The centre pixel is red only if the tile was read from the folder. The next
                    // pixel, (700, 500), lies 300 px right and 200 px down, which moves tile
                    // position (4.0, 2.71) to (5.17, 3.49), that is tile (5, 3).
                    Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(400, 300).ToArgb());
                    // tile (5, 3) is not in the folder: a blank placeholder
                    Assert.NotEqual(Color.Red.ToArgb(), screen.GetPixel(700, 500).ToArgb());
                }
            });
        }

        [Fact]
        public void ZoomAndPanChangeTheView()
        {
            Ui.Run(() =>
            {
                IMapPlugin map = CreateMap();
                map.MapControl_SetCenterPoint(0, 0);
                map.MapControl_SetMapZoom(3);
                Render(map);

                // ZoomIn steps one level from 3 to 4, and the click at (30, 280) on the zoom bar
                // steps back to 3.
                map.MapControl_MapOperateEvent(UrlOperateTool.ZoomIn);
                Assert.Equal(4, map.Zoom);
                Click(map, 30, 280);   // the bar's lower zoom button
                Assert.Equal(3, map.Zoom);
                // A zoom request above the top level is clamped to 18.
                map.MapControl_SetMapZoom(30);
                Assert.Equal(18, map.Zoom);
                map.MapControl_SetMapZoom(3);
                // Repaints at zoom 3 so the pan arrow and the drag below are measured against this
                // view.
                Render(map);

                // the pad's right arrow pans a quarter of the width: 200 px at zoom 3 is 35.15625 degrees
                Click(map, 45, 29);
                PointF centre = Centre(map);
                // Centre parses the returned string back into floats, so the comparisons use three
                // decimal places.
                Assert.Equal(35.15625, centre.X, 3);
                Assert.Equal(0, centre.Y, 3);

                // dragging the map 256 px (one tile, 45 degrees) to the left moves the centre east
                Render(map);
                // Move makes mouse-down and mouse-up a drag. Down at x 500 and up at x 244 moves
                // the map 256 px, and at zoom 3 the world is 2048 px for 360 degrees, so 256 px is
                // 45 degrees, and 35.15625 + 45 = 80.15625.
                map.MapControl_MapOperateEvent(UrlOperateTool.Move);
                Control control = (Control)map;
                // The handlers are called directly, not through real mouse input, so neither the
                // cursor nor focus matters.
                Invoke(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 500, 300, 0));
                Invoke(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 244, 300, 0));
                Assert.Equal(80.15625, Centre(map).X, 3);
            });
        }

        [Fact]
        public void SavedRegionSetsCentreAndTheZoomThatFitsIt()
        {
            Ui.Run(() =>
            {
                IMapPlugin map = CreateMap();
                // 20 x 20 degrees around (5, 5): 455 px wide at zoom 5, 910 px at zoom 6
                map.MapControl_SetMapCenterRegion("-5p15p15p-5");
                Assert.Equal(5, map.Zoom);
                PointF centre = Centre(map);
                Assert.Equal(5, centre.X, 3);
                Assert.Equal(5, centre.Y, 3);
            });
        }

        [Fact]
        public void DistanceToolReportsTheLengthBetweenTheClickedPoints()
        {
            Ui.Run(() =>
            {
                IMapPlugin map = CreateMap();
                map.MapControl_SetCenterPoint(0, 0);
                map.MapControl_SetMapZoom(4);
                Render(map);
                object reported = null;
                // Callback code 1 carries the measured length, and the handler keeps only the
                // latest value.
                map.mapCallBackInfo += (code, result) => { if (code == 1) reported = result; };

                map.MapControl_MapOperateEvent(UrlOperateTool.MEASURE);
                // The first click only starts the line, so the reported length is 0 until the
                // second point.
                Click(map, 272, 236);
                Assert.Equal(0, Convert.ToDouble(reported));
                // The points (272, 236) and (656, 44) are (-128, -64) px and (256, -256) px from
                // the centre (400, 300).
                Click(map, 656, 44);

                // The expected length is the great-circle distance between the two clicked
                // coordinates, with a 0.5% margin in either direction for a different distance
                // formula.
                double expected = Haversine(PixelToCoord(4, 272, 236), PixelToCoord(4, 656, 44));
                Assert.InRange(Convert.ToDouble(reported), expected * 0.995, expected * 1.005);
            });
        }

        [Fact]
        public void AreaToolReportsTheAreaOfTheClickedPoints()
        {
            Ui.Run(() =>
            {
                IMapPlugin map = CreateMap();
                map.MapControl_SetCenterPoint(0, 0);
                map.MapControl_SetMapZoom(4);
                Render(map);
                string reported = null;
                // Callback code 2 carries the area as a string.
                map.mapCallBackInfo += (code, result) => { if (code == 2) reported = (string)result; };

                // Three clicks give a triangle.
                map.MapControl_MapOperateEvent(UrlOperateTool.AREA);
                Click(map, 272, 236);
                Click(map, 656, 300);
                Click(map, 400, 44);

                // spherical excess of the triangle from its three sides (L'Huilier)
                PointF p1 = PixelToCoord(4, 272, 236), p2 = PixelToCoord(4, 656, 300), p3 = PixelToCoord(4, 400, 44);
                // Side lengths are divided by R to get arcs on the unit sphere in radians, which
                // L'Huilier's formula takes as input.
                double a = Haversine(p2, p3) / R, b = Haversine(p1, p3) / R, c = Haversine(p1, p2) / R, s = (a + b + c) / 2;
                double excess = 4 * Math.Atan(Math.Sqrt(Math.Tan(s / 2) * Math.Tan((s - a) / 2) * Math.Tan((s - b) / 2) * Math.Tan((s - c) / 2)));
                // The excess in radians times R squared is the area in square metres, compared
                // with a 1% margin.
                double expected = excess * R * R;
                Assert.InRange(Convert.ToDouble(reported), expected * 0.99, expected * 1.01);
            });
        }

        [Fact]
        public void TileCoordinatesConverterDoesSlippyMapArithmetic()
        {
            Ui.Run(() =>
            {
                // At zoom 1 there are 2 tiles a side, so (0, 0) lies on the corner shared by all
                // four tiles, tile position (1, 1), and converting (1, 1) back gives (0, 0). X
                // holds longitude and Y latitude.
                Assert.Equal(new PointF(1, 1), TileCoordinatesConverter.GetTileIndex(1, new PointF(0, 0)));
                Assert.Equal(new PointF(0, 0), TileCoordinatesConverter.GetCoordinates(1, new PointF(1, 1)));

                // London at zoom 10 is tile (511, 340); tile (511, 340)'s north-west corner
                PointF london = TileCoordinatesConverter.GetTileIndex(10, new PointF(-0.1278f, 51.5074f));
                Assert.Equal(511, (int)Math.Floor(london.X));
                Assert.Equal(340, (int)Math.Floor(london.Y));
                PointF corner = TileCoordinatesConverter.GetCoordinates(10, new PointF(511, 340));
                // Tile x 511 of 1024 starts at 511/1024 × 360 − 180 = −0.3515625 degrees.
                Assert.Equal(-0.3515625, corner.X, 4);
                Assert.Equal(51.6180165, corner.Y, 4);

                // one degree of longitude on the equator
                Assert.InRange(TileCoordinatesConverter.GetDistanceByPoints(0, 0, 1, 0), 111100, 111300);
            });
        }

        /// <summary>
        /// Runs the cleanup inside Ui.Run, like the setup. The form is disposed before the folder
        /// is deleted, and each step runs only if the test created that object.
        /// </summary>
        public void Dispose()
        {
            Ui.Run(() =>
            {
                if (_form != null)
                    _form.Dispose();
                if (Directory.Exists(_tiles))
                    Directory.Delete(_tiles, true);
            });
        }

        /// <summary>
        /// Earth radius in metres, used by Haversine and by the area calculation.
        /// </summary>
        private const double R = 6371000;

        /// <summary>
        /// Registers the plug-in and makes it current the way MainForm does, then starts it the
        /// way the GPS view does (parameters, refresh, saved region).
        /// </summary>
        private IMapPlugin CreateMap()
        {
            const string fullName = "OpenStreetMapPlugin.OpenStreetMapPlugin";
            // Uses the shared GetInstance container; the class's xUnit collection keeps it from
            // running in parallel with other tests in the same collection.
            MapTypeContainer container = MapTypeContainer.GetInstance;
            container.AddMapType(fullName, typeof(global::OpenStreetMapPlugin.OpenStreetMapPlugin).Assembly);
            container.AddMapNameToFullName("OpenStreetMap", fullName);
            // The parameter XML points OpenStreetMapPath at a path inside the temp folder, where
            // the tests write their tiles as zoom/x/y.png.
            container.AddMapParameter("OpenStreetMap", "<appConfig><parameterCount>1</parameterCount><mapPluginName>OpenStreetMap</mapPluginName>"
                + "<parameterList><parameter><parameterName>OpenStreetMapPath</parameterName><IsPath>true</IsPath><IsChoose>false</IsChoose>"
                + "<Value>" + _tiles + "\\map</Value></parameter></parameterList></appConfig>");
            container.CurrentMapName = "OpenStreetMap";
            IMapPlugin map = container.GetCurrentMapType();

            // An 800x600 client area with the control docked to fill it puts the centre pixel at
            // (400, 300), which PixelToCoord and the click positions assume.
            _form = new Form { ClientSize = new Size(800, 600) };
            UserControl control = (UserControl)map;
            control.Dock = DockStyle.Fill;
            _form.Controls.Add(control);
            _form.Show();
            // Follows the order the GPS view uses: parameters, then refresh, then the saved
            // region, which is passed here as an empty string.
            map.MapControl_SetParameter(container.GetMapParameterXml());
            map.MapControl_MapRefresh();
            map.MapControl_SetMapCenterRegion(string.Empty);
            return map;
        }

        /// <summary>
        /// Paints the map (screen positions are read against the last painted view).
        /// </summary>
        private static Bitmap Render(IMapPlugin map)
        {
            Control control = (Control)map;
            // DrawToBitmap makes the control paint itself; some callers dispose the returned
            // bitmap, while others discard it when only the paint matters.
            Bitmap screen = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(screen, new Rectangle(0, 0, control.Width, control.Height));
            return screen;
        }

        private static void Click(IMapPlugin map, int x, int y)
        {
            // A click is a down and an up at the same point, so drag tools see no movement.
            Invoke((Control)map, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Invoke((Control)map, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        private static void Invoke(Control control, string method, MouseEventArgs e)
        {
            // OnMouseDown and OnMouseUp are protected on Control, so they are found with
            // non-public instance binding; reflection invokes them virtually, so the plug-in's
            // overrides run.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        private static PointF Centre(IMapPlugin map)
        {
            // The plug-in returns longitude and latitude joined by the letter p.
            string[] parts = map.MapControl_GetCenterPoint().Split('p');
            return new PointF(float.Parse(parts[0]), float.Parse(parts[1]));
        }

        /// <summary>
        /// Longitude/latitude under a pixel of the 800x600 map centred on (0, 0).
        /// </summary>
        private static PointF PixelToCoord(int zoom, int x, int y)
        {
            // Inverse slippy-map projection with n tiles a side, the centre (0, 0) at tile
            // position n/2, and each pixel 1/256 of a tile from (400, 300). Example: zoom 4, pixel
            // (656, 44) gives n 16 and tile position (9, 7), which is longitude 9/16 × 360 − 180 =
            // 22.5 and latitude atan(sinh(π/8)) ≈ 21.95 degrees.
            double n = Math.Pow(2, zoom);
            double tileX = n / 2 + (x - 400) / 256.0, tileY = n / 2 + (y - 300) / 256.0;
            return new PointF((float)(tileX / n * 360 - 180), (float)(Math.Atan(Math.Sinh(Math.PI * (1 - 2 * tileY / n))) * 180 / Math.PI));
        }

        private static double Haversine(PointF from, PointF to)
        {
            double rad = Math.PI / 180;
            // Haversine formula with degrees converted to radians, where X is longitude and Y is
            // latitude.
            double h = Math.Pow(Math.Sin((to.Y - from.Y) * rad / 2), 2)
                + Math.Cos(from.Y * rad) * Math.Cos(to.Y * rad) * Math.Pow(Math.Sin((to.X - from.X) * rad / 2), 2);
            return 2 * R * Math.Asin(Math.Sqrt(h));
        }
    }
}

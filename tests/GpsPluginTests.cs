using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using DataCenter;
using GPSPlugin;
using MapContainer;
using MapPlugin;
using OpenStreetMapPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The GPS plug-in as the main window joins it (OpenStreetMap registered and current, the
    /// plug-in created behind its licence, its views in the window's shared panels), logged in to
    /// the stand-in server. The dispatch tree's radio menu is stood in for by the local messages
    /// and commands it sends.
    /// </summary>
    [Collection("MapTypeContainer")]
    public class GpsPluginTests : IClassFixture<GpsPluginTests.GpsView>
    {
        private readonly GpsView _view;

        public GpsPluginTests(GpsView view)
        {
            _view = view;
        }

        [Fact]
        public void ShowOnMapPutsTheMarkerAtTheRadioAndCentresTheMap()
        {
            IDMRRadio radio = Radio(2001);
            Location at = radio.GetLocation();

            _view.ShowOnMap(radio, true);

            PointF marker = _view.WaitMarker(radio, p => true);
            Assert.Equal(at.Longitude, marker.X, 1e-4);
            Assert.Equal(at.Latitude, marker.Y, 1e-4);
            _view.WaitCentredOn(marker);
        }

        [Fact]
        public void LocateMovesTheMarkerToTheReportedPosition()
        {
            IDMRRadio radio = Radio(2002);
            _view.ShowOnMap(radio, false);
            _view.WaitMarker(radio, p => true);
            // the radio has moved since the client last heard of it
            _view.Server.Console("move 2002 16.4100 48.2200");
            RadioCommandTests.RadioClient.WaitFor(() => _view.Server.Printed("move 2002: "));

            GPSDataQueryBusinessData query = new GPSDataQueryBusinessData();
            query.SetCommandGUID(GlobalCommandName.GUID);
            query.SetCommandName("GPS Data Query");
            query.MasterGUID = radio.GetLoginMasterGUID();
            query.RadioID = radio.GetRadioID();
            Assert.Equal(0, _view.Request(query).Result);

            _view.WaitMarker(radio, p => Math.Abs(p.X - 16.41) < 1e-4 && Math.Abs(p.Y - 48.22) < 1e-4);
        }

        [Fact]
        public void TrackingMovesTheMarkerWithEachReportUntilStopped()
        {
            IDMRRadio radio = Radio(2001);
            _view.ShowOnMap(radio, false);
            _view.WaitMarker(radio, p => true);

            Assert.Equal(0, _view.Request(Tracking(radio, true)).Result);
            GPSDataReportBusinessData first = _view.WaitReport(radio, 0);
            _view.WaitMarker(radio, p => Math.Abs(p.X - first.Longitude) < 1e-5 && Math.Abs(p.Y - first.Latitude) < 1e-5);
            GPSDataReportBusinessData second = _view.WaitReport(radio, 1);
            Assert.NotEqual(first.Latitude, second.Latitude);
            _view.WaitMarker(radio, p => Math.Abs(p.X - second.Longitude) < 1e-5 && Math.Abs(p.Y - second.Latitude) < 1e-5);

            Assert.Equal(0, _view.Request(Tracking(radio, false)).Result);
            int reports = _view.Reports(radio).Count;
            Thread.Sleep(2 * radio.GetGpsInterval() * 1000 + 500);
            Assert.Equal(reports, _view.Reports(radio).Count);
        }

        [Fact]
        public void RadioWithoutGpsIsRefusedAndItsMarkerStays()
        {
            IDMRRadio radio = Radio(2004);
            Assert.False(radio.GetHasGps());
            // shown with its talk group, at the place its data gives
            _view.ShowOnMap(radio, false);
            PointF marker = _view.WaitMarker(radio, p => true);

            GPSDataQueryBusinessData query = new GPSDataQueryBusinessData();
            query.SetCommandGUID(GlobalCommandName.GUID);
            query.SetCommandName("GPS Data Query");
            query.MasterGUID = radio.GetLoginMasterGUID();
            query.RadioID = radio.GetRadioID();
            Assert.NotEqual(0, _view.Request(query).Result);
            Assert.NotEqual(0, _view.Request(Tracking(radio, true)).Result);

            Thread.Sleep(1000);
            Assert.Empty(_view.Reports(radio));
            Assert.Equal(marker, _view.Marker(radio));
        }

        [Fact]
        public void HoveringAMarkerShowsTheRadioAndRightClickItsMenu()
        {
            IDMRRadio radio = Radio(2002);
            // the tree's title turns the equipment tips on
            AppConfig.GetInstance.IsShowTip = true;
            _view.ShowOnMap(radio, true);
            _view.WaitCentredOn(_view.WaitMarker(radio, p => true));
            Control map = (Control)_view.Map;
            // zoomed in to the streets, the radios are apart
            _view.OnUi(() => { _view.Map.MapControl_SetMapZoom(16); map.Refresh(); });
            // the marker stands at the centre; its icon is drawn above that point
            Point over = _view.OnUi(() => new Point(map.Width / 2, map.Height / 2 - 20));

            _view.OnUi(() => Invoke(map, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, over.X, over.Y, 0)));
            RadioCommandTests.RadioClient.WaitFor(() => _view.OnUi(() => Application.OpenForms.OfType<UCEquipmentToolTip>()
                .Any(t => t.Visible && t.Text.StartsWith(radio.GetEquipmentName() + " (2002)"))));

            _view.OnUi(() => Invoke(map, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, over.X, over.Y, 0)));
            ContextMenuStrip menu = (ContextMenuStrip)Field(Field(_view.MapControl, "_gpsMenuStrip"), "_menuStrip");
            RadioCommandTests.RadioClient.WaitFor(() => _view.OnUi(() => menu.Visible));
            _view.OnUi(() => menu.Items["ToolStripMenu_QueryLocation"].PerformClick());

            GPSPluginClickMenuData clicked = _view.Wait<GPSPluginClickMenuData>(d => d.GetCommandName() == "GPSPluginClickMenu");
            Assert.Equal(radio.GetEquipmentGUID(), clicked.equipmentGuid);
            Assert.Equal(ClickMenuType.GPSLocation, clicked.menuType);
        }

        [Fact]
        public void ExportToKmlWritesTheRadiosOnTheMap()
        {
            IDMRRadio radio = Radio(2001);
            _view.ShowOnMap(radio, false);
            _view.WaitMarker(radio, p => true);
            string file = Path.Combine(_view.Folder, "radios.kml");

            MyButton export = _view.OnUi(() => (MyButton)_view.MapControl.Controls.Find("MapTool_ExportKML", true).Single());
            export.BeginInvoke(new Action(export.PerformClick));
            _view.SaveAs(file);

            RadioCommandTests.RadioClient.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
            Location at = radio.GetLocation();
            XmlDocument kml = new XmlDocument();
            kml.Load(file);
            XmlNamespaceManager ns = new XmlNamespaceManager(kml.NameTable);
            ns.AddNamespace("k", kml.DocumentElement.NamespaceURI);
            XmlNode placemark = kml.SelectNodes("/k:kml/k:Document/k:Placemark", ns).Cast<XmlNode>()
                .Single(p => p.SelectSingleNode("k:name", ns).InnerText == radio.GetEquipmentName());
            string[] coordinates = placemark.SelectSingleNode("k:Point/k:coordinates", ns).InnerText.Split(',');
            Assert.Equal(at.Longitude, double.Parse(coordinates[0]), 1e-6);
            Assert.Equal(at.Latitude, double.Parse(coordinates[1]), 1e-6);
        }

        private static IDMRRadio Radio(int radioId)
        {
            return EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId);
        }

        /// <summary>As the tree's TrackingStart/TrackingStop menu items send them (GPS type 0).</summary>
        private static IBusinessData Tracking(IDMRRadio radio, bool start)
        {
            radio.IsTracking = start;
            if (!start)
            {
                GPSTrackingStopBusinessData stop = new GPSTrackingStopBusinessData();
                stop.SetCommandGUID(GlobalCommandName.GUID);
                stop.SetCommandName("GPS Tracking Stop");
                stop.MasterGUID = radio.GetLoginMasterGUID();
                stop.RadioID = radio.GetRadioID();
                return stop;
            }
            GPSTrackingStartBusinessData tracking = new GPSTrackingStartBusinessData();
            tracking.SetCommandGUID(GlobalCommandName.GUID);
            tracking.SetCommandName("GPS Tracking Start");
            tracking.MasterGUID = radio.GetLoginMasterGUID();
            tracking.RadioID = radio.GetRadioID();
            tracking.IntervalTime = radio.GetGpsInterval();
            tracking.StartTime = "0000-00-00 00:00:00";
            tracking.EndTime = "0000-00-00 00:00:00";
            tracking.AndOrFlag = radio.GetAndOrFlag();
            tracking.Distance = radio.GetDistance();
            tracking.MaxTime = 0x00015180;
            return tracking;
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Invoke(Control control, string method, MouseEventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// The client logged in as disp, its radios loaded; OpenStreetMap registered and made current
        /// as the main window does (its folder a temporary one); the GPS module appended to the
        /// licence, then the plug-in created and its views made and shown in a window's panels on a
        /// UI thread, as the main window does.
        /// </summary>
        public sealed class GpsView : IDisposable, IBusinessProcessor
        {
            public readonly RadioCommandTests.StandInServer Server = new RadioCommandTests.StandInServer();
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "gpsview-" + Guid.NewGuid().ToString("N"));
            public UCMapControl MapControl;
            public IMapPlugin Map;
            private readonly List<IBusinessData> _received = new List<IBusinessData>();
            private readonly RadioCommandTests.LoginStandIn _login = new RadioCommandTests.LoginStandIn();
            private readonly DataCenterSink _dataCenter;
            private readonly Thread _ui;
            private Form _form;
            private GPSPlugin.GPSPlugin _gps;

            public GpsView()
            {
                IBusinessCenter center = BusinessCenter.BusinessCenter.GetInstance;
                center.RegisterProcessor(this);
                _dataCenter = new DataCenterSink();
                _login.Start(Server.Port);
                RequestBusinessData devices = new RequestBusinessData();
                devices.SetCommandGUID(GlobalCommandName.GUID);
                devices.SetCommandName("Device List Request");
                center.SendBusinessData(devices, 0);
                RadioCommandTests.RadioClient.WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2004) != null);

                const string fullName = "OpenStreetMapPlugin.OpenStreetMapPlugin";
                MapTypeContainer maps = MapTypeContainer.GetInstance;
                maps.AddMapType(fullName, typeof(global::OpenStreetMapPlugin.OpenStreetMapPlugin).Assembly);
                maps.AddMapNameToFullName("OpenStreetMap", fullName);
                maps.AddMapParameter("OpenStreetMap", "<appConfig><parameterCount>1</parameterCount><mapPluginName>OpenStreetMap</mapPluginName>"
                    + "<parameterList><parameter><parameterName>OpenStreetMapPath</parameterName><IsPath>true</IsPath><IsChoose>false</IsChoose>"
                    + "<Value>" + Folder + "\\map</Value></parameter></parameterList></appConfig>");
                maps.CurrentMapName = "OpenStreetMap";

                // what the server's licence would grant
                LicenseInfo.GetIntance.AppendModule(new List<string> { "LocationServerPlugin" });
                Assert.True(LicenseInfo.GetIntance.IsExistPlugin("GPSPlugin"));
                ManualResetEvent started = new ManualResetEvent(false);
                _ui = new Thread(() =>
                {
                    _form = new Form { ClientSize = new Size(1024, 768) };
                    Panel left = new Panel { Dock = DockStyle.Left, Width = 282 };
                    Panel centre = new Panel { Dock = DockStyle.Fill };
                    Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 100 };
                    Panel active = new Panel { Dock = DockStyle.Top, Height = 33 };
                    _form.Controls.AddRange(new Control[] { centre, bottom, active, left });
                    _gps = new GPSPlugin.GPSPlugin();
                    _gps.CreateMainView(centre);
                    _gps.CreateLeftView(left);
                    _gps.CreateBottomView(bottom);
                    _gps.CreateActiveView(active);
                    _gps.OnInitFunction();
                    _gps.OnShowMainView();
                    _gps.OnShowLeftView(282);
                    _gps.OnShowBottomView();
                    _gps.OnBringToFront();
                    _form.Show();
                    MapControl = centre.Controls.OfType<UCMapControl>().Single();
                    Map = All(MapControl).OfType<global::OpenStreetMapPlugin.OpenStreetMapPlugin>().Single();
                    started.Set();
                    Application.Run();
                });
                _ui.IsBackground = true;
                _ui.SetApartmentState(ApartmentState.STA);
                _ui.Start();
                Assert.True(started.WaitOne(30000));
            }

            public T OnUi<T>(Func<T> f)
            {
                return (T)_form.Invoke(f);
            }

            public void OnUi(Action a)
            {
                _form.Invoke(a);
            }

            /// <summary>As the tree's ShowOnMap (centred: ShowOnMapCenter) menu item sends it.</summary>
            public void ShowOnMap(IDMRRadio radio, bool centred)
            {
                radio.IsOnShowMap = true;
                GPSOnMapBusinessData onMap = new GPSOnMapBusinessData();
                onMap.SetCommandGUID(GlobalCommandName.GUID);
                onMap.SetCommandName("GPSOnMap");
                onMap.RadioGuid = radio.GetEquipmentGUID();
                onMap.OnMap = true;
                onMap.IsCentered = centred;
                onMap.IsRadio = true;
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(onMap);
            }

            /// <summary>The position of the radio's marker on the map, or null.</summary>
            public PointF? Marker(IDMRRadio radio)
            {
                return OnUi(() =>
                {
                    Dictionary<string, OverlayItem> markers = (Dictionary<string, OverlayItem>)Field(Map, "g_marterOverlayItem");
                    OverlayItem marker;
                    return markers.TryGetValue(radio.GetEquipmentGUID(), out marker) ? marker.Coord : (PointF?)null;
                });
            }

            public PointF WaitMarker(IDMRRadio radio, Func<PointF, bool> match)
            {
                PointF? marker = null;
                RadioCommandTests.RadioClient.WaitFor(() => (marker = Marker(radio)) != null && match(marker.Value));
                return marker.Value;
            }

            public void WaitCentredOn(PointF at)
            {
                RadioCommandTests.RadioClient.WaitFor(() =>
                {
                    string[] centre = OnUi(() => Map.MapControl_GetCenterPoint()).Split('p');
                    return Math.Abs(double.Parse(centre[0]) - at.X) < 1e-4 && Math.Abs(double.Parse(centre[1]) - at.Y) < 1e-4;
                });
            }

            /// <summary>Sends a command and waits for the GPS Command Response with its CmdGUID.</summary>
            public GPSCommandResponseBusinessData Request(IBusinessData request)
            {
                Assert.Equal(1, BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(request, 0));
                return Wait<GPSCommandResponseBusinessData>(d => d.GetCommandGUID() == request.GetCommandGUID());
            }

            public List<GPSDataReportBusinessData> Reports(IDMRRadio radio)
            {
                return Received<GPSDataReportBusinessData>(d => d.RadioID == radio.GetRadioID());
            }

            /// <summary>The radio's report after the <paramref name="index"/> reports before it since the last tracking start.</summary>
            public GPSDataReportBusinessData WaitReport(IDMRRadio radio, int index)
            {
                List<GPSDataReportBusinessData> reports = null;
                RadioCommandTests.RadioClient.WaitFor(() => (reports = ReportsSinceStart(radio)).Count > index);
                return reports[index];
            }

            private List<GPSDataReportBusinessData> ReportsSinceStart(IDMRRadio radio)
            {
                lock (_received)
                {
                    int start = _received.FindLastIndex(d => d is GPSCommandResponseBusinessData
                        && ((GPSCommandResponseBusinessData)d).ResponseCommand == "GPS Tracking Start" && ((GPSCommandResponseBusinessData)d).RadioID == radio.GetRadioID());
                    return _received.Skip(start + 1).OfType<GPSDataReportBusinessData>().Where(d => d.RadioID == radio.GetRadioID()).ToList();
                }
            }

            public T Wait<T>(Func<T, bool> match) where T : class, IBusinessData
            {
                List<T> found = null;
                RadioCommandTests.RadioClient.WaitFor(() => (found = Received(match)).Count > 0);
                return found[0];
            }

            /// <summary>
            /// Answers the save dialog as the user would: types the file name and presses Save.
            /// </summary>
            public void SaveAs(string file)
            {
                Form dialog = null;
                RadioCommandTests.RadioClient.WaitFor(() => (dialog = OnUi(() => Application.OpenForms.Cast<Form>()
                    .FirstOrDefault(f => f != _form && f.Visible && All(f).OfType<ComboBox>().Any()))) != null);
                dialog.Invoke(new Action(() =>
                {
                    All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                }));
            }

            private static IEnumerable<Control> All(Control control)
            {
                foreach (Control child in control.Controls)
                {
                    yield return child;
                    foreach (Control grandChild in All(child))
                        yield return grandChild;
                }
            }

            private List<T> Received<T>(Func<T, bool> match) where T : class
            {
                lock (_received)
                {
                    return _received.OfType<T>().Where(match).ToList();
                }
            }

            public void ProcessBusinessData(IBusinessData pData)
            {
                if (pData is WriteLogFileBusinessData)
                    return;
                lock (_received)
                {
                    _received.Add(pData);
                }
            }

            public void Dispose()
            {
                if (_form != null)
                    _form.BeginInvoke(new Action(() => { _form.Close(); Application.ExitThread(); }));
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(this);
                _login.Stop();
                _dataCenter.DisposeBasicDataBusiness();
                Server.Dispose();
                if (Directory.Exists(Folder))
                    Directory.Delete(Folder, true);
            }
        }
    }
}

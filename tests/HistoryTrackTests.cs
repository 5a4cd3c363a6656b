using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using DataCenter;
using HistoryTrackPlugin;
using MapContainer;
using MapPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The history track plug-in behind its licence, its views in a form as the main window lays
    /// them out (query panel left, map centre, record grid below) on the OpenStreetMap map, the
    /// client logged in to the stand-in server, whose data file holds the radios' positions
    /// (radio 2001: eight on 2025-01-01 07:32 to 08:00, sent in two pieces; 2003: three on
    /// 2024-12-31).
    /// </summary>
    [Collection("MapTypeContainer")]
    public class HistoryTrackTests : IClassFixture<HistoryTrackTests.HistoryClient>
    {
        private static readonly DateTime TrackStart = new DateTime(2025, 1, 1, 7, 0, 0);
        private static readonly DateTime TrackEnd = new DateTime(2025, 1, 1, 9, 0, 0);

        private readonly HistoryClient _client;

        public HistoryTrackTests(HistoryClient client)
        {
            _client = client;
        }

        [Fact]
        public void QueryListsTheRadiosPositionsAndDrawsThemAsALine()
        {
            _client.Query(2001, TrackStart, TrackEnd, 8);

            List<string> times = _client.Ui(() => _client.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value.ToString()).ToList());
            Assert.Equal("2025-01-01 07:32:00", times[0]);
            Assert.Equal("2025-01-01 08:00:00", times[7]);
            Assert.Equal(times.OrderBy(t => t), times);
            Assert.Equal("Patrol 1", _client.Ui(() => _client.Grid.Rows[0].Cells[1].Value.ToString()));
            // about 890 m from the first position to the last, in the configured unit
            Assert.Matches(@"^Positions: 8   Distance: (0\.89 km|89\d\.\d\d m|0\.55 mi)$", _client.Text("lblResult"));

            // the whole track at once
            _client.Click("btnAllTrack");
            _client.Ui(() => _client.Map.MapControl_SetCenterPoint(16.365, 48.207));
            _client.Ui(() => _client.Map.MapControl_SetMapZoom(15));
            Assert.True(_client.TrackPixels() > 50);
        }

        [Fact]
        public void PlaybackMovesThroughThePositionsAndPausesStopsAndChangesSpeed()
        {
            _client.Query(2001, TrackStart, TrackEnd, 8);
            _client.Ui(() => _client.Map.MapControl_SetMapZoom(16));
            _client.SetSpeed(0);

            _client.Click("btnPlay");
            HistoryClient.WaitFor(() => _client.PlayedRow() >= 2);
            _client.Click("btnPause");
            Thread.Sleep(500);
            int paused = _client.PlayedRow();
            Thread.Sleep(700);
            Assert.Equal(paused, _client.PlayedRow());
            // the marker and the map's centre are at the position played last, the line drawn
            Assert.StartsWith((paused + 1) + "/8  ", _client.Text("lblNode"));
            GPSNode node = _client.Nodes()[paused];
            string[] centre = _client.Ui(() => _client.Map.MapControl_GetCenterPoint()).Split('p');
            Assert.Equal(node.Longitude, double.Parse(centre[0]), 4);
            Assert.Equal(node.Latitude, double.Parse(centre[1]), 4);
            Assert.True(_client.TrackPixels() > 0);

            // slowest speed, two seconds a position; playing on goes on from where it paused
            _client.SetSpeed(153);
            _client.Click("btnPlay");
            HistoryClient.WaitFor(() => _client.PlayedRow() == paused + 1);
            Thread.Sleep(1000);
            Assert.Equal(paused + 1, _client.PlayedRow());
            // fastest again from the next position on
            _client.SetSpeed(0);
            HistoryClient.WaitFor(() => _client.PlayedRow() >= Math.Min(paused + 3, 7));

            // stop: the track is wiped, and playing starts again from the first position
            _client.Click("btnStop");
            Thread.Sleep(300);
            Assert.Equal(0, _client.TrackPixels());
            _client.Click("btnPlay");
            HistoryClient.WaitFor(() => _client.PlayedRow() <= 1);
            // played to the end: play is offered again
            HistoryClient.WaitFor(() => _client.Ui(() => _client.Button("btnPlay").Enabled));
            Assert.Equal(7, _client.PlayedRow());
            Assert.False(_client.Ui(() => _client.Button("btnStop").Enabled));
        }

        [Fact]
        public void TimeRangeWithoutPositionsSaysSo()
        {
            // 2003's positions are of 2024-12-31
            _client.Query(2003, TrackStart, TrackEnd, 0);

            Assert.Equal("No positions in this time range.", _client.TipText());
            Assert.False(_client.Ui(() => _client.Button("btnPlay").Enabled));
            Assert.False(_client.Ui(() => _client.Button("btnExport").Enabled));
        }

        [Fact]
        public void EndBeforeStartIsRefused()
        {
            _client.Query(2001, TrackStart, TrackEnd, 8);
            int responses = _client.Responses();

            _client.SetRadio(2003);
            _client.SetTimes(TrackEnd, TrackStart);
            _client.Click("btnQuery");

            Assert.Equal("The end time is before the start time.", _client.TipText());
            Thread.Sleep(1000);
            Assert.Equal(responses, _client.Responses());
            Assert.Equal(8, _client.Ui(() => _client.Grid.Rows.Count));
        }

        [Fact]
        public void ExportWritesThePositionsToCsvAndHtml()
        {
            _client.Query(2001, TrackStart, TrackEnd, 8);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calviria", "Evvevik_Client");

            string csvFile = Path.Combine(folder, "tempCsvhyt.csv");
            _client.Export("TSMI_CSV");
            string[] csv = File.ReadAllLines(csvFile, Encoding.Unicode);
            Assert.Equal(9, csv.Length);
            Assert.Equal("No.\tRadio\tGPS time\tLongitude\tLatitude\tSpeed\tDirection\tGPS type\tContent", csv[0]);
            Assert.StartsWith("1\tPatrol 1\t2025-01-01 07:32:00\tE:16.361\tN:48.204\t", csv[1]);
            Assert.StartsWith("8\tPatrol 1\t2025-01-01 08:00:00\t", csv[8]);

            string htmlFile = Path.Combine(folder, "tempHtmlhyt.html");
            _client.Export("TSMI_HTML");
            string html = File.ReadAllText(htmlFile);
            Assert.Equal(8 + 1, html.Split(new[] { "<tr>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("<td  >2025-01-01 07:48:00</td>", html);
            Assert.Contains(_client.Text("lblResult").Substring(_client.Text("lblResult").IndexOf("Distance: ") + 10), html);
        }

        [Fact]
        public void KmlExportHoldsTheTrackAsALineAndPoints()
        {
            _client.Query(2001, TrackStart, TrackEnd, 8);
            string file = Path.Combine(Path.GetTempPath(), "history-" + Guid.NewGuid().ToString("N") + ".kml");
            try
            {
                _client.ExportKml(file);

                string kml = File.ReadAllText(file);
                Assert.Contains("<name>Patrol 1</name>", kml);
                Assert.Contains("16.361,48.204,0 ", kml);
                Assert.Contains("16.369,48.21,0 ", kml);
                Assert.Contains("<name>P7</name>", kml);
                Assert.DoesNotContain("<name>P8</name>", kml);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The client: the business center logged in to the stand-in server as disp with the
        /// login data loaded, the history track module appended to the licence, the OpenStreetMap
        /// map current, and the plug-in's views in a form on a UI thread.
        /// </summary>
        public sealed class HistoryClient : IDisposable, IBusinessProcessor
        {
            private readonly RadioCommandTests.StandInServer _server = new RadioCommandTests.StandInServer();
            private readonly RadioCommandTests.LoginStandIn _login = new RadioCommandTests.LoginStandIn();
            private readonly DataCenterSink _dataCenter;
            private readonly string _tiles = Path.Combine(Path.GetTempPath(), "osmtiles-" + Guid.NewGuid().ToString("N"));
            private readonly Thread _ui;
            private readonly List<IBusinessData> _received = new List<IBusinessData>();
            private Form _form;
            private HistoryTrackPlugin.HistoryTrackPlugin _plugin;
            private Control _query;
            private Control _center;

            public HistoryClient()
            {
                // the texts, as the program loads them at its start
                string bin = Path.GetDirectoryName(new Uri(typeof(HistoryClient).Assembly.CodeBase).LocalPath);
                AppConfig.GetInstance.ReadAllLanguageFile("English", Path.Combine(bin, "Language") + Path.DirectorySeparatorChar);
                AppConfig.GetInstance.SetInitLanguage();

                IBusinessCenter center = BusinessCenter.BusinessCenter.GetInstance;
                center.RegisterProcessor(this);
                _dataCenter = new DataCenterSink();
                _login.Start(_server.Port);
                RequestBusinessData devices = new RequestBusinessData();
                devices.SetCommandGUID(GlobalCommandName.GUID);
                devices.SetCommandName("Device List Request");
                center.SendBusinessData(devices, 0);
                WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2003) != null);

                // what the server's licence would grant
                LicenseInfo.GetIntance.AppendModule("CReportQueryServicePlugin");
                Assert.True(LicenseInfo.GetIntance.IsExistPlugin("HistoryTrackPlugin"));

                const string fullName = "OpenStreetMapPlugin.OpenStreetMapPlugin";
                MapTypeContainer maps = MapTypeContainer.GetInstance;
                maps.AddMapType(fullName, typeof(global::OpenStreetMapPlugin.OpenStreetMapPlugin).Assembly);
                maps.AddMapNameToFullName("OpenStreetMap", fullName);
                maps.AddMapParameter("OpenStreetMap", "<appConfig><parameterCount>1</parameterCount><mapPluginName>OpenStreetMap</mapPluginName>"
                    + "<parameterList><parameter><parameterName>OpenStreetMapPath</parameterName><IsPath>true</IsPath><IsChoose>false</IsChoose>"
                    + "<Value>" + _tiles + "\\map</Value></parameter></parameterList></appConfig>");
                maps.CurrentMapName = "OpenStreetMap";

                ManualResetEvent started = new ManualResetEvent(false);
                _ui = new Thread(() =>
                {
                    // laid out as the main window does it
                    _form = new Form { ClientSize = new Size(1200, 900) };
                    _center = new Panel { Dock = DockStyle.Fill };
                    Panel left = new Panel { Dock = DockStyle.Left, Width = 282 };
                    Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 230 };
                    _form.Controls.Add(_center);
                    _form.Controls.Add(left);
                    _form.Controls.Add(bottom);
                    _plugin = new HistoryTrackPlugin.HistoryTrackPlugin();
                    _plugin.CreateMainView(_center);
                    _plugin.CreateLeftView(left);
                    _plugin.CreateBottomView(bottom);
                    _plugin.OnInitFunction();
                    _form.Show();
                    _plugin.OnShowMainView();
                    _plugin.OnShowLeftView();
                    _plugin.OnShowBottomView();
                    _query = left.Controls["QueryControl"];
                    started.Set();
                    Application.Run(_form);
                });
                _ui.SetApartmentState(ApartmentState.STA);
                _ui.IsBackground = true;
                _ui.Start();
                Assert.True(started.WaitOne(30000));
            }

            public T Ui<T>(Func<T> func)
            {
                return (T)_form.Invoke(func);
            }

            public void Ui(Action action)
            {
                _form.Invoke(action);
            }

            public DataGridView Grid
            {
                get { return (DataGridView)_form.Controls.Find("dgvTrackRecord", true)[0]; }
            }

            public IMapPlugin Map
            {
                get { return _center.Controls["HistoryTrack"].Controls.OfType<IMapPlugin>().Single(); }
            }

            public Button Button(string name)
            {
                return (Button)_query.Controls[name];
            }

            public string Text(string name)
            {
                return Ui(() => _query.Controls[name].Text);
            }

            public void Click(string name)
            {
                Ui(() => Button(name).PerformClick());
            }

            /// <summary>What the resource tree's "tracking history" menu sends.</summary>
            public void SetRadio(int radioId)
            {
                TrackingHistoryBusinessData trackingHistory = new TrackingHistoryBusinessData();
                trackingHistory.SetCommandGUID(GlobalCommandName.GUID);
                trackingHistory.SetCommandName("TrackingHistory");
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId);
                trackingHistory.EquipmentGUID = radio.GetEquipmentGUID();
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(trackingHistory);
                string shown = string.Format("{0}({1})", radio.GetEquipmentName(), radioId);
                WaitFor(() => Ui(() => ((ComBoxControl)_query.Controls["cbxRadio"]).TxtContent) == shown);
            }

            public void SetTimes(DateTime start, DateTime end)
            {
                Ui(() =>
                {
                    ((DateTimePickerText)_query.Controls["dtStart"]).SetValue(start);
                    ((DateTimePickerText)_query.Controls["dtEnd"]).SetValue(end);
                });
            }

            /// <summary>Queries a radio's positions and waits until the grid lists them.</summary>
            public void Query(int radioId, DateTime start, DateTime end, int expected)
            {
                SetRadio(radioId);
                SetTimes(start, end);
                int responses = Responses();
                Click("btnQuery");
                WaitFor(() => Received<GPSRecordQueryResponseBusinessData>().Skip(responses).Any(r => r.LastPiece));
                // the query panel has the result, then the grid
                WaitFor(() => Ui(() => Button("btnQuery").Enabled));
                WaitFor(() => Ui(() => Grid.Rows.Count) == expected);
            }

            public int Responses()
            {
                return Received<GPSRecordQueryResponseBusinessData>().Count;
            }

            /// <summary>The positions of the last answer, in the grid's order.</summary>
            public List<GPSNode> Nodes()
            {
                UCRecordControl record = (UCRecordControl)_form.Controls.Find("RecordControl", true)[0];
                return record._resultGPSNodeList;
            }

            /// <summary>The grid row of the position played last.</summary>
            public int PlayedRow()
            {
                return Ui(() => Grid.CurrentCell == null ? -1 : Grid.CurrentCell.RowIndex);
            }

            /// <summary>Drags the speed bar's thumb to x (0: 0.2 s a position, 153: 2.0 s).</summary>
            public void SetSpeed(int x)
            {
                Ui(() =>
                {
                    Control bar = _query.Controls["speedProgressBar"];
                    Rectangle thumb = (Rectangle)typeof(SpeedProgressBar).GetField("_retSpan", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
                    bar.Capture = true;
                    Mouse(bar, "OnMouseDown", thumb.X + 5, 5);
                    // the thumb follows the pointer while the pointer stays on it
                    for (int at = thumb.X; at != x; )
                    {
                        at = Math.Abs(x - at) <= 4 ? x : at + Math.Sign(x - at) * 4;
                        Mouse(bar, "OnMouseMove", at + 5, 5);
                    }
                    bar.Capture = false;
                });
            }

            /// <summary>Pixels of the track's colour (each query takes the next line colour) on the painted map.</summary>
            public int TrackPixels()
            {
                return Ui(() =>
                {
                    Control map = (Control)Map;
                    int track = (int)typeof(UCMapControl).GetField("_aimColor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_center.Controls["HistoryTrack"]);
                    int count = 0;
                    using (Bitmap screen = new Bitmap(map.Width, map.Height))
                    {
                        map.DrawToBitmap(screen, new Rectangle(0, 0, map.Width, map.Height));
                        for (int x = 0; x < screen.Width; x++)
                            for (int y = 0; y < screen.Height; y++)
                                if (screen.GetPixel(x, y).ToArgb() == track)
                                    count++;
                    }
                    return count;
                });
            }

            /// <summary>The text of the notice the query panel shows.</summary>
            public string TipText()
            {
                string text = null;
                WaitFor(() => (text = Ui(() =>
                {
                    TipsNormalForm tip = Application.OpenForms.OfType<TipsNormalForm>().LastOrDefault();
                    return tip == null ? null : (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                })) != null);
                Ui(() =>
                {
                    foreach (TipsNormalForm tip in Application.OpenForms.OfType<TipsNormalForm>().ToList())
                        tip.Close();
                });
                return text;
            }

            /// <summary>The export button's menu item, then waits until the export has ended.</summary>
            public void Export(string menuItem)
            {
                int ended = Received<PlayGPSTrackingRecord>().Count(r => r.GetCommandName() == "HistoryThrackExportedEnd");
                Ui(() =>
                {
                    Button("btnExport").PerformClick();
                    object menu = typeof(UCQueryControl).GetField("_exportMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_query);
                    ((ToolStripMenuItem)typeof(ExportMenuStrip).GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu)).PerformClick();
                });
                WaitFor(() => Received<PlayGPSTrackingRecord>().Count(r => r.GetCommandName() == "HistoryThrackExportedEnd") > ended);
                // the export button is offered again when the export has ended
                WaitFor(() => Ui(() => Button("btnExport").Enabled));
            }

            /// <summary>The map tool bar's "export KML", saved to the file through the save dialog.</summary>
            public void ExportKml(string file)
            {
                System.Windows.Forms.Timer answer = null;
                Ui(() =>
                {
                    // answers the modal save dialog once it is open
                    answer = new System.Windows.Forms.Timer { Interval = 200 };
                    answer.Tick += delegate
                    {
                        // Mono's file dialog: its file name is the one editable plain combo box
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                        if (dialog == null)
                            return;
                        answer.Stop();
                        AllControls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        AllControls(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    };
                    answer.Start();
                });
                Ui(() => AllControls(_center).OfType<MyButton>().First(b => b.Name == "MapTool_ExportKML").PerformClick());
                WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
                Ui(() => answer.Dispose());
            }

            private static IEnumerable<Control> AllControls(Control parent)
            {
                foreach (Control c in parent.Controls)
                {
                    yield return c;
                    foreach (Control child in AllControls(c))
                        yield return child;
                }
            }

            private static void Mouse(Control control, string method, int x, int y)
            {
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }

            public static void WaitFor(Func<bool> condition)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!condition())
                {
                    Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                    Thread.Sleep(20);
                }
            }

            private List<T> Received<T>() where T : class
            {
                lock (_received)
                    return _received.OfType<T>().ToList();
            }

            public void ProcessBusinessData(IBusinessData pData)
            {
                if (pData is WriteLogFileBusinessData)
                    return;
                lock (_received)
                    _received.Add(pData);
            }

            public void Dispose()
            {
                if (_form != null)
                    _form.BeginInvoke(new Action(_form.Close));
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(this);
                _login.Stop();
                _dataCenter.DisposeBasicDataBusiness();
                _server.Dispose();
                GC.KeepAlive(_plugin);
            }
        }
    }
}

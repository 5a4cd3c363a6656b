using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmRegionPlugin;
using BasicDataContainer;
using BusinessCenter;
using ControlFactroy;
using DataCenter;
using POIPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Geofences (004), points of interest (027) and over-speed alarms (030) against the stand-in
    /// server: the two pages hosted as the GPS view hosts them (CreateMainView into its right
    /// panel), driven through their buttons, with the local messages the GPS view's map sends
    /// (DrawRegionPoints, DrawInterestPoint) standing in for clicks on the map.
    /// </summary>
    public class RegionPoiSpeedTests : IClassFixture<RegionPoiSpeedTests.GpsClient>
    {
        private readonly GpsClient _client;

        public RegionPoiSpeedTests(GpsClient client)
        {
            _client = client;
            _client.Forget();
        }

        [Fact]
        public void DrawnRegionIsNamedColouredAndSaved()
        {
            string guid = _client.DrawRegion("Harbour", Color.Blue, "16.37p48.21F16.38p48.21F16.38p48.22");

            RegionInfo stored = AlarmRegionList.GetInstance.GetRegionInfoByGuid(guid);
            Assert.Equal(ColorTranslator.ToWin32(Color.Blue), stored.Color);
            Assert.Equal(new[] { 16.37, 16.38, 16.38 }, stored.GetGPSPoints().Select(p => p.Longitude));
            // shown on the map, and kept by the server
            _client.Wait<RegionMapCenter>(m => m.RegionOperate == RegionOperate.RegionAdd && m.RegionGuid == guid);
            RegionInfo listed = _client.ServerRegions().Single(r => r.RegionGUID == guid);
            Assert.Equal("Harbour", listed.RegionName);
            Assert.Equal(3, listed.GetGPSPoints().Count);
        }

        [Fact]
        public void RegionIsEditedAndDeleted()
        {
            string guid = _client.DrawRegion("Quay", Color.Green, "16.35p48.19F16.36p48.19F16.36p48.20");
            ShowRuleControl page = _client.RulePage;

            _client.Ui(() =>
            {
                _client.ClickRow(GpsClient.Field<Panel>(page, "_regionListPanel"), GpsClient.Field<Dictionary<string, RegionPanel>>(page, "_regionList")[guid].RegionRectangle);
                GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnEdit"));
                RegionEditControl edit = GpsClient.Field<RegionEditControl>(page, "_regionEdit");
                edit.Controls["tbRegionName"].Text = "Quay 2";
                GpsClient.Click(edit.Controls["btnSave"]);
            });
            Assert.True(_client.Wait<RegionEditAcknowledgeData>(a => a.RegionGUID == guid && a.RegionName == "Quay 2").Result);
            Assert.Equal("Quay 2", AlarmRegionList.GetInstance.GetRegionNameByGuid(guid));
            Assert.Equal("Quay 2", _client.ServerRegions().Single(r => r.RegionGUID == guid).RegionName);

            _client.Ui(() => GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnDelete")));
            _client.Wait<RegionMapCenter>(m => m.RegionOperate == RegionOperate.RegionDelete && m.RegionGuid == guid);
            GpsClient.WaitFor(() => _client.All<RegionEditAcknowledgeData>(a => a.RegionGUID == guid).Count == 3);
            Assert.True(_client.All<RegionEditAcknowledgeData>(a => a.RegionGUID == guid)[2].Result);
            Assert.DoesNotContain(_client.ServerRegions(), r => r.RegionGUID == guid);
            Assert.Null(AlarmRegionList.GetInstance.GetRegionInfoByGuid(guid));
        }

        [Fact]
        public void RegionWithoutANameIsRefused()
        {
            int regions = AlarmRegionList.GetInstance.GetRegionInfoList().Count;
            RegionEditControl edit = _client.StartRegion("16.30p48.10F16.31p48.10F16.31p48.11");

            _client.Ui(() =>
            {
                edit.Controls["tbRegionName"].Text = "";
                GpsClient.Click(edit.Controls["btnSave"]);
                // the edit panel stays open with its tip
                Assert.True(edit.Visible);
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is TipsNormalForm);
                GpsClient.Click(edit.Controls["btnCancel"]);
            });
            _client.Wait<RegionMapCenter>(m => m.RegionOperate == RegionOperate.RegionDrawEnd);
            Assert.Equal(regions, AlarmRegionList.GetInstance.GetRegionInfoList().Count);
        }

        [Fact]
        public void RuleForARadioAndARegionIsSaved()
        {
            string region = _client.DrawRegion("Yard", Color.Red, "16.39p48.20F16.40p48.20F16.40p48.21");

            RuleInfo rule = _client.SaveRule("Yard watch", region, 2001);

            Assert.Equal(new[] { region }, rule.GetRuleRegionGUIDList());
            Assert.Equal(new[] { "2001" }, rule.GetRadioIDList());
            RuleListResponseData listed = _client.Request<RuleListResponseData>(new RuleListRequestData(), "Rule List Request");
            Assert.Contains(listed.GetRuleInfoList(), r => r.RuleName == "Yard watch" && r.Enable && r.GetRadioIDList().Contains("2001") && r.GetRuleRegionGUIDList().Contains(region));
        }

        [Fact]
        public void RegionThatARuleWatchesIsNotDeleted()
        {
            string region = _client.DrawRegion("Gate", Color.Red, "16.41p48.20F16.42p48.20F16.42p48.21");
            _client.SaveRule("Gate watch", region, 2003);
            ShowRuleControl page = _client.RulePage;

            _client.Ui(() =>
            {
                GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnBack"));
                _client.ClickRow(GpsClient.Field<Panel>(page, "_regionListPanel"), GpsClient.Field<Dictionary<string, RegionPanel>>(page, "_regionList")[region].RegionRectangle);
                GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnDelete"));
            });

            Assert.NotNull(AlarmRegionList.GetInstance.GetRegionInfoByGuid(region));
            Assert.Contains(_client.ServerRegions(), r => r.RegionGUID == region);
        }

        [Fact]
        public void GeofenceAlarmMarksTheRadio()
        {
            string region = _client.DrawRegion("Park", Color.Yellow, "16.33p48.22F16.34p48.22F16.34p48.23");
            _client.SaveRule("Park watch", region, 2002);
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);
            Assert.Equal(0, radio.GetStatus("GenAlarm"));

            _client.Server.Console("geofence 2002 Park");

            GeofencingAlarmReportData report = _client.Wait<GeofencingAlarmReportData>(r => r.RadioID == "2002");
            Assert.True(report.IsAlarm);
            GpsClient.WaitFor(() => radio.GetStatus("GenAlarm") == 1);
        }

        [Fact]
        public void PointOfEachKindIsAddedAtTheClickedPlace()
        {
            ShowPointControl page = _client.PointPage;
            PointEditControl edit = GpsClient.Field<PointEditControl>(page, "_pointEdit");
            string[] types = { "InterestPoint", "WarningPoint", "Police", "Emergency", "FireHouse", "School" };
            for (int type = 0; type < types.Length; type++)
            {
                string name = "Kind " + type;
                _client.StartPoint(type);
                _client.Wait<PointMapCenter>(m => m.PointOperate == RegionOperate.RegionDrawStart && m.PointType == types[type]);
                _client.ClickPoint("16.3" + type, "48.2" + type);
                _client.Ui(() =>
                {
                    edit.Controls["tbRegionName"].Text = name;
                    GpsClient.Click(edit.Controls["btnSave"]);
                });
                Assert.True(_client.Wait<POIEditAcknowledge>(a => a.POIName == name).Result);
                POIInfo point = PointMangerList.GetInstance.GetPointInfoList().Values.Single(p => p.POIName == name);
                Assert.Equal(type, point.POIType);
                Assert.Equal(double.Parse("16.3" + type), point.Longitude);
                _client.Wait<PointMapCenter>(m => m.PointOperate == RegionOperate.RegionAdd && m.PointGuid == point.POIGUID);
            }
            POIListResponseData listed = _client.Request<POIListResponseData>(new POIListRequestData(), "POI List Request");
            for (int type = 0; type < types.Length; type++)
                Assert.Contains(listed.GetPointInfoList(), p => p.POIName == "Kind " + type && p.POIType == type && p.Latitude == double.Parse("48.2" + type));
        }

        [Fact]
        public void PointIsEditedAndDeleted()
        {
            ShowPointControl page = _client.PointPage;
            PointEditControl edit = GpsClient.Field<PointEditControl>(page, "_pointEdit");
            _client.StartPoint(4);
            _client.ClickPoint("16.45", "48.25");
            _client.Ui(() =>
            {
                edit.Controls["tbRegionName"].Text = "Station 9";
                GpsClient.Click(edit.Controls["btnSave"]);
            });
            _client.Wait<POIEditAcknowledge>(a => a.POIName == "Station 9");
            string guid = PointMangerList.GetInstance.GetPointInfoList().Values.Single(p => p.POIName == "Station 9").POIGUID;

            _client.Ui(() =>
            {
                _client.ClickRow(GpsClient.Field<Panel>(page, "_pointListPanel"), GpsClient.Field<Dictionary<string, POIPanelInfo>>(page, "_pointList")[guid].POIRectangle);
                GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnEdit"));
                edit.Controls["tbRegionName"].Text = "Station 10";
                edit.Controls["tbRegionDes"].Text = "moved";
                GpsClient.Click(edit.Controls["btnSave"]);
            });
            Assert.True(_client.Wait<POIEditAcknowledge>(a => a.POIGUID == guid && a.POIName == "Station 10").Result);
            Assert.Equal("moved", PointMangerList.GetInstance.GetPointInfoByGuid(guid).Description);
            Assert.Contains(_client.Request<POIListResponseData>(new POIListRequestData(), "POI List Request").GetPointInfoList(), p => p.POIGUID == guid && p.POIName == "Station 10");

            _client.Ui(() => GpsClient.Click(GpsClient.Field<MyButton>(page, "_btnDelete")));
            Assert.True(_client.Wait<POIEditAcknowledge>(a => a.POIGUID == guid && a.POIName == "").Result);
            Assert.Null(PointMangerList.GetInstance.GetPointInfoByGuid(guid));
            Assert.DoesNotContain(_client.Request<POIListResponseData>(new POIListRequestData(), "POI List Request").GetPointInfoList(), p => p.POIGUID == guid);
        }

        [Fact]
        public void OverSpeedAlarmIsReportedAndListed()
        {
            _client.Server.Console("overspeed 2001 95");

            OverSpeedAlarmReport report = _client.Wait<OverSpeedAlarmReport>(r => r.RadioID == "2001" && r.AlarmStatus == "Alarm");
            Assert.Equal("95", report.AlarmSpeed);
            Assert.Equal("80", report.CfgMaxSpeed);
            _client.SpeedAlarm.OnInitFunction();
            _client.Wait<OverSpeedAlarmListResponse>(l => l.GetOverSpeedAlarmInfoList.Any(a => a.AlarmGUID == report.AlarmGUID && a.RadioAlias == "Patrol 1"));
        }

        /// <summary>
        /// The client as the program joins these parts: the business center connected to a
        /// stand-in server, logged in as disp, the login data (devices) loaded, the geofence and
        /// speed licences granted by the test, and on a UI thread the three plug-ins with the two
        /// pages in a window's right panel.
        /// </summary>
        public sealed class GpsClient : IDisposable, IBusinessProcessor
        {
            public readonly RadioCommandTests.StandInServer Server = new RadioCommandTests.StandInServer();
            private readonly List<IBusinessData> _received = new List<IBusinessData>();
            private readonly RadioCommandTests.LoginStandIn _login = new RadioCommandTests.LoginStandIn();
            private readonly DataCenterSink _dataCenter;
            private readonly List<ComPlugin.IComPlugin> _plugins = new List<ComPlugin.IComPlugin>();
            private Form _form;
            public ShowRuleControl RulePage;
            public ShowPointControl PointPage;
            public SpeedAlarmPlugin.SpeedAlarmPlugin SpeedAlarm;

            public GpsClient()
            {
                IBusinessCenter center = BusinessCenter.BusinessCenter.GetInstance;
                center.RegisterProcessor(this);
                _dataCenter = new DataCenterSink();
                _login.Start(Server.Port);
                RequestBusinessData devices = new RequestBusinessData();
                devices.SetCommandGUID(GlobalCommandName.GUID);
                devices.SetCommandName("Device List Request");
                center.SendBusinessData(devices, 0);
                WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2003) != null);

                // what the server's licence would grant
                LicenseInfo.GetIntance.AppendModule(new List<string> { "CGeoDefenceAlarmServerPlugin", "COverSpeedAlarmPlugin" });
                Assert.True(LicenseInfo.GetIntance.IsExistPlugin("AlarmRegionPlugin") && LicenseInfo.GetIntance.IsExistPlugin("OverSpeedAlarm"));
                ManualResetEvent started = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    _form = new Form();
                    _form.Size = new Size(300, 900);
                    Panel panel2 = new Panel();
                    panel2.Dock = DockStyle.Fill;
                    _form.Controls.Add(panel2);
                    AlarmRegionPlugin.AlarmRegionPlugin region = new AlarmRegionPlugin.AlarmRegionPlugin();
                    POIPlugin.POIPlugin point = new POIPlugin.POIPlugin();
                    SpeedAlarm = new SpeedAlarmPlugin.SpeedAlarmPlugin();
                    _plugins.AddRange(new ComPlugin.IComPlugin[] { region, point, SpeedAlarm });
                    region.CreateMainView(panel2);
                    point.CreateMainView(panel2);
                    RulePage = (ShowRuleControl)panel2.Controls["AlarmRegionPlugin"];
                    PointPage = (ShowPointControl)panel2.Controls["POIPlugin"];
                    PointPage.Visible = false;
                    region.OnInitFunction();
                    _form.Show();
                    started.Set();
                    Application.Run();
                });
                ui.IsBackground = true;
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Assert.True(started.WaitOne(30000));
                // the stored region and point have come
                WaitFor(() => AlarmRegionList.GetInstance.GetRegionInfoByGuid("{3c1f6a52-8e0d-4b7a-9f21-5d4e6b7c8a01}") != null
                    && PointMangerList.GetInstance.GetPointInfoByGuid("{9a7e2c14-5b3d-4f60-8e1a-2c4d6f8b0e02}") != null);
            }

            public void Ui(Action action)
            {
                _form.Invoke(action);
            }

            /// <summary>Add, the map's points (as the GPS view's polygon tool returns them): the open edit panel.</summary>
            public RegionEditControl StartRegion(string points)
            {
                Ui(() =>
                {
                    RulePage.Visible = true;
                    PointPage.Visible = false;
                    Click(Field<MyButton>(RulePage, "_btnBack"));
                    Click(Field<MyButton>(RulePage, "_btnAdd"));
                });
                DrawRegionPointsBusiness drawn = new DrawRegionPointsBusiness();
                drawn.RegionPoints = points;
                Local(drawn, "DrawRegionPoints");
                WaitFor(() => Field<string>(RulePage, "_drawPoints") == points);
                return Field<RegionEditControl>(RulePage, "_regionEdit");
            }

            /// <summary>A region drawn, named, coloured (as the colour dialog sets it) and saved; its GUID.</summary>
            public string DrawRegion(string name, Color color, string points)
            {
                RegionEditControl edit = StartRegion(points);
                Ui(() =>
                {
                    edit.Controls["tbRegionName"].Text = name;
                    edit.Controls["ColorPanel"].BackColor = color;
                    GpsClient.Click(edit.Controls["btnSave"]);
                });
                RegionEditAcknowledgeData ack = Wait<RegionEditAcknowledgeData>(a => a.RegionName == name);
                Assert.True(ack.Result);
                Assert.Equal(name, AlarmRegionList.GetInstance.GetRegionNameByGuid(ack.RegionGUID));
                return ack.RegionGUID;
            }

            /// <summary>On the rule page: a new rule, its region and radio ticked, Save; the stored rule.</summary>
            public RuleInfo SaveRule(string name, string regionGuid, int radioId)
            {
                Ui(() =>
                {
                    Click(Field<MyButton>(RulePage, "_btnRule"));
                    Field<TextBox>(RulePage, "_tbRuleName").Text = name;
                    Click(Field<MyButton>(RulePage, "_btnNewRule"));
                    ObjectPanel objects = Field<ObjectPanel>(RulePage, "_objectPanel");
                    Dictionary<string, ChooseObjectClass> choices = Field<Dictionary<string, ChooseObjectClass>>(objects, "_chooseObjectList");
                    ClickRow(objects, choices["Region" + regionGuid].CheckImageRect);
                    ClickRow(objects, choices["Radio" + radioId].CheckImageRect);
                    Click(Field<MyButton>(RulePage, "_btnSaveRule"));
                });
                Assert.True(Wait<RuleListEidtAcknowledgeData>(a => true).Result);
                RuleInfo rule = null;
                WaitFor(() => (rule = AlarmRegionList.GetInstance.GetRuleInfoList().Values.FirstOrDefault(r => r.RuleName == name)) != null);
                return rule;
            }

            /// <summary>Add on the point page with the type chosen in the edit panel's list.</summary>
            public void StartPoint(int type)
            {
                Ui(() =>
                {
                    RulePage.Visible = false;
                    PointPage.Visible = true;
                    Click(Field<MyButton>(PointPage, "_btnAdd"));
                    Field<ComboBox>(Field<PointEditControl>(PointPage, "_pointEdit"), "cbx_image").SelectedIndex = type;
                });
            }

            /// <summary>The place clicked on the map, as the GPS view's point tool returns it.</summary>
            public void ClickPoint(string longitude, string latitude)
            {
                DrawPointBusiness drawn = new DrawPointBusiness();
                drawn.longitude = longitude;
                drawn.latitude = latitude;
                Local(drawn, "DrawInterestPoint");
                WaitFor(() => Field<string>(PointPage, "_drawPoint") == longitude + "p" + latitude);
            }

            public List<RegionInfo> ServerRegions()
            {
                return Request<RegionListResponseData>(new RegionListRequestData(), "Region List Request").GetRegionInfoList();
            }

            public T Request<T>(BusinessData request, string commandName) where T : class, IBusinessData
            {
                request.SetCommandGUID(GlobalCommandName.GUID);
                request.SetCommandName(commandName);
                Assert.Equal(1, BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(request, 0));
                return Wait<T>(d => d.GetCommandGUID() == request.GetCommandGUID());
            }

            private static void Local(BusinessData data, string commandName)
            {
                data.SetCommandGUID(GlobalCommandName.GUID);
                data.SetCommandName(commandName);
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data);
            }

            public T Wait<T>(Func<T, bool> match) where T : class, IBusinessData
            {
                List<T> found = null;
                WaitFor(() => (found = All(match)).Count > 0);
                return found[0];
            }

            public List<T> All<T>(Func<T, bool> match) where T : class, IBusinessData
            {
                lock (_received)
                    return _received.OfType<T>().Where(match).ToList();
            }

            /// <summary>What has come so far is not waited for again.</summary>
            public void Forget()
            {
                lock (_received)
                    _received.Clear();
            }

            public static void WaitFor(Func<bool> condition)
            {
                RadioCommandTests.RadioClient.WaitFor(condition);
            }

            public static T Field<T>(object owner, string name)
            {
                return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
            }

            public static void Click(Control button)
            {
                ((Button)button).PerformClick();
            }

            /// <summary>A left click in the middle of a row (or box) of a drawn list, on the UI thread.</summary>
            public void ClickRow(Control list, Rectangle row)
            {
                Point point = new Point(row.X + row.Width / 2, row.Y + row.Height / 2);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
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
                    _form.BeginInvoke(new Action(Application.ExitThread));
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(this);
                _login.Stop();
                _dataCenter.DisposeBasicDataBusiness();
                Server.Dispose();
            }
        }
    }
}

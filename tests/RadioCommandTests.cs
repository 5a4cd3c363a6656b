/*
 * Drives radio commands and emergency alarms end to end through the business center, using one
 * RadioClient fixture shared by every test in the class. The fixture registers itself as a
 * processor, logs in to its StandInServer as disp, licenses and creates the WakeUp, AirConfig and
 * Telemetry plug-ins, and starts the alarm plug-in only after radio 2002 has raised an alarm. Each
 * datum the center hands to the fixture, except log writes, is kept in a list that is never
 * cleared. Request, Requests and Wait poll that list by type and predicate, not by arrival order,
 * for up to 15 seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using AlarmPlugin;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The radio menus' commands and the emergency alarms, through the plug-ins' stacks and
    /// processors on the business center, connected to the stand-in server.
    /// </summary>
    public class RadioCommandTests : IClassFixture<RadioCommandTests.RadioClient>
    {
        /// <summary>
        /// The fixture instance that xUnit creates once for the class and disposes after the last
        /// test.
        /// </summary>
        private readonly RadioClient _client;

        public RadioCommandTests(RadioClient client)
        {
            _client = client;
        }

        [Fact]
        public void DisableAndWakeUpChangeTheRadiosState()
        {
            // 2002: no other test sends it commands
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2002);

            // Status 0 asks for a disable; a result of 00 must come with a non-zero Disable status
            // on the local radio object.
            WakeUpResponseBusinessData disabled = _client.Request<WakeUpResponseBusinessData>(WakeUp(radio, 0));
            Assert.Equal("00", disabled.Result);
            Assert.NotEqual(0, radio.GetStatus("Disable"));

            // Status 1 wakes the radio, and the Disable status must return to 0, so the pair
            // leaves 2002 as it found it.
            WakeUpResponseBusinessData woken = _client.Request<WakeUpResponseBusinessData>(WakeUp(radio, 1));
            Assert.Equal("00", woken.Result);
            Assert.Equal(0, radio.GetStatus("Disable"));
        }

        [Fact]
        public void RefusedDisableLeavesTheRadioAsItWas()
        {
            // 2003 is offline: it can't be reached.
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(2003);

            // The server answers a command to the offline radio with a result that must not start
            // with 00.
            WakeUpResponseBusinessData response = _client.Request<WakeUpResponseBusinessData>(WakeUp(radio, 0));

            Assert.False(response.Result.StartsWith("00"));
            // The Disable status stays 0, so a refused response must leave the local radio
            // unchanged.
            Assert.Equal(0, radio.GetStatus("Disable"));
        }

        [Fact]
        public void AirConfigGetsItsReply()
        {
            // Config type 1 with the radio's own ID as its value; the reply, matched by the
            // request's GUID, must repeat the radio and the type with result 0.
            AirConfigBusinessData request = AirConfig(2001);
            request.ConfigType = 1;
            request.ConfigValue = "2001";
            request.ConfigAlias = "Radio ID";

            AirConfigBusinessData reply = _client.Request<AirConfigBusinessData>(request);

            Assert.Equal(2001, reply.RadioID);
            Assert.Equal(1, reply.ConfigType);
            Assert.Equal(0, reply.Result);
        }

        [Fact]
        public void AirConfigListGetsAReplyPerItem()
        {
            AirConfigBusinessData request = AirConfig(2001);
            request.ConfigList = new List<ConfigItem>
            {
                new ConfigItem { ConfigType = 4, ConfigValue = "1", ConfigAlias = "Color code" },
                new ConfigItem { ConfigType = 5, ConfigValue = "0", ConfigAlias = "Slot" }
            };

            // Waits for at least two replies with the request's GUID, one for each list item, and
            // sorts them by type so their arrival order does not matter.
            List<AirConfigBusinessData> replies = _client.Requests<AirConfigBusinessData>(request, 2);

            Assert.Equal(new[] { 4, 5 }, replies.Select(r => r.ConfigType).OrderBy(t => t));
            Assert.All(replies, r => Assert.Equal(0, r.Result));
        }

        [Fact]
        public void TelemetryControlShowsInTheStatusReport()
        {
            // A remote control on VIO 2 with operation 1. The server answers with 00 and
            // separately sends an extended status report whose MsgText is the description.
            TelemetryBusinessData control = Telemetry("TP RemoteCtrl Request", 2001);
            control.VIO = "2";
            control.Operation = "1";
            control.Description = "Open gate";
            TelemeteryReponseBusinessData controlled = _client.Request<TelemeteryReponseBusinessData>(control);
            Assert.Equal("00", controlled.Result);
            // The report is matched by command name and text, because it has the same type as the
            // immediate reply.
            TelemeteryReponseBusinessData ext = _client.Wait<TelemeteryReponseBusinessData>(d => d.GetCommandName() == "TP ExtStatus Report" && d.MsgText == "Open gate");
            Assert.Equal("1", ext.VIO2);

            // The standard status report afterwards shows VIO2 set by the control and VIO1 left at
            // 0.
            TelemeteryReponseBusinessData report = _client.Request<TelemeteryReponseBusinessData>(Telemetry("TP StdStatus Request", 2001));

            Assert.Equal("TP StdStatus Report", report.GetCommandName());
            Assert.Equal("00", report.Result);
            Assert.Equal("Patrol 1", report.RadioName);
            Assert.Equal("1", report.VIO2);
            Assert.Equal("0", report.VIO1);
        }

        /// <summary>
        /// The fixture raises 2002's alarm before it creates the alarm plug-in; WaitFor then polls
        /// the alarm list until an entry for 2002 appears.
        /// </summary>
        [Fact]
        public void OpenAlarmsAreLoadedWhenThePluginStarts()
        {
            // radio 2002 raised its alarm before the plug-in was created
            RadioClient.WaitFor(() => EmgAlarmList.GetIntance.GetEmgAlarmList().Values.Any(a => a.RadioID == "2002"));
        }

        [Fact]
        public void AlarmBroadcastIsAnnounced()
        {
            // The console command makes the server raise an alarm for 2001; the notice is matched
            // through its GUID's entry in the alarm list, so a notice for another radio is not
            // picked.
            _client.Server.Console("emergency 2001");

            AlarmPluginBusinessData notice = _client.Wait<AlarmPluginBusinessData>(d => d.GetCommandName() == "EmgAlarmNotice" && d.IsShow == "1"
                && EmgAlarmList.GetIntance.GetEmgAlarmList().ContainsKey(d.EmgGUID) && EmgAlarmList.GetIntance.GetEmgAlarmList()[d.EmgGUID].RadioID == "2001");
            Assert.Equal("1", notice.EmgState);
        }

        [Fact]
        public void TakenAndFinishedAlarmLeavesTheList()
        {
            _client.Server.Console("emergency 2003");
            // The broadcast supplies the alarm GUID that both button presses and the later checks
            // refer to.
            AlarmPluginBusinessData broadcast = _client.Wait<AlarmPluginBusinessData>(d => d.GetCommandName() == "Emergency Alarm Broadcast" && d.RadioID == "2003");
            string emgGuid = broadcast.EmgGUID;

            // the alarm bar's button, first "take", then "done"
            _client.AlarmBarButton(broadcast, "4");
            // State 4 is take: the notice must carry it, and the list entry records that state
            // with disp as UnLocker.
            _client.Wait<AlarmPluginBusinessData>(d => d.GetCommandName() == "EmgAlarmNotice" && d.EmgGUID == emgGuid && d.EmgState == "4");
            Assert.Equal("4", EmgAlarmList.GetIntance.GetEmgAlarmList()[emgGuid].EmgState);
            Assert.Equal("disp", EmgAlarmList.GetIntance.GetEmgAlarmList()[emgGuid].UnLocker);

            // State 0 finishes the alarm; once its notice arrives, the entry must be gone from the
            // list.
            _client.AlarmBarButton(broadcast, "0");
            _client.Wait<AlarmPluginBusinessData>(d => d.GetCommandName() == "EmgAlarmNotice" && d.EmgGUID == emgGuid && d.EmgState == "0");
            Assert.False(EmgAlarmList.GetIntance.GetEmgAlarmList().ContainsKey(emgGuid));

            // asked again, the server lists the other open alarms but not this one
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(Local("EmgListQueryRequest"));
            // The query is handed to ProcessBusinessData, not sent; its answer is found as an
            // initial-query list whose command GUID equals AppConfig's TempGUID.
            EmgAlarmListData list = _client.Wait<EmgAlarmListData>(d => d.IsInitQuery && d.GetCommandGUID() == AppConfig.GetInstance.TempGUID);
            // The fixture's alarm for 2002 is still open, while the finished 2003 alarm must be
            // absent.
            Assert.Contains(list.GetEmgAlarmList(), a => a.RadioID == "2002");
            Assert.DoesNotContain(list.GetEmgAlarmList(), a => a.EmgGUID == emgGuid);
        }

        /// <summary>As the resource tree's WakeUp (1) and Disable (0) menu items send it.</summary>
        private static WakeUpRequestBusinessData WakeUp(IDMRRadio radio, int status)
        {
            // The master GUID comes from the radio's login, and LockUser is the logged-in user
            // name.
            WakeUpRequestBusinessData request = new WakeUpRequestBusinessData();
            request.SetCommandGUID(GlobalCommandName.GUID);
            request.SetCommandName("Wakeup Request");
            request.MasterGUID = radio.GetLoginMasterGUID();
            request.RadioID = radio.GetRadioID();
            request.LockUser = AppConfig.GetInstance.UserName;
            request.Description = "WakeUp";
            request.Status = status;
            return request;
        }

        /// <summary>
        /// Looks up the radio's login master GUID; the caller fills in the config fields.
        /// </summary>
        private static AirConfigBusinessData AirConfig(int radioId)
        {
            AirConfigBusinessData request = new AirConfigBusinessData();
            request.SetCommandGUID(GlobalCommandName.GUID);
            request.SetCommandName("AirConfigRequest");
            request.MasterGUID = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId).GetLoginMasterGUID();
            request.RadioID = radioId;
            return request;
        }

        /// <summary>
        /// Sent as a private call, with the radio's ID as a string in TargetID.
        /// </summary>
        private static TelemetryBusinessData Telemetry(string commandName, int radioId)
        {
            TelemetryBusinessData request = new TelemetryBusinessData();
            request.SetCommandGUID(GlobalCommandName.GUID);
            request.SetCommandName(commandName);
            request.MasterGUID = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId).GetLoginMasterGUID();
            request.TargetID = radioId.ToString();
            request.enumCallType = CallType.PrivateCall;
            return request;
        }

        /// <summary>
        /// A datum with only a GUID and a command name, for data handed to ProcessBusinessData
        /// rather than sent.
        /// </summary>
        private static AlarmPluginBusinessData Local(string commandName)
        {
            AlarmPluginBusinessData data = new AlarmPluginBusinessData();
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            return data;
        }

        /// <summary>
        /// The client side as the program joins it: the business center logged in to a stand-in
        /// server as disp, the login data (devices) loaded by DataCenter, and the licensed radio
        /// plug-ins; the alarm plug-in started on the UI thread after radio 2002 has raised an alarm.
        /// </summary>
        public sealed class RadioClient : IDisposable, IBusinessProcessor
        {
            /// <summary>
            /// Each fixture has its own server, and tests drive it through console commands.
            /// </summary>
            public readonly StandInServer Server = new StandInServer();
            /// <summary>
            /// Guarded by its own lock, because ProcessBusinessData may add data while Received is
            /// reading.
            /// </summary>
            private readonly List<IBusinessData> _received = new List<IBusinessData>();
            private readonly List<ComPlugin.IComPlugin> _plugins = new List<ComPlugin.IComPlugin>();
            private UCAlarmPnl _alarmPnl;

            public RadioClient()
            {
                // Registered before login, so everything from the login onward is recorded.
                BusinessCenter.BusinessCenter.GetInstance.RegisterProcessor(this);
                StandInServer.LogIn(Server.Port, "disp", "disp");

                // what the server's licence would grant
                LicenseInfo.GetIntance.AppendModule(new List<string> { "CDisableServerPlugin", "ConfigRadioOverAir", "CTelemetryServerPlugin", "CEmgAlarmServicePlugin" });
                // After the modules are appended, all four plug-ins must be licensed, or the
                // constructor fails before any plug-in is created.
                Assert.True(LicenseInfo.GetIntance.IsExistPlugin("WakeUpPlugin") && LicenseInfo.GetIntance.IsExistPlugin("AirConfig")
                    && LicenseInfo.GetIntance.IsExistPlugin("Telemetry") && LicenseInfo.GetIntance.IsExistPlugin("AlarmPlugin"));
                // held like the main window holds its plug-ins (their finalizers unregister them)
                _plugins.Add(new WakeUpPlugin.WakeUpPlugin());
                _plugins.Add(new AirConfigPlugin.AirConfigPlugin());
                _plugins.Add(new TelemetryPlugin.TelemetryPlugin());

                // The alarm is raised, and the server's printed confirmation awaited, before the
                // alarm plug-in exists; OpenAlarmsAreLoadedWhenThePluginStarts depends on this
                // order.
                Server.Console("emergency 2002");
                WaitFor(() => Server.Printed("emergency 2002: alarm "));
                // The alarm plug-in is created and initialised on the UI thread before its panel
                // is fetched.
                Ui.Run(() =>
                {
                    AlarmPlugin.AlarmPlugin alarm = new AlarmPlugin.AlarmPlugin();
                    _plugins.Add(alarm);
                    alarm.OnInitFunction();
                    _alarmPnl = UCAlarmPnl.GetInstance(alarm);
                });
            }

            /// <summary>Sends a request and waits for the reply with its CmdGUID.</summary>
            public T Request<T>(IBusinessData request) where T : class, IBusinessData
            {
                // Expects one reply and returns the first one found.
                return Requests<T>(request, 1)[0];
            }

            public List<T> Requests<T>(IBusinessData request, int count) where T : class, IBusinessData
            {
                // SendBusinessData must return 1. Matches are then filtered by type and by the
                // request's command GUID, and the last filtered list is returned, so it can hold
                // more than count items.
                Assert.Equal(1, BusinessCenter.BusinessCenter.GetInstance.SendBusinessData(request, 0));
                List<T> replies = null;
                WaitFor(() => (replies = Received<T>(d => d.GetCommandGUID() == request.GetCommandGUID())).Count >= count);
                return replies;
            }

            public T Wait<T>(Func<T, bool> match) where T : class, IBusinessData
            {
                List<T> found = null;
                // Returns the first match in arrival order, which may be data received before the
                // call.
                WaitFor(() => (found = Received(match)).Count > 0);
                return found[0];
            }

            /// <summary>What the alarm bar (FrmEmgAlarm) sends when its button is clicked.</summary>
            public void AlarmBarButton(AlarmPluginBusinessData alarm, string emgState)
            {
                // Passed to ProcessBusinessData with AlarmType 255, IsShow 0 and the logged-in
                // user as UnLocker, the name the taken alarm later shows.
                AlarmPluginBusinessData data = Local("EmgAlarmNoticeFromClient");
                data.IsShow = "0";
                data.RadioID = alarm.RadioID;
                data.EmgGUID = alarm.EmgGUID;
                data.RadioAlias = alarm.RadioAlias;
                data.AlarmType = "255";
                data.EmgState = emgState;
                data.UnLocker = AppConfig.GetInstance.UserName;
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data);
            }

            /// <summary>
            /// Polls every 20 ms and fails the test after 15 seconds; the condition is checked
            /// before the time, so a condition that is already true never fails.
            /// </summary>
            public static void WaitFor(Func<bool> condition)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!condition())
                {
                    Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
                    Thread.Sleep(20);
                }
            }

            private List<T> Received<T>(Func<T, bool> match) where T : class
            {
                lock (_received)
                {
                    // Copies the matches while holding the lock, so callers get a snapshot even
                    // while data keeps arriving.
                    return _received.OfType<T>().Where(match).ToList();
                }
            }

            public void ProcessBusinessData(IBusinessData pData)
            {
                // Log-write data is dropped so it stays out of the list.
                if (pData is WriteLogFileBusinessData)
                    return;
                lock (_received)
                {
                    _received.Add(pData);
                }
            }

            public void Dispose()
            {
                // Unregisters before logging out, so nothing from the logout is recorded; the
                // server is disposed last.
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(this);
                StandInServer.LogOut();
                Server.Dispose();
            }
        }
    }
}

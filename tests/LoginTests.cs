using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using BasicDataContainer;
using ClientConfig;
using DataCenter;
using DispatcherClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The login of the first commit, without the forms: LoginBusinessSink, LoginBusinessProcessor
    /// and LoginProtocalStack with DataCenterSink on the process's BusinessCenter, against the
    /// stand-in server. The tests share one connection (ConnectSocket once, then ConnectSocketAgain).
    /// </summary>
    [Collection("BusinessCenter")]
    public class LoginTests : IClassFixture<LoginTests.Login>
    {
        private readonly Login _login;

        public LoginTests(Login login)
        {
            _login = login;
        }

        [Fact]
        public void GoodLoginEndsInRequestDataFinishWithTheDataFilesLists()
        {
            ManualResetEvent finished = new ManualResetEvent(false);
            LoginBusinessSink.RequestDataFinish onFinish = () => finished.Set();
            _login.Sink.OnRequestDataFinish += onFinish;
            try
            {
                // behind the test's own telemetry licence the login loads the data file's telemetry
                // points too; the second login is a reconnect's, into the lists of the first
                LicenseInfo.GetIntance.AppendModule("CTelemetryServerPlugin");
                for (int login = 0; login < 2; login++)
                {
                    finished.Reset();
                    _login.Start("admin", "admin");
                    // well before the sink's own 30 s time-out, which would end the wait as well
                    Assert.True(finished.WaitOne(20000));
                }
            }
            finally
            {
                _login.Sink.OnRequestDataFinish -= onFinish;
            }

            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(StandInServer.BinDirectory, "ServerData.xml"));
            int[] radios = EquipmentList.GetIntance.GetRadioList().Values.Select(r => r.GetRadioID()).ToArray();
            foreach (XmlNode id in data.SelectNodes("/ServerData/Devices/Device/RadioID"))
            {
                Assert.Contains(int.Parse(id.InnerText), radios);
            }
            int[] groups = EquipmentList.GetIntance.GetGroupList().Values.Select(g => g.GetRadioID()).ToArray();
            Assert.Equal(data.SelectNodes("/ServerData/Groups/Group").Count, groups.Length);
            foreach (XmlNode id in data.SelectNodes("/ServerData/Groups/Group/GroupID"))
            {
                Assert.Contains(int.Parse(id.InnerText), groups);
            }
            Assert.Equal("admin", EquipmentList.GetIntance.UserAccountInfo.GetUserName());
        }

        [Fact]
        public void WrongPasswordGivesAFailureStatus()
        {
            List<string> statuses = new List<string>();
            LoginBusinessSink.LoginResponse onResponse = status => { lock (statuses) statuses.Add(status); };
            _login.Sink.OnLoginResponseEvent += onResponse;
            try
            {
                _login.Start("admin", "nimda");
                DateTime until = DateTime.Now.AddSeconds(20);
                while (DateTime.Now < until && statuses.Count < 2)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                _login.Sink.OnLoginResponseEvent -= onResponse;
            }
            // one answer on the command socket, one on the data socket
            Assert.Equal(new[] { "02", "02" }, statuses.ToArray());
        }

        /// <summary>The stand-in server and the login business, registered once for these tests.</summary>
        public sealed class Login : IDisposable
        {
            private readonly BusinessCenter.BusinessCenter _businessCenter = BusinessCenter.BusinessCenter.GetInstance;
            private readonly StandInServer _server = new StandInServer();
            private readonly DataCenterSink _dataCenter = StandInServer.DataCenter;
            private readonly LoginBusinessProcessor _processor = StandInServer.LoginProcessor;
            private readonly LoginProtocalStack _stack = new LoginProtocalStack();
            private bool _connected;

            public LoginBusinessSink Sink { get; private set; }

            public Login()
            {
                Sink = new LoginBusinessSink(_businessCenter);
                _processor.SetBusinessSink(Sink);
                _businessCenter.RegisterProtocalStack(_stack);
                _businessCenter.RegisterProcessor(_processor);
            }

            /// <summary>Logs in as the login form does: AppConfig, then (re)connect.</summary>
            public void Start(string user, string password)
            {
                AppConfig.GetInstance.UserName = user;
                AppConfig.GetInstance.UserPassword = password;
                _connected = true;
                StandInServer.ConnectClient(_server.Port);
            }

            public void Dispose()
            {
                _businessCenter.UnRegisterProcessor(_processor);
                _businessCenter.UnRegisterProtocalStack(_stack);
                if (_connected)
                {
                    _businessCenter.CloseSocketConnect();
                }
                _server.Dispose();
            }
        }
    }

    /// <summary>
    /// The first commit's socket layer as the login joins it, when the server goes away: the
    /// closed connection reaches the processors as SocketDisconnect, and nothing spins until then.
    /// </summary>
    [Collection("BusinessCenter")]
    public class ConnectionLossTests : BusinessCenter.IBusinessProcessor
    {
        private readonly ManualResetEvent _lost = new ManualResetEvent(false);

        public void ProcessBusinessData(BusinessCenter.IBusinessData data)
        {
            if (data.GetCommandName() == "SocketDisconnect")
            {
                _lost.Set();
            }
        }

        [Fact]
        public void ServerClosingTheConnectionIsNoticedWithoutSpinning()
        {
            StandInServer server = new StandInServer();
            StandInServer.LogIn(server.Port, "admin", "admin");
            BusinessCenter.BusinessCenter.GetInstance.RegisterProcessor(this);
            try
            {
                DateTime start = DateTime.Now;
                TimeSpan cpuBefore = Process.GetCurrentProcess().TotalProcessorTime;
                server.Dispose();
                // the connection check notices within a heartbeat interval (30 s) and a reconnect
                Assert.True(_lost.WaitOne(90000));
                // the receive loop must not spin on the closed connection in the meantime
                TimeSpan cpu = Process.GetCurrentProcess().TotalProcessorTime - cpuBefore;
                Assert.True(cpu.TotalSeconds < (DateTime.Now - start).TotalSeconds / 2, "CPU " + cpu + " while waiting");
            }
            finally
            {
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(this);
                StandInServer.LogOut();
            }
        }
    }
}

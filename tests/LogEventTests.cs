using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using LogEventPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The event log in the bottom panel, its history built and parsed by the reporting
    /// plug-in's stack, against the stand-in server.
    /// </summary>
    public class LogEventTests : IClassFixture<LogEventTests.LogClient>
    {
        private readonly LogClient _client;

        public LogEventTests(LogClient client)
        {
            _client = client;
        }

        [Fact]
        public void HistoryIsLoadedAtStart()
        {
            // newest first: the logins of this run, then the data file's records
            List<Dictionary<string, string>> rows = _client.LoadHistory();
            Assert.Contains(rows, r => Cell(r, "Content") == "[disp] logged in" && Cell(r, "DateTime").StartsWith(DateTime.Now.ToString("yyyy-MM-dd")));
            Dictionary<string, string> call = rows.Single(r => Cell(r, "GUID") == CallGuid);
            Assert.Equal("Private call", Cell(call, "Name"));
            Assert.Equal("[Patrol 1] called [Truck 2]", Cell(call, "Content"));
            List<string> times = rows.Select(r => Cell(r, "DateTime")).ToList();
            Assert.Equal(times.OrderByDescending(t => t, StringComparer.Ordinal), times);
        }

        [Fact]
        public void HistoryIsLoadedAgainAfterAReconnect()
        {
            _client.LoadHistory();

            _client.Window.Local("SocketDisconnect");
            _client.WaitForRows(r => r.Count == 0);
            Assert.Contains(_client.LoadHistory("ReReceiveDataFinish"), r => Cell(r, "GUID") == CallGuid);
        }

        [Fact]
        public void LiveEventGoesToTheTop()
        {
            _client.LoadHistory();

            using (RawClient admin = new RawClient(_client.Window.Server.Port, "admin", "admin"))
            {
                List<Dictionary<string, string>> rows = _client.WaitForRows(r => r.Count > 0 && Cell(r[0], "Content") == "[admin] logged in");
                Assert.Equal("System", Cell(rows[0], "Name"));
            }
        }

        [Fact]
        public void SavedCommentIsAcknowledgedAndKept()
        {
            _client.LoadHistory();
            string comment = "checked " + Guid.NewGuid().ToString("N").Substring(0, 6);

            // the detail check box, the call's row, its remark and Save
            _client.Window.Ui(() =>
            {
                PluginWindow.Click(PluginWindow.Find<Control>(_client.Panel, "btnCheck"));
                DataGridView grid = PluginWindow.Find<DataGridView>(_client.Panel, "dgvLogEvent");
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(((DataRowView)r.DataBoundItem)["GUID"]) == CallGuid).Cells["Name"];
                PluginWindow.Find<TextBox>(_client.Panel, "txtRemake").Text = comment;
                PluginWindow.Click(PluginWindow.Find<Button>(_client.Panel, "btnSave"));
            });

            // acknowledged: the entry holds it
            PluginWindow.WaitFor(() => _client.Window.Ui(() => _client.Panel.GetLogRecord(CallGuid).CommentText) == comment);
            Assert.Equal("disp", _client.Window.Ui(() => _client.Panel.GetLogRecord(CallGuid).CommentAuthor));
            // kept by the server: the history loaded again has it
            _client.LoadHistory();
            Assert.Equal(comment, _client.Window.Ui(() => _client.Panel.GetLogRecord(CallGuid).CommentText));
        }

        [Fact]
        public void CommentOfAnotherDispatcherIsShown()
        {
            _client.LoadHistory();

            using (RawClient admin = new RawClient(_client.Window.Server.Port, "admin", "admin"))
            {
                admin.Send("Update Log Comment", "LogGUID", GroupCallGuid, "CommentAuthor", "admin", "CommentText", "noted by admin");
                PluginWindow.WaitFor(() => _client.Window.Ui(() => _client.Panel.GetLogRecord(GroupCallGuid).CommentText) == "noted by admin");
            }
        }

        [Fact]
        public void TitleFoldsTheAreaAndClearEmptiesTheList()
        {
            _client.LoadHistory();
            Control arrow = _client.Window.Ui(() => PluginWindow.Find<Control>(_client.Panel, "btnArrow"));

            // the arrow folds the area to the title bar, then unfolds it; the main window sets the height
            _client.Window.Ui(() => PluginWindow.Click(arrow));
            LogEventViewFoldBusinessData fold = _client.Window.Wait<LogEventViewFoldBusinessData>(d => !d.IsMain && d.IsViewFold);
            Assert.Equal(30, fold.Height);
            _client.Window.Ui(() => PluginWindow.Click(arrow));
            LogEventViewFoldBusinessData unfold = _client.Window.Wait<LogEventViewFoldBusinessData>(d => !d.IsMain && !d.IsViewFold);
            Assert.Equal(200, unfold.Height);

            // the main window set the area itself: the arrow starts over, its next click folds
            _client.Window.Ui(() => PluginWindow.Click(arrow));
            LogEventViewFoldBusinessData byMain = new LogEventViewFoldBusinessData();
            byMain.IsMain = true;
            _client.Window.Local("LogEventViewFold", byMain);
            PluginWindow.WaitFor(() => !(bool)_client.Window.Ui(() => PluginWindow.Field(PluginWindow.Find<LogEventTitle>(_client.Panel, "logEventTitle"), "_bArrowDown")));
            int folds = _client.Window.Received<LogEventViewFoldBusinessData>(d => !d.IsMain && d.IsViewFold).Count;
            _client.Window.Ui(() => PluginWindow.Click(arrow));
            PluginWindow.WaitFor(() => _client.Window.Received<LogEventViewFoldBusinessData>(d => !d.IsMain && d.IsViewFold).Count > folds);

            _client.Window.Ui(() => PluginWindow.Click(PluginWindow.Find<Control>(_client.Panel, "btnClearEvent")));
            _client.WaitForRows(r => r.Count == 0);
        }

        [Fact]
        public void MainWindowShowsTheHistoryFromTheStart()
        {
            // the test's own licence for the reports, whose query the history takes
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("eventlog", server.Port, "admin", "admin", "CReportQueryServicePlugin"))
            {
                Assert.Equal("event: [admin] logged in", client.WaitLine("event: ", 90));
                Assert.NotNull(client.WaitLine("event: [Patrol 1] called [Truck 2]", 10));
            }
        }

        /// <summary>Records of the stand-in's data file.</summary>
        private const string CallGuid = "{5b0c2a40-1d0e-4c41-9a51-0a7f3e2c0002}";
        private const string GroupCallGuid = "{5b0c2a40-1d0e-4c41-9a51-0a7f3e2c0003}";

        private static string Cell(Dictionary<string, string> row, string column)
        {
            return row[column];
        }

        /// <summary>
        /// The event log in the bottom panel of a window as the main window hosts it, with the
        /// reporting plug-in (licensed) whose stack builds and parses the history query.
        /// </summary>
        public sealed class LogClient : IDisposable
        {
            public readonly PluginWindow Window;
            public UCLogPanel Panel { get; private set; }

            public LogClient()
            {
                Window = new PluginWindow(null, w =>
                {
                    w.AppendLicence("CReportQueryServicePlugin");
                    w.Add(new ReportingPlugin.ReportingPlugin());
                    Assert.True(LicenseInfo.GetIntance.IsExistPlugin("LogEventPlugin"));
                    global::LogEventPlugin.LogEventPlugin logEvent = w.Add(new global::LogEventPlugin.LogEventPlugin());
                    logEvent.CreateBottomView(w.Bottom);
                    logEvent.OnShowBottomView();
                    Panel = (UCLogPanel)w.Bottom.Controls["LogEvent"];
                });
            }

            /// <summary>
            /// The main window's (or the business center's) notice, then the history it loads: the
            /// rows once the query's answer is in the list.
            /// </summary>
            public List<Dictionary<string, string>> LoadHistory(string commandName = "MainInitSuccess")
            {
                int answered = Window.Received<ReportBusinessData>(d => d.GetCommandName() == "Log Record Query Response").Count;
                Window.Local(commandName);
                PluginWindow.WaitFor(() => Window.Received<ReportBusinessData>(d => d.GetCommandName() == "Log Record Query Response").Count > answered);
                return WaitForRows(r => r.Count > 9);
            }

            /// <summary>
            /// The rows of the event list (its columns and the entry's GUID, name to text), once they
            /// satisfy the condition.
            /// </summary>
            public List<Dictionary<string, string>> WaitForRows(Func<List<Dictionary<string, string>>, bool> condition)
            {
                List<Dictionary<string, string>> rows = null;
                PluginWindow.WaitFor(() => condition(rows = Window.Ui(() =>
                    PluginWindow.Find<DataGridView>(Panel, "dgvLogEvent").Rows.Cast<DataGridViewRow>().Select(r =>
                    {
                        Dictionary<string, string> row = r.Cells.Cast<DataGridViewCell>().ToDictionary(c => c.OwningColumn.Name, c => Convert.ToString(c.Value));
                        row["GUID"] = Convert.ToString(((DataRowView)r.DataBoundItem)["GUID"]);
                        return row;
                    }).ToList())));
                return rows;
            }

            public void Dispose()
            {
                Window.Dispose();
            }
        }
    }

    /// <summary>
    /// The client side as the program joins it, for plug-ins tried in a window: the stand-in
    /// server, the business center logged in as disp (DataCenter's stack registered before the
    /// plug-ins'), the language texts, and a window with the main window's left, centre and bottom
    /// panels on the test process's UI thread, in which the plug-ins are created.
    /// </summary>
    public sealed class PluginWindow : IDisposable, IBusinessProcessor
    {
        public readonly StandInServer Server;
        public Panel Left, Center, Bottom;
        private readonly List<IBusinessData> _received = new List<IBusinessData>();
        // held like the main window holds its plug-ins (their finalizers unregister them)
        private readonly List<ComPlugin.IComPlugin> _plugins = new List<ComPlugin.IComPlugin>();
        private readonly List<IProtocalStack> _stacksBefore;
        private readonly List<IBusinessProcessor> _processorsBefore;
        private Form _window;

        public PluginWindow(string dataFile, Action<PluginWindow> createPlugins)
        {
            AppConfig.GetInstance.ReadAllLanguageFile("English", Path.Combine(StandInServer.BinDirectory, "Language") + Path.DirectorySeparatorChar);
            AppConfig.GetInstance.SetInitLanguage();

            Server = new StandInServer(dataFile);
            StandInServer.LogIn(Server.Port, "disp", "disp");
            _stacksBefore = Registered<IProtocalStack>("_protocalStackList");
            _processorsBefore = Registered<IBusinessProcessor>("_processorList");
            BusinessCenter.BusinessCenter.GetInstance.RegisterProcessor(this);

            Ui(() =>
            {
                _window = new Form { Size = new System.Drawing.Size(1200, 800) };
                Left = new Panel { Dock = DockStyle.Left, Width = 282 };
                Center = new Panel { Dock = DockStyle.Fill };
                Bottom = new Panel { Dock = DockStyle.Bottom, Height = 200 };
                _window.Controls.AddRange(new Control[] { Center, Bottom, Left });
                createPlugins(this);
                _window.Show();
            });
        }

        /// <summary>What the server's licence would grant.</summary>
        public void AppendLicence(string module)
        {
            LicenseInfo.GetIntance.AppendModule(module);
        }

        public T Add<T>(T plugin) where T : ComPlugin.IComPlugin
        {
            _plugins.Add(plugin);
            return plugin;
        }

        /// <summary>Runs on the test process's UI thread (see UiThread.cs).</summary>
        public void Ui(Action action)
        {
            Tests.Ui.Run(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return Tests.Ui.Run(func);
        }

        /// <summary>A local notification, as the main window or the business center sends it.</summary>
        public void Local(string commandName, BusinessData data = null)
        {
            data = data ?? new BusinessData();
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data);
        }

        public T Wait<T>(Func<T, bool> match) where T : class, IBusinessData
        {
            List<T> found = null;
            WaitFor(() => (found = Received(match)).Count > 0);
            return found[0];
        }

        public List<T> Received<T>(Func<T, bool> match) where T : class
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

        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>The control of that name under root (the code's designer names).</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().First();
        }

        /// <summary>A click, as the user's (the control's own Click handlers run).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>A private field of the code's own class.</summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public void Dispose()
        {
            Ui(_window.Close);
            StandInServer.LogOut();
            // what the plug-ins registered ends with the window, as it would with the program
            foreach (IProtocalStack stack in Registered<IProtocalStack>("_protocalStackList").Except(_stacksBefore))
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProtocalStack(stack);
            foreach (IBusinessProcessor processor in Registered<IBusinessProcessor>("_processorList").Except(_processorsBefore))
                BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(processor);
            Server.Dispose();
        }

        /// <summary>The business center's stacks or processors.</summary>
        private static List<T> Registered<T>(string listName)
        {
            return ((List<T>)typeof(BusinessCenter.BusinessCenter).GetField(listName, BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(BusinessCenter.BusinessCenter.GetInstance)).ToList();
        }
    }

    /// <summary>
    /// Another dispatcher's client on its own socket, in the client's framing and envelope: it
    /// logs in on connecting and sends commands (what the server pushes to it is not read).
    /// </summary>
    public sealed class RawClient : IDisposable
    {
        private readonly TcpClient _tcp;

        public RawClient(int port, string userName, string password)
        {
            _tcp = new TcpClient("127.0.0.1", port);
            Send("Login", "LoginType", "Dispatcher", "ConnectType", "Command", "Username", userName, "Password", ConvetSecurityCode.EncryptDES(password));
        }

        /// <summary>A command with leaf fields, given as name, value, name, value...</summary>
        public void Send(string cmdName, params string[] fields)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<Calviria><Attribute><ProductName>EVVEVIK</ProductName><Version>30</Version><CmdName>").Append(cmdName)
                .Append("</CmdName><CmdGUID>").Append(Guid.NewGuid().ToString("B")).Append("</CmdGUID></Attribute><Payload>");
            for (int i = 0; i + 1 < fields.Length; i += 2)
                xml.Append('<').Append(fields[i]).Append('>').Append(System.Security.SecurityElement.Escape(fields[i + 1])).Append("</").Append(fields[i]).Append('>');
            xml.Append("</Payload></Calviria>");
            byte[] text = Encoding.Unicode.GetBytes(xml.ToString());
            byte[] frame = new byte[4 + 1 + text.Length + 2];
            BitConverter.GetBytes(1 + text.Length + 2).CopyTo(frame, 0);
            text.CopyTo(frame, 5);
            _tcp.GetStream().Write(frame, 0, frame.Length);
        }

        public void Dispose()
        {
            _tcp.Close();
        }
    }
}

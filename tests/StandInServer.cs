using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// The stand-in dispatch server (bin/DispatchServer.exe) on 127.0.0.1, a free port, for one
    /// test or fixture: its log (standard error) is kept, and lines can be typed on its console.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly Process _process;
        private readonly List<string> _log = new List<string>();
        private readonly List<string> _printed = new List<string>();

        public int Port { get; private set; }

        /// <param name="dataFile">Its data file; by default the ServerData.xml beside it.</param>
        public StandInServer(string dataFile = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", Quote(Path.Combine(BinDirectory, "DispatchServer.exe")) + " 0"
                + (dataFile == null ? "" : " " + Quote(dataFile)));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            _process = Process.Start(info);
            _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_log) _log.Add(e.Data); };
            _process.BeginErrorReadLine();
            string line = _process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening on 127.0.0.1:"))
            {
                throw new InvalidOperationException("stand-in server did not start: " + line);
            }
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
            // what its console commands print (standard output)
            new Thread(() =>
            {
                string printed;
                while ((printed = _process.StandardOutput.ReadLine()) != null)
                {
                    lock (_printed) _printed.Add(printed);
                }
            }) { IsBackground = true }.Start();
        }

        private static bool _clientConnected;
        private static DispatcherClient.LoginProtocalStack _loginStack;
        private static readonly Lazy<DataCenter.DataCenterSink> _dataCenter = new Lazy<DataCenter.DataCenterSink>(() => new DataCenter.DataCenterSink());
        private static readonly Lazy<DispatcherClient.LoginBusinessProcessor> _loginProcessor = new Lazy<DispatcherClient.LoginBusinessProcessor>(() => new DispatcherClient.LoginBusinessProcessor());

        /// <summary>
        /// The login's data sink and processor of the test process, made once as the login window
        /// makes them once a run: the message processor keeps an ordered queue for each for the
        /// process's life, and serves four.
        /// </summary>
        public static DataCenter.DataCenterSink DataCenter
        {
            get { return _dataCenter.Value; }
        }

        public static DispatcherClient.LoginBusinessProcessor LoginProcessor
        {
            get { return _loginProcessor.Value; }
        }

        /// <summary>
        /// Points the process's one business-center connection at a server: ConnectSocket the first
        /// time, ConnectSocketAgain after (a second ConnectSocket would leave the first connection running).
        /// </summary>
        public static void ConnectClient(int port)
        {
            ClientConfig.AppConfig.GetInstance.ServerIP = "127.0.0.1";
            ClientConfig.AppConfig.GetInstance.ServerPort = port;
            if (_clientConnected)
            {
                BusinessCenter.BusinessCenter.GetInstance.ConnectSocketAgain();
            }
            else
            {
                _clientConnected = true;
                BusinessCenter.BusinessCenter.GetInstance.ConnectSocket();
            }
        }

        /// <summary>
        /// Logs the business center in as the login window does (its sink, the process's login
        /// processor and a login stack, then the connection) and waits until the login's lists are
        /// loaded; LogOut closes the connection and unregisters them.
        /// </summary>
        public static void LogIn(int port, string user, string password)
        {
            BusinessCenter.BusinessCenter center = BusinessCenter.BusinessCenter.GetInstance;
            DispatcherClient.LoginBusinessSink sink = new DispatcherClient.LoginBusinessSink(center);
            ManualResetEvent loaded = new ManualResetEvent(false);
            sink.OnRequestDataFinish += () => loaded.Set();
            LoginProcessor.SetBusinessSink(sink);
            _loginStack = new DispatcherClient.LoginProtocalStack();
            center.RegisterProtocalStack(_loginStack);
            center.RegisterProcessor(LoginProcessor);
            GC.KeepAlive(DataCenter); // registered: it loads the lists
            ClientConfig.AppConfig.GetInstance.UserName = user;
            ClientConfig.AppConfig.GetInstance.UserPassword = password;
            ConnectClient(port);
            if (!loaded.WaitOne(30000))
            {
                throw new TimeoutException("no login as " + user);
            }
        }

        public static void LogOut()
        {
            BusinessCenter.BusinessCenter.GetInstance.CloseSocketConnect();
            BusinessCenter.BusinessCenter.GetInstance.UnRegisterProcessor(LoginProcessor);
            BusinessCenter.BusinessCenter.GetInstance.UnRegisterProtocalStack(_loginStack);
        }

        public static string BinDirectory
        {
            get { return Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath); }
        }

        public static string Quote(string path)
        {
            return "\"" + path + "\"";
        }

        /// <summary>Whether a console command has printed a line starting so.</summary>
        public bool Printed(string start)
        {
            lock (_printed)
            {
                return _printed.Any(l => l.StartsWith(start));
            }
        }

        /// <summary>A line on the server's console, e.g. "kickout admin".</summary>
        public void Console(string line)
        {
            _process.StandardInput.WriteLine(line);
            _process.StandardInput.Flush();
        }

        /// <summary>Log lines that contain <paramref name="text"/>.</summary>
        public string[] Logged(string text)
        {
            lock (_log)
            {
                return _log.Where(l => l.Contains(text)).ToArray();
            }
        }

        /// <summary>The whole log so far.</summary>
        public string Output
        {
            get { lock (_log) return string.Join("\n", _log); }
        }

        /// <summary>Waits until a log line contains <paramref name="text"/>.</summary>
        public bool WaitLogged(string text, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (Logged(text).Length == 0 && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            return Logged(text).Length > 0;
        }

        public void Dispose()
        {
            try
            {
                _process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            DisposeAtEndOfOutput(_process);
        }

        /// <summary>
        /// Disposes a process once its redirected output has ended. Mono closes the pipes under a
        /// read still blocked on them (a relaunched client holds the pipe open); retried after a
        /// signal, that read takes 1 KB from whatever file next gets the descriptor (the next
        /// test's language file came out garbled). Left undisposed if the output goes on.
        /// </summary>
        public static void DisposeAtEndOfOutput(Process process)
        {
            if (Task.Run(() => process.WaitForExit()).Wait(60000))
            {
                process.Dispose();
            }
        }
    }
}

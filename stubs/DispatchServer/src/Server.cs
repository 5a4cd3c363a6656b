// Plain stand-in for the dispatch server (which commands radios and can't be had): connections, dispatch and console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DispatchServer
{
    /// <summary>
    /// One area of commands (Login.cs, Lists.cs, ...). Every non-abstract class of this assembly
    /// that implements it is created once at start and asked to register its handlers, so a new
    /// area is a new file and nothing else.
    /// </summary>
    public interface IHandlerArea
    {
        void Register(Server server);
    }

    public enum ConnectKind
    {
        /// <summary>No successful Login yet told which socket this is.</summary>
        Unknown,
        Command,
        Data
    }

    /// <summary>One accepted TCP connection; the client opens two (command and data).</summary>
    public sealed class Session
    {
        private readonly Socket _socket;
        private readonly BlockingCollection<byte[]> _outgoing = new BlockingCollection<byte[]>();

        public int Id { get; private set; }
        public string Remote { get; private set; }

        /// <summary>Set by the Login whose ConnectType names this socket.</summary>
        public ConnectKind Kind { get; set; }
        /// <summary>AccountGUID of the logged-in account, or null.</summary>
        public string AccountGuid { get; set; }
        public string UserName { get; set; }
        public bool LoggedIn { get { return AccountGuid != null; } }

        internal Session(int id, Socket socket)
        {
            Id = id;
            _socket = socket;
            Remote = socket.RemoteEndPoint == null ? "?" : socket.RemoteEndPoint.ToString();
        }

        /// <summary>Queues a message for this socket; a writer thread sends it.</summary>
        public void Send(Message message)
        {
            if (message.CmdName != "HeartBeat")
                Log.Info(this + " <- " + message.CmdName);
            try
            {
                _outgoing.Add(Frame.Encode(message.ToXml()));
            }
            catch (InvalidOperationException)
            {
                // The connection has ended; nothing to send to.
            }
        }

        public void LogOut()
        {
            AccountGuid = null;
            UserName = null;
        }

        public override string ToString()
        {
            return "#" + Id + " " + Kind + (UserName != null ? " " + UserName : "");
        }

        internal Socket Socket { get { return _socket; } }

        internal void WriteLoop()
        {
            try
            {
                foreach (byte[] frame in _outgoing.GetConsumingEnumerable())
                {
                    int sent = 0;
                    while (sent < frame.Length)
                        sent += _socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                Log.Info(this + " send failed: " + ex.Message);
            }
        }

        internal void EndOutgoing()
        {
            _outgoing.CompleteAdding();
        }
    }

    public static class Log
    {
        private static readonly object _lock = new object();

        public static void Info(string text) { Write("", text); }
        public static void Warn(string text) { Write("warning: ", text); }

        private static void Write(string prefix, string text)
        {
            lock (_lock)
            {
                Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + prefix + text);
                Console.Error.Flush();
            }
        }
    }

    /// <summary>
    /// Listens on 127.0.0.1, one reader and one writer thread per socket; hands each request to
    /// the handler registered for its CmdName, with <see cref="Lock"/> held. Never closes a
    /// client's socket (only its own end, after the client has closed).
    /// </summary>
    public sealed class Server
    {
        private sealed class Handler
        {
            public Action<Session, Request> Action;
            public bool NeedsLogin;
        }

        private sealed class ConsoleCommand
        {
            public string Usage;
            public Action<string[]> Action;
        }

        private readonly Dictionary<string, Handler> _handlers = new Dictionary<string, Handler>(StringComparer.Ordinal);
        private readonly Dictionary<string, ConsoleCommand> _consoleCommands = new Dictionary<string, ConsoleCommand>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Session> _sessions = new List<Session>();
        private TcpListener _listener;
        private int _nextSessionId;

        /// <summary>Guards <see cref="Data"/> and the sessions' login state.</summary>
        public readonly object Lock = new object();

        public ServerData Data { get; private set; }

        public Server(ServerData data)
        {
            Data = data;
            OnConsole("help", "help   list the console commands", args => PrintHelp());
            OnConsole("quit", "quit   stop the server", args => Environment.Exit(0));
            foreach (Type type in typeof(Server).Assembly.GetTypes().OrderBy(t => t.FullName, StringComparer.Ordinal))
            {
                if (typeof(IHandlerArea).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                    ((IHandlerArea)Activator.CreateInstance(type)).Register(this);
            }
        }

        /// <summary>
        /// Registers the handler of a client command. It runs with <see cref="Lock"/> held and
        /// answers with <c>session.Send(Message.Reply(request, "..."))</c>. Unless
        /// <paramref name="needsLogin"/> is false, requests on a socket that has not logged in are
        /// logged and dropped.
        /// </summary>
        public void On(string cmdName, Action<Session, Request> handler, bool needsLogin = true)
        {
            if (_handlers.ContainsKey(cmdName))
                throw new InvalidOperationException("two handlers for " + cmdName);
            _handlers.Add(cmdName, new Handler { Action = handler, NeedsLogin = needsLogin });
        }

        /// <summary>
        /// Registers a standard-input command: the line's first word, the rest as arguments. It
        /// runs with <see cref="Lock"/> held; it reports on stdout, errors on stderr.
        /// </summary>
        public void OnConsole(string word, string usage, Action<string[]> action)
        {
            if (_consoleCommands.ContainsKey(word))
                throw new InvalidOperationException("two console commands " + word);
            _consoleCommands.Add(word, new ConsoleCommand { Usage = usage, Action = action });
        }

        /// <summary>The live sessions (call with <see cref="Lock"/> held).</summary>
        public IEnumerable<Session> Sessions
        {
            get { return _sessions.ToArray(); }
        }

        /// <summary>Logged-in command sockets, optionally only those of one user.</summary>
        public IEnumerable<Session> CommandSessions(string userName = null)
        {
            return _sessions.Where(s => s.Kind == ConnectKind.Command && s.LoggedIn
                && (userName == null || string.Equals(s.UserName, userName, StringComparison.Ordinal))).ToArray();
        }

        /// <summary>Sends a push to every logged-in command socket except <paramref name="except"/>.</summary>
        public int PushToAll(Message message, Session except = null)
        {
            int n = 0;
            foreach (Session s in CommandSessions())
            {
                if (s == except)
                    continue;
                s.Send(message);
                n++;
            }
            return n;
        }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Thread accept = new Thread(AcceptLoop) { IsBackground = true, Name = "accept" };
            accept.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = _listener.AcceptSocket();
                }
                catch (Exception ex)
                {
                    Log.Warn("accept failed: " + ex.Message);
                    Thread.Sleep(100);
                    continue;
                }
                socket.NoDelay = true;
                Session session;
                lock (Lock)
                {
                    session = new Session(++_nextSessionId, socket) { Kind = ConnectKind.Unknown };
                    _sessions.Add(session);
                }
                Log.Info(session + " connected from " + session.Remote);
                new Thread(session.WriteLoop) { IsBackground = true, Name = "write " + session.Id }.Start();
                new Thread(() => ReadLoop(session)) { IsBackground = true, Name = "read " + session.Id }.Start();
            }
        }

        private void ReadLoop(Session session)
        {
            Socket socket = session.Socket;
            byte[] header = new byte[4];
            try
            {
                while (ReadExactly(socket, header))
                {
                    int length = Frame.DecodeLength(header);
                    if (length < 1 || length > Frame.MaxLength)
                    {
                        // The stream can't be re-synchronised; the socket stays open, input is ignored.
                        Log.Warn(session + " bad frame length " + length + "; ignoring the rest of its input");
                        byte[] sink = new byte[8192];
                        while (socket.Receive(sink) > 0) { }
                        break;
                    }
                    byte[] body = new byte[length];
                    if (!ReadExactly(socket, body))
                        break;
                    if (body[0] != 0x00)
                    {
                        Log.Warn(session + " frame with config byte " + body[0] + " ignored (only 0 = plain is used)");
                        continue;
                    }
                    string error;
                    Request request = Request.Parse(Frame.DecodeText(body), out error);
                    if (request == null)
                    {
                        Log.Warn(session + " frame ignored: " + error);
                        continue;
                    }
                    Dispatch(session, request);
                }
            }
            catch (Exception ex)
            {
                Log.Info(session + " read ended: " + ex.Message);
            }

            // The client has closed (or the connection broke): forget the session.
            lock (Lock)
            {
                _sessions.Remove(session);
                session.LogOut();
            }
            Log.Info(session + " disconnected");
            session.EndOutgoing();
            try { socket.Close(); } catch { }
        }

        private static bool ReadExactly(Socket socket, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        private void Dispatch(Session session, Request request)
        {
            if (request.CmdName == "HeartBeat")
            {
                // Echo on the same socket; the client matches the exact text <CmdName>HeartBeat</CmdName>.
                Message echo = Message.Reply(request, "HeartBeat");
                foreach (System.Xml.XmlNode node in request.Payload.ChildNodes)
                    echo.AddCopy(node);
                session.Send(echo);
                return;
            }

            Handler handler;
            if (!_handlers.TryGetValue(request.CmdName, out handler))
            {
                Log.Warn(session + " unknown command '" + request.CmdName + "' (no answer)");
                return;
            }
            lock (Lock)
            {
                if (handler.NeedsLogin && !session.LoggedIn)
                {
                    Log.Warn(session + " '" + request.CmdName + "' before login (no answer)");
                    return;
                }
                Log.Info(session + " -> " + request.CmdName);
                try
                {
                    handler.Action(session, request);
                }
                catch (Exception ex)
                {
                    Log.Warn(session + " handler of '" + request.CmdName + "' failed: " + ex);
                }
            }
        }

        /// <summary>Reads console commands until the end of input.</summary>
        public void RunConsole(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                ConsoleCommand command;
                if (!_consoleCommands.TryGetValue(words[0], out command))
                {
                    Console.Error.WriteLine("unknown console command '" + words[0] + "' (try: help)");
                    continue;
                }
                lock (Lock)
                {
                    try
                    {
                        command.Action(words.Skip(1).ToArray());
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(words[0] + " failed: " + ex.Message);
                    }
                }
                Console.Out.Flush();
            }
        }

        private void PrintHelp()
        {
            foreach (ConsoleCommand c in _consoleCommands.Values.OrderBy(c => c.Usage, StringComparer.Ordinal))
                Console.Out.WriteLine(c.Usage);
        }
    }
}

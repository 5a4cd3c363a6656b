// Plain stand-in for the dispatch server (which commands radios and can't be had): entry point.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace DispatchServer
{
    /// <summary>
    /// <c>DispatchServer.exe &lt;port&gt; [dataFile]</c>: listens on 127.0.0.1 only (port 0 picks a
    /// free port), prints <c>listening on 127.0.0.1:N</c>, then reads console commands from
    /// standard input. At the end of standard input it keeps serving until it is stopped.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            int port;
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port > 65535)
            {
                Console.Error.WriteLine("usage: DispatchServer.exe <port> [dataFile]   (port 0 = pick a free port)");
                return 2;
            }
            string dataFile = args.Length > 1
                ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml");

            ServerData data;
            try
            {
                data = ServerData.Load(dataFile);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot load data file " + dataFile + ": " + ex.Message);
                return 1;
            }

            Server server = new Server(data);
            int actualPort;
            try
            {
                actualPort = server.Start(port);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Console.Out.WriteLine("listening on 127.0.0.1:" + actualPort.ToString(CultureInfo.InvariantCulture));
            Console.Out.Flush();

            server.RunConsole(Console.In);

            // Standard input ended (e.g. started with </dev/null): keep serving until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): radio and master status pushes.
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The console command <c>status &lt;radioID&gt; online|offline</c>: a radio (or a master) with
    /// that radio ID came online or went offline. The new state is kept in the data, so later
    /// lists show it, and pushed to every logged-in client: <c>Device Status</c>{MasterGUID,
    /// RadioGUID, RadioID, IsSuccess, Status{Online}} for a radio, <c>Master Radio
    /// Status</c>{MasterGUID, StatusOnline, SN, Firmware} for a master. The change is logged too
    /// (a status event, <see cref="ReportsArea.LogEvent"/>).
    /// </summary>
    public sealed class StatusArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.OnConsole("status", "status <radioID> online|offline   a radio or master comes online or goes offline", Status);
        }

        private void Status(string[] args)
        {
            if (args.Length != 2 || (args[1] != "online" && args[1] != "offline"))
            {
                System.Console.Error.WriteLine("usage: status <radioID> online|offline");
                return;
            }
            string online = args[1] == "online" ? "1" : "0";
            XmlElement device = _server.Data.Find("Devices", "Device", "RadioID", args[0]);
            XmlElement master = _server.Data.Find("Masters", "Master", "RadioID", args[0]);
            Message push;
            XmlElement item;
            if (device != null)
            {
                item = device;
                push = RadioArea.DeviceStatus(device, "Online", online);
            }
            else if (master != null)
            {
                item = master;
                push = Message.Push("Master Radio Status");
                push.Add("MasterGUID", ServerData.Field(master, "MasterGUID"));
                push.Add("StatusOnline", online);
                push.Add("SN", ServerData.Field(master, "SN"));
                push.Add("Firmware", ServerData.Field(master, "Firmware"));
            }
            else
            {
                System.Console.Error.WriteLine("status: no radio or master with radio ID " + args[0]);
                return;
            }
            RadioArea.SetStatus(item, "Online", online);
            int n = _server.PushToAll(push);
            ReportsArea.LogEvent(_server, null, "2", "0", args[0], ServerData.Field(item, "Alias"), "", "", "", online);
            System.Console.Out.WriteLine("status " + args[0] + " " + args[1] + ": sent to " + n + " client(s)");
        }
    }
}

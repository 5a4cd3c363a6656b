// Plain stand-in for the dispatch server (which commands radios and can't be had): login, licence, logout, kick-out.
using System.Linq;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// <c>Login</c> (both sockets; its ConnectType tells which socket this is), the refusing
    /// <c>License Info</c> after each command-socket login, <c>Logout</c>, and the console command
    /// <c>kickout &lt;user&gt; [reason...]</c>. A dispatcher's login and logout on a command socket
    /// (a kick-out too) go to the other logged-in clients as <c>Dispatcher Status</c>.
    /// </summary>
    public sealed class LoginArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Login", Login, needsLogin: false);
            server.On("Logout", Logout);
            server.OnConsole("kickout", "kickout <user> [reason...]   send KickOut to the user's command sockets and log them out", Kickout);
        }

        private void Login(Session session, Request request)
        {
            string connectType = request.Get("ConnectType");
            ConnectKind kind;
            if (connectType == "Command")
                kind = ConnectKind.Command;
            else if (connectType == "Data")
                kind = ConnectKind.Data;
            else
            {
                Log.Warn(session + " Login with ConnectType '" + connectType + "' (no answer)");
                return;
            }
            session.Kind = kind;

            string userName = request.Get("Username");
            XmlElement account = _server.Data.FindAccountByName(userName);
            string status;
            if (account == null)
                status = "01";      // unknown user
            else if (ServerData.Field(account, "Password") != request.Get("Password"))
                status = "02";      // wrong password
            else
                status = "00";

            Message reply = Message.Reply(request, "Login Response");
            reply.Add("Status", status);
            if (status != "00")
            {
                session.LogOut();
                reply.Add("Username", userName);
                reply.Add("DateTime", Message.Now());
                Log.Info(session + " login of '" + userName + "' refused: " + status);
                session.Send(reply);
                return;
            }

            session.AccountGuid = ServerData.Field(account, "AccountGUID");
            session.UserName = userName;
            reply.Add("UserGUID", session.AccountGuid);
            reply.Add("Username", userName);
            reply.Add("Role", ServerData.Field(account, "Role"));
            XmlElement permissions = account["PermissionWords"];
            if (permissions != null)
                reply.AddCopy(permissions);
            else
                reply.AddElement("PermissionWords");
            reply.Add("DisplayName", ServerData.Field(account, "DisplayName"));
            reply.Add("RadioID", ServerData.Field(account, "RadioID"));
            reply.Add("PictureGUID", ServerData.Field(account, "PictureGUID"));
            reply.Add("HeartbeatInterval", _server.Data.HeartbeatInterval.ToString(System.Globalization.CultureInfo.InvariantCulture));
            reply.Add("DateTime", Message.Now());
            session.Send(reply);

            if (kind == ConnectKind.Command)
            {
                session.Send(LicenseInfo());
                DispatcherStatus(_server, session, "1");
                ReportsArea.LogEvent(_server, session, "1", "90", ServerData.Field(account, "RadioID"), userName, "", "", "[{0}] logged in");
            }
        }

        /// <summary>
        /// This stand-in holds no licence: not verified, no expiry date, no modules. It takes no
        /// input on purpose; nothing may make it grant a module.
        /// </summary>
        private static Message LicenseInfo()
        {
            Message info = Message.Push("License Info");
            info.Add("bVeritySuccess", "0");
            info.Add("EnableValidDate", "0");
            info.Add("ValidDate", "");
            info.AddElement("Modules");
            return info;
        }

        private void Logout(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Logout Response");
            reply.Add("Username", session.UserName);
            if (session.Kind == ConnectKind.Command)
                DispatcherStatus(_server, session, "0");
            session.LogOut();
            session.Send(reply);
        }

        private void Kickout(string[] args)
        {
            if (args.Length < 1)
            {
                System.Console.Error.WriteLine("usage: kickout <user> [reason...]");
                return;
            }
            string userName = args[0];
            string reason = args.Length > 1 ? string.Join(" ", args.Skip(1)) : "Kicked out by the server";
            int n = KickOut(_server, userName, reason);
            if (n == 0)
            {
                System.Console.Error.WriteLine("kickout: '" + userName + "' is not logged in on a command socket");
                return;
            }
            System.Console.Out.WriteLine("kickout " + userName + ": sent to " + n + " command socket(s)");
        }

        /// <summary>
        /// Sends KickOut to the user's command sockets and logs the user out (call with
        /// <see cref="Server.Lock"/> held); returns the number of command sockets told.
        /// </summary>
        public static int KickOut(Server server, string userName, string reason)
        {
            Session[] targets = server.CommandSessions(userName).ToArray();
            if (targets.Length == 0)
                return 0;
            foreach (Session s in targets)
            {
                Message kick = Message.Push("KickOut");
                kick.Add("ClientGUID", s.AccountGuid);
                kick.Add("Reason", reason);
                s.Send(kick);
            }
            DispatcherStatus(server, targets[0], "0");
            // The user's sockets stay open but are no longer logged in (and leave the online list).
            foreach (Session s in server.Sessions.Where(x => x.UserName == userName))
                s.LogOut();
            return targets.Length;
        }

        /// <summary>
        /// The logged-in dispatcher of the session came online ("1") or left ("0"): Dispatcher
        /// Status{DispatcherGUID, UserName, DisplayName, PictureGUID, StatusOnline} to every other
        /// logged-in client, the fields of the Online Dispatcher List.
        /// </summary>
        private static void DispatcherStatus(Server server, Session session, string online)
        {
            XmlElement account = server.Data.FindAccountByGuid(session.AccountGuid);
            Message status = Message.Push("Dispatcher Status");
            status.Add("DispatcherGUID", session.AccountGuid);
            status.Add("UserName", session.UserName);
            status.Add("DisplayName", account == null ? session.UserName : ServerData.Field(account, "DisplayName"));
            status.Add("PictureGUID", account == null ? "" : ServerData.Field(account, "PictureGUID"));
            status.Add("StatusOnline", online);
            server.PushToAll(status, session);
        }
    }
}

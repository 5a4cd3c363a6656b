// Plain stand-in for the dispatch server (which commands radios and can't be had): the login data lists.
using System.Collections.Generic;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The lists the client loads after login, each in one piece (PackageInfo LastPiece=1) with
    /// its wrapper element once, as the client's DataCenter parser reads them.
    /// </summary>
    public sealed class ListsArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Master Radio List Request", (s, r) => SendSection(s, r, "Master Radio List", "Masters"));
            server.On("Group List Request", (s, r) => SendSection(s, r, "Group List", "Groups"));
            server.On("MuteGroup List Request", (s, r) => SendSection(s, r, "MuteGroup List", "MuteGroups"));
            server.On("Device List Request", (s, r) => SendSection(s, r, "Device List", "Devices"));
            server.On("Online Dispatcher Request", OnlineDispatchers);
            server.On("Account List Request", Accounts);
        }

        /// <summary>Replies with a stored section of the data file as a one-piece list.</summary>
        private void SendSection(Session session, Request request, string replyName, string wrapperName)
        {
            session.Send(Message.Reply(request, replyName).AddSinglePiece().AddCopy(_server.Data.Section(wrapperName)));
        }

        /// <summary>Dispatchers logged in on a command socket now, each account once.</summary>
        private void OnlineDispatchers(Session session, Request request)
        {
            Message reply = Message.Reply(request, "Online Dispatcher List").AddSinglePiece();
            XmlElement list = reply.AddElement("Dispatchers");
            HashSet<string> seen = new HashSet<string>();
            foreach (Session s in _server.CommandSessions())
            {
                if (!seen.Add(s.AccountGuid))
                    continue;
                XmlElement account = _server.Data.FindAccountByGuid(s.AccountGuid);
                XmlElement d = Message.AddElement(list, "Dispatcher");
                Message.AddLeaf(d, "DispatcherGUID", s.AccountGuid);
                Message.AddLeaf(d, "UserName", s.UserName);
                Message.AddLeaf(d, "DisplayName", account == null ? s.UserName : ServerData.Field(account, "DisplayName"));
                Message.AddLeaf(d, "PictureGUID", account == null ? "" : ServerData.Field(account, "PictureGUID"));
            }
            session.Send(reply);
        }

        /// <summary>All accounts for an administrator (role 0); only their own for anyone else.</summary>
        private void Accounts(Session session, Request request)
        {
            XmlElement own = _server.Data.FindAccountByGuid(session.AccountGuid);
            Message reply = Message.Reply(request, "Account List").AddSinglePiece();
            if (own != null && ServerData.Field(own, "Role") == "0")
            {
                reply.AddCopy(_server.Data.Section("Accounts"));
            }
            else
            {
                XmlElement list = reply.AddElement("Accounts");
                if (own != null)
                    reply.AddCopy(list, own);
            }
            session.Send(reply);
        }
    }
}

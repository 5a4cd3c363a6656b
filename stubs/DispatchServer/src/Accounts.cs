// Plain stand-in for the dispatch server (which commands radios and can't be had): account edits.
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// Account edits, each answered with <c>Account Edit Acknowledge</c> {AccountGUID, UserName,
    /// Result} on the request's CmdGUID (Result "00" done, "01" no such account, "07" the ID is used
    /// by a radio or another account). <c>Update Account Password</c> {AccountGUID, Password}, which
    /// the password form sends; the password stays encoded as the client sends it, which is what
    /// its next Login carries. <c>Update Account CallID</c> {AccountGUID, RadioID}, which the call ID
    /// form sends; the account, changed, is passed on to every logged-in client as an
    /// <c>Update Account</c>.
    /// </summary>
    public sealed class AccountsArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Update Account Password", UpdatePassword);
            server.On("Update Account CallID", UpdateCallId);
        }

        private void UpdatePassword(Session session, Request request)
        {
            XmlElement account = _server.Data.FindAccountByGuid(request.Get("AccountGUID"));
            if (account != null)
                SetField(account, "Password", request.Get("Password"));
            Acknowledge(session, request, account);
        }

        private void UpdateCallId(Session session, Request request)
        {
            XmlElement account = _server.Data.FindAccountByGuid(request.Get("AccountGUID"));
            string radioId = request.Get("RadioID");
            XmlElement owner = _server.Data.Find("Accounts", "Account", "RadioID", radioId);
            bool used = _server.Data.Find("Devices", "Device", "RadioID", radioId) != null || (owner != null && owner != account);
            if (account != null && !used)
            {
                SetField(account, "RadioID", radioId);
                _server.PushToAll(Message.Push("Update Account").AddCopy(account));
            }
            Acknowledge(session, request, account, used ? "07" : null);
        }

        private static void SetField(XmlElement item, string name, string value)
        {
            XmlElement e = item[name];
            if (e == null)
                Message.AddLeaf(item, name, value);
            else
                e.InnerText = value;
        }

        /// <summary>
        /// Answers an edit of <paramref name="account"/> (null: there is no such account) with
        /// <paramref name="result"/> where given.
        /// </summary>
        private static void Acknowledge(Session session, Request request, XmlElement account, string result = null)
        {
            Message reply = Message.Reply(request, "Account Edit Acknowledge");
            reply.Add("AccountGUID", request.Get("AccountGUID"));
            reply.Add("UserName", account == null ? "" : ServerData.Field(account, "UserName"));
            reply.Add("Result", result ?? (account == null ? "01" : "00"));
            session.Send(reply);
        }
    }
}

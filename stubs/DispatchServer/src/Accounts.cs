// Plain stand-in for the dispatch server (which commands radios and can't be had): account edits.
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// Account edits, each answered with <c>Account Edit Acknowledge</c> {AccountGUID, UserName,
    /// Result} on the request's CmdGUID (Result "00" done, "01" no such account). For now
    /// <c>Update Account Password</c> {AccountGUID, Password}, which the password form sends; the
    /// password stays encoded as the client sends it, which is what its next Login carries.
    /// </summary>
    public sealed class AccountsArea : IHandlerArea
    {
        private Server _server;

        public void Register(Server server)
        {
            _server = server;
            server.On("Update Account Password", UpdatePassword);
        }

        private void UpdatePassword(Session session, Request request)
        {
            XmlElement account = _server.Data.FindAccountByGuid(request.Get("AccountGUID"));
            if (account != null)
                SetField(account, "Password", request.Get("Password"));
            Acknowledge(session, request, account);
        }

        private static void SetField(XmlElement item, string name, string value)
        {
            XmlElement e = item[name];
            if (e == null)
                Message.AddLeaf(item, name, value);
            else
                e.InnerText = value;
        }

        /// <summary>Answers an edit of <paramref name="account"/> (null: there is no such account).</summary>
        private static void Acknowledge(Session session, Request request, XmlElement account)
        {
            Message reply = Message.Reply(request, "Account Edit Acknowledge");
            reply.Add("AccountGUID", request.Get("AccountGUID"));
            reply.Add("UserName", account == null ? "" : ServerData.Field(account, "UserName"));
            reply.Add("Result", account == null ? "01" : "00");
            session.Send(reply);
        }
    }
}

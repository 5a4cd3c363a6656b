namespace MessagePlugin
{
    /// <summary>
    /// What the message view asks of the plug-in's business: sending a text, and the sink that is
    /// told of replies, reports and the screen's local events.
    /// </summary>
    public interface IMessagePluginBusiness
    {
        void CTMSendMessage(string guid, string masterGUID, uint msgType, uint targetID, string msgText, int iIsOnlineMsg = 0);

        void SetITestPluginBusinessSink(IMessagePluginBusinessSink pSink);
    }
}

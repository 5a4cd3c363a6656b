namespace MessagePlugin
{
    /// <summary>
    /// What MessagePluginBusiness hands on to the screen, one member per command it handles.
    /// </summary>
    public interface IMessagePluginBusinessSink
    {
        void SendMessageResponse(string guid, string result);

        void OnCTMMessageReport(string text, uint senderID, uint msgType);

        void TextMessage(int equipmentType, string equipmentGUID);

        void SendTMModelSaveSatusEvent(string content);

        void SetTxtContent(string content);

        void CloseTMSendControlEvents(string controlName, string targetName);

        void BingDoubleClickMessage(bool isSending);

        void NoiceMsgModelEnable(bool isEnable);

        void OnLanguageChange();

        void ShowTipsForm(string content);

        bool IsOpen { set; }
    }
}

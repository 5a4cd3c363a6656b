/*
 * Two business data records with no behaviour of their own: one carries a mute flag, and the other
 * has only the base command fields.
 */
namespace BusinessCenter
{
    /// <summary>
    /// 用于服务端将群呼发生的动作通知客户端
    /// </summary>
    public class MainMuteCallPanelBusiness : BusinessData
    {
        public bool IsMute { get; set; }

        public MainMuteCallPanelBusiness() { }
    }
    /// <summary>
    ///通知语言改变
    /// </summary>
    public class LanguageChange : BusinessData
    {
        public LanguageChange() { }
    }
}

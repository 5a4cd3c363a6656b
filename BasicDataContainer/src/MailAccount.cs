namespace BasicDataContainer
{
    /// <summary>
    /// 邮箱账号信息类
    /// </summary>
    public class MailAccount : IMailAccount
    {
        /// <summary>
        /// 发件箱
        /// </summary>
        public string Sender { get; set; }


        /// <summary>
        /// 收件箱
        /// </summary>
        public string Receiver { get; set; }
    }
}

using System.Collections.Generic;

namespace BasicDataContainer
{
    /// <summary>
    /// 邮件服务器业务数据类
    /// </summary>
    public class MailServer
    {
        /// <summary>
        /// Accounts are only added, never removed or replaced, so appending the same account twice
        /// leaves two entries.
        /// </summary>
        private List<IMailAccount> _mailAccounts = new List<IMailAccount>();
        private object _lock = new object();

        #region
        public MailServer()
        {
            
        }

        /// <summary>
        /// Null is not rejected here, so callers reading the list should expect a null entry if one
        /// was appended.
        /// </summary>
        public void AppenMailAccount(IMailAccount mailAccount)
        {
            lock (_lock)
            {
                _mailAccounts.Add(mailAccount);
            }
        }

        #endregion

        /// <summary>
        /// 发送邮箱账户列表
        /// </summary>
        public List<IMailAccount> GetMailAccountList()
        {
            // The lock only covers handing out the reference; the caller gets the live list, and
            // enumerating it while another thread appends can still throw.
            lock (_lock)
            {
                return _mailAccounts;
            }
        }
        /// <summary>
        /// 邮件服务GUID
        /// </summary>
        public string MailGUID { get; set; }

        /// <summary>
        /// 从哪个邮箱账户发送报警邮件
        /// </summary>
        public string SendAlarmMessage { get; set; }

        /// <summary>
        /// 从哪个邮箱账户发送输入邮件
        /// </summary>
        public string SendInputMessage { get; set; }

        /// <summary>
        /// 从哪个邮箱账户发送输出邮件
        /// </summary>
        public string SendOutputMessage { get; set; }

        /// <summary>
        /// SMTP服务器IP或域名
        /// </summary>
        public string SMTPServerIP { get; set; }

        /// <summary>
        /// 是否使用SMTPS
        /// </summary>
        public string RequireSSL { get; set; }

        /// <summary>
        /// SMTP服务器端口
        /// </summary>
        public string SMTPServerPort { get; set; }

        /// <summary>
        /// SMTP认证方式
        /// </summary>
        public string SMTPLoginType { get; set; }

        /// <summary>
        /// SMTP认证用户名
        /// </summary>
        public string SMTUserName { get; set; }

        /// <summary>
        /// SMTP认证密码
        /// </summary>
        public string SMTPassword { get; set; }

        /// <summary>
        /// 转发邮件到电台
        /// </summary>
        public string ForwardEmailToRadio { get; set; }

        /// <summary>
        /// POP3服务器IP或域名
        /// </summary>
        public string POP3ServerIP { get; set; }

        /// <summary>
        /// POP3是否使用SSL
        /// </summary>
        public string POP3RequireSSL { get; set; }

        /// <summary>
        /// POP3服务器端口
        /// </summary>
        public string POP3ServerPort { get; set; }

        /// <summary>
        /// 检查新邮件的时间间隔（分钟）
        /// </summary>
        public string TimeIntervalForCheckNewMessage { get; set; }

        /// <summary>
        /// POP3认证方式
        /// </summary>
        public string POP3LoginType { get; set; }

        /// <summary>
        /// POP3认证用户名
        /// </summary>
        public string POP3UserName { get; set; }

        /// <summary>
        /// POP3认证密码
        /// </summary>
        public string POP3Password { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// 响应的命令
        /// </summary>
        public string ResponseCommand { get; set; }
    }
}

/*
 * Holds the same command name, command GUID and socket type as the plain request, plus
 * UserCommandName. UserCommandName is a second command name, kept apart from the one that
 * GetCommandName returns.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    public class WaitingRequestData : IBusinessData
    {
        // 保存用户请求的命令名称
        public string UserCommandName { get; set; }

        //保存命令名称
        private string _commandName = string.Empty;

        /// <summary>
        /// 命令GUID
        /// </summary>
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// Get的socketType
        /// 0表示无任何注册 1表示TcpMaster 2表示TcpPublic
        /// </summary>
        public int SocketType
        {
            get;
            set;
        }

        /// <summary>
        /// UserCommandName starts as null, while the command name and GUID start as empty strings.
        /// </summary>
        public WaitingRequestData()
        {
        }

        //获取命令请求名称
        public string GetCommandName()
        {
            return _commandName;
        }

        //设置命令请求名称
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;

        }

        //获取命令GUID
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        //设置命令GUID
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

    }
}

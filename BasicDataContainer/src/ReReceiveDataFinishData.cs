/*
 * Marks that playback data has finished arriving. It carries only a command name, a command GUID
 * and a socket type, with no payload and no piece fields.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 回听数据接收完成标志
    /// </summary>
    public class ReReceiveDataFinishData : IBusinessData
    {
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
        public int SocketType { get; set; }

        /// <summary>
        /// Both strings start empty and SocketType starts at 0, which the property comment gives as
        /// no registration.
        /// </summary>
        public ReReceiveDataFinishData()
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

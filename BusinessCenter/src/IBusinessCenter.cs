namespace BusinessCenter
{
    /// <summary>
    /// Central hub through which plugins exchange business data and log messages.
    /// </summary>
    public interface IBusinessCenter
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="pluginName"></param>
        /// <param name="logLevel"></param>
        /// <param name="content"></param>
        void GetWriteLogFileContent(string pluginName, int logLevel, string content);

        /// <summary>
        /// 处理SOCKET链接方式
        /// </summary>
        /// <param name="pData"></param>
        void ProcessBusinessData(IBusinessData pData);

        /// <summary>
        /// 向插件发送数据
        /// </summary>
        /// <param name="pObj"></param>
        /// <param name="SocketType"></param>
        /// <returns></returns>
        int SendBusinessData(IBusinessData pObj, int SocketType = 0);

        //注册业务处理器
        void RegisterProcessor(IBusinessProcessor pProcessor);

        //注销业务处理器
        void UnRegisterProcessor(IBusinessProcessor pProcessor);

        //注册具体的协议栈
        void RegisterProtocalStack(IProtocalStack pProtocal);

        //注销具体协议栈
        void UnRegisterProtocalStack(IProtocalStack pProtocal);
    }
}

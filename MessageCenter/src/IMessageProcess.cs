namespace MessageCenter
{
    /// <summary>
    /// 消息订阅服务接口
    /// 功能：需要订阅5区域消息或者消息总线消息需继承此接口，
    /// 并通过OnMessageProcess接受放布消息
    /// </summary>
    public interface IMessageProcess
    {
        /// <summary>
        /// 进行消息处理函数
        /// </summary>
        /// <param name="message"></param>
        void OnMessageProcess(SegMessage message);
    }
}

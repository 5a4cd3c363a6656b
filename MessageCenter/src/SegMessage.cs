namespace MessageCenter
{
    /// <summary>
    /// 段的内部消息，以线程为基本分发单位
    /// </summary>
    public class SegMessage
    {
        /// <summary>
        /// 内部消息（消息体）
        /// </summary>
        private object _message;
        /// <summary>
        /// 命令名称（内部消息）
        /// </summary>
        private string _commandName;

        /// <summary>
        /// 段的内部消息构造函数
        /// </summary>
        /// <param name="commandName">消息的命令名</param>
        /// <param name="message">消息内容</param>
        public SegMessage(string commandName, object message)
        {
            // Command name and payload are fixed at construction; only ModelCode can change
            // afterwards.
            _commandName = commandName;
            // The payload is held by reference, so changes made by a subscriber are visible to
            // every holder of this message.
            _message = message;
        }

        /// <summary>
        /// 消息体
        /// </summary>
        public object Message
        {
            get { return _message; }
        }

        /// <summary>
        /// 消息的命令名
        /// </summary>
        public string CommandName
        {
            get { return _commandName; }
        }

        /// <summary>
        /// 消息的发布模型的Code
        /// </summary>
        public int ModelCode { get; set; }
    }
}

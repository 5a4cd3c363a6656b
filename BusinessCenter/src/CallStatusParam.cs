namespace BusinessCenter
{
    /// <summary>
    /// 通话参数
    /// </summary>
    public class CallStatusParam : ICallStatusParam
    {
        /** 是否为监听通话 */
        private bool _isCallMonitor;

        /// <summary>
        /// 命令GUID
        /// </summary>
        public string cmdGUID { get; set; }

        /// <summary>
        /// 呼叫ID
        /// </summary>
        public uint SessionID { get; set; }

        /// <summary>
        /// 呼叫种类
        /// </summary>
        public CallKind CallKind { get; set; }

        /// <summary>
        /// 呼叫类型
        /// </summary>
        public CallType CallType { get; set; }

        /// <summary>
        /// 呼叫状态
        /// </summary>
        public int CallStatus { get; set; }

        /// <summary>
        /// A flag carried with the call state and copied as-is; nothing in this type reads it.
        /// </summary>
        public bool AutolinkFlag { get; set; }

        /// <summary>
        /// 服务器GUID
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 发送源ID
        /// </summary>
        public string SendID { get; set; }

        /// <summary>
        /// 发送源别名
        /// </summary>
        public string SendAlias { get; set; }

        /// <summary>
        /// 接收方ID
        /// </summary>
        public string ReceiverID { get; set; }

        /// <summary>
        /// 接收方别名
        /// </summary>
        public string ReceiverAlias { get; set; }

        /// <summary>
        /// 录音文件名
        /// </summary>
        public string RecordFileName { get; set; }

        /// <summary>
        /// Kept as a string, not a bool.
        /// </summary>
        public string HangTimeFlag { get; set; }

        /// <summary>
        /// 源RTP端口
        /// </summary>
        public ushort SrcRTPPort { get; set; }

        /// <summary>
        /// 源IP地址
        /// </summary>
        public uint SrcIpAddress { get; set; }

        public bool IsCallMonitor
        {
            get { return _isCallMonitor; }
            set { _isCallMonitor = value; }
        }

        /// <summary>
        /// These phone flags are independent booleans; nothing here keeps them mutually consistent.
        /// </summary>
        public bool IsPhoneIngor { get; set; }

        public bool IsPhoneTransfer { get; set; }

        public bool isPhoneConnected { get; set; }

        public bool IsTransferSuccess { get; set; }

        public bool IsPhoneCallIn { get; set; }

        /// <summary>
        /// 语音类型
        /// </summary>
        public int CodecType { get; set; }

        /// <summary>
        /// 加密类型
        /// </summary>
        public int EncryptType { get; set; }

        /// <summary>
        /// Used alongside EncryptType; this type places no range on either value.
        /// </summary>
        public int EncryptKeyID { get; set; }
    }
}

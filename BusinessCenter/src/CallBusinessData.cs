namespace BusinessCenter
{
    /// <summary>
    /// 发送呼叫响应
    /// </summary>
    public class SendCallResponseBusinessData : BusinessData
    {
        /// <summary>
        /// 响应结果 0－－发起呼叫成功，可以开始声音传输 1－－发起失败，对端无对讲机 2－－发起失败，无RTP资源，返回错误提示信息 3－－通话中，发起失败
        /// </summary>
        public int Result { get; set; }
        /// <summary>
        ///呼叫ID
        /// </summary>
        public uint SessionID { get; set; }
        /// <summary>
        /// Master支持回传语音，Android客户端RTP发送端口
        /// </summary>
        public int RTPSendPort { get; set; }
        /// <summary>
        /// Master支持回传语音，Android客户端IP地址
        /// </summary>
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// Result is kept as a string here, unlike the int Result in SendCallResponseBusinessData.
    /// </summary>
    public class CancelCallResponseBusinessData : BusinessData
    {
        /// <summary>
        /// 调度台操作返回的结果
        /// </summary>
        public string Result { get; set; }
    }
    
    /// <summary>
    /// 发送呼叫请求
    /// </summary>
    public class SendCallRequestBusinessData : BusinessData
    {
        /// <summary>
        /// Sending a call request carries the full call state object rather than separate fields.
        /// </summary>
        private ICallStatusParam _callStatusParam;
        public ICallStatusParam CallStatusParam
        {
            get { return _callStatusParam; }
            set { _callStatusParam = value; }
        }
    }

    /// <summary>
    /// 通话状态上报消息体
    /// </summary>
    public class CallStatusReportBusinessData : BusinessData
    {
        private ICallStatusParam _callStatusParam;
        public ICallStatusParam CallStatusParam
        {
            get { return _callStatusParam; }
            set { _callStatusParam = value; }
        }
    }

    /// <summary>
    /// A plain data holder, not a business item; it travels inside CallInfoUpdateBusinessData.
    /// </summary>
    public class CallInfo
    {
        /// <summary>
        /// 呼叫类型
        /// </summary>
        public CallType CallType { get; set; }

        /// <summary>
        /// 呼叫状态，参照CallSatus
        /// </summary>
        public int CallStatus { get; set; }

        /// <summary>
        /// 服务器GUID
        /// </summary>
        public string MasterGUID { get; set; }

        /// <summary>
        /// 命令GUID
        /// </summary>
        public string CommandGUID { get; set; }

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
    }

    /// <summary>
    /// CallInfo is null until assigned; processors should check it before use.
    /// </summary>
    public class CallInfoUpdateBusinessData : BusinessData
    {
        private CallInfo _callInfo;
        public CallInfo CallInfo
        {
            get { return _callInfo; }
            set { _callInfo = value; }
        }
    }

    /// <summary>
    /// 用户监听通话状态
    /// </summary>
    public class CallStatusMonitorBusinessData : BusinessData
    {
        private ICallStatusParam _callStatusParam;
        public CallStatusMonitorBusinessData()
        {
            
        }
        public ICallStatusParam CallStatusParam
        {
            get { return _callStatusParam; }
            set { _callStatusParam = value; }
        }
    }

    /// <summary>
    /// 取消单呼请求
    /// </summary>
    public class CancelCallRequestBusinessData : BusinessData
    {
        /// <summary>
        /// Master端的GUID
        /// </summary>
        public string masterGUID { get; set; }
        /// <summary>
        /// 呼叫ID
        /// </summary>
        public uint SessionID { get; set; }
        /// <summary>
        /// 结束原因，Client：客户端重新呼叫，ClientEnd：客户端正常结束通话（发送端），ConnectTimeout：客户端连接超时，ReceiveTimeout：客户端未进先行语音包，StartError：客户端开始语音发送、接受数据包失败
        /// </summary>
        public string Case { get; set; }
        /// <summary>
        ///Master支持回传语音，Android客户端RTP发送端口
        /// </summary>
        public ushort RTPSendPort { get; set; }
        /// <summary>
        ///Master支持回传语音，Android客户端IP地址
        /// </summary>
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// 通知业务中心取消通话的命令，该命令不需要发送给Master
    /// </summary>
    public class CancelCommand : BusinessData
    {

        /// <summary>
        /// Identifies the pending command to cancel. It is separate from the GUID held by the base
        /// class.
        /// </summary>
        public string CommandGUID { get; set; }
    }

    /// <summary>
    /// 通知Master取消跟踪
    /// </summary>
    public class CancelGPSTrackCommand : BusinessData
    {

        /// <summary>
        /// RadioID and TrackingStatus are strings here, unlike the int RadioID in the GPS tracking
        /// requests.
        /// </summary>
        public string CommandGUID { get; set; }
        public string RadioID { get; set; }
        public string TrackingStatus { get; set; }
    }

    /// <summary>
    /// 关闭通话面板的数据实体
    /// </summary>
    public class CloseCallPanelData : BusinessData
    {
        /// <summary>
        /// MasterGUID
        /// </summary>
        public string masterGuid { get; set; }

        /// <summary>
        /// 通话面板信息
        /// </summary>
        public ICallStatusParam CallStatusParam { get; set; }

        /// <summary>
        /// Panel类型
        /// </summary>
        public CallPanelType PanelType { get; set; }

        /// <summary>
        /// 用来关闭通话控件的会话
        /// </summary>
        public object callSession { get; set; }
    }
}

/*
 * Describes the state of one call as read-write properties an implementation must expose:
 * identifiers of the command, session and both parties, the call's kind and type as enums but its
 * status as a raw int, the RTP source endpoint as plain numbers, a group of boolean phone and
 * monitoring flags, codec and encryption settings as ints, and a hang-up flag kept as a string.
 */
namespace BusinessCenter
{
    /// <summary>
    /// CallKind and CallType both give several names to one value, so a property holds only the
    /// number, and ToString on it may print a different alias than the one assigned.
    /// </summary>
    public interface ICallStatusParam
    {
        //命令Guid，用于生成的回复命令携带本GUID，RDS可根据本GUID来区分不同的命令发送对象
        string cmdGUID { get; set; }

        //通话会话ID
        uint SessionID { get; set; }

        //通话类型，详情查看enum定义
        CallKind CallKind { get; set; }

        //通话种类：0－PrivateCall 1－GroupCall 2－AllCall 6-UnKnow
        CallType CallType { get; set; }

        //通话状态，详情查看enum定义
        int CallStatus { get; set; }

        //是否是自动连接
        bool AutolinkFlag { get; set; }

        //所属主机的GUID
        string MasterGUID { get; set; }

        //发起方
        string SendID { get; set; }

        //发起方别名
        string SendAlias { get; set; }

        //接收方ID
        string ReceiverID { get; set; }

        //接收方别名
        string ReceiverAlias { get; set; }

        //录音文件名
        string RecordFileName { get; set; }

        //rtp目标端口
        ushort SrcRTPPort { get; set; }

        //rtp目标IP地址
        uint SrcIpAddress { get; set; }

        //是否是监听
        bool IsCallMonitor { get; set; }

        //是否是电话通话忽略
        bool IsPhoneIngor { get; set; }

        //是否是电话呼叫转移
        bool IsPhoneTransfer { get; set; }

        //电话是否进入会话
        bool isPhoneConnected { get; set; }

        //是否是呼叫电话有应答
        bool IsTransferSuccess { get; set; }

        //是否是电话呼叫进来
        bool IsPhoneCallIn { get; set; }

        //语音编码方式
        int CodecType { get; set; }

        //语音加密方式
        int EncryptType { get; set; }

        //语音加密KeyID
        int EncryptKeyID { get; set; }

        //是否呼叫挂机:YES挂机命令由后台发起;NO为非挂机命令（是手咪按下挂机,半双工通话点挂机按钮）
        string HangTimeFlag { get; set; }
    }
}

namespace BusinessCenter
{
    /// <summary>
    /// 申请RTP端口请求
    /// </summary>
    public class RTPPortRequestBusinessData : BusinessData
    {
        /// <summary>
        /// 本机的RTP端口
        /// </summary>
        public int LocalRTPPort { get; set; }
    }


    /// <summary>
    /// The server RTP address is a packed uint, and the codec type is a string here but an int in
    /// CallStatusParam.
    /// </summary>
    public class RTPPortResponseBusinessData : BusinessData
    {
        /// <summary>
        /// 服务器的RTPIP
        /// </summary>
        public uint ServerRTPIP { get; set; }
        /// <summary>
        /// 语音类型
        /// </summary>
        public string CodecType { get; set; }

        /// <summary>
        /// 服务器的RTPport
        /// </summary>
        public ushort ServerRTPPort { get; set; }
        /// <summary>
        ///登录账户的GUID
        /// </summary>
        public string ClientGUID { get; set; }
        /// <summary>
        /// 登录类型，dispatch/SIP
        /// </summary>
        public string LoginType { get; set; }

       
    }
}

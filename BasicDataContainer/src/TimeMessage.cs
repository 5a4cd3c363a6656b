/*
 * Carries one scheduled message: its command and message GUIDs, content, send mode, send time and
 * time format, a recipient GUID list held as one string, and a result. Every field starts as an
 * empty string except the send mode, which starts as "0". The full constructor fills every field
 * except the result.
 */
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 定时消息对象
    /// </summary>
    public class TimeMessage : ITimeMessage
    {
        private string _timeMessageGuid = string.Empty;
        private string _sendTimeFormat = string.Empty;
        /// <summary>
        /// Only the parameterless constructor keeps this default. The full constructor overwrites
        /// it with its sendMode argument, which may be null.
        /// </summary>
        private string _sendByTime = "0";       //默认值：平台对象收到，并存储到数据库
        private string _messageContent = string.Empty;
        private string _sendTime = string.Empty;
        /// <summary>
        /// Stored as one string, and nothing here splits or checks it.
        /// </summary>
        private string _radioGuidList = string.Empty;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Neither constructor sets this, so it reads empty until assigned.
        /// </summary>
        private string _result = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TimeMessage()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cmdGuid">命令ID</param>
        /// <param name="timeMsgGuid">定时消息ID</param>
        /// <param name="sendMode">发送方式</param>
        /// <param name="sendTimeFormat">发送时间格式</param>
        /// <param name="sendTime">发送时间</param>
        /// <param name="msgContent">消息内容</param>
        /// <param name="radioGuidList">用户ID列表</param>
        public TimeMessage(string cmdGuid, string timeMsgGuid, string sendMode, string sendTimeFormat, string sendTime, string msgContent, string radioGuidList)
        {
            // The parameters arrive in the order cmdGuid, timeMsgGuid, sendMode, sendTimeFormat,
            // sendTime, msgContent, radioGuidList. All are strings, so swapping two at a call site
            // still compiles and stores them in the wrong fields.
            _cmdGuid = cmdGuid;
            _timeMessageGuid = timeMsgGuid;
            _sendByTime = sendMode;
            _messageContent = msgContent;
            _sendTime = sendTime;
            _radioGuidList = radioGuidList;
            _sendTimeFormat = sendTimeFormat;
        }

        /// <summary>
        /// 获取命令ID
        /// </summary>
        public string CommandGuid
        {
            get { return _cmdGuid; }
            set { _cmdGuid = value; }
        }

        /// <summary>
        /// 获取定时消息ID
        /// </summary>
        public string TimeMessageGuid
        {
            get { return _timeMessageGuid; }
            set { _timeMessageGuid = value; }
        }

        /// <summary>
        /// 获取消息内容
        /// </summary>
        public string MessageContent
        {
            get { return _messageContent; }
            set { _messageContent = value; }
        }

        /// <summary>
        /// 获取发送时间格式
        /// </summary>
        public string SendTimeFormat
        {
            get { return _sendTimeFormat; }
            set { _sendTimeFormat = value; }
        }

        /// <summary>
        /// 获取发送方式
        /// </summary>
        public string SendMode
        {
            // SendMode reads and writes the field that holds the default of "0".
            get { return _sendByTime; }
            set { _sendByTime = value; }
        }

        /// <summary>
        /// 获取发送时间
        /// </summary>
        public string SendTime
        {
            get { return _sendTime; }
            set { _sendTime = value; }
        }

        /// <summary>
        /// 获取用户ID列表
        /// </summary>
        public string RadioGuidList
        {
            get { return _radioGuidList; }
            set { _radioGuidList = value; }
        }

        /// <summary>
        /// 获取操作结果
        /// </summary>
        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}

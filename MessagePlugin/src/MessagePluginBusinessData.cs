/*
 * Holds the fields of one text message and of the commands that carry it. Each value sits in a
 * private field behind a getter and setter. Defaults are message type 1, empty strings, IDs 0,
 * piece 0, and last piece true, so an object that is never split counts as a single final piece.
 * MessagePluginBusiness fills it for sending, and the protocol stack's Parser fills it from
 * received parameters.
 */
using BusinessCenter;
using BasicDataContainer;

namespace MessagePlugin
{
    public class MessagePluginBusinessData : IBasicBusinessData, IBusinessData
    {
        // 消息接收者
        private uint _targetID = 0;
        // 消息发送者
        private uint _senderID = 0;
        // 当前的分片，唯一的标识一个分片
        private int _nCurPiece = 0;

        // 文本消息
        private string _msgText = string.Empty;
        // 组群编号
        private string _masterGUID = string.Empty;

        // 消息类型；
        private uint _msgType = 1;

        // 命令名称
        private string _commandName = string.Empty;
        // 命令结果
        private string _result = string.Empty;
        // 命令GUID
        private string _cmdGuid = string.Empty;

        // 是否是最后一个分片
        private bool _bLastPiece = true;

        public MessagePluginBusinessData()
        {
        }

        #region IBasicBusinessData 成员
        /// <summary>
        /// Piece numbering is only stored here; nothing in these files sets it, so it stays 0.
        /// </summary>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece; 
        }

        /// <summary>
        /// 获取是否是最后一个分片
        /// </summary>
        public bool GetIsLastPiece()
        {
            // Defaults to true, so unsplit data reads as complete.
            return _bLastPiece;
        }

        /// <summary>
        /// 设置是否是最后一个分片
        /// </summary>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }
        #endregion
        #region IBusinessData成员;包括设置和获取命令GUID;获取命令名称；获取命令结果

        /// <summary>
        /// 获取命令GUID
        /// </summary>
        /// <returns>命令GUID</returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        /// <returns>命令GUID</returns>
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// 获取命令名称；
        /// </summary>
        /// <returns>命令名称</returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        /// <summary>
        /// 设置命令返回结果；
        /// </summary>
        /// <returns>命令返回结果</returns>
        public string GetResult()
        {
            return _result;
        }

        /// <summary>
        /// 设置命令返回结果；
        /// </summary>
        /// <returns>无</returns>
        public void SetResult(string result)
        {
            _result = result;
        }

        /// <summary>
        /// This is separate from the socket type argument given to SendData; CTMSendMessage leaves
        /// it at 0.
        /// </summary>
        public int SocketType { get; set ; }

        #endregion

        #region 消息数据成员
        public string GetMasterGUID()
        {
            return _masterGUID;
        }

        /// <summary>
        /// No validation is done, so an empty or null value is stored as given; CTMSendMessage
        /// stores an empty string for type 1.
        /// </summary>
        public void SetMasterGUID(string strTemp)
        {
            _masterGUID = strTemp;
        }

        /// <summary>
        /// Defaults to 1 until set, which is the type whose group GUID CTMSendMessage clears.
        /// </summary>
        public uint GetMsgType() { return _msgType; }
        public void SetMsgType(uint msgType)
        {
            _msgType = msgType;
        }

        // 消息接收者
        public uint GetTargetID()
        {
            return _targetID;
        }
        /// <summary>
        /// Target and sender are unsigned, so negative values cannot be stored; Parser rejects them
        /// when parsing.
        /// </summary>
        public void SetTargetID(uint targetID)
        {
            _targetID = targetID;
        }

        // 消息正文
        public string GetMsgText()
        {
            return _msgText;
        }
        /// <summary>
        /// A null text is stored as is; GetNetBuffer then fails on it and returns null.
        /// </summary>
        public void SetMsgText(string msgText)
        {
            _msgText = msgText;
        }

        // 消息发送者
        public uint GetSenderID()
        {
            return _senderID;
        }

        /// <summary>
        /// Only Parser sets the sender, from the "SenderID" property of a "Message Report".
        /// </summary>
        public void SetSenderID(uint senderID)
        {
            _senderID = senderID;
        }
        #endregion
    }
}

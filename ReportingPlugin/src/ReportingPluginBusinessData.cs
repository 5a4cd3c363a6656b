/*
 * Holds reporting request or reply values as plain properties: sender, result text, record count,
 * session and file IDs, paging and text message values, and a DataTable for log results. It has no
 * logic beyond storing values. The result string is read and written through GetResult and
 * SetResult rather than a property.
 */
using BusinessCenter;

namespace ReportingPlugin
{
    public class ReportingPluginBusinessData
    {
        private uint _senderID;
        /// <summary>
        /// Null until SetResult is called.
        /// </summary>
        private string _result;
        private int _recordCount;
        private int _SessionID;
        private int _FileID;
        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        public ReportingPluginBusinessData()
        {
        }

        public string GetResult()
        {
            return _result;
        }

        public void SetResult(string result)
        {
            _result = result;
        }
        #region 属性
        /// <summary>
        /// 终端台站地址
        /// </summary>
        public uint SenderID
        {
            get { return _senderID; }
        set { _senderID = value; }
    }

        /// <summary>
        /// 定义指名命令字
        /// </summary>
        public uint CmdOpCode { get; set; }

        /// <summary>
        /// 文本消息内容
        /// </summary>
        public string MsgText { get; set; }

        /// <summary>
        /// 查询TM数量
        /// </summary>
        public uint AllCount { get; set; }

        /// <summary>
        /// 起始序号
        /// </summary>
        public uint StartIndex { get; set; }

        /// <summary>
        /// 查询的TM数量
        /// </summary>
        public uint Total { get; set; }

        /// <summary>
        /// 查询历史短信返回结果
        /// </summary>
        public string MsgLogList { get; set; }

        /// <summary>
        /// 日志查询存放datatable
        /// </summary>
        public System.Data.DataTable DtTemp { get; set; }

        //分片索引
        public uint lastpiece { get; set; }

        //拆包偏移量
        public uint pieceoffset { get; set; }

        /// <summary>
        /// SessionID and FileID are backed by explicit fields and default to 0.
        /// </summary>
        public int SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }
        public int FileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        #endregion
    }
}

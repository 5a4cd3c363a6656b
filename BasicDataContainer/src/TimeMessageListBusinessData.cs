/*
 * Collects scheduled messages for one command reply, together with the command name, command GUID,
 * socket type and piece fields. Messages are appended under a private lock. The getter returns the
 * list itself, not a copy.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 定时消息列表业务数据
    /// </summary>
    public class TimeMessageListBusinessData : IBasicBusinessData
    {
        /// <summary>
        /// Zero until SetCurrentPiece stores a value.
        /// </summary>
        private int _nCurPiece;
        private string _commandName = string.Empty;
        /// <summary>
        /// True by default, so a single-piece reply needs no SetIsLastPiece call.
        /// </summary>
        private bool _bLastPiece = true;
        private object _lock = new object();
        /// <summary>
        /// Keeps insertion order and accepts duplicates or nulls, as List.Add does.
        /// </summary>
        private List<ITimeMessage> _pTimeMessage = new List<ITimeMessage>();
        /// <summary>
        /// Empty, not null, until SetCommandGUID is called.
        /// </summary>
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TimeMessageListBusinessData()
            : base()
        {
        }

        /// <summary>
        /// 获取列表数据
        /// </summary>
        /// <returns></returns>
        public List<ITimeMessage> GetTimeMessageList()
        {
            // The lock is held only while the reference is read. Later appends appear in the list
            // the caller holds, so a caller enumerating it while another thread appends must
            // coordinate that itself.
            lock (_lock)
            {
                return _pTimeMessage;
            }
        }

        /// <summary>
        /// 追加列表数据
        /// </summary>
        /// <param name="pUserAccount">消息</param>
        public void AppendTimeMessageList(ITimeMessage pUserAccount)
        {
            // Uses the getter's lock, so concurrent appends do not interleave inside List.Add.
            lock (_lock)
            {
                _pTimeMessage.Add(pUserAccount);
            }
        }

        /// <summary>
        /// 获取命令名称
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置命令名称
        /// </summary>
        /// <param name="cmdName"></param>
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前第几包
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前第几包
        /// </summary>
        /// <param name="curPiece"></param>
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 获取否是最后一包
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置是否是最后一包
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        public string GetCommandGUID()
        {
            return _cmdGuid;
        }
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        public int SocketType { get; set; }
    }
}

/*
 * Carries one piece of a paged online-dispatcher response. It holds the command name, command
 * GUID, piece number, last-piece flag and socket type, plus the dispatchers collected so far. Only
 * the dispatcher list goes through the private lock; the other fields are plain get/set pairs. By
 * default the piece number is 0, the last-piece flag is true and the strings are empty, so an
 * object that is never set describes a single final piece.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;

namespace BasicDataContainer
{
    /// <summary>
    /// 在线调度员数据容器
    /// <summary>
    public class DispatcherListBusinessData : IBasicBusinessData
    {
        //命令名称
        private string _commandName = string.Empty;

        //当前分包
        private int _nCurPiece = 0;

        //是否为最后一个数据分片
        private bool _bLastPiece = true;

        /// <summary>
        /// 在线调度员账户实例集合
        /// <summary>
        private List<IOnlineDispatcher> _pOnlineDispatcher = new List<IOnlineDispatcher>();

        /// <summary>
        /// 线程锁
        /// <summary>
        private Object _lock = new Object();

        //命令GUID
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// TCP Socket类型
        /// </summary>
        public int SocketType { get; set; }

        //获取在线调度员默认构造
        public DispatcherListBusinessData()
        { }

        //获取在线调度员集合
        public List<IOnlineDispatcher> GetOnlineDispatcherList()
        {
            // Hands back the same List instance that AppendOnlineDispatcherList adds to, not a
            // copy, so later appends show up in a list the caller already holds.
            lock (_lock)
            {
                return _pOnlineDispatcher;
            }
        }

        //追加在线调度员集合
        public void AppendOnlineDispatcherList(IOnlineDispatcher pUserAccount)
        {
            lock (_lock)
            {
                // Entries are added as given: the same dispatcher added twice appears twice, and
                // List.Add accepts null.
                _pOnlineDispatcher.Add(pUserAccount);
            }
        }

        //获取命令请求名称
        public string GetCommandName()
        {
            return _commandName;
        }

        //获取当前分包
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        //获取是否为最后一个数据分片
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// Returns the empty string until SetCommandGUID is called.
        /// </summary>
        public string GetCommandGUID() 
        {
            return _cmdGuid;
        }

        //设置命令请求名称
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;

        }

        //设置当前分包
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }

        //设置是否为最后一个数据分片
        public void SetIsLastPiece(bool isLastPiece)
        {
            // The flag starts as true, so it only has to be set to false for pieces that are
            // followed by more.
            _bLastPiece = isLastPiece;
        }

        public  void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }
    }
}

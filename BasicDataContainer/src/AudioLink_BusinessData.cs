/*
 * Defines three message payloads around audio links. One adds the message bookkeeping fields to an
 * AudioLink, one carries a list of IAudioLink items, and one reports whether the audio link with a
 * given GUID is active. Each keeps a piece number, last-piece flag, command name, command GUID and
 * socket type with plain getters and setters, defaulting to piece 0, last piece true and empty
 * strings. Only the list payload uses its lock: appending and fetching both take it, and the fetch
 * hands back the same list instance that later appends grow.
 */
using System.Collections.Generic;
using System.Security;

namespace BasicDataContainer
{
    /// <summary>
    /// 音频链接的业务类，可能是单个信道，也可能是多个信道被组合为音频链接。
    /// 客户端列举所有音频链接时使用。
    /// </summary>
    public class AudioLinkBusinessData : AudioLink, IBasicBusinessData
    {
        /// <summary>
        /// Piece number for data split across several messages. It is 0 by default, and no method
        /// here checks it against the last-piece flag.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private object _lock = new object();

        private string _cmdGuid = string.Empty;
        /// <summary>
        /// AudioLink's parameterless constructor runs first. This body adds nothing, so the
        /// bookkeeping fields keep their initializers.
        /// </summary>
        public AudioLinkBusinessData()
        {
        }

        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            // No validation is done. Whatever string is passed, null or empty included, is what
            // GetCommandName returns next.
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            // Any int is stored, negative included. The value only has meaning when the data is
            // split into pieces.
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            // Nothing ties this flag to the current piece number, so callers sending several
            // pieces set both themselves.
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            // Replaces any earlier GUID. An empty string, the initial value, is accepted again.
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Backed by an explicit field here, while the list class below uses an auto-property. Both
        /// start at 0.
        /// </summary>
        public int SocketType
        {
            get
            {
                return _nSocketType;
            }
            set
            {
                _nSocketType = value;
            }
        }

        #endregion




    }

    /// <summary>
    /// 音频链接列表的类
    /// </summary>
    public class AudioLinkListBusinessData : IBasicBusinessData
    {
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        /// <summary>
        /// Created once per object and never reassigned, so GetAudioLinkList returns the same
        /// instance for the object's whole life.
        /// </summary>
        private List<IAudioLink> _audioLinks = new List<IAudioLink>();
        private object _lock = new object();

        #region IBasicBusinessData 成员

        //多层安全检验
        public List<IAudioLink> GetAudioLinkList()
        {
            // Returns the live list, not a copy. Items appended later through AppendAudioLinkList
            // appear in a list the caller already holds.
            lock (_lock)
            {
                 return _audioLinks;
            }
        }
        public void AppendAudioLinkList(IAudioLink pUserAccount)
        {
            lock (_lock)
            {
                // Duplicates and null entries are accepted. The list keeps insertion order, so
                // readers see links in the order they were appended.
                _audioLinks.Add(pUserAccount);
            }
        }
        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }
        #endregion
        #region IBasicBusinessData 成员
        /// <summary>
        /// Declared partway through the class. Like the other command GUID fields, it starts as an
        /// empty string, not null.
        /// </summary>
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// Socket类型
        /// </summary>
        public int SocketType
        {
            // Auto-property with a default of 0, the same starting value the other classes give
            // their explicit backing field.
            get;
            set;
        }
        #endregion

    }

    /// <summary>
    /// 音频链接状态的业务类
    /// </summary>
    public class AudioLinkActiveStatusData : IBasicBusinessData
    {
        /// <summary>
        /// GUID of the audio link whose state this message reports. It is null until assigned.
        /// </summary>
        public string AudioLinkGUID { get; set; }
        /// <summary>
        /// Defaults to false, so a status object built without setting it reads as not active.
        /// </summary>
        public bool Active { get; set; }

        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private bool _bLastPiece = true;
        private object _lock = new object();

        private string _cmdGuid = string.Empty;
        /// <summary>
        /// Leaves AudioLinkGUID null and Active false until the properties are assigned; the
        /// bookkeeping fields keep their initializers.
        /// </summary>
        public AudioLinkActiveStatusData()
        {
        }

        #region IBasicBusinessData 成员

        /// <summary>
        /// 返回消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <returns></returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置消息命令类型。根据命令的方向，可分为：请求、应答、推送类，其命令类名分别为：XXXRequest、XXXRespond、XXXPush
        /// </summary>
        /// <param name="cmdName">命令类型名称</param>
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            return _nCurPiece;
        }

        /// <summary>
        /// 设置当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <param name="curPiece">当前消息编号</param>
        public void SetCurrentPiece(int curPiece)
        {
            // Stored without a range check. Zero, negative and out-of-order numbers are all kept
            // as given.
            _nCurPiece = curPiece;
        }

        /// <summary>
        /// 返回AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置AudioLink是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <param name="isLastPiece"></param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 返回业务数据结构的命令GUID
        /// </summary>
        /// <returns></returns>
        public string GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置业务数据结构的命令GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetCommandGUID(string guid)
        {
            // Overwrites the GUID without checks; null is stored as is.
            _cmdGuid = guid;
        }

        #endregion

        #region IBasicBusinessData 成员

        private int _nSocketType = 0;
        /// <summary>
        /// Reads and writes _nSocketType directly. Because 0 is both the initial value and a valid
        /// assignment, a 0 here cannot show whether it was ever set.
        /// </summary>
        public int SocketType
        {
            get
            {
                return _nSocketType;
            }
            set
            {
                _nSocketType = value;
            }
        }

        #endregion





    }
}

/*
 * Holds one alarm record as a message payload. It combines the message bookkeeping fields (piece
 * number, last-piece flag, command GUID, command name and socket type) with a result string and a
 * set of alarm string properties. Every getter returns its field as stored, and every setter
 * overwrites it without checks. An object that is never configured therefore reads as piece 0,
 * last piece true, empty command name, result and GUID, and socket type 0.
 */
using System.Xml.Serialization;

namespace BasicDataContainer
{
    /// <summary>
    /// 报警插件业务数据
    /// </summary>
    public class AlarmPluginBusinessData : IBasicBusinessData
    {
        /// <summary>
        /// Starts at 0. Together with _bLastPiece starting true, an object nobody sets up describes
        /// a single, final piece.
        /// </summary>
        private int _nCurPiece = 0;
        private string _commandName = string.Empty;
        private string _result = string.Empty;
        private string _cmdGuid = string.Empty;
        /// <summary>
        /// 数据是否最后一个结构体
        /// </summary>
        private bool _bLastPiece = true;
        /// <summary>
        /// Leaves every field at its initializer. The alarm string properties below therefore start
        /// as null, while the private string fields start as empty strings.
        /// </summary>
        public AlarmPluginBusinessData()
        { }

        #region IBasicBusinessData 成员

        /// <summary>
        /// 获取当前消息编号，在非包结构中，当前编号无意义
        /// </summary>
        /// <returns>当前消息编号</returns>
        public int GetCurrentPiece()
        {
            // Returns whatever SetCurrentPiece last stored, or 0 if it was never called.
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
        /// 返回数据是否为最后一个，在非包结构中，始终为true
        /// </summary>
        /// <returns></returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置数据是否为最后一个，在非包结构中，始终为true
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
            // Overwrites any earlier GUID; null and empty strings are stored unchanged.
            _cmdGuid = guid;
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
        /// Returns string.Empty until SetResult is called. The class gives the result no fixed set
        /// of values.
        /// </summary>
        public string GetResult()
        {
            return _result;
        }
        public void SetResult(string result)
        {
            // Stores the value as given, null included, so GetResult can return null after this
            // call.
            _result = result;
        }
        #endregion

        #region IBasicBusinessData 成员

        /// <summary>
        /// Backing field for SocketType. It is 0 until set, and any int is accepted.
        /// </summary>
        private int _nSocketType = 0;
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

        /// <summary>
        /// All the alarm properties below are strings, including the two date-time values, IsShow
        /// and EmgState, so nothing here parses or checks their format. Each starts as null until
        /// assigned.
        /// </summary>
        public string EmgGUID { get; set; }
        public string RadioID { get; set; }
        public string RadioAlias { get; set; }
        public string AlarmDateTime { get; set; }
        public string MasterGUID { get; set; }
        public string MasterAlias { get; set; }
        public string AlarmType { get; set; }
        public string UnAlarmDateTime { get; set; }
        public string UnLocker { get; set; }
        public string UnLockDesp { get; set; }
        public string IsShow { get; set; }
        public string EmgState { get; set; }
    }
}

/*
 * Carries one log entry (time, plugin name, level, text) and implements IBusinessData directly
 * with its own command name, GUID and socket type. The full constructor fills the entry and
 * defaults the command name to GlobalCommandName.WriteLogFile. The parameterless one leaves the
 * command name empty, so callers must set it.
 */
using System;

namespace BusinessCenter
{
    /// <summary>
    /// 写日志 MessageCenter数据
    /// </summary>
    public class WriteLogFileBusinessData : IBusinessData
    {
        /// <summary>
        /// Backing field for LogLevel; 0 unless set by the constructor or the setter.
        /// </summary>
        private int _logType = 0;

        private int _socketType = 0;

        private String _content = String.Empty;

        private String _cmdName = String.Empty;

        /// <summary>
        /// Neither constructor sets the GUID; it stays empty until SetCommandGUID is called.
        /// </summary>
        private String _cmdGuid = String.Empty;

        private String _pluginName = String.Empty;

        /// <summary>
        /// Initialized when the object is created, so the parameterless constructor timestamps the
        /// entry at construction; the full constructor overwrites it with dtTime.
        /// </summary>
        private DateTime _dateTime = DateTime.Now;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WriteLogFileBusinessData()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dtTime"></param>
        /// <param name="pluginName"></param>
        /// <param name="LogLevel"></param>
        /// <param name="content"></param>
        /// <param name="cmdName"></param>
        public WriteLogFileBusinessData(DateTime dtTime, String pluginName, Int32 LogLevel, String content, String cmdName = GlobalCommandName.WriteLogFile)
        {
            // No argument is checked, so a null plugin name, content or command name is stored as
            // is.
            _dateTime = dtTime;
            _pluginName = pluginName;
            // The LogLevel argument lands in _logType, which the LogLevel property exposes.
            _logType = LogLevel;
            _cmdName = cmdName;
            _content = content;
        }

        public String PluginName
        {
            get
            {
                return _pluginName;
            }
            set
            {
                _pluginName = value;
            }
        }

        /// <summary>
        /// 日志等级
        /// </summary>
        public Int32 LogLevel
        {
            get
            {
                return _logType;
            }
            set
            {
                _logType = value;
            }
        }

        public String Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// 日志写入时间
        /// </summary>
        public DateTime WriteDateTime
        {
            get
            {
                return _dateTime;
            }
            // Setting WriteDateTime replaces the creation-time or constructor-given timestamp.
            set
            {
                _dateTime = value;
            }
        }

        #region IBusinessData成员

        public String GetCommandName()
        {
            return _cmdName;
        }

        /// <summary>
        /// 设置命令名称
        /// </summary>
        public void SetCommandName(String cmdName)
        {
            _cmdName = cmdName;
        }

        /// <summary>
        /// 获取命令GUID
        /// </summary>
        public String GetCommandGUID()
        {
            return _cmdGuid;
        }

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        public void SetCommandGUID(String guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// 设置运行模式
        /// </summary>
        public Int32 SocketType
        {
            get
            {
                return _socketType;
            }
            set
            {
                _socketType = value;
            }
        }

        #endregion
    }
}

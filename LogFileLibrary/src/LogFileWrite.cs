/*
 * Writes log lines for the business-center framework into a rolling log4net file that rolls by
 * date and by size, under the user's application data folder. The singleton from GetIntance builds
 * the appender from AppConfig and then registers itself with BusinessCenter as both protocol stack
 * and processor. ProcessBusinessData wraps incoming business data in a SegMessage and queues it to
 * MessageProcesser. OnMessageProcess later sends "WriteLogFile" messages to WriteLogFile and
 * "SettingFileEdit" messages to SetLogFileInfo. WriteLogFile filters by level, empties the log
 * folder when DiskManager reports the disk over its limit, and then writes through the static
 * logger. Most methods catch their exceptions and send them to LogFileSimple instead of
 * rethrowing.
 */
namespace LogFileLibrary
{
    using BusinessCenter;
    using ClientConfig;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Layout;
    using LogCore;
    using MessageCenter;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class LogFileWrite : IProtocalStack, IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// The single instance, created lazily under _lock by GetIntance.
        /// </summary>
        private static LogFileWrite _pLogFileWrite = null;
        private static object _lock = new object();
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// A message is written only when its level is at most this value. The default of 4 remains
        /// only if reading AppConfig fails during initialization.
        /// </summary>
        private int _LogLevel = 4;
        /// <summary>
        /// This is a log4net size string. A positive configured size replaces it, so 10 becomes
        /// "10MB".
        /// </summary>
        private string _LogFileSize = "5MB";
        private RollingFileAppender appender;
        /// <summary>
        /// WriteLogFile emits through this logger. Its output reaches the rolling appender because
        /// BasicConfigurator attaches that appender to the root logger.
        /// </summary>
        private static ILog _log = LogManager.GetLogger("");
        private string className = "LogFileLibrary.LogFileWrite.";
        /// <summary>
        /// Holds the same folder that was given to the appender, kept for the disk check and for
        /// clearing.
        /// </summary>
        private string strLogPath = string.Empty;

        private LogFileWrite()
        {
            // The log system is set up before registering, so messages that arrive after
            // registration find the appender already configured.
            this.InitializeLogSystem();
            this._pBusinessCenter = BusinessCenter.GetInstance;
            this._pBusinessCenter.RegisterProtocalStack(this);
            this._pBusinessCenter.RegisterProcessor(this);
        }

        ~LogFileWrite()
        {
            this._pBusinessCenter.UnRegisterProcessor(this);
            this._pBusinessCenter.UnRegisterProtocalStack(this);
        }

        private void InitAppConfigParam()
        {
            this._LogLevel = AppConfig.GetInstance.LogLevel;
            int logFileSize = AppConfig.GetInstance.LogFileSize;
            // A size of zero or less keeps the previous value, so 0 leaves "5MB".
            if (logFileSize > 0)
            {
                this._LogFileSize = string.Format("{0}MB", logFileSize);
            }
        }

        /// <summary>
        /// Undoes both registrations made in the constructor. The static field still holds this
        /// object, so GetIntance keeps returning it afterwards.
        /// </summary>
        public void DisposeLogFileWrite()
        {
            this._pBusinessCenter.UnRegisterProcessor(this);
            this._pBusinessCenter.UnRegisterProtocalStack(this);
        }

        private bool InitializeLogSystem()
        {
            try
            {
                this.InitAppConfigParam();
                this.appender = new RollingFileAppender();
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string currentDirectory = Environment.CurrentDirectory;
                DirectoryInfo info = new DirectoryInfo(folderPath);
                // Falls back to the process's current directory when the application data folder
                // does not exist.
                if (info.Exists)
                {
                    currentDirectory = folderPath;
                }
                // The target is a folder ending in a backslash. Because StaticLogFileName is
                // false, log4net appends the date formatted by DatePattern to it, which yields a
                // name in yyyy-MM-dd.log form.
                this.appender.File = string.Format(@"{0}\{1}\{2}\Log\", currentDirectory, "Calviria", "Evvevik_Client");
                this.strLogPath = string.Format(@"{0}\{1}\{2}\Log\", currentDirectory, "Calviria", "Evvevik_Client");
                this.appender.AppendToFile = true;
                // A negative value tells log4net to keep an unlimited number of rolled backups.
                // Composite rolling starts a new file on each date change and whenever the size
                // limit is reached.
                this.appender.MaxSizeRollBackups = -1;
                this.appender.MaximumFileSize = this._LogFileSize;
                this.appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
                this.appender.StaticLogFileName = false;
                this.appender.DatePattern = "yyyy'-'MM'-'dd'.log'";
                this.appender.Layout = new PatternLayout("[%date] %message%newline");
                // The properties set above take effect only once ActivateOptions runs. Configure
                // then attaches the appender to the root logger.
                this.appender.ActivateOptions();
                BasicConfigurator.Configure(this.appender);
                return true;
            }
            catch (Exception exception)
            {
                LogFileSimple.Log(this.className, "InitializeLogSystem", exception.Message + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Runs when settings change. It pushes only the size limit to the live appender; the new
        /// level takes effect through _LogLevel on the next WriteLogFile.
        /// </summary>
        public void SetLogFileInfo()
        {
            try
            {
                this._LogLevel = AppConfig.GetInstance.LogLevel;
                int logFileSize = AppConfig.GetInstance.LogFileSize;
                if (logFileSize > 0)
                {
                    this._LogFileSize = string.Format("{0}MB", logFileSize);
                }
                if (this.appender != null)
                {
                    this.appender.MaximumFileSize = this._LogFileSize;
                }
            }
            catch (Exception exception)
            {
                LogFileSimple.Log(this.className, "SetLogFileInfo", exception.Message + exception.StackTrace);
            }
        }

        private void WriteLogFile(WriteLogFileBusinessData pData)
        {
            try
            {
                if (pData != null)
                {
                    int logLevel = pData.LogLevel;
                    // Larger numbers mean more detail. With _LogLevel 4, a level-3 message is
                    // written and a level-5 message is skipped.
                    if (this._LogLevel >= logLevel)
                    {
                        string pluginName = pData.PluginName;
                        string str2 = pData.LogLevel.ToString();
                        string str3 = pData.WriteDateTime.ToString();
                        string content = pData.Content;
                        // For plugin "Net", level 2 and content "x", this gives "[Net] [2] [x]".
                        // The layout then adds a "[date] " prefix and a newline.
                        string message = string.Format("[{0}] [{1}] [{2}]", pluginName, str2, content);

                        // The disk check runs before every write, so after a cleanup the message
                        // goes into a freshly opened file.
                        if (DiskManager.IsDiskOver(strLogPath))
                        {
                            //清理日志
                            ClearLogFile(strLogPath);
                        }

                        // The message is always sent at Debug because level filtering has already
                        // been done against _LogLevel.
                        _log.Debug(message);
                    }
                }
            }
            catch (Exception exception)
            {
                LogFileSimple.Log(this.className, "WriteLogFile", exception.Message + exception.StackTrace);
            }
        }

        private void ClearLogFile(string LogPath)
        {
            try
            {
                // Pointing the appender at an empty name and reactivating it releases the open log
                // file, so the loop below can delete it as well.
                appender.File = string.Empty;
                appender.ActivateOptions();

                DirectoryInfo directoryInfo = new DirectoryInfo(LogPath);

                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    // Clearing attributes lets read-only files be deleted. Only files directly in
                    // the folder are removed, not subfolders.
                    fileInfo.Attributes = FileAttributes.Normal;
                    fileInfo.Delete();
                }

                string tmpFilePath = appender.File;

                // Reopens logging in the original folder and attaches the appender to the root
                // logger again.
                appender.File = LogPath;
                appender.ActivateOptions();
                BasicConfigurator.Configure(appender);

                if (File.Exists(tmpFilePath))
                {
                    File.Delete(tmpFilePath);
                }
            }
            catch (Exception e)
            {
                LogFileSimple.Log(this.className, "ClearHalfLogFile", e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Like ClearLogFile, this method releases the appender's file before the delete loop, so
        /// that the currently open file can also be removed.
        /// </summary>
        private void ClearAllLogFile(string LogPath)
        {
            try
            {
                appender.File = string.Empty;
                appender.ActivateOptions();

                DirectoryInfo directoryInfo = new DirectoryInfo(LogPath);

                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                    fileInfo.Delete();
                }

                string tmpFilePath = appender.File;

                // Restores the original folder path and reattaches the appender, as ClearLogFile
                // does.
                appender.File = LogPath;
                appender.ActivateOptions();
                BasicConfigurator.Configure(appender);

                if (File.Exists(tmpFilePath))
                {
                    File.Delete(tmpFilePath);
                }
            }
            catch (Exception e)
            {
                LogFileSimple.Log(this.className, "ClearHalfLogFile", e.Message + e.StackTrace);
            }

        }

        /// <summary>
        /// "WriteLogFile" is the only command this method returns.
        /// </summary>
        public List<string> GetSurpportCommand() 
        {
            List<string> surpportCommandList = new List<string>();
            surpportCommandList.AddRange(new string[] { "WriteLogFile" });
            return surpportCommandList;
        }

        /// <summary>
        /// Nothing is written here. The command name and data are queued to MessageProcesser with
        /// this object as the first argument, and the write happens later when OnMessageProcess
        /// handles the message.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            try
            {
                if (pData != null)
                {
                    string commandName = pData.GetCommandName();
                    SegMessage message = new SegMessage(commandName, pData);
                    MessageProcesser.GetInstance.PushMessage(this, message, false);
                }
            }
            catch (Exception exception)
            {
                LogFileSimple.Log(this.className, "ProcessBusinessData", exception.Message + exception.StackTrace);
            }
        }

        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                string commandName = message.CommandName;
                if (commandName.Equals("WriteLogFile"))
                {
                    // The "as" cast yields null for any other payload type, and such messages are
                    // dropped without logging.
                    WriteLogFileBusinessData pData = message.Message as WriteLogFileBusinessData;

                    if (pData != null)
                    {
                        this.WriteLogFile(pData);
                    }
                }
                else if (commandName.Equals("SettingFileEdit"))
                {
                    this.SetLogFileInfo();
                }
            }
            catch (Exception exception)
            {
                LogFileSimple.Log(this.className, "OnMessageProcess", exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Returns null; this class takes part in the protocol-stack interface but performs no
        /// conversion.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            return null;
        }

        public IBusinessData Parser(IParam param)
        {
            return null;
        }

        /// <summary>
        /// The lock ensures that only one instance is constructed even when threads race.
        /// Initialization and registration run inside the lock on first access.
        /// </summary>
        public static LogFileWrite GetIntance
        {
            get
            {
                lock (_lock)
                {
                    if (_pLogFileWrite == null)
                    {
                        _pLogFileWrite = new LogFileWrite();
                    }

                    return _pLogFileWrite;
                }
            }
        }
    }
}

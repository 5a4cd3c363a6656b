using BusinessCenter;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// Log priorities of the export classes' GetWriteLogFileContent lines, on the business
    /// center's LogLevel scale.
    /// </summary>
    public enum EnumDebugLogLevel
    {
        DEBUG_LEVEL_FATAL = LogLevel.Fatal,
        DEBUG_LEVEL_ERROR = LogLevel.Error,
        DEBUG_LEVEL_INFO = LogLevel.Info,
    }
}

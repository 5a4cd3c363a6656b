using BusinessCenter;

namespace HistoryTrackPlugin
{
    /// <summary>
    /// Log priorities of this plug-in's GetWriteLogFileContent lines, on the business center's
    /// LogLevel scale (a lower value is more important). Log is a plain progress line, the least
    /// important.
    /// </summary>
    public enum LogGrade
    {
        Error = LogLevel.Error,
        Warning = LogLevel.Warning,
        Log = LogLevel.Debug,
    }
}

namespace DispatchPlugin
{
    /// <summary>
    /// Log priorities of GetWriteLogFileContent as the tree names them: errors always, notes at
    /// debug level (lower is more important, as BusinessCenter.LogLevel).
    /// </summary>
    public enum GlobalLogType
    {
        DebugLogScreen = 0,
        DebugLogFile = 4
    }

    /// <summary>
    /// Log priorities as the main call panel names them, from errors (One) to traces (Five).
    /// </summary>
    public enum MsgLogChannel
    {
        MsgLogOne = 0,
        MsgLogTwo = 1,
        MsgLogThree = 2,
        MsgLogFour = 3,
        MsgLogFive = 4
    }

    /// <summary>
    /// Log priorities as the mini call panel names them: errors, traces.
    /// </summary>
    public enum LogOption
    {
        DefaultLevel = 0,
        TelnetLevel = 4
    }

    /// <summary>
    /// Log priority as the active panel names it (errors).
    /// </summary>
    public enum LogType
    {
        WriteBaseLogFile = 0
    }
}

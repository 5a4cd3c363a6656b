using BusinessCenter;

namespace DispatcherClient
{
    /// <summary>
    /// Log levels as the int that GetWriteLogFileContent takes.
    /// </summary>
    public static class LogTypes
    {
        public const int Error = (int)LogLevel.Error;
        public const int Debug = (int)LogLevel.Debug;
    }
}

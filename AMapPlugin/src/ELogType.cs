namespace AMapPlugin
{
    /// <summary>
    /// Log levels passed to GetWriteLogFileContent (as int); the same numbers GoogleMapLocalPlugin
    /// writes for the same lines (0 for an exception, 4 for other information).
    /// </summary>
    public enum ELogType
    {
        ExceptionInfo = 0,
        OtherInfo = 4,
    }
}

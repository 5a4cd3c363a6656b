namespace DispatchPlugin
{
    /// <summary>
    /// CallStatus of a radio call's Call Status Report.
    /// </summary>
    public enum DMRCallStatus
    {
        CallStatusReceive = 0,
        CallStatusSend = 1,
        CallStatusHangTime = 2,
        CallStatusStop = 3,
        CallStatusError = 4
    }
}

namespace DispatchPlugin
{
    /// <summary>
    /// Result of a call response: 0 is success, anything else a refusal.
    /// </summary>
    public enum CallResult
    {
        CallSuccess = 0
    }
}

namespace DispatcherClient
{
    /// <summary>
    /// The key state that PTTMessage.dll reports to ExternalPTT (GetPTTStatus: 0 not pressed).
    /// </summary>
    public enum PTT_Status
    {
        Released = 0,
        Pressed = 1
    }
}

namespace DataCenter
{
    /// <summary>
    /// Channel type values of IChannel.GetChannelType (the "Type" of a channel)
    /// </summary>
    public static class ChannelType
    {
        public const int ANALOG = 1;
    }

    /// <summary>
    /// Encryption type values of IChannel.GetEncryptType
    /// </summary>
    public static class NetEncryptType
    {
        public const int NOT = 0;
    }
}

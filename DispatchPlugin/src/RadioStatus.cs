namespace DispatchPlugin
{
    /// <summary>
    /// Keys of a radio's status map (the children of a device's Status element).
    /// </summary>
    public static class RadioStatus
    {
        public const string ONLINESTR = "Online";
        public const string EMGALARMSTR = "EmgAlarm";
        public const string GENALARMSTR = "GenAlarm";
        public const string SPEEDALARMSTR = "SpeedAlarm";
        public const string DISABLE = "Disable";
    }
}

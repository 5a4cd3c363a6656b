namespace DispatchPlugin
{
    /// <summary>
    /// CallStatus of a Call Status Report as the pop-up and mini panels name it (the same numbers
    /// as DMRCallStatus).
    /// </summary>
    public static class CallStatus
    {
        public const int CS_Connecting = 0;
        public const int CS_Connected = 1;
        public const int CS_CallFinished = 2;
        public const int CS_Refused = 3;
        public const int CS_Dealed = 4;
        public const int CS_Monitor = 5;

        public const int START_RECEIVE = CS_Connecting;
        public const int START_SEND = CS_Connected;
        public const int PTT_CallOut = CS_Connected;
        public const int HOT_RECEIVE = CS_CallFinished;
    }
}

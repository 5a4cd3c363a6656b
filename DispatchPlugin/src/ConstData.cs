namespace DispatchPlugin
{
    public static class ConstData
    {
        /// <summary>
        /// A radio's IconGUID: which vehicle its icons show (the numbers the settings plug-in
        /// stores and the map reads).
        /// </summary>
        public static class IconGUID
        {
            public const string BIKE = "0";
            public const string CAR = "1";
            public const string MOBILE = "2";
            public const string MOTOUIPMENT = "3";
            public const string PORTABLE = "4";
            public const string TRUCK = "5";
        }
    }
}

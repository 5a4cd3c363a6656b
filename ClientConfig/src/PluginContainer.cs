namespace ClientConfig
{
    /// <summary>
    /// Plug-ins that the GPS view hosts, handed over by the main window.
    /// </summary>
    public class PluginContainer
    {
        private static readonly PluginContainer _instance = new PluginContainer();

        public static PluginContainer GetInstance
        {
            get { return _instance; }
        }

        public object AlarmRegionObject { get; set; }

        public object POIPluginObject { get; set; }

        public object PatrolLinePluginObject { get; set; }
    }
}

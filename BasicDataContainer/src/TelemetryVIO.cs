namespace BasicDataContainer
{
    public class TelemetryVIO
    {
        /// <summary>
        /// Pairs a telemetry item with an integer VIO value; both can be reassigned later through
        /// the properties.
        /// </summary>
        public TelemetryVIO(ITelemetry telemetry, int vio)
        {
            Telemetry = telemetry;
            VIO = vio;
        }

        public ITelemetry Telemetry { get; set; } 

        public int VIO { get; set; } 
    }
}

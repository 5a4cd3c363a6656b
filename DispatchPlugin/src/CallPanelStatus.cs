namespace DispatchPlugin
{
    /// <summary>
    /// State of a call panel, which picks its images and what its buttons do.
    /// </summary>
    public enum CallPanelStatus
    {
        /// <summary>
        /// The master is offline: nothing can be called.
        /// </summary>
        CallNot,
        /// <summary>
        /// Idle, ready to call.
        /// </summary>
        CallNormal,
        /// <summary>
        /// This console is talking.
        /// </summary>
        CallOut,
        /// <summary>
        /// A call is coming in.
        /// </summary>
        CallIn,
        /// <summary>
        /// An emergency call is coming in.
        /// </summary>
        CallEmergency,
        CallFree = CallNormal
    }
}

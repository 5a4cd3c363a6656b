namespace DispatchPlugin
{
    /// <summary>
    /// Which tree the subscriber section shows; stored as an int in the operation record.
    /// </summary>
    public enum ChooseTreeType
    {
        /// <summary>
        /// Masters, their talk groups and the radios logged in on them.
        /// </summary>
        DispatchStation = 0,
        /// <summary>
        /// Talk groups and their radios.
        /// </summary>
        WorkGroup = 1,
        /// <summary>
        /// The user's own logic groups.
        /// </summary>
        LogicGroup = 2
    }
}

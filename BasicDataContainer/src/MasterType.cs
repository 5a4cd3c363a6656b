/*
 * Numbers four master types 0 to 3, then adds two alias entries.
 */
namespace BasicDataContainer
{
    public enum MasterType
    {
        DigitMaster = 0,
        RepeaterMaster = 1,
        AnalogMaster = 2,
        RepeaterAnalogMaster = 3,
        /// <summary>
        /// Digit and Repeater share the values of DigitMaster and RepeaterMaster, so each pair
        /// compares equal.
        /// </summary>
        Digit = DigitMaster,
        Repeater = RepeaterMaster
    }
}

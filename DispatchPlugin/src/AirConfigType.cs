namespace DispatchPlugin
{
    /// <summary>
    /// ConfigType of an over-the-air configuration item (AirConfigRequest), in the order the
    /// form offers them.
    /// </summary>
    public enum AirConfigType
    {
        AIRCONFIG_TYPE_RADIO_ID = 0,
        AIRCONFIG_TYPE_RADIO_ALIAS = 1,
        AIRCONFIG_TYPE_CONTACT_ADD_GROUP = 2,
        AIRCONFIG_TYPE_CONTACT_ADD_RADIO = 3,
        AIRCONFIG_TYPE_CONTACT_DEL_GROUP = 4,
        AIRCONFIG_TYPE_COLOR_CODE = 5,
        AIRCONFIG_TYPE_SLOT = 6,
        AIRCONFIG_TYPE_TX_FREQ = 7,
        AIRCONFIG_TYPE_RX_FREQ = 8,
        AIRCONFIG_TYPE_RX_ADD = 9,
        AIRCONFIG_TYPE_RX_DEL = 10
    }
}

namespace AdminSetPlugin
{
    /// <summary>
    /// Radio types of a device, sent as AnalogHDC1200: 0 a DMR radio, 1 an analog (HDC1200)
    /// radio.
    /// </summary>
    public static class RadioType
    {
        public const int DMR车台 = 0;
    }
}

namespace DispatchPlugin
{
    /// <summary>
    /// Which radios the trees list.
    /// </summary>
    public enum ChooseTreeEquipment
    {
        AllEquipment,
        OnlineEquipment,
        OfflineEquipment,
        GPSEquipment
    }
}

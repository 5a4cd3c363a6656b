/*
 * Declares what every kind of master shares: serial number, firmware, current zone and channel
 * IDs, master type, and flags for busy state, shortcut keys and call panel checks.
 */
namespace BasicDataContainer
{
    public interface IDMRMaster : IDMREquipment, IEquipment
    {
        string GetMasterSN();
        void SetMasterSN(string masterSN);
        string GetFirmware();
        void SetFirmware(string firmware);
        int CurrentZoneID
        {
            get;
            set;
        }
        int CurrentChannelID
        {
            get;
            set;
        }
        MasterType MasterType
        {
            get;
            set;
        }
        /// <summary>
        /// The new keyword hides the inherited IsBusy() method with a settable property, so callers
        /// through IDMRMaster see the property and callers through IDMREquipment see the method.
        /// </summary>
        new bool IsBusy
        {
            get;
            set;
        }
        bool IsShortCutKey
        {
            get;
            set;
        }
        string ShortCutKey
        {
            get;
            set;
        }
        /// <summary>
        /// 标记是否在检测呼叫面板
        /// </summary>
        bool IsCheckCallPanel
        {
            get;
            set;
        }
    }
}

/*
 * An analog master: a DMR master plus a COM port number and an IVolume.
 */
namespace BasicDataContainer
{
    public interface IDMRAnalogMaster : IDMRMaster,IDMREquipment, IEquipment
    {
        int GetComPort();
        void SetComPort(int comPort);
        IVolume GetVolume();
        void SetVolume(IVolume pVolume);
    }
}

/*
 * Pairs a logic group GUID with a device GUID and a device type string, each exposed through get
 * and set methods.
 */
namespace BasicDataContainer
{
    public interface ILogicGrouprelationship
    {
        string GetLogicGroupGUID();

        void SetLogicGroupGUID(string logicGrouGUID);

        string GetDeviceGUID();

        void SetDeviceGUID(string deviceGUID);

        string GetDeviceType();

        void SetDeviceType(string deviceType);
    }
}

/*
 * Gives equipment a GUID, a name and a description through paired get and set methods rather than
 * properties; ILogicGroup builds on it.
 */
namespace BasicDataContainer
{
    public interface IEquipment
    {
        string GetEquipmentGUID();

        void SetEquipmentGUID(string equipmentGUID);

        string GetEquipmentName();

        void SetEquipmentName(string equipmentName);

        string GetDescription();

        void SetDescription(string description);
    }
}

/*
 * Declares Init, Destory and equipment get, add, remove and clear calls, all parameterless and
 * returning void.
 */
namespace BasicDataContainer
{
    public interface IDataCenter
    {
        void Init();

        void Destory();

        void GetEquipment();

        void AddEquipment();

        void RemoveEquipment();

        void ClearEquipment();
    }
}

/*
 * Models a logic group as equipment with a parent group GUID, child groups held as ILogicGroup
 * objects and child radios held only as GUID strings.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface ILogicGroup : IEquipment
    {
        string GetParentLogicGroupGUID();

        void SetParentLogicGroupGUID(string parentGUID);

        int GetChildRadioCount();

        int GetChildLogicGroupCount();

        List<string> GetChildRadioList();

        /// <summary>
        /// Child groups come back as a string-keyed dictionary, unlike the radio list.
        /// </summary>
        Dictionary<string, ILogicGroup> GetChildGroupList();

        void AppendLogicGroup(ILogicGroup logicGroup);

        void AppendRadio(string radioGUID);

        void DeleteRadio(string radioGUID);

        bool IsExistRadio(string radioGuid);
    }
}

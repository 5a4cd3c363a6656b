/*
 * Holds a top-level collection of logic groups as a string-keyed dictionary that can be appended
 * to.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface ILogicGroupList
    {
        Dictionary<string, ILogicGroup> GetLogicGroupList();

        void AppendLogicGroup(ILogicGroup pLogicGroup);
    }
}

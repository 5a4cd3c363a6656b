/*
 * Declares a talk group as DMR equipment that holds child radios, appended one at a time, counted
 * and listed, plus a GPS flag.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public interface IDMRGroup: IDMREquipment,IEquipment
    {
        List<IDMRRadio> GetRadioList();
        void AppendChildRadio(IDMRRadio pRadio);
        int GetChildRadioCount();
        /// <summary>
        /// 是否可以出GPS报告
        /// </summary>
        bool HasGps
        {
            get;
            set;
        }
    }
}

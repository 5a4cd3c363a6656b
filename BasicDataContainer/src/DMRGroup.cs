/*
 * Represents a talk group as equipment that collects its member radios in a list guarded by a
 * private lock. It also has a GPS flag that is held outside the lock.
 */
using System.Collections.Generic;

namespace BasicDataContainer
{
    public class DMRGroup : DMREquipment, IDMRGroup
    {
        private int _groupID ;
        private string _equipmentGUID = string.Empty;
        private string _equipmentName = string.Empty;
        private string _description = string.Empty;
        private bool _HasGps;
        private List<IDMRRadio> _listRadio = new List<IDMRRadio>();
        private object _lock = new object();
        public DMRGroup()
            : base()
        {
        }

        /// <summary>
        /// Hands back the live list, not a copy, so additions made through the returned list do not
        /// go through the lock.
        /// </summary>
        public List<IDMRRadio> GetRadioList()
        {
            lock (_lock)
            {
                return _listRadio;    
            }
        }

        /// <summary>
        /// Adds the radio without checking for duplicates, so a radio appended twice counts twice
        /// in GetChildRadioCount.
        /// </summary>
        public void AppendChildRadio(IDMRRadio pRadio)
        {
            lock (_lock)
            {
                _listRadio.Add(pRadio);    
            }
        }

        public int GetChildRadioCount()
        {
            lock (_lock)
            {
                return _listRadio.Count;    
            }
        }


        public bool HasGps
        {
            get
            {
                return _HasGps;
            }
            set
            {
                _HasGps = value;
            }
        }
    }
}

/*
 * Status business data for one radio, with a key-to-int status table that SetRadioStatus and
 * GetRadioStatus reach under one private lock.
 */
using System.Collections.Generic;

namespace BusinessCenter
{
    public class DeviceStatusBusinessData : BusinessData
    {
        private Dictionary<string, int> _pStatusList = new Dictionary<string, int>();
        private object _lock = new object();
        public DeviceStatusBusinessData()
        { }

        public string MasterGUID { get; set; }

        public string RadioGUID { get; set; }

        public bool IsSuccess { get; set; }

        public int RadioID { get; set; }

        public void SetRadioStatus(string key, int value)
        { 
            lock(_lock)
            {
                // Adds a new key or overwrites an existing one, so the last value set for a key
                // wins.
                this._pStatusList[key] = value;
            }
        }

        public Dictionary<string, int> GetRadioStatus()
        {
            lock (_lock)
            {
                return this._pStatusList;
            }
        }
    }
}

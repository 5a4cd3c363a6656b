/*
 * Carries license details from the server. On "License Info" the login processor copies its expiry
 * settings and module names into the LicenseInfo singleton.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace DispatcherClient
{
    public class LicenseInfoBusinessData : BusinessData
    {
        private List<string> _moduleList = new List<string>();



        public string ValidDate { get; set; }

        public bool EnableValidDate { get; set; }

        /// <summary>
        /// Returns the backing list itself, so AppendModule and any caller share one instance.
        /// </summary>
        public List<string> Modules
        {
            get
            {
                return _moduleList;
            }
        }

        public void AppendModule(string module)
        {
            _moduleList.Add(module);
        }

        public int ClientNum { get; set; }

        public int AgentNum { get; set; }

        public int MasterNum { get; set; }

        public int RadioNum { get; set; }

        public bool bVeritySuccess { get; set; }
    }
}

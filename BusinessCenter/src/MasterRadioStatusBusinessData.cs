/*
 * Business data for a master device: GUID, integer online state, serial number and firmware
 * strings.
 */
namespace BusinessCenter
{
    public class MasterRadioStatusBusinessData : BusinessData
    {
        public MasterRadioStatusBusinessData()
        { }

        public string MasterGUID { get; set; }

        public int StatusOnline { get; set; }

        public string SN { get; set; }

        public string Firmware { get; set; }
    }
}

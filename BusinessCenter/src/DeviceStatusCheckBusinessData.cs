/*
 * Names one radio by master GUID, radio GUID and numeric ID, without the status table or success
 * flag of DeviceStatusBusinessData.
 */
namespace BusinessCenter
{
    public class DeviceStatusCheckBusinessData : BusinessData
    {
        public DeviceStatusCheckBusinessData()
        { }

        public string MasterGUID { get; set; }

        public string RadioGUID { get; set; }

        public int RadioID { get; set; }
    }
}

/*
 * Business data naming a client by GUID together with a free-text reason string.
 */
namespace BusinessCenter
{
    public class KickOutBusinessData : BusinessData
    {
        public KickOutBusinessData()
        {

        }

        public string ClientGUID
        {
            get;
            set;
        }

        public string Reason
        {
            get;
            set;
        }
    }
}

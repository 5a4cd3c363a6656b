/*
 * Business data describing one dispatcher by GUID, picture GUID, user and display names, and an
 * integer online state whose values this type does not fix.
 */
namespace BusinessCenter
{
    public class DispatcherStatusBusinessData : BusinessData
    {
        public DispatcherStatusBusinessData()
        { 
        
        }

        public string DispatcherGUID { get; set; }

        public string PictureGUID { get; set; }

        public string UserName { get; set; }

        public string DisplayName { get; set; }
        /// <summary>
        /// 在线／不在线
        /// </summary>
        public int StatusOnline
        {
            get;
            set;
        }
    }
}

/*
 * Describes a repeater master by its GUID and alias and links it to an IDMRDigitMaster. All three
 * are unchecked auto-properties that start null.
 */
namespace BasicDataContainer
{
    public class DMRRepeaterMaster : DMRMaster, IDMRRepeaterMaster
    {
        #region IDMRRepeaterMaster 成员
        public DMRRepeaterMaster()
            : base()
        {
        }

        
        public string RepeaterGUID
        {
            get;
            set;
        }

        public string RepeaterAlias
        {
            get;
            set;
        }

        public IDMRDigitMaster RepeaterDigitMaster
        {
            get;
            set;
        }

#endregion
    }
}

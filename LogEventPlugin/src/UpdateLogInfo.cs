/*
 * An immutable holder for a command GUID, a log GUID and a Remake string. The constructor sets
 * each value once without checking it, so a null passes through unchanged, and the properties only
 * read them back.
 */
namespace LogEventPlugin
{
    public class UpdateLogInfo
    {
        private string _cmdGuid;
        private string _logGuid;
        private string _remake;

        public UpdateLogInfo(string cmdGuid, string logGuid, string remake)
        {
            _cmdGuid = cmdGuid;
            _logGuid = logGuid;
            _remake = remake;
        }

        public string CommandGuid
        {
            get
            {
                return _cmdGuid;
            }
        }

        public string LogGuid
        {
            get
            {
                return _logGuid;
            }
        }

        public string Remake
        {
            get
            {
                return _remake;
            }
        }
    }
}

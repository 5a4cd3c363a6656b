/*
 * Holds one log event record as a flat set of string properties on top of BusinessData, with no
 * logic of its own. Every field, including the timestamp, is kept as text, so any parsing or
 * formatting happens in the code that fills or reads these objects.
 */
using System;
using BusinessCenter;
namespace LogEventPlugin
{
    public class LogEventBusinessData : BusinessData
    {
        public string GUID
        {
            get;
            set;
        }

        public string Result
        {
            get;
            set;
        }

        public string ModuleType
        {
            get;
            set;
        }

        public string MessageType
        {
            get;
            set;
        }

        public string Severity
        {
            get;
            set;
        }

        public string SenderID
        {
            get;
            set;
        }

        public string SenderAlias
        {
            get;
            set;
        }

        public string ReceiverID
        {
            get;
            set;
        }

        public string ReceiverAlias
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Because this property is named DateTime, the simple name DateTime inside this class
        /// resolves to this string property, so the System type must be written fully qualified
        /// here.
        /// </summary>
        public string DateTime
        {
            get;
            set;
        }

        public string DeviceID
        {
            get;
            set;
        }

        public string GroupID
        {
            get;
            set;
        }

        public string DispStationGUID
        {
            get;
            set;
        }

        public string DispStationAlias
        {
            get;
            set;
        }


        public string MessageData
        {
            get;
            set;
        }

        public string CommentAuthor
        {
            get;
            set;
        }

        public string CommentText
        {
            get;
            set;
        }
    }
}

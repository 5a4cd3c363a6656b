/*
 * Describes the XML shape of a paged device status reply: a Payload root with counts and a start
 * index, plus an RRSLogList wrapper whose RRSLog items map to RRSInfo. The list field is
 * initialized, so a payload without that wrapper still yields an empty, non-null list.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ReportingPlugin
{
    /// <summary>
    /// XmlRoot makes the document element "Payload" instead of the class name, and each element
    /// name below matches its member.
    /// </summary>
    [Serializable]
    [XmlRoot("Payload")]
    public class ReceiveRRSDataList
    {
        /// <summary>
        /// AllCount
        /// </summary>
        [XmlElement("AllCount")]
        public int AllCount
        {
            get;
            set;
        }

        /// <summary>
        /// StartIndex
        /// </summary>
        [XmlElement("StartIndex")]
        public int StartIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Total
        /// </summary>
        [XmlElement("Total")]
        public int Total
        {
            get;
            set;
        }

        /// <summary>
        /// RRSLogList
        /// </summary>
        [XmlArray("RRSLogList"), XmlArrayItem("RRSLog")]
        public List<RRSInfo> reportQueryStruct = new List<RRSInfo>();
    }


    /// <summary>
    /// RRSInfo has no root of its own and is read only as an RRSLog item. Every value, including
    /// DateTime, stays a string and is not parsed here.
    /// </summary>
    public class RRSInfo
    {

        /// <summary>
        /// DeviceID
        /// </summary>
        [XmlElement("DeviceID")]
        public string DeviceID
        {
            get;
            set;
        }

        /// <summary>
        /// Status
        /// </summary>
        [XmlElement("Status")]
        public string Status
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime
        /// </summary>
        [XmlElement("DateTime")]
        public string DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// DeviceAlias
        /// </summary>
        [XmlElement("DeviceAlias")]
        public string DeviceAlias
        {
            get;
            set;
        }
    }
}

/*
 * Defines the request side of the reporting plugin: two code enums and an interface whose void
 * methods start log, media-record, geofencing, emergency and over-speed queries. Most queries come
 * as a count method and a paged method with the same filters plus countOfPage and pageIndex. Every
 * query method takes a guid, and the sink interface's replies carry a guid as well, which its own
 * comments call the call serial number.
 */
using System;
using BusinessCenter;

namespace ReportingPlugin
{
    /// <summary>
    /// System, RRS, Message and Call each take one bit, and All (0x000F) is their bitwise OR, so
    /// these four can be combined and tested with &amp;.
    /// </summary>
    public enum ModelEnum : int
    {
        /// <summary>
        /// 系统查询
        /// </summary>
        System = 0x0001,
        /// <summary>
        /// RRS电报
        /// </summary>
        RRS = 0x0002,
        /// <summary>
        /// 消息
        /// </summary>
        Message = 0x0004,
        /// <summary>
        /// 呼叫记录
        /// </summary>
        Call = 0x0008,

        /// <summary>
        /// 0x0009 is not a bit of its own: it equals System | Call (1 + 8), so a test such as
        /// (value &amp; Call) != 0 is also true for Telemetry.
        /// </summary>
        Telemetry=0x0009,
        /// <summary>
        /// 所有
        /// </summary>
        All = 0x000F
    }
    /// <summary>
    /// Values run from 1 to 8 in sequence rather than as bits, so they cannot be combined: Call |
    /// Message gives 3, which is RRS.
    /// </summary>
    public enum QueryEnum : int
    {

        Call=0x001,
        Message = 0x002,
        RRS = 0x003,

        RegionAlarm = 0x004, //区域统计报警查询
        Emegency = 0x005, //紧急报警
        All = 0x006,
        
        OverSpeed=0x007, //超速报警
        Telemetry=0x008
    }
    public interface IReportingPluginBusiness
    {
        #region LOG查询
       
       
        /// <summary>
        /// keyWord is optional and defaults to an empty string, so callers may leave it out.
        /// </summary>
        void LogRecordCountQuery(uint moduleType, uint messageType, DateTime startTime, DateTime endTime, string senderID, string receiverID, string senderAlias, string receiverAlias, string guid, string keyWord = "");

        void LogRecordQuery(uint moduleType, uint messageType, DateTime startTime, 
            DateTime endTime, string senderID, string receiverID, 
            string senderAlias, string receiverAlias, int countOfPage, int pageIndex, string guid, string keyWord = "");
        #endregion
        void CMEDIARecordReq(string guid, string FileID, string Filename);
        void CMEDIARecordConfirm(int SessionID, uint Result);

        #region GeofencingAlarm查询
        /// <summary>
        /// GeofencingAlarm查询
        /// </summary>
        void GeofencingAlarmCountQuery(uint AlarmType, string senderID,
           DateTime startTime, DateTime endTime,
           string guid);

        void GeofencingAlarmQuery(uint AlarmType, string senderID,
          DateTime startTime, DateTime endTime, int countOfPage, int pageIndex,
          string guid);
        #endregion

        #region 紧急报警
        void EmergencyAlarmCountQuery(string senderID,
           uint emgState, DateTime startTime, DateTime endTime,
           string guid);
        void EmergencyAlarmQuery( string senderID,uint emgState,
          DateTime startTime, DateTime endTime, int countOfPage, int pageIndex,
          string guid);
        void SendCancelCommand(string guid);
        #endregion

        #region OverSpeedAlarm查询
        /// <summary>
        /// 超速报警查询
        /// </summary>
        void OverSpeedAlarmPageQuery(string alarmStatus, string senderID,
            DateTime startTime, DateTime endTime, int countOfPage, int pageIndex,
            string guid);

        void OverSpeedAlarmCountQuery(string alarmStatus, string senderID,
           DateTime startTime, DateTime endTime, 
           string guid);
        #endregion

       
    }
}

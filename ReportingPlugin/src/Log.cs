/*
 * Declares one row type per report kind, each holding string columns tagged with
 * CsvColumnAttribute, plus LanguageName, which supplies localized header text. Every attribute
 * Name matches a static property on LanguageName, given as ResourceType, and FieldIndex numbers
 * each row's columns from 1 upward. Each LanguageName property reads the "ReportingPlugin"
 * language table on every access, so headers follow the current language. The speed headers add a
 * unit label chosen from AppConfig.Unit. Renaming a LanguageName property without updating the
 * matching Name strings breaks that pairing.
 */
using Calviria.Common.LINQtoCSV;
using ClientConfig;

namespace ReportingPlugin
{
	    /// <summary>
    /// 日志查询日志类
    /// </summary>
	public class AllLog
	{
	
        /// <summary>
        /// Each column of the general log row has a header property whose language key carries a
        /// "tm" prefix, for example "tmReportColumnSerial".
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string ReportColumnSerial { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnModuleName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string ReportColumnModuleName { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string ReportColumnTime { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnContent", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string ReportColumnContent { get; set; }
	}
	/// <summary>
	/// 呼叫日志类
	/// </summary>
	public class CallLog
	{
        /// <summary>
        /// Column 1 uses the same serial header as every other row type, so changing that header's
        /// text changes all reports.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string ReportColumnSerial { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnCallFrom", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string ReportColumnCallFrom { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnCalled", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string ReportColumnCalled { get; set; }

        /// <summary>
        /// All values are plain strings, so the type, times and durations are written exactly as
        /// the caller formats them.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnCallType", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string ReportColumnCallType { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnBeginTime", ResourceType = typeof(LanguageName), FieldIndex = 5)]
        public string ReportColumnBeginTime { get; set; }

        /// <summary>
        /// The column order is caller, callee, type, start and span, taken from FieldIndex 1 to 6.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSpanTime", ResourceType = typeof(LanguageName), FieldIndex = 6)]
        public string ReportColumnSpanTime { get; set; }
	}
    /// <summary>
    /// 多语言返回
    /// </summary>
    public class LanguageName
    {
        /// <summary>
        /// The shared lookup used by every header property: it takes a module name and a key and
        /// converts the plugin-language result to a string.
        /// </summary>
        public static string GetLanguageName(string modelName,string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// The property name and the language key differ: the key adds a "tm" prefix, so both must
        /// be updated together.
        /// </summary>
        public static string ReportColumnSerial
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnSerial");
            }
        }

        public static string ReportColumnCallFrom
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnCallFrom");
            }
        }

        public static string ReportColumnCalled
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnCalled");
            }
        }

        public static string ReportColumnCallType
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnCallType");
            }
        }

        public static string ReportColumnBeginTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnBeginTime");
            }
        }

        public static string ReportColumnSpanTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnSpanTime");
            }
        }

        /// <summary>
        /// Used only by MessageLog column 2; its partner at 425 keeps the "Recieve" spelling in
        /// both the property and the key.
        /// </summary>
        public static string ReportColumnSendName
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnSendName");
            }
        }

        public static string ReportColumnRecieveName
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnRecieveName");
            }
        }
        public static string ReportColumnSendTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnSendTime");
            }
        }

        public static string ReportColumnTMContent
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnTMContent");
            }
        }
        public static string ReportColumnTMType
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnTMType");
            }
        }

        public static string ReportColumnDevName
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnDevName");
            }
        }
        /// <summary>
        /// Shared by AllLog column 3 and RRSLog column 3, so one header text serves both reports.
        /// </summary>
        public static string ReportColumnTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnTime");
            }
        }
        /// <summary>
        /// The key uses the same "Satus" spelling as the property, and RRSLog's Name string matches
        /// it.
        /// </summary>
        public static string ReportColumnSatus
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnSatus");
            }
        }
        /// <summary>
        /// From here the keys switch to a lower-case "reportCol" prefix instead of "tm". This
        /// header is column 2 of OverSpeedLog, AlarmLog and EmgLog alike.
        /// </summary>
        public static string ReportColAlarmName
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColAlarmName");
            }
        }

        public static string ReportColAlarmTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColAlarmTime");
            }
        }

        public static string ReportColAlarmRule
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColAlarmRule");
            }
        } 
        public static string ReportColAlarmContent
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColAlarmContent");
            }
        }

        /// <summary>
        /// The emergency handling headers (deal man, deal time, locker, lock time) are used only by
        /// EmgLog.
        /// </summary>
        public static string ReportColEmgDealManID
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColEmgDealManID");
            }
        }

        public static string ReportColEmgDealTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColEmgDealTime");
            }
        }
        public static string ReportColEmgLocker
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColEmgLocker");
            }
        } 

        public static string ReportColEmgLockTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColEmgLockTime");
            }
        }  
        

        public static string ReportColumnModuleName
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnModuleName");
            }
        }

        public static string ReportColumnContent
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "tmReportColumnContent");
            }
        }
        /// <summary>
        /// The overspeed status and un-alarm time headers are used only by OverSpeedLog columns 3
        /// and 5.
        /// </summary>
        public static string ReportColspeedAlarmStatus
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColspeedAlarmStatus");
            }
        }
        public static string ReportColspeedUnAlarmTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "reportColspeedUnAlarmTime");
            }
        }
        /// <summary>
        /// The unit key is built from AppConfig.Unit, so Unit 2 gives "SpeedUnit2", and the header
        /// becomes "&lt;speed text&gt;(&lt;unit text&gt;)". The unit is re-read on every access.
        /// </summary>
        public static string ReportColspeedAlarmSpeed
        {
            get
            {
                string speedUnitKey = string.Format("SpeedUnit{0}", AppConfig.GetInstance.Unit);
                string alarmSpeed = string.Format("{0}({1})", GetLanguageName("ReportingPlugin", "reportColspeedAlarmSpeed"), GetLanguageName("ReportingPlugin", speedUnitKey));
                return alarmSpeed;
            }
        }
        /// <summary>
        /// Uses the same unit key as the alarm speed header, so both OverSpeedLog speed columns
        /// always show the same unit.
        /// </summary>
        public static string ReportColspeedAlarmConfigSpeed
        {
            get
            {
                string speedUnitKey = string.Format("SpeedUnit{0}", AppConfig.GetInstance.Unit);
                string alarmConfigSpeed = string.Format("{0}({1})", GetLanguageName("ReportingPlugin", "reportColspeedAlarmConfigSpeed"), GetLanguageName("ReportingPlugin", speedUnitKey));
                return alarmConfigSpeed;
            }
        }
        /// <summary>
        /// The telemetry headers use keys with a "telemetry" prefix and are used only by
        /// TelemetryLog.
        /// </summary>
        public static string TelemetryReportColumnSender
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnSender");
            }
        }

        public static string TelemetryReportColumnReportTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnReportTime");
            }
        }

        public static string TelemetryReportColumnGPSTime
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnGPSTime");
            }
        }
        public static string TelemetryReportColumnLongitude
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnLongitude");
            }
        }

        public static string TelemetryReportColumnLatitude
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnLatitude");
            }
        }

        /// <summary>
        /// Builds the same "&lt;text&gt;(&lt;unit&gt;)" shape as the overspeed headers, with the
        /// unit key formed inline from AppConfig.Unit.
        /// </summary>
        public static string TelemetryReportColumnSpeed
        {
            get
            {
                return string.Format("{0}({1})", GetLanguageName("ReportingPlugin", "telemetryReportColumnSpeed"), GetLanguageName("ReportingPlugin", string.Format("SpeedUnit{0}", AppConfig.GetInstance.Unit)));
            }
        }
        public static string TelemetryReportColumnStatus
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnStatus");
            }
        }

        public static string TelemetryReportColumnMessage
        {
            get
            {
                return GetLanguageName("ReportingPlugin", "telemetryReportColumnMessage");
            }
        }



    }
    /// <summary>
    /// 短消息查询日志类
    /// </summary>
	public class MessageLog
	{
        /// <summary>
        /// The message report has six columns: serial, sender, receiver, send time, content and
        /// type.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string ReportColumnSerial { get; set; }


        [CsvColumnAttribute(Name = "ReportColumnSendName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string ReportColumnSendName { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnRecieveName", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string ReportColumnRecieveName { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnSendTime", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string ReportColumnSendTime { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnTMContent", ResourceType = typeof(LanguageName), FieldIndex = 5)]
        public string ReportColumnTMContent { get; set; }

        [CsvColumnAttribute(Name = "ReportColumnTMType", ResourceType = typeof(LanguageName), FieldIndex = 6)]
        public string ReportColumnTMType { get; set; }
	}
	/// <summary>
	/// 超速日志
	/// </summary>
	public class OverSpeedLog
	{
    /// <summary>
    /// Overspeed rows have seven columns. Columns 6 and 7 get unit-bearing headers, while their
    /// values are plain strings that the caller must express in the same unit.
    /// </summary>
    [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
    public string ReportColumnSerial { get; set; }


    [CsvColumnAttribute(Name = "ReportColAlarmName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
    public string ReportColAlarmName { get; set; }

    [CsvColumnAttribute(Name = "ReportColspeedAlarmStatus", ResourceType = typeof(LanguageName), FieldIndex = 3)]
    public string ReportColspeedAlarmStatus { get; set; }

    [CsvColumnAttribute(Name = "ReportColAlarmTime", ResourceType = typeof(LanguageName), FieldIndex = 4)]
    public string ReportColAlarmTime { get; set; }

    [CsvColumnAttribute(Name = "ReportColspeedUnAlarmTime", ResourceType = typeof(LanguageName), FieldIndex = 5)]
    public string ReportColspeedUnAlarmTime { get; set; }

    [CsvColumnAttribute(Name = "ReportColspeedAlarmSpeed", ResourceType = typeof(LanguageName), FieldIndex = 6)]
    public string ReportColspeedAlarmSpeed { get; set; }

    [CsvColumnAttribute(Name = "ReportColspeedAlarmConfigSpeed", ResourceType = typeof(LanguageName), FieldIndex = 7)]
    public string ReportColspeedAlarmConfigSpeed { get; set; }
	}
	/// <summary>
	/// 终端状态
	/// </summary>
	public class RRSLog
	{
    /// <summary>
    /// Device status rows have four columns: serial, device name, time and status.
    /// </summary>
    [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
    public string ReportColumnSerial { get; set; }

    [CsvColumnAttribute(Name = "ReportColumnDevName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
    public string ReportColumnDevName { get; set; }

    [CsvColumnAttribute(Name = "ReportColumnTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
    public string ReportColumnTime { get; set; }

    [CsvColumnAttribute(Name = "ReportColumnSatus", ResourceType = typeof(LanguageName), FieldIndex = 4)]
    public string ReportColumnSatus { get; set; }
	}
	/// <summary>
	/// 报警日志类
	/// </summary>
	public class AlarmLog
	{
    /// <summary>
    /// Alarm rows reuse the alarm name and time headers that OverSpeedLog and EmgLog also use, then
    /// add rule and content.
    /// </summary>
    [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
    public string ReportColumnSerial { get; set; }

    [CsvColumnAttribute(Name = "ReportColAlarmName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
    public string ReportColAlarmName { get; set; }

    [CsvColumnAttribute(Name = "ReportColAlarmTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
    public string ReportColAlarmTime { get; set; }

    [CsvColumnAttribute(Name = "ReportColAlarmRule", ResourceType = typeof(LanguageName), FieldIndex = 4)]
    public string ReportColAlarmRule { get; set; }

    [CsvColumnAttribute(Name = "ReportColAlarmContent", ResourceType = typeof(LanguageName), FieldIndex = 5)]
    public string ReportColAlarmContent { get; set; }
	}
	/// <summary>
	/// 紧急呼叫掷日志类
	/// </summary>
	public class EmgLog
	{
        /// <summary>
        /// Column order comes from FieldIndex, not declaration order: the lock columns (4, 5) come
        /// before the deal columns (6, 7), although LanguageName declares the deal headers first.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string ReportColumnSerial { get; set; }

        [CsvColumnAttribute(Name = "ReportColAlarmName", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string ReportColAlarmName { get; set; }

        [CsvColumnAttribute(Name = "ReportColAlarmTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string ReportColAlarmTime { get; set; }

        [CsvColumnAttribute(Name = "ReportColEmgLocker", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string ReportColEmgLocker { get; set; }

        [CsvColumnAttribute(Name = "ReportColEmgLockTime", ResourceType = typeof(LanguageName), FieldIndex = 5)]
        public string ReportColEmgLockTime { get; set; }

        [CsvColumnAttribute(Name = "ReportColEmgDealManID", ResourceType = typeof(LanguageName), FieldIndex = 6)]
        public string ReportColEmgDealManID { get; set; }

        [CsvColumnAttribute(Name = "ReportColEmgDealTime", ResourceType = typeof(LanguageName), FieldIndex = 7)]
        public string ReportColEmgDealTime { get; set; }
	}


    /// <summary>
    /// 现场录音日志类
    /// </summary>
    public class TelemetryLog
    {
        /// <summary>
        /// Telemetry rows have nine columns, and only column 1 shares a header with the other
        /// reports.
        /// </summary>
        [CsvColumnAttribute(Name = "ReportColumnSerial", ResourceType = typeof(LanguageName), FieldIndex = 1)]
        public string ReportColumnSerial { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnSender", ResourceType = typeof(LanguageName), FieldIndex = 2)]
        public string TelemetryReportColumnSender { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnReportTime", ResourceType = typeof(LanguageName), FieldIndex = 3)]
        public string TelemetryReportColumnReportTime { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnGPSTime", ResourceType = typeof(LanguageName), FieldIndex = 4)]
        public string TelemetryReportColumnGPSTime { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnLongitude", ResourceType = typeof(LanguageName), FieldIndex = 5)]
        public string TelemetryReportColumnLongitude { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnLatitude", ResourceType = typeof(LanguageName), FieldIndex = 6)]
        public string TelemetryReportColumnLatitude { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnSpeed", ResourceType = typeof(LanguageName), FieldIndex = 7)]
        public string TelemetryReportColumnSpeed { get; set; }

        [CsvColumnAttribute(Name = "TelemetryReportColumnStatus", ResourceType = typeof(LanguageName), FieldIndex = 8)]
        public string TelemetryReportColumnStatus { get; set; }

        /// <summary>
        /// As the last field, FieldIndex 9 makes the message the rightmost column.
        /// </summary>
        [CsvColumnAttribute(Name = "TelemetryReportColumnMessage", ResourceType = typeof(LanguageName), FieldIndex = 9)]
        public string TelemetryReportColumnMessage { get; set; }
    }


}

/*
 * Defines plain data holders for radio-related messages: over-speed alarms, telemetry requests and
 * responses, text message sending, and terminal wake-up. Each type only stores values through
 * auto-properties, so unset strings are null, unset numbers 0 and unset flags false. Most derive
 * from BusinessData; OverSpeedAlarmInfo does not, and it adds the radio alias plus the cancel time
 * and description to the fields of OverSpeedAlarmReport. Speeds, alarm status and times in the
 * over-speed types are kept as strings, with no parsing or checking here.
 */
using System;

namespace BusinessCenter
{
    #region OverSpeed

    /// <summary>
    /// 超速报警报告
    /// </summary>
    public class OverSpeedAlarmReport : BusinessData
    {
        /// <summary>
        /// 报警标志
        /// </summary>
        public String AlarmGUID { get; set; }

        /// <summary>
        /// 电台标志
        /// </summary>
        public String RadioGUID { get; set; }

        /// <summary>
        /// 电台ID
        /// </summary>
        public String RadioID { get; set; }

        /// <summary>
        /// 报警状态 -- 0 : 报警;1 : 取消报警
        /// </summary>
        public String AlarmStatus { get; set; }

        /// <summary>
        /// 配置速度
        /// </summary>
        public String CfgMaxSpeed { get; set; }

        /// <summary>
        /// 报警速度
        /// </summary>
        public String AlarmSpeed { get; set; }

        /// <summary>
        /// 当前时间
        /// </summary>
        public String AlarmTime { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public String AlarmDesp { get; set; }

    }

    /// <summary>
    /// 超速报警信息
    /// </summary>
    public class OverSpeedAlarmInfo
    {
        /// <summary>
        /// 报警标志
        /// </summary>
        public String AlarmGUID { get; set; }

        /// <summary>
        /// 电台标志
        /// </summary>
        public String RadioGUID { get; set; }

        /// <summary>
        /// 电台ID
        /// </summary>
        public String RadioID { get; set; }

        /// <summary>
        /// 电台名称
        /// </summary>
        public String RadioAlias { get; set; }

        /// <summary>
        /// 报警状态 -- 0 : 报警;1 : 取消报警
        /// </summary>
        public String AlarmStatus { get; set; }

        /// <summary>
        /// 配置速度
        /// </summary>
        public String CfgMaxSpeed { get; set; }

        /// <summary>
        /// 报警速度
        /// </summary>
        public String AlarmSpeed { get; set; }

        /// <summary>
        /// 报警当前时间
        /// </summary>
        public String AlarmTime { get; set; }

        /// <summary>
        /// 报警描述
        /// </summary>
        public String AlarmDesp { get; set; }

        /// <summary>
        /// 取消报警当前时间
        /// </summary>
        public String UnAlarmTime { get; set; }

        /// <summary>
        /// 取消报警当前描述
        /// </summary>
        public String UnAlarmDesp { get; set; }

    }

    #endregion OverSpeed

    #region 遥毙遥晕

    /// <summary>
    /// 遥毙遥晕请求信息
    /// </summary>
    public class TelemetryBusinessData : BusinessData
    {
        public TelemetryBusinessData()
        { }

        /// <summary>
        /// The request carries master, target and telemetry identity plus operation and
        /// description; Result sits on the request type as well as on the response type.
        /// </summary>
        public String MasterGUID { get; set; }

        public String TargetID { get; set; }

        public String TelemetryGUID { get; set; }

        /// <summary>
        /// CallType is an enum, so an unset value is its default, the member numbered 0.
        /// </summary>
        public CallType enumCallType { get; set; }

        public String VIO { get; set; }

        /// <summary>
        /// Operation and Description are free strings; nothing here restricts their values.
        /// </summary>
        public String Operation { get; set; }

        public String Description { get; set; }

        public String Result { get; set; }
    }

    /// <summary>
    /// 终端遥毙遥晕响应信息
    /// </summary>
    public class TelemeteryReponseBusinessData : BusinessData
    {
        /// <summary>
        /// Response record that adds radio name, VIO1 to VIO6, message text, status and a position
        /// fix (GPS type, speed, direction, longitude, latitude, time) to the request's identity
        /// fields.
        /// </summary>
        public TelemeteryReponseBusinessData()
        { }

        public String MasterGUID { get; set; }

        public String RadioName { get; set; }

        public String TargetID { get; set; }

        public CallType enumCallType { get; set; }

        public String Result { get; set; }

        /// <summary>
        /// 定位ID或者开关量
        /// </summary>
        public String VIO { get; set; }

        public String VIO1 { get; set; }

        public String VIO2 { get; set; }

        public String VIO3 { get; set; }

        public String VIO4 { get; set; }

        public String VIO5 { get; set; }

        public String VIO6 { get; set; }

        public String MsgText { get; set; }

        public Int32 Status { get; set; }

        public Int32 GpsType { get; set; }

        /// <summary>
        /// Speed, Longitude and Latitude are doubles while Direction is an Int32; no unit or range
        /// is enforced here.
        /// </summary>
        public Double Speed { get; set; }

        public Int32 Direction { get; set; }

        public Double Longitude { get; set; }

        public Double Latitude { get; set; }

        /// <summary>
        /// Written as System.DateTime because the property itself is named DateTime; left unset it
        /// holds DateTime.MinValue.
        /// </summary>
        public System.DateTime DateTime { get; set; }
    }

    #endregion

    #region 短信

    /// <summary>
    /// 短信发送的数据
    /// </summary>
    public class SendMessageBusinessData : BusinessData
    {
        public SendMessageBusinessData()
        { }

        public string EquipmentGUID { get; set; }

        /// <summary>
        /// EquipmentType is a plain int with no enum or range check.
        /// </summary>
        public int EquipmentType { get; set; }

        public string SendTextContent { get; set; }

        public string TipsString { get; set; }

        public string ControlName { get; set; }

        public string TargetName { get; set; } //发送目标名称

        /// <summary>
        /// 页面未读消息数量
        /// </summary>
        public string NotReadTMCount { get; set; }

        /// <summary>
        /// 当前插件名称
        /// </summary>
        public string CurrentPluginName { get; set; }
        /// <summary>
        /// 控件发送状态  
        /// </summary>
        public bool IsSending { get; set; }
    }

    #endregion

    #region 唤醒终端

    /// <summary>
    /// Wake-up request that identifies the master by GUID and the radio by an integer RadioID, plus
    /// a lock user and a description.
    /// </summary>
    public class WakeUpRequestBusinessData : BusinessData
    {
        public WakeUpRequestBusinessData()
        { }

        public string MasterGUID { get; set; }

        /// <summary>
        /// RadioID is an int here, whereas the telemetry types carry the target as a string
        /// TargetID.
        /// </summary>
        public int RadioID { get; set; }

        public int Status { get; set; }

        public string LockUser { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Wake-up reply with the same master, radio and status fields as the request, and Result in
    /// place of LockUser and Description.
    /// </summary>
    public class WakeUpResponseBusinessData : BusinessData
    {
        public WakeUpResponseBusinessData()
        { }

        public string MasterGUID { get; set; }

        public int RadioID { get; set; }

        public int Status { get; set; }

        public string Result { get; set; }
    }

    #endregion

}

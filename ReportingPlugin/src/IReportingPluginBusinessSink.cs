/*
 * Declares the callbacks through which the business side hands results and events back to the
 * plugin's user. Count queries answer with the guid, a result string and a count. List queries
 * answer with the guid, a batch of rows and an isLast flag. The remaining callbacks report media
 * recording, connection, language and export events.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace ReportingPlugin
{
    public interface IReportingPluginBusinessSink
    {
        #region LOG查询
        /// <summary>
        /// LOG记录数查询
        /// </summary>
        ///<param name="guid">函数调用序列号</param>
        ///<param name="result">函数调用结果，字符串通过GetString转换</param>
        ///<param name="count">记录数</param>
        void LogRecordCountQueryResponse(string guid, string result, int count);

        /// <summary>
        /// LOG记录查询
        /// </summary>
        /// <param name="guid">函数调用序列号</param>
        /// <param name="DataList">LOG文件名队列</param>
        void LogRecordQueryResponse(string guid, ReceiveTMDataList DataList, bool isLast);
        #endregion


        #region GeofencingAlarm查询回复
        /// <summary>
        /// GeofencingAlarm查询回复
        /// </summary>
        void GeofencingAlarmCountQueryResponse(string guid, string result, int count);

        /// <summary>
        /// GeofencingAlarm查询回复
        /// </summary>
        void GeofencingAlarmQueryResponse(string guid, ReceiveAlarmDataList DataList, bool isLast);

        #endregion


        #region 超速报警查询回复
        /// <summary>
        /// Over-speed replies follow the same guid, result, count and row-list pattern as the log
        /// and geofencing replies.
        /// </summary>
        void OverSpeedAlarmCountQueryResponse(string guid, string result, int count);
        void OverSpeedAlarmPageQueryResponse(string guid, List<OverSpeedAlarmInfo> DataList, bool isLast);
        #endregion


        #region 紧急报警查询回复
        void EmergencyAlarmCountQueryResponse(string guid, string result, int count);
        
        /// <summary>
        /// Emergency rows use the same guid and isLast pairing as the other list replies, under a
        /// name without the Response suffix.
        /// </summary>
        void EmergencyAlarmList(string guid, List<EmgAlarmInfo> DataList, bool isLast);
        #endregion

        //协议相关
        void Media_Record_ACK(string guid, string Result, int SessionID, uint port, string ip,int VocGainLevel);
        /// <summary>
        /// Unlike the guid-keyed replies, this one is keyed by the SessionID that
        /// CMEDIARecordConfirm also takes.
        /// </summary>
        void Media_RecordTransEnd(int SessionID, string Status);
        /// <summary>
        /// 通知界面查询条件的展示
        /// </summary>
        void ReportQueryCondition(ReportingPluginBusinessRequest paras);
        /// <summary>
        /// 通知界面查询数据的展示(点击查询按钮)
        /// </summary>
        void ReportQuerySelect(ReportingPluginBusinessRequest paras);
        void HaveReConnectionEvent(bool isConnceted);

        void OnLanguageChange();
        void StopExportExcel();
    }

}

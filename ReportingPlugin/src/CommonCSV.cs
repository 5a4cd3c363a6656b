/*
 * Exports report query results held in a DataTable to a tab-separated text file. ExportCsv parses
 * the query type string into QueryEnum and hands the table to one of eight converters. Each
 * converter copies cells by column position into a list of typed records and writes that list
 * through CsvContext, using the file name and file description set up in the constructor. Null
 * cells become empty text, and date cells are reparsed and rewritten with the configured time
 * format. Whether the export succeeds or throws, BusinessCenter receives a "ReportExportFinished"
 * request and a log entry; on failure, a localized failure text is sent as well.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using BusinessCenter;
using ClientConfig;
using Calviria.Common.LINQtoCSV;
using System.Data;
using System.Windows.Forms;

namespace ReportingPlugin
{
    /// <summary>
    /// 报表导出为CSV
    /// </summary>
    public class CommonCSV
    {
        /// <summary>
        /// Built once in the constructor with the header row turned on, and passed to every
        /// converter's Write call, so all report types share the same separator, culture and
        /// encoding.
        /// </summary>
        private CsvFileDescription ContentFileDescription;
        /// <summary>
        /// Every converter writes to this path, so each export from one instance targets the same
        /// file.
        /// </summary>
        string _fileName = "";

        /// <summary>
        /// 导出格式编码
        /// </summary>
        System.Text.Encoding ExportEncoding = Encoding.Unicode;

        public CommonCSV(string filename)
        {
            // Field initializers run before the constructor body, so ExportEncoding already holds
            // Encoding.Unicode when CreateCsvFileDescription reads it.
            ContentFileDescription = CreateCsvFileDescription(true);
            _fileName = filename;
        }

        /// <summary>
        /// 创建CsvFileDescription
        /// </summary>
        /// <param name="HasHeader"></param>
        /// <returns></returns>
        private CsvFileDescription CreateCsvFileDescription(bool HasHeader)
        {
            string specifiedTimeFormat = string.Empty;
            CultureInfo specifiedCulture = null;
            // The culture is taken once, when the instance is created, so a later change to
            // CurrentCulture does not affect this instance's file description.
            specifiedCulture = CultureInfo.CurrentCulture;

            // Fields are separated by a tab character, not a comma, and are not all quoted; the
            // file is written in Unicode encoding.
            CsvFileDescription fd = new CsvFileDescription
            {
                EnforceCsvColumnAttribute = true,
                QuoteAllFields = false,
                SeparatorChar = '\t',
                FirstLineHasColumnNames = HasHeader,
                FileCultureInfo = specifiedCulture,
                TextEncoding = ExportEncoding
            };
            return fd;
        }

        /// <summary>
        /// queryType must be a QueryEnum member name or a numeric string. Any other text, or null,
        /// makes Enum.Parse throw, and the catch below handles it. A number with no matching
        /// member, such as "99", parses without error and reaches the default case.
        /// </summary>
        public void ExportCsv(string queryType, DataTable data)
        {
            try
            {
                QueryEnum type = (QueryEnum)Enum.Parse(typeof(QueryEnum), queryType);
                switch (type)
                {
                    case QueryEnum.Call:
                        this.ToCallLog(data);
                        break;
                    case QueryEnum.Message:
                        this.ToMessageLog(data);
                        break;
                    case QueryEnum.RRS:
                        this.ToRRSLog(data);
                        break;
                    case QueryEnum.RegionAlarm:
                        this.ToAlarmLog(data);
                        break;
                    case QueryEnum.Emegency:
                        this.ToEmeLog(data);
                        break;
                    case QueryEnum.All:
                        this.ToAllLog(data);
                        break;
                    case QueryEnum.OverSpeed:
                        this.ToOverSpeedLog(data);
                        break;
                    case QueryEnum.Telemetry:
                        this.ToTelemetryLog(data);
                        break;
                    // An unmatched type writes no file, yet the code below still sends the
                    // finished notice and logs "Success!".
                    default:
                        break;
                }
                // This is sent only after the converter's Write has returned, so listeners learn
                // that the export has ended.
                ReportingPluginBusinessRequest m_BusinessData = new ReportingPluginBusinessRequest();
                m_BusinessData.SetCommandGUID(GlobalCommandName.GUID);
                m_BusinessData.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(m_BusinessData);
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotCSV", 4, "Success!");
            }
            catch (Exception e)
            {
                // The same finished request is sent on failure, so listeners get the end-of-export
                // signal in both cases.
                ReportingPluginBusinessRequest m_BusinessData = new ReportingPluginBusinessRequest();
                m_BusinessData.SetCommandGUID(GlobalCommandName.GUID);
                m_BusinessData.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(m_BusinessData);
                // The full exception text, including the stack trace, goes to the log.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotCSV", 4, e.ToString());
                // A second request then carries the localized "ExportFailed" text in ShowText.
                MainInitSuccessBusinessData businessData = new MainInitSuccessBusinessData();
                businessData.SetCommandGUID(GlobalCommandName.GUID);
                businessData.SetCommandName("ConfigSetSaveSuccess");
                businessData.ShowText = GetLanguageName("ReportingPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(businessData);
            }
        }

        /// <summary>
        /// 转换为超速报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToOverSpeedLog(DataTable data)
        {
            // Reads columns 0 to 6 by position, so the table must keep this column order. A table
            // with fewer than seven columns throws, and ExportCsv's catch handles it. An empty
            // table still calls Write with an empty list.
            DataTable dt = data;
            List<OverSpeedLog> list = new List<OverSpeedLog>();
            OverSpeedLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new OverSpeedLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColAlarmName = DataRowToString(dr[1]);
                itemLog.ReportColspeedAlarmStatus = DataRowToString(dr[2]);
                // Columns 3 and 4 are times and are reformatted; the two speed columns are copied
                // as plain text.
                itemLog.ReportColAlarmTime = DataRowToDataTimeString(dr[3]);
                itemLog.ReportColspeedUnAlarmTime = DataRowToDataTimeString(dr[4]);
                itemLog.ReportColspeedAlarmSpeed = DataRowToString(dr[5]);
                itemLog.ReportColspeedAlarmConfigSpeed = DataRowToString(dr[6]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            // Write replaces any existing file at _fileName rather than appending to it.
            cc.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转换为全报报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToAllLog(DataTable data)
        {
            // Expects four columns in order: serial, module name, time (index 2, reformatted) and
            // content.
            DataTable dt = data;
            List<AllLog> list = new List<AllLog>();
            AllLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new AllLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);

                itemLog.ReportColumnModuleName = DataRowToString(dr[1]);
                itemLog.ReportColumnTime = DataRowToDataTimeString(dr[2]);
                itemLog.ReportColumnContent = DataRowToString(dr[3]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转换为应急报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToEmeLog(DataTable data)
        {
            // Expects seven columns; indexes 2, 4 and 6 are times, and the rest are copied as
            // text.
            DataTable dt = data;
            List<EmgLog> list = new List<EmgLog>();
            EmgLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new EmgLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColAlarmName = DataRowToString(dr[1]);
                itemLog.ReportColAlarmTime = DataRowToDataTimeString(dr[2]);
                itemLog.ReportColEmgLocker = DataRowToString(dr[3]);
                itemLog.ReportColEmgLockTime = DataRowToDataTimeString(dr[4]);
                itemLog.ReportColEmgDealManID = DataRowToString(dr[5]);
                itemLog.ReportColEmgDealTime = DataRowToDataTimeString(dr[6]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转换为区域报警格式
        /// </summary>
        /// <param name="data"></param>
        private void ToAlarmLog(DataTable data)
        {
            // Expects five columns; only index 2 is a time.
            DataTable dt = data;
            List<AlarmLog> list = new List<AlarmLog>();
            AlarmLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new AlarmLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColAlarmName = DataRowToString(dr[1]);
                itemLog.ReportColAlarmTime = DataRowToDataTimeString(dr[2]);
                itemLog.ReportColAlarmRule = DataRowToString(dr[3]);
                itemLog.ReportColAlarmContent = DataRowToString(dr[4]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }


         /// <summary>
        /// 转换为遥测报告格式
        /// </summary>
        /// <param name="data"></param>
         private void ToTelemetryLog(DataTable data)
         {
             // Expects nine columns; indexes 2 and 3 are times. Longitude, latitude and speed are
             // copied as text from ToString under the current culture, so a numeric cell holding
             // 12.5 could appear as "12,5" where the culture uses a comma for decimals.
             DataTable dt = data;
             List<TelemetryLog> list = new List<TelemetryLog>();
             TelemetryLog itemLog;
             foreach (DataRow dr in dt.Rows)
             {
                 itemLog = new TelemetryLog();
                 itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                 itemLog.TelemetryReportColumnSender = DataRowToString(dr[1]);
                 itemLog.TelemetryReportColumnReportTime = DataRowToDataTimeString(dr[2]);
                 itemLog.TelemetryReportColumnGPSTime = DataRowToDataTimeString(dr[3]);
                 itemLog.TelemetryReportColumnLongitude = DataRowToString(dr[4]);
                 itemLog.TelemetryReportColumnLatitude = DataRowToString(dr[5]);
                 itemLog.TelemetryReportColumnSpeed = DataRowToString(dr[6]);
                 itemLog.TelemetryReportColumnStatus = DataRowToString(dr[7]);
                 itemLog.TelemetryReportColumnMessage = DataRowToString(dr[8]);
                 list.Add(itemLog);
             }
             CsvContext cc = new CsvContext();
             cc.Write(list, _fileName, ContentFileDescription);
         }

        /// <summary>
        /// 转换为注册报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToRRSLog(DataTable data)
        {
            // Expects four columns: serial, device name, time (index 2) and status.
            DataTable dt = data;
            List<RRSLog> list = new List<RRSLog>();
            RRSLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new RRSLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColumnDevName = DataRowToString(dr[1]);
                itemLog.ReportColumnTime = DataRowToDataTimeString(dr[2]);
                itemLog.ReportColumnSatus = DataRowToString(dr[3]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转换为短信报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToMessageLog(DataTable data)
        {
            // Expects six columns; only index 3, the send time, is reformatted.
            DataTable dt = data;
            List<MessageLog> list = new List<MessageLog>();
            MessageLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new MessageLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColumnSendName = DataRowToString(dr[1]);
                itemLog.ReportColumnRecieveName = DataRowToString(dr[2]);
                itemLog.ReportColumnSendTime = DataRowToDataTimeString(dr[3]);
                itemLog.ReportColumnTMContent = DataRowToString(dr[4]);
                itemLog.ReportColumnTMType = DataRowToString(dr[5]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }

        private string DataRowToString(object dr)
        {
            // Both a null reference and DBNull, which a DataTable uses for missing values, become
            // an empty string; any other value uses its own ToString under the current culture.
            if (dr == null || dr == DBNull.Value)
                return string.Empty;
            return dr.ToString();
        }

        /// <summary>
        /// DataTime数据格式转换为string
        /// </summary>
        /// <param name="dr">row object</param>
        /// <returns>DataTime string</returns>
        private string DataRowToDataTimeString(object dr)
        {
            if (dr == null || dr == DBNull.Value)
                return "";
            // MinValue acts as the "no date" marker. If TryParse fails, it leaves tt at MinValue,
            // so text that is not a date becomes "".
            DateTime tt = DateTime.MinValue;
            // A DateTime cell is turned into text and parsed back, both under the current culture,
            // so a valid date survives the round trip. A cell holding something like "abc" fails
            // to parse and yields "".
            DateTime.TryParse(dr.ToString(), out tt);
            // A cell that really holds DateTime.MinValue also comes out empty, because it cannot
            // be told apart from a failed parse.
            if (tt.Equals(DateTime.MinValue))
                return "";
            // The output pattern comes from AppConfig.TimeFormat, so every time column in every
            // report type shares one format.
            return tt.ToString(AppConfig.GetInstance.TimeFormat);
        }

        /// <summary>
        /// 转换为通话报告格式
        /// </summary>
        /// <param name="data"></param>
        private void ToCallLog(DataTable data)
        {
            // Expects six columns. Index 4, the begin time, is reformatted, while index 5, the
            // span, is copied as plain text and is not treated as a time.
            DataTable dt = data;
            List<CallLog> list = new List<CallLog>();
            CallLog itemLog;
            foreach (DataRow dr in dt.Rows)
            {
                itemLog = new CallLog();
                itemLog.ReportColumnSerial = DataRowToString(dr[0]);
                itemLog.ReportColumnCallFrom = DataRowToString(dr[1]);
                itemLog.ReportColumnCalled = DataRowToString(dr[2]);
                itemLog.ReportColumnCallType = DataRowToString(dr[3]);
                itemLog.ReportColumnBeginTime = DataRowToDataTimeString(dr[4]);
                itemLog.ReportColumnSpanTime = DataRowToString(dr[5]);
                list.Add(itemLog);
            }
            CsvContext cc = new CsvContext();
            cc.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// Looks up the text for the given plugin and key in the configured language; ExportCsv
        /// uses it only for the failure message.
        /// </summary>
        string GetLanguageName(string modelName, string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }
    }
}

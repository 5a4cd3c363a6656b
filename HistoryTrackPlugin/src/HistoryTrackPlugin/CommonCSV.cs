/*
 * Exports a DataTable of GPS history rows to a tab-separated, UTF-16 text file through LINQtoCSV,
 * then reports the outcome. ExportCsv maps each row by column position into a HistoryLog, writes
 * the list with the settings built once in the constructor, and afterwards sends the
 * "HistoryThrackExportedEnd" notice on success and on ordinary failure. A failure also puts a
 * localized "ExportFailed" message on screen; a thread abort only logs the cancellation.
 */
using System;
using System.Collections.Generic;
using Calviria.Common.LINQtoCSV;
using System.Globalization;
using System.Text;
using System.Data;
using BusinessCenter;
using ClientConfig;
namespace HistoryTrackPlugin
{
    /// <summary>
    /// 通用的文件管理器
    /// </summary>
    public class CommonCSV
    {
        /// <summary>
        /// Built once per instance; every export from this object uses the same separator, header
        /// and encoding settings.
        /// </summary>
        private CsvFileDescription ContentFileDescription;
        private String _fileName = "";
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so the output file is two bytes per character.
        /// </summary>
        private Encoding ExportEncoding = Encoding.Unicode;
        public CommonCSV(String filename)
        {
            ContentFileDescription = CreateCsvFileDescription(true);
            _fileName = filename;
        }

        /// <summary>
        /// 导出CSV
        /// </summary>
        /// <param name="HasHeader"></param>
        /// <returns></returns>
        private CsvFileDescription CreateCsvFileDescription(Boolean HasHeader)
        {
            // Numbers and dates written to the file follow the current UI culture, so the same
            // data can differ between machines.
            CultureInfo FileCulture = System.Globalization.CultureInfo.CurrentCulture;
            CsvFileDescription inputFileDescription = new CsvFileDescription
            {
                EnforceCsvColumnAttribute = true,
                QuoteAllFields = false,
                SeparatorChar = '\t',
                FirstLineHasColumnNames = HasHeader,
                FileCultureInfo = FileCulture,
                TextEncoding = ExportEncoding

            };
            return inputFileDescription;
        }

        /// <summary>
        /// A table with fewer than nine columns throws inside ToHistoryLog; that lands in the
        /// general catch, which still sends the end notice and shows the failure text.
        /// </summary>
        public void ExportCsv(DataTable data)
        {
            try
            {
                ToHistoryLog(data);
                GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackExportedEnd");
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ExprotCSV", (int)LogGrade.Log, "Success!");
            }
            catch (System.Threading.ThreadAbortException)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ThreadAbortException", (int)LogGrade.Log, "取消导出成功");
            }
            catch (Exception e)
            {
                GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackExportedEnd");
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ExportCsv", (int)LogGrade.Warning, e.ToString());
                // The failure text travels in a message reusing the "ConfigSetSaveSuccess" command
                // name, carrying ShowText for display.
                BusinessCenter.MainInitSuccessBusinessData data1 = new BusinessCenter.MainInitSuccessBusinessData();
                data1.SetCommandGUID(BusinessCenter.GlobalCommandName.GUID);
                data1.SetCommandName("ConfigSetSaveSuccess");
                data1.ShowText = GetLanguageName("HistoryTrackPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(data1);
            }
        }

        private String GetLanguageName(String modelName, String key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// Column order is fixed: 0 radio ID, 1 name, 2 GPS time, 3 longitude, 4 latitude, 5 speed,
        /// 6 direction, 7 type, 8 content; any extra columns are ignored.
        /// </summary>
        private void ToHistoryLog(DataTable data)
        {
            DataTable table = data;
            List<HistoryLog> outputs = new List<HistoryLog>();
            foreach (DataRow dr in table.Rows)
            {
                HistoryLog content = new HistoryLog();
                content.RecordTitle_RadioID = DataRowToString(dr[0]);
                content.RecordTitle_RadioName = DataRowToString(dr[1]);
                content.RecordTitle_GPSDateTime = DataRowToDataTimeString(dr[2]);
                content.RecordTitle_Longitude = DataRowToString(dr[3]);
                content.RecordTitle_Latitude = DataRowToString(dr[4]);
                content.RecordTitle_Speed = DataRowToString(dr[5]);
                content.RecordTitle_Dricetion = DataRowToString(dr[6]);
                content.RecordTitle_GpsType = DataRowToString(dr[7]);
                content.RecordTitle_GpsContent = DataRowToString(dr[8]);
                outputs.Add(content);
            }
            CsvContext context = new CsvContext();
            // All rows are collected before this single write, so nothing reaches the file if a
            // row fails to convert.
            context.Write(outputs, _fileName, ContentFileDescription);

        }

        /// <summary>
        /// Null and DBNull both become an empty string, so missing cells export as empty fields
        /// instead of throwing.
        /// </summary>
        private String DataRowToString(Object dr)
        {
            if (dr == null || dr == System.DBNull.Value)
            {
                return String.Empty;
            }
            else
            {
                return dr.ToString();
            }
        }
        private String DataRowToDataTimeString(Object dr)
        {
            if (dr == null || dr == System.DBNull.Value)
            {
                return String.Empty;
            }
            else
            {
                // TryParse leaves MinValue when it fails, so an unparseable value such as "abc"
                // and a real MinValue both export as an empty field.
                DateTime dtGps = DateTime.MinValue;
                DateTime.TryParse(dr.ToString(), out dtGps);
                if (dtGps.Equals(DateTime.MinValue))
                {
                    return String.Empty;
                }
                else
                {
                    // Parsed with the current culture, then rewritten in a fixed 24-hour
                    // year-month-day layout so the exported column does not depend on the source
                    // format.
                    return dtGps.ToString("yyyy-MM-dd HH:mm:ss");
                }

            }
        }
    }
}

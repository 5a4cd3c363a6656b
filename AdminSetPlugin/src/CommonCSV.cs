/*
 * Writes a DataTable to a tab-separated text file through LINQtoCSV and then opens it. The
 * constructor fixes the target path and one shared CsvFileDescription. ExportCsv picks ToRadio or
 * ToGroup from a query-type string; each copies the rows by column position into typed records and
 * writes them with CsvContext. Cell values pass through DataRowToString, so database nulls become
 * empty text. A failure is logged, announced as a finished report export and returned as false
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using BusinessCenter;
using ClientConfig;
using Calviria.Common.LINQtoCSV;

namespace AdminSetPlugin
{
    /// <summary>
    /// csv 公共类
    /// </summary>
    public class CommonCSV
    {
        /// <summary>
        /// Built once in the constructor with a header line, and reused by every write from this
        /// instance.
        /// </summary>
        private CsvFileDescription ContentFileDescription;
        private string _fileName = "";
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian; the description below takes it as the file's
        /// text encoding.
        /// </summary>
        System.Text.Encoding ExportEncoding = System.Text.Encoding.Unicode;

        /// <summary>
        /// 构造时初始文件名
        /// </summary>
        /// <param name="filename"></param>
        public CommonCSV(string filename)
        {
            // The description does not depend on the path, so it can be built before _fileName is
            // set.
            ContentFileDescription = this.CreateCsvFileDescription(true);
            _fileName = filename;
        }

        /// <summary>
        /// 生成CsvFileDescription
        /// </summary>
        /// <param name="HasHeader">是否带表头</param>
        /// <returns></returns>
        private CsvFileDescription CreateCsvFileDescription(bool HasHeader)
        {

            string sep = string.Empty;
            System.Globalization.CultureInfo cultureInfo = null; ;
            // The culture follows the running machine, so numbers and dates written through this
            // description use the local format.
            cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            ////' 定义Csv内容 
            CsvFileDescription fileDescription = new CsvFileDescription
            {
                EnforceCsvColumnAttribute = true,
                QuoteAllFields = false,
                SeparatorChar = '\t',        //制表符
                FirstLineHasColumnNames = HasHeader,
                FileCultureInfo = cultureInfo,
                TextEncoding = this.ExportEncoding
            };

            // The returned description makes LINQtoCSV write only properties marked with a
            // CsvColumn attribute, separate them with tabs, and quote a field only when its
            // content needs it.
            return fileDescription;
        }

        /// <summary>
        /// 导成csv
        /// </summary>
        /// <param name="queryType"></param>
        /// <param name="data"></param>
        public bool ExportCsv(string queryType, DataTable data)
        {
            try
            {
                // "1" selects the 13-column radio layout and "0" the 3-column group layout. Any
                // other value writes nothing, yet a file already at _fileName is still opened and
                // true is returned.
                switch (queryType)
                {
                    case "1":
                        ToRadio(data);
                        break;
                    case "0":
                        ToGroup(data);
                        break;
                    default:
                        break;
                }

                // Opens the exported file with its associated program; the existence check skips
                // this when no file is at the path.
                if (System.IO.File.Exists(this._fileName))
                {
                    FileOpener.OpenFile(this._fileName);
                }

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotCSV", 4, "Success!");
                return true;
            }
            catch (Exception ex)
            {
                // On failure a ReportExportFinished command tagged with the global command GUID is
                // sent through BusinessCenter before the exception is logged. The success path
                // sends no such command.
                ReportingPluginBusinessRequest rbr = new ReportingPluginBusinessRequest();
                rbr.SetCommandGUID(GlobalCommandName.GUID);
                rbr.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(rbr);
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotCSV", 4, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="data"></param>
        private void ToRadio(DataTable data)
        {
            DataTable dt = data;
            List<RadioEty> list = new List<RadioEty>();
            // Columns are read by position 0 to 12, so the table must have at least 13 columns in
            // this order. Fewer columns throw, and the exception ends in ExportCsv's catch.
            foreach (DataRow row in dt.Rows)
            {
                RadioEty ety = new RadioEty();
                ety.importColRadioID = DataRowToString(row[0]);
                ety.colRadioName = DataRowToString(row[1]);
                ety.importColIcon = DataRowToString(row[2]);
                ety.colDescription = DataRowToString(row[3]);
                ety.importColRRSPeriod = DataRowToString(row[4]);
                ety.GroupIDName = DataRowToString(row[5]);
                ety.importColHasGps = DataRowToString(row[6]);
                ety.importColEnableGps = DataRowToString(row[7]);
                ety.ColGPSUploadType = DataRowToString(row[8]);
                ety.numGpsInterval = DataRowToString(row[9]);
                ety.ColDistance = DataRowToString(row[10]);
                ety.importColHasTms = DataRowToString(row[11]);
                ety.radioType = DataRowToString(row[12]);
                list.Add(ety);
            }


            // CsvContext.Write creates the file at _fileName, or overwrites it if it exists.
            CsvContext ctx = new CsvContext();
            ctx.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="data"></param>
        private void ToGroup(DataTable data)
        {
            DataTable dt = data;
            List<GroupEty> list = new List<GroupEty>();

            // Only the first three columns are read; any extra columns in the table are ignored.
            foreach (DataRow row in dt.Rows)
            {
                GroupEty ety = new GroupEty();
                ety.importColGroupID = DataRowToString(row[0]);
                ety.colGroupName = DataRowToString(row[1]);
                ety.colDescription = DataRowToString(row[2]);
                list.Add(ety);
            }
            CsvContext ctx = new CsvContext();
            ctx.Write(list, _fileName, ContentFileDescription);
        }

        /// <summary>
        /// 转字符串
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private string DataRowToString(object dr)
        {
            // Both a real null and DBNull.Value map to empty text, so missing values appear as
            // blank fields.
            if (dr == null || dr == DBNull.Value)
            {
                return string.Empty;
            }
            return dr.ToString();
        }

        /// <summary>
        /// 转时间
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private string DataRowToDataTimeString(object dr)
        {
            if (dr == null || dr == DBNull.Value)
            {
                return string.Empty;
            }
            // TryParse leaves dt at DateTime.MinValue when the text does not parse. So "abc"
            // returns empty, and so does a value that parses to exactly DateTime.MinValue.
            // Anything else is formatted as 24-hour "yyyy-MM-dd HH:mm:ss".
            DateTime dt = DateTime.MinValue;
            DateTime.TryParse(dr.ToString(), out dt);
            if (dt.Equals(DateTime.MinValue))
            {
                return string.Empty;
            }
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}

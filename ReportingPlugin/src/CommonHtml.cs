/*
 * Writes a DataTable as one HTML page with a centered title heading and one bordered table, then
 * announces completion through BusinessCenter. The whole page is built in memory from fixed head
 * and table-opening strings, a StringBuilder holding header cells and one tr per DataRow, and a
 * closing string, then written to the file in one call. Columns colCallHisRecFilePath, ReplayReco
 * and OnlyUsedAsKey are left out of both header and rows, and every name and value passes through
 * HtmlText. On any exception the completion notice is still sent, followed by a log entry and a
 * localized ExportFailed message.
 */
using System;
using BusinessCenter;
using System.IO;
using System.Data;
using System.Text;
using System.Net;

namespace ReportingPlugin
{
    /// <summary>
    /// Html文件生成工具
    /// </summary>
    public class CommonHtml
    {
        /// <summary>
        /// Prefix for the log tags written by this class.
        /// </summary>
        private string className = "ReportingPlugin.CommonHtml.";
        /// <summary>
        /// Table being exported, set at the start of ExportHtml.
        /// </summary>
        private DataTable _dtTemp;
        /// <summary>
        /// 读取语言包
        /// </summary>
        private string GetLanguageName(string modelName, string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        private string GetLanguageName(string key)
        {
            // Module fixed to ReportingPlugin; used to get the localized names of the time
            // columns.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", key).ToString();
        }

        /// <summary>
        /// Converts any value to text and HTML-encodes it, so characters such as &lt; and &amp; in
        /// names or cell values show as text instead of acting as markup; null and DBNull give
        /// empty text.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// 文件输出
        /// </summary>
        /// <param name="fileName">生成路径</param>
        /// <param name="dtTemp">数据表</param>
        public void ExportHtml(string fileName, DataTable dtTemp)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "doExport", 4, "begin export...");

                _dtTemp = dtTemp;
                #region MyRegion

                string newFilename = fileName;
                // The table name is encoded once and used for both the page title and the h1
                // heading.
                string titleName = HtmlText(dtTemp.TableName);
                //头
                string htmlS = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8' /><title>" + titleName;
                //表格行
                string tableStart = "</title></head><body bgcolor=white ><h1 align=\"center\">" + titleName + "</h1><table align=\"center\"  cellpadding=\"5px\"  border=\"1px\" bordercolor=\"#0000\"width =90%  style=\"border-collapse:collapse;padding=2px;font-size:14px;\">";
                //表头和内容
                StringBuilder sb = new StringBuilder();
                //HTML结尾
                string htmlE = "</table></body></html>";
                #endregion


                // A null or row-less table returns here with no file written and no completion
                // notice sent.
                if (_dtTemp == null || _dtTemp.Rows.Count == 0)
                    return;
                #region Table Content
                //表的行数
                int iRow = _dtTemp.Rows.Count;
                int iColumn = _dtTemp.Columns.Count;
                sb.Append(Environment.NewLine);
                //创建标题头
                for (int j = 0; j < iColumn; j++)
                {
                    // Header cells follow table column order, with the excluded columns dropped.
                    if (!_dtTemp.Columns[j].ColumnName.Equals("colCallHisRecFilePath") && !_dtTemp.Columns[j].ColumnName.Equals("ReplayReco")
                        && !_dtTemp.Columns[j].ColumnName.Equals("OnlyUsedAsKey"))       
                    {
                        sb.Append(string.Format("<th  nowrap=false>{0}</th>", HtmlText(_dtTemp.Columns[j].ColumnName)));
                    }
                }
                sb.Append(Environment.NewLine);
                string columnName = string.Empty;//列名
                for (int r = 0; r < iRow; r++)
                {
                    //行开始
                    sb.Append("<tr>");
                    for (int i = 0; i < iColumn; i++)
                    {
                        columnName = _dtTemp.Columns[i].ColumnName;
                        // The else below belongs to the inner time-name test, so excluded columns
                        // get no td at all and each row has as many cells as the header.
                        if (!_dtTemp.Columns[i].ColumnName.Equals("colCallHisRecFilePath") && !_dtTemp.Columns[i].ColumnName.Equals("ReplayReco")
                            && !_dtTemp.Columns[i].ColumnName.Equals("OnlyUsedAsKey"))
                            if (columnName.Equals(GetLanguageName("reportColAlarmTime")) || columnName.Equals(GetLanguageName("reportColspeedUnAlarmTime"))
                                || columnName.Equals(GetLanguageName("tmReportColumnTime")) || columnName.Equals(GetLanguageName("tmReportColumnBeginTime"))
                                || columnName.Equals(GetLanguageName("reportColAlarmTime")) || columnName.Equals(GetLanguageName("reportColEmgLockTime"))
                                || columnName.Equals(GetLanguageName("reportColEmgDealTime")) || columnName.Equals(GetLanguageName("tmReportColumnTime"))
                                || columnName.Equals(GetLanguageName("tmReportColumnSendTime")) || columnName.Equals(GetLanguageName("telemetryReportColumnReportTime"))
                                || columnName.Equals(GetLanguageName("telemetryReportColumnGPSTime")) || columnName.Equals("")
                                )      //所有类型时间字段指定不自动换行
                            {
                                // Time columns are matched by localized name and get keep-all word
                                // breaking so the value is not wrapped across lines.
                                sb.Append(string.Format("<td   style = 'word-break: keep-all'>{0}</td>", HtmlText(_dtTemp.Rows[r][i])));
                            }
                            else
                            {
                                sb.Append(string.Format("<td  >{0}</td>", HtmlText(_dtTemp.Rows[r][i])));
                            }
                    }
                    //结束
                    sb.Append("</tr>");
                    sb.Append(Environment.NewLine);
                }
                #endregion

                #region Html Save
                // FileMode.Create replaces any existing file; StreamWriter's default UTF-8
                // encoding matches the charset declared in the meta tag.
                FileStream fStream = new FileStream(newFilename, FileMode.Create);
                StreamWriter sw = new StreamWriter(fStream);
                sw.Write(htmlS + tableStart + sb.ToString() + htmlE);
                sw.Flush();
                sw.Close();
                fStream.Close();
                #endregion

                // The notice is sent after the file is closed, and the final log entry follows it.
                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "doExport", 4, "End");
            }
            catch (Exception ex)
            {
                // On failure the same completion notice is sent first, then the exception is
                // logged under doExportclass and an ExportFailed message from the language pack is
                // sent.
                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);

                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportclass", 4, ex.ToString());

                BusinessCenter.MainInitSuccessBusinessData msgForm = new MainInitSuccessBusinessData();
                msgForm.SetCommandGUID(GlobalCommandName.GUID);
                msgForm.SetCommandName("ConfigSetSaveSuccess");
                msgForm.ShowText = GetLanguageName("ReportingPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(msgForm);
                
            }
        }
    }
}

/*
 * Exports a DataTable as a standalone HTML page. The encoded table name serves as both page title
 * and heading, and a bordered table holds one header cell per column and one row per data row. A
 * final row carries the distance text. The page is built by concatenating head, middle, body and
 * end strings, so head stops inside the open title tag that middle closes. Success posts
 * HistoryThrackExportedEnd. Any exception instead posts a ReportExportFinished request, logs the
 * error and shows the ExportFailed text from the ReportingPlugin language section.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using BusinessCenter;

namespace HistoryTrackPlugin
{
    public class CommonHtml
    {
        /// <summary>
        /// Set on each call and read only within that call.
        /// </summary>
        private DataTable _dtTemp;
        /// <summary>
        /// Prefix for log source names; the catch block logs under a fixed name instead.
        /// </summary>
        private string className = "ReportingPlugin.CommonHtml.";

        private String GetLanguageName(String modelName, String key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        public void ExportHtml(string fileName, DataTable dtTemp, String distance)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "doExport", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, "begin export...");
                _dtTemp = dtTemp;
                string htmlFilePathAndName = fileName;

                string title = System.Net.WebUtility.HtmlEncode(dtTemp.TableName);

                string head = "<html>" +
                    "<head>" +
                    "<meta http-equiv='Content-Type' content='text/html; charset=utf-8' />" +
                    "<title>" + title;
                string middle = "</title>" +
                    "</head>" +
                    "<body bgcolor=white >" +
                    "<h1 align=\"center\">" + title +
                    "</h1>" +
                    "<table align=\"center\"  cellpadding=\"5px\"  border=\"1px\" bordercolor=\"#0000\"" +
                    "width =90%  style=\"border-collapse:collapse;padding=2px;font-size:14px;\">";

                StringBuilder htmlBodySb = new StringBuilder();

                string end = "</table></body></html>";
                // A table with no rows returns here without writing a file or posting any
                // notification. A null table never gets this far, because reading its TableName
                // above throws and lands in the catch.
                if (_dtTemp == null || _dtTemp.Rows.Count == 0)

                    return;
                
                                int rows = _dtTemp.Rows.Count;
                                int cols = _dtTemp.Columns.Count;
                
                                //表头
                                htmlBodySb.Append(Environment.NewLine);
                                // Header cells are written straight after the table tag, one th
                                // per column, with the column names HTML-encoded.
                                for (int c = 0; c < cols; c++)
                                    htmlBodySb.Append(string.Format("<th  nowrap=false>{0}</th>", System.Net.WebUtility.HtmlEncode(_dtTemp.Columns[c].ColumnName)));
                                htmlBodySb.Append(Environment.NewLine);
                                //表格数据
                                for (int r = 0; r < rows; r++)
                                {
                                    htmlBodySb.Append("<tr>");
                                    for (int c = 0; c < cols; c++)
                                    {
                                        // Values are written with their default formatting in the
                                        // current culture and HTML-encoded, so markup characters
                                        // in the data are shown as text.
                                        htmlBodySb.Append(string.Format("<td  >{0}</td>", System.Net.WebUtility.HtmlEncode(Convert.ToString(_dtTemp.Rows[r][c]))));
                                    }
                                    htmlBodySb.Append("</tr>");
                                    htmlBodySb.Append(Environment.NewLine);
                                }
                                // The distance is inserted as given, unlike the cell values. The
                                // colspan is fixed at 20 whatever the column count.
                                htmlBodySb.AppendFormat("<tr><td colspan= 20>{0}</td></tr>", distance);
                                // The file is opened only after every row is built, so a failure
                                // while building leaves any earlier file untouched.
                                // FileMode.Create then replaces it, and the StreamWriter's default
                                // UTF-8 encoding matches the charset in the meta tag.
                                using (FileStream file = new FileStream(htmlFilePathAndName, FileMode.Create))
                                {
                                    StreamWriter sw = new StreamWriter(file);
                                    sw.Write(head + middle + htmlBodySb.ToString() + end);
                                    sw.Flush();
                                    sw.Close();
                                    file.Close();
                                }
                               GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackExportedEnd");
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ExportHtml", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, "End");
                            }
                            catch (System.Exception ex)
                            {
                                ReportingPluginBusinessRequest businessrequest = new ReportingPluginBusinessRequest();
                                businessrequest.SetCommandGUID(GlobalCommandName.GUID);
                                businessrequest.SetCommandName("ReportExportFinished");
                                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(businessrequest);
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportclass", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, ex.ToString());
                                MainInitSuccessBusinessData commbox = new MainInitSuccessBusinessData();
                                commbox.SetCommandGUID(GlobalCommandName.GUID);
                                commbox.SetCommandName("ConfigSetSaveSuccess");
                                commbox.ShowText = GetLanguageName("ReportingPlugin", "ExportFailed");
                                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(commbox);
                            }
                        }
    }
}

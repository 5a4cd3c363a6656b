/*
 * Renders a DataTable as one HTML page with a centered title and a bordered table, writes it to a
 * file and opens it. ExportHtml HTML-encodes the table name and every header and cell, and leaves
 * out three fixed columns. The page is built in a StringBuilder and written in one call. A missing
 * or empty table gives false without writing anything, and exceptions are logged and also return
 * false.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.IO;

using BasicDataContainer;
using BusinessCenter;
using ClientConfig;

namespace AdminSetPlugin
{
    /// <summary>
    /// html 公共类
    /// </summary>
    public class CommonHtml
    {
        private DataTable _dtTemp;
        /// <summary>
        /// 得到其它语言的字符串
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetLanguageName(string modelName, string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// 导成html
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="dtTemp"></param>
        public bool ExportHtml(string fileName, DataTable dtTemp)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className+"doExport", 4, "begin export...");
                _dtTemp = dtTemp;
                string savePath = fileName;
                // TableName is read before the null check below, so a null table throws here and
                // ends in the catch, which also returns false.
                string title = System.Net.WebUtility.HtmlEncode(dtTemp.TableName);

                string HtmlTop = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8' /><title>" + title + "";
                string HtmlTop2 = "</title></head><body bgcolor=white  style='margin-top:40px;'><h1 align='center'>" + title + "</h1><table align=\"center\"  cellpadding=\"5px\"  border=\"1px\" bordercolor=\"#0000\"width =90%  style=\"border-collapse:collapse;padding=2px;font-size:14px;\">";
                StringBuilder oStrTable = new StringBuilder();
                string HtmlBottom = "</table></body></html>";

                // A table with no rows writes no file and returns false, so callers get false both
                // for empty data and for errors.
                if (_dtTemp == null || _dtTemp.Rows.Count == 0)
                {
                    return false;
                }

                int rows = _dtTemp.Rows.Count;
                int cols = _dtTemp.Columns.Count;
                oStrTable.Append(Environment.NewLine);//行写入完毕换行
                for (int j = 0; j < cols; j++)
                {
                    // Columns named colCallHisRecFilePath, ReplayReco and OnlyUsedAsKey are
                    // skipped. The same test in the row loop keeps header and data columns
                    // aligned.
                    if (!(_dtTemp.Columns[j].ColumnName.Equals("colCallHisRecFilePath")
                       || _dtTemp.Columns[j].ColumnName.Equals("ReplayReco") || _dtTemp.Columns[j].ColumnName.Equals("OnlyUsedAsKey")))
                    {
                        oStrTable.Append(string.Format("<th  nowrap=false>{0}</th>", System.Net.WebUtility.HtmlEncode(_dtTemp.Columns[j].ColumnName)));
                    }
                }
                oStrTable.Append(Environment.NewLine);
                //-----写入表格数据
                for (int i = 0; i < rows; i++)
                {
                    oStrTable.Append("<tr>");

                    for (int j = 0; j < cols; j++)
                    {

                        if (!(_dtTemp.Columns[j].ColumnName.Equals("colCallHisRecFilePath")
                       || _dtTemp.Columns[j].ColumnName.Equals("ReplayReco") || _dtTemp.Columns[j].ColumnName.Equals("OnlyUsedAsKey")))
                        {
                            // Cell values are HTML-encoded, so markup characters in the data
                            // are shown as text.
                            oStrTable.Append(string.Format("<td  >{0}</td>", System.Net.WebUtility.HtmlEncode(Convert.ToString(_dtTemp.Rows[i][j]))));
                        }
                    }
                    oStrTable.Append("</tr>");
                    oStrTable.Append(Environment.NewLine);//行写入完毕换行        
                }
                // FileMode.Create replaces any existing file at savePath. StreamWriter without an
                // explicit encoding writes UTF-8, matching the charset declared in the page head.
                FileStream fs = new FileStream(savePath, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);

                sw.Write(HtmlTop + HtmlTop2 + oStrTable.ToString() + HtmlBottom);
                sw.Flush();
                // Closing the writer also closes fs, so the following Close on fs has no further
                // effect.
                sw.Close();
                fs.Close();
                if (System.IO.File.Exists(savePath))
                {
                    FileOpener.OpenFile(savePath);
                }
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "ExportHtml", 4, "End");
                return true;
            }
            catch (Exception e)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportclass", 0, e.Message +e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Prefix for log tags, giving e.g. "ReportingPlugin.CommonHtml.doExport".
        /// </summary>
        private string className = "ReportingPlugin.CommonHtml.";
    }
}

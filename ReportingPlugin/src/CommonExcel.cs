/*
 * Writes a DataTable into a new Excel workbook through COM interop, saves it to a given path, then
 * announces completion through BusinessCenter. Two entry points use different layouts. doExport
 * puts headers on row 1 and packs the kept columns side by side as text. ExportExcel puts the
 * table name on row 1, headers on row 2 and data from row 3, and formats recognized time columns.
 * Both keep the running Excel instance in xlApp so that, on any exception, Dispose can quit it;
 * each path then sends ReportExportFinished, and the failure path also logs the exception and
 * sends a localized ExportFailed message.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

using BusinessCenter;


namespace ReportingPlugin
{
    public class CommonExcel   
    {
        /// <summary>
        /// Holds the table passed to doExport; only doExport sets and reads it.
        /// </summary>
        DataTable _dtTemp;

        /// <summary>
        /// Excel instance in use by either export method; it is set to null after a normal Quit, so
        /// Dispose, called from the catch blocks, only acts on an instance still running.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application xlApp;

        /// <summary>
        /// 读取语言包
        /// </summary>
        private string GetLanguageName(string modelName, string key)
        {
            // Localized text for a key within the named plugin module, returned as its ToString
            // text.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// Same lookup with the module fixed to ReportingPlugin; ExportExcel uses it to get the
        /// localized names of the time columns.
        /// </summary>
        private string GetLanguageName(string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", key).ToString();
        }

        /// <summary>
        /// Writes row 1 as the header and one sheet row per DataRow below it, skipping columns
        /// colCallHisRecFilePath, ReplayReco and Radio; every cell holds the value's ToString text.
        /// Exceptions are handled inside and do not propagate to the caller.
        /// </summary>
        public void doExport(DataTable dtTemp, String strExcelFileName)
        {
            try
            {

                // xlApp is assigned together with the local oExcel so that Dispose in the catch
                // block can reach this instance.
                _dtTemp = dtTemp;
           //初始化Excel应用程序接口
                Excel.Application oExcel = xlApp = new Excel.Application();
                // A fresh Application with one added workbook, so ActiveWorkbook used for saving
                // further down is this workbook.
                Excel.Workbook wbook = oExcel.Workbooks.Add(System.Reflection.Missing.Value);

                // The loop body runs once, since k only takes the value 0, creating and filling a
                // single worksheet; all its cells get text format "@" first so values stay exactly
                // as their ToString text, e.g. leading zeros are kept.
                for (int k = 0; k < 1; k++)
                {
                    //强制转换成Excel._WORKSHEET,否则下面的访问将会调用COM失败
                    Excel.Worksheet wsheet = (Excel.Worksheet)wbook.Worksheets.Add(System.Reflection.Missing.Value, //Missing.Value是"缺省值"的表示 
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                    //设置单元格属性为文本类型
                    wsheet.Cells.NumberFormat = "@";
                    // line is the sheet row last written; it starts at header row 1, so the first
                    // DataRow goes to row 2.
                    int line = 1;
                    // j is the sheet column of the last kept table column; it is reset for each
                    // row so header and data share the same packed numbering.
                    int j = 0;          //修改TM8262 Excel表头顺序不是页面顺序的问题
                    // With a null table no header or data cells are written.
                    if (_dtTemp != null)
                    {
                        int iColumn = _dtTemp.Columns.Count;
                        //先创建表头,修改TM8262 Excel表头顺序不是页面顺序的问题
                        foreach (DataColumn dc in _dtTemp.Columns)
                        {
                             // Kept columns get consecutive sheet columns: for table columns A,
                             // Radio, B the headers land in columns 1 and 2, with no gap left for
                             // Radio.
                             if (!dc.ColumnName.Equals("colCallHisRecFilePath") && !dc.ColumnName.Equals("ReplayReco") && !dc.ColumnName.Equals("Radio"))
                             {
                                 j++;
                                 wsheet.Cells[1, j] = dc.ColumnName;    //初始化表格头部信息
                                 //横向居中
                                 Excel.Range headRange = wsheet.Range[wsheet.Cells[1, j], wsheet.Cells[1, j]];
                                 headRange.HorizontalAlignment = Microsoft.Office.Core.XlVAlign.xlVAlignCenter;
                             }
                        }
                        //导出数据
                        foreach (DataRow dr in _dtTemp.Rows)
                        {
                            // Each DataRow advances one sheet row, so 0-based table row r is
                            // written to sheet row r + 2.
                            line++;


                            j = 0;          //修改TM8262 Excel表头顺序不是页面顺序的问题
                            foreach (DataColumn dc in _dtTemp.Columns)
                            {
                                //修改TM8262 Excel表头顺序不是页面顺序的问题
                                if (!dc.ColumnName.Equals("colCallHisRecFilePath") && !dc.ColumnName.Equals("ReplayReco") && !dc.ColumnName.Equals("Radio"))
                                {
                                    j++;
                                    // Only string-typed columns are centered; other types are
                                    // written as their ToString text without alignment.
                                    if (dc.DataType == Type.GetType("System.String"))
                                    {
                                        wsheet.Cells[line, j] = dr[dc.ColumnName].ToString();
                                        //横向居中
                                        Excel.Range cellRange = wsheet.Range[wsheet.Cells[line, j], wsheet.Cells[line, j]];
                                        cellRange.HorizontalAlignment = Microsoft.Office.Core.XlVAlign.xlVAlignCenter;
                                    }
                                    else
                                    {
                                        wsheet.Cells[line, j] = dr[dc.ColumnName].ToString();
                                    }
                                }
                            }

                        }
                    }
                    // Widths are fitted after all cells are written so they reflect the longest
                    // content in each column.
                    wsheet.Columns.EntireColumn.AutoFit();//自动调整列宽

                    // Marks the workbook as saved before the real SaveAs below; a non-empty
                    // TableName becomes the sheet name.
                    wbook.Saved = true;
                    if (!string.IsNullOrEmpty(_dtTemp.TableName))
                        wsheet.Name = _dtTemp.TableName.ToString();
                }

                oExcel.Visible = false;
                // Writes the workbook to strExcelFileName, leaving the file format to Excel's
                // default and the access mode unchanged.
                oExcel.ActiveWorkbook.SaveAs(strExcelFileName,
                        Missing.Value, null, null, false, false, Excel.XlSaveAsAccessMode.xlNoChange,
                        null, null, null, null, null);
                // After saving, Excel is quit, both references are dropped and a collection is
                // forced so the released COM wrappers can be finalized and the Excel process can
                // exit.
                oExcel.Quit();
                oExcel = null;
                xlApp = null;
                GC.Collect();


                // The completion notice is sent only after the file is saved and Excel has quit.
                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);
            }
            catch (Exception ex)
            {
                // On failure, Excel is quit first if xlApp still references it, then the same
                // completion notice is sent so listeners learn the export ended.
                Dispose();

                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);

                // Logs the full exception text under the doExportclass tag.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportclass", 4, ex.ToString());

                BusinessCenter.MainInitSuccessBusinessData msgForm = new MainInitSuccessBusinessData();
                msgForm.SetCommandGUID(GlobalCommandName.GUID);
                msgForm.SetCommandName("ConfigSetSaveSuccess");
                // The failure text comes from the ReportingPlugin language pack's ExportFailed
                // key.
                msgForm.ShowText = GetLanguageName("ReportingPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(msgForm);
                
            }
        }

        /// <summary>
        /// 导出表格数据
        /// </summary>
        /// <param name="saveFileName">保存表格的路径</param>
        /// <param name="dtTemp">数据集</param>
        public void ExportExcel(string saveFileName, DataTable dtTemp)
        {
            // Writes title, headers and rows at the table's own column positions, so columns
            // colCallHisRecFilePath, ReplayReco and OnlyUsedAsKey remain as blank sheet columns
            // instead of being removed: for columns A, ReplayReco, B the headers go to columns 1
            // and 3.
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", 4, "begin export...");
                // Lowers the calling thread's priority while Excel is filled cell by cell.
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                xlApp = new Excel.Application();
                if (xlApp == null)
                {
                    return;
                }
                // A workbook from the xlWBATWorksheet template holds one sheet, which is taken by
                // Excel's 1-based index.
                Excel.Workbooks workbooks = xlApp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);

                // Title column example: 5 columns gives 5 / 2 = 2; a single column gives 0, which
                // is raised to 1.
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];
                // The title goes in row 1 at the middle column, never left of column 1.
                worksheet.Cells[1, Math.Max(1, dtTemp.Columns.Count / 2)] = dtTemp.TableName;//标题 
                //写入标题
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    //过滤不需要显示的字段,修改TM8262 Excel表头顺序不是页面顺序的问题

                    if (!dtTemp.Columns[i].ColumnName.Equals("colCallHisRecFilePath") && !dtTemp.Columns[i].ColumnName.Equals("ReplayReco")
                        && !dtTemp.Columns[i].ColumnName.Equals("OnlyUsedAsKey"))
                    {
                        worksheet.Cells[2, i + 1] = dtTemp.Columns[i].ColumnName;//去掉TM9527,表头换语言问题
                    }
                }
                //写入数值
                for (int r = 0; r < dtTemp.Rows.Count; r++)
                {
                    for (int i = 0; i < dtTemp.Columns.Count; i++)
                    {
                        if (!dtTemp.Columns[i].ColumnName.Equals("colCallHisRecFilePath") 
                            && !dtTemp.Columns[i].ColumnName.Equals("ReplayReco")
                            && !dtTemp.Columns[i].ColumnName.Equals("OnlyUsedAsKey"))
                        {

                            // A column counts as a time column when its name equals one of the
                            // localized time column names from the language pack; the names are
                            // looked up again for every cell.
                            string columnName = dtTemp.Columns[i].ColumnName;
                            if (columnName.Equals(GetLanguageName("reportColAlarmTime")) || columnName.Equals(GetLanguageName("reportColspeedUnAlarmTime")) 
                                || columnName.Equals(GetLanguageName("tmReportColumnTime")) || columnName.Equals(GetLanguageName("tmReportColumnBeginTime"))
                                || columnName.Equals(GetLanguageName("reportColAlarmTime")) || columnName.Equals(GetLanguageName("reportColEmgLockTime"))
                                || columnName.Equals(GetLanguageName("reportColEmgDealTime")) || columnName.Equals(GetLanguageName("tmReportColumnTime"))
                                || columnName.Equals(GetLanguageName("tmReportColumnSendTime")) || columnName.Equals(GetLanguageName("telemetryReportColumnReportTime"))
                                || columnName.Equals(GetLanguageName("telemetryReportColumnGPSTime")) || columnName.Equals("")
                                )      //时间类型的数据单元进行转换
                            {
                                // Empty time values fall through to the plain write below;
                                // non-empty ones must parse as DateTime, otherwise continue skips
                                // the cell and it stays empty.
                                if (!string.IsNullOrEmpty(dtTemp.Rows[r][i].ToString()))
                                {
                                    DateTime dtTime = DateTime.MaxValue;
                                    if (!DateTime.TryParse(dtTemp.Rows[r][i].ToString(), out dtTime))
                                    {
                                        continue;
                                    }
                                    // Data row r goes to sheet row r + 3 (title row 1, header row
                                    // 2) and column i + 1, so the first value of the first row
                                    // lands in cell (3, 1). The cell gets the configured
                                    // TimeFormat as its local number format, and the parsed time
                                    // is written as text in that same format.
                                    Microsoft.Office.Interop.Excel.Range rag = (Excel.Range)worksheet.Cells[(Convert.ToInt32(r) + 3), Convert.ToInt32(i) + 1];
                                    rag.NumberFormatLocal = ClientConfig.AppConfig.GetInstance.TimeFormat;
                                    worksheet.Cells[Convert.ToInt32(r) + 3, Convert.ToInt32(i) + 1] =
                                    dtTime.ToString(ClientConfig.AppConfig.GetInstance.TimeFormat);

                                    continue;
                                }
                            }
                            // Non-time values and empty time values are written as their ToString
                            // text; DBNull becomes empty text.
                            worksheet.Cells[Convert.ToInt32(r) + 3, Convert.ToInt32(i) + 1] = dtTemp.Rows[r][i].ToString();
                        }

                    }
                    // Application here is System.Windows.Forms.Application, because Excel's
                    // namespace is aliased; pumping pending messages after each row keeps the UI
                    // responsive during a long export.
                    Application.DoEvents();
                }
                worksheet.Columns.EntireColumn.AutoFit();//列宽自适应  
                // With an empty saveFileName nothing is written, but the completion notice below
                // is still sent. SaveCopyAs leaves the workbook itself unsaved, so Saved is set to
                // true first to keep Quit from prompting.
                if (saveFileName != "")
                {
                    workbook.Saved = true;
                    workbook.SaveCopyAs(saveFileName);//保存到指定路径 
                }
                // Unlike doExport, this method sends the notice before Excel is quit.
                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);




                // Quits Excel and clears the field so a later Dispose does nothing; the forced
                // collection lets the released COM wrappers be finalized.
                xlApp.Quit();
                xlApp = null;
                GC.Collect();//强行销毁 

            }
            catch (Exception ex)
            {
                // Dispose quits the Excel instance held in the xlApp field.
                Dispose();

                ReportingPluginBusinessRequest tPluginBusinessRequest = new ReportingPluginBusinessRequest();
                tPluginBusinessRequest.SetCommandGUID(GlobalCommandName.GUID);
                tPluginBusinessRequest.SetCommandName("ReportExportFinished");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(tPluginBusinessRequest);

                // Logged under the ExprotExcel tag, the same tag as the start entry written at the
                // beginning of this method.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", 4, ex.ToString());

                BusinessCenter.MainInitSuccessBusinessData msgForm = new MainInitSuccessBusinessData();
                msgForm.SetCommandGUID(GlobalCommandName.GUID);
                msgForm.SetCommandName("ConfigSetSaveSuccess");
                msgForm.ShowText = GetLanguageName("ReportingPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(msgForm);
                
            }
        }
        /// <summary>
        /// Quits the Excel instance in xlApp with alerts turned off, so no save prompt for the
        /// unsaved workbook can block the quit. Any exception is swallowed, letting the caller's
        /// catch block go on to its notice and log steps. xlApp itself is not cleared here.
        /// </summary>
        private void Dispose()
        {
            try
            {
                if (xlApp != null)
                {
                    xlApp.DisplayAlerts = false;
                    xlApp.Quit();
                    xlApp.DisplayAlerts = true;
                }
            }
            catch
            {
            }
        }
    }
}

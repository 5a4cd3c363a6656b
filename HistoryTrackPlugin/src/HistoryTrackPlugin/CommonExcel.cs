/*
 * Exports a DataTable to a new Excel workbook through COM interop and saves a copy at the given
 * path. Row 1 holds the table name, row 2 the column names, and data starts at row 3. The distance
 * text goes in column 1 of the row after the last data row. On success and on ordinary failure it
 * posts HistoryThrackExportedEnd through GlobalHistoryTrack; a failure also quits Excel, logs the
 * error and shows the localized ExportFailed message.
 */
using System;
using System.Data;
using LINQtoCSV;
using System.Windows.Forms;
using System.Threading;
using BusinessCenter;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace HistoryTrackPlugin
{
    public class CommonExcel
    {
        /// <summary>
        /// Kept as fields so that Dispose, called from the catch blocks, can quit the Excel
        /// instance created in ExportExcel.
        /// </summary>
        private Excel.Application xlApp;
        private Excel.Workbooks workbooks;
        private Excel.Worksheet worksheet;

        private String GetLanguageName(String modelName, String key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
        }

        /// <summary>
        /// Cells are addressed by 1-based row and column. For a table of 4 columns and 2 rows, the
        /// title lands in row 1 column 2 (4 / 2), the headers in row 2, the data in rows 3 and 4
        /// and the distance in row 5. An empty saveFileName fills the sheet but saves nothing.
        /// </summary>
        public void ExportExcel(String saveFileName, DataTable dtTemp, String distance)
        {
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ExportExcel", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, "begin export...");

                //降低导出优先级
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                xlApp = new Excel.Application();
                if (xlApp == null)
                {
                    return;
                }

                workbooks = xlApp.Workbooks;
                //创建新的Workbook，而不是根据已有文件
                var workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                //取得第一个工作薄
                worksheet = (Excel.Worksheet)workbook.Worksheets[1];
                //生成标题
                worksheet.Cells[1, dtTemp.Columns.Count / 2] = dtTemp.TableName;
                //生成字段名称     

                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    worksheet.Cells[2, i + 1] = dtTemp.Columns[i].ColumnName;
                }
                //写入数值 
                for (int r = 0; r < dtTemp.Rows.Count; r++)
                {
                    for (int i = 0; i < dtTemp.Columns.Count; i++)
                    {
                        // Cells in the column whose header matches the localized GPS time title
                        // are parsed as dates and written as yyyy-MM-dd HH:mm:ss. An empty value
                        // takes the else branch and is written as an empty string, while a value
                        // that fails to parse leaves its cell unwritten.
                        if(dtTemp.Columns[i].ColumnName.Equals(GlobalHistoryTrack.GetInstance.GetLanguageName("RecordTitle_GPSDateTime"))
                            && !String.IsNullOrEmpty(dtTemp.Rows[r][i].ToString()))//时间类型处理
                        {
                            DateTime date = DateTime.MaxValue;
                            if(DateTime.TryParse(dtTemp.Rows[r][i].ToString(), out date))
                            {
                                Excel.Range range = (Excel.Range)worksheet.Cells[r + 3, i + 1];
                                range.NumberFormatLocal = "yyyy-MM-dd HH:mm:ss";
                                worksheet.Cells[r + 3, i + 1] = date.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                        }
                        else
                        {
                            worksheet.Cells[r + 3, i + 1] = dtTemp.Rows[r][i].ToString();
                        }
                    }
                    // Processes pending Windows messages on the current thread after each row is
                    // written.
                    Application.DoEvents();
                }
                worksheet.Columns.EntireColumn.AutoFit();

                worksheet.Cells[dtTemp.Rows.Count + 3, 1] = distance;

                if (saveFileName != "")
                {
                    //保存
                    workbook.Saved = true;
                    // Marking the workbook as saved lets the later Quit close Excel without a save
                    // prompt; SaveCopyAs writes the file while the workbook itself stays unnamed.
                    workbook.SaveCopyAs(saveFileName);
                }
                GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackExportedEnd");
                xlApp.Quit();
                System.GC.Collect();
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ExportExcel", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, "end export...");
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A cancelled export only quits Excel and logs. Unlike the general catch, it posts
                // no end notification, and the runtime rethrows the abort when this block ends.
                this.Dispose();
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("HistoryTrackPlugin.ThreadAbortException", (int)EnumDebugLogLevel.DEBUG_LEVEL_INFO, "取消导出成功");
            }
            catch (System.Exception ex)
            {
                this.Dispose();
                GlobalHistoryTrack.GetInstance.ProcessBusinessData("HistoryThrackExportedEnd");
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", (int)EnumDebugLogLevel.DEBUG_LEVEL_ERROR, ex.ToString());
                MainInitSuccessBusinessData commbox = new MainInitSuccessBusinessData();
                commbox.SetCommandGUID(GlobalCommandName.GUID);
                commbox.SetCommandName("ConfigSetSaveSuccess");
                commbox.ShowText = GetLanguageName("HistoryTrackPlugin", "ExportFailed");
                BusinessCenter.BusinessCenter.GetInstance.ProcessBusinessData(commbox);
            }
        }

        /// <summary>
        /// Alerts are turned off around Quit so the unsaved workbook raises no save prompt, then
        /// turned back on.
        /// </summary>
        private void Dispose()
        {
            if (xlApp != null)
            {
                xlApp.DisplayAlerts = false;
                xlApp.Quit();
                xlApp.DisplayAlerts = true;
            }
        }
    }

}

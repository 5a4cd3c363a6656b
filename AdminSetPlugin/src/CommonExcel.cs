/*
 * Builds Excel worksheets through COM automation, either full data exports or header-only
 * templates, and opens the result. ExportExcel and ExportExcelModel each start an Excel instance
 * and add a one-sheet workbook. According to itype they apply column validation with AddDataID
 * (whole-number ranges) and AddData (drop-down lists), then write the header row and, for
 * ExportExcel, the data rows. Validation has to come before any cell is written, because both
 * helpers clear the whole column. The workbook is saved as a copy, Excel is quit and the file is
 * launched; on an exception Excel is quit and false returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.IO;
using Calviria.Common.LINQtoCSV;

using excel = Microsoft.Office.Interop.Excel;

namespace AdminSetPlugin
{
    /// <summary>
    /// excel公共类
    /// </summary>
    public class CommonExcel
    {
        #region 插入、更新内容字段
        /// <summary>
		/// (判断某一文件的状态，是否被打开)
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns>true(表示文件已经打开或无法访问),false(表示没有打开)</returns>
        public static bool IsFileInUse(string fileName)
        {
            // Starts as true so that every failure path reports the file as in use.
            bool bFileInUse = true;
            System.IO.FileStream fs = null;
            try
            {
                // Opening with FileShare.None fails while any other handle is open on the file. A
                // missing or unreadable file also throws, so those cases return true as well.
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open,
                System.IO.FileAccess.Read, System.IO.FileShare.None);
                bFileInUse = false;
            }
            catch (Exception)
            {
                bFileInUse = true;
            }
            finally
            {
                if (fs != null)
                {
                    // The probe stream is closed at once, so this check leaves no lock of its own
                    // behind.
                    fs.Close();
                }
            }
            return bFileInUse;
        }
        #endregion

        #region 公共类
        private DataTable _dtTemp;
        /// <summary>
        /// 得到其它语言的字符串
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
       private string GetLanguageName(string modelName, string key)
       {
           // Looks up text in the given language module. The export methods use the one-argument
           // overload below, which fixes the module to AdminSetting.
           return ClientConfig.AppConfig.GetInstance.GetPluginLanguage(modelName, key).ToString();
       }
        /// <summary>
        /// excel公共类
        /// </summary>
       /// <param name="saveFileName"></param>
       /// <param name="dtTemp"></param>
       /// <param name="itype"></param>
        /// <returns></returns>
        public bool ExportExcel(string saveFileName, DataTable dtTemp, Byte itype)
        {
            excel::Application startedApp = null;
            try
            {
               
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", 4, "begin export...");
                // Lowers the calling thread's priority while Excel is driven cell by cell.
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                
                excel::Application excelApp = new excel::Application();
                if (excelApp == null)
                {
                    return false;
                }

                // Held in a variable declared outside the try, so the catch can quit this Excel
                // instance if a later step throws.
                startedApp = excelApp;
                excel::Workbooks workBooks = excelApp.Workbooks;
                // xlWBATWorksheet creates a workbook with a single worksheet, which is then taken
                // as sheet 1.
                excel::Workbook workBook = workBooks.Add(excel::XlWBATemplate.xlWBATWorksheet);
                excel::Worksheet _wsh = (excel::Worksheet)workBook.Worksheets[1];
                #region 导入导出模板文件公共条件

                // itype 1 gives columns 1, 5, 6, 10 and 11 whole-number ranges and columns 3, 7,
                // 8, 9, 12 and 13 drop-down lists. Every other itype only limits column 1.
                if (itype == 1)
                {
                    this.AddDataID(_wsh, "1", "16776415", 1);
                    AddDataID(_wsh, "300", "86400", 5);
                    // Each list item is a code, a space and a localized label, joined by commas,
                    // e.g. "1 <bike label>,2 <car label>". AddData uses this string as the
                    // drop-down source.
                    string radioType = "1 " + GetLanguageName("importLableTextBike") + ",2 " + GetLanguageName("importLableTextCar") + ",3 " + GetLanguageName(@"importLableTextMobile") + ",4 " + GetLanguageName("importLableTextMotocycle") + ",5 " + GetLanguageName("importLableTextPortable") + ",6 " + GetLanguageName("importLableTextTruck");
                    this.AddData(_wsh, radioType, 3);
                    this.AddDataID(_wsh, "1", "16776415", 6);
                    // The same 1/0 list is reused for columns 7, 8 and 12.
                    string bCar = "1 " + GetLanguageName("importLableTextYes") + ",0 " + GetLanguageName("importLableTextNo");
                    this.AddData(_wsh, bCar, 7);
                    this.AddData(_wsh, bCar, 8);
                    string gpstype = "1 " + GetLanguageName("importLableTextDistance") + ",2 " + GetLanguageName("importLableTextTime") + ",3 " + GetLanguageName("importLableTextTimerandDistance") + ",4 " + GetLanguageName("importLableTextTimerorDistance");
                    this.AddData(_wsh, gpstype, 9);
                    this.AddDataID(_wsh, "1", "86400", 10);
                    this.AddDataID(_wsh, "100", "30000", 11);
                    this.AddData(_wsh, bCar, 12);
                    string radioes = "0 " + GetLanguageName("lblNumRadio") + ",1 " + GetLanguageName("lblSimulationRadio");
                    this.AddData(_wsh, radioes, 13);
                }
                else
                {
                    this.AddDataID(_wsh, "1", "16776415", 1);
                }
                #endregion

                #region 写表头
                // Header names go into row 1. Excel indexes from 1, so DataTable column i lands in
                // sheet column i + 1.
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    _wsh.Cells[1, i + 1] = dtTemp.Columns[i].ColumnName;
                }
                #endregion

                #region 写数据
                // Data starts at row 2, below the header. Table row i becomes sheet row i + 2, and
                // each value is written as its ToString text, so DBNull appears as an empty cell.
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                
                    for (int j = 0; j < dtTemp.Columns.Count; j++)
                    {
                        _wsh.Cells[i + 2, j + 1] = (dtTemp.Rows[i][j]).ToString();
                    }
                    // Pumps pending window messages after each row, so the application's windows
                    // keep responding during a long export.
                    Application.DoEvents();
                }
                #endregion

                #region 格式化
                // The column-wide validation also covered row 1. Removing it from the header row
                // leaves only the data cells constrained.
                excel.Range readrange = _wsh.Rows.get_Item(1) as excel.Range;
                readrange.Validation.Delete();
                // Column widths are fitted after all text is in place, so they match the longest
                // value.
                _wsh.Columns.EntireColumn.AutoFit();
                #endregion

                // An empty name skips saving. File.Exists("") is then false, so nothing is opened
                // either.
                if (saveFileName != "")
                {
                    // Marking the workbook saved lets Quit close Excel without a save prompt.
                    // SaveCopyAs writes the file without making it the workbook's own path.
                    workBook.Saved = true;
                    workBook.SaveCopyAs(saveFileName);
                }

                excelApp.Quit();
                // Requests a garbage collection right after Quit, when the COM wrappers created
                // above are no longer needed.
                GC.Collect();

                Version vs = Environment.OSVersion.Version;
                string osName = "";
                // Only version 5.1 is treated specially. For example, 6.1 maps to "Win 7" and,
                // like every other result including "未知", takes the Excel.exe branch below.
                if (vs.Major == 5 && vs.Minor == 1)
                    osName = "Win XP";
                else if (vs.Major == 6 && vs.Minor == 0)
                    osName = "Win Vista";
                else if (vs.Major == 6 && vs.Minor == 1)
                    osName = "Win 7";
                else if (vs.Major == 5 && vs.Minor == 0)
                    osName = "Win 2000";
                else
                    osName = "未知";

                if ("Win XP".Equals(osName))
                {
                    if (System.IO.File.Exists(saveFileName))
                    {
                        // For version 5.1 the file is handed to FileOpener instead of starting
                        // Excel.exe directly.
                        FileOpener.OpenFile(saveFileName);
                    }
                }
                else
                {
                    //在win7/vista下，用start excel.ext *** 启动进程，不会弹出excel选择关联程序确认窗口;而start *** 启动进程，如果导出文件名重复会弹出覆盖确认窗口。

                    if (System.IO.File.Exists(saveFileName))
                    {
                        try
                        {
                            // The path is wrapped in quotes so that a path with spaces reaches
                            // Excel as one argument. A launch failure is only logged, and the
                            // export still returns true.
                            System.Diagnostics.Process.Start("Excel.exe", "\"" + saveFileName + "\"");
                        }
                        catch (Exception ex)
                        {
                            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("AdminSetPlugin", 1, "启动excel失败:" + ex.Message);

                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExportExcel", 0, e.Message+e.StackTrace);
                // Quits the instance started above, if there is one. Errors from Quit are ignored,
                // so the method still returns false.
                if (startedApp != null)
                {
                    try { startedApp.Quit(); } catch { }
                }
                return false;
            }
        }
        
        /// <summary>
        /// excel公共模板类
        /// </summary>
        /// <param name="saveFileName"></param>
        /// <param name="dtTemp"></param>
        /// <param name="itype"></param>
        /// <returns></returns>
        public bool ExportExcelModel(string saveFileName, DataTable dtTemp, Byte itype)
        {
            // Template variant: the workbook, validation and header setup match ExportExcel, but
            // no data rows are written. The file is always opened through FileOpener, whatever the
            // OS version, and failures are logged under AdminSetPlugin with the full exception
            // text.
            excel::Application startedApp = null;
            try
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ExprotExcel", 4, "begin export...");
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
             
                excel::Application excelApp = new excel::Application();
                if (excelApp == null)
                {
                    return false;
                }

                startedApp = excelApp;
                excel::Workbooks workBooks = excelApp.Workbooks;
                excel::Workbook workBook = workBooks.Add(excel::XlWBATemplate.xlWBATWorksheet);
                excel::Worksheet _wsh = (excel::Worksheet)workBook.Worksheets[1];
                #region 导入导出模板文件公共条件

                if (itype == 1)
                {
                    this.AddDataID(_wsh, "1", "16776415", 1);
                    AddDataID(_wsh, "300", "86400", 5);
                    string radioType = "1 " + GetLanguageName("importLableTextBike") + ",2 " + GetLanguageName("importLableTextCar") + ",3 " + GetLanguageName(@"importLableTextMobile") + ",4 " + GetLanguageName("importLableTextMotocycle") + ",5 " + GetLanguageName("importLableTextPortable") + ",6 " + GetLanguageName("importLableTextTruck");
                    this.AddData(_wsh, radioType, 3);
                    this.AddDataID(_wsh, "1", "16776415", 6);
                    string bCar = "1 " + GetLanguageName("importLableTextYes") + ",0 " + GetLanguageName("importLableTextNo");
                    this.AddData(_wsh, bCar, 7);
                    this.AddData(_wsh, bCar, 8);
                    string gpstype = "1 " + GetLanguageName("importLableTextDistance") + ",2 " + GetLanguageName("importLableTextTime") + ",3 " + GetLanguageName("importLableTextTimerandDistance") + ",4 " + GetLanguageName("importLableTextTimerorDistance");
                    this.AddData(_wsh, gpstype, 9);
                    this.AddDataID(_wsh, "1", "86400", 10);
                    this.AddDataID(_wsh, "100", "30000", 11);
                    this.AddData(_wsh, bCar, 12);
                    string radioes = "0 " + GetLanguageName("lblNumRadio") + ",1 " + GetLanguageName("lblSimulationRadio");
                    this.AddData(_wsh, radioes, 13);
                }
                else
                {
                    this.AddDataID(_wsh, "1", "16776415", 1);
                }
                #endregion

                #region 写表头
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    _wsh.Cells[1, i + 1] = dtTemp.Columns[i].ColumnName;
                }
                #endregion


                #region 格式化
                excel.Range readrange = _wsh.Rows.get_Item(1) as excel.Range;
                readrange.Validation.Delete();
                _wsh.Columns.EntireColumn.AutoFit();
                #endregion

                if (saveFileName != "")
                {
                    workBook.Saved = true;
                    workBook.SaveCopyAs(saveFileName);
                }
                excelApp.Quit();
                GC.Collect();

                if (System.IO.File.Exists(saveFileName))
                {
                    FileOpener.OpenFile(saveFileName);
                }
                   
                return true;
            }
            catch (Exception e)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("AdminSetPlugin", 4, e.ToString());
                if (startedApp != null)
                {
                    try { startedApp.Quit(); } catch { }
                }
                return false;
            }
        }
        #endregion 公共类

        #region 添加数据验证

        /// <summary>
        /// 添加数字验证
        /// </summary>
        /// <param name="_wsh"></param>
        /// <param name="startNum"></param>
        /// <param name="endNum"></param>
        /// <param name="colIndex"></param>
        private void AddDataID(excel::_Worksheet _wsh, string startNum, string endNum, int colIndex)
        {
            // Takes the whole column, so the rule covers every row of colIndex.
            excel::Range ran = _wsh.Columns.get_Item(colIndex, Type.Missing) as excel::Range;
            try
            {
                // Any existing rule is removed first, because Excel allows one validation per
                // range. Errors from Delete or Add are swallowed, leaving the column without this
                // rule.
                ran.Validation.Delete();
                // Whole numbers between the two bounds, inclusive, are accepted, and
                // xlValidAlertStop rejects anything else. For example, bounds "100" and "30000"
                // accept 100 and 30000 but stop 99.
                ran.Validation.Add(excel::XlDVType.xlValidateWholeNumber, excel::XlDVAlertStyle.xlValidAlertStop, excel::XlFormatConditionOperator.xlBetween, startNum, endNum);
            }
            catch { }
            ran.Validation.InCellDropdown = true;
            ran.Validation.IgnoreBlank = true;
            // Clearing Value2 empties the whole column, so this must run before headers or data
            // are written.
            ran.Value2 = "";
        }
        /// <summary>
        /// 添加预约字符验证
        /// </summary>
        /// <param name="_wsh"></param>
        /// <param name="dataSource"></param>
        /// <param name="colIndex"></param>
        private void AddData(excel::_Worksheet _wsh, string dataSource, int colIndex)
        {
            excel::Range ran = _wsh.Columns.get_Item(colIndex, Type.Missing) as excel::Range;
            try
            {
                ran.Validation.Delete();
                // The comma-separated dataSource becomes the drop-down items; for example, "1
                // Yes,0 No" offers two entries. Because of the stop alert, only those entries
                // pass.
                ran.Validation.Add(excel::XlDVType.xlValidateList, excel::XlDVAlertStyle.xlValidAlertStop, excel::XlFormatConditionOperator.xlNotBetween, dataSource, Type.Missing);
            }
            catch { }
            ran.Validation.InCellDropdown = true;
            ran.Validation.IgnoreBlank = true;
            // This also clears the whole column, so it too must run before any cell is filled.
            ran.Value2 = "";

        }

        #endregion 添加数据验证

        /// <summary>
        /// 得到其它语言的字符串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetLanguageName(string key)
        {
            // Labels returned here become Excel list items, and Excel splits the list source at
            // commas, so a comma inside a label would yield two items.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }
    }
}

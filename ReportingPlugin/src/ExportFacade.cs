/*
 * Builds a fixed temporary path for a report export, writes a DataTable to it in the chosen
 * format, and opens the result. GetFileName and BeginExport branch on the same ExportMenuEnum
 * value and the same IsUseExcelExport test, so the extension GetFileName picks matches the writer
 * BeginExport picks. ShowFile then opens that path, but only if the file exists. IsUseExcelExport
 * is recomputed on every read from a config key and a COM ProgID lookup, so all three calls should
 * run close together with the same exportType.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
namespace ReportingPlugin
{
    /// <summary>
    /// 报表导出功能接口
    /// </summary>
    public class ExportFacade
    {
        /// <summary>
        /// 开始导出
        /// </summary>
        public void BeginExport(ExportMenuEnum exportType, DataTable _dtTemp, string queryType, string fileExportPathName)
        {
            // The Excel choice writes a real workbook only when IsUseExcelExport holds; otherwise
            // it silently falls back to the CSV writer, which matches the .csv path GetFileName
            // returns for that case. queryType is passed only to the CSV writer; the Excel and
            // HTML writers ignore it.
            if (exportType == ExportMenuEnum.ExportAsExcel)
            {
                if (this.IsUseExcelExport)
                {
                    CommonExcel common = new CommonExcel();
                    common.ExportExcel(fileExportPathName, _dtTemp);
                }
                else
                {
                    CommonCSV common = new CommonCSV(fileExportPathName);
                    common.ExportCsv(queryType, _dtTemp);
                }
                
            }
            else if (exportType == ExportMenuEnum.ExportAsHTML)
            {
                CommonHtml common = new CommonHtml();
                common.ExportHtml(fileExportPathName, _dtTemp);
            }
            else if(exportType == ExportMenuEnum.ExportAsCSV)
            {
                CommonCSV common = new CommonCSV(fileExportPathName);
                common.ExportCsv(queryType, _dtTemp);
            }
            else
            {
                // An unrecognised export type writes nothing and throws nothing; only a log line
                // is recorded, so the caller is not told the export failed.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportOut", 0, "parameter is exception!");
            }
        }

        /// <summary>
        /// 获取导出的文件名
        /// </summary>
        public string GetFileName(ExportMenuEnum exportType)
        {
            // If the ApplicationData folder is missing, saveBasePath1 stays empty and the path
            // becomes rooted, e.g. "\Calviria\Evvevik_Client\tempExcelhyt.xls" on the current drive.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // DirectoryInfo.Exists is false for an empty or missing folder, which leaves
            // saveBasePath1 empty.
            DirectoryInfo dir = new DirectoryInfo(appData);
            string saveBasePath1 = string.Empty;
            if (dir.Exists)
            {
                saveBasePath1 = appData;
            }
            // This .xls path is the default, and it is kept only when exportType matches none of
            // the branches below.
            string fileExportPathName = string.Format(@"{0}\{1}\{2}\tempExcelhyt.xls",saveBasePath1,"Calviria","Evvevik_Client");
            if (exportType == ExportMenuEnum.ExportAsExcel)
            {
                if (this.IsUseExcelExport)
                {
                    fileExportPathName = string.Format(@"{0}\{1}\{2}\tempExcelhyt.xls",saveBasePath1,"Calviria","Evvevik_Client");
                }
                else
                {
                    // The Excel type without a usable Excel gets a .csv name, matching the CSV
                    // fallback in BeginExport.
                    fileExportPathName = string.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", saveBasePath1, "Calviria", "Evvevik_Client");
                }
                
            }
            else if (exportType == ExportMenuEnum.ExportAsHTML)
            {
                fileExportPathName = string.Format(@"{0}\{1}\{2}\tempHtmlhyt.html", saveBasePath1, "Calviria", "Evvevik_Client");
            }
            else if(exportType == ExportMenuEnum.ExportAsCSV)
            {
                fileExportPathName = string.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", saveBasePath1, "Calviria", "Evvevik_Client");
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("beginExport", 0, "parameter is exception!");
            }
            // File names are fixed per format, so each export of one format reuses the same path.
            // For an unknown type the .xls default is still returned after logging.
            return fileExportPathName;
        }

        /// <summary>
        /// 显示导出的收集文件
        /// </summary>
        /// <param name="exportType"></param>
        /// <param name="fileExportPathName"></param>
        public void ShowFile(ExportMenuEnum exportType, string fileExportPathName)
        {
            if (exportType == ExportMenuEnum.ExportAsExcel)
            {
                if (IsUseExcelExport)
                {
                    // Only Windows XP (version 5.1) is treated differently. Every other result,
                    // including "Win 7" for 6.1, "Win Vista", "Win 2000" and the unknown case,
                    // takes the branch that launches Excel.exe directly.
                    Version version = Environment.OSVersion.Version;
                    string osName = "";
                    if (version.Major == 5 && version.Minor == 1)
                        osName = "Win XP";
                    else if (version.Major == 6 && version.Minor == 0)
                        osName = "Win Vista";
                    else if (version.Major == 6 && version.Minor == 1)
                        osName = "Win 7";
                    else if (version.Major == 5 && version.Minor == 0)
                        osName = "Win 2000";
                    else
                        osName = "未知";
                    if (osName.Equals("Win XP"))
                    {
                        if (File.Exists(fileExportPathName))
                        {
                            FileOpener.OpenFile(fileExportPathName);
                        }
                    }
                    else
                    {
                        if (File.Exists(fileExportPathName))
                        {
                            try
                            {
                                // The path is wrapped in quotes so that a path containing spaces
                                // reaches Excel as one argument.
                                System.Diagnostics.Process.Start("Excel.exe", "\"" + fileExportPathName + "\"");
                            }
                            catch (Exception exp)
                            {
                                // A failure to start Excel is only logged with its message and
                                // stack trace; the user sees nothing and no fallback viewer is
                                // tried.
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin", 0, "启动excel失败:" + exp.Message + exp.StackTrace);
                            }
                        }
                    }
                }
                else if(File.Exists(fileExportPathName))
                {
                    // CSV output produced by the Excel fallback is opened through FileOpener
                    // rather than by starting Excel.exe.
                    FileOpener.OpenFile(fileExportPathName);
                }
                
            }
            else
            {
                // HTML, CSV and any other type all go to FileOpener; a missing file is skipped
                // silently.
                if (File.Exists(fileExportPathName))
                {
                    FileOpener.OpenFile(fileExportPathName);
                }
            }
        }

        /// <summary>
        /// Example: with EnforceExportCsv set to "1" this is false even when Excel is registered;
        /// with the key unset it follows IsExistExcel. It is evaluated afresh on each read, not
        /// cached.
        /// </summary>
        private bool IsUseExcelExport
        {
            get
            {
                return IsEnforceExportCsv == false && IsExistExcel;
            }
        }

        private bool IsExistExcel
        {
            get
            {
                try
                {
                    // GetTypeFromProgID returns null when the ProgID is not registered, so a
                    // machine without Excel reaches the final return false.
                    Type t = Type.GetTypeFromProgID("Excel.Application");
                    if (t != null)
                    {
                        return true;
                    }
                }
                catch (NotImplementedException)
                {
                    // Mono resolves no ProgID: no Excel there.
                }
                return false;
            }
        }

        /// <summary>
        /// 强制导出Csv = true
        /// </summary>
        private bool IsEnforceExportCsv
        {
            get
            {
                string excelNotUsed = AppConfig.GetInstance.GetConfigString("EnforceExportCsv");
                // Only the exact string "1" forces CSV; values such as "true", " 1" or a null
                // result all leave Excel export allowed.
                if (excelNotUsed == "1")
                {
                    return true;
                }
                return false;
            }
        }
    }
}

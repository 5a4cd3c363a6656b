/*
 * Chooses and runs an exporter for a menu choice, supplies the temporary path the export is
 * written to, and opens the finished file. The Excel choice goes through Excel interop only when
 * Excel's ProgID is registered and the EnforceExportCsv setting is not 1. Otherwise it falls back
 * to CSV, as the Excel_Csv choice always does, while Html uses CommonHtml. GetFileName,
 * BeginExport and ShowFile each re-evaluate that Excel check. A caller that gets a path, exports
 * to it and then shows it therefore relies on the setting and the installation staying the same
 * across those calls.
 */
using System;
using System.Diagnostics;

using System.IO;
using System.Data;
using System.Windows.Forms;
using BusinessCenter;
using Microsoft.Win32;
using ClientConfig;
using Excel = Microsoft.Office.Interop.Excel;
using System.Security.Permissions;

namespace HistoryTrackPlugin
{
    public class ExportFacade
    {
        //导出
        public void BeginExport(ExportMenuEnum exportType, DataTable _dtTemp, String fileExportPathName, String distance)
        {
            // Any other menu value is only logged as fatal, and no file is produced. The CSV paths
            // take the path in their constructor and never receive the distance text.
            if (exportType == ExportMenuEnum.Excel)
            {
                //先判断是否启用EXCEL相关导出业务
                if (IsUseExcelExport)
                {
                    CommonExcel commonExcel = new CommonExcel();
                    commonExcel.ExportExcel(fileExportPathName, _dtTemp, distance);
                }
                else
                {
                    CommonCSV exportCsv = new CommonCSV(fileExportPathName);
                    exportCsv.ExportCsv(_dtTemp);
                }
            }
            else if (exportType == ExportMenuEnum.Html)
            {
                CommonHtml _util = new CommonHtml();
                _util.ExportHtml(fileExportPathName, _dtTemp, distance);
            }
            else if (exportType == ExportMenuEnum.Excel_Csv)
            {
                CommonCSV exportCsv = new CommonCSV(fileExportPathName);
                exportCsv.ExportCsv(_dtTemp);
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("doExportOut", (int)EnumDebugLogLevel.DEBUG_LEVEL_FATAL, "parameter is exception!");
            }
        }

        //当点击导出时候先要根据导出类型来指定文件的存储路径 返回存储后的文件
        public String GetFileName(ExportMenuEnum exportType)
        {
            // If the ApplicationData folder is missing, the prefix is empty and the path starts
            // with a backslash, so it resolves from the root of the current drive.
            var specialPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            DirectoryInfo dic = new DirectoryInfo(specialPath);
            String _restPath = string.Empty;
            if (dic.Exists)
            {
                _restPath = specialPath;
            }
            // Each type has one fixed file name under two fixed subfolders, so every export of
            // that type overwrites the last one. The .xls default is kept for unrecognized types
            // after logging.
            String saveFileName = String.Format(@"{0}\{1}\{2}\tempExcelhyt.xls", _restPath, @"Calviria", @"Evvevik_Client");
            if (exportType == ExportMenuEnum.Excel)
            {
                if (IsUseExcelExport)
                {
                    saveFileName = String.Format(@"{0}\{1}\{2}\tempExcelhyt.xls", _restPath, @"Calviria", @"Evvevik_Client");
                }
                else
                {
                    saveFileName = String.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", _restPath, @"Calviria", @"Evvevik_Client");
                }
            }
            else if (exportType == ExportMenuEnum.Html)
            {
                saveFileName = String.Format(@"{0}\{1}\{2}\tempHtmlhyt.html", _restPath, @"Calviria", @"Evvevik_Client");
            }
            else if (exportType == ExportMenuEnum.Excel_Csv)
            {
                saveFileName = String.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", _restPath, @"Calviria", @"Evvevik_Client");
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("beginExport", (int)EnumDebugLogLevel.DEBUG_LEVEL_FATAL, "parameter is exception!");
            }
            return saveFileName;
        }

        public void ShowFile(ExportMenuEnum exportType, String fileExportPathName)
        {
            if (exportType == ExportMenuEnum.Excel)
            {
                if (IsUseExcelExport)
                {
                    //这里判断是XP还是WIN7可以用，因为XP可以支持EXCEL，win7会提示不在支持。。
                    Version version = Environment.OSVersion.Version;
                    // Only the XP result changes behaviour. Version 5.1 opens the file through
                    // FileOpener, while Vista, 7, 2000 and every unrecognized version start
                    // Excel.exe directly.
                    string os = "";
                    if ((version.Major == 5) && (version.Minor == 1))
                    {
                        os = "Win XP";
                    }
                    else if ((version.Major == 6) && (version.Minor == 0))
                    {
                        os = "Win Vista";
                    }
                    else if ((version.Major == 6) && (version.Minor == 1))
                    {
                        os = "Win 7";
                    }
                    else if ((version.Major == 5) && (version.Minor == 0))
                    {
                        os = "Win 2000";
                    }
                    else
                    {
                        os = "未知";
                    }

                    if ("Win XP".Equals(os))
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
                                // The path is quoted so Excel receives it as one argument even
                                // when it contains spaces; a failure to start is only logged.
                                Process.Start("Excel.exe", "\"" + fileExportPathName + "\"");
                            }
                            catch (Exception ex)
                            {
                                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("ReportingPlugin", (int)EnumDebugLogLevel.DEBUG_LEVEL_FATAL,
                                    "启动excel失败:" + ex.Message + ex.StackTrace);
                            }
                        }

                    }

                }
                else
                {
                    // Also reached for the CSV fallback of the Excel choice. In every branch, a
                    // missing file opens nothing.
                    if (File.Exists(fileExportPathName))
                    {
                        FileOpener.OpenFile(fileExportPathName);
                        return;
                    }
                }
            }
            else
            {
                if (File.Exists(fileExportPathName))
                {
                    FileOpener.OpenFile(fileExportPathName);
                }
            }
        }

        /// <summary>
        /// 是否使用EXCEL相关导出
        /// </summary>
        private Boolean IsUseExcelExport
        {
            get
            {
                // The configuration switch overrides detection: when it forces CSV, Excel is not
                // looked up at all.
                if (IsEnforceExportCsv)
                {
                    return false;
                }
                return IsExistExcel;
            }
        }

        /// <summary>
        /// 检测是否已经安装了EXCEL组件
        /// </summary>
        private bool IsExistExcel
        {
            get
            {
                try
                {
                    // Only checks that the ProgID is registered; this overload returns null rather
                    // than throwing when it is not.
                    Type officeType = Type.GetTypeFromProgID("Excel.Application");
                    return (officeType != null);
                }
                catch (NotImplementedException)
                {
                    // Mono resolves no ProgID: no Excel there.
                    return false;
                }
            }
        }

        /// <summary>
        /// 强制导出CSV格式的，无论是否安装了EXCEL都走CSV导出流程；
        /// </summary>
        private bool IsEnforceExportCsv
        {
            get
            {
                // Only the exact string 1 forces CSV; any other value leaves the choice to Excel
                // detection.
                if (("1").Equals(AppConfig.GetInstance.GetConfigString("EnforceExportCsv")))
                {
                    return true;
                }
                return false;
            }
        }
    }
}

/*
 * Chooses the temporary export path for each export type and decides between Excel automation and
 * CSV. GetFileName builds a fixed file name under the user's ApplicationData folder. For an Excel
 * export it asks IsUseExcelExport, which combines a configuration switch with a check that Excel
 * is registered on the machine.
 */
using System;
using System.IO;
using ClientConfig;
using BusinessCenter;
using System.Windows.Forms;

namespace AdminSetPlugin
{
    /// <summary>
    /// 导出操作类
    /// </summary>
    public class ExportFacade
    {
        /// <summary>
        /// 获得文件名称
        /// </summary>
        /// <param name="exportType"></param>
        /// <returns></returns>
        public string GetFileName(ExportMenuEnum exportType)
        {
            // If the ApplicationData folder does not exist, tempPath stays empty and the result is
            // a rooted path such as "\Calviria\Evvevik_Client\...". The folder itself is never created
            // here.
            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            DirectoryInfo di = new System.IO.DirectoryInfo(filePath);
            string tempPath = string.Empty;


            if (di.Exists)
            {
                tempPath = filePath;
            }
            // The default path, kept for any export type not matched below; such a type is only
            // logged.
            string excelPath = string.Format(@"{0}\{1}\{2}\tempExcelhyt.xls", tempPath, "Calviria", "Evvevik_Client");

            if (exportType == ExportMenuEnum.ExportAsExcel)
            {
                // For example, with EnforceExportCsv set to "1", IsUseExcelExport is false and an
                // Excel export gets tempCsvhyt.csv.
                if (this.IsUseExcelExport)
                {
                    excelPath = string.Format(@"{0}\{1}\{2}\tempExcelhyt.xls", tempPath, "Calviria", "Evvevik_Client");
                }
                else
                {
                    excelPath = string.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", tempPath, "Calviria", "Evvevik_Client");
                }
            }
            else if (exportType == ExportMenuEnum.ExportAsHTML)
            {
                excelPath = string.Format(@"{0}\{1}\{2}\tempHtmlhyt.html", tempPath, "Calviria", "Evvevik_Client");
            }
            else if (exportType == ExportMenuEnum.ExportAsCSV)
            {
                excelPath = string.Format(@"{0}\{1}\{2}\tempCsvhyt.csv", tempPath, "Calviria", "Evvevik_Client");
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("beginExport", 0, "parameter is exception!");
            }


            return excelPath;
        }

        /// <summary>
        /// 是否选择excel来导出
        /// </summary>
        public bool IsUseExcelExport
        {
            get
            {
                // Excel is chosen only when configuration does not force CSV and the
                // Excel.Application ProgID resolves.
                return !this.IsEnforceExportCsv && this.IsExistExcel;
            }
        }

        private Boolean IsExistExcel
        {
            get
            {
                try
                {
                    // Returns null when the ProgID is not registered. This checks registration
                    // only and starts no Excel process.
                    Type objClassType = Type.GetTypeFromProgID("Excel.Application");
                    return objClassType != null;
                }
                catch (NotImplementedException)
                {
                    // Mono resolves no ProgID: no Excel there.
                    return false;
                }
            }
        }
        private Boolean IsEnforceExportCsv
        {
            get
            {
                // Only the exact string "1" forces CSV. A missing, empty or any other value leaves
                // the choice to IsExistExcel.
                string str = ClientConfig.AppConfig.GetInstance.GetConfigString("EnforceExportCsv");
                if ("1".Equals(str))
                {
                    return true;
                }
                return false;
            }
        }
    }
}

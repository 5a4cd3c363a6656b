/*
 * Validates spreadsheet rows for bulk device and group import, and writes import templates and
 * exports of the current groups or radios as Excel, CSV or HTML. Both check methods walk the rows
 * in _dtExcel and test each column by position. Each row goes either to an import table, reshaped
 * into the device or group schema, or to an error table holding the sheet row number and a
 * semicolon-joined list of localized messages. Duplicate checks compare against _radioList,
 * _groupList and the user account list, so those need to be current before a check runs.
 * _tempType, _isLogicGroup and the manage controls choose the group or device branch of the
 * template and export handlers, and btnGenModel_Click can replace the rows held in _dtExcel with
 * the contents of an existing template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using MessageCenter;
using MsgBox;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {

        /**
         * Group/ Device Import
         * 检查导入的数据
         */
        private void CheckDeviceImportData(out DataTable dt, out DataTable dtImportTemp, out DataTable dtErrTemp)
        {
            // The out table dt only carries the schema and is returned without rows; dtImportTemp
            // gets the same columns through Copy and receives every accepted row. Sheet columns 0
            // to 12 are read by position in the order the device template declares them: radio ID,
            // name, icon, description, RRS interval, group ID, has GPS, enable GPS, upload type,
            // GPS interval, distance, TMS and radio type.
            dt = new DataTable();
            // 导入数据列
            dt.Columns.Add("DeviceGUID", typeof(string));            
            // These headers come from GetLanguageName, so their names follow the current language;
            // the accepted rows are filled by column index, not by these names.
            dt.Columns.Add(GetLanguageName("colRadioID"), typeof(uint));
            dt.Columns.Add(GetLanguageName("colRadioName"), typeof(string));
            dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));
            dt.Columns.Add("HasGps", typeof(string));
            dt.Columns.Add("Status", typeof(string));
            dt.Columns.Add("GroupGUID", typeof(string));
            dt.Columns.Add("IconGUID", typeof(string));
            dt.Columns.Add("MasterGUID", typeof(string));
            dt.Columns.Add("ImageGUID", typeof(string));            
            dt.Columns.Add("HasTms", typeof(string));     //telesperience
            dt.Columns.Add("EnableGps", typeof(string));
            dt.Columns.Add("GpsInterval", typeof(string));
            dt.Columns.Add("RRSInterval", typeof(string));
            dt.Columns.Add(GetLanguageName("colRadioGroupName"), typeof(string));
            dt.Columns.Add("Andorflag", typeof(string));
            dt.Columns.Add("Distance", typeof(string));
            dt.Columns.Add("lblRadioType", typeof(string));
            dtImportTemp = new DataTable();
            dtImportTemp = dt.Copy();

            // Error table layout: the sheet row number, the trimmed radio ID and name as typed,
            // and the collected messages.
            dtErrTemp = new DataTable();
            // 错误数据列
            dtErrTemp.Columns.Add(GetLanguageName("colRowNum"), typeof(uint));
            dtErrTemp.Columns.Add(GetLanguageName("colRadioID"), typeof(string));
            dtErrTemp.Columns.Add(GetLanguageName("colRadioName"), typeof(string));
            dtErrTemp.Columns.Add(GetLanguageName("colErrDescription"), typeof(string));

            // Starts at 1 and advances once per sheet row, whether the row passes or fails, so
            // reported numbers stay aligned with the sheet.
            int errtempRow = 1;
            string strImportHint;
            bool blhasErr;
            foreach (DataRow drRow in _dtExcel.Rows)
            {
                // Both are reset for each row. Later checks keep running after a failure and
                // append their messages, so one row can report several problems at once.
                strImportHint = string.Empty;
                blhasErr = false;

                // 无线电编号判断                
                if (drRow[0].ToString().Length > 0)
                {
                    // Text such as "abc", the value "0" and an empty cell all end up as 0 and fail
                    // here. A negative number such as "-5" passes this test and is caught by the
                    // range check below.
                    int iRadioIDTemp = 0;
                    int.TryParse(drRow[0].ToString(), out iRadioIDTemp);
                    if (iRadioIDTemp.Equals(0))
                    {
                        blhasErr = true;
                        strImportHint = GetLanguageName("colRadioID") + ":" + GetLanguageName("RuleRadioID");
                    }
                }
                else
                {
                    blhasErr = true;
                    strImportHint = GetLanguageName("colRadioID") + ":" + GetLanguageName("RuleRadioID");
                }
                if (!blhasErr)
                {
                    // Reached only when the cell already parsed to a nonzero int, so int.Parse
                    // cannot throw here. Accepted IDs lie in 1..16776415; "16776416" is rejected
                    // with the same radio ID message.
                    if (!(drRow[0].ToString().Length > 0 && int.Parse(drRow[0].ToString()) <= 16776415 && int.Parse(drRow[0].ToString()) > 0))
                    {
                        blhasErr = true;
                        strImportHint = GetLanguageName("colRadioID") + ":"
                            + GetLanguageName("RuleRadioID");
                    }
                }

                //判断是否有相同的终端ID
                if (!blhasErr)
                {
                    // The ID text must not equal the radio ID of any radio in _radioList. The
                    // radio ID messages replace the hint instead of appending to it, because they
                    // are the first checks and the hint is still empty.
                    foreach (KeyValuePair<string, IDMRRadio> item in _radioList)
                    {
                        int itemRadioId = ((IDMREquipment)(item.Value)).GetRadioID();
                        if (itemRadioId.ToString().Equals(drRow[0].ToString()))
                        {
                            blhasErr = true;
                            strImportHint = GetLanguageName("colRadioID") + ":"
                                + GetLanguageName("RuleExistRadioID");
                        }
                    }
                    // The user list is reloaded from the singleton for every row, so the ID is
                    // also compared with the call ID of each user account; _userList keeps the
                    // last loaded list afterwards.
                    _userList = UserAccountList.GetIntance.GetUserAccountList();
                    foreach (var item in _userList)
                    {
                        if (item.Value.GetCallID().ToString().Equals(drRow[0].ToString()))
                        {
                            blhasErr = true;
                            strImportHint = GetLanguageName("colRadioID") + ":"
                                + GetLanguageName("RuleExistRadioID");
                        }
                    }
                }

                //Radio name  imp        
                if (drRow[1].ToString().Length <= 0)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colRadioName") + ":"
                                    + GetLanguageName("RuleRadioName");
                }
                else if (drRow[1].ToString().Length > 16)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colRadioName") + ":"
                                    + string.Format(GetLanguageName("OutLenthLong"), "16");
                }
                //Icon GUID imp                
                if (drRow[2].ToString().Length <= 0 || (!drRow[2].ToString().Equals("1")
                    && !drRow[2].ToString().Equals("2") && !drRow[2].ToString().Equals("3")
                    && !drRow[2].ToString().Equals("4") && !drRow[2].ToString().Equals("5")
                    && !drRow[2].ToString().Equals("6")))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") +
                        GetLanguageName("importRuleRadioIocn");
                }
                //Description 设备简介               
                if (drRow[3].ToString().Length > 200)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colDescription") + ":" +
                                    GetLanguageName("RuleDesTooLong");
                }
                //RRSInterval 设置设备RRS上报间隔值
                if (drRow[4].ToString().Length > 0)
                {
                    int iDevRRSInterval = 0;
                    int.TryParse(drRow[4].ToString(), out iDevRRSInterval);
                    if (iDevRRSInterval.Equals(0))
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numRRSTimersErr");
                    }
                    else if (int.Parse(drRow[4].ToString()) > 86400 || int.Parse(drRow[4].ToString()) < 300)
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numRRSTimersErr");
                    }
                }
                //Group GUID 非空判断
                if (drRow[5].ToString().Length > 0)
                {
                    int iRadioIDandorIDTemp = 0;
                    int.TryParse(drRow[5].ToString(), out iRadioIDandorIDTemp);
                    if (iRadioIDandorIDTemp.Equals(0))
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("RuleGroupID");
                    }
                }
                // This range check is skipped when any earlier column has already failed, because
                // blhasErr covers the whole row. An empty group cell fails here through its Length
                // test when nothing earlier failed. Valid values are 1..16776415, excluding
                // 16777215.
                if (!blhasErr)
                {
                    if (!(drRow[5].ToString().Length > 0 && int.Parse(drRow[5].ToString()) <= 16776415 && int.Parse(drRow[5].ToString()) > 0
                        && int.Parse(drRow[5].ToString()) != 16777215))
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") +
                            GetLanguageName("RuleGroupID");
                    }
                }
                //Group Not NULL
                List<string> lGroupIDList = new List<string>();
                foreach (KeyValuePair<string, IDMRGroup> item in BasicDataContainer.EquipmentList.GetIntance.GetGroupList())
                {
                    lGroupIDList.Add(((IDMREquipment)(item.Value)).GetRadioID().ToString());
                }
                if (!lGroupIDList.Contains(drRow[5].ToString()))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") +
                        GetLanguageName("imporGroupIDNotExist") + "[" + drRow[5].ToString()
                        + "]";
                }

                // Has GPS modle 是否有GPS模块
                if (drRow[6].ToString().Length > 0 && !drRow[6].ToString().Equals("1") && !drRow[6].ToString().Equals("0"))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("HaveGPSModelValueErr");
                }

                //EnableGPS  是否启用GPS上报
                if (drRow[7].ToString().Length > 0 && !drRow[7].ToString().Equals("1") && !drRow[7].ToString().Equals("0"))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("EnableGPSValueErr");
                }

                // AndOrFlag GPS上报类型
                if (drRow[8].ToString().Length > 0
                    && !drRow[8].ToString().Equals("1")
                    && !drRow[8].ToString().Equals("2")
                    && !drRow[8].ToString().Equals("3")
                    && !drRow[8].ToString().Equals("4"))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("GPSUploadTypeValueErr");
                }

                //GpsInterval  设置设备GPS上报时间间隔 GpsTimeInterval   
                if (drRow[9].ToString().Length > 0)
                {
                    int iDevGpsTimeInterval = 0;
                    int.TryParse(drRow[9].ToString(), out iDevGpsTimeInterval);
                    if (iDevGpsTimeInterval.Equals(0))
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numGPSTimersErr");
                    }
                    else if (int.Parse(drRow[9].ToString()) > 86400 || int.Parse(drRow[9].ToString()) < 1)
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numGPSTimersErr");
                    }
                }

                //Distance 设置GPS上报距离间隔
                if (drRow[10].ToString().Length > 0)
                {
                    int iDistance = 0;
                    int.TryParse(drRow[10].ToString(), out iDistance);
                    if (iDistance.Equals(0))
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numDistanceErr");
                    }
                    else if (int.Parse(drRow[10].ToString()) > 30000 || int.Parse(drRow[10].ToString()) < 100)
                    {
                        blhasErr = true;
                        strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("numDistanceErr");
                    }
                }

                // TMS  是否具有实验体验功能（透传）
                if (drRow[11].ToString().Length > 0 && !drRow[11].ToString().Equals("1") && !drRow[11].ToString().Equals("0"))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("HaveScreenValueErr");
                }
                //RadioType 真假台类型，只有1|0两种情况，0：表示真台，1表示假台
                if (drRow[12].ToString().Length > 0 && !drRow[12].ToString().Equals("1") && !drRow[12].ToString().Equals("0"))
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("RadioTypeValueErr");
                }
                // An accepted row is reshaped from sheet order into import-table order. For
                // example, sheet column 5 (group ID) lands in import column 6 and sheet column 2
                // (icon) in column 7. DeviceGUID, Status, MasterGUID and ImageGUID are left as
                // empty strings.
                if (!blhasErr)
                {
                    DataRow newRow = dtImportTemp.NewRow();
                    newRow[0] = "";
                    newRow[1] = drRow[0].ToString();
                    newRow[2] = drRow[1].ToString();
                    newRow[3] = drRow[3].ToString();
                    newRow[4] = drRow[6].ToString();
                    newRow[5] = "";
                    // Holds the group ID text only for now; the loop below replaces it with the
                    // matching group's GUID and puts the group name in column 14.
                    newRow[6] = drRow[5].ToString();
                    newRow[7] = drRow[2].ToString();// icon guid  1bike  2car  3mobile   4motocycle  5portable radio   6truck
                    newRow[8] = "";// master guid
                    newRow[9] = "";// image guid
                    newRow[10] = drRow[11].ToString(); //telesperience
                    newRow[11] = drRow[7].ToString(); //EnableGPS
                    newRow[12] = drRow[9].ToString(); //GPSInterval
                    // The RRS value is written through the DeviceColumnCount index rather than a
                    // literal, so it depends on that value matching the position of the
                    // RRSInterval column.
                    newRow[DeviceColumnCount] = drRow[4].ToString(); //RRSPeriod

                    //群组名称
                    Dictionary<string, IDMRGroup> dicGroupList = EquipmentList.GetIntance.GetGroupList();
                    // Groups with radio ID 16777215 are skipped. In this branch the existence and
                    // range checks both ran and passed, so a matching group is found and column 6
                    // ends up holding a group GUID.
                    foreach (KeyValuePair<string, IDMRGroup> item in dicGroupList)
                    {
                        int groupRadioId = ((IDMREquipment)(item.Value)).GetRadioID();
                        if (!groupRadioId.Equals(16777215))
                        {
                            if (((IDMREquipment)(item.Value)).GetRadioID().ToString().Equals(drRow[5].ToString()))
                            {
                                newRow[14] = ((IEquipment)(item.Value)).GetEquipmentName();
                                newRow[6] = ((IEquipment)(item.Value)).GetEquipmentGUID();
                            }
                        }
                    }
                    newRow[15] = drRow[8].ToString(); //Andorflag
                    newRow[16] = drRow[10].ToString(); //Distance
                    newRow[17] = drRow[12].ToString(); //RadioType
                    dtImportTemp.Rows.Add(newRow);
                }
                else
                {//datatable error
                    // Failed rows keep only the identifying cells and the hint. The null check
                    // plus Trim turns missing or blank-only cells into empty strings.
                    DataRow row = dtErrTemp.NewRow();
                    // Worked example: the third data row has errtempRow 3 and is reported as row
                    // 4, which matches its position in the sheet below the header row.
                    row[0] = errtempRow + 1;//第0行为列标题
                    if (drRow[0] != null && drRow[0].ToString().Trim().Length > 0)
                    {
                        row[1] = drRow[0].ToString().Trim();
                    }
                    else
                    {
                        row[1] = "";
                    }
                    if (drRow[1] != null && drRow[1].ToString().Trim().Length > 0)
                    {
                        row[2] = drRow[1].ToString().Trim();
                    }
                    else
                    {
                        row[2] = "";
                    }
                    row[3] = strImportHint;
                    dtErrTemp.Rows.Add(row);
                }
                // This advances for both outcomes, so the numbering never skips or repeats.
                errtempRow++;
            }

        }

        /**
         * Group Manage
         * Check Group Import Data
         */
        private void CheckGroupImportData(out DataTable dtImportTemp, out DataTable dtErrTemp)
        {
            // Group import follows the same routing as device import, with sheet columns group ID,
            // name and description read by position. Accepted rows go to dtImportTemp and failed
            // rows to dtErrTemp with a ';'-joined hint. _tempGroupDatable is emptied at the start
            // of every check.
            _tempGroupDatable.Rows.Clear();
            dtImportTemp = new DataTable();
            dtImportTemp.Columns.Add("GroupGUID", typeof(string));
            dtImportTemp.Columns.Add(GetLanguageName("colGroupID"), typeof(uint));
            dtImportTemp.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
            dtImportTemp.Columns.Add(GetLanguageName("colDescription"), typeof(string));

            // 错误数据列
            dtErrTemp = new DataTable();
            dtErrTemp.Columns.Add(GetLanguageName("colRowNum"), typeof(uint));
            dtErrTemp.Columns.Add(GetLanguageName("colGroupID"), typeof(string));
            dtErrTemp.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
            dtErrTemp.Columns.Add(GetLanguageName("colErrDescription"), typeof(string));

            int errtempRow = 1;
            string strImportHint;
            bool blhasErr;
            foreach (DataRow drRow in _dtExcel.Rows)
            {
                strImportHint = string.Empty;
                blhasErr = false;

                //Group ID  非空判断                
                if (drRow[0].ToString().Length > 0)
                {
                    int iRadioIDandorIDTemp = 0;
                    int.TryParse(drRow[0].ToString(), out iRadioIDandorIDTemp);
                    if (iRadioIDandorIDTemp.Equals(0))
                    {
                        strImportHint = GetLanguageName("colGroupID") + ":"
                            + GetLanguageName("RuleGroupID");
                        blhasErr = true;
                    }
                }
                //值判断
                if (!blhasErr)
                {
                    // Same bounds as for device group IDs: 1..16776415, with 16777215 excluded.
                    if (!(drRow[0].ToString().Length > 0 && int.Parse(drRow[0].ToString()) <= 16776415 && int.Parse(drRow[0].ToString()) > 0
                        && int.Parse(drRow[0].ToString()) != 16777215))
                    {
                        blhasErr = true;
                        strImportHint = GetLanguageName("colGroupID") + ":"
                            + GetLanguageName("RuleGroupID");
                    }
                }

                //验证是否已存在相同的组号
                if (!blhasErr)
                {
                    // The ID is compared with whatever _groupList last held; this method does not
                    // reload it, whereas the export handler refreshes it from EquipmentList.
                    foreach (KeyValuePair<string, IDMRGroup> item in _groupList)
                    {
                        if (((IDMREquipment)(item.Value)).GetRadioID().ToString().Equals(drRow[0].ToString()))
                        {
                            blhasErr = true;
                            strImportHint = GetLanguageName("colGroupID") + ":"
                                + GetLanguageName("RuleGroupExsit");
                        }
                    }
                }

                //Group Name         
                if (drRow[1].ToString().Length <= 0)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colGroupName")
                        + ":" + GetLanguageName("RuleGroupName");
                }
                else if (drRow[1].ToString().Length > 16)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colGroupName") + ":"
                                    + string.Format(GetLanguageName("OutLenthLong"), "16");
                }
                // Description 组简介              
                if (drRow[2].ToString().Length > 200)
                {
                    blhasErr = true;
                    strImportHint = (string.IsNullOrEmpty(strImportHint) ? string.Empty : strImportHint + ";") + GetLanguageName("colDescription") + ":" +
                                    GetLanguageName("RuleDesTooLong");
                }

                if (!blhasErr)
                {
                    //成功数据
                    DataRow row = dtImportTemp.NewRow();
                    // The GUID column is filled from GlobalCommandName.GUID; ID, name and
                    // description are copied in sheet order.
                    row[0] = GlobalCommandName.GUID;
                    row[1] = drRow[0].ToString();
                    row[2] = drRow[1].ToString();
                    row[3] = drRow[2].ToString();
                    dtImportTemp.Rows.Add(row);
                }
                else
                {
                    DataRow row = dtErrTemp.NewRow();
                    // Numbering works as in device import: errtempRow + 1 gives the sheet row,
                    // with the header counted as row 1.
                    row[0] = errtempRow + 1;//列标题
                    if (drRow[0] != null && drRow[0].ToString().Trim().Length > 0)
                    {
                        row[1] = drRow[0].ToString().Trim();
                    }
                    else
                    {
                        row[1] = "";
                    }

                    if (drRow[1] != null && drRow[1].ToString().Trim().Length > 0)
                    {
                        row[2] = drRow[1].ToString().Trim();
                    }
                    else
                    {
                        row[2] = "";
                    }

                    row[3] = strImportHint;
                    dtErrTemp.Rows.Add(row);
                }

                errtempRow++;
            }
        }

        private void btnGenModel_Click(object sender, EventArgs e)
        {
            // Generates the import template for the active panel: groups only when a non-logical
            // group panel is shown, devices for the device panel, and nothing otherwise. The path
            // combines _importExportPath with two fixed folder names and a file name for each
            // panel.
            try
            {
                if (_tempType.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null)//只有非逻辑组可导入
                {//导入模版生成
                    string pathXls = string.Format("{0}\\{1}\\{2}\\GroupImportModel.xls", _importExportPath, "Calviria", "Evvevik_Client");
                    // An existing template that another process holds open stops the method with a
                    // warning; otherwise its first sheet is read to see whether it already
                    // contains data.
                    if (File.Exists(pathXls))
                    {
                        //把正在使用的文件覆盖了，把文件使用中xls改为xls使用中(新增2)
                        if (CommonExcel.IsFileInUse(pathXls))
                        {
                            this.showTipsForm(2, AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", "exportFileIsInUse").ToString());
                            return;
                        }
                        // ACE OLEDB with HDR=YES treats the first sheet row as headers, so only
                        // data rows count below.
                        string connString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + pathXls + ";Extended Properties=\"Excel 12.0;HDR=YES\"";

                        System.Data.OleDb.OleDbConnection myConn = new System.Data.OleDb.OleDbConnection(connString);
                        myConn.Open();
                        string strCom = "";
                        System.Data.OleDb.OleDbDataAdapter myCommand = null;
                        DataSet ds = null;
                        strCom = "select  * from   [sheet1$]";
                        myCommand = new System.Data.OleDb.OleDbDataAdapter(strCom, connString);
                        ds = new DataSet();
                        myCommand.Fill(ds, "table1");
                        // This replaces the rows in _dtExcel with the template contents, and the
                        // import check methods iterate that same field.
                        _dtExcel = ds.Tables[0];
                        if (_dtExcel.Rows.Count > 0)
                        {
                            string strModelTips = string.Format(GetLanguageName("modeHaveDataTips"), pathXls);
                            Screen myScreen = Screen.FromControl(this);
                            MsgBoxDialogResult dialogResult = MyMessageBox.ShowImportModelInfo(strModelTips, "", MsgBoxButtons.YesNo, MsgBoxIcon.Chat, myScreen, this, true);
                            // Any answer other than Yes keeps the existing template, opens it for
                            // editing and leaves without regenerating it.
                            if (dialogResult != MsgBoxDialogResult.Yes)
                            {
                                myConn.Dispose();
                                myCommand.Dispose();
                                FileOpener.OpenFile(pathXls);
                                return;
                            }
                        }
                        myConn.Dispose();
                        myCommand.Dispose();
                        // The old file is deleted so that ExportExcelModel writes a fresh template
                        // containing only headers.
                        File.Delete(pathXls);
                    }
                    //define column
                    DataTable dt = new DataTable();
                    dt.Columns.Add(GetLanguageName("importColGroupID"), typeof(uint));
                    dt.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
                    dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));

                    CommonExcel comExcel = new CommonExcel();
                    // The flag 0 marks the group layout and 1 the device layout, the same values
                    // the export uses. Failure is reported when the writer returns false or the
                    // file is missing afterwards.
                    if (!comExcel.ExportExcelModel(pathXls, dt, 0) || !File.Exists(pathXls))
                    {
                        this.showTipsForm(2, GetLanguageName("OpenModelFailed").ToString());
                    }
                }
                else if (_tempType.Equals("pnlDevice") && _ucDeviceManage != null)
                {//Device
                    //导入模版生成
                    string pathXls = string.Format("{0}\\{1}\\{2}\\DeviceImportModel.xls", _importExportPath, "Calviria", "Evvevik_Client");
                    if (File.Exists(pathXls))
                    {
                        //把正在使用的文件覆盖了，把文件使用中xls改为xls使用中(新增2)
                        if (CommonExcel.IsFileInUse(pathXls))
                        {
                            this.showTipsForm(2, AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", "exportFileIsInUse").ToString());
                            return;
                        }
                        string connString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + pathXls + ";Extended Properties=\"Excel 12.0;HDR=YES\"";

                        System.Data.OleDb.OleDbConnection myConn = new System.Data.OleDb.OleDbConnection(connString);
                        myConn.Open();
                        string strCom = "";
                        System.Data.OleDb.OleDbDataAdapter myCommand = null;
                        DataSet ds = null;
                        strCom = "select  * from   [sheet1$]";
                        myCommand = new System.Data.OleDb.OleDbDataAdapter(strCom, connString);
                        ds = new DataSet();
                        myCommand.Fill(ds, "table1");
                        _dtExcel = ds.Tables[0];
                        if (_dtExcel.Rows.Count > 0)
                        {
                            string strModelTips = string.Format(GetLanguageName("modeHaveDataTips"), pathXls);
                            Screen myScreen = Screen.FromControl(this);
                            MsgBoxDialogResult dialogResult = MyMessageBox.ShowImportModelInfo(strModelTips, "", MsgBoxButtons.YesNo, MsgBoxIcon.Chat, myScreen, this, true);
                            if (dialogResult != MsgBoxDialogResult.Yes)
                            {
                                myConn.Dispose();
                                myCommand.Dispose();
                                FileOpener.OpenFile(pathXls);
                                return;
                            }
                        }
                        myConn.Dispose();
                        myCommand.Dispose();
                        File.Delete(pathXls);
                    }
                    //define column
                    DataTable dt = new DataTable();
                    // These thirteen columns fix positions 0..12 that CheckDeviceImportData reads
                    // from each row.
                    dt.Columns.Add(GetLanguageName("importColRadioID"), typeof(uint));
                    dt.Columns.Add(GetLanguageName("colRadioName"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColIcon"), typeof(string));
                    dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColRRSPeriod"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColGroupID"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColHasGps"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColEnableGps"), typeof(string));
                    dt.Columns.Add(GetLanguageName("ColGPSUploadType"), typeof(string));
                    dt.Columns.Add(GetLanguageName("numGpsInterval"), typeof(string));
                    dt.Columns.Add(GetLanguageName("ColDistance"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColHasTms"), typeof(string));
                    dt.Columns.Add(GetLanguageName("lblRadioType"), typeof(string));
                    
                    CommonExcel comExcel = new CommonExcel();
                    if (!comExcel.ExportExcelModel(pathXls, dt, 1) || !File.Exists(pathXls))
                    {
                        this.showTipsForm(2, GetLanguageName("OpenModelFailed").ToString());
                    }
                }
            }
            catch
            {
                // Any exception raised while reading, deleting or writing the template produces
                // the same "open template failed" tip.
                this.showTipsForm(2, GetLanguageName("OpenModelFailed").ToString());
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Builds a table of the current groups or radios, sorts it by ID and writes it in the
            // format chosen in exportType to the file name supplied by exportFacade.
            try
            {
                string path = string.Format("{0}\\{1}\\{2}\\tempExcelhyt.xls", _importExportPath, "Calviria", "Evvevik_Client");
                // for decoupling button click
                if (sender != null)
                {
                    // A real click forces Excel. A call with a null sender keeps whatever
                    // exportType the caller set beforehand.
                    this.exportType = ExportMenuEnum.ExportAsExcel;
                }

                // get filename from export method
                path = this.exportFacade.GetFileName(this.exportType);


                // An existing target that is open elsewhere stops the export with a warning;
                // otherwise the file is deleted before writing.
                if (File.Exists(path) == true)
                {
                    //把正在使用的文件覆盖了，把文件使用中xls改为xls使用中(新增2)
                    if (CommonExcel.IsFileInUse(path))
                    {
                        this.showTipsForm(2, AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", "exportFileIsInUse").ToString());
                        return;
                    }
                    File.Delete(path);
                }
                DataTable dt = new DataTable();
                // 0 selects the group layout and 1 the device layout; it goes to the Excel writer
                // as a byte and to the CSV writer as "0" or "1". If neither branch applies, the
                // table has no columns and the type stays 0.
                byte groupOrDevType = 0;
                if (_tempType.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null)//只有非逻辑组可导出
                {// 非逻辑组导出                    
                    dt.Columns.Add(GetLanguageName("importColGroupID"), typeof(uint));
                    dt.Columns.Add(GetLanguageName("colGroupName"), typeof(string));
                    dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                    // Refreshing _groupList here also updates the list that group import checks
                    // for duplicate IDs.
                    _groupList = BasicDataContainer.EquipmentList.GetIntance.GetGroupList();
                    foreach (KeyValuePair<string, IDMRGroup> item in _groupList)
                    {
                        // Groups with radio ID 16777215 are left out, matching the value that
                        // import rejects.
                        if (!((IDMREquipment)(item.Value)).GetRadioID().Equals(16777215))
                        {
                            DataRow dr = dt.NewRow();
                            dr[0] = ((IDMREquipment)(item.Value)).GetRadioID();
                            dr[1] = ((IEquipment)(item.Value)).GetEquipmentName();
                            dr[2] = ((IEquipment)(item.Value)).GetDescription();
                            dt.Rows.Add(dr);
                        }
                    }
                    // The sort only takes effect when the view is copied with ToTable after the
                    // branches.
                    dt.DefaultView.Sort = GetLanguageName("importColGroupID");
                    groupOrDevType = 0;
                }
                else if (_tempType.Equals("pnlDevice") && _ucDeviceManage != null)
                {// 设备导出                    
                    dt.Columns.Add(GetLanguageName("importColRadioID"), typeof(uint));
                    dt.Columns.Add(GetLanguageName("colRadioName"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColIcon"), typeof(string));
                    dt.Columns.Add(GetLanguageName("colDescription"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColRRSPeriod"), typeof(string));
                    dt.Columns.Add(GetLanguageName("GroupIDName"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColHasGps"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColEnableGps"), typeof(string));
                    dt.Columns.Add(GetLanguageName("ColGPSUploadType"), typeof(string));
                    dt.Columns.Add(GetLanguageName("numGpsInterval"), typeof(string));
                    dt.Columns.Add(GetLanguageName("ColDistance"), typeof(string));
                    dt.Columns.Add(GetLanguageName("importColHasTms"), typeof(string));
                    dt.Columns.Add(GetLanguageName("lblRadioType"), typeof(string));

                    // Refreshing _radioList here also updates the list that device import checks
                    // for duplicate radio IDs.
                    _radioList = BasicDataContainer.EquipmentList.GetIntance.GetRadioList();
                    foreach (KeyValuePair<string, IDMRRadio> item in _radioList)
                    {
                        DataRow dr = dt.NewRow();
                        dr[0] = ((IDMREquipment)(item.Value)).GetRadioID();
                        dr[1] = ((IEquipment)(item.Value)).GetEquipmentName();
                        dr[2] = item.Value.GetIconGUID();
                        // The stored icon value "0".."5" is written as "1".."6" followed by a
                        // label, and any other value falls back to "1" with the bike label. For
                        // example, stored "3" becomes "4 " plus the motorcycle label.
                        if (dr[2].ToString().Equals("0"))
                        { dr[2] = "1 " + GetLanguageName("importLableTextBike"); }
                        else if (dr[2].ToString().Equals("1"))
                        { dr[2] = "2 " + GetLanguageName("importLableTextCar"); }
                        else if (dr[2].ToString().Equals("2"))
                        { dr[2] = "3 " + GetLanguageName("importLableTextMobile"); }
                        else if (dr[2].ToString().Equals("3"))
                        { dr[2] = "4 " + GetLanguageName("importLableTextMotocycle"); }
                        else if (dr[2].ToString().Equals("4"))
                        { dr[2] = "5 " + GetLanguageName("importLableTextPortable"); }
                        else if (dr[2].ToString().Equals("5"))
                        { dr[2] = "6 " + GetLanguageName("importLableTextTruck"); }
                        else { dr[2] = "1 " + GetLanguageName("importLableTextBike"); }

                        dr[3] = ((IEquipment)(item.Value)).GetDescription();
                        dr[4] = item.Value.GetRRSInterval();
                        // The group column receives the radio ID of the group whose GUID equals
                        // the radio's talk group GUID, skipping groups with radio ID 16777215;
                        // with no match the cell stays empty.
                        foreach (KeyValuePair<string, IDMRGroup> itemGroup in BasicDataContainer.EquipmentList.GetIntance.GetGroupList())
                        {
                            if (!((IDMREquipment)(itemGroup.Value)).GetRadioID().Equals(16777215))
                            {
                                if (((IEquipment)(itemGroup.Value)).GetEquipmentGUID().Equals(item.Value.GetTalkGroupGUID()))
                                {
                                    dr[5] = ((IDMREquipment)(itemGroup.Value)).GetRadioID();
                                }
                            }
                        }
                        // Boolean flags are written as "1 " or "0 " followed by the localized yes
                        // or no text.
                        dr[6] = item.Value.GetHasGps().Equals(true) ? "1 " + GetLanguageName("importLableTextYes") : "0 " + GetLanguageName("importLableTextNo");
                        dr[7] = item.Value.GetEnableGps().Equals(true) ? "1 " + GetLanguageName("importLableTextYes") : "0 " + GetLanguageName("importLableTextNo");
                        // An empty upload type defaults to 2. The values 1, 3 and 4 get their own
                        // labels, and every other value, including 2, is written as "2 " with the
                        // time label.
                        dr[8] = item.Value.GetAndOrFlag().Equals(string.Empty) ? 2 : item.Value.GetAndOrFlag();
                        if (dr[8].ToString().Equals("1"))
                        { dr[8] = "1 " + GetLanguageName("importLableTextDistance"); }
                        else if (dr[8].ToString().Equals("3"))
                        { dr[8] = "3 " + GetLanguageName("importLableTextTimerandDistance"); }
                        else if (dr[8].ToString().Equals("4"))
                        { dr[8] = "4 " + GetLanguageName("importLableTextTimerorDistance"); }
                        else { dr[8] = "2 " + GetLanguageName("importLableTextTime"); }
                        dr[9] = item.Value.GetGpsInterval();
                        // An empty distance is exported as 100, the lowest value that import
                        // accepts.
                        dr[10] = item.Value.GetDistance().Equals(string.Empty) ? Int32.Parse("100") : item.Value.GetDistance();
                        dr[11] = item.Value.GetHasTms().Equals(true) ? "1 " + GetLanguageName("importLableTextYes") : "0 " + GetLanguageName("importLableTextNo");
                        // Radio type 0 is written with the real radio label, and any other value
                        // as "1 " with the simulation label.
                        if (item.Value.RadioType == 0)
                        {
                            dr[12] = "0 " + GetLanguageName("lblNumRadio");
                        }
                        else
                        {
                            dr[12] = "1 " + GetLanguageName("lblSimulationRadio");
                        }
                        dt.Rows.Add(dr);
                    }
                    dt.DefaultView.Sort = GetLanguageName("importColRadioID");
                    groupOrDevType = 1;
                }
                // ToTable copies the rows in sorted view order; without a sort they keep the order
                // in which they were added.
                dt = dt.DefaultView.ToTable();

                // Excel export falls back to the CSV writer at the same path when the facade
                // reports that Excel export is not in use.
                if (exportType == ExportMenuEnum.ExportAsExcel)
                {
                    if (exportFacade.IsUseExcelExport)
                    {
                        CommonExcel comExcel = new CommonExcel();
                        if (!comExcel.ExportExcel(path, dt, groupOrDevType) || !File.Exists(path))
                        {
                            this.showTipsForm(2, GetLanguageName("ExportFailedInfo").ToString());//导出失败
                        }

                    }
                    else   // export for CSV
                    {
                        CommonCSV comcsv = new CommonCSV(path);
                        if (!comcsv.ExportCsv(groupOrDevType.ToString(), dt) || !File.Exists(path))
                        {
                            this.showTipsForm(2, GetLanguageName("ExportFailedInfo").ToString());//导出失败
                        }
                    }
                }
                else if (exportType == ExportMenuEnum.ExportAsCSV)
                {
                    CommonCSV comcsv = new CommonCSV(path);
                    if (!comcsv.ExportCsv(groupOrDevType.ToString(), dt) || !File.Exists(path))
                    {
                        this.showTipsForm(2, GetLanguageName("ExportFailedInfo").ToString());
                    }
                }
                else if (exportType == ExportMenuEnum.ExportAsHTML)
                {
                    CommonHtml comHtml = new CommonHtml();
                    // The HTML writer receives only the path and table; it gets no group or device
                    // type flag.
                    if (!comHtml.ExportHtml(path, dt) || !File.Exists(path))
                    {
                        this.showTipsForm(2, GetLanguageName("ExportFailedInfo").ToString());
                    }
                }
            }
            catch (Exception eX)
            {
                // Logs the message and stack trace under className plus the handler name, then
                // shows the generic export failure tip.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "btnExport_Click", 0, eX.Message + eX.StackTrace);
                this.showTipsForm(2, GetLanguageName("ExportFailedInfo").ToString());
            }
        }
    }
}

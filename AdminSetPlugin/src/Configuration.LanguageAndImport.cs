/*
 * Refreshes the localized texts of the configuration panel and imports group or device lists from
 * Excel into the shared dgvList grid. LanguageChange switches to the UI thread, re-texts all child
 * controls and the export menu, and then, based on the panel named in _tempType, relocalizes the
 * active sub-control and renames fixed dgvList column headers. btnImport_Click acts only for the
 * non-logical group panel or the device panel, and it passes the chosen .xls/.xlsx path to
 * EcxelToDataGridView. That method reads sheet1 into _dtExcel and checks the rows with
 * CheckGroupImportData or CheckDeviceImportData. It then binds existing equipment plus the
 * accepted rows to dgvList and puts the control into import mode: _bImport is set, add, modify and
 * delete are disabled, and pnlSave is shown.
 */
using BasicDataContainer;
using BusinessCenter;
using ComPlugin;
using ControlFactroy;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using MsgBox;
using System.Drawing;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        /// <summary>
        /// Reapplies language texts after a language switch, and only for the panel that is open
        /// now. The header indexes below must match the column layout that the open panel bound to
        /// dgvList.
        /// </summary>
        public void LanguageChange()
        {
            // Invoke runs the whole refresh on the control's UI thread and blocks the caller until
            // it is done, so callers on other threads can use this method.
            this.Invoke(new Action(() =>
            {
                //初始化界面中文字
                this.initLanguageText(this.Controls);
                exportMenuStrip.SetLanguageChange();
                // _tempType names the open panel. An unknown value, or a panel whose sub-control
                // is still null, gets only the generic control texts set above.
                switch (_tempType)
                {
                    case "pnlGroupSelect":
                        // The logical group view relocalizes only its own sub-control here and
                        // leaves the dgvList headers alone.
                        if (_isLogicGroup)
                        {
                            if (_ucLogicGroup != null)
                            {
                                _ucLogicGroup.InitLanguageText();
                            }
                        }
                        else if (_ucGroupsManage != null)
                        {
                            _ucGroupsManage.InitLanguageText(_ucGroupsManage.Controls);
                            // Column 0 is not renamed. The import code binds a GUID there and
                            // hides it.
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("colGroupID");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("colGroupName");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("colDescription");

                        }

                        break;
                    case "pnlUsers":
                        if (_ucAccount != null)
                        {
                            _ucAccount.InitLanguageText();
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("colUserCode");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("colUserName");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("colCallID");
                            this.dgvList.Columns[4].HeaderText = this.GetLanguageName("colRight");
                            // Only columns 1 to 4 and 8 get users headers. The others keep
                            // whatever text they already had.
                            this.dgvList.Columns[8].HeaderText = this.GetLanguageName("colDescription");
                        }
                        break;
                    case "pnlDevice":
                        if (_ucDeviceManage != null)
                        {
                            _ucDeviceManage.LanguageChange();
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("colRadioID");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("colRadioName");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("colDescription");
                            // Column 14 is the talk group name column. The device import fills it
                            // from the group list and leaves it visible next to columns 1 to 3.
                            this.dgvList.Columns[14].HeaderText = this.GetLanguageName("colRadioGroupName");
                        }
                        break;
                    case "pnlDispatch":
                        if (_ucDispatchManage != null)
                        {
                            _ucDispatchManage.InitLanguageText(_ucDispatchManage.Controls);
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("colDeviceID");
                            // Column 2 is skipped here. Its header is not changed by a language
                            // switch.
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("colName");
                            this.dgvList.Columns[4].HeaderText = this.GetLanguageName("colIsDataMaster");
                            this.dgvList.Columns[8].HeaderText = this.GetLanguageName("colMasterSN");
                        }
                        break;
                    case "pnlEncrypt":
                        if (_ucEncrypt != null)
                        {
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("EncryptID");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("EncryptAlias");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("EncryptLength");
                            this.dgvList.Columns[4].HeaderText = this.GetLanguageName("EncryptKeyValue");
                            // In this panel the headers are set before the sub-control is
                            // relocalized. Neither step reads the other, so the order does not
                            // matter here.
                            _ucEncrypt.InitLanguage();

                        }
                        break;
                    case "pnlAudioLink":
                        if (_ucAudioLink != null)
                        {
                            _ucAudioLink.InitLanguageText(_ucAudioLink.Controls);
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("colActive");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("colName");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("colType");
                        }
                        break;
                    case "pnlMail":
                        if (_ucMailManage != null)
                        {
                            // The mail panel relocalizes only its sub-control and renames no grid
                            // headers.
                            _ucMailManage.InitLanguageText(_ucMailManage.Controls);
                        }
                        break;
                    case "pnlTimeMessage":
                        if (_ucTimeMessage != null)
                        {
                            // The headers come from keys shared with the sub-control's own labels,
                            // for example lblStartTime.
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("MessageContent");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("SendPattern");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("lblStartTime");
                            _ucTimeMessage.InitTimeMessageLanguage();
                        }
                        break;
                    case "pnlTelemetry":
                        if (_ucTelemetry != null)
                        {
                            this.dgvList.Columns[1].HeaderText = this.GetLanguageName("TelemetryDirection");
                            this.dgvList.Columns[2].HeaderText = this.GetLanguageName("TelemetryAction");
                            this.dgvList.Columns[3].HeaderText = this.GetLanguageName("TelemetryDescription");
                            _ucTelemetry.LanguageChange();
                        }
                        break;
                    default:
                        break;
                }
            }));
        }

        #region Result code

        private void dgvList_SelectionChanged(object sender, EventArgs e)
        {
            if (mybtnModify.Enabled)
            {
            }
        }

        private void dgvList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        #endregion
        #region 导入
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Import is offered only for physical groups (not the logical group view, and only
                // once the groups sub-control exists) and for devices. Every other panel ignores
                // the click.
                if ((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null)
                           || _tempType.Equals("pnlDevice"))
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = "Excel file";
                    ofd.FileName = "";
                    // The dialog starts in the user's Personal (Documents) folder.
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    ofd.Filter = "Excel files(*.xls;*.xlsx)|*.xls;*.xlsx";
                    ofd.ValidateNames = true;
                    // With CheckFileExists and CheckPathExists the dialog only returns OK for a
                    // path that exists. Cancel leaves strPath empty and nothing is read.
                    ofd.CheckFileExists = true;
                    ofd.CheckPathExists = true;
                    string strPath = string.Empty;
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        strPath = ofd.FileName;
                        // EcxelToDataGridView catches and reports its own errors. This outer catch
                        // mainly covers failures while building or showing the dialog.
                        EcxelToDataGridView(strPath, dgvList);
                    }
                }
            }
            catch
            {
                // Any failure here shows a type 2 tip with the localized ImportFailedInfo text.
                showTipsForm(2, GetLanguageName("ImportFailedInfo").ToString());
            }
        }

        /// <summary>
        /// 解析Excel到dgv
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dgv"></param>
        public void EcxelToDataGridView(string filePath, DataGridView dgv)
        {
            // Both handles are declared outside the try so the finally block can release them on
            // every exit, including early returns.
            OleDbConnection Conn = null;
            System.Data.OleDb.OleDbDataAdapter da = null;
            try
            {
                string strConn;
                OleDbConnectionStringBuilder connBuilder = new OleDbConnectionStringBuilder();
                // The ACE OLE DB 12.0 provider must be installed, or Open throws and the catch
                // shows the import failure tip. HDR=YES makes the first sheet row supply the
                // column names, so it is never returned as data.
                connBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
                connBuilder.DataSource = filePath;
                connBuilder["Extended Properties"] = "Excel 12.0;HDR=YES";
                strConn = connBuilder.ConnectionString;
                Conn = new OleDbConnection(strConn);//传入连接字符串，读取指定路径的 Excel 文件
                Conn.Open();//打开连接
                string strSQL = "";
                DataSet myset = null;
                //读取 Excel 的地方，Excel 的表名需要"sheet1"   
                strSQL = "select  * from   [sheet1$]";
                //使用前面的连接读取 Excel 文件中的 sheet1 表中的数据   
                da = new OleDbDataAdapter(strSQL, Conn);
                // Fill creates a table named table1 in the empty DataSet, so Tables[0] is that
                // table.
                myset = new DataSet();
                da.Fill(myset, "table1");
                _dtExcel = myset.Tables[0];
                // A sheet with headers but no data rows falls to the final else and returns
                // without any message.
                if (_dtExcel.Rows.Count > 0)
                {
                    if (_tempType.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null)
                    {
                        // A group sheet must have exactly three columns. For example, a
                        // four-column sheet is rejected with importExcelFormatErr before any row
                        // is checked.
                        if (_dtExcel.Columns.Count != 3)
                        {
                            showTipsForm(2, GetLanguageName("importExcelFormatErr"));
                            return;
                        }
                        DataTable dt;
                        DataTable dtSuccess;
                        // For groups the accepted rows come out first and the failed rows second.
                        // The device call below uses a different order of out parameters.
                        CheckGroupImportData(out dtSuccess, out dt);
                        // If any row failed, only the failed rows are listed in a dialog. Either
                        // answer ends the group path, because the merge below runs only when no
                        // row failed.
                        if (dt.Rows.Count > 0)
                        {
                            string tip = "";
                            string title = GetLanguageName("ImportDataCheckFailed");
                            Screen scr = Screen.FromControl(this);
                            MsgBoxDialogResult msgBoxDialogResult = MsgBox.MyMessageBox.ShowImportMsg(
                                dt,
                                tip, title, MsgBoxButtons.OKCancel, MsgBoxIcon.Warning, scr, this, true);
                            if (msgBoxDialogResult == MsgBoxDialogResult.Cancel)
                            {
                                // Closing and disposing here is followed by the finally block
                                // doing the same again. Closing an already closed OleDbConnection
                                // is allowed.
                                Conn.Close();
                                da.Dispose();
                                GC.Collect();
                                return;
                            }

                        }
                        else if (dtSuccess.Rows.Count > 0)
                        {
                            // The grid is rebuilt from the current group list. Groups whose radio
                            // ID equals 16777215 are left out of the display.
                            _groupList = EquipmentList.GetIntance.GetGroupList();
                            foreach (var group in _groupList)
                            {
                                if (!group.Value.GetRadioID().Equals(16777215))
                                {
                                    // _tempGroupDatable is not cleared here, so any rows it
                                    // already holds stay. Its columns 0 to 3 hold GUID, radio ID,
                                    // name and description.
                                    DataRow dr = _tempGroupDatable.NewRow();
                                    dr[0] = group.Value.GetEquipmentGUID();
                                    dr[1] = group.Value.GetRadioID();
                                    dr[2] = group.Value.GetEquipmentName();
                                    dr[3] = group.Value.GetDescription();
                                    _tempGroupDatable.Rows.Add(dr);
                                }
                            }
                            foreach (DataRow dr in dtSuccess.Rows)
                            {
                                DataRow of = _tempGroupDatable.NewRow();
                                // Accepted rows are read at indexes 0 to 3, one more than the
                                // three sheet columns. Every value is stored as a string.
                                of[0] = dr[0].ToString();
                                of[1] = dr[1].ToString();
                                of[2] = dr[2].ToString();
                                of[3] = dr[3].ToString();

                                _tempGroupDatable.Rows.Add(of);
                            }
                            // After this, _dtExcel holds only the accepted rows rather than the
                            // raw sheet.
                            _dtExcel = dtSuccess;
                            // The sort expression is the localized colGroupID text used as a
                            // column name. The table's column must carry exactly that name, or
                            // setting Sort throws and the catch reports an import failure.
                            _tempGroupDatable.DefaultView.Sort = GetLanguageName("colGroupID");
                            dgvList.DataSource = _tempGroupDatable.DefaultView;

                            // Column 0 holds the GUID and is hidden from the user.
                            dgvList.Columns[0].Visible = false;
                            // Called on the UI thread, Invoke runs the lambda at once. It switches
                            // the control into import mode.
                            this.Invoke(new Action(() =>
                            {
                                _bImport = true;
                                this.mybtnAdd.Enabled = false;
                                this.mybtnModify.Enabled = false;
                                this.mybtnDelete.Enabled = false;
                                this.mybtnAdd.BackgroundImage = Resource.btn1_disable;
                                this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                                this.mybtnDelete.BackgroundImage = Resource.btn1_disable;
                                // Disabled buttons get the disabled background image and the gray
                                // text color RGB (115, 119, 147).
                                this.mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
                                this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                                this.mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);

                                this.pnlSave.Visible = true;
                                // pnlSave appears and pnlDetail is set to 64 pixels high, so the
                                // imported rows can be saved or discarded.
                                this.pnlDetail.Height = 64;
                            }));
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (_tempType.Equals("pnlDevice") && _ucDeviceManage != null)
                    {
                        // DeviceColumnCount is used both as the required sheet column count and as
                        // the column index between 12 and 14 below.
                        if (_dtExcel.Columns.Count != DeviceColumnCount)
                        {
                            showTipsForm(2, GetLanguageName("importExcelFormatErr"));
                            return;
                        }
                        foreach (DataRow dr in _dtExcel.Rows)
                        {
                            // Columns 2, 6, 7, 8, 11 and 12 are cut to their first character, so
                            // "1abc" becomes "1". Empty cells come back as DBNull, which is not
                            // null but prints as an empty string, so they are skipped.
                            if (dr[2] != null && dr[2].ToString().Length > 1)
                            {
                                dr[2] = dr[2].ToString().Substring(0, 1);
                            }
                            if (dr[6] != null && dr[6].ToString().Length > 1)
                            {
                                dr[6] = dr[6].ToString().Substring(0, 1);
                            }
                            if (dr[7] != null && dr[7].ToString().Length > 1)
                            {
                                dr[7] = dr[7].ToString().Substring(0, 1);
                            }
                            if (dr[8] != null && dr[8].ToString().Length > 1)
                            {
                                dr[8] = dr[8].ToString().Substring(0, 1);
                            }
                            if (dr[11] != null && dr[11].ToString().Length > 1)
                            {
                                dr[11] = dr[11].ToString().Substring(0, 1);
                            }
                            if (dr[12] != null && dr[12].ToString().Length > 1)
                            {
                                dr[12] = dr[12].ToString().Substring(0, 1);
                            }
                        }
                        // dt receives the merged display rows and dtFailed the rejected sheet
                        // rows. dt must provide columns 0 to 17.
                        DataTable dt;
                        DataTable dtSuccess;
                        DataTable dtFailed;
                        CheckDeviceImportData(out dt, out dtSuccess, out dtFailed);
                        // As for groups, failed rows are shown in a dialog and either answer skips
                        // the merge below.
                        if (dtFailed.Rows.Count > 0)
                        {
                            string title = GetLanguageName("ImportDataCheckFailed");
                            Screen scr = Screen.FromControl(this);
                            MsgBoxDialogResult msgBoxDialogResult = MsgBox.MyMessageBox.ShowImportMsg(
                                dtFailed,
                                "", title, MsgBoxButtons.OKCancel, MsgBoxIcon.Warning, scr, this, true);
                            if (msgBoxDialogResult == MsgBoxDialogResult.Cancel)
                            {
                                Conn.Close();
                                da.Dispose();
                                GC.Collect();
                                return;
                            }

                        }
                        else if (dtSuccess.Rows.Count > 0)
                        {
                            // Unlike the group path, every radio is listed with no ID filter.
                            _radioList = EquipmentList.GetIntance.GetRadioList();
                            foreach (var radio in _radioList)
                            {
                                DataRow dr = dt.NewRow();
                                dr[0] = radio.Value.GetEquipmentGUID();
                                dr[1] = radio.Value.GetRadioID();
                                dr[2] = radio.Value.GetEquipmentName();
                                dr[3] = radio.Value.GetDescription();
                                dr[4] = radio.Value.GetHasGps();
                                dr[5] = radio.Value.GetStatus("Online");
                                dr[6] = radio.Value.GetTalkGroupGUID();
                                dr[7] = radio.Value.GetIconGUID();
                                dr[8] = radio.Value.GetLoginMasterGUID();
                                dr[9] = radio.Value.GetImageGUID();
                                dr[10] = radio.Value.GetHasTms();
                                dr[11] = radio.Value.GetEnableGps();
                                dr[12] = radio.Value.GetGpsInterval();
                                dr[DeviceColumnCount] = radio.Value.GetRRSInterval();
                                // Every group is scanned to find the radio's talk group name. If
                                // no group matches, column 14 stays unset. If several match, the
                                // last one wins.
                                foreach (var item in EquipmentList.GetIntance.GetGroupList())
                                {
                                    if (!item.Value.GetRadioID().Equals(16777215))
                                    {
                                        if (item.Value.GetEquipmentGUID().Equals(radio.Value.GetTalkGroupGUID()))
                                        {
                                            dr[14] = item.Value.GetEquipmentName();
                                        }
                                    }
                                }
                                // Columns 15 to 17 carry the and/or flag, the distance and the
                                // radio type. The grid hides all three.
                                dr[15] = radio.Value.GetAndOrFlag();
                                dr[16] = radio.Value.GetDistance();
                                dr[17] = radio.Value.RadioType;
                                dt.Rows.Add(dr);
                            }
                            foreach (DataRow dr in dtSuccess.Rows)
                            {
                                DataRow of = dt.NewRow();
                                // Accepted device rows are copied column by column as strings for
                                // indexes 0 to 17, more columns than the checked sheet has.
                                of[0] = dr[0].ToString();
                                of[1] = dr[1].ToString();
                                of[2] = dr[2].ToString();
                                of[3] = dr[3].ToString();
                                of[4] = dr[4].ToString();
                                of[5] = dr[5].ToString();
                                of[6] = dr[6].ToString();
                                of[7] = dr[7].ToString();
                                of[8] = dr[8].ToString();
                                of[9] = dr[9].ToString();
                                of[10] = dr[10].ToString();
                                of[11] = dr[11].ToString();
                                of[12] = dr[12].ToString();
                                of[DeviceColumnCount] = dr[DeviceColumnCount].ToString();
                                of[14] = dr[14].ToString();
                                of[15] = dr[15].ToString();
                                of[16] = dr[16].ToString();
                                of[17] = dr[17].ToString();
                                dt.Rows.Add(of);
                            }
                            _dtExcel = dtSuccess;
                            // The sort uses the localized colRadioID text as the column name, as
                            // in the group path.
                            dt.DefaultView.Sort = GetLanguageName("colRadioID");
                            dgvList.DataSource = dt.DefaultView;

                            // Only columns 1, 2, 3 and 14 stay visible. These are the same columns
                            // whose headers LanguageChange renames for the device panel.
                            dgvList.Columns[0].Visible = false;
                            dgvList.Columns[4].Visible = false;
                            dgvList.Columns[5].Visible = false;
                            dgvList.Columns[6].Visible = false;
                            dgvList.Columns[7].Visible = false;
                            dgvList.Columns[8].Visible = false;
                            dgvList.Columns[9].Visible = false;
                            dgvList.Columns[10].Visible = false;
                            dgvList.Columns[11].Visible = false;
                            dgvList.Columns[12].Visible = false;
                            dgvList.Columns[DeviceColumnCount].Visible = false;
                            dgvList.Columns[15].Visible = false;
                            dgvList.Columns[16].Visible = false;
                            dgvList.Columns[17].Visible = false;
                            // The same switch to import mode as in the group path, with the same
                            // disabled buttons and the save panel shown.
                            this.Invoke(new Action(() =>
                            {
                                _bImport = true;
                                this.mybtnAdd.Enabled = false;
                                this.mybtnModify.Enabled = false;
                                this.mybtnDelete.Enabled = false;
                                this.mybtnAdd.BackgroundImage = Resource.btn1_disable;
                                this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                                this.mybtnDelete.BackgroundImage = Resource.btn1_disable;
                                this.mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
                                this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                                this.mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);

                                this.pnlSave.Visible = true;
                                this.pnlDetail.Height = 64;
                            }));
                        }
                        else
                        {
                            // No failed rows and no accepted rows means there is nothing to show,
                            // so the method returns silently.
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // The log entry is tagged with the class name plus the method name, and it records
                // the exception message and stack trace.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(this.className + "EcxelToDataGridView", 0, ex.Message + ex.StackTrace);

                showTipsForm(2, GetLanguageName("ImportFailedInfo").ToString());
            }
            finally
            {
                // Runs after every path, whether it returns early, succeeds or throws. It releases
                // the adapter, then closes and disposes the connection so the Excel file is no
                // longer held open.
                if (da != null)
                {
                    da.Dispose();
                }
                if (Conn != null)
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }
        }
        #endregion
    }
}

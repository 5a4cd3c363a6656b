/*
 * Handles the edit, delete, save and cancel buttons of the configuration control, and the switch
 * between the work-group and logical-group tabs. The panel name in _tempType decides which child
 * control receives each action, and _isLogicGroup picks between the two group children on the same
 * panel. Save either commits a single add or edit according to _currEditStatus, or, when a
 * spreadsheet is loaded (_bImport with _dtExcel), starts a low-priority thread that sends one add
 * request per row. It also starts a background watchdog that ends the import once more than
 * _maxTimeOutSec has passed since _starTime. Cancel and both tab handlers return the form to idle
 * status 255 and rebuild the button and batch-panel visibility.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlFactroy;
using ClientConfig;
using BasicDataContainer;
using System.Threading;
using MsgBox;
using BusinessCenter;
using LINQtoCSV;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        #region 成员变量

        #region 导入

        #endregion

        #endregion 成员变量

        #region 成员函数

        #region 私有函数
        /// <summary>
        /// 编辑状态
        /// </summary>
        private void editStatus()
        {
            // The panel name in _tempType chooses which child control enters edit mode; a null
            // child, or a panel not listed here such as pnlMail, leaves everything unchanged.
            switch (_tempType)
            {
                //调度分组
                case "pnlDispatch":
                    if (_ucDispatchManage != null)
                    {
                        _ucDispatchManage.EditStatus();
                    }
                    // Dispatch groups can only be modified: the modify button takes over the add
                    // button's position, and add and delete are hidden.
                    this.mybtnModify.Location = this.mybtnAdd.Location;
                    this.mybtnAdd.Visible = false;
                    this.mybtnDelete.Visible = false;//调度区分
                    break;
                case "pnlDevice":
                    if (_ucDeviceManage != null)
                    {
                        _ucDeviceManage.EditStatus();
                    }
                    break;
                case "pnlGroupSelect":
                    // One panel hosts two children, and _isLogicGroup, set by the tab handlers
                    // below, decides which one is edited.
                    if (!_isLogicGroup)
                    {
                        if (_ucGroupsManage != null)
                        {
                            _ucGroupsManage.EditGroup();
                        }
                    }
                    else
                    {
                        if (_ucLogicGroup != null)
                        {
                            _ucLogicGroup.EditLogicGroup();
                        }
                    }
                    break;
                case "pnlUsers":
                    if (_ucAccount != null)
                    {
                        _ucAccount.EditStatus();
                    }
                    break;
                case "pnlAudioLink":
                    if (_ucAudioLink != null)
                    {
                        _ucAudioLink.EditAudioLink();
                    }
                    break;
                case "pnlTimeMessage":
                    if (_ucTimeMessage != null)
                    {
                        _ucTimeMessage.SetTimeMessageEnable(true);
                    }
                    break;
                case "pnlTelemetry":
                    if (_ucTelemetry != null)
                    {
                        _ucTelemetry.SetTelemetryEnable(true);
                    }
                    break;
                case "pnlEncrypt":
                    if (_ucEncrypt != null)
                    {
                        _ucEncrypt.SetEnable(true);
                    }
                    break;
            }
        }
        #endregion 

        #region 事件函数

        /// <summary>
        /// 删除点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string strMsg = string.Empty;
                // Each branch only fills the name shown in the confirmation prompt; for a panel
                // not listed, strMsg stays empty but the prompt still appears.
                switch (_tempType)
                {
                    case "pnlDevice":
                        if (_ucDeviceManage != null)
                        {
                            // Column 2 of the selected row holds the display name; with no row
                            // selected, indexing throws and the empty catch ends the click with no
                            // prompt.
                            strMsg = this.dgvList.SelectedRows[0].Cells[2].Value.ToString();
                        }
                        break;
                    case "pnlGroupSelect":
                        if (!_isLogicGroup)
                        {
                            if (_ucGroupsManage != null)
                            {
                                Hashtable htbData = new Hashtable();
                                // Columns 0 and 1 hold the group GUID and ID; only the GUID is
                                // compared below.
                                htbData["GroupGUID"] = this.dgvList.SelectedRows[0].Cells[0].Value.ToString();
                                htbData["GroupID"] = this.dgvList.SelectedRows[0].Cells[1].Value.ToString();
                                // The radio list is fetched again so the check sees current
                                // assignments; the first radio whose talk-group GUID equals the
                                // selected group's GUID blocks the delete, and its radio ID is put
                                // into the tip.
                                _radioList = EquipmentList.GetIntance.GetRadioList();
                                if (_radioList != null && _radioList.Count > 0)
                                {
                                    foreach (KeyValuePair<string, IDMRRadio> kvp in _radioList)
                                    {
                                        if (kvp.Value.GetTalkGroupGUID().Equals(htbData["GroupGUID"].ToString()))
                                        {
                                            string msg = string.Format(this.GetLanguageName("GroupHaveRadioID"), kvp.Value.GetRadioID().ToString());
                                            this.showTipsForm(2, msg);
                                            return;
                                        }
                                    }
                                }
                                strMsg = this.dgvList.SelectedRows[0].Cells[2].Value.ToString();
                            }
                        }
                        else
                        {
                            if (_ucLogicGroup != null)
                            {
                                // Three guards run in order: the root node (empty parent GUID), a
                                // node that still has children, and a node with no GUID of its
                                // own; each shows a tip and returns before the prompt.
                                if (_ucLogicGroup.ParentGUID.Trim().Length <= 0)
                                {
                                    this.showTipsForm(2, this.GetLanguageName("CannotDelLogicRoot"));
                                    return;
                                }
                                if (_ucLogicGroup.SubNodeCount > 0)
                                {
                                    this.showTipsForm(2, this.GetLanguageName("LogicGroupHaveSubNode"));
                                    return;
                                }
                                if (_ucLogicGroup.LogicGroupGUID.Length <= 0)
                                {
                                    this.showTipsForm(2, this.GetLanguageName("NoLogicGroupGUID"));
                                    return;
                                }
                                // Logical groups take the name from the tree control's Alias, not
                                // from the grid.
                                strMsg = _ucLogicGroup.Alias;
                            }
                        }
                        break;
                    case "pnlUsers":
                        if (_ucAccount != null)
                        {
                            strMsg = this.dgvList.SelectedRows[0].Cells[2].Value.ToString();
                        }
                        break;
                    case "pnlAudioLink":
                        if (_ucAudioLink != null)
                        {
                            strMsg = this.dgvList.SelectedRows[0].Cells[2].Value.ToString();
                        }
                        break;
                }
                string str = string.Format(GetLanguageName("queryDelete"), strMsg);
                string caption = GetLanguageName("lblDelete");

                // The message box opens on the same screen as this control.
                Screen screen = Screen.FromControl(this);
                MsgBoxDialogResult dr = MyMessageBox.Show(str, caption, MsgBoxButtons.OKCancel, MsgBoxIcon.Warning, screen);
                if (dr == MsgBoxDialogResult.OK)
                {
                    // DeleteFuc runs only after OK; Cancel or closing the box leaves the data
                    // unchanged.
                    DeleteFuc();
                }

            }
            catch (Exception)
            { }
        }
        //追踪倒计时
        private void TimeCount()
        {
            // Watchdog loop that polls every 20 ms and compares the time elapsed since the static
            // _starTime with _maxTimeOutSec. With a limit of 30, it fires on the first poll after
            // 30 s. While _bImport is false it keeps looping, and because it is a background
            // thread it does not keep the application alive.
            while (true)
            {
                DateTime _endTime = DateTime.Now;
                TimeSpan timeSpan = _endTime - Configuration._starTime;

                if (timeSpan.TotalSeconds > Configuration._maxTimeOutSec)
                {
                    if (this._bImport == true)
                    {
                        // Invoke runs the cleanup on the UI thread and blocks this thread until it
                        // finishes. _bImport is checked again inside because a cancel on the UI
                        // thread can clear it between the outer check and this call.
                        this.Invoke(new Action(() =>
                        {
                            if (this._bImport == true)
                            {
                                RefreshData();
                            }
                            if (this._importingForm != null)
                            {
                                this._importingForm.Close();
                                this._importingForm.Dispose();
                            }
                            this._bImport = false;
                            // Aborting _thread ends this watchdog thread itself, because the loop
                            // has no other exit; the return only leaves the lambda.
                            _thread.Abort();
                            return;
                        }));
                    }

                }
                Thread.Sleep(20);
            }
        }
        //导入线程
        private void importThread()
        {
            try
            {
                // This is the same condition btnSave_Click uses for a group import; every other
                // case treats the rows as radios.
                if (_tempType.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null)
                {
                    foreach (DataRow dr in _dtExcel.Rows)
                    {
                        Hashtable htbData = new Hashtable();
                        // Column 0 is not read; columns 1 to 3 supply the group ID, alias and
                        // description.
                        htbData["GroupID"] = dr[1].ToString();
                        htbData["Alias"] = dr[2].ToString();
                        htbData["Description"] = dr[3].ToString();
                        htbData["CMDGUID"] = GlobalCommandName.GUID;
                        // Each command GUID is added to _guidList before its request is sent, so
                        // the list holds every command of the current batch.
                        _guidList.Add(htbData["CMDGUID"].ToString());
                        settingPluginBusiness.AddGroup_Req(htbData);
                        // A 100 ms pause separates the requests, so 50 rows take at least 5 s to
                        // send.
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else
                {
                    foreach (DataRow datarow in _dtExcel.Rows)
                    {
                        Hashtable htbData = new Hashtable();
                        htbData["DeviceGUID"] = GlobalCommandName.GUID;
                        htbData["RadioID"] = datarow[1].ToString();
                        // Status is fixed at 1, and the GPS position starts blank with zero
                        // coordinates.
                        htbData["Status"] = 1;
                        htbData["Alias"] = datarow[2].ToString();
                        htbData["GroupGUID"] = datarow[6].ToString();
                        // HasGps and EnableGps are true only for the exact text "1"; " 1" or "1.0"
                        // gives false.
                        htbData["HasGps"] = datarow[4].ToString().Equals("1") ? true : false;
                        htbData["EnableGps"] = datarow[11].ToString().Equals("1") ? true : false;
                        // Blank or whitespace interval cells fall back to 120 and 300, and
                        // Andorflag and Distance below fall back to 2 and 100 in the same way.
                        // Non-blank text is passed unchanged and untrimmed.
                        htbData["GpsInterval"] = datarow[12].ToString().Trim().Equals(string.Empty) ? "120" : datarow[12].ToString();
                        htbData["RRSInterval"] = datarow[13].ToString().Trim().Equals(string.Empty) ? "300" : datarow[13].ToString();
                        // Column 7 holds an icon number that is stored minus one, so "3" becomes
                        // 2. A non-integer cell throws here; the catch logs it, rows already sent
                        // stay sent, and the remaining rows are skipped.
                        htbData["IconGUID"] = int.Parse(datarow[7].ToString()) - 1;
                        // This test is the reverse of HasGps: HasTms is false only for "0", so a
                        // blank cell gives true.
                        htbData["HasTms"] = datarow[10].ToString().Equals("0") ? false : true;
                        htbData["GpsDate"] = "";
                        htbData["Longitude"] = 0;
                        htbData["Latitude"] = 0;
                        htbData["Description"] = datarow[3].ToString();
                        htbData["PictureGUID"] = "";
                        htbData["CMDGUID"] = GlobalCommandName.GUID;
                        htbData["Andorflag"] = datarow[15].ToString().Trim().Equals(string.Empty) ? "2" : datarow[15].ToString();
                        htbData["Distance"] = datarow[16].ToString().Trim().Equals(string.Empty) ? "100" : datarow[16].ToString();
                        // Column 17 is passed as the raw cell object, not as text.
                        htbData["AnalogHDC1200"] = datarow[17];
                        _guidList.Add(htbData["CMDGUID"].ToString());
                        settingPluginBusiness.AddRadio_Req(htbData);
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged under this method name; the user gets no message, and
                // the watchdog still closes the import after the timeout.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "importThread", 0, ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// 保存信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //控件批处理导入
                if (this._bImport == true && this._dtExcel != null)
                {
                    // The import branch runs only while a spreadsheet is loaded; otherwise the
                    // single-record save below runs.
                    if (_tempType.Equals("pnlGroupSelect") && !_isLogicGroup)
                    {
                        if (_ucGroupsManage != null)
                        {
                            // Save and cancel are disabled, with the disabled image and grey text,
                            // for the duration of the import; the catch block at the end restores
                            // them if anything throws.
                            this.mybtnSave.Enabled = false;
                            this.mybtnSave.BackgroundImage = Resource.btn1_disable;
                            this.mybtnSave.ForeColor = Color.FromArgb(115, 119, 147);
                            this.mybtnCancel.Enabled = false;
                            this.mybtnCancel.BackgroundImage = Resource.btn1_disable;
                            this.mybtnCancel.ForeColor = Color.FromArgb(115, 119, 147);
                            // The counters and _guidList are reset for each batch, so the import
                            // thread appends to an empty list.
                            this._haveImportCount = 0;
                            this._haveDoneCount = 0;
                            if (_guidList != null)
                            {
                                _guidList.Clear();
                            }
                            else
                            {
                                _guidList = new List<string>();
                            }
                            this.showTipsForm(2, GetLanguageName(("beingImport")).ToString());
                            _showfrom = false;
                            //如果下一批任务时前一批任务还未结束
                            if (_importthread == null || _importthread.ThreadState == System.Threading.ThreadState.Aborted || _importthread.ThreadState == System.Threading.ThreadState.Stopped)
                            {
                                // A new import thread starts only when none exists or the previous
                                // one has ended; it is left as a foreground thread.
                                _importthread = new Thread(importThread);
                                _importthread.Priority = ThreadPriority.Lowest;       //设置线程的优先级为最低
                                _importthread.Start();
                            }
                            // _starTime is reset for every batch, even when a watchdog is already
                            // running, which restarts its timeout. A new watchdog starts only when
                            // the table has rows.
                            if (_dtExcel.Rows.Count > 0)
                            {
                                _starTime = DateTime.Now;   //时间计数
                                if (_thread == null || _thread.ThreadState == System.Threading.ThreadState.Aborted || _thread.ThreadState == System.Threading.ThreadState.Stopped)
                                {
                                    _thread = new Thread(TimeCount);
                                    _thread.IsBackground = true;
                                    _thread.Priority = ThreadPriority.Lowest;       //设置线程的优先级为最低
                                    _thread.Start();
                                }
                            }
                        }
                    }
                    else if (_tempType.Equals("pnlDevice"))
                    {
                        if (this._dtExcel != null)
                        {
                            // Device import follows the same steps as the group import above;
                            // importThread chooses the radio column mapping.
                            this.mybtnSave.Enabled = false;
                            this.mybtnSave.BackgroundImage = Resource.btn1_disable;
                            this.mybtnSave.ForeColor = Color.FromArgb(115, 119, 147);
                            this.mybtnCancel.Enabled = false;
                            this.mybtnCancel.BackgroundImage = Resource.btn1_disable;
                            this.mybtnCancel.ForeColor = Color.FromArgb(115, 119, 147);
                            this._haveImportCount = 0;
                            this._haveDoneCount = 0;
                            if (_guidList != null)
                            {
                                _guidList.Clear();
                            }
                            else
                            {
                                _guidList = new List<string>();
                            }
                            this.showTipsForm(2, GetLanguageName(("beingImport")).ToString());
                            _showfrom = false;
                            //如果下一批任务时前一批任务还未结束
                            if (_importthread == null || _importthread.ThreadState == System.Threading.ThreadState.Aborted || _importthread.ThreadState == System.Threading.ThreadState.Stopped)
                            {

                                _importthread = new Thread(importThread);
                                _importthread.Priority = ThreadPriority.Lowest;       //设置线程的优先级为最低
                                _importthread.Start();
                            }
                            if (_dtExcel.Rows.Count > 0)
                            {
                                _starTime = DateTime.Now;   //时间计数
                                if (_thread == null || _thread.ThreadState == System.Threading.ThreadState.Aborted || _thread.ThreadState == System.Threading.ThreadState.Stopped)
                                {
                                    _thread = new Thread(TimeCount);
                                    _thread.IsBackground = true;
                                    _thread.Priority = ThreadPriority.Lowest;       //设置线程的优先级为最低
                                    _thread.Start();
                                }
                            }

                        }
                    }
                }
                else
                {
                    // _iserror is cleared before saving, and the buttons are disabled only if it
                    // is still false afterwards. Status 255 (idle) or any other value matches no
                    // case, saves nothing, and still disables the buttons.
                    _iserror = false;
                    switch (this._currEditStatus)
                    {
                        case 0:
                            this.SaveAddFuc();
                            break;
                        case 1:
                            this.SaveEditFuc();
                            break;
                    }
                    if (_iserror == false)
                    {
                        this.mybtnSave.Enabled = false;
                        this.mybtnSave.BackgroundImage = Resource.btn1_disable;
                        this.mybtnSave.ForeColor = Color.FromArgb(115, 119, 147);
                        this.mybtnCancel.Enabled = false;
                        this.mybtnCancel.BackgroundImage = Resource.btn1_disable;
                        this.mybtnCancel.ForeColor = Color.FromArgb(115, 119, 147);

                    }

                }
            }
            catch (Exception ex)
            {
                // Restores the enabled image and dark text so the user can retry or cancel after
                // an exception.
                this.mybtnSave.Enabled = true;
                this.mybtnSave.BackgroundImage = Resource.btn1;
                this.mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                this.mybtnCancel.Enabled = true;
                this.mybtnCancel.BackgroundImage = Resource.btn1;
                this.mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
                _pBusinessCenter.GetWriteLogFileContent(className + "btnSave_Click", 0, ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// 取消保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // During an import the list is reloaded before the import flag is cleared.
            if (this._bImport == true)
            {
                RefreshData();
            }
            this._bImport = false; 
            this.dgvList.Enabled = true;
            // 255 is the idle status, the same value the tab handlers set; a later save then
            // matches no case.
            _currEditStatus = 255;
            this.initBtn(true);
            this.lblSaveInfo.Text = string.Empty;
            this.pnlSave.Visible = false;
            if (!this._tempType.Equals("pnlMail"))
            {
                // An empty grid collapses and disables the detail panel and hides the splitter;
                // otherwise the detail handler is rerun with null arguments to show the selected
                // record again.
                if (this.dgvList.RowCount <= 0)
                {
                    ucCheckDetail.SetEnable(false);
                    ucCheckDetail.Selected = false;
                    this.pnlDetail.Height = 0;
                    splitter1.Visible = false;
                    this._pnlLine.Visible = false;
                }
                else
                {
                    ucCheckDetail.SetEnable(true);
                    this.ucCheckDetail_Click(null, null);
                }
            }
            else {
                if (this._ucMailManage != null)
                {
                    // The mail panel has no grid detail; its own control is switched out of edit
                    // mode instead.
                    this._ucMailManage.controlStaus(false);
                }
            }
            // On the mail and dispatch panels, add and delete always end disabled and modify
            // starts enabled.
            if (this._tempType.Equals("pnlMail") || this._tempType.Equals("pnlDispatch"))
            {
                //调度限制
                this.mybtnAdd.BackgroundImage = Resource.btn1_disable;
                this.mybtnDelete.BackgroundImage = Resource.btn1_disable;
                this.mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
                this.mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);
                this.mybtnAdd.Enabled = false;
                this.mybtnDelete.Enabled = false;
                this.mybtnModify.BackgroundImage = Resource.btn1;
                this.mybtnModify.Enabled = true;
                this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
            }
            // This block has the final say over modify: it is enabled only when a selected row has
            // a non-empty first cell. Otherwise it is disabled, except on mail, so for dispatch
            // with no selection modify ends disabled despite the block above.
            if (this.dgvList.SelectedRows.Count > 0 && this.dgvList.SelectedRows[0].Cells[0].Value != null
                && !this.dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(""))
            {
                this.mybtnModify.BackgroundImage = Resource.btn1;
                this.mybtnModify.Enabled = true;
                this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
            }
            else
            {
                if (!this._tempType.Equals("pnlMail"))
                {
                    this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                    this.mybtnModify.Enabled = false;
                    this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                }
            }
        }
        #endregion 

        #region 组织机构和群组切换 
        /// <summary>
        /// 组织机构标签事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWG_Click(object sender, EventArgs e)
        {
            // The handler acts only when switching away from the logical tab; clicking the active
            // work-group tab does nothing.
            if (_isLogicGroup)
            {
                _isLogicGroup = false;
                this.pnlGroupTilte.Height = _pnlGroupTypeHeight;
                // The detail panel keeps its standard height only if it is open and the detail
                // check is selected; otherwise it collapses to 0.
                if (this.pnlDetail.Height > 0 && this.ucCheckDetail.Selected == true)
                {
                    this.pnlDetail.Height = _opDetailHeight;
                }
                else
                {
                    this.pnlDetail.Height = 0;
                }
                this.pnlDetail1.Controls.Clear();
                // A fresh group control replaces whatever child pnlDetail1 held, so the tab always
                // opens with newly loaded content.
                _ucGroupsManage = new UCGroupsManage();
                _ucGroupsManage.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlDetail1.Controls.Add(_ucGroupsManage);
                this.btnWorkGroup.BackgroundImage = Resource.tab_select;
                this.btnOrgBlock.BackgroundImage = Resource.tab_unselect;
                this.btnOrgBlock.ForeColor = Color.FromArgb(26, 29, 41);
                this.btnWorkGroup.ForeColor = ColorTranslator.FromHtml("#acb3ea");
                _currEditStatus = 255; //切换成空状态
                this.initBtn(true);
                this.pnlSave.Visible = false;
                ucCheckDetail.Selected = false;
                ucCheckDetail.SetEnable(true);
                //显示批处理导出按钮
                if (this._tempType.Equals("pnlGroupSelect") && !_isLogicGroup)
                {
                    // _isLogicGroup was just set to false and _ucGroupsManage was just created, so
                    // on pnlGroupSelect the batch panel shows, and export appears only when the
                    // grid has rows.
                    if (_ucGroupsManage != null)
                    {
                        this.pnlBatch.Visible = true;
                        if (this.dgvList.RowCount > 0)
                        {
                            this.btnExport.Visible = true;
                        }
                        else
                        {
                            this.btnExport.Visible = false;
                        }
                    }
                    else
                    {
                        this.pnlBatch.Visible = false;
                    }
                }
                else if (this._tempType.Equals("pnlDevice"))
                {
                    this.pnlBatch.Visible = true;
                    if (this.dgvList.RowCount > 0)
                    {
                        this.btnExport.Visible = true;
                    }
                    else
                    {
                        this.btnExport.Visible = false;
                    }
                }
                else
                {
                    this.pnlBatch.Visible = false;
                }
            }
        }
        /// <summary>
        /// 逻辑机构标签事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOrgBlock_Click(object sender, EventArgs e)
        {
            // Unlike btnWG_Click, clicking the active logical tab still rebuilds UCLogicGroup;
            // layout and tab visuals change only on the first switch.
            if (!_isLogicGroup)
            {
                _isLogicGroup = true;
                this.pnlDataGrid.Height = _pnlGroupTypeHeight;
                this.pnlGroupTilte.Height = _pnlGroupTypeHeight;
                // The grid and title shrink to the tab height, and the detail area fills the
                // operation panel minus 31 pixels.
                this.pnlDetail.Height = this.pnlOPMain.Height - 31;
                this.pnlDetail1.Controls.Clear();
                _ucLogicGroup = new UCLogicGroup();
                _ucLogicGroup.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlDetail1.Controls.Add(_ucLogicGroup);
                this.btnWorkGroup.BackgroundImage = Resource.tab_unselect;
                this.btnOrgBlock.BackgroundImage = Resource.tab_select;
                this.btnOrgBlock.ForeColor = ColorTranslator.FromHtml("#acb3ea");
                this.btnWorkGroup.ForeColor = Color.FromArgb(26, 29, 41);
                // The Enabled property is set here, whereas the other handlers call SetEnable.
                ucCheckDetail.Enabled = true;
                ucCheckDetail.Selected = false;
                this.splitter1.Visible = false;
                this._pnlLine.Visible = false;
            }
            else
            {
                this.pnlDetail1.Controls.Clear();
                _ucLogicGroup = new UCLogicGroup();
                _ucLogicGroup.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlDetail1.Controls.Add(_ucLogicGroup);
            }
            //切换成空状态
            _currEditStatus = 255;
            // initBtn(true) resets the toolbar for the idle status, and the save panel is hidden.
            this.initBtn(true);
            this.pnlSave.Visible = false;
            //显示批处理导出按钮
            if (this._tempType.Equals("pnlGroupSelect") && !_isLogicGroup)
            {
                // _isLogicGroup is always true at this point, so the group branch is never taken:
                // pnlGroupSelect ends with the batch panel hidden, while pnlDevice still shows it.
                if (_ucGroupsManage != null)
                {
                    this.pnlBatch.Visible = true;
                    if (this.dgvList.RowCount > 0)
                    {
                        this.btnExport.Visible = true;
                    }
                    else
                    {
                        this.btnExport.Visible = false;
                    }
                }
                else
                {
                    this.pnlBatch.Visible = false;
                }
            }
            else if (this._tempType.Equals("pnlDevice"))
            {
                this.pnlBatch.Visible = true;
                if (this.dgvList.RowCount > 0)
                {
                    this.btnExport.Visible = true;
                }
                else
                {
                    this.btnExport.Visible = false;
                }
            }
            else
            {
                this.pnlBatch.Visible = false;
            }
        }
        #endregion 
        #endregion 


    }
}

/*
 * Switches the admin pages of this configuration control when a left-menu item is clicked, and
 * handles the grid, detail-panel and save-bar events that follow. _tempType holds the Name of the
 * current page panel; nearly every handler here reads it to choose a layout, so it must change
 * before initData and the button setup run. A switch clears the detail host, places a new page
 * control in it, restyles every menu cell, reloads the list and rebuilds the Add/Modify/Delete
 * buttons. The detail panel's height comes from the grid's row count, capped at _maxDgvHeight. The
 * acknowledgement methods take guid and result strings, pass them to FeedBack and, when result
 * starts with "00", reselect the page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using MessageCenter;
using System.Threading;
using ClientConfig;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        #region 界面切换
        /// <summary>
        /// Menu click handler. sender may be the menu panel itself or a label or picture inside it;
        /// in the second case the parent panel is used. Any other sender fails before any state
        /// changes.
        /// </summary>
        private void lblItem_Click(object sender, EventArgs e)
        {
                var item = sender as PanelUserPaint;
                if (item == null)
                {
                    // Only the direct parent is tried, so a child must sit straight inside the
                    // PanelUserPaint. A sender that is not a Control makes this line throw.
                    item = (sender as Control).Parent as PanelUserPaint;
                }
                // The switch is allowed only when editing is possible, when a non-mail list is
                // empty, on the mail page with Modify enabled, or on the dispatch page when column
                // 7 of the selected row is "0". With no row selected, the dispatch test is false.
                if (!(mybtnModify.Enabled || (dgvList.RowCount <= 0 && !_tempType.Equals("pnlMail")) ||
                    (_tempType.Equals("pnlMail") && mybtnModify.Enabled) ||
                    (_tempType.Equals("pnlDispatch") && dgvList.SelectedRows.Count > 0 && dgvList.SelectedRows[0].Cells[7].Value.Equals("0"))))
                {
                    return;
                }
                // Clicking the page that is already shown skips the whole layout block, but
                // initData and the button setup below still run, so the click acts as a reload.
                if (item.Name != _tempType)
                {
                    // Import mode, edit status, the save bar and the detail toggle are reset
                    // before leaving the old page, so no pending edit state carries over to the
                    // new one.
                    _bImport = false;
                    _currEditStatus = 0xFF;
                    this.pnlSave.Visible = false;
                    ucCheckDetail.Enabled = true;
                    this.ucCheckDetail.Selected = false;
                    this.ucCheckDetail.SetEnable(true);
                    splitter1.Visible = false;
                    _pnlLine.Visible = false;

                    _tempType = item.Name;
                    _isLogicGroup = false;
                    // Each menu cell is expected to hold a PictureBox and a Label as its first two
                    // children, in either order. The type test compares exact class names, so a
                    // subclass of either is not matched and its reference stays null.
                    foreach (Panel cellPanel in this.pnlLeftItems.Controls)
                    {
                        PictureBox pCell = null;
                        Label pText = null;
                        if (cellPanel.Controls[0].GetType().Name.Equals("PictureBox"))
                        {
                            pCell = cellPanel.Controls[0] as PictureBox;
                        }
                        else if (cellPanel.Controls[0].GetType().Name.Equals("Label"))
                        {
                            pText = cellPanel.Controls[0] as Label;
                        }
                        if (cellPanel.Controls[1].GetType().Name.Equals("PictureBox"))
                        {
                            pCell = cellPanel.Controls[1] as PictureBox;
                        }
                        else if (cellPanel.Controls[1].GetType().Name.Equals("Label"))
                        {
                            pText = cellPanel.Controls[1] as Label;
                        }
                        // Only the clicked cell gets the dark highlight, a new page control and
                        // the "_select" icon. Every other cell is set back to the light colour and
                        // its plain icon in the else branch.
                        if (cellPanel.Name == item.Name)
                        {
                            // The group title strip is collapsed for every page. Only the group
                            // page sets it back to _pnlGroupTypeHeight.
                            pnlGroupTilte.Height = 0;
                            _tempType = item.Name;
                            cellPanel.BackColor = ColorTranslator.FromHtml("#4e5281");
                            switch (item.Name)
                            {
                                case "pnlDevice":
                                    {
                                        // The detail panel is resized only if it is open, so a
                                        // collapsed panel stays collapsed. _opDetailHeight is
                                        // taken in UCSetting_Load right after the panel height is
                                        // set to 0.
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        // The old page control is removed and a new instance is
                                        // created on every switch, so a page's state is not kept
                                        // from one visit to the next.
                                        pnlDetail1.Controls.Clear();
                                        _ucDeviceManage = new UCDeviceManage();
                                        _ucDeviceManage.Dock = DockStyle.Fill;
                                        pnlDetail1.Controls.Add(_ucDeviceManage);
                                        // pCell must have been found among the cell's children. A
                                        // cell without a PictureBox would make this line throw.
                                        pCell.Image = Resource.DevicesManagement_select;
                                        lblDevice.ForeColor = Color.White;
                                        break;
                                    }
                                case "pnlDispatch":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucDispatchManage = new UCDispatchManage();
                                        _ucDispatchManage.Dock = DockStyle.Fill;
                                        pnlDetail1.Controls.Add(_ucDispatchManage);
                                        pCell.Image = Resource.DSManagement_select;
                                        lblDispach.ForeColor = Color.White;
                                        break;
                                    }
                                case "pnlGroupSelect":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        // The group page opens on the work-group tab: that tab
                                        // gets the selected image and light text, and the
                                        // org-block tab gets the unselected image and dark text.
                                        pnlGroupTilte.Height = _pnlGroupTypeHeight;
                                        pnlDetail1.Controls.Clear();
                                        _ucGroupsManage = new UCGroupsManage();
                                        _ucGroupsManage.Dock = DockStyle.Fill;
                                        pnlDetail1.Controls.Add(_ucGroupsManage);
                                        pCell.Image = Resource.GroupManagement_select;
                                        lblGroupsM.ForeColor = Color.White;
                                        this.btnWorkGroup.BackgroundImage = Resource.tab_select;
                                        this.btnOrgBlock.BackgroundImage = Resource.tab_unselect;
                                        this.btnOrgBlock.ForeColor = Color.FromArgb(26, 29, 41);
                                        this.btnWorkGroup.ForeColor = ColorTranslator.FromHtml("#acb3ea");
                                        break;
                                    }
                                case "pnlUsers":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucAccount = new UCAccountManage();
                                        _ucAccount.Dock = DockStyle.Fill;
                                        pnlDetail1.Controls.Add(_ucAccount);
                                        pCell.Image = Resource.user_select;
                                        lblUsers.ForeColor = Color.White;
                                        break;
                                    }
                                case "pnlAudioLink":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucAudioLink = new UCAudioLink();
                                        _ucAudioLink.Dock = DockStyle.Fill;
                                        pnlDetail1.Controls.Add(_ucAudioLink);
                                        pCell.Image = Resource.AudioLink_select;
                                        lblAudioLink.ForeColor = Color.White;
                                        break;
                                    }
                                // The mail page has no list. The grid is set to height 0, the
                                // detail panel fills all of pnlOPMain, and the detail toggle is
                                // locked in the selected state. UCSetting_SizeChanged applies the
                                // same two heights again after a resize.
                                case "pnlMail":
                                    {
                                        pnlDataGrid.Height = 0;
                                        pnlDetail.Height = pnlOPMain.Height;
                                        ucCheckDetail.Enabled = false;
                                        this.ucCheckDetail.SetEnable(false);
                                        this.ucCheckDetail.Selected = true;
                                        splitter1.Visible = false;
                                        _pnlLine.Visible = false;
                                        this._currEditStatus = 0xFF;
                                        // Add and Delete are disabled and greyed here. The button
                                        // setup after the loop then hides them and moves Modify
                                        // into Add's place.
                                        mybtnAdd.BackgroundImage = Resource.btn1_disable;
                                        mybtnDelete.BackgroundImage = Resource.btn1_disable;
                                        mybtnAdd.ForeColor = Color.FromArgb(115, 119, 147);
                                        mybtnDelete.ForeColor = Color.FromArgb(115, 119, 147);
                                        mybtnAdd.Enabled = false;
                                        mybtnDelete.Enabled = false;
                                        pnlSave.Visible = false;
                                        this.pnlDetail1.Controls.Clear();
                                        this._ucMailManage = new UCMailManage();
                                        this._ucMailManage.Dock = DockStyle.Fill;
                                        this.pnlDetail1.Controls.Add(_ucMailManage);
                                        pCell.Image = Resource.EmailGateway_select;
                                        lblMail.ForeColor = Color.White;
                                        break;
                                    }
                                // 定时短语
                                case "pnlTimeMessage":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucTimeMessage = new UCTimeMessage();
                                        _ucTimeMessage.Dock = DockStyle.Fill;
                                        // The timed-message list is fetched from its shared
                                        // instance at the moment the page opens. Telemetry and
                                        // encryption below do the same with their own lists.
                                        _timeMessageList = TimeMessageList.GetIntance.GetTimeMessageList();
                                        pnlDetail1.Controls.Add(_ucTimeMessage);
                                        pCell.Image = Resource.TimedMsg_select;
                                        lblTimeMessage.ForeColor = Color.White;
                                        break;
                                    }
                                case "pnlTelemetry":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucTelemetry = new UCTelemetry();
                                        _ucTelemetry.Dock = DockStyle.Fill;
                                        _telemetryList = TelemetryList.GetIntance.GetTelemetryList();
                                        pnlDetail1.Controls.Add(_ucTelemetry);
                                        pCell.Image = Resource.Telemetry_select;
                                        lblTelemetry.ForeColor = Color.White;
                                        break;
                                    }
                                case "pnlEncrypt":
                                    {
                                        if (pnlDetail.Height > 0)
                                        {
                                            pnlDetail.Height = _opDetailHeight;
                                        }
                                        pnlDetail1.Controls.Clear();
                                        _ucEncrypt = new UCEncryptManage();
                                        _ucEncrypt.Dock = DockStyle.Fill;
                                        _encryptList = EncryptList.GetIntance.GetEncryptList();
                                        pnlDetail1.Controls.Add(_ucEncrypt);
                                        pCell.Image = Resource.Encrypt_select;
                                        lblEncrypt.ForeColor = Color.White;
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Every cell that is not selected gets the light background and dark
                            // text, so the previous page's highlight is cleared. pText must have
                            // been found, or this line throws.
                            cellPanel.BackColor = Color.FromArgb(221, 224, 244);
                            pText.ForeColor = Color.FromArgb(26, 29, 41);
                            switch (cellPanel.Name)
                            {
                                case "pnlDevice":
                                    pCell.Image = Resource.DevicesManagement;
                                    break;
                                case "pnlDispatch":
                                    pCell.Image = Resource.DSManagement;
                                    break;
                                case "pnlGroupSelect":
                                    pCell.Image = Resource.GroupManagement;
                                    break;
                                case "pnlUsers":
                                    pCell.Image = Resource.user;
                                    break;
                                case "pnlAudioLink":
                                    pCell.Image = Resource.AudioLink;
                                    break;
                                case "pnlMail":
                                    pCell.Image = Resource.EmailGateway;
                                    break;
                                case "pnlTimeMessage":
                                    pCell.Image = Resource.TimedMsg;
                                    break;
                                case "pnlTelemetry":
                                    pCell.Image = Resource.Telemetry;
                                    break;
                                case "pnlEncrypt":
                                    pCell.Image = Resource.Encrypt;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                // Runs on every accepted click, including a click on the current page, so the grid
                // is reloaded for whatever _tempType now holds.
                initData();

                // Button layout per page. Mail keeps only Modify, always enabled. Dispatch keeps
                // only Modify, enabled by the selected row. Every other page gets initBtn(true).
                if (item.Name != "pnlMail")
                {
                    if (item.Name != "pnlDispatch")
                    {
                        initBtn(true);
                    }
                    else
                    {
                        initBtn(false);
                        // Modify is enabled only when a row is selected, its first cell is not
                        // null or empty, and column 7 holds the string "1". Equals is called on
                        // the cell's object, so only a string value "1" matches.
                        if (dgvList.SelectedRows.Count > 0 && dgvList.SelectedRows[0].Cells[0].Value != null &&
                            !dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(string.Empty) && dgvList.SelectedRows[0].Cells[7].Value.Equals("1"))
                        {
                            mybtnModify.BackgroundImage = Resource.btn1;
                            mybtnModify.Enabled = true;
                            mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                        }
                        else
                        {
                            mybtnModify.BackgroundImage = Resource.btn1_disable;
                            mybtnModify.Enabled = false;
                            mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                        }
                        // Modify takes Add's position because Add and Delete are hidden on this
                        // page.
                        mybtnModify.Location = mybtnAdd.Location;
                        mybtnAdd.Visible = false;
                        mybtnDelete.Visible = false;

                    }
                }
                else
                {
                    // On the mail page Modify is always enabled and styled as active, whatever the
                    // grid holds.
                    mybtnModify.Enabled = true;
                    mybtnModify.BackgroundImage = Resource.btn1;
                    mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                    mybtnModify.Location = mybtnAdd.Location;
                    mybtnAdd.Visible = false;
                    mybtnDelete.Visible = false;
                }
                //只有终端临时组、电台才显示
                if ((item.Name.Equals("pnlGroupSelect") && !_isLogicGroup && _ucGroupsManage != null) || item.Name.Equals("pnlDevice"))
                {
                    this.pnlBatch.Visible = true;
                    if (dgvList.RowCount > 0)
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

        /// <summary>
        /// 参数编辑详情面板 显示
        /// </summary>
        private void chkShowDetail_CheckedChanged(object sender, EventArgs e)
        {
            //判断操作面板是否允许操作
            if (mybtnAdd.Enabled || mybtnModify.Enabled)
            {
                // Logic groups skip this resizing. Their detail area is toggled by the logic-group
                // control in ucCheckDetail_Click.
                if (_isLogicGroup == false)
                {
                    if (ucCheckDetail.Selected == false)
                    {
                        pnlDetail.Height = 0;
                        splitter1.Visible = false;
                        _pnlLine.Visible = false;
                    }
                    else
                    {
                        splitter1.Visible = true;
                        _pnlLine.Visible = true;
                        // The grid keeps the height of its rows plus the header, capped at
                        // _maxDgvHeight, and the detail panel gets the rest. Example: 3 rows of 30
                        // px plus a 40 px header give 130 px; if pnlOPMain is 600 px, the detail
                        // panel gets 470.
                        int dgvRowHeight = 0;
                        if (dgvList.Rows.Count > 0)
                        {
                            dgvRowHeight = dgvList.Rows[0].Height;
                        }
                        _pnldgvHeight = dgvList.Rows.Count * dgvRowHeight + this.dgvList.ColumnHeadersHeight;
                        if (_pnldgvHeight >= _maxDgvHeight)
                        {
                            _pnldgvHeight = _maxDgvHeight;
                        }
                        string tempStr = _tempType;
                        pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight;
                        switch (tempStr)
                        {
                            case "pnlDispatch":
                                // The dispatch control is resized to its default size after the
                                // panel height changes. It exists once the dispatch page has been
                                // opened.
                                _ucDispatchManage.DefultSize();
                                break;
                            case "pnlGroupSelect":
                                // The group page also leaves 31 px for its title strip, so the
                                // detail panel is that much shorter.
                                pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight-31;
                                break;
                            default:
                                break;
                        }
                        // Scrolls so that a selected row beyond index 4 sits four rows below the
                        // top. Example: index 9 makes row 5 the first one shown. An empty grid
                        // gives a row height of 0, so only the header height counts.
                        if (dgvList.Rows.Count > 5 && dgvList.SelectedRows.Count > 0 && dgvList.SelectedRows[0].Index > 4)
                        {
                            dgvList.FirstDisplayedScrollingRowIndex = dgvList.SelectedRows[0].Index - 4;
                        }
                    }
                }
            }
        }

        private void UCSetting_Load(object sender, EventArgs e)
        {
            // The detail panel starts collapsed. _dgvHeight is the grid height minus the group
            // title strip, and _opDetailHeight records the collapsed height of 0.
            this.pnlDetail.Height = 0;
            _dgvHeight = pnlDataGrid.Height - _pnlGroupTypeHeight;
            _opDetailHeight = pnlDetail.Height;
            // The first page's list again, now that the page is in its window: Mono's grid makes
            // its bound columns again there and shows the hidden ones.
            initData();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the list, then calls sendData. A dispatch update acknowledgement uses the
            // same order.
            initData();
            sendData();
        }

        /// <summary>
        ///  dgv编辑
        /// </summary>  
        private void dgvList_Click(object sender, EventArgs e)
        {
            // Any exception is swallowed and the click is ignored. This covers a click with no
            // selected row, where SelectedRows[0] throws, and a null value in column 7.
            try
            {
                if (_tempType.Equals("pnlDispatch"))
                {
                    // Column 7 decides whether a dispatch row may be modified: "0" disables
                    // Modify, anything else enables it. Both branches call sendData. Here the
                    // value is compared through ToString, not as an object.
                    if (dgvList.SelectedRows[0].Cells[7].Value.ToString().Equals("0"))
                    {
                        mybtnModify.Enabled = false;
                        mybtnModify.BackgroundImage = Resource.btn1_disable;
                        mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                        sendData();
                    }
                    else
                    {
                        mybtnModify.Enabled = true;
                        sendData();
                    }
                }
                else if (mybtnModify.Enabled)
                {
                    // Pages other than dispatch pass the row on only while Modify is enabled.
                    sendData();
                }
            }
            catch
            {
                return;
            }
        }
        #endregion
        private void UCSetting_SizeChanged(object sender, EventArgs e)
        {
            // The save-info label sits 20 px right of the Cancel button and 10 px below its top.
            lblSaveInfo.Location = new Point(mybtnCancel.Location.X + mybtnCancel.Width + 20, mybtnCancel.Location.Y + 10);
            // The mail page's full-height layout is applied again, because a resize changes
            // pnlOPMain.Height.
            if (_tempType.Equals("pnlMail"))
            {
                pnlDataGrid.Height = 0;
                pnlDetail.Height = pnlOPMain.Height;
            }
        }
        private void pnlDispatch_Paint(object sender, PaintEventArgs e)
        {

        }

        private void pnlSave_VisibleChanged(object sender, EventArgs e)
        {
            // Save is centred on a 232 px pair of buttons, and Cancel sits 146 px to its right.
            // Example: a 600 px bar gives Save X = 184 and Cancel X = 330.
            this.mybtnSave.Location = new Point((this.pnlSave.Width - 232) / 2, 12);
            this.mybtnCancel.Location = new Point(this.mybtnSave.Location.X + 86 + 60, 12);
            int offset = 0;
            if (this.pnlSave.Visible)
            {
                // Showing the bar takes its height from the content area, so the offset is
                // negative; hiding it gives the height back. Save and Cancel are also enabled and
                // set to the active style.
                offset = -this.pnlSave.Height;
                this.mybtnSave.Enabled = true;
                this.mybtnCancel.Enabled = true;
                this.mybtnSave.BackgroundImage = Resource.btn1;
                this.mybtnCancel.BackgroundImage = Resource.btn1;
                this.mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                this.mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
            }
            else
            {
                offset = this.pnlSave.Height;
            }
            switch (_tempType)
            {
                case "pnlDispatch":
                    // Only the dispatch page passes the offset on, so its scroll bar fits the
                    // space that remains. Every other page ignores the change.
                    _ucDispatchManage.ResizeScrollBar(offset);
                    break;
                case "pnlDevice":
                case "pnlGroupSelect":
                case "pnlUsers":
                case "pnlTasks":
                default:
                    break;
            }
        }

        private void ucCheckDetail_Click(object sender, EventArgs e)
        {
            // The mail page keeps its detail panel fixed at full height, so the toggle does
            // nothing there.
            if (_tempType.Equals("pnlMail"))
            {
                return;
            }
            if (_isLogicGroup == false)
            {
                if (ucCheckDetail.Selected == false)
                {
                    pnlDetail.Height = 0;
                    splitter1.Visible = false;
                    _pnlLine.Visible = false;
                }
                else
                {
                    // Unlike chkShowDetail_CheckedChanged, opening the panel here first calls
                    // sendDataCancel, then sizes the panel with the same row-height formula and
                    // the 31 px group-page offset.
                    sendDataCancel();
                    splitter1.Visible = true;
                    _pnlLine.Visible = true;
                    int dgvRowHeight = 0;
                    if (dgvList.Rows.Count > 0)
                    {
                        dgvRowHeight = dgvList.Rows[0].Height;
                    }
                    _pnldgvHeight = dgvList.Rows.Count * dgvRowHeight + this.dgvList.ColumnHeadersHeight;
                    if (_pnldgvHeight >= _maxDgvHeight)
                    {
                        _pnldgvHeight = _maxDgvHeight;
                    }
                    pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight;
                    if (_tempType.Equals("pnlGroupSelect"))
                    {
                        pnlDetail.Height = pnlOPMain.Height - _pnldgvHeight-31;
                    }
                    if (dgvList.Rows.Count > 5 && dgvList.SelectedRows.Count > 0 && dgvList.SelectedRows[0].Index > 4)
                    {
                        dgvList.FirstDisplayedScrollingRowIndex = dgvList.SelectedRows[0].Index - 4;
                    }
                }
            }
            else
            {
                // For a logic group the toggle shows or hides the logic-group control's own panel
                // instead of resizing pnlDetail.
                _ucLogicGroup.SetPnlLogicVisible(ucCheckDetail.Selected);
            }
        }

        private void dgvList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!ucCheckDetail.Selected && dgvList.SelectedRows.Count > 0)
            {
                // Double-clicking a row whose first cell is empty does not open the detail panel.
                // A null cell value counts as empty.
                if (dgvList.SelectedRows[0].Cells[0].Value != null && !dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(string.Empty))
                {
                    // The detail toggle is set first, then its click handler is called directly.
                    // The handler reads only Selected, _tempType and the grid, so the null
                    // arguments are never used.
                    ucCheckDetail.Selected = true;
                    ucCheckDetail_Click(null, null);
                }
            }
        }
        public void OnReConnected()
        {
            // Invoke runs the block on the control's UI thread and blocks the caller until it
            // finishes, so this method can be called from a non-UI thread.
            this.Invoke(new MethodInvoker(() =>
            {
                // The current edit is cancelled first, then Save and Cancel are enabled again, so
                // the user can retry after reconnecting.
                btnCancel_Click(null, null);
                this.mybtnSave.Enabled = true;
                mybtnSave.BackgroundImage = Resource.btn1;
                mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                this.mybtnCancel.Enabled = true;
                mybtnCancel.BackgroundImage = Resource.btn1;
                mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
                // Any tips or import form still open is closed and disposed, so it does not stay
                // on screen after a reconnect.
                if (_tipsFrm != null)
                {
                    _tipsFrm.Close();
                    _tipsFrm.Dispose();
                }
                if (_importingForm != null)
                {
                    _importingForm.Close();
                    _importingForm.Dispose();
                }
            }));
        }
        public void MasterRadioUpdateAcknowledge(string guid, string result)
        {
            // The reply is handled only while the dispatch page is shown. The 300 ms sleep runs on
            // the calling thread, before any work moves to the UI thread.
            if (_tempType.Equals("pnlDispatch"))
            {
                System.Threading.Thread.Sleep(300);
                // Only guid "00" with result "00" reloads the list and calls sendData, on the UI
                // thread and only if the dispatch control exists. Any other pair is passed to
                // FeedBack.
                if (result.Equals("00") && guid.Equals("00"))
                {
                    Action act = () =>
                    {
                        if (_ucDispatchManage != null)
                        {
                            initData();
                            sendData();
                        }
                    };
                    this.Invoke(act);
                }
                else
                {
                    FeedBack("MasterRadioUpdateAcknowledge", guid, result);
                }
            }
            // This check does not depend on the current page. Example: guid "12" with result "00"
            // goes to FeedBack above, then dispatch is selected here.
            if (result.StartsWith("00"))
            {
                this.SelectEditItem("pnlDispatch");
            }
        }

        public void AccountEditAcknowledge(string guid,string userguid, string result)
        {
            // Only a reply whose guid matches this control's _guid is reported. A reply for
            // another request is not reported.
            if (this._guid.Equals(guid))
            {
                FeedBack("AccountEditAcknowledge", guid, result);
                int len = result.Length;
                if (len > 0)
                {
                    if (len > 2)
                    {
                        // Splits the result after its first two characters. Example: "00abc" gives
                        // "00" and "abc". A result of two characters or fewer is not split.
                        string newUserAccount = result.Substring(0, 2);
                        string oldUserAccount = result.Substring(2, len - 2);
                    }
                }
            }
            // Runs even when the guid does not match, so any successful account reply selects the
            // users page.
            if (result.StartsWith("00"))
            {
                this.SelectEditItem("pnlUsers");
            }
        }

        internal void EcryptEditAcknowledge(string guid, string result)
        {
            // Same guid check and result split as AccountEditAcknowledge, but no page is selected
            // afterwards.
            if (this._guid.Equals(guid))
            {
                FeedBack("EcryptEditAcknowledge", guid, result);
                int len = result.Length;
                if (len > 0)
                {
                    if (len > 2)
                    {
                        string newUserAccount = result.Substring(0, 2);
                        string oldUserAccount = result.Substring(2, len - 2);
                    }
                }
            }
        }
    }
}

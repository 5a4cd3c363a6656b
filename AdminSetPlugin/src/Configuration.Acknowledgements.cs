/*
 * Handles the server's replies to edit, picture and mail-server commands for the Configuration
 * control, and builds the dispatcher grid. Each reply carries a result string whose first two
 * characters are a status code. During a batch Excel import, the device and group handlers count
 * replies against the rows of _dtExcel to drive the progress form and the final clean-up. Outside
 * an import, a reply reaches FeedBack, which logs it, refreshes the grid or shows a failure tip,
 * and re-enables Save and Cancel. Shared state includes _tempType (the page shown), _guid (the
 * edit awaiting a reply) and, for pictures, _stringBase64 and buffer3. UI work is marshalled onto
 * the control's thread with Invoke.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using ControlFactroy;
using System.Threading;
using BasicDataContainer;
using ClientConfig;
using MessageCenter;
using BusinessCenter;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {
        #region Private Member Area

        #region  GetPicture
        #endregion  

        #region Multi Thread

        #endregion

        #endregion

        /// <summary>
        /// Handles a device edit reply in one of two modes. In import mode, each reply for a GUID
        /// in _guidList advances the import counters. Otherwise, only the reply for the pending
        /// edit _guid is passed on to FeedBack. In both modes the tail of the method then refreshes
        /// the device selection and the batch panel.
        /// </summary>
        public void DeviceEditAcknowledge(string guid, string result)
        {
            // Import mode needs an import flag and a non-empty Excel table. A reply whose GUID is
            // not in _guidList skips the counting but still runs the tail of the method.
            if (_bImport && (_dtExcel != null) && (_dtExcel.Rows.Count > 0))
            {
                if (_guidList.Contains(guid))
                {
                    // Splits the reply into a two-character status and a message. For example,
                    // "00ok" gives status "00" and message "ok". A one- or two-character reply
                    // such as "0" or "06" is taken whole as the status, with an empty message. An
                    // empty reply is not counted at all.
                    int length = result.Length;
                    if (length > 0)
                    {
                        string strStatus = result;
                        string strMessage = "";
                        if (length > 2)
                        {
                            strStatus = result.Substring(0, 2);
                            strMessage = result.Substring(2, length - 2);
                        }


                        // This pause runs on the calling thread before the counters change. The
                        // Invoke calls below then block that thread until the UI has run each
                        // delegate.
                        Thread.Sleep(100);
                        // _haveDoneCount counts every reply, success or failure, and decides when
                        // the import is finished. _haveImportCount counts only successes and feeds
                        // the progress bar. For example, with 10 rows, 7 successes and 3 failures,
                        // the tenth reply finishes the import while the bar shows 7.
                        this._haveDoneCount++;
                        // Accepts both "00" and a bare "0" as success. While the mail page is
                        // shown, every reply takes the failure branch.
                        if ((strStatus.Equals("00") || strStatus.Equals("0")) && !_tempType.Equals("pnlMail"))
                        {
                            this._haveImportCount++;

                            Action sa = new Action(() =>
                            {
                                // The completion check compares against the Excel row count, so
                                // the batch is finished by whichever reply arrives last.
                                if (_haveDoneCount == _dtExcel.Rows.Count)//全部完成-导入数目与导入已完成数目一致
                                {
                                    this.RefreshData();
                                    if (_importingForm != null)
                                    {
                                        _importingForm.Close();
                                        _importingForm.Dispose();
                                    }

                                    // Clearing _showfrom lets the next import open a new progress
                                    // form.
                                    _showfrom = false;
                                    // Both worker threads are stopped only once every row has been
                                    // answered.
                                    _thread.Abort();
                                    _importthread.Abort();
                                    // Visibility rule repeated throughout this file: the batch
                                    // panel shows on the device page, and on the group page when
                                    // the group is not logical and _ucGroupsManage exists. Export
                                    // is offered only if the grid has rows.
                                    if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) ||
                                        _tempType.Equals("pnlDevice"))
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
                                    this.showTipsForm(0, GetLanguageName("ImportSuccessInfo"));
                                }
                                else
                                {
                                    // The first successful reply opens the progress form, sized to
                                    // the row count. Later replies only move its bar.
                                    if (!_showfrom)
                                    {
                                        _showfrom = true;
                                        this.showImportForm(_dtExcel.Rows.Count);
                                    }
                                    if (_importingForm != null)
                                    {
                                        _importingForm.ShowProgress(_haveImportCount);
                                    }
                                }
                            });
                            // Invoke runs the delegate on the UI thread and waits for it to
                            // finish. The short sleep that follows spaces out the handling of
                            // successive replies.
                            this.Invoke(sa);
                            Thread.Sleep(50);
                        }
                        else
                        {
                            // Failure branch. It does not move the progress bar, so failed rows
                            // never show on it.
                            Action sa = new Action(() =>
                            {
                                // Status "06" on the device page shows the licence-limit tip and
                                // closes the progress form. The counters and threads carry on
                                // unless this reply is also the last one.
                                if (strStatus.Equals("06") && _tempType.Equals("pnlDevice"))
                                {
                                    this.showTipsForm(1, AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "OutLicenseNum").ToString());
                                    this.RefreshData();
                                    if (_importingForm != null)
                                    {
                                        _importingForm.Close();
                                        _importingForm.Dispose();
                                    }
                                    if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) ||
                                        _tempType.Equals("pnlDevice"))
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
                                // Status "07" follows the same pattern as "06", using the
                                // RuleExistCallID text.
                                if (strStatus.Equals("07") && _tempType.Equals("pnlDevice"))
                                {
                                    this.showTipsForm(1, AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "RuleExistCallID").ToString());
                                    this.RefreshData();
                                    if (_importingForm != null)
                                    {
                                        _importingForm.Close();
                                        _importingForm.Dispose();
                                    }
                                    if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) ||
                                        _tempType.Equals("pnlDevice"))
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
                                // A failure can be the last reply of an import, so completion is
                                // checked here as well.
                                if (_haveDoneCount == _dtExcel.Rows.Count)//全部完成-导入数目与导入已完成数目一致
                                {
                                    this.RefreshData();
                                    if (_importingForm != null)
                                    {
                                        _importingForm.Close();
                                        _importingForm.Dispose();
                                    }
                                    _showfrom = false;
                                    if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) ||
                                        _tempType.Equals("pnlDevice"))
                                    {
                                        this.pnlBatch.Visible = true;
                                        this.btnExport.Visible = this.dgvList.RowCount > 0;
                                    }
                                    else
                                    {
                                        this.pnlBatch.Visible = false;
                                    }
                                    this.showTipsForm(0, GetLanguageName("ImportSuccessInfo"));
                                    // Here the threads are stopped after the tip is shown, whereas
                                    // the success branch stops them before.
                                    _thread.Abort();
                                    _importthread.Abort();
                                }

                            });
                            this.Invoke(sa);
                        }
                    }
                }
            }
            else
            {
                // Outside an import, replies meant for other edits are dropped.
                if (_guid.Equals(guid))
                {
                    this.FeedBack("DeviceEditAcknowledge", guid, result);
                }
            }
            // Runs in both modes. Only a reply starting with "00" (not a bare "0") rebuilds the
            // device grid, and only on the device page, then reselects the current radio.
            if (result.StartsWith("00"))
            {
                this.UpdateDeviceInfo();
                this.SelectEditItem("pnlDevice");
            }

            // Runs after every reply, so the batch panel and Export button track the grid's
            // current row count.
            if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) || _tempType.Equals("pnlDevice"))
            {
                Action sa = new Action(() =>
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
                });
                this.Invoke(sa);
            }
        }

        /// <summary>
        /// 选中编辑条目
        /// </summary>
        /// <param name="strType"></param>
        private void SelectEditItem(string strType)
        {
            // Starts at row 0, so if no row matches the GUID the first row is selected.
            int intSelectRowIndex = 0;
            string strTempGUID = string.Empty;
            // For a type not listed, the GUID stays empty and falls through to row 0.
            // "pnlGroupSetlect" is spelled exactly as GroupEditAcknowledge passes it.
            switch (strType)
            {
                case "pnlDispatch":
                    strTempGUID = EquipmentList.GetIntance.CurrentDMRDigitMaster.GetEquipmentGUID();
                    break;

                case "pnlDevice":
                    strTempGUID = EquipmentList.GetIntance.CurrentDMRRadio.GetEquipmentGUID();
                    break;

                case "pnlGroupSetlect":
                    strTempGUID = EquipmentList.GetIntance.CurrentDMRGroup.GetEquipmentGUID();
                    break;

                case "pnlUsers":
                    strTempGUID = UserAccountList.GetIntance.CurrentUserAccount.GetUserGUID();
                    break;
            }

            for (int i = 0; i < this.dgvList.Rows.Count; i++)
            {
                // Column 0 holds the hidden GUID column, as with EquipmentGUID in the dispatcher
                // table. Equals compares the cell's object against the GUID string.
                if (this.dgvList.Rows[i].Cells[0].Value.Equals(strTempGUID))
                {
                    intSelectRowIndex = i;
                    break;
                }
            }

            // Selecting and scrolling to the row is done on the control's thread.
            this.Invoke(new Action(() =>
            {
                this.dgvList.Rows[intSelectRowIndex].Selected = true;
                this.dgvList.FirstDisplayedScrollingRowIndex = intSelectRowIndex;
                this.dgvList.Update();
                this.dgvList.Refresh();
                if (_tempType.Equals("pnlDispatch"))
                {
                    // Column 7 is the "Status" column that DataGridList_Dispatch fills from
                    // GetStatus("Online"). When it reads "0", the Modify button is left in its
                    // current state.
                    if (this.dgvList.SelectedRows[0].Cells[7].Value.ToString().Equals("0"))
                    {
                        return;
                    }
                    this.mybtnModify.Enabled = true;
                    this.mybtnModify.BackgroundImage = Resource.btn1;
                    this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                }
            }));
        }

        /// <summary>
        /// Follows the import path of DeviceEditAcknowledge, but has only the success branch. It
        /// selects the group row on a "00" reply.
        /// </summary>
        public void GroupEditAcknowledge(string GroupGUID, string result)
        {
            if (_bImport && (_dtExcel != null) && (_dtExcel.Rows.Count > 0))
            {
                if (_guidList.Contains(GroupGUID))
                {
                    int length = result.Length;
                    if (length > 0)
                    {
                        string strStatus = result;
                        string strMessage = "";
                        if (length > 2)
                        {
                            strStatus = result.Substring(0, 2);
                            strMessage = result.Substring(2, length - 2);
                        }

                        Thread.Sleep(100);
                        // Failed replies raise _haveDoneCount here but start no UI work. The
                        // completion check below runs only inside a successful reply.
                        this._haveDoneCount++;

                        if ((strStatus.Equals("00") || strStatus.Equals("0")) && !_tempType.Equals("pnlMail"))
                        {
                            this._haveImportCount++;

                            Action sa = new Action(() =>
                            {
                                if (_haveDoneCount == _dtExcel.Rows.Count)//全部完成-导入数目与导入已完成数目一致
                                {
                                    this.RefreshData();
                                    if (_importingForm != null)
                                    {
                                        _importingForm.Close();
                                        _importingForm.Dispose();
                                    }

                                    if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) ||
                                        _tempType.Equals("pnlDevice"))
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
                                    // Unlike the device handler, this resets _showfrom and shows
                                    // the tip before stopping the threads.
                                    _showfrom = false;
                                    this.showTipsForm(0, GetLanguageName("ImportSuccessInfo"));
                                    _thread.Abort();
                                    _importthread.Abort();
                                }
                                else
                                {
                                    if (!_showfrom)
                                    {
                                        _showfrom = true;
                                        this.showImportForm(_dtExcel.Rows.Count);
                                    }

                                    if (_importingForm != null)
                                    {
                                        _importingForm.ShowProgress(_haveImportCount);
                                    }
                                }
                            });
                            this.Invoke(sa);
                            Thread.Sleep(50);
                        }
                    }
                }
            }
            else
            {
                // Outside an import, only the reply for the pending group edit goes to FeedBack.
                if (_guid.Equals(GroupGUID))
                {
                    this.FeedBack("GroupEditAcknowledge", GroupGUID, result);
                }
            }
            // The panel visibility is updated before the row is selected, the reverse of the order
            // in DeviceEditAcknowledge.
            if (((_tempType.Equals("pnlGroupSelect") && !_isLogicGroup) && (_ucGroupsManage != null)) || _tempType.Equals("pnlDevice"))
            {
                Action sa = new Action(() =>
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
                });
                this.Invoke(sa);
            }
            // Reselects the current group in the grid after a successful edit.
            if (result.StartsWith("00"))
            {
                this.SelectEditItem("pnlGroupSetlect");
            }
        }

        /// <summary>
        /// Every logical-group reply goes to FeedBack without checking it against _guid.
        /// </summary>
        public void LogicGroupEditAcknowledge(string LogicGroupGUID, string result)
        {
            this.FeedBack("LogicGroupEditAcknowledge", LogicGroupGUID, result);
        }

        /// <summary>
        /// The upload result is only logged, at the same level 4 as the other reply logs.
        /// </summary>
        public void UploadPictureResponse(string picGUID, string result)
        {
            this._pBusinessCenter.GetWriteLogFileContent("AdminSetPlugin", 4, "UploadPictureResponse--" + picGUID + "--" + result);
        }
        /// <summary>
        /// The picture is written to disk first, and the reply is logged afterwards.
        /// </summary>
        public void DownloadPictureResponse(string picGUID, string picType, string picData)
        {
            convertToImg(picGUID, picData);
            this._pBusinessCenter.GetWriteLogFileContent("AdminSetPlugin", 4, "DownloadPictureResponse--" + picGUID + "--" + picType);
        }
        /// <summary>
        /// Delete replies cause no action.
        /// </summary>
        public void DeletePictureResponse(string picGUID, string result)
        {
        }
        /// <summary>
        /// Relationship edit replies are only logged.
        /// </summary>
        public void LogicGrouprelationshipEditAcknowledge(string logicgroupGUID, string deiveGUID, string result)
        {
            this._pBusinessCenter.GetWriteLogFileContent("AdminSetPlugin", 4, "LogicGrouprelationshipEditAcknowledge--" + logicgroupGUID + "--" + deiveGUID + "--" + result);
        }
        /// <summary>
        /// Only the reply for the pending edit is handled. FeedBack gets the audio-link GUID, not
        /// the request GUID, and any exception is discarded.
        /// </summary>
        public void AudioLinkEditAcknowledge(string guid, string audioLinkGUID, string result)
        {
            try
            {
                if (_guid.Equals(guid))
                {
                    FeedBack("AudioLinkEditAcknowledge", audioLinkGUID, result);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// The guid parameter is not used, so every reply is passed to FeedBack.
        /// </summary>
        public void TimeMessageEditAcknowledge(string guid, string timeMessageGUID, string result)
        {
            FeedBack("TimeMessageEditAcknowledge", timeMessageGUID, result);
        }

        /// <summary>
        /// As with time messages, every telemetry reply is passed to FeedBack whatever its request
        /// GUID.
        /// </summary>
        public void TelemetryEditAcknowledge(string guid, string telemetryGUID, string result)
        {
            this.FeedBack("TelemetryEditAcknowledge", telemetryGUID, result);
        }
        /// <summary>
        /// Works like AudioLinkEditAcknowledge: the reply must match _guid, and exceptions are
        /// discarded.
        /// </summary>
        internal void EncryptEditAcknowledge(string guid, string encryptGUID, string result)
        {
            try
            {
                if (_guid.Equals(guid))
                {
                    FeedBack("EncryptEditAcknowledge", encryptGUID, result);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// failCase carries the name of the mail-server command that was sent, and the reply text
        /// depends on it. The whole body runs on the UI thread through Invoke.
        /// </summary>
        public void MailServerCommandAcknowledge(string result, string failCase)
        {
            try
            {
                Action sa = new Action(() =>
                {
                    // An empty failCase skips all messages, but Save and Cancel are still
                    // re-enabled below.
                    if (failCase.Length > 0)
                    {
                        string sMessage = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Info").ToString();
                        string sResult = "";
                        int length = result.Length;
                        if (length > 0)
                        {
                            string strStatus = result;
                            // Unlike the other handlers, the detail text starts as the whole
                            // reply. It later becomes the bracketed part of the failure tip.
                            string strMessage = result;
                            if (length > 2)
                            {
                                strStatus = result.Substring(0, 2);
                                strMessage = result.Substring(2, length - 2);
                            }
                            // Success: the tip text depends on which command was acknowledged.
                            if (strStatus.Equals("00"))
                            {
                                if (failCase.Equals("Update Mail Server"))
                                {
                                    sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerCommandAcknowledge").ToString();
                                    // After a save, edit mode ends: the save panel is hidden, the
                                    // grid and Modify are unlocked, and the mail control gets
                                    // false. The two test commands pass true instead.
                                    pnlSave.Visible = false;
                                    this.dgvList.Enabled = true;
                                    this.mybtnModify.Enabled = true;
                                    this.mybtnModify.BackgroundImage = Resource.btn1;
                                    this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                                    if (_ucMailManage != null)
                                    {
                                        _ucMailManage.controlStaus(false);
                                    }
                                }
                                else if (failCase.Equals("Mail Server Sending Test Request"))
                                {
                                    sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerSendingTestRequest").ToString();
                                    if (_ucMailManage != null)
                                    {
                                        _ucMailManage.controlStaus(true);
                                    }
                                }
                                else if (failCase.Equals("Mail Server Receiving Test Request"))
                                {
                                    sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerReceivingTestRequest").ToString();
                                    if (_ucMailManage != null)
                                    {
                                        _ucMailManage.controlStaus(true);
                                    }
                                }
                                // Success replies use tip kind 0, as the import-success tip does.
                                this.showTipsForm(0, sResult);
                            }
                            else
                            {
                                // Failure: the save command shows a plain SaveFailed text, and the
                                // test commands add a detail in brackets.
                                if (failCase.Equals("Update Mail Server"))
                                {
                                    sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SaveFailed").ToString();
                                }
                                else if (failCase.Equals("Mail Server Sending Test Request"))
                                {
                                    // Codes 10 to 13 replace the detail with a localized SMTP
                                    // reason. For example, "12xyz" shows the send-error text.
                                    // "99oops" shows "…SendingTestFailed[oops]", and a bare "99"
                                    // shows "[99]".
                                    if (strStatus.Equals("10"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SMTP_SERVERIP_NO_RESPONSE");
                                    }
                                    else if (strStatus.Equals("11"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SMTP_ERROR_USER");
                                    }
                                    else if (strStatus.Equals("12"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SMTP_SEND_ERROR");
                                    }
                                    else if (strStatus.Equals("13"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SMTP_NO_RECEIVER");
                                    }
                                    // The detail is never empty when the reply is not, so the bare
                                    // failure text appears only if the localized lookup returns an
                                    // empty string.
                                    if (strMessage.Length > 0)
                                    {
                                        sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerSendingTestFailed").ToString() + "[" + strMessage + "]";
                                    }
                                    else
                                    {
                                        sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerSendingTestFailed").ToString();
                                    }
                                    if (_ucMailManage != null)
                                    {
                                        _ucMailManage.controlStaus(true);
                                    }
                                }
                                else if (failCase.Equals("Mail Server Receiving Test Request"))
                                {
                                    // POP3 codes 30 to 32 map to localized reasons in the same
                                    // way. Any other code keeps the raw detail.
                                    if (strStatus.Equals("30"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "POP3_SERVERIP_NO_RESPONSE");
                                    }
                                    else if (strStatus.Equals("31"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "POP3_ERROR_USER");
                                    }
                                    else if (strStatus.Equals("32"))
                                    {
                                        strMessage = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "POP3_RECEIVE_ERROR");
                                    }
                                    if (strMessage.Length > 0)
                                    {
                                        sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerReceivingTestFailed").ToString() + "[" + strMessage + "]";
                                    }
                                    else
                                    {
                                        sResult = AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "MailServerReceivingTestFailed").ToString();
                                    }
                                    if (_ucMailManage != null)
                                    {
                                        _ucMailManage.controlStaus(true);
                                    }
                                }
                                // Failures use tip kind 1. For a failCase that is not listed,
                                // sResult stays "" and an empty tip is shown.
                                this.showTipsForm(1, sResult);
                            }

                        }
                    }
                    // Save and Cancel are re-enabled after every reply, whatever its outcome.
                    this.mybtnSave.Enabled = true;
                    this.mybtnSave.BackgroundImage = Resource.btn1;
                    this.mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                    mybtnCancel.Enabled = true;
                    this.mybtnCancel.BackgroundImage = Resource.btn1;
                    this.mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
                });
                this.Invoke(sa);
            }
            catch (Exception ex)
            {
                // Any exception is logged with its stack trace instead of being rethrown.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shared reply path for single edits. It logs the reply, refreshes the grid on success or
        /// shows a failure tip, then always re-enables Save and Cancel.
        /// </summary>
        private void FeedBack(string type, string guid, string result)
        {
            try
            {
                // The raw reply is logged with its type label before any parsing.
                this._pBusinessCenter.GetWriteLogFileContent("AdminSetPlugin", 4, type + "--" + guid + "--" + result);
                int length = result.Length;
                if (length > 0)
                {
                    string strStatus = result;
                    string strMessage = "";
                    if (length > 2)
                    {
                        strStatus = result.Substring(0, 2);
                        strMessage = result.Substring(2, length - 2);
                    }
                    // This delay runs on the calling thread, before any UI update.
                    Thread.Sleep(100);
                    // Success reloads the grid on the UI thread. While _tempType is "pnlMail" this
                    // branch is never taken.
                    if ((strStatus.Equals("00") || strStatus.Equals("0")) && !_tempType.Equals("pnlMail"))
                    {
                        this.Invoke(new Action(() =>
                        {
                            this.RefreshData();
                        }));
                    }
                    else
                    {
                        Action sa = new Action(() =>
                        {
                            // Status "06" on the device page shows the licence-limit tip. Every
                            // other failure code shows the generic SaveFailed text.
                            if (strStatus.Equals("06") && _tempType.Equals("pnlDevice"))
                            {
                                this.showTipsForm(1, AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "OutLicenseNum").ToString());
                            }
                            else
                            {
                                this.showTipsForm(1, AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "SaveFailed").ToString());
                            }
                        });
                        this.Invoke(sa);
                    }
                }
                // Save and Cancel are re-enabled even when the result is empty and nothing else
                // happened.
                this.Invoke(new Action(() =>
                {
                    this.mybtnSave.Enabled = true;
                    this.mybtnSave.BackgroundImage = Resource.btn1;
                    this.mybtnSave.ForeColor = Color.FromArgb(26, 29, 41);
                    mybtnCancel.Enabled = true;
                    this.mybtnCancel.BackgroundImage = Resource.btn1;
                    this.mybtnCancel.ForeColor = Color.FromArgb(26, 29, 41);
                }));

            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "FeedBack", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Updates the active/inactive text for one audio link in the grid. This happens only while
        /// the audio-link page and its control are shown, and any exception is discarded.
        /// </summary>
        public void AudioLinkActiveStatus(string guid)
        {
            try
            {
                if (_tempType.Equals("pnlAudioLink"))
                {
                    Action sa = new Action(() =>
                    {
                        if (_ucAudioLink != null)
                        {
                            string status = string.Empty;
                            // Scans the whole _audioLink dictionary: the last matching entry
                            // decides the text, and no match leaves it empty.
                            foreach (var aa in _audioLink)
                            {
                                if (guid.Equals(aa.Value.AudioLinkGuid))
                                {
                                    status = aa.Value.Active ? this.GetLanguageName("colActive") : this.GetLanguageName("colNotActive");
                                }
                            }

                            for (int i = 0; i < dgvList.RowCount; i++)
                            {
                                // Column 0 holds the GUID and column 1 the status text. Every row
                                // with that GUID is updated.
                                if (guid.Equals(dgvList.Rows[i].Cells[0].Value))
                                {
                                    dgvList.Rows[i].Cells[1].Value = status;
                                }
                            }
                        }
                    });
                    this.Invoke(sa);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 当前为设备页面时刷新设备列表
        /// </summary>
        private void UpdateDeviceInfo()
        {
            // Rebuilds the device grid only while the device page is shown. On other pages it does
            // nothing.
            if ("pnlDevice".Equals(_tempType))
            {
                this.DataGridList_Device();
            }
        }
        #region GetPicture-用图片
        /// <summary>
        /// 由图片到Base64
        /// </summary>
        /// <param name="Imagefilename"></param>
        /// <returns></returns>
        private string ImgToBase64String(string Imagefilename)
        {
            try
            {
                // Whatever the source file's format, the image is re-encoded as JPEG before
                // conversion to Base64.
                Bitmap bmp = new Bitmap(Imagefilename);

                MemoryStream ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                Byte[] arr = new byte[ms.Length];
                ms.Position = 0;
                // Rewinds the stream and reads all of its bytes back into the array.
                ms.Read(arr, 0, (int)ms.Length);
                ms.Close();
                // The result is also stored in the shared _stringBase64 field, the same field
                // DecodeWithString reads.
                _stringBase64 = Convert.ToBase64String(arr);
                return _stringBase64;

            }
            catch (Exception ex)
            {
                // Any load or encode error returns an empty string. An error before the assignment
                // above leaves _stringBase64 unchanged.
                return string.Empty;
            }
        }
        /// <summary>
        /// Base64到图片
        /// </summary>
        public void DecodeWithString()
        {
            // Decodes _stringBase64 into binaryData and writes it to the path in buffer3.
            // convertToImg must set both fields before calling this. Errors go only to the
            // console.
            try
            {
                binaryData = Convert.FromBase64String(_stringBase64); // FromBase64String方法将Base64字符串解码为字节数组
            }

            catch (ArgumentNullException)
            {
                Console.WriteLine("Base 64 string is null.");
                return;
            }

            catch (FormatException)
            {
                Console.WriteLine("Base 64 string length is not 4 or is not an even multiple of 4.");
                return;
            }

            try
            {
                // FileMode.Create overwrites any file already there, so a repeated download
                // replaces the stored picture.
                FileStream outFile = new FileStream(buffer3, FileMode.Create, FileAccess.Write);
                outFile.Write(binaryData, 0, binaryData.Length);
                outFile.Close();

            }
            catch (Exception ex)
            {
                Console.WriteLine("{0}", ex.Message);
            }
        }

        /// <summary>
        /// Saves a downloaded Base64 picture as PicPath plus the GUID plus ".jpg", creating the
        /// folder if needed.
        /// </summary>
        private void convertToImg(string guid, string picData)
        {
            if (!Directory.Exists(PicPath))
            {
                Directory.CreateDirectory(PicPath);
            }
            // The name is built by plain joining, so PicPath must end with a separator for the
            // file to land inside that folder.
            string fileName = PicPath + guid + ".jpg";  //定义文件名和路径
            // A GUID containing path parts, such as "..\x" or "a/b", resolves outside PicPath and
            // is skipped without writing anything.
            if (!IsInPicPath(fileName))
            {
                return;
            }
            // The two shared fields are set before DecodeWithString runs, because it reads them
            // instead of taking arguments.
            this.buffer3 = fileName;
            _stringBase64 = picData;            //服务端发送的字符串
            this.DecodeWithString();
        }

        /// <summary>
        /// Resolves a dummy "_.jpg" in PicPath the same way as the real name. Both must sit in
        /// exactly the same directory, compared without case, so subfolders fail too. A path that
        /// cannot be resolved returns false.
        /// </summary>
        private static bool IsInPicPath(string fileName)
        {
            try
            {
                string baseDir = Path.GetDirectoryName(Path.GetFullPath(PicPath + "_.jpg"));
                string fileDir = Path.GetDirectoryName(Path.GetFullPath(fileName));
                return string.Equals(baseDir, fileDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void DownloadPicture(Hashtable ht)
        {
            // Passes the request table unchanged to the shared settingPluginBusiness instance.
            settingPluginBusiness.DownloadPicture_Req(ht);
        }
        #endregion

        #region DataGridList_Dispatch
        /// <summary>
        /// Looks up localized text for the key in the "AdminSetting" section.
        /// </summary>
        private string GetLanguageName(string key)
        {
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }
        private void DataGridList_Dispatch()
        {
            // Any error while building is discarded, leaving the grid as it was.
            try
            {
                // Column positions matter: the rows below are filled by index, columns are hidden
                // by index, and SelectEditItem reads cells 0 and 7.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("EquipmentGUID", System.Type.GetType("System.String"));
                // Some headers are localized text, so code refers to those columns by position
                // rather than by name.
                dataTable.Columns.Add(GetLanguageName("colDeviceID"), System.Type.GetType("System.String"));
                dataTable.Columns.Add("Mode", System.Type.GetType("System.String"));
                dataTable.Columns.Add(GetLanguageName("colName"), System.Type.GetType("System.String"));
                dataTable.Columns.Add(GetLanguageName("colIsDataMaster"), System.Type.GetType("System.String"));
                dataTable.Columns.Add("IsUseFrontMic", System.Type.GetType("System.String"));
                dataTable.Columns.Add("PseudoID", System.Type.GetType("System.String"));
                dataTable.Columns.Add("Status", System.Type.GetType("System.String"));
                dataTable.Columns.Add(GetLanguageName("colMasterSN"), System.Type.GetType("System.String"));
                dataTable.Columns.Add("Firmware", System.Type.GetType("System.String"));
                dataTable.Columns.Add("Longitude", System.Type.GetType("System.String"));
                dataTable.Columns.Add("Latitude", System.Type.GetType("System.String"));
                dataTable.Columns.Add("DispatcherType", System.Type.GetType("System.String"));
                dataTable.Columns.Add("Record", System.Type.GetType("System.String"));
                dataTable.Columns.Add("Playback", System.Type.GetType("System.String"));
                dataTable.Columns.Add("RepeaterAlias", System.Type.GetType("System.String"));
                dataTable.Columns.Add("IPSiteID", System.Type.GetType("System.String"));
                dataTable.Columns.Add("RepeaterGUID", System.Type.GetType("System.String"));
                dataTable.Columns.Add("SlotID", System.Type.GetType("System.String"));
                dataTable.Columns.Add("MasterName", System.Type.GetType("System.String"));
                dataTable.Columns.Add("RTPEnable", System.Type.GetType("System.String"));
                dataTable.Columns.Add("CurrentZoneID ", System.Type.GetType("System.String"));     //增加字段,解决编辑时，获取CurrentZoneID失败
                dataTable.Columns.Add("CurrentChannelID", System.Type.GetType("System.String"));//增加字段,解决编辑时，获取CurrentChannelID失败
                // Column 4 holds display text in the current language, so the raw flag is kept as
                // a Boolean in column 23 for editing.
                dataTable.Columns.Add("IsDataMasterBool", System.Type.GetType("System.Boolean"));//解决编辑时，IsDataMaster为TRUE时，没判断在什么语言 

                foreach (var idmrDigitMaster in EquipmentList.GetIntance.GetDigitMaster())
                {
                    DataRow row = dataTable.NewRow();
                    row[0] = idmrDigitMaster.Value.GetEquipmentGUID();
                    row[1] = idmrDigitMaster.Value.GetRadioID();
                    row[2] = idmrDigitMaster.Value.GetMode();
                    row[3] = idmrDigitMaster.Value.GetEquipmentName();
                    if (idmrDigitMaster.Value.GetIsDataMaster())
                    {
                        row[4] = GetLanguageName("DataMaster");
                        row[23] = true;
                    }
                    else
                    {
                        row[4] = GetLanguageName("NoDataMaster");
                        row[23] = false;
                    }
                    row[5] = idmrDigitMaster.Value.GetIsUseFrontMic();
                    row[6] = idmrDigitMaster.Value.GetPseudoID();
                    row[7] = idmrDigitMaster.Value.GetStatus("Online");
                    row[8] = idmrDigitMaster.Value.GetMasterSN();
                    row[9] = idmrDigitMaster.Value.GetFirmware();
                    row[10] = idmrDigitMaster.Value.GetLocation().Longitude;
                    row[11] = idmrDigitMaster.Value.GetLocation().Latitude;
                    row[12] = idmrDigitMaster.Value.MasterType;
                    // The record volume goes to the column at index DeviceColumnCount, and the
                    // playback volume to column 14.
                    row[DeviceColumnCount] = idmrDigitMaster.Value.GetVolume().GetRecord().ToString();
                    row[14] = idmrDigitMaster.Value.GetVolume().GetPlayback().ToString();
                    //添加转发台区域  
                    if (idmrDigitMaster.Value.Mode.ToString().Equals("RepeaterMaster") || idmrDigitMaster.Value.Mode.ToString().Equals("RepeaterAnalogMaster"))
                    {
                        row[3] = ((idmrDigitMaster.Value.RepeaterAlias as string).Trim() + "_" + idmrDigitMaster.Value.GetEquipmentName());
                        row[15] = (idmrDigitMaster.Value.RepeaterAlias as string).Trim();
                        row[16] = (idmrDigitMaster.Value.IPSiteID).ToString();
                        row[17] = idmrDigitMaster.Value.RepeaterGUID;
                        row[18] = (idmrDigitMaster.Value.SlotID).ToString();
                        row[20] = idmrDigitMaster.Value.RTPEnable.ToString();
                    }
                    else
                    {
                        // Other modes get empty repeater fields, while RTPEnable in column 20 is
                        // left unset.
                        row[15] = "";
                        row[16] = "";
                        row[17] = "";
                        row[18] = "";
                    }
                    // MasterName keeps the name without the alias prefix.
                    row[19] = idmrDigitMaster.Value.GetEquipmentName();
                    row[21] = idmrDigitMaster.Value.CurrentZoneID.ToString();      //解决没有string类型的ZoneID
                    row[22] = idmrDigitMaster.Value.CurrentChannelID.ToString();   //解决没有string类型的ChannelID
                    dataTable.Rows.Add(row);
                }

                // An empty list disables Modify and the detail control, because there is no row to
                // edit.
                if (dataTable.Rows.Count <= 0)
                {
                    this.mybtnModify.Enabled = false;
                    this.mybtnModify.BackgroundImage = Resource.btn1_disable;
                    this.mybtnModify.ForeColor = Color.FromArgb(115, 119, 147);
                    ucCheckDetail.SetEnable(false);
                }
                else
                {
                    this.mybtnModify.Enabled = true;
                    this.mybtnModify.BackgroundImage = Resource.btn1;
                    this.mybtnModify.ForeColor = Color.FromArgb(26, 29, 41);
                }

                // The sort runs on the localized device ID column, which holds strings, so "10"
                // sorts before "9".
                dataTable.DefaultView.Sort = this.GetLanguageName("colDeviceID");
                this.dgvList.DataSource = dataTable.DefaultView;

                // Only columns 1, 3, 4 and 8 stay visible: device ID, name, data-master text and
                // master serial number.
                this.dgvList.Columns[0].Visible = false;
                this.dgvList.Columns[2].Visible = false;
                this.dgvList.Columns[5].Visible = false;
                this.dgvList.Columns[6].Visible = false;
                this.dgvList.Columns[7].Visible = false;
                this.dgvList.Columns[8].Visible = true;
                this.dgvList.Columns[9].Visible = false;
                this.dgvList.Columns[10].Visible = false;
                this.dgvList.Columns[11].Visible = false;
                this.dgvList.Columns[12].Visible = false;
                this.dgvList.Columns[13].Visible = false;
                this.dgvList.Columns[14].Visible = false;
                this.dgvList.Columns[15].Visible = false;
                this.dgvList.Columns[16].Visible = false;
                this.dgvList.Columns[17].Visible = false;
                this.dgvList.Columns[18].Visible = false;
                this.dgvList.Columns[19].Visible = false;
                this.dgvList.Columns[20].Visible = false;
                this.dgvList.Columns[21].Visible = false;
                this.dgvList.Columns[22].Visible = false;
                this.dgvList.Columns[23].Visible = false;
                // Fill widths for the visible columns only
                this.dgvList.PerformLayout();
            }
            catch
            { }
        }
        #endregion
    }
}

/*
 * Adds an encryption key, deletes the grid row chosen for the current settings panel, and checks a
 * DMR vehicle radio's VIO telemetry setup before it is saved. Each action that sends a request
 * first takes a new value from GlobalCommandName.GUID, stores it in _guid, and then passes the
 * request to settingPluginBusiness. Any failed check shows a localized tip through showTipsForm(2,
 * ...) and stops the action without sending anything. The delete paths read cells of
 * dgvList.SelectedRows[0], so a grid row must be selected before DeleteFuc is called.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using BasicDataContainer;
using ControlFactroy;
using BusinessCenter;
using MessageCenter;
using LINQtoCSV;
using ComPlugin;
using ClientConfig;
using MsgBox;


namespace AdminSetPlugin
{
    /// <summary>
    /// 设备配置界面
    /// </summary>
    public partial class Configuration : UserControl
    {

        /// <summary>
        /// 保存加密表
        /// </summary>
        private void SaveAddFunc_Encrypt()
        {
           
            // Nothing is saved while the encryption editor control has not been created.
            if (this._ucEncrypt != null)
            {
                ///单对值
                string encryptID = this._ucEncrypt.ID;
                string alias = this._ucEncrypt.Alias;
                ///加密密钥                
                string encryptKey = this._ucEncrypt.EncryptValue;
                // Length is compared as text with the current key's character count; for example,
                // Length "10" with a 10-character key calls AutoPad. KeyValue is read again from
                // EncryptValue further down, so any change AutoPad makes reaches the new item.
                if (_ucEncrypt.Length.Equals(_ucEncrypt.EncryptValue.Length.ToString()))
                {
                    _ucEncrypt.AutoPad();
                }
                #region 1 必填判断
                // The ID is checked before the alias, so only the first missing field is reported.
                if (string.IsNullOrEmpty(encryptID))
                {
                    this.showTipsForm(2, GetLanguageName("mustInputEncryptID"));
                    return;
                }
                if (string.IsNullOrEmpty(alias))
                {
                    this.showTipsForm(2, GetLanguageName("mustInputAlias"));
                    return;
                }
                #endregion
                // byte.Parse throws on text that is not a whole number from 0 to 255, and nothing
                // in this method catches it.
                byte newEncryptID = byte.Parse(encryptID);
                #region 2 重复判断
                // With no loaded list, the duplicate check is skipped and the key is added
                // straight away.
                if (this._encryptList != null)
                {
                    // For each existing key the ID is compared before the alias, and the loop
                    // stops at the first clash, so only one message is shown.
                    foreach (IEncrypt encrypt in this._encryptList.Values)
                    {
                        if (encrypt.ID == newEncryptID)
                        {
                            this.showTipsForm(2, GetLanguageName("cantRepeatID"));
                            return;
                        }
                        else if (encrypt.Alias == alias)
                        {
                            this.showTipsForm(2, GetLanguageName("cantRepeatAlias"));
                            return;
                        }
                    }
                }
                #endregion
                // The same new GUID is written to _guid and to both CommandGuid and Guid of the
                // new entry.
                this._guid = GlobalCommandName.GUID;
                /// 新增加密密钥
                IEncrypt item = new Encrypt();
                item.ID = newEncryptID;
                item.Alias = alias;
                // Length is parsed from the editor's text with int.Parse.
                item.Length = int.Parse(this._ucEncrypt.Length);
                item.CommandGuid = this._guid;
                item.Guid = this._guid;
                item.KeyValue = this._ucEncrypt.EncryptValue;
                settingPluginBusiness.AddEncrypt(item);

            }
        }

        /// <summary>
        /// 删除功能
        /// </summary>
        private void DeleteFuc()
        {
            // The active panel name picks what gets deleted; an unmatched name does nothing.
            switch (this._tempType)
            {
                #region 用户认证
                case "pnlUsers":
                    if (this._ucAccount != null)
                    {
                        Hashtable htReq = new Hashtable();
                        // Cell 0 holds the account GUID and cell 1 the user name of the selected
                        // row.
                        htReq["AccountGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                        htReq["UserName"] = dgvList.SelectedRows[0].Cells[1].Value.ToString();
                        htReq["CMDGUID"] = GlobalCommandName.GUID;
                        this._guid = htReq["CMDGUID"].ToString();
                        settingPluginBusiness.DeleteAccount_Req(htReq);
                    }
                    break;
                #endregion
                #region 设备管理
                case "pnlDevice":
                    // The device is first removed from every logic group that contains it, one
                    // request per group, before the radio delete request is sent.
                    List<string> lstGroup = EquipmentList.GetIntance.GetsLogicGuidByDeviceGuid(dgvList.SelectedRows[0].Cells[0].Value.ToString());
                    foreach (string s in lstGroup)
                    {
                        Hashtable htReqD = new Hashtable();
                        htReqD["LogicGroupGUID"] = s;
                        // These relation requests carry no CMDGUID and do not update _guid.
                        htReqD["DeviceGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString(); ;
                        settingPluginBusiness.DeleteLogicGrouprelationship(htReqD);
                    }
                    Hashtable htReqRadio = new Hashtable();
                    htReqRadio["DeviceGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    htReqRadio["RadioID"] = dgvList.SelectedRows[0].Cells[1].Value.ToString();
                    htReqRadio["CMDGUID"] = GlobalCommandName.GUID;
                    this._guid = htReqRadio["CMDGUID"].ToString();
                    // Only the radio delete request carries the new command GUID.
                    settingPluginBusiness.DeleteRadio_Req(htReqRadio);
                    break;
                #endregion
                #region 组成员
                case "pnlGroupSelect":
                    ///删除当前选中的组成员
                    if (this._isLogicGroup && this._ucLogicGroup != null)
                    {
                        Hashtable htReqGroup = new Hashtable();
                        htReqGroup["LogicGroupGUID"] = this._ucLogicGroup.LogicGroupGUID;
                        settingPluginBusiness.DeleteLogicGroup_Req(htReqGroup);
                    }
                    else if (!this._isLogicGroup && this._ucGroupsManage != null)
                    {
                        Hashtable htReqGroup = new Hashtable();
                        // For ordinary groups, cell 0 supplies the group GUID and cell 1 the group
                        // ID.
                        htReqGroup["GroupGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                        htReqGroup["GroupID"] = dgvList.SelectedRows[0].Cells[1].Value.ToString();
                        htReqGroup["CMDGUID"] = GlobalCommandName.GUID;
                        this._guid = htReqGroup["CMDGUID"].ToString();
                        settingPluginBusiness.DeleteGroup_Req(htReqGroup);
                    }
                    break;
                #endregion
                #region 音频链路
                case "pnlAudioLink":
                    if (this._ucAudioLink != null)
                    {
                        Hashtable htReq_Link = new Hashtable();
                        htReq_Link["AudioLinkGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                        // The GUID is stored in _guid before it is put into the request.
                        this._guid = GlobalCommandName.GUID;
                        htReq_Link["CMDGUID"] = this._guid;
                        settingPluginBusiness.DeleteAudioLink(htReq_Link);
                    }
                    break;
                #endregion
                #region 非远程命令表
                case "pnlTimeMessage":
                    string strMessageGUID = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    this._guid = GlobalCommandName.GUID;
                    // The message GUID and the command GUID are passed as separate arguments, not
                    // in a Hashtable.
                    settingPluginBusiness.DeleteTimeMessage(strMessageGUID, this._guid);
                    break;
                #endregion
                #region 遥测点表
                case "pnlTelemetry":
                    string strTelemetryGUID = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    // Deleting a telemetry point is refused while any radio's VIO lists its GUID;
                    // the tip names the first such radio found.
                    foreach (IDMRRadio radio in EquipmentList.GetIntance.GetRadioList().Values)
                    {
                        // Radios with a null or empty VIO list are skipped.
                        if (radio.VIOList != null && radio.VIOList.Count > 0)
                        {
                            foreach (VIOTelemetry vio in radio.VIOList.Values)
                            {
                                foreach (string s in vio.TelemetryGuidList)
                                {
                                    if (s.Equals(strTelemetryGUID))
                                    {
                                        this.showTipsForm(2, string.Format(this.GetLanguageName("TipsTelemetryIsInUse"), radio.GetEquipmentName()));
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // The command GUID is taken only after the in-use scan has passed.
                    this._guid = GlobalCommandName.GUID;
                    settingPluginBusiness.DeleteTelemetry(strTelemetryGUID, this._guid);
                    break;
                #endregion
                #region 加密管理
                case "pnlEncrypt":
                    string encryptGUID = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    this._guid = GlobalCommandName.GUID;
                    // The encryption entry is deleted by the GUID in cell 0 of the selected row.
                    settingPluginBusiness.DeleteEncrypt(encryptGUID, this._guid);
                    break;
                #endregion
            }
        }

        /// <summary>
        /// 检查车台的VIO合法性
        /// </summary>
        /// <returns></returns>
        private bool CheckDeviceVIO()
        {
            // Only DMR vehicle radios are checked; any other radio type passes at once.
            if (_ucDeviceManage.RadioType == RadioType.DMR车台)
            {
                string vioCopyName = string.Empty;
                // Duplicate VIO entries are checked first; when one exists, its name is returned
                // through vioCopyName and shown in the tip.
                if (_ucDeviceManage.HasDuplicateVIO(out vioCopyName))
                {
                    this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasDuplicateVIO"), vioCopyName));
                    return false;
                }
                else
                {
                    // Each code from 1 to 8 maps to its own localized tip and rejects the save,
                    // while any other value, such as 0, falls through to acceptance. The
                    // vioCopyName passed into these tips is whatever HasDuplicateVIO left in it.
                    int result = _ucDeviceManage.HasTooManyTelemetry();
                    switch (result)
                    {
                        case 1:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyOutingInactiveTelemetry"), vioCopyName));
                            return false;
                        case 2:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyOutingActiveTelemetry"), vioCopyName));
                            return false;
                        case 3:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyOutingReverseTelemetry"), vioCopyName));
                            return false;
                        case 4:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyOutingPulseTelemetry"), vioCopyName));
                            return false;
                        case 5:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasInactiveActiveCannotExistWithReverseTelemetry"), vioCopyName));
                            return false;
                        case 6:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsReverseCannotExistWithPulseTelemetry"), vioCopyName));
                            return false;
                        case 7:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyIncomingActiveTelemetry"), vioCopyName));
                            return false;
                        case 8:
                            this.showTipsForm(2, string.Format(this.GetLanguageName("TipsHasTooManyIncomingInactiveTelemetry"), vioCopyName));
                            return false;
                    }
                }
            }
            // Reached when no check failed, or when the radio is not a DMR vehicle radio.
            return true;
        }
    }
}

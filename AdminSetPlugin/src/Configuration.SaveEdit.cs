/*
 * Saves the edit form of whichever detail panel is active, chosen by the panel name held in
 * _tempType. Each case first validates the editor control's fields and, on the first failed rule,
 * shows a localized tip through showTipsForm and returns without sending anything. A case that
 * passes builds a Hashtable or request object from the editor and from fixed cells of the first
 * selected dgvList row, then hands it to settingPluginBusiness. Most cases also draw a fresh
 * command GUID and keep it in _guid. Picture changes for users and devices are handled as a delete
 * of the old picture followed by an upload under a new GUID. RefreshData resets the grid and
 * buttons, and showTipsForm shows the message window centred on the control's screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BasicDataContainer;
using ClientConfig;
using LINQtoCSV;
using ControlFactroy;
using MsgBox;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Collections;
using System.Drawing.Drawing2D;
using BusinessCenter;
using ComPlugin;

namespace AdminSetPlugin
{
    public partial class Configuration : UserControl
    {

        #region 右侧DetailPanel的Save方法
        /// <summary>
        /// 保存用户、终端、群组、调度员中当前用户控件的编辑内容
        /// </summary>
        private void SaveEditFuc()
        {
            // A _tempType value that matches none of the cases saves nothing and shows no tip.
            switch (_tempType)
            {
                case "pnlUsers":
                    // A user name must have at least 4 characters.
                    if (_ucAccount.UserName.Length < 4)
                    {
                        showTipsForm(2, GetLanguageName("RuleUserCode"));
                        return;
                    }
                    else if (_ucAccount.UserName.Length >= 4 && !_ucAccount.OldUserName.Equals(_ucAccount.UserName))
                    {
                        // The duplicate-name scan runs only when the name was changed, so a user
                        // who keeps their own name is not matched against their own entry. It uses
                        // _userList as loaded before this call; the list is reloaded from
                        // UserAccountList only later, in the call ID check.
                        foreach (KeyValuePair<string, IUserAccount> obj in _userList)
                        {
                            //取出集合中用户名,判断是否有重复
                            if (obj.Value.GetUserName().Equals(_ucAccount.UserName))
                            {
                                showTipsForm(2, string.Format(GetLanguageName("RuleExistUser"), _ucAccount.UserName));
                                return;
                            }
                        }
                    }
                    // The display name is required.
                    if (_ucAccount.DisplayName.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleUserName"));
                        return;
                    }

                    // The call ID is optional. An empty value skips the range check and never
                    // matches in the duplicate scans below.
                    if (_ucAccount.CallID != string.Empty)
                    {
                        // The accepted range is 1 to 16776415 inclusive, so 16776415 passes while
                        // 16776416 and 0 are rejected; the field is parsed as an int and must hold
                        // digits.
                        if (int.Parse(_ucAccount.CallID) > 16776415 || int.Parse(_ucAccount.CallID) <= 0)
                        {
                            showTipsForm(2, GetLanguageName("RuleCallID"));
                            return;
                        }
                    }

                    // The password needs at least 4 characters and must equal the repeated entry
                    // checked next.
                    if (_ucAccount.Password.Length < 4)
                    {
                        showTipsForm(2, GetLanguageName("RulePassword"));
                        return;
                    }

                    if (!_ucAccount.Password.Equals(_ucAccount.RePassword))
                    {
                        showTipsForm(2, GetLanguageName("RuleRePassword"));
                        return;
                    }

                    // The limit field is multiplied by 1024, so with _ImgFileLength 200 an
                    // ImgfileLength up to 204800 passes; the tip shows the unmultiplied 200.
                    if (_ucAccount.ImgfileLength > _ImgFileLength * 1024)
                    {
                        showTipsForm(2, string.Format(GetLanguageName("RuleImage"), _ImgFileLength));
                        return;
                    }

                    // A changed call ID must not equal any radio's ID or any user account's call
                    // ID, because both lists share one ID space. Both lists are reloaded from
                    // their containers before they are scanned.
                    if (!_ucAccount.OldCallID.Equals(_ucAccount.CallID))
                    {
                        _radioList = BasicDataContainer.EquipmentList.GetIntance.GetRadioList();
                        foreach (KeyValuePair<string, IDMRRadio> obj in _radioList)
                        {
                            //取出集合中的逻辑ID,判断是否有重复
                            if (_ucAccount.CallID != string.Empty)
                            {
                                var radioid = obj.Value.GetRadioID();
                                if (radioid.ToString().Equals(_ucAccount.CallID))
                                {
                                    showTipsForm(2, GetLanguageName("RuleExistCallID"));
                                    return;
                                }
                            }
                        }
                        _userList = BasicDataContainer.UserAccountList.GetIntance.GetUserAccountList();
                        foreach (KeyValuePair<string, BasicDataContainer.IUserAccount> obj in _userList)
                        {
                            //取出集合中的逻辑ID,判断是否有重复
                            if (_ucAccount.CallID != string.Empty && obj.Value.GetCallID().ToString().Equals(_ucAccount.CallID))
                            {
                                showTipsForm(2, GetLanguageName("RuleExistCallID"));
                                return;
                            }
                        }
                    }
                    // Column 10 of the selected account row holds the current picture GUID, which
                    // may be empty. A row must be selected, since SelectedRows[0] is read without
                    // a check.
                    string picGUID = dgvList.SelectedRows[0].Cells[10].Value.ToString();
                    // The new GUID is drawn once up front, so the account update and the later
                    // upload refer to the same picture name.
                    string newPicGUID = BusinessCenter.GlobalCommandName.GUID;
                    if (_ucAccount.ImgFileName != null && LicenseInfo.GetIntance.IsExistPicture)
                    {
                        // The picture counts as replaced when the image file name does not contain
                        // the old GUID. Because every string contains the empty string, an empty
                        // old GUID needs the second test: no previous picture plus a non-empty
                        // file name. Either way the old picture is deleted and the account
                        // switches to the new GUID.
                        if (!_ucAccount.ImgFileName.Contains(picGUID) ||
                            (picGUID.Equals(string.Empty) && _ucAccount.ImgFileName.Length > 0))
                        {
                            settingPluginBusiness.DeletePicture_Req(picGUID);
                            picGUID = newPicGUID;
                        }
                    }

                    Hashtable htSet = new Hashtable();
                    htSet["AccountGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    htSet["UserName"] = _ucAccount.UserName;
                    htSet["Password"] = _ucAccount.Password;
                    htSet["DisplayName"] = _ucAccount.DisplayName;
                    htSet["CallID"] = _ucAccount.CallID;
                    htSet["Role"] = _ucAccount.Role;
                    htSet["PermissionWords"] = _ucAccount.PermissionWords;
                    htSet["MasterGUIDList"] = _ucAccount.ListDigitMaster;
                    htSet["GroupGUIDList"] = _ucAccount.ListGroup;
                    htSet["Description"] = _ucAccount.Description;
                    htSet["PictureGUID"] = picGUID;

                    // HasChangePwd becomes true only when an account with the same GUID is found
                    // and its stored password differs from the one entered; otherwise it stays
                    // false.
                    htSet["HasChangePwd"] = false;
                    foreach (var obj in BasicDataContainer.UserAccountList.GetIntance.GetUserAccountList())
                    {
                        if (htSet["AccountGUID"].ToString().Equals(obj.Value.GetUserGUID())
                            && !htSet["Password"].ToString().Equals(obj.Value.GetPwd()))
                        {
                            htSet["HasChangePwd"] = true;
                        }
                    }

                    // The command GUID of this request is kept in _guid.
                    htSet["CMDGUID"] = BusinessCenter.GlobalCommandName.GUID;
                    _guid = htSet["CMDGUID"].ToString();
                    settingPluginBusiness.UpdateAccount_Req(htSet);

                    // The entered password is kept in _temppwd.
                    _temppwd = _ucAccount.Password;
                    //change是保证图片可以正常上传
                    if (_ucAccount.ImgFileName == null || !LicenseInfo.GetIntance.IsExistPicture ||
                        (_ucAccount.ImgFileName.Contains(picGUID) &&
                        (!picGUID.Equals(string.Empty) || _ucAccount.ImgFileName.Length <= 0)))
                    {
                        // This condition is the exact negation of the replacement test above, so
                        // the method ends here unless the old picture was deleted and picGUID
                        // switched to newPicGUID. In that case the upload below follows the
                        // account update.
                        return;
                    }
                    Hashtable dataHashtable = new Hashtable();
                    dataHashtable["PictureGUID"] = newPicGUID;
                    dataHashtable["PicType"] = "JPG";
                    // The image file is read and encoded by ImgToBase64String, and the upload is
                    // sent under newPicGUID.
                    dataHashtable["PicData"] = ImgToBase64String(_ucAccount.ImgFileName);
                    settingPluginBusiness.UploadPicture_Req(dataHashtable);
                    //上传到服务
                    if (!_stringBase64.Equals(string.Empty))
                    {
                        // convertToImg receives the same GUID that went into the upload request,
                        // together with the current _stringBase64.
                        string picGUIDinside = dataHashtable["PictureGUID"].ToString();
                        this.convertToImg(picGUIDinside, _stringBase64);
                    }
                    break;
                case "pnlDevice":
                    // RadioID is required and uses the same 1 to 16776415 range as call IDs. The
                    // length test comes first, and short-circuit evaluation keeps int.Parse from
                    // seeing an empty string.
                    if (_ucDeviceManage.RadioID.Length <= 0 || int.Parse(_ucDeviceManage.RadioID) > 16776415  || int.Parse(_ucDeviceManage.RadioID) <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleRadioID"));
                        return;
                    }
                    // The duplicate scans run only when RadioID was changed. Inside them a match
                    // stops the save only while OldRadioID is non-empty; with an empty OldRadioID
                    // they never reject.
                    if (!_ucDeviceManage.OldRadioID.Equals(_ucDeviceManage.RadioID))
                    {
                        _radioList = BasicDataContainer.EquipmentList.GetIntance.GetRadioList();
                        foreach (KeyValuePair<string, IDMRRadio> obj in _radioList)
                        {
                            if (_ucDeviceManage.OldRadioID != string.Empty)
                            {
                                var radioid = obj.Value.GetRadioID();
                                //取出集合中的逻辑ID,判断是否有重复
                                if (radioid.ToString().Equals(_ucDeviceManage.RadioID))
                                {
                                    showTipsForm(2, GetLanguageName("RuleExistCallID"));
                                    return;
                                }
                            }
                        }
                        _userList = BasicDataContainer.UserAccountList.GetIntance.GetUserAccountList();
                        foreach (KeyValuePair<string, IUserAccount> obj in _userList)
                        {
                            //取出集合中的逻辑ID,判断是否有重复
                            if (_ucDeviceManage.OldRadioID != string.Empty && obj.Value.GetCallID().ToString().Equals(_ucDeviceManage.RadioID))
                            {
                                showTipsForm(2, GetLanguageName("RuleExistCallID"));
                                return;
                            }
                        }
                    }
                    // Alias, icon GUID and group GUID are each required, in that order.
                    if (_ucDeviceManage.Alias.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleRadioName"));
                        return;
                    }
                    if (_ucDeviceManage.IconGUID.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleRadioIocn"));
                        return;
                    }
                    if (_ucDeviceManage.GroupGUID.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleRadioGroup"));
                        return;
                    }
                    // This uses the same image-size rule as the user case: the limit is multiplied
                    // by 1024.
                    if (_ucDeviceManage.ImgfileLength > _ImgFileLength * 1024)
                    {
                        showTipsForm(2, string.Format(GetLanguageName("RuleImage"), _ImgFileLength));
                        return;
                    }

                    // A false result from CheckDeviceVIO ends the save. No tip is shown from this
                    // method for that case.
                    if (!CheckDeviceVIO())           //遥测VIO触发值不能重复
                    {
                        return;
                    }

                    // A distance of 0 or less skips the check. A positive distance must lie in 100
                    // to 30000, so 50 is rejected and 100 is accepted.
                    if (_ucDeviceManage.Distance > 0)
                    {
                        if (_ucDeviceManage.Distance > 30000 || _ucDeviceManage.Distance < 100)
                        {
                            showTipsForm(2, GetLanguageName("numDistanceErr"));
                            return;
                        }
                    }

                    // For device rows the picture GUID is in column 9, not column 10 as for
                    // accounts.
                    string picGUIDRadio = dgvList.SelectedRows[0].Cells[9].Value.ToString();

                    // Here the replacement test is the same as for users, but the delete and
                    // upload happen before the update request. If no replacement is detected, the
                    // old GUID is sent unchanged.
                    if (_ucDeviceManage.ImgFileName != null && LicenseInfo.GetIntance.IsExistPicture)
                    {
                        if (!_ucDeviceManage.ImgFileName.Contains(picGUIDRadio) || (picGUIDRadio.Equals(string.Empty) && _ucDeviceManage.ImgFileName.Length > 0))
                        {
                            settingPluginBusiness.DeletePicture_Req(picGUIDRadio);
                            Hashtable dataHashtableRadio = new Hashtable();
                            // GlobalCommandName.GUID is read once and stored in the table, so the
                            // upload, convertToImg and the update all use that one value.
                            dataHashtableRadio["PictureGUID"] = BusinessCenter.GlobalCommandName.GUID;
                            dataHashtableRadio["PicType"] = "JPG";
                            dataHashtableRadio["PicData"] = ImgToBase64String(_ucDeviceManage.ImgFileName);
                            settingPluginBusiness.UploadPicture_Req(dataHashtableRadio);
                            if (!_stringBase64.Equals(string.Empty))
                            {
                                string picGUIDinside = dataHashtableRadio["PictureGUID"].ToString();//保障上传至服务器的图片名与上传请求的图片名一致
                                this.convertToImg(picGUIDinside, _stringBase64);
                            }
                            // The device is saved with the newly uploaded picture's GUID.
                            picGUIDRadio = dataHashtableRadio["PictureGUID"].ToString();
                        }
                    }
                    Hashtable htSetRadio = new Hashtable();
                    string radioGUID = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    htSetRadio["DeviceGUID"] = radioGUID;
                    htSetRadio["RadioID"] = _ucDeviceManage.RadioID;
                    htSetRadio["AnalogHDC1200"] = _ucDeviceManage.RadioType;
                    // Status is always sent as 1.
                    htSetRadio["Status"] = 1;
                    htSetRadio["Alias"] = _ucDeviceManage.Alias;
                    htSetRadio["GroupGUID"] = _ucDeviceManage.GroupGUID;
                    htSetRadio["HasGps"] = _ucDeviceManage.HasGps;
                    htSetRadio["EnableGps"] = _ucDeviceManage.EnableGps;
                    htSetRadio["GpsInterval"] = _ucDeviceManage.GpsInterval;
                    htSetRadio["RRSInterval"] = _ucDeviceManage.RRSInterval;
                    htSetRadio["IconGUID"] = _ucDeviceManage.IconGUID;
                    htSetRadio["HasTms"] = _ucDeviceManage.HasTms;
                    // The last known location is copied from the in-memory device. If no device is
                    // found by this GUID, an empty GPS date and zero coordinates are sent; when
                    // one is found, all three are sent as strings.
                    IDMRRadio dev = BasicDataContainer.EquipmentList.GetIntance.GetDMRRadioByRadioGuid(radioGUID);
                    htSetRadio["GpsDate"] = "";
                    htSetRadio["Longitude"] = 0;
                    htSetRadio["Latitude"] = 0;
                    if (null != dev)
                    {
                        htSetRadio["GpsDate"] = dev.GetLocation().GPSTime.ToString();
                        htSetRadio["Longitude"] = dev.GetLocation().Longitude.ToString();
                        htSetRadio["Latitude"] = dev.GetLocation().Latitude.ToString();
                    }
                    htSetRadio["Description"] = _ucDeviceManage.Description;
                    htSetRadio["PictureGUID"] = picGUIDRadio;
                    htSetRadio["Andorflag"] = _ucDeviceManage.Andorflag;
                    htSetRadio["Distance"] = _ucDeviceManage.Distance;

                    htSetRadio["CMDGUID"] = BusinessCenter.GlobalCommandName.GUID;
                    _guid = htSetRadio["CMDGUID"].ToString();
                    //若为VIO,则手台的遥测设置需上传数据
                    if (0 == _ucDeviceManage.RadioType)
                    {
                        // Only RadioType 0 sends the editor's telemetry list; any other type sends
                        // an empty VIOTelemetry list.
                        htSetRadio["TelemetryList"] = _ucDeviceManage.DeviceTelemetryList;
                    }
                    else
                    {
                        htSetRadio["TelemetryList"] = new List<VIOTelemetry>();
                    }
                    //设备表中加入的逻辑组信息
                    settingPluginBusiness.UpdateRadio_Req(htSetRadio);
                    //逻辑组关系表中加入的逻辑组信息
                    if (_ucDeviceManage.SelectAddLogicGroup().Length > 0)
                    {
                        // SelectAddLogicGroup returns a comma-separated list whose entries are
                        // sent as LogicGroupGUID. Blank entries are skipped, and each remaining
                        // entry becomes a separate AddLogicGrouprelationship request with an empty
                        // DeviceType. Example: "a,,b" gives two requests.
                        String[] listAdd = _ucDeviceManage.SelectAddLogicGroup().Split(',');
                        foreach (string alias in listAdd)
                        {
                            if (!alias.Trim().Equals(string.Empty))
                            {
                                var htData = new Hashtable();
                                htData["LogicGroupGUID"] = alias;
                                htData["DeviceGUID"] = htSetRadio["DeviceGUID"];
                                htData["DeviceType"] = "";
                                settingPluginBusiness.AddLogicGrouprelationship(htData);
                            }
                        }
                    }

                    // Removed logic groups are split and filtered the same way; each remaining
                    // entry becomes a separate DeleteLogicGrouprelationship request.
                    if (_ucDeviceManage.SelectDelLogicGroup().Length > 0)
                    {
                        String[] listDel = _ucDeviceManage.SelectDelLogicGroup().Split(',');
                        foreach (string alias in listDel)
                        {
                            if (!alias.Trim().Equals(string.Empty))
                            {
                                var htData = new Hashtable();
                                htData["LogicGroupGUID"] = alias;
                                htData["DeviceGUID"] = htSetRadio["DeviceGUID"];
                                settingPluginBusiness.DeleteLogicGrouprelationship(htData);
                            }
                        }
                    }
                    break;
                case "pnlGroupSelect":
                    // _isLogicGroup selects the logic-group editor or the ordinary group editor.
                    // If the matching control is null, nothing is validated or saved.
                    if (_isLogicGroup && _ucLogicGroup != null)
                    {
                        if (_ucLogicGroup.Alias.Length <= 0)
                        {
                            showTipsForm(2, GetLanguageName("RuleLogicGroupName"));
                            return;
                        }

                        Hashtable htDataLogic = new Hashtable();
                        // For logic groups the GUID comes from the editor, not the grid. This
                        // request carries no CMDGUID, and _guid is left unchanged.
                        htDataLogic["LogicGroupGUID"] = _ucLogicGroup.LogicGroupGUID;

                        htDataLogic["ParentGUID"] = _ucLogicGroup.ParentGUID;
                        htDataLogic["Alias"] = _ucLogicGroup.Alias;
                        htDataLogic["Description"] = _ucLogicGroup.Description;
                        //更新逻辑组信息
                        settingPluginBusiness.UpdateLogicGroup_Req(htDataLogic);
                    }
                    else
                    {
                       
                        if (!_isLogicGroup && _ucGroupsManage != null)
                        {
                            // Group IDs use the same 1 to 16776415 range as radio and call IDs,
                            // with the length test guarding int.Parse.
                            if (_ucGroupsManage.GroupID.Length <= 0 ||  int.Parse(_ucGroupsManage.GroupID) > 16776415 || int.Parse(_ucGroupsManage.GroupID) <= 0 )
                            {
                                showTipsForm(2, GetLanguageName("RuleGroupID"));
                                return;
                            }
                           
                            if (_ucGroupsManage.Alias.Length <= 0)
                            {
                                showTipsForm(2, GetLanguageName("RuleGroupName"));
                                return;
                            }

                            Hashtable htDataGroup = new Hashtable();
                            // For ordinary groups the GUID comes from column 0 of the selected
                            // row.
                            htDataGroup["GroupGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();

                            htDataGroup["GroupID"] = _ucGroupsManage.GroupID;
                            htDataGroup["Alias"] = _ucGroupsManage.Alias;
                            htDataGroup["Description"] = _ucGroupsManage.Description;

                            htDataGroup["CMDGUID"] = BusinessCenter.GlobalCommandName.GUID;
                            _guid = htDataGroup["CMDGUID"].ToString();

                            settingPluginBusiness.UpdateGroup_Req(htDataGroup);
                        }
                    }
                    break;
                case "pnlDispatch":
                    string strLongitude = _ucDispatchManage.Longitude;
                    string strLatitude = _ucDispatchManage.Latitude;
                    // Coordinates are parsed only for range checks: longitude must lie in -180 to
                    // 180 and latitude in -90 to 90, bounds included. The original strings are
                    // what get sent.
                    double dLongitude = AppConfig.GetInstance.StringToDouble(strLongitude);
                    double dLatitude = AppConfig.GetInstance.StringToDouble(strLatitude);
                    if (dLongitude > 180 || dLongitude < -180)
                    {
                        showTipsForm(2, GetLanguageName("LongitudeRule"));
                        return;
                    }
                    if (dLatitude > 90 || dLatitude < -90)
                    {
                        showTipsForm(2, GetLanguageName("LatitudeRule"));
                        return;
                    }

                    // At least one group must be selected.
                    if (_ucDispatchManage.ListGroup.Count <= 0)
                    {
                        showTipsForm(2, GetLanguageName("MustSelectGroup"));
                        return;
                    }
                    // IsHaveNeedInputItem returns a code: 1 means the encryption type is missing,
                    // 2 means the code type and encryption are missing, and any other value
                    // passes.
                    int result1 = _ucDispatchManage.IsHaveNeedInputItem();
                    if (result1 == 1)
                    {
                        showTipsForm(2, GetLanguageName("MustSelectEncryptType"));
                        return;
                    }
                    else if (result1 == 2)
                    {
                        showTipsForm(2, GetLanguageName("MustSelectCodeTypeAndEncrypt"));
                        return;
                    }
                    Hashtable htSetMaster = new Hashtable();
                    // Most master fields are copied from fixed grid columns (0, 19, 2, 1, 4, 5, 6,
                    // 8, 9, 12, 17). Only the position, groups, zones, record and playback types,
                    // repeater alias, site ID, slot and RTP setting come from the editor.
                    htSetMaster["EquipmentGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    htSetMaster["Alias"] = dgvList.SelectedRows[0].Cells[19].Value;
                    htSetMaster["Mode"] = dgvList.SelectedRows[0].Cells[2].Value;
                    htSetMaster["RadioID"] = dgvList.SelectedRows[0].Cells[1].Value;
                    htSetMaster["IsDataMaster"] = dgvList.SelectedRows[0].Cells[4].Value;
                    // Column 4 holds display text. It becomes "true" only when it equals the
                    // localized DataMaster label; any other text becomes "false".
                    if (htSetMaster["IsDataMaster"].ToString().Equals(GetLanguageName("DataMaster")))
                    {
                        htSetMaster["IsDataMaster"] = "true";
                    }
                    else
                    {
                        htSetMaster["IsDataMaster"] = "false";
                    }
                    htSetMaster["IsUseFrontMic"] = dgvList.SelectedRows[0].Cells[5].Value;
                    htSetMaster["PseudoID"] = dgvList.SelectedRows[0].Cells[6].Value;
                    htSetMaster["MasterSN"] = dgvList.SelectedRows[0].Cells[8].Value;
                    htSetMaster["Firmware"] = dgvList.SelectedRows[0].Cells[9].Value;
                    htSetMaster["Longitude"] = _ucDispatchManage.Longitude;
                    htSetMaster["Latitude"] = _ucDispatchManage.Latitude;
                    htSetMaster["MasterType"] = dgvList.SelectedRows[0].Cells[12].Value;
                    htSetMaster["Groups"] = _ucDispatchManage.ListGroup;
                    htSetMaster["Zones"] = _ucDispatchManage.ListZone;
                    htSetMaster["Record"] = _ucDispatchManage.RecordVoiceType;
                    htSetMaster["Playback"] = _ucDispatchManage.PlayVoiceType;
                    htSetMaster["RepeaterAlias"] = _ucDispatchManage.RepeaterAlias;
                    htSetMaster["IPSiteID"] = _ucDispatchManage.IPSiteID;
                    htSetMaster["RepeaterGUID"] = dgvList.SelectedRows[0].Cells[17].Value;
                    htSetMaster["SlotID"] = _ucDispatchManage.SlotID;
                    htSetMaster["RTPEnable"] = _ucDispatchManage.RTPEnable;

                    // This request has no CMDGUID, and _guid is not updated for the dispatch case.
                    settingPluginBusiness.UpdateMasterRadio_Req(htSetMaster);
                    break;
                case "pnlAudioLink":
                    if (_ucAudioLink == null)
                        return;
                    Hashtable htSetAudioLink = new Hashtable();
                    if (_ucAudioLink.AudioLinkName.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkName"));
                        return;
                    }
                    if (_ucAudioLink.IsHaveNull)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkHaveNullItems"));
                        return;
                    }
                    // MemberList1 must be non-empty in every mode. MemberList2 must be non-empty
                    // in every mode except "3".
                    if (_ucAudioLink.MemberList1.Count <= 0)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberList1Null"));
                        return;
                    }
                    if (!_ucAudioLink.Model.Equals("3") && _ucAudioLink.MemberList2.Count <= 0)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberList2Null"));
                        return;
                    }
                    // Mode "1" is one-to-many: exactly one member in list 1 and at least one in
                    // list 2. For example, 2 and 3 members is rejected.
                    if (_ucAudioLink.Model.Equals("1"))
                    {
                        if (_ucAudioLink.MemberList1.Count != 1 || _ucAudioLink.MemberList2.Count < 1)
                        {
                            showTipsForm(2, GetLanguageName("AudioLinkMemberList1toN"));
                            return;
                        }
                    }
                    // Mode "2" is many-to-one: at least one member in list 1 and exactly one in
                    // list 2.
                    if (_ucAudioLink.Model.Equals("2"))
                    {
                        if (_ucAudioLink.MemberList1.Count < 1 || _ucAudioLink.MemberList2.Count != 1)
                        {
                            showTipsForm(2, GetLanguageName("AudioLinkMemberListNto1"));
                            return;
                        }
                    }

                    if (_ucAudioLink.MemberList2 != null)
                    {
                        htSetAudioLink["MemberList2"] = _ucAudioLink.MemberList2;
                    }
                    // Mode "3" uses only list 1, which needs at least two members; MemberList2 is
                    // sent as null. In the other modes MemberList2 is sent as entered.
                    if (_ucAudioLink.Model.Equals("3"))
                    {
                        if (_ucAudioLink.MemberList1.Count <= 1)
                        {
                            showTipsForm(2, GetLanguageName("AudioLinkMemberListNtoN"));
                            return;
                        }
                        htSetAudioLink["MemberList2"] = null;
                    }
                    else
                    {
                        htSetAudioLink["MemberList2"] = _ucAudioLink.MemberList2;
                    }
                    // Matching encryption across members is checked last, after all membership
                    // rules have passed.
                    if (!_ucAudioLink.IsSameEncrypt())
                    {
                        showTipsForm(2, GetLanguageName("autolinkDifferentEncrypt"));
                        return;
                    }

                    htSetAudioLink["AudioLinkGUID"] = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    htSetAudioLink["Name"] = _ucAudioLink.AudioLinkName;
                    htSetAudioLink["Mode"] = _ucAudioLink.Model;
                    htSetAudioLink["Active"] = _ucAudioLink.Active;
                    htSetAudioLink["HotKey"] = _ucAudioLink.HotKey;
                    htSetAudioLink["MemberList1"] = _ucAudioLink.MemberList1;

                    // _guid is drawn first and then copied into the request, so both hold the same
                    // command GUID.
                    _guid = BusinessCenter.GlobalCommandName.GUID;
                    htSetAudioLink["CMDGUID"] = _guid;

                    settingPluginBusiness.UpdateAudioLink(htSetAudioLink);
                    break;
                case "pnlMail":
                    // Any exception in this case, including a non-numeric interval reaching
                    // int.Parse, ends the case silently with no tip and no update.
                    try
                    {
                        if (_ucMailManage != null)
                        {
                            Hashtable setMail = new Hashtable();
                            // The control's HtData table is what gets validated and passed to
                            // UpdateMailServer.
                            setMail = _ucMailManage.HtData;

                            // The check interval must be non-empty and lie in 60 to 86400
                            // (24*60*60) inclusive, so 30 is rejected and 3600 passes. The tip
                            // joins the field label to the rule text.
                            if (setMail["TimeIntervalForCheckNewMessage"].ToString().Length <= 0 || int.Parse(setMail["TimeIntervalForCheckNewMessage"].ToString()) > 24 * 60 * 60 || int.Parse(setMail["TimeIntervalForCheckNewMessage"].ToString()) < 60)
                            {
                                showTipsForm(2, GetLanguageName("lblPop3Timer") + GetLanguageName("mailnumIntervalRule"));
                                return;
                            }
                            // A receive address is required.
                            if (_ucMailManage.ReceiveAddress.Length <= 0)
                            {
                                showTipsForm(2, GetLanguageName("mustInputReceiveaddress"));
                                return;
                            }
                            settingPluginBusiness.UpdateMailServer(setMail);
                        }
                    }
                    catch
                    {
                    }
                    break;
                case "pnlTimeMessage":
                    if (_ucTimeMessage == null)
                        return;

                    string content = _ucTimeMessage.MessageContent;
                    string chooseRadio = _ucTimeMessage.TerminalTreeView;
                    string sendTimeMode = _ucTimeMessage.SendTimeMode;
                    string sendTimeFormat = _ucTimeMessage.SendTimeFormat;
                    string sendTime = _ucTimeMessage.SendTime;

                    // Content and the chosen terminals are required. SendTime itself is not
                    // validated here.
                    if (string.IsNullOrEmpty(content))
                    {
                        showTipsForm(2, GetLanguageName("mustInputMessageContent"));
                        return;
                    }

                    if (string.IsNullOrEmpty(chooseRadio))
                    {
                        showTipsForm(2, GetLanguageName("mustInputChooseRadio"));
                        return;
                    }

                    // Send mode "1" also needs SendTimeFormat, which the tip names as the week
                    // day.
                    if (sendTimeMode == "1" && string.IsNullOrEmpty(sendTimeFormat))
                    {
                        showTipsForm(2, GetLanguageName("mustInputWeekDay"));
                        return;
                    }

                    string id = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    _guid = BusinessCenter.GlobalCommandName.GUID;
                    // The arguments follow the constructor's order: command GUID, row ID from
                    // column 0, mode, format, time, content, then terminals.
                    TimeMessage timeMessage = new TimeMessage(_guid, id, sendTimeMode, sendTimeFormat, sendTime, content, chooseRadio);
                    settingPluginBusiness.UpdateTimeMessage(timeMessage);
                    break;
                case "pnlTelemetry":
                    if (_ucTelemetry == null)
                        return;

                    string description = _ucTelemetry.Description;
                    int actionStatus = _ucTelemetry.ActionStatus;
                    // The control's Direction is passed to the request as the trigger mode.
                    int triggerMode = _ucTelemetry.Direction;

                    // Only the description is validated.
                    if (string.IsNullOrEmpty(description))
                    {
                        showTipsForm(2, GetLanguageName("mustInputTelemetryDescription"));
                        return;
                    }

                    string telemetryID = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                    _guid = BusinessCenter.GlobalCommandName.GUID;
                    TelemetryClass telemetry = new TelemetryClass(_guid, telemetryID, description, triggerMode, actionStatus);
                    settingPluginBusiness.UpdateTelemetry(telemetry);
                    break;
                case "pnlEncrypt":
                    SaveEdit_Ecrypt();
                    break;
            }
        }

        /// <summary>
        /// Validates and saves the encryption entry being edited; does nothing when _ucEncrypt is
        /// null.
        /// </summary>
        private void SaveEdit_Ecrypt()
        {
            if (_ucEncrypt != null)
            {
                string EncryptID = _ucEncrypt.ID;
                string EncryptAlias = _ucEncrypt.Alias;
                string EncryptValue = _ucEncrypt.EncryptValue;
                // AutoPad runs after EncryptValue was read into the local, so the padded key is
                // read again from the control where KeyValue is set below.
                _ucEncrypt.AutoPad();
                if (string.IsNullOrEmpty(EncryptID))
                {
                    showTipsForm(2, GetLanguageName("mustInputEncryptID"));
                    return;
                }
                if (string.IsNullOrEmpty(EncryptAlias))
                {
                    showTipsForm(2, GetLanguageName("mustInputAlias"));
                    return;
                }

                byte id;

                // The ID must parse as a byte, 0 to 255, so "256" or "-1" is rejected.
                if (!byte.TryParse(EncryptID.ToString(), out id))
                {
                    showTipsForm(2, GetLanguageName("IDMustByte"));
                    return;
                }
                // The entry is looked up by the editor's GUID, and the loop and the assignments
                // below dereference it, so that GUID must match an existing entry.
                IEncrypt encrypt = BasicDataContainer.EncryptList.GetIntance.GetEncrypt(_ucEncrypt.EncryptGuid);

                if (_encryptList != null)
                {
                    // Every other entry, told apart by Guid, must differ in both ID and alias. The
                    // first clash found stops the save, and the scan is skipped entirely when
                    // _encryptList is null.
                    foreach (IEncrypt encryptOld in _encryptList.Values)
                    {
                        if (encryptOld.Guid != encrypt.Guid)
                        {
                            if (encryptOld.ID == id)
                            {
                                showTipsForm(2, GetLanguageName("cantRepeatID"));
                                return;
                            }
                            if (encryptOld.Alias == EncryptAlias)
                            {
                                showTipsForm(2, GetLanguageName("cantRepeatAlias"));
                                return;
                            }
                        }
                    }
                }

                _guid = BusinessCenter.GlobalCommandName.GUID;
                // Fields are set on the object returned by GetEncrypt before it is sent. Length
                // must hold an integer for int.Parse.
                encrypt.ID = id;
                encrypt.Alias = EncryptAlias;
                encrypt.Length = int.Parse(_ucEncrypt.Length);
                encrypt.CommandGuid = _guid;
                encrypt.KeyValue = _ucEncrypt.EncryptValue;

                settingPluginBusiness.UpdateEncrypt(encrypt);
            }
        }

        #endregion
        /// <summary>
        /// 改变detailPanel的大小
        /// </summary>
        /// <param name="i">高度</param>
        private void resizeDetail(int i)
        {
            // Adds i to the panel height; a negative i shrinks it.
            pnlDetail.Height += i;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshData()
        {
            // Clears the import flag and re-enables the grid before either refresh path.
            _bImport = false;
            this.dgvList.Enabled = true;
            if (_isLogicGroup)
            {
                // In logic-group mode the refresh is handed to the org-block button handler.
                btnOrgBlock_Click(null, null);
            }
            else
            {
                // Sets the edit status to 255, restores the buttons and hides the save panel
                // before reloading with initData and sendData.
                _currEditStatus = 255;
                initBtn(true);
                pnlSave.Visible = false;

                ucCheckDetail.Selected = false;
                ucCheckDetail.SetEnable(true);

                splitter1.Visible = true;
                _pnlLine.Visible = true;
                _isLogicGroup = false;
                chkShowDetail_CheckedChanged(null, null);
                initData();
                sendData();
            }
        }

        /// <summary>
        /// 切换配置界面时
        /// </summary>
        /// <param name="sender">UI</param>
        /// <param name="e">事件</param>
        private void UCSetting_VisibleChanged(object sender, EventArgs e)
        {
            // Acts only when the control becomes visible; hiding it does nothing.
            if (this.Visible)
            {
                //左上角操作信息的滚动条的初始化
                if (null != _ucDispatchManage)
                {
                    _ucDispatchManage.InitcustomScrollbar1();
                }
            }
        }

        #region 显示Tips

        /// <summary>
        /// 显示并隐藏Tips
        /// </summary>
        private void showTipsForm(int type, string text)
        {
            // _iserror is set before the tip is built, on the calling thread.
            _iserror = true;
            // Invoke runs the block on the thread that owns this control, and waits for it to
            // finish.
            this.Invoke(new Action(() =>
            {
                //如果不为空，则关闭上一个Tips,并释放资源
                if (null != _tipsFrm)
                {
                    // Any earlier tip is closed and disposed, so at most one tip window from this
                    // control is open.
                    _tipsFrm.Close();
                    _tipsFrm.Dispose();
                }

                _tipsFrm = new TipsNormalForm(type, text, AppConfig.GetInstance.BigFontRegular);
                _tipsFrm.Name = "Tips";
                _tipsFrm.ShowInTaskbar = false;
                _tipsFrm.StartPosition = FormStartPosition.Manual;
                Screen screen = Screen.FromControl(this);//获取控件所在的屏幕 

                Graphics graphics = this.CreateGraphics();
                // The measured width of the text in the tip font is used only to place the form;
                // the form's own size is not changed here.
                int width = (int)graphics.MeasureString(text, AppConfig.GetInstance.BigFontRegular).Width;
                graphics.Dispose();
                // A width narrower than the form, or wider than the screen width plus 282, falls
                // back to the form's width.
                if (width < _tipsFrm.Width)
                {
                    width = _tipsFrm.Width;
                }
                else if (width > screen.Bounds.Width + 282)
                {
                    width = _tipsFrm.Width;
                }

                // Centres a span of width inside the screen width plus 282, counted from the
                // screen's left edge. Example: left 0, screen width 1920, text width 400 gives x =
                // (1920 + 282 - 400) / 2 = 901.
                int x = screen.Bounds.Left + (screen.Bounds.Width + 282 - width) / 2;
                // The vertical position is fixed at 102, regardless of the screen.
                _tipsFrm.Location = new Point(x, 102);
                _tipsFrm.Show(this);
            }));
        }

        #endregion
    }
}

/*
 * Handles two actions on the settings control for whichever panel `_tempType` names.
 * `sendDetailData` copies the selected grid row into a Hashtable keyed by field name and hands it
 * to that panel's editor control. `SaveAddFuc` routes to a save method per panel. Each save method
 * checks the editor's inputs in a fixed order, shows `showTipsForm(2, ...)` with a localized
 * message and stops at the first failure. Otherwise it builds a Hashtable or entity and sends it
 * through `settingPluginBusiness`. Most add paths first store the request's command GUID in
 * `_guid`, and a picture upload is requested before the add request that carries its PictureGUID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using LINQtoCSV;
using MsgBox;

using BasicDataContainer;
using MessageCenter;
using ClientConfig;
using BusinessCenter;

using ControlFactroy;

namespace AdminSetPlugin
{
    /// <summary>
    /// 设置菜单控件
    /// </summary>
    public partial class Configuration : UserControl
    {
        #region 字段
        #endregion

        #region 方法
        /// <summary>
        /// Reads only `SelectedRows[0]`, so it expects at least one selected row in `dgvList`.
        /// Column positions are fixed indexes into the grid's layout, so reordering or inserting
        /// grid columns changes which value lands under each key.
        /// </summary>
        private void sendDetailData()
        {
            // Cell 0 holds the row's GUID. A null or empty GUID means there is no real record to
            // show, so nothing is sent to any editor.
            if (dgvList.SelectedRows[0].Cells[0].Value != null && !(dgvList.SelectedRows[0].Cells[0].Value.ToString().Equals(string.Empty)))
            {
                // Only the listed panel names do anything. An unrecognised `_tempType` leaves
                // every editor untouched.
                switch (_tempType)
                { 
                    case "pnlDispatch":
                        // The table is filled before checking `ucCheckDetail`, so the grid reads
                        // and the master lookup below run even when no detail view is shown.
                        Hashtable hashDispatchList = new Hashtable();
                        hashDispatchList["EquipmentGUID"] = dgvList.SelectedRows[0].Cells[0].Value;
                        hashDispatchList["RadioID"] = dgvList.SelectedRows[0].Cells[1].Value;
                        hashDispatchList["Mode"] = dgvList.SelectedRows[0].Cells[2].Value;
                        // The indexes are not in key order. Name comes from column 19, Firmware
                        // from 7 and MasterSN from 8, and columns 3 and 17 are not read here.
                        hashDispatchList["Name"] = dgvList.SelectedRows[0].Cells[19].Value;
                        hashDispatchList["IsDataMaster"] = dgvList.SelectedRows[0].Cells[4].Value;
                        hashDispatchList["IsUseFrontMic"] = dgvList.SelectedRows[0].Cells[5].Value;
                        hashDispatchList["Status"] = dgvList.SelectedRows[0].Cells[6].Value;
                        hashDispatchList["MasterSN"] = dgvList.SelectedRows[0].Cells[8].Value;
                        hashDispatchList["Firmware"] = dgvList.SelectedRows[0].Cells[7].Value;
                        hashDispatchList["PseudoID"] = dgvList.SelectedRows[0].Cells[9].Value;

                        hashDispatchList["Longitude"] = dgvList.SelectedRows[0].Cells[10].Value;
                        hashDispatchList["Latitude"] = dgvList.SelectedRows[0].Cells[11].Value;
                        hashDispatchList["Type"] = dgvList.SelectedRows[0].Cells[12].Value;
                        hashDispatchList["Record"] = dgvList.SelectedRows[0].Cells[13].Value;
                        hashDispatchList["Playback"] = dgvList.SelectedRows[0].Cells[14].Value;
                        hashDispatchList["RepeaterAlias"] = dgvList.SelectedRows[0].Cells[15].Value;
                        hashDispatchList["IPSiteID"] = dgvList.SelectedRows[0].Cells[16].Value;
                        hashDispatchList["SlotID"] = dgvList.SelectedRows[0].Cells[18].Value;
                        hashDispatchList["RTPEnable"] = dgvList.SelectedRows[0].Cells[20].Value;
                        hashDispatchList["CurrentZoneID"] = dgvList.SelectedRows[0].Cells[21].Value;
                        hashDispatchList["CurrentChannelID"] = dgvList.SelectedRows[0].Cells[22].Value;
                        hashDispatchList["IsDataMasterBool"] = dgvList.SelectedRows[0].Cells[23].Value;

                        // Scans every digit master for one whose equipment GUID equals this row's
                        // GUID. A matching master adds GroupList only when it is online and has at
                        // least one group ID. Otherwise the key is absent from the table. If
                        // several entries match, a later qualifying one overwrites an earlier one.
                        Dictionary<string, IDMRDigitMaster> dicDigitMaster = EquipmentList.GetIntance.GetDigitMaster();

                        foreach (KeyValuePair<string, IDMRDigitMaster> pair in dicDigitMaster)
                        {
                            if (pair.Value.GetEquipmentGUID().Equals(dgvList.SelectedRows[0].Cells[0].Value.ToString()))
                            {
                                IDMRDigitMaster dmrDigitMaster = pair.Value;

                                // Only a status value of exactly 1 for "Online" counts here. Any
                                // other value skips the group list.
                                int onlineStatus = dmrDigitMaster.GetStatus("Online");

                                if (onlineStatus == 1)
                                {
                                     List<int> listGroup = dmrDigitMaster.GetGroupIDs();

                                     // The list is fetched twice. The first result is the one
                                     // stored, and the second call only supplies the count test.
                                     if (dmrDigitMaster.GetGroupIDs().Count > 0)
                                     {
                                               hashDispatchList["GroupList"] = listGroup;
                                     }   
                                }
                            }
                        }

                        if (ucCheckDetail.Selected)
                        {
                            if (_ucDispatchManage == null)
                            {
                                return;
                            }
                            // The cast requires column 23 to hold a boxed bool. Any other value,
                            // including null, makes the cast throw before `SendListData` is
                            // reached.
                            _ucDispatchManage.IsDataMaster = (bool)hashDispatchList["IsDataMasterBool"];
                            
                            _ucDispatchManage.SendListData(hashDispatchList);
                        }
                        break;
                    // The user editor is switched out of add status before it is filled, so it
                    // receives the selected account for viewing rather than a blank form. The
                    // stored password from column 9 is passed along with the other fields.
                    case "pnlUsers":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucAccount == null)
                            {
                                return;
                            }
                            Hashtable hashUserList = new Hashtable();
                            hashUserList["UserGUID"] = dgvList.SelectedRows[0].Cells[0].Value;
                            hashUserList["UserName"] = dgvList.SelectedRows[0].Cells[1].Value;
                            hashUserList["DisplayName"] = dgvList.SelectedRows[0].Cells[2].Value;
                            hashUserList["CallID"] = dgvList.SelectedRows[0].Cells[3].Value;
                            hashUserList["Role"] = dgvList.SelectedRows[0].Cells[4].Value;
                            hashUserList["MasterGUIDList"] = dgvList.SelectedRows[0].Cells[5].Value;
                            hashUserList["PermissionWordList"] = dgvList.SelectedRows[0].Cells[6].Value;
                            hashUserList["GroupGUIDList"] = dgvList.SelectedRows[0].Cells[7].Value;
                            hashUserList["Description"] = dgvList.SelectedRows[0].Cells[8].Value;
                            hashUserList["Password"] = dgvList.SelectedRows[0].Cells[9].Value;
                            hashUserList["PictureGUID"] = dgvList.SelectedRows[0].Cells[10].Value;
                            _ucAccount.IsAddStatus = false;
                            _ucAccount.SendListData(hashUserList);
                        }
                        break;
                    // Device rows map columns out of order. HasGps is column 4, GroupGUID is 6 and
                    // HasTms is 10, while columns 5, 8 and 14 are not read.
                    case "pnlDevice":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucDeviceManage == null)
                            {
                                return;
                            }
                            Hashtable hashRadioList = new Hashtable();
                            hashRadioList["RadioID"] = dgvList.SelectedRows[0].Cells[1].Value;
                            hashRadioList["Alias"] = dgvList.SelectedRows[0].Cells[2].Value;
                            hashRadioList["Description"] = dgvList.SelectedRows[0].Cells[3].Value;
                            hashRadioList["GroupGUID"] = dgvList.SelectedRows[0].Cells[6].Value;
                            hashRadioList["IconGUID"] = dgvList.SelectedRows[0].Cells[7].Value;
                            hashRadioList["PictureGUID"] = dgvList.SelectedRows[0].Cells[9].Value;
                            hashRadioList["HasGps"] = dgvList.SelectedRows[0].Cells[4].Value;
                            hashRadioList["HasTms"] = dgvList.SelectedRows[0].Cells[10].Value;
                            hashRadioList["EnableGps"] = dgvList.SelectedRows[0].Cells[11].Value;
                            hashRadioList["GpsInterval"] = dgvList.SelectedRows[0].Cells[12].Value;
                            hashRadioList["RRSInterval"] = dgvList.SelectedRows[0].Cells[13].Value;
                            hashRadioList["DeviceGUID"] = dgvList.SelectedRows[0].Cells[0].Value;
                            hashRadioList["Andorflag"] = dgvList.SelectedRows[0].Cells[15].Value;
                            hashRadioList["Distance"] = dgvList.SelectedRows[0].Cells[16].Value;
                            hashRadioList["RadioType"] = dgvList.SelectedRows[0].Cells[17].Value;
                            _ucDeviceManage.IsAddStatus = false;
                            _ucDeviceManage.SendListData(hashRadioList);
                        }
                        break;
                    // Only the group ID, alias and description columns (1 to 3) reach the group
                    // editor. The GUID in column 0 is not passed.
                    case "pnlGroupSelect":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucGroupsManage == null)
                            {
                                return;
                            }
                            Hashtable hashGroupList = new Hashtable();
                            hashGroupList["GroupID"] = dgvList.SelectedRows[0].Cells[1].Value;
                            hashGroupList["Alias"] = dgvList.SelectedRows[0].Cells[2].Value;
                            hashGroupList["Description"] = dgvList.SelectedRows[0].Cells[3].Value;
                            _ucGroupsManage.SendListData(hashGroupList);
                        }
                        break;
                    // Audio link rows pass the GUID, active flag, name and mode from columns 0 to
                    // 3.
                    case "pnlAudioLink":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucAudioLink == null)
                            {
                                return;
                            }
                            Hashtable hashAudioLink = new Hashtable();
                            hashAudioLink["AudioLinkGUID"] = dgvList.SelectedRows[0].Cells[0].Value;
                            hashAudioLink["Active"] = dgvList.SelectedRows[0].Cells[1].Value;
                            hashAudioLink["Name"] = dgvList.SelectedRows[0].Cells[2].Value;
                            hashAudioLink["Mode"] = dgvList.SelectedRows[0].Cells[3].Value;
                            _ucAudioLink.SendListData(hashAudioLink);
                        }
                        break;
                    // Time messages are not rebuilt from grid cells. The full entity is looked up
                    // by GUID in `TimeMessageList`, and its fields are passed to
                    // `InitTimeMessage`. The lookup has to find the GUID, because its result is
                    // dereferenced directly.
                    case "pnlTimeMessage":
                        if (ucCheckDetail.Selected)
                        {
                            if(_ucTimeMessage == null)
                            {
                                return;
                            }
                            string guidTimeMessage = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                            ITimeMessage timemessage = TimeMessageList.GetIntance.GetTimeMessage(guidTimeMessage);
                            _ucTimeMessage.InitTimeMessage(timemessage.SendMode, timemessage.SendTimeFormat, timemessage.SendTime,
                                timemessage.MessageContent,timemessage.RadioGuidList,false,1);

                        }
                        break;
                    case "pnlTelemetry":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucTelemetry == null)
                            {
                                return;
                            }
                            // As with time messages, the telemetry entity is fetched by GUID from
                            // `TelemetryList` and must exist. After the fields are loaded,
                            // `SetTelemetryEnable` is called with false.
                            string telemetryGuid = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                            ITelemetry telemetry = TelemetryList.GetIntance.GetTelemetry(telemetryGuid);
                            _ucTelemetry.InitTelemetry(telemetry.Description,telemetry.Direction,telemetry.Action);
                            _ucTelemetry.SetTelemetryEnable(false);
                        }
                        break;
                    case "pnlEncrypt":
                        if (ucCheckDetail.Selected)
                        {
                            if (_ucEncrypt == null)
                            {
                                return;
                            }
                            // The encrypt case checks the lookup result: a GUID missing from
                            // `EncryptList` leaves the editor unchanged. Otherwise the values are
                            // loaded and `SetEnable(false)` is applied.
                            string encryptGuid = dgvList.SelectedRows[0].Cells[0].Value.ToString();
                            IEncrypt encrypt = EncryptList.GetIntance.GetEncrypt(encryptGuid);
                            if (encrypt != null)
                            {
                                _ucEncrypt.InitValue(encrypt);
                                _ucEncrypt.SetEnable(false);
                            }
                        }
                        break;
                }
            }
        }
        

        /// <summary>
        /// Validates a new account in order: user name, display name, optional CallID, password,
        /// password confirmation, image size, unique user name, then unique CallID. Only if all
        /// pass does it upload the picture and send `AddAccount_Req`.
        /// </summary>
        private void SaveAddFun_User()
        {

            // A user name needs at least 4 characters. For example, "abc" (3) is rejected and
            // "abcd" passes.
            if (_ucAccount.UserName.Length < 4)
            {
                showTipsForm(2, GetLanguageName("RuleUserCode"));
                return;
            }
            if (_ucAccount.DisplayName.Length <= 0)
            {
                showTipsForm(2, GetLanguageName("RuleUserName"));
                return;
            }

            // CallID is optional. When it is given it must parse as an int,
            // and it must lie in 1..16776415 inclusive.
            if (_ucAccount.CallID != string.Empty)
            {
                int callID;
                // A whitespace-only CallID such as " " is not equal to `string.Empty`, so it gets
                // here and fails `TryParse`. The same happens for "12a" or any number beyond the
                // `int` range.
                if (!int.TryParse(_ucAccount.CallID, out callID) || (callID > 16776415) || callID <= 0)
                {
                    showTipsForm(2, GetLanguageName("RuleCallID"));
                    return;
                }
            }

            // Passwords need at least 4 characters. The confirmation must then match exactly,
            // compared with case-sensitive ordinal equality.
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

            // The limit is `_ImgFileLength` multiplied by 1024, in the units of `ImgfileLength`.
            // With `_ImgFileLength` of 200 the limit is 204800, so 204801 is rejected. The tip
            // text is formatted with the unmultiplied `_ImgFileLength`.
            if (_ucAccount.ImgfileLength > (_ImgFileLength * 1024))
            {
                showTipsForm(2, string.Format(GetLanguageName("RuleImage"), _ImgFileLength));
                return;
            }

            // Compares against the cached `_userList` as it stands before this call, with
            // case-sensitive ordinal comparison. The list is refreshed only later, inside the
            // CallID branch.
            foreach (KeyValuePair<string, IUserAccount> pair in _userList)
            {
                if (pair.Value.GetUserName().Equals(_ucAccount.UserName))
                {
                    showTipsForm(2, string.Format(GetLanguageName("RuleExistUser"), _ucAccount.UserName));
                    return;
                }
            }
            // CallID uniqueness is checked only when the CallID differs from `OldCallID`. When it
            // does, the value must not equal any radio's ID or any user's CallID, compared as
            // text. An empty CallID skips both comparisons.
            if (!_ucAccount.OldCallID.Equals(_ucAccount.CallID))
            {
                // Refreshes the shared `_radioList` and `_userList` fields from their singletons.
                // Later code in this control sees the refreshed lists.
                _radioList = EquipmentList.GetIntance.GetRadioList();
                foreach (KeyValuePair<string, IDMRRadio> pair in _radioList)
                {
                    if (_ucAccount.CallID != string.Empty)
                    {
                        if (pair.Value.GetRadioID().ToString().Equals(_ucAccount.CallID))
                        {
                            showTipsForm(2, GetLanguageName("RuleExistCallID"));
                            return;
                        }
                    }
                }

                _userList = UserAccountList.GetIntance.GetUserAccountList();
                foreach (KeyValuePair<string, IUserAccount> pair in _userList)
                {
                    if (_ucAccount.CallID != string.Empty && pair.Value.GetCallID().ToString().Equals(_ucAccount.CallID))
                    {
                        showTipsForm(2, GetLanguageName("RuleExistCallID"));
                        return;
                    }
                }
            }

            // PictureGUID stays empty unless a file name is set and the license reports picture
            // support. In that case the picture gets its own GUID and its upload request is sent
            // before the account request that refers to it.
            Hashtable hashlistImage = new Hashtable();
            hashlistImage["PictureGUID"] = string.Empty;
            if (_ucAccount.ImgFileName != null && _ucAccount.ImgFileName.Length > 0 && LicenseInfo.GetIntance.IsExistPicture)
            {
                hashlistImage["PictureGUID"] = GlobalCommandName.GUID;
                hashlistImage["PicType"] = "JPG";
                // The image file is sent as Base64 text with a fixed "JPG" type label.
                hashlistImage["PicData"] = ImgToBase64String(_ucAccount.ImgFileName);
                settingPluginBusiness.UploadPicture_Req(hashlistImage);
            }

            Hashtable hashlistUser = new Hashtable();

            hashlistUser["UserName"] = _ucAccount.UserName;
            hashlistUser["Password"] = _ucAccount.Password;
            hashlistUser["DisplayName"] = _ucAccount.DisplayName;
            hashlistUser["CallID"] = _ucAccount.CallID;
            hashlistUser["Role"] = _ucAccount.Role;
            hashlistUser["PermissionWords"] = _ucAccount.PermissionWords;
            hashlistUser["MasterGUIDList"] = _ucAccount.ListDigitMaster;
            hashlistUser["GroupGUIDList"] = _ucAccount.ListGroup;
            hashlistUser["Description"] = _ucAccount.Description;
            hashlistUser["PictureGUID"] = hashlistImage["PictureGUID"];
            hashlistUser["CMDGUID"] = GlobalCommandName.GUID;

            // `_guid` is overwritten on every add, so it holds the CMDGUID of the latest add
            // request sent from this control.
            _guid = hashlistUser["CMDGUID"].ToString();
            settingPluginBusiness.AddAccount_Req(hashlistUser);

            // `_stringBase64` is control state that this method does not set. When it is
            // non-empty, it is converted using this call's picture GUID.
            if (!_stringBase64.Equals(string.Empty))
            {
                string picGUID = hashlistImage["PictureGUID"].ToString();//base64头像图片存储的guid
                convertToImg(picGUID, _stringBase64);
            }
        }
        /// <summary>
        /// Validates a new radio, in order: ID range by type, alias, icon, group, image size,
        /// `CheckDeviceVIO`, optional distance, then ID uniqueness. It then uploads any picture,
        /// sends `AddRadio_Req`, and applies logic-group additions and removals to the new device
        /// GUID.
        /// </summary>
        private void SaveAddFun_Device()
        {

            // RadioType 0 accepts IDs 1..16776415. Any other type uses the 1..57070 range and its
            // own tip. A non-numeric ID fails the check and shows the tip.
            int radioID;
            if (_ucDeviceManage.RadioType == 0)
            {
                // For example, 57071 passes for RadioType 0 but fails for any other type, and 0
                // fails for both.
                if (_ucDeviceManage.RadioID.Length <= 0 || !int.TryParse(_ucDeviceManage.RadioID, out radioID) || radioID > 16776415 || radioID <= 0)
                {
                    showTipsForm(2, GetLanguageName("RuleRadioID"));
                    return;
                }
            }
            else
            {
                if (_ucDeviceManage.RadioID.Length <= 0 || !int.TryParse(_ucDeviceManage.RadioID, out radioID) || radioID > 57070 || radioID <= 0)
                {
                    showTipsForm(2, GetLanguageName("RuleGroupIDOfAnalog"));
                    return;
                }
            }
            // Alias, icon GUID and group GUID are each required. They are checked in this order,
            // so only the first empty one is reported.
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


            if (_ucDeviceManage.ImgfileLength > (_ImgFileLength * 1024))
            {
                showTipsForm(2, string.Format(GetLanguageName("RuleImage"), _ImgFileLength));
                return;
            }

            // A false result stops the save here without showing a tip from this method.
            if (!CheckDeviceVIO())
            {
                return;
            }
            
            // A distance of 0 or less counts as not set and skips the range check. A positive
            // distance must lie in 100..30000, so 50 and 30001 fail while 100 and 30000 pass.
            if (_ucDeviceManage.Distance > 0)
            {
                if (_ucDeviceManage.Distance > 30000 || _ucDeviceManage.Distance < 100)
                {
                    showTipsForm(2, GetLanguageName("numDistanceErr"));
                    return;
                }
            }
            
            // The radio ID must not equal any radio's ID or any user's CallID, compared as text.
            // Unlike the user path, this check always runs. Both shared lists are refreshed from
            // their singletons first.
            _radioList = EquipmentList.GetIntance.GetRadioList();
            foreach (KeyValuePair<string, IDMRRadio> pair in _radioList)
            {
                if (_ucDeviceManage.RadioID != string.Empty)
                {
                    if (pair.Value.GetRadioID().ToString().Equals(_ucDeviceManage.RadioID))
                    {
                        showTipsForm(2, GetLanguageName("RuleExistCallID"));
                        return;
                    }
                }
            }
            _userList = UserAccountList.GetIntance.GetUserAccountList();
            foreach (KeyValuePair<string, IUserAccount> pair in _userList)
            {
                if (_ucDeviceManage.RadioID != string.Empty && pair.Value.GetCallID().ToString().Equals(_ucDeviceManage.RadioID))
                {
                    showTipsForm(2, GetLanguageName("RuleExistCallID"));
                    return;
                }
            }
            Hashtable hashlistImage = new Hashtable();
            hashlistImage["PictureGUID"] = string.Empty;
            // Same picture rule as for users: an upload happens only with a file name and picture
            // licensing, and it is sent before the radio request that references it.
            if (_ucDeviceManage.ImgFileName != null && _ucDeviceManage.ImgFileName.Length > 0 && LicenseInfo.GetIntance.IsExistPicture)
            {
                hashlistImage["PictureGUID"] = GlobalCommandName.GUID;
                hashlistImage["PicType"] = "JPG";
                hashlistImage["PicData"] = ImgToBase64String(_ucDeviceManage.ImgFileName);
                settingPluginBusiness.UploadPicture_Req(hashlistImage);
            }

            Hashtable hashList = new Hashtable();
            // The new DeviceGUID is written back into the editor and then reused in the
            // logic-group requests below, so every request in this save refers to the same device.
            _ucDeviceManage.DeivecGUID = GlobalCommandName.GUID;
            hashList["DeviceGUID"] = _ucDeviceManage.DeivecGUID;
            hashList["RadioID"] = _ucDeviceManage.RadioID;
            // RadioType is sent under the AnalogHDC1200 key.
            hashList["AnalogHDC1200"] = _ucDeviceManage.RadioType;
            // A new radio is always sent with Status 1, an empty GpsDate and a position of 0, 0.
            hashList["Status"] = 1;
            hashList["Alias"] = _ucDeviceManage.Alias;
            hashList["GroupGUID"] = _ucDeviceManage.GroupGUID;
            hashList["HasGps"] = _ucDeviceManage.HasGps;
            hashList["EnableGps"] = _ucDeviceManage.EnableGps;
            hashList["GpsInterval"] = _ucDeviceManage.GpsInterval;
            hashList["RRSInterval"] = _ucDeviceManage.RRSInterval;
            hashList["IconGUID"] = _ucDeviceManage.IconGUID;
            hashList["HasTms"] = _ucDeviceManage.HasTms;
            hashList["GpsDate"] = string.Empty;
            hashList["Longitude"] = 0;
            hashList["Latitude"] = 0;
            hashList["Description"] = _ucDeviceManage.Description;
            hashList["PictureGUID"] = hashlistImage["PictureGUID"];
            hashList["Andorflag"] = _ucDeviceManage.Andorflag;
            hashList["Distance"] = _ucDeviceManage.Distance;
            hashList["CMDGUID"] = GlobalCommandName.GUID;

            _guid = hashList["CMDGUID"].ToString();

            // Only RadioType 0 sends the editor's telemetry list. Every other type sends an empty
            // list.
            if (_ucDeviceManage.RadioType == 0)
            {
                hashList["TelemetryList"] = _ucDeviceManage.DeviceTelemetryList;
            }
            else
            {
                hashList["TelemetryList"] = new List<VIOTelemetry>();
            }
            
            settingPluginBusiness.AddRadio_Req(hashList);

            if (!_stringBase64.Equals(string.Empty))
            {
                string picGUID = hashlistImage["PictureGUID"].ToString();//base64头像图片存储的guid
                convertToImg(picGUID, _stringBase64);
            }
            // `SelectAddLogicGroup` returns comma-separated GUIDs, and it is called twice. Empty
            // or blank pieces are skipped: "a,,b" yields requests for "a" and "b". Pieces are sent
            // untrimmed, so " b" keeps its leading space.
            if (_ucDeviceManage.SelectAddLogicGroup().Length > 0)
            {
                string[] arrAddGroup = _ucDeviceManage.SelectAddLogicGroup().Split(new char[] { ',' });
                foreach (string h in arrAddGroup)
                {
                    if (!h.Trim().Equals(string.Empty))
                    {
                        Hashtable ha = new Hashtable();
                        ha["LogicGroupGUID"] = h;
                        ha["DeviceGUID"] = hashList["DeviceGUID"];
                        ha["DeviceType"] = "";
                        settingPluginBusiness.AddLogicGrouprelationship(ha);
                    }
                }
            }
            // Removals run after additions, using the same splitting rules and the new DeviceGUID.
            if (_ucDeviceManage.SelectDelLogicGroup().Length > 0)
            {
                string[] arrDelGroup = _ucDeviceManage.SelectDelLogicGroup().Split(new char[] { ',' });
                foreach (string h in arrDelGroup)
                {
                    if (!h.Trim().Equals(string.Empty))
                    {
                        Hashtable ha = new Hashtable();
                        ha["LogicGroupGUID"] = h;
                        ha["DeviceGUID"] = hashList["DeviceGUID"];
                        settingPluginBusiness.DeleteLogicGrouprelationship(ha);
                    }
                }
            }
        }
        /// <summary>
        /// `_isLogicGroup` chooses between the logic-group editor and the talk-group editor. If the
        /// chosen editor is null, the method does nothing and shows no tip.
        /// </summary>
        private void SaveAddFunc_GroupSelect()
        {
            if (_isLogicGroup)
            {
                if (_ucLogicGroup != null)
                {
                    // An empty parent GUID is allowed only while `logicGroupCount` is 0. Once any
                    // logic group exists, a new group must have a parent.
                    if (_ucLogicGroup.LogicGroupGUID.Trim().Equals(string.Empty) && _ucLogicGroup.logicGroupCount > 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleLogicGroupOne"));
                        return;
                    }
                    if (_ucLogicGroup.Alias.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleLogicGroupName"));
                        return;
                    }
                    // Levels up to 4 pass and 5 or more are rejected. This request carries no
                    // CMDGUID and leaves `_guid` unchanged.
                    if (_ucLogicGroup.Level > 4)
                    {
                        showTipsForm(2, GetLanguageName("LogicGroupOverLevel"));
                        return;
                    }

                    Hashtable ha = new Hashtable();
                    ha["ParentGUID"] = _ucLogicGroup.LogicGroupGUID;
                    ha["Alias"] = _ucLogicGroup.Alias;
                    ha["Description"] = _ucLogicGroup.Description;
                    settingPluginBusiness.AddLogicGroup_Req(ha);
                }
            }
            else
            {
                if (_ucGroupsManage != null)
                {
                    // `int.Parse` runs twice and throws on non-numeric or out-of-range text, so
                    // GroupID must already be digits within `int` range. A value of 0 or above
                    // 16776415 shows the tip.
                    if (_ucGroupsManage.GroupID.Length <= 0 || int.Parse(_ucGroupsManage.GroupID) > 16776415 || int.Parse(_ucGroupsManage.GroupID) <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleGroupID"));
                        return;
                    }
                    if (_ucGroupsManage.Alias.Length <= 0)
                    {
                        showTipsForm(2, GetLanguageName("RuleGroupName"));
                        return;
                    }
                    // Uniqueness is checked against the cached `_groupList` by comparing each
                    // group's ID as text with the entered GroupID string.
                    foreach (KeyValuePair<string, IDMRGroup> pair in _groupList)
                    {
                        if (pair.Value.GetRadioID().ToString().Equals(_ucGroupsManage.GroupID))
                        {
                            showTipsForm(2, string.Format(GetLanguageName("RuleGroupExsit"), _ucGroupsManage.GroupID));
                            return;
                        }
                    }
                    Hashtable hash = new Hashtable();
                    hash["GroupID"] = _ucGroupsManage.GroupID;
                    hash["Alias"] = _ucGroupsManage.Alias;
                    hash["Description"] = _ucGroupsManage.Description;
                    hash["CMDGUID"] = GlobalCommandName.GUID;
                    _guid = hash["CMDGUID"].ToString();

                    settingPluginBusiness.AddGroup_Req(hash);
                }
            }
        }
        /// <summary>
        /// Checks run in order: name present, name unique, no null items, first list non-empty,
        /// second list non-empty unless Model is "3", then per-model counts, then matching
        /// encryption. The Hashtable is created up front but is only sent once every check passes.
        /// </summary>
        private void SaveAddFunc_AudioLink()
        {
            if (_ucAudioLink != null)
            {
                Hashtable hash = new Hashtable();
                if (_ucAudioLink.AudioLinkName.Length <= 0)
                {
                    showTipsForm(2, GetLanguageName("AudioLinkName"));
                    return;
                }
                // The name must differ from every existing link name in `_audioLink`, compared
                // case-sensitively.
                foreach (KeyValuePair<string, IAudioLink> pair in _audioLink)
                {
                    if (pair.Value.LinkName.Equals(_ucAudioLink.AudioLinkName))
                    {
                        showTipsForm(2, string.Format(GetLanguageName("ExistAudioLinkName"), _ucAudioLink.AudioLinkName));
                        return;
                    }
                }
                if (_ucAudioLink.IsHaveNull)
                {
                    showTipsForm(2, GetLanguageName("AudioLinkHaveNullItems"));
                    return;
                }
                if (_ucAudioLink.MemberList1.Count <= 0)
                {
                    showTipsForm(2, GetLanguageName("AudioLinkMemberList1Null"));
                    return;
                }
                if (!_ucAudioLink.Model.Equals("3"))
                {
                    if (_ucAudioLink.MemberList2.Count <= 0)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberList2Null"));
                        return;
                    }
                }

                if (_ucAudioLink.Model.Equals("1"))//一对多
                {
                    // Model "1" needs exactly one member in the first list. For example, 2 members
                    // in the first list with 3 in the second are rejected.
                    if (_ucAudioLink.MemberList1.Count != 1)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberList1toN"));
                        return;
                    }
                    if (_ucAudioLink.MemberList2.Count < 1)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberList1toN"));
                        return;
                    }
                }
                if (_ucAudioLink.Model.Equals("2"))//多对一
                {
                    if (_ucAudioLink.MemberList1.Count < 1)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberListNto1"));
                        return;
                    }
                    // Model "2" mirrors model "1": the second list must hold exactly one member,
                    // while the first may hold any positive count.
                    if (_ucAudioLink.MemberList2.Count != 1)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberListNto1"));
                        return;
                    }
                }
                if (_ucAudioLink.Model.Equals("3"))//多对多
                {
                    // Model "3" needs at least two members in the first list, so 1 fails and 2
                    // passes. Its second list is sent as null because only the first list is used.
                    if (_ucAudioLink.MemberList1.Count <= 1)
                    {
                        showTipsForm(2, GetLanguageName("AudioLinkMemberListNtoN"));
                        return;
                    }

                    hash["MemberList2"] = null;
                }
                else
                {
                    // Models other than "3", including unrecognised values, send the second list
                    // as entered.
                    hash["MemberList2"] = _ucAudioLink.MemberList2;
                }

                // The encryption check runs after all list checks, so a list-count tip is shown
                // before an encryption mismatch tip.
                if (!_ucAudioLink.IsSameEncrypt())
                {
                    showTipsForm(2, GetLanguageName("autolinkDifferentEncrypt"));
                    return;
                }

                    hash["Name"] = _ucAudioLink.AudioLinkName;
                    hash["Mode"] = _ucAudioLink.Model;
                    hash["Active"] = _ucAudioLink.Active;
                    hash["MemberList1"] = _ucAudioLink.MemberList1;

                _guid = GlobalCommandName.GUID;
                    hash["CMDGUID"] = _guid;
                    settingPluginBusiness.AddAudioLink(hash);
            }
        }
        /// <summary>
        /// Message content and a terminal selection are always required. The weekday format is
        /// required only when SendTimeMode is "1", and SendTime is not checked here.
        /// </summary>
        private void SaveAddFunc_TimeMessage()
        {
            if (_ucTimeMessage != null)
            {
                string MessageContent = _ucTimeMessage.MessageContent;
                string TerminalTreeView = _ucTimeMessage.TerminalTreeView;
                string SendTimeMode = _ucTimeMessage.SendTimeMode;
                string sendTimeFormat = _ucTimeMessage.SendTimeFormat;
                string SendTime = _ucTimeMessage.SendTime;
                //验证消息内容是否填写
                if (string.IsNullOrEmpty(MessageContent))
                {
                    showTipsForm(2, GetLanguageName("mustInputMessageContent"));
                    return;
                }
                //验证是否选择终端编号
                if (string.IsNullOrEmpty(TerminalTreeView))
                {
                    showTipsForm(2, GetLanguageName("mustInputChooseRadio"));
                    return;
                }
                //选择周重复 不选择星期时
                if (SendTimeMode == "1")
                {
                    if (string.IsNullOrEmpty(sendTimeFormat))
                    {
                        showTipsForm(2, GetLanguageName("mustInputWeekDay"));
                        return;
                    }
                }


                _guid = GlobalCommandName.GUID;

                // `_guid` is passed as the first constructor argument, and a separate
                // `GlobalCommandName.GUID` read is passed as the second.
                TimeMessage timeMessage = new TimeMessage(_guid,
                    GlobalCommandName.GUID,
                    SendTimeMode, sendTimeFormat, SendTime, MessageContent, TerminalTreeView);

                settingPluginBusiness.AddTimeMessage(timeMessage);
            }
        }
        /// <summary>
        /// Only the description is required. Direction and action are passed exactly as the editor
        /// reports them.
        /// </summary>
        private void SaveAddFunc_Telemetry()
        {
            if (_ucTelemetry != null)
            {
                string description = _ucTelemetry.Description;
                int direction = _ucTelemetry.Direction;
                int action = _ucTelemetry.ActionStatus;

                //验证是否填写描述
                if (string.IsNullOrEmpty(description))
                {
                    showTipsForm(2, GetLanguageName("mustInputTelemetryDescription"));
                    return;
                }

                _guid = GlobalCommandName.GUID;

                //添加遥测参数
                TelemetryClass telemetry = new TelemetryClass(_guid, GlobalCommandName.GUID,
                    description, direction, action);

                settingPluginBusiness.AddTelemetry(telemetry);
            }
        }

        /// <summary>
        /// Each panel name maps to its own save method. "pnlDispatch" has no case here, so saving
        /// an add on that panel does nothing, as does any unlisted panel.
        /// </summary>
        private void SaveAddFuc()
        {
            switch (_tempType)
            {
                case "pnlUsers":
                    SaveAddFun_User();
                    break;
                case "pnlDevice":
                    SaveAddFun_Device();
                    break;
                case "pnlGroupSelect":
                    SaveAddFunc_GroupSelect();
                    break;
                case "pnlAudioLink":
                    SaveAddFunc_AudioLink();
                    break;
                case "pnlTimeMessage":
                    SaveAddFunc_TimeMessage();
                    break;
                case "pnlTelemetry":
                    SaveAddFunc_Telemetry();
                    break;
                case "pnlEncrypt":
                    //设置保存操作
                    SaveAddFunc_Encrypt();
                    break;
            }

        }
        #endregion
    }
}

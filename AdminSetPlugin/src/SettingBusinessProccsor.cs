/*
 * Turns settings-administration requests into typed business-data commands, and routes the replies
 * back to a sink. Most request methods read string-keyed values from a Hashtable or an interface
 * object. They fill a business-data object, stamp it with a command name and a command GUID, and
 * call SendData, which forwards it to the IBusinessCenter set by SetBusinessCenter. Incoming data
 * goes through ProcessBusinessData, which queues it as a SegMessage, and OnMessageProcess, which
 * switches on the command name and calls the matching ISettingBusinessSink callback.
 * SetBusinessCenter and SetSettingPluginBusinessSink must be called first: without a center,
 * requests are dropped, and without a sink, the dispatch throws when it reaches a sink call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MessageCenter;
using BusinessCenter;
using BasicDataContainer;
using ClientConfig;
using ControlFactroy;
namespace AdminSetPlugin
{
    /// <summary>
    /// Keeps no per-request state. Each request builds a fresh business-data object and lets it go
    /// after SendData, so replies are paired with requests only through the GUIDs and results the
    /// sink callbacks receive.
    /// </summary>
    public class SettingBusinessProccsor : IBusinessProcessor, IMessageProcess, ISettingBusiness
    {
        /// <summary>
        /// Receives every reply that OnMessageProcess dispatches. It stays null until
        /// SetSettingPluginBusinessSink is called, and the dispatch never checks it before use.
        /// </summary>
        ISettingBusinessSink _pSink = null;
        /// <summary>
        /// Outgoing channel used by SendData. While it is null, SendData does nothing, so requests
        /// issued before SetBusinessCenter are discarded without any error.
        /// </summary>
        IBusinessCenter _pCenter = null;

        #region IBusinessProcessor 成员

        /// <summary>
        /// Null data is ignored. Otherwise the command name is read once and becomes the
        /// SegMessage's CommandName, which OnMessageProcess switches on; the data itself is carried
        /// as the payload.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData != null)
            {
                string cmdName = pData.GetCommandName();
                SegMessage msg = new SegMessage(cmdName, pData);
                // Queues the message with the MessageProcesser singleton, passing this object as
                // the IMessageProcess handler. The meaning of the false argument is defined by
                // MessageProcesser.
                MessageProcesser.GetInstance.PushMessage(this, msg, false);

            }
        }

        #endregion

        #region IMessageProcess 成员

        /// <summary>
        /// Each case maps one command name to one sink callback. The payload is cast with as, so a
        /// payload of an unexpected type becomes null and the case returns without calling the
        /// sink. Names not listed fall to default and are ignored. Matching is exact and
        /// case-sensitive: "device edit acknowledge" would not match the first case.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            switch (message.CommandName)
            {
                case "Device Edit Acknowledge":
                    {
                        DeviceBusinessData dataRadio = message.Message as DeviceBusinessData;
                        if (dataRadio == null)
                        {
                            return;
                        }

                        // Device replies pass the command GUID and the result. The device requests
                        // set that command GUID from the caller's CMDGUID.
                        this._pSink.DeviceEditAcknowledge(dataRadio.GetCommandGUID(), dataRadio.GetResult());
                        break;
                    }
                case "Account Edit Acknowledge":
                    {
                        AccountBusinessData dataAccount = message.Message as AccountBusinessData;
                        if (dataAccount == null)
                        {
                            return;
                        }
                        // Account replies pass the user GUID alongside the command GUID. For Add
                        // Account, that user GUID is generated inside AddAccount_Req, so the
                        // caller does not hold it beforehand.
                        this._pSink.AccountEditAcknowledge(dataAccount.GetCommandGUID(), dataAccount.GetUserGUID(), dataAccount.GetResult());
                        break;

                    }
                case "Group Edit Acknowledge":
                    {
                        {
                            GroupBusinessData dataGroup = message.Message as GroupBusinessData;
                            if (dataGroup == null)
                            {
                                return;
                            }
                            this._pSink.GroupEditAcknowledge(dataGroup.GetCommandGUID(), dataGroup.GetResult());
                            break;
                        }
                    }
                case "Logic Group Edit Acknowledge":
                    {
                        {
                            LogicGroupBusinessData dataLogicGroup = message.Message as LogicGroupBusinessData;
                            if (dataLogicGroup == null)
                            {
                                return;
                            }
                            // Logic group replies pass the equipment GUID where other cases pass a
                            // command GUID. The logic group requests take their command GUID from
                            // GlobalCommandName.GUID, not from a caller value.
                            this._pSink.LogicGroupEditAcknowledge(dataLogicGroup.GetEquipmentGUID(), dataLogicGroup.GetResult());
                            break;
                        }
                    }
                case "Master Radio Update Acknowledge":
                    {
                        {
                            DMRDigitBusinessData dataMasterRadio = message.Message as DMRDigitBusinessData;
                            if (dataMasterRadio == null)
                            {
                                return;
                            }
                            // Master radio replies likewise pass the equipment GUID and the
                            // result.
                            this._pSink.MasterRadioUpdateAcknowledge(dataMasterRadio.GetEquipmentGUID(), dataMasterRadio.GetResult());
                            break;
                        }
                    }
                case "Upload Picture Response":
                    {
                        // Upload and delete picture responses share PictureBusinessData and report
                        // its equipment GUID. The picture requests set that field to the picture
                        // GUID.
                        PictureBusinessData pic = message.Message as PictureBusinessData;
                        if (pic == null)
                        {
                            return;
                        }
                        _pSink.UploadPictureResponse(pic.GetEquipmentGUID(), pic.GetResult());
                        break;
                    }
                case "Delete Picture Response":
                    {
                        PictureBusinessData pic = message.Message as PictureBusinessData;
                        if (pic == null)
                        {
                            return;
                        }
                        _pSink.DeletePictureResponse(pic.GetEquipmentGUID(), pic.GetResult());
                        break;
                    }
                case "Logic Group relationship Edit Acknowledge":
                    {
                        LogicGroupShipBusinessData ship = message.Message as LogicGroupShipBusinessData;
                        if (ship == null)
                        {
                            return;
                        }
                        // Relationship replies report both ends of the link, the logic group GUID
                        // and the device GUID, together with the result.
                        _pSink.LogicGrouprelationshipEditAcknowledge(ship.GetLogicGroupGUID(), ship.GetDeviceGUID(), ship.GetResult());
                        break;
                    }
                case "AudioLink Edit Acknowledge":
                    {
                        AudioLinkBusinessData audioLink = message.Message as AudioLinkBusinessData;
                        if (audioLink == null)
                            return;
                        // The link GUID is read through the AudioLinkGuid property, while the
                        // command GUID and result come from getter methods.
                        _pSink.AudioLinkEditAcknowledge(audioLink.GetCommandGUID(), audioLink.AudioLinkGuid, audioLink.GetResult());
                        break;
                    }
                case "Time Message Edit Acknowledge":
                    {
                        TimeMessageBusinessData timeMessage = message.Message as TimeMessageBusinessData;
                        if (timeMessage == null)
                            return;
                        _pSink.TimeMessageEditAcknowledge(timeMessage.GetCommandGUID(),timeMessage.TimeMessageGuid,timeMessage.Result);
                        break;
                    }
                case "Telemetry Edit Acknowledge":
                    {
                        TelemetryBusinessData telemetry = message.Message as TelemetryBusinessData;
                        if (telemetry == null)
                            return;
                        _pSink.TelemetryEditAcknowledge(telemetry.GetCommandGUID(),telemetry.TelemetryGUID,telemetry.Result);
                        break;
                    }
                case "Mail Server Command Acknowledge":
                    {
                        MailServerBusinessData mail = message.Message as MailServerBusinessData;
                        if (mail == null)
                            return;
                        // Mail server replies pass only Result and ResponseCommand to the sink; no
                        // GUID is involved.
                        _pSink.MailServerCommandAcknowledge(mail.Result, mail.ResponseCommand);
                        break;
                    }
                // A language change carries no payload that is needed, so no cast or null check
                // comes before the sink call.
                case "LanguageChange":
                    _pSink.OnLanguageChange();
                    break;
                case "AudioLink Active Status":
                    {
                        AudioLinkActiveStatusData status = message.Message as AudioLinkActiveStatusData;
                        if (status == null)
                            return;
                        _pSink.AudioLinkActiveStatus(status.AudioLinkGUID);
                        break;
                    }
                // These notifications reuse the MasterRadioUpdateAcknowledge callback that real
                // acknowledgements use, passing the literal "00" for both arguments.
                case "Update Master Radio":
                    _pSink.MasterRadioUpdateAcknowledge("00", "00");
                    break;
                // Add and Delete share one section because the empty case label falls through.
                case "Add Master Radio":
                case "Delete Master Radio":
                    _pSink.MasterRadioUpdateAcknowledge("00", "00");
                    break;
                // This section has no braces, so the local declared here is scoped to the whole
                // switch. The sink's OnReConnected runs only when the payload is a
                // ReportingPluginBusinessRequest whose IsConnected is false. A true flag or a
                // payload of another type does nothing.
                case "HaveReConnectionEvent":
                    ReportingPluginBusinessRequest connectedStatus = message.Message as ReportingPluginBusinessRequest;
                    if (connectedStatus != null && !connectedStatus.IsConnected)  
                        _pSink.OnReConnected();
                    break;
                case "Encrypt Key Acknowledge":
                    {
                        EncryptInfoBusinessData encrypt = message.Message as EncryptInfoBusinessData;
                        if (encrypt == null)
                            return;
                        // The key GUID is taken from the nested Encrypt object, the same property
                        // the encrypt requests fill when they send.
                        _pSink.EncyptEditAcknowledge(encrypt.GetCommandGUID(), encrypt.Encrypt.Guid,encrypt.Result);
                        break;
                    }
                default:
                    return;
            }
        }

        #endregion

        #region ISettingBusiness 成员

        /// <summary>
        /// Replaces any previous sink, so later replies go only to the new one.
        /// </summary>
        public void SetSettingPluginBusinessSink(ISettingBusinessSink pSink)
        {
            this._pSink = pSink;
        }

        /// <summary>
        /// Builds an Add Account command, and every key read here must exist. A missing scalar key
        /// makes ToString throw NullReferenceException, and Role must parse as an int. The three
        /// list entries must be the exact List types cast below and must not be null. Nothing is
        /// caught, so any exception reaches the caller and nothing is sent.
        /// </summary>
        public void AddAccount_Req(Hashtable ht)
        {
            AccountBusinessData account = new AccountBusinessData();
            // The account GUID is generated here from GlobalCommandName.GUID, not taken from ht.
            account.SetUserGUID(GlobalCommandName.GUID);
            account.SetUserName(ht["UserName"].ToString());
            // The password text from ht is passed through ConvetSecurityCode.EncryptDES before it
            // is set on the account.
            account.SetPwd(ConvetSecurityCode.EncryptDES(ht["Password"].ToString()));
            account.SetDisplayName(ht["DisplayName"].ToString());
            account.SetCallID(ht["CallID"].ToString());
            account.SetRole(int.Parse(ht["Role"].ToString()));
            account.SetDescription(ht["Description"].ToString());

            List<IPermissionWord> words = new List<IPermissionWord>();
            // The entry must be a List<IPermissionWord>, or the cast throws InvalidCastException.
            // A null entry passes the cast but makes the foreach throw.
            words = (List<IPermissionWord>)ht["PermissionWords"];
            foreach (IPermissionWord word in words)
            {
                account.AppendPermissionWord(word);
            }

            List<IDMRDigitMaster> Masters = new List<IDMRDigitMaster>();
            Masters = (List<IDMRDigitMaster>)ht["MasterGUIDList"];
            foreach (IDMRDigitMaster master in Masters)
            {
                // Only the equipment GUID of each master is kept, not the master object; the
                // groups below are reduced the same way.
                account.AppendMasterGUID(master.GetEquipmentGUID());
            }

            List<IDMRGroup> groups = new List<IDMRGroup>();
            groups = (List<IDMRGroup>)ht["GroupGUIDList"];
            foreach (IDMRGroup gp in groups)
            {
                account.AppendGroupGUID(gp.GetEquipmentGUID());
            }

            account.SetPictureGUID(ht["PictureGUID"].ToString());
            account.SetCommandName("Add Account");
            // The command GUID comes from the caller's CMDGUID, unlike the generated account GUID
            // above.
            account.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(account, 0);
        }

        /// <summary>
        /// Uses the same fields as AddAccount_Req, but the account GUID comes from AccountGUID, and
        /// HasChangePwd decides how the password is handled.
        /// </summary>
        public void UpdateAccount_Req(Hashtable ht)
        {
            AccountBusinessData account = new AccountBusinessData();
            account.SetUserGUID(ht["AccountGUID"].ToString());
            account.SetUserName(ht["UserName"].ToString());
            // bool.Parse accepts True or False in any letter case, and any other text throws
            // FormatException. With "True", Password goes through EncryptDES as in AddAccount_Req.
            // With "False", the Password value is set exactly as given.
            if (bool.Parse(ht["HasChangePwd"].ToString()))
            {
                account.SetPwd(ConvetSecurityCode.EncryptDES(ht["Password"].ToString()));
            }
            else
            {
                account.SetPwd(ht["Password"].ToString());
            }
            account.SetDisplayName(ht["DisplayName"].ToString());
            account.SetCallID(ht["CallID"].ToString());
            account.SetRole(int.Parse(ht["Role"].ToString()));
            account.SetDescription(ht["Description"].ToString());

            List<IPermissionWord> words = new List<IPermissionWord>();
            words = (List<IPermissionWord>)ht["PermissionWords"];
            foreach (IPermissionWord word in words)
            {
                account.AppendPermissionWord(word);
            }

            List<IDMRDigitMaster> Masters = new List<IDMRDigitMaster>();
            Masters = (List<IDMRDigitMaster>)ht["MasterGUIDList"];
            foreach (IDMRDigitMaster master in Masters)
            {
                account.AppendMasterGUID(master.GetEquipmentGUID());
            }

            List<IDMRGroup> groups = new List<IDMRGroup>();
            groups = (List<IDMRGroup>)ht["GroupGUIDList"];
            foreach (IDMRGroup gp in groups)
            {
                account.AppendGroupGUID(gp.GetEquipmentGUID());
            }

            account.SetPictureGUID(ht["PictureGUID"].ToString());
            account.SetCommandName("Update Account");
            account.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(account, 0);
        }

        /// <summary>
        /// Delete sends only the account GUID, the user name and the command GUID; no other keys
        /// are read.
        /// </summary>
        public void DeleteAccount_Req(Hashtable ht)
        {
            AccountBusinessData account = new AccountBusinessData();
            account.SetUserGUID(ht["AccountGUID"].ToString());
            account.SetUserName(ht["UserName"].ToString());
            account.SetCommandName("Delete Account");
            account.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(account, 0);
        }

        /// <summary>
        /// Builds an Add Device command. Every key except AnalogHDC1200 and TelemetryList is
        /// required. The int and bool values use Parse, so missing or malformed text throws.
        /// </summary>
        public void AddRadio_Req(Hashtable ht)
        {
            DeviceBusinessData dmr = new DeviceBusinessData();

            dmr.SetEquipmentGUID(ht["DeviceGUID"].ToString());
            dmr.SetRadioID(int.Parse(ht["RadioID"].ToString()));
            // AnalogHDC1200 is optional here. If it is absent, RadioType is 0. A value that fails
            // TryParse also gives 0: "3" gives 3, but "x" gives 0.
            if (ht["AnalogHDC1200"] == null)
            {
                dmr.RadioType = 0;
            }
            else
            {
                int a = 0;
                int.TryParse(ht["AnalogHDC1200"].ToString(),out a);
                dmr.RadioType = a;
            }
            dmr.SetEquipmentName(ht["Alias"].ToString());
            dmr.SetTalkGroupGUID(ht["GroupGUID"].ToString());
            dmr.SetHasGps(bool.Parse(ht["HasGps"].ToString()));
            dmr.SetEnableGps(bool.Parse(ht["EnableGps"].ToString()));
            dmr.SetGpsInterval(int.Parse(ht["GpsInterval"].ToString()));
            dmr.SetRRSInterval(int.Parse(ht["RRSInterval"].ToString()));
            dmr.SetIconGUID(ht["IconGUID"].ToString());
            dmr.SetImageGUID(ht["PictureGUID"].ToString());
            dmr.SetHasTms(bool.Parse(ht["HasTms"].ToString()));
            dmr.SetGpsDate(ht["GpsDate"].ToString());
            Location loc = new Location();
            // Coordinates are converted by AppConfig.GetInstance.StringToDouble, so its parsing
            // rules apply to text such as "12.5".
            loc.Longitude = AppConfig.GetInstance.StringToDouble(ht["Longitude"].ToString());
            loc.Latitude = AppConfig.GetInstance.StringToDouble(ht["Latitude"].ToString());
            dmr.SetLocation(loc);

            dmr.SetAndOrFlag(int.Parse(ht["Andorflag"].ToString()));
            dmr.SetDistance(int.Parse(ht["Distance"].ToString()));
            dmr.SetDescription(ht["Description"].ToString());
            dmr.SetCommandName("Add Device");
            dmr.SetCommandGUID(ht["CMDGUID"].ToString());
            // The telemetry list is optional. The as cast also leaves VIOTelemetryList null when
            // the entry is some other type.
            if (ht["TelemetryList"] != null)
            {
                dmr.VIOTelemetryList = ht["TelemetryList"] as List<VIOTelemetry>;
            }
            this.SendData(dmr, 0);
        }

        /// <summary>
        /// Uses the same field set as AddRadio_Req, with two differences: AnalogHDC1200 is required
        /// and parsed with int.Parse, and TelemetryList is cast directly.
        /// </summary>
        public void UpdateRadio_Req(Hashtable ht)
        {
            DeviceBusinessData dmr = new DeviceBusinessData();

            dmr.SetEquipmentGUID(ht["DeviceGUID"].ToString());
            dmr.SetRadioID(int.Parse(ht["RadioID"].ToString()));
            // A missing key throws NullReferenceException and text such as "x" throws
            // FormatException, where AddRadio_Req would fall back to 0.
            dmr.RadioType = int.Parse(ht["AnalogHDC1200"].ToString());
            dmr.SetEquipmentName(ht["Alias"].ToString());
            dmr.SetTalkGroupGUID(ht["GroupGUID"].ToString());
            dmr.SetHasGps(bool.Parse(ht["HasGps"].ToString()));
            dmr.SetEnableGps(bool.Parse(ht["EnableGps"].ToString()));
            dmr.SetGpsInterval(int.Parse(ht["GpsInterval"].ToString()));
            dmr.SetRRSInterval(int.Parse(ht["RRSInterval"].ToString()));
            dmr.SetIconGUID(ht["IconGUID"].ToString());
            dmr.SetImageGUID(ht["PictureGUID"].ToString());
            dmr.SetHasTms(bool.Parse(ht["HasTms"].ToString()));
            dmr.SetGpsDate(ht["GpsDate"].ToString());
            Location loc = new Location();
            loc.Longitude = AppConfig.GetInstance.StringToDouble(ht["Longitude"].ToString());
            loc.Latitude = AppConfig.GetInstance.StringToDouble(ht["Latitude"].ToString());
            dmr.SetLocation(loc);
            dmr.SetAndOrFlag(int.Parse(ht["Andorflag"].ToString()));
            dmr.SetDistance(int.Parse(ht["Distance"].ToString()));
            dmr.SetDescription(ht["Description"].ToString());
            dmr.SetCommandName("Update Device");
            dmr.SetCommandGUID(ht["CMDGUID"].ToString());
            // A direct cast lets null through, but throws InvalidCastException for an entry of
            // another type.
            dmr.VIOTelemetryList = (List<VIOTelemetry>)ht["TelemetryList"];
            this.SendData(dmr, 0);
        }

        /// <summary>
        /// Delete sends the device GUID, the radio ID and the command GUID. RadioID must still
        /// parse as an int.
        /// </summary>
        public void DeleteRadio_Req(Hashtable ht)
        {
            DeviceBusinessData dmr = new DeviceBusinessData();
            dmr.SetEquipmentGUID(ht["DeviceGUID"].ToString());
            dmr.SetRadioID(int.Parse(ht["RadioID"].ToString()));
            dmr.SetCommandName("Delete Device");
            dmr.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(dmr, 0);
        }

        /// <summary>
        /// The group's equipment GUID is generated here. GroupID is parsed with int.Parse and
        /// stored as the radio ID.
        /// </summary>
        public void AddGroup_Req(Hashtable ht)
        {
            GroupBusinessData group = new GroupBusinessData();
            group.SetEquipmentGUID(GlobalCommandName.GUID);
            group.SetRadioID(int.Parse(ht["GroupID"].ToString()));
            group.SetEquipmentName(ht["Alias"].ToString());
            group.SetDescription(ht["Description"].ToString());
            group.SetCommandName("Add Group");
            group.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(group, 0);
        }

        /// <summary>
        /// Update and delete identify the group by the caller's GroupGUID, and both still require a
        /// numeric GroupID.
        /// </summary>
        public void UpdateGroup_Req(Hashtable ht)
        {
            GroupBusinessData group = new GroupBusinessData();
            group.SetEquipmentGUID(ht["GroupGUID"].ToString());
            group.SetRadioID(int.Parse(ht["GroupID"].ToString()));
            group.SetEquipmentName(ht["Alias"].ToString());
            group.SetDescription(ht["Description"].ToString());
            group.SetCommandName("Update Group");
            group.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(group, 0);
        }

        public void DeleteGroup_Req(Hashtable ht)
        {
            GroupBusinessData group = new GroupBusinessData();
            group.SetEquipmentGUID(ht["GroupGUID"].ToString());
            group.SetRadioID(int.Parse(ht["GroupID"].ToString()));
            group.SetCommandName("Delete Group");
            group.SetCommandGUID(ht["CMDGUID"].ToString());

            this.SendData(group, 0);
        }

        /// <summary>
        /// Logic groups take both the equipment GUID and the command GUID from
        /// GlobalCommandName.GUID, so no CMDGUID is read from ht. ParentGUID, Alias and Description
        /// are required.
        /// </summary>
        public void AddLogicGroup_Req(Hashtable ht)
        {
            LogicGroupBusinessData logicGroup = new LogicGroupBusinessData();
            logicGroup.SetEquipmentGUID(GlobalCommandName.GUID);
            logicGroup.SetParentLogicGroupGUID(ht["ParentGUID"].ToString());
            logicGroup.SetEquipmentName(ht["Alias"].ToString());
            logicGroup.SetDescription(ht["Description"].ToString());
            logicGroup.SetCommandName("Add Logic Group");
            logicGroup.SetCommandGUID(GlobalCommandName.GUID);

            this.SendData(logicGroup, 0);
        }

        /// <summary>
        /// Update keeps the caller's LogicGroupGUID, but, as in add, its command GUID comes from
        /// GlobalCommandName.GUID.
        /// </summary>
        public void UpdateLogicGroup_Req(Hashtable ht)
        {
            LogicGroupBusinessData logicGroup = new LogicGroupBusinessData();
            logicGroup.SetEquipmentGUID(ht["LogicGroupGUID"].ToString());
            logicGroup.SetParentLogicGroupGUID(ht["ParentGUID"].ToString());
            logicGroup.SetEquipmentName(ht["Alias"].ToString());
            logicGroup.SetDescription(ht["Description"].ToString());
            logicGroup.SetCommandName("Update Logic Group");
            logicGroup.SetCommandGUID(GlobalCommandName.GUID);

            this.SendData(logicGroup, 0);
        }

        /// <summary>
        /// Only LogicGroupGUID is read; ht needs no other key.
        /// </summary>
        public void DeleteLogicGroup_Req(Hashtable ht)
        {
            LogicGroupBusinessData logicGroup = new LogicGroupBusinessData();
            logicGroup.SetEquipmentGUID(ht["LogicGroupGUID"].ToString());
            logicGroup.SetCommandName("Delete Logic Group");
            logicGroup.SetCommandGUID(GlobalCommandName.GUID);
            this.SendData(logicGroup, 0);
        }

        /// <summary>
        /// The whole body sits in a try with an empty catch. A missing key, a failed Parse or a
        /// wrong list type ends the request before SendData, and neither the caller nor the sink is
        /// told. Values read with TryParse fall back to 0 or false instead of throwing.
        /// </summary>
        public void UpdateMasterRadio_Req(Hashtable ht)
        {
            try
            {
                DMRDigitBusinessData masterRadio = new DMRDigitBusinessData();

                masterRadio.SetCommandName("Update Master Radio");
                masterRadio.SetCommandGUID(GlobalCommandName.GUID);
                // MasterType uses exact, case-sensitive string equality. "DigitMaster" and
                // "AnalogMaster" map directly, and both "RepeaterMaster" and
                // "RepeaterAnalogMaster" map to RepeaterMaster. Any other value leaves MasterType
                // at whatever DMRDigitBusinessData starts with.
                if (ht["MasterType"].ToString().Equals("DigitMaster"))
                {
                    masterRadio.MasterType = MasterType.DigitMaster;
                }
                else if (ht["MasterType"].ToString().Equals("AnalogMaster"))
                {
                    masterRadio.MasterType = MasterType.AnalogMaster;
                }
                else if (ht["MasterType"].ToString().Equals("RepeaterMaster") || ht["MasterType"].ToString().Equals("RepeaterAnalogMaster"))
                {
                    masterRadio.MasterType = MasterType.RepeaterMaster;
                    // The repeater keys are read only in this branch, so non-repeater requests may
                    // leave them out.
                    masterRadio.RepeaterGUID = ht["RepeaterGUID"].ToString();
                    masterRadio.RepeaterAlias = ht["RepeaterAlias"].ToString();
                    string ipSideID = ht["IPSiteID"].ToString();
                    int ipResult = 0;
                    // TryParse leaves 0 on failure: an IPSiteID of "12" gives 12, while "" gives
                    // 0. SlotID below works the same way.
                    int.TryParse(ipSideID, out ipResult);
                    masterRadio.IPSiteID = ipResult;
                    string slotID = ht["SlotID"].ToString();
                    int slotIDResult = 0;
                    int.TryParse(slotID, out slotIDResult);
                    masterRadio.SlotID = slotIDResult;
                }
                string masterguid = ht["EquipmentGUID"].ToString();
                masterRadio.SetEquipmentGUID(masterguid);
                // The current channel and zone are not in ht. They are copied from the master that
                // EquipmentList holds for this GUID, and keep their defaults when no such master
                // is found.
                IDMRMaster oldMaster = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterguid);
                if (oldMaster != null)
                {
                    masterRadio.CurrentChannelID = oldMaster.CurrentChannelID;
                    masterRadio.CurrentZoneID = oldMaster.CurrentZoneID;
                }
                masterRadio.SetEquipmentName(ht["Alias"].ToString());
                masterRadio.SetMode(ht["Mode"].ToString());
                // RadioID, IsDataMaster and IsUseFrontMic use Parse, so bad text in any of them
                // ends the request in the catch.
                masterRadio.SetRadioID(int.Parse(ht["RadioID"].ToString()));
                masterRadio.SetIsDataMaster(bool.Parse(ht["IsDataMaster"].ToString()));
                masterRadio.SetIsUseFrontMic(bool.Parse(ht["IsUseFrontMic"].ToString()));
                string pseudoid = ht["PseudoID"].ToString();
                int psedoResult = 0;
                int.TryParse(pseudoid, out psedoResult);
                masterRadio.SetPseudoID(psedoResult);

                masterRadio.SetMasterSN(ht["MasterSN"].ToString());
                masterRadio.SetFirmware(ht["Firmware"].ToString());
                masterRadio.Record = ht["Record"].ToString();
                masterRadio.Playback = ht["Playback"].ToString();
                bool enable = false;
                // RTPEnable falls back to false when the text is not a boolean.
                bool.TryParse(ht["RTPEnable"].ToString(), out enable);
                masterRadio.RTPEnable = enable;
                Location loc = new Location();
                loc.Longitude = AppConfig.GetInstance.StringToDouble(ht["Longitude"].ToString());
                loc.Latitude = AppConfig.GetInstance.StringToDouble(ht["Latitude"].ToString());
                masterRadio.SetLocation(loc);

                List<IDMRGroup> groups = new List<IDMRGroup>();
                groups = (List<IDMRGroup>)ht["Groups"];
                foreach (IDMRGroup gp in groups)
                {
                    // Groups are appended by radio ID here, whereas the account requests append
                    // group equipment GUIDs.
                    masterRadio.AppendGroup(gp.GetRadioID());
                }

                List<IZone> zones = new List<IZone>();
                zones = (List<IZone>)ht["Zones"];
                foreach (IZone zone in zones)
                {
                    // Zones are appended as whole objects, not reduced to an ID.
                    masterRadio.AppendZone(zone);
                }

                this.SendData(masterRadio, 0);

            }
            catch { }

        }

        /// <summary>
        /// PictureGUID is sent as the equipment GUID, with PicType and PicData as strings. The
        /// command GUID is generated.
        /// </summary>
        public void UploadPicture_Req(Hashtable ht)
        {
            PictureBusinessData pic = new PictureBusinessData();
            pic.SetEquipmentGUID(ht["PictureGUID"].ToString());
            pic.SetCommandName("Upload Picture");
            pic.SetCommandGUID(GlobalCommandName.GUID);
            pic.SetPicType(ht["PicType"].ToString());
            pic.SetPicData(ht["PicData"].ToString());

            this.SendData(pic, 0);
        }

        /// <summary>
        /// Takes the picture GUID directly instead of reading it from a Hashtable.
        /// </summary>
        public void DeletePicture_Req(string guid)
        {
            PictureBusinessData pic = new PictureBusinessData();
            pic.SetEquipmentGUID(guid);
            pic.SetCommandName("Delete Picture");
            pic.SetCommandGUID(GlobalCommandName.GUID);

            this.SendData(pic, 0);
        }

        /// <summary>
        /// Download reads only PictureGUID from ht.
        /// </summary>
        public void DownloadPicture_Req(Hashtable ht)
        {
            PictureBusinessData pic = new PictureBusinessData();
            pic.SetEquipmentGUID(ht["PictureGUID"].ToString());
            pic.SetCommandName("Download Picture Request");
            pic.SetCommandGUID(GlobalCommandName.GUID);

            this.SendData(pic, 0);
        }
        /// <summary>
        /// Sends a relationship request that carries only a command name and a generated command
        /// GUID.
        /// </summary>
        public void LogicGrouprelationshipRequest(Hashtable ht)
        {
            LogicGroupShipBusinessData ship = new LogicGroupShipBusinessData();
            ship.SetCommandName("Logic Group relationship Request");
            ship.SetCommandGUID(GlobalCommandName.GUID);
            this.SendData(ship, 0);
        }
        /// <summary>
        /// Add and Update set DeviceType, while DeleteLogicGrouprelationship sends only the two
        /// GUIDs. All three generate the command GUID.
        /// </summary>
        public void AddLogicGrouprelationship(Hashtable ht)
        {
            LogicGroupShipBusinessData ship = new LogicGroupShipBusinessData();
            ship.SetCommandName("Add Logic Group relationship");
            ship.SetCommandGUID(GlobalCommandName.GUID);
            ship.SetLogicGroupGUID(ht["LogicGroupGUID"].ToString());
            ship.SetDeviceGUID(ht["DeviceGUID"].ToString());
            ship.SetDeviceType(ht["DeviceType"].ToString());
            SendData(ship, 0);
        }
        public void DeleteLogicGrouprelationship(Hashtable ht)
        {
            LogicGroupShipBusinessData ship = new LogicGroupShipBusinessData();
            ship.SetCommandName("Delete Logic Group relationship");
            ship.SetCommandGUID(GlobalCommandName.GUID);
            ship.SetLogicGroupGUID(ht["LogicGroupGUID"].ToString());
            ship.SetDeviceGUID(ht["DeviceGUID"].ToString());
            SendData(ship, 0);
        }
        public void UpdateLogicGrouprelationship(Hashtable ht)
        {
            LogicGroupShipBusinessData ship = new LogicGroupShipBusinessData();
            ship.SetCommandName("Update Logic Group relationship");
            ship.SetCommandGUID(GlobalCommandName.GUID);
            ship.SetLogicGroupGUID(ht["LogicGroupGUID"].ToString());
            ship.SetDeviceGUID(ht["DeviceGUID"].ToString());
            ship.SetDeviceType(ht["DeviceType"].ToString());
            SendData(ship, 0);
        }
        public void AudioLinkQuery()
        {
        }
        /// <summary>
        /// Unlike the other request builders, this one lets the member lists be absent: a null
        /// MemberList1 or MemberList2 just adds no members. The cast still throws for an entry of
        /// another type.
        /// </summary>
        public void AddAudioLink(Hashtable ht)
        {
            AudioLinkBusinessData audioLink = new AudioLinkBusinessData();
            // The link GUID is generated, while the command GUID comes from CMDGUID.
            audioLink.AudioLinkGuid = GlobalCommandName.GUID;
            audioLink.LinkName = ht["Name"].ToString();
            audioLink.SetMode(ht["Mode"].ToString());
            List<IMember> initiativeMemberList = new List<IMember>();
            initiativeMemberList = (List<IMember>)ht["MemberList1"];
            if (initiativeMemberList != null)
                foreach (IMember initiativeMember in initiativeMemberList)
                {
                    // MemberList1 fills the initiative side and MemberList2 fills the passive
                    // side.
                    audioLink.AppendInitiativeMemberList(initiativeMember);
                }

            List<IMember> passiveMemberList = new List<IMember>();
            passiveMemberList = (List<IMember>)ht["MemberList2"];
            if (passiveMemberList != null)
                foreach (IMember passiveMember in passiveMemberList)
                {
                    audioLink.AppendPassiveMemberList(passiveMember);
                }
            audioLink.SetActive(ht["Active"].ToString());
            // EnableFlag is fixed at "1" for both add and update, while Active is read from ht.
            audioLink.EnableFlag = "1";
            audioLink.SetCommandName("Add AudioLink");
            audioLink.SetCommandGUID(ht["CMDGUID"].ToString());

            SendData(audioLink, 0);
        }
        /// <summary>
        /// Identical to AddAudioLink, except that the link GUID is the caller's AudioLinkGUID
        /// rather than a generated one.
        /// </summary>
        public void UpdateAudioLink(Hashtable ht)
        {
            AudioLinkBusinessData audioLink = new AudioLinkBusinessData();
            audioLink.AudioLinkGuid = ht["AudioLinkGUID"].ToString();
            audioLink.LinkName = ht["Name"].ToString();
            audioLink.SetMode(ht["Mode"].ToString());
            List<IMember> initiativeMemberList = new List<IMember>();
            initiativeMemberList = (List<IMember>)ht["MemberList1"];
            if (initiativeMemberList != null)
                foreach (IMember initiativeMember in initiativeMemberList)
                {
                    audioLink.AppendInitiativeMemberList(initiativeMember);
                }

            List<IMember> passiveMemberList = new List<IMember>();
            passiveMemberList = (List<IMember>)ht["MemberList2"];
            if (passiveMemberList != null)
                foreach (IMember passiveMember in passiveMemberList)
                {
                    audioLink.AppendPassiveMemberList(passiveMember);
                }
            audioLink.SetActive(ht["Active"].ToString());
            audioLink.EnableFlag = "1";

            audioLink.SetCommandName("Update AudioLink");
            audioLink.SetCommandGUID(ht["CMDGUID"].ToString());

            SendData(audioLink, 0);
        }

        /// <summary>
        /// Delete sends only the link GUID and the command GUID.
        /// </summary>
        public void DeleteAudioLink(Hashtable ht)
        {
            AudioLinkBusinessData audioLink = new AudioLinkBusinessData();
            audioLink.AudioLinkGuid = ht["AudioLinkGUID"].ToString();

            audioLink.SetCommandName("Delete AudioLink");
            audioLink.SetCommandGUID(ht["CMDGUID"].ToString());

            SendData(audioLink, 0);
        }

        /// <summary>
        /// The query is a bare RequestBusinessData with a command name and a generated command
        /// GUID.
        /// </summary>
        public void MailServerQuery()
        {
            RequestBusinessData mailQuery = new RequestBusinessData();
            mailQuery.SetCommandName("Mail Server Query");
            mailQuery.SetCommandGUID(GlobalCommandName.GUID);
            SendData(mailQuery, 0);
        }

        /// <summary>
        /// Update and both test requests build the same body through getMailRequest and differ only
        /// in the command name set afterwards.
        /// </summary>
        public void UpdateMailServer(Hashtable ht)
        {

            MailServerBusinessData mailServer = getMailRequest(ht);
            mailServer.SetCommandName("Update Mail Server");
            mailServer.SetCommandGUID(GlobalCommandName.GUID);
            SendData(mailServer, 0);
        }

        /// <summary>
        /// Copies every mail setting from ht as a string with no conversion, so a port such as "25"
        /// travels as text. MailAccountList is required, because a null entry makes the foreach
        /// throw. The command name and GUID are left for the caller to set.
        /// </summary>
        private static MailServerBusinessData getMailRequest(Hashtable ht)
        {
            MailServerBusinessData mailServer = new MailServerBusinessData();
            mailServer.SendAlarmMessage = ht["SendAlarmMessage"].ToString();
            mailServer.SendInputMessage = ht["SendInputMessage"].ToString();
            mailServer.SendOutputMessage = ht["SendOutputMessage"].ToString();
            List<IMailAccount> mailAccoutList = new List<IMailAccount>();
            mailAccoutList = (List<IMailAccount>)ht["MailAccountList"];
            foreach (IMailAccount mailAccout in mailAccoutList)
            {
                mailServer.AppenMailAccount(mailAccout);
            }

            mailServer.SMTPServerIP = ht["SMTPServerIP"].ToString();
            mailServer.RequireSSL = ht["RequireSSL"].ToString();
            mailServer.SMTPServerPort = ht["SMTPServerPort"].ToString();
            mailServer.SMTPLoginType = ht["SMTPLoginType"].ToString();
            mailServer.SMTUserName = ht["SMTUserName"].ToString();
            mailServer.SMTPassword = ht["SMTPassword"].ToString();
            mailServer.ForwardEmailToRadio = ht["ForwardEmailToRadio"].ToString();
            mailServer.POP3ServerIP = ht["POP3ServerIP"].ToString();
            mailServer.POP3RequireSSL = ht["POP3RequireSSL"].ToString();
            mailServer.POP3ServerPort = ht["POP3ServerPort"].ToString();
            mailServer.TimeIntervalForCheckNewMessage = ht["TimeIntervalForCheckNewMessage"].ToString();
            mailServer.POP3LoginType = ht["POP3LoginType"].ToString();
            mailServer.POP3UserName = ht["POP3UserName"].ToString();
            mailServer.POP3Password = ht["POP3Password"].ToString();
            return mailServer;
        }
        public void MailServerSendingTestRequest(Hashtable ht)
        {
            MailServerBusinessData mailServer = getMailRequest(ht);
            mailServer.SetCommandName("Mail Server Sending Test Request");
            mailServer.SetCommandGUID(GlobalCommandName.GUID);
            SendData(mailServer, 0);
        }
        public void MailServerReceivingTestRequest(Hashtable ht)
        {

            MailServerBusinessData mailServer = getMailRequest(ht);
            mailServer.SetCommandName("Mail Server Receiving Test Request");
            mailServer.SetCommandGUID(GlobalCommandName.GUID);
            SendData(mailServer, 0);
        }
        /// <summary>
        /// Copies the ITimeMessage fields one by one, and sets the command GUID both through the
        /// CommandGuid property and through SetCommandGUID. A null argument or any other exception
        /// is swallowed, so nothing is sent.
        /// </summary>
        public void AddTimeMessage(ITimeMessage timeMessage)
        {
            try
            {
                TimeMessageBusinessData message = new TimeMessageBusinessData();
                message.TimeMessageGuid = timeMessage.TimeMessageGuid;
                message.CommandGuid = timeMessage.CommandGuid;
                message.MessageContent = timeMessage.MessageContent;
                message.RadioGuidList = timeMessage.RadioGuidList;
                message.SendMode = timeMessage.SendMode;
                message.SendTime = timeMessage.SendTime;
                message.SendTimeFormat = timeMessage.SendTimeFormat;
                message.SetCommandName("Add Time Message");
                message.SetCommandGUID(timeMessage.CommandGuid);
                SendData(message, 0);
            }
            catch { }
        }
        /// <summary>
        /// Both GUIDs come from the caller; no other field is set.
        /// </summary>
        public void DeleteTimeMessage(string timeMessage,string cmdGuid)
        {
            TimeMessageBusinessData message = new TimeMessageBusinessData();
            message.TimeMessageGuid = timeMessage;
            message.SetCommandGUID(cmdGuid);
            message.SetCommandName("Delete Time Message");
            SendData(message, 0);
        }
        /// <summary>
        /// Makes the same copy as AddTimeMessage but without a try, so exceptions, including one
        /// from a null argument, reach the caller.
        /// </summary>
        public void UpdateTimeMessage(ITimeMessage timeMessage)
        {
            TimeMessageBusinessData message = new TimeMessageBusinessData();
            message.CommandGuid = timeMessage.CommandGuid;
            message.MessageContent = timeMessage.MessageContent;
            message.RadioGuidList = timeMessage.RadioGuidList;
            message.SendMode = timeMessage.SendMode;
            message.SendTime = timeMessage.SendTime;
            message.TimeMessageGuid = timeMessage.TimeMessageGuid;
            message.SendTimeFormat = timeMessage.SendTimeFormat;
            message.SetCommandName("Update Time Message");
            message.SetCommandGUID(timeMessage.CommandGuid);
            SendData(message, 0);
        }

        /// <summary>
        /// Copies the telemetry fields. The command GUID is set only through the CommandGuid
        /// property; there is no SetCommandGUID call. Exceptions, including one from a null
        /// argument, are swallowed, and nothing is sent.
        /// </summary>
        public void AddTelemetry(ITelemetry telemetry)
        {
            try
            {
                TelemetryDataBusinessData telemetryData = new TelemetryDataBusinessData();
                telemetryData.CommandGuid = telemetry.CommandGuid;
                telemetryData.TelemetryGuid = telemetry.TelemetryGuid;
                telemetryData.Action = telemetry.Action;
                telemetryData.Direction = telemetry.Direction;
                telemetryData.Description = telemetry.Description;
                telemetryData.SetCommandName("Add Telemetry");
                SendData(telemetryData, 0);
            }
            catch { }
        }
        /// <summary>
        /// Both GUIDs come from the caller, and the command GUID again goes only through the
        /// CommandGuid property.
        /// </summary>
        public void DeleteTelemetry(string telemetryGuid,string cmdGuid)
        {
            TelemetryDataBusinessData telemetry = new TelemetryDataBusinessData();
            telemetry.TelemetryGuid = telemetryGuid;
            telemetry.CommandGuid = cmdGuid;
            telemetry.SetCommandName("Delete Telemetry");
            SendData(telemetry, 0);
        }
        /// <summary>
        /// Makes the same copy as AddTelemetry without a try, so a null argument throws to the
        /// caller.
        /// </summary>
        public void UpdateTelemetry(ITelemetry telemetry)
        {
            TelemetryDataBusinessData telemetryData = new TelemetryDataBusinessData();
            telemetryData.CommandGuid = telemetry.CommandGuid;
            telemetryData.Action = telemetry.Action;
            telemetryData.Direction = telemetry.Direction;
            telemetryData.Description = telemetry.Description;
            telemetryData.TelemetryGuid = telemetry.TelemetryGuid;
            telemetryData.SetCommandName("Update Telemetry");
            SendData(telemetryData, 0);
        }
        

        /// <summary>
        /// 添加EncryptInfoBusinessData
        /// </summary>
        /// <param name="encrypt"></param>
        public void AddEncrypt(IEncrypt encrypt)
        {
            // The IEncrypt object is attached as is, and its CommandGuid becomes the command GUID.
            // A null argument throws inside the try and is swallowed.
            try
            {
                EncryptInfoBusinessData encryptData = new EncryptInfoBusinessData();
                encryptData.Encrypt = encrypt;
                encryptData.SetCommandGUID(encrypt.CommandGuid);
                encryptData.SetCommandName("Add Encrypt Key");
                SendData(encryptData, 0);
            }
            catch
            { }
        }
        /// <summary>
        /// 移除EncryptInfoBusinessData
        /// </summary>
        /// <param name="encryptGuid"></param>
        /// <param name="cmdGuid"></param>
        public void DeleteEncrypt(string encryptGuid, string cmdGuid)
        {
            try
            {
                EncryptInfoBusinessData encrypt = new EncryptInfoBusinessData();
                encrypt.SetCommandGUID(cmdGuid);
                encrypt.SetCommandName("Delete Encrypt Key");
                // Delete needs only the key GUID, so a new Encrypt carries it in the same Encrypt
                // property that the add and update requests fill.
                encrypt.Encrypt = new Encrypt();
                encrypt.Encrypt.Guid = encryptGuid;
                SendData(encrypt, 0);
            }
            catch
            { }
        }
        /// <summary>
        /// 修改EncryptInfoBusinessData
        /// </summary>
        /// <param name="encrypt"></param>
        public void UpdateEncrypt(IEncrypt encrypt)
        {
            // Works like AddEncrypt, including swallowing any exception.
            try
            {
                EncryptInfoBusinessData encryptData = new EncryptInfoBusinessData();
                encryptData.Encrypt = encrypt;
                encryptData.SetCommandGUID(encrypt.CommandGuid);
                encryptData.SetCommandName("Update Encrypt Key");
                SendData(encryptData, 0);
            }
            catch
            { }
        }

        #endregion

        /// <summary>
        /// Replaces the center that SendData forwards to.
        /// </summary>
        public void SetBusinessCenter(IBusinessCenter pCenter)
        {
            this._pCenter = pCenter;
        }

        /// <summary>
        /// Forwards the data and socket type to the center unchanged. Every call in this class
        /// passes 0 for the socket type.
        /// </summary>
        public void SendData(IBusinessData pObj, int socketTpye)
        {
            if (this._pCenter != null)
            {
                this._pCenter.SendBusinessData(pObj, socketTpye);
            }
        }
    }
}

/*
 * Routes incoming dispatch business data to handlers that update shared device, dispatcher,
 * account and call state and then notify a dispatch sink. ProcessBusinessData wraps each item in a
 * SegMessage tagged with its command name and passes it to the shared MessageProcesser.
 * OnMessageProcess, the IMessageProcess entry point, finds the handler registered for that command
 * name in a table the constructor fills. Handlers read and write process-wide singletons such as
 * EquipmentList, OnlineDispatcherList and the call session lists, and then call the
 * IDispatchBusinessSink given to SetBusinessSink. That sink therefore has to be set before any
 * handler that uses it runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BusinessCenter;
using BasicDataContainer;
using ClientConfig;
using ControlFactroy;
using MessageCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// Each handler casts SegMessage.Message to the payload type it expects, and with as a payload
    /// of another type becomes null. Handlers return a bool, but OnMessageProcess discards it, so
    /// returning false has no effect beyond ending the handler early.
    /// </summary>
    public class DispatchBusinessProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Business processing flow message member variable.
        /// </summary>
        private IDispatchBusinessSink _pSink;

        /// <summary>
        /// Collection of message processing mapping functions item member variable.
        /// </summary>
        private Dictionary<string, Func<SegMessage, bool>> _messageProcessList = new Dictionary<string, Func<SegMessage, bool>>();

        /// <summary>
        /// Class name prefix used in log entries.
        /// </summary>
        private string className = "DispatchPlugin.DispatchBusinessProcessor.";

        /// <summary>
        /// Constructor function.
        /// </summary>
        public DispatchBusinessProcessor()
        {
            // Keys must match the command name exactly under the dictionary's default
            // case-sensitive string comparison. Each key may be added only once, because
            // Dictionary.Add throws ArgumentException on a duplicate, which would make
            // construction fail.
            _messageProcessList.Add("Switch Channel ACK", MessageProcess_SwitchChannelACK);
            _messageProcessList.Add("Switch Channel", MessageProcess_SwitchChannel);
            _messageProcessList.Add("Master Radio Status", MessageProcess_MasterRadioStatus);
            _messageProcessList.Add("Device Status", MessageProcess_DeviceStatus);

            _messageProcessList.Add("Dispatcher Status", MessageProcess_DispatcherStatus);
            // Add and Update share one handler, so the sink receives the same OnMasterInfoChange
            // call for both. Deletion goes to a separate handler that reads a single GUID.
            _messageProcessList.Add("Add Master Radio", MessageProcess_UpdateMasterRadio);
            _messageProcessList.Add("Update Master Radio", MessageProcess_UpdateMasterRadio);
            _messageProcessList.Add("Delete Master Radio", MessageProcess_DeleteMasterRadio);

            // All three group commands reach one handler, which passes message.CommandName on to
            // the sink, so the sink rather than this class tells Add, Delete and Update apart. The
            // device, logic group, relationship and audio link blocks below follow the same
            // pattern.
            _messageProcessList.Add("Add Group", MessageProcess_UpdateGroup);
            _messageProcessList.Add("Delete Group", MessageProcess_UpdateGroup);
            _messageProcessList.Add("Update Group", MessageProcess_UpdateGroup);

            _messageProcessList.Add("Add Device", MessageProcess_UpdateDevice);
            _messageProcessList.Add("Delete Device", MessageProcess_UpdateDevice);
            _messageProcessList.Add("Update Device", MessageProcess_UpdateDevice);

            // Only Update and Add are registered for mute groups. A Delete MuteGroup command finds
            // no entry and is ignored by OnMessageProcess.
            _messageProcessList.Add("Update MuteGroup", MessageProcess_UpdateMuteGroup);
            _messageProcessList.Add("Add MuteGroup", MessageProcess_UpdateMuteGroup);

            _messageProcessList.Add("Add Logic Group", MessageProcess_UpdateLogicGroup);
            _messageProcessList.Add("Delete Logic Group", MessageProcess_UpdateLogicGroup);
            _messageProcessList.Add("Update Logic Group", MessageProcess_UpdateLogicGroup);

            _messageProcessList.Add("Add Logic Group relationship", MessageProcess_UpdateLogicGrouprelationship);
            _messageProcessList.Add("Delete Logic Group relationship", MessageProcess_UpdateLogicGrouprelationship);
            _messageProcessList.Add("Update Logic Group relationship", MessageProcess_UpdateLogicGrouprelationship);

            _messageProcessList.Add("Add AudioLink", MessageProcess_UpdateAudioLink);
            _messageProcessList.Add("Delete AudioLink", MessageProcess_UpdateAudioLink);
            _messageProcessList.Add("Update AudioLink", MessageProcess_UpdateAudioLink);
            // AudioLink Active Status reuses the sink's audio link sync method, but its payload
            // holds a single AudioLinkActiveStatusData rather than a list.
            _messageProcessList.Add("AudioLink Active Status", MessageProcess_AudioLinkActiveStatus);   
     
            _messageProcessList.Add("Update Account", MessageProcess_UpdateAccount);
            _messageProcessList.Add("Update Account CallID", MessageProcess_UpdateAccountCallID);

            _messageProcessList.Add("RTP Port Response", MessageProcess_RTPPortResponse);

            // Call responses and call requests use separate handlers. The two request handlers,
            // and the SIP handlers below, first check a permission on the logged-in account and
            // drop the message when it is missing.
            _messageProcessList.Add("Send Call Response", MessageProcess_SendCallResponse);
            _messageProcessList.Add("Cancel Call Response",MessageProcess_CancelCallResponse);
            _messageProcessList.Add("Send Call Request", MessageProcess_SendCallRequest);
            _messageProcessList.Add("Cancel Call Request", MessageProcess_CancelCallRequest);
            _messageProcessList.Add("Call Status Report", MessageProcess_CallStatusReport);
            _messageProcessList.Add("Call Status Monitor", MessageProcess_CallStatusMonitor);

            _messageProcessList.Add("SIP Call Convert Request Response", MessageProcess_SIPCallConvertRequestResponse);
            _messageProcessList.Add("SIP Call PTT Up Response", MessageProcess_SIPCallPTTUpResponse);
            _messageProcessList.Add("SIP Call Status Report", MessageProcess_SIPCallStatusReport);
            _messageProcessList.Add("SIP Call Status Monitor", MessageProcess_SIPCallStatusMonitor);

            _messageProcessList.Add("SIP Phone Report", MessageProcess_SIPPhoneReport);

            _messageProcessList.Add("GPS Command Response", MessageProcess_GPSCommandResponse);
            _messageProcessList.Add("GPS Data Report", MessageProcess_GPSDataReport);

            _messageProcessList.Add("Wakeup Response", MessageProcess_WakeupResponse);

            _messageProcessList.Add("ResourceTreeViewFold", MessageProcess_ResourceTreeViewFold);
            _messageProcessList.Add("SocketDisconnect", MessageProcess_SocketDisconnect);
            _messageProcessList.Add("ReReceiveDataFinish", MessageProcess_ReReceiveDataFinish);
            _messageProcessList.Add("Remote monitor request ACK", MessageProcess_RemoteMonitorRequestACK);
            _messageProcessList.Add("Alert Call Request ACK", MessageProcess_AlertCallRequestACK);

            _messageProcessList.Add("AudioLinkEditFinish", MessageProcess_AudioLinkEditFinish);

            _messageProcessList.Add("Geofencing Alarm Report", MessageProcess_GeofencingAlarmReport);

            _messageProcessList.Add("Over Speed Alarm Report", MessageProcess_OverSpeedAlarmReport);
            // The query response carries a list, so it maps to a handler that loops over every
            // entry, while the report above carries one radio.
            _messageProcessList.Add("Query Over Speed Alarm Response", MessageProcess_OverSpeedAlarmList);

            // Broadcast sets the radio's EmgAlarm status to 1 and Unlock sets it to 0. Both find
            // the radio by a radio ID parsed from a string.
            _messageProcessList.Add("Emergency Alarm Broadcast", MessageProcess_EmergencyAlarmBroadcast);
            _messageProcessList.Add("Emergency Alarm Unlock", MessageProcess_EmergencyAlarmUnlock);
            _messageProcessList.Add("SettingFileEdit", MessageProcess_SettingFileEdit);
            _messageProcessList.Add("PressKeyBoard", MessageProcess_PressKeyBoard);
            _messageProcessList.Add("CurrentPluginEvent", MessageProcess_CurrentPluginEvent);
            _messageProcessList.Add("GPSPluginClickMenu", MessageProcess_GPSPluginClickMenu);
            _messageProcessList.Add("CallPanelCloseEvent", MessageProcess_CallPanelCloseEvent);
            _messageProcessList.Add("MainMuteCallPanel", MessageProcess_MainMuteCallPanel);

            _messageProcessList.Add("LanguageChange", MessageProcess_LanguageChange);

            // Emergency Alarm List changes state only for the initial query; see its handler.
            _messageProcessList.Add("Emergency Alarm List", MessageProcess_EmergencyAlarmList);
            // Both TP commands carry a TelemeteryReponseBusinessData and differ only in which sink
            // method they call.
            _messageProcessList.Add("TP RemoteCtrl Response", MessageProcess_TPRemoteCtrlResponse);
            _messageProcessList.Add("TP StdStatus Report", MessageProcess_TPStdStatusReport);
            _messageProcessList.Add("AirConfigReply", MessageProcess_AirConfigReply);
            _messageProcessList.Add("GPSPluginTelemetryCommand", MessageProcess_GPSPluginTelemetryCommand);
            _messageProcessList.Add("CallInfoUpdate",MessageProcess_CallInfoUpdate);
        }

        /// <summary>
        /// Data push message function.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)
        {
            // Null data is dropped here without logging, so nothing is queued for it.
            if (pData != null)
            {
                // The command name becomes SegMessage.CommandName, which is the key
                // OnMessageProcess uses to pick a handler.
                string cmd = pData.GetCommandName();
                
                SegMessage segMessage = new SegMessage(cmd, pData);
                
                // This instance goes with the message as its IMessageProcess receiver. No handling
                // happens here; the handling is done in OnMessageProcess.
                MessageProcesser.GetInstance.PushMessage(this, segMessage, true);
            }
        }

        /// <summary>
        /// Message process function.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        { 
            try
            {
                // Commands with no entry in the table fall through silently. For example, a Delete
                // MuteGroup command is neither handled nor logged.
                string key = message.CommandName;

                if (_messageProcessList.ContainsKey(key))
                {
                    Func<SegMessage, bool> messageFunc = _messageProcessList[key];
                    // The handler's bool result is ignored, so false and true returns are treated
                    // alike.
                    messageFunc(message);
                }
            }
            catch (Exception ex)
            {
                // An exception from any handler is caught here, for example a FormatException from
                // int.Parse on a radio ID. It is logged with its message and stack trace at level
                // 0 and does not leave this method.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMessageProcess", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The business treatment of the channel switch response function.
        /// </summary>
        private bool MessageProcess_SwitchChannelACK(SegMessage message)
        {
            SwitchChannelACKBusinessData c = message.Message as SwitchChannelACKBusinessData;
            if (c == null)
            {
                // When the payload is not SwitchChannelACKBusinessData, the handler returns false
                // and nothing is updated or notified.
                return false;
            }
            int result = c.Result;
            IDMRDigitMaster mast = (EquipmentList.GetIntance.GetEquipment(c.MasterGUID) as IDMRDigitMaster); 
            // The master's current zone and channel change only when the lookup found a digital
            // master and Result is 0. Any other result leaves them as they were.
            if (mast != null && result == 0)
            {
                mast.CurrentChannelID = c.CurrentChannelID;
                mast.CurrentZoneID = c.CurrentZoneID;
            }
            // The sink is told in every case, including a failed switch or an unknown master, and
            // it receives the raw result code. The master type is always DigitMaster here.
            _pSink.OnSwitchChannel(c.CurrentZoneID, c.CurrentChannelID, result, c.MasterGUID, MasterType.DigitMaster, false);
            return true;
        }

        /// <summary>
        /// Server download master parameters operating procedures.
        /// </summary>
        private bool MessageProcess_SwitchChannel(SegMessage message)
        {
            SwitchChannelBusinessData c = message.Message as SwitchChannelBusinessData;
            if (c != null)
            {
                // Unlike the ACK, a switch pushed from the server also replaces the master's mode
                // and the channel list for the zone. The sink is told only when the master exists,
                // with result 0 and the mode from the message.
                IDMRDigitMaster masterradio = EquipmentList.GetIntance.GetEquipment(c.MasterGUID) as IDMRDigitMaster;
                if (masterradio != null)
                {
                    masterradio.CurrentChannelID = c.ChannelID;
                    masterradio.CurrentZoneID = c.ZoneID;
                    masterradio.Mode = c.Mode;
                    masterradio.SetZone(c.ZoneID, c.Channels);
                    _pSink.OnSwitchChannel(c.ZoneID, c.ChannelID, 0, c.MasterGUID, c.Mode, false);
                }
            }

            return true;
        }

        /// <summary>
        /// Down-line treatment of master device operations function.
        /// </summary>
        private bool MessageProcess_MasterRadioStatus(SegMessage message)
        {
            // Blocks the handling thread for one second before the status is read and applied.
            System.Threading.Thread.Sleep(1000);
            MasterRadioStatusBusinessData p = message.Message as MasterRadioStatusBusinessData;
            if (p != null)
            {
                string masterGUID = p.MasterGUID;
                int onlineStatus = p.StatusOnline;
                string sn = p.SN;
                string fir = p.Firmware;

                // The lookup is by master GUID, so an unknown GUID means no state change and no
                // sink call.
                IDMRMaster masterRadio = (EquipmentList.GetIntance.GetEquipment(masterGUID) as IDMRMaster);
                if (masterRadio != null)
                {
                    // The online value is stored under the Online status key, the same key that
                    // the device status handler reads for radios.
                    masterRadio.SetStatus("Online", onlineStatus);
                    masterRadio.SetMasterSN(sn);
                    masterRadio.SetFirmware(fir);
                    _pSink.OnMasterRadioStatusChange(p.MasterGUID, onlineStatus);
                }
            }

            return true;
        }

        /// <summary>
        /// The device status to change the business process function.
        /// </summary>
        private bool MessageProcess_DeviceStatus(SegMessage message)
        {
            DeviceStatusBusinessData l = message.Message as DeviceStatusBusinessData;
            if (l != null)
            {
                // This variable holds the radio's GUID from the message. It is used both for the
                // lookup and as the radio identity sent to the sink.
                string copyLoginMasterGUID = l.RadioGUID;
                string masterRadioGUID = l.MasterGUID;
                Dictionary<string, int> radioStatus = l.GetRadioStatus();
                IDMRRadio radio = (EquipmentList.GetIntance.GetEquipment(copyLoginMasterGUID) as IDMRRadio);
                if (radio != null)
                {
                    string setMasterGUID = radio.GetLoginMasterGUID();
                    // The radio's login master is replaced with the master GUID from the message
                    // before any of its statuses change.
                    radio.SetLoginMasterGUID(masterRadioGUID);                   
                    // A value of -1 marks that the message carried no Online entry, and it stays
                    // -1 unless the loop below sees that key.
                    int onlineStatus = -1;
                    bool istracking = radio.IsTracking;
                    // The Online status is read before the loop overwrites it. This lets the
                    // tracking check tell a change to online apart from a radio that was already
                    // online.
                    int connectStatus = radio.GetStatus("Online");
                    foreach(KeyValuePair<string,int> keyvalue in radioStatus)
                    {
                        // Every status pair in the message is copied onto the radio, not just
                        // Online. Keys that are not in the message keep their old values.
                        radio.SetStatus(keyvalue.Key, keyvalue.Value );
                        if (keyvalue.Key == "Online")
                        {
                            onlineStatus = keyvalue.Value;
                        }                      
                    }
                    
                    // GPS tracking is resent only when the radio changes from offline to online
                    // while tracking is on. Example: stored Online is 0, the message has Online 1,
                    // IsTracking is true and GPSType is 0, which calls OnSendTrackingGps; any
                    // nonzero GPSType uses the quick variant instead. A radio already at Online 1
                    // triggers nothing.
                    if (istracking && onlineStatus == 1)
                    {
                        if (connectStatus == 0)
                        {
                            int isQuickTracking = radio.GetStatus("GPSType");

                            if (isQuickTracking == 0)
                            {
                                _pSink.OnSendTrackingGps(copyLoginMasterGUID);
                            }
                            else
                            {
                                _pSink.OnSendTrackingQuickGps(copyLoginMasterGUID);
                            }
                        }
                    }

                    // After the update, a radio whose Online status is 0 also has its orientation
                    // and busy flags cleared.
                    int currenOnlineStatus = radio.GetStatus("Online");
                    if (currenOnlineStatus == 0)
                    {
                        radio.SetStatus("Online", 0);
                        radio.IsOrientation = false;
                        radio.IsBusy = false;
                    }

                    // Reports the message's Online value when present and otherwise the radio's
                    // stored one. For example, a message with only a GPSType entry reports
                    // whatever Online value the radio already had.
                    currenOnlineStatus = onlineStatus == -1 ? currenOnlineStatus : onlineStatus;

                    _pSink.OnDeviceStatusChange(masterRadioGUID, copyLoginMasterGUID, currenOnlineStatus, l.IsSuccess);
                }
            }
            return true;
        }

        /// <summary>
        /// The dispatcher state change business process function.
        /// </summary>
        private bool MessageProcess_DispatcherStatus(SegMessage message)
        {
            DispatcherStatusBusinessData d = message.Message as DispatcherStatusBusinessData;
            if (d != null)
            {
                string  userName = d.UserName;
                string copyDispatcherGUID = d.DispatcherGUID;
                // Only StatusOnline 1 counts as logged in, and any other value removes the
                // dispatcher from the online list.
                bool isLoginIn = d.StatusOnline == 1 ? true : false;
                if (isLoginIn)
                {
                    // A new OnlineDispatcher entry is built from the message fields and appended
                    // to the shared online list.
                    OnlineDispatcher onlineDispatcher = new OnlineDispatcher();
                    onlineDispatcher.DispatcherGUID = copyDispatcherGUID;

                    // Set the display name.
                    onlineDispatcher.DisplayName = d.DisplayName;
                    onlineDispatcher.UserName = d.UserName;
                    onlineDispatcher.PictureGuid = d.PictureGUID;
                    OnlineDispatcherList.GetIntance.AppendOnlineDispatcher(onlineDispatcher);

                    // When the dispatcher is the user configured in AppConfig, that user's picture
                    // GUID is also stored on EquipmentList.
                    if (userName == AppConfig.GetInstance.UserName)
                    {
                        EquipmentList.GetIntance.SetUserPictureGuid(d.PictureGUID);
                    }
                }
                else
                {
                    OnlineDispatcherList.GetIntance.DeleteOnlineDispatcher(copyDispatcherGUID);
                }

                // The sink is told in both cases and receives the raw StatusOnline value rather
                // than the bool.
                _pSink.OnDispatcherStatusChange(copyDispatcherGUID, d.StatusOnline, userName);
            }
            return true;
        }

        /// <summary>
        /// Update the master business process function.
        /// </summary>
        private bool MessageProcess_UpdateMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData m = message.Message as DMRMasterListBusinessData;
            if (m != null)
            {
                // Each master in the list gets its own OnMasterInfoChange call. This handler does
                // not write to EquipmentList itself.
                List<IDMRMaster> masterRadioList = m.GetMasterList();
                foreach (IDMRMaster masterTmp in masterRadioList)
                {
                    _pSink.OnMasterInfoChange(masterTmp);
                }
            }
            return true;
        }

        /// <summary>
        /// Delete the master business process function.
        /// </summary>
        private bool MessageProcess_DeleteMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData m = message.Message as DMRMasterListBusinessData;
            if (m != null)
            {
                // Only the single deleteMasterGuid field is passed on, and no master list is read
                // from the payload.
                _pSink.OnMasterInfoDelete(m.deleteMasterGuid);
            }
            return true;
        }

        /// <summary>
        /// The synchronization operation of the group business process function.
        /// </summary>
        private bool MessageProcess_UpdateGroup(SegMessage message)
        {
            // Pauses half a second before reading the payload. The same 500 ms wait starts the
            // group, mute group, device, logic group, relationship and audio link handlers.
            System.Threading.Thread.Sleep(500);
            GroupListBusinessData g = message.Message as GroupListBusinessData;
            if (g != null)
            {
                // A null list is skipped. Otherwise each group's GUID and radio ID go to the sink
                // together with the command name.
                List<IDMRGroup> groupList = g.GetGroupList();
                if (groupList != null)
                {
                    foreach (IDMRGroup group in groupList)
                    {
                        _pSink.TalkGroupSynchronizeOperate(group.GetEquipmentGUID(), message.CommandName, group.GetRadioID());
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        ///  The synchronization operation of the muteGroup business process.
        /// </summary>
        private bool MessageProcess_UpdateMuteGroup(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            MuteGroupListBusinessData data = message.Message as MuteGroupListBusinessData;
            if (data == null)
            {
                return false;
            }

            // Each entry passes its GUID, its groups and its enable flag, so the sink receives the
            // full membership for each mute group entry.
            List<MuteGroupBusinessData> muteGroupList = data.GetGroupList();
            if (muteGroupList != null)
            {
                foreach (MuteGroupBusinessData group in muteGroupList)
                {
                    _pSink.MuteGroupSynchronizeOperate(group.GetEquipmentGUID(), message.CommandName, group.GetGroups(), group.GetEnableFlag());
                }
            }

            return true;
        }

        /// <summary>
        ///  The synchronization operation of the device business process.
        /// </summary>
        private bool MessageProcess_UpdateDevice(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            DeviceListBusinessData d = message.Message as DeviceListBusinessData;
            if (d != null)
            {
                // Only the device GUID and the command name reach the sink; the handler passes no
                // other device fields.
                List<IDMRRadio> deviceList = d.GetDeviceList();
                foreach (IDMRRadio device in deviceList)
                {
                    _pSink.DeviceSynchronizeOperate(device.GetEquipmentGUID(), message.CommandName);
                }
            }
            return true;
        }

        /// <summary>
        ///  The synchronization operation of the logicGroup business process function.
        /// </summary>
        private bool MessageProcess_UpdateLogicGroup(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            LogicGroupListBusinessData l = message.Message as LogicGroupListBusinessData;
            if (l != null)
            {
                List<ILogicGroup> LogicGroupList = l.GetLogicGroupList();
                if (LogicGroupList != null)
                {
                    foreach (ILogicGroup logicgroup in LogicGroupList)
                    {
                        // The parent logic group GUID is passed with each group's own GUID.
                        _pSink.LogicGroupSynchronizeOperate(logicgroup.GetEquipmentGUID(), logicgroup.GetParentLogicGroupGUID(), message.CommandName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///  The synchronization operation of the logicGroup relationship business process function.
        /// </summary>
        private bool MessageProcess_UpdateLogicGrouprelationship(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            LogicGroupListShipBusinessData l = message.Message as LogicGroupListShipBusinessData;
            if (l != null)
            {
                List<ILogicGrouprelationship> LogicGroupShipList = l.GetLogicGroupShipList();
                if (LogicGroupShipList != null)
                {
                    foreach (ILogicGrouprelationship logicgroupship in LogicGroupShipList)
                    {
                        // Each relationship pairs one logic group GUID with one device GUID, and
                        // both go to the sink with the command name.
                        _pSink.LogicGroupShipSynchronizeOperate(logicgroupship.GetLogicGroupGUID(), logicgroupship.GetDeviceGUID(), message.CommandName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The synchronization operation of the AudioLink business process function.
        /// </summary>
        private bool MessageProcess_UpdateAudioLink(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            AudioLinkListBusinessData a = message.Message as AudioLinkListBusinessData;
            if (a != null)
            {
                List<IAudioLink> audioLinkList = a.GetAudioLinkList();
                if (audioLinkList != null)
                {
                    foreach(IAudioLink audiolink in audioLinkList)
                    {
                        // Audio links are identified to the sink by their AudioLinkGuid property.
                        _pSink.AudioLinkSynchronizeOperate(audiolink.AudioLinkGuid, message.CommandName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles AudioLink Active Status. After the same 500 ms pause, it sends the one link's
        /// GUID and this command name to the audio link sync method.
        /// </summary>
        private bool MessageProcess_AudioLinkActiveStatus(SegMessage message)
        {
            System.Threading.Thread.Sleep(500);
            AudioLinkActiveStatusData data = message.Message as AudioLinkActiveStatusData;
            _pSink.AudioLinkSynchronizeOperate(data.AudioLinkGUID, message.CommandName);
            return true;
        }

        /// <summary>
        /// Handles Update Account CallID without reading the payload. It refreshes the sink's view
        /// of the logged-in user, then appends the shared UserAccountInfo from EquipmentList to
        /// UserAccountList.
        /// </summary>
        private bool MessageProcess_UpdateAccountCallID(SegMessage message)
        {
            _pSink.UpdateLoginUserInfo();
            UserAccountList.GetIntance.AppendUserAccountList(EquipmentList.GetIntance.UserAccountInfo);
            return true;
        }

        /// <summary>
        ///  The synchronization operation of the user's business process function.
        /// </summary>
        private bool MessageProcess_UpdateAccount(SegMessage message)
        {
            AccountListBusinessData u = message.Message as AccountListBusinessData;
            if (u == null)
            {
                return false;
            }

            // The logged-in user and other users are handled differently, matched by user name
            // against the name in AppConfig.
            List<IUserAccount> userAccountList = u.GetUserAccountList();
            if (userAccountList != null)
            {
                foreach (IUserAccount account in userAccountList)
                {
                    string userGuid = account.GetUserGUID();
                    string userName = account.GetUserName();
                    // Login to modify the information device management logic of the same user account functions.
                    if (userName.Equals(ClientConfig.AppConfig.GetInstance.UserName))
                    {
                        // For the logged-in user, the display name and call ID are written to the
                        // shared UserAccountInfo before the sink refreshes from it.
                        EquipmentList.GetIntance.UserAccountInfo.SetDisplayName(account.GetDisplayName());
                        EquipmentList.GetIntance.UserAccountInfo.SetCallID(account.GetCallID());
                        _pSink.UpdateLoginUserInfo();
                    }
                    else
                    {
                        // If the dispatcher:session list there is ,then modify the name of the dispatch notes and refresh tree map 
                        bool IsExitOnlineDispatcher = OnlineDispatcherList.GetIntance.IsExistOnlineDispatcher(account.GetUserGUID());
                        // Accounts of dispatchers who are not in the online list are skipped, and
                        // their changes are not stored here.
                        if (IsExitOnlineDispatcher == true)
                        {
                            OnlineDispatcher onlineDispatcher = new OnlineDispatcher();
                            onlineDispatcher.DispatcherGUID = account.GetUserGUID();
                            onlineDispatcher.DisplayName = account.GetDisplayName();
                            onlineDispatcher.UserName = account.GetUserName();
                            onlineDispatcher.PictureGuid = account.GetPictureGUID();
                            // The rebuilt entry carries the account's current display name and
                            // picture GUID, and the sink is told the new display name.
                            OnlineDispatcherList.GetIntance.AppendOnlineDispatcher(onlineDispatcher);
                            _pSink.UpdateOnlineDispatcher(account.GetUserGUID(), account.GetDisplayName());
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Obtain the server's RTP port business process function.
        /// </summary>
        private bool MessageProcess_RTPPortResponse(SegMessage message)
        {
            RTPPortResponseBusinessData r = message.Message as RTPPortResponseBusinessData;
            if (r != null)
            {
                
                // All RTP values pass through unchanged: login type, server address, port, client
                // GUID and codec.
                _pSink.OnRTPPortResponse(r.LoginType, r.ServerRTPIP, r.ServerRTPPort, r.ClientGUID, r.CodecType);
            }
            return true;
        }

        private bool MessageProcess_SIPPhoneReport(SegMessage message)
        {
            SIPPhoneReportBusinessData business = message.Message as SIPPhoneReportBusinessData;
            if (business != null)
            {
                // Forwards the SIP phone registration details: the enable flag, the register
                // result and the user number.
                _pSink.OnSIPPhoneReport(business.Enable, business.RegisterResult, business.UserNumber);
            }
            return true;
        }

        /// <summary>
        /// Receive Call Response business process function.
        /// </summary>
        private bool MessageProcess_SendCallResponse(SegMessage message)
        {
            SendCallResponseBusinessData sendCallResponse = message.Message as SendCallResponseBusinessData;
            if (sendCallResponse != null)
            {
                // GlobalDispatch turns the address string into a uint before it reaches the sink.
                uint ipAddress = GlobalDispatch.GetInstance.IPToUInt32(sendCallResponse.IpAddress);
                // In the default unchecked context, the cast to ushort keeps only the low 16 bits
                // of the RTP port. A port of 5000 stays 5000, while 70000 would become 4464.
                _pSink.OnSendCallResponse(sendCallResponse.GetCommandGUID(), sendCallResponse.Result, sendCallResponse.SessionID, (ushort)sendCallResponse.RTPSendPort, ipAddress);

            }
            return true;
        }

        /// <summary>
        /// Cancel Call Response business process function.
        /// </summary>
        private bool MessageProcess_CancelCallResponse(SegMessage message)
        {
            CancelCallResponseBusinessData cancelCallResponse = message.Message as CancelCallResponseBusinessData;

            // Result arrives as a string and is parsed to int. A non-numeric value throws
            // FormatException, which OnMessageProcess logs.
            _pSink.OnCancelCallResponse(cancelCallResponse.GetCommandGUID(), int.Parse(cancelCallResponse.Result));

            return true;
        }

        /// <summary>
        /// Send Call Request business process function.
        /// </summary>
        private bool MessageProcess_SendCallRequest(SegMessage message)
        {
            // Without the Intercom permission, the incoming call request is dropped. True is still
            // returned, as for a handled message.
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("Intercom"))
            {
                return true;
            }
            SendCallRequestBusinessData sendCallRequest = message.Message as SendCallRequestBusinessData;
            //Display the intercom dialog box.
            _pSink.OnSendCallRequest(sendCallRequest.CallStatusParam);
            return true;
        }

        /// <summary>
        /// Cancel Call Request business process function.
        /// </summary>
        private bool MessageProcess_CancelCallRequest(SegMessage message)
        {
            // Uses the same Intercom check as the send request, so cancellations are dropped for
            // users without that permission.
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("Intercom"))
            {
                return true;
            }
            CancelCallRequestBusinessData cancelCallRequest = message.Message as CancelCallRequestBusinessData;
            _pSink.OnCancelCallRequest(cancelCallRequest.GetCommandGUID(), cancelCallRequest.SessionID, cancelCallRequest.RTPSendPort,
                                                    cancelCallRequest.IpAddress);
            return true;
        }

        /// <summary>
        /// Call status report of business process function.
        /// </summary>
        private bool MessageProcess_CallStatusReport(SegMessage message)
        {
            CallStatusReportBusinessData callStatusReport = message.Message as CallStatusReportBusinessData;
            // A null CallStatusParam is logged rather than forwarded; see OnCallStatusReport.
            OnCallStatusReport(callStatusReport);
            return true;
            
        }

        /// <summary>
        /// Call State Monitoring of business process function.
        /// </summary>
        private bool MessageProcess_CallStatusMonitor(SegMessage message)
        {
            CallStatusMonitorBusinessData callStatusMonitor = message.Message as CallStatusMonitorBusinessData;

            OnCallStatusMonitor(callStatusMonitor);
            
            return true;
            
        }

        /// <summary>
        /// The response business process function of the SIP call converted requests.
        /// </summary>
        private bool MessageProcess_SIPCallConvertRequestResponse(SegMessage message)
        {
            // Each of the four SIP call handlers requires the TelCall permission and drops the
            // message without it.
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("TelCall"))
            {
                return true;
            }
            SIPCallConvertRequestResponseBusiness sipCallVonverRequestAck = message.Message as SIPCallConvertRequestResponseBusiness;
            OnSipCallConverRequestAck(sipCallVonverRequestAck);
            return true;
            
        }

        /// <summary>
        /// Phone PTT response message business process functions.
        /// </summary>
        private bool MessageProcess_SIPCallPTTUpResponse(SegMessage message)
        {
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("TelCall"))
            {
                return true;
            }
            SIPCallPTTUpResponseBusiness sipCallPTTUpAck = message.Message as SIPCallPTTUpResponseBusiness;
            OnSipCallPTTUpAck(sipCallPTTUpAck);
            return true;
            
        }

        /// <summary>
        /// SIP Call Process Status Report business process function.
        /// </summary>
        private bool MessageProcess_SIPCallStatusReport(SegMessage message)
        {
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("TelCall"))
            {
                return true;
            }
            SIPCallStatusReportBusiness sipCallStatusReport = message.Message as SIPCallStatusReportBusiness;
            OnSipCallStatusReport(sipCallStatusReport);           
            return true;           
        }

        /// <summary>
        /// SIP Call Status Monitoring report service to deal with the function.
        /// </summary>
        private bool MessageProcess_SIPCallStatusMonitor(SegMessage message)
        {
            if (!EquipmentList.GetIntance.UserAccountInfo.GetPermissionByName("TelCall"))
            {
                return true;
            }
            // The monitor message reuses the SIPCallStatusReportBusiness payload type, and only
            // the sink method differs from the report handler.
            SIPCallStatusReportBusiness sipCallStatusReport = message.Message as SIPCallStatusReportBusiness;
            OnSipCallStatusMonitor(sipCallStatusReport);
            return true;
        }

        /// <summary>
        /// GPS Command Response message business process functions.
        /// </summary>
        private bool MessageProcess_GPSCommandResponse(SegMessage message)
        {
            GPSCommandResponseBusinessData gpsCommandResponse = message.Message as GPSCommandResponseBusinessData;

            // The radio ID in the response identifies the radio, and the radio's GUID is what the
            // sink uses to check the command.
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(gpsCommandResponse.RadioID);
            if ((radio != null) && (gpsCommandResponse != null))
            {
                // A response is applied only when its command GUID is the latest tracking command
                // the sink holds for this radio. A response that does not match is ignored.
                if (_pSink.IsLastGpsTrackingCommand(radio.GetEquipmentGUID(), gpsCommandResponse.GetCommandGUID()))
                {
                    OnGPSCommandResponse(gpsCommandResponse);
                }
            }

            return true;
        }

        /// <summary>
        /// GpsDataReport business process function.
        /// </summary>
        private bool MessageProcess_GPSDataReport(SegMessage message)
        {
            // The report payload is not read here; the sink is only notified.
            _pSink.OnGPSDataReport();
            return true;
        }

        /// <summary>
        /// Wakeup Response business message process function.
        /// </summary>
        private bool MessageProcess_WakeupResponse(SegMessage message)
        {
            WakeUpResponseBusinessData wakeupResponse = message.Message as WakeUpResponseBusinessData;
            // Null payloads are skipped inside OnWakeUpReponse.
            OnWakeUpReponse(wakeupResponse);
            return true;
        }

        /// <summary>
        /// Message process function,that folded the resource tree view.
        /// </summary>
        /// <param name="message">The business data message.</param>
        private bool MessageProcess_ResourceTreeViewFold(SegMessage message)
        {
            ResourceTreeViewBusinessData resource = message.Message as ResourceTreeViewBusinessData;
            _pSink.OnResourceTreeViewFold(resource.IsFold);
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of socket disconneced.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_SocketDisconnect(SegMessage message)
        {
            // Waits two seconds before telling the sink that the socket is down.
            System.Threading.Thread.Sleep(2000);
            _pSink.OnSocketDisconnect();
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of receiving resending data complete..
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_ReReceiveDataFinish(SegMessage message)
        {
            // The end of resent data is reported to the sink as a connected socket.
            _pSink.OnSocketConnected();
            return true;
        }

        /// <summary>
        /// Converts the string radio ID to int before passing on the remote monitor result. A
        /// non-numeric ID throws FormatException, which reaches OnMessageProcess.
        /// </summary>
        private void OnRemoteMonitorRequestACK(RemoteMonitorBusinessData remoteMonitor)
        {
            if (remoteMonitor != null)
            {
                int radioId = int.Parse(remoteMonitor.RadioID);
                _pSink.OnRemoteMonitorRequestACK(radioId, remoteMonitor.Result);
            }
        }

        /// <summary>
        /// Uses the same conversion and null skip as the remote monitor ACK, for alert call
        /// acknowledgements.
        /// </summary>
        private void OnAlertCallRequestACK(AlertCallBusiness alertCall)
        {
            if(alertCall != null)
            {
                int radioId = int.Parse(alertCall.RadioID);
                _pSink.OnAlertCallRequestACK(radioId, alertCall.Result);
            
            }
        }

        private bool MessageProcess_RemoteMonitorRequestACK(SegMessage message)
        {
            RemoteMonitorBusinessData remoteMonitor = message.Message as RemoteMonitorBusinessData;
            OnRemoteMonitorRequestACK(remoteMonitor);
            return true;
        }

        private bool MessageProcess_AlertCallRequestACK(SegMessage message)
        {
            AlertCallBusiness alertCall = message.Message as AlertCallBusiness;
            OnAlertCallRequestACK(alertCall);
            return true;
        }

       /// <summary>
       /// Forwards a telemetry remote control result keyed by the target ID parsed to int.
       /// </summary>
       private bool MessageProcess_TPRemoteCtrlResponse(SegMessage message)
        {
            TelemeteryReponseBusinessData business = message.Message as TelemeteryReponseBusinessData;
            if (business != null)
            {
                int deviceId = int.Parse(business.TargetID);
                _pSink.OnTPRemoteCtrlResponse(deviceId, business.Result);
            }
            return true;
        }

        /// <summary>
        /// Uses the same payload type and parsing as the remote control response; only the sink
        /// method differs.
        /// </summary>
        private bool MessageProcess_TPStdStatusReport(SegMessage message)
        {
            TelemeteryReponseBusinessData business = message.Message as TelemeteryReponseBusinessData;
            if (business != null)
            {
                int deviceId = int.Parse(business.TargetID);
                _pSink.OnTPStdStatusReport(deviceId, business.Result);
            }
            return true;
        }

        /// <summary>
        /// Passes the radio ID, result and source to the sink unchanged.
        /// </summary>
        private bool MessageProcess_AirConfigReply(SegMessage message)
        {
            AirConfigBusinessData business = message.Message as AirConfigBusinessData;
            if (business != null)
            {
                int radioID = business.RadioID;
                int result = business.Result;
                int source = business.Source;
                _pSink.OnAirConfigReply(radioID, result, source);
            }
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of AudioLinkEditFinish.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_AudioLinkEditFinish(SegMessage message)
        {
            // Reads no payload; the sink is told only that the audio link edit finished.
            _pSink.OnAudioLinkEditFinish();
            return true;
        }

        /// <summary>
        /// Handles a geofencing alarm by waiting two seconds, finding the radio by its parsed ID
        /// and reporting it to the sink as online and successful. No status key on the radio is
        /// changed.
        /// </summary>
        private bool MessageProcess_GeofencingAlarmReport(SegMessage message)
        {
            System.Threading.Thread.Sleep(2000);
            GeofencingAlarmReportData report = message.Message as GeofencingAlarmReportData;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(report.RadioID));
            if (radio != null)
            { 
                // The lookup uses the radio ID, but the GUID reported is the one carried in the
                // report.
                _pSink.OnDeviceStatusChange(radio.GetLoginMasterGUID(), report.RadioGUID, 1, true);
            }
            return true;
        }

        /// <summary>
        /// Over speed reports wait two seconds and then set the radio's SpeedAlarm status from the
        /// report.
        /// </summary>
        private bool MessageProcess_OverSpeedAlarmReport(SegMessage message)
        {
            System.Threading.Thread.Sleep(2000);
            OverSpeedAlarmReport report = message.Message as OverSpeedAlarmReport;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(report.RadioID));
            if (radio != null)
            {
                // Only the exact string Alarm sets SpeedAlarm to 1. Any other status, including a
                // different letter case, sets it to 0.
                if (report.AlarmStatus == "Alarm")
                {
                    radio.SetStatus("SpeedAlarm", 1);
                }
                else
                {
                    radio.SetStatus("SpeedAlarm", 0);
                }
                // Online 1 and success true are always sent here, whatever Online status the radio
                // has stored.
                _pSink.OnDeviceStatusChange(radio.GetLoginMasterGUID(), report.RadioGUID, 1, true);
            }
            return true;
        }

        /// <summary>
        /// Applies the same SpeedAlarm rule to every entry of a query response, with no pause and
        /// one sink call per radio found. Unknown radio IDs are skipped.
        /// </summary>
        private bool MessageProcess_OverSpeedAlarmList(SegMessage message)
        {
            OverSpeedAlarmListResponse response = message.Message as OverSpeedAlarmListResponse;
            if (response != null)
            {
                foreach (OverSpeedAlarmInfo info in response.GetOverSpeedAlarmInfoList)
                {
                    IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(info.RadioID));
                    if (radio != null)
                    {
                        if (info.AlarmStatus == "Alarm")
                        {
                            radio.SetStatus("SpeedAlarm", 1);
                        }
                        else
                        {
                            radio.SetStatus("SpeedAlarm", 0);
                        }
                        _pSink.OnDeviceStatusChange(radio.GetLoginMasterGUID(), info.RadioGUID, 1, true);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// On an emergency alarm, the radio is flagged and reported online, and the sink then gets
        /// a GPS plugin menu call of type OutMap for it.
        /// </summary>
        private bool MessageProcess_EmergencyAlarmBroadcast(SegMessage message)
        {
            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(data.RadioID));
            if (radio != null)
            {  
                radio.SetStatus("EmgAlarm", 1);
                _pSink.OnDeviceStatusChange(radio.GetLoginMasterGUID(), radio.GetEquipmentGUID(), 1, true);
                // Passes screen index 0 and AppConfig's IsMapCenter as the last argument, where
                // the GPS plugin click path always passes true.
                _pSink.OnGPSPluginClickMenu(radio.GetEquipmentGUID(), ClickMenuType.OutMap, 0, AppConfig.GetInstance.IsMapCenter);
            }
            return true;
        }

        /// <summary>
        /// Clears EmgAlarm for the radio and reports it to the sink; no map call follows.
        /// </summary>
        private bool MessageProcess_EmergencyAlarmUnlock(SegMessage message)
        {
            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(data.RadioID));
            if (radio != null)
            {
                // Cancel the emergency alarm.
                radio.SetStatus("EmgAlarm", 0);
                _pSink.OnDeviceStatusChange(radio.GetLoginMasterGUID(), radio.GetEquipmentGUID(), 1, true);
            }
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of SettingFileEdit.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_SettingFileEdit(SegMessage message)
        {
            _pSink.OnSettingFileEdit();
            return true;

        }

        /// <summary>
        /// Message process function,that deals with the message of PressKey.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_PressKeyBoard(SegMessage message)
        {
            PressKeyBoardData keyBoardMessage = message.Message as PressKeyBoardData;

            if (keyBoardMessage != null)
            {
                // External PTT events carry only whether the key is down or up. Other key events
                // also pass the key data.
                if (keyBoardMessage.IsExternalPTT)
                {
                    _pSink.OnExternelPTTStatus(keyBoardMessage.IsKeyDown);
                }
                else
                {
                    _pSink.OnPressKeyBoard(keyBoardMessage.IsKeyDown, keyBoardMessage.KeyData);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of CurrentPluginEvent.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_CurrentPluginEvent(SegMessage message)
        {
            SendMessageBusinessData resource = message.Message as SendMessageBusinessData;

            if (resource != null)
            {
                // The comparison is case-sensitive, so only the exact plugin name Dispatch marks
                // this plugin as current.
                bool isCurrentPlugin = resource.CurrentPluginName.Equals("Dispatch") ? true : false;
                _pSink.OnSwitchCurrentPlugin(isCurrentPlugin);
            }
            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of GPSPluginClickMenu.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_GPSPluginClickMenu(SegMessage message)
        {
            GPSPluginClickMenuData theClickMenuData = message.Message as GPSPluginClickMenuData;

            if (theClickMenuData != null)
            {
                // The last argument is always true here, where the emergency alarm path passes
                // AppConfig's IsMapCenter instead.
                _pSink.OnGPSPluginClickMenu(theClickMenuData.equipmentGuid, theClickMenuData.menuType, theClickMenuData.ScreenIndex, true);

            }

            return true;
        }

        /// <summary>
        /// Forwards a telemetry command chosen in the GPS plugin, with its equipment GUID,
        /// telemetry value and screen index, and always passes true as the last argument.
        /// </summary>
        private bool MessageProcess_GPSPluginTelemetryCommand(SegMessage message)
        {
            BasicDataContainer.GpsClickTelemetry clickTelemetry = message.Message as BasicDataContainer.GpsClickTelemetry;

            if (clickTelemetry != null)
            {
                _pSink.OnGPSPluginClickTelemetry(clickTelemetry.EquipmentGuid, clickTelemetry.Telemetry, clickTelemetry.ScreenIndex, true);
            }

            return true;
        }

        /// <summary>
        /// Message process function,that deals with the message of CallPanelCloseEvent.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_CallPanelCloseEvent(SegMessage message)
        {
            CloseCallPanelData closeCallPanelMessage = message.Message as CloseCallPanelData;

            if (closeCallPanelMessage != null)
            {
                // If callSession is not an IMiniCallSession, the as cast yields null and the sink
                // receives null for it.
                IMiniCallSession callSession = closeCallPanelMessage.callSession as IMiniCallSession;
                _pSink.OnCloseCallPanelEvent(closeCallPanelMessage.masterGuid, closeCallPanelMessage.PanelType, closeCallPanelMessage.CallStatusParam,callSession);
            }

            return true;
        }

        /// <summary>
        /// The session Mute event
        /// </summary>
        private bool MessageProcess_MainMuteCallPanel(SegMessage message)
        {
            MainMuteCallPanelBusiness theMuteCallPanelData = message.Message as MainMuteCallPanelBusiness;

            if (theMuteCallPanelData != null)
            {
                // Applies the mute flag to every call panel that is in use; see MainMuteCallPanel.
                MainMuteCallPanel(theMuteCallPanelData.IsMute);
            }

            return true;
        }

        /// <summary>
        /// Message process function,that notifications language change.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_LanguageChange(SegMessage message)
        {
            _pSink.OnLanguageChange();
            return true;
        }

        /// <summary>
        /// Message process function,that obtains emergency alarm list.
        /// </summary>
        /// <param name="message">the business data message.</param>
        private bool MessageProcess_EmergencyAlarmList(SegMessage message)
        {
            EmgAlarmListData data = message.Message as EmgAlarmListData;
            if (data != null)
            {
                // Only the initial query sets alarm flags, so later list responses are received
                // and have no effect.
                if (data.IsInitQuery)
                {
                    List<EmgAlarmInfo> emgAlarmList = data.GetEmgAlarmList();
                    foreach (EmgAlarmInfo emgAlarm in emgAlarmList)
                    {
                        string radioID = emgAlarm.RadioID;
                        IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioID));
                        if (radio != null)
                        {
                            // Listed radios get EmgAlarm 1. Radios missing from the list keep
                            // whatever flag they had, because nothing is cleared.
                            radio.SetStatus("EmgAlarm", 1);

                        }
                    }
                    // The resource tree is refreshed once after the whole list has been processed,
                    // not once per radio.
                    _pSink.UpdateTreeResource();
                }
                
            }
            return true;
        }
        
        /// <summary>
        /// Sets IsMute on every session in the normal, mini and popup call session lists whose
        /// panel status is not CallNot.
        /// </summary>
        private void MainMuteCallPanel(bool isMute)
        {
            // Any exception stops the remaining updates and is discarded without logging. Sessions
            // already changed stay changed.
            try
            {
                Dictionary<string, ICallSession> callSessionList = CallSessionList.GetIntance.GetCallSessionList();
                foreach (KeyValuePair<string, ICallSession> callSessionKeyValue in callSessionList)
                {
                    // Sessions whose panel is in the CallNot state are left unchanged.
                    if (callSessionKeyValue.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        callSessionKeyValue.Value.IsMute = isMute;
                    }
                }
                Dictionary<string, IMiniCallSession> smallcallSessionList = miniCallPanelList.GetIntance.GetMiniCallSession();
                foreach (KeyValuePair<string, IMiniCallSession> callSessionKeyValue in smallcallSessionList)
                {
                    if (callSessionKeyValue.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        callSessionKeyValue.Value.IsMute = isMute;
                    }
                }
                Dictionary<string, ICallSession> PopupcallSessionList = PopUpCallPanelList.GetIntance.GetPopUpCallSessionList();
                foreach (KeyValuePair<string, ICallSession> callSessionKeyValue in PopupcallSessionList)
                {
                    if (callSessionKeyValue.Value.CallPanelStatus != CallPanelStatus.CallNot)
                    {
                        callSessionKeyValue.Value.IsMute = isMute;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The operation of the SIP call PTT up response message. 
        /// </summary>
        private void OnSipCallPTTUpAck(SIPCallPTTUpResponseBusiness sipCallPTTUpAck)
        {
            // Null responses are skipped; otherwise the command GUID and the result go to the
            // sink.
            if (sipCallPTTUpAck != null)
            {
                _pSink.OnSipCallPTTUpAck(sipCallPTTUpAck.GetCommandGUID(), sipCallPTTUpAck.Result);
            }
        }

        /// <summary>
        /// The operation of the SIP call converted requests response message.
        /// </summary>
        private void OnSipCallConverRequestAck(SIPCallConvertRequestResponseBusiness sipCallVonverRequestAck)
        {
            if (sipCallVonverRequestAck != null)
            {
                _pSink.OnSipCallConverRequestAck(sipCallVonverRequestAck.GetCommandGUID(), sipCallVonverRequestAck.Result);
            }
        }

        /// <summary>
        /// Operation of SIP call status report.
        /// </summary>
        private void OnSipCallStatusReport(SIPCallStatusReportBusiness sipCallStatusReport)
        {
            if (sipCallStatusReport != null)
            {
                _pSink.OnSipCallStatusReport(sipCallStatusReport.ReceiverAlias, sipCallStatusReport.CallStatusParam);
            }
        }

        /// <summary>
        /// Operation of the SIP call status monitor.
        /// </summary>
        private void OnSipCallStatusMonitor(SIPCallStatusReportBusiness sipCallStatusReport)
        {
            if (sipCallStatusReport != null)
            {
                _pSink.OnSipCallStatusMonitor(sipCallStatusReport.ReceiverAlias, sipCallStatusReport.CallStatusParam);
            }
        }

        /// <summary>
        /// Operation of the call status report.
        /// </summary>
        private void OnCallStatusReport(CallStatusReportBusinessData callStatusReport)
        {
            // The report's parameter is forwarded only when present. A missing one is logged at
            // level 0 under this method's name.
            if (callStatusReport.CallStatusParam != null)
            {
                _pSink.OnCallStatusReport(callStatusReport.CallStatusParam);
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusReport", 0, "callStatusReport.CallStatusParam == null");
            }
        }

        /// <summary>
        /// Operation of the  call status monitor.
        /// </summary>
        private void OnCallStatusMonitor(CallStatusMonitorBusinessData callStatusMonitor)
        {
            // Follows the same rule as the call status report: forward when present, otherwise log
            // at level 0.
            if (callStatusMonitor.CallStatusParam != null)
            {
                _pSink.OnCallStatusMonitor(callStatusMonitor.CallStatusParam);
            }
            else
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnCallStatusMonitor", 0, "callStatusMonitor.CallStatusParam == null");
            }
        }

        /// <summary>
        /// Call status information update message process function.
        /// </summary>
        private bool MessageProcess_CallInfoUpdate(SegMessage message)
        {
            CallInfoUpdateBusinessData callInfoUpdateMessage = message.Message as CallInfoUpdateBusinessData;
            OnCallInfoUpdate(callInfoUpdateMessage);
            return true;
        }

        /// <summary>
        /// Call status information update operation function.
        /// </summary>
        private void OnCallInfoUpdate(CallInfoUpdateBusinessData callInfoUpdate)
        {
            // A null CallInfo is dropped without logging, unlike in the call status paths.
            if (callInfoUpdate.CallInfo != null)
            {
                _pSink.OnCallInfoUpdate(callInfoUpdate.CallInfo);
            }
        }

        /// <summary>
        /// GPS positioning command operation function.
        /// </summary>
        private void OnGPSCommandResponse(BusinessCenter.GPSCommandResponseBusinessData gpsCommandResponse)
        {
            if (gpsCommandResponse != null)
            {
                int result = gpsCommandResponse.Result;
                int radioID = gpsCommandResponse.RadioID;
                string masterGUID = gpsCommandResponse.MasterGUID;
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                
                string radioGUID = radio.GetEquipmentGUID();
                if (radio == null)
                {
                    return;
                }

                string responseCommand = gpsCommandResponse.ResponseCommand;
                // A non-zero result reverses the tracking flag. A start command sets IsTracking to
                // false and records the radio in TrackingRecordList; a stop command sets
                // IsTracking back to true.
                if (result != 0)
                {
                    if ((responseCommand == "GPS Tracking Start") ||
                        (responseCommand == "QuickGPS Tracking Start"))
                    {
                        radio.IsTracking = false;
                        TrackingRecordClass trackClass = new TrackingRecordClass(radioID, true, true);
                        TrackingRecordList.GetInstance.AddTrackingRadio(radioID, trackClass);
                    }
                    else if ((responseCommand == "GPS Tracking Stop") ||
                             (responseCommand == "QuickGPS Tracking Stop"))
                    {
                        radio.IsTracking = true;
                        // After a non-zero stop result, a radio shown on the map keeps a tracking
                        // record, and one not on the map has its record removed.
                        if (radio.IsOnShowMap)
                        {
                            TrackingRecordClass trackClass = new TrackingRecordClass(radioID, false, true);
                            TrackingRecordList.GetInstance.AddTrackingRadio(radioID, trackClass);
                        }
                        else
                        {
                            TrackingRecordList.GetInstance.DeleteTrackingRadio(radioID);
                        }
                    }
                }             
                // The sink hears every response whatever the result, and the reason text is then
                // logged at level 2.
                _pSink.OnGPSCommandResponse(radioGUID, responseCommand, result);
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatchPlugin", 2, gpsCommandResponse.Reason);
            }            
        }

        /// <summary>
        /// GpsDataReport operation function.
        /// </summary>
        private void OnGPSDataReport(GPSDataReportBusinessData gpsDataReport)
        {
            // Finds the radio by ID, waits one second and reports a GPS Data Query response with
            // result 0. Null data and unknown radios produce no call.
            if (gpsDataReport != null)
            {
                int radioID = gpsDataReport.RadioID;

                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                if (radio != null)
                {
                    System.Threading.Thread.Sleep(1000); 
                    string radioGUID = radio.GetEquipmentGUID();
                    _pSink.OnGPSCommandResponse(radioGUID, "GPS Data Query", 0);
                }
            }
        }

        /// <summary>
        /// Wakeup Response message process function.
        /// </summary>
        private void OnWakeUpReponse(WakeUpResponseBusinessData wakeUpReponse)
        {
            if (wakeUpReponse != null)
            {
                int radioID = wakeUpReponse.RadioID;
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioID);
                if (radio != null)
                { 
                    // Status and result pass through unchanged, with the radio identified by its
                    // GUID rather than its ID.
                    _pSink.OnWakeUpResponse(wakeUpReponse.MasterGUID, radio.GetEquipmentGUID(), wakeUpReponse.Status, wakeUpReponse.Result);
                }
            }
        }

        /// <summary>
        /// Set up a business processor.
        /// </summary>
        /// <param name="pSink">Business processor information.</param>
        public void SetBusinessSink(IDispatchBusinessSink pSink)
        {
            // Replaces the sink. Handlers read _pSink when they run, so messages handled after
            // this call go to the new sink.
            _pSink = pSink;
        }

        private void LanguageChange()
        { 
        
        }
    }
}

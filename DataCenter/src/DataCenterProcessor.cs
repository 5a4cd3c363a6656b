/*
 * Keeps the client-side stores of radios, groups, accounts, mail servers, audio links, time
 * messages, telemetry, dispatchers and encryption keys in step with server messages.
 * ProcessBusinessData wraps each incoming business object in a SegMessage named by its command and
 * queues it on the MessageProcesser singleton. The queued message comes back through
 * OnMessageProcess, which looks up a handler by command name and runs it. Handlers unpack the
 * typed payload and apply add, update or delete calls to the matching singleton store. For list
 * responses that arrive in pieces, the handler also sends a WaitingRequestData naming the original
 * command back to the business center once the last piece is stored.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using MessageCenter;
using BasicDataContainer;

namespace DataCenter
{
    /// <summary>
    /// Implements both sides of the queue: IBusinessProcessor receives data from the business
    /// center, and IMessageProcess receives the same data back from the message queue.
    /// </summary>
    public class DataCenterProcessor : IBusinessProcessor, IMessageProcess
    {
        /// <summary>
        /// Receives the WaitingRequestData completion notices and log calls. It stays null until
        /// SetBusinessCenter runs, so a last list piece or a null master list arriving earlier
        /// throws, and OnMessageProcess catches and reports the error.
        /// </summary>
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// The handler table is filled here, so messages can be dispatched as soon as the object
        /// exists, even before a business center is attached.
        /// </summary>
        public DataCenterProcessor()
        {
            RegisterMessageProcess();
        }

        /// <summary>
        /// Must be called before any list response's final piece is processed, because those
        /// handlers call back into this reference.
        /// </summary>
        public void SetBusinessCenter(IBusinessCenter pBusinessCenter)
        {
            _pBusinessCenter = pBusinessCenter;
        }

        /// <summary>
        /// Maps a command name to its handler. Matching is exact and case-sensitive on the
        /// SegMessage CommandName, so a name spelled differently from these keys is silently
        /// ignored by OnMessageProcess.
        /// </summary>
        Dictionary<string, Func<SegMessage, bool>> _ProcessFuncList = new Dictionary<string, Func<SegMessage, bool>>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so registering a command name
        /// twice makes the constructor fail. Each new command needs a distinct key string here and
        /// a handler with the Func&lt;SegMessage, bool&gt; shape.
        /// </summary>
        private void RegisterMessageProcess()
        {
            // Bulk list responses come first in the table. Their handlers raise the last-piece
            // completion notice, while the Add, Update and Delete handlers below apply single
            // edits without notifying.
            _ProcessFuncList.Add("Master Radio List", Process_MasterRadioList);
            _ProcessFuncList.Add("Group List", Process_GroupList);
            _ProcessFuncList.Add("MuteGroup List", Process_MuteGroupList);
            _ProcessFuncList.Add("Logic Group List", Process_LogicGroupList);
            _ProcessFuncList.Add("Device List", Process_DeviceList);
            _ProcessFuncList.Add("Account List", Process_AccountList);
            _ProcessFuncList.Add("Mail Server Query Response", Process_MailServerQueryResponse);
            _ProcessFuncList.Add("Update Mail Server", Process_UpdateMailServer);
            _ProcessFuncList.Add("AudioLink Query Response", Process_AudioLinkQueryResponse);
            _ProcessFuncList.Add("Time Message Query Response", Process_TimeMessageQueryResponse);
            _ProcessFuncList.Add("Add Time Message", Process_AddTimeMessage);
            _ProcessFuncList.Add("Delete Time Message", Process_DeleteTimeMessage);
            _ProcessFuncList.Add("Update Time Message", Process_UpdateTimeMessage);
            _ProcessFuncList.Add("Telemetry List Query Response", Process_TelemetryListQueryResponse);
            _ProcessFuncList.Add("Add Telemetry", Process_AddTelemetry);
            _ProcessFuncList.Add("Update Telemetry", Process_UpdateTelemetry);
            _ProcessFuncList.Add("Delete Telemetry", Process_DeleteTelemetry);
            _ProcessFuncList.Add("Add AudioLink", Process_AddAudioLink);
            _ProcessFuncList.Add("Delete AudioLink", Process_DeleteAudioLink);
            _ProcessFuncList.Add("Update AudioLink", Process_UpdateAudioLink);
            _ProcessFuncList.Add("AudioLink Active Status", Process_AudioLinkActiveStatus);
            _ProcessFuncList.Add("Online Dispatcher List", Process_OnlineDispatcherList);
            _ProcessFuncList.Add("Add Account", Process_AddAccount);
            _ProcessFuncList.Add("Delete Account", Process_DeleteAccount);
            _ProcessFuncList.Add("Update Account", Process_UpdateAccount);
            _ProcessFuncList.Add("Add Master Radio", Process_AddMasterRadio);
            _ProcessFuncList.Add("Delete Master Radio", Process_DeleteMasterRadio);
            _ProcessFuncList.Add("Update Master Radio", Process_UpdateMasterRadio);
            // Acknowledgements are registered like any other command so they are consumed by this
            // processor rather than ignored.
            _ProcessFuncList.Add("Master Radio Update Acknowledge", Process_MasterRadioUpdateAcknowledge);
            _ProcessFuncList.Add("Add Group", Process_AddGroup);
            _ProcessFuncList.Add("Delete Group", Process_DeleteGroup);
            _ProcessFuncList.Add("Update Group", Process_UpdateGroup);
            _ProcessFuncList.Add("Add MuteGroup", Process_AddMuteGroup);
            _ProcessFuncList.Add("Delete MuteGroup", Process_DeleteMuteGroup);
            _ProcessFuncList.Add("Update MuteGroup", Process_UpdateMuteGroup);
            _ProcessFuncList.Add("MuteGroup Edit Acknowledge", Process_MuteGroupEditAcknowledge);
            _ProcessFuncList.Add("Add Logic Group", Process_AddLogicGroup);
            _ProcessFuncList.Add("Delete Logic Group", Process_DeleteLogicGroup);
            _ProcessFuncList.Add("Update Logic Group", Process_UpdateLogicGroup);
            _ProcessFuncList.Add("Group Edit Acknowledge", Process_GroupEditAcknowledge);
            _ProcessFuncList.Add("Add Device", Process_AddDevice);
            _ProcessFuncList.Add("Delete Device", Process_DeleteDevice);
            _ProcessFuncList.Add("Update Device", Process_UpdateDevice);
            // Relationship lists are kept inside EquipmentList next to the logic groups
            // themselves, not in a store of their own.
            _ProcessFuncList.Add("Logic Group relationship List", Process_LogicGrouprelationshipList);
            _ProcessFuncList.Add("Add Logic Group relationship", Process_AddLogicGrouprelationship);
            _ProcessFuncList.Add("Update Logic Group relationship", Process_UpdateLogicGrouprelationship);
            _ProcessFuncList.Add("Delete Logic Group relationship", Process_DeleteLogicGrouprelationship);
            _ProcessFuncList.Add("Encrypt Key List Response", Process_EncryptListResponse);
            _ProcessFuncList.Add("Add Encrypt Key", Process_AddEncrypt);
            _ProcessFuncList.Add("Update Encrypt Key", Process_UpdateEncrypt);
            _ProcessFuncList.Add("Delete Encrypt Key", Process_DeleteEncypt);
        }

        /// <summary>
        /// Appends every key in the piece to the EncryptList singleton. When the piece is flagged
        /// as last, it tells the business center which command has finished loading. A payload of
        /// another type is ignored, and the method still returns true.
        /// </summary>
        private bool Process_EncryptListResponse(SegMessage message)
        {
            EncryptListBusinessData fData = message.Message as EncryptListBusinessData;
            if (fData != null)
            {
                List<IEncrypt> fEncryptKeyList = fData.GetEncryptList();
                foreach (IEncrypt fEncryptKey in fEncryptKeyList)
                {
                    EncryptList.GetIntance.AppendEncrypt(fEncryptKey);
                }
                if (fData.GetIsLastPiece())
                {
                    // The notice carries the fixed command name "WaitingRequestData" so the
                    // business center routes it, and UserCommandName tells the waiting side which
                    // request ("Encrypt Key List Response") completed.
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false when the payload is not an EncryptInfoBusinessData or carries no key. The
        /// return value is not read by OnMessageProcess, so the false result only matters to direct
        /// callers.
        /// </summary>
        private bool Process_AddEncrypt(SegMessage message)
        {
            EncryptInfoBusinessData fData = message.Message as EncryptInfoBusinessData;
            if (fData == null)
            {
                return false;
            }
            if (fData.Encrypt != null)
            {
                EncryptList.GetIntance.AppendEncrypt(fData.Encrypt);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same checks as the add path, but hands the key to UpdateEncrypt so an existing entry is
        /// changed rather than appended.
        /// </summary>
        private bool Process_UpdateEncrypt(SegMessage message)
        {
            EncryptInfoBusinessData fData = message.Message as EncryptInfoBusinessData;
            if (fData == null)
            {
                return false;
            }
            if (fData.Encrypt != null)
            {
                EncryptList.GetIntance.UpdateEncrypt(fData.Encrypt);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletion is by the Guid of the carried key. A payload without a key does nothing and
        /// still returns true.
        /// </summary>
        private bool Process_DeleteEncypt(SegMessage message)
        {
            EncryptInfoBusinessData fData = message.Message as EncryptInfoBusinessData;
            if (fData == null)
            {
                return false;
            }
            if (fData.Encrypt != null)
            {
                EncryptList.GetIntance.DeleteEncrypt(fData.Encrypt.Guid);
            }
            return true;
        }
        /// <summary>
        /// Entry point from the business center. The payload's command name becomes the message
        /// name, which is the key OnMessageProcess later uses to pick a handler. A null payload is
        /// dropped without queuing.
        /// </summary>
        public void ProcessBusinessData(IBusinessData pData)//每个界面根据自己的消息名称将数据推出
        {
            if (pData != null)
            {
                string strMessageName = pData.GetCommandName();
                SegMessage fMessage = new SegMessage(strMessageName, pData);
                // Passes this processor as the target so the queue can deliver the message back
                // through its IMessageProcess implementation instead of handling it inline.
                MessageProcesser.GetInstance.PushMessage(this, fMessage, true);
            }
        }
        /// <summary>
        /// Dispatches a dequeued message to its registered handler and discards the handler's bool
        /// result. Any exception thrown by a handler, including a null store list or a missing
        /// business center, is swallowed here and only a console line is written. Later messages
        /// therefore keep flowing.
        /// </summary>
        public void OnMessageProcess(SegMessage message)//从缓存队列中释放数据
        {
            try
            {
                string strMessageName = message.CommandName;
                // ContainsKey followed by the indexer does two lookups. A name with no entry falls
                // through with no handler run and nothing logged.
                if (_ProcessFuncList.ContainsKey(strMessageName))
                {
                    Func<SegMessage, bool> fFunc = _ProcessFuncList[strMessageName];
                    fFunc(message);
                }
            }
            catch
            {
                Console.WriteLine("DataCenterProcessor OnMessageProcess Error");
            }
        }

        /// <summary>
        /// Stores each master radio in EquipmentList under its equipment GUID. A null list is
        /// logged at level 1 instead of failing, and the last-piece notice is still sent, so
        /// waiters are released even when the final piece is empty.
        /// </summary>
        private bool Process_MasterRadioList(SegMessage message)
        {
            DMRMasterListBusinessData fData = message.Message as DMRMasterListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRMaster> fMasterList = fData.GetMasterList();
            if (fMasterList != null)
            {
                foreach (IDMRMaster fMaster in fMasterList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMaster.GetEquipmentGUID(), fMaster);
                }
            }
            else
            {
                _pBusinessCenter.GetWriteLogFileContent("BusinessCenter", 1, "MasterRadioList Error: NULL");
            }
            // The completion check sits outside the list check on purpose in this handler, unlike
            // the silent null branches elsewhere. This way a missing list still ends the wait.
            if (fData.GetIsLastPiece())
            {
                WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                fWaitingRequestData.SetCommandName("WaitingRequestData");
                fWaitingRequestData.UserCommandName = message.CommandName;
                _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
            }
            return true;
        }
        /// <summary>
        /// Bulk load of groups into EquipmentList keyed by equipment GUID. Unlike Process_AddGroup
        /// and Process_UpdateGroup, no RadioID filter is applied here, so every group in the piece
        /// is stored.
        /// </summary>
        private bool Process_GroupList(SegMessage message)
        {
            GroupListBusinessData fData = message.Message as GroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRGroup> fGroupList = fData.GetGroupList();
            if (fGroupList != null)
            {
                foreach (IDMRGroup fGroup in fGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fGroup.GetEquipmentGUID(), fGroup);
                }
            }
            if (fData.GetIsLastPiece())
            {
                WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                fWaitingRequestData.SetCommandName("WaitingRequestData");
                fWaitingRequestData.UserCommandName = message.CommandName;
                _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
            }
            return true;
        }
        /// <summary>
        /// Mute groups are stored as MuteGroupBusinessData objects in the same EquipmentList as
        /// radios and groups, keyed by equipment GUID. A null list skips storing but still lets the
        /// last-piece notice go out.
        /// </summary>
        private bool Process_MuteGroupList(SegMessage message)
        {
            MuteGroupListBusinessData fData = message.Message as MuteGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<MuteGroupBusinessData> fGroupList = fData.GetGroupList();
            if (fGroupList != null)
            {
                foreach (MuteGroupBusinessData fGroup in fGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fGroup.GetEquipmentGUID(), fGroup);
                }
            }
            if (fData.GetIsLastPiece())
            {
                WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                fWaitingRequestData.SetCommandName("WaitingRequestData");
                fWaitingRequestData.UserCommandName = message.CommandName;
                _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
            }
            return true;
        }
        /// <summary>
        /// Uses the PushEquipment overload that takes only the logic group, with no GUID argument.
        /// The last-piece flag is read before storing, and on the final piece the relationship list
        /// is set up before waiters are notified.
        /// </summary>
        private bool Process_LogicGroupList(SegMessage message)
        {
            LogicGroupListBusinessData fData = message.Message as LogicGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            bool bIsLast = fData.GetIsLastPiece();
            List<ILogicGroup> fGroupList = fData.GetLogicGroupList();
            if (fGroupList != null)
            {
                foreach (ILogicGroup fGroup in fGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fGroup);
                }
            }
            if (bIsLast)
            {
                // Runs once, after every logic group piece has been pushed. Any relationship setup
                // that depends on the full set of groups therefore sees all of them before the
                // completion notice goes out.
                EquipmentList.GetIntance.SetLogicGroupRelationshipList();
                WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                fWaitingRequestData.SetCommandName("WaitingRequestData");
                fWaitingRequestData.UserCommandName = message.CommandName;
                _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
            }
            return true;
        }
        /// <summary>
        /// Bulk load of devices (IDMRRadio) into EquipmentList keyed by equipment GUID. A wrong
        /// payload type does nothing and still returns true, while a null list only skips storing.
        /// </summary>
        private bool Process_DeviceList(SegMessage message)
        {
            DeviceListBusinessData fData = message.Message as DeviceListBusinessData;
            if (fData != null)
            {
                List<IDMRRadio> fDeviceList = fData.GetDeviceList();
                if (fDeviceList != null)
                {
                    foreach (IDMRRadio fDevice in fDeviceList)
                    {
                        EquipmentList.GetIntance.PushEquipment(fDevice.GetEquipmentGUID(), fDevice);
                    }
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends every account in the piece to UserAccountList. Unlike Process_AddAccount, the
        /// bulk load does not change CurrentUserAccount.
        /// </summary>
        private bool Process_AccountList(SegMessage message)
        {
            AccountListBusinessData fData = message.Message as AccountListBusinessData;
            if (fData != null)
            {
                List<IUserAccount> fGroupList = fData.GetUserAccountList();
                if (fGroupList != null)
                {
                    foreach (IUserAccount fUserAccount in fGroupList)
                    {
                        UserAccountList.GetIntance.AppendUserAccountList(fUserAccount);
                    }
                }
                // Completion is signaled only once per paged response. For example, with three
                // pieces only the third, flagged last, produces a WaitingRequestData for "Account
                // List".
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        private bool Process_MuteGroupEditAcknowledge(SegMessage message)
        {
            MuteGroupBusinessData fData = message.Message as MuteGroupBusinessData;
            return true;
        }

        /// <summary>
        /// Appends each mail server in the piece to MailServerList and signals completion on the
        /// last piece. A null server list skips the append but not the completion check.
        /// </summary>
        private bool Process_MailServerQueryResponse(SegMessage message)
        {
            MailServerListBusinessData fData = message.Message as MailServerListBusinessData;
            if (fData != null)
            {
                List<MailServer> fMailServerList = fData.GetMailServer();
                if (fMailServerList != null)
                {
                    foreach (MailServer fMailServer in fMailServerList)
                    {
                        MailServerList.GetIntance.AppendMailServer(fMailServer);
                    }
                }
                if(fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName=message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
                
            }
            return true;
        }

        /// <summary>
        /// Handles a pushed mail server change rather than a query response, so no completion
        /// notice is sent.
        /// </summary>
        private bool Process_UpdateMailServer(SegMessage message)
        {
            MailServerListBusinessData fData = message.Message as MailServerListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<MailServer> fServerList = fData.GetMailServer();
            if (fServerList != null)
            {
                foreach (MailServer fServer in fServerList)
                {
                    MailServerList.GetIntance.ClearMailServer();
                    MailServerList.GetIntance.AppendMailServer(fServer);
                }
            }
            return true;
        }
        /// <summary>
        /// Bulk audio link load into AudioLinkList, with the same last-piece completion notice as
        /// the other query responses.
        /// </summary>
        private bool Process_AudioLinkQueryResponse(SegMessage message)
        {
            AudioLinkListBusinessData fData = message.Message as AudioLinkListBusinessData;
            if (fData != null)
            {
                List<IAudioLink> fAudioLinkList = fData.GetAudioLinkList();
                if (fAudioLinkList != null)
                {
                    foreach (IAudioLink fAudioLink in fAudioLinkList)
                    {
                        AudioLinkList.GetIntance.AppendAudioLink(fAudioLink);
                    }
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Adds each audio link through the single-argument AppendAudioLink, the same call the
        /// query response uses.
        /// </summary>
        private bool Process_AddAudioLink(SegMessage message)
        {
            AudioLinkListBusinessData fData = message.Message as AudioLinkListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IAudioLink> fAudioLinkList = fData.GetAudioLinkList();
            if (fAudioLinkList != null)
            {
                foreach (IAudioLink fAudioLink in fAudioLinkList)
                {
                    AudioLinkList.GetIntance.AppendAudioLink(fAudioLink);
                }
            }
            return true;
        }
        /// <summary>
        /// Removal is by AudioLinkGuid, so only that field of each incoming audio link needs to be
        /// filled.
        /// </summary>
        private bool Process_DeleteAudioLink(SegMessage message)
        {
            AudioLinkListBusinessData fData = message.Message as AudioLinkListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IAudioLink> fAudioLinkList = fData.GetAudioLinkList();
            if (fAudioLinkList != null)
            {
                foreach (IAudioLink fAudioLink in fAudioLinkList)
                {
                    AudioLinkList.GetIntance.RemoveAudioLink(fAudioLink.AudioLinkGuid);
                }
            }
            return true;
        }
        /// <summary>
        /// Uses the AppendAudioLink overload keyed by AudioLinkGuid, which differs from the
        /// single-argument call used by the add and query paths.
        /// </summary>
        private bool Process_UpdateAudioLink(SegMessage message)
        {
            AudioLinkListBusinessData fData = message.Message as AudioLinkListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IAudioLink> fAudioLinkList = fData.GetAudioLinkList();
            if (fAudioLinkList != null)
            {
                foreach (IAudioLink fAudioLink in fAudioLinkList)
                {
                    AudioLinkList.GetIntance.AppendAudioLink(fAudioLink.AudioLinkGuid, fAudioLink);
                }
            }
            return true;
        }
        /// <summary>
        /// Only the active flag for one audio link GUID changes here. The link's other stored data
        /// is left as it was.
        /// </summary>
        private bool Process_AudioLinkActiveStatus(SegMessage message)
        {
            AudioLinkActiveStatusData fData = message.Message as AudioLinkActiveStatusData;
            if (fData != null)
            {
                AudioLinkList.GetIntance.UpdateAudioLinkStatus(fData.AudioLinkGUID, fData.Active);
            }
            return true;
        }
        /// <summary>
        /// Appends each time message in the piece to TimeMessageList, then signals completion on
        /// the last piece.
        /// </summary>
        private bool Process_TimeMessageQueryResponse(SegMessage message)
        {
            TimeMessageListBusinessData fData = message.Message as TimeMessageListBusinessData;
            if (fData != null)
            {
                List<ITimeMessage> fTimeMessageList = fData.GetTimeMessageList();
                foreach (ITimeMessage fTimeMessage in fTimeMessageList)
                {
                    TimeMessageList.GetIntance.AppendTimeMessage(fTimeMessage);
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends each time message without a completion notice. The type check above already
        /// ensures the payload is present before the list is read.
        /// </summary>
        private bool Process_AddTimeMessage(SegMessage message)
        {
            TimeMessageListBusinessData fData = message.Message as TimeMessageListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITimeMessage> fTimeMessageList = fData.GetTimeMessageList();
            if (fData != null)
            {
                foreach (ITimeMessage fTimeMessage in fTimeMessageList)
                {
                    TimeMessageList.GetIntance.AppendTimeMessage(fTimeMessage);
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes by TimeMessageGuid. A null list is skipped and still returns true.
        /// </summary>
        private bool Process_DeleteTimeMessage(SegMessage message)
        {
            TimeMessageListBusinessData fData = message.Message as TimeMessageListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITimeMessage> fTimeMessageList = fData.GetTimeMessageList();
            if (fTimeMessageList != null)
            {
                foreach (ITimeMessage fTimeMessage in fTimeMessageList)
                {
                    TimeMessageList.GetIntance.DeleteTimeMessage(fTimeMessage.TimeMessageGuid);
                }
            }
            return true;
        }
        /// <summary>
        /// Each time message is passed whole to UpdateTimeMessage. A null list is skipped and still
        /// returns true.
        /// </summary>
        private bool Process_UpdateTimeMessage(SegMessage message)
        {
            TimeMessageListBusinessData fData = message.Message as TimeMessageListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITimeMessage> fTimeMessageList = fData.GetTimeMessageList();
            if (fTimeMessageList != null)
            {
                foreach (ITimeMessage fTimeMessage in fTimeMessageList)
                {
                    TimeMessageList.GetIntance.UpdateTimeMessage(fTimeMessage);
                }
            }
            return true;
        }
        /// <summary>
        /// Loads telemetry entries into TelemetryList. The local names say time message, but the
        /// items are ITelemetry values.
        /// </summary>
        private bool Process_TelemetryListQueryResponse(SegMessage message)
        {
            TelemetryListBusinessData fData = message.Message as TelemetryListBusinessData;
            if (fData != null)
            {
                List<ITelemetry> fTimeMessageList = fData.GetTelemetryList();
                foreach (ITelemetry fTimeMessage in fTimeMessageList)
                {
                    TelemetryList.GetIntance.AppendTelemetry(fTimeMessage);
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends each telemetry entry through the same call as the bulk response, but sends no
        /// completion notice.
        /// </summary>
        private bool Process_AddTelemetry(SegMessage message)
        {
            TelemetryListBusinessData fData = message.Message as TelemetryListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITelemetry> fTimeMessageList = fData.GetTelemetryList();
            if (fData != null)
            {
                foreach (ITelemetry fTimeMessage in fTimeMessageList)
                {
                    TelemetryList.GetIntance.AppendTelemetry(fTimeMessage);
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes by TelemetryGuid of each entry. A null list is skipped and still returns true.
        /// </summary>
        private bool Process_DeleteTelemetry(SegMessage message)
        {
            TelemetryListBusinessData fData = message.Message as TelemetryListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITelemetry> fTimeMessageList = fData.GetTelemetryList();
            if (fTimeMessageList != null)
            {
                foreach (ITelemetry fTimeMessage in fTimeMessageList)
                {
                    TelemetryList.GetIntance.DeleteTelemetry(fTimeMessage.TelemetryGuid);
                }
            }
            return true;
        }
        /// <summary>
        /// Each telemetry entry is passed whole to UpdateTelemetry.
        /// </summary>
        private bool Process_UpdateTelemetry(SegMessage message)
        {
            TelemetryListBusinessData fData = message.Message as TelemetryListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ITelemetry> fTimeMessageList = fData.GetTelemetryList();
            if (fData != null)
            {
                foreach (ITelemetry fTimeMessage in fTimeMessageList)
                {
                    TelemetryList.GetIntance.UpdateTelemetry(fTimeMessage);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends each online dispatcher to OnlineDispatcherList, then signals completion on the
        /// last piece. The local list name mentions audio links, but it holds IOnlineDispatcher
        /// values.
        /// </summary>
        private bool Process_OnlineDispatcherList(SegMessage message)
        {
            DispatcherListBusinessData fData = message.Message as DispatcherListBusinessData;
            if (fData != null)
            {
                List<IOnlineDispatcher> fAudioLinkList = fData.GetOnlineDispatcherList();
                foreach (IOnlineDispatcher fDispatcher in fAudioLinkList)
                {
                    OnlineDispatcherList.GetIntance.AppendOnlineDispatcher(fDispatcher);
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends each account and also makes it the current account. With two accounts A then B
        /// in one message, B ends up as CurrentUserAccount.
        /// </summary>
        private bool Process_AddAccount(SegMessage message)
        {
            AccountListBusinessData fData = message.Message as AccountListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IUserAccount> fGroupList = fData.GetUserAccountList();
            if (fGroupList != null)
            {
                foreach (IUserAccount fUserAccount in fGroupList)
                {
                    UserAccountList.GetIntance.AppendUserAccountList(fUserAccount);
                    UserAccountList.GetIntance.CurrentUserAccount = fUserAccount;
                }
            }
            return true;
        }
        /// <summary>
        /// Deletion is keyed by the user GUID of each account. CurrentUserAccount is not touched
        /// here.
        /// </summary>
        private bool Process_DeleteAccount(SegMessage message)
        {
            AccountListBusinessData fData = message.Message as AccountListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IUserAccount> fGroupList = fData.GetUserAccountList();
            if (fGroupList != null)
            {
                foreach (IUserAccount fUserAccount in fGroupList)
                {
                    UserAccountList.GetIntance.DeleteUserAccount(fUserAccount.GetUserGUID());
                }
            }
            return true;
        }
        /// <summary>
        /// Same calls as the add path: each account is appended again and becomes
        /// CurrentUserAccount, so the last account in the message wins.
        /// </summary>
        private bool Process_UpdateAccount(SegMessage message)
        {
            AccountListBusinessData fData = message.Message as AccountListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IUserAccount> fGroupList = fData.GetUserAccountList();
            if (fGroupList != null)
            {
                foreach (IUserAccount fUserAccount in fGroupList)
                {
                    UserAccountList.GetIntance.AppendUserAccountList(fUserAccount);
                    UserAccountList.GetIntance.CurrentUserAccount = fUserAccount;
                }
            }
            return true;
        }
        /// <summary>
        /// Add, update and acknowledge for master radios all push by equipment GUID. They differ
        /// only in the command that triggers them.
        /// </summary>
        private bool Process_AddMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData fData = message.Message as DMRMasterListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRMaster> fMasterList = fData.GetMasterList();
            if (fMasterList != null)
            {
                foreach (IDMRMaster fMaster in fMasterList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMaster.GetEquipmentGUID(), fMaster);
                }
            }
            return true;
        }
        /// <summary>
        /// Reads the single deleteMasterGuid field instead of the master list. A null or empty
        /// value leaves EquipmentList unchanged.
        /// </summary>
        private bool Process_DeleteMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData fData = message.Message as DMRMasterListBusinessData;
            if (fData == null)
            {
                return false;
            }
            string fMasterID = fData.deleteMasterGuid;
            if (!String.IsNullOrEmpty(fMasterID))
            {
                EquipmentList.GetIntance.RemoveEquipment(fMasterID);
            }
            return true;
        }
        /// <summary>
        /// Uses the same PushEquipment call as the add path.
        /// </summary>
        private bool Process_UpdateMasterRadio(SegMessage message)
        {
            DMRMasterListBusinessData fData = message.Message as DMRMasterListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRMaster> fMasterList = fData.GetMasterList();
            if (fMasterList != null)
            {
                foreach (IDMRMaster fMaster in fMasterList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMaster.GetEquipmentGUID(), fMaster);
                }
            }
            return true;
        }
        /// <summary>
        /// The acknowledgement carries master data that is written into EquipmentList the same way
        /// an update is.
        /// </summary>
        private bool Process_MasterRadioUpdateAcknowledge(SegMessage message)
        {
            DMRMasterListBusinessData fData = message.Message as DMRMasterListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRMaster> fMasterList = fData.GetMasterList();
            if (fMasterList != null)
            {
                foreach (IDMRMaster fMaster in fMasterList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMaster.GetEquipmentGUID(), fMaster);
                }
            }
            return true;
        }
        /// <summary>
        /// Only groups with a RadioID above zero are stored. For example, a group with RadioID 0 is
        /// skipped, while one with RadioID 101 is pushed under its equipment GUID.
        /// </summary>
        private bool Process_AddGroup(SegMessage message)
        {
            GroupListBusinessData fData = message.Message as GroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRGroup> fGroupList = fData.GetGroupList();
            if (fGroupList != null)
            {
                foreach (IDMRGroup fGroup in fGroupList)
                {
                    if (fGroup.GetRadioID() > 0)
                    {
                        EquipmentList.GetIntance.PushEquipment(fGroup.GetEquipmentGUID(), fGroup);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Removal is by equipment GUID with no RadioID check, so every listed group is removed.
        /// </summary>
        private bool Process_DeleteGroup(SegMessage message)
        {
            GroupListBusinessData fData = message.Message as GroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRGroup> fGroupList = fData.GetGroupList();
            if (fGroupList != null)
            {
                foreach (IDMRGroup fGroup in fGroupList)
                {
                    EquipmentList.GetIntance.RemoveEquipment(fGroup.GetEquipmentGUID());
                }
            }
            return true;
        }
        /// <summary>
        /// Applies the same RadioID &gt; 0 filter as Process_AddGroup before pushing.
        /// </summary>
        private bool Process_UpdateGroup(SegMessage message)
        {
            GroupListBusinessData fData = message.Message as GroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRGroup> fGroupList = fData.GetGroupList();
            if (fGroupList != null)
            {
                foreach (IDMRGroup fGroup in fGroupList)
                {
                    if (fGroup.GetRadioID() > 0)
                    {
                        EquipmentList.GetIntance.PushEquipment(fGroup.GetEquipmentGUID(), fGroup);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Mute group adds go into EquipmentList under each group's equipment GUID.
        /// </summary>
        private bool Process_AddMuteGroup(SegMessage message)
        {
            MuteGroupListBusinessData fData = message.Message as MuteGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<MuteGroupBusinessData> fMuteGroupList = fData.GetGroupList();
            if (fMuteGroupList != null)
            {
                foreach (MuteGroupBusinessData fMuteGroup in fMuteGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMuteGroup.GetEquipmentGUID(), fMuteGroup);
                }
            }
            return true;
        }
        /// <summary>
        /// Removes mute groups by equipment GUID from the shared EquipmentList.
        /// </summary>
        private bool Process_DeleteMuteGroup(SegMessage message)
        {
            MuteGroupListBusinessData fData = message.Message as MuteGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<MuteGroupBusinessData> fMuteGroupList = fData.GetGroupList();
            if (fMuteGroupList != null)
            {
                foreach (MuteGroupBusinessData fMuteGroup in fMuteGroupList)
                {
                    EquipmentList.GetIntance.RemoveEquipment(fMuteGroup.GetEquipmentGUID());
                }
            }
            return true;
        }
        /// <summary>
        /// Same PushEquipment call as the mute group add path.
        /// </summary>
        private bool Process_UpdateMuteGroup(SegMessage message)
        {
            MuteGroupListBusinessData fData = message.Message as MuteGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<MuteGroupBusinessData> fMuteGroupList = fData.GetGroupList();
            if (fMuteGroupList != null)
            {
                foreach (MuteGroupBusinessData fMuteGroup in fMuteGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fMuteGroup.GetEquipmentGUID(), fMuteGroup);
                }
            }
            return true;
        }
        /// <summary>
        /// Unlike the bulk logic group load, this uses the GUID-keyed PushEquipment overload and
        /// does not set up the relationship list again.
        /// </summary>
        private bool Process_AddLogicGroup(SegMessage message)
        {
            LogicGroupListBusinessData fData = message.Message as LogicGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGroup> fLogicGroupList = fData.GetLogicGroupList();
            if (fLogicGroupList != null)
            {
                foreach (ILogicGroup fLogicGroup in fLogicGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fLogicGroup.GetEquipmentGUID(), fLogicGroup);
                }
            }
            return true;
        }
        /// <summary>
        /// Removes logic groups by equipment GUID. Existing relationship entries are not removed
        /// here.
        /// </summary>
        private bool Process_DeleteLogicGroup(SegMessage message)
        {
            LogicGroupListBusinessData fData = message.Message as LogicGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGroup> fLogicGroupList = fData.GetLogicGroupList();
            if (fLogicGroupList != null)
            {
                foreach (ILogicGroup fLogicGroup in fLogicGroupList)
                {
                    EquipmentList.GetIntance.RemoveEquipment(fLogicGroup.GetEquipmentGUID());
                }
            }
            return true;
        }
        /// <summary>
        /// Same GUID-keyed push as the add path.
        /// </summary>
        private bool Process_UpdateLogicGroup(SegMessage message)
        {
            LogicGroupListBusinessData fData = message.Message as LogicGroupListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGroup> fLogicGroupGroupList = fData.GetLogicGroupList();
            if (fLogicGroupGroupList != null)
            {
                foreach (ILogicGroup fLogicGroup in fLogicGroupGroupList)
                {
                    EquipmentList.GetIntance.PushEquipment(fLogicGroup.GetEquipmentGUID(), fLogicGroup);
                }
            }
            return true;
        }
        private bool Process_GroupEditAcknowledge(SegMessage message)
        {
            GroupBusinessData fData = message.Message as GroupBusinessData;
            return true;
        }
        /// <summary>
        /// Device adds go into EquipmentList under each device's equipment GUID.
        /// </summary>
        private bool Process_AddDevice(SegMessage message)
        {
            DeviceListBusinessData fData = message.Message as DeviceListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRRadio> fDeviceList = fData.GetDeviceList();
            if (fDeviceList != null)
            {
                foreach (IDMRRadio fDevice in fDeviceList)
                {
                    EquipmentList.GetIntance.PushEquipment(fDevice.GetEquipmentGUID(), fDevice);
                }
            }
            return true;
        }
        /// <summary>
        /// Removes devices by equipment GUID.
        /// </summary>
        private bool Process_DeleteDevice(SegMessage message)
        {
            DeviceListBusinessData fData = message.Message as DeviceListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRRadio> fDeviceList = fData.GetDeviceList();
            if (fDeviceList != null)
            {
                foreach (IDMRRadio fDevice in fDeviceList)
                {
                    EquipmentList.GetIntance.RemoveEquipment(fDevice.GetEquipmentGUID());
                }
            }
            return true;
        }
        /// <summary>
        /// Same PushEquipment call as the device add path.
        /// </summary>
        private bool Process_UpdateDevice(SegMessage message)
        {
            DeviceListBusinessData fData = message.Message as DeviceListBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<IDMRRadio> fDeviceList = fData.GetDeviceList();
            if (fDeviceList != null)
            {
                foreach (IDMRRadio fDevice in fDeviceList)
                {
                    EquipmentList.GetIntance.PushEquipment(fDevice.GetEquipmentGUID(), fDevice);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends each relationship to EquipmentList, then signals completion on the last piece.
        /// The local names mention audio links and dispatchers, but the items are
        /// ILogicGrouprelationship values.
        /// </summary>
        private bool Process_LogicGrouprelationshipList(SegMessage message)
        {
            LogicGroupListShipBusinessData fData = message.Message as LogicGroupListShipBusinessData;
            if (fData != null)
            {
                List<ILogicGrouprelationship> fAudioLinkList = fData.GetLogicGroupShipList();
                foreach (ILogicGrouprelationship fDispatcher in fAudioLinkList)
                {
                    EquipmentList.GetIntance.AppendLogicGroupRelationShip(fDispatcher);
                }
                if (fData.GetIsLastPiece())
                {
                    WaitingRequestData fWaitingRequestData = new WaitingRequestData();
                    fWaitingRequestData.SetCommandName("WaitingRequestData");
                    fWaitingRequestData.UserCommandName = message.CommandName;
                    _pBusinessCenter.ProcessBusinessData(fWaitingRequestData);
                }
            }
            return true;
        }
        /// <summary>
        /// Adds each relationship with the same append call the bulk load uses.
        /// </summary>
        private bool Process_AddLogicGrouprelationship(SegMessage message)
        {
            LogicGroupListShipBusinessData fData = message.Message as LogicGroupListShipBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGrouprelationship> fAudioLinkList = fData.GetLogicGroupShipList();
            if (fAudioLinkList != null)
            {
                foreach (ILogicGrouprelationship fDispatcher in fAudioLinkList)
                {
                    EquipmentList.GetIntance.AppendLogicGroupRelationShip(fDispatcher);
                }
            }
            return true;
        }
        /// <summary>
        /// Updates go through AppendLogicGroupRelationShip, the same call as the add path.
        /// </summary>
        private bool Process_UpdateLogicGrouprelationship(SegMessage message)
        {
            LogicGroupListShipBusinessData fData = message.Message as LogicGroupListShipBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGrouprelationship> fAudioLinkList = fData.GetLogicGroupShipList();
            if (fAudioLinkList != null)
            {
                foreach (ILogicGrouprelationship fDispatcher in fAudioLinkList)
                {
                    EquipmentList.GetIntance.AppendLogicGroupRelationShip(fDispatcher);
                }
            }
            return true;
        }
        /// <summary>
        /// Passes the whole relationship object to DeleteLogicGroupRelationShip instead of a GUID,
        /// so the store's own matching decides which entry is removed.
        /// </summary>
        private bool Process_DeleteLogicGrouprelationship(SegMessage message)
        {
            LogicGroupListShipBusinessData fData = message.Message as LogicGroupListShipBusinessData;
            if (fData == null)
            {
                return false;
            }
            List<ILogicGrouprelationship> fAudioLinkList = fData.GetLogicGroupShipList();
            if (fAudioLinkList != null)
            {
                foreach (ILogicGrouprelationship fDispatcher in fAudioLinkList)
                {
                    EquipmentList.GetIntance.DeleteLogicGroupRelationShip(fDispatcher);
                }
            }
            return true;
        }
    }
}

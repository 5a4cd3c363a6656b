/*
 * Sits between the alarm panel and the business center in both directions. For outgoing traffic,
 * the list request, lock and unlock build AlarmPluginBusinessData and send it through the center.
 * For incoming traffic, ProcessBusinessData wraps each parsed reply in a SegMessage named by its
 * command and queues it on MessageProcesser, which later hands it to OnMessageProcess. That switch
 * updates the shared EmgAlarmList and then, if a sink has been set, notifies it. Calls to the sink
 * pass Hashtables with string keys rather than typed data.
 */
using System;
using System.Collections;
using BusinessCenter;
using MessageCenter;
using BasicDataContainer;

namespace AlarmPlugin
{
    /// <summary>
    /// Sends the emergency alarm requests, keeps EmgAlarmList (the open alarms) in step with the
    /// server, and hands alarms and the alarm bar's local notices to the sink (UCAlarmPnl).
    /// </summary>
    public class AlarmPluginBusiness : IBusinessProcessor, IMessageProcess, IAlarmPluginBusiness
    {
        /// <summary>
        /// Null until OnInitFunction sets it. Each handler checks it before calling, so messages
        /// handled earlier only update EmgAlarmList.
        /// </summary>
        private IAlarmPluginBusinessSink _pSink = null;
        private IBusinessCenter _pCenter = null;
        /// <summary>
        /// Prefix for the method names written to the error log.
        /// </summary>
        private string className = "AlarmPlugin.AlarmPluginBusiness.";

        public AlarmPluginBusiness(IBusinessCenter pCenter)
        {
            _pCenter = pCenter;
        }

        public void SetAlarmPluginBusinessSink(IAlarmPluginBusinessSink pSink)
        {
            _pSink = pSink;
        }

        #region IAlarmPluginBusiness 成员

        /// <summary>
        /// Sends the lock ("taken") of an alarm; ht holds the keys UCAlarmPnl fills.
        /// </summary>
        public void EmergencyAlarmLock(Hashtable ht)
        {
            _pCenter.SendBusinessData(GetLockBusinessData(ht, GlobalCommandName.EmergencyAlarmLock), 0);
        }

        /// <summary>
        /// Sends the unlock ("done") of an alarm.
        /// </summary>
        public void EmergencyAlarmUnlock(Hashtable ht)
        {
            _pCenter.SendBusinessData(GetLockBusinessData(ht, GlobalCommandName.EmergencyAlarmUnlock), 0);
        }

        /// <summary>
        /// Asks for the open alarms. The GUID marks the reply as the initial query
        /// (EmgAlarmListData.IsInitQuery), which fills EmgAlarmList.
        /// </summary>
        public void EmergencyAlarmListRequest(string guid)
        {
            AlarmPluginBusinessData data = new AlarmPluginBusinessData();
            data.SetCommandGUID(guid);
            data.SetCommandName(GlobalCommandName.EmergencyAlarmListRequest);
            // Stored before sending, so the GUID is already recorded when the reply arrives.
            EquipmentList.GetIntance.EmergencyAlarmListRequestGuid = guid;
            _pCenter.SendBusinessData(data, 0);
        }

        #endregion

        private AlarmPluginBusinessData GetLockBusinessData(Hashtable ht, string commandName)
        {
            AlarmPluginBusinessData data = new AlarmPluginBusinessData();
            // Every lock and unlock carries the fixed GlobalCommandName.GUID, not a GUID made per
            // call.
            data.SetCommandGUID(GlobalCommandName.GUID);
            data.SetCommandName(commandName);
            // Convert.ToString turns a missing key (null) into an empty string, so absent fields
            // are sent as empty strings instead of failing.
            data.RadioID = Convert.ToString(ht["RadioID"]);
            data.UnLocker = Convert.ToString(ht["UnLocker"]);
            data.EmgGUID = Convert.ToString(ht["EmgGUID"]);
            data.RadioAlias = Convert.ToString(ht["RadioAlias"]);
            data.MasterGUID = Convert.ToString(ht["MasterGUID"]);
            data.UnLockDesp = Convert.ToString(ht["UnLockDesp"]);
            data.AlarmDateTime = Convert.ToString(ht["AlarmDateTime"]);
            return data;
        }

        #region IBusinessProcessor 成员

        public void ProcessBusinessData(IBusinessData pData)
        {
            if (pData != null)
            {
                // Keyed by the command name, which OnMessageProcess switches on.
                SegMessage pSegMessage = new SegMessage(pData.GetCommandName(), pData);
                MessageProcesser.GetInstance.PushMessage(this, pSegMessage, false);
            }
        }

        #endregion

        #region IMessageProcess 成员

        /// <summary>
        /// EmgAlarmList is kept even before the sink is set, so UCAlarmPnl finds the open alarms
        /// when it is created.
        /// </summary>
        public void OnMessageProcess(SegMessage message)
        {
            try
            {
                switch (message.CommandName)
                {
                    case "Emergency Alarm List":
                        {
                            EmgAlarmListData data = message.Message as EmgAlarmListData;
                            // Replies not marked as the initial query are dropped here.
                            if (data == null || !data.IsInitQuery)
                                return;
                            // A reply can come in pieces. Piece 1 (or 0) clears the list and later
                            // pieces append, so a three-piece reply rebuilds the list once and
                            // keeps the alarms from all three pieces.
                            if (data.CurrentPiece <= 1)
                            {
                                EmgAlarmList.GetIntance.ClearEmgAlarmList();
                            }
                            foreach (EmgAlarmInfo info in data.GetEmgAlarmList())
                            {
                                EmgAlarmList.GetIntance.AppendEmgAlarmList(info);
                            }
                            break;
                        }
                    case "Emergency Alarm Broadcast":
                        {
                            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
                            if (data == null)
                                return;
                            // The list keeps the full alarm, while the sink gets only the four
                            // fields put into the Hashtable below.
                            EmgAlarmInfo info = new EmgAlarmInfo();
                            info.EmgGUID = data.EmgGUID;
                            info.RadioID = data.RadioID;
                            info.RadioAlias = data.RadioAlias;
                            info.EmgState = data.EmgState;
                            info.AlarmDatetime = data.AlarmDateTime;
                            info.MasterGUID = data.MasterGUID;
                            info.MasterAlias = data.MasterAlias;
                            info.AlarmType = data.AlarmType;
                            EmgAlarmList.GetIntance.AppendEmgAlarmList(info);
                            if (_pSink != null)
                            {
                                Hashtable ht = new Hashtable();
                                ht["AlarmDateTime"] = data.AlarmDateTime;
                                ht["RadioAlias"] = data.RadioAlias;
                                ht["RadioID"] = data.RadioID;
                                ht["EmgGUID"] = data.EmgGUID;
                                _pSink.EmergencyAlarmBroadcast(ht);
                            }
                            break;
                        }
                    case "Emergency Alarm Lock":
                        {
                            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
                            if (data == null)
                                return;
                            // "4": taken, as the alarm bar shows it.
                            EmgAlarmList.GetIntance.SetEmgAlarmStatus(data.EmgGUID, "4", data.UnLocker);
                            if (_pSink != null)
                            {
                                _pSink.EmergencyAlarmlockReceive(GetAlarmHashtable(data));
                            }
                            break;
                        }
                    case "Emergency Alarm Unlock":
                        {
                            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
                            if (data == null)
                                return;
                            // Finishing removes the alarm from the open list entirely rather than
                            // changing its status.
                            EmgAlarmList.GetIntance.RemoveEmgAlarmList(data.EmgGUID);
                            if (_pSink != null)
                            {
                                _pSink.EmergencyAlarmUnlockReceive(GetAlarmHashtable(data));
                            }
                            break;
                        }
                    // The alarm bar's button: state "4" takes the alarm (lock), "0" finishes it
                    // (unlock).
                    case "EmgAlarmNoticeFromClient":
                        {
                            AlarmPluginBusinessData data = message.Message as AlarmPluginBusinessData;
                            // These notices need the sink, so they are dropped while none is set.
                            if (data == null || _pSink == null)
                                return;
                            // Any state other than "4" goes to EmgAlarmNotice, not only "0".
                            if (data.EmgState == "4")
                            {
                                _pSink.EmgAlarmReceiveNotice(data.IsShow, data.RadioID, data.EmgGUID, data.RadioAlias);
                            }
                            else
                            {
                                _pSink.EmgAlarmNotice(data.IsShow, data.RadioID, data.EmgGUID, data.RadioAlias);
                            }
                            break;
                        }
                    case "EmgListQueryRequest":
                        {
                            if (_pSink != null)
                            {
                                // Only forwarded; nothing here changes EmgAlarmList.
                                _pSink.EmgListQueryRequest();
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failing message is dropped after
                // logging. Commands not in the switch are ignored.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnMessageProcess", WriteLogType.Error, ex.Message + ex.StackTrace);
            }
        }

        #endregion

        private Hashtable GetAlarmHashtable(AlarmPluginBusinessData data)
        {
            // Lock and unlock notices give the sink just the radio ID and the alarm GUID.
            Hashtable ht = new Hashtable();
            ht["RadioID"] = data.RadioID;
            ht["EmgGUID"] = data.EmgGUID;
            return ht;
        }
    }
}

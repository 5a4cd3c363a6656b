/*
 * Converts alarm business data to and from the command parameters the business center exchanges
 * with the server. GetNetBuffer turns outgoing AlarmPluginBusinessData into a CommandParam named
 * by its command: the list request carries only its GUID, while lock and unlock carry seven alarm
 * fields. Parser reads every alarm field from an incoming param whatever the command.
 * GetSurpportCommand names the three incoming commands this stack handles.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;

namespace AlarmPlugin
{
    /// <summary>
    /// Protocol stack of the emergency alarms: builds the list request, the lock and the unlock,
    /// and parses the broadcast and the lock and unlock the server sends back. The reply
    /// "Emergency Alarm List" is parsed by DataCenter's stack.
    /// </summary>
    public class AlarmPluginProtocalStack : IProtocalStack
    {
        /// <summary>
        /// Prefix for the method names written to the error log.
        /// </summary>
        private string className = "AlarmPlugin.AlarmPluginProtocalStack.";

        /// <summary>
        /// Returns null for another command, data of another type, or any exception.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                AlarmPluginBusinessData alarmData = pData as AlarmPluginBusinessData;
                if (alarmData == null)
                    return null;

                string commandName = alarmData.GetCommandName();
                // A command name not listed below falls through to the final null.
                switch (commandName)
                {
                    // The list request carries no payload, like the other list requests.
                    case "Emergency Alarm List Request":
                        {
                            CommandParam listRequest = new CommandParam(commandName);
                            listRequest.SetCommandGUID(alarmData.GetCommandGUID());
                            return listRequest;
                        }
                    case "Emergency Alarm Lock":
                    case "Emergency Alarm Unlock":
                        {
                            // Lock and unlock send the same seven properties; only the command
                            // name tells them apart, just as AlarmPluginBusiness fills both from
                            // one builder.
                            CommandParam lockParam = new CommandParam(commandName);
                            lockParam.SetCommandGUID(alarmData.GetCommandGUID());
                            lockParam.AddProperty("EmgGUID", alarmData.EmgGUID);
                            lockParam.AddProperty("RadioID", alarmData.RadioID);
                            lockParam.AddProperty("RadioAlias", alarmData.RadioAlias);
                            lockParam.AddProperty("MasterGUID", alarmData.MasterGUID);
                            lockParam.AddProperty("AlarmDateTime", alarmData.AlarmDateTime);
                            lockParam.AddProperty("UnLocker", alarmData.UnLocker);
                            lockParam.AddProperty("UnLockDesp", alarmData.UnLockDesp);
                            return lockParam;
                        }
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetNetBuffer", WriteLogType.Error, ex.Message + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// The broadcast, lock and unlock carry the same alarm fields; a missing field reads as "".
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                // Every property is read for each command, although AlarmPluginBusiness uses
                // MasterAlias, AlarmType and EmgState only in the broadcast case.
                AlarmPluginBusinessData alarmData = new AlarmPluginBusinessData();
                alarmData.SetCommandName(param.GetCommandName());
                alarmData.SetCommandGUID(param.GetCommandGUID());
                alarmData.EmgGUID = param.GetPropertyValue("EmgGUID");
                alarmData.RadioID = param.GetPropertyValue("RadioID");
                alarmData.RadioAlias = param.GetPropertyValue("RadioAlias");
                alarmData.AlarmDateTime = param.GetPropertyValue("AlarmDateTime");
                alarmData.MasterGUID = param.GetPropertyValue("MasterGUID");
                alarmData.MasterAlias = param.GetPropertyValue("MasterAlias");
                alarmData.AlarmType = param.GetPropertyValue("AlarmType");
                alarmData.EmgState = param.GetPropertyValue("EmgState");
                alarmData.UnAlarmDateTime = param.GetPropertyValue("UnAlarmDateTime");
                alarmData.UnLocker = param.GetPropertyValue("UnLocker");
                alarmData.UnLockDesp = param.GetPropertyValue("UnLockDesp");
                return alarmData;
            }
            catch (Exception ex)
            {
                // On an exception the data is dropped: the log gets the message and null is
                // returned.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "Parser", WriteLogType.Error, ex.Message + ex.StackTrace);
            }
            return null;
        }

        public List<string> GetSurpportCommand()
        {
            // A new list is built on each call, so a caller that changes it does not affect later
            // calls.
            List<string> commandList = new List<string>();
            // Lock and unlock appear here as well as in GetNetBuffer because the server sends them
            // back, and AlarmPluginBusiness applies them to EmgAlarmList when they arrive.
            commandList.AddRange(new string[] {
                "Emergency Alarm Broadcast",
                "Emergency Alarm Lock",
                "Emergency Alarm Unlock"
            });
            return commandList;
        }
    }
}

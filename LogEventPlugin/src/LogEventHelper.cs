/*
 * Static lookups that decide whether IDs in a call or log event belong to the configured
 * equipment, read from the EquipmentList singleton. Each check walks one of its collections: digit
 * masters, groups or radios. It compares each device's GetRadioID().ToString() with the given ID
 * string, or, for masters, the dictionary keys with a GUID. No state is kept between calls, so
 * results follow whatever the singleton holds at call time.
 */
using System;
using System.Collections.Generic;
using BasicDataContainer;
using BusinessCenter;

namespace LogEventPlugin
{
    public class LogEventHelper
    {
        /// <summary>
        /// A private call is authorised only if the callee ID matches a digit master's radio ID.
        /// Any other call type needs the callee ID to match a group's radio ID.
        /// </summary>
        public static bool HasAuthority(ICallStatusParam callRecordReport)
        {
            string callerId = callRecordReport.SendID;
            string calleeId = callRecordReport.ReceiverID;
            bool result;
            if (callRecordReport.CallType == CallType.PrivateCall)
            {
                result = false;
                // The loop runs through every master even after a match; result only changes from
                // false to true.
                Dictionary<string, IDMRDigitMaster>  listDMR = EquipmentList.GetIntance.GetDigitMaster();
                foreach (var master in listDMR.Values)
                {
                    // Ordinal string equality on the formatted ID, so a radio ID of 1001 matches
                    // "1001" but not "01001" or " 1001".
                    if (master.GetRadioID().ToString().Equals(calleeId))
                    {
                        result = true;
                    }
                }
                return result;
            }
            else
            {
                Dictionary<string, IDMRGroup> listGroup = EquipmentList.GetIntance.GetDMRGroup();
                foreach (var master in listGroup.Values)
                {
                    // The first matching group returns true at once; an empty group dictionary
                    // gives false.
                    if (master.GetRadioID().ToString().Equals(calleeId))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // 主叫ID要在设备数据库中存在
        public static bool HasCallerAuthority(string senderId)
        {
            Dictionary<String, IDMRRadio> radioList = EquipmentList.GetIntance.GetRadioList();
            foreach (var radio in radioList.Values)
            {
                // The sender must equal the formatted radio ID of some radio in the device list; a
                // null senderId never matches and gives false.
                if (radio.GetRadioID().ToString().Equals(senderId))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasMasterAuthority(String masterGuid)
        {
            // Role 0 is granted without any GUID check, even for a null or empty GUID.
            if (EquipmentList.GetIntance.UserAccountInfo.GetRole() == 0)
            {
                return true;
            }
            if (String.IsNullOrEmpty(masterGuid))
            {
                return false;
            }
            Dictionary<String, IDMRDigitMaster> listDigitMaster = EquipmentList.GetIntance.GetDigitMaster();
            // Matching is on the dictionary keys, not on any value of the master objects; the
            // comparison is case-sensitive.
            foreach (String guid in listDigitMaster.Keys)
            {
                if (masterGuid.Equals(guid))
                {
                    return true;
                }
            }
            return false;
        }

        // 是否是主机广播
        public static bool IsMaster(string receiveId)
        {
            // Only the exact string "-1" counts; null gives false, because "-1".Equals(null) is
            // false.
            if ("-1".Equals(receiveId))
            {
                return true;
            }
            return false;
        }

        // 群组被叫ID要在设备数据库中存在
        public static bool HasCalleeGroupAuthority(string receiverId)
        {
            Dictionary<String, IDMRGroup> listGroup = EquipmentList.GetIntance.GetDMRGroup();
            foreach (var group in listGroup.Values)
            {
                if (group.GetRadioID().ToString().Equals(receiverId))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

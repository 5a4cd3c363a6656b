/*
 * Defines message payloads for alert calls, remote monitoring and channel switching, each
 * extending BusinessData, plus static checks deciding whether a reported call concerns or may be
 * acted on by the local dispatcher. SwitchChannelBusinessData converts its master type to and from
 * a one-character code and collects channels under a lock. DispatchHelper reads the logged-in
 * account, the radio list and the group list through EquipmentList.GetIntance on every check, so
 * each result reflects that shared state at the moment of the call.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;
using MessageCenter;

namespace DispatchPlugin
{
    public class AlertCallBusiness : BusinessData
    {
        public string RadioID
        {
            get;
            set;
        }
        public string MasterGUID
        {
            get;
            set;
        }
        public string Result
        {
            get;
            set;
        }
        public AlertCallBusiness()
        {

        }
    }

    public class RemoteMonitorBusinessData : BusinessData
    {
        public string RadioID
        {
            get;
            set;
        }
        public string MasterGUID
        {
            get;
            set;
        }
        public string Result
        {
            get;
            set;
        }
        public RemoteMonitorBusinessData()
        {

        }
    }

    public class SwitchChannelBusinessData : BusinessData
    {
        public SwitchChannelBusinessData()
        {

        }
        public string MasterGUID
        {
            get;
            set;
        }
        public int ZoneID
        {
            get;
            set;
        }
        public int ChannelID
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to DigitMaster, so a payload whose mode was never set encodes as "0".
        /// </summary>
        private MasterType _mode = MasterType.DigitMaster;
        public MasterType Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Encodes the mode as "0" to "3" for the wire; for example AnalogMaster gives "2". For
        /// these four codes it is the inverse of SetMode.
        /// </summary>
        public string GetMode()
        {
            switch (_mode)
            {
                case MasterType.RepeaterMaster:
                    return "1"; ;
                case MasterType.AnalogMaster:
                    return "2";
                case MasterType.RepeaterAnalogMaster:
                    return "3";
                case MasterType.DigitMaster:
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Any unrecognised code, including null, falls back to DigitMaster, so SetMode("7")
        /// followed by GetMode() yields "0" rather than failing.
        /// </summary>
        public void SetMode(string mode)
        {
            switch (mode)
            {
                case "0":
                    {
                        _mode = MasterType.DigitMaster;
                    }
                    break;
                case "1":
                    {
                        _mode = MasterType.RepeaterMaster;
                    }
                    break;
                case "2":
                    {
                        _mode = MasterType.AnalogMaster;
                    }
                    break;
                case "3":
                    {
                        _mode = MasterType.RepeaterAnalogMaster;
                    }
                    break;
                default:
                    {
                        _mode = MasterType.DigitMaster;
                    }
                    break;
            }
        }

        /// <summary>
        /// Channels returns this same list instance, so callers see appended channels directly
        /// rather than through a copy.
        /// </summary>
        private List<IChannel> _pChannelList = new List<IChannel>();
        private Object _lock = new Object();
        public void AppendChannel(IChannel pChannel)
        {
            lock (_lock)
            {
                _pChannelList.Add(pChannel);
            }
        }
        public List<IChannel> Channels
        {
            get { return _pChannelList; }
        }
    }

    public class SwitchChannelACKBusinessData : BusinessData
    {
        public SwitchChannelACKBusinessData()
        {

        }
        public string MasterGUID
        {
            get;
            set;
        }
        public int CurrentZoneID
        {
            get;
            set;
        }
        public int CurrentChannelID
        {
            get;
            set;
        }
        public int Result
        {
            get;
            set;
        }
    }

    public class DispatchHelper
    {
        #region ICallStatusParam
        /// <summary>
        /// The receiver id "-1" marks the master; since Equals is called on the literal, a null id
        /// simply returns false.
        /// </summary>
        public static bool IsMaster(string receiveId)
        {
            if ("-1".Equals(receiveId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Emergency and pre-emptive calls always qualify. A normal call qualifies only through one
        /// of the three branches below and otherwise reaches the final false. Any other call type
        /// qualifies only when its receiver is one of the known DMR groups.
        /// </summary>
        public static bool HasBeCalledAuthority(ICallStatusParam callRecordReport)
        {
            if (callRecordReport == null)
            {
                return false;
            }

            string sendId = callRecordReport.SendID;
            string receiverId = callRecordReport.ReceiverID;

            if (callRecordReport.CallType == CallType.Normal)
            {
                // Only the account's call id is trimmed, so an account id of " 100 " matches a
                // receiver of "100", but a receiver of "100 " does not.
                if (receiverId == EquipmentList.GetIntance.UserAccountInfo.GetCallID().Trim())
                {
                    return true;
                }
                else if (IsMaster(receiverId))
                {
                    return true;
                }
                else if ("0".Equals(ClientConfig.AppConfig.GetInstance.GetConfigString("PrivateToPrivateCallMute")))
                {
                    return true;
                }
            }
            else if (callRecordReport.CallType == CallType.Emergency)
            {
                return true;
            }
            else if (callRecordReport.CallType == CallType.PreEmptive)
            {
                return true;
            }
            else
            {
                // Group radio ids are compared as strings, so a receiver id with leading zeros,
                // such as "0100", will not match a group id of 100.
                Dictionary<string, IDMRGroup> dicGroup = EquipmentList.GetIntance.GetDMRGroup();
                foreach (IDMRGroup group in dicGroup.Values)
                {
                    if (group.GetRadioID().ToString().Equals(receiverId))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns true only for call types other than Normal, PreEmptive, Emergency and Group.
        /// Each of those four types returns false.
        /// </summary>
        public static bool HasOtherDispatcherAuthority(ICallStatusParam callRecordMonitor)
        {
            if (callRecordMonitor.CallType == CallType.Normal)
            {
                return false;
            }
            if (callRecordMonitor.CallType == CallType.PreEmptive)
            {
                return false;
            }
            if (callRecordMonitor.CallType == CallType.Emergency)
            {
                return false;
            }
            if (callRecordMonitor.CallType == CallType.Group)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first radio whose id string equals senderId decides the result: RadioType 1 denies
        /// it and any other type allows it. Only when no radio matches does a role of 0 on the
        /// account grant access.
        /// </summary>
        public static bool HasCallerAuthority(string senderId)
        {
            Dictionary<string, IDMRRadio> dicRadio = EquipmentList.GetIntance.GetRadioList();
            foreach (IDMRRadio radio in dicRadio.Values)
            {
                if (radio.GetRadioID().ToString().Equals(senderId))
                {
                    if (radio.RadioType == 1)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            if (EquipmentList.GetIntance.UserAccountInfo.GetRole() == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks run in this order: the sender being the logged-in user name, then any CallStatus
        /// other than 2, then Normal calls deferring to the sender-based overload, then a role of
        /// 0, and finally the receiver matching a known group.
        /// </summary>
        public static bool HasCallerAuthority(ICallStatusParam callStatusPara, CallPanelStatus panelStatus)
        {
            if (EquipmentList.GetIntance.UserAccountInfo.GetUserName().Equals(callStatusPara.SendID))
            {
                return true;
            }

            // Only calls with status 2 go on to the remaining checks; every other status is
            // allowed here.
            if (callStatusPara.CallStatus != 2)
            {
                return true;
            }

            if (callStatusPara.CallType == CallType.Normal)
            {
                // For normal calls, the result depends only on the sender, so neither the role
                // check nor the group check further down is reached.
                return HasCallerAuthority(callStatusPara.SendID);
            }

            if (EquipmentList.GetIntance.UserAccountInfo.GetRole() == 0)
            {
                return true;
            }

            Dictionary<string, IDMRGroup> dicRadioGroup = EquipmentList.GetIntance.GetDMRGroup();
            foreach (IDMRGroup group in dicRadioGroup.Values)
            {
                if (group.GetRadioID().ToString().Equals(callStatusPara.ReceiverID))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}

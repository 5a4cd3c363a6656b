/*
 * Turns parsed protocol messages, given as IParam trees of named properties and nested child
 * elements, into business-data objects for groups, mute groups, logic groups, radios, masters,
 * accounts, audio links, time messages, telemetry, encryption keys, mail settings and emergency
 * alarms. Each public Parser_ method creates a fresh result object, copies the command name and
 * command GUID from the message, and then reads named properties. List responses also read the
 * PackageInfo piece counters before they walk the body. Per-entry work is shared by private
 * Process helpers, which catch any exception and return null, so one bad entry is skipped rather
 * than failing the whole list. Several parsers also read or update the shared EquipmentList and
 * LicenseInfo singletons, so their output depends on state the program already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using BasicDataContainer;
using BusinessCenter;

namespace DataCenter
{
    /// <summary>
    /// Has no fields. Every method is static and builds a new result object on each call, so the
    /// only state shared between calls is whatever the EquipmentList and LicenseInfo singletons
    /// hold.
    /// </summary>
    public class DataCenterParserXML
    {
        #region SetRule parser
        /// <summary>
        /// Reads the acknowledgement of a group edit. The GroupGUID property becomes the equipment
        /// GUID and Result is kept as raw text, so the result pairs the group's identity with the
        /// outcome and with the command name and GUID of the message.
        /// </summary>
        public static IBusinessData Parser_GroupEditAcknowledge(IParam param)
        {
            GroupBusinessData business = new GroupBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string groupGUID = param.GetPropertyValue("GroupGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetEquipmentGUID(groupGUID);
            business.SetResult(result);
            return business;
        }
        /// <summary>
        /// Same shape as the group acknowledgement, but it reads MuteGroupGUID into a
        /// MuteGroupBusinessData. The mute group's member groups, flag and alias are not part of
        /// this reply.
        /// </summary>
        public static IBusinessData Parser_MuteGroupEditAcknowledge(IParam param)
        {
            MuteGroupBusinessData business = new MuteGroupBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string muteGroupGUID = param.GetPropertyValue("MuteGroupGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetEquipmentGUID(muteGroupGUID);
            business.SetResult(result);
            return business;
        }
        /// <summary>
        /// Logic-group acknowledgement. Only LogicGroupGUID and Result are read; the parent GUID,
        /// alias and description are not part of this reply.
        /// </summary>
        public static IBusinessData Parser_LogicGroupEditAcknowledge(IParam param)
        {
            LogicGroupBusinessData business = new LogicGroupBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string logicGroupGUID = param.GetPropertyValue("LogicGroupGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetEquipmentGUID(logicGroupGUID);
            business.SetResult(result);
            return business;
        }
        /// <summary>
        /// Master acknowledgement. MasterGUID goes into the equipment GUID of a
        /// DMRDigitBusinessData, and no zone, channel or status data is read from this message.
        /// </summary>
        public static IBusinessData Parser_MasterRadioUpdateAcknowledge(IParam param)
        {
            DMRDigitBusinessData business = new DMRDigitBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string masterGUID = param.GetPropertyValue("MasterGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetEquipmentGUID(masterGUID);
            business.SetResult(result);
            return business;
        }
        /// <summary>
        /// Account replies carry the user name as well as the GUID. Both go to the user fields,
        /// through SetUserGUID and SetUserName, rather than to the equipment GUID used by the other
        /// acknowledgements.
        /// </summary>
        public static IBusinessData Parser_AccountEditAcknowledge(IParam param)
        {
            AccountBusinessData business = new AccountBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string accountGUID = param.GetPropertyValue("AccountGUID").ToString();
            string username = param.GetPropertyValue("UserName").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetUserGUID(accountGUID);
            business.SetUserName(username);
            business.SetResult(result);
            return business;
        }

        /// <summary>
        /// Device acknowledgement. DeviceGUID and Result are the only body fields read.
        /// </summary>
        public static IBusinessData Parser_DeviceEditAcknowledge(IParam param)
        {
            DeviceBusinessData business = new DeviceBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            string deviceGUID = param.GetPropertyValue("DeviceGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();

            business.SetEquipmentGUID(deviceGUID);
            business.SetResult(result);
            return business;
        }
        #endregion
        #region GetRule parser
        /// <summary>
        /// Reads only the first Picture element, and expects at least one to be present.
        /// PictureData is stored as the text received; no decoding happens here.
        /// </summary>
        public static IBusinessData Parser_DownloadPictureResponse(IParam param)
        {
            var business = new PictureBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var pictureList = param.GetProperty("Picture");
            string pictureGUID = pictureList[0].GetChildValue("PictureGUID").ToString();
            string pictureData = pictureList[0].GetChildValue("PictureData").ToString();
            string pictureType = pictureList[0].GetChildValue("PictureType").ToString();

            business.SetEquipmentGUID(pictureGUID);
            business.SetPicData(pictureData);
            business.SetPicType(pictureType);
            return business;
        }
        /// <summary>
        /// Upload replies carry flat PictureGUID and Result properties instead of a nested Picture
        /// element, so no picture data is read.
        /// </summary>
        public static IBusinessData Parser_UploadPictureResponse(IParam param)
        {
            PictureBusinessData business = new PictureBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            string pictureGUID = param.GetPropertyValue("PictureGUID").ToString();
            string result = param.GetPropertyValue("Result").ToString();
            business.SetEquipmentGUID(pictureGUID);
            business.SetResult(result);

            return business;
        }
        /// <summary>
        /// Acknowledges a change to a logic-group relationship. The logic group GUID, the device
        /// GUID and the Result text are copied as they arrive.
        /// </summary>
        public static IBusinessData Parser_LogicGrouprelationshipEditAcknowledge(IParam param)
        {
            LogicGroupShipBusinessData business = new LogicGroupShipBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            business.SetLogicGroupGUID(param.GetPropertyValue("LogicGroupGUID").ToString());
            business.SetDeviceGUID(param.GetPropertyValue("DeviceGUID").ToString());
            business.SetResult(param.GetPropertyValue("Result").ToString());
            return business;
        }
        #endregion
        #region Audio Link Parser
        /// <summary>
        /// Unlike the older acknowledgements, the audio link GUID is set through the AudioLinkGuid
        /// property and not through SetEquipmentGUID.
        /// </summary>
        public static IBusinessData Parser_AudioLinkEditAcknowledge(IParam param)
        {
            var business = new AudioLinkBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            business.AudioLinkGuid = param.GetPropertyValue("AudioLinkGUID").ToString();
            business.SetResult(param.GetPropertyValue("Result").ToString());
            return business;
        }
        /// <summary>
        /// Reads one piece of a paged audio-link query reply. The piece counters come from the
        /// first PackageInfo element, and the entries come from the single AudioLinkList container.
        /// </summary>
        public static IBusinessData Parser_AudioLinkQueryResponse(IParam param)
        {
            var business = new AudioLinkListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            // Assumes at least one PackageInfo element; only index 0 is read.
            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            // A missing or empty CurrentPiece leaves the current piece unset. Non-numeric text
            // makes Int32.Parse throw, and nothing in this method catches it.
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            // Only the exact text "1" marks the last piece. "0", an empty value or "true" all give
            // false.
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var audioLinkList = param.GetProperty("AudioLinkList");
            // The body is read only when exactly one AudioLinkList container exists. With none or
            // several, the result keeps its piece info but has an empty link list.
            if (audioLinkList != null && audioLinkList.Count == 1)
            {
                var alList = audioLinkList[0].GetChild("AudioLink");
                if (alList != null && alList.Count > 0)
                {
                    foreach (var p in alList)
                    {
                        // A null return means that entry threw during parsing. It is skipped, and
                        // the remaining entries are still added in message order.
                        var al = ProcessAudioLinkList(p);
                        if (al != null)
                        {
                            business.AppendAudioLinkList(al);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Maps one AudioLink element to an AudioLink object, with its initiative (MemberList1) and
        /// passive (MemberList2) member lists. Mode and Active are handed to their setters as raw
        /// text. Any exception returns null, so the caller drops this entry.
        /// </summary>
        private static IAudioLink ProcessAudioLinkList(IParamProperty para)
        {
            try
            {
                //AudioLink
                var item = new AudioLink();
                item.AudioLinkGuid = para.GetChildValue("AudioLinkGUID");
                item.LinkName = para.GetChildValue("Name");
                item.SetMode(para.GetChildValue("Mode"));
                item.SetActive(para.GetChildValue("Active"));
                item.EnableFlag=para.GetChildValue("EnableFlag");

                //主动终端呼叫的组列表 
                var InitiativvList = para.GetChild("MemberList1");
                // The member list is read only when exactly one MemberList1 container exists;
                // otherwise the initiative list stays empty.
                if (InitiativvList.Count == 1)
                {
                    var member1List = InitiativvList[0].GetChild("Member");
                    foreach (var p in member1List)
                    {
                        var member = new Member();
                        member.MasterGuid = p.GetChildValue("MasterGUID");
                        var groupId = p.GetChildValue("GroupID");
                        var iGroupId = 0;
                        // TryParse sets iGroupId to 0 when GroupID is missing or not a number, so
                        // "abc" gives group 0. The member is still added.
                        Int32.TryParse(groupId, out iGroupId);
                        member.GroupID = iGroupId;
                        item.AppendInitiativeMemberList(member);
                    }
                }

                //被动终端响应的呼叫列表
                var PassiveList = para.GetChild("MemberList2");
                // Passive members also carry the master and group aliases, which the initiative
                // list does not read.
                if (PassiveList.Count == 1)
                {
                    var member2List = PassiveList[0].GetChild("Member");
                    foreach (var p in member2List)
                    {
                        var member = new Member();
                        member.MasterGuid = p.GetChildValue("MasterGUID");
                        member.MasterName = p.GetChildValue("MasterAlias");
                        member.GroupName = p.GetChildValue("GroupAlias");
                        var groupId = p.GetChildValue("GroupID");
                        var iGroupId = 0;
                        Int32.TryParse(groupId, out iGroupId);
                        member.GroupID = iGroupId;
                        item.AppendPassiveMemberList(member);
                    }
                }
                return item;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the query reply, the AudioLink elements sit at the top level with no container
        /// and no PackageInfo. Every element is parsed with the same helper.
        /// </summary>
        public static IBusinessData Parser_AddAudioLink(IParam param)
        {
            var business = new AudioLinkListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var audioLinkList = param.GetProperty("AudioLink");
            if (audioLinkList != null && audioLinkList.Count > 0)
            {
                foreach (var item in audioLinkList)
                {
                    var aduioLink = ProcessAudioLinkList(item);
                    if (aduioLink != null)
                    {
                        business.AppendAudioLinkList(aduioLink);
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Delete replies carry only the GUID. It is wrapped in an otherwise empty AudioLink, so
        /// the result has the same list shape as add and update.
        /// </summary>
        public static IBusinessData Parser_DeleteAudioLink(IParam param)
        {
            var business = new AudioLinkListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var audioLinkGuid = new AudioLink();
            audioLinkGuid.AudioLinkGuid = param.GetPropertyValue("AudioLinkGUID");
            if (audioLinkGuid != null)
            {
                business.AppendAudioLinkList(audioLinkGuid);
            }
            return business;
        }

        /// <summary>
        /// Parsed the same way as an add: every top-level AudioLink element goes through
        /// ProcessAudioLinkList.
        /// </summary>
        public static IBusinessData Parser_UpdateAudioLink(IParam param)
        {
            var business = new AudioLinkListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var audioLinkList = param.GetProperty("AudioLink");
            if (audioLinkList != null && audioLinkList.Count > 0)
            {
                foreach (var item in audioLinkList)
                {
                    var aduioLink = ProcessAudioLinkList(item);
                    if (aduioLink != null)
                    {
                        business.AppendAudioLinkList(aduioLink);
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Status push for one audio link. Active is true only for the text "1".
        /// </summary>
        public static IBusinessData Parser_AudioLinkActiveStatus(IParam param)
        {
            var business = new AudioLinkActiveStatusData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            business.AudioLinkGUID = param.GetPropertyValue("AudioLinkGUID").ToString();
            var activeString = param.GetPropertyValue("Active").ToString();
            var activeValue = (activeString == "1") ? true : false;
            business.Active = activeValue;
            return business;
        }
        #endregion
        #region Time Messages Parser
        /// <summary>
        /// Time-message acknowledgement. The GUID and Result are set through properties as raw
        /// text.
        /// </summary>
        public static IBusinessData Parser_TimeMessageEditAcknowledge(IParam param)
        {
            TimeMessageBusinessData business = new TimeMessageBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            business.TimeMessageGuid = param.GetPropertyValue("TimeMessageGUID").ToString();
            business.Result = param.GetPropertyValue("Result").ToString();
            return business;
        }
        /// <summary>
        /// Paged time-message query reply. The piece handling matches the other list replies, and
        /// the body is read only from a single TimeMessageList container.
        /// </summary>
        public static IBusinessData Parser_TimeMessageQueryResponse(IParam param)
        {
            var business = new TimeMessageListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var timeList = param.GetProperty("TimeMessageList");
            if (timeList != null && timeList.Count == 1)
            {
                var tmList = timeList[0].GetChild("TimeMessage");
                if (tmList != null && tmList.Count > 0)
                {
                    foreach (var p in tmList)
                    {
                        var tm = ProcessTimeMessageList(p);
                        if (tm != null)
                        {
                            business.AppendTimeMessageList(tm);
                        }
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Delete replies carry only TimeMessageGUID, which is wrapped in an otherwise empty
        /// TimeMessage.
        /// </summary>
        public static IBusinessData Parser_DeleteTimeMessage(IParam param)
        {
            var business = new TimeMessageListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var timeMessage = new TimeMessage();
            timeMessage.TimeMessageGuid = param.GetPropertyValue("TimeMessageGUID");
            if (timeMessage != null)
            {
                business.AppendTimeMessageList(timeMessage);
            }
            return business;
        }
        /// <summary>
        /// Add replies list TimeMessage elements at the top level. Each one is parsed with
        /// ProcessTimeMessageList.
        /// </summary>
        public static IBusinessData Parser_AddTimeMessage(IParam param)
        {
            var business = new TimeMessageListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var tmList = param.GetProperty("TimeMessage");
            if (tmList != null && tmList.Count > 0)
            {
                foreach (var item in tmList)
                {
                    var tm = ProcessTimeMessageList(item);
                    if (tm != null)
                    {
                        business.AppendTimeMessageList(tm);
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Copies every field as raw text, with no parsing. RadioIDList stays a single string and
        /// is not split into IDs here, and the send time is not turned into a date.
        /// </summary>
        private static ITimeMessage ProcessTimeMessageList(IParamProperty param)
        {
            try
            {
                var tmItem = new TimeMessage();
                tmItem.TimeMessageGuid = param.GetChildValue("TimeMessageGUID");
                tmItem.MessageContent = param.GetChildValue("MsgText");
                tmItem.SendMode = param.GetChildValue("SendMode");
                tmItem.SendTimeFormat = param.GetChildValue("SendTimeFormat");
                tmItem.SendTime = param.GetChildValue("SendTime");
                tmItem.RadioGuidList = param.GetChildValue("RadioIDList");
                return tmItem;
            }
            catch
            {
                return null;
            }
        }
        #endregion
        #region Telemetry Parser
        /// <summary>
        /// Telemetry acknowledgement. The GUID and Result are copied as text.
        /// </summary>
        public static IBusinessData Parser_TelemetryEditAcknowledge(IParam param)
        {
            var business = new TelemetryBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            business.TelemetryGUID = param.GetPropertyValue("TelemetryGUID").ToString();
            business.Result = param.GetPropertyValue("Result").ToString();
            return business;
        }
        /// <summary>
        /// Paged telemetry query reply. Entries are read only from a single TelemetryList
        /// container.
        /// </summary>
        public static IBusinessData Parser_TelemetryListQueryResponse(IParam param)
        {
            var business = new TelemetryListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var teleList = param.GetProperty("TelemetryList");
            if (teleList != null && teleList.Count == 1)
            {
                var tmList = teleList[0].GetChild("Telemetry");
                if (tmList != null && tmList.Count > 0)
                {
                    foreach (var p in tmList)
                    {
                        var tm = ProcessTelemetryList(p);
                        if (tm != null)
                        {
                            business.AppendTelemetryList(tm);
                        }
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Add replies list Telemetry elements at the top level, with no paging info.
        /// </summary>
        public static IBusinessData Parser_AddTelemetry(IParam param)
        {
            var business = new TelemetryListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var teleList = param.GetProperty("Telemetry");
            if (teleList != null && teleList.Count > 0)
            {
                foreach (var item in teleList)
                {
                    var telemetry = ProcessTelemetryList(item);
                    if (telemetry != null)
                    {
                        business.AppendTelemetryList(telemetry);
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Delete replies carry only TelemetryGUID, wrapped in an otherwise empty TelemetryClass.
        /// </summary>
        public static IBusinessData Parser_DeleteTelemetry(IParam param)
        {
            var business = new TelemetryListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var tele = new TelemetryClass();
            tele.TelemetryGuid = param.GetPropertyValue("TelemetryGUID");
            if (tele != null)
            {
                business.AppendTelemetryList(tele);
            }
            return business;
        }
        /// <summary>
        /// Builds a TelemetryClass from one Telemetry element. Direction and Action are parsed to
        /// integers, and each falls back to 0 when missing or non-numeric, so Direction "2" gives 2
        /// and "" gives 0.
        /// </summary>
        private static ITelemetry ProcessTelemetryList(IParamProperty param)
        {
            try
            {
                var teleItem = new TelemetryClass();
                teleItem.TelemetryGuid = param.GetChildValue("TelemetryGUID");
                teleItem.Description = param.GetChildValue("Description");
                var directionString = param.GetChildValue("Direction");
                var iDirection = 0;
                Int32.TryParse(directionString, out iDirection);
                teleItem.Direction = iDirection;

                var actionString = param.GetChildValue("Action");
                var iAction = 0;
                Int32.TryParse(actionString, out iAction);
                teleItem.Action = iAction;
                return teleItem;
            }
            catch
            {
                return null;
            }
        }

        #endregion
        #region EncryptionKey Parser

        /// <summary>
        /// Encryption-key acknowledgement. The result gets a new Encrypt that holds only the GUID
        /// property, plus the Result text.
        /// </summary>
        public static IBusinessData Parser_EncryptKeyAcknowledge(IParam param)
        {
              EncryptInfoBusinessData business = new EncryptInfoBusinessData();
              business.SetCommandName(param.GetCommandName());
              business.SetCommandGUID(param.GetCommandGUID());
              string result = param.GetPropertyValue("Result").ToString();
              business.Result = result;
              business.Encrypt = new Encrypt();
              string guid = param.GetPropertyValue("GUID").ToString();
              business.Encrypt.Guid = guid;
              return business;
        }
        
        /// <summary>
        /// Reads a key-list reply. Unlike the other list replies, only LastPiece is read, and only
        /// when exactly one PackageInfo element exists. Keys are read only when Result reports
        /// success.
        /// </summary>
        public static IBusinessData Parser_EncryptListResponse(IParam param)
        {
            var business = new EncryptListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            
            var packageInfo = param.GetProperty("PackageInfo");

            if (packageInfo.Count == 1)
            {
                var lastPiece = packageInfo[0].GetChildValue("LastPiece");
                var isLastPiece = (lastPiece == "1") ? true : false;
                business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息
            }

            var result = param.GetPropertyValue("Result");
            // Success means the Result text begins with "00". "00" and "0012" both lead to reading
            // the keys; "01" leaves the key list empty.
            var uResult = result.StartsWith("00");
            if (uResult)
            {
                var keys = param.GetProperty("Keys");
                if (keys.Count == 1)
                {
                    // Every child of the single Keys element is treated as a key, whatever its
                    // element name.
                    var proKeys = keys[0].GetChild();
                    //Encrypt
                    foreach (var item in proKeys)
                    {
                        var key = new Encrypt();
                        key.Guid = item.GetChildValue("GUID");
                        byte id;
                        // ID must parse as a byte, 0 to 255. "300", "-1" or an empty value leave
                        // key.ID at whatever Encrypt starts with.
                        if (byte.TryParse(item.GetChildValue("ID"), out id))
                        {
                            key.ID = id;
                        }
                        key.Alias = item.GetChildValue("Alias");

                        int length=0;
                        // Length is set only when it parses as an int; otherwise it keeps the
                        // Encrypt default.
                        if(int.TryParse(item.GetChildValue("Length"),out length))
                        {
                            key.Length = length;
                        }

                        // KeyValue is stored as received text, with no conversion.
                        key.KeyValue = item.GetChildValue("KeyValue");
                        business.AppendEncryptList(key);
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Reads only the first Key element, and expects at least one. ID and Length follow the
        /// same TryParse rules as the key list.
        /// </summary>
        public static IBusinessData Parser_AddEncrypt(IParam param)
        {
            EncryptInfoBusinessData business = new EncryptInfoBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var keys = param.GetProperty("Key");
            var paraKey = keys[0];
            var key = new Encrypt();
            key.Guid = paraKey.GetChildValue("GUID");
            byte id;
            if (byte.TryParse(paraKey.GetChildValue("ID"), out id))
            {
                key.ID = id;
            }
            key.Alias = paraKey.GetChildValue("Alias");
            int length=0;
            if (int.TryParse(paraKey.GetChildValue("Length"), out length))
            {
                key.Length = length;
            }
            key.KeyValue = paraKey.GetChildValue("KeyValue");
            business.Encrypt = key;
            return business;
        }
        /// <summary>
        /// Delete replies need only the GUID, so the other key fields stay at their defaults.
        /// </summary>
        public static IBusinessData Parser_DeleteEncypt(IParam param)
        {
            EncryptInfoBusinessData business = new EncryptInfoBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var keys = param.GetProperty("Key");
            var paraKey = keys[0];
            var key = new Encrypt();
            key.Guid = paraKey.GetChildValue("GUID");
            business.Encrypt = key;
            return business;
        }
        /// <summary>
        /// Reads the same fields with the same parse rules as an add.
        /// </summary>
        public static IBusinessData Parser_UpdateEncrypt(IParam param)
        {
            EncryptInfoBusinessData business = new EncryptInfoBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var keys = param.GetProperty("Key");
            var paraKey = keys[0];
            var key = new Encrypt();
            key.Guid = paraKey.GetChildValue("GUID");
            byte id;
            if (byte.TryParse(paraKey.GetChildValue("ID"), out id))
            {
                key.ID = id;
            }
            key.Alias = paraKey.GetChildValue("Alias");
            int length = 0;
            if (int.TryParse(paraKey.GetChildValue("Length"), out length))
            {
                key.Length = length;
            }
            key.KeyValue = paraKey.GetChildValue("KeyValue");
            business.Encrypt = key;
            return business;
        }
        #endregion
        /// <summary>
        /// Mail-server acknowledgement. ResponseCommand is copied as text next to Result.
        /// </summary>
        public static IBusinessData Parser_MailServerCommandAcknowledge(IParam param)
        {
            MailServerBusinessData business = new MailServerBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            business.Result = param.GetPropertyValue("Result").ToString();
            business.ResponseCommand = param.GetPropertyValue("ResponseCommand").ToString();
            return business;
        }

        /// <summary>
        /// Builds one MailServerBusinessData from the SMTP and POP3 sections and wraps it in a list
        /// result. All settings, including ports and flags, are kept as strings.
        /// </summary>
        public static IBusinessData Parser_MailServerQueryResponse(IParam param)
        {
            MailServerListBusinessData business = new MailServerListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            MailServerBusinessData mailServer = new MailServerBusinessData();
            // The mail GUID comes from GlobalCommandName.GUID, not from the message.
            mailServer.MailGUID = GlobalCommandName.GUID;
            var smtp = param.GetProperty("SMTP");
            // The SMTP section is read only when exactly one SMTP element exists; otherwise every
            // SMTP field stays unset.
            if (smtp!=null && smtp.Count==1)
            {
                mailServer.SendAlarmMessage = smtp[0].GetChildValue("SendAlarmMessage");
                mailServer.SendInputMessage = smtp[0].GetChildValue("SendInputMessage");
                mailServer.SendOutputMessage = smtp[0].GetChildValue("SendOutputMessage");

                // Only the first MailAccountList is used. Each MailAccount inside it adds a sender
                // and receiver pair, in message order.
                var mailAccountList = smtp[0].GetChild("MailAccountList");
                if (mailAccountList != null && mailAccountList.Count > 0)
                {
                    var mailAccounts = mailAccountList[0].GetChild("MailAccount");
                    if (mailAccounts != null && mailAccounts.Count > 0)
                    {
                        foreach (var item in mailAccounts)
                        {
                            MailAccount account = new MailAccount();
                            account.Sender = item.GetChildValue("Sender");
                            account.Receiver = item.GetChildValue("Receiver");
                            mailServer.AppenMailAccount(account);
                        }
                    }

                }
                mailServer.SMTPServerIP = smtp[0].GetChildValue("SMTPServerIP");
                mailServer.RequireSSL = smtp[0].GetChildValue("RequireSSL");
                mailServer.SMTPServerPort = smtp[0].GetChildValue("SMTPServerPort");
                // Only the first ConnectUsing element and the first SMTPUser element inside it are
                // read, so further users are ignored.
                var connectUsing = smtp[0].GetChild("ConnectUsing");
                if (connectUsing != null && connectUsing.Count > 0)
                {
                    mailServer.SMTPLoginType = connectUsing[0].GetChildValue("SMTPLoginType");
                    var smtpUsers = connectUsing[0].GetChild("SMTPUser");
                    if (smtpUsers != null && smtpUsers.Count > 0)
                    {
                        mailServer.SMTUserName = smtpUsers[0].GetChildValue("UserName");
                        mailServer.SMTPassword = smtpUsers[0].GetChildValue("Password");
                    }
                }

            }
            var pop3 = param.GetProperty("POP3");
            // POP3 uses the same child names as SMTP, such as RequireSSL and ConnectUsing, but
            // they are stored in the POP3-prefixed fields.
            if (pop3 != null && pop3.Count == 1)
            {
                mailServer.ForwardEmailToRadio = pop3[0].GetChildValue("ForwardEmailToRadio");
                mailServer.POP3ServerIP = pop3[0].GetChildValue("POP3ServerIP");
                mailServer.POP3RequireSSL = pop3[0].GetChildValue("RequireSSL");
                mailServer.POP3ServerPort = pop3[0].GetChildValue("POP3ServerPort");
                mailServer.TimeIntervalForCheckNewMessage = pop3[0].GetChildValue("TimeIntervalForCheckNewMessage");

                var popConnectUsing = pop3[0].GetChild("ConnectUsing");
                if (popConnectUsing != null && popConnectUsing.Count > 0)
                {
                    mailServer.POP3LoginType = popConnectUsing[0].GetChildValue("POP3LoginType");
                    var pop3Users = popConnectUsing[0].GetChild("POP3User");
                    if (pop3Users != null && pop3Users.Count > 0)
                    {
                        mailServer.POP3UserName = pop3Users[0].GetChildValue("UserName");
                        mailServer.POP3Password = pop3Users[0].GetChildValue("Password");
                    }
                }
            }
            // The mail server is appended even when both sections are missing, so the list holds
            // exactly one entry after this call.
            business.AppendMailServer(mailServer);
            return business;
        }

        /// <summary>
        /// Paged master list. The whole body is inside a try, so any exception, such as a
        /// non-numeric CurrentPiece, returns null instead of a partial result or an exception.
        /// </summary>
        public static IBusinessData Parser_MasterRadioList(IParam param)
        {
            try
            {
                var business = new DMRMasterListBusinessData();
                business.SetCommandName(param.GetCommandName());
                business.SetCommandGUID(param.GetCommandGUID());

                var packageInfo = param.GetProperty("PackageInfo");
                var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(currentPiece))
                {
                    business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
                }
                var lastPiece = packageInfo[0].GetChildValue("LastPiece");
                var isLastPiece = (lastPiece == "1") ? true : false;
                business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

                //消息体内容赋值
                var masters = param.GetProperty("Masters");
                // Masters are read only when exactly one Masters container exists.
                if (masters.Count == 1)
                {
                    var masterList = masters[0].GetChild("Master");
                    if (masterList.Count > 0)
                    {
                        foreach (var master in masterList)
                        {
                            var masterType = master.GetChildValue("MasterType");
                            // The choice of parser depends on the exact, case-sensitive MasterType
                            // text. "DigitMaster", "Repeater" and "AnalogMaster" are handled, and
                            // any other value drops that master silently.
                            if (masterType == "DigitMaster")
                            {
                                var digitMaster = ProcessDigitMaster(master);
                                if (digitMaster != null)
                                {
                                    business.AppendMaster(digitMaster);
                                }
                            }
                            else if (masterType == "Repeater")
                            {
                                var repeaterMaster = ProcessRepeaterMaster(master);
                                if (repeaterMaster != null)
                                {
                                    business.AppendMaster(repeaterMaster);
                                }
                            }
                            else if (masterType == "AnalogMaster")
                            {
                                var analogMaster = ProcessAnalogMaster(master);
                                if (analogMaster != null)
                                {
                                    business.AppendMaster(analogMaster);
                                }
                            }
                        }
                    }
                }
                return business;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a digit master from one element: identity, current zone and channel, mode, radio
        /// ID, flags, status map, serial number and firmware, location, radio configuration,
        /// volume, and finally the Online status reconciled with EquipmentList.
        /// ProcessRepeaterMaster also calls it on repeater elements. Any exception returns null.
        /// </summary>
        private static IDMRDigitMaster ProcessDigitMaster(IParamProperty master)
        {
            try
            {
                DMRDigitMaster digitMaster = new DMRDigitMaster();
                var masterGUID = master.GetChildValue("MasterGUID");
                digitMaster.SetEquipmentGUID(masterGUID);
                var alias = master.GetChildValue("Alias");
                digitMaster.SetEquipmentName(alias);
                var currentZone = master.GetChildValue("CurrentZoneID");
                var iZone = 0;
                // TryParse leaves 0 for a missing or non-numeric CurrentZoneID; CurrentChannelID
                // below follows the same rule.
                Int32.TryParse(currentZone, out iZone);
                digitMaster.CurrentZoneID = iZone;
                var currentChannel = master.GetChildValue("CurrentChannelID");
                var iChannel = 0;
                Int32.TryParse(currentChannel, out iChannel);
                digitMaster.CurrentChannelID = iChannel;
                digitMaster.SetMode(master.GetChildValue("Mode"));
                digitMaster.MasterType = MasterType.DigitMaster;
                var radioID = master.GetChildValue("RadioID");
                var iRadioID = 0;
                Int32.TryParse(radioID, out iRadioID);
                digitMaster.SetRadioID(iRadioID);
                var isDataMasterValue = master.GetChildValue("IsDataMaster");
                // Any value other than "0" counts as a data master, including a missing or empty
                // one. "0" gives false, while "1" and "" both give true.
                var isDataMaster = (isDataMasterValue != "0") ? true : false;
                digitMaster.SetIsDataMaster(isDataMaster);
                // The front microphone is used only when UseFrontMic is exactly "1".
                bool isUseFrontMic = master.GetChildValue("UseFrontMic") == "1" ? true : false;
                digitMaster.SetIsUseFrontMic(isUseFrontMic);
                // PseudoID is set only when the element is present. Otherwise SetPseudoID is not
                // called and the master keeps its default.
                if (master.GetChild("PseudoID").Count > 0)
                {
                    var pseudoId = master.GetChildValue("PseudoID");
                    var iPseudoId = 0;
                    Int32.TryParse(pseudoId, out iPseudoId);
                    digitMaster.SetPseudoID(iPseudoId);
                }

                var status = master.GetChild("Status");
                // Each child of the first Status element becomes a status entry named after the
                // element. For example, <Online>1</Online> gives SetStatus("Online", 1), and
                // non-numeric text gives 0.
                if (status.Count > 0 && status[0].GetChildCount() > 0)
                {
                    foreach (var item in status[0].GetChild())
                    {
                        var value = item.GetValue();
                        var iValue = 0;
                        Int32.TryParse(value, out iValue);
                        digitMaster.SetStatus(item.GetName(), iValue);
                    }
                }
                digitMaster.SetMasterSN(master.GetChildValue("SN"));
                digitMaster.SetFirmware(master.GetChildValue("Firmware"));

                var longitudeValue = master.GetChildValue("Longitude");
                var latitudeValue = master.GetChildValue("Latitude");
                // A location is set only when both coordinates are present. If either one is
                // missing, IsOrientation is false and no Location is created.
                if (string.IsNullOrEmpty(longitudeValue) || string.IsNullOrEmpty(latitudeValue))
                {
                    digitMaster.IsOrientation = false;
                }
                else
                {
                digitMaster.IsOrientation = true ;
                // Coordinates go through StringToDouble, which reads them with the current
                // culture's decimal separator.
                var longitude = StringToDouble(longitudeValue);
                var latitude = StringToDouble(latitudeValue);
                var loc = new Location(longitude, latitude);
                digitMaster.SetLocation(loc);
                }
                 var radioConfig = master.GetChild("RadioConfig");
                 // Zones and group IDs are read only when exactly one RadioConfig element exists.
                 if (radioConfig.Count == 1)
                 {
                     #region zones
                     var zones = radioConfig[0].GetChild("Zones");
                     if (zones.Count == 1)
                     {
                         var zoneList = zones[0].GetChild("Zone");
                         foreach (var zone in zoneList)
                         {
                             DMRZone z = new DMRZone();
                             var zoneID = zone.GetChildValue("ZoneID");
                             // Reusing iZone does not change CurrentZoneID, because the int was
                             // already copied into the master.
                             iZone = 0;
                             Int32.TryParse(zoneID, out iZone);
                             z.SetZoneID(iZone);
                             z.SetAlias(zone.GetChildValue("Alias"));

                             #region channels

                             var channels = zone.GetChild("Channels");
                             if (channels.Count == 1)
                             {
                                 var channelList = channels[0].GetChild("Channel");
                                 foreach (var channel in channelList)
                                 {
                                     // Each channel gets four numeric codes: encrypt key ID,
                                     // encrypt type, code type and channel type. Each falls back
                                     // to 0 when missing or non-numeric.
                                     DMRChannel c=new DMRChannel();
                                     var channelID = channel.GetChildValue("ChannelID");
                                     iChannel = 0;
                                     Int32.TryParse(channelID, out iChannel);
                                     c.SetChannelID(iChannel);
                                     c.SetChannelName(channel.GetChildValue("Alias"));
                                     var encryptKeyIDValue = channel.GetChildValue("EncryptKeyID");
                                     var encryptTypeValue = channel.GetChildValue("EncryptType");
                                     var codeTypeValue = channel.GetChildValue("CodeType");
                                     var typeValue = channel.GetChildValue("Type");
                                     var iEncryptKeyID = 0;
                                     Int32.TryParse(encryptKeyIDValue, out iEncryptKeyID);
                                     c.SetEncryptID(iEncryptKeyID);
                                     var iEncryptTypeValue = 0;
                                     Int32.TryParse(encryptTypeValue, out iEncryptTypeValue);
                                     c.SetEncryptType(iEncryptTypeValue);
                                     var iCodeTypeValue = 0;
                                     Int32.TryParse(codeTypeValue, out iCodeTypeValue);
                                     c.SetCodeType(iCodeTypeValue);
                                     var iTypeValue = 0;
                                     Int32.TryParse(typeValue, out iTypeValue);
                                     c.SetChannelType(iTypeValue);
                                     z.AppendChannel(c);
                                 }
                             }
                             #endregion
                             // A zone is appended only after all its channels are added, in
                             // message order.
                             digitMaster.AppendZone(z);
                         }
                     }

                     #endregion
                     #region groups
                     // The group list holds bare GroupID elements whose own text is the ID.
                     // <GroupID>100</GroupID> appends 100, and non-numeric text appends 0.
                     var groups = radioConfig[0].GetChild("GroupIDs");
                     if (groups.Count == 1)
                     {
                         var groupIDList = groups[0].GetChild("GroupID");
                         foreach (var groupID in groupIDList)
                         {
                             var groupValue=groupID.GetValue();
                             var iGroup=0;
                             Int32.TryParse(groupValue, out iGroup);
                             digitMaster.AppendGroup(iGroup);
                         }
                     }
                     #endregion
                 }
 
                #region volumn
                var volumes = master.GetChild("Volume");
                // Volume is read only when exactly one Volume element exists. Record and Playback
                // each default to 0.
                if (volumes.Count == 1)
                {
                    var mastervolume = new MasterVolume();

                    var record = volumes[0].GetChildValue("Record");
                    var iRecord = 0;
                    Int32.TryParse(record, out iRecord);
                    mastervolume.SetRecord(iRecord);

                    var playback = volumes[0].GetChildValue("Playback");
                    var iPlayback = 0;
                    Int32.TryParse(playback, out iPlayback);
                    mastervolume.SetPlayback(iPlayback);

                    digitMaster.SetVolume(mastervolume);
                }
                #endregion
                #region GetMasterState
                // Runs only for masters that EquipmentList already knows by GUID. A numeric Online
                // value in the message wins; otherwise the stored master's Online value is copied,
                // so a reply without a usable value keeps the known state.
                var equipGPS = EquipmentList.GetIntance.GetDMRMasterByMasterGuid(masterGUID);
                if (equipGPS != null)
                {
                    var paraStatusor = master.GetChild("Status");
                    var value = 0;
                    if (Int32.TryParse(paraStatusor[0].GetChildValue("Online"), out value))
                    {
                        digitMaster.SetStatus("Online", value);
                    }
                    else
                    {
                        value = equipGPS.GetStatus("Online");
                        digitMaster.SetStatus("Online", value);
                    }
                }
                #endregion
                return digitMaster;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Analog masters carry only a GUID, COM port, location and volume. The type is forced to
        /// AnalogMaster. Any exception returns null.
        /// </summary>
        private static IDMRAnalogMaster ProcessAnalogMaster(IParamProperty analog)
        {
            try
            {
                DMRAnalogMaster analogMaster = new DMRAnalogMaster();
                analogMaster.SetEquipmentGUID(analog.GetChildValue("MasterGUID"));

                analogMaster.MasterType = MasterType.AnalogMaster;
                var comPort = analog.GetChildValue("COMPort");
                // An empty COMPort leaves the port unset. Non-numeric text such as "COM3" makes
                // Int32.Parse throw, and the catch turns the whole analog master into null.
                if (!string.IsNullOrEmpty(comPort))
                {
                    analogMaster.SetComPort(Int32.Parse(comPort));
                }

                var longitudeValue = analog.GetChildValue("Longitude");
                var latitudeValue = analog.GetChildValue("Latitude");
                // Location uses the same rule as digit masters: both coordinates must be present,
                // or IsOrientation becomes false.
                if (string.IsNullOrEmpty(longitudeValue) || string.IsNullOrEmpty(latitudeValue))
                {
                    analogMaster.IsOrientation = false;
                }
                else
                {
                    analogMaster.IsOrientation = true;
                    var longitude = StringToDouble(longitudeValue);
                    var latitude = StringToDouble(latitudeValue);
                    var loc = new Location(longitude, latitude);
                    analogMaster.SetLocation(loc);
                }
                var volumes = analog.GetChild("Volume");
                if (volumes.Count == 1)
                {
                    var record = volumes[0].GetChildValue("Record");
                    var playback = volumes[0].GetChildValue("Playback");
                    var mastervolume = new MasterVolume();
                    var iRecord = 0;
                    Int32.TryParse(record, out iRecord);
                    mastervolume.SetRecord(iRecord);
                    var iPlayback = 0;
                    Int32.TryParse(playback, out iPlayback);
                    mastervolume.SetPlayback(iPlayback);
                    analogMaster.SetVolume(mastervolume);
                }

                return analogMaster;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A repeater is parsed in two layers. Its own GUID, alias, IP site and slot are read, and
        /// then the same element is parsed again as a digit master and attached as
        /// RepeaterDigitMaster.
        /// </summary>
        private static IDMRRepeaterMaster ProcessRepeaterMaster(IParamProperty repeater)
        {
            try
            {
                DMRRepeaterMaster repeaterMaster = new DMRRepeaterMaster();
                repeaterMaster.MasterType = MasterType.Repeater;
                var repeaterGUID = repeater.GetChildValue("RepeaterGUID");
                repeaterMaster.RepeaterGUID = repeaterGUID;
                var repeaterAlias = repeater.GetChildValue("RepeaterAlias");
                repeaterMaster.RepeaterAlias = repeaterAlias;
                var ipSiteIDValue = repeater.GetChildValue("IPSiteID");
                var iIpSiteID = 0;
                // IPSiteID and SlotID fall back to 0 when missing or non-numeric.
                Int32.TryParse(ipSiteIDValue, out iIpSiteID);
                var slotIDvalue = repeater.GetChildValue("SlotID");
                var iSlotID = 0;
                Int32.TryParse(slotIDvalue, out iSlotID);

                // If ProcessDigitMaster returns null, the member access on the next line throws.
                // The catch then returns null and the repeater is dropped.
                var digitMaster = ProcessDigitMaster(repeater);
                // These lines overwrite the DigitMaster type set by ProcessDigitMaster and copy
                // the repeater fields onto the inner master as well.
                digitMaster.MasterType = MasterType.Repeater;
                digitMaster.RepeaterGUID = repeaterGUID;
                digitMaster.RepeaterAlias = repeaterAlias;
                digitMaster.IPSiteID = iIpSiteID;
                digitMaster.SlotID = iSlotID;
                // RTP settings are read only when the license reports the "EncryptE2E" plugin, so
                // the same message can parse differently depending on LicenseInfo.
                var isShowRTP = LicenseInfo.GetIntance.IsExistPlugin("EncryptE2E");
                if (isShowRTP)
                {
                    var rtpConfigs = repeater.GetChild("RTPConfig");
                    if (rtpConfigs.Count == 1)
                    {
                        var rtpEnableValue = rtpConfigs[0].GetChildValue("RTPEnable");
                        var rtpIEnableValue = 0;
                        Int32.TryParse(rtpEnableValue, out rtpIEnableValue);
                        // Any nonzero RTPEnable counts as enabled, so "2" gives true. Missing or
                        // non-numeric text gives 0, which means false.
                        digitMaster.RTPEnable = (rtpIEnableValue == 0 ? false : true);

                        var rtpTypeValue = rtpConfigs[0].GetChildValue("RTPType");
                        var rtpITypeValue = 0;
                        Int32.TryParse(rtpTypeValue, out rtpITypeValue);
                        digitMaster.RTPType = rtpITypeValue;
                    }
                }
                else
                {
                    // Without the plugin, RTPEnable is forced false and RTPType keeps the value
                    // set by the digit-master parse.
                    digitMaster.RTPEnable = false;
                }
                repeaterMaster.RepeaterDigitMaster = digitMaster;
                return repeaterMaster;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Paged mute-group list. Entries are read only from a single MuteGroups container, and an
        /// entry is skipped when the helper returns null.
        /// </summary>
        public static IBusinessData Parser_MuteGroupList(IParam param)
        {
            MuteGroupListBusinessData business = new MuteGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }

            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var muteGroups = param.GetProperty("MuteGroups");
            if (muteGroups != null && muteGroups.Count==1)
            {
                var muteGroupList =muteGroups[0].GetChild("MuteGroup");
                if (muteGroupList != null && muteGroupList.Count > 0)
                {
                    foreach (var para in muteGroupList)
                    {
                        var mute= ProcessMuteGroup(para);
                        if (mute != null)
                        {
                            business.AppendGroup(mute);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Builds one mute group. Groups is stored as a single string, not split, and the flag is
        /// enabled only for "1". Any exception returns null.
        /// </summary>
        private static MuteGroupBusinessData ProcessMuteGroup(IParamProperty para)
        {
            try
            {
                MuteGroupBusinessData business = new MuteGroupBusinessData();
                business.SetEquipmentGUID(para.GetChildValue("MuteGroupGUID"));
                business.SetGroups(para.GetChildValue("Groups"));
                var enableFlagValue = para.GetChildValue("EnableFlag");
                var enableFlag= (enableFlagValue == "1") ? true : false;
                business.SetEnableFlag(enableFlag);
                business.SetEquipmentName(para.GetChildValue("Alias"));
                business.SetDescription(para.GetChildValue("Description"));
                return business;
            }
            catch
            {
                return null;
            }
        
        }
        #region Group
        /// <summary>
        /// Paged talk-group list. Entries are read only from a single Groups container.
        /// </summary>
        public static IBusinessData Parser_GroupList(IParam param)
        {
            GroupListBusinessData business = new GroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var groups = param.GetProperty("Groups");
            if (groups != null && groups.Count == 1)
            {
                var groupList = groups[0].GetChild("Group");
                if (groupList != null && groupList.Count > 0)
                {
                    foreach (var para in groupList)
                    {
                        var group = ProcessGroup(para);
                        if (group != null)
                        {
                            business.AppendGroup(group);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Builds one DMRGroup. GroupID becomes its radio ID through Int32.Parse, so an empty value
        /// leaves it unset, and text such as "12a" throws and the group is skipped.
        /// </summary>
        private static IDMRGroup ProcessGroup(IParamProperty para)
        {
            try
            {
                DMRGroup group = new DMRGroup();
                group.SetEquipmentGUID(para.GetChildValue("GroupGUID"));
                var groupID = para.GetChildValue("GroupID");
                if (!string.IsNullOrEmpty(groupID))
                {
                    group.SetRadioID(Int32.Parse(groupID));
                }
                group.SetEquipmentName(para.GetChildValue("Alias"));
                group.SetDescription(para.GetChildValue("Description"));
                return group;
            }
            catch
            {
                return null;
            }

        }

        #endregion

        #region LogicGroup
        /// <summary>
        /// Paged logic-group list. Entries are read only from a single LogicGroups container.
        /// </summary>
        public static IBusinessData Parser_LogicGroupList(IParam param)
        {
            LogicGroupListBusinessData business = new LogicGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var logicGroups = param.GetProperty("LogicGroups");
            if (logicGroups != null && logicGroups.Count == 1)
            {
                var list = logicGroups[0].GetChild("LogicGroup");
                if (list != null && list.Count > 0)
                {
                    foreach (var para in list)
                    {
                        var lgBusiness = ProcessLogicGroup(para);
                        if (lgBusiness != null)
                        {
                            business.AppendLogicGroup(lgBusiness);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Only the parent GUID is stored; no tree of logic groups is built here.
        /// </summary>
        private static ILogicGroup ProcessLogicGroup(IParamProperty para)
        {
            try
            {
                LogicGroup group = new LogicGroup();
                group.SetEquipmentGUID(para.GetChildValue("LogicGroupGUID"));
                group.SetParentLogicGroupGUID(para.GetChildValue("ParentGUID"));
                group.SetEquipmentName(para.GetChildValue("Alias"));
                group.SetDescription(para.GetChildValue("Description"));
                return group;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Paged device list. Each Device element is parsed with ProcessDMRRadio, and entries that
        /// return null are skipped.
        /// </summary>
        public static IBusinessData Parser_DeviceList(IParam param)
        {
            DeviceListBusinessData business = new DeviceListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var devices = param.GetProperty("Devices");
            if (devices != null && devices.Count == 1)
            {
                var deviceList = devices[0].GetChild("Device");
                if (deviceList != null && deviceList.Count > 0)
                {
                    foreach (var para in deviceList)
                    {
                        var device = ProcessDMRRadio(para);
                        if (device != null)
                        {
                            business.AppendDevice(device);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Builds a DMRRadio from one Device element: identity, radio ID, analog type, status map,
        /// group, GPS and telemetry flags, intervals, location and VIO telemetry. Any exception,
        /// including a bad integer passed to Int32.Parse, returns null.
        /// </summary>
        private static IDMRRadio ProcessDMRRadio(IParamProperty para)
        {
            try
            {
                var business = new DMRRadio();
                business.SetDescription(para.GetChildValue("Description"));
                business.SetEquipmentGUID(para.GetChildValue("DeviceGUID"));
                var radioID = para.GetChildValue("RadioID");
                // An empty RadioID leaves it unset; non-numeric text throws and drops the device.
                if (!string.IsNullOrEmpty(radioID))
                {
                    business.SetRadioID(Int32.Parse(radioID));
                }
                var hdc1200 = para.GetChildValue("AnalogHDC1200");
                var iHdc1200 = 0;
                Int32.TryParse(hdc1200, out iHdc1200);
                // AnalogHDC1200 is stored as RadioType, and it is 0 when missing or non-numeric.
                business.RadioType = iHdc1200;

                var status = para.GetChild("Status");
                // Status children map to named integer statuses, as for masters. Non-numeric
                // values become 0.
                if (status.Count > 0 && status[0].GetChildCount() > 0)
                {
                    foreach (var item in status[0].GetChild())
                    {
                        var value = item.GetValue();
                        var iValue = 0;
                        Int32.TryParse(value, out iValue);
                        business.SetStatus(item.GetName(), iValue);
                    }
                }
                business.SetEquipmentName(para.GetChildValue("Alias"));
                business.SetTalkGroupGUID(para.GetChildValue("GroupGUID"));
                var hasGpsValue = para.GetChildValue("HasGps");
                // Each of these flags is true only for "1". A missing value sets it to false,
                // which differs from Parser_AddDevice, where missing flags are left unchanged.
                business.SetHasGps((hasGpsValue == "1" ? true : false));
                var enableGpsValue = para.GetChildValue("EnableGps");
                business.SetEnableGps((enableGpsValue == "1" ? true : false));
                var gpsIntv = para.GetChildValue("GpsInterval");
                if (!string.IsNullOrEmpty(gpsIntv))
                {
                    // The intervals, the and/or flag and the distance are set only when present.
                    // Non-numeric text makes Int32.Parse throw and drops the whole device.
                    business.SetGpsInterval(Int32.Parse(gpsIntv));
                }
                var rrsIntv = para.GetChildValue("RRSInterval");
                if (!string.IsNullOrEmpty(rrsIntv))
                {
                    business.SetRRSInterval(Int32.Parse(rrsIntv));
                }
                var hasTmsValue = para.GetChildValue("HasTms");
                business.SetHasTms((hasTmsValue == "1" ? true : false));

                var andOrFlagString = para.GetChildValue("AndOrFlag");
                if (!string.IsNullOrEmpty(andOrFlagString))
                {
                    business.SetAndOrFlag(Int32.Parse(andOrFlagString));
                }
                var distanceString = para.GetChildValue("Distance");
                if (!string.IsNullOrEmpty(distanceString))
                {
                    business.SetDistance(Int32.Parse(distanceString));
                }

                business.SetIconGUID(para.GetChildValue("IconGUID"));
                business.SetGpsDate(para.GetChildValue("GpsDate"));
                business.SetLoginMasterGUID(para.GetChildValue("MasterGUID"));
                business.SetImageGUID(para.GetChildValue("ImageGUID"));

                var longitudeValue = para.GetChildValue("Longitude");
                var latitudeValue = para.GetChildValue("Latitude");
                business.IsOrientation = false;
                // A location is built only when both coordinates are present. IsOrientation stays
                // false here either way.
                if (!string.IsNullOrEmpty(longitudeValue) && !string.IsNullOrEmpty(latitudeValue))
                {
                    var longitude = StringToDouble(longitudeValue);
                    var latitude = StringToDouble(latitudeValue);
                    var loc = new Location(longitude, latitude);
                    DateTime gpsTime;
                    // A GpsDate that does not parse leaves gpsTime at DateTime.MinValue, which
                    // becomes the location's GPS time.
                    DateTime.TryParse(para.GetChildValue("GpsDate"), out gpsTime);
                    loc.GPSTime = gpsTime;
                    business.SetLocation(loc);
                }

                #region VIOTelemetry
                var telemetry = para.GetChild("TelemetryList");
                if (telemetry != null && telemetry.Count > 0)
                {
                    // VIO entries are keyed by their VIO number, so they end up in ascending VIO
                    // order whatever order the message uses. Two entries with the same number,
                    // including two with no VIO (both 0), make Add throw, and the catch then drops
                    // the device.
                    SortedList<int, VIOTelemetry> violist = new SortedList<int, VIOTelemetry>();
                    var vioTeles = telemetry[0].GetChild("Telemetry");
                    foreach (var vio in vioTeles)
                    {
                        VIOTelemetry tvio = new VIOTelemetry();
                        var vioValue=0;
                        var vioString = vio.GetChildValue("VIO");
                        if (!String.IsNullOrEmpty(vioString))
                        {
                            Int32.TryParse(vioString,out vioValue );
                        }
                        tvio.VIO=vioValue;
                        var enableString = vio.GetChildValue("Enable");
                        tvio.Enable = ("1".Equals(enableString)) ? true : false;
                        tvio.Alias = vio.GetChildValue("Alias");
                        var telegrams= vio.GetChild("TelemetryGUIDList");
                        if (telegrams.Count > 0)
                        {
                            var teles = telegrams[0].GetChild("TelemetryGUID");
                            foreach (var tele in teles)
                            {
                                // The GUID list is created only when the first TelemetryGUID
                                // arrives, so a VIO without any keeps a null list.
                                if (tvio.TelemetryGuidList == null)
                                {
                                    tvio.TelemetryGuidList = new List<string>();
                                }
                                tvio.TelemetryGuidList.Add(tele.GetValue());
                            }
                        }
                        violist.Add(vioValue, tvio);
                    }
                    business.VIOList = violist;
                }
                #endregion
                return business;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Paged account list. Entries are read only from a single Accounts container.
        /// </summary>
        public static IBusinessData Parser_AccountList(IParam param)
        {
            AccountListBusinessData business = new AccountListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息


            //消息体内容赋值
            var accounts = param.GetProperty("Accounts");
            if (accounts != null && accounts.Count == 1)
            {
                var accountList = accounts[0].GetChild("Account");
                if (accountList != null && accountList.Count > 0)
                {
                    foreach (var para in accountList)
                    {
                        var account = ProcessAccountList(para);
                        if (account != null)
                        {
                            business.AppendUserAccountList(account);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Builds a UserAccount with its permissions and its master and group GUID lists. It also
        /// updates the shared logged-in account: when the user name matches, that account's
        /// password is replaced, so parsing an account list changes EquipmentList state. Any
        /// exception returns null.
        /// </summary>
        private static IUserAccount ProcessAccountList(IParamProperty para)
        {
            try
            {
                var user = new UserAccount();
                // RadioID is stored as the call ID text, without parsing.
                user.SetCallID(para.GetChildValue("RadioID"));
                user.SetUserGUID(para.GetChildValue("AccountGUID"));
                user.SetUserName(para.GetChildValue("UserName"));
                user.SetDisplayName(para.GetChildValue("DisplayName"));
                user.SetDescription(para.GetChildValue("Description"));
                user.SetPwd(para.GetChildValue("Password"));
                // The comparison is an exact, case-sensitive string match against the current
                // user's name.
                if (EquipmentList.GetIntance.UserAccountInfo.GetUserName().Equals(para.GetChildValue("UserName")))
                {
                    EquipmentList.GetIntance.UserAccountInfo.SetPwd(para.GetChildValue("Password"));
                }
                user.SetPictureGUID(para.GetChildValue("PictureGUID"));

                var role = para.GetChildValue("Role");
                if (!string.IsNullOrEmpty(role))
                {
                    // Role uses Int32.Parse: an empty value leaves the role unset, and non-numeric
                    // text drops the account.
                    user.SetRole(Int32.Parse(role));
                }
                var pwordList = para.GetChild("PermissionWords");
                // Permission words are read only from a single PermissionWords container. The name
                // and value are kept as text, and the index is parsed only when present.
                if (pwordList.Count == 1)
                {
                    var pwords = pwordList[0].GetChild("PermissionWord");
                    foreach (var pword in pwords)
                    {
                        PermissionWord pwordItem = new PermissionWord();
                        var permissionIndex = pword.GetChildValue("PermissionIndex");
                        if (!string.IsNullOrEmpty(permissionIndex))
                        {
                            pwordItem.SetPermissionIndex(Int32.Parse(permissionIndex));
                        }
                        pwordItem.SetPermissionName(pword.GetChildValue("PermissionName"));
                        pwordItem.SetPermissionValue(pword.GetChildValue("PermissionValue"));
                        user.AppendPermissionWord(pwordItem);
                    }
                }

                var masterList = para.GetChild("MasterGUIDList");
                // The master and group GUID lists each need exactly one container. Their
                // children's own text is appended in message order.
                if (masterList.Count == 1)
                {
                    var masterGuids = masterList[0].GetChild("MasterGUID");
                    foreach (var masterGuid in masterGuids)
                    {
                        var masterGuidValue = masterGuid.GetValue();
                        user.AppendMasterGUID(masterGuidValue);
                    }
                }
                var groupList = para.GetChild("GroupGUIDList");
                if (groupList.Count == 1)
                {
                    var groupGuids = groupList[0].GetChild("GroupGUID");
                    foreach (var groupGuid in groupGuids)
                    {
                        var groupGuidValue = groupGuid.GetValue();
                        user.AppendGroupGUID(groupGuidValue);
                    }
                }

                return user;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Paged list of online dispatchers. Entries are built inline with no try, so every
        /// Dispatcher element becomes an entry.
        /// </summary>
        public static IBusinessData Parser_OnlineDispatcherList(IParam param)
        {
            DispatcherListBusinessData business = new DispatcherListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var dispatchers = param.GetProperty("Dispatchers");
            if (dispatchers != null && dispatchers.Count == 1)
            {
                var dispatcherList = dispatchers[0].GetChild("Dispatcher");
                if (dispatcherList != null && dispatcherList.Count > 0)
                {
                    foreach (var para in dispatcherList)
                    {
                        var item = new OnlineDispatcher();
                        item.DispatcherGUID = para.GetChildValue("DispatcherGUID");
                        item.UserName = para.GetChildValue("UserName");
                        item.DisplayName = para.GetChildValue("DisplayName");
                        item.PictureGuid = para.GetChildValue("PictureGUID");
                        business.AppendOnlineDispatcherList(item);
                    }
                }
            }
            return business;
        }

        public static IBusinessData Parser_LogicGrouprelationshipList(IParam param)
        {
            LogicGroupListShipBusinessData business = new LogicGroupListShipBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var packageInfo = param.GetProperty("PackageInfo");
            var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
            if (!string.IsNullOrEmpty(currentPiece))
            {
                business.SetCurrentPiece(Int32.Parse(currentPiece)); //当前协议包组中的当前编号
            }
            //是否结束
            var lastPiece = packageInfo[0].GetChildValue("LastPiece");
            var isLastPiece = (lastPiece == "1") ? true : false;
            business.SetIsLastPiece(isLastPiece);//当前消息是否是询问的响应，最后的一条消息

            //消息体内容赋值
            var logicGroups = param.GetProperty("RelationshipList");
                if (logicGroups != null && logicGroups.Count == 1)
            {
                var list = logicGroups[0].GetChild("Relationship");
                if (list != null && list.Count > 0)
                {
                    foreach (var para in list)
                    {
                        var item = ProcessLogicGroupShip(para);
                        if (item != null)
                        {
                            business.AppendLogicGrouprelationship(item);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Builds one relationship from a logic group GUID, a device GUID and the device type read
        /// from the DeviveType child. Any exception returns null.
        /// </summary>
        private static ILogicGrouprelationship ProcessLogicGroupShip(IParamProperty para)
        {
            try
            {
                LogicGroupShipBusinessData item = new LogicGroupShipBusinessData();
                item.SetLogicGroupGUID(para.GetChildValue("LogicGroupGUID"));
                item.SetDeviceGUID(para.GetChildValue("DeviceGUID"));
                item.SetDeviceType(para.GetChildValue("DeviveType"));
                return item;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Add replies list Relationship elements at the top level, and each one goes through the
        /// shared helper.
        /// </summary>
        public static IBusinessData Parser_AddLogicGrouprelationship(IParam param)
        {
            LogicGroupListShipBusinessData business = new LogicGroupListShipBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var logicGroups = param.GetProperty("Relationship");
            if (logicGroups != null && logicGroups.Count > 0)
            {
                foreach (var para in logicGroups)
                {
                    var item = ProcessLogicGroupShip(para);
                    if (item != null)
                    {
                        business.AppendLogicGrouprelationship(item);
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Update replies carry the relationship as flat properties, not as a nested element.
        /// </summary>
        public static IBusinessData Parser_UpdateLogicGrouprelationship(IParam param)
        {
            LogicGroupListShipBusinessData business = new LogicGroupListShipBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            LogicGroupShipBusinessData item = new LogicGroupShipBusinessData();
            item.SetLogicGroupGUID(param.GetPropertyValue("LogicGroupGUID"));
            item.SetDeviceGUID(param.GetPropertyValue("DeviceGUID"));
            item.SetDeviceType(param.GetPropertyValue("DeviveType"));
            if (item != null)
            {
                business.AppendLogicGrouprelationship(item);
            }
            return business;
        }

        /// <summary>
        /// Delete replies carry only the two GUIDs, so the device type is not set.
        /// </summary>
        public static IBusinessData Parser_DeleteLogicGrouprelationship(IParam param)
        {
            LogicGroupListShipBusinessData business = new LogicGroupListShipBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            LogicGroupShipBusinessData item = new LogicGroupShipBusinessData();
            item.SetLogicGroupGUID(param.GetPropertyValue("LogicGroupGUID"));
            item.SetDeviceGUID(param.GetPropertyValue("DeviceGUID"));
            if (item != null)
            {
                business.AppendLogicGrouprelationship(item);
            }
            return business;
        }
        #region Group
        /// <summary>
        /// Parses only the first Group element, inline. Unlike ProcessGroup there is no try, so a
        /// non-numeric GroupID throws to the caller instead of dropping the entry.
        /// </summary>
        public static IBusinessData Parser_AddGroup(IParam param)
        {
            GroupListBusinessData business = new GroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var groups = param.GetProperty("Group");
            DMRGroup group = new DMRGroup();
            group.SetEquipmentGUID(groups[0].GetChildValue("GroupGUID"));
            var groupID = groups[0].GetChildValue("GroupID");
            if (!string.IsNullOrEmpty(groupID))
            {
                group.SetRadioID(Int32.Parse(groupID));
            }
            group.SetEquipmentName(groups[0].GetChildValue("Alias"));
            group.SetDescription(groups[0].GetChildValue("Description"));
            if (group != null)
            {
                business.AppendGroup(group);
            }
            return business;
        }
        /// <summary>
        /// Mute-group add replies are flat properties. The enable flag is true only for "1".
        /// </summary>
        public static IBusinessData Parser_AddMuteGroup(IParam param)
        {
            MuteGroupListBusinessData business = new MuteGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            MuteGroupBusinessData _group = new MuteGroupBusinessData();
            _group.SetEquipmentGUID(param.GetPropertyValue("MuteGroupGUID"));
            _group.SetGroups(param.GetPropertyValue("Groups"));
            var enableFlagString=param.GetPropertyValue("EnableFlag");
            var enableFlag = (enableFlagString == "1") ? true : false;
            _group.SetEnableFlag(enableFlag );
            _group.SetEquipmentName(param.GetPropertyValue("Alias"));
            _group.SetDescription(param.GetPropertyValue("Description"));
            if (_group != null)
            {
                business.AppendGroup(_group);
            }
            return business;
        }
        /// <summary>
        /// Delete replies are read with the same full field set as add and update.
        /// </summary>
        public static IBusinessData Parser_DeleteMuteGroup(IParam param)
        {
            MuteGroupListBusinessData business = new MuteGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            MuteGroupBusinessData _group = new MuteGroupBusinessData();
            _group.SetEquipmentGUID(param.GetPropertyValue("MuteGroupGUID"));
            _group.SetGroups(param.GetPropertyValue("Groups"));
            var enableFlagString = param.GetPropertyValue("EnableFlag");
            var enableFlag = (enableFlagString == "1") ? true : false;
            _group.SetEnableFlag(enableFlag);
            _group.SetEquipmentName(param.GetPropertyValue("Alias"));
            _group.SetDescription(param.GetPropertyValue("Description"));
            if (_group != null)
            {
                business.AppendGroup(_group);
            }
            return business;
        }
        public static IBusinessData Parser_UpdateMuteGroup(IParam param)
        {
            MuteGroupListBusinessData business = new MuteGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            MuteGroupBusinessData _group = new MuteGroupBusinessData();
            _group.SetEquipmentGUID(param.GetPropertyValue("MuteGroupGUID"));
            _group.SetGroups(param.GetPropertyValue("Groups"));
            var enableFlagString = param.GetPropertyValue("EnableFlag");
            var enableFlag = (enableFlagString == "1") ? true : false;
            _group.SetEnableFlag(enableFlag);
            _group.SetEquipmentName(param.GetPropertyValue("Alias"));
            _group.SetDescription(param.GetPropertyValue("Description"));
            if (_group != null)
            {
                business.AppendGroup(_group);
            }
            return business;
        }

        /// <summary>
        /// When the reply has no GroupID, the radio ID is copied from the group EquipmentList
        /// already holds under that GUID. If the group is unknown, the ID stays unset.
        /// </summary>
        public static IBusinessData Parser_DeleteGroup(IParam param)
        {
            GroupListBusinessData business = new GroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            DMRGroup group = new DMRGroup();
            var groupGuid = param.GetPropertyValue("GroupGUID");
            group.SetEquipmentGUID(groupGuid);
            var groupID = param.GetPropertyValue("GroupID");
            if (!string.IsNullOrEmpty(groupID))
            {
                group.SetRadioID(Int32.Parse(groupID));
            }
            else
            {
                var oldGroup = EquipmentList.GetIntance.GetDMRGroupByGroupGuid(groupGuid);
                if (oldGroup != null)
                {
                    group.SetRadioID(oldGroup.GetRadioID());
                }
            }
            if (group != null)
            {
                business.AppendGroup(group);
            }
            return business;
        }
        /// <summary>
        /// Update replies are flat properties. GroupID follows the Int32.Parse rule: empty leaves
        /// it unset, and non-numeric text throws.
        /// </summary>
        public static IBusinessData Parser_UpdateGroup(IParam param)
        {
            GroupListBusinessData business = new GroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            DMRGroup group = new DMRGroup();
            group.SetEquipmentGUID(param.GetPropertyValue("GroupGUID"));
            var groupID = param.GetPropertyValue("GroupID");
            if (!string.IsNullOrEmpty(groupID))
            {
                group.SetRadioID(Int32.Parse(groupID));
            }
            group.SetEquipmentName(param.GetPropertyValue("Alias"));
            group.SetDescription(param.GetPropertyValue("Description"));
            if (group != null)
            {
                business.AppendGroup(group);
            }
            return business;
        }
        #endregion

        #region LogicGroup

        /// <summary>
        /// Parses only the first LogicGroup element and expects at least one.
        /// </summary>
        public static IBusinessData Parser_AddLogicGroup(IParam param)
        {
            LogicGroupListBusinessData business = new LogicGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var logicGroups = param.GetProperty("LogicGroup");
            LogicGroup group = new LogicGroup();
            group.SetEquipmentGUID(logicGroups[0].GetChildValue("LogicGroupGUID"));
            group.SetParentLogicGroupGUID(logicGroups[0].GetChildValue("ParentGUID"));
            group.SetEquipmentName(logicGroups[0].GetChildValue("Alias"));
            group.SetDescription(logicGroups[0].GetChildValue("Description"));
            if (group != null)
            {
                business.AppendLogicGroup(group);
            }
            return business;
        }
        /// <summary>
        /// Delete replies set only the GUID.
        /// </summary>
        public static IBusinessData Parser_DeleteLogicGroup(IParam param)
        {
            LogicGroupListBusinessData business = new LogicGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            LogicGroup group = new LogicGroup();
            group.SetEquipmentGUID(param.GetPropertyValue("LogicGroupGUID"));
            if (group != null)
            {
                business.AppendLogicGroup(group);
            }
            return business;
        }
        /// <summary>
        /// Same fields as an add, again taken from the first LogicGroup element.
        /// </summary>
        public static IBusinessData Parser_UpdateLogicGroup(IParam param)
        {
            LogicGroupListBusinessData business = new LogicGroupListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            var logicGroups = param.GetProperty("LogicGroup");
            LogicGroup group = new LogicGroup();
            group.SetEquipmentGUID(logicGroups[0].GetChildValue("LogicGroupGUID"));
            group.SetParentLogicGroupGUID(logicGroups[0].GetChildValue("ParentGUID"));
            group.SetEquipmentName(logicGroups[0].GetChildValue("Alias"));
            group.SetDescription(logicGroups[0].GetChildValue("Description"));
            if (group != null)
            {
                business.AppendLogicGroup(group);
            }
            return business;
        }
        #endregion

        #region Account
        /// <summary>
        /// Reuses ProcessAccountList, so adding an account with the logged-in user's name also
        /// updates the shared password.
        /// </summary>
        public static IBusinessData Parser_AddAccount(IParam param)
        {
            AccountListBusinessData business = new AccountListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var Accounts = param.GetProperty("Account");
            if (Accounts != null && Accounts.Count > 0)
            {
                foreach (var para in Accounts)
                {
                    var account = ProcessAccountList(para);
                    if (account != null)
                    {
                        business.AppendUserAccountList(account);
                    }
                }
            }
            return business;
        }
        /// <summary>
        /// Delete replies set only the account GUID and user name.
        /// </summary>
        public static IBusinessData Parser_DeleteAccount(IParam param)
        {
            AccountListBusinessData business = new AccountListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            UserAccount user = new UserAccount();
            user.SetUserGUID(param.GetPropertyValue("AccountGUID"));
            user.SetUserName(param.GetPropertyValue("UserName"));
            if (user != null)
            {
                business.AppendUserAccountList(user);
            }
            return business;
        }
        /// <summary>
        /// Parsed like an add, with the same password side effect for the current user.
        /// </summary>
        public static IBusinessData Parser_UpdateAccount(IParam param)
        {
            AccountListBusinessData business = new AccountListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var Accounts = param.GetProperty("Account");
            if (Accounts != null && Accounts.Count > 0)
            {
                foreach (var para in Accounts)
                {
                    var account = ProcessAccountList(para);
                    if (account != null)
                    {
                        business.AppendUserAccountList(account);
                    }
                }
            }
            return business;
        }
        #endregion
        #region Device
        #region MyRegion
        /// <summary>
        /// Builds a single radio from the first Device element. If a radio with the same GUID is
        /// already known, its live state is carried over instead of the message's statuses. No try
        /// is used, so parse failures reach the caller.
        /// </summary>
        public static IBusinessData Parser_AddDevice(IParam param)
        {
            DeviceListBusinessData business = new DeviceListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var devices = param.GetProperty("Device");
            DMRRadio device = new DMRRadio();
            var deviceGuid = devices[0].GetChildValue("DeviceGUID");
            device.SetEquipmentGUID(devices[0].GetChildValue("DeviceGUID"));
            // RadioID is required: a missing or non-numeric value makes Int32.Parse throw.
            device.SetRadioID(Int32.Parse(devices[0].GetChildValue("RadioID")));
            var hdc1200 = devices[0].GetChildValue("AnalogHDC1200");
            var iHdc1200 = 0;
            Int32.TryParse(hdc1200, out iHdc1200);
            device.RadioType = iHdc1200;

            var oldDevice = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(deviceGuid);
            // The four statuses, the login master, the map and tracking flags and the last
            // location are copied from the stored radio, so re-adding a known radio keeps what is
            // already shown.
            if (oldDevice != null)
            {
                var value = oldDevice.GetStatus("Online");
                device.SetStatus("Online", value);
                value = oldDevice.GetStatus("Disable");
                device.SetStatus("Disable", value);
                value = oldDevice.GetStatus("EmgAlarm");
                device.SetStatus("EmgAlarm", value);
                value = oldDevice.GetStatus("GenAlarm");
                device.SetStatus("GenAlarm", value);
                device.SetLoginMasterGUID(oldDevice.GetLoginMasterGUID());
                device.IsTracking = oldDevice.IsTracking;
                device.IsOnShowMap = oldDevice.IsOnShowMap;
                device.IsOrientation = oldDevice.IsOrientation;
                device.IsBusy = oldDevice.IsBusy; ;
                device.IsDrawTrackingLine = oldDevice.IsDrawTrackingLine;
                device.TrackingLineColor = oldDevice.TrackingLineColor;
                var oldLocation = oldDevice.GetLocation();
                if (oldLocation != null)
                {
                    device.SetLocation(oldLocation);
                }
            }
            else
            {
                // For a new radio, statuses and the login master come from the message, with
                // non-numeric status values becoming 0.
                var status = devices[0].GetChild("Status");
                if (status.Count > 0 && status[0].GetChildCount() > 0)
                {
                    foreach (var item in status[0].GetChild())
                    {
                        var value = item.GetValue();
                        var iValue = 0;
                        Int32.TryParse(value, out iValue);
                        device.SetStatus(item.GetName(), iValue);
                    }
                }
                device.SetLoginMasterGUID(devices[0].GetChildValue("MasterGUID"));
            }
            device.SetEquipmentName(devices[0].GetChildValue("Alias"));
            device.SetTalkGroupGUID(devices[0].GetChildValue("GroupGUID"));
            var hasGpsValue = devices[0].GetChildValue("HasGps");
            // Flags are set only when present, and are true only for "1", so a missing HasGps
            // leaves the DMRRadio default.
            if (!string.IsNullOrEmpty(hasGpsValue))
            {
                device.SetHasGps((hasGpsValue.Equals("1") ? true : false));
            }
            var enableGpsValue = devices[0].GetChildValue("EnableGps");
            if (!string.IsNullOrEmpty(enableGpsValue))
            {
                device.SetEnableGps((enableGpsValue.Equals("1") ? true : false));
            }
            var gpsIntv = devices[0].GetChildValue("GpsInterval");
            if (!string.IsNullOrEmpty(gpsIntv))
            {
                device.SetGpsInterval(Int32.Parse(gpsIntv));
            }
            var rrsIntv = devices[0].GetChildValue("RRSInterval");
            if (!string.IsNullOrEmpty(rrsIntv))
            {
                device.SetRRSInterval(Int32.Parse(rrsIntv));
            }
            device.SetIconGUID(devices[0].GetChildValue("IconGUID"));
            device.SetImageGUID(devices[0].GetChildValue("ImageGUID"));
            var hasTmsValue = devices[0].GetChildValue("HasTms");
            if (!string.IsNullOrEmpty(hasTmsValue))
            {
                device.SetHasTms((hasTmsValue.Equals("1") ? true : false));
            }
            device.SetGpsDate(devices[0].GetChildValue("GpsDate"));
            var longitudeValue = devices[0].GetChildValue("Longitude");
            var latitudeValue = devices[0].GetChildValue("Latitude");
            device.IsOrientation = false;

            if (!string.IsNullOrEmpty(longitudeValue) && !string.IsNullOrEmpty(latitudeValue))
            {
                var longitude = StringToDouble(longitudeValue);
                var latitude = StringToDouble(latitudeValue);
                // Both coordinates must be nonzero. "0" with "22.5" creates no new location, and
                // any location copied from the stored radio stays.
                if (longitude != 0 && latitude != 0)
                {
                    var loc = new Location(longitude, latitude);
                    DateTime gpsTime;
                    DateTime.TryParse(devices[0].GetChildValue("GpsDate"), out gpsTime);
                    loc.GPSTime = gpsTime;
                    device.SetLocation(loc);
                }
            }
            device.SetDescription(devices[0].GetChildValue("Description"));

            var aoflag = 0;

            var andOrFlagString = devices[0].GetChildValue("Andorflag");
            // The and/or flag defaults to 0 when missing or non-numeric.
            Int32.TryParse(andOrFlagString, out aoflag);
            device.SetAndOrFlag(aoflag);

            var distance = 1;

            var distanceString = devices[0].GetChildValue("Distance");

            Int32.TryParse(distanceString, out distance);
            device.SetDistance(distance);

            //Analysis VIO Telemetry list
            var telemetry = devices[0].GetChild("TelemetryList");
            if (telemetry != null && telemetry.Count > 0)
            {
                // VIO entries are handled as in ProcessDMRRadio, but with no try here, so a
                // duplicate VIO number makes SortedList.Add throw out of this method.
                SortedList<int, VIOTelemetry> violist = new SortedList<int, VIOTelemetry>();
                var vioTeles = telemetry[0].GetChild("Telemetry");
                foreach (var pro in vioTeles)
                {
                    VIOTelemetry vio = new VIOTelemetry();
                    var vioValue = 0;
                    var vioString = pro.GetChildValue("VIO");
                    if (!String.IsNullOrEmpty(vioString))
                    {
                        Int32.TryParse(vioString, out vioValue);
                    }
                    vio.VIO = vioValue;
                    var enableString = pro.GetChildValue("Enable");
                    vio.Enable = ("1".Equals(enableString)) ? true : false;
                    vio.Alias = pro.GetChildValue("Alias");
                    var telegrams = pro.GetChild("TelemetryGUIDList");
                    if (telegrams.Count > 0)
                    {
                        var teles = telegrams[0].GetChild("TelemetryGUID");
                        foreach (var tele in teles)
                        {
                            if (vio.TelemetryGuidList == null)
                            {
                                vio.TelemetryGuidList = new List<string>();
                            }
                            vio.TelemetryGuidList.Add(tele.GetValue());
                        }
                    }
                    violist.Add(vioValue, vio);
                }
                device.VIOList = violist;
            }
            if (device != null)
            {
                business.AppendDevice(device);
            }
            return business;
        }
        /// <summary>
        /// Builds a single-radio list like Parser_AddDevice but without the analog type, the
        /// message statuses, the login master fallback, the and/or flag, the distance and VIO
        /// telemetry. The pBusiness argument is not read; the new list is what is returned.
        /// </summary>
        private static IBusinessData AnalaysisRadioBack(IParam param, IBusinessData pBusiness)
        {
            DeviceListBusinessData business = new DeviceListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            var devices = param.GetProperty("Device");
            DMRRadio device = new DMRRadio();
            var deviceGuid = devices[0].GetChildValue("DeviceGUID");
            device.SetEquipmentGUID(devices[0].GetChildValue("DeviceGUID"));
            device.SetRadioID(Int32.Parse(devices[0].GetChildValue("RadioID")));

            var oldDevice = EquipmentList.GetIntance.GetDMRRadioByRadioGuid(deviceGuid);
            if (oldDevice != null)
            {
                var value = oldDevice.GetStatus("Online");
                device.SetStatus("Online", value);
                value = oldDevice.GetStatus("Disable");
                device.SetStatus("Disable", value);
                value = oldDevice.GetStatus("EmgAlarm");
                device.SetStatus("EmgAlarm", value);
                value = oldDevice.GetStatus("GenAlarm");
                device.SetStatus("GenAlarm", value);
                device.SetLoginMasterGUID(oldDevice.GetLoginMasterGUID());
                device.IsTracking = oldDevice.IsTracking;
                device.IsOnShowMap = oldDevice.IsOnShowMap;
                device.IsOrientation = oldDevice.IsOrientation;
                device.IsBusy = oldDevice.IsBusy; ;
                device.IsDrawTrackingLine = oldDevice.IsDrawTrackingLine;
                device.TrackingLineColor = oldDevice.TrackingLineColor;
                var oldLocation = oldDevice.GetLocation();
                if (oldLocation != null)
                {
                    device.SetLocation(oldLocation);
                }
            }
            device.SetEquipmentName(devices[0].GetChildValue("Alias"));
            device.SetTalkGroupGUID(devices[0].GetChildValue("GroupGUID"));
            var hasGpsValue = devices[0].GetChildValue("HasGps");
            if (!string.IsNullOrEmpty(hasGpsValue))
            {
                device.SetHasGps((hasGpsValue.Equals("1") ? true : false));
            }
            var enableGpsValue = devices[0].GetChildValue("EnableGps");
            if (!string.IsNullOrEmpty(enableGpsValue))
            {
                device.SetEnableGps((enableGpsValue.Equals("1") ? true : false));
            }
            var gpsIntv = devices[0].GetChildValue("GpsInterval");
            if (!string.IsNullOrEmpty(gpsIntv))
            {
                device.SetGpsInterval(Int32.Parse(gpsIntv));
            }
            var rrsIntv = devices[0].GetChildValue("RRSInterval");
            if (!string.IsNullOrEmpty(rrsIntv))
            {
                device.SetRRSInterval(Int32.Parse(rrsIntv));
            }
            device.SetIconGUID(devices[0].GetChildValue("IconGUID"));
            device.SetImageGUID(devices[0].GetChildValue("ImageGUID"));
            var hasTmsValue = devices[0].GetChildValue("HasTms");
            if (!string.IsNullOrEmpty(hasTmsValue))
            {
                device.SetHasTms((hasTmsValue.Equals("1") ? true : false));
            }
            device.SetGpsDate(devices[0].GetChildValue("GpsDate"));
            var longitudeValue = devices[0].GetChildValue("Longitude");
            var latitudeValue = devices[0].GetChildValue("Latitude");
            device.IsOrientation = false;

            if (!string.IsNullOrEmpty(longitudeValue) && !string.IsNullOrEmpty(latitudeValue))
            {
                var longitude = StringToDouble(longitudeValue);
                var latitude = StringToDouble(latitudeValue);
                if (longitude != 0 && latitude != 0)
                {
                    var loc = new Location(longitude, latitude);
                    DateTime gpsTime;
                    DateTime.TryParse(devices[0].GetChildValue("GpsDate"), out gpsTime);
                    loc.GPSTime = gpsTime;
                    device.SetLocation(loc);
                }
            }
            device.SetDescription(devices[0].GetChildValue("Description"));
            if (device != null)
            {
                business.AppendDevice(device);
            }
            pBusiness = business;
            return pBusiness;
        }
        #endregion
        
        /// <summary>
        /// Delete replies carry only DeviceGUID, set on an otherwise empty DMRRadio.
        /// </summary>
        public static IBusinessData Parser_DeleteDevice(IParam param)
        {
            DeviceListBusinessData business = new DeviceListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            DMRRadio device = new DMRRadio();
            device.SetEquipmentGUID(param.GetPropertyValue("DeviceGUID"));
            if (device != null)
            {
                business.AppendDevice(device);
            }
            return business;
        }
        #endregion
        #region Master Parser

        public static IBusinessData Parser_UpdateMasterRadio(IParam param)
        {
            // Blocks the calling thread for half a second before parsing.
            System.Threading.Thread.Sleep(500);
            DMRMasterListBusinessData business = new DMRMasterListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());

            //消息体内容赋值
            var masters = param.GetProperty("Master");
            // A master is handled only when exactly one Master element exists. Its MasterType
            // selects the parser the same way as in the master list, and unknown types give an
            // empty list.
            if (masters.Count == 1)
            {
                foreach (var master in masters)
                {
                    var masterType = master.GetChildValue("MasterType");
                    if (masterType == "DigitMaster")
                    {
                        var digitMaster = ProcessDigitMaster(master);
                        if (digitMaster != null)
                        {
                            business.AppendMaster(digitMaster);
                        }
                    }
                    else if (masterType == "Repeater")
                    {
                        var repeaterMaster = ProcessRepeaterMaster(master);
                        if (repeaterMaster != null)
                        {
                            business.AppendMaster(repeaterMaster);
                        }
                    }
                    else if (masterType == "AnalogMaster")
                    {
                        var analogMaster = ProcessAnalogMaster(master);
                        if (analogMaster != null)
                        {
                            business.AppendMaster(analogMaster);
                        }
                    }
                }
            }
            return business;
        }

        /// <summary>
        /// Delete replies store only the master GUID, in deleteMasterGuid. No master object is
        /// appended.
        /// </summary>
        public static IBusinessData Parser_DeleteMasterRadio(IParam param)
        {
            DMRMasterListBusinessData business = new DMRMasterListBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            business.deleteMasterGuid = param.GetPropertyValue("MasterGUID");
            return business;
        }
        #endregion

        #region EmergencyAlarm

        /// <summary>
        /// Paged emergency-alarm list. Every alarm field is kept as raw text, including the dates,
        /// and the result records whether this reply answers the stored initial list request.
        /// </summary>
        public static IBusinessData Parser_EmergencyAlarmList(IParam param)
        {
            EmgAlarmListData business = new EmgAlarmListData();
            var commandGuid = param.GetCommandGUID();
            business.SetCommandGUID(commandGuid);
            business.SetCommandName(param.GetCommandName());

            // IsInitQuery is true only when this response answers the request whose command GUID
            // was stored as the emergency-alarm list request (none stored: false). Other
            // responses, or a different GUID, give false.
            var isInitQuery = EquipmentList.GetIntance.EmergencyAlarmListRequestGuid;
            business.IsInitQuery = commandGuid.Equals(isInitQuery);

            var packageInfo = param.GetProperty("PackageInfo");
            // The piece counters are read only when exactly one PackageInfo element exists. They
            // are set through properties rather than the setters the other lists use.
            if (packageInfo.Count == 1)
            {
                var currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(currentPiece))
                {
                    business.CurrentPiece = Int32.Parse(currentPiece); //当前协议包组中的当前编号
                }
                var lastPiece = packageInfo[0].GetChildValue("LastPiece");
                var isLastPiece = (lastPiece == "1") ? true : false;
                business.LastPiece = isLastPiece;//当前消息是否是询问的响应，最后的一条消息
            }


            string result = param.GetPropertyValue("Result");
            // Result counts as success when it begins with "00". Unlike the key list, alarms are
            // read whatever the result is.
            bool uResult = result.StartsWith("00");
            business.Result = uResult;


            //消息体内容赋值
            var emgList = param.GetProperty("EmgList");
            if (emgList.Count == 1)
            {
                // Every child of the single EmgList element becomes an alarm, whatever its element
                // name.
                var proEmg = emgList[0].GetChild();
                foreach (var item in proEmg)
                {
                    EmgAlarmInfo emg = new EmgAlarmInfo();
                    emg.EmgGUID = item.GetChildValue("EmgGUID");
                    emg.RadioID = item.GetChildValue("RadioID");
                    emg.RadioAlias = item.GetChildValue("RadioAlias");
                    emg.EmgState = item.GetChildValue("EmgState");
                    emg.AlarmDatetime = item.GetChildValue("AlarmDatetime");
                    emg.LockDatetime = item.GetChildValue("LockDateTime");
                    emg.Locker = item.GetChildValue("Locker");
                    emg.LockerDesp = item.GetChildValue("LockDesp");
                    emg.UnAlarmDatetime = item.GetChildValue("UnAlarmDatetime");
                    emg.UnLocker = item.GetChildValue("UnLocker");
                    emg.UnLockDesp = item.GetChildValue("UnLockDesp");
                    emg.MasterGUID = item.GetChildValue("MasterGUID");
                    emg.MasterAlias = item.GetChildValue("MasterAlias");
                    emg.AlarmType = item.GetChildValue("AlarmType");
                    business.AppendEmgAlarm(emg);
                }
            }
            return business;
        }

        #endregion

        #region"static Method"

        /// <summary>
        /// 字符型转成double
        /// </summary>
        /// <param name="strDouble"></param>
        /// <returns></returns>
        public static double StringToDouble(string strDouble)
        {
            // Returns 0 for null, empty or unparseable text, so a caller cannot tell a bad value
            // from a real zero. Parser_AddDevice relies on 0 meaning no usable coordinate.
            try
            {
                if (string.IsNullOrEmpty(strDouble))
                {
                    return 0;
                }
                // A fresh NumberFormatInfo is used with its decimal separator taken from the
                // current culture. With a "." culture, "113.25" gives 113.25; NumberStyles.Any
                // also admits signs, spaces and exponents.
                System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                numberFormat.NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                double doubleValue = double.Parse(strDouble, System.Globalization.NumberStyles.Any, numberFormat);
                return doubleValue;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// double转成字符型
        /// </summary>
        /// <param name="doubleValue"></param>
        /// <returns></returns>
        public static string DoubleToString(double doubleValue)
        {
            // Formats with the current culture and then swaps that culture's decimal separator for
            // ".". In a "," culture, 113.25 becomes "113,25" and then "113.25"; where the
            // separator is already ".", the text is returned unchanged. Any exception gives an
            // empty string.
            try
            {
                string NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                string strValue = doubleValue.ToString();
                if (strValue.Contains(NumberDecimalSeparator))
                {
                    return strValue.Replace(NumberDecimalSeparator, ".");
                }
                return strValue;
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using BasicDataContainer;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// The dispatch plug-in's protocol stack: it builds the call, channel and radio commands the
    /// plug-in sends and reads the server's answers and pushes that its processor handles (the
    /// tree's status pushes, call responses and reports, SIP, monitor and alert call). Each
    /// payload holds one element per property of the business data; a call's ICallStatusParam
    /// travels as the element CallStatusParam, whose cmdGUID is the command's own CmdGUID. Enums
    /// and numbers are decimal text, flags "1"/"0", IP addresses dotted.
    /// </summary>
    public class DispatchProtocalStack : IProtocalStack
    {
        /// <summary>
        /// Keys must match command names exactly, case and spaces included, under the default
        /// string comparer. A name found in both tables, such as "Send Call Request", is one the
        /// stack both receives and sends.
        /// </summary>
        private Dictionary<string, Func<IParam, IBusinessData>> _ParserCommandList = new Dictionary<string, Func<IParam, IBusinessData>>();
        private Dictionary<string, Func<IBusinessData, CommandParam>> _NetBufferList = new Dictionary<string, Func<IBusinessData, CommandParam>>();

        /// <summary>
        /// The tables are filled only here. GetSurpportCommand hands out a copy, so the tables stay
        /// as built.
        /// </summary>
        public DispatchProtocalStack()
        {
            // Add throws on a repeated name, so each name can be registered only once per table.
            _ParserCommandList.Add("Master Radio Status", Parser_MasterRadioStatus);
            _ParserCommandList.Add("Device Status", Parser_DeviceStatus);
            _ParserCommandList.Add("Dispatcher Status", Parser_DispatcherStatus);
            _ParserCommandList.Add("RTP Port Response", Parser_RTPPortResponse);
            _ParserCommandList.Add("Send Call Request", Parser_SendCallRequest);
            _ParserCommandList.Add("Send Call Response", Parser_SendCallResponse);
            _ParserCommandList.Add("Cancel Call Request", Parser_CancelCallRequest);
            _ParserCommandList.Add("Cancel Call Response", Parser_CancelCallResponse);
            _ParserCommandList.Add("Call Status Report", Parser_CallStatusReport);
            _ParserCommandList.Add("Call Status Monitor", Parser_CallStatusMonitor);
            _ParserCommandList.Add("CallInfoUpdate", Parser_CallInfoUpdate);
            _ParserCommandList.Add("Switch Channel", Parser_SwitchChannel);
            _ParserCommandList.Add("Switch Channel ACK", Parser_SwitchChannelACK);
            _ParserCommandList.Add("Remote monitor request ACK", Parser_RemoteMonitorRequestACK);
            _ParserCommandList.Add("Alert Call Request ACK", Parser_AlertCallRequestACK);
            _ParserCommandList.Add("SIP Phone Report", Parser_SIPPhoneReport);
            _ParserCommandList.Add("SIP Call Status Report", Parser_SIPCallStatusReport);
            // Parsed as a SIP Call Status Report. The business data still carries "SIP Call Status
            // Monitor" as its command name, since parsers copy the received name.
            _ParserCommandList.Add("SIP Call Status Monitor", Parser_SIPCallStatusReport);
            _ParserCommandList.Add("SIP Call PTT Up Response", Parser_SIPCallPTTUpResponse);
            _ParserCommandList.Add("SIP Call Convert Request Response", Parser_SIPCallConvertRequestResponse);
            _ParserCommandList.Add("StopLoneWorkResponse", Parser_LoneWorkResponse);

            _NetBufferList.Add("RTP Port Request", GetNetBuffer_RTPPortRequest);
            _NetBufferList.Add("Send Call Request", GetNetBuffer_SendCallRequest);
            _NetBufferList.Add("Send Call Response", GetNetBuffer_SendCallResponse);
            _NetBufferList.Add("Cancel Call Request", GetNetBuffer_CancelCallRequest);
            _NetBufferList.Add("Cancel Call Response", GetNetBuffer_CancelCallResponse);
            _NetBufferList.Add("Switch Channel", GetNetBuffer_SwitchChannel);
            _NetBufferList.Add("Device Status Check", GetNetBuffer_DeviceStatusCheck);
            _NetBufferList.Add("Remote monitor request", GetNetBuffer_RemoteMonitorRequest);
            _NetBufferList.Add("Alert Call Request", GetNetBuffer_AlertCallRequest);
            _NetBufferList.Add("KickOut", GetNetBuffer_KickOut);
            _NetBufferList.Add("SIP Call PTT Up", GetNetBuffer_SIPCallPTTUp);
            _NetBufferList.Add("SIP Call Convert Request", GetNetBuffer_SIPCallConvertRequest);
            _NetBufferList.Add("Cancel Command", GetNetBuffer_CancelCommand);
            _NetBufferList.Add("Cancel GPS Track Command", GetNetBuffer_CancelGPSTrackCommand);
            _NetBufferList.Add("StartLoneWorkRequest", GetNetBuffer_StartLoneWorkRequest);
            _NetBufferList.Add("StopLoneWorkRequest", GetNetBuffer_StopLoneWorkRequest);
        }

        /// <summary>
        /// Null for null input, a command this stack does not build, data of another class (the
        /// next stack is asked then) or a builder exception.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                // A null command name makes ContainsKey throw; the catch logs it and also returns
                // null.
                if (pData == null || !_NetBufferList.ContainsKey(pData.GetCommandName()))
                {
                    return null;
                }
                CommandParam param = _NetBufferList[pData.GetCommandName()](pData);
                // Builders leave the GUID to this step. A null result here means the data was of
                // another class.
                if (param != null)
                {
                    param.SetCommandGUID(pData.GetCommandGUID());
                }
                return param;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatchProtocalStack.GetNetBuffer()", 0, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns null for null input, an unknown command name or a parser exception.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                // A null command name makes ContainsKey throw; the catch logs it and returns null.
                if (param == null || !_ParserCommandList.ContainsKey(param.GetCommandName()))
                {
                    return null;
                }
                return _ParserCommandList[param.GetCommandName()](param);
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatchProtocalStack.Parser()", 0, ex.Message + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Lists only the received commands. Names that are only sent, such as "KickOut" or "RTP
        /// Port Request", are absent.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            return new List<string>(_ParserCommandList.Keys);
        }

        /// <summary>
        /// {MasterGUID, StatusOnline (0 offline, 1 online), SN, Firmware}.
        /// </summary>
        private static IBusinessData Parser_MasterRadioStatus(IParam param)
        {
            MasterRadioStatusBusinessData business = new MasterRadioStatusBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            // This uses int.TryParse rather than ToInt, so text outside int range gives 0 here,
            // while ToInt would keep its low 32 bits.
            int online = 0;
            int.TryParse(param.GetPropertyValue("StatusOnline"), out online);
            business.StatusOnline = online;
            business.SN = param.GetPropertyValue("SN");
            business.Firmware = param.GetPropertyValue("Firmware");
            return business;
        }

        /// <summary>
        /// {MasterGUID, RadioGUID, RadioID, IsSuccess ("1" for a check that reached the radio),
        /// Status{one element per status key, e.g. Online 0/1/2, Disable, EmgAlarm, GPSType}}, the
        /// Status block as in the device list.
        /// </summary>
        private static IBusinessData Parser_DeviceStatus(IParam param)
        {
            DeviceStatusBusinessData business = new DeviceStatusBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            business.RadioGUID = param.GetPropertyValue("RadioGUID");
            int radioID = 0;
            int.TryParse(param.GetPropertyValue("RadioID"), out radioID);
            business.RadioID = radioID;
            // Only "1" is success; a missing or any other value is false.
            business.IsSuccess = param.GetPropertyValue("IsSuccess") == "1";
            // Only the first Status element is read. Without one, no radio status is set.
            List<IParamProperty> status = param.GetProperty("Status");
            if (status != null && status.Count > 0)
            {
                foreach (IParamProperty item in status[0].GetChild())
                {
                    int value = 0;
                    // A non-numeric status value is stored as 0.
                    int.TryParse(item.GetValue(), out value);
                    business.SetRadioStatus(item.GetName(), value);
                }
            }
            return business;
        }
    
        /// <summary>
        /// {DispatcherGUID, UserName, DisplayName, PictureGUID, StatusOnline (1 logged in, 0 out)}.
        /// </summary>
        private static IBusinessData Parser_DispatcherStatus(IParam param)
        {
            DispatcherStatusBusinessData business = New<DispatcherStatusBusinessData>(param);
            business.DispatcherGUID = param.GetPropertyValue("DispatcherGUID");
            business.UserName = param.GetPropertyValue("UserName");
            business.DisplayName = param.GetPropertyValue("DisplayName");
            business.PictureGUID = param.GetPropertyValue("PictureGUID");
            business.StatusOnline = ToInt(param.GetPropertyValue("StatusOnline"));
            return business;
        }

        /// <summary>
        /// {LoginType ("Dispatcher"), ServerRTPIP, ServerRTPPort, ClientGUID, CodecType}.
        /// </summary>
        private static IBusinessData Parser_RTPPortResponse(IParam param)
        {
            RTPPortResponseBusinessData business = New<RTPPortResponseBusinessData>(param);
            business.LoginType = param.GetPropertyValue("LoginType");
            business.ServerRTPIP = GlobalDispatch.GetInstance.IPToUInt32(param.GetPropertyValue("ServerRTPIP"));
            // The cast keeps the low 16 bits: "70000" gives 4464, and a missing value gives 0.
            business.ServerRTPPort = (ushort)ToInt(param.GetPropertyValue("ServerRTPPort"));
            business.ClientGUID = param.GetPropertyValue("ClientGUID");
            business.CodecType = param.GetPropertyValue("CodecType");
            return business;
        }

        /// <summary>
        /// A call to this dispatcher (intercom or telephone): {CallStatusParam}.
        /// </summary>
        private static IBusinessData Parser_SendCallRequest(IParam param)
        {
            SendCallRequestBusinessData business = New<SendCallRequestBusinessData>(param);
            // A missing CallStatusParam element still gives a param, empty apart from the
            // command's GUID.
            business.CallStatusParam = ToCallStatusParam(param);
            return business;
        }

        /// <summary>
        /// {Result (0 the call goes ahead), SessionID, RTPSendPort, IpAddress}.
        /// </summary>
        private static IBusinessData Parser_SendCallResponse(IParam param)
        {
            SendCallResponseBusinessData business = New<SendCallResponseBusinessData>(param);
            business.Result = ToInt(param.GetPropertyValue("Result"));
            // ToInt's long parse lets the full uint range through, so "4294967295" arrives intact.
            business.SessionID = (uint)ToInt(param.GetPropertyValue("SessionID"));
            business.RTPSendPort = ToInt(param.GetPropertyValue("RTPSendPort"));
            business.IpAddress = param.GetPropertyValue("IpAddress");
            return business;
        }

        /// <summary>
        /// The caller ends an intercom: {MasterGUID, SessionID, Case, RTPSendPort, IpAddress}.
        /// </summary>
        private static IBusinessData Parser_CancelCallRequest(IParam param)
        {
            CancelCallRequestBusinessData business = New<CancelCallRequestBusinessData>(param);
            business.masterGUID = param.GetPropertyValue("MasterGUID");
            business.SessionID = (uint)ToInt(param.GetPropertyValue("SessionID"));
            business.Case = param.GetPropertyValue("Case");
            // The port keeps the low 16 bits, as in Parser_RTPPortResponse.
            business.RTPSendPort = (ushort)ToInt(param.GetPropertyValue("RTPSendPort"));
            business.IpAddress = param.GetPropertyValue("IpAddress");
            return business;
        }

        /// <summary>
        /// {Result}, kept as text ("0" done).
        /// </summary>
        private static IBusinessData Parser_CancelCallResponse(IParam param)
        {
            CancelCallResponseBusinessData business = New<CancelCallResponseBusinessData>(param);
            // Kept as text, unlike the numeric Result of Send Call Response.
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {CallStatusParam}; CallStatus 0 a call comes in, 1 this dispatcher talks, 2 hang time,
        /// 3 ended, 4 failed.
        /// </summary>
        private static IBusinessData Parser_CallStatusReport(IParam param)
        {
            CallStatusReportBusinessData business = New<CallStatusReportBusinessData>(param);
            business.CallStatusParam = ToCallStatusParam(param);
            return business;
        }

        /// <summary>
        /// Another dispatcher's call: {CallStatusParam}.
        /// </summary>
        private static IBusinessData Parser_CallStatusMonitor(IParam param)
        {
            CallStatusMonitorBusinessData business = New<CallStatusMonitorBusinessData>(param);
            ICallStatusParam callStatusParam = ToCallStatusParam(param);
            // Marks the call as another dispatcher's. Call Status Report leaves the flag as
            // ToCallStatusParam made it.
            callStatusParam.IsCallMonitor = true;
            business.CallStatusParam = callStatusParam;
            return business;
        }

        /// <summary>
        /// {CallInfo{CallType, CallStatus, MasterGUID, CommandGUID, SendID, SendAlias, ReceiverID,
        /// ReceiverAlias}}.
        /// </summary>
        private static IBusinessData Parser_CallInfoUpdate(IParam param)
        {
            CallInfoUpdateBusinessData business = New<CallInfoUpdateBusinessData>(param);
            List<IParamProperty> info = param.GetProperty("CallInfo");
            // Only the first CallInfo element counts. Without one, CallInfo is not assigned.
            if (info != null && info.Count > 0)
            {
                IParamProperty p = info[0];
                CallInfo callInfo = new CallInfo();
                // Any number is cast, so the CallType value need not be a named member.
                callInfo.CallType = (CallType)ToInt(p.GetChildValue("CallType"));
                callInfo.CallStatus = ToInt(p.GetChildValue("CallStatus"));
                callInfo.MasterGUID = p.GetChildValue("MasterGUID");
                callInfo.CommandGUID = p.GetChildValue("CommandGUID");
                callInfo.SendID = p.GetChildValue("SendID");
                callInfo.SendAlias = p.GetChildValue("SendAlias");
                callInfo.ReceiverID = p.GetChildValue("ReceiverID");
                callInfo.ReceiverAlias = p.GetChildValue("ReceiverAlias");
                business.CallInfo = callInfo;
            }
            return business;
        }

        /// <summary>
        /// The server changed a master's channel: {MasterGUID, ZoneID, ChannelID, Mode ("0"-"3"),
        /// Channels{Channel{ChannelID, Alias, EncryptKeyID, EncryptType, CodeType, Type}}}, the
        /// channels of the zone as in the master list.
        /// </summary>
        private static IBusinessData Parser_SwitchChannel(IParam param)
        {
            SwitchChannelBusinessData business = New<SwitchChannelBusinessData>(param);
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            business.ZoneID = ToInt(param.GetPropertyValue("ZoneID"));
            business.ChannelID = ToInt(param.GetPropertyValue("ChannelID"));
            // Mode is handed over as the received text.
            business.SetMode(param.GetPropertyValue("Mode"));
            List<IParamProperty> channels = param.GetProperty("Channels");
            if (channels != null && channels.Count > 0)
            {
                // Channels keep their wire order. Only the first Channels element is read.
                foreach (IParamProperty item in channels[0].GetChild("Channel"))
                {
                    DMRChannel channel = new DMRChannel();
                    channel.SetChannelID(ToInt(item.GetChildValue("ChannelID")));
                    channel.SetChannelName(item.GetChildValue("Alias"));
                    channel.SetEncryptID(ToInt(item.GetChildValue("EncryptKeyID")));
                    channel.SetEncryptType(ToInt(item.GetChildValue("EncryptType")));
                    channel.SetCodeType(ToInt(item.GetChildValue("CodeType")));
                    channel.SetChannelType(ToInt(item.GetChildValue("Type")));
                    business.AppendChannel(channel);
                }
            }
            return business;
        }

        /// <summary>
        /// {MasterGUID, CurrentZoneID, CurrentChannelID, Result (0 switched)}.
        /// </summary>
        private static IBusinessData Parser_SwitchChannelACK(IParam param)
        {
            SwitchChannelACKBusinessData business = New<SwitchChannelACKBusinessData>(param);
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            business.CurrentZoneID = ToInt(param.GetPropertyValue("CurrentZoneID"));
            business.CurrentChannelID = ToInt(param.GetPropertyValue("CurrentChannelID"));
            business.Result = ToInt(param.GetPropertyValue("Result"));
            return business;
        }

        /// <summary>
        /// {RadioID, MasterGUID, Result ("00..." done)}.
        /// </summary>
        private static IBusinessData Parser_RemoteMonitorRequestACK(IParam param)
        {
            RemoteMonitorBusinessData business = New<RemoteMonitorBusinessData>(param);
            // RadioID stays text here, while Parser_DeviceStatus parses it to a number.
            business.RadioID = param.GetPropertyValue("RadioID");
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {RadioID, MasterGUID, Result ("00..." done)}.
        /// </summary>
        private static IBusinessData Parser_AlertCallRequestACK(IParam param)
        {
            AlertCallBusiness business = New<AlertCallBusiness>(param);
            business.RadioID = param.GetPropertyValue("RadioID");
            business.MasterGUID = param.GetPropertyValue("MasterGUID");
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {Enable ("1" the SIP phone is on), RegisterResult ("00..." registered), UserNumber}.
        /// </summary>
        private static IBusinessData Parser_SIPPhoneReport(IParam param)
        {
            SIPPhoneReportBusinessData business = New<SIPPhoneReportBusinessData>(param);
            business.Enable = param.GetPropertyValue("Enable") == "1";
            business.RegisterResult = param.GetPropertyValue("RegisterResult");
            business.UserNumber = param.GetPropertyValue("UserNumber");
            return business;
        }

        /// <summary>
        /// A SIP line's call: {ReceiverAlias, CallStatusParam} with the line ID as MasterGUID;
        /// CallStatus 0 free, 1 busy, 2 connected.
        /// </summary>
        private static IBusinessData Parser_SIPCallStatusReport(IParam param)
        {
            SIPCallStatusReportBusiness business = New<SIPCallStatusReportBusiness>(param);
            business.ReceiverAlias = param.GetPropertyValue("ReceiverAlias");
            business.CallStatusParam = ToCallStatusParam(param);
            return business;
        }

        /// <summary>
        /// {Result}.
        /// </summary>
        private static IBusinessData Parser_SIPCallPTTUpResponse(IParam param)
        {
            SIPCallPTTUpResponseBusiness business = New<SIPCallPTTUpResponseBusiness>(param);
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {Result}.
        /// </summary>
        private static IBusinessData Parser_SIPCallConvertRequestResponse(IParam param)
        {
            SIPCallConvertRequestResponseBusiness business = New<SIPCallConvertRequestResponseBusiness>(param);
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {LocalRTPPort}.
        /// </summary>
        private static CommandParam GetNetBuffer_RTPPortRequest(IBusinessData pData)
        {
            // A data object of another class gives null here, and GetNetBuffer then returns null.
            // Every builder below follows this rule.
            RTPPortRequestBusinessData data = pData as RTPPortRequestBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("LocalRTPPort", data.LocalRTPPort.ToString());
            return param;
        }

        /// <summary>
        /// {CallStatusParam}: to a radio or talk group through a master (CallKind 0), to a
        /// dispatcher (3, ReceiverID its user name) or on a SIP line (2, MasterGUID the line).
        /// </summary>
        private static CommandParam GetNetBuffer_SendCallRequest(IBusinessData pData)
        {
            SendCallRequestBusinessData data = pData as SendCallRequestBusinessData;
            if (data == null || data.CallStatusParam == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            // All of the call's fields go in one CallStatusParam element built by ToProperty.
            param.AddProperty(ToProperty(data.CallStatusParam));
            return param;
        }

        /// <summary>
        /// This dispatcher's answer to an intercom: {Result, SessionID, RTPSendPort, IpAddress}.
        /// </summary>
        private static CommandParam GetNetBuffer_SendCallResponse(IBusinessData pData)
        {
            SendCallResponseBusinessData data = pData as SendCallResponseBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            // Numbers go out as decimal text, which ToInt reads back on the other side of this
            // stack.
            param.AddProperty("Result", data.Result.ToString());
            param.AddProperty("SessionID", data.SessionID.ToString());
            param.AddProperty("RTPSendPort", data.RTPSendPort.ToString());
            param.AddProperty("IpAddress", data.IpAddress);
            return param;
        }

        /// <summary>
        /// {MasterGUID, SessionID, Case, RTPSendPort, IpAddress}.
        /// </summary>
        private static CommandParam GetNetBuffer_CancelCallRequest(IBusinessData pData)
        {
            CancelCallRequestBusinessData data = pData as CancelCallRequestBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("MasterGUID", data.masterGUID);
            param.AddProperty("SessionID", data.SessionID.ToString());
            param.AddProperty("Case", data.Case);
            param.AddProperty("RTPSendPort", data.RTPSendPort.ToString());
            param.AddProperty("IpAddress", data.IpAddress);
            return param;
        }

        /// <summary>
        /// {Result}.
        /// </summary>
        private static CommandParam GetNetBuffer_CancelCallResponse(IBusinessData pData)
        {
            CancelCallResponseBusinessData data = pData as CancelCallResponseBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("Result", data.Result);
            return param;
        }

        /// <summary>
        /// {MasterGUID, ZoneID, ChannelID}.
        /// </summary>
        private static CommandParam GetNetBuffer_SwitchChannel(IBusinessData pData)
        {
            SwitchChannelBusinessData data = pData as SwitchChannelBusinessData;
            if (data == null)
            {
                return null;
            }
            // Only the target is sent. The received Switch Channel also carries Mode and the
            // channel list.
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("MasterGUID", data.MasterGUID);
            param.AddProperty("ZoneID", data.ZoneID.ToString());
            param.AddProperty("ChannelID", data.ChannelID.ToString());
            return param;
        }

        /// <summary>
        /// {MasterGUID, RadioGUID, RadioID}.
        /// </summary>
        private static CommandParam GetNetBuffer_DeviceStatusCheck(IBusinessData pData)
        {
            DeviceStatusCheckBusinessData data = pData as DeviceStatusCheckBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("MasterGUID", data.MasterGUID);
            param.AddProperty("RadioGUID", data.RadioGUID);
            param.AddProperty("RadioID", data.RadioID.ToString());
            return param;
        }

        /// <summary>
        /// {RadioID, MasterGUID}.
        /// </summary>
        private static CommandParam GetNetBuffer_RemoteMonitorRequest(IBusinessData pData)
        {
            RemoteMonitorBusinessData data = pData as RemoteMonitorBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("RadioID", data.RadioID);
            param.AddProperty("MasterGUID", data.MasterGUID);
            return param;
        }

        /// <summary>
        /// {RadioID, MasterGUID}.
        /// </summary>
        private static CommandParam GetNetBuffer_AlertCallRequest(IBusinessData pData)
        {
            AlertCallBusiness data = pData as AlertCallBusiness;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("RadioID", data.RadioID);
            param.AddProperty("MasterGUID", data.MasterGUID);
            return param;
        }

        /// <summary>
        /// Another dispatcher is to be logged out: {ClientGUID (its account), Reason}.
        /// </summary>
        private static CommandParam GetNetBuffer_KickOut(IBusinessData pData)
        {
            KickOutBusinessData data = pData as KickOutBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("ClientGUID", data.ClientGUID);
            param.AddProperty("Reason", data.Reason);
            return param;
        }

        /// <summary>
        /// Hold of a SIP call: {ChannelID (the line), Case}.
        /// </summary>
        private static CommandParam GetNetBuffer_SIPCallPTTUp(IBusinessData pData)
        {
            SIPCallPTTUpBusiness data = pData as SIPCallPTTUpBusiness;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("ChannelID", data.ChannelID);
            param.AddProperty("Case", data.Case);
            return param;
        }

        /// <summary>
        /// Transfer of a SIP call: {ChannelID (the line), CallStatusParam (the master, call type
        /// and radio or group it goes to)}.
        /// </summary>
        private static CommandParam GetNetBuffer_SIPCallConvertRequest(IBusinessData pData)
        {
            SIPCallConverRequestBusiness data = pData as SIPCallConverRequestBusiness;
            if (data == null || data.CallStatusParam == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("ChannelID", data.ChannelID);
            param.AddProperty(ToProperty(data.CallStatusParam));
            return param;
        }

        /// <summary>
        /// {GUID (the command cancelled)}.
        /// </summary>
        private static CommandParam GetNetBuffer_CancelCommand(IBusinessData pData)
        {
            CancelCommand data = pData as CancelCommand;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("GUID", data.CommandGUID);
            return param;
        }

        /// <summary>
        /// {RadioID, TrackingStatus ("1" tracking again, "0" not)}.
        /// </summary>
        private static CommandParam GetNetBuffer_CancelGPSTrackCommand(IBusinessData pData)
        {
            CancelGPSTrackCommand data = pData as CancelGPSTrackCommand;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("RadioID", data.RadioID);
            param.AddProperty("TrackingStatus", data.TrackingStatus);
            return param;
        }

        /// <summary>
        /// {RadioID, Result ("00" done)}.
        /// </summary>
        private static IBusinessData Parser_LoneWorkResponse(IParam param)
        {
            // Built by hand; the result matches what New would give.
            LoneWorkResponseBusinessData business = new LoneWorkResponseBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            // int.TryParse as in Parser_MasterRadioStatus, so a non-numeric or out-of-range radio
            // ID becomes 0.
            int radioID = 0;
            int.TryParse(param.GetPropertyValue("RadioID"), out radioID);
            business.RadioID = radioID;
            business.Result = param.GetPropertyValue("Result");
            return business;
        }

        /// <summary>
        /// {RadioID, AlarmTime, NoticeTime, Message}.
        /// </summary>
        private static CommandParam GetNetBuffer_StartLoneWorkRequest(IBusinessData pData)
        {
            StartAloneWorkBusinessData data = pData as StartAloneWorkBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("RadioID", data.RadioID.ToString());
            // The invariant culture keeps the text free of the machine's regional number and date
            // formats.
            param.AddProperty("AlarmTime", data.AlarmTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            param.AddProperty("NoticeTime", data.NoticeTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            param.AddProperty("Message", data.Message);
            return param;
        }

        /// <summary>
        /// {RadioID}.
        /// </summary>
        private static CommandParam GetNetBuffer_StopLoneWorkRequest(IBusinessData pData)
        {
            StopAloneWorkBusinessData data = pData as StopAloneWorkBusinessData;
            if (data == null)
            {
                return null;
            }
            CommandParam param = new CommandParam(pData.GetCommandName());
            param.AddProperty("RadioID", data.RadioID.ToString());
            return param;
        }

        /// <summary>
        /// The element CallStatusParam: every wire field of the call (not its cmdGUID, which is the
        /// command's, nor the panel's own flags).
        /// </summary>
        private static IParamProperty ToProperty(ICallStatusParam p)
        {
            // Element names must match ToCallStatusParam, so a call built here parses back to the
            // same fields.
            CmdParamProterty property = new CmdParamProterty("CallStatusParam");
            property.AppendChild(new CmdParamProterty("SessionID", p.SessionID.ToString()));
            property.AppendChild(new CmdParamProterty("CallKind", ((int)p.CallKind).ToString()));
            property.AppendChild(new CmdParamProterty("CallType", ((int)p.CallType).ToString()));
            property.AppendChild(new CmdParamProterty("CallStatus", p.CallStatus.ToString()));
            // AutolinkFlag goes out as "1" or "0". HangTimeFlag is already text and goes
            // unchanged.
            property.AppendChild(new CmdParamProterty("AutolinkFlag", p.AutolinkFlag ? "1" : "0"));
            property.AppendChild(new CmdParamProterty("MasterGUID", p.MasterGUID));
            property.AppendChild(new CmdParamProterty("SendID", p.SendID));
            property.AppendChild(new CmdParamProterty("SendAlias", p.SendAlias));
            property.AppendChild(new CmdParamProterty("ReceiverID", p.ReceiverID));
            property.AppendChild(new CmdParamProterty("ReceiverAlias", p.ReceiverAlias));
            property.AppendChild(new CmdParamProterty("RecordFileName", p.RecordFileName));
            property.AppendChild(new CmdParamProterty("HangTimeFlag", p.HangTimeFlag));
            property.AppendChild(new CmdParamProterty("SrcRTPPort", p.SrcRTPPort.ToString()));
            // The address goes back to dotted text, the form ToCallStatusParam reads.
            property.AppendChild(new CmdParamProterty("SrcIpAddress", GlobalDispatch.GetInstance.UInt32ToIP(p.SrcIpAddress)));
            property.AppendChild(new CmdParamProterty("CodecType", p.CodecType.ToString()));
            property.AppendChild(new CmdParamProterty("EncryptType", p.EncryptType.ToString()));
            property.AppendChild(new CmdParamProterty("EncryptKeyID", p.EncryptKeyID.ToString()));
            return property;
        }

        /// <summary>
        /// The command's CallStatusParam element, with the command's CmdGUID as its cmdGUID; an
        /// empty one when the element is missing.
        /// </summary>
        private static ICallStatusParam ToCallStatusParam(IParam param)
        {
            CallStatusParam p = new CallStatusParam();
            // Set before the missing-element check, so even an empty param carries its command's
            // GUID.
            p.cmdGUID = param.GetCommandGUID();
            List<IParamProperty> list = param.GetProperty("CallStatusParam");
            if (list == null || list.Count == 0)
            {
                return p;
            }
            IParamProperty e = list[0];
            // Numbers go through ToInt, so a missing or non-numeric child reads as 0.
            p.SessionID = (uint)ToInt(e.GetChildValue("SessionID"));
            p.CallKind = (CallKind)ToInt(e.GetChildValue("CallKind"));
            p.CallType = (CallType)ToInt(e.GetChildValue("CallType"));
            p.CallStatus = ToInt(e.GetChildValue("CallStatus"));
            // Only "1" sets AutolinkFlag.
            p.AutolinkFlag = e.GetChildValue("AutolinkFlag") == "1";
            p.MasterGUID = e.GetChildValue("MasterGUID");
            p.SendID = e.GetChildValue("SendID");
            p.SendAlias = e.GetChildValue("SendAlias");
            p.ReceiverID = e.GetChildValue("ReceiverID");
            p.ReceiverAlias = e.GetChildValue("ReceiverAlias");
            p.RecordFileName = e.GetChildValue("RecordFileName");
            p.HangTimeFlag = e.GetChildValue("HangTimeFlag");
            // The port keeps the low 16 bits, as in Parser_RTPPortResponse.
            p.SrcRTPPort = (ushort)ToInt(e.GetChildValue("SrcRTPPort"));
            p.SrcIpAddress = GlobalDispatch.GetInstance.IPToUInt32(e.GetChildValue("SrcIpAddress"));
            p.CodecType = ToInt(e.GetChildValue("CodecType"));
            p.EncryptType = ToInt(e.GetChildValue("EncryptType"));
            p.EncryptKeyID = ToInt(e.GetChildValue("EncryptKeyID"));
            return p;
        }

        /// <summary>
        /// The business data of a received command, with its command name and GUID.
        /// </summary>
        private static T New<T>(IParam param) where T : BusinessData, new()
        {
            // T needs a public parameterless constructor. The command name and GUID are the only
            // fields set here.
            T business = new T();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            return business;
        }

        /// <summary>
        /// Decimal text as a number; 0 when it is missing or not a number.
        /// </summary>
        private static int ToInt(string text)
        {
            // Parsed as long so that a uint such as a SessionID keeps its bits: "4294967295" gives
            // -1, and the caller's (uint) cast turns it back. Null, non-numeric text or text
            // beyond long range gives 0.
            long value = 0;
            long.TryParse(text, out value);
            // The cast keeps the low 32 bits: "4294967296" gives 0 and "4294967297" gives 1.
            return (int)value;
        }
    }
}

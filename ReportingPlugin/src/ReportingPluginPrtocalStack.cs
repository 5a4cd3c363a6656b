/*
 * Converts between reporting business objects and the IParam form used on the wire. Outgoing data
 * goes through GetNetBuffer, which looks up the command name in a table of ReportingNetBuffer
 * builders filled once by the constructor. Incoming params go through Parser, which switches on
 * the command name. It builds either a ReportingPluginBusinessRequest holding result, count or
 * session fields, or, for list replies, a ReportBusinessData wrapping a list deserialized from the
 * XML Payload. Both directions return null for unknown command names and for any exception instead
 * of throwing.
 */
using BusinessCenter;
using BasicDataContainer;
using System;
using System.Collections.Generic;
using System.Xml;
using AnalyseXML;
using ClientConfig;

namespace ReportingPlugin
{
    public class ReportingPluginPrtocalStack : IProtocalStack
    {
        private const string PAYLOAD = "Payload";
        public const int CODE_REPORTING_MESSAGELIST = 36517;
        /// <summary>
        /// Builds a new list of eleven command names on each call. Names are matched exactly, so
        /// the differing capitalization in "Record playback Request" and "Record Playback Ready"
        /// must be kept.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            var commandName = new List<string>();
            commandName.AddRange(new[]
                                      {
                                          "Record playback Response",
                                          "Record Playback End",
                                          "Log Record Count Query Response", "Log Record Query Response",                   
                                          "Geofencing Alarm Count Query Response", "Geofencing Alarm Query Response",
                                          "Emergency Alarm Count Query Response", "Emergency Alarm List",
                                          "Cancel Command",
                                          "Record playback Request", 
                                          "Record Playback Ready"
                                      });
            return commandName;
        }

        /// <summary>
        /// Maps an outgoing command name to the ReportingNetBuffer function that builds its IParam;
        /// keys must equal the names passed to SetCommandName, and Add throws on a duplicate key
        /// during construction.
        /// </summary>
        private Dictionary<string, Func<string, IBusinessData, IParam>> _NetBufferList = new Dictionary<string, Func<string, IBusinessData, IParam>>();
        private Dictionary<string, Func<IParam, IBusinessData>> _ParserCommandList = new Dictionary<string, Func<IParam, IBusinessData>>();                                                

        public ReportingPluginPrtocalStack()
        {
            RegisterNetBuffer();
        }

        /// <summary>
        /// 注册发送数据处理
        /// </summary>
        private void RegisterNetBuffer()
        {
            // Nine builders are registered; a request whose command name is not listed here gets
            // null from GetNetBuffer.
            _NetBufferList.Add("Log Record Count Query", ReportingNetBuffer.GetNetBuffer_LogRecordCountQuery);
            _NetBufferList.Add("Log Record Query", ReportingNetBuffer.GetNetBuffer_LogRecordQuery);

            _NetBufferList.Add("Geofencing Alarm Count Query", ReportingNetBuffer.Geofencing_AlarmCountQuery);
            _NetBufferList.Add("Geofencing Alarm Query", ReportingNetBuffer.GetNetBuffer_GeofencingAlarmQuery);

            _NetBufferList.Add("Emergency Alarm Count Query", ReportingNetBuffer.GetNetBuffer_EmergencyAlarmCountQuery);
            _NetBufferList.Add("Emergency Alarm Query", ReportingNetBuffer.GetNetBuffer_EmergencyAlarmQuery);
            _NetBufferList.Add("Record playback Request", ReportingNetBuffer.GetNetBuffer_RecordplaybackRequest);
            _NetBufferList.Add("Record Playback Ready", ReportingNetBuffer.GetNetBuffer_RecordPlaybackReady);
            _NetBufferList.Add("Cancel Command", ReportingNetBuffer.GetNetBuffer_CancelCommand);
        }

        /// <summary>
        /// The whole param is first rendered to XML so the list helpers can read its Payload
        /// element, while the scalar cases read properties straight from the param. A failed
        /// int.Parse or uint.Parse, a missing property or malformed XML all end in the catch and
        /// return null, as does any command name without a case.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                ResolveXml analyseXml = new ResolveXml();
                XmlDocument xml = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as DTDs or
                // entities.
                xml.XmlResolver = null;
                IBusinessData iBusinessData = null;
                xml.LoadXml(analyseXml.CommandToXml(param));

                if (param != null)
                    switch (param.GetCommandName())
                    {
                        case "Log Record Count Query Response":
                            {
                                var data = new ReportingPluginBusinessRequest();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                var result = param.GetPropertyValue("Result").ToString();
                                data.SetResult(result);
                                // Only a result beginning with "00" has its count read: a result
                                // of "00" parses RecordCount, while a result such as "01" sets the
                                // count to 0 without touching that property.
                                if (result.StartsWith("00"))
                                {
                                    data.RecordCount = int.Parse(param.GetPropertyValue("RecordCount").ToString());
                                }
                                else
                                {
                                    data.RecordCount = 0;
                                }
                                iBusinessData = data;
                                break;
                            }
                        case "Log Record Query Response":
                            {
                                iBusinessData = getParserLogRecordQueryResponse(param, xml, iBusinessData);
                                break;
                            }
                        case "Geofencing Alarm Count Query Response":
                            {
                                var data = new ReportingPluginBusinessRequest();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                var result = param.GetPropertyValue("Result").ToString();
                                data.SetResult(result);
                                // RecordCount is parsed regardless of Result, so if it is missing
                                // or non-numeric the exception makes Parser return null.
                                data.RecordCount = int.Parse(param.GetPropertyValue("RecordCount").ToString());
                                iBusinessData = data;
                                break;
                            }
                        case "Geofencing Alarm Query Response":
                            {
                                iBusinessData = getParserGeofencingAlarmQueryResponse(param, xml, iBusinessData);
                                break;
                            }

                        case "Emergency Alarm Count Query Response":
                            {
                                var data = new ReportingPluginBusinessRequest();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                var result = param.GetPropertyValue("Result").ToString();
                                data.SetResult(result);
                                data.RecordCount = int.Parse(param.GetPropertyValue("RecordCount").ToString());
                                iBusinessData = data;
                                break;
                            }
                        // 播放录音会话应答
                        case "Record playback Response":
                            {
                                var data = new ReportingPluginBusinessRequest();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                var result = param.GetPropertyValue("Result").ToString();
                                data.SetResult(result);
                                // SessionID, SendRTPPort and SendIpAddress are copied into
                                // SessionID, Port and IP, which the business class hands to the
                                // sink together with the result.
                                data.SessionID = int.Parse(param.GetPropertyValue("SessionID").ToString());
                                data.Port = uint.Parse(param.GetPropertyValue("SendRTPPort").ToString());
                                data.IP = param.GetPropertyValue("SendIpAddress").ToString();
                                iBusinessData = data;
                                break;
                            }

                        // 录音回放结束
                        case "Record Playback End":
                            {
                                var data = new ReportingPluginBusinessRequest();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                // The end notice carries only the session number, so no result is
                                // set here.
                                data.SessionID = int.Parse(param.GetPropertyValue("SessionID").ToString());
                                iBusinessData = data;
                                break;
                            }
                    }
                return iBusinessData;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a list reply only when exactly one AlarmList property and a Payload element
        /// exist; otherwise it returns pBusiness unchanged, which is null when called from Parser.
        /// The Payload's inner XML is rewrapped in a Payload element and deserialized. The first
        /// PackageInfo entry's LastPiece sets the last-piece flag: "1" means true and anything else
        /// false.
        /// </summary>
        private static IBusinessData getParserGeofencingAlarmQueryResponse(IParam param, XmlDocument xml,
                                                                          IBusinessData pBusiness)
        {
            var paramAlarmList = param.GetProperty("AlarmList");
            if (paramAlarmList != null && paramAlarmList.Count == 1)
            {
                ReceiveAlarmDataList oReceiveData = null;
                var Payload = xml.DocumentElement[PAYLOAD];
                if (Payload != null)
                {
                    oReceiveData = AnalyseXML.AnalyseXML.Deserialize<ReceiveAlarmDataList>(
                        "<Payload>" + Payload.InnerXml +
                        "</Payload>");

                    var reportBusinessData = new ReportBusinessData(CODE_REPORTING_MESSAGELIST, oReceiveData);
                    reportBusinessData.SetCommandName(param.GetCommandName());
                    reportBusinessData.SetCommandGUID(param.GetCommandGUID());
                    // A GUID equal to the one stored in EquipmentList for the geofence alarm list
                    // request marks this reply as the initial query.
                    if (param.GetCommandGUID().Equals(EquipmentList.GetIntance.GeoAlarmListRequestGuid))
                    {
                        reportBusinessData.IsInitQuery = true;
                    }
                    var msgPackageInfo = param.GetProperty("PackageInfo");
                    // If PackageInfo is absent or empty this throws, and Parser's catch returns
                    // null.
                    string last = msgPackageInfo[0].GetChildValue("LastPiece");
                    bool isLast = (last == "1" ? true : false);
                    reportBusinessData.SetIsLastPiece(isLast);
                    pBusiness = reportBusinessData;
                }
            }
            return pBusiness;
        }

        /// <summary>
        /// Follows the same steps as the geofence helper, using LogNodeList and ReceiveTMDataList
        /// and without the initial-query mark.
        /// </summary>
        private static IBusinessData getParserLogRecordQueryResponse(IParam param, XmlDocument xml, IBusinessData pBusiness)
        {
            var paramNodeList = param.GetProperty("LogNodeList");
            if (paramNodeList != null && paramNodeList.Count == 1)
            {
                ReceiveTMDataList oReceiveData = null;
                var Payload = xml.DocumentElement[PAYLOAD];
                if (Payload != null)
                {
                    oReceiveData = AnalyseXML.AnalyseXML.Deserialize<ReceiveTMDataList>(
                        "<Payload>" + Payload.InnerXml +
                        "</Payload>");

                    var reportBusinessData = new ReportBusinessData(CODE_REPORTING_MESSAGELIST, oReceiveData);
                    reportBusinessData.SetCommandName(param.GetCommandName());
                    reportBusinessData.SetCommandGUID(param.GetCommandGUID());
                    var msgPackageInfo = param.GetProperty("PackageInfo");
                    string last = msgPackageInfo[0].GetChildValue("LastPiece");
                    bool isLast = last == "1";
                    reportBusinessData.SetIsLastPiece(isLast);
                    pBusiness = reportBusinessData;
                }
            }
            return pBusiness;
        }

        /// <summary>
        /// Null data, an unregistered command name and any exception thrown by a builder each yield
        /// null.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                {
                    return null;
                }
                var commandName = pData.GetCommandName();
                if (_NetBufferList.ContainsKey(commandName))
                {
                    var func = _NetBufferList[commandName];
                    return func(commandName, pData);
                }
                return null;
            }
            catch 
            {
                return null;
            }
        }
    }
}

/*
 * Translates between the plugin's GPS history business objects and the command parameters used on
 * the network. GetNetBuffer turns an outgoing "GPS Record Query" into a CommandParam holding its
 * GUID, time range, radio ID and event type. Parser turns an incoming "GPS Record Query Response"
 * into a GPSRecordQueryResponseBusinessData with piece information, a success flag and the GPS
 * nodes. Any other command name, and any exception, gives null, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using ClientConfig;

namespace HistoryTrackPlugin
{
    public class HistoryProtocalStack : IProtocalStack
    {
        private String className = "HistoryTrackPlugin.HistoryProtocalStack.";

        public IParam GetNetBuffer(BusinessCenter.IBusinessData pData)
        {
            try
            {
                String businessName = pData.GetCommandName();
                // Only this command name is translated; other business data return null.
                if (businessName.Equals("GPS Record Query"))
                {
                    GPSRecordQueryBusinessData gpsRecordQueryBusinessData = pData as GPSRecordQueryBusinessData;
                    CommandParam commandParam = new CommandParam(businessName);
                    // The query GUID is carried over so the response can be matched to it in
                    // HistoryBusinessSink.
                    String guid = gpsRecordQueryBusinessData.GetCommandGUID();
                    commandParam.SetCommandGUID(guid);
                    commandParam.AddProperty("StartDatetime", gpsRecordQueryBusinessData.StartDateTime);
                    commandParam.AddProperty("EndDatetime", gpsRecordQueryBusinessData.EndDateTime);
                    commandParam.AddProperty("RadioID", gpsRecordQueryBusinessData.RadioID);
                    commandParam.AddProperty("GPSEventType", gpsRecordQueryBusinessData.GpsEventType);
                    return commandParam;
                }
                return null;
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+ "GetNetBuffer", (int)LogGrade.Error, ex.Message + ex.Source);
                return null;
            }
        }

        public BusinessCenter.IBusinessData Parser(IParam param)
        {
            try
            {
                String commandName = param.GetCommandName();
                switch (commandName)
                {
                    case "GPS Record Query Response":
                        // The response keeps the request's GUID, which HistoryBusinessSink
                        // compares with its pending query.
                        GPSRecordQueryResponseBusinessData gpsRecord = new GPSRecordQueryResponseBusinessData();
                        gpsRecord.SetCommandGUID(param.GetCommandGUID());
                        gpsRecord.SetCommandName(commandName);
                        List<IParamProperty> packageInfo = param.GetProperty("PackageInfo");
                        // Piece fields are read only when exactly one PackageInfo element exists;
                        // otherwise CurrentPiece and LastPiece are not set here.
                        if (packageInfo.Count==1)
                        {
                            String currentPieceStr = packageInfo[0].GetChildValue("CurrentPiece");
                            if (!string.IsNullOrEmpty(currentPieceStr))
                            {
                                // A non-numeric CurrentPiece throws, and the catch below makes the
                                // whole response null.
                                gpsRecord.CurrentPiece = int.Parse(currentPieceStr);
                            }

                            String lastPieceStr = packageInfo[0].GetChildValue("LastPiece");
                            // Only the exact text "1" marks the last piece; any other value, or
                            // none, counts as not last.
                            Boolean lastPiece = lastPieceStr=="1"?true:false;
                            gpsRecord.LastPiece = lastPiece;
                        }
                        String resultValue = param.GetPropertyValue("Result");
                        // Success means the Result text begins with "00"; a missing Result
                        // returned as null would throw and yield null.
                        Boolean isSuccess = resultValue.StartsWith("00");
                        gpsRecord.IsSuccess = isSuccess;
                        List<IParamProperty> parimProperty = param.GetProperty("GPSNodeList");
                        // Nodes are read only when exactly one GPSNodeList element exists;
                        // otherwise the response carries no nodes.
                        if (parimProperty.Count==1)
                        {
                            List<IParamProperty> GPSNodeList = parimProperty[0].GetChild("GPSNode");
                            foreach (IParamProperty item in GPSNodeList)
                            {
                                GPSNode gpsunit = new GPSNode();
                                gpsunit.DeviceGuid = item.GetChildValue("DeviceGUID");
                                gpsunit.DeviceID = item.GetChildValue("DeviceID");
                                gpsunit.Alias = item.GetChildValue("Alias");

                                String longitudeValue = item.GetChildValue("Longitude");
                                Double longitude = 0;
                                longitude = ClientConfig.AppConfig.GetInstance.StringToDouble(longitudeValue);
                                gpsunit.Longitude = longitude;

                                String latitudeValue = item.GetChildValue("Latitude");
                                Double latitude = 0;
                                latitude = ClientConfig.AppConfig.GetInstance.StringToDouble(latitudeValue);
                                gpsunit.Latitude = latitude;

                                String speedValue = item.GetChildValue("Speed");
                                Double speed = 0;
                                speed = ClientConfig.AppConfig.GetInstance.StringToDouble(speedValue);
                                // The parsed speed is stored multiplied by 1.852, so a value of 10
                                // is kept as 18.52.
                                gpsunit.Speed = speed * 1.852;

                                gpsunit.GpsTime = item.GetChildValue("GpsTime");
                                gpsunit.Direction = item.GetChildValue("Direction");
                                gpsunit.GpsType = item.GetChildValue("GpsType");
                                gpsunit.GpsContext = item.GetChildValue("GpsContext");
                                gpsRecord.AppendGpsNode(gpsunit);
                            }
                        }
                        return gpsRecord;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className+ "Parser", (int)LogGrade.Error, ex.Message + ex.Source);
                return null;
            }
        }

        /// <summary>
        /// Names the single response command this stack parses, matching Parser's only case.
        /// </summary>
        public List<String> GetSurpportCommand()
        {
            return new List<String>() { "GPS Record Query Response" };
        }
    }
}

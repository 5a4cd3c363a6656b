/*
 * Converts alarm-region business objects to and from protocol command messages. GetNetBuffer takes
 * an outgoing IBusinessData, switches on its command name, and builds a CommandParam holding the
 * command GUID plus flat properties or nested CmdParamProterty trees. Parser does the reverse: it
 * switches on the incoming command name and fills a new data object from the properties. Region
 * lists, rule lists and Add Region carry a PackageInfo node (CurrentPiece, LastPiece), so one
 * logical list can arrive over several messages. Both entry points catch every exception,
 * including those thrown inside their private helpers, and return null, so callers must treat null
 * as "unknown or unreadable".
 */
using BasicDataContainer;
using BusinessCenter;
using MessageCenter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace AlarmRegionPlugin
{
    public class AlarmRegionBusinessStack : IProtocalStack
    {
        #region IProtocalStack 成员

        /// <summary>
        /// Builds the outgoing message for a business object. Request-only commands ("Region List
        /// Request", "Rule List Request", "Geofencing Alarm List Request") carry just the name and
        /// GUID. Any other name returns null, as does any exception.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            string commandName;
            try
            {
                commandName = pData.GetCommandName();
                switch (commandName)
                {
                    case "Region List Request":
                        // The "as" cast gives null when pData is not the expected type; the next
                        // call then throws, and the catch below turns that into a null result.
                        RegionListRequestData regionListRequest = pData as RegionListRequestData;
                        CommandParam regionListRequestParam = new CommandParam(commandName);
                        regionListRequestParam.SetCommandGUID(regionListRequest.GetCommandGUID());
                        return regionListRequestParam;
                    case "Add Region":
                        return NetBufferAddRegion(pData);
                    case "Delete Region":
                        DeleteRegionData deleteRegion = pData as DeleteRegionData;
                        CommandParam deleteRegionParam = new CommandParam(commandName);
                        deleteRegionParam.SetCommandGUID(deleteRegion.GetCommandGUID());
                        // A delete carries only the region's GUID and name; ParserUpdateRegion and
                        // the Delete Region case in Parser read the same "RegionGUID" and "Name"
                        // keys.
                        deleteRegionParam.AddProperty("RegionGUID", deleteRegion.RegionGUID);
                        deleteRegionParam.AddProperty("Name", deleteRegion.RegionName);
                        return deleteRegionParam;
                    case "Update Region":
                        UpdateRegionData updateRegionData = pData as UpdateRegionData;
                        CommandParam updateRegionParam = new CommandParam(commandName);
                        updateRegionParam.SetCommandGUID(updateRegionData.GetCommandGUID());
                        updateRegionParam.AddProperty("RegionGUID", updateRegionData.RegionGUID);
                        updateRegionParam.AddProperty("Name", updateRegionData.RegionName);
                        // Color goes out as its decimal text; on receipt int.TryParse reads it
                        // back, and unreadable text becomes 0.
                        updateRegionParam.AddProperty("Color", updateRegionData.Color.ToString());
                        updateRegionParam.AddProperty("Desp", updateRegionData.Description);
                        return updateRegionParam;
                    case "Rule List Request":
                        RuleListRequestData ruleListRequest = pData as RuleListRequestData;
                        CommandParam ruleListRequestParam = new CommandParam(commandName);
                        ruleListRequestParam.SetCommandGUID(ruleListRequest.GetCommandGUID());
                        return ruleListRequestParam;
                    case "Update Rule List Request":
                        return NetBufferUpdateRuleListRequest(pData);
                    case "Geofencing Alarm List Request":
                        GeofencingAlarmListRequest geofencingAlarmListRequestData = pData as GeofencingAlarmListRequest;
                        CommandParam geofencingAlarmListRequestParam = new CommandParam(commandName);
                        geofencingAlarmListRequestParam.SetCommandGUID(geofencingAlarmListRequestData.GetCommandGUID());
                        return geofencingAlarmListRequestParam;
                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes each rule as a Rule node under a single RuleList node: RuleGUID, Name, Desp,
        /// Enable and AlarmType children, then a RegionList of Region/RegionGUID nodes and a
        /// RadioList of Radio/RadioID nodes. An empty rule list still adds an empty RuleList node.
        /// </summary>
        private IParam NetBufferUpdateRuleListRequest(IBusinessData pData)
        {
            UpdateRuleListRequestData updateRuleData = pData as UpdateRuleListRequestData;
            CommandParam updateRuleParam = new CommandParam(updateRuleData.GetCommandName());
            updateRuleParam.SetCommandGUID(updateRuleData.GetCommandGUID());

            List<RuleInfo> ruleList = updateRuleData.GetRuleInfoList();
            CmdParamProterty ruleListProterty = new CmdParamProterty("RuleList");
            foreach (RuleInfo ruleInfo in ruleList)
            {
                CmdParamProterty ruleProterty = new CmdParamProterty("Rule");
                CmdParamProterty ruleGUIDProterty = new CmdParamProterty("RuleGUID", ruleInfo.RuleGUID);
                CmdParamProterty ruleNameProterty = new CmdParamProterty("Name", ruleInfo.RuleName);
                CmdParamProterty ruleDespProterty = new CmdParamProterty("Desp", ruleInfo.Description);
                // bool.ToString gives "True" or "False", which bool.Parse in the parsers accepts;
                // other text there throws and voids the whole parsed message.
                CmdParamProterty ruleEnableProterty = new CmdParamProterty("Enable", ruleInfo.Enable.ToString());
                CmdParamProterty ruleAlarmTypeProterty = new CmdParamProterty("AlarmType", ruleInfo.GetAlarmType());

                ruleProterty.AppendChild(ruleGUIDProterty);
                ruleProterty.AppendChild(ruleNameProterty);
                ruleProterty.AppendChild(ruleDespProterty);
                ruleProterty.AppendChild(ruleEnableProterty);
                ruleProterty.AppendChild(ruleAlarmTypeProterty);

                // Each region GUID gets its own Region wrapper, because the parsers read every
                // child of RegionList with GetChildValue("RegionGUID").
                List<string> regionGUIDList = ruleInfo.GetRuleRegionGUIDList();
                CmdParamProterty ruleRegionListProterty = new CmdParamProterty("RegionList");
                foreach (string regionGUID in regionGUIDList)
                {
                    CmdParamProterty regionProterty = new CmdParamProterty("Region");
                    CmdParamProterty regionGUIDProterty = new CmdParamProterty("RegionGUID", regionGUID);

                    regionProterty.AppendChild(regionGUIDProterty);
                    ruleRegionListProterty.AppendChild(regionProterty);
                }
                ruleProterty.AppendChild(ruleRegionListProterty);

                List<string> radioIDList = ruleInfo.GetRadioIDList();
                CmdParamProterty ruleRadioListProterty = new CmdParamProterty("RadioList");
                // Each radio ID is wrapped in a "Radio" node. The parser for "Update Rule List
                // Request" reads this shape back as well as bare "RadioID" nodes.
                foreach (string radioID in radioIDList)
                {
                    CmdParamProterty radioProterty = new CmdParamProterty("Radio");
                    CmdParamProterty radioIDProterty = new CmdParamProterty("RadioID", radioID);

                    radioProterty.AppendChild(radioIDProterty);
                    ruleRadioListProterty.AppendChild(radioProterty);
                }
                ruleProterty.AppendChild(ruleRadioListProterty);

                ruleListProterty.AppendChild(ruleProterty);
            }
            updateRuleParam.AddProperty(ruleListProterty);
            return updateRuleParam;
        }

        /// <summary>
        /// Serialises one piece of an Add Region message: PackageInfo with CurrentPiece and
        /// LastPiece, the flat region fields, then a NodeList with one Node (Longitude, Latitude)
        /// per GPS point, in list order. ParserAddRegion reads this same layout.
        /// </summary>
        private IParam NetBufferAddRegion(IBusinessData pData)
        {
            AddRegionData addRegionData = pData as AddRegionData;
            CommandParam param = new CommandParam(addRegionData.GetCommandName());
            param.SetCommandGUID(addRegionData.GetCommandGUID());

            CmdParamProterty packageInfo = new CmdParamProterty("PackageInfo");
            CmdParamProterty currentPiece = new CmdParamProterty("CurrentPiece", addRegionData.CurrentPiece.ToString());
            // LastPiece is written as "1" or "0"; the parsers treat only the exact text "1" as
            // true.
            string lastPiece = addRegionData.LastPiece ? "1" : "0";
            CmdParamProterty lastPieceProterty = new CmdParamProterty("LastPiece", lastPiece);
            packageInfo.AppendChild(currentPiece);
            packageInfo.AppendChild(lastPieceProterty);
            param.AddProperty(packageInfo);

            RegionInfo regionInfo = addRegionData.RegionInfo;
            param.AddProperty("RegionGUID", regionInfo.RegionGUID);
            param.AddProperty("Name", regionInfo.RegionName);
            param.AddProperty("Color", regionInfo.Color.ToString());
            param.AddProperty("Desp", regionInfo.Description);

            List<GPSPoint> pointList = regionInfo.GetGPSPoints();
            CmdParamProterty nodeListProterty = new CmdParamProterty("NodeList");
            foreach (GPSPoint pointInfo in pointList)
            {
                CmdParamProterty pointNodeProterty = new CmdParamProterty("Node");
                // Coordinates go out as text formatted by the shared AppConfig helper, and on
                // receipt GPSPoint is built straight from those strings.
                string longitude = ClientConfig.AppConfig.GetInstance.DoubleToString(pointInfo.Longitude);
                CmdParamProterty pointLongitudeProterty = new CmdParamProterty("Longitude", longitude);
                string latitude = ClientConfig.AppConfig.GetInstance.DoubleToString(pointInfo.Latitude);
                CmdParamProterty pointLatitudeProterty = new CmdParamProterty("Latitude", latitude);

                pointNodeProterty.AppendChild(pointLongitudeProterty);
                pointNodeProterty.AppendChild(pointLatitudeProterty);
                nodeListProterty.AppendChild(pointNodeProterty);

            }
            param.AddProperty(nodeListProterty);
            return param;
        }

        /// <summary>
        /// Turns an incoming message into a business object chosen by its command name. The names
        /// handled here match GetSurpportCommand one for one. Unknown names and any exception,
        /// including a failed int.Parse or bool.Parse in a helper, give null.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            string commandName;
            try
            {
                commandName = param.GetCommandName();
                switch (commandName)
                {
                    case "Region List Response":
                        return ParserRegionListResponse(param);
                    case "Region Edit Acknowledge":
                        RegionEditAcknowledgeData regionEditAcknowledge = new RegionEditAcknowledgeData();
                        regionEditAcknowledge.SetCommandGUID(param.GetCommandGUID());
                        regionEditAcknowledge.SetCommandName(commandName);
                        regionEditAcknowledge.RegionGUID = param.GetPropertyValue("RegionGUID");
                        regionEditAcknowledge.RegionName = param.GetPropertyValue("Name");
                        string regionEditAck = param.GetPropertyValue("Result");
                        // Only the leading two characters of Result matter: "00" or "0012" means
                        // success, while "01" or an empty string means failure.
                        bool isEditSuccess = regionEditAck.StartsWith("00");
                        regionEditAcknowledge.Result = isEditSuccess;
                        return regionEditAcknowledge;
                    case "Rule List Response":
                        return ParsetRuleListResponse(param);
                    // The case label must match the text sent on the wire character for character,
                    // and it appears the same way in GetSurpportCommand.
                    case "Rule List Eidt Acknowledge":
                        RuleListEidtAcknowledgeData ruleListEdit = new RuleListEidtAcknowledgeData();
                        ruleListEdit.SetCommandGUID(param.GetCommandGUID());
                        ruleListEdit.SetCommandName(commandName);
                        string isEditRuleSuccess = param.GetPropertyValue("Result");
                        bool isEditRule = isEditRuleSuccess.StartsWith("00");
                        ruleListEdit.Result = isEditRule;
                        return ruleListEdit;
                    // These four names are also ones GetNetBuffer sends, so the same commands can
                    // be both built and read by this class.
                    case "Add Region":
                        return ParserAddRegion(param);
                    case "Update Region":
                        return ParserUpdateRegion(param);
                    case "Delete Region":
                        DeleteRegionData deleteRegion = new DeleteRegionData();
                        deleteRegion.SetCommandGUID(param.GetCommandGUID());
                        deleteRegion.SetCommandName(param.GetCommandName());
                        deleteRegion.RegionGUID = param.GetPropertyValue("RegionGUID");
                        deleteRegion.RegionName = param.GetPropertyValue("Name");
                        return deleteRegion;
                    case "Update Rule List Request":
                        return ParserUpdateRuleListRequest(param);
                    case "Geofencing Alarm Report": 
                        return ParseGeofencingAlarmReport(param);
                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies three flat properties. AlarmActive is kept as the raw string and is not converted
        /// to a bool.
        /// </summary>
        private IBusinessData ParseGeofencingAlarmReport(IParam param)
        {
            GeofencingAlarmReportData seofencingAlarmReportData = new GeofencingAlarmReportData();
            seofencingAlarmReportData.SetCommandGUID(param.GetCommandGUID());
            seofencingAlarmReportData.SetCommandName(param.GetCommandName());
            seofencingAlarmReportData.RadioGUID = param.GetPropertyValue("RadioGUID");
            seofencingAlarmReportData.RadioID = param.GetPropertyValue("RadioID");
            seofencingAlarmReportData.AlarmActive = param.GetPropertyValue("AlarmActive"); 
            return seofencingAlarmReportData;
        }

        /// <summary>
        /// Reads the layout NetBufferUpdateRuleListRequest writes. If RuleList is missing or
        /// repeated, the result holds no rules. Each Rule node becomes one RuleInfo, appended in
        /// order.
        /// </summary>
        private IBusinessData ParserUpdateRuleListRequest(IParam param)
        {
            UpdateRuleListRequestData updateRuleListData = new UpdateRuleListRequestData();
            updateRuleListData.SetCommandGUID(param.GetCommandGUID());
            updateRuleListData.SetCommandName(param.GetCommandName());

            List<IParamProperty> ruleListProterty = param.GetProperty("RuleList");
            if (ruleListProterty.Count == 1)
            {
                List<IParamProperty> ruleList = ruleListProterty[0].GetChild();
                foreach (IParamProperty ruleProterty in ruleList)
                {
                    RuleInfo ruleInfo = new RuleInfo();
                    ruleInfo.RuleGUID = ruleProterty.GetChildValue("RuleGUID");
                    ruleInfo.RuleName = ruleProterty.GetChildValue("Name");
                    ruleInfo.Description = ruleProterty.GetChildValue("Desp");
                    // bool.Parse accepts "True" or "False" in any case; "1" or an empty value
                    // throws, and Parser then returns null for the whole message.
                    ruleInfo.Enable = bool.Parse(ruleProterty.GetChildValue("Enable"));
                    ruleInfo.SetAlarmType(ruleProterty.GetChildValue("AlarmType"));

                    // RegionList must occur exactly once under the rule; otherwise the rule keeps
                    // no region GUIDs.
                    List<IParamProperty> ruleRegionListProterty = ruleProterty.GetChild("RegionList");
                    if (ruleRegionListProterty.Count == 1)
                    {
                        List<IParamProperty> ruleRegionList = ruleRegionListProterty[0].GetChild();
                        foreach (IParamProperty ruleRegionProterty in ruleRegionList)
                        {
                            string regionGUIDList = ruleRegionProterty.GetChildValue("RegionGUID");
                            ruleInfo.AppendRuleRegionInfo(regionGUIDList);
                        }
                    }
                    List<IParamProperty> ruleRadioListProterty = ruleProterty.GetChild("RadioList");
                    if (ruleRadioListProterty.Count == 1)
                    {
                        // Reads "RadioID" children directly under RadioList, and also "Radio"
                        // wrappers holding a "RadioID" child, the layout the rule list response uses.
                        List<IParamProperty> radioIDList = ruleRadioListProterty[0].GetChild("RadioID");
                        foreach (IParamProperty radioIDProterty in radioIDList)
                        {
                            string radioID = radioIDProterty.GetValue();
                            ruleInfo.AppendRadioID(radioID);
                        }
                        foreach (IParamProperty radioProterty in ruleRadioListProterty[0].GetChild("Radio"))
                        {
                            ruleInfo.AppendRadioID(radioProterty.GetChildValue("RadioID"));
                        }
                    }
                    updateRuleListData.AppendRuleInfo(ruleInfo);
                }
            }
            return updateRuleListData;
        }

        /// <summary>
        /// Reads the flat fields NetBuffer writes for "Update Region". A Color value that is
        /// missing or not numeric becomes 0; for example, "abc" gives 0 and "255" gives 255.
        /// </summary>
        private IBusinessData ParserUpdateRegion(IParam param)
        {
            UpdateRegionData updateRegionData = new UpdateRegionData();
            updateRegionData.SetCommandGUID(param.GetCommandGUID());
            updateRegionData.SetCommandName(param.GetCommandName());
            updateRegionData.RegionGUID = param.GetPropertyValue("RegionGUID");
            updateRegionData.RegionName = param.GetPropertyValue("Name");
            string color = param.GetPropertyValue("Color");
            int intColor = 0;
            int.TryParse(color, out intColor);
            updateRegionData.Color = intColor;
            updateRegionData.Description = param.GetPropertyValue("Desp");
            return updateRegionData;
        }

        /// <summary>
        /// Reverse of NetBufferAddRegion: the optional PackageInfo, the flat region fields, then
        /// the NodeList points in order, all placed in a new RegionInfo.
        /// </summary>
        private IBusinessData ParserAddRegion(IParam param)
        {
            AddRegionData addRegionData = new AddRegionData();
            addRegionData.SetCommandGUID(param.GetCommandGUID());
            addRegionData.SetCommandName(param.GetCommandName());

            List<IParamProperty> packageInfo = param.GetProperty("PackageInfo");
            // PackageInfo is used only when it occurs exactly once; otherwise CurrentPiece and
            // LastPiece keep whatever AddRegionData starts with.
            if (packageInfo.Count == 1)
            {
                string currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(currentPiece))
                {
                    // An empty CurrentPiece is skipped, but non-numeric text such as "2a" makes
                    // int.Parse throw, so the message parses to null.
                    addRegionData.CurrentPiece = int.Parse(currentPiece);
                }
                string lastPiece = packageInfo[0].GetChildValue("LastPiece");
                // Only the exact string "1" counts as the last piece; "0", "true" or an empty
                // value all give false.
                bool isLastPiece = lastPiece =="1" ?true :false;
                addRegionData.LastPiece = isLastPiece;
            }

            RegionInfo regionInfo = new RegionInfo();
            regionInfo.RegionGUID = param.GetPropertyValue("RegionGUID");
            regionInfo.RegionName = param.GetPropertyValue("Name");
            string color = param.GetPropertyValue("Color");
            int intColor = 0;
            int.TryParse(color, out intColor);
            regionInfo.Color = intColor;
            regionInfo.Description = param.GetPropertyValue("Desp");


            // As with PackageInfo, a missing or repeated NodeList leaves the region with no
            // points.
            List<IParamProperty> nodeListProterty = param.GetProperty("NodeList");
            if (nodeListProterty.Count == 1)
            {
                List<IParamProperty> nodeList = nodeListProterty[0].GetChild();
                foreach (IParamProperty nodeProterty in nodeList)
                {
                    string longitude = nodeProterty.GetChildValue("Longitude");
                    string latitude = nodeProterty.GetChildValue("Latitude");
                    GPSPoint pointInfo = new GPSPoint(longitude, latitude);
                    regionInfo.AppendNode(pointInfo);
                }
            }
            addRegionData.RegionInfo = regionInfo;
            return addRegionData;
        }

        /// <summary>
        /// Fills a response piece: PackageInfo, the "00"-prefix Result flag, then one RegionInfo
        /// per child of a single RegionList, each with its own nested NodeList of points. Regions
        /// are appended in message order.
        /// </summary>
        private IBusinessData ParserRegionListResponse(IParam param)
        {
            RegionListResponseData regionListResponse = new RegionListResponseData();
            regionListResponse.SetCommandGUID(param.GetCommandGUID());
            regionListResponse.SetCommandName(param.GetCommandName());

            List<IParamProperty> packageInfo = param.GetProperty("PackageInfo");
            if (packageInfo.Count == 1)
            {
                string currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(currentPiece))
                {
                    regionListResponse.CurrentPiece = int.Parse(currentPiece);
                }
                string lastPiece = packageInfo[0].GetChildValue("LastPiece");
                bool isLastPiece =lastPiece=="1"?true:false;
                regionListResponse.LastPiece = isLastPiece;
            }
            string result = param.GetPropertyValue("Result");
            bool isSuccess = result.StartsWith("00");
            regionListResponse.Result = isSuccess;
            List<IParamProperty> regionListProterty = param.GetProperty("RegionList");
            if (regionListProterty.Count == 1)
            {
                List<IParamProperty> regionList = regionListProterty[0].GetChild();
                foreach (IParamProperty regionProterty in regionList)
                {
                    RegionInfo retionInfo = new RegionInfo();
                    retionInfo.RegionGUID = regionProterty.GetChildValue("RegionGUID");
                    retionInfo.RegionName = regionProterty.GetChildValue("Name");
                    int intColor = 0;
                    string color = regionProterty.GetChildValue("Color");
                    // Failed parsing leaves intColor at 0, so an unreadable color becomes 0 rather
                    // than an error.
                    int.TryParse(color, out intColor);
                    retionInfo.Color = intColor;
                    retionInfo.Description = regionProterty.GetChildValue("Desp");

                    List<IParamProperty> nodeListProterty = regionProterty.GetChild("NodeList");
                    if (nodeListProterty.Count == 1)
                    {
                        List<IParamProperty> nodeList = nodeListProterty[0].GetChild();
                        foreach (IParamProperty nodeProterty in nodeList)
                        {
                            string longitude = nodeProterty.GetChildValue("Longitude");
                            string latitude = nodeProterty.GetChildValue("Latitude");
                            GPSPoint pointInfo = new GPSPoint(longitude, latitude);
                            retionInfo.AppendNode(pointInfo);
                        }
                    }
                    regionListResponse.AppendRegionInfo(retionInfo);
                }
            }
            return regionListResponse;
        }

        /// <summary>
        /// Same shape as ParserRegionListResponse, but for rules. Each Rule child gives a RuleInfo
        /// with its fields, region GUIDs and radio IDs.
        /// </summary>
        private IBusinessData ParsetRuleListResponse(IParam param)
        {
            RuleListResponseData ruleListResponse = new RuleListResponseData();
            ruleListResponse.SetCommandGUID(param.GetCommandGUID());
            ruleListResponse.SetCommandName(param.GetCommandName());

            List<IParamProperty> packageInfo = param.GetProperty("PackageInfo");
            if (packageInfo.Count == 1)
            {
                string currentPiece = packageInfo[0].GetChildValue("CurrentPiece");
                if (!string.IsNullOrEmpty(currentPiece))
                {
                    ruleListResponse.CurrentPiece = int.Parse(currentPiece);
                }
                string lastPiece = packageInfo[0].GetChildValue("LastPiece");
                bool isLastPiece = lastPiece == "1" ? true : false;
                ruleListResponse.LastPiece = isLastPiece;
            }
            string result = param.GetPropertyValue("Result");
            bool isSuccess = result.StartsWith("00");
            ruleListResponse.Result = isSuccess;
            List<IParamProperty> ruleListProterty = param.GetProperty("RuleList");
            if (ruleListProterty.Count == 1)
            {
                List<IParamProperty> ruleList = ruleListProterty[0].GetChild();
                foreach (IParamProperty ruleProterty in ruleList)
                {
                    RuleInfo ruleInfo = new RuleInfo();
                    ruleInfo.RuleGUID = ruleProterty.GetChildValue("RuleGUID");
                    ruleInfo.RuleName = ruleProterty.GetChildValue("Name");
                    ruleInfo.Description = ruleProterty.GetChildValue("Desp");
                    // As in ParserUpdateRuleListRequest, an Enable value other than true or false
                    // (any case) throws, and the whole response parses to null.
                    ruleInfo.Enable = bool.Parse(ruleProterty.GetChildValue("Enable"));
                    ruleInfo.SetAlarmType(ruleProterty.GetChildValue("AlarmType"));

                    List<IParamProperty> ruleRegionListProterty = ruleProterty.GetChild("RegionList");
                    if (ruleRegionListProterty.Count == 1)
                    {
                        List<IParamProperty> ruleRegionList = ruleRegionListProterty[0].GetChild();
                        foreach (IParamProperty ruleRegionProterty in ruleRegionList)
                        {
                            string regionGUIDList = ruleRegionProterty.GetChildValue("RegionGUID");
                            ruleInfo.AppendRuleRegionInfo(regionGUIDList);
                        }
                    }

                    List<IParamProperty> ruleRadioListProterty = ruleProterty.GetChild("RadioList");
                    if(ruleRadioListProterty.Count ==1)
                    {
                        // Every child of RadioList is read through its "RadioID" child, which fits
                        // the Radio-wrapped layout. Unlike ParserUpdateRuleListRequest, this does
                        // not read bare RadioID nodes as values.
                        List<IParamProperty> radioIDList = ruleRadioListProterty[0].GetChild();
                        foreach (IParamProperty radioIDProterty in radioIDList)
                        {
                            string radioID = radioIDProterty.GetChildValue("RadioID");
                            ruleInfo.AppendRadioID(radioID);
                        }
                    }
                    ruleListResponse.AppendRuleInfo(ruleInfo);
                }
            }
            return ruleListResponse;
        }

        /// <summary>
        /// Returns a new list, on each call, of the nine command names Parser switches on. The
        /// request names that only GetNetBuffer sends are not included.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> commandList = new List<string>();
            commandList.AddRange(new string[]
            {
                "Region List Response",
                "Rule List Response",
                "Region Edit Acknowledge",
                "Rule List Eidt Acknowledge",
                "Add Region",
                "Update Region",
                "Delete Region",
                "Update Rule List Request",
                "Geofencing Alarm Report"
            });
            return commandList;
        }

        #endregion

    }

}

/*
 * Translates between speed alarm business objects and the CommandParam/IParam form used by the
 * business center. GetNetBuffer turns outgoing requests into a CommandParam keyed by command name,
 * Parser builds business data from incoming IParam messages, and GetSurpportCommand names the
 * incoming commands that Parser handles. Both conversions pick their branch by an exact
 * command-name string. Both return null for an unknown name or when any exception occurs during
 * the conversion.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;

namespace SpeedAlarmPlugin
{
   public class SpeedAlarmStack : IProtocalStack
    {
        /// <summary>
        /// The request's runtime type must match its command name: an 'as' cast to the wrong type
        /// gives null, the next member access throws, and the catch turns that into a null result.
        /// </summary>
        public IParam GetNetBuffer(BusinessCenter.IBusinessData pData)
        {
            
            try
            {
                string commandName = pData.GetCommandName();
                switch (commandName)
                {

                    // The list query carries only its command GUID, with no filter properties.
                    case "Query Over Speed Alarm List":
                        OverSpeedAlarmListRequest request = pData as OverSpeedAlarmListRequest;
                        CommandParam paramOverSpeedListRequest = new CommandParam(commandName);
                        paramOverSpeedListRequest.SetCommandGUID(request.GetCommandGUID());
                        return paramOverSpeedListRequest;
                    case "Query Over Speed Alarm Count Request":
                        OverSpeedAlarmCountRequest overSpeeAlarmCountRequest = pData as OverSpeedAlarmCountRequest;
                        CommandParam paramOverSpeedAlarmCountRequest = new CommandParam(commandName);
                        paramOverSpeedAlarmCountRequest.SetCommandGUID(overSpeeAlarmCountRequest.GetCommandGUID());
                        paramOverSpeedAlarmCountRequest.AddProperty("RadioID", overSpeeAlarmCountRequest.RadioID);
                        paramOverSpeedAlarmCountRequest.AddProperty("AlarmStatus", overSpeeAlarmCountRequest.AlarmStatus);
                        // Times are sent as text in year-month-day, 24-hour form with seconds, the
                        // same pattern the page request uses.
                        paramOverSpeedAlarmCountRequest.AddProperty("StartTime", overSpeeAlarmCountRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        paramOverSpeedAlarmCountRequest.AddProperty("EndTime", overSpeeAlarmCountRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        paramOverSpeedAlarmCountRequest.AddProperty("UserGUID", overSpeeAlarmCountRequest.UserGUID);
                        return paramOverSpeedAlarmCountRequest;
                    case "Query Over Speed Alarm By Page Request":
                        OverSpeedAlarmByPageRequest overSpeeAlarmByPageRequest = pData as OverSpeedAlarmByPageRequest;
                        CommandParam paramOverSpeedAlarmByPageRequest = new CommandParam(commandName);
                        paramOverSpeedAlarmByPageRequest.SetCommandGUID(overSpeeAlarmByPageRequest.GetCommandGUID());
                        paramOverSpeedAlarmByPageRequest.AddProperty("RadioID", overSpeeAlarmByPageRequest.RadioID);
                        paramOverSpeedAlarmByPageRequest.AddProperty("AlarmStatus", overSpeeAlarmByPageRequest.AlarmStatus);
                        paramOverSpeedAlarmByPageRequest.AddProperty("StartTime", overSpeeAlarmByPageRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        paramOverSpeedAlarmByPageRequest.AddProperty("EndTime", overSpeeAlarmByPageRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        paramOverSpeedAlarmByPageRequest.AddProperty("UserGUID", overSpeeAlarmByPageRequest.UserGUID);
                        // Only the page request adds CountOfPage and PageIndex, sent as decimal
                        // strings; its other properties use the same names and formats as the
                        // count request.
                        paramOverSpeedAlarmByPageRequest.AddProperty("CountOfPage", overSpeeAlarmByPageRequest.CountOfPage.ToString());
                        paramOverSpeedAlarmByPageRequest.AddProperty("PageIndex", overSpeeAlarmByPageRequest.PageIndex.ToString());
                        return paramOverSpeedAlarmByPageRequest;
                }
                // Commands not listed above, including any response name, produce no buffer.
                return null;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Returns a new business object for the three names in GetSurpportCommand and null
        /// otherwise; every object it builds gets the GUID and command name copied from the param.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                string commandName = param.GetCommandName();
                switch (commandName)
                {
                    case "Over Speed Alarm Report":
                        OverSpeedAlarmReport pReport = new OverSpeedAlarmReport();
                        pReport.SetCommandGUID(param.GetCommandGUID());
                        pReport.SetCommandName(commandName);
                        // Every report field is kept as the raw property string, speeds and time
                        // included, so this branch does no number or time parsing.
                        pReport.AlarmGUID = param.GetPropertyValue("AlarmGUID");
                        pReport.RadioGUID = param.GetPropertyValue("RadioGUID");
                        pReport.RadioID = param.GetPropertyValue("RadioID");
                        pReport.AlarmStatus = param.GetPropertyValue("AlarmStatus");
                        pReport.CfgMaxSpeed = param.GetPropertyValue("CfgMaxSpeed");
                        pReport.AlarmSpeed = param.GetPropertyValue("AlarmSpeed");
                        pReport.AlarmTime = param.GetPropertyValue("AlarmTime");
                        pReport.AlarmDesp = param.GetPropertyValue("AlarmDesp");
                        return pReport;
                    case "Query Over Speed Alarm Count Response":
                        OverSpeedAlarmCountResponse overSpeedAlarmCountResponse = new OverSpeedAlarmCountResponse();
                        overSpeedAlarmCountResponse.SetCommandGUID(param.GetCommandGUID());
                        overSpeedAlarmCountResponse.SetCommandName(commandName);
                        int recordCount = 0;
                        string recordStr=param.GetPropertyValue("RecordCount");
                        // A missing or non-numeric RecordCount leaves recordCount at 0, because
                        // TryParse writes 0 on failure; for example '12' gives 12 and 'abc' gives
                        // 0.
                        int.TryParse(recordStr, out recordCount);
                        overSpeedAlarmCountResponse.RecordCount = recordCount;
                        overSpeedAlarmCountResponse.Result = param.GetPropertyValue("Result");
                        return overSpeedAlarmCountResponse;
                    case "Query Over Speed Alarm Response":
                        OverSpeedAlarmListResponse overSpeedAlarmListResponse = new OverSpeedAlarmListResponse();
                        overSpeedAlarmListResponse.SetCommandGUID(param.GetCommandGUID());
                        overSpeedAlarmListResponse.SetCommandName(commandName);
                        List<IParamProperty> pkGList = param.GetProperty("PackageInfo");
                        // PackageInfo is read only when exactly one such property exists;
                        // otherwise IsLastPiece keeps whatever value the response object starts
                        // with.
                        if (pkGList.Count == 1)
                        {
                            string lpStr = pkGList[0].GetChildValue("LastPiece");
                            // Only the exact string '1' marks the last piece; '0', '01' or an
                            // empty value all give false.
                            bool isLp = (lpStr == "1" ? true : false);
                            overSpeedAlarmListResponse.IsLastPiece = isLp;
                        }
                        string retStr = param.GetPropertyValue("Result");
                        // Success depends only on the first two characters of Result: '00' or
                        // '0005' count as success, while '01' does not. A null Result would throw
                        // and make the whole parse return null.
                        overSpeedAlarmListResponse.Success = retStr.StartsWith("00");
                        if (overSpeedAlarmListResponse.Success)
                        {
                            List<IParamProperty> pList = param.GetProperty("AlarmList");
                            // Alarm entries are read only when Success is true and exactly one
                            // AlarmList property exists; each child of it becomes one
                            // OverSpeedAlarmInfo, appended in the order GetChild returns them.
                            if (pList.Count == 1)
                            {
                                List<IParamProperty> subPropertyList = pList[0].GetChild();
                                foreach (IParamProperty subParam in subPropertyList)
                                {
                                    OverSpeedAlarmInfo alarmInfo = new OverSpeedAlarmInfo();
                                    alarmInfo.AlarmGUID = subParam.GetChildValue("AlarmGUID");
                                    alarmInfo.RadioGUID = subParam.GetChildValue("RadioGUID");
                                    alarmInfo.RadioID = subParam.GetChildValue("RadioID");
                                    alarmInfo.AlarmStatus = subParam.GetChildValue("AlarmStatus");
                                    alarmInfo.CfgMaxSpeed = subParam.GetChildValue("CfgMaxSpeed");
                                    alarmInfo.AlarmSpeed = subParam.GetChildValue("AlarmSpeed");
                                    alarmInfo.AlarmTime = subParam.GetChildValue("AlarmTime");
                                    alarmInfo.AlarmDesp = subParam.GetChildValue("AlarmDesp");
                                    // Unlike the report, list entries also carry UnAlarmTime,
                                    // UnAlarmDesp and RadioAlias, all kept as raw strings.
                                    alarmInfo.UnAlarmTime = subParam.GetChildValue("UnAlarmTime");
                                    alarmInfo.UnAlarmDesp = subParam.GetChildValue("UnAlarmDesp");
                                    alarmInfo.RadioAlias = subParam.GetChildValue("RadioAlias");
                                    overSpeedAlarmListResponse.AppendOverSpeedAlarmInfo(alarmInfo);
                                }


                            }
                        }
                        // A failed Result still returns the response, with Success false and no
                        // alarm entries appended, so a non-null result does not by itself mean the
                        // query succeeded.
                        return overSpeedAlarmListResponse;
                }
            }
            catch (Exception)
            {
                
                return null;
            }
            // Reached only when the command name matches none of the cases.
            return null;

            
        }

        /// <summary>
        /// Builds a new list on each call, and its names match the Parser cases one for one; adding
        /// a Parser case without its name here, or the reverse, puts the two out of step.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
           List<string> commands= new List<string>();
            var arrCommands = new[]
                                  {
                                      "Over Speed Alarm Report",
                                      "Query Over Speed Alarm Response",
                                      "Query Over Speed Alarm Count Response"
                                  };
           commands.AddRange(arrCommands);
           return commands;
        }
    }
}

/*
 * Translates between the plugin's GPS business objects and the generic command parameters the
 * business center works with. GetNetBuffer turns an outgoing tracking or query request into a
 * CommandParam that carries the command name, the request's GUID and string properties. Parser
 * turns an incoming report or response back into a typed business object. GetSurpportCommand names
 * the two incoming commands that Parser handles. Neither conversion throws: an unknown command, an
 * object of the wrong type or a failed step all give null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

using ClientConfig;
using BusinessCenter;

namespace GPSPlugin
{
	/// <summary>
	/// Holds no fields, so one instance can serve every call.
	/// </summary>
	public class GPSBusinessProtocalStack : IProtocalStack
    {
        /// <summary>
        /// Picks the output by command name, then casts to the matching business type. A name
        /// paired with the wrong type, such as "GPS Tracking Stop" on a start object, gives null
        /// rather than a partial command.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            // 命令数据，命令名称，GUID复制
            try
            {
                if (pData == null)
                    return null;
                string strCmd = pData.GetCommandName();
                switch (strCmd)
                {
                    // The two QuickGPS commands send only RadioID, while the plain GPS commands
                    // below also send MasterGUID.
                    case "QuickGPS Tracking Start":
                        {
                            GPSTrackingStartBusinessData bData = pData as GPSTrackingStartBusinessData;
                            if (bData == null)
                                return null;

                            // The request's GUID goes out with the command name, and numeric
                            // fields are sent as their ToString text.
                            CommandParam param = new CommandParam(strCmd);
                            string guid = bData.GetCommandGUID();
                            param.SetCommandGUID(guid);
                            param.AddProperty("RadioID", bData.RadioID.ToString());
                            return param;
                        }
                    case "QuickGPS Tracking Stop":
                        {
                            GPSTrackingStopBusinessData bData = pData as GPSTrackingStopBusinessData;
                            if (bData == null)
                                return null;

                            CommandParam param = new CommandParam(strCmd);
                            string guid = bData.GetCommandGUID();
                            param.SetCommandGUID(guid);
                            param.AddProperty("RadioID", bData.RadioID.ToString());
                            return param;
                        }
                    case "GPS Tracking Start":
                        {
                            GPSTrackingStartBusinessData bData = pData as GPSTrackingStartBusinessData;
                            if (bData == null)
                                return null;

                            CommandParam param = new CommandParam(strCmd);
                            string guid = bData.GetCommandGUID();
                            param.SetCommandGUID(guid);

                            // Every tracking condition is sent as text. The key MaxInterval is
                            // filled from the MaxTime property, so renaming either side changes
                            // what the receiver sees.
                            param.AddProperty("MasterGUID", bData.MasterGUID);
                            param.AddProperty("RadioID", bData.RadioID.ToString());
                            param.AddProperty("IntervalTime", bData.IntervalTime.ToString()); // 终端上传保持间隔时间。
                            param.AddProperty("StartTime", bData.StartTime.ToString()); // GPS跟踪开始时间
                            param.AddProperty("EndTime", bData.EndTime.ToString()); // GPS跟踪结束时间
                            param.AddProperty("AndOrFlag", bData.AndOrFlag.ToString()); // 多标件关系是And或Or标识
                            param.AddProperty("Distance", bData.Distance.ToString());
                            param.AddProperty("MaxInterval", bData.MaxTime.ToString());

                            return param;
                        }
                    case "GPS Tracking Stop":
                        {
                            GPSTrackingStopBusinessData bData = pData as GPSTrackingStopBusinessData;
                            if (bData == null)
                                return null;

                            CommandParam param = new CommandParam(strCmd);
                            string guid = bData.GetCommandGUID();
                            param.SetCommandGUID(guid);
                            param.AddProperty("MasterGUID", bData.MasterGUID);
                            param.AddProperty("RadioID", bData.RadioID.ToString());
                            return param;
                        }

                    case "GPS Data Query":
                        {
                            GPSDataQueryBusinessData bData = pData as GPSDataQueryBusinessData;
                            if (bData == null)
                                return null;
                            CommandParam param = new CommandParam(strCmd);
                            string guid = bData.GetCommandGUID();
                            param.SetCommandGUID(guid);

                            param.AddProperty("MasterGUID", bData.MasterGUID);
                            param.AddProperty("RadioID", bData.RadioID.ToString());

                            return param;
                        }
                }
                // Any command name not listed above gives null, including the two incoming names
                // that Parser handles.
                return null;
            }
            catch
            {
                // An exception from a property getter or ToString is swallowed and returned as
                // null, the same as an unknown command.
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh business object for each message. A null param throws on GetCommandName
        /// and ends in the catch, which returns null.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                // Stays null for commands outside the two cases, and callers get that null back.
                IBusinessData data = null;
                string strCmd = param.GetCommandName();
                switch (strCmd)
                {
                    case "GPS Data Report":
                        {
                            GPSDataReportBusinessData gdBusiness = new GPSDataReportBusinessData();
                            gdBusiness.SetCommandName(param.GetCommandName());
                            gdBusiness.SetCommandGUID(param.GetCommandGUID());

                            gdBusiness.MasterGUID = param.GetPropertyValue("MasterGUID");
                            // TryParse leaves 0 when the text is missing or is not an integer. A
                            // bad RadioID, Status, GpsType or Direction therefore reads as 0
                            // instead of failing the message.
                            int radioId = 0;
                            int.TryParse(param.GetPropertyValue("RadioID"), out radioId);
                            gdBusiness.RadioID = radioId;

                            int status = 0;
                            int.TryParse(param.GetPropertyValue("Status"), out status);
                            gdBusiness.Status = status;

                            int gpsType = 0;
                            int.TryParse(param.GetPropertyValue("GpsType"), out gpsType);
                            gdBusiness.GpsType = gpsType;
                            double speed = 0;
                            string strSpeed = param.GetPropertyValue("Speed");
                            double.TryParse(strSpeed, out speed);
                            // The parsed value is multiplied by 1.852: a Speed of "10" is stored
                            // as 18.52, and text that does not parse gives 0.
                            gdBusiness.Speed = speed * 1.852;

                            int direction = 0;
                            int.TryParse(param.GetPropertyValue("Direction"), out direction);
                            gdBusiness.Direction = direction;
                            double longitude = 0;
                            // Coordinates go through AppConfig's StringToDouble rather than
                            // double.TryParse, so that helper decides how they are parsed.
                            longitude = AppConfig.GetInstance.StringToDouble(param.GetPropertyValue("Longitude"));

                            gdBusiness.Longitude = longitude;

                            double latitude = 0;
                            latitude = AppConfig.GetInstance.StringToDouble(param.GetPropertyValue("Latitude"));

                            gdBusiness.Latitude = latitude;

                            DateTime date;
                            // If the text does not parse, TryParse sets date to DateTime.MinValue
                            // and the report is still delivered.
                            DateTime.TryParse(param.GetPropertyValue("DateTime"), out date);
                            gdBusiness.DateTime = date;

                            data = gdBusiness;
                        }
                        break;
                    case "GPS Command Response":
                        {
                            GPSCommandResponseBusinessData crBusiness = new GPSCommandResponseBusinessData();
                            crBusiness.SetCommandName(param.GetCommandName());
                            crBusiness.SetCommandGUID(param.GetCommandGUID());

                            crBusiness.ResponseCommand = param.GetPropertyValue("ResponseCommand");
                            crBusiness.MasterGUID = param.GetPropertyValue("MasterGUID");
                            int radioId = 0;
                            int.TryParse(param.GetPropertyValue("RadioID"), out radioId);
                            crBusiness.RadioID = radioId;
                            // Only the first two characters of Result are kept. Text shorter than
                            // two characters makes Substring throw, and the catch then turns the
                            // whole message into null.
                            string result = param.GetPropertyValue("Result").Substring(0, 2);
                            int resultCode = 0;
                            int.TryParse(result, out resultCode);
                            crBusiness.Result = resultCode;
                            // Reason gets the same two-character text, so a Result of "05xyz"
                            // gives Result 5 and Reason "05".
                            crBusiness.Reason = result;

                            data = crBusiness;
                        }
                        break;
                }
                return data;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a new list on each call, so a caller can change it without affecting later
        /// calls. The names match the two cases in Parser.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> commands = new List<string>();
            commands.AddRange(new string[] {
                "GPS Data Report",
                "GPS Command Response" });
            return commands;
        }
    }
}

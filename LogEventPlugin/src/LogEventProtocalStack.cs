/*
 * Converts log-comment commands between business data objects and protocol parameters.
 * GetNetBuffer builds an outgoing CommandParam for "Update Log Comment" only. Parser builds
 * LogEventBusinessData from incoming parameters for the three names returned by
 * GetSurpportCommand. Unhandled command names and any exception give null. The log record's GUID
 * travels under the property name "LogGUID" in both directions for comment updates, but under
 * "GUID" for "Add Event Log".
 */
using System;
using System.Collections.Generic;
using BusinessCenter;

namespace LogEventPlugin
{
    public class LogEventProtocalStack : IProtocalStack
    {
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                // A null input and any non-matching command both give null; an exception inside
                // the switch also gives null through the catch.
                if (pData == null)
                {
                    return null;
                }

                string commandName = pData.GetCommandName();

                switch (commandName)
                {
                    // 3.Update log
                    case "Update Log Comment":
                        // Data with the right command name but a different class gives null rather
                        // than a partial parameter.
                        LogEventBusinessData dataRec = pData as LogEventBusinessData;
                        if (dataRec == null)
                        {
                            return null;
                        }
                        CommandParam paramLogRec = new CommandParam(commandName);
                        string commandGUIDLogRec = dataRec.GetCommandGUID();
                        paramLogRec.SetCommandGUID(commandGUIDLogRec);
                        // "LogGUID" must stay the same as the name Parser reads for "Update Log
                        // Comment", so sent and received updates carry the log's GUID under one
                        // key.
                        paramLogRec.AddProperty("LogGUID", dataRec.GUID);
                        paramLogRec.AddProperty("CommentAuthor", dataRec.CommentAuthor);
                        paramLogRec.AddProperty("CommentText", dataRec.CommentText);
                        return paramLogRec;

                    default:
                        break;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        public IBusinessData Parser(IParam param)
        {
            // Stays null for any command not handled below, so callers get null for unsupported
            // names.
            IBusinessData pData = null;
            try
            {
                // A null param throws here; the catch logs it and returns null.
                string commandName = param.GetCommandName();

                switch (commandName)
                {
                    // 1.Add Event log
                    case "Add Event Log":
                        // Every property is copied verbatim as a string; no value is parsed or
                        // checked here.
                        LogEventBusinessData logEventData = new LogEventBusinessData();
                        logEventData.SetCommandName(param.GetCommandName());
                        logEventData.SetCommandGUID(param.GetCommandGUID());
                        logEventData.ModuleType = param.GetPropertyValue("ModuleType");
                        logEventData.MessageType = param.GetPropertyValue("MessageType");
                        logEventData.Severity = param.GetPropertyValue("Severity");
                        logEventData.SenderID = param.GetPropertyValue("SenderID");
                        logEventData.SenderAlias = param.GetPropertyValue("SenderAlias");
                        logEventData.ReceiverID = param.GetPropertyValue("ReceiverID");
                        logEventData.ReceiverAlias = param.GetPropertyValue("ReceiverAlias");
                        logEventData.Text = param.GetPropertyValue("Text");
                        logEventData.DateTime = param.GetPropertyValue("DateTime");
                        logEventData.DeviceID = param.GetPropertyValue("DeviceID");
                        logEventData.GroupID = param.GetPropertyValue("GroupID");
                        logEventData.DispStationGUID = param.GetPropertyValue("DispStationGUID");
                        logEventData.DispStationAlias = param.GetPropertyValue("DispStationAlias");
                        logEventData.MessageData = param.GetPropertyValue("MessageData");
                        logEventData.CommentAuthor = param.GetPropertyValue("CommentAuthor");
                        logEventData.CommentText = param.GetPropertyValue("CommentText");
                        logEventData.GUID = param.GetPropertyValue("GUID");
                        pData = logEventData;
                        break;

                    case "Update Log Comment Response":
                        LogEventBusinessData dataRec = new LogEventBusinessData();

                        dataRec.SetCommandName(param.GetCommandName());
                        dataRec.SetCommandGUID(param.GetCommandGUID());
                        // Only command name, GUID and Result are filled. The processor uses Result
                        // for success and the command GUID to find the pending update.
                        dataRec.Result = param.GetPropertyValue("Result");
                        pData = dataRec;
                        break;

                    case "Update Log Comment":
                        LogEventBusinessData datas = new LogEventBusinessData();

                        datas.SetCommandName(param.GetCommandName());
                        datas.SetCommandGUID(param.GetCommandGUID());
                        // The incoming "LogGUID" property is stored in GUID, matching how
                        // GetNetBuffer writes it.
                        datas.GUID = param.GetPropertyValue("LogGUID");
                        datas.CommentAuthor = param.GetPropertyValue("CommentAuthor");
                        datas.CommentText = param.GetPropertyValue("CommentText");
                        pData = datas;
                        break;

                    default:
                        break;
                }
            }
            catch(System.Exception ex)
            {
                // Parsing errors are printed and end as null, so the caller receives no partial
                // object.
                Console.WriteLine("LogEvent Parser:" + ex.Message);
                return null;
            }
            return pData;
        }

        public List<string> GetSurpportCommand()
        {
            List<string> listCmd = new List<string>();
            // These names should match the Parser switch cases; a command added to only one of the
            // two places is not parsed or not listed.
            listCmd.AddRange(new string[] { "Add Event Log", "Update Log Comment Response", "Update Log Comment" });
            return listCmd;
        }
    }
}

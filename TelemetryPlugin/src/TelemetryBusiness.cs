/*
 * Translates between telemetry business objects and command parameter sets for the business
 * center's protocol stack. GetNetBuffer turns an outgoing status or remote-control request into a
 * CommandParam that carries its command name and GUID. Parser does the reverse, building a
 * TelemeteryReponseBusinessData from an incoming remote-control response or an extended or
 * standard status report. Both status reports go through GetTelemeteryResponseBusinessData, which
 * also looks up the radio's name in the equipment list. GetSurpportCommand returns the three
 * incoming command names Parser recognises, and any other name yields null from either direction.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;
using BasicDataContainer;

namespace TelemetryPlugin
{
    public class TelemetryBusiness : IProtocalStack
    {
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                // A null input, and any command name other than the two requests below, ends in a
                // null result.
                if (pData == null)
                    return null;

                string sCommandName = pData.GetCommandName();
                switch (sCommandName)
                {
                    case "TP StdStatus Request":
                        // If the data is not a TelemetryBusinessData, the cast gives null and the
                        // case breaks out, so null is returned.
                        TelemetryBusinessData pTelemetryBusinessReq = pData as TelemetryBusinessData;
                        if(pTelemetryBusinessReq!= null)
                        {
                            CommandParam comParam = new CommandParam(sCommandName);
                            // The request's GUID is copied onto the parameter set so it travels
                            // with the command, and Parser copies the GUID back out of incoming
                            // messages.
                            string temp = pTelemetryBusinessReq.GetCommandGUID();
                            comParam.SetCommandGUID(temp);

                            comParam.AddProperty("MasterGUID", pTelemetryBusinessReq.MasterGUID);
                            comParam.AddProperty("TargetID", pTelemetryBusinessReq.TargetID);
                            // The enum is sent as its integer value in text, so a CallType member
                            // with value 2 becomes "2"; Parser reverses this with int.TryParse.
                            int ivalue = (int)pTelemetryBusinessReq.enumCallType;
                            comParam.AddProperty("CallType", ivalue.ToString());

                            return comParam;
                        }
                        break;

                    // Remote control carries the same three common fields as the status request,
                    // plus VIO, Operation and Description.
                    case "TP RemoteCtrl Request":
                        TelemetryBusinessData pTelemetryBusinessInspect = pData as TelemetryBusinessData;
                        if(pTelemetryBusinessInspect!= null)
                        {
                            CommandParam comParam = new CommandParam(sCommandName);
                            string temp = pTelemetryBusinessInspect.GetCommandGUID();
                            comParam.SetCommandGUID(temp);

                            comParam.AddProperty("MasterGUID", pTelemetryBusinessInspect.MasterGUID);
                            comParam.AddProperty("TargetID", pTelemetryBusinessInspect.TargetID);
                            int ivalue = (int)pTelemetryBusinessInspect.enumCallType;
                            comParam.AddProperty("CallType", ivalue.ToString());

                            comParam.AddProperty("VIO", pTelemetryBusinessInspect.VIO);
                            comParam.AddProperty("Operation", pTelemetryBusinessInspect.Operation);
                            comParam.AddProperty("Description", pTelemetryBusinessInspect.Description);

                            return comParam;
                        }
                        break;

                }

                return null;
            }
            catch
            {
                // Any exception while building the parameters is swallowed without logging, and
                // the caller receives null.
                return null;
            }
        }

        public IBusinessData Parser(IParam param)
        {
            try
            {
                // This stays null for command names not handled below, so the caller gets null.
                IBusinessData TelemeteryBussinessData = null;
                string sCommandName = param.GetCommandName();
                switch (sCommandName)
                {
                    case "TP RemoteCtrl Response":

                        // The remote-control response is built inline rather than through the
                        // helper, so it gets no RadioName and no VIO1 to VIO6 fields, only VIO and
                        // Result.
                        TelemeteryReponseBusinessData taskReport = new TelemeteryReponseBusinessData();
                        taskReport.SetCommandName(param.GetCommandName());
                        taskReport.SetCommandGUID(param.GetCommandGUID());
                        taskReport.MasterGUID = param.GetPropertyValue("MasterGUID");
                        taskReport.TargetID = param.GetPropertyValue("TargetID");

                        int ivalue = 0;
                        string svalue = param.GetPropertyValue("CallType");
                        // If CallType is missing or not numeric, TryParse leaves ivalue at 0, so
                        // the cast gives the CallType with value 0.
                        int.TryParse(svalue, out ivalue);
                        taskReport.enumCallType = (CallType)ivalue;

                        taskReport.VIO = param.GetPropertyValue("VIO");
                        taskReport.Result = param.GetPropertyValue("Result");

                        TelemeteryBussinessData = taskReport;
                        break;
                    // The extended report takes the shared fields from the helper and adds
                    // MsgText; the standard report below adds Result instead.
                    case "TP ExtStatus Report":

                        TelemeteryReponseBusinessData ExtStatusReport = GetTelemeteryResponseBusinessData(param);
                        ExtStatusReport.MsgText = param.GetPropertyValue("MsgText");
                        TelemeteryBussinessData = ExtStatusReport;
                        break;

                    case "TP StdStatus Report":

                        TelemeteryReponseBusinessData StdStatusReport = GetTelemeteryResponseBusinessData(param);
                        StdStatusReport.Result = param.GetPropertyValue("Result");
                        TelemeteryBussinessData = StdStatusReport;
                        break;

                }

                return TelemeteryBussinessData;
            }
            catch (Exception ex)
            {
                // A null param or any failure while reading properties lands here and is logged as
                // an error under this class's name before null is returned.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("TelemetryPlugin.TelemetryBusiness", WriteLogType.Error, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the fields common to both status reports. Exceptions are not caught here; they
        /// reach the catch in Parser.
        /// </summary>
        private TelemeteryReponseBusinessData GetTelemeteryResponseBusinessData(IParam param)
        {
            TelemeteryReponseBusinessData TelemetryResponse = new TelemeteryReponseBusinessData();
            TelemetryResponse.SetCommandName(param.GetCommandName());
            TelemetryResponse.SetCommandGUID(param.GetCommandGUID());
            TelemetryResponse.MasterGUID = param.GetPropertyValue("MasterGUID");

            string sTargetID = param.GetPropertyValue("TargetID");
            TelemetryResponse.TargetID = sTargetID;
            
            int iTargetID = 0;
            // A non-numeric TargetID parses to 0, and the lookup still runs with 0. When no radio
            // is found, RadioName is left unset while TargetID keeps the original text.
            int.TryParse(sTargetID, out iTargetID);
            IDMRRadio dmrRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(iTargetID);
            if (dmrRadio != null)
            {
                TelemetryResponse.RadioName = dmrRadio.GetEquipmentName();
            }
            int ivalue = 0;
            string svalue = param.GetPropertyValue("CallType");
            int.TryParse(svalue, out ivalue);
            TelemetryResponse.enumCallType = (CallType)ivalue;

            TelemetryResponse.VIO1 = param.GetPropertyValue("VIO1");
            TelemetryResponse.VIO2 = param.GetPropertyValue("VIO2");
            TelemetryResponse.VIO3 = param.GetPropertyValue("VIO3");
            TelemetryResponse.VIO4 = param.GetPropertyValue("VIO4");
            TelemetryResponse.VIO5 = param.GetPropertyValue("VIO5");
            TelemetryResponse.VIO6 = param.GetPropertyValue("VIO6");

            return TelemetryResponse;
        }

        /// <summary>
        /// 获取支持的协议
        /// </summary>
        /// <returns></returns>
        public List<string> GetSurpportCommand()
        {
            List<string> lCommandName = new List<string>();

            // These names match the case labels in Parser; the request names sent by GetNetBuffer
            // are not in this list.
            lCommandName.AddRange(new string[] {
                "TP RemoteCtrl Response",
                "TP ExtStatus Report",
                "TP StdStatus Report"});

            return lCommandName;
        }
    }
}

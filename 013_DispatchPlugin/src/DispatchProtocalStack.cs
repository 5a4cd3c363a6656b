using System;
using System.Collections.Generic;
using BusinessCenter;

namespace DispatchPlugin
{
    /// <summary>
    /// The dispatch plug-in's protocol stack. It reads the status pushes that keep the resource
    /// tree live (Master Radio Status, Device Status) and builds the tree menu's stop of a
    /// radio's lone work (StopLoneWorkRequest) and reads its reply; the call commands are not
    /// handled here yet.
    /// </summary>
    public class DispatchProtocalStack : IProtocalStack
    {
        private Dictionary<string, Func<IParam, IBusinessData>> _ParserCommandList = new Dictionary<string, Func<IParam, IBusinessData>>();

        public DispatchProtocalStack()
        {
            _ParserCommandList.Add("Master Radio Status", Parser_MasterRadioStatus);
            _ParserCommandList.Add("Device Status", Parser_DeviceStatus);
            _ParserCommandList.Add("StopLoneWorkResponse", Parser_LoneWorkResponse);
        }

        /// <summary>
        /// StopLoneWorkRequest{RadioID}; null for anything else.
        /// </summary>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            StopAloneWorkBusinessData stopLoneWork = pData as StopAloneWorkBusinessData;
            if (stopLoneWork == null || stopLoneWork.GetCommandName() != "StopLoneWorkRequest")
            {
                return null;
            }
            CommandParam param = new CommandParam(stopLoneWork.GetCommandName());
            param.SetCommandGUID(stopLoneWork.GetCommandGUID());
            param.AddProperty("RadioID", stopLoneWork.RadioID.ToString());
            return param;
        }

        /// <summary>
        /// Returns null for null input, an unknown command name or a parser exception.
        /// </summary>
        public IBusinessData Parser(IParam param)
        {
            try
            {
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
            int online = 0;
            int.TryParse(param.GetPropertyValue("StatusOnline"), out online);
            business.StatusOnline = online;
            business.SN = param.GetPropertyValue("SN");
            business.Firmware = param.GetPropertyValue("Firmware");
            return business;
        }

        /// <summary>
        /// {RadioID, Result ("00" done)}.
        /// </summary>
        private static IBusinessData Parser_LoneWorkResponse(IParam param)
        {
            LoneWorkResponseBusinessData business = new LoneWorkResponseBusinessData();
            business.SetCommandName(param.GetCommandName());
            business.SetCommandGUID(param.GetCommandGUID());
            int radioID = 0;
            int.TryParse(param.GetPropertyValue("RadioID"), out radioID);
            business.RadioID = radioID;
            business.Result = param.GetPropertyValue("Result");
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
            business.IsSuccess = param.GetPropertyValue("IsSuccess") == "1";
            List<IParamProperty> status = param.GetProperty("Status");
            if (status != null && status.Count > 0)
            {
                foreach (IParamProperty item in status[0].GetChild())
                {
                    int value = 0;
                    int.TryParse(item.GetValue(), out value);
                    business.SetRadioStatus(item.GetName(), value);
                }
            }
            return business;
        }
    }
}

/*
 * Converts air-config business objects to and from the command-parameter form used by the protocol
 * stack. GetNetBuffer turns an outgoing "AirConfigRequest" into a CommandParam with flat string
 * properties and a nested AirConfigList tree. Parser turns an incoming "AirConfigReply" into an
 * AirConfigBusinessData with integer fields. GetSurpportCommand reports the reply name this class
 * can parse. Both conversion methods catch every exception, log it through the BusinessCenter
 * singleton and return null rather than throwing.
 */
using System;
using System.Collections.Generic;
using BusinessCenter;


namespace AirConfigPlugin
{
    /// <summary>
    /// 本类实现了IProtocalStack接口所定义的底层协议功能
    /// </summary>
    public class AirConfigBusiness : IProtocalStack
    {
        /// <summary>
        /// Prefix for log entries, joined with the method name, e.g.
        /// "AirConfigPlugin.AirConfigBusiness.GetNetBuffer".
        /// </summary>
        private string className = "AirConfigPlugin.AirConfigBusiness.";

        /// <summary>
        /// 根据IBusinessData分村过过来的值 封装成IParam
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            // Stays null for null input, for any command other than AirConfigRequest, for data
            // that is not an AirConfigBusinessData, and after a caught exception, so callers must
            // handle null.
            IParam pParam = null;
            try
            {
                string strCommandName;
                if (pData != null)
                {
                    strCommandName = pData.GetCommandName();

                    switch (strCommandName)
                    {
                        case "AirConfigRequest":
                            {
                                // The as cast yields null for another type, so an object carrying
                                // the right command name but the wrong class produces no
                                // parameter.
                                AirConfigBusinessData pAirConfigBusiness = pData as AirConfigBusinessData;
                                if (pAirConfigBusiness != null)
                                {
                                    CommandParam pCommandParam = new CommandParam(strCommandName);
                                    string strCommandGUID = pAirConfigBusiness.GetCommandGUID();
                                    pCommandParam.SetCommandGUID(strCommandGUID);
                                    pCommandParam.AddProperty("MasterGUID", pAirConfigBusiness.MasterGUID);
                                    // Numeric fields are written with ToString, so every property
                                    // on the command is a string.
                                    pCommandParam.AddProperty("RadioID", pAirConfigBusiness.RadioID.ToString());
                                    pCommandParam.AddProperty("ConfigType", pAirConfigBusiness.ConfigType.ToString());
                                    pCommandParam.AddProperty("ConfigValue", pAirConfigBusiness.ConfigValue);
                                    pCommandParam.AddProperty("ConfigAlias", pAirConfigBusiness.ConfigAlias);

                                    // This list node is added even when ConfigList is null or
                                    // empty, so the receiver then gets an empty AirConfigList
                                    // element.
                                    CmdParamProterty pCommandParamList = new CmdParamProterty("AirConfigList");

                                    if (pAirConfigBusiness.ConfigList != null && pAirConfigBusiness.ConfigList.Count > 0)
                                    {
                                        foreach (ConfigItem item in pAirConfigBusiness.ConfigList)
                                        {
                                            // Each item becomes one AirConfig node with the
                                            // children ConfigType, ConfigValue and ConfigAlias in
                                            // that order; for example, two items give an
                                            // AirConfigList with two AirConfig children of three
                                            // properties each.
                                            CmdParamProterty pCommandParamConfig = new CmdParamProterty("AirConfig");
                                            CmdParamProterty pCommandParamConfigType = new CmdParamProterty("ConfigType", item.ConfigType.ToString());
                                            CmdParamProterty pCommandParamConfigValue = new CmdParamProterty("ConfigValue", item.ConfigValue);
                                            CmdParamProterty pCommandParamConfigAlias = new CmdParamProterty("ConfigAlias", item.ConfigAlias);

                                            pCommandParamConfig.AppendChild(pCommandParamConfigType);
                                            pCommandParamConfig.AppendChild(pCommandParamConfigValue);
                                            pCommandParamConfig.AppendChild(pCommandParamConfigAlias);

                                            pCommandParamList.AppendChild(pCommandParamConfig);
                                        }
                                    }
                                    pCommandParam.AddProperty(pCommandParamList);
                                    pParam = pCommandParam;
                                }
                                break;
                            }


                    }
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged together, and the method then returns
                // whatever pParam holds.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "GetNetBuffer", 0, ex.Message + ex.StackTrace);
            }

            return pParam;
        }

        public IBusinessData Parser(IParam param)
        {
            IBusinessData pBusinessData = null;
            try
            {
                // A null param throws here; the exception is caught below and the method returns
                // null.
                string strCommandName = param.GetCommandName();

                switch (strCommandName)
                {
                    case "AirConfigReply":
                        AirConfigBusinessData pAirConfigBusiness = new AirConfigBusinessData();
                        // The command name and GUID are copied from the incoming param, so the
                        // reply carries the same identifiers it arrived with.
                        pAirConfigBusiness.SetCommandName(param.GetCommandName());
                        pAirConfigBusiness.SetCommandGUID(param.GetCommandGUID());

                        int iRadioID = 0;
                        // TryParse leaves the value at 0 when the property is missing or not
                        // numeric, so a RadioID of "abc" becomes 0 and cannot be told apart from a
                        // real 0. The same holds for the three fields below.
                        int.TryParse(param.GetPropertyValue("RadioID"), out iRadioID);
                        pAirConfigBusiness.RadioID = iRadioID;

                        int iConfigType = 0;
                        int.TryParse(param.GetPropertyValue("ConfigType"), out iConfigType);
                        pAirConfigBusiness.ConfigType = iConfigType;

                        int result = 0;
                        int.TryParse(param.GetPropertyValue("Result"), out result);
                        pAirConfigBusiness.Result = result;

                        int Source = 0;
                        int.TryParse(param.GetPropertyValue("Source"), out Source);
                        pAirConfigBusiness.Source = Source;
                        pBusinessData = pAirConfigBusiness;
                        break;
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "Parser", 0, ex.Message + ex.StackTrace);
            }
            return pBusinessData;
        }

        /// <summary>
        /// Lists only AirConfigReply, the one command name Parser handles, and builds a new list on
        /// each call.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> listSurpportCommand = new List<string>();
            listSurpportCommand.AddRange(new string[] { 
                "AirConfigReply"
            });
            return listSurpportCommand;
        }
    }
}

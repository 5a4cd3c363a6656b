/*
 * Converts wake-up commands between business objects and the generic command parameter form.
 * GetNetBuffer turns an outgoing "Wakeup Request" object into a CommandParam with MasterGUID,
 * RadioID, Status, LockUser and Description properties, and carries its command GUID across.
 * Parser does the reverse for "Wakeup Response": it copies the same identifiers plus Result. On a
 * result starting with "00" it also writes the returned status into the matching radio in the
 * shared equipment list. GetSurpportCommand names the one response this handler parses.
 */
using System;
using System.Collections.Generic;
namespace WakeUpPlugin
{
    using BusinessCenter;
    using BasicDataContainer;

    public class WakeUpBusiness : IProtocalStack
    {
        /// <summary>
        /// 取得封装后的请求数据的参数
        /// </summary>
        /// <param name="pData">请求数据</param>
        /// <returns>返回封装后的请求数据的参数</returns>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                    return null;
                string strCommandName = pData.GetCommandName();
                string str = strCommandName;
                // Any other command name, or data whose runtime type is not
                // WakeUpRequestBusinessData, falls through to the final return null.
                if (str != null && str == "Wakeup Request")
                {
                    WakeUpRequestBusinessData wakeUpReq = pData as WakeUpRequestBusinessData;
                    if (wakeUpReq != null)
                    {
                        CommandParam cmdParam = new CommandParam(strCommandName);
                        string cmdGUID = wakeUpReq.GetCommandGUID();
                        cmdParam.SetCommandGUID(cmdGUID);

                        cmdParam.AddProperty("MasterGUID", wakeUpReq.MasterGUID);
                        // Numeric fields travel as decimal text, e.g. RadioID 1005 becomes "1005",
                        // which Parser reads back with int.TryParse.
                        cmdParam.AddProperty("RadioID", wakeUpReq.RadioID.ToString());
                        CmdParamProterty pStatus = new CmdParamProterty("Status", wakeUpReq.Status.ToString());
                        cmdParam.AddProperty(pStatus);
                        
                        cmdParam.AddProperty("LockUser", wakeUpReq.LockUser);
                        cmdParam.AddProperty("Description", wakeUpReq.Description);

                        return cmdParam;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and the method then returns null like the
                // unsupported cases.
                Console.WriteLine("WakeUpBusiness:" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 解析应答数据
        /// </summary>
        /// <param name="param">从网络读取的数据</param>
        /// <returns>返回解析后的数据</returns>
        public IBusinessData Parser(IParam param)
        {
            try
            {
                IBusinessData pData = null;
                // A null param throws here, and the catch below turns that into a null result.
                string strCommandName = param.GetCommandName();
                string str = strCommandName;
                if (str != null && str == "Wakeup Response")
                {
                    WakeUpResponseBusinessData wakeUpRsp = new WakeUpResponseBusinessData();
                    wakeUpRsp.SetCommandName(param.GetCommandName());
                    wakeUpRsp.SetCommandGUID(param.GetCommandGUID());

                    wakeUpRsp.MasterGUID = param.GetPropertyValue("MasterGUID");
                    int radioid = 0;
                    // When the text is missing or not a number, TryParse sets radioid to 0, e.g.
                    // "12" gives 12 but "abc" gives 0, so a bad RadioID looks up radio 0.
                    int.TryParse(param.GetPropertyValue("RadioID"), out radioid);
                    wakeUpRsp.RadioID = radioid;
                    int status = 0;
                    string devicestate = param.GetPropertyValue("Status");
                    int.TryParse(devicestate, out status);
                    wakeUpRsp.Status = status;
                    // Only a Result whose first two characters are "00" counts as success, so "00"
                    // and "0012" pass but "0" and "01" do not. A null Result throws on Length, and
                    // the catch then returns null without touching any radio.
                    string result = param.GetPropertyValue("Result");
                    wakeUpRsp.Result = result;
                    //关闭语音发射
                    if (result.Length >= 2 && result.Substring(0, 2) == "00")
                    {
                        // On success Status is the radio's new disabled state (0 awake, 2
                        // disabled), which the radio icon and the call panels read.
                        IDMRRadio pRadio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioid);
                        // An unknown radio ID skips the status update, and the parsed response is
                        // still returned.
                        if (pRadio != null)
                            pRadio.SetStatus("Disable", status);
                    }

                    pData = wakeUpRsp;
                }
                
                return pData;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        public List<string> GetSurpportCommand()
        {
            List<string> surpportCmd = new List<string>();
            // Only the response name is listed, because requests are built by GetNetBuffer rather
            // than parsed.
            surpportCmd.AddRange(new string[] { "Wakeup Response" });

            return surpportCmd;
        }
    }
}

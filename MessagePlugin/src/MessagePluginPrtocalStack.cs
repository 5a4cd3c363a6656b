/*
 * Converts between network parameter objects and MessagePluginBusinessData. GetSurpportCommand
 * lists the three command names it handles. Parser builds data for the two incoming commands from
 * named properties, and GetNetBuffer builds parameters for the outgoing "Send Message". Both
 * return null for any other command and for any exception, so a failure looks the same as an
 * unhandled command to the caller.
 */
using System;
using System.Collections.Generic;
using BasicDataContainer;
using BusinessCenter;
using System.Windows.Forms;

namespace MessagePlugin
{
    public class MessagePluginPrtocalStack : IProtocalStack
    {
        private const string PAYLOAD = "Payload";

        public MessagePluginPrtocalStack()
        {
        }

        #region IProtocalStack 成员

        /// <summary>
        /// 返回协议栈需要监控的命令；
        /// </summary>
        /// <returns>命令列表</returns>
        public List<string> GetSurpportCommand()
        {
            List<string> cmdList = new List<string>();
            // "Send Message" is only assembled by GetNetBuffer; the other two are only parsed by
            // Parser.
            cmdList.AddRange(new string[] { "Send Message", "Send Message Response", "Message Report" });
            return cmdList;
        }

        /// <summary>
        /// 解析器；是GetNetBuffer的逆过程
        /// </summary>
        /// <param name="param"> 网络buffer</param>
        /// <returns>返回业务数据类IBusinessData；否则返回null；</returns>
        public IBusinessData Parser(IParam param)
        {
            try
            {                
                IBusinessData results = null;

                // A null param leaves results null, so null is returned.
                if (param == null)                
                {
                }
                else
                {
                    string strCommandName = param.GetCommandName();
                    switch (strCommandName)
                    {
                        case "Send Message Response":
                            {
                                MessagePluginBusinessData data = new MessagePluginBusinessData();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());
                                // Any exception while reading or parsing a property is caught
                                // below and turns the whole message into null. This covers
                                // ToString on a missing value and UInt32.Parse on "abc", "-5" or
                                // "4294967296".
                                string strResult = param.GetPropertyValue("Result").ToString();
                                data.SetResult(strResult);
                                results = data;
                                break;
                            }
                        case "Message Report":
                            {
                                MessagePluginBusinessData data = new MessagePluginBusinessData();
                                data.SetCommandName(param.GetCommandName());
                                data.SetCommandGUID(param.GetCommandGUID());

                                string strMasterGUID = param.GetPropertyValue("MasterGUID").ToString();
                                data.SetMasterGUID(strMasterGUID);

                                string strMsgType = param.GetPropertyValue("MsgType").ToString();
                                // The type arrives as a decimal string, so "0" gives 0, which
                                // MessagePluginBusiness checks against the user's call ID.
                                data.SetMsgType(UInt32.Parse(strMsgType));

                                string strSenderID = param.GetPropertyValue("SenderID").ToString();
                                data.SetSenderID(UInt32.Parse(strSenderID));

                                string strMsgText = param.GetPropertyValue("MsgText").ToString();
                                data.SetMsgText(strMsgText);

                                string strTargetID = param.GetPropertyValue("TargetID").ToString();
                                // The parsed target is later compared as a decimal string, for
                                // example 1001 as "1001", with the user's trimmed call ID.
                                data.SetTargetID(UInt32.Parse(strTargetID));
                                results = data;
                                break;
                            }
                      
                        default:
                            break;
                    }
                }

                return results;
            }
            catch
            {
                // A parse failure returns null, the same as an unknown command.
                return null;
            }
        }

        /// <summary>
        /// 组装发送格式
        /// </summary>
        /// <param name="pData">发送数据类IBusinessData</param>
        /// <returns>返回组装完毕的业务数据类IParam</returns>
        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                    return null;

                //从 IBusinessData 中提取命令类型
                string cmdName = pData.GetCommandName();

                CommandParam param = null;
               
                switch (cmdName)
                {
                    case "Send Message":
                        {
                            // Data with the right command name but of another class yields null.
                            MessagePluginBusinessData busData = pData as MessagePluginBusinessData;
                            if (busData == null)
                            {
                                return null;
                            }

                            // The constructor already takes the name, and SetCommandName sets the
                            // same value again from the data.
                            param = new CommandParam(cmdName);
                            string cmdGuid = busData.GetCommandGUID();
                            param.SetCommandGUID(cmdGuid);
                            param.SetCommandName(busData.GetCommandName());

                            // 组群号
                            param.AddProperty("MasterGUID", busData.GetMasterGUID());
                           
                            // Numbers go out as decimal strings: type 1 becomes "1" and target
                            // 1001 becomes "1001".
                            param.AddProperty("MsgType", busData.GetMsgType().ToString());

                            param.AddProperty("TargetID", busData.GetTargetID().ToString());

                            // 消息正文
                            param.AddProperty("MsgText", busData.GetMsgText().ToString());
                        }
                        break;
                    default:
                        break;
                }
                // For any command other than "Send Message", param is still null here.
                return param;
            }
            catch
            {
            }
            // This is reached only when the try block threw, for example when GetMsgText returned
            // null.
            return null;
        }

        #endregion
    }
}

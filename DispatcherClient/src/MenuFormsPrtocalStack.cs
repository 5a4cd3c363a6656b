/*
 * Protocol stack for the menu forms. GetSurpportCommand lists the command names the stack claims.
 * Parser turns an incoming IParam into MenuFormsBusinessData, but only for "Account Edit
 * Acknowledge": it copies the name and GUID, and the "Result" property as a string. Every other
 * command yields null. GetNetBuffer maps outgoing business data to an IParam. Both conversions
 * return null on any exception instead of throwing.
 */
using BasicDataContainer;
using BusinessCenter;
using System;
using System.Collections.Generic;
namespace DispatcherClient
{
    public class MenuFormsPrtocalStack : IProtocalStack
    {
        public List<String> GetSurpportCommand()
        {
            // A new list is built on each call, so a caller may change it without affecting later
            // calls.
            List<String> cmdList = new List<string>();
            cmdList.AddRange(new string[] {
                "Update Account",
                "Account Edit Acknowledge",
                                                });
            return cmdList;
        }


        public IBusinessData Parser(IParam param)
        {
            try
            {
                IBusinessData iResult = null;
                if (null != param)
                {
                    string commandName = param.GetCommandName();
                    switch (commandName)
                    {
                        case "Account Edit Acknowledge":
                            MenuFormsBusinessData data = new MenuFormsBusinessData();
                            data.SetCommandName(param.GetCommandName());
                            data.SetCommandGUID(param.GetCommandGUID());
                            // If this ToString throws, for example on a missing property value,
                            // the catch below turns the whole parse into null.
                            string result = param.GetPropertyValue("Result").ToString();
                            data.SetResult(result);
                            iResult = data;
                            break;
                        default:
                            break;
                    }
                }

                return iResult;
            }
            catch
            {
                // A parse failure and an unsupported command both give null, so callers cannot
                // tell them apart.
                return null;
            }
        }


        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                // Null input returns null before the command name is read.
                if (null == pData)
                {
                    return null;
                }

                string commandName = pData.GetCommandName();
                CommandParam param = null;

                switch (commandName)
                {
                    case "Update Account":

                        break;
                    default:
                        break;
                }

                return param;
            }
            catch
            {
                return null;
            }
        }
        private const string PAYLOAD = "Payload";
    }
}

/*
 * Protocol stack that the settings plugin registers with the business center, converting between
 * incoming parameters and business data. Parser and GetNetBuffer both return null on every path,
 * turning any exception into null, and the supported-command list is empty.
 */
using System.Collections.Generic;
using BusinessCenter;

namespace AdminSetPlugin
{
    public class SettingProtocalStack : IProtocalStack
    {
        public IBusinessData Parser(IParam param)
        {
            try
            {
                IBusinessData businessData = null;
                // The null-conditional call makes a null param switch on null, matching no case,
                // so businessData stays null.
                switch (param?.GetCommandName())
                {
                    case "Account Edit Acknowledge":
                        break;
                }
                return businessData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a new empty list on each call.
        /// </summary>
        public List<string> GetSurpportCommand()
        {
            List<string> paramList = new List<string>();
            return paramList;
        }

        public IParam GetNetBuffer(IBusinessData pData)
        {
            try
            {
                if (pData == null)
                {
                    return null;
                }

                switch (pData.GetCommandName())
                {
                    default:
                        break;
                }

                CommandParam commandParam = null;
                return commandParam;
            }
            catch
            {

            }

            return null;
        }
    }
}

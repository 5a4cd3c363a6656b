/*
 * Provides one shared helper that reads localized text from the client configuration and builds
 * outgoing request messages. GetInstance creates the instance on first access, and
 * RequestBusinessData stamps each request with the global command GUID.
 */
using System.Windows.Forms;
using BasicDataContainer;
using BusinessCenter;

namespace DispatcherClient
{
    public class GlobalFunction
    {
        #region ˝Ó żŋÚĀ©Õđ


        private static GlobalFunction _pGlobalFunction = null;
        private GlobalFunction()
        {

        }

        /// <summary>
        /// Builds the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static GlobalFunction GetInstance
        {
            get
            {
                if (null == _pGlobalFunction)
                {
                    _pGlobalFunction = new GlobalFunction();
                }

                return _pGlobalFunction;
            }
        }

        /// <param name="key">Öļ¶¨Õŧ¶Î</param>
        public string GetLanguageName(string key)
        {
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", key).ToString();
        }

        public IBusinessData RequestBusinessData(string commandName)
        {
            RequestBusinessData requestData = new RequestBusinessData();
            // Every request built here carries the same GlobalCommandName.GUID, and only the
            // command name varies.
            requestData.SetCommandGUID(GlobalCommandName.GUID);
            requestData.SetCommandName(commandName);

            return requestData;
        } 
        #endregion
    }
}

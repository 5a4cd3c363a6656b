/*
 * Supplies the captions for message-box buttons: each read-only property looks up its own fixed
 * key through the configuration singleton's language lookup. Nothing is cached and the class holds
 * no state, so each read returns whatever the lookup gives at that moment.
 */
namespace MsgBox
{
    public class MsgBoxButtonText
    {
        public MsgBoxButtonText()
        {
        }
        public string OK
        {
            // All keys live under the "EVVEVIKClient" plugin section; a key absent there yields
            // whatever GetPluginLanguage returns for a miss.
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_OK"); }
        }
        public string Yes
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Yes"); }
        }
        public string No
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_No"); }
        }
        public string Cancel
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Cancel"); }
        }
        public string Retry
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Retry"); }
        }
        /// <summary>
        /// Sure reads its own key rather than reusing MessageBox_OK, so a confirm caption can
        /// differ from the OK caption.
        /// </summary>
        public string Sure
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Sure"); }
        }
    }
}

/*
 * Settings plugin that puts a configuration view into the host shell and relays back-end
 * acknowledgements to it. On construction it fetches the BusinessCenter instance, registers its
 * own processor and protocol stack there, and hands the processor both the center and itself as
 * sink; the finalizer unregisters the same pair. Replies reach the ISettingBusinessSink methods,
 * which forward to the Configuration control only after CreateMainView has created it.
 * CreateMainView and CreateLeftView must run before the matching OnShow methods, since those
 * iterate the stored panels.
 */
using System.Windows.Forms;
using System.Drawing;
using BusinessCenter;



namespace AdminSetPlugin
{
    public class SettingPlugin : ComPlugin.IComPlugin, ISettingBusinessSink
    {
        /// <summary>
        /// Created at field initialization, so it exists before the constructor registers it;
        /// GetSettingPluginBusiness returns this same instance, so callers reach the registered
        /// processor.
        /// </summary>
        private SettingBusinessProccsor _settingBusinessProccsor = new SettingBusinessProccsor();
        /// <summary>
        /// Registered and unregistered together with the processor above.
        /// </summary>
        private SettingProtocalStack _settingProtcolStack = new SettingProtocalStack();

        public SettingPlugin()
        {
            // GetInstance is read as a property; a null result skips registration, but the
            // processor is still handed that null center below.
            _businessCenter = BusinessCenter.BusinessCenter.GetInstance;
            if (null != _businessCenter)
            {
                _businessCenter.RegisterProcessor(_settingBusinessProccsor);
                _businessCenter.RegisterProtocalStack(_settingProtcolStack);
            }

            _settingBusinessProccsor.SetBusinessCenter(_businessCenter);
            // Makes this plugin the processor's callback target, so acknowledgements come back
            // through the sink methods in this class.
            _settingBusinessProccsor.SetSettingPluginBusinessSink(this);
        }

        /// <summary>
        /// Unregistration runs only when the garbage collector finalizes this object, at no fixed
        /// time and on the finalizer thread, so both objects stay registered until then.
        /// </summary>
        ~SettingPlugin()
        {
            if (null != _businessCenter)
            {
                _businessCenter.UnRegisterProcessor(_settingBusinessProccsor);
                _businessCenter.UnRegisterProtocalStack(_settingProtcolStack);
            }
        }

        private Control _pCenterView;
        private Control _pLeftView;
        private Control _pBottomView;

        /// <summary>
        /// Stays null until CreateMainView runs; every sink method checks it, so acknowledgements
        /// arriving earlier are dropped without notice.
        /// </summary>
        public Configuration myControl = null;
        BusinessCenter.BusinessCenter _businessCenter;

        #region ComPlugin.IComPlugin 成员

 
        public string GetPluginName
        {
            get { return "Configuration"; }
        }

        public void OnBringToFront()
        {
            
        }

        public string GetPluginText
        {
            // Reads the display text from the language configuration under section "AdminSetting",
            // key "AdminSettingPluginName".
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", "AdminSettingPluginName"); }
        }

        public int SortNum
        {
            get
            {
                return 6;
            }
        }

        public bool LeftCollapsed
        {
            get { return false; }
        }

        public bool RightBottomCollapsed
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ISettingBusinessSink 成员

        /// <summary>
        /// Each acknowledgement below passes its arguments unchanged to the same-named method on
        /// myControl, except EncyptEditAcknowledge, which calls EncryptEditAcknowledge.
        /// </summary>
        public void MasterRadioUpdateAcknowledge(string guid, string result)
        {
            if (null != myControl)
            {
                myControl.MasterRadioUpdateAcknowledge(guid, result);
            }
        }

        public void EcryptEditAcknowledge(string guid, string result)
        {
            if (null != myControl)
            {
                myControl.EcryptEditAcknowledge(guid, result);
            }
        }
        public void AccountEditAcknowledge(string guid, string userGUID, string result)
        {
            if (null != myControl)
            {
                myControl.AccountEditAcknowledge(guid, userGUID, result);
            }
        }

        public void DeviceEditAcknowledge(string deviceGUID, string result)
        {
            if (null != myControl)
            {
                myControl.DeviceEditAcknowledge(deviceGUID, result);
            }
        }

        public void GroupEditAcknowledge(string groupUID, string result)
        {
            if (null != myControl)
            {
                myControl.GroupEditAcknowledge(groupUID, result);
            }
        }

        public void LogicGroupEditAcknowledge(string groupUID, string result)
        {
            if (null != myControl)
            {
                myControl.LogicGroupEditAcknowledge(groupUID, result);
            }
        }

        public void UploadPictureResponse(string picGUID, string result)
        {
            if (null != myControl)
            {
                myControl.UploadPictureResponse(picGUID, result);
            }
        }

        public void DownloadPictureResponse(string picGUID, string picType, string picData)
        {
            if (null != myControl)
            {
                myControl.DownloadPictureResponse(picGUID, picType, picData);
            }
        }

        public void DeletePictureResponse(string picGUID, string result)
        {
            if (null != myControl)
            {
                myControl.DeletePictureResponse(picGUID, result);
            }
        }

        public void LogicGrouprelationshipEditAcknowledge(string logicgroupGUID, string deiveGUID, string result)
        {
            if (null != myControl)
            {
                myControl.LogicGrouprelationshipEditAcknowledge(logicgroupGUID, deiveGUID, result);
            }
        }

        public void AudioLinkEditAcknowledge(string guid, string audioLinkGUID, string result)
        {
            if (null != myControl)
            {
                myControl.AudioLinkEditAcknowledge(guid, audioLinkGUID, result);
            }
        }

        public void TelemetryEditAcknowledge(string guid, string telemetryGUID, string result)
        {
            if (null != myControl)
            {
                myControl.TelemetryEditAcknowledge(guid, telemetryGUID, result);
            }
        }

        /// <summary>
        /// Three-argument variant: unlike EcryptEditAcknowledge above, it forwards to
        /// EncryptEditAcknowledge on the control, adding the encrypt GUID.
        /// </summary>
        public void EncyptEditAcknowledge(string guid, string encryptGUID, string result)
        {
            if (null != myControl)
            {
                myControl.EncryptEditAcknowledge(guid, encryptGUID, result);
            }
        }

        public void TimeMessageEditAcknowledge(string guid, string timeMessageGUID, string result)
        {
            if (null != myControl)
            {
                myControl.TimeMessageEditAcknowledge(guid, timeMessageGUID, result);
            }
        }

        public void MailServerCommandAcknowledge(string result, string failCase)
        {
            if (null != myControl)
            {
                myControl.MailServerCommandAcknowledge(result, failCase);
            }
        }

        /// <summary>
        /// Exceptions from the control are swallowed here and in the two methods below, so a
        /// failure in the view never reaches the caller.
        /// </summary>
        public void OnLanguageChange()
        {
            try
            {
                if (null != myControl)
                {
                    myControl.LanguageChange();
                }
            }
            catch
            {

            }
        }

        public void AudioLinkActiveStatus(string guid)
        {
            try
            {
                if (null != myControl)
                {
                    myControl.AudioLinkActiveStatus(guid);
                }
            }
            catch
            {

            }
        }

        public void OnReConnected()
        {
            try
            {
                if (null != myControl)
                {
                    myControl.OnReConnected();
                }
            }
            catch
            {

            }
        }

        #endregion

        #region ComPlugin.IComPlugin 成员

        /// <summary>
        /// Hands out the processor instance that the constructor registered, typed as
        /// ISettingBusiness.
        /// </summary>
        public ISettingBusiness GetSettingPluginBusiness()
        {
            return _settingBusinessProccsor;
        }
        #endregion

        #region IInterActiveSink 成员

        public void CreateMainView(Control pCenterControl)
        {
            _pCenterView = pCenterControl;
            
            // GetInstance receives this plugin so the control can call back into it; Dock Fill
            // makes it cover the whole center panel.
            myControl = Configuration.GetInstance(this);
            myControl.Dock = DockStyle.Fill;
            pCenterControl.Controls.Add(myControl);
        }

        public void CreateLeftView(Control pLeftControl)
        {
            _pLeftView = pLeftControl;

        }

        public void CreateBottomView(Control pBottomControl)
        {
            _pBottomView = pBottomControl;
        }

        public void CreateActiveView(Control pActiveControl)
        {

        }

        /// <summary>
        /// Throws if CreateMainView has not stored the center panel yet. Shows only children named
        /// "Configuration" and hides every other child of that panel.
        /// </summary>
        public void OnShowMainView()
        {
            foreach (Control cl in _pCenterView.Controls)
            {
                if (cl.Name == "Configuration")
                {
                    cl.Visible = true;
                }
                else
                {
                    cl.Visible = false;
                }
            }
        }

        public void OnShowBottomView()
        {

        }

        /// <summary>
        /// Same show/hide pattern as OnShowMainView, applied to the left panel and its
        /// "ResourceTree" child; CreateLeftView must have run first.
        /// </summary>
        public void OnShowLeftView(int width = 282)
        {
            foreach (Control cl in _pLeftView.Controls)
            {
                if (cl.Name == "ResourceTree")
                {
                    cl.Visible = true;
                }
                else
                {
                    cl.Visible = false;
                }
            }
            // A left panel exactly 33 pixels wide counts as folded: width 33 sends IsFold true,
            // width 282 sends false.
            SendBusinessData(_pLeftView.Width == 33);//发送消息波折叠左侧视图
        }

        /// <summary>
        /// Builds a "ResourceTreeViewFold" command tagged with the global command GUID and pushes
        /// it through the business center, which the constructor must have obtained as non-null.
        /// </summary>
        public void SendBusinessData(bool bFold)
        {
            ResourceTreeViewBusinessData rtvbd = new ResourceTreeViewBusinessData();
            rtvbd.SetCommandGUID(GlobalCommandName.GUID);
            rtvbd.SetCommandName("ResourceTreeViewFold");
            rtvbd.IsFold = bFold;
            _businessCenter.ProcessBusinessData(rtvbd);
        }
		
		public bool IsForceFold
        {
            get
            {
                return false;
            }
        }

        public void OnInitFunction()
        {
 
        }

        #endregion

        public Image PluginImage
        {
            get
            {
                return AdminSetPlugin.Resource.configuration;
            }
        }

        public Image PluginImageSelect
        {
            get
            {
                return AdminSetPlugin.Resource.configuration_select;
            }
        }
        public Image PluginImageMoveOn
        {
            get
            {
                return AdminSetPlugin.Resource.configuration_on;
            }
        }

        public Icon PluginPopUpImage
        {
            get
            {
                return AdminSetPlugin.Resource.Cfg_all;
            }
        }
    }
}

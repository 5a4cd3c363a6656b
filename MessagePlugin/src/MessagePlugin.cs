/*
 * Registers the message protocol stack and business with the shared business centre in the
 * constructor, and unregisters them in the finalizer. CreateMainView builds the UCMessage view and
 * makes it the business's sink, so until it runs, nothing here hands the business a sink. The
 * centre, left and bottom containers are shared with other plug-ins, and each OnShow method shows
 * this plug-in's part by hiding every child whose Name differs. OnShowMainView reads the fields
 * set by CreateMainView, so it needs that call first.
 */
using System.Drawing;
using System.Windows.Forms;
using BusinessCenter;
using ComPlugin;

namespace MessagePlugin
{
    /// <summary>
    /// The text message plug-in ("Message"): registers the message stack and business, and shows
    /// the message view in the centre, beside the dispatch resource tree, whose radio and
    /// talk-group menus choose whom to write to.
    /// </summary>
    public class MessagePlugin : IComPlugin
    {
        /// <summary>
        /// UCMessage sends this number in its SwitchPlugin request to bring this plug-in forward,
        /// and SortNum returns it.
        /// </summary>
        internal const int PluginSortNum = 3;

        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Both objects are built as fields, so the constructor can register them before any view
        /// exists.
        /// </summary>
        private MessagePluginBusiness _pMessagePluginBusiness = new MessagePluginBusiness();
        private MessagePluginPrtocalStack _pMessagePluginStack = new MessagePluginPrtocalStack();
        private Control _pCenterView;
        private Control _pLeftView;
        private Control _pBottomView;
        private UCMessage _ucMessage;

        public MessagePlugin()
        {
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessCenter.RegisterProtocalStack(_pMessagePluginStack);
            _pBusinessCenter.RegisterProcessor(_pMessagePluginBusiness);
            _pMessagePluginBusiness.SetBusinessCenter(_pBusinessCenter);
        }

        /// <summary>
        /// A finalizer runs on the garbage collector's schedule, so the stack and business stay
        /// registered as long as this object is alive.
        /// </summary>
        ~MessagePlugin()
        {
            if (_pBusinessCenter != null)
            {
                _pBusinessCenter.UnRegisterProcessor(_pMessagePluginBusiness);
                _pBusinessCenter.UnRegisterProtocalStack(_pMessagePluginStack);
            }
        }

        public void OnBringToFront()
        {
        }

        public string GetPluginName
        {
            // The plug-in name is also the Name that UCMessage gives itself, which is what
            // OnShowMainView matches.
            get { return "Message"; }
        }

        public string GetPluginText
        {
            get { return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("MessagePlugin", "MessagePluginAttributeName"); }
        }

        public int SortNum
        {
            get { return PluginSortNum; }
        }

        public bool LeftCollapsed
        {
            get { return false; }
        }

        public bool RightBottomCollapsed
        {
            get { return false; }
        }

        public void CreateMainView(Control pCenterControl)
        {
            _pCenterView = pCenterControl;
            // UCMessage names itself "Message", so the visibility check in OnShowMainView keeps it
            // shown.
            _ucMessage = new UCMessage(_pMessagePluginBusiness);
            _ucMessage.Dock = DockStyle.Fill;
            pCenterControl.Controls.Add(_ucMessage);
            _pMessagePluginBusiness.SetITestPluginBusinessSink(_ucMessage);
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
        /// Only the child named "Message" stays visible in the shared centre.
        /// </summary>
        public void OnShowMainView()
        {
            foreach (Control pCtrl in _pCenterView.Controls)
            {
                // Any child named other than "Message", such as another plug-in's view, is hidden.
                pCtrl.Visible = pCtrl.Name == GetPluginName;
            }
            // With IsOpen true, OnCTMMessageReport adds the bubble without raising a tip.
            _ucMessage.IsOpen = true;
        }

        public void OnShowBottomView()
        {
            foreach (Control pCtrl in _pBottomView.Controls)
            {
                // The bottom area shows only the "LogEvent" control and hides every other child.
                pCtrl.Visible = pCtrl.Name == "LogEvent";
            }
        }

        /// <summary>
        /// The dispatch resource tree stays beside the view: its menus pick the target.
        /// </summary>
        public void OnShowLeftView(int width = 282)
        {
            foreach (Control pCtrl in _pLeftView.Controls)
            {
                // Only the control named "ResourceTree" stays visible in the left area.
                pCtrl.Visible = pCtrl.Name == "ResourceTree";
            }
        }

        public bool IsForceFold
        {
            get { return false; }
        }

        public void OnInitFunction()
        {
        }

        public Image PluginImage
        {
            // Each Resource property returns a new blank Bitmap, so every read of these image
            // properties allocates a fresh image.
            get { return Resource.message; }
        }

        public Image PluginImageSelect
        {
            get { return Resource.message_select; }
        }

        public Image PluginImageMoveOn
        {
            get { return Resource.message_on; }
        }

        public Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

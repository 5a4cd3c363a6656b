/*
 * Hooks the telemetry protocol handler into the shared business center and provides no user
 * interface of its own. The constructor gets the BusinessCenter singleton and registers a
 * TelemetryBusiness instance with it, and the finalizer unregisters that same instance. Every view
 * and lifecycle method is empty, and every image property returns null.
 */
using ComPlugin;
using System.Windows.Forms;
using BusinessCenter;
using System.Drawing;

namespace TelemetryPlugin
{
    public class TelemetryPlugin:IComPlugin
    {
        /// <summary>
        /// Kept so the finalizer unregisters from the same business center that the constructor
        /// registered with.
        /// </summary>
        private IBusinessCenter _pBusinessData;
        /// <summary>
        /// There is one handler per plugin, and the same instance must be passed to both
        /// RegisterProtocalStack and UnRegisterProtocalStack.
        /// </summary>
        private TelemetryBusiness _pTelmetryBusiness = new TelemetryBusiness();

        public TelemetryPlugin()
        {
            _pBusinessData = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessData.RegisterProtocalStack(_pTelmetryBusiness);
        }

        /// <summary>
        /// This runs when the garbage collector finalizes the object, at a time the runtime chooses
        /// rather than when the host stops using the plugin.
        /// </summary>
        ~TelemetryPlugin()
        {
            // This guard skips unregistering if the field was never set.
            if (_pBusinessData != null)
            {
                _pBusinessData.UnRegisterProtocalStack(_pTelmetryBusiness);
            }
        }

        public void OnBringToFront()
        {
            
        }

        public string GetPluginName
        {
            get { return "Telemetry"; }
        }

        public string GetPluginText
        {
            get { return "Telemetry"; }
        }

        public int SortNum
        {
            get { return -1; }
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
            
        }

        public void CreateLeftView(Control pLeftControl)
        {
            
        }

        public void CreateBottomView(Control pBottomControl)
        {
            
        }

        public void CreateActiveView(Control pActiveControl)
        {
            
        }

        public void OnShowMainView()
        {
            
        }

        public void OnShowBottomView()
        {
            
        }

        public void OnShowLeftView(int width = 282)
        {
            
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
            get { return null; }
        }

        public Image PluginImageSelect
        {
            get { return null; }
        }

        public Image PluginImageMoveOn
        {
            get { return null; }
        }


        public System.Drawing.Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

/*
 * Plugs a GPS monitoring page into a host shell through IComPlugin, supplying its name, caption,
 * sort position and images. The host hands over its panel controls through the Create methods.
 * CreateMainView builds the business sink and the map control, and docks the map to fill the
 * centre panel. The OnShow methods then switch the shared panels so that only this plugin's named
 * child stays visible, and the left-view switch also passes a fold flag to the sink. The Create
 * calls must run before the OnShow calls, since those read the stored panels and the sink.
 */
using System.Windows.Forms;
using ComPlugin;
using BusinessCenter;
using MessageCenter;
using BasicDataContainer;
using System.Drawing;
using ClientConfig;

namespace GPSPlugin
{
    public class GPSPlugin : IComPlugin
    {

        /// <summary>
        /// Host panels stored by the Create methods and read later by the OnShow methods; each
        /// stays null until its Create call has run.
        /// </summary>
        private Control _pCenterView = null;
        private Control _pLeftView = null;
        private Control _pBottomView = null;
        private UCMapControl _myMapControl;
        /// <summary>
        /// Created in CreateMainView and linked to the map control; OnShowLeftView sends the fold
        /// flag through it.
        /// </summary>
        private GPSBusinessSink _pGpsBusinessSink;   
        public GPSPlugin()
        {

 
        }
        ~GPSPlugin()
        {
        }

        public void OnBringToFront()
        {
        }
        public string GetPluginName
        {
            get { return "GPS"; }
        }
        
        public string GetPluginText
        {
            get { return GlobalGPS.GetInstance.GetLanguageName("GPSPlugin_Text"); }
        }

        public int SortNum
        {
            get { return 2; }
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
            // The sink is given the map control before the map is added to the panel, so both are
            // linked before the panel shows it.
            _pGpsBusinessSink = new GPSBusinessSink();
            _pCenterView = pCenterControl;

            _myMapControl = new UCMapControl();
            _pGpsBusinessSink.SetMapControl(_myMapControl);
            _myMapControl.Dock = DockStyle.Fill;
            pCenterControl.Controls.Add(_myMapControl);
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

        public void OnShowMainView()
        {
            // Names are compared exactly; a panel with no child named "GPS" ends up with every
            // child hidden.
            foreach (Control item in _pCenterView.Controls)
            {
                if (item.Name == "GPS")
                {
                    item.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        public void OnShowBottomView()
        {
            foreach (Control item in _pBottomView.Controls)
            {
                if (item.Name == "LogEvent")
                {
                    item.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        public void OnShowLeftView(int width = 282)
        {
            foreach (Control item in _pLeftView.Controls)
            {
                if (item.Name == "ResourceTree")
                {
                    item.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }

            // True only when the left panel is exactly 33 wide; a width of 282, for example, gives
            // false.
            bool blForceFold = _pLeftView.Width == 33 ? true : false;
            _pGpsBusinessSink.SendBusinessData(blForceFold);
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
            get { return Resource.GPSmonitor; }
        }

        public Image PluginImageSelect
        {
            get { return Resource.GPSmonitor_select; }
        }

        public Image PluginImageMoveOn
        {
            get { return Resource.GPSmonitor_on; }
        }

        public Icon PluginPopUpImage
        {
            get
            {
                return Resource.GPS_all;
            }
        }
    }
}

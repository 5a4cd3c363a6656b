/*
 * Plugs an alarm region view into a host through the IComPlugin interface. When the host asks for
 * the main view, it docks a new ShowRuleControl on the left of the given center control, loads its
 * region data, and hands that control to the sink. OnInitFunction asks the same sink for the
 * geofencing alarm list. The other view hooks do nothing, and all image properties return null.
 */
using System.Windows.Forms;
using System.Drawing;
using ComPlugin;

namespace AlarmRegionPlugin
{
    public class AlarmRegionPlugin : IComPlugin
    {
        /// <summary>
        /// One sink lives as long as the plugin and is shared by CreateMainView and OnInitFunction.
        /// </summary>
        private AlarmRegionBusinessSink _pAlarmRegionSink = new AlarmRegionBusinessSink();

        public AlarmRegionPlugin()
        {
        }

        ~AlarmRegionPlugin()
        {
        }

        public void OnBringToFront()
        {
        }

        public string GetPluginName {
            get { return "AlarmRegionPlugin"; }
        }

        public string GetPluginText {
            get { return "AlarmRegionPlugin"; }
        }

        public int SortNum {
            get { return -1; }
        }

        public bool LeftCollapsed {
            get { return false; }
        }

        public bool RightBottomCollapsed {
            get { return false; }
        }

        public void CreateMainView(Control pCenterControl)
        {
            ShowRuleControl pAlarmRegionControl = new ShowRuleControl();
            pCenterControl.Controls.Add(pAlarmRegionControl);
            pAlarmRegionControl.Dock = DockStyle.Left;
            pAlarmRegionControl.InitRegionData();
            // The sink receives the same instance the host now shows. Before CreateMainView runs,
            // the sink has no rule control from this class.
            _pAlarmRegionSink.SetRuleControl(pAlarmRegionControl);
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
            get
            {
                return false;
            }
        }
        public void OnInitFunction()
        {
            // The request goes through the shared sink, which is created with the plugin, so it
            // exists here even if no main view has been built yet.
            _pAlarmRegionSink.OnGeofencingAlarmListRequest();
        }

        public System.Drawing.Image PluginImage
        {
            get
            {
                return null;
            }
        }

        public System.Drawing.Image PluginImageSelect
        {
            get
            {
                return null;
            }
        }

        public System.Drawing.Image PluginImageMoveOn
        {
            get
            {
                return null;
            }
        }

        public System.Drawing.Icon PluginPopUpImage
        {
            get
            {
                return null;
            }
        }
    }
}

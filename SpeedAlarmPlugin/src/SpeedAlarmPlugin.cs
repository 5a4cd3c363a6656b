/*
 * Plugs speed alarm handling into the host as an IComPlugin that has no views, name, text or
 * images of its own. The view and show callbacks are empty, and the properties return empty
 * strings, null images and fixed flags. Its one action is in OnInitFunction, which asks the sink
 * to query the over-speed alarm list when the host initializes the plugin.
 */
using ComPlugin;
using System.Windows.Forms;
using System.Drawing;

namespace SpeedAlarmPlugin
{
    public class SpeedAlarmPlugin:IComPlugin
    {
        /// <summary>
        /// Creating the sink also creates its own processor and protocol stack and registers both
        /// with the business center, so constructing the plugin is what makes the speed alarm
        /// commands available.
        /// </summary>
        private ISpeedAlarmSink _speedAlarmSink = new SpeedAlarmSink();
        private SpeedAlarmBusinessProcessor _seepdAlarmProcessor = new SpeedAlarmBusinessProcessor();
        public SpeedAlarmPlugin()
        {
            _seepdAlarmProcessor.SetSink(_speedAlarmSink);
        }

        #region IComPlugin members
        public void OnBringToFront()
        {

        }

        public string GetPluginName
        {
            get { return string.Empty; }
        }

        public string GetPluginText
        {
            get { return string.Empty; }
        }

       public int SortNum { get { return -1; } }

       public bool LeftCollapsed { get { return false; } }

       public bool RightBottomCollapsed { get { return false; } }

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

       public void OnShowLeftView(int width=282)
       {

       }

       public void OnInitFunction()
       {
           _speedAlarmSink.OnQueryOverSpeedAlarmList();
       }

       #region Images
       public bool IsForceFold { get { return false; } }

       public Image PluginImage { get { return null; } }

       public Image PluginImageSelect { get { return null; } }

       public Image PluginImageMoveOn { get { return null; } }

       public Icon PluginPopUpImage { get { return null; } }
        #endregion
    #endregion
   }
}

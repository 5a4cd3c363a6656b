/*
 * Supplies only a bottom-panel log view to the host; its other views and properties do nothing or
 * return fixed values. CreateBottomView builds a UCLogPanel, docks it to fill the given control,
 * and hands the panel to a new LogEventSink. OnShowBottomView then toggles the visibility of that
 * control's children. CreateBottomView must run first, since it stores the bottom control that
 * OnShowBottomView reads.
 */
using System.Windows.Forms;
using System.Drawing;
using ComPlugin;

namespace LogEventPlugin
{
    public class LogEventPlugin : IComPlugin
    {
        /// <summary>
        /// Host bottom control, stored by CreateBottomView; it stays null until then.
        /// </summary>
        private Control _pBottomView = null;
        UCLogPanel _pUCLogPanel = null;
        /// <summary>
        /// The sink is held only in this field, which keeps it reachable for as long as the plugin
        /// lives.
        /// </summary>
        LogEventSink _pLogEventSink = null;
        public LogEventPlugin()
        {
        }
        ~LogEventPlugin()
        {
        }

        public void OnBringToFront()
        {
        }

        public string GetPluginName
        {
            get { return "LogEvent"; }
        }

        public string GetPluginText
        {
            get { return "LogEvent"; }
        }

        public int SortNum
        {
            get { return 0; }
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
            _pBottomView = pBottomControl;
            _pUCLogPanel = new UCLogPanel();
            _pUCLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _pBottomView.Controls.Add(_pUCLogPanel);

            // The panel is already docked and added to the host before the sink receives it.
            _pLogEventSink = new LogEventSink();
            _pLogEventSink.SetLogEventControl(_pUCLogPanel);

        }

        public void CreateActiveView(Control pActiveControl)
        {
        }

        public void OnShowMainView()
        {
        }

        public void OnShowBottomView()
        {
            // Any child whose Name is "LogEvent" is shown, with the panel's grid made visible
            // first; every other child is hidden.
            foreach (Control pControl in _pBottomView.Controls)
            {
                if (pControl.Name == "LogEvent")
                {
                    if (_pUCLogPanel != null)
                        _pUCLogPanel.SetDataGridViewVisible();
                    pControl.Visible = true;
                }
                else
                {
                    pControl.Visible = false;
                }
            }
        }

        /// <summary>
        /// The default width of 282 is not used in this plugin.
        /// </summary>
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
            get { return null;  }
        }

        public Image PluginImageSelect
        {
            get { return null; }
        }

        public Image PluginImageMoveOn
        {
            get { return null; }
        }

        public Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

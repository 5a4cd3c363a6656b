/*
 * Hooks the emergency alarm handling into the host and the business center without showing any
 * view of its own. Construction registers the protocol stack and the business processor with the
 * shared business center, and the finalizer unregisters them. The view members are empty and the
 * images are null. Once the host calls OnInitFunction, the alarm panel becomes the business's
 * sink, and other code reaches the business through GetAlarmPluginBusiness.
 */
using System.Drawing;
using System.Windows.Forms;
using ComPlugin;
using BusinessCenter;

namespace AlarmPlugin
{
    /// <summary>
    /// Emergency alarm plug-in with no screens: it registers the alarm stack and business, and at
    /// start-up creates UCAlarmPnl, which loads the open alarms and is the business sink.
    /// </summary>
    public class AlarmPlugin : IComPlugin
    {
        private IBusinessCenter _pBusinessCenter;
        private AlarmPluginBusiness _pAlarmPluginBusiness;
        /// <summary>
        /// Created with the field, so it exists before the constructor registers it.
        /// </summary>
        private AlarmPluginProtocalStack _pAlarmPluginStack = new AlarmPluginProtocalStack();

        public AlarmPlugin()
        {
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            _pAlarmPluginBusiness = new AlarmPluginBusiness(_pBusinessCenter);
            _pBusinessCenter.RegisterProtocalStack(_pAlarmPluginStack);
            _pBusinessCenter.RegisterProcessor(_pAlarmPluginBusiness);
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the plug-in, and removes the processor
        /// and the stack in reverse order of registration.
        /// </summary>
        ~AlarmPlugin()
        {
            if (_pBusinessCenter != null)
            {
                _pBusinessCenter.UnRegisterProcessor(_pAlarmPluginBusiness);
                _pBusinessCenter.UnRegisterProtocalStack(_pAlarmPluginStack);
            }
        }

        public IAlarmPluginBusiness GetAlarmPluginBusiness()
        {
            // Returned through its interface, so callers can send list requests, locks and
            // unlocks.
            return _pAlarmPluginBusiness;
        }

        public void OnBringToFront()
        {
        }

        public string GetPluginName
        {
            get { return "Alarm"; }
        }

        public string GetPluginText
        {
            get { return "Alarm"; }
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

        /// <summary>
        /// Called by the host on its UI thread: the panel makes its handle there, so the panel's
        /// Invoke runs on that thread.
        /// </summary>
        public void OnInitFunction()
        {
            // The panel is set as the sink only here. Before this call, incoming alarms update
            // EmgAlarmList but notify no panel.
            UCAlarmPnl alarmPnl = UCAlarmPnl.GetInstance(this);
            _pAlarmPluginBusiness.SetAlarmPluginBusinessSink(alarmPnl);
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

        public Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

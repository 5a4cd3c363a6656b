/*
 * Plugs a dispatch module into a host that hands it container controls. The host calls the Create
 * methods with its center, left, bottom and active containers. Each of these methods except
 * CreateBottomView adds a new user control and registers it with a DispatchBusinessSink. The
 * OnShow methods then make visible only the children whose Name matches a fixed value and hide the
 * rest. Those containers may hold controls from elsewhere, so the Create methods must run before
 * the OnShow methods, or the stored container fields are still null.
 */
using ComPlugin;

namespace DispatchPlugin
{
    using System.Drawing;
    using System.Windows.Forms;
    public class DispatchPlugin : IComPlugin
    {
        private Control _pCenterView;
        private Control _pLeftView;
        private Control _pBottomView;
        private Control _pActiveView;
        private UCResourceTree _myResourceTree;
        private UCDispatchMain _myDispatchMain;
        private UCActivePanel _myActivePanel;
        /// <summary>
        /// Created in the constructor, so it exists before any Create method passes it a view.
        /// </summary>
        private DispatchBusinessSink _pDispatchBusinessSink;

        public DispatchPlugin()
        {
            _pDispatchBusinessSink = new DispatchBusinessSink();

            // ToolStripManager.Renderer is static, so this changes the renderer for every
            // ToolStrip in the process that uses ManagerRenderMode, not only this plugin's.
            ToolStripManager.Renderer = new ToolStripRendererEx.ProfessionalToolStripRendererEx();
        }

        ~DispatchPlugin()
        {

        }

        public void OnBringToFront()
        {

        }

        public string GetPluginName
        {
            get { return "Dispatch"; }
        }

        public string GetPluginText
        {
            get
            {
                return GlobalDispatch.GetInstance.GetLanguageName("DispatchPlugin_Text");
            }
        }

        public int SortNum
        {
            get { return 1; }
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
            _myDispatchMain = new UCDispatchMain();
            _myDispatchMain.Dock = DockStyle.Fill;
            pCenterControl.Controls.Add(_myDispatchMain);

            // The sink is given the control only after it has been added to the host container.
            _pDispatchBusinessSink.SetDispatchMain(_myDispatchMain);
        }

        public void CreateLeftView(Control pLeftControl)
        {
            _pLeftView = pLeftControl;
            _myResourceTree = new UCResourceTree();
            _myResourceTree.Location = new Point(0, 0);
            pLeftControl.Controls.Add(_myResourceTree);

            _pDispatchBusinessSink.SetResourceTree(_myResourceTree);
        }

        public void CreateBottomView(Control pBottomControl)
        {
            // Only the container is kept; nothing is added, so OnShowBottomView works on whatever
            // controls the host already put there.
            _pBottomView = pBottomControl;
        }

        public void CreateActiveView(Control pActiveControl)
        {
            _pActiveView = pActiveControl;
            _myActivePanel = new UCActivePanel();
            _myActivePanel.Dock = DockStyle.Fill;
            _pActiveView.Controls.Add(_myActivePanel);
            _pDispatchBusinessSink.SetActivePanel(_myActivePanel);
        }

        public void OnShowMainView()
        {
            // The center container is shared, so every child not named like GetPluginName
            // ("Dispatch") is hidden.
            foreach (Control pCtrl in _pCenterView.Controls)
            {
                if (pCtrl.Name == GetPluginName)
                {
                    pCtrl.Visible = true;
                }
                else
                    pCtrl.Visible = false;
            }
        }

        public void OnShowBottomView()
        {
            foreach (Control pCtrl in _pBottomView.Controls)
            {
                if (pCtrl.Name == "LogEvent")
                {
                    pCtrl.Visible = true;
                }

                else
                    pCtrl.Visible = false;
            }
        }

        public void OnShowLeftView(int width = 282)
        {
            // The width, 282 unless the caller passes one, goes to the resource tree before
            // visibility is set. This needs CreateLeftView to have run, because _myResourceTree is
            // only assigned there.
            _myResourceTree.SetEquipmentFold(width);
            foreach (Control pCtrl in _pLeftView.Controls)
            {
                if (pCtrl.Name == "ResourceTree")
                {
                    pCtrl.Visible = true;
                }

                else
                    pCtrl.Visible = false;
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
            get { return Resource.dispatch; }
        }

        public Image PluginImageSelect
        {
            get { return Resource.dispatch_select; }
        }

        public Image PluginImageMoveOn
        {
            get { return Resource.dispatch_on; }
        }

        public Icon PluginPopUpImage
        {
            get { return null; }
        }

    }
}

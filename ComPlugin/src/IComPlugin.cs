using System.Drawing;
using System.Windows.Forms;

namespace ComPlugin
{
    /// <summary>
    /// A plug-in of the main window: its tab, the views it puts into the shared panels, and its start.
    /// </summary>
    public interface IComPlugin
    {
        void OnBringToFront();
        string GetPluginName { get; }
        string GetPluginText { get; }
        int SortNum { get; }
        bool LeftCollapsed { get; }
        bool RightBottomCollapsed { get; }
        void CreateMainView(Control pCenterControl);
        void CreateLeftView(Control pLeftControl);
        void CreateBottomView(Control pBottomControl);
        void CreateActiveView(Control pActiveControl);
        void OnShowMainView();
        void OnShowBottomView();
        void OnShowLeftView(int width = 282);
        bool IsForceFold { get; }
        void OnInitFunction();
        Image PluginImage { get; }
        Image PluginImageSelect { get; }
        Image PluginImageMoveOn { get; }
        Icon PluginPopUpImage { get; }
    }
}

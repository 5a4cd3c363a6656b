/*
 * Plugs a point-display control into a host through the IComPlugin contract. Only CreateMainView
 * does real work: it builds the control, places it in the host's center area, loads its data and
 * then hands it to the business sink, so the sink holds a reference to a control that is already
 * filled. Every other member is an empty hook or returns a fixed value, so the plugin supplies no
 * left, bottom or active view and no images.
 */
using ComPlugin;
using MessageCenter;
using System.Windows.Forms;

namespace POIPlugin
{
    public class POIPlugin : IComPlugin
    {
        /// <summary>
        /// poi库消息响应对象
        /// </summary>
        POIBusinessSink _pPOISink = new POIBusinessSink();
        public POIPlugin()
        {

        }
        ~POIPlugin()
        {

        }

        #region IComPlugin 成员
        /// <summary>
        /// 对插件显示进行重定义，
        /// </summary>
        public void OnBringToFront()
        {
        }
        /// <summary>
        /// 插件名称
        /// </summary>
        public string GetPluginName
        {
            get
            {
                // Plugin name and display text return the same fixed string.
                return "POIPlugin";
            }
        }
        /// <summary>
        /// 插件文本
        /// </summary>
        public string GetPluginText
        {
            get { return "POIPlugin"; }
        }
        /// <summary>
        /// 插件加载顺序
        /// </summary>
        public int SortNum
        {
            // A constant -1 is reported as this plugin's load order.
            get { return -1; }
        }
        /// <summary>
        /// 左侧区域折叠状态
        /// </summary>
        public bool LeftCollapsed
        {
            // Both collapse flags and IsForceFold are fixed to false.
            get { return false; }
        }
        /// <summary>
        /// 底部区域折叠状态
        /// </summary>
        public bool RightBottomCollapsed
        {
            get { return false; }
        }

        public void CreateMainView(Control pCenterControl)
        {
            // A new control is created on each call, so calling this twice adds a second control
            // and gives the newer one to the same sink.
            ShowPointControl pPOIControl = new ShowPointControl();
            pCenterControl.Controls.Add(pPOIControl);
            pPOIControl.Dock = DockStyle.Left;
            pPOIControl.InitPOIControlData();
            // The sink receives the control only after InitPOIControlData has run on it.
            _pPOISink.SetPOIControl(pPOIControl);
        }
        /// <summary>
        /// 插件空间
        /// </summary>
        /// <param name="pLeftControl"></param>
        public void CreateLeftView(Control pLeftControl)
        {

        }
        /// <summary>
        /// 底部空间
        /// </summary>
        /// <param name="pBottomControl"></param>
        public void CreateBottomView(Control pBottomControl)
        {

        }
        /// <summary>
        /// 激活空间
        /// </summary>
        /// <param name="pActiveControl"></param>
        public void CreateActiveView(Control pActiveControl)
        {

        }
        public void OnShowMainView()
        {

        }
        public void OnShowBottomView()
        {

        }
        /// <summary>
        /// The width parameter, 282 by default, is not read.
        /// </summary>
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
        }
        public System.Drawing.Image PluginImage
        {
            // All four image properties return null.
            get { return null; }
        }
        public System.Drawing.Image PluginImageSelect
        {
            get { return null; }
        }
        public System.Drawing.Image PluginImageMoveOn
        {
            get { return null; }
        }

        public System.Drawing.Icon PluginPopUpImage
        {
            get { return null; }
        }
        #endregion
    }
}

using ComPlugin;
using System.Windows.Forms;
using System.Drawing;
using BusinessCenter;

namespace AirConfigPlugin
{
    /// <summary>
    /// 继承IComPlugin接口实现空中加载配置插件 
    /// </summary>
    public class AirConfigPlugin : IComPlugin
    {
        //插件添加后进行初始化的对象
        IBusinessCenter _pBusinessData;
        //实现了IProtocalStack接口的空中加载配置对象
        AirConfigBusiness _pAirConfigBusiness = new AirConfigBusiness();

        /// <summary>
        /// 设置数据存储对象 注册协议帧
        /// </summary>
        public AirConfigPlugin()
        {
            // The business object is registered from the constructor, so creating the plugin is
            // enough for the protocol stack to receive replies before any view is built.
            _pBusinessData = BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessData.RegisterProtocalStack(_pAirConfigBusiness);
        }

        /// <summary>
        /// 撤销注册
        /// </summary>
        ~AirConfigPlugin()
        {
            // A finalizer can run while the constructor threw before assignment, so the reference
            // is checked before unregistering.
            if (_pBusinessData != null)
            {
                // Unregistration happens only at finalization, so the stack stays registered until
                // the garbage collector reclaims the plugin.
                _pBusinessData.UnRegisterProtocalStack(_pAirConfigBusiness);
            }
        }

        /// <summary>
        /// 插件选中时执行的操作
        /// </summary>
        public void OnBringToFront()
        {
        }

        /// <summary>
        /// 返回插件名称
        /// </summary>
        public string GetPluginName
        {
            get { return "AirConfig"; }
        }

        /// <summary>
        /// 返回插件上的文字
        /// </summary>
        public string GetPluginText
        {
            get { return "AirConfig"; }
        }

        /// <summary>
        /// 插件项按顺序排列
        /// </summary>
        public int SortNum
        {
            // A negative sort number is returned here; its placement relative to other plugins
            // depends on how the host orders these values.
            get { return -1; }
        }

        /// <summary>
        /// 设置左侧选项是否缩小
        /// </summary>
        public bool LeftCollapsed
        {
            get { return false; }
        }

        /// <summary>
        /// 设置右下选项是否缩小
        /// </summary>
        public bool RightBottomCollapsed
        {
            get { return false; }
        }

        /// <summary>
        /// 设置插件所在中间位置显示的界面
        /// </summary>
        /// <param name="pCenterControl"></param>
        public void CreateMainView(Control pCenterControl)
        {
        }

        /// <summary>
        /// 设置插件所在左侧位置显示的界面
        /// </summary>
        /// <param name="pLeftControl"></param>
        public void CreateLeftView(Control pLeftControl)
        {
        }

        /// <summary>
        /// 设置插件所在右下位置显示的界面
        /// </summary>
        /// <param name="pBottomControl"></param>
        public void CreateBottomView(Control pBottomControl)
        {
        }

        /// <summary>
        /// 设置插件所在右上位置显示的界面
        /// </summary>
        /// <param name="pActiveControl"></param>
        public void CreateActiveView(Control pActiveControl)
        {
        }

        /// <summary>
        /// 中间放置的界面隐藏时执行的操作
        /// </summary>
        public void OnShowMainView()
        {
        }

        public void OnShowBottomView()
        {
        }

        /// <summary>
        /// 左侧放置的界面隐藏执行后执行的操作
        /// </summary>
        public void OnShowLeftView(int width = 282)
        {
        }

        public bool IsForceFold
        {
            get { return false; }
        }

        /// <summary>
        /// 插件加载后的操作
        /// </summary>
        public void OnInitFunction()
        {
        }

        /// <summary>
        /// 插件图片在按下插件之前显示的状态
        /// </summary>
        public Image PluginImage
        {
            // No images are supplied, so the host receives null for every plugin image state and
            // must tolerate that.
            get { return null; }
        }

        /// <summary>
        /// 插件图片在按下插件之后显示的状态
        /// </summary>
        public Image PluginImageSelect
        {
            get { return null; }
        }

        /// <summary>
        /// 插件图片在鼠标划过时显示的状态
        /// </summary>
        public Image PluginImageMoveOn
        {
            get { return null; }
        }

        /// <summary>
        /// 插件图标显示
        /// </summary>
        public System.Drawing.Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

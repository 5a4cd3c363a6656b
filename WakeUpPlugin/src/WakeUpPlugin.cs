/*
 * Plugs the wake-up protocol handler into the shared business center and has no user interface of
 * its own. Construction fetches the business center singleton and registers one WakeUpBusiness
 * instance, and the finalizer unregisters that same instance. Every view hook is empty and every
 * image property returns null. The name and the display text are both "WakeUp".
 */
using System.Drawing;
using System.Windows.Forms;

namespace WakeUpPlugin
{
    using ComPlugin;
    using BusinessCenter;

    public class WakeUpPlugin : IComPlugin
    {
        /// <summary>
        /// Kept so that the finalizer unregisters from the same center that was used for
        /// registration.
        /// </summary>
        private IBusinessCenter _pBusinessData;
        /// <summary>
        /// The field initializer runs before the constructor body, so this instance already exists
        /// when it is registered.
        /// </summary>
        private WakeUpBusiness _pWakeUpBusiness = new WakeUpBusiness();

        public WakeUpPlugin()
        {
            _pBusinessData = global::BusinessCenter.BusinessCenter.GetInstance;
            _pBusinessData.RegisterProtocalStack(_pWakeUpBusiness);
        }

        /// <summary>
        /// This runs only when the garbage collector finalizes the plugin, so the handler stays
        /// registered until then. The null check covers a constructor that threw before the center
        /// was assigned.
        /// </summary>
        ~WakeUpPlugin()
        {
            if (_pBusinessData != null)
            {
                _pBusinessData.UnRegisterProtocalStack(_pWakeUpBusiness);
            }
        }
        /// <summary>
        /// 外部通知本身界面弹到最前面，通过实现调用bringtofront()，主界面调用showwindow,Insert,SetfocusE
        /// </summary>
        public void OnBringToFront()
        { 
        }

        /// <summary>
        /// 返回本身插件的名称。用于通知外部需要显示哪一个插件数据
        /// </summary>
        public string GetPluginName
        {
            // The same string is also returned as the display text below.
            get { return "WakeUp"; }
        }

        public string GetPluginText
        {
            get { return "WakeUp"; }
        }


        /// <summary>
        /// 插件界面初始化顺序，正数从小到大，负数则默认
        /// </summary>
        public int SortNum
        {
            get
            {
                // The value -1 leaves this plugin in the default ordering rather than giving it a
                // numbered position.
                return -1;
            }
        }


        /// <summary>
        /// 插件左边界面是否需要收缩
        /// </summary>
        public bool LeftCollapsed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 插件机台界面是否需要收缩
        /// </summary>
        public bool RightBottomCollapsed
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 中间界面初始化函数
        /// </summary>
        /// <param name="pCenterControl"></param>
        public void CreateMainView(Control pCenterControl)
        {
        }

        /// <summary>
        /// 左边界面初始化函数
        /// </summary>
        /// <param name="pLeftControl"></param>
        public void CreateLeftView(Control pLeftControl)
        {

        }



        /// <summary>
        /// 底部界面初始化函数
        /// </summary>
        /// <param name="pBottomControl"></param>
        public void CreateBottomView(Control pBottomControl)
        {

        }


        /// <summary>
        /// Like the other view hooks, this creates nothing, so the plugin adds no controls to any
        /// panel.
        /// </summary>
        public void CreateActiveView(Control pActiveControl)
        {

        }

        /// <summary>
        /// 显示主界面数据
        /// </summary>
        public void OnShowMainView()
        {

        }


        /// <summary>
        /// 显示底部界面数据
        /// </summary>
        public void OnShowBottomView()
        {
            

        }


        /// <summary>
        /// 显示左边界面数据
        /// </summary>
        public void OnShowLeftView(int width = 282)
        {

        }

        /// <summary>
        /// 插件界面是否强制收缩
        /// </summary>
        public bool IsForceFold
        {
            get
            {
                // The plugin never forces its panels to fold, which matches the two collapse flags
                // above that also return false.
                return false;
            }
        }


        /// <summary>
        /// 外部调用插件初始化函数
        /// </summary>
        public void OnInitFunction()
        { }

        /// <summary>
        /// 插件图标
        /// </summary>
        public Image PluginImage
        {
            // All four image properties return null, so the plugin supplies no icon for any state.
            get { return null; }
        }

        public Image PluginImageSelect
        {
            get { return null; }
        }

        public Image PluginImageMoveOn
        {
            get
            {
                return null;
            }
        }

        public Icon PluginPopUpImage
        {
            get { return null; }
        }
    }
}

/*
 * Builds a history-track screen for a plugin host by putting a map control in the center panel, a
 * query control in the left panel and a record control in the bottom panel. The host calls the
 * Create*View methods to build these controls, and each one is passed to one shared
 * HistoryBusinessSink. The OnShow* methods show or hide the children of each host panel by their
 * Name. A panel field stays null until its Create*View method has run, so that method must come
 * before the matching OnShow* call. Fixed properties supply the plugin's name, localized text,
 * order, fold flags and images.
 */
using System.Windows.Forms;
using MessageCenter;
using MapPlugin;

namespace HistoryTrackPlugin
{
    public class HistoryTrackPlugin:ComPlugin.IComPlugin
    {
        //主界面
        private Control _pCenterView;
        //左菜单
        private Control _pQueryView;
        //下边框
        private Control _pBottomView;

        private UCMapControl _pUCMapControl;
        private UCRecordControl _pUCRecordControl;
        private UCQueryControl _pUCQueryControl;
        
        /// <summary>
        /// This one sink receives each view control as it is created, and OnShowLeftView also
        /// notifies it.
        /// </summary>
        private HistoryBusinessSink _pHistoryBusinessSink;


        ///<summary>
        ///类的构造函数
        ///</summary>
        public HistoryTrackPlugin()
        {
            // The sink is created in the constructor so the Set*Control calls have a target
            // whichever Create*View method the host calls first.
            _pHistoryBusinessSink = new HistoryBusinessSink();
        }

        ///<summary>
        ///类的析构函数
        ///</summary>
        ~HistoryTrackPlugin()
        {

        }

        ///<summary>
        ///当菜单被点击时调用
        ///</summary>
        public void OnBringToFront()
        {
        }

        #region/*插件的属性*/
        ///<summary>
        ///获得功能（菜单）的名称
        ///</summary>
        public string GetPluginName
        {
            get
            {
                // OnShowMainView compares center-panel child names against this value, so changing
                // it changes which center control stays visible.
                return "HistoryTrack";
            }
        }

        ///<summary>
        ///获得功能（菜单）的文字
        ///</summary>
        public string GetPluginText
        {
            get
            {
                // The display text comes from the language lookup under this key rather than from
                // a fixed string.
                return GlobalHistoryTrack.GetInstance.GetLanguageName("HistoryTrackPlugin_Text");
            }
        }

        ///<summary>
        ///获得功能（菜单）的排序号
        ///</summary>
        public int SortNum
        {
            get
            {
                return 5;
            }
        }

        ///<summary>
        ///返回功能左边栏是否收缩
        ///</summary>
        public bool LeftCollapsed
        {
            get
            {
                return false;
            }
        }

        ///<summary>
        ///返回功能下边栏是否收缩
        ///</summary>
        public bool RightBottomCollapsed
        {
            get
            {
                return false;
            }
        }
        #endregion

        ///<summary>
        ///生成主界面
        ///</summary>
        ///<param name="pCenterControl">主界面控件pCenterControl</param>
        public void CreateMainView(Control pCenterControl)
        {

            _pCenterView = pCenterControl;
            _pUCMapControl = new UCMapControl();
            _pUCMapControl.Dock = DockStyle.Fill;
            _pCenterView.Controls.Add(_pUCMapControl);
            // The sink gets the same map instance that was just added to the panel.
            _pHistoryBusinessSink.SetMapControl(_pUCMapControl);
        }

        ///<summary>
        ///生成左边栏的界面
        ///</summary>
        ///<param name="pLeftControl">左边栏的界面</param>
        public void CreateLeftView(Control pLeftControl)
        {
            _pQueryView = pLeftControl;
            _pUCQueryControl = new UCQueryControl();
            // Docked Right instead of Fill, so it sits along the right edge of the left panel and
            // leaves room for other children.
            _pUCQueryControl.Dock = DockStyle.Right;
            _pQueryView.Controls.Add(_pUCQueryControl);
            _pHistoryBusinessSink.SetQueryControl(_pUCQueryControl);
        }

        ///<summary>
        ///生成下边栏的界面
        ///</summary>
        ///<param name="pBottomControl">下边栏的界面</param>
        public void CreateBottomView(Control pBottomControl)
        {
            _pBottomView = pBottomControl;
            _pUCRecordControl = new UCRecordControl();
            _pUCRecordControl.Dock = DockStyle.Fill;
            _pBottomView.Controls.Add(_pUCRecordControl);
            _pHistoryBusinessSink.SetRecordControl(_pUCRecordControl);
        }


        public void CreateActiveView(System.Windows.Forms.Control pActiveControl)
        { 

        }

        ///<summary>
        ///显示主界面
        ///</summary>
        public void OnShowMainView()
        {
            // Only a child named "HistoryTrack" stays visible, and every other child in the shared
            // center panel is hidden. If CreateMainView has not run, _pCenterView is null and this
            // loop throws.
            foreach (Control pControl in _pCenterView.Controls)
            {
                if (pControl.Name == this.GetPluginName)
                {
                    pControl.Visible = true;
                }
                else
                {
                    pControl.Visible = false;
                }
            }
        }

        ///<summary>
        ///显示界面的最下边栏
        ///</summary>
        public void OnShowBottomView()
        {
            foreach (Control pControl in _pBottomView.Controls)
            {
                // Only the child named "RecordControl" stays visible, and every other bottom-panel
                // child is hidden.
                if (pControl.Name == "RecordControl")
                {
                    pControl.Visible = true;
                }
                else
                {
                    pControl.Visible = false;
                }
            }
        }

        ///<summary>
        ///显示左边栏
        ///</summary>
        public void OnShowLeftView(int width = 282)
        {
            foreach (Control pControl in _pQueryView.Controls)
            {
                // Both "QueryControl" and "ResourceTree" stay visible, so a resource tree in the
                // same left panel is shown next to the query control.
                if (pControl.Name == "QueryControl" || pControl.Name == "ResourceTree")
                {
                    pControl.Visible = true;
                }
                else
                {
                    pControl.Visible = false;
                }
            }
            // The sink is notified with true only after the left panel's visibility has been set.
            _pHistoryBusinessSink.SendLeftViewBusinessData(true);
        }

        ///<summary>
        ///返回状态栏是否强制收起，不进行自动收起判断
        ///同时也区分右边栏、底边栏、左边栏的状态
        ///例，当回放的查询界面弹出，底边部应处于强制收起状态即必须收起；
        ///当回放结果的界面弹出，左边栏应处于强制收起状态即必须收起。
        ///当实时监视的查询界面弹出，底边部可处于非强制收起状态，可以根据拖动的情况自动收起或弹出
        ///</summary>
        public bool IsForceFold
        {
            // This always returns true, so by the description above the host folds the bars
            // instead of judging folding automatically.
            get { return true; }
        }

        public void OnInitFunction()
        { 

        }

        #region 插件图片相关
        public System.Drawing.Image PluginImage
        {
            // The normal, selected and hover images and the popup icon all come from the plugin's
            // Resource class.
            get { return Resource.HistoryTrack; }
        }

        public System.Drawing.Image PluginImageSelect
        {
            get { return Resource.HistoryTrack_select; }
        }

        public System.Drawing.Image PluginImageMoveOn
        {
            get { return Resource.HistoryTrack_on; }
        }

        public System.Drawing.Icon PluginPopUpImage
        {
            get { return Resource.HistoryTrack_all; }
        }
        #endregion
    }
}

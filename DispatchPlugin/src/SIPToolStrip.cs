/*
 * Builds a right-click menu with a single item whose label comes from the language table and whose
 * click is passed on to subscribers as ClickMenuType.SIP_LINE_DG. Callers attach
 * TreeViewContextMenuStrip to a tree control, subscribe to OnClickMenuFunction, and call
 * LanguageChange after a language switch to refresh the item's font and label.
 */
using System;
using System.Windows.Forms;
using BusinessCenter;
using ControlFactroy;
using ClientConfig;

namespace DispatchPlugin
{
    public class SIPToolStrip
    {
        #region 字段
        private ContextMenuStrip TreeViewMenuStrip = null;
        private ToolStripMenuItem TSMI_Call = null;
        /// <summary>
        /// Prefix for log entries; the constructor appends its own name, which gives
        /// "DispatchPlugin.SIPToolStrip.SIPToolStrip".
        /// </summary>
        private string className = "DispatchPlugin.SIPToolStrip.";

        #endregion

        #region 事件回调
        /// <summary>
        /// Raised with the menu type when the item is clicked; when nothing is subscribed, a click
        /// does nothing.
        /// </summary>
        public event Action<ClickMenuType> OnClickMenuFunction = null;
        #endregion

        #region 构造函数
        public SIPToolStrip()
        {
            try
            {
                TreeViewMenuStrip = new ContextMenuStrip();
                TreeViewMenuStrip.Font = AppConfig.GetInstance.LittleFontRegular;

                TSMI_Call = new ToolStripMenuItem();
                TSMI_Call.Name = "TSMI_SIP";
                TSMI_Call.Font = AppConfig.GetInstance.LittleFontRegular;
                TSMI_Call.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_AddToTalkMaster");
                TSMI_Call.Click += new EventHandler(TSMI_Call_Click);

                TreeViewMenuStrip.Items.Add(TSMI_Call);

                TreeViewMenuStrip.Name = "TreeViewMenuStrip";
            }
            catch (Exception ex)
            {
                // Any failure during construction is logged and swallowed, so the object is still
                // created even if the menu was only partly built.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "SIPToolStrip", 0, ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region 监听点击功能菜单
        /// <summary>
        /// 点击菜单项，通过回调通知线路菜单被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TSMI_Call_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
            {
                OnClickMenuFunction(ClickMenuType.SIP_LINE_DG);
            }
        }
        #endregion

        #region 多语言切换
        public void LanguageChange()
        {

            this.TSMI_Call.Font = AppConfig.GetInstance.LittleFontRegular;
            // Re-reads the same key the constructor used, so the label follows the currently
            // selected language.
            this.TSMI_Call.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_AddToTalkMaster");

        }
        #endregion

        #region 发方法
        /// <summary>
        /// 获取 树右键菜单集合
        /// </summary>
        public ContextMenuStrip TreeViewContextMenuStrip
        {
            get
            {
                return TreeViewMenuStrip;
            }
        }


        #endregion
    }
}

/*
 * Builds the right-click menu for a tree view and turns clicks on it into one event that tells
 * subscribers which action was picked. The menu has three items: add to talk group, call, and
 * dispatch. Item texts come from the language table in GlobalDispatch, and fonts come from the app
 * config. The dispatch item also swaps its image while the mouse is over it. Callers attach the
 * strip through the read-only property, can hide the dispatch item by role, and call the language
 * refresh after a language switch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DispatchPlugin
{
    public class DispatcherToolStrip
    {
        #region 系统侧滑界面菜单栏

        //侧滑界面菜单栏
        private ContextMenuStrip TreeViewMenuStrip;   //树形控件菜单

        /// <summary>
        /// 添加到对讲 通话
        /// </summary>
        private ToolStripMenuItem TSMI_Call;

        /// <summary>
        /// 调度
        /// </summary>
        private ToolStripMenuItem TSMI_Dispatcher;

        /// <summary>
        /// 添加到对讲
        /// </summary>
        private ToolStripMenuItem TSMI_AddMission;

        #endregion 系统侧滑界面菜单栏

        #region 菜单事件处理

        /// <summary>
        /// Raised with AddToMission, Online or DispatchOnLine depending on the item clicked. With
        /// no subscriber, a click does nothing because every handler checks for null first.
        /// </summary>
        public event Action<BusinessCenter.ClickMenuType> OnClickMenuFunction;

        #endregion 菜单事件处理

        public DispatcherToolStrip()
        {
            #region 树形控件菜单栏

            //侧滑界面菜单栏
            TreeViewMenuStrip = new ContextMenuStrip();
            TSMI_Call = new ToolStripMenuItem();
            TSMI_Call.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            TSMI_Dispatcher = new ToolStripMenuItem();
            TSMI_Dispatcher.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            TSMI_AddMission = new ToolStripMenuItem();
            TSMI_AddMission.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            TreeViewMenuStrip.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            // Display order comes from this array, not from creation order, so add-to-group shows
            // first, then call, then dispatch.
            TreeViewMenuStrip.Items.AddRange(new ToolStripItem[] { TSMI_AddMission, TSMI_Call, TSMI_Dispatcher });
            TreeViewMenuStrip.Name = "TreeViewMenuStrip";

            //添加到对讲组
            TSMI_AddMission.Name = "TSMI_AddMission";
            TSMI_AddMission.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_AddToTalkMaster");
            TSMI_AddMission.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            TSMI_AddMission.Click += new System.EventHandler(TSMI_AddMission_Click);

            //通话
            TSMI_Call.Name = "TSMI_Online";
            TSMI_Call.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_Call");
            TSMI_Call.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;

            //调度
            TSMI_Dispatcher.Name = "TSMI_Dispatcher";
            TSMI_Dispatcher.Image = Resource.msg;
            // These two handlers work as a pair: the image switches to the highlighted one on move
            // and back to the plain one on leave.
            TSMI_Dispatcher.MouseLeave += new EventHandler(TSMI_Dispatcher_MouseLeave);
            TSMI_Dispatcher.MouseMove += new MouseEventHandler(TSMI_Dispatcher_MouseMove);
            TSMI_Dispatcher.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_Dispatcher_Disconnect");
            TSMI_Dispatcher.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;

            // Call and dispatch get their Click handlers here, while add-to-group was wired above.
            TSMI_Call.Click += new EventHandler(TSMI_Call_Click);
            TSMI_Dispatcher.Click += new EventHandler(TSMI_Dispatcher_Click);

            #endregion 树形控件菜单栏
        }

        /// <summary>
        /// 添加到对讲
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TSMI_AddMission_Click(object sender, EventArgs e)
        {
            // The event is raised straight from the UI thread that handles the menu click.
            if (OnClickMenuFunction != null)
            {
                OnClickMenuFunction(BusinessCenter.ClickMenuType.AddToMission);
            }
        }

        /// <summary>
        /// 调度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TSMI_Dispatcher_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
            {
                OnClickMenuFunction(BusinessCenter.ClickMenuType.DispatchOnLine);
            }
        }

        //通话
        void TSMI_Call_Click(object sender, EventArgs e)
        {
            if (OnClickMenuFunction != null)
            {
                OnClickMenuFunction(BusinessCenter.ClickMenuType.Online);
            }
        }

        void TSMI_Dispatcher_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove fires again and again while hovering, so the same image is set many times.
            // Invalidate makes the item repaint with the new image.
            TSMI_Dispatcher.Image = Resource.msg_select;
            TSMI_Dispatcher.Invalidate();
        }

        void TSMI_Dispatcher_MouseLeave(object sender, EventArgs e)
        {
            TSMI_Dispatcher.Image = Resource.msg;
            TSMI_Dispatcher.Invalidate();
        }

        /// <summary>
        /// Only role 1 hides the dispatch item; any other value, such as 0 or 2, makes it visible
        /// again, so repeated calls toggle it both ways.
        /// </summary>
        public void SetDispatcherRole(int role)
        {
            if (role == 1)
            {
                TSMI_Dispatcher.Visible = false;
                return;
            }
            TSMI_Dispatcher.Visible = true;
        }

        /// <summary>
        /// Returns the same strip instance every time, so settings made on it later act on the menu
        /// already attached.
        /// </summary>
        public ContextMenuStrip TreeViewContextMenuStrip
        {
            get
            {
                return TreeViewMenuStrip;
            }
        }

        /// <summary>
        /// Re-reads every text from the language table and reapplies the font without rebuilding
        /// the items. Any exception is swallowed, so if the second lookup throws, the first item
        /// has the new text and the rest keep the old text.
        /// </summary>
        public void LanguageChange()
        {
            try
            {
                TSMI_AddMission.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_AddToTalkMaster");
                TSMI_AddMission.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
                TSMI_Call.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_Call");
                TSMI_Call.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
                TSMI_Dispatcher.Text = GlobalDispatch.GetInstance.GetLanguageName("ToolStripMenu_Dispatcher_Disconnect");
                TSMI_Dispatcher.Font = ClientConfig.AppConfig.GetInstance.LittleFontRegular;
            }
            catch
            {
            }
        }
    }
}

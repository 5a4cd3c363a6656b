/*
 * Static entry points that build a modal dialog form from text, caption, button set and icon, show
 * it, and return the result the form reports once it closes. The shorter Show overloads fill in
 * the static defaults (empty caption, OK button, information icon) and forward to the
 * four-argument overload. The screen-aware overloads place the form manually, centred on the given
 * screen, and can also set an owner window and keep the form topmost. The last MessageDialogForm
 * created is kept in a static field so Close can dismiss it. The two import variants use local
 * forms, so Close does not reach them.
 */
using System.Windows.Forms;

namespace MsgBox
{
    public class MyMessageBox
    {
        static string defaultCaption = string.Empty;
        static MsgBoxButtons defaultButtons = MsgBoxButtons.OK;
        static MsgBoxIcon defaultIcon = MsgBoxIcon.Information;

        /// <summary>
        /// Each Show overload overwrites this field, and it is not reset after ShowDialog returns,
        /// so it keeps referring to the last dialog shown.
        /// </summary>
        static MessageDialogForm dialogForm = null;//创建一个弹出框实例
        internal static MsgBoxDialogResult result = MsgBoxDialogResult.None;//结果

        //- 弹窗信息  
        public static MsgBoxDialogResult Show(string text)
        {
            return Show(text, defaultCaption, defaultButtons, defaultIcon);
        }
        //- 弹窗信息+标题  
        public static MsgBoxDialogResult Show(string text, string caption)
        {
            return Show(text, caption, defaultButtons, defaultIcon);
        }
        //- 弹窗信息+标题+按钮类型
        public static MsgBoxDialogResult Show(string text, string caption, MsgBoxButtons buttons)
        {
            return Show(text, caption, buttons, defaultIcon);
        }
        //-弹窗信息+标题+按钮类型+图标类型  
        public static MsgBoxDialogResult Show(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
        {
            //- 创建一个弹窗
            dialogForm = new MessageDialogForm(text, caption, buttons, icon);
            // ShowDialog blocks until the form closes, so GetResult is read only after the user
            // has picked a button or the form was otherwise closed.
            dialogForm.ShowDialog();
            return dialogForm.GetResult();
        }
        //-弹窗信息+标题+按钮类型+图标类型  +弹出屏幕Screen
        public static MsgBoxDialogResult Show(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, Screen screen)
        {
            //- 创建一个弹窗
            dialogForm = new MessageDialogForm(text, caption, buttons, icon);
            dialogForm.ShowInTaskbar = false;
            // Manual start position is needed for the Location set below to take effect; with the
            // default start position WinForms would choose its own placement.
            dialogForm.StartPosition = FormStartPosition.Manual;
            // Centring example: for a 1920x1080 screen with Left 1920 and Top 0 and a 400x200
            // form, h = 1520 and y = 880, giving a Location of (1920 + 760, 0 + 440) = (2680,
            // 440). Integer division drops an odd pixel. A form larger than the screen gives
            // negative offsets and starts left of or above the screen edge.
            int x, y, h;
            x = screen.Bounds.Left;
            h = screen.Bounds.Width - dialogForm.Width;
            y = screen.Bounds.Height - dialogForm.Height;
            dialogForm.Location = new System.Drawing.Point(x + h / 2, screen.Bounds.Top + y / 2);
            // No owner is passed here, so WinForms treats the currently active window as the
            // owner.
            dialogForm.ShowDialog();
            return dialogForm.GetResult();
        }

        //-弹窗信息+标题+按钮类型+图标类型  +弹出屏幕Screen+父窗体
        public static MsgBoxDialogResult Show(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, Screen screen, IWin32Window pWin)
        {
            //- 创建一个弹窗
            dialogForm = new MessageDialogForm(text, caption, buttons, icon);
            dialogForm.ShowInTaskbar = false;
            dialogForm.StartPosition = FormStartPosition.Manual;
            int x, y, h;
            x = screen.Bounds.Left;
            h = screen.Bounds.Width - dialogForm.Width;
            y = screen.Bounds.Height - dialogForm.Height;
            dialogForm.Location = new System.Drawing.Point(x + h / 2, screen.Bounds.Top + y / 2);
            // Passing pWin makes it the owner, so the dialog stays above that window and blocks
            // input to it until closed.
            dialogForm.ShowDialog(pWin);
            return dialogForm.GetResult();
        }
        //-弹窗信息+标题+按钮类型+图标类型  +弹出屏幕Screen+父窗体+信息框弹出时是否是最顶层
        public static MsgBoxDialogResult Show(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, Screen screen, IWin32Window pWin, bool isTop)
        {
            //- 创建一个弹窗
            dialogForm = new MessageDialogForm(text, caption, buttons, icon);
            dialogForm.ShowInTaskbar = false;
            dialogForm.StartPosition = FormStartPosition.Manual;
            int x, y, h;
            x = screen.Bounds.Left;
            h = screen.Bounds.Width - dialogForm.Width;
            y = screen.Bounds.Height - dialogForm.Height;
            dialogForm.Location = new System.Drawing.Point(x + h / 2, screen.Bounds.Top + y / 2);
            // TopMost keeps the form above every non-topmost window, not only above its owner.
            dialogForm.TopMost = isTop;
            dialogForm.ShowDialog(pWin);
            return dialogForm.GetResult();
        }

        /// <summary>
        /// 显示导入模组信息
        /// </summary>
        /// <param name="caption">标题</param>
        /// <param name="buttons">提示框按钮</param>
        /// <param name="icon">提示框图标的</param>
        /// <param name="screen">显示的界面</param>
        /// <param name="pWin">父窗口</param>
        public static MsgBoxDialogResult ShowImportModelInfo(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, Screen screen, IWin32Window pWin, bool isTop)
        {
            //- 创建一个弹窗
            MsgDialogImportModelInfo dialogForm = new MsgDialogImportModelInfo(text, caption, buttons, icon);
            dialogForm.ShowInTaskbar = false;
            dialogForm.StartPosition = FormStartPosition.Manual;
            int x, y, h;
            x = screen.Bounds.Left;
            h = screen.Bounds.Width - dialogForm.Width;
            y = screen.Bounds.Height - dialogForm.Height;
            dialogForm.Location = new System.Drawing.Point(x + h / 2, screen.Bounds.Top + y / 2);
            dialogForm.TopMost = isTop;
            dialogForm.ShowDialog(pWin);
            return dialogForm.GetResult();
        }
        /// <summary>
        /// 显示导入信息
        /// </summary>
        /// <param name="dt">导入信息</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">提示框按钮</param>
        /// <param name="icon">提示框图标的</param>
        /// <param name="screen">显示的界面</param>
        /// <param name="pWin">父窗口</param>
        public static MsgBoxDialogResult ShowImportMsg(System.Data.DataTable dt, string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, Screen screen, IWin32Window pWin, bool isTop)
        {
            //- 创建一个弹窗
            MessageImportMsgForm dialogForm = new MessageImportMsgForm(dt, text, caption, buttons, icon);
            dialogForm.ShowInTaskbar = false;
            dialogForm.StartPosition = FormStartPosition.Manual;
            int x, y, h;
            x = screen.Bounds.Left;
            h = screen.Bounds.Width - dialogForm.Width;
            y = screen.Bounds.Height - dialogForm.Height;
            dialogForm.Location = new System.Drawing.Point(x + h / 2, screen.Bounds.Top + y / 2);
            dialogForm.TopMost = isTop;
            dialogForm.ShowDialog(pWin);
            return dialogForm.GetResult();
        }
        public static void Close()
        {
            // The null check only covers a call made before any Show overload has run. After that
            // the field still holds the last dialog, even once it has closed.
            if (dialogForm != null)
            {
                dialogForm.Close();
            }
        }
    }
}

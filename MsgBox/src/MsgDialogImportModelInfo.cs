using System.Drawing;

namespace MsgBox
{
    /// <summary>
    /// The message box that explains the import template: a larger text area.
    /// </summary>
    public class MsgDialogImportModelInfo : MessageDialogForm
    {
        public MsgDialogImportModelInfo(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
            : base(text, caption, buttons, icon)
        {
            ClientSize = new Size(520, 320);
        }
    }
}

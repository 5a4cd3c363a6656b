using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MsgBox
{
    /// <summary>
    /// The message box that lists the rows of an import (e.g. the rows refused) under its text.
    /// </summary>
    public class MessageImportMsgForm : MessageDialogForm
    {
        public MessageImportMsgForm(DataTable dt, string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
            : base(text, caption, buttons, icon)
        {
            ClientSize = new Size(560, 360);
            lblText.Dock = DockStyle.Top;
            lblText.Height = 40;
            DataGridView dgvRows = new DataGridView();
            dgvRows.ReadOnly = true;
            dgvRows.AllowUserToAddRows = false;
            dgvRows.Dock = DockStyle.Fill;
            dgvRows.DataSource = dt;
            Controls.Add(dgvRows);
            dgvRows.BringToFront();
        }
    }
}

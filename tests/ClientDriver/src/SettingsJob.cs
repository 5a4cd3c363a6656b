using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ClientDriver
{
    /// <summary>
    /// The settings job (<c>ClientDriver.exe settings port user password account</c>): logged in,
    /// the Configuration tab, its Accounts page, Add, the new account (its user name, password and
    /// display name all <c>account</c>), Save; prints the user names the list then shows, and
    /// before, the columns (header=width) the list shows on the first page and on the Accounts page.
    /// </summary>
    internal static partial class Program
    {
        private static void RunSettings()
        {
            Form main = LogIn();
            Click(main, "tabConfiguration");
            Thread.Sleep(500);
            DataGridView list = (DataGridView)UI(main, () => Find(main, "dgvList"));
            Say("first columns: " + Columns(main, list));
            Control users = UI(main, () => Find(main, "pnlUsers"));
            UI(main, () => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(users, new object[] { EventArgs.Empty }));
            Thread.Sleep(500);
            Say("accounts columns: " + Columns(main, list));
            Click(main, "mybtnAdd");
            Thread.Sleep(500);
            foreach (string box in new[] { "txtUserName", "txtPassword", "txtRePassword", "txtDisplayName" })
            {
                Set(main, box, _args[4]);
            }
            Click(main, "mybtnSave");
            DataGridView accounts = (DataGridView)UI(main, () => Find(main, "dgvList"));
            DateTime until = DateTime.Now.AddSeconds(15);
            string names = string.Empty;
            while (DateTime.Now < until && !names.Split(',').Contains(_args[4]))
            {
                Thread.Sleep(200);
                names = UI(main, () => string.Join(",", accounts.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value)));
            }
            Say("accounts: " + names);
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        private static string Columns(Form main, DataGridView list)
        {
            return UI(main, () => string.Join(",", list.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText + "=" + c.Width)));
        }
    }
}

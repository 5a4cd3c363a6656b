using System.Windows.Forms;
using BasicDataContainer;

namespace ClientDriver
{
    /// <summary>
    /// The call ID job (<c>ClientDriver.exe callid port user password used good</c>): logged in,
    /// the menu's Change call ID, Save with the field empty, then with <c>used</c>, then with
    /// <c>good</c>; prints the result line after each, whether the form closed and the account's
    /// call ID.
    /// </summary>
    internal static partial class Program
    {
        private static void RunCallId()
        {
            Form main = LogIn();
            ClickLater(main, MenuItem(main, "TSMI_ChangeCallID"));
            Form form = WaitForm("ManageCallIDFrm", 10);
            string info = string.Empty;
            foreach (string[] step in new[] { new[] { "empty", "" }, new[] { "used", _args[4] }, new[] { "good", _args[5] } })
            {
                Set(form, "txtNewCallID", step[1]);
                Click(form, "btnSure");
                string before = info;
                info = WaitText(form, "lblInfo", t => t.Length > 0 && t != before);
                Say(step[0] + ": " + info);
            }
            Say("closed: " + WaitGone(form, 15));
            Say("call id: " + EquipmentList.GetIntance.UserAccountInfo.GetCallID());
            main.BeginInvoke(new MethodInvoker(main.Close));
        }
    }
}

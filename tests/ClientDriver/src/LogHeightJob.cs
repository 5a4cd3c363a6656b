using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;

namespace ClientDriver
{
    /// <summary>
    /// The log height job (<c>ClientDriver.exe logheight port user password modules</c>, modules:
    /// the test's licence, comma-separated, with the dispatch and history track modules): logged
    /// in, prints the bottom panel's height on the Dispatch tab, on the HistoryTrack tab (once its
    /// list has set it) and on the Dispatch tab again, straight from the HistoryTrack tab and then
    /// by way of the HistoryTrack and Reporting tabs.
    /// </summary>
    internal static partial class Program
    {
        private static void RunLogHeight()
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            Control bottom = UI(main, () => Find(main, "pnlBottom"));
            int dispatch = UI(main, () => bottom.Height);
            Say("dispatch: " + dispatch);
            Click(main, "tabHistoryTrack");
            DateTime until = DateTime.Now.AddSeconds(15);
            while (UI(main, () => bottom.Height) == dispatch && DateTime.Now < until)
            {
                Thread.Sleep(100);
            }
            Say("history: " + UI(main, () => bottom.Height));
            Click(main, "tabDispatch");
            Thread.Sleep(1000);
            Say("dispatch again: " + UI(main, () => bottom.Height));
            Click(main, "tabHistoryTrack");
            Thread.Sleep(1000);
            Click(main, "tabReporting");
            Thread.Sleep(1000);
            Click(main, "tabDispatch");
            Thread.Sleep(1000);
            Say("dispatch after reports: " + UI(main, () => bottom.Height));
            main.BeginInvoke(new MethodInvoker(main.Close));
        }
    }
}

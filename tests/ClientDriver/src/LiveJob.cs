using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BasicDataContainer;
using DispatchPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The live job (<c>ClientDriver.exe live port user password modules</c>, modules: the test's
    /// licence, comma-separated): logged in, the event log's GPS Events view chosen, and for 90 s,
    /// while the test makes things happen, prints what changes: the dispatch tree's Dispatchers
    /// list (dispatchers:, their names), the GPS Events view's rows (gps:, name and text of each)
    /// and the log's newest event (newest:, its name and text).
    /// </summary>
    internal static partial class Program
    {
        private static void RunLive()
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            DispatcherTreeView dispatchers = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<DispatcherTreeView>().First());
            DataGridView events = UI(main, () => (DataGridView)Find(main, "dgvLogEvent"));
            Click(main, "btnGpsEvent");
            string[] last = new string[3];
            DateTime until = DateTime.Now.AddSeconds(90);
            while (DateTime.Now < until)
            {
                string[] now = UI(main, () => new[]
                {
                    "dispatchers: " + string.Join(",", dispatchers.DispatcherList.Values.Select(d => d.EquipmentName).OrderBy(n => n)),
                    "gps: " + string.Join(";", events.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value + " " + r.Cells["Content"].Value)),
                    "newest: " + string.Join("", ((DataTable)events.DataSource).Rows.Cast<DataRow>().Take(1).Select(r => r["Name"] + " " + r["Content"]))
                });
                for (int i = 0; i < now.Length; i++)
                {
                    if (now[i] != last[i])
                    {
                        Say(now[i]);
                        last[i] = now[i];
                    }
                }
                Thread.Sleep(200);
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }
    }
}

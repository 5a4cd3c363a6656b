using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BasicDataContainer;
using BusinessCenter;
using ControlFactroy;
using DispatchPlugin;
using HistoryTrackPlugin;
using MapPlugin;

namespace ClientDriver
{
    /// <summary>
    /// The history job (<c>ClientDriver.exe history port user password modules step [file]</c>,
    /// modules: the test's licence, comma-separated): logged in with the history track, dispatch
    /// and GPS modules, "track history" of radio 2001 (2003 for nodata) from the dispatch tree's
    /// menu, the time range 2025-01-01 07:00 to 09:00 (reversed for reversed) in the query panel,
    /// Query, then one step on the History tab, as a person works it.
    /// query: prints the tab shown, the radio, the grid's rows and the result, then the pixels of
    /// the track's colour on the map after "whole".
    /// play: plays, pauses, plays on slowest, then fastest, stops and plays to the end; prints
    /// the rows played at each step, the position shown, the map's centre and the line's pixels.
    /// nodata, reversed: prints the notice and the rows.
    /// export: the export menu's CSV, then HTML; prints the files' lines.
    /// kml: the map tool bar's KML button, the file named [file] in the save dialog; prints the
    /// placemarks of the file.
    /// </summary>
    internal static partial class Program
    {
        private static void RunHistory(string step)
        {
            LicenseInfo.GetIntance.AppendModule(_args[4].Split(',').ToList());
            Form main = LogIn();
            int radioId = step == "nodata" ? 2003 : 2001;
            IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(radioId);

            // the dispatch tree's menu of the radio: "track history"
            MasterTreeView masters = UI(main, () => Descendants(Find(main, "ResourceTree")).OfType<MasterTreeView>().First());
            string radioGuid = radio.GetEquipmentGUID();
            string masterGuid = UI(main, () => { string g; masters.GetMasterTreeRadioNode(radioGuid, out g); return g; });
            if (!UI(main, () => masters.DrawMasterNodeList[masterGuid].IsExpand))
            {
                ClickRow(masters, MouseButtons.Left, () => masters.DrawMasterNodeList[masterGuid].DrawBounds);
            }
            ClickRow(masters, MouseButtons.Right, () => masters.DrawMasterNodeList[masterGuid].GetRadioNodeList()[radioGuid].DrawBounds);
            ContextMenuStrip menu = UI(main, () => masters.ContextMenuStrip);
            UI(main, () => { menu.Show(masters, 20, 20); menu.Items["ToolStripMenu_TrackingHistory"].PerformClick(); return 0; });

            Control query = UI(main, () => Find(main, "QueryControl"));
            string shown = string.Format("{0}({1})", radio.GetEquipmentName(), radioId);
            HistoryWait(() => UI(main, () => query.Visible && ((ComBoxControl)query.Controls["cbxRadio"]).TxtContent == shown));
            Say("shown: " + UI(main, () => Find(main, "HistoryTrack").Visible && Find(main, "RecordControl").Visible && !Find(main, "Dispatch").Visible));
            Say("radio: " + shown);

            DateTime start = new DateTime(2025, 1, 1, 7, 0, 0);
            DateTime end = new DateTime(2025, 1, 1, 9, 0, 0);
            UI(main, () =>
            {
                ((DateTimePickerText)query.Controls["dtStart"]).SetValue(step == "reversed" ? end : start);
                ((DateTimePickerText)query.Controls["dtEnd"]).SetValue(step == "reversed" ? start : end);
                return 0;
            });
            DataGridView grid = UI(main, () => (DataGridView)Find(main, "dgvTrackRecord"));
            Button btnQuery = UI(main, () => (Button)query.Controls["btnQuery"]);
            ClickLater(main, btnQuery);
            if (step == "nodata" || step == "reversed")
            {
                Form tip = WaitForm("TipsNormalForm", 30);
                Say("tip: " + UI(main, () => (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip)));
                Thread.Sleep(2000);
                Say("rows: " + UI(main, () => grid.Rows.Count));
                main.BeginInvoke(new MethodInvoker(main.Close));
                return;
            }
            // the query panel has the answer, then the grid
            HistoryWait(() => UI(main, () => btnQuery.Enabled && grid.Rows.Count > 0));
            Thread.Sleep(500);
            Control mapView = UI(main, () => Find(main, "HistoryTrack"));
            IMapPlugin map = UI(main, () => Descendants(mapView).OfType<IMapPlugin>().First());

            switch (step)
            {
                case "query":
                    Say("rows: " + UI(main, () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "@" + r.Cells[2].Value))));
                    Say("result: " + UI(main, () => query.Controls["lblResult"].Text));
                    HistoryClick(main, query, "btnAllTrack");
                    UI(main, () => { map.MapControl_SetCenterPoint(16.365, 48.207); map.MapControl_SetMapZoom(15); return 0; });
                    Say("line: " + HistoryPixels(main, mapView, map));
                    break;
                case "play":
                    UI(main, () => map.MapControl_SetMapZoom(16));
                    HistorySpeed(main, query, 0);
                    HistoryClick(main, query, "btnPlay");
                    HistoryWait(() => HistoryRow(main, grid) >= 2);
                    HistoryClick(main, query, "btnPause");
                    Thread.Sleep(500);
                    int paused = HistoryRow(main, grid);
                    Thread.Sleep(700);
                    Say("paused: " + paused + " " + HistoryRow(main, grid));
                    Say("node: " + UI(main, () => query.Controls["lblNode"].Text.Replace("\n", "/")));
                    GPSNode node = UI(main, () => ((UCRecordControl)Find(main, "RecordControl"))._resultGPSNodeList[paused]);
                    Say("position: " + node.Longitude.ToString("0.0000") + "p" + node.Latitude.ToString("0.0000"));
                    string[] centre = UI(main, () => map.MapControl_GetCenterPoint()).Split('p');
                    Say("centre: " + double.Parse(centre[0]).ToString("0.0000") + "p" + double.Parse(centre[1]).ToString("0.0000"));
                    Say("line: " + HistoryPixels(main, mapView, map));

                    // slowest: two seconds a position; prints the first row played on and the
                    // milliseconds from Play to the second
                    HistorySpeed(main, query, 153);
                    DateTime played = DateTime.Now;
                    HistoryClick(main, query, "btnPlay");
                    int resumed = -1;
                    HistoryWait(() => (resumed = HistoryRow(main, grid)) != paused);
                    HistoryWait(() => HistoryRow(main, grid) > resumed);
                    Say("slow: " + resumed + " " + (int)(DateTime.Now - played).TotalMilliseconds);
                    // fastest again from the next position on
                    HistorySpeed(main, query, 0);
                    HistoryWait(() => HistoryRow(main, grid) >= Math.Min(resumed + 3, 7));

                    HistoryClick(main, query, "btnStop");
                    Thread.Sleep(300);
                    Say("stopped line: " + HistoryPixels(main, mapView, map));
                    HistoryClick(main, query, "btnPlay");
                    HistoryWait(() => HistoryRow(main, grid) <= 1);
                    Say("restarted: " + HistoryRow(main, grid));
                    HistoryWait(() => UI(main, () => query.Controls["btnPlay"].Enabled));
                    Say("end: " + HistoryRow(main, grid) + " " + UI(main, () => query.Controls["btnStop"].Enabled));
                    break;
                case "export":
                    string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calviria", "Evvevik_Client");
                    foreach (string item in new[] { "TSMI_CSV", "TSMI_HTML" })
                    {
                        string file = Path.Combine(folder, item == "TSMI_CSV" ? "tempCsvhyt.csv" : "tempHtmlhyt.html");
                        UI(main, () =>
                        {
                            ((Button)query.Controls["btnExport"]).PerformClick();
                            object strip = typeof(UCQueryControl).GetField("_exportMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(query);
                            ((ToolStripMenuItem)typeof(ExportMenuStrip).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(strip)).PerformClick();
                            return 0;
                        });
                        // the export button is offered again when the export has ended
                        HistoryWait(() => UI(main, () => query.Controls["btnExport"].Enabled) && File.Exists(file));
                        foreach (string line in File.ReadAllLines(file, item == "TSMI_CSV" ? Encoding.Unicode : Encoding.UTF8))
                        {
                            Say((item == "TSMI_CSV" ? "csv: " : "html: ") + line);
                        }
                    }
                    Say("result: " + UI(main, () => query.Controls["lblResult"].Text));
                    break;
                case "kml":
                    MyButton export = UI(main, () => (MyButton)Descendants(mapView).First(c => c.Name == "MapTool_ExportKML"));
                    ClickLater(main, export);
                    Form dialog = WaitForm("DialogForm", 30);
                    UI(dialog, () =>
                    {
                        Descendants(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = _args[6];
                        Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                        return 0;
                    });
                    HistoryWait(() => File.Exists(_args[6]) && new FileInfo(_args[6]).Length > 0);
                    Thread.Sleep(500);
                    XmlDocument kml = new XmlDocument();
                    kml.Load(_args[6]);
                    Say("placemarks: " + string.Join(";", kml.GetElementsByTagName("Placemark").Cast<XmlElement>()
                        .Select(p => p["name"].InnerText + "=" + (p["Point"] ?? p["LineString"])["coordinates"].InnerText.Trim())));
                    break;
            }
            main.BeginInvoke(new MethodInvoker(main.Close));
        }

        private static void HistoryClick(Form main, Control query, string button)
        {
            UI(main, () => { ((Button)query.Controls[button]).PerformClick(); return 0; });
        }

        /// <summary>The grid row of the position played last.</summary>
        private static int HistoryRow(Form main, DataGridView grid)
        {
            return UI(main, () => grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex);
        }

        /// <summary>Drags the speed bar's thumb to x (0: 0.2 s a position, 153: 2.0 s), a few pixels a move.</summary>
        private static void HistorySpeed(Form main, Control query, int x)
        {
            UI(main, () =>
            {
                Control bar = query.Controls["speedProgressBar"];
                Rectangle thumb = (Rectangle)typeof(SpeedProgressBar).GetField("_retSpan", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar);
                bar.Capture = true;
                HistoryMouse(bar, "OnMouseDown", thumb.X + 5);
                for (int at = thumb.X; at != x; )
                {
                    at = Math.Abs(x - at) <= 4 ? x : at + Math.Sign(x - at) * 4;
                    HistoryMouse(bar, "OnMouseMove", at + 5);
                }
                bar.Capture = false;
                return 0;
            });
        }

        private static void HistoryMouse(Control control, string method, int x)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
        }

        /// <summary>Pixels of the track's colour (each query takes the next line colour) on the painted map.</summary>
        private static int HistoryPixels(Form main, Control mapView, IMapPlugin map)
        {
            return UI(main, () =>
            {
                int track = (int)typeof(HistoryTrackPlugin.UCMapControl).GetField("_aimColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mapView);
                Control control = (Control)map;
                int count = 0;
                using (Bitmap screen = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(screen, new Rectangle(0, 0, control.Width, control.Height));
                    for (int x = 0; x < screen.Width; x++)
                    {
                        for (int y = 0; y < screen.Height; y++)
                        {
                            if (screen.GetPixel(x, y).ToArgb() == track)
                            {
                                count++;
                            }
                        }
                    }
                }
                return count;
            });
        }

        private static void HistoryWait(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("history: waited in vain");
                }
                Thread.Sleep(50);
            }
        }
    }
}

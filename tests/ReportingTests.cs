/*
 * Tests the reporting plug-in in this process, hosted in a PluginWindow that the ReportClient
 * fixture builds once and xUnit shares across every test of the class. Tests work the left panel's
 * combos, date pickers and buttons on the UI thread through Window.Ui, the way a user does. They
 * wait for the view's "BingQuery" notices to grow past a count taken before the click, then read
 * the grid's data rows. Because the window is shared, each Query sets the report, range and
 * filters again, but settings such as the app config value one test changes stay for the tests
 * after it. ReportClient also prepares a data file with an extra call, a local wav recording and
 * an opener script placed on PATH.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using ReportingPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reports through their left panel and view, as the user queries, pages, exports
    /// and plays, against the stand-in server's log and alarms.
    /// </summary>
    public class ReportingTests : IClassFixture<ReportingTests.ReportClient>
    {
        /// <summary>
        /// One instance for the whole class, so the report chosen and the page shown carry over
        /// from test to test.
        /// </summary>
        private readonly ReportClient _client;

        public ReportingTests(ReportClient client)
        {
            _client = client;
        }

        /// <summary>
        /// The day that most queries cover.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 6);

        [Fact]
        public void CallLogOfARadio()
        {
            // Ending one second before the next midnight covers exactly one day.
            List<string[]> rows = _client.Query("Call", "treeViewTextCall", Day, Day.AddDays(1).AddSeconds(-1), sender: "2001");

            string[] call = Assert.Single(rows);
            // Only the first six cells are compared; any later visible cells are ignored.
            Assert.Equal(new[] { "1", "Patrol 1(2001)", "Truck 2(2002)", "Private call", "2024-05-06 09:15:00", "00:00:42" }, call.Take(6));
        }

        [Fact]
        public void TextMessagesWithAKeyword()
        {
            // Here the end is the next midnight itself.
            List<string[]> rows = _client.Query("Message", "treeViewTextTM", Day, Day.AddDays(1), keyword: "depot");

            string[] message = Assert.Single(rows);
            Assert.Equal(new[] { "1", "Truck 2(2002)", "disp(9002)", "2024-05-06 12:00:00", "Arrived at the depot", "Private" }, message);
        }

        [Fact]
        public void StatusTelemetryAndAllRecords()
        {
            List<string[]> status = _client.Query("RRS", "treeViewTextStaus", Day, Day.AddDays(1));
            // Cell 3 is the status and cell 1 the radio: two status records of the same radio,
            // online then offline.
            Assert.Equal(new[] { "Online", "Offline" }, status.Select(r => r[3]));
            Assert.All(status, r => Assert.Equal("Patrol 3(2003)", r[1]));

            string[] telemetry = Assert.Single(_client.Query("Telemetry", "treeViewTextTelemetry", Day, Day.AddDays(1)));
            // Skip(1) drops the serial; the last cells after position 7 hold the input state and
            // the control's text.
            Assert.Equal(new[] { "Patrol 1(2001)", "2024-05-06 14:00:00", "2024-05-06 13:59:50", "E:16.369", "N:48.21" }, telemetry.Skip(1).Take(5));
            Assert.Equal(new[] { "VIO2 on", "Gate open" }, telemetry.Skip(7));

            // Twelve hours less a second limits the list to the morning's four records, in the
            // listed order.
            List<string[]> all = _client.Query("All", "treeViewTextAll", Day, Day.AddHours(12).AddSeconds(-1));
            Assert.Equal(new[] { "[disp] called [Patrol 1]", "[Patrol 3] called [Talkgroup 101]", "[Patrol 1] called [Truck 2]", "[admin] logged in" },
                all.Select(r => r[3]));
        }

        [Fact]
        public void PagesOfAReport()
        {
            // 9 records that day, 5 to a page: 2 pages, the second with 4
            Assert.Equal(5, _client.PageSize("All"));
            List<string[]> first = _client.Query("All", "treeViewTextAll", Day, Day.AddDays(1));
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, first.Select(r => r[0]));
            // The labels read "/2" and "9": 9 records at 5 a page need 2 pages.
            Assert.Equal(new[] { "/2", "9" }, _client.Pager());

            List<string[]> second = _client.Page("btnNext");
            Assert.Equal(new[] { "6", "7", "8", "9" }, second.Select(r => r[0]));
            // The ninth record's time is the earliest of the day, in cell 2.
            Assert.Equal("2024-05-06 08:00:00", second.Last()[2]);
            // First goes back to the rows of page one.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, _client.Page("btnFirst").Select(r => r[0]));

            // 10 records: the last page is a full one
            _client.Query("All", "treeViewTextAll", Day, Day.AddDays(3));
            Assert.Equal(new[] { "/2", "10" }, _client.Pager());
            // Last loads the full second page, records 6 to 10.
            Assert.Equal(new[] { "6", "7", "8", "9", "10" }, _client.Page("btnLast").Select(r => r[0]));
        }

        [Fact]
        public void GeofenceAlarms()
        {
            List<string[]> both = _client.Query("RegionAlarm", "treeViewTextAlarm", Day, Day.AddDays(1));
            // Cell 4 is the description; the leave is listed before the entry.
            Assert.Equal(new[] { "[Patrol 1] left [Harbour zone]", "[Patrol 1] entered [Harbour zone]" }, both.Select(r => r[4]));

            // Over three days and filtered to entries by 2002, a single alarm remains.
            string[] entering = Assert.Single(_client.Query("RegionAlarm", "treeViewTextAlarm", Day, Day.AddDays(3), alarmType: "txtAlarmtypeIn", sender: "2002"));
            Assert.Equal(new[] { "Truck 2(2002)", "2024-05-07 07:10:00", "Depot" }, entering.Skip(1).Take(3));
        }

        [Fact]
        public void EmergencyAlarms()
        {
            // The alarm opened in this run must be printed by the server before the query, or it
            // would be missing from the list.
            _client.Window.Server.Console("emergency 2003");
            PluginWindow.WaitFor(() => _client.Window.Server.Printed("emergency 2003"));

            // The range runs from the day before Day up to a minute past now, so both the data
            // file's alarms and this run's alarm fall inside it.
            List<string[]> rows = _client.Query("Emegency", "treeViewTextEmg", new DateTime(2024, 5, 5), DateTime.Now.AddMinutes(1));
            // the open alarm of this run first, then the closed ones of the data file
            Assert.Equal(new[] { "Patrol 3(2003)", "Patrol 1(2001)", "Truck 2(2002)" }, rows.Select(r => r[1]));
            // The open alarm's sixth cell is empty, while the closed one below has every time and
            // handler filled in.
            Assert.Equal("", rows[0][5]);
            Assert.Equal(new[] { "Truck 2(2002)", "2024-05-05 16:20:00", "disp", "2024-05-05 16:21:00", "disp", "2024-05-05 16:25:00" }, rows[2].Skip(1));
        }

        [Fact]
        public void ExportToCsvAndHtmlWritesTheRowsAndOpensTheFile()
        {
            _client.Query("Call", "treeViewTextCall", Day, Day.AddDays(1).AddSeconds(-1), sender: "2001");

            // The CSV is UTF-16 text, tab-separated, with a header line and one line per row.
            string csv = _client.Export("TSMI_CSV", "tempCsvhyt.csv");
            string[] lines = File.ReadAllLines(csv, Encoding.Unicode);
            Assert.Equal(new[] { "No.\tCaller\tCalled\tCall type\tStart time\tDuration", "1\tPatrol 1(2001)\tTruck 2(2002)\tPrivate call\t2024-05-06 09:15:00\t00:00:42" }, lines);
            // the desktop's opener is asked to open it
            PluginWindow.WaitFor(() => File.Exists(_client.Opened) && File.ReadAllText(_client.Opened).Contains(csv));

            // The HTML holds the same header and cells, but not the recording's file name.
            string html = File.ReadAllText(_client.Export("TSMI_HTML", "tempHtmlhyt.html"));
            Assert.Contains("<th  nowrap=false>Caller</th>", html);
            Assert.Contains("<td  >Patrol 1(2001)</td>", html);
            Assert.DoesNotContain("091500_2001_2002.wav", html);
        }

        [Fact]
        public void ExcelExportWithoutExcelWritesCsv()
        {
            _client.Query("Call", "treeViewTextCall", Day, Day.AddDays(1).AddSeconds(-1), sender: "2001");

            // Excel can't be had and CSV is not forced: the export button writes the CSV the code
            // falls back to, and no workbook
            AppConfig.GetInstance.SetAppConfigValue("EnforceExportCsv", "0");
            // A null menu item clicks the Export button itself.
            string csv = _client.Export(null, "tempCsvhyt.csv");
            Assert.Contains("1\tPatrol 1(2001)\tTruck 2(2002)", File.ReadAllText(csv, Encoding.Unicode));
            // No workbook is written to the export folder.
            Assert.False(File.Exists(Path.Combine(ReportClient.ExportFolder, "tempExcelhyt.xls")));
        }

        [Fact]
        public void RecordingOnThisMachinePlaysTheWavFile()
        {
            // Two days after Day, the range holds only the call added by DataFile, whose recording
            // is on this machine.
            _client.Query("Call", "treeViewTextCall", Day.AddDays(2), Day.AddDays(3), sender: "2001");

            _client.Play(0);
            UserControl player = _client.Window.Ui(() => (UserControl)PluginWindow.Field(_client.View, "ucVoicePlay1"));
            // The player's private state reads "Play" once it has started on the file.
            PluginWindow.WaitFor(() => (string)_client.Window.Ui(() => PluginWindow.Field(player, "m_state")) == "Play");
            // The player's label shows the full local path given in the call's MessageData.
            Assert.Equal(_client.Recording, _client.Window.Ui(() => PluginWindow.Find<Label>(player, "lblFileName").Text));
        }

        [Fact]
        public void RecordingOnTheServerIsAskedFor()
        {
            // Deleted first, so the last check cannot be misled by a file left over from an
            // earlier run.
            string downloaded = Path.Combine(Path.GetTempPath(), "091500_2001_2002.wav");
            File.Delete(downloaded);
            _client.Query("Call", "treeViewTextCall", Day, Day.AddDays(1).AddSeconds(-1), sender: "2001");

            _client.Play(0);
            // The server accepts the playback with result "0" and a session id; its end notice and
            // the view's stored session must carry the same id.
            ReportingPluginBusinessRequest accepted = _client.Window.Wait<ReportingPluginBusinessRequest>(d => d.GetCommandName() == "Record playback Response");
            Assert.Equal("0", accepted.GetResult());
            _client.Window.Wait<ReportingPluginBusinessRequest>(d => d.GetCommandName() == "Record Playback End" && d.SessionID == accepted.SessionID);
            Assert.Equal(accepted.SessionID, _client.Window.Ui(() => PluginWindow.Field(_client.View, "_SessionID")));
            // the stand-in sends no audio: nothing to play, the player is given back
            PluginWindow.WaitFor(() => _client.Window.Ui(() => ((Control)PluginWindow.Field(_client.View, "ucVoicePlay1")).Enabled));
            Assert.False(File.Exists(downloaded));
        }

        [Fact]
        public void TimeRangeIsChecked()
        {
            // a start after the end is refused, nothing is asked
            int asked = _client.Asked;
            // The range is set and Query is clicked within one UI call, without the waits Query
            // uses, because no rows are expected.
            _client.Window.Ui(() =>
            {
                _client.SetRange(Day.AddDays(1), Day);
                PluginWindow.Click(PluginWindow.Find<Control>(_client.Left, "btnQuery"));
            });
            Assert.Equal(asked, _client.Asked);
            // The refusal is shown in the left panel's tips form.
            Assert.True(_client.Window.Ui(() => ((Form)PluginWindow.Field(_client.Left, "_tipsFrm")).Visible));

            // an equal start and end is let through
            _client.Query("All", "treeViewTextAll", Day.AddHours(9), Day.AddHours(9));
            // Exactly one more query is handed to the view.
            Assert.Equal(asked + 1, _client.Asked);
        }

        /// <summary>
        /// The reporting plug-in (licensed, with a record server) in a window as the main window
        /// hosts it, 260 pixels high (5 rows a page); the stand-in's data file has one more call,
        /// on 2024-05-08, whose recording is a wav file on this machine.
        /// </summary>
        public sealed class ReportClient : IDisposable
        {
            /// <summary>
            /// The folder under the user's application data where the view writes its export files.
            /// </summary>
            public static readonly string ExportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calviria", "Evvevik_Client");
            public readonly PluginWindow Window;
            /// <summary>
            /// The local recording's path, which is also the extra call's MessageData.
            /// </summary>
            public readonly string Recording;
            /// <summary>Where the stand-in desktop opener writes what it was asked to open.</summary>
            public readonly string Opened;
            public ReportingControl View { get; private set; }
            public ReportingLeftControl Left { get; private set; }
            private readonly string _folder;

            public ReportClient()
            {
                // A new temp folder for each fixture instance, named with a hyphen-free GUID, that
                // holds the recording, the opener script, its notes and the data copy.
                _folder = Path.Combine(Path.GetTempPath(), "h019-reports-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(_folder);
                Recording = Path.Combine(_folder, "100000_2001_2002.wav");
                // At 8000 samples a second, the file holds 16000 bytes of audio data.
                WriteWav(Recording, 8000);
                Opened = Path.Combine(_folder, "opened.txt");
                // xdg-open, as the desktop's opener: it notes the file
                string opener = Path.Combine(_folder, "xdg-open");
                // The script appends its first argument as one line to Opened; chmod runs to
                // completion before it is needed, so the script is executable when the view calls
                // it.
                File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + Opened + "'\n");
                Process.Start(new ProcessStartInfo("chmod", "+x \"" + opener + "\"") { UseShellExecute = false }).WaitForExit();
                // Prepending the folder to PATH with a colon makes xdg-open resolve to this script
                // before any other.
                Environment.SetEnvironmentVariable("PATH", _folder + ":" + Environment.GetEnvironmentVariable("PATH"));

                // The licences are appended before the plug-in is added, and the assertion checks
                // the reporting plug-in is licensed. The form's client height is set before the
                // views are made, since the page size comes from it. The bottom panel shows unless
                // the plug-in collapses it. The views are created, then shown, and View and Left
                // keep the controls the tests drive.
                Window = new PluginWindow(DataFile(), w =>
                {
                    w.AppendLicence("CReportQueryServicePlugin");
                    w.AppendLicence("RecordServer");
                    Assert.True(LicenseInfo.GetIntance.IsExistPlugin("ReportingPlugin"));
                    ReportingPlugin.ReportingPlugin reporting = w.Add(new ReportingPlugin.ReportingPlugin());
                    w.Center.FindForm().ClientSize = new System.Drawing.Size(1200, 260);
                    w.Bottom.Visible = !reporting.RightBottomCollapsed;
                    reporting.CreateMainView(w.Center);
                    reporting.CreateLeftView(w.Left);
                    reporting.OnShowMainView();
                    reporting.OnShowLeftView();
                    View = reporting.myControl;
                    Left = reporting.myControlTree;
                });
            }

            /// <summary>The stand-in's data file with the local recording's call.</summary>
            private string DataFile()
            {
                // Copies the bin folder's ServerData.xml into the temp folder with one more
                // LogNode appended, leaving the bin file unchanged.
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(StandInServer.BinDirectory, "ServerData.xml"));
                XmlElement node = doc.CreateElement("LogNode");
                string[] fields =
                {
                    "GUID", "{5b0c2a40-1d0e-4c41-9a51-0a7f3e2c0100}", "ModuleType", "8", "MessageType", "800", "Severity", "0",
                    "SenderID", "2001", "SenderAlias", "Patrol 1", "ReceiverID", "2002", "ReceiverAlias", "Truck 2",
                    "Text", "2024-05-08 10:00:30", "Datetime", "2024-05-08 10:00:00", "DispStationGUID", "", "DispStationAlias", "",
                    "MessageData", Recording, "CommentAuthor", "", "CommentText", ""
                };
                // The array holds name and value pairs: 30 strings make 15 child elements, each
                // named by an even index and filled from the next.
                for (int i = 0; i < fields.Length; i += 2)
                    node.AppendChild(doc.CreateElement(fields[i])).InnerText = fields[i + 1];
                // The node goes into the root's LogNodeList element, after the nodes already
                // there.
                doc.DocumentElement["LogNodeList"].AppendChild(node);
                string path = Path.Combine(_folder, "ServerData.xml");
                doc.Save(path);
                return path;
            }

            /// <summary>A second of 16-bit mono silence.</summary>
            private static void WriteWav(string path, int samplesPerSecond)
            {
                // 16-bit mono uses 2 bytes a sample, so one second at 8000 samples is 16000 data
                // bytes.
                int dataLength = samplesPerSecond * 2;
                using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
                {
                    writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                    // The RIFF size counts everything after its first 8 bytes: 36 more header
                    // bytes plus the data, 16036 for 8000 samples.
                    writer.Write(36 + dataLength);
                    writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    // The fmt chunk: size 16, format 1 (PCM), 1 channel, the sample rate, the byte
                    // rate (rate × 2), block alignment 2, and 16 bits a sample.
                    writer.Write(16);
                    writer.Write((short)1);
                    writer.Write((short)1);
                    writer.Write(samplesPerSecond);
                    writer.Write(samplesPerSecond * 2);
                    writer.Write((short)2);
                    writer.Write((short)16);
                    writer.Write(Encoding.ASCII.GetBytes("data"));
                    writer.Write(dataLength);
                    // All-zero samples are silence.
                    writer.Write(new byte[dataLength]);
                }
            }

            /// <summary>Queries released by the view (its "BingQuery" notice).</summary>
            public int Released
            {
                // Callers note this count before an action and wait until it grows, so a notice
                // from an earlier query can't satisfy the wait.
                get { return Window.Received<ReportingPluginBusinessRequest>(d => d.GetCommandName() == "BingQuery").Count; }
            }

            /// <summary>Queries the left panel has handed to the view.</summary>
            public int Asked
            {
                // Counts the conditions the left panel has passed on; a refused query leaves it
                // unchanged.
                get { return Window.Received<ReportingPluginBusinessRequest>(d => d.GetCommandName() == "ReportQueryCondition").Count; }
            }

            /// <summary>
            /// As the user: picks the report (the list opens and closes), the time range, the
            /// sender, keyword or alarm type, clicks Query; the rows once the view is done.
            /// </summary>
            public List<string[]> Query(string report, string reportText, DateTime start, DateTime end,
                string sender = "", string keyword = "", string alarmType = null)
            {
                Window.Ui(() =>
                {
                    // The report is matched by its language text, with the report key as the tag;
                    // the height change opens and closes the list, and the wait below confirms the
                    // view took the report.
                    ComBoxControl contents = PluginWindow.Find<ComBoxControl>(Left, "cbxContents");
                    Choose(contents, Lang(reportText), report, "");
                    contents.Height = 100;
                    contents.Height = 24;
                });
                PluginWindow.WaitFor(() => Window.Ui(() => (string)PluginWindow.Field(View, "queryType")) == report);
                // Taken after the report switch and before the click, so only this query's notice
                // ends the wait.
                int released = Released;
                Window.Ui(() =>
                {
                    SetRange(start, end);
                    // Empty filters and a null alarm type leave those combos as they were; the
                    // sender is passed as both the text and the selected id.
                    if (sender.Length > 0)
                        Choose(PluginWindow.Find<ComBoxControl>(Left, "cbxSendID"), sender, "", sender);
                    if (keyword.Length > 0)
                        Choose(PluginWindow.Find<ComBoxControl>(Left, "cmbKeyword"), keyword, "", "");
                    if (alarmType != null)
                        Choose(PluginWindow.Find<ComBoxControl>(Left, "cbxAlarmType"), Lang(alarmType), "", "");
                    PluginWindow.Click(PluginWindow.Find<Control>(Left, "btnQuery"));
                });
                PluginWindow.WaitFor(() => Released > released);
                return Rows();
            }

            public void SetRange(DateTime start, DateTime end)
            {
                // The pickers take any order; Query checks the range only when it is clicked.
                PluginWindow.Find<DateTimePickerText>(Left, "dtStart").SetValue(start);
                PluginWindow.Find<DateTimePickerText>(Left, "dtEnd").SetValue(end);
            }

            /// <summary>A paging button; the rows of the page it loads.</summary>
            public List<string[]> Page(string button)
            {
                int released = Released;
                // The button is looked up in the view by name, and the rows are read once its page
                // has been released.
                Window.Ui(() => PluginWindow.Click(PluginWindow.Find<Control>(View, button)));
                PluginWindow.WaitFor(() => Released > released);
                return Rows();
            }

            /// <summary>The page count and record count labels.</summary>
            public string[] Pager()
            {
                // The page count label and the record count label, in that order.
                return Window.Ui(() => new[] { PluginWindow.Find<Label>(View, "lblPageCount").Text, PluginWindow.Find<Label>(View, "lblRecordCount").Text });
            }

            /// <summary>Rows a page holds for the report, as the view works it out.</summary>
            public int PageSize(string report)
            {
                Window.Ui(() =>
                {
                    ComBoxControl contents = PluginWindow.Find<ComBoxControl>(Left, "cbxContents");
                    // The All report's text is used whatever key is passed, so the view's page
                    // size is read for whichever report it then selects.
                    Choose(contents, Lang("treeViewTextAll"), report, "");
                    contents.Height = 100;
                    contents.Height = 24;
                });
                PluginWindow.WaitFor(() => Window.Ui(() => (string)PluginWindow.Field(View, "queryType")) == report);
                return Window.Ui(() => (int)PluginWindow.Field(View, "_countOfPage"));
            }

            /// <summary>The rows with data (padding rows have no serial).</summary>
            public List<string[]> Rows()
            {
                // Each row becomes its visible cells as strings, with null values turned to empty.
                // Rows whose first cell is empty are padding and are dropped.
                return Window.Ui(() => PluginWindow.Find<DataGridView>(View, "dgvMsgReport").Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Where(c => c.Visible).Select(c => Convert.ToString(c.Value)).ToArray())
                    .Where(r => r[0].Length > 0).ToList());
            }

            /// <summary>
            /// The export menu's item (null: the Export button, Excel); the written file once the
            /// view has released the export and given its buttons back, as the user waits for it
            /// (half a second after the file is written).
            /// </summary>
            public string Export(string menuItem, string fileName)
            {
                // The old file is deleted before the export, so the caller only sees a file
                // written by this one.
                string path = fileName == null ? null : Path.Combine(ExportFolder, fileName);
                if (path != null)
                    File.Delete(path);
                int released = Released;
                Window.Ui(() =>
                {
                    if (menuItem == null)
                    {
                        PluginWindow.Click(PluginWindow.Find<Control>(View, "btnExport"));
                        return;
                    }
                    // A menu item is found as a field of the view's export menu and clicked.
                    object menu = PluginWindow.Field(View, "exportMenuStrip");
                    ((ToolStripMenuItem)PluginWindow.Field(menu, menuItem)).PerformClick();
                });
                if (path != null)
                    PluginWindow.WaitFor(() => Released > released);
                return path;
            }

            /// <summary>Selects the row and clicks the player's play button.</summary>
            public void Play(int row)
            {
                // as a user clicks once the results are shown
                PluginWindow.WaitFor(() => Window.Ui(() => PluginWindow.Find<Control>(View, "btnExport").Enabled));
                Window.Ui(() =>
                {
                    // The current cell is set on column 1 of the row before the play button is
                    // clicked.
                    DataGridView grid = PluginWindow.Find<DataGridView>(View, "dgvMsgReport");
                    grid.CurrentCell = grid.Rows[row].Cells[1];
                    PluginWindow.Click(PluginWindow.Find<Control>(View, "btn_Play"));
                });
            }

            private static void Choose(ComBoxControl box, string text, string tag, string id)
            {
                // The selection is made while TreeDoubleClick is on, as a double click in the
                // combo's tree would, and the flag is turned off again afterwards.
                box.TreeDoubleClick = true;
                box.SetTxtContent(text, tag);
                box.SelectID = id;
                box.TreeDoubleClick = false;
            }

            private static string Lang(string key)
            {
                // The combos show the plug-in's language text, so the report and alarm type are
                // matched by this text rather than by key.
                return AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", key);
            }

            public void Dispose()
            {
                // The window is closed first, then the temp folder and everything written in it
                // are deleted.
                Window.Dispose();
                Directory.Delete(_folder, true);
            }
        }
    }
}

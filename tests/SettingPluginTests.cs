/*
 * Drives the settings plug-in end to end. SettingClient logs in to a StandInServer as admin, hosts
 * the plug-in's views in a Form on the UI thread, and offers helpers that find named controls and
 * click, type, choose or save through them, marshalled with Form.Invoke. Each test opens a page by
 * its left-menu cell and edits through the page's form. It then polls the shared singleton lists
 * (UserAccountList, EquipmentList and the others) with WaitFor until the server's answer has
 * landed, and checks the page's grid as well. Helpers reach private members of Configuration,
 * TipsNormalForm and ExportMenuStrip by reflection to read tips, pick export menu items and run
 * the import checks directly. One SettingClient serves every test in the class, so records some
 * tests create (the audio link, timed message, key) stay for later tests; SettingTabStartupTests
 * instead runs the client in its own process through ClientRun and reads its output lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AdminSetPlugin;
using BasicDataContainer;
using BusinessCenter;
using ClientConfig;
using ControlFactroy;
using DataCenter;
using DispatcherClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings page's jobs: the plug-in hosted in a window as the main window hosts it,
    /// logged in as the administrator of the stand-in server, driven through its buttons, menu
    /// and editors.
    /// </summary>
    [Collection("BusinessCenter")]
    public class SettingPluginTests : IClassFixture<SettingPluginTests.SettingClient>
    {
        /// <summary>
        /// The one client xUnit builds for the whole class and disposes after its last test; every
        /// test drives the same window and server.
        /// </summary>
        private readonly SettingClient _client;

        public SettingPluginTests(SettingClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Add, modify and delete of an account, each checked in the user list, in the grid and by
        /// a separate log-in.
        /// </summary>
        [Fact]
        public void AccountIsAddedRenamedAndDeleted()
        {
            // On the users page the grid's column 1 holds user names and column 2 display names,
            // as the checks below read them.
            _client.OpenPage("pnlUsers");
            _client.Click("mybtnAdd");
            _client.Type("txtUserName", "oper1");
            _client.Type("txtPassword", "secret1");
            _client.Type("txtRePassword", "secret1");
            _client.Type("txtDisplayName", "Operator One");
            _client.Type("txtCallID", "9101");
            _client.Save();
            // Polls until the user list has taken the server's reply; the account object returned
            // is then read directly.
            IUserAccount added = WaitFor(() => Account("oper1"));
            _client.WaitRow(1, "oper1");
            Assert.Equal("Operator One", added.GetDisplayName());
            Assert.Equal("9101", added.GetCallID());

            // the new account logs in
            Assert.Equal("00", SettingClient.LoginStatus(_client.Server.Port, "oper1", "secret1"));

            // Modify loads the selected row into the editor; only the display name is changed, so
            // the stored password must survive the save.
            _client.SelectRow(1, "oper1");
            _client.Click("mybtnModify");
            _client.Type("txtDisplayName", "Operator 1");
            _client.Save();
            // Account is called twice, and the first call guards the second against a null while
            // the list is being reloaded.
            WaitFor(() => Account("oper1") != null && Account("oper1").GetDisplayName() == "Operator 1");
            _client.WaitRow(2, "Operator 1");
            // the password, left as it was, still logs in
            Assert.Equal("00", SettingClient.LoginStatus(_client.Server.Port, "oper1", "secret1"));

            _client.SelectRow(1, "oper1");
            // Deletes the selected row and answers OK in the confirmation dialog.
            _client.DeleteConfirmed();
            WaitFor(() => Account("oper1") == null);
            WaitFor(() => !_client.Column(1).Contains("oper1"));
            // Once the account is gone the server must refuse it, so any status other than "00"
            // passes.
            Assert.NotEqual("00", SettingClient.LoginStatus(_client.Server.Port, "oper1", "secret1"));
        }

        [Fact]
        public void EmptyUserNameIsRefusedInTheForm()
        {
            // Leaving the user name empty must be refused before anything reaches the server.
            _client.OpenPage("pnlUsers");
            // The account count before the refused save, compared with the count after it.
            int accounts = UserAccountList.GetIntance.GetUserAccountList().Count;
            _client.Click("mybtnAdd");
            _client.Type("txtPassword", "secret2");
            _client.Type("txtRePassword", "secret2");
            _client.Type("txtDisplayName", "Nobody");

            // Clicked directly rather than through Save, which would wait for the save bar to
            // close; Tip returns the text of the tip the click opens.
            string tip = _client.Tip(() => _client.Click("mybtnSave"));

            Assert.Equal(Text("RuleUserCode"), tip);
            // A fixed pause, so a request that did go out would have time to change the list
            // before the count is compared.
            Thread.Sleep(500);
            Assert.Equal(accounts, UserAccountList.GetIntance.GetUserAccountList().Count);
            // the form stays open for a correction
            Assert.True(_client.Ui(() => _client.Find("mybtnSave").Enabled));
            // Closes the editor; OpenPage would also cancel it, but this leaves the page clean.
            _client.Click("mybtnCancel");
        }

        [Fact]
        public void GroupIsAddedEditedAndDeleted()
        {
            // On the group page column 2 holds the group name.
            _client.OpenPage("pnlGroupSelect");
            _client.Click("mybtnAdd");
            _client.Type("txtGroupID", "301");
            _client.Type("txtGroupName", "Talkgroup 301");
            _client.Save();
            // Here GetRadioID is the group's own ID; WaitFor returns once a group with ID 301 is
            // present.
            WaitFor(() => EquipmentList.GetIntance.GetGroupList().Values.FirstOrDefault(g => g.GetRadioID() == 301));
            _client.WaitRow(2, "Talkgroup 301");

            _client.SelectRow(2, "Talkgroup 301");
            _client.Click("mybtnModify");
            _client.Type("txtGroupName", "Patrol 301");
            _client.Save();
            WaitFor(() => EquipmentList.GetIntance.GetGroupList().Values.Any(g => g.GetRadioID() == 301 && g.GetEquipmentName() == "Patrol 301"));
            _client.WaitRow(2, "Patrol 301");

            _client.SelectRow(2, "Patrol 301");
            _client.DeleteConfirmed();
            WaitFor(() => !EquipmentList.GetIntance.GetGroupList().Values.Any(g => g.GetRadioID() == 301));
            WaitFor(() => !_client.Column(2).Contains("Patrol 301"));
        }

        [Fact]
        public void RadioIsAddedEditedAndDeleted()
        {
            // On the radio page column 1 holds the radio ID, column 2 the alias and column 14 the
            // group name.
            _client.OpenPage("pnlDevice");
            _client.Click("mybtnAdd");
            _client.Type("txtRadioID", "2101");
            _client.Type("txtAlias", "Patrol 101");
            // Combo items are matched by their translated text, so the language file has to be
            // loaded, as the fixture does.
            _client.Choose("cbxIcon", Text("importLableTextCar"));
            _client.Choose("cbxGroup", "Talkgroup 102");
            _client.Save();
            IDMRRadio added = WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2101));
            _client.WaitRow(2, "Patrol 101");
            // The icon item chosen above is stored as "1".
            Assert.Equal("1", added.GetIconGUID());
            // The radio keeps the group's GUID, not its ID, so the group with ID 102 is looked up
            // to compare.
            Assert.Equal(EquipmentList.GetIntance.GetGroupList().Values.First(g => g.GetRadioID() == 102).GetEquipmentGUID(), added.GetTalkGroupGUID());
            // The row is found by the index of "2101" in column 1, and column 14 of that same row
            // must show the group's name.
            Assert.Equal("Talkgroup 102", _client.Ui(() => _client.Column(14)[_client.Column(1).IndexOf("2101")]));

            _client.SelectRow(1, "2101");
            _client.Click("mybtnModify");
            _client.Type("txtAlias", "Truck 101");
            _client.Save();
            WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2101) != null && EquipmentList.GetIntance.GetDMRRadioByRadioID(2101).GetEquipmentName() == "Truck 101");
            _client.WaitRow(2, "Truck 101");

            _client.SelectRow(1, "2101");
            _client.DeleteConfirmed();
            WaitFor(() => EquipmentList.GetIntance.GetDMRRadioByRadioID(2101) == null);
            WaitFor(() => !_client.Column(1).Contains("2101"));
        }

        [Fact]
        public void DispatchStationIsSaved()
        {
            _client.OpenPage("pnlDispatch");
            // Station 1002 comes from the server's data; the page offers modify but no add here,
            // and column 10 shows longitude.
            _client.SelectRow(1, "1002");
            _client.Click("mybtnModify");
            _client.Type("txtLongitude", "16.5");
            _client.Save();
            // 16.5 is exact as a double, so the equality test holds after the round trip through
            // the server.
            WaitFor(() => EquipmentList.GetIntance.GetDigitMaster().Values.Any(m => m.GetRadioID() == 1002 && m.GetLocation().Longitude == 16.5));
            _client.WaitRow(10, "16.5");
        }

        [Fact]
        public void LogicGroupIsCreatedAndGetsRadios()
        {
            _client.OpenPage("pnlGroupSelect");
            // Switches the group page to its logic-group editor, whose tree is tvLogicGroups.
            _client.Click("btnOrgBlock");
            _client.Click("mybtnAdd");
            _client.Type("txtLogicGroupName", "North");
            _client.Save();
            // The group's GUID is needed below to check each radio's membership.
            ILogicGroup north = WaitFor(() => EquipmentList.GetIntance.GetLogicGroupList().Values.FirstOrDefault(g => g.GetEquipmentName() == "North"));
            // the tree shows it
            WaitFor(() => _client.Ui(() => ((TreeView)_client.Find("tvLogicGroups")).Nodes.Cast<TreeNode>().Any(n => n.Text == "North")));

            _client.OpenPage("pnlDevice");
            // Only 2001 and 2002 join North; 2003 is left out to show membership is per radio.
            foreach (string radioId in new[] { "2001", "2002" })
            {
                _client.SelectRow(1, radioId);
_client.Click("mybtnModify");
                // the data file's radios have no icon yet; the page asks for one
                _client.Choose("cbxIcon", Text("importLableTextPortable"));
                _client.Check("clbLogicGroups", "North");
                _client.Save();
                // Read right after Save; the radio already existed, so no wait is needed to find
                // it.
                IDMRRadio radio = EquipmentList.GetIntance.GetDMRRadioByRadioID(int.Parse(radioId));
                // GetsLogicGuidByDeviceGuid lists the logic groups a device belongs to; the wait
                // ends when North's GUID is among them.
                WaitFor(() => EquipmentList.GetIntance.GetsLogicGuidByDeviceGuid(radio.GetEquipmentGUID()).Contains(north.GetEquipmentGUID()));
                // The next row is only selected once Modify is enabled again after the reload.
                WaitFor(() => _client.Ui(() => _client.Find("mybtnModify").Enabled));
            }
            // The untouched radio must belong to no logic group.
            Assert.Empty(EquipmentList.GetIntance.GetsLogicGuidByDeviceGuid(EquipmentList.GetIntance.GetDMRRadioByRadioID(2003).GetEquipmentGUID()));
        }

        [Fact]
        public void RadioAndGroupListsExportToCsvAndHtml()
        {
            _client.OpenPage("pnlDevice");
            // The CSV is tab-separated, so an ID, a tab and an alias make one row's start.
            string csv = _client.Export("TSMI_CSV", ExportMenuEnum.ExportAsCSV);
            Assert.Contains("2001\tPatrol 1\t", csv);
            Assert.Contains("2003\tPatrol 3\t", csv);
            string html = _client.Export("TSMI_HTML", ExportMenuEnum.ExportAsHTML);
            Assert.Contains(">Truck 2<", html);
            // The HTML table carries the translated column header as a cell.
            Assert.Contains(">" + Text("importColRadioID") + "<", html);

            _client.OpenPage("pnlGroupSelect");
            csv = _client.Export("TSMI_CSV", ExportMenuEnum.ExportAsCSV);
            // The group CSV must begin with the translated header row, ID first and then name.
            Assert.StartsWith(Text("importColGroupID") + "\t" + Text("colGroupName") + "\t", csv);
            Assert.Contains("101\tTalkgroup 101\tOperations", csv);
            html = _client.Export("TSMI_HTML", ExportMenuEnum.ExportAsHTML);
            Assert.Contains(">Maintenance<", html);
        }

        [Fact]
        public void WithoutExcelTheExportWritesCsvAndTheSheetJobsFail()
        {
            _client.OpenPage("pnlDevice");
            // Excel is not here: the Export button writes the CSV the code falls back to
            string file = new ExportFacade().GetFileName(ExportMenuEnum.ExportAsCSV);
            File.Delete(file);
            _client.Click("btnExport");
            // Read straight after the click, which relies on the click writing the file before
            // Invoke returns.
            Assert.Contains("2001\tPatrol 1\t", File.ReadAllText(file));
            // Excel's import template and the import from a sheet: Excel and the ACE provider are
            // not here
            Assert.Equal(Text("OpenModelFailed"), _client.Tip(() => _client.Click("btnGenModel")));
            // An empty file with a sheet's extension in the temp folder; opening it as a sheet has
            // to fail.
            string sheet = Path.Combine(Path.GetTempPath(), "h001-radios.xls");
            File.WriteAllText(sheet, "");
            // The import method is called directly on the UI thread with the page's grid, and only
            // its tip is checked.
            Assert.Equal(Text("ImportFailedInfo"), _client.Tip(() => _client.Ui(() => _client.Page.EcxelToDataGridView(sheet, (DataGridView)_client.Find("dgvList")))));
            // the page goes on
            _client.WaitRow(1, "2001");
            Assert.True(_client.Ui(() => _client.Find("mybtnAdd").Enabled));
        }

        [Fact]
        public void AudioLinkIsSaved()
        {
            _client.OpenPage("pnlAudioLink");
            _client.Click("mybtnAdd");
            _client.Type("txtName", "Link 1");
            // The station with ID 1002 supplies both sides of the link.
            IDMRDigitMaster master = EquipmentList.GetIntance.GetDigitMaster().Values.First(m => m.GetRadioID() == 1002);
            // Each pair (master, talk group) is set through the skinned drop-downs by visible text
            // and key; the 10 and 20 controls are the link's two sides.
            _client.Pick("cbxMasterList10", master.GetEquipmentName(), master.GetEquipmentGUID());
            _client.Pick("cbxTalkGroupsList10", "Talkgroup 101", "101");
            _client.Pick("cbxMasterList20", master.GetEquipmentName(), master.GetEquipmentGUID());
            _client.Pick("cbxTalkGroupsList20", "Talkgroup 102", "102");
            _client.Save();
            IAudioLink link = WaitFor(() => AudioLinkList.GetIntance.GetAudioLinkList().Values.FirstOrDefault(l => l.LinkName == "Link 1"));
            // With one master and one group on each side the link is saved as SingleOneToMore and
            // the passive side holds group 102 alone.
            Assert.Equal(LinkMode.SingleOneToMore, link.LinkMode);
            Assert.Equal(102, link.GetpassiveMemberList().Single().GroupID);
            _client.WaitRow(2, "Link 1");
        }

        [Fact]
        public void TimedMessageIsSaved()
        {
            _client.OpenPage("pnlTimeMessage");
            _client.Click("mybtnAdd");
            _client.Type("txtContent", "Shift change");
            // Items of the radio list read as the ID, a space, then the alias.
            _client.Check("clbRadios", "2001 Patrol 1");
            _client.Save();
            ITimeMessage message = WaitFor(() => TimeMessageList.GetIntance.GetTimeMessageList().Values.FirstOrDefault(m => m.MessageContent == "Shift change"));
            // With one radio checked, RadioGuidList is exactly that radio's GUID.
            Assert.Equal(EquipmentList.GetIntance.GetDMRRadioByRadioID(2001).GetEquipmentGUID(), message.RadioGuidList);
            // No time was typed, and 08:00:00 is the time expected to be saved.
            Assert.Equal("08:00:00", message.SendTime);
            _client.WaitRow(1, "Shift change");
        }

        [Fact]
        public void TelemetryPointsAreSavedShownAndDeleted()
        {
            _client.OpenPage("pnlTelemetry");
            _client.Click("mybtnAdd");
            // Only the description is typed, and column 3 of the grid shows it.
            _client.Type("tbDescription", "Door open");
            _client.Save();
            WaitFor(() => TelemetryList.GetIntance.GetTelemetryList().Values.FirstOrDefault(t => t.Description == "Door open"));
            _client.WaitRow(3, "Door open");

            // an output that pulses, modified; the list takes clicks again after the save
            _client.SelectRow(3, "Door open");
            _client.Click("mybtnModify");
            // The cmbAction4 item is stored as Action 3.
            _client.Choose("cmbAction", Text("cmbAction4"));
            _client.Save();
            WaitFor(() => TelemetryList.GetIntance.GetTelemetryList().Values.Any(t => t.Description == "Door open" && t.Action == 3));
            // The grid must accept clicks again once the save is done.
            Assert.True(_client.Ui(() => _client.Find("dgvList").Enabled));

            _client.Click("mybtnAdd");
            _client.Type("tbDescription", "Gate");
            // The TelemetryDirection2 item is stored as Direction 1.
            _client.Choose("cmbDirection", Text("TelemetryDirection2"));
            _client.Choose("cmbAction", Text("TelemetryStatus2"));
            _client.Save();
            WaitFor(() => TelemetryList.GetIntance.GetTelemetryList().Values.FirstOrDefault(t => t.Description == "Gate" && t.Direction == 1));

            // the input, shown in the details after the output, with its own direction and action
            _client.Ui(() => ((UCCheckBox)_client.Find("ucCheckDetail")).Selected = true);
            _client.Click("ucCheckDetail");
            // Selecting the output first and the input second checks that the details reload the
            // input's own direction and action and do not keep the previous row's.
            _client.SelectRow(3, "Door open");
            _client.SelectRow(3, "Gate");
            Assert.Equal(Text("TelemetryDirection2"), _client.Ui(() => _client.Find("cmbDirection").Text));
            Assert.Equal(Text("TelemetryStatus2"), _client.Ui(() => _client.Find("cmbAction").Text));

            // Deletes Gate, the row selected last; Door open stays.
            _client.DeleteConfirmed();
            WaitFor(() => !TelemetryList.GetIntance.GetTelemetryList().Values.Any(t => t.Description == "Gate"));
            WaitFor(() => !_client.Column(3).Contains("Gate"));
        }

        [Fact]
        public void EncryptionKeyIsSaved()
        {
            _client.OpenPage("pnlEncrypt");
            _client.Click("mybtnAdd");
            // Typed as text, and the key is stored with the integer ID 7.
            _client.Type("txtEncryptID", "7");
            _client.Type("txtAlias", "Key 7");
            _client.Save();
            IEncrypt key = WaitFor(() => EncryptList.GetIntance.GetEncryptList().Values.FirstOrDefault(k => k.Alias == "Key 7"));
            Assert.Equal(7, key.ID);
            _client.WaitRow(2, "Key 7");
        }

        [Fact]
        public void MailServerIsSaved()
        {
            _client.OpenPage("pnlMail");
            // The mail page edits its existing server through Modify instead of adding one.
            _client.Click("mybtnModify");
            _client.Type("txtSMTPServerIP", "127.0.0.1");
            _client.Type("txtRecipients", "ops@example.org");
            // The save answers with an acknowledge tip, which Tip captures from the click.
            string tip = _client.Tip(() => _client.Click("mybtnSave"));

            Assert.Equal(Text("MailServerCommandAcknowledge"), tip);
            WaitFor(() => MailServerList.GetIntance.GetMailServerList().Values.Any(m => m.SMTPServerIP == "127.0.0.1"));
        }

        [Fact]
        public void DeviceImportRowsAreCheckedAgainstTheRules()
        {
            _client.OpenPage("pnlDevice");
            // Thirteen string columns c0 to c12, in the import template's order.
            DataTable sheet = new DataTable();
            for (int i = 0; i < 13; i++)
                sheet.Columns.Add("c" + i, typeof(string));
            // ID, name, icon, description, RRS, group ID, has GPS, GPS on, upload type, GPS
            // interval, distance, text messages, radio type: as the import template
            sheet.Rows.Add("2201", "Patrol 201", "3", "new", "600", "102", "1", "0", "2", "60", "200", "1", "0");
            // ID 0 breaks the radio-ID rule.
            sheet.Rows.Add("0", "Zero", "1", "", "", "101", "", "", "", "", "", "", "");
            // 2001 is already a radio, so the ID is refused as existing.
            sheet.Rows.Add("2001", "Taken", "1", "", "", "101", "", "", "", "", "", "", "");
            // Refused with the same existing-ID rule as 2001.
            sheet.Rows.Add("9001", "Account's ID", "1", "", "", "101", "", "", "", "", "", "", "");
            // Breaks six rules at once: empty name, icon 7, RRS 100, unknown group 999, has-GPS 2
            // and radio type 2.
            sheet.Rows.Add("2202", "", "7", "", "100", "999", "2", "", "", "", "", "", "2");
            // Breaks five rules: the name is over 16 characters, upload type 5, interval 0,
            // distance 50 and text messages "x".
            sheet.Rows.Add("2203", "A name longer than sixteen", "1", "", "", "101", "", "", "5", "0", "50", "x", "");

            // By-reference slots for the check: it fills the accepted table into args[1] and the
            // refused table into args[2].
            object[] args = { null, null, null };
            // Run puts the sheet in the page's private _dtExcel and calls the private check, which
            // writes its results back into args.
            _client.Ui(() => _client.Run("_dtExcel", sheet, "CheckDeviceImportData", args));
            DataTable accepted = (DataTable)args[1];
            DataTable refused = (DataTable)args[2];

            // Only the first row passes every rule.
            DataRow row = accepted.Rows.Cast<DataRow>().Single();
            // The accepted table's layout: 1 ID, 2 name, 6 group GUID, 7 icon, 13 RRS, 14 group
            // name, 17 radio type.
            Assert.Equal("2201", row[1].ToString());
            Assert.Equal("Patrol 201", row[2]);
            Assert.Equal(EquipmentList.GetIntance.GetGroupList().Values.First(g => g.GetRadioID() == 102).GetEquipmentGUID(), row[6]);
            Assert.Equal("Talkgroup 102", row[14]);
            Assert.Equal("3", row[7]);
            Assert.Equal("600", row[13]);
            Assert.Equal("0", row[17]);

            // each refused row by its sheet row (the header is row 1) with every broken rule
            Assert.Equal(new uint[] { 3, 4, 5, 6, 7 }, refused.Rows.Cast<DataRow>().Select(r => (uint)r[0]));
            // Column 3 holds the row's messages, joined by ';' in the order the rules are checked.
            Assert.Equal(Text("colRadioID") + ":" + Text("RuleRadioID"), refused.Rows[0][3]);
            Assert.Equal(Text("colRadioID") + ":" + Text("RuleExistRadioID"), refused.Rows[1][3]);
            Assert.Equal(Text("colRadioID") + ":" + Text("RuleExistRadioID"), refused.Rows[2][3]);
            Assert.Equal(new[] { Text("colRadioName") + ":" + Text("RuleRadioName"), Text("importRuleRadioIocn"), Text("numRRSTimersErr"),
                Text("imporGroupIDNotExist") + "[999]", Text("HaveGPSModelValueErr"), Text("RadioTypeValueErr") }, refused.Rows[3][3].ToString().Split(';'));
            // The length message is formatted with the limit, 16.
            Assert.Equal(new[] { Text("colRadioName") + ":" + string.Format(Text("OutLenthLong"), "16"), Text("GPSUploadTypeValueErr"),
                Text("numGPSTimersErr"), Text("numDistanceErr"), Text("HaveScreenValueErr") }, refused.Rows[4][3].ToString().Split(';'));
        }

        [Fact]
        public void GroupImportRowsAreCheckedAgainstTheRules()
        {
            // The group check reads three columns: ID, name and description.
            _client.OpenPage("pnlGroupSelect");
            DataTable sheet = new DataTable();
            for (int i = 0; i < 3; i++)
                sheet.Columns.Add("c" + i, typeof(string));
            // The only row that passes.
            sheet.Rows.Add("401", "Talkgroup 401", "imported");
            // 101 is an existing group.
            sheet.Rows.Add("101", "Taken", "");
            // 16777215 breaks the group-ID rule.
            sheet.Rows.Add("16777215", "Reserved", "");
            // An empty name and a 201-character description give two messages on one row.
            sheet.Rows.Add("402", "", new string('d', 201));

            // Here the check has two slots: accepted into args[0], refused into args[1].
            object[] args = { null, null };
            _client.Ui(() => _client.Run("_dtExcel", sheet, "CheckGroupImportData", args));
            DataTable accepted = (DataTable)args[0];
            DataTable refused = (DataTable)args[1];

            DataRow row = accepted.Rows.Cast<DataRow>().Single();
            // The accepted ID is stored as a uint, not as the sheet's string.
            Assert.Equal(new object[] { 401u, "Talkgroup 401", "imported" }, new[] { row[1], row[2], row[3] });
            // Sheet rows 3, 4 and 5: data indexes 1 to 3, plus 2.
            Assert.Equal(new uint[] { 3, 4, 5 }, refused.Rows.Cast<DataRow>().Select(r => (uint)r[0]));
            Assert.Equal(Text("colGroupID") + ":" + Text("RuleGroupExsit"), refused.Rows[0][3]);
            Assert.Equal(Text("colGroupID") + ":" + Text("RuleGroupID"), refused.Rows[1][3]);
            Assert.Equal(Text("colGroupName") + ":" + Text("RuleGroupName") + ";" + Text("colDescription") + ":" + Text("RuleDesTooLong"), refused.Rows[2][3]);
        }

        private static IUserAccount Account(string userName)
        {
            // The first account with that user name, or null when none has it.
            return UserAccountList.GetIntance.GetUserAccountList().Values.FirstOrDefault(a => a.GetUserName() == userName);
        }

        private static string Text(string key)
        {
            // Reads the AdminSetting section of the language file the fixture loads, so expected
            // texts follow the same language as the page.
            return AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key);
        }

        /// <summary>Waits for a value other than null and false.</summary>
        private static T WaitFor<T>(Func<T> found)
        {
            // Every wait has a 15-second limit.
            Stopwatch watch = Stopwatch.StartNew();
            T value;
            // null, and false for a bool, count as not found yet; any other value, 0 included,
            // ends the wait at once.
            while ((value = Read(found)) == null || value.Equals(false))
            {
                // Fails the test with "timed out" once 15000 ms have passed.
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
                // Polls every 50 ms.
                Thread.Sleep(50);
            }
            return value;
        }

        /// <summary>
        /// The value, or the default when the business thread changed the list under the read (the
        /// equipment lists have no lock); the next poll reads it again.
        /// </summary>
        private static T Read<T>(Func<T> found)
        {
            try
            {
                // Reads the lists from the test thread while the business thread may be changing
                // them.
                return found();
            }
            catch (InvalidOperationException)
            {
                // The default (null or false) makes WaitFor poll again.
                return default(T);
            }
        }

        /// <summary>
        /// The client side as the program joins it: logged in to the stand-in server as admin
        /// through the program's own login (LoginBusinessSink and its processor and stack, with
        /// DataCenter loading the lists), and the settings plug-in's views in a window on a UI
        /// thread, hosted as the main window hosts them.
        /// </summary>
        public sealed class SettingClient : IDisposable
        {
            /// <summary>
            /// One server for the whole fixture; its port is also used by LoginStatus.
            /// </summary>
            public readonly StandInServer Server = new StandInServer();
            private Form _form;
            public SettingPlugin Plugin { get; private set; }
            /// <summary>
            /// The page control itself; Find, Run, Tip and Export all work on it.
            /// </summary>
            public Configuration Page { get; private set; }

            public SettingClient()
            {
                // the language file beside the program, as the program loads it at start
                AppConfig.GetInstance.ReadAllLanguageFile("English", Path.Combine(StandInServer.BinDirectory, "Language") + Path.DirectorySeparatorChar);
                AppConfig.GetInstance.SetInitLanguage();
                // The licensed pages (audio links, timed messages, telemetry, keys, mail) are
                // built with the page, and their lists loaded at the login: the modules come
                // before both.
                LicenseInfo.GetIntance.AppendModule(new List<string> { "AudioLink", "CTimeMessagePlugin", "CTelemetryServerPlugin", "CEncryptPeer2PeerPlugin", "MailServerPlugin" });

                // Logged in before the views are made, so the lists are loaded when the page first
                // reads them.
                StandInServer.LogIn(Server.Port, "admin", "admin");

                // on the test process's UI thread (see UiThread.cs)
                Tests.Ui.Run(() =>
                {
                    // as the program: an exception on the UI thread is logged and the window stays
                    Application.ThreadException += (s, e) => BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(Application_ThreadException)" + e.Exception);
                    // the main window's containers: left, center, bottom
                    _form = new Form { Size = new System.Drawing.Size(1280, 800) };
                    // The Fill panel is added first, so the Left and Bottom panels take their
                    // edges and it fills the rest.
                    Panel center = new Panel { Dock = DockStyle.Fill };
                    Panel left = new Panel { Dock = DockStyle.Left, Width = 282 };
                    Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 200 };
                    _form.Controls.Add(center);
                    _form.Controls.Add(left);
                    _form.Controls.Add(bottom);
                    // Views are created, initialised and then shown in the order the main window
                    // uses.
                    Plugin = new SettingPlugin();
                    Plugin.CreateMainView(center);
                    Plugin.CreateLeftView(left);
                    Plugin.CreateBottomView(bottom);
                    Plugin.OnInitFunction();
                    // The bottom panel shows only when the plug-in does not ask for it collapsed.
                    bottom.Visible = !Plugin.RightBottomCollapsed;
                    Plugin.OnShowMainView();
                    Plugin.OnShowLeftView(left.Width);
                    // A search of the center panel's direct children only; index 0 throws if the
                    // page is not there.
                    Page = (Configuration)center.Controls.Find("Configuration", false)[0];
                    // Showing the form creates its handle, which Invoke and BeginInvoke need.
                    _form.Show();
                });
            }

            public void Ui(Action action)
            {
                // Invoke blocks until the action has run on the UI thread, and an exception there
                // is thrown to the caller.
                _form.Invoke(action);
            }

            public T Ui<T>(Func<T> func)
            {
                // The boxed result of the function, cast back to T.
                return (T)_form.Invoke(func);
            }

            public Control Find(string name)
            {
                // A recursive search by name; First throws when no control has it.
                return Ui(() => Page.Controls.Find(name, true).First());
            }

            /// <summary>A click on the control, as the mouse gives it.</summary>
            public void Click(string name)
            {
                Control control = Find(name);
                // OnClick is protected, so it is called by reflection; it raises Click as the
                // mouse would, on the UI thread.
                Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty }));
            }

            /// <summary>Opens a page of the left menu (its cell's name).</summary>
            public void OpenPage(string cell)
            {
                // a test that failed half-way leaves its edit open
                if (Ui(() => Find("pnlSave").Visible))
                    Click("mybtnCancel");
                // Then waits until the cell's BackColor equals that fixed color, the sign the page
                // was opened.
                Click(cell);
                WaitFor(() => Ui(() => Page.Controls.Find(cell, true)[0].BackColor == System.Drawing.ColorTranslator.FromHtml("#4e5281")));
            }

            public void Type(string name, string text)
            {
                Control box = Find(name);
                // Setting Text fires TextChanged as typing would.
                Ui(() => { box.Text = text; });
            }

            /// <summary>
            /// Save, and wait until the page has taken the server's answer (the save bar goes, the
            /// list is reloaded and the edited row selected again).
            /// </summary>
            public void Save()
            {
                // The save bar hiding marks the server's answer; the pause gives the reload and
                // reselection time to finish.
                Click("mybtnSave");
                WaitFor(() => !Ui(() => Find("pnlSave").Visible));
                Thread.Sleep(300);
            }

            /// <summary>Sets a field of the page and calls one of its methods.</summary>
            public void Run(string field, object value, string method, object[] args)
            {
                // Both lookups are instance and non-public; the method gets args as its
                // parameters, out slots included.
                typeof(Configuration).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Page, value);
                typeof(Configuration).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Page, args);
            }

            /// <summary>Chooses an item of a list box by its text.</summary>
            public void Choose(string name, string item)
            {
                ComboBox box = (ComboBox)Find(name);
                // IndexOf gives -1 for a missing text, which selects nothing instead of throwing.
                Ui(() => { box.SelectedIndex = box.Items.IndexOf(item); });
            }

            /// <summary>Checks an item of a checked list by its text.</summary>
            public void Check(string name, string item)
            {
                CheckedListBox list = (CheckedListBox)Find(name);
                // A missing text gives index -1, which SetItemChecked rejects.
                Ui(() => list.SetItemChecked(list.Items.IndexOf(item), true));
            }

            /// <summary>Picks an entry (its text and key) of one of the skinned drop-down lists.</summary>
            public void Pick(string name, string text, string key)
            {
                ComBoxControl box = (ComBoxControl)Find(name);
                Ui(() =>
                {
                    // TreeDoubleClick is set only around SetTxtContent and reset right after.
                    box.TreeDoubleClick = true;
                    box.SetTxtContent(text, key);
                    box.TreeDoubleClick = false;
                });
            }

            /// <summary>The text of the tip the action shows.</summary>
            public string Tip(Action action)
            {
                FieldInfo tips = typeof(Configuration).GetField("_tipsFrm", BindingFlags.Instance | BindingFlags.NonPublic);
                // The tip form before the action, so a new tip is told from the old one by
                // reference.
                object before = Ui(() => tips.GetValue(Page));
                action();
                // Waits until the field refers to another tip form, then returns that form.
                TipsNormalForm tip = WaitFor(() => Ui(() => tips.GetValue(Page) != before ? (TipsNormalForm)tips.GetValue(Page) : null));
                // The tip's text is read from its private _text field.
                return (string)typeof(TipsNormalForm).GetField("_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
            }

            /// <summary>An export through the Export button's menu; the file's text.</summary>
            public string Export(string menuItem, ExportMenuEnum type)
            {
                // The old file is deleted so the wait below only ends for this export.
                string file = new ExportFacade().GetFileName(type);
                if (File.Exists(file))
                    File.Delete(file);
                Click("btnExportMore");
                // The menu and its item are private fields, reached by name (TSMI_CSV, TSMI_HTML).
                object menu = typeof(Configuration).GetField("exportMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Page);
                ToolStripMenuItem item = (ToolStripMenuItem)typeof(ExportMenuStrip).GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                Ui(() => item.PerformClick());
                // The file can appear before writing ends, hence the extra 200 ms before reading.
                WaitFor(() => File.Exists(file));
                Thread.Sleep(200);
                return File.ReadAllText(file);
            }

            private DataGridView Grid
            {
                get { return (DataGridView)Find("dgvList"); }
            }

            /// <summary>The texts of a column of the page's list.</summary>
            public List<string> Column(int index)
            {
                DataGridView grid = Grid;
                // Convert.ToString turns an empty cell into "", so missing values never break the
                // lookup.
                return Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[index].Value)).ToList());
            }

            public void WaitRow(int column, string text)
            {
                WaitFor(() => Column(column).Contains(text));
            }

            /// <summary>Selects the list's row with this text in the column, as a click on it does.</summary>
            public void SelectRow(int column, string text)
            {
                DataGridView grid = Grid;
                Ui(() =>
                {
                    // First throws when no row has the text; clearing the selection first leaves
                    // this row selected alone.
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[column].Value) == text);
                    grid.ClearSelection();
                    row.Selected = true;
                });
                // The grid's click handler then reads the selection, as after a real click.
                Click("dgvList");
            }

            /// <summary>Delete, and OK in the question it asks.</summary>
            public void DeleteConfirmed()
            {
                Button delete = (Button)Find("mybtnDelete");
                // Deleting needs a selected row, so the button must be enabled.
                Ui(() => Assert.True(delete.Enabled));
                // BeginInvoke, not Invoke: the click opens a modal question, which would keep
                // Invoke from returning.
                _form.BeginInvoke(new Action(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(delete, new object[] { EventArgs.Empty })));
                // Polls the open forms until the question dialog appears.
                Form question = WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is MsgBox.MessageDialogForm)));
                // The OK button sits among the dialog's children's children and is told apart by
                // its Tag.
                Ui(() => question.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>()
                    .First(b => MsgBox.MsgBoxDialogResult.OK.Equals(b.Tag)).PerformClick());
            }

            /// <summary>The Login Response status of a separate log-in (as another client would).</summary>
            public static string LoginStatus(int port, string user, string password)
            {
                // A separate connection to the server on the local host, not the fixture's
                // logged-in session.
                DrareRio.TCPSocket socket = new DrareRio.TCPSocket("127.0.0.1", port);
                ManualResetEvent connected = new ManualResetEvent(false);
                string status = null;
                // Socket statuses 0 and 3 release the connection wait.
                socket.SocketTCPStatusEvent += (s, e) => { if (e.SocketStatus == 0 || e.SocketStatus == 3) connected.Set(); };
                socket.SocketReceiveEvent += (s, e) =>
                {
                    // Takes the digits of Status from a Login Response reply; other messages are
                    // ignored.
                    System.Text.RegularExpressions.Match reply = System.Text.RegularExpressions.Regex.Match(e.Message, "<CmdName>Login Response</CmdName>.*<Status>(\\d*)</Status>");
                    if (reply.Success)
                        status = reply.Groups[1].Value;
                };
                try
                {
                    Assert.True(connected.WaitOne(15000), "no connection");
                    CommandParam login = new CommandParam("Login");
                    login.SetCommandGUID(GlobalCommandName.GUID);
                    login.AddProperty("LoginType", "Dispatcher");
                    login.AddProperty("ConnectType", "Command");
                    login.AddProperty("Username", user);
                    // The password is sent encrypted with EncryptDES, as the program's own log-in
                    // does.
                    login.AddProperty("Password", ConvetSecurityCode.EncryptDES(password));
                    socket.Send(new ResolveXml().CommandToXml(login));
                    // status stays null until the reply arrives, so WaitFor waits up to 15 seconds
                    // for it.
                    return WaitFor(() => status);
                }
                finally
                {
                    // The socket is closed even when an assertion fails.
                    socket.CloseTCPSocket();
                }
            }

            public void Dispose()
            {
                // the page's window goes; the plug-in (kept by the business center) drops what
                // comes for it from now on
                Plugin.myControl = null;
                // BeginInvoke, so Dispose does not block on the UI thread while the form closes.
                _form.BeginInvoke(new Action(() => _form.Close()));
                // Logs out before the server goes.
                StandInServer.LogOut();
                Server.Dispose();
            }
        }
    }

    /// <summary>The settings tab from the program's start (the client in its own process).</summary>
    public class SettingTabStartupTests
    {
        [Fact]
        public void AccountAddedInTheSettingsTabLogsIn()
        {
            // Its own server, separate from the fixture's.
            using (StandInServer server = new StandInServer())
            {
                // The client process in settings mode, logged in as admin and adding the account
                // oper9.
                using (ClientRun admin = new ClientRun("settings", server.Port, "admin", "admin", "oper9"))
                {
                    // the lists show their own columns (header=width), readable, from the first
                    // time they show: the first page's, then after a page switch
                    string[] first = admin.WaitLine("first columns: ", 90).Substring(15).Split(',');
                    string[] accounts = admin.WaitLine("accounts columns: ", 30).Substring(18).Split(',');
                    Assert.Equal(new[] { "ID", "Name", "Station type", "Serial number" }, first.Select(c => c.Split('=')[0]));
                    Assert.Equal(new[] { "User name", "Display name", "Call ID", "Role", "Description" }, accounts.Select(c => c.Split('=')[0]));
                    // Every column of both lists must be at least 80 wide.
                    Assert.All(first.Concat(accounts), c => Assert.True(int.Parse(c.Split('=')[1]) >= 80, c));
                    // The account list the client prints must include oper9.
                    Assert.Contains("oper9", admin.WaitLine("accounts: ", 90).Substring(10).Split(','));
                }
                // The new account logs in from a second process.
                using (ClientRun oper = new ClientRun("login", server.Port, "oper9", "oper9"))
                {
                    // The plug-in list printed after the log-in must include SettingPlugin.
                    Assert.Contains("SettingPlugin", oper.WaitLine("plugins: ", 60).Substring(9).Split(','));
                }
            }
        }
    }
}

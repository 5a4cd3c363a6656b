/*
 * Runs the client's login and main-window jobs end to end, each in its own ClientDriver.exe
 * process started by ClientRun against a fresh StandInServer. A test passes a job name and that
 * job's arguments, then checks the client's prefixed standard output lines, its exit, a mark file
 * it writes, or values in its saved ClientConfig.xml. ClientRun gathers output lines on the
 * process's event thread into a locked list, and WaitLine polls that list. A single "error: " line
 * fails whatever wait is running. The nested usings start the server first, since the client needs
 * its port, and dispose the client before the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the login window and the main window, each from the program's start: the
    /// client runs in its own process (bin/ClientDriver.exe works its forms) against the stand-in
    /// server, with its own config folder.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void GoodLoginOpensMainWindowWithBasicPlugins()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("login", server.Port, "admin", "admin"))
            {
                // Substring(9) drops "plugins: ". RemoveEmptyEntries turns a bare "plugins: " into
                // an empty array rather than one empty name.
                string[] plugins = client.WaitLine("plugins: ", 60).Substring(9).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Substring(6) drops "maps: ". Without RemoveEmptyEntries an empty list gives one
                // "" entry, which matches no map name below.
                string[] maps = client.WaitLine("maps: ", 10).Substring(6).Split(',');
                Assert.Equal("current map: OpenStreetMap", client.WaitLine("current map: ", 10));
                Assert.Contains("<parameterName>OpenStreetMapPath</parameterName>", client.WaitLine("map parameter: ", 10));
                // The login job ends by itself. Waiting for its exit first means the Config reads
                // below see what the run left in the file.
                Assert.True(client.WaitExit(60));

                // each map plug-in beside the exe is registered under its name
                foreach (string map in new[] { "AMap", "GoogleMapLocal", "MapX", "OpenStreetMap" })
                {
                    // Both directions hold: a plug-in DLL beside the exe must be listed, and a
                    // missing one must not be.
                    Assert.Equal(File.Exists(Path.Combine(StandInServer.BinDirectory, map + "Plugin.dll")), maps.Contains(map));
                }

                // the server's licence grants no module: the basic plug-ins of this build only
                string[][] basic = { new[] { "SettingPlugin", "AdminSetPlugin.dll" }, new[] { "LogEventPlugin", "LogEventPlugin.dll" }, new[] { "POIPlugin", "POIPlugin.dll" } };
                // Except leaves any plug-in outside the three basic names, so any extra plug-in
                // fails the test. Only the basic ones whose DLL exists are required below.
                Assert.Empty(plugins.Except(basic.Select(b => b[0])));
                foreach (string[] b in basic.Where(b => File.Exists(Path.Combine(StandInServer.BinDirectory, b[1]))))
                {
                    Assert.Contains(b[0], plugins);
                }
                // the address, port and user are kept for the next start
                Assert.Equal("127.0.0.1", client.Config("ServerIP"));
                // The file stores the port as text, so the comparison uses the port's decimal
                // string.
                Assert.Equal(server.Port.ToString(), client.Config("ServerPort"));
                Assert.Equal("admin", client.Config("UserName"));
            }
        }

        [Fact]
        public void LicensedPluginIsCreatedUnderItsFeatureName()
        {
            // the test's own licence for the telemetry module (feature name "Telemetry")
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("login", server.Port, "admin", "admin", "CTelemetryServerPlugin"))
            {
                // The telemetry plug-in comes from the extra licence argument. The other two names
                // stay absent because no licence for them was passed.
                string[] plugins = client.WaitLine("plugins: ", 60).Substring(9).Split(',');
                Assert.Contains("TelemetryPlugin", plugins);
                Assert.DoesNotContain("WakeUpPlugin", plugins);
                Assert.DoesNotContain("AirConfigPlugin", plugins);
            }
        }

        [Fact]
        public void WrongPasswordShowsTheRefusalAndTheFormStays()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("refused", server.Port, "admin", "nimda"))
            {
                // The refusal status "02" appears in the form's info text. The same status shows
                // up twice in the sink-level login test.
                Assert.Contains("(status 02)", client.WaitLine("info: ", 60));
                Assert.Equal("open: True", client.WaitLine("open: ", 10));
                // Cancel ends the program
                Assert.NotNull(client.WaitLine("main returned", 30));
            }
        }

        [Fact]
        public void EmptyPasswordIsRefusedInTheForm()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("empty", server.Port, "admin", ""))
            {
                Assert.Equal("info: Enter the password.", client.WaitLine("info: ", 60));
                Assert.Equal("open: True", client.WaitLine("open: ", 10));
                Assert.NotNull(client.WaitLine("main returned", 30));
                // The server logged no request line containing "-> Login", so the form refused the
                // empty password before anything was sent.
                Assert.Empty(server.Logged("-> Login"));
            }
        }

        [Fact]
        public void ChangedPasswordIsWhatTheNextLoginNeeds()
        {
            using (StandInServer server = new StandInServer())
            {
                // These runs share one server whose account data changes as they go, so their
                // order matters. The change to "dispatch2" makes the old password fail next and
                // the new one succeed after.
                using (ClientRun client = new ClientRun("changepwd", server.Port, "disp", "disp", "dispatch2"))
                {
                    Assert.Equal("info: Saved.", client.WaitLine("info: ", 60));
                    Assert.Equal("closed: True", client.WaitLine("closed: ", 20));
                    Assert.True(client.WaitExit(30));
                }
                using (ClientRun client = new ClientRun("refused", server.Port, "disp", "disp"))
                {
                    Assert.Contains("(status 02)", client.WaitLine("info: ", 60));
                }
                using (ClientRun client = new ClientRun("login", server.Port, "disp", "dispatch2"))
                {
                    // The prefix "main" also matches "main returned". Either line shows that the
                    // run got past the login form.
                    Assert.NotNull(client.WaitLine("main", 60));
                }

                // refused (the account was deleted meanwhile): the form shows why for 3 s, then closes
                string go = Path.Combine(ClientRun.NewFolder(), "go");
                // The extra argument is a path that does not exist yet. The test creates it only
                // after the server logged the account's deletion, so the change is attempted on a
                // deleted account.
                using (ClientRun client = new ClientRun("changepwd", server.Port, "disp", "dispatch2", "dispatch3", go))
                {
                    Assert.NotNull(client.WaitLine("main", 60));
                    XmlDocument data = new XmlDocument();
                    data.Load(Path.Combine(StandInServer.BinDirectory, "ServerData.xml"));
                    using (RawClient admin = new RawClient(server.Port, "admin", "admin"))
                    {
                        // The GUID comes from the same ServerData.xml that the server loads by
                        // default.
                        admin.Send("Delete Account", "AccountGUID", data.SelectSingleNode("/ServerData/Accounts/Account[UserName='disp']/AccountGUID").InnerText);
                        Assert.True(server.WaitLogged("-> Delete Account", 10));
                    }
                    File.WriteAllText(go, "");
                    Assert.Equal("info: The password could not be changed.", client.WaitLine("info: ", 30));
                    Stopwatch shown = Stopwatch.StartNew();
                    Assert.Equal("closed: True", client.WaitLine("closed: ", 20));
                    // The test checks for more than 1 s rather than the form's 3 s, which leaves
                    // slack for polling and process timing.
                    Assert.True(shown.Elapsed.TotalSeconds > 1, "closed " + shown.Elapsed + " after the message showed");
                }
            }
        }

        [Fact]
        public void ChangedCallIdIsCheckedStoredAndPassedOn()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("callid", server.Port, "admin", "admin", "2001", "9100"))
            {
                // Each stage's line is awaited in turn: empty input first, then 2001, which a
                // radio already uses, then 9100, which is accepted.
                Assert.Equal("empty: The call ID is a number from 1 to 16776415.", client.WaitLine("empty: ", 60));
                // radio 2001's ID
                Assert.Equal("used: This ID is already used by a radio or an account.", client.WaitLine("used: ", 20));
                Assert.Equal("good: Saved.", client.WaitLine("good: ", 20));
                Assert.Equal("closed: True", client.WaitLine("closed: ", 20));
                // The saved ID is passed on to the client's state. The server must also have
                // logged the update that went out.
                Assert.Equal("call id: 9100", client.WaitLine("call id: ", 10));
                Assert.True(server.WaitLogged("<- Update Account", 10));
            }
        }

        [Fact]
        public void LanguageMenuListsEachFileAndAppliesTheChosenOne()
        {
            // The language file sits in a fresh temp folder, so only its path, passed as an
            // argument, links it to the run.
            string file = Path.Combine(ClientRun.NewFolder(), "Pseudo.xml");
            File.WriteAllText(file, "<Resource><Section Name=\"Language\"><Item Key=\"Display\">Pseudo</Item>"
                + "<Item Key=\"FontName\">Arial</Item><Item Key=\"FontSize\">13</Item><Item Key=\"TitleFontSize\">15</Item>"
                + "<Item Key=\"Charset\">0</Item><Item Key=\"TimeFormat\">yyyy-MM-dd HH:mm:ss</Item></Section>"
                + "<Section Name=\"EVVEVIKClient\"><Item Key=\"MainMenuStrip_Exit\">Quit (pseudo)</Item></Section></Resource>");
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("language", server.Port, "admin", "admin", file))
            {
                // Substring(11) drops "languages: ". Entries look like "Key=Display", e.g.
                // "Pseudo=Pseudo".
                string[] languages = client.WaitLine("languages: ", 60).Substring(11).Split(',');
                Assert.Contains("English=English", languages);
                Assert.Contains("Pseudo=Pseudo", languages);
                // The exit menu item shows the file's own text, which shows that the chosen file's
                // strings were applied.
                Assert.Equal("exit item: Quit (pseudo)", client.WaitLine("exit item: ", 10));
                Assert.Equal("current: Pseudo", client.WaitLine("current: ", 10));
            }
        }

        [Fact]
        public void ReloginLogsOutAndStartsTheProgramAgain()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("relogin", server.Port, "admin", "admin"))
            {
                Assert.NotNull(client.WaitLine("main", 60));
                Assert.True(client.WaitExit(30));
                Assert.True(server.WaitLogged("-> Logout", 10));
                // The client stores the logout flag as the string "1" in its config.
                Assert.Equal("1", client.Config("IsLogout"));
                // the new copy waits 5 s (IsLogout) and shows the login window
                Assert.True(client.WaitMark("login form", 60));
            }
        }

        [Fact]
        public void ExitLogsOutAndTheProcessEnds()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("exit", server.Port, "admin", "admin"))
            {
                Assert.Equal("message: Log out and exit?", client.WaitLine("message: ", 60));
                Assert.True(server.WaitLogged("-> Logout", 20), client.Output + "\n" + server.Output);
                // nothing keeps the process: the business center's threads are gone
                Assert.True(client.WaitExit(90));
                // Only 1 s is allowed because the process has already exited, so the line must be
                // in the output by now.
                Assert.NotNull(client.WaitLine("main returned", 1));
            }
        }

        [Fact]
        public void KickOutShowsTheServersMessage()
        {
            using (StandInServer server = new StandInServer())
            using (ClientRun client = new ClientRun("kickout", server.Port, "admin", "admin"))
            {
                Assert.NotNull(client.WaitLine("main", 60));
                // The console command takes the user name, and the rest of the line is the message
                // the client must show.
                server.Console("kickout admin Logged in elsewhere");
                Assert.Equal("message: The server has logged you out: Logged in elsewhere", client.WaitLine("message: ", 30));
                Assert.NotNull(client.WaitLine("main returned", 30));
            }
        }
    }

    /// <summary>
    /// One run of bin/ClientDriver.exe (a job of the client) with a config folder of its own; its
    /// standard output lines are kept.
    /// </summary>
    public sealed class ClientRun : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// The output event thread adds to this list while the test thread reads it, so every
        /// access takes its lock.
        /// </summary>
        private readonly List<string> _lines = new List<string>();
        /// <summary>
        /// Field initializers run before the constructor body, so the folder exists when the mark
        /// path is built.
        /// </summary>
        private readonly string _configFolder = NewFolder();
        private readonly string _mark;

        public ClientRun(params object[] args)
        {
            _mark = Path.Combine(_configFolder, "mark");
            // Each argument is passed through ToString and quoted, so ints arrive as decimal
            // strings and an empty password as "".
            ProcessStartInfo info = new ProcessStartInfo("mono", StandInServer.Quote(Path.Combine(StandInServer.BinDirectory, "ClientDriver.exe"))
                + " " + string.Join(" ", args.Select(a => StandInServer.Quote(a.ToString()))));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = StandInServer.BinDirectory;
            // Under Mono the application-data folder follows XDG_CONFIG_HOME, so the client's
            // saved config lands in this run's folder, where Config searches.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = _configFolder;
            // MONO_IOMAP=all lets Mono match paths that differ in case or use backslashes.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The driver writes its mark file at this path, and WaitMark polls it. The variable
            // passes to the driver's environment.
            info.EnvironmentVariables["CLIENTDRIVER_MARK"] = _mark;
            _process = Process.Start(info);
            // A null Data marks the end of the stream and is skipped.
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_lines) _lines.Add(e.Data); };
            _process.BeginOutputReadLine();
        }

        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so every folder name is new.
            string folder = Path.Combine(Path.GetTempPath(), "clientrun-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The first output line that starts with <paramref name="prefix"/>, or null.</summary>
        public string WaitLine(string prefix, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                lock (_lines)
                {
                    string error = _lines.FirstOrDefault(l => l.StartsWith("error: "));
                    // An error line fails any wait at once. The message shows the output from that
                    // error line onward.
                    Assert.True(error == null, string.Join("\n", _lines.SkipWhile(l => l != error)));
                    string line = _lines.FirstOrDefault(l => l.StartsWith(prefix));
                    // The list is searched from its start on each pass, so an earlier matching
                    // line is returned again. On timeout the result is null, which callers'
                    // asserts reject.
                    if (line != null || DateTime.Now > until)
                    {
                        return line;
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>The whole output so far.</summary>
        public string Output
        {
            get { lock (_lines) return string.Join("\n", _lines); }
        }

        public bool WaitExit(int seconds)
        {
            // The wait is in milliseconds. The result is false while the process still runs.
            return _process.WaitForExit(seconds * 1000);
        }

        public bool WaitMark(string text, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!(File.Exists(_mark) && File.ReadAllText(_mark).Contains(text)) && DateTime.Now < until)
            {
                Thread.Sleep(200);
            }
            // The check runs once more after the loop, so a mark written just at the deadline
            // still counts.
            return File.Exists(_mark) && File.ReadAllText(_mark).Contains(text);
        }

        /// <summary>A value of the client's ClientConfig.xml.</summary>
        public string Config(string key)
        {
            // Single throws when there is no config file or more than one. AllDirectories is used
            // because the file sits in a subfolder below the config root.
            string file = Directory.GetFiles(_configFolder, "ClientConfig.xml", SearchOption.AllDirectories).Single();
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // The item is matched on its Key attribute. The result is null when no item has that
            // key.
            XmlElement item = (XmlElement)doc.SelectSingleNode("/Config/Item[@Key='" + key + "']");
            return item == null ? null : item.GetAttribute("Value");
        }

        public void Dispose()
        {
            // Kill is called only on a running process. A run that already exited skips it.
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            // The output is waited out before disposal, for the reason given on
            // DisposeAtEndOfOutput.
            StandInServer.DisposeAtEndOfOutput(_process);
            try
            {
                // The recursive delete can fail with IOException. The folder is then left in the
                // temp directory.
                Directory.Delete(_configFolder, true);
            }
            catch (IOException)
            {
                // a relaunched copy may still be writing there
            }
        }
    }
}

/*
 * Runs the client inside this process and works its forms for one test job. Main stores the
 * arguments, adds the job's licence module or language file where needed, starts a background
 * thread on Run and then calls the client's entry point on this STA thread, where the client's
 * windows live until its Main returns. Run picks the job, and the jobs share helpers: WaitForm
 * polls Application.OpenForms, UI runs a function on a form's UI thread and returns its result,
 * ClickLater queues clicks without waiting, and Say prints flushed lines. An exception in any job
 * prints "error:" and ends the process with code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientConfig;
using DispatcherClient;

namespace ClientDriver
{
    /// <summary>
    /// <c>ClientDriver.exe job port user password [extra...]</c> (extra: the job's own arguments,
    /// see its Run method): runs the client's Program.Main and, on a background thread, works its
    /// forms for one job (fields set, buttons clicked on the UI thread), printing what it sees on
    /// standard output. Without arguments (the client's re-login starts the exe that runs it) it
    /// only notes the login form in the file that CLIENTDRIVER_MARK names and cancels it.
    /// </summary>
    internal static partial class Program
    {
        /// <summary>
        /// Shared by every job: 0 the job, 1 the port, 2 the user, 3 the password, then the job's
        /// own arguments.
        /// </summary>
        private static string[] _args;

        /// <summary>
        /// The client's Windows Forms code runs on this thread, which needs a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            _args = args;
            // With no arguments the job is "relaunched".
            string job = args.Length > 0 ? args[0] : "relaunched";
            // The length check guards args[4], which only these jobs treat as a single module
            // here.
            if ((job == "login" || job == "dispatch" || job == "eventlog") && args.Length > 4)
            {
                // the test's own licence: a module appended before the main window exists
                BasicDataContainer.LicenseInfo.GetIntance.AppendModule(args[4]);
            }
            if (job == "language")
            {
                // The language is named by the file's name without extension, with its folder plus
                // a slash: "langs/fr.xml" gives "fr" and "langs/".
                AppConfig.GetInstance.ReadAllLanguageFile(Path.GetFileNameWithoutExtension(args[4]), Path.GetDirectoryName(args[4]) + "/");
            }
            // Started before the client's entry point, which blocks this thread; as a background
            // thread it does not keep the process alive.
            Thread robot = new Thread(() => Run(job));
            robot.IsBackground = true;
            robot.Start();

            // The client's entry point is called with no arguments and returns only when its UI
            // ends.
            typeof(LoginForm).Assembly.EntryPoint.Invoke(null, null);
            Say("main returned");
            // The exit jobs leave the process to end by itself; the others need not wait for it.
            if (job != "exit" && !(job == "radio" && _args[5] == "exit"))
            {
                // Environment.Exit ends the process even while other threads still run.
                Environment.Exit(0);
            }
        }

        private static void Run(string job)
        {
            try
            {
                switch (job)
                {
                    case "relaunched":
                        // Written to the file the environment variable names, so the test can see
                        // the relaunch; then the form is cancelled.
                        Form again = WaitForm("LoginForm", 60);
                        File.AppendAllText(Environment.GetEnvironmentVariable("CLIENTDRIVER_MARK"), "login form\n");
                        Click(again, "btnCancel");
                        break;
                    case "login":
                        Form main = LogIn();
                        // The private plug-in list is read through reflection and printed by type
                        // name.
                        IEnumerable<object> plugins = (IEnumerable<object>)typeof(MainForm).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                        Say("plugins: " + string.Join(",", plugins.Select(p => p.GetType().Name)));
                        ToolStripMenuItem maps = MenuItem(main, "TSMI_Map");
                        Say("maps: " + UI(main, () => string.Join(",", maps.DropDownItems.Cast<ToolStripItem>().Select(i => i.Name))));
                        Say("current map: " + UI(main, () => MapContainer.MapTypeContainer.GetInstance.GetCurrentMapType().MapPluginName));
                        // Line breaks are removed so the XML prints as one line.
                        Say("map parameter: " + MapContainer.MapTypeContainer.GetInstance.GetMapParameterXml().Replace("\r", "").Replace("\n", ""));
                        main.BeginInvoke(new MethodInvoker(main.Close));
                        break;
                    case "eventlog":
                        Form logForm = LogIn();
                        DataGridView events = (DataGridView)UI(logForm, () => Find(logForm, "dgvLogEvent"));
                        DateTime loaded = DateTime.Now.AddSeconds(30);
                        // Waits up to 30 s for a first row; after that the rows there are printed,
                        // none if still empty.
                        while (UI(logForm, () => events.Rows.Count) == 0 && DateTime.Now < loaded)
                        {
                            Thread.Sleep(100);
                        }
                        foreach (string content in UI(logForm, () => events.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["Content"].Value)).ToArray()))
                        {
                            Say("event: " + content);
                        }
                        logForm.BeginInvoke(new MethodInvoker(logForm.Close));
                        break;
                    case "refused":
                    case "empty":
                        Form login = FillLogin();
                        Click(login, "btnLogin");
                        // For empty the predicate always holds, so the first text read is
                        // returned; for refused the text must contain ")".
                        string info = WaitText(login, "lblInfo", t => job == "empty" || t.Contains(")"));
                        Say("info: " + info);
                        Thread.Sleep(500);
                        // The 500 ms pause lets the form react before its visibility is printed.
                        Say("open: " + UI(login, () => login.Visible.ToString()));
                        Click(login, "btnCancel");
                        break;
                    case "changepwd":
                        Form mainForm = LogIn();
                        // with a file path after the passwords: the form is opened once that file is there
                        while (_args.Length > 5 && !File.Exists(_args[5])) Thread.Sleep(100);
                        ClickLater(mainForm, MenuItem(mainForm, "TSMI_ChangePsw"));
                        Form pwd = WaitForm("ManagePwdFrm", 10);
                        // Here argument 3 is the old password and argument 4 the new one, typed
                        // twice.
                        Set(pwd, "txtOldPwd", _args[3]);
                        Set(pwd, "txtNewPwd", _args[4]);
                        Set(pwd, "txtAgainPwd", _args[4]);
                        Click(pwd, "btnSure");
                        Say("info: " + WaitText(pwd, "lblInfo", t => t.Length > 0));
                        // True when the form was hidden or lost its handle within 15 s.
                        Say("closed: " + WaitGone(pwd, 15));
                        mainForm.BeginInvoke(new MethodInvoker(mainForm.Close));
                        break;
                    case "language":
                        Form langForm = LogIn();
                        ToolStripMenuItem languages = MenuItem(langForm, "TSMI_Language");
                        Say("languages: " + UI(langForm, () => string.Join(",", languages.DropDownItems.Cast<ToolStripItem>().Select(i => i.Name + "=" + i.Text))));
                        // The item is named like the file from Main, without its extension.
                        UI(langForm, () => { languages.DropDownItems[Path.GetFileNameWithoutExtension(_args[4])].PerformClick(); return 0; });
                        Say("exit item: " + UI(langForm, () => MenuItem(langForm, "TSMI_Exit").Text));
                        Say("current: " + AppConfig.GetInstance.GetConfigString("CurrentLanguage"));
                        langForm.BeginInvoke(new MethodInvoker(langForm.Close));
                        break;
                    case "exit":
                        Form exitForm = LogIn();
                        ClickLater(exitForm, MenuItem(exitForm, "TSMI_Exit"));
                        // The exit confirmation is answered with OK; Main then leaves the process
                        // to end by itself.
                        AnswerMessage(60);
                        break;
                    case "relogin":
                        Form reloginForm = LogIn();
                        ClickLater(reloginForm, MenuItem(reloginForm, "TSMI_ReLogin"));
                        break;
                    case "kickout":
                        // Waits up to 60 s for a message box and answers it with OK.
                        LogIn();
                        AnswerMessage(60);
                        break;
                    case "dispatch":
                        RunDispatch(LogIn(), _args[5]);
                        break;
                    case "treeswitch":
                        RunTreeSwitch();
                        break;
                    case "mapmouse":
                        RunMapMouse(_args[5]);
                        break;
                    case "history":
                        RunHistory(_args[5]);
                        break;
                    case "gps":
                        RunGps(_args[5]);
                        break;
                    case "mapswitch":
                        RunMapSwitch(_args[5]);
                        break;
                    case "call":
                        RunCall(_args[5]);
                        break;
                    case "radio":
                        RunRadio(_args[5]);
                        break;
                    case "regions":
                        RunRegions(_args[5]);
                        break;
                    case "settings":
                        RunSettings();
                        break;
                    case "message":
                        RunMessage(_args[5]);
                        break;
                    case "live":
                        RunLive();
                        break;
                    case "callid":
                        RunCallId();
                        break;
                    case "logheight":
                        RunLogHeight();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The whole exception text is printed, then exit code 1 ends the process, the
                // client's windows included.
                Say("error: " + ex);
                Environment.Exit(1);
            }
        }

        private static void Say(string line)
        {
            Console.Out.WriteLine(line);
            // Flushed so a reader of the output sees each line as soon as it is written.
            Console.Out.Flush();
        }

        private static Form FillLogin()
        {
            Form login = WaitForm("LoginForm", 60);
            // The server address is always the local loopback; only the port comes from the
            // arguments.
            Set(login, "txtServerIP", "127.0.0.1");
            Set(login, "txtServerPort", _args[1]);
            Set(login, "txtUserName", _args[2]);
            // The empty job leaves the password blank.
            Set(login, "txtPassword", _args[0] == "empty" ? "" : _args[3]);
            return login;
        }

        private static Form LogIn()
        {
            // The click is queued; the main form counts once it has a handle and is visible, then
            // 500 ms pass before "main" is printed.
            Click(FillLogin(), "btnLogin");
            Form main = WaitForm("MainForm", 60);
            Thread.Sleep(500);
            Say("main");
            return main;
        }

        /// <summary>Reads the open message box's text, then clicks its OK (or the button named).</summary>
        private static void AnswerMessage(int seconds, string button = "OK")
        {
            Form box = WaitForm("MessageDialogForm", seconds);
            // The box's text is all its direct labels joined by spaces.
            Say("message: " + UI(box, () => string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text))));
            // Buttons are searched one level down; each one's Tag is compared with the name parsed
            // into the Tag's own enum type, so "YES" matches the button whose Tag is that type's
            // YES value.
            Button ok = UI(box, () => box.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).First(b => b.Tag.Equals(Enum.Parse(b.Tag.GetType(), button))));
            ClickLater(box, ok);
        }

        private static Form WaitForm(string typeName, int seconds, Func<Form, bool> which = null)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                try
                {
                    // A form counts only once it has a handle, is visible and passes the optional
                    // filter.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.IsHandleCreated && f.Visible && (which == null || which(f)));
                    if (form != null)
                    {
                        return form;
                    }
                }
                catch (InvalidOperationException)
                {
                    // the list changed while it was read
                }
                // Polled every 100 ms until the time runs out, then TimeoutException.
                Thread.Sleep(100);
            }
            throw new TimeoutException("no " + typeName);
        }

        private static bool WaitGone(Form form, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            // These properties are read from this thread without Invoke.
            while (DateTime.Now < until && form.IsHandleCreated && form.Visible)
            {
                Thread.Sleep(100);
            }
            return !(form.IsHandleCreated && form.Visible);
        }

        private static string WaitText(Form form, string name, Func<string, bool> done)
        {
            // The limit is fixed at 15 s; the last text read is returned even if done never held.
            DateTime until = DateTime.Now.AddSeconds(15);
            string text = string.Empty;
            while (DateTime.Now < until)
            {
                text = UI(form, () => Find(form, name).Text);
                if (done(text))
                {
                    break;
                }
                Thread.Sleep(100);
            }
            return text;
        }

        private static T UI<T>(Form form, Func<T> func)
        {
            // Invoke blocks until the function has run on the form's UI thread and rethrows its
            // exception here.
            return (T)form.Invoke(func);
        }

        private static Control Find(Form form, string name)
        {
            // First throws InvalidOperationException when no control at any depth has the name.
            return form.Controls.Find(name, true).First();
        }

        private static void Set(Form form, string name, string text)
        {
            // The assignment's value, the text, is what UI returns.
            UI(form, () => Find(form, name).Text = text);
        }

        private static void Click(Form form, string name)
        {
            // The lookup is made synchronously; only the click is queued.
            ClickLater(form, UI(form, () => Find(form, name)));
        }

        /// <summary>Clicks without waiting: the click may open a modal form.</summary>
        private static void ClickLater(Form form, object item)
        {
            // BeginInvoke returns at once, so a modal form opened by the click cannot block this
            // thread.
            form.BeginInvoke(new MethodInvoker(() =>
            {
                // Anything not a Button is cast to ToolStripItem; another type fails that cast on
                // the UI thread.
                if (item is Button)
                {
                    ((Button)item).PerformClick();
                }
                else
                {
                    ((ToolStripItem)item).PerformClick();
                }
            }));
        }

        /// <summary>An item of the main window's menu (MainMenuStrip keeps them private).</summary>
        private static ToolStripMenuItem MenuItem(Form main, string name)
        {
            // Two private fields are read in turn: the main form's menu strip, then the named item
            // on it.
            object strip = typeof(MainForm).GetField("_mainMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            return (ToolStripMenuItem)typeof(MainMenuStrip).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(strip);
        }
    }
}

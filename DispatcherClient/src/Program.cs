/*
 * Entry point of a single-instance WinForms client. Main first hooks the UI-thread and AppDomain
 * exception handlers, then looks for another running copy and loads the language XML files. With
 * no other copy, it shows LoginForm and, only on OK, releases the login form's business objects
 * and runs MainForm as the message loop. Otherwise it shows a localized warning and exits. When
 * the IsLogout setting is "1", RunningInstance waits 5 seconds and then kills a matching copy
 * instead of reporting it, so startup continues as the first instance. Any failure in Main is
 * logged, and a minidump is attempted.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LogCore;
using MsgBox;
using ClientConfig;
using System.Diagnostics;
using BusinessCenter;
using System.Reflection;
using System.Threading;
namespace DispatcherClient
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Registered before any form exists, so exceptions thrown on the UI thread during
                // login also reach this handler.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);//Application.ThreadException是主线程的异常处理事件
                // This handler only logs. It cannot stop the runtime from ending the process.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // The language files load in both branches because the warning in the else branch
                // needs localized strings.
                Process processRunning = RunningInstance();//单实例检查
                GetLanguageFile();//获取语言包

                if (processRunning == null)//第一个实例
                {
                    LoginForm form = new LoginForm();

                    // Any result other than OK, including closing the dialog, ends the program
                    // without opening MainForm.
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    else
                    {

                        form.DisposeBusiness();
                        MainForm main = new MainForm();
                        // Blocks until MainForm closes, which ends Main.
                        Application.Run(main);
                    }
                }
                else//程序已经打开
                {
                    string Language = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "Main_isExistSystemContent");
                    string content = AppConfig.GetInstance.GetPluginLanguage("EVVEVIKClient", "MessageBox_Sure");
                    Screen scr = Screen.PrimaryScreen;
                    // The warning is shown on the primary screen.
                    MyMessageBox.Show(Language, content, MsgBoxButtons.OK, MsgBoxIcon.Warning, scr);//提示：程序已经打开
                    return;
                }
            }
            catch (Exception ex)
            {
                // The dump attempt has its own try, so a failure while dumping is logged and does
                // not escape Main.
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(Main)" + ex.Message);
                try
                {
                    // Writes MiniDmp.dmp in the Log folder. Each failure in Main overwrites the
                    // previous dump.
                    MiniDump.TryDump("MiniDmp.dmp", MiniDump.Option.Normal);
                }
                catch (Exception ex1)
                {
                    BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(MiniDump.TryDump)" + ex1.Message);
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // For an Exception, ExceptionObject.ToString includes its type, message and stack
            // trace. The same text goes to two separate logs.
            LogFileSimple.Log("DispatcherClient", "CurrentDomain_UnhandledException", e.ExceptionObject.ToString());
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(CurrentDomain_UnhandledException)" + (e.ExceptionObject.ToString()));
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)//Application.ThreadException是主线程的异常处理事件
        {
            LogFileSimple.Log("DispatcherClient", "CurrentDomain_UnhandledException", (e.Exception.Message + e.Exception.StackTrace));

            // Message and stack trace are written as two separate entries in the business log.
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(Application_ThreadException)" + (e.Exception.Message));
            BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, "(Application_ThreadException)" + (e.Exception.StackTrace));
        }

        private static bool GetLanguageFile()
        {
            try
            {
                // The Language folder is expected next to the executable. If it is missing,
                // nothing is loaded and false is returned.
                string LanguagePath = Application.StartupPath + "\\Language\\";
                DirectoryInfo dir = new DirectoryInfo(LanguagePath);
                if (!dir.Exists)
                {
                    return false;
                }
                //获取操作目录文件信息  
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo fin in files)
                {
                    // The comparison is case-sensitive, so a file ending in ".XML" is skipped.
                    if (fin.Extension == ".xml")
                    {
                        string fileNameStr = fin.Name;
                        // Strips the four characters of ".xml". For example, "en-US.xml" passes
                        // "en-US" together with the folder path.
                        string fileNameEx = fileNameStr.Substring(0, fileNameStr.Length - 4);
                        AppConfig.GetInstance.ReadAllLanguageFile(fileNameEx, LanguagePath);
                    }

                }
                // Runs only after every XML file has been read, so all languages are loaded before
                // the initial one is chosen.
                AppConfig.GetInstance.SetInitLanguage();
                return true;
            }
            catch (Exception e)
            {
                LogFileSimple.Log("DispatcherClient", "GetLanguageFile", (e.Message + e.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// 获取运行中的实例
        /// </summary>
        /// <returns></returns>
        public static Process RunningInstance()
        {
            try
            {
                string config = AppConfig.GetInstance.GetConfigString("IsLogout");//获取配置中IsLogout的值

                if (config != null && config.Equals("1"))//如果IsLogout==1，则等待5秒
                {
                    // The wait runs before the process scan, so an older copy that exits within
                    // these 5 seconds is not found.
                    Thread.Sleep(5000);
                }
                Process current = Process.GetCurrentProcess();//获取当前进程
                // Copies of the program started from other folders share this name; the path check
                // below tells them apart.
                Process[] processes = Process.GetProcessesByName(current.ProcessName);//获取所有与当前进程名一样的进程
                foreach (Process process in processes)//遍历所有找到的进程
                {
                    // Forward slashes are converted so the assembly path has the same form as
                    // MainModule.FileName. An exception here, such as from MainModule, reaches the
                    // catch, which returns null, and startup then proceeds as the first instance.
                    if ((process.Id != current.Id) && (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName))//根据进程ID不同及程序集在内存中的位置是否在进程所在的exe路径中来判断进程是否相同
                    {
                        if (config != null && config.Equals("1"))//如果IsLogout==1，则强行关闭进程
                        {
                            // Returns right after Kill without waiting for the old process to
                            // exit.
                            process.Kill();
                            return null;
                        }
                        else
                        {
                            // The first matching copy found is reported, and any further copies
                            // are not examined.
                            return process;//返回找到的进程
                        }
                    }
                }
                return null;//没有找到进程
            }
            catch (Exception e)
            {
                LogFileSimple.Log("DispatcherClient", "RunningInstance", (e.Message + e.StackTrace));
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("MainForm", 4, e.ToString());
                return null;
            }
        }
    }
}

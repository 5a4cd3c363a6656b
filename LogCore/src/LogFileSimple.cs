/*
 * Writes log lines to a daily file through one background thread. Log adds a LogNode to a shared
 * list under a lock and releases the semaphore once, and Run waits on that semaphore, takes the
 * oldest node under the same lock and appends it to the file. The static constructor chooses the
 * directory, opens the day's file through Init and starts the thread; if any step fails, Log drops
 * every message. Run switches to a new file when the day changes and renames the current file
 * aside once it grows past _logSize. Its own failures go to the Windows event log instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace LogCore
{
    /// <summary>
    /// core核心日志对象
    /// </summary>
    public class LogFileSimple
    {
        private static string _dirPath = string.Empty;//日志保存的路径
        private static string _filename = string.Empty;//文件名称
        /// <summary>
        /// Guards _LogList: Log holds it while adding and Run while removing, since List is not
        /// thread-safe.
        /// </summary>
        private static object obj = new object();  /*写核心日志时锁*/

        /// <summary>
        /// 信号量，通知线程向文件写日志
        /// </summary>
        private static Semaphore _semaphore = new Semaphore(0, int.MaxValue);

        /// <summary>
        /// 写线程
        /// </summary>
        private static Thread _logThread = null;

        /// <summary>
        /// 待写入日志
        /// </summary>
        private static List<LogNode> _LogList = new List<LogNode>();

        /// <summary>
        /// 判断是否成功创建核心日志
        /// </summary>
        private static bool _bSuccessStart = false;

        /// <summary>
        /// 日志最大大小
        /// </summary>
        private static int _logSize = 0;

        /// <summary>
        /// Opened by Init and replaced on a day change or size rotation; only Run writes lines
        /// through it, and Dispose closes it.
        /// </summary>
        private static StreamWriter _writer = null;
        private static FileStream _fs = null;
        /// <summary>
        /// Set once in the constructor; Run and Dispose build the path from _dirPath and _filename
        /// instead.
        /// </summary>
        private static string _fullName = string.Empty;

        static LogFileSimple()
        {
            try
            {
                // ApplicationData is used when that folder exists, otherwise the process's current
                // directory.
                string appPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                _dirPath = Environment.CurrentDirectory;
                DirectoryInfo dirOfD = new DirectoryInfo(appPath);

                if (dirOfD.Exists)
                {
                    _dirPath = appPath;
                }

                _dirPath = string.Format("{0}\\\\LogCore\\", _dirPath);

                _filename = string.Format("core{0}.log", DateTime.Now.ToString("yyyyMMdd"));
                _fullName = _dirPath + _filename;
                if (!Directory.Exists(_dirPath))
                {
                    Directory.CreateDirectory(_dirPath);
                }

                // Opens the day's file before the thread starts, so Run has a writer for its first
                // line.
                Init();

                // Rotation threshold: 10 * 1024 * 1024 = 10485760 bytes.
                _logSize = 10 * 1024 * 1024;

                _logThread = new Thread(Run);
                _logThread.IsBackground = true;
                _logThread.Start();
                // Set only after every step above succeeded; Log checks it.
                _bSuccessStart = true;
            }
            catch (Exception e)
            {
                // Failure leaves logging off, and Log then returns without queuing anything.
                _bSuccessStart = false;
                EventLog eventLog1 = new EventLog();
                eventLog1.Source = "LogCore Component";
                eventLog1.WriteEntry("启动核心日志服务异常" + e.Message, EventLogEntryType.Error);
            }

        }

        /// <summary>
        /// 记录日志核心函数
        /// </summary>
        /// <param name="classname">类名</param>
        /// <param name="function">函数名称</param>
        /// <param name="msg">日志</param>
        public static void Log(string classname, string function, string msg)
        {
            LogNode node;
            // Calls made when start failed are silently dropped.
            if (_bSuccessStart)
            {
                lock (obj)  //核心日志加锁
                {
                    try
                    {
                        node = new LogNode(classname, function, msg);
                        if (node != null)
                        {
                            _LogList.Add(node);
                        }
                        else
                        {
                            WriteEntry(string.Format("构造核心日志对象出现异常classname={0}，function={1}，msg={2}", classname, function, msg), EventLogEntryType.Error);
                            return;
                        }

                    }
                    catch (InvalidOperationException err)
                    {
                        // This branch does not return, so the semaphore is still released; Run's
                        // count check absorbs a release that has no node.
                        WriteEntry(string.Format("构造核心日志对象,Enqueue错误，classname={0}，function={1}，msg={2}，ex={3}", classname, function, msg, err.Message), EventLogEntryType.Information);
                    }
                    catch (Exception e)
                    {
                        WriteEntry(string.Format("构造核心日志对象出现异常classname={0}，function={1}，msg={2}，ex={3},logQueueCount = {4}", classname, function, msg, e.Message, _LogList.Count), EventLogEntryType.Error);
                        return;
                    }

                    // One release per queued node wakes Run once for it.
                    _semaphore.Release();
                }
            }
          
        }


        /// <summary>
        /// 核心日志出现异常时，核心日志自己写日志到电子日志
        /// </summary>
        private static void WriteEntry(string msg, EventLogEntryType logType)
        {
            try
            {
                // Any exception here is swallowed.
                EventLog eventLog2 = new EventLog();
                eventLog2.Source = "LogCore Component";
                eventLog2.WriteEntry(msg, logType);
            }
            catch
            {

            }
        }


        /// <summary>
        /// 主线程，用于写文件
        /// </summary>
        private static void Run()
        {
            DateTime currentTime = DateTime.Now;
            int nDay = currentTime.Day;
            while (true)
            {
                try
                {
                    // Blocks until Log releases; each wake handles at most one node.
                    _semaphore.WaitOne();
                    {
                        // A wake with an empty list just loops back to waiting.
                        if (_LogList.Count > 0)
                        {
                            LogNode logElement = null;
                            lock (obj)
                            {
                                try
                                {
                                    // Oldest first, so lines are written in the order Log queued
                                    // them.
                                    logElement = _LogList[0];
                                    _LogList.RemoveAt(0);
                                }
                                catch { }
                            }

                            if (logElement != null)
                            {
                                // nDay starts from the thread's start time; only the day of month
                                // is compared, and a change reopens under the new date's name.
                                if (DateTime.Now.Day != nDay)
                                {
                                    nDay = DateTime.Now.Day;
                                    _filename = string.Format("core{0}.log", DateTime.Now.ToString("yyyyMMdd"));
                                    if (_writer != null)
                                        _writer.Close();
                                    if (_fs != null)
                                        _fs.Close();
                                    Init();
                                }

                                string fullName = _dirPath + "\\" + _filename;

                                if (File.Exists(fullName))
                                {
                                    FileInfo info = new FileInfo(fullName);
                                    // Past _logSize bytes, the file is closed and renamed with a
                                    // timestamp down to fractions of a second, and the null writer
                                    // makes the check below reopen a fresh file under the original
                                    // name.
                                    if (info.Length > _logSize)
                                    {
                                        _writer.Close();
                                        _fs.Close();
                                        _writer = null;
                                        File.Move(fullName, _dirPath + "\\" + string.Format("core{0}.log", DateTime.Now.ToString("yyyyMMddHHmmssfffff")));
                                    }
                                }

                                // Reopens if either handle is gone; each line then reads time,
                                // class, function and message, so class A, function F, message m
                                // gives "<time>:A.F:m".
                                if (_fs == null || _writer == null)
                                    Init();
                                //写日志
                                _writer.WriteLine("{0}:{1}.{2}:{3}", logElement.LogTime.ToString("yyyy-MM-dd HH:mm:ss.ffff"), logElement.ClassName, logElement.Function, logElement.Msg);
                                // Flushing each line keeps the file current if the process ends
                                // without Dispose.
                                _writer.Flush();
                            }
                        }
                    }
                }
                catch (ThreadAbortException e)
                {
                    // The runtime rethrows an abort at the end of this catch, so the thread still
                    // ends.
                    WriteEntry("线程中止" + e.Message, EventLogEntryType.Information);
                }
                catch (Exception e)
                {
                    // Any other error is recorded and the loop goes on; the node being written is
                    // lost.
                    WriteEntry("写核心日志出现异常" + e.Message, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private static void Init()
        {
            // Append mode creates the file if absent and otherwise adds to its end.
            _fs = new FileStream(_dirPath + "\\" + _filename, System.IO.FileMode.Append, System.IO.FileAccess.Write);
            _writer = new StreamWriter(_fs);
        }
        /// <summary>
        /// 释放
        /// </summary>
        public static void Dispose()
        {
            try
            {
                // Handles are closed first, even when start failed.
                if (_writer != null)
                    _writer.Close();
                if (_fs != null)
                    _fs.Close();
                if (!_bSuccessStart)
                    return;

                if (_LogList != null)
                    _LogList.Clear();
                if (_logThread != null)
                {
                    // Stops the writer thread; nodes not yet written were discarded by the Clear
                    // above.
                    _logThread.Abort();
                }

                string fullName = _dirPath + "\\" + _filename;

                if (File.Exists(fullName))
                {
                    FileInfo info = new FileInfo(fullName);
                    // An empty current file is removed so an unused day leaves no file behind.
                    if (info.Length <= 0)//生成的文件无内容时，删除日志
                    {
                        info.Delete();
                    }
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// 日志节点
        /// </summary>
        private class LogNode
        {

            public LogNode(string classname, string function, string msg)
            {
                this.ClassName = classname;
                this.Function = function;
                this.Msg = msg;
                // The time is taken when Log queues the node, not when Run writes it.
                this.LogTime = DateTime.Now;
            }

            /// <summary>
            /// 类名称
            /// </summary>
            public string ClassName { get; set; }

            /// <summary>
            /// 函数名字
            /// </summary>
            public string Function { get; set; }

            /// <summary>
            /// 日志内容
            /// </summary>
            public string Msg { get; set; }

            /// <summary>
            /// 日志生成的时间
            /// </summary>
            public DateTime LogTime { get; set; }
        }

    }
}

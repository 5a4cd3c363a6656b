/*
 * Writes a minidump of the current process through dbghelp's MiniDumpWriteDump. TryDump builds the
 * target path under the application's Log folder, creates any missing folders, and creates or
 * truncates the file. It then calls Write with the chosen Option flags. Write fills the
 * exception-information struct with the current native thread ID and, when asked, the runtime's
 * exception pointers. It uses the import that takes a reference to that struct only when those
 * pointers are non-zero, and the null-pointer import otherwise. TryDump always goes through the
 * two-argument Write, so its dumps carry no exception information.
 */
using BusinessCenter;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace DispatcherClient
{
    public static class MiniDump
    {
        /// <summary>
        /// Values mirror the native MINIDUMP_TYPE bits and can be combined, for example
        /// WithDataSegs | WithHandleData gives 0x5. ValidTypeFlags sets every bit from 0x1 through
        /// 0x20000.
        /// </summary>
        [Flags]
        public enum Option : uint
        {
            Normal = 0x00000000,
            WithDataSegs = 0x00000001,
            WithFullMemory = 0x00000002,
            WithHandleData = 0x00000004,
            FilterMemory = 0x00000008,
            ScanMemory = 0x00000010,
            WithUnloadedModules = 0x00000020,
            WithIndirectlyReferencedMemory = 0x00000040,
            FilterModulePaths = 0x00000080,
            WithProcessThreadData = 0x00000100,
            WithPrivateReadWriteMemory = 0x00000200,
            WithoutOptionalData = 0x00000400,
            WithFullMemoryInfo = 0x00000800,
            WithThreadInfo = 0x00001000,
            WithCodeSegs = 0x00002000,
            WithoutAuxiliaryState = 0x00004000,
            WithFullAuxiliaryState = 0x00008000,
            WithPrivateWriteCopyMemory = 0x00010000,
            IgnoreInaccessibleMemory = 0x00020000,
            ValidTypeFlags = 0x0003ffff,
        }

        /// <summary>
        /// Tells Write whether to ask the runtime for exception pointers. With None, the dump is
        /// written without an exception stream.
        /// </summary>
        private enum ExceptionInfo
        {
            None,
            Present
        }

        // Methods
        [DllImport("dbghelp.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "MiniDumpWriteDump", ExactSpelling = true, SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, ref MiniDumpExceptionInformation expParam, IntPtr userStreamParam, IntPtr callbackParam);
        /// <summary>
        /// A second import of the same entry point takes expParam as IntPtr. A ref struct argument
        /// cannot be null, so this form is needed to pass IntPtr.Zero.
        /// </summary>
        [DllImport("dbghelp.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "MiniDumpWriteDump", ExactSpelling = true, SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, IntPtr expParam, IntPtr userStreamParam, IntPtr callbackParam);
        /// <summary>
        /// Returns the OS thread ID, which dbghelp expects, rather than a managed thread ID.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern uint GetCurrentThreadId();
        private static bool Write(SafeHandle fileHandle, Option options, ExceptionInfo exceptionInfo)
        {
            Process currentProcess = Process.GetCurrentProcess();
            IntPtr handle = currentProcess.Handle;
            uint id = (uint)currentProcess.Id;
            MiniDumpExceptionInformation exceptionInformation = new MiniDumpExceptionInformation();
            exceptionInformation.ThreadId = GetCurrentThreadId();
            // False because the exception pointers belong to this process's own address space,
            // which is the process being dumped.
            exceptionInformation.ClientPointers = false;
            exceptionInformation.ExceptionPointers = IntPtr.Zero;

            if (exceptionInfo == ExceptionInfo.Present)
            {
                exceptionInformation.ExceptionPointers = System.Runtime.InteropServices.Marshal.GetExceptionPointers();
            }

            // When no pointers are available, either because none were requested or because the
            // runtime reported zero, the null-pointer import is used.
            if (exceptionInformation.ExceptionPointers == IntPtr.Zero)
            {
                return MiniDumpWriteDump(handle, id, fileHandle, (uint)options, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            }

            return MiniDumpWriteDump(handle, id, fileHandle, (uint)options, ref exceptionInformation, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Writes without exception information. This is the path TryDump uses.
        /// </summary>
        private static bool Write(SafeHandle fileHandle, Option dumpType)
        {
            return Write(fileHandle, dumpType, ExceptionInfo.None);
        }

        /// <summary>
        /// dmpPath is relative to &lt;AppData&gt;\Calviria\Evvevik_Client\Log\. If the AppData folder
        /// does not exist, the current directory is used instead. Example: "MiniDmp.dmp" becomes
        /// "&lt;AppData&gt;\Calviria\Evvevik_Client\Log\MiniDmp.dmp". Failures are logged and rethrown.
        /// </summary>
        public static bool TryDump(String dmpPath, Option dmpType = Option.Normal)
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                String pathStr = Environment.CurrentDirectory;
                DirectoryInfo di = new DirectoryInfo(path);
                if (di.Exists)
                {
                    pathStr = path;
                }
                String logPath = string.Format("{0}\\{1}\\{2}\\Log\\", pathStr, "Calviria", "Evvevik_Client");

                // Path.Combine discards logPath when dmpPath is rooted, so an absolute dmpPath is
                // used as given.
                string fullPath = Path.Combine(logPath, dmpPath);

                String dirPath = Path.GetDirectoryName(fullPath);
                // dmpPath may contain subfolders. For example, "crash\\a.dmp" creates Log\crash if
                // it is missing.
                if (dirPath != null && !Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // FileMode.Create overwrites an existing file, so repeated dumps to the same name
                // keep only the latest one.
                using (FileStream fs = new FileStream(fullPath, FileMode.Create))
                {
                    // The file handle stays open until Write returns, and the using block closes
                    // it afterwards.
                    return Write(fs.SafeFileHandle, dmpType);
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent("DispatcherClient", 0, ex.Message);
                throw ex;

            }
        }
        #region MiniDumpExceptionInformation
        /// <summary>
        /// Pack = 4 and this field order match the native MINIDUMP_EXCEPTION_INFORMATION layout.
        /// ClientPointers is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct MiniDumpExceptionInformation
        {
            public uint ThreadId;
            public IntPtr ExceptionPointers;
            [MarshalAs(UnmanagedType.Bool)]
            public bool ClientPointers;
        }
        #endregion
    }
}

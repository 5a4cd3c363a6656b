/*
 * Decides from WMI logical disk data whether the drive holding a given file path has too little
 * room for logging, so callers can skip writing when it returns true. Every return other than a
 * matching drive with a known size and more than MinDisk megabytes free counts as over, including
 * caught errors, which are also passed to LogFileSimple.Log.
 */
using System;
using System.Management;

namespace LogCore
{
    public class DiskManager
    {
        private const string className = "LogCore.DiskManager.";

        //最小磁盘空间，单位为M，低于该空间时不写日志
        public const int MinDisk = 500;

        /// <summary>
        /// 记录是否超过磁盘配额
        /// </summary>
        /// <param name="fileName">文件名称，要带上盘符对应的地址</param>
        public static bool IsDiskOver(string fileName)
        {
            ManagementClass mc = new ManagementClass("Win32_LogicalDisk"); //实例化 ManagementClass     
            ManagementObjectCollection moCol = mc.GetInstances();
            // The first two characters, such as "C:", are compared with each disk's Name, which
            // WMI gives in that drive-letter-and-colon form.
            string diskHead = fileName.Substring(0, 2);
            foreach (ManagementObject mo in moCol)
            {
                try
                {
                    if (diskHead.Equals(mo["Name"].ToString()))
                    {
                        // A missing Size converts to 0 and is treated as over.
                        if (Convert.ToInt64(mo["Size"]) > 0)
                        {
                            // Bytes to megabytes: 600 MB free gives 600 > 500, so false; exactly
                            // 500 gives true.
                            long freeSpace = Convert.ToInt64(mo["FreeSpace"]) / 1024 / 1024;
                            if (freeSpace > MinDisk)
                                return false;
                            else
                                return true;
                        }
                        else
                            return true;//没界定大小，返回true
                    }
                }
                catch (Exception e)
                {
                    LogFileSimple.Log(className, "IsDiskOver", e.Message + e.StackTrace);
                    return true;//异常时禁止写核心日志，防止核心日志出现大量日志
                }
            }
            return true;
        }

    }
}

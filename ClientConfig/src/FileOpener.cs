using System;
using System.Diagnostics;

namespace ClientConfig
{
    /// <summary>
    /// Opens an exported file with the desktop's program for it.
    /// </summary>
    public static class FileOpener
    {
        /// <summary>
        /// On Linux that is the desktop opener xdg-open, started here (Mono's shell execute finds it
        /// but does not start it), given the path with this system's separators.
        /// </summary>
        public static void OpenFile(string fileName)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + fileName.Replace('\\', '/') + "\"");
            }
            else
            {
                Process.Start(fileName);
            }
        }
    }
}

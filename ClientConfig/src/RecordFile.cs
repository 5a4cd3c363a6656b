/*
 * Reads and writes record files whole. Read turns each non-empty line into its '|'-split fields
 * and returns an empty list for a null, empty or missing path. Write replaces the file with the
 * given lines after creating its folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ClientConfig
{
    /// <summary>
    /// The per-user record files beside ClientConfig.xml: one record a line, fields split by '|'.
    /// </summary>
    internal static class RecordFile
    {
        public static List<string[]> Read(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split('|')).ToList();
        }

        public static void Write(string path, IEnumerable<string> lines)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }
    }
}

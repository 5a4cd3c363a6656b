/*
 * Stores settings as Key, Value and Description attributes of Item elements in one XML file at the
 * static path, which must be set before any other call. Each lookup or change holds the shared
 * lock and reloads the whole file through Load, which first writes an empty Config root if the
 * file is missing. FindItem matches items by Key, and AddItem and UpdateItem save the whole
 * document back to path.
 */
using System.IO;
using System.Xml;

namespace ClientConfig
{
    /// <summary>
    /// ClientConfig.xml: &lt;Config&gt;&lt;Item Key="" Value="" Description="" /&gt;...&lt;/Config&gt;
    /// </summary>
    public static class ClientConfigXml
    {
        /// <summary>
        /// Serializes load, change and save across threads. Load calls CreateDocument while the
        /// lock is already held, which works because C# locks are reentrant.
        /// </summary>
        private static readonly object _lock = new object();

        public static string path { get; set; }

        public static bool IsExitsConfigXml()
        {
            return File.Exists(path);
        }

        public static void CreateDocument()
        {
            lock (_lock)
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateElement("Config"));
                doc.Save(path);
            }
        }

        public static bool IsExitsItem(string key)
        {
            lock (_lock)
            {
                // Load creates the file when it is missing, so even a lookup can write an empty
                // document to disk.
                return FindItem(Load(), key) != null;
            }
        }

        public static void QueryItem(string key, ref string value, ref string description)
        {
            lock (_lock)
            {
                XmlElement item = FindItem(Load(), key);
                // When the key is absent, the caller's ref variables keep whatever they held
                // before the call.
                if (item != null)
                {
                    value = item.GetAttribute("Value");
                    description = item.GetAttribute("Description");
                }
            }
        }

        public static void AddItem(string key, string value, string description)
        {
            lock (_lock)
            {
                XmlDocument doc = Load();
                XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("Key", key);
                item.SetAttribute("Value", value);
                item.SetAttribute("Description", description);
                // The key is not checked for an existing item, so adding it twice leaves two
                // items, and lookups then return the first in document order.
                doc.DocumentElement.AppendChild(item);
                doc.Save(path);
            }
        }

        public static void UpdateItem(string key, string value)
        {
            lock (_lock)
            {
                XmlDocument doc = Load();
                XmlElement item = FindItem(doc, key);
                if (item != null)
                {
                    item.SetAttribute("Value", value);
                    doc.Save(path);
                }
            }
        }

        private static XmlDocument Load()
        {
            if (!IsExitsConfigXml())
            {
                CreateDocument();
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static XmlElement FindItem(XmlDocument doc, string key)
        {
            // GetElementsByTagName searches all descendants of Config, and the Key comparison is
            // ordinal and case-sensitive.
            foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("Item"))
            {
                if (item.GetAttribute("Key") == key)
                {
                    return item;
                }
            }
            return null;
        }
    }
}

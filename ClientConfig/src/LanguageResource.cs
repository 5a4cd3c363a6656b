/*
 * Loads a language XML file whole on each ReadLanguageResource call and builds a new map from
 * section Name to item Key to the item's text. Only the file path is kept in the instance.
 */
using System.Collections.Generic;
using System.Xml;

namespace ClientConfig
{
    /// <summary>
    /// Reads one language file:
    /// &lt;Resource&gt;&lt;Section Name="plugin"&gt;&lt;Item Key="id"&gt;text&lt;/Item&gt;...&lt;/Section&gt;...&lt;/Resource&gt;
    /// into section -> key -> text.
    /// </summary>
    public class LanguageResource
    {
        private string _languageFilePath;

        public LanguageResource(string languageFilePath)
        {
            _languageFilePath = languageFilePath;
        }

        public Dictionary<string, Dictionary<string, string>> ReadLanguageResource()
        {
            Dictionary<string, Dictionary<string, string>> resource = new Dictionary<string, Dictionary<string, string>>();
            XmlDocument doc = new XmlDocument();
            doc.Load(_languageFilePath);
            foreach (XmlElement section in doc.DocumentElement.GetElementsByTagName("Section"))
            {
                Dictionary<string, string> items = new Dictionary<string, string>();
                foreach (XmlElement item in section.GetElementsByTagName("Item"))
                {
                    // A later item with the same key overwrites the earlier one, and an item with
                    // no Key attribute is stored under an empty key.
                    items[item.GetAttribute("Key")] = item.InnerText;
                }
                // A repeated section Name replaces the earlier section's map; the two are not
                // merged.
                resource[section.GetAttribute("Name")] = items;
            }
            return resource;
        }
    }
}

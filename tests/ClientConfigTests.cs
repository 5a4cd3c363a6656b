/*
 * Tests for the client configuration: AppConfig is a singleton that stores its keys in the XML
 * file at ClientConfigXml.path, and the test reloads that file to check the stored items directly.
 * LanguageResource turns Section and Item elements into a dictionary keyed first by section Name,
 * then by item Key.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ClientConfig;
using Xunit;

namespace Tests
{
    public class ClientConfigTests
    {
        [Fact]
        public void AppConfigKeepsKeyInClientConfigXml()
        {
            AppConfig config = AppConfig.GetInstance;
            config.SetAppConfigValue("TestKey", "first");
            // Setting the same key twice must replace the value rather than add a second Item; the
            // count check below confirms this.
            config.SetAppConfigValue("TestKey", "second");
            Assert.Equal("second", config.GetConfigString("TestKey"));

            // the file itself holds one item with the new value
            XmlDocument doc = new XmlDocument();
            doc.Load(ClientConfigXml.path);
            XmlNodeList items = doc.SelectNodes("/Config/Item[@Key='TestKey']");
            Assert.Equal(1, items.Count);
            Assert.Equal("second", ((XmlElement)items[0]).GetAttribute("Value"));

            // reading a missing key adds it empty
            Assert.Equal(string.Empty, config.GetConfigString("TestMissingKey"));
            // The file is loaded again because reading the missing key has just written a new
            // empty item to it.
            doc.Load(ClientConfigXml.path);
            Assert.NotNull(doc.SelectSingleNode("/Config/Item[@Key='TestMissingKey']"));
        }

        [Fact]
        public void LanguageResourceReadsSections()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Resource><Section Name=\"Language\"><Item Key=\"Display\">English</Item></Section>"
                + "<Section Name=\"LogEventPlugin\"><Item Key=\"Title\">Event log</Item><Item Key=\"Clear\">Clear</Item></Section></Resource>");
            Dictionary<string, Dictionary<string, string>> resource = new LanguageResource(path).ReadLanguageResource();
            Assert.Equal("English", resource["Language"]["Display"]);
            Assert.Equal("Event log", resource["LogEventPlugin"]["Title"]);
            // The Language section's item must not leak into this section, so it holds exactly its
            // own two items.
            Assert.Equal(2, resource["LogEventPlugin"].Count);
            File.Delete(path);
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): the data it serves and keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ClientConfig;

namespace DispatchServer
{
    /// <summary>
    /// The data file, held in memory for the whole run: root <c>ServerData</c> with one element per
    /// list reply payload (<c>Masters</c>, <c>Groups</c>, <c>MuteGroups</c>, <c>Devices</c>,
    /// <c>Accounts</c>, later areas add theirs) and <c>Settings</c>. What clients change is changed
    /// here and kept until the process ends; the file itself is never written.
    /// Access it only while holding <see cref="Server.Lock"/> (handlers and console commands are
    /// called with it held).
    /// </summary>
    public sealed class ServerData
    {
        public XmlDocument Doc { get; private set; }

        /// <summary>Seconds the client waits between heartbeats; always &gt; 0.</summary>
        public int HeartbeatInterval { get; private set; }

        public static ServerData Load(string path)
        {
            XmlDocument doc;
            using (StreamReader reader = new StreamReader(path))
            {
                doc = Request.Load(reader);
            }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "ServerData")
                throw new InvalidDataException("root element must be ServerData");

            ServerData data = new ServerData { Doc = doc };

            int interval;
            string text = data.Setting("HeartbeatInterval");
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out interval) || interval <= 0)
            {
                if (text.Length > 0)
                    Log.Warn("Settings/HeartbeatInterval '" + text + "' is not a positive number; using 10");
                interval = 10;
            }
            data.HeartbeatInterval = interval;

            // The file holds plain passwords; the client sends and compares the encoded text, so
            // memory holds that, and the Account List shows it.
            foreach (XmlElement account in data.Items("Accounts", "Account"))
            {
                XmlElement password = account["Password"];
                if (password == null)
                    password = Message.AddLeaf(account, "Password", "");
                password.InnerText = ConvetSecurityCode.EncryptDES(password.InnerText);
            }
            return data;
        }

        /// <summary>Text of Settings/name, or "".</summary>
        public string Setting(string name)
        {
            XmlElement settings = Doc.DocumentElement["Settings"];
            XmlElement e = settings == null ? null : settings[name];
            return e == null ? "" : e.InnerText.Trim();
        }

        /// <summary>The stored wrapper element (e.g. "Devices"), created empty if the file lacks it.</summary>
        public XmlElement Section(string wrapperName)
        {
            XmlElement e = Doc.DocumentElement[wrapperName];
            if (e == null)
                e = Message.AddElement(Doc.DocumentElement, wrapperName);
            return e;
        }

        /// <summary>The item elements of a section, e.g. Items("Devices", "Device").</summary>
        public List<XmlElement> Items(string wrapperName, string itemName)
        {
            List<XmlElement> items = new List<XmlElement>();
            foreach (XmlNode node in Section(wrapperName).ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null && e.Name == itemName)
                    items.Add(e);
            }
            return items;
        }

        /// <summary>The first item whose field has this value (ordinal), or null.</summary>
        public XmlElement Find(string wrapperName, string itemName, string field, string value)
        {
            foreach (XmlElement item in Items(wrapperName, itemName))
            {
                if (string.Equals(Field(item, field), value, StringComparison.Ordinal))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Stores a copy of <paramref name="item"/> in the section, replacing the item whose
        /// <paramref name="keyField"/> matches; returns the stored element.
        /// </summary>
        public XmlElement Upsert(string wrapperName, XmlElement item, string keyField)
        {
            XmlElement copy = (XmlElement)Doc.ImportNode(item, true);
            XmlElement old = Find(wrapperName, item.Name, keyField, Field(item, keyField));
            if (old != null)
                old.ParentNode.ReplaceChild(copy, old);
            else
                Section(wrapperName).AppendChild(copy);
            return copy;
        }

        /// <summary>Removes the item whose field has this value; false when there is none.</summary>
        public bool Remove(string wrapperName, string itemName, string field, string value)
        {
            XmlElement old = Find(wrapperName, itemName, field, value);
            if (old == null)
                return false;
            old.ParentNode.RemoveChild(old);
            return true;
        }

        /// <summary>Text of an item's child element, or "".</summary>
        public static string Field(XmlElement item, string name)
        {
            XmlElement e = item[name];
            return e == null ? "" : e.InnerText;
        }

        public XmlElement FindAccountByName(string userName)
        {
            return Find("Accounts", "Account", "UserName", userName);
        }

        public XmlElement FindAccountByGuid(string accountGuid)
        {
            return Find("Accounts", "Account", "AccountGUID", accountGuid);
        }
    }
}

// Plain stand-in for the dispatch server (which commands radios and can't be had): framing and XML envelope.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace DispatchServer
{
    /// <summary>
    /// The frame of the client's TCP socket: Int32 little-endian length of everything after it,
    /// one config byte (always 0 = plain), the XML as UTF-16LE, and a 00 00 terminator.
    /// </summary>
    public static class Frame
    {
        /// <summary>Larger frames are taken as a broken stream.</summary>
        public const int MaxLength = 64 * 1024 * 1024;

        public static byte[] Encode(string xml)
        {
            byte[] text = Encoding.Unicode.GetBytes(xml);
            int length = 1 + text.Length + 2;
            byte[] frame = new byte[4 + length];
            frame[0] = (byte)length;
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)(length >> 16);
            frame[3] = (byte)(length >> 24);
            frame[4] = 0x00;
            Buffer.BlockCopy(text, 0, frame, 5, text.Length);
            // The last two bytes stay 00 00.
            return frame;
        }

        public static int DecodeLength(byte[] header)
        {
            return header[0] | (header[1] << 8) | (header[2] << 16) | (header[3] << 24);
        }

        /// <summary>The text of a frame body (config byte first); trailing NULs removed.</summary>
        public static string DecodeText(byte[] body)
        {
            return Encoding.Unicode.GetString(body, 1, body.Length - 1).TrimEnd('\0');
        }
    }

    /// <summary>
    /// A command received from a client: the envelope's CmdName and CmdGUID and its Payload.
    /// </summary>
    public sealed class Request
    {
        public string CmdName { get; private set; }
        public string CmdGuid { get; private set; }
        /// <summary>The Payload element (never null; may be empty).</summary>
        public XmlElement Payload { get; private set; }

        /// <summary>Text of the first Payload child with this exact name, or "".</summary>
        public string Get(string name)
        {
            XmlElement e = Payload[name];
            return e == null ? "" : e.InnerText;
        }

        /// <summary>The first Payload child with this exact name, or null.</summary>
        public XmlElement Element(string name)
        {
            return Payload[name];
        }

        /// <summary>
        /// Parses one received envelope. Returns null (with the reason) when it is not XML or lacks
        /// Attribute/CmdName, Attribute/CmdGUID or Payload, as the client's own reader requires.
        /// </summary>
        public static Request Parse(string xml, out string error)
        {
            XmlDocument doc;
            try
            {
                doc = Load(xml);
            }
            catch (XmlException)
            {
                try
                {
                    doc = Load(StripInvalidXmlChars(xml));
                }
                catch (XmlException ex)
                {
                    error = "not XML: " + ex.Message;
                    return null;
                }
            }

            XmlElement root = doc.DocumentElement;
            XmlElement attribute = root == null ? null : root["Attribute"];
            XmlElement cmdName = attribute == null ? null : attribute["CmdName"];
            XmlElement cmdGuid = attribute == null ? null : attribute["CmdGUID"];
            XmlElement payload = root == null ? null : root["Payload"];
            if (cmdName == null || cmdName.InnerText.Length == 0 || cmdGuid == null || cmdGuid.InnerText.Length == 0 || payload == null)
            {
                error = "envelope lacks Attribute/CmdName, Attribute/CmdGUID or Payload";
                return null;
            }
            error = null;
            return new Request { CmdName = cmdName.InnerText, CmdGuid = cmdGuid.InnerText, Payload = payload };
        }

        /// <summary>Reads XML without DTDs, comments or whitespace-only text nodes.</summary>
        public static XmlDocument Load(string xml)
        {
            using (StringReader sr = new StringReader(xml))
            {
                return Load(sr);
            }
        }

        public static XmlDocument Load(TextReader input)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true
            };
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(input, settings))
            {
                doc.Load(reader);
            }
            return doc;
        }

        private static string StripInvalidXmlChars(string xml)
        {
            StringBuilder sb = new StringBuilder(xml.Length);
            foreach (char c in xml)
            {
                if (c < 0x20 && c != '\t' && c != '\n' && c != '\r')
                    continue;
                if (c >= 0xD800 && c < 0xE000)
                    continue;
                if (c > 0xFFFD)
                    continue;
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// A command the server sends: root, Attribute{ProductName, Version, CmdName, CmdGUID} and
    /// Payload, elements only, written on one line.
    /// </summary>
    public sealed class Message
    {
        /// <summary>The client's XML root element (its GlobalCommandName constant).</summary>
        public const string RootName = "Calviria";
        /// <summary>The client's ProductName value (GlobalCommandName.XMLPRODUCTNAME).</summary>
        public const string ProductName = "EVVEVIK";
        /// <summary>GlobalCommandName.XMLVERSION.</summary>
        public const string Version = "30";

        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly XmlDocument _doc = new XmlDocument();

        public string CmdName { get; private set; }
        public string CmdGuid { get; private set; }
        public XmlElement Payload { get; private set; }

        public Message(string cmdName, string cmdGuid)
        {
            CmdName = cmdName;
            CmdGuid = cmdGuid;
            XmlElement root = _doc.CreateElement(RootName);
            _doc.AppendChild(root);
            XmlElement attribute = _doc.CreateElement("Attribute");
            root.AppendChild(attribute);
            AddLeaf(attribute, "ProductName", ProductName);
            AddLeaf(attribute, "Version", Version);
            AddLeaf(attribute, "CmdName", cmdName);
            AddLeaf(attribute, "CmdGUID", cmdGuid);
            Payload = _doc.CreateElement("Payload");
            root.AppendChild(Payload);
        }

        /// <summary>A response: echoes the request's CmdGUID.</summary>
        public static Message Reply(Request request, string cmdName)
        {
            return new Message(cmdName, request.CmdGuid);
        }

        /// <summary>A message the server sends on its own: a new {guid}.</summary>
        public static Message Push(string cmdName)
        {
            return new Message(cmdName, NewGuid());
        }

        public static string NewGuid()
        {
            return Guid.NewGuid().ToString("B");
        }

        public static string Now()
        {
            return DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Adds a leaf under Payload.</summary>
        public Message Add(string name, string value)
        {
            AddLeaf(Payload, name, value);
            return this;
        }

        /// <summary>Adds an element under Payload, to be filled with <see cref="AddLeaf"/>.</summary>
        public XmlElement AddElement(string name)
        {
            return AddElement(Payload, name);
        }

        /// <summary>Adds a deep copy of a node (e.g. a stored subtree of the data file) under Payload.</summary>
        public Message AddCopy(XmlNode node)
        {
            Payload.AppendChild(_doc.ImportNode(node, true));
            return this;
        }

        /// <summary>Adds a deep copy of a node under the given element of this message.</summary>
        public XmlElement AddCopy(XmlElement parent, XmlNode node)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.ImportNode(node, true));
        }

        /// <summary>PackageInfo{CurrentPiece=1, LastPiece=1}: a list sent in one piece.</summary>
        public Message AddSinglePiece()
        {
            XmlElement package = AddElement("PackageInfo");
            AddLeaf(package, "CurrentPiece", "1");
            AddLeaf(package, "LastPiece", "1");
            return this;
        }

        public static XmlElement AddElement(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        public static XmlElement AddLeaf(XmlElement parent, string name, string value)
        {
            XmlElement e = AddElement(parent, name);
            if (!string.IsNullOrEmpty(value))
                e.AppendChild(parent.OwnerDocument.CreateTextNode(value));
            return e;
        }

        public string ToXml()
        {
            return _doc.OuterXml;
        }
    }
}

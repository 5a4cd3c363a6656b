/*
 * Builds and reads XML command messages through one shared XmlDocument: a Calviria root holding an
 * Attribute header (product name, version, command type, opcode, sender) followed by a payload
 * element. The helper methods create their nodes from that same document, so the elements they
 * return can be passed straight into BuildXmlCommand. LoadXml, BuildXmlCommand(string) and
 * GetPayload(string) each replace the document's contents, so properties read afterwards see the
 * newest document. The static Serialize and Deserialize methods use their own documents and
 * writers and turn any failure into an empty string or default(T).
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
namespace AnalyseXML
{
    public class AnalyseXML
    {
        /// <summary>
        /// Defaults for the optional productName and version parameters of both BuildXmlCommand
        /// overloads.
        /// </summary>
        const string XMLPRODUCTNAME = "EVVEVIK";
        const string XMLVERSION = "11";

        /// <summary>
        /// Element names used both when building messages and when the properties look up parts of
        /// a loaded one.
        /// </summary>
        const string CALVIRIA = "Calviria";
        const string ATTRIBUTE = "Attribute";
        const string PRODUCTNAME = "ProductName";
        const string VERSION = "Version";
        const string CMDTYPE = "CmdType";
        const string CMDOPCODE = "CmdOpcode";
        const string SENDERID = "SenderID";
        const string PAYLOAD = "Payload";
        
        /// <summary>
        /// Every node this class creates belongs to this document; XmlNode.AppendChild throws for a
        /// node from a different XmlDocument, so callers must build payload elements through this
        /// instance's methods.
        /// </summary>
        private XmlDocument doc;
        public AnalyseXML()
        {
            doc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while loading.
            doc.XmlResolver = null;
        }

        public void LoadXml(string xml)
        {
            // A parse error is passed on to the caller, so a failed load is not taken for a good one.
            try
            {
                // An empty string skips loading, so the previously loaded or built document stays
                // in place.
                if (xml != String.Empty)
                {
                    doc.LoadXml(xml);
                }
            }
            catch
            {
                throw;
            }
        }



        private string _productName = String.Empty;
        public string ProductName
        {
            get
            {
                // Expects the root to have an Attribute child; if ProductName is missing under it,
                // the value read last time is returned, or empty on the first read.
                XmlNode xmlNode = doc.DocumentElement[ATTRIBUTE][PRODUCTNAME];
                if (xmlNode != null)
                {
                    _productName = xmlNode.InnerText;
                }
                return _productName;
            }
        }
        private string _version = String.Empty;
        public string Version
        {
            get
            {
                // Same lookup and fallback as ProductName, reading Attribute > Version.
                XmlNode xmlNode = doc.DocumentElement[ATTRIBUTE][VERSION];
                if (xmlNode != null)
                {
                    _version = xmlNode.InnerText;
                }
                return _version;
            }
        }
        private string _cmdType = String.Empty;
        public string CmdName
        {
            get
            {
                return null;
            }
        }

        private string _senderID = String.Empty;

        private string _payload = String.Empty;
        public string Payload
        {
            get
            {
                // Returns the whole Payload element including its own tags, because OuterXml is
                // used rather than InnerText.
                XmlNode xmlNode = doc.DocumentElement[PAYLOAD];
                if (xmlNode != null)
                {
                    _payload = xmlNode.OuterXml;
                }
                return _payload;
            }
        }

        /// <summary>
        /// Produces Calviria &gt; Attribute, then the payload root, and returns the document as a
        /// string.
        /// </summary>
        public string BuildXmlCommand(string cmdType, string cmdOpcode, string payload, string sendID, string productName = XMLPRODUCTNAME, string version = XMLVERSION)
        {
            // For cmdType "1", cmdOpcode "2", sendID "S" and payload
            // "<Payload><a>x</a></Payload>", the result is Calviria > Attribute(ProductName,
            // Version, CmdType 1, CmdOpcode 2, SenderID S) followed by
            // <Payload><a>x</a></Payload>.
            XmlElement xmlHeard = CreateXmlHeard();

            XmlElement xmlBody = CreateAttrituteBody(productName, version, cmdType, cmdOpcode, sendID);
            xmlHeard.AppendChild(xmlBody);

            // Loading replaces the document's contents; the header elements created above stay
            // owned by the same document object, so they can still be appended.
            doc.LoadXml(payload);
            XmlElement xmlPayload = doc.DocumentElement;
            // Appending moves the parsed root out of the document into Calviria, leaving the
            // document without a root so Calviria can take that place below.
            xmlHeard.AppendChild(xmlPayload);

            doc.AppendChild(xmlHeard);
            return doc.OuterXml;
        }
        private string _cmdOpcode = String.Empty;
        public string BuildXmlCommand(string cmdType, string cmdOpcode, XmlElement payload, string sendID, string productName = XMLPRODUCTNAME, string version = XMLVERSION)
        {
            XmlElement xmlHeard = CreateXmlHeard();

            XmlElement xmlBody = CreateAttrituteBody(productName, version, cmdType, cmdOpcode, sendID);
            xmlHeard.AppendChild(xmlBody);
            xmlHeard.AppendChild(payload);
            // An XmlDocument allows only one root element, so a root left by an earlier load or
            // build is removed before Calviria is added.
            if (doc.DocumentElement != null)
            {
                doc.RemoveChild(doc.DocumentElement);
            }

            doc.AppendChild(xmlHeard);
            return doc.OuterXml;
        }
        public XmlElement CreatePayload(XmlElement payload)
        {
            XmlElement xmlPayload = doc.CreateElement(PAYLOAD);
            // The given element is moved under the new Payload element; if it already had a
            // parent, it is detached from it.
            xmlPayload.AppendChild(payload);
            return xmlPayload;
        }
        private XmlElement CreateXmlHeard()
        {
            XmlElement xmlHeard = doc.CreateElement(CALVIRIA);
            return xmlHeard;
        }

        private XmlElement CreateAttrituteBody(string productName, string version, string cmdType, string cmdOpcode, string sendID)
        {
            XmlElement xmlBody = doc.CreateElement(ATTRIBUTE);

            XmlElement xmlProductName = doc.CreateElement(PRODUCTNAME);
            xmlProductName.InnerText = productName;

            XmlElement xmlVersion = doc.CreateElement(VERSION);
            xmlVersion.InnerText = version;

            XmlElement xmlType = doc.CreateElement(CMDTYPE);
            xmlType.InnerText = cmdType;

            XmlElement xmlCmdOpcode = doc.CreateElement(CMDOPCODE);
            xmlCmdOpcode.InnerText = cmdOpcode;

            // The children are appended in the order ProductName, Version, CmdType, CmdOpcode,
            // SenderID, which fixes their order in the output.
            XmlElement xmlSerderID = doc.CreateElement(SENDERID);
            xmlSerderID.InnerText = sendID;

            xmlBody.AppendChild(xmlProductName);
            xmlBody.AppendChild(xmlVersion);
            xmlBody.AppendChild(xmlType);
            xmlBody.AppendChild(xmlCmdOpcode);
            xmlBody.AppendChild(xmlSerderID);

            return xmlBody;
        }
        public XmlElement CreatePayloadNode(string payloadNode, string payloadValue)
        {
            // payloadNode becomes the element name, so it must be a valid XML name or
            // CreateElement throws.
            XmlElement pNode = doc.CreateElement(payloadNode);
            pNode.InnerText = payloadValue;
            return pNode;
        }
        public XmlElement GetPayload(XmlElement[] xmlPayloadNodes)
        {
            XmlElement xmlpayload  = doc.CreateElement(PAYLOAD);
            // A null array yields an empty Payload element; each element in the array is moved
            // under Payload in array order.
            if (xmlPayloadNodes != null)
            {
                foreach (XmlElement p in xmlPayloadNodes)
                {
                    xmlpayload.AppendChild(p);
                }
            }

            return xmlpayload;
        }
        public XmlElement GetPayload(XmlElement[] xmlPayloadNodes, string request)
        {
            XmlElement xmlpayload = doc.CreateElement(PAYLOAD);
            // Builds Payload > request-named element > nodes; for request "Query" and one node
            // <a>1</a>, the result is <Payload><Query><a>1</a></Payload>… nested as
            // <Payload><Query><a>1</a></Query></Payload>.
            XmlElement requestnew = doc.CreateElement(request);
            if (xmlPayloadNodes != null)
            {
                foreach (XmlElement p in xmlPayloadNodes)
                {
                    requestnew.AppendChild(p);
                }
            }
            xmlpayload.AppendChild(requestnew);
            return xmlpayload;
        }

        public XmlElement GetPayload(string payloadValue)
        {
            // Parses the string into the shared document, replacing what was loaded before; the
            // parsed root is then moved out of the document into a new Payload wrapper.
            doc.LoadXml(payloadValue);
            XmlElement payload = doc.DocumentElement;
            XmlElement xmlpayload = doc.CreateElement(PAYLOAD);
            xmlpayload.AppendChild(payload);
            return xmlpayload;
        }

        public XmlElement Getrequest(XmlElement[] xmlPayloadNodes)
        {
            // Same wrapping as GetPayload(XmlElement[]), but under an element named request
            // instead of Payload.
            XmlElement xmlpayload = doc.CreateElement("request");
            if (xmlPayloadNodes != null)
            {
                foreach (XmlElement p in xmlPayloadNodes)
                {
                    xmlpayload.AppendChild(p);
                }
            }
            return xmlpayload;
        }

        public XmlElement GetEmgInfo(XmlElement[] xmlPayloadNodes)
        {
            // Same wrapping, under an element named EmgInfo.
            XmlElement xmlpayload = doc.CreateElement("EmgInfo");
            if (xmlPayloadNodes != null)
            {
                foreach (XmlElement p in xmlPayloadNodes)
                {
                    xmlpayload.AppendChild(p);
                }
            }
            return xmlpayload;
        }

        #region 反序列化 序列号
        public static T Deserialize<T>(string s)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(s);
                // The reader starts at the root element, so anything before it, such as an XML
                // declaration, is not given to the serializer.
                XmlNodeReader nameReader = new XmlNodeReader(doc.DocumentElement);
                XmlSerializer ser = new XmlSerializer(typeof(T));
                object o = ser.Deserialize(nameReader);
                return (T)o;
            }
            catch
            {
                // Any parse or deserialization error is swallowed and default(T) is returned,
                // which is null for reference types.
                return default(T);
            }
        }

        public static string Serialize(object classObject)
        {
            try
            {
                XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from
                // writing its default xsi and xsd namespace declarations on the root.
                xmlSerializerNamespaces.Add(String.Empty, String.Empty);
                XmlSerializer xmlSerializer = new XmlSerializer(classObject.GetType());
                StringWriter textWriter = new StringWriter();
                // Output is tab-indented with CRLF line breaks, has no XML declaration, and puts
                // each attribute on its own line.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                {
                    OmitXmlDeclaration = true,
                    Indent = true,
                    IndentChars = "\t",
                    NewLineChars = "\r\n",
                    NewLineHandling = NewLineHandling.None,
                    NewLineOnAttributes = true
                };
                XmlWriter writer = XmlWriter.Create(textWriter, xmlWriterSettings);
                xmlSerializer.Serialize(writer, classObject, xmlSerializerNamespaces);
                return textWriter.ToString();
            }

            catch
            {
                // Any failure, including a null classObject whose GetType call throws, yields an
                // empty string.
                return String.Empty;
            }
        }
        #endregion
    }
}

/*
 * Converts between command XML text and IParam command objects. XmlToCommand reads the CmdName,
 * CmdGUID, ProductName and Version children of the root's Attribute element, then turns each child
 * of Payload into an IParamProperty tree through the recursive ResolveCommand. CommandToXml walks
 * such a tree back into elements through the recursive ConstructCommand. Parse failures come back
 * as null and serialisation failures as an empty string.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Xml;
namespace BusinessCenter
{
    public  class ResolveXml
    {
        /// <summary>
        /// 命令XML
        /// </summary>
        private string _xml = string.Empty;

        /// <summary>
        /// Prefix passed as the plug-in name when CommandToXml logs an exception.
        /// </summary>
        private string className = "BusinessCenter.ResolveXml.";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResolveXml()
        {

        }
        /// <summary>
        /// Returns null when the text cannot be parsed even after cleaning, when CmdName or CmdGUID
        /// is missing or empty, or when any other step throws; the exception message goes only to
        /// the console.
        /// </summary>
        public IParam XmlToCommand(string xml)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, LoadXml fetches no external DTDs or entities that the text
                // references.
                xmldoc.XmlResolver = null;
                try
                {
                    xmldoc.LoadXml(xml);
                }
                catch
                {
                    //凡是不是有效的XML字符都替换成空字符，可能会造成本地化字符错误
                    xml = GetValidXMLCharacters(xml);

                    // A second parse failure is not caught here and falls through to the outer
                    // catch, which returns null.
                    xmldoc.LoadXml(xml);
                }

                // The indexer returns the first child element with that name; if Attribute itself
                // is absent, indexing into null throws and the outer catch returns null.
                XmlNode cmdNameNode = xmldoc.DocumentElement["Attribute"]["CmdName"];
                if (cmdNameNode == null || string.IsNullOrEmpty(cmdNameNode.InnerText))
                    return null;

                XmlNode cmdGuidNode = xmldoc.DocumentElement["Attribute"]["CmdGUID"];
                if (cmdGuidNode == null || string.IsNullOrEmpty(cmdGuidNode.InnerText))
                    return null;

                // ProductName and Version are not checked, but they are dereferenced below, so
                // leaving either out also throws and ends in null.
                XmlNode productNode = xmldoc.DocumentElement["Attribute"]["ProductName"];
                XmlNode versionNode = xmldoc.DocumentElement["Attribute"]["Version"];

                //创建命令数据
                string cmdName = cmdNameNode.InnerText;
                string cmdGuid = cmdGuidNode.InnerText;
                string version = versionNode.InnerText;
                string product = productNode.InnerText;

                //load
                CommandParam cmdParam = new CommandParam(cmdName);
                cmdParam.SetCommandGUID(cmdGuid);
                cmdParam.SetProductName(product);
                cmdParam.SetVersion(version);


                // Payload must exist for the same reason; an empty Payload gives a command with
                // zero properties, while a comment node inside it would still become a property.
                XmlNode payloadNode = xmldoc.DocumentElement["Payload"];
                if (payloadNode.HasChildNodes)
                {
                    XmlNodeList paramNodeList = payloadNode.ChildNodes;
                    foreach (XmlNode node in paramNodeList)
                    {
                        IParamProperty paramProperty = ResolveCommand(node);
                        cmdParam.AddProperty(paramProperty);
                    }
                }

                return cmdParam;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public string GetValidXMLCharacters(string xml)
        {
            StringBuilder sb = new StringBuilder();
            if (xml == null || "".Equals(xml)) return "";

            for (int i = 0; i < xml.Length; i++)
            {
                if (xml[i] < 0x20)
                {
                    switch (xml[i])
                    {
                        case (char)0x09:
                        case (char)0x0a:
                        case (char)0x0d:
                            break;
                        default:
                            continue;
                    }
                }
                else if (xml[i] > 0xD7FF)
                {
                    // 0xD800–0xDFFF are UTF-16 surrogates; above 0xFFFD only 0xFFFE and 0xFFFF
                    // remain, and XML forbids both.
                    if (xml[i] < 0xE000) continue;

                    if (xml[i] > 0xfffd) continue;
                }

                sb.Append(xml[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decides by the first child alone: an element makes a container with a null value whose
        /// child nodes are all resolved recursively, text nodes included; anything else makes a
        /// leaf holding InnerText. &lt;Radio&gt;&lt;ID&gt;5&lt;/ID&gt;&lt;/Radio&gt; gives
        /// Radio(null) with one child ID("5"), and &lt;ID/&gt; gives ID("").
        /// </summary>
        protected IParamProperty ResolveCommand(XmlNode node)
        {
            if(node.HasChildNodes)
            {
                if(node.FirstChild.NodeType == XmlNodeType.Element)
                {
                    CmdParamProterty cmdParamProperty = new CmdParamProterty(node.Name, null);

                    XmlNodeList nodeList = node.ChildNodes;
                    foreach(XmlNode item in nodeList)
                    {
                        IParamProperty paramProperty = ResolveCommand(item);
                        cmdParamProperty.AppendChild(paramProperty);
                    }

                    return cmdParamProperty;
                }
                else
                {
                    CmdParamProterty cmdParamProperty = new CmdParamProterty(node.Name, node.InnerText);

                    return cmdParamProperty;
                }
            }
            else
            {
                CmdParamProterty cmdParamProperty = new CmdParamProterty(node.Name, node.InnerText);

                return cmdParamProperty;
            }
        }

        /// <summary>
        /// XmlToCommand reads through DocumentElement and never checks the root name written here.
        /// </summary>
        public string CommandToXml(IParam cmdParam)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlElement root = xmldoc.CreateElement("Calviria");
                XmlElement attribute = xmldoc.CreateElement("Attribute");

                XmlElement productNode = xmldoc.CreateElement("ProductName");
                // Product name and version are fixed here; whatever cmdParam holds for them is not
                // written.
                productNode.InnerText = "EVVEVIK";
                XmlElement versionNode = xmldoc.CreateElement("Version");
                versionNode.InnerText = "30";
                XmlElement cmdNameNode = xmldoc.CreateElement("CmdName");
                cmdNameNode.InnerText = cmdParam.GetCommandName();
                XmlElement cmdGuidNode = xmldoc.CreateElement("CmdGUID");
                cmdGuidNode.InnerText = cmdParam.GetCommandGUID();

                attribute.AppendChild(productNode);
                attribute.AppendChild(versionNode);
                attribute.AppendChild(cmdNameNode);
                attribute.AppendChild(cmdGuidNode);

                XmlElement payload = xmldoc.CreateElement("Payload");

                int count = cmdParam.GetPropertyCount();
                for (int i = 0; i < count; i++)
                {
                    IParamProperty paramProperty = cmdParam.GetProperty(i);

                    XmlElement nodeData = ConstructCommand(paramProperty, xmldoc);

                    // A null top-level property makes ConstructCommand return null and is left out
                    // of Payload.
                    if (nodeData != null)
                    {
                        payload.AppendChild(nodeData);
                    }
                }

                root.AppendChild(attribute);
                root.AppendChild(payload);

                xmldoc.AppendChild(root);

                return xmldoc.OuterXml;
            }
            catch (Exception ex)
            {
                // Level 0 is the most important priority (LogLevel.Fatal, WriteLogType.WantToSee);
                // any failure, such as a property name that is not a valid element name, ends here
                // with an empty string.
                BusinessCenter.GetInstance.GetWriteLogFileContent(className + "", 0, ex.Message+ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// 格式化xml
        /// </summary>
        /// <param name="xml">待格式化的xml字符串</param>
        /// <returns>格式化后的xml字符串</returns>
        private string GetFormatXML(string xml)
        {
            var stringBuilder = new StringBuilder();

            XmlTextWriter writer = null;
            // Reparses the text and writes it out indented; unparseable input comes back
            // unchanged, and the finally block closes the writer on both paths.
            try
            {
                var xmlB = new XmlDocument();
                xmlB.LoadXml(xml);
                writer = new XmlTextWriter(new StringWriter(stringBuilder));
                writer.Formatting = Formatting.Indented;
                xmlB.WriteTo(writer);
            }
            catch (Exception)
            {
                return xml;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Mirrors ResolveCommand: a property with children becomes an element holding its
        /// children's elements in order, otherwise an element whose text is the value, so a
        /// container's own value is never written.
        /// </summary>
        protected XmlElement ConstructCommand(IParamProperty param, XmlDocument doc)
        {
            if (param != null)
            {
                if(param.GetChildCount() > 0)
                {
                    int childCount = param.GetChildCount();
                    XmlElement childNode = doc.CreateElement(param.GetName());

                    for(int i = 0; i < childCount; i++)
                    {
                        IParamProperty childParam = param.GetChild(i);
                        XmlElement nodeData = ConstructCommand(childParam, doc);

                        childNode.AppendChild(nodeData);
                    }

                    return childNode;
                }
                else
                {
                    string nodeName = param.GetName();
                    string nodeText = param.GetValue();

                    XmlElement contextNode = doc.CreateElement(nodeName);
                    contextNode.InnerText = nodeText;

                    return contextNode;
                }
            }

            return null;
        }
    }
}

/*
 * Turns a list of placemarks into a KML file in two passes. XmlSerializer first writes the object
 * graph, with the class name as the root element and Document as an array of Placemark elements.
 * The file is then reloaded as an XmlDocument so that a name element, a fixed pLineStyle Style and
 * an xmlns attribute can be added before it is saved again over the same path. Name never goes
 * through the serializer; it reaches the file only through that second pass.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ControlFactroy
{
    public class kml
    {

        private List<Placemark> _Placemarks = new List<Placemark>();

        private List<LineStyle> _lineStyleList = new List<LineStyle>();

        /// <summary>
        /// Private and ignored by the serializer; SaveToFile writes it into the file as the
        /// Document's name element instead.
        /// </summary>
        [XmlIgnore]
        private string Name { get; set; }

        /// <summary>
        /// With no name given, the array element takes the property name, which gives the
        /// /kml/Document path that SaveToFile later looks up.
        /// </summary>
        [XmlArray()]
        public List<Placemark> Document
        {
            get { return _Placemarks; }
            set { _Placemarks = value; }
        }

        /// <summary>
        /// Serialized as its own AddLineStyle array; the pLineStyle Style added in SaveToFile does
        /// not come from this list.
        /// </summary>
        public List<LineStyle> AddLineStyle
        {
            get { return _lineStyleList; }
            set { _lineStyleList = value; }
        }


        public kml() { }
        public kml(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Returns a detached Style node whose id is nameStyle, holding a LineStyle with color and
        /// width children; the caller must insert it into the tree.
        /// </summary>
        private XmlNode CreateLineColorSytle(XmlDocument xmlDoc, string nameStyle, string color, string width)
        {
            //样式
            //<Style id="pLineStyle">
            //  <LineStyle>
            //        <color>ff0000ff</color>
            //        <width>2</width>
            //  </LineStyle>
            //</Style>
            XmlNode nodestyle = xmlDoc.CreateNode(XmlNodeType.Element, "Style", "");
            XmlAttribute node_att_Id = nodestyle.OwnerDocument.CreateAttribute("id");
            node_att_Id.Value = nameStyle;
            nodestyle.Attributes.Append(node_att_Id);

            XmlNode nodeLineStyle = xmlDoc.CreateNode(XmlNodeType.Element, "LineStyle", "");
            XmlNode nodecolor = xmlDoc.CreateNode(XmlNodeType.Element, "color", "");
            nodecolor.InnerText = color;
            XmlNode nodewidth = xmlDoc.CreateNode(XmlNodeType.Element, "width", "");
            nodewidth.InnerText = width;
            nodestyle.AppendChild(nodeLineStyle);
            nodeLineStyle.AppendChild(nodecolor);
            nodeLineStyle.AppendChild(nodewidth);
            return nodestyle;
        }

        public void SaveToFile(string xml)
        {
            using (FileStream fsWrite = new FileStream(xml, FileMode.Create, FileAccess.ReadWrite))
            {
                using (StreamWriter sw = new StreamWriter(fsWrite, Encoding.UTF8))
                {
                    XmlSerializer xs = new XmlSerializer(this.GetType());
                    xs.Serialize(sw, this);
                }
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            doc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlNode DocumentNode = doc.SelectSingleNode("/kml/Document");
            XmlNode node_name = doc.CreateNode(XmlNodeType.Element, "name", "");
            node_name.InnerText = this.Name;
            // Both inserts use the first child taken before either of them, so the order becomes
            // name, Style, then the placemarks; with an empty Document this is null and
            // InsertBefore appends at the end instead.
            XmlNode FirtNode = DocumentNode.FirstChild;
            DocumentNode.InsertBefore(node_name, FirtNode);
            DocumentNode.InsertBefore(this.CreateLineColorSytle(doc, "pLineStyle", "ff0000ff", "3"), FirtNode);

            XmlNode node_kmlNode = doc.SelectSingleNode("/kml");
            XmlAttribute node_att = node_kmlNode.OwnerDocument.CreateAttribute("xmlns");
            node_att.Value = "http://earth.google.com/kml/2.0";
            node_kmlNode.Attributes.Append(node_att);
            doc.Save(xml);

        }


    }
}

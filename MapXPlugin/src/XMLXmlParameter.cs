/*
 * Maps an appConfig XML document for XmlSerializer: a count, a plugin name and a parameterList of
 * parameter entries, each with flags, a suffix, a value and its own ChooseList of options.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace MapXPlugin
{
    [Serializable, XmlRoot("appConfig")]
    public class MapParameter
    {
        /// <summary>
        /// Read as a separate element; nothing here keeps it equal to the number of entries in
        /// parameters.
        /// </summary>
        [XmlElement("parameterCount")]
        public int parameterCount { get; set; }

        [XmlElement("mapPluginName")]
        public string mapPluginName { get; set; }

        [XmlArray("parameterList"), XmlArrayItem("parameter")]
        public List<Parameter> parameters = new List<Parameter>();
    }

    [Serializable, XmlRoot("parameter")]
    public class Parameter
    {
        [XmlElement("parameterName")]
        public string ParameterName { get; set; }

        [XmlElement("IsPath")]
        public Boolean IsPath { get; set; }

        [XmlElement("IsChoose")]
        public Boolean IsChoose { get; set; }

        [XmlElement("Suffix")]
        public string Suffix { get; set; }

        [XmlElement("Value")]
        public string Value { get; set; }

        [XmlArray("ChooseList"), XmlArrayItem("Choose")]
        public List<ChooseArray> parameters = new List<ChooseArray>();
    }

    /// <summary>
    /// Each list item is a Choose element that itself wraps a Choose element holding the text, e.g.
    /// &lt;Choose&gt;&lt;Choose&gt;A&lt;/Choose&gt;&lt;/Choose&gt;.
    /// </summary>
    [Serializable, XmlRoot("ChooseList")]
    public class ChooseArray
    {
        [XmlElement("Choose")]
        public string Choose { get; set; }
    }
}

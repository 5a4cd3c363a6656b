/*
 * Describes the XML layout of a map plugin's configuration for XmlSerializer. The appConfig root
 * holds a parameter count, the plugin name and a parameterList of parameter elements. Each
 * parameter has a name, two flags, a suffix, a value and its own ChooseList of Choose strings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace MapContainer
{
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("appConfig")]
    public class MapParameter
    {
        [XmlElement("parameterCount")]
        public int parameterCount { get; set; }

        [XmlElement("mapPluginName")]
        public string mapPluginName{get;set;}

        /// <summary>
        /// Initialized here so the list is non-null even when the XML has no parameterList element;
        /// parameterCount is set on its own and is not taken from this list.
        /// </summary>
        [XmlArray("parameterList")]
        [XmlArrayItem("parameter")]
        public List<Parameter> parameters = new List<Parameter>();
    }





    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("parameter")]
    public class Parameter
    {
        [XmlElement("parameterName")]
        public string ParameterName { get; set; }

        [XmlElement("IsPath")]
        public bool IsPath { get; set; }

        [XmlElement("IsChoose")]
        public bool IsChoose { get; set; }

        [XmlElement("Suffix")]
        public string Suffix { get; set; }

        [XmlElement("Value")]
        public string Value { get; set; }

        [XmlArray("ChooseList")]
        [XmlArrayItem("Choose")]
        public List<ChooseArray> parameters = new List<ChooseArray>();

    }

    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("ChooseList")]
    public class ChooseArray
    {
        [XmlElement("Choose")]
        public string Choose { get; set; }

    }

}

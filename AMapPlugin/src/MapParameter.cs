/*
 * Defines the object shape that XmlSerializer reads from and writes to a map plugin's
 * configuration XML. The root element appConfig holds a parameter count, the plugin name, and a
 * parameterList of parameter elements. Each parameter carries its name, path and choice flags, a
 * file suffix, a value, and its own ChooseList. ChooseArray's own element is also named Choose, so
 * each option is written as a Choose element nested inside another Choose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AMapPlugin
{
    /// <summary>
    /// Both list fields start as empty lists, so a fresh instance serializes an empty parameterList
    /// element, and deserialization adds items to an existing list.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("appConfig")]
    public class MapParameter
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the instance before it
        /// fills the properties.
        /// </summary>
        public MapParameter() { }
        /// <summary>
        /// 参数数量
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("parameterCount")]
        public int parameterCount { get; set; }

        /// <summary>
        /// 插件名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("mapPluginName")]
        public string mapPluginName { get; set; }

        /// <summary>
        /// 参数列表
        /// </summary>
        [System.Xml.Serialization.XmlArray("parameterList")]
        [System.Xml.Serialization.XmlArrayItem("parameter")]
        public List<Parameter> parameters = new List<Parameter>();
    }

    /// <summary>
    /// 地图对象参数信息
    /// </summary>   
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("parameter")]
    public class Parameter
    {
        /// <summary>
        /// IsPath and IsChoose are read as xs:boolean text, such as true or false, and other text
        /// makes deserialization fail.
        /// </summary>
        public Parameter() { }
        /// <summary>
        /// 参数名称
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("parameterName")]
        public string ParameterName { get; set; }

        /// <summary>
        /// 是否为路径
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsPath")]
        public bool IsPath { get; set; }

        /// <summary>
        /// 是否为选项
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsChoose")]
        public bool IsChoose { get; set; }

        /// <summary>
        /// 文件格式后缀
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Suffix")]
        public string Suffix { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Value")]
        public string Value { get; set; }

        /// <summary>
        /// 选项列表
        /// </summary>
        [System.Xml.Serialization.XmlArray("ChooseList")]
        [System.Xml.Serialization.XmlArrayItem("Choose")]
        public List<ChooseArray> parameters = new List<ChooseArray>();
    }

    /// <summary>
    /// 地图对象参数信息选项列表
    /// </summary>   
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("ChooseList")]
    public class ChooseArray
    {      
        /// <summary>
        /// 选项值
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Choose")]
        public string Choose { get; set; }
    }
}

/*
 * Describes, for XmlSerializer, the layout of an "appConfig" XML document. The document holds a
 * parameter count, a plugin name and a "parameterList" of "parameter" elements. Each parameter
 * carries a name, the IsPath and IsChoose flags, a Suffix, a Value and a "ChooseList" of "Choose"
 * entries. Both lists are created inline, so a newly built object starts with empty lists rather
 * than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace OpenStreetMapPlugin
{
    /// <summary>
    /// 参数配置文件类
    /// </summary>
    [XmlRoot("appConfig")]
    [Serializable]
    public class MapParameter
    {
        /// <summary>
        /// 参数个数
        /// </summary>
        [XmlElement("parameterCount")]
     
        public int parameterCount
        {
            // Serialized as its own element and never derived from parameters.Count, so the two
            // can disagree if only one of them is edited.
            get;
            set;
        }
        /// <summary>
        /// 插件名称
        /// </summary>
        [XmlElement("mapPluginName")]
        public string mapPluginName
        {
            get;
            set;
        }


        /// <summary>
        /// 定义配置文件参数集合
        /// </summary>
        [XmlArray("parameterList"), XmlArrayItem("parameter")]
        public  List<Parameter> parameters = new List<Parameter>();

    }

    /// <summary>
    /// 配置文件参数类
    /// </summary>
    [XmlRoot("parameter")]
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        [XmlElement("parameterName")]
    
        public string ParameterName
        {
            get;
            set;
        }
        /// <summary>
        /// 是否是文件地址
        /// </summary>
        [XmlElement("IsPath") ]
       
        public bool IsPath
        {
            get;
            set;
        }
        /// <summary>
        /// 是否选择值
        /// </summary>
        [XmlElement("IsChoose") ]
        
        public bool IsChoose
        {
            get;
            set;
        }
        /// <summary>
        /// 参数在配置文件的后缀
        /// </summary>
        [XmlElement("Suffix") ]
       
        public string Suffix
        {
            get;
            set;
        }
        /// <summary>
        /// 参数值
        /// </summary>
        [XmlElement("Value")]
        
        public string Value
        {
            get;
            set;
        }


        /// <summary>
        /// 设置参数集合
        /// </summary>
        [XmlArray("ChooseList"), XmlArrayItem("Choose")]
        public List<ChooseArray> parameters = new List<ChooseArray>();

    }



    /// <summary>
    /// 设置参数集合列表类
    /// </summary>
    [XmlRoot("ChooseList")]
    [Serializable]
    public class ChooseArray
    {
        /// <summary>
        /// 参数值
        /// </summary>
        [XmlElement("Choose")]
      
        public string Choose
        {
            // Each list item is already an element named "Choose" through XmlArrayItem on
            // Parameter, and this property adds an inner "Choose" element, so a value is written
            // as <ChooseList><Choose><Choose>value</Choose></Choose></ChooseList>.
            get;
            set;
        }
    }

   
}

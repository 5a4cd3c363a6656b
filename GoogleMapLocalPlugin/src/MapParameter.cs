/*
 * Maps an appConfig XML document to classes for XmlSerializer: a plugin name and count, plus a
 * parameterList whose parameter elements each carry a name, two flags, a suffix, a value and a
 * ChooseList of options.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace GoogleMapLocalPlugin
{
/// <summary>
/// MapParameter 的摘要说明
/// </summary>
[Serializable]
[XmlRoot("appConfig")]
public class MapParameter
{
    /// <summary>
    /// Kept apart from parameters, so nothing here keeps it equal to the list's length.
    /// </summary>
    [XmlElement("parameterCount")]
    public int parameterCount
    {
        set;
        get;
    }
    [XmlElement("mapPluginName")]
    public string mapPluginName
    {
        set;
        get;
    }
    /// <summary>
    /// Created up front, so a document without parameterList leaves an empty list rather than null.
    /// </summary>
    [XmlArray("parameterList"), XmlArrayItem("parameter")]
    public List<Parameter> parameters = new List<Parameter>();
}
	/// <summary>
	/// 参数设置
	/// </summary>
	[Serializable]
	[XmlRoot("parameter")]
	public class Parameter
	{
		[XmlElement("parameterName")]
		public string ParameterName
		{
			set;
			get;
		}
        [XmlElement("IsPath")]
        public Boolean IsPath
        {
            set;
            get;
        }
        [XmlElement("IsChoose")]
        public Boolean IsChoose
        {
            set;
            get;
        }
        [XmlElement("Suffix")]
        public string Suffix
        {
            set;
            get;
        }
        [XmlElement("Value")]
        public string Value
		{
			set;
			get;
		}
        /// <summary>
        /// Each item nests twice, as ChooseList/Choose/Choose, because the item element wraps a
        /// ChooseArray whose own Choose element holds the text.
        /// </summary>
        [XmlArray("ChooseList"), XmlArrayItem("Choose")]
        public List<ChooseArray> parameters = new List<ChooseArray>();
	}
    /// <summary>
    /// 下拉列表
    /// </summary>
    [Serializable]
    [XmlRoot("ChooseList")]
    public class ChooseArray
    {
        [XmlElement("Choose")]
        public string Choose
        {
            set;
            get;
        }
    }
}

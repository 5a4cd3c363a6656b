/*
 * Defines the message objects that carry line, point-of-interest, region, rule, GPS, report, SIP
 * call, key press and overspeed alarm data between plugins. Most of them derive from BusinessData
 * and add mostly plain properties. Alongside them sit model classes such as LineInfo,
 * PatrolLocation, POIInfo, RegionInfo, GPSPoint and RuleInfo, which the messages hold by
 * reference. XmlSerializer-mapped classes read a Payload document into lists of alarms or log
 * nodes plus packaging information. Responses that hold lists are filled by repeated Append calls
 * and read through Get methods that return the internal list itself. LineInfo is the only type
 * that takes a lock, guarding its location dictionary and its ordering list together.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace BusinessCenter
{
    /// <summary>
    /// Adds no members to BusinessData, so any data it carries lives on the base class.
    /// </summary>
    public class CallIDChange : BusinessData
    {
        #region 成员变量
        #endregion

        #region 构造函数
        /// <summary>
        /// The parameterless constructor only runs the BusinessData constructor, like the other
        /// constructors here that chain to base().
        /// </summary>
        public CallIDChange()
            : base()
        {
        }
        #endregion

        #region 成员属性
        #endregion

        #region 成员函数
        #endregion
    }
    /// <summary>
    /// 线路列表查询
    /// </summary>
    public class LineListRequestData : BusinessData
    {
        #region 成员变量
        #endregion

        #region 构造函数
        /// <summary>
        /// Adds no fields, so a request built here has nothing to fill in beyond what BusinessData
        /// provides.
        /// </summary>
        public LineListRequestData()
            : base()
        {
        }
        #endregion

        #region 成员属性
        #endregion

        #region 成员函数
        #endregion


    }
    /// <summary>
    /// 查询线路返回数据
    /// </summary>
    public class LineListResponseData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Leaves Result and LastPiece false and CurrentPiece 0 until the sender sets them.
        /// </summary>
        public LineListResponseData()
            : base()
        {
        }
        #endregion
        #region 成员变量
        /// <summary>
        /// Starts empty and grows in call order through AppendLineInfo. Null entries and repeated
        /// LineInfo objects are not rejected.
        /// </summary>
        private List<LineInfo> _LineInfoList = new List<LineInfo>();


        #endregion
        #region 成员属性
        /// <summary>
        /// Result is an auto-property, so it reads false on a response whose sender never assigned
        /// it.
        /// </summary>
        public bool Result
        {
            get;
            set;
        }
        /// <summary>
        /// Piece number of this response when a list is sent in several parts. It starts at 0 and
        /// is not checked against any count.
        /// </summary>
        public int CurrentPiece
        {
            get;
            set;

        }
        /// <summary>
        /// Marks whether this response is the final part of a split list. Unlike
        /// ReportingPluginBusinessRequest, which starts its last-piece flag at true, this one
        /// starts false.
        /// </summary>
        public bool LastPiece
        {
            get;
            set;
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// Appends to the end of the list with no null or duplicate check. Appending two LineInfo
        /// objects with the same LineGUID therefore lists both.
        /// </summary>
        public void AppendLineInfo(LineInfo lineInfo)
        {
            _LineInfoList.Add(lineInfo);
        }
        /// <summary>
        /// Returns the list object itself, not a copy. Adding to or clearing the returned list
        /// changes what this response holds.
        /// </summary>
        public List<LineInfo> GetLineInfoList()
        {
            return _LineInfoList;
        }
        #endregion
    }
    /// <summary>
    /// 添加线路业务
    /// </summary>
    public class AddUpdateLineData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Carries nothing of its own beyond the LineInfo property. That object is held by
        /// reference, so later edits to the same LineInfo are visible through this message.
        /// </summary>
        public AddUpdateLineData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// Null until assigned. The LineInfo keeps its own patrol locations, so they travel with
        /// it.
        /// </summary>
        public LineInfo LineInfo
        {
            get;
            set;
        }

        #endregion
    }
    /// <summary>
    /// 删除线路业务
    /// </summary>
    public class DeleteLineData : BusinessData
    {
        #region 构造函数
        public DeleteLineData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// The line to delete is named only by this GUID string. It is not checked here for null,
        /// empty or format.
        /// </summary>
        public string LineGuid
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// Reply to a line edit that names the line by both GUID and name beside a bool Result. Result
    /// defaults to false.
    /// </summary>
    public class LineEditAcknowledge : BusinessData
    {
        #region 构造函数
        public LineEditAcknowledge()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// Not tied to any LineInfo object; a receiver has to match it against LineGUID itself.
        /// </summary>
        public string LineGuid
        {
            get;
            set;
        }
        public string LineName
        {
            get;
            set;
        }
        public bool Result
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 头盔批量GPS业务数据（MonitorActionPlugin）
    /// </summary>
    public class BatchGPSResponse : BusinessData
    {
        #region 成员变量
        #endregion

        #region 构造函数
        /// <summary>
        /// RadioID stays 0 and Result false until the sender sets them.
        /// </summary>
        public BatchGPSResponse()
            : base()
        {
        }
        #endregion

        #region 成员属性
        /// <summary>
        /// The radio is identified by an int here, while RuleInfo and the overspeed requests keep
        /// radio IDs as strings.
        /// </summary>
        public int RadioID
        {
            get;
            set;
        }
        /// <summary>
        /// 结果
        /// </summary>
        public bool Result
        {
            get;
            set;
        }

        #endregion

        #region 成员函数

        #endregion
    }
    /// <summary>
    /// 头盔批量GPS消息数据（MonitorActionPlugin）
    /// </summary>
    public class BatchGPSDataReport : GPSDataReportBusinessData
    {
        #region 成员变量
        #endregion

        #region 构造函数

        /// <summary>
        /// Inherits its GPS report fields from GPSDataReportBusinessData and adds only LastPiece.
        /// </summary>
        public BatchGPSDataReport()
            : base()
        {
        }
        #endregion

        #region 成员属性

        /// <summary>
        /// Defaults to false, so a report reads as not the last piece unless the sender sets it.
        /// </summary>
        public bool LastPiece
        {
            get;
            set;
        }

        #endregion

        #region 成员函数

        #endregion
    }
    /// <summary>
    /// 查询批量GPS数据（目前仅ReplayMonitorPlugin使用）
    /// </summary>
    public class QueryBatchGpsData : BusinessData
    {
        #region 成员变量

        #endregion

        #region 构造函数
        /// <summary>
        /// All four properties are auto-properties. MasterGUID and RadioID start as null and 0.
        /// </summary>
        public QueryBatchGpsData()
            : base()
        {
        }
        #endregion

        #region 成员属性
        /// <summary>
        /// 用户GUID
        /// </summary>
        public string MasterGUID
        {
            get;
            set;
        }
        /// <summary>
        /// 被查询者ID
        /// </summary>
        public int RadioID
        {
            // RadioID is an int, so a caller holding a string ID, as RuleInfo does, must convert
            // it first.
            get;
            set;
        }
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime StartTime

        {
            // StartTime and EndTime start at DateTime.MinValue, the DateTime default.
            // ReportingPluginBusinessRequest starts its own times at MaxValue instead.
            get;
            set;
        }
        /// <summary>
        /// 终止时间
        /// </summary>
        public DateTime EndTime
        {
            get;
            set;

        }
        #endregion

        #region 成员函数








        #endregion
    }
    /// <summary>
    /// Holds one line's settings plus its patrol locations. The locations are kept twice: in a
    /// GUID-keyed dictionary for lookup, and as GUIDs in SortLocationList for order.
    /// GetPatrolLocationByGuid, AppendPatrolLocation and both RemovePatrolLocation overloads do
    /// their work while holding _lock, so the two collections change together.
    /// </summary>
    public class LineInfo
    {
        #region 成员变量
        /// <summary>
        /// Private lock object, so outside code cannot take this same lock by locking on the
        /// LineInfo instance.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Keyed by PatrolLocation.GUID. Storing a location whose GUID is already present replaces
        /// the earlier object.
        /// </summary>
        private Dictionary<string, PatrolLocation> _patrolLocationList = new Dictionary<string, PatrolLocation>();

        #endregion

        #region 构造函数
        #endregion

        #region 成员属性
        public string LineGUID
        {
            get;
            set;
        }

        /// <summary>
        /// LineColor is kept as a string. Its format is neither parsed nor checked here.
        /// </summary>
        public string LineColor
        {
            get;
            set;
        }

        public string LineName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// IsShow starts false on a new LineInfo.
        /// </summary>
        public bool IsShow
        {
            get;
            set;
        }

        /// <summary>
        /// Private accessor that returns the dictionary itself rather than a copy.
        /// </summary>
        private Dictionary<string, PatrolLocation> PatroLoacationList
        {
            get { return _patrolLocationList; }
        }
        /// <summary>
        /// Counts dictionary entries, that is distinct GUIDs, not calls. For example, appending A,
        /// B and then A again gives a count of 2.
        /// </summary>
        public int LocationCount
        {
            get
            {
                return _patrolLocationList.Count;
            }
        }
        #endregion

        #region 成员函数
        /// <summary>
        /// Returns null for a null or empty GUID and for a GUID that is not stored. ContainsKey and
        /// the indexer run inside the lock, so a locked remove cannot slip in between the check and
        /// the read.
        /// </summary>
        public PatrolLocation GetPatrolLocationByGuid(string locationGuid)
        {

            try
            {
                // The lock is taken inside try so that the finally block below releases it on
                // every path, including the return from inside the if.
                Monitor.Enter(_lock);

                // The empty-string guard comes first, so ContainsKey is never called with null.
                // Dictionary.ContainsKey would throw on a null key.
                if (!String.IsNullOrEmpty(locationGuid) && _patrolLocationList.ContainsKey(locationGuid))
                {
                    return _patrolLocationList[locationGuid];
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
            // Reached for a null, empty or absent GUID, after the finally block has already
            // released the lock.
            return null;
        }
        /// <summary>
        /// Stores or replaces the location under its GUID. The GUID is added to SortLocationList
        /// only the first time it is seen, so re-appending an existing GUID updates the stored
        /// object but keeps its original position. The location and its GUID must be non-null,
        /// because the dictionary indexer rejects a null key. Any exception still releases the lock
        /// through finally.
        /// </summary>
        public void AppendPatrolLocation(PatrolLocation location)
        {
            try
            {
                Monitor.Enter(_lock);
                _patrolLocationList[location.GUID] = location;
                // List.Contains scans the whole list, so each append costs time in proportion to
                // the number of stored GUIDs.
                if (!this.SortLocationList.Contains(location.GUID))
                {
                    this.SortLocationList.Add(location.GUID);
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
        }

        /// <summary>
        /// GUIDs in first-append order. The class's own methods change the list only under _lock.
        /// The field is public, and readers get the list itself.
        /// </summary>
        public List<string> SortLocationList = new List<string>();
        /// <summary>
        /// Removes by the GUID of the given object. A different PatrolLocation object with the same
        /// GUID therefore removes the stored one. Removing an absent GUID does nothing, because
        /// Dictionary.Remove just returns false.
        /// </summary>
        public void RemovePatrolLocation(PatrolLocation location)
        {
            try
            {
                Monitor.Enter(_lock);
                _patrolLocationList.Remove(location.GUID);
                // List.Remove deletes only the first match. AppendPatrolLocation never adds a GUID
                // twice, so one call is enough to clear a GUID it added.
                if (this.SortLocationList.Contains(location.GUID))
                {
                    this.SortLocationList.Remove(location.GUID);
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
        }

        /// <summary>
        /// Same steps as the overload above, keyed directly by GUID, so the caller does not need
        /// the PatrolLocation object. A null GUID makes Dictionary.Remove throw, and the finally
        /// block still releases the lock.
        /// </summary>
        public void RemovePatrolLocation(string locationGuid)
        {
            try
            {
                Monitor.Enter(_lock);
                _patrolLocationList.Remove(locationGuid);
                if (this.SortLocationList.Contains(locationGuid))
                {
                    this.SortLocationList.Remove(locationGuid);
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
        }
        #endregion
    }
    /// <summary>
    /// 线路地图中心
    /// </summary>
    public class PatrolLineLocationMapCenter : BusinessData
    {
        #region 成员变量

        #endregion

        #region 成员属性
        /// <summary>
        /// Null until assigned. The PatrolLocation is held by reference, not copied.
        /// </summary>
        public PatrolLocation Location
        {
            get;
            set;
        }

        /// <summary>
        /// Colour kept as text under the name HtmlLineColor. Nothing here converts it to or from
        /// LineInfo.LineColor.
        /// </summary>
        public string HtmlLineColor
        {
            get;
            set;
        }

        /// <summary>
        /// An auto-property that starts false, unlike PointMapCenter.IsCenter, whose backing field
        /// starts true.
        /// </summary>
        public bool IsCenter
        {
            get;
            set;

        }

        public RegionOperate RegionOperate
        {
            get;
            set;
        }
        public bool Editable
        {
            get;
            set;
        }
        /// <summary>
        /// Both Editable and IsAddPatrolLocation default to false.
        /// </summary>
        public bool IsAddPatrolLocation
        {
            get;
            set;
        }
        #endregion

        #region 构造函数

        #endregion

        #region 成员函数

        #endregion
    }
    /// <summary>
    /// 画线Business
    /// </summary>
    public class DrawLocationBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// Coordinates are strings here. GPSPoint's string constructor can turn them into doubles,
        /// mapping null, empty or unparsable text to 0.
        /// </summary>
        public string longitude
        {
            get;
            set;
        }
        public string latitude
        {
            get;
            set;
        }
        /// <summary>
        /// Links the drawn point to a patrol location by GUID text only. No lookup is made here.
        /// </summary>
        public string LocationGuid
        {
            get;
            set;
        }
        #endregion
        #region 成员函数

        #endregion
    }
    public class PatrolLocation
    {
        #region 成员属性
        /// <summary>
        /// Key used by LineInfo's dictionary and SortLocationList. It must be set before the
        /// location is passed to AppendPatrolLocation.
        /// </summary>
        public string GUID
        {
            get;
            set;
        }
        /// <summary>
        /// Not compared with the owning LineInfo.LineGUID when the location is appended. A mismatch
        /// goes unnoticed here.
        /// </summary>
        public string LineGuid
        {
            get;
            set;
        }
        /// <summary>
        /// A single string rather than two numbers. Its layout is not parsed anywhere in these
        /// classes.
        /// </summary>
        public string Coordinates
        {
            get;
            set;
        }
        public string PatrolLocationName
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// Starts at DateTime.MinValue until set.
        /// </summary>
        public DateTime Time
        {
            get;
            set;
        }
        #endregion

        #region 构造函数
        #endregion
    }
    /// <summary>
    /// 发送POI数据请求
    /// </summary>
    public class POIListRequestData : BusinessData
    {
        #region 成员变量


        #endregion

        #region 构造函数
        /// <summary>
        /// Adds no request fields. Whatever selects the POIs sent back is not part of this type.
        /// </summary>
        public POIListRequestData()
            : base()
        {
        }
        #endregion

        #region 成员属性

        #endregion

        #region 成员函数
        #endregion


    }
    /// <summary>
    /// 查询POI返回数据
    /// </summary>
    public class POIListResponseData : BusinessData
    {
        #region 构造函数
        public POIListResponseData()
            : base()
        {
        }
        #endregion
        #region 成员变量
        /// <summary>
        /// Starts empty and grows in call order through AppendPointInfo.
        /// </summary>
        private List<POIInfo> _PointInfoList = new List<POIInfo>();


        #endregion
        #region 成员属性
        public bool Result
        {
            get;
            set;
        }
        public int CurrentPiece
        {
            get;
            set;

        }
        /// <summary>
        /// Defaults to false, like Result. CurrentPiece starts at 0.
        /// </summary>
        public bool LastPiece
        {
            get;
            set;
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// Appends the POIInfo under the parameter name regionInfo. Null values and repeated
        /// objects are not rejected.
        /// </summary>
        public void AppendPointInfo(POIInfo regionInfo)
        {
            _PointInfoList.Add(regionInfo);
        }
        /// <summary>
        /// Returns the list object itself, so changes made through it alter this response.
        /// </summary>
        public List<POIInfo> GetPointInfoList()
        {
            return _PointInfoList;
        }
        #endregion
    }
    /// <summary>
    /// 添加POI返回数据
    /// </summary>
    public class AddPOIData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Unlike POIListResponseData, it carries a single POIInfo rather than a list, beside the
        /// same three piece and result fields.
        /// </summary>
        public AddPOIData()
            : base()
        {
        }
        #endregion
        #region 成员属性

        public bool Result
        {
            get;
            set;
        }
        public int CurrentPiece
        {
            get;
            set;

        }
        public bool LastPiece
        {
            get;
            set;
        }
        /// <summary>
        /// Null until assigned, and held by reference.
        /// </summary>
        public POIInfo poiInfo
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 有POI数据被修改数据
    /// </summary>
    public class UpdatePOIData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Has fields for GUID, name and description only. POI type, coordinates and visibility are
        /// not part of this message.
        /// </summary>
        public UpdatePOIData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// POI节点GUID
        /// </summary>
        public string POIGUID
        {
            get;
            set;
        }
        /// <summary>
        /// POI name
        /// </summary>
        public string POIName
        {
            get;
            set;

        }
        /// <summary>
        /// POI Description
        /// </summary>
        public string Description
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 删除POI业务
    /// </summary>
    public class DeletePOI : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// The POI to delete is named only by its GUID string, with no null or format check here.
        /// </summary>
        public DeletePOI()
            : base()
        {
        }
        #endregion
        #region 成员属性
        public string POIGUID
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// Carries the edited POI's GUID and name back with the outcome.
    /// </summary>
    public class POIEditAcknowledge : BusinessData
    {
        #region 构造函数
        public POIEditAcknowledge()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// Plain string fields, not linked to any POIInfo object.
        /// </summary>
        public string POIGUID
        {
            get;
            set;
        }
        public string POIName
        {
            get;
            set;
        }
        /// <summary>
        /// POI 返回成功或者失败原因
        /// </summary>
        public bool Result
        {
            // Result holds only true or false, defaulting to false. No reason text is stored in
            // this type.
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// Unlike the Draw classes, it keeps coordinates as doubles. POIType starts at 0, IsShow at
    /// false, and strings at null.
    /// </summary>
    public class POIInfo
    {
        #region 成员属性
        /// <summary>
        /// POI节点GUID
        /// </summary>
        public string POIGUID
        {
            get;
            set;
        }
        /// <summary>
        /// POI类型
        /// </summary>
        public int POIType
        {
            // An int whose values are not checked or mapped here.
            get;
            set;
        }
        /// <summary>
        /// POI名称
        /// </summary>
        public string POIName
        {
            get;
            set;
        }
        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude
        {
            // No range check is made, so any double, including values outside ±180 or ±90, is kept
            // as given.
            get;
            set;
        }
        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude
        {
            get;
            set;
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        public bool IsShow
        {
            get;
            set;
        }

        #endregion

        #region 构造函数


        #endregion
    }
    /// <summary>
    /// poi及地图中心
    /// </summary>
    public class PointMapCenter : BusinessData
    {
        #region 成员变量
        /// <summary>
        /// Backs IsCenter with an initial true. A new PointMapCenter therefore reads IsCenter as
        /// true until it is set false.
        /// </summary>
        private bool _isCenter = true;
        #endregion
        #region 成员属性
        public string PointGuid
        {
            get;
            set;
        }
        /// <summary>
        /// PointType is a string, while POIInfo.POIType is an int. No conversion between them is
        /// made here.
        /// </summary>
        public string PointType
        {
            get;
            set;
        }
        public bool IsCenter
        {
            get
            {
                return _isCenter;
            }
            set
            {
                _isCenter = value;
            }
        }
        /// <summary>
        /// Null until assigned. Its type is defined elsewhere.
        /// </summary>
        public RegionOperate PointOperate
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 画Point的Business
    /// </summary>
    public class DrawPointBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// Same string coordinate pair as DrawLocationBusiness but without a GUID.
        /// </summary>
        public string longitude
        {
            get;
            set;
        }
        public string latitude
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 键盘按下数据
    /// </summary>
    public class PressKeyBoardData : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// 是否外部PTT触发的说话
        /// </summary>
        public bool IsExternalPTT
        {
            // Starts false, so a message reads as not from an external PTT unless the flag is set.
            get;
            set;
        }
        /// <summary>
        /// false is both the default and the value meaning not pressed, so a message whose sender
        /// never set it reads as a key release.
        /// </summary>
        public bool IsKeyDown
        {
            get;
            set;
        }
        /// <summary>
        /// 字符数据
        /// </summary>
        public String KeyData
        {
            // A string rather than a char, so it can hold more than one character or be null.
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 接收的xml报警数据
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("Payload")]
    public class ReceiveAlarmDataList
    {
        #region 成员变量

        #endregion

        #region 构造函数

        #endregion

        #region 成员属性
        /// <summary>
        /// 处理结果
        /// </summary>
        [System.Xml.Serialization.XmlElement("Result")]
        public string Result
        {
            // Element text is kept as-is. Nothing here interprets the Result string.
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer maps these public fields as well as public properties. XmlArray and
        /// XmlArrayItem share the name PackageInfo, so packaging info nests as
        /// &lt;PackageInfo&gt;&lt;PackageInfo&gt;&lt;CurrentPiece&gt;1&lt;/CurrentPiece&gt;&lt;LastPiece&gt;…&lt;/LastPiece&gt;&lt;/PackageInfo&gt;&lt;/PackageInfo&gt;.
        /// The alarm list below reads from
        /// &lt;AlarmList&gt;&lt;Alarm&gt;…&lt;/Alarm&gt;&lt;/AlarmList&gt;. Both lists start empty.
        /// </summary>
        [System.Xml.Serialization.XmlArray("PackageInfo")]
        [System.Xml.Serialization.XmlArrayItem("PackageInfo")]
        //分包数据列表
        public List<PackageInfo> packageStruct = new List<PackageInfo>();

        /// <summary>
        /// 查询结果集
        /// </summary>
        [System.Xml.Serialization.XmlArray("AlarmList")]
        [System.Xml.Serialization.XmlArrayItem("Alarm")]
        public List<AlarmInfo> reportQueryStruct = new List<AlarmInfo>();
        #endregion

        #region 成员函数

        #endregion
    }
    /// <summary>
    /// xml报警信息的数据结构
    /// </summary>
    public class AlarmInfo
    {
        #region 成员属性
        /// <summary>
        /// 报警GUID
        /// </summary>
        [System.Xml.Serialization.XmlElement("GUID")]
        public string GUID
        {
            // Every member of AlarmInfo is a string, including the radio ID and both date-times.
            // XmlSerializer copies element text as it stands, and any parsing is left to the
            // reader.
            get;
            set;
        }

        /// <summary>
        /// 报警类型
        /// </summary>
        [System.Xml.Serialization.XmlElement("AlarmType")]
        public string AlarmType
        {
            get;
            set;
        }

        /// <summary>
        /// 报警状态
        /// </summary>
        [System.Xml.Serialization.XmlElement("AlarmStatus")]
        public string AlarmStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 被查者ID
        /// </summary>
        [System.Xml.Serialization.XmlElement("RadioID")]
        public string RadioId
        {
            // The property is spelled RadioId, but its XmlElement name is RadioID. The element
            // name, not the property name, must match the XML.
            get;
            set;
        }

        /// <summary>
        /// 被查者名称
        /// </summary>
        [System.Xml.Serialization.XmlElement("RadioAlias")]
        public string RadioAlias
        {
            get;
            set;
        }

        /// <summary>
        /// 规则GUID
        /// </summary>
        [System.Xml.Serialization.XmlElement("RuleGUID")]
        public string RuleGUID
        {
            get;
            set;
        }

        /// <summary>
        /// 规则名称
        /// </summary>
        [System.Xml.Serialization.XmlElement("RuleName")]
        public string RuleName
        {
            get;
            set;
        }

        /// <summary>
        /// 区域GUID
        /// </summary>
        [System.Xml.Serialization.XmlElement("RegionGUID")]
        public string RegionGUID
        {
            get;
            set;
        }

        /// <summary>
        /// 报警时间
        /// </summary>
        [System.Xml.Serialization.XmlElement("AlarmDatetime")]
        public string AlarmDatetime
        {
            get;
            set;
        }

        /// <summary>
        /// 确认时间
        /// </summary>
        [System.Xml.Serialization.XmlElement("UnalarmDatetime")]
        public string UnalarmDatetime
        {
            // UnalarmDatetime stays null when the element is missing from the XML.
            get;
            set;
        }
        #endregion

    }
    /// <summary>
    /// 查询区域列表请求
    /// </summary>
    public class RegionListRequestData : BusinessData
    {
        #region 成员变量



        #endregion

        #region 构造函数
        /// <summary>
        /// Adds no filter fields; the request carries only what BusinessData holds.
        /// </summary>
        public RegionListRequestData()
            : base()
        {
        }
        #endregion

        #region 成员属性



        #endregion

        #region 成员函数
        #endregion


    }
    /// <summary>
    /// 查询区域返回数据
    /// </summary>
    public class RegionListResponseData : BusinessData
    {
        #region 构造函数
        public RegionListResponseData()
            : base()
        {
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// Starts empty and is filled through AppendRegionInfo in call order.
        /// </summary>
        private List<RegionInfo> _RegionInfoList = new List<RegionInfo>();


        #endregion

        #region 成员属性
        public bool Result
        {
            get;
            set;
        }
        public int CurrentPiece
        {
            get;
            set;

        }
        /// <summary>
        /// Result and LastPiece default to false, and CurrentPiece to 0.
        /// </summary>
        public bool LastPiece
        {
            get;
            set;
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// Appends with no null or duplicate check. Two RegionInfo objects with the same RegionGUID
        /// both stay in the list.
        /// </summary>
        public void AppendRegionInfo(RegionInfo regionInfo)
        {

            _RegionInfoList.Add(regionInfo);
        }
        /// <summary>
        /// Returns the list object itself, not a copy.
        /// </summary>
        public List<RegionInfo> GetRegionInfoList()
        {
            return _RegionInfoList;
        }
        #endregion

    }
    /// <summary>
    /// 添加区域数据的反馈数据
    /// </summary>
    public class AddRegionData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Carries one RegionInfo beside the result and piece fields, in the same shape as
        /// AddPOIData.
        /// </summary>
        public AddRegionData()
            : base()
        {
        }
        #endregion
        #region 成员属性

        public bool Result
        {
            get;
            set;
        }
        public int CurrentPiece
        {
            get;
            set;

        }
        public bool LastPiece
        {
            get;
            set;
        }
        /// <summary>
        /// Held by reference, so the region's GPS point list is shared with the sender's
        /// RegionInfo.
        /// </summary>
        public RegionInfo RegionInfo
        {
            get;
            set;
        }

        #endregion
    }
    /// <summary>
    /// 请求删除区域
    /// </summary>
    public class DeleteRegionData : BusinessData
    {
        #region 构造函数
        public DeleteRegionData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// Sends both GUID and name. Nothing here checks that they describe the same region.
        /// </summary>
        public string RegionGUID
        {
            get;
            set;
        }
        public string RegionName
        {
            get;
            set;

        }
        #endregion
    }
    /// <summary>
    /// 更新区域数据
    /// </summary>
    public class UpdateRegionData : BusinessData
    {
        #region 构造函数
        public UpdateRegionData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        public string RegionGUID
        {
            get;
            set;
        }
        public string RegionName
        {
            get;
            set;

        }
        /// <summary>
        /// Colour as an int. How its bits map to a colour is not defined here.
        /// </summary>
        public int Color
        {
            get;
            set;

        }
        /// <summary>
        /// Like UpdatePOIData, it has no point list, so a region's outline is not part of this
        /// update.
        /// </summary>
        public string Description
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// FIBusiness操作结果数据反馈
    /// </summary>
    public class RegionEditAcknowledgeData : BusinessData
    {
        #region 构造函数
        public RegionEditAcknowledgeData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// 区域的uuid
        /// </summary>
        public string RegionGUID
        {
            // Starts null, as does RegionName. Result starts false.
            get;
            set;
        }

        /// <summary>
        /// 区域的名字
        /// </summary>
        public string RegionName
        {
            get;
            set;
        }

        /// <summary>
        /// 结果，成功还是失败
        /// </summary>
        public bool Result
        {
            get;
            set;
        }

        #endregion
    }
    /// <summary>
    /// 区域地图中心
    /// </summary>
    public class RegionMapCenter : BusinessData
    {
        #region 成员属性
        public string RegionGuid
        {
            get;
            set;
        }
        /// <summary>
        /// An int colour value, separate from the Color fields of RegionInfo and UpdateRegionData.
        /// Nothing here copies one into the other.
        /// </summary>
        public int ColorRGBValue
        {
            get;
            set;
        }
        public RegionOperate RegionOperate
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 画Region的Business
    /// </summary>
    public class DrawRegionPointsBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// The whole point list travels as one string. Its format is not parsed in these classes.
        /// </summary>
        public string RegionPoints
        {
            get;
            set;
        }
        #endregion
    }
    #region GPS

    /// <summary>
    /// GPS点的信息(经度，纬度)
    /// </summary>
    public class GPSPoint
    {
        //经度
        private double _lg;
        //纬度
        private double _la;

        /// <summary>
        /// Stores the doubles unchanged, with no range check.
        /// </summary>
        public GPSPoint(double longitude, double latitude)
        {
            _lg = longitude;
            _la = latitude;
        }
        /// <summary>
        /// Each string goes through StringToDouble, so a null, empty or unparsable value becomes 0.
        /// For example, ("", "39.9") yields longitude 0 and latitude 39.9 when the machine's
        /// decimal separator is ".".
        /// </summary>
        public GPSPoint(string longitude, string latitude)
        {
            _lg = StringToDouble(longitude);
            _la = StringToDouble(latitude);
        }

        /// <summary>
        /// Settable after construction, so a GPSPoint shared between lists can change under every
        /// list holding it.
        /// </summary>
        public double Longitude
        {
            get
            {
                return _lg;
            }
            set
            {
                _lg = value;
            }
        }

        public double Latitude
        {
            get
            {
                return _la;
            }
            set
            {
                _la = value;
            }
        }

        /// <summary>
        /// Returns 0 for null or empty input and for any parse failure. A result of 0 therefore
        /// does not show whether the text said 0 or was invalid.
        /// </summary>
        public double StringToDouble(string strDouble)
        {
            try
            {
                // The empty check returns before any formatting object is built.
                if (String.IsNullOrEmpty(strDouble))
                {
                    return 0;
                }
                else
                {
                    // A freshly constructed NumberFormatInfo has culture-independent settings, so
                    // "," stays the group separator and invariant symbols apply.
                    System.Globalization.NumberFormatInfo numberInfo = new System.Globalization.NumberFormatInfo();

                    // Only the decimal separator follows the machine's current culture. Text must
                    // use that culture's decimal mark to parse as intended.
                    numberInfo.NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                    // NumberStyles.Any accepts surrounding whitespace, a sign, group separators
                    // and an exponent. With "." as the decimal mark, " 1,234.5 " parses to 1234.5
                    // and "1.5e2" to 150.
                    return Double.Parse(strDouble, System.Globalization.NumberStyles.Any, numberInfo);
                }
            }
            catch
            {
                // Catches every exception from parsing, including format errors and overflow, and
                // turns it into 0.
                return 0;
            }
        }
    }
    /// <summary>
    /// 数据报告的业务数据（MapObjectToGpsPlugin/ MonitorActionPlugin/ReplayMonitorPlugin）
    /// </summary>
    public class MapObjectToGpsExpend : BusinessData
    {
        #region 构造函数
        #endregion

        #region 成员属性
        /// <summary>
        /// Starts null. Nothing here checks it against a list of plugin names.
        /// </summary>
        public string MapObjectPluginName
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// RegionInfo区域信息
    /// </summary>
    public class RegionInfo
    {
        #region 成员变量
        /// <summary>
        /// Starts empty and is filled only by the AppendNode overloads inside this class. The list
        /// itself is returned by GetGPSPoints.
        /// </summary>
        private List<GPSPoint> _GPSPointList = new List<GPSPoint>();
        #endregion

        #region 构造函数

        #endregion

        #region 成员属性
        public string RegionGUID
        {
            get;
            set;
        }

        public string RegionName
        {
            get;
            set;
        }
        /// <summary>
        /// Color is an int with no range check. It starts at 0.
        /// </summary>
        public int Color
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// Appends one point at the end. A null point is stored as null.
        /// </summary>
        public void AppendNode(GPSPoint gpsPoint)
        {
            _GPSPointList.Add(gpsPoint);
        }

        /// <summary>
        /// Adds each point reference to the region's own list in the given order. Later changes to
        /// the passed list do not change the region, but the GPSPoint objects are shared. points
        /// must be non-null, because ForEach is called on it.
        /// </summary>
        public void AppendNode(List<GPSPoint> points)
        {
            points.ForEach(i => { _GPSPointList.Add(i); });

        }

        /// <summary>
        /// Returns the list object itself, so changes made through it alter the region's outline.
        /// </summary>
        public List<GPSPoint> GetGPSPoints()
        {
            return _GPSPointList;
        }
        /// <summary>
        /// IsShow starts false on a new region.
        /// </summary>
        public bool IsShow
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// 报表Business（ReportingPlugin）
    /// </summary>
    public class QueryReportBusiness : BusinessData
    {

        #region 成员变量
        #endregion
        #region 构造函数
        /// <summary>
        /// Properties are auto-properties. Strings start null, the times at DateTime.MinValue, and
        /// MessageType at 0.
        /// </summary>
        public QueryReportBusiness()
            : base()
        {

        }
        #endregion
        #region 成员属性
        /// <summary>
        /// 查询名称
        /// </summary>
        public string QueryName
        {
            get;
            set;
        }

        /// <summary>
        /// 关键词查询
        /// </summary>
        public string KeyWord
        {
            get;
            set;
        }

        /// <summary>
        /// 源ID
        /// </summary>
        public string SenderID
        {
            get;
            set;
        }

        /// <summary>
        /// 目标ID
        /// </summary>
        public string TargetID
        {
            get;
            set;
        }

        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// 终止时间
        /// </summary>
        public DateTime EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public uint MessageType
        {
            // Unsigned, so it cannot hold a negative value. Its codes are not defined here.
            get;
            set;
        }

        /// <summary>
        /// 日志类型
        /// </summary>
        public string ModuleType
        {
            get;
            set;
        }

        /// <summary>
        /// 发送者别名
        /// </summary>
        public string SenderAlias
        {
            get;
            set;
        }

        /// <summary>
        /// 接受者别名
        /// </summary>
        public string ReceiverAlias
        {
            get;
            set;
        }
        #endregion

    }
    /// <summary>
    /// 与报表Plugin交互的Business
    /// </summary>
    public class ReportingPluginBusinessRequest : BusinessData
    {
        #region 成员变量
        /// <summary>
        /// _queryType backs the ModuleType property, not QueryName. QueryName has its own
        /// _queryName field.
        /// </summary>
        private uint _queryType = 0;
        /// <summary>
        /// _messageType and _msgType back two separate properties, MessageType and MsgType. Setting
        /// one leaves the other unchanged.
        /// </summary>
        private uint _messageType = 0;
        private uint _msgType = 0;

        /// <summary>
        /// Paging and piece counters start at 0 and are never checked against each other.
        /// </summary>
        private int _countOfPage = 0;
        private int _pageIndex = 0;
        private int _nCurPiece = 0;
        private int _recordCount = 0;

        /// <summary>
        /// String fields start as string.Empty rather than null, though a setter can still store
        /// null.
        /// </summary>
        private string _commandText = string.Empty;
        private string _senderID = string.Empty;
        private string _targetID = String.Empty;
        /// <summary>
        /// Both times start at DateTime.MaxValue, not the MinValue default of auto-properties such
        /// as QueryReportBusiness.StartTime. A request sent without setting them carries MaxValue.
        /// </summary>
        private DateTime _startTime = DateTime.MaxValue;
        private DateTime _endTime = DateTime.MaxValue;
        private string _senderAlias = string.Empty;
        private string _receiverAlias = string.Empty;

        private string _masterSN = string.Empty;
        private string _masterAlias = string.Empty;
        private string _username = string.Empty;


        private string _message = String.Empty;

        private string _queryName = String.Empty;
        private string _keyWord = string.Empty;
        private string _result = String.Empty;
        private uint _callType = 0;
        private uint _callerID = 0;
        private uint _calledID = 0;
        private string _callerAlias = string.Empty;
        private string _calledAlias = string.Empty;
        private uint _deviceID = 0;


        /// <summary>
        /// Starts true, so a new request reports itself as the last piece until
        /// SetIsLastPiece(false) is called.
        /// </summary>
        private bool _bLastPiece = true;

        private string _alarmtype = string.Empty;

        private int _FileID = 0;
        private string _FileName = String.Empty;
        private int _SessionID = 0;

        /// <summary>
        /// The port starts at 0 and the IP at an empty string. The IP text is not validated here.
        /// </summary>
        private uint _port = 0;
        private string _IP = String.Empty;
        #endregion
        #region 构造函数
        public ReportingPluginBusinessRequest()
            : base()
        {
        }
        #endregion
        #region 成员属性
        /// <summary>
        /// 查询关键字
        /// </summary>
        public string KeyWord
        {
            get
            {
                return _keyWord;
            }
            set
            {
                _keyWord = value;
            }
        }

        /// <summary>
        /// 连接是否成功0:成功1：失败
        /// </summary>
        public bool IsConnected
        {
            // An auto-property bool that starts false.
            get;
            set;
        }

        /// <summary>
        /// 查询名
        /// </summary>
        public string QueryName
        {
            get
            {
                return _queryName;
            }
            set
            {
                _queryName = value;
            }
        }


        /// <summary>
        /// 总条数
        /// </summary>
        public int RecordCount
        {
            // Plain setter: no check that RecordCount, CountOfPage and PageIndex agree with one
            // another.
            get
            {
                return _recordCount;
            }
            set
            {
                _recordCount = value;
            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int CountOfPage
        {
            get
            {
                return _countOfPage;
            }
            set
            {
                _countOfPage = value;
            }
        }

        /// <summary>
        /// 获取页码
        /// </summary>
        public int PageIndex
        {
            get
            {
                return _pageIndex;
            }
            set
            {
                _pageIndex = value;
            }
        }

        /// <summary>
        /// 获取报告当前的分包序号
        /// </summary>
        /// <returns>当前的分包序号</returns>
        public int GetCurrentPiece()
        {
            // The piece number is reached through a get/set method pair rather than a property. It
            // starts at 0.
            return _nCurPiece;
        }

        /// <summary>
        /// 设置报告当前的分包序号
        /// </summary>
        /// <param name="curPiece">当前的分包序号</param>
        public void SetCurrentPiece(int curPiece)
        {
            _nCurPiece = curPiece;
        }


        /// <summary>
        /// 获取是否为最后一个分包
        /// </summary>
        /// <returns>bool</returns>
        public bool GetIsLastPiece()
        {
            // Returns true on a new request until SetIsLastPiece changes it.
            return _bLastPiece;
        }

        /// <summary>
        /// 设置是否为最后一个分包
        /// </summary>
        /// <param name="isLastPiece">是否为最后一包</param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 获取结果
        /// </summary>
        /// <returns>结果</returns>
        public string GetResult()
        {
            // Starts as string.Empty. The text is not interpreted here.
            return _result;
        }

        /// <summary>
        /// 设置结果
        /// </summary>
        /// <param name="result">结果</param>
        public void SetResult(string result)
        {
            _result = result;
        }


        /// <summary>
        /// 服务器连接成功1： 服务器连接失败2：
        /// </summary>
        public int SocketType
        {
            // An auto-property int that starts at 0 until set.
            get;
            set;
        }

        /// <summary>
        /// 模块类型
        /// </summary>
        public uint ModuleType
        {
            // Reads and writes _queryType.
            get
            {
                return _queryType;
            }
            set
            {
                _queryType = value;
            }
        }



        /// <summary>
        /// 消息类型
        /// </summary>
        public uint MessageType
        {
            get
            {
                return _messageType;
            }
            set
            {
                _messageType = value;
            }
        }


        /// <summary>
        /// 命令字符串（增、删、改、查）
        /// </summary>
        public string CommandText
        {
            // Stored as given, with no check against a fixed set of commands.
            get
            {
                return _commandText;
            }
            set
            {
                _commandText = value;
            }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public uint MsgType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
            }
        }

        /// <summary>
        /// 发送者ID
        /// </summary>
        public string SenderID
        {
            get
            {
                return _senderID;
            }
            set
            {
                _senderID = value;
            }
        }

        /// <summary>
        /// 接收者ID
        /// </summary>
        public string TargetID
        {
            get
            {
                return _targetID;
            }
            set
            {
                _targetID = value;
            }
        }

        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime StartTime
        {
            // Returns DateTime.MaxValue until a start time is assigned.
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }

        /// <summary>
        /// 终止时间
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        /// <summary>
        /// 发送者别名
        /// </summary>
        public string SenderAlias
        {
            get
            {
                return _senderAlias;
            }
            set
            {
                _senderAlias = value;
            }
        }

        /// <summary>
        /// 接收者别名
        /// </summary>
        public string ReceiverAlias
        {
            get
            {
                return _receiverAlias;
            }
            set
            {
                _receiverAlias = value;
            }
        }


        /// <summary>
        /// 调度台逻辑ID
        /// </summary>
        public string MasterSN
        {
            get
            {
                return _masterSN;
            }
            set
            {
                _masterSN = value;
            }
        }

        /// <summary>
        /// 调度台别名
        /// </summary>
        public string MasterAlias
        {
            get
            {
                return _masterAlias;
            }
            set
            {
                _masterAlias = value;
            }
        }

        /// <summary>
        /// 因为DataAgent报表目前没有USERGUID，所以采用Username筛选
        /// </summary>
        public string Username
        {
            // Stored as given, with empty as the starting value.
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        /// <summary>
        /// 是否是导出报表[1:导出报表 | 0:查看报表]
        /// </summary>
        public bool IsExport { get; set; }


        /// <summary>
        /// 消息内容
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        /// <summary>
        /// 电话类型
        /// </summary>
        public uint CallType
        {
            // Unsigned, starting at 0. The call type codes are not defined here.
            get
            {
                return _callType;
            }
            set
            {
                _callType = value;
            }
        }

        /// <summary>
        /// 主叫Id
        /// </summary>
        public uint CallerID
        {
            get
            {
                return _callerID;
            }
            set
            {
                _callerID = value;
            }
        }

        /// <summary>
        /// 被叫Id
        /// </summary>
        public uint CalledID
        {
            get
            {
                return _calledID;
            }
            set
            {
                _calledID = value;
            }
        }

        /// <summary>
        /// 主叫别名
        /// </summary>
        public string CallerAlias
        {
            get
            {
                return _callerAlias;
            }
            set
            {
                _callerAlias = value;
            }
        }

        /// <summary>
        /// 被叫别名
        /// </summary>
        public string CalledAlias
        {
            get
            {
                return _calledAlias;
            }
            set
            {
                _calledAlias = value;
            }
        }

        /// <summary>
        /// DeviceID
        /// </summary>
        public uint DeviceID
        {
            // DeviceID is a uint starting at 0, while the IDs of the sender and target are
            // strings.
            get
            {
                return _deviceID;
            }
            set
            {
                _deviceID = value;
            }
        }

        /// <summary>
        /// 报警类型
        /// </summary>
        public string Alarmtype
        {
            get
            {
                return _alarmtype;
            }
            set
            {
                _alarmtype = value;
            }
        }

        /// <summary>
        /// 报警状态
        /// </summary>
        public string AlarmStatus
        {
            // Unlike the other string members of this class, AlarmStatus is an auto-property, so
            // it starts null rather than empty.
            get;
            set;
        }

        /// <summary>
        /// 文件ID
        /// </summary>
        public int FileID
        {
            get
            {
                return _FileID;
            }
            set
            {
                _FileID = value;
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            // FileName starts empty and FileID at 0. They are set independently.
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        /// <summary>
        /// 回话ID
        /// </summary>
        public int SessionID
        {
            get
            {
                return _SessionID;
            }
            set
            {
                _SessionID = value;
            }
        }

        /// <summary>
        /// Port
        /// </summary>
        public uint Port
        {
            // A uint, so negative ports cannot be stored. The upper bound is not checked.
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// IP
        /// </summary>
        public string IP
        {
            get
            {
                return _IP;
            }
            set
            {
                _IP = value;
            }
        }

        /// <summary>
        /// VOC音量
        /// </summary>
        public int VocGainLevel { get; set; }

        #endregion
        #region 成员函数
        #endregion


    }
    /// <summary>
    /// 接收的xml短信数据
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("Payload")]
    public class ReceiveTMDataList
    {
        #region 成员变量
        #endregion

        #region 构造函数

        #endregion

        #region 成员属性
        /// <summary>
        /// 处理结果
        /// </summary>
        [System.Xml.Serialization.XmlElement("Result")]
        public string Result
        {
            // Same layout as ReceiveAlarmDataList under a Payload root. Result is raw element
            // text.
            get;
            set;
        }

        /// <summary>
        /// Packaging info again nests PackageInfo inside PackageInfo. The result rows below come
        /// from &lt;LogNodeList&gt;&lt;LogNode&gt;…&lt;/LogNode&gt;&lt;/LogNodeList&gt; and are
        /// mapped to TextMsgInfo. Both lists start empty.
        /// </summary>
        [System.Xml.Serialization.XmlArray("PackageInfo")]
        [System.Xml.Serialization.XmlArrayItem("PackageInfo")]
        //分包数据列表
        public List<PackageInfo> packageStruct = new List<PackageInfo>();

        /// <summary>
        /// 查询结果集
        /// </summary>
        [System.Xml.Serialization.XmlArray("LogNodeList")]
        [System.Xml.Serialization.XmlArrayItem("LogNode")]
        public List<TextMsgInfo> reportQueryStruct = new List<TextMsgInfo>();
        #endregion
        #region 成员函数
        #endregion
    }
    /// <summary>
    /// 分包数据
    /// </summary>
    public class PackageInfo
    {
        #region 成员变量
        #endregion

        #region 构造函数

        #endregion

        #region 成员属性
        /// <summary>
        /// 当前分包号
        /// </summary>
        [System.Xml.Serialization.XmlElement("CurrentPiece")]
        public string CurrentPiece
        {
            // Kept as raw element text. Turning it into a number is left to the reader.
            get;
            set;
        }

        /// <summary>
        /// 是否是可用分包数据
        /// </summary>
        [System.Xml.Serialization.XmlElement("LastPiece")]
        public string LastPiece
        {
            // Also raw text, so a receiver must compare or parse the string itself to get a bool.
            get;
            set;
        }
        #endregion
        #region 成员函数
        #endregion
    }
    /// <summary>
    /// 短信息
    /// </summary>
    public class TextMsgInfo
    {
        #region 成员变量

        #endregion

        #region 构造函数
        #endregion

        #region 成员属性
        /// <summary>
        /// GUID
        /// </summary>
        [System.Xml.Serialization.XmlElement("GUID")]
        public string GUID
        {
            // Every member of TextMsgInfo is a string mapped to a same-named child of LogNode.
            // Message fields and GPS fields are therefore read as text without any parsing.
            get;
            set;
        }

        /// <summary>
        /// 模块类型
        /// </summary>
        [System.Xml.Serialization.XmlElement("ModuleType")]
        public string ModuleType
        {
            get;
            set;
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        [System.Xml.Serialization.XmlElement("MessageType")]
        public string MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// 消息等级
        /// </summary>
        [System.Xml.Serialization.XmlElement("Severity")]
        public string Severity
        {
            get;
            set;
        }

        /// <summary>
        /// 发送者id
        /// </summary>
        [System.Xml.Serialization.XmlElement("SenderID")]
        public string SenderID
        {
            get;
            set;
        }

        /// <summary>
        /// 发送者别名
        /// </summary>
        [System.Xml.Serialization.XmlElement("SenderAlias")]
        public string SenderAlias
        {
            get;
            set;
        }

        /// <summary>
        /// 接收者ID
        /// </summary>
        [System.Xml.Serialization.XmlElement("ReceiverID")]
        public string ReceiverID
        {
            get;
            set;
        }

        /// <summary>
        /// 接收者别名
        /// </summary>
        [System.Xml.Serialization.XmlElement("ReceiverAlias")]
        public string ReceiverAlias
        {
            get;
            set;
        }

        /// <summary>
        /// 文字内容
        /// </summary>
        [System.Xml.Serialization.XmlElement("Text")]
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// 日期时间
        /// </summary>
        [System.Xml.Serialization.XmlElement("Datetime")]
        public string Datetime
        {
            // The date-time is text. Its format depends on the XML producer and is not parsed
            // here.
            get;
            set;
        }

        /// <summary>
        /// 设备GUID
        /// </summary>
        [System.Xml.Serialization.XmlElement("DeviceGUID")]
        public string DeviceGUID
        {
            get;
            set;
        }

        /// <summary>
        /// 组Guid
        /// </summary>
        [System.Xml.Serialization.XmlElement("GroupGUID")]
        public string GroupGUID
        {
            get;
            set;
        }

        /// <summary>
        /// 调度ID
        /// </summary>
        [System.Xml.Serialization.XmlElement("DispStationGUID")]
        public string DispStationGUID
        {
            get;
            set;
        }

        /// <summary>
        /// 调度别名
        /// </summary>
        [System.Xml.Serialization.XmlElement("DispStationAlias")]
        public string DispStationAlias
        {
            get;
            set;
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        [System.Xml.Serialization.XmlElement("MessageData")]
        public string MessageData
        {
            get;
            set;
        }

        /// <summary>
        /// 批注作者
        /// </summary>
        [System.Xml.Serialization.XmlElement("CommentAuthor")]
        public string CommentAuthor
        {
            get;
            set;
        }

        /// <summary>
        /// 批注文本内容
        /// </summary>
        [System.Xml.Serialization.XmlElement("CommentText")]
        public string CommentText
        {
            get;
            set;
        }

        /// <summary>
        /// 查询遥测文本
        /// </summary>
        [System.Xml.Serialization.XmlElement("TelemetryText")]
        public string TelemetryText
        {
            get;
            set;

        }

        /// <summary>
        /// 经度
        /// </summary>
        [System.Xml.Serialization.XmlElement("Longitude")]
        public string Longitude
        {
            // Longitude and Latitude are strings. GPSPoint's string constructor can convert them,
            // giving 0 for empty or unparsable values.
            get;
            set;
        }

        /// <summary>
        /// 纬度
        /// </summary>
        [System.Xml.Serialization.XmlElement("Latitude")]
        public string Latitude
        {
            get;
            set;
        }

        /// <summary>
        /// 速度，单位KM/H
        /// </summary>
        [System.Xml.Serialization.XmlElement("Speed")]
        public string Speed
        {
            // Speed is text, and the km/h unit in the summary is not enforced here.
            get;
            set;
        }

        /// <summary>
        /// GPS时间
        /// </summary>
        [System.Xml.Serialization.XmlElement("GpsTime")]
        public string GpsTime
        {
            get;
            set;
        }

        /// <summary>
        /// 方向[0~360°]
        /// </summary>
        [System.Xml.Serialization.XmlElement("Direction")]
        public string Direction
        {
            // Direction is text. The 0–360 range in the summary is not checked.
            get;
            set;
        }

        /// <summary>
        /// Gps类型
        /// </summary>
        [System.Xml.Serialization.XmlElement("GpsType")]
        public string GpsType
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 报告数据的业务数据（ReportingPlugin）
    /// </summary>
    public class ReportBusinessData : IBusinessData
    {
        #region 成员变量
        /// <summary>
        /// Implements IBusinessData directly rather than deriving from BusinessData. Its command
        /// name, result and command GUID start empty.
        /// </summary>
        private string _commandName = string.Empty;
        private string _result = string.Empty;
        private string _cmdGuid = string.Empty;

        /// <summary>
        /// Starts true, so a new report reads as the last piece until SetIsLastPiece(false) is
        /// called.
        /// </summary>
        private bool _bLastPiece = true;
        #endregion

        #region 构造函数
        /// <summary>构造函数</summary>
        public ReportBusinessData()
        {
        }
        #endregion

        #region 成员属性
        /// <summary>
        /// 获取OPCode
        /// </summary>
        /// <returns>Operate Code</returns>
        public uint CmdOpCode
        {
            // Starts at 0 when the parameterless constructor is used.
            get;
            set;
        }

        /// <summary>
        /// 获取命令GUID
        /// </summary>
        /// <returns>命令GUID</returns>
        public string GetCommandGUID()
        {
            // Returns the stored GUID text as given. No GUID format is enforced.
            return _cmdGuid;
        }

        /// <summary>
        /// 设置命令GUID
        /// </summary>
        /// <param name="guid">命令GUID</param>
        public void SetCommandGUID(string guid)
        {
            _cmdGuid = guid;
        }

        /// <summary>
        /// 获取命令名称
        /// </summary>
        /// <returns>命令名称</returns>
        public string GetCommandName()
        {
            return _commandName;
        }

        /// <summary>
        /// 设置命令名称
        /// </summary>
        /// <param name="cmdName">命令名称</param>
        public void SetCommandName(string cmdName)
        {
            _commandName = cmdName;
        }

        /// <summary>
        /// 获取结果
        /// </summary>
        /// <returns>结果</returns>
        public string GetResult()
        {
            return _result;
        }

        /// <summary>
        /// 设置结果
        /// </summary>
        /// <param name="result">结果</param>
        public void SetResult(string result)
        {
            _result = result;
        }


        /// <summary>
        /// 报表发送出去且没有返回应答时SocketType=0  ，报表发送且服务器返回应答时SocketType=1 发送失败时SocketType=2
        /// </summary>
        public int SocketType
        {
            // An auto-property, so it reads 0 until set.
            get;
            set;
        }


        /// <summary>构造函数</summary>
        /// <param name="cmdOpCode">operate code</param>
        /// <param name="reportData">report data</param>
        public ReportBusinessData(uint cmdOpCode, Object reportData)
        {
            // Sets only CmdOpCode and ReportData. The command GUID, name and result stay empty and
            // LastPiece stays true, the same values the parameterless constructor leaves.
            CmdOpCode = cmdOpCode;
            ReportData = reportData;
        }


        /// <summary>
        /// 获取是否为最后一个分包
        /// </summary>
        /// <returns>bool</returns>
        public bool GetIsLastPiece()
        {
            return _bLastPiece;
        }

        /// <summary>
        /// 设置是否为最后一个分包
        /// </summary>
        /// <param name="isLastPiece">是否为最后一包</param>
        public void SetIsLastPiece(bool isLastPiece)
        {
            _bLastPiece = isLastPiece;
        }

        /// <summary>
        /// 报表数据
        /// </summary>
        /// <returns>报表数据</returns>
        public Object ReportData
        {
            // Typed as object, so a receiver must cast it. A cast to the wrong type throws
            // InvalidCastException at that point.
            get;
            set;
        }


        /// <summary>
        /// 是否为第一次查询，目前用于Alarm数据库初始化（MonitorActionPlugin）
        /// </summary>
        public bool IsInitQuery
        {
            // Defaults to false.
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// 查询规则列表请求
    /// </summary>
    public class RuleListRequestData : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Adds no filter fields to BusinessData.
        /// </summary>
        public RuleListRequestData()
            : base()
        {
        }
        #endregion

        #region 成员属性

        #endregion
    }

    /// <summary>
    /// 查询规则应答数据
    /// </summary>
    public class RuleListResponseData : BusinessData
    {
        /// <summary>
        /// Starts empty and is filled through AppendRuleInfo in call order.
        /// </summary>
        private List<RuleInfo> _ruleInfoList = new List<RuleInfo>();

        #region 构造函数
        public RuleListResponseData()
            : base()
        {
        }
        #endregion

        #region 成员属性
        public bool Result
        {
            get;
            set;
        }
        public int CurrentPiece
        {
            get;
            set;
        }
        /// <summary>
        /// Result and LastPiece default to false, and CurrentPiece to 0.
        /// </summary>
        public bool LastPiece
        {
            get;
            set;
        }

        #endregion

        #region 成员函数

        /// <summary>
        /// Appends with no null or duplicate check.
        /// </summary>
        public void AppendRuleInfo(RuleInfo ruleInfo)
        {
            _ruleInfoList.Add(ruleInfo);
        }

        /// <summary>
        /// Returns the list object itself, not a copy.
        /// </summary>
        public List<RuleInfo> GetRuleInfoList()
        {
            return _ruleInfoList;
        }
        #endregion
    }

    /// <summary>
    /// 更新规则数据
    /// </summary>
    public class UpdateRuleListRequestData : BusinessData
    {
        /// <summary>
        /// Holds the rules to update. It starts empty, so a request sent without appends carries an
        /// empty list.
        /// </summary>
        private List<RuleInfo> _ruleInfoList = new List<RuleInfo>();

        #region 构造函数
        public UpdateRuleListRequestData()
            : base()
        {
        }
        #endregion

        #region 成员属性
        #endregion

        #region 成员函数

        /// <summary>
        /// Appends each rule in call order. The same RuleInfo can be added twice.
        /// </summary>
        public void AppendRuleInfo(RuleInfo ruleInfo)
        {
            _ruleInfoList.Add(ruleInfo);
        }

        /// <summary>
        /// Returns the internal list, so callers can change the request's contents through it.
        /// </summary>
        public List<RuleInfo> GetRuleInfoList()
        {
            return _ruleInfoList;
        }
        #endregion
    }

    /// <summary>
    /// Only a bool Result is carried back. It starts false.
    /// </summary>
    public class RuleListEidtAcknowledgeData : BusinessData
    {
        #region 构造函数
        public RuleListEidtAcknowledgeData()
            : base()
        {
        }
        #endregion
        #region 成员属性
        public bool Result
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Holds rule settings, with AlarmType kept as a bool behind both a property and a string
    /// get/set pair. Its region and radio ID lists are filled by Append methods and returned by
    /// reference.
    /// </summary>
    public class RuleInfo
    {
        #region 成员变量
        /// <summary>
        /// false stands for "Enter" and true for "Leave", according to GetAlarmType and
        /// SetAlarmType.
        /// </summary>
        private bool _alarmType = false;
        #endregion

        #region 构造函数
        #endregion

        #region 成员属性
        public string RuleGUID
        {
            get;
            set;
        }

        public string RuleName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Enable starts false on a new RuleInfo.
        /// </summary>
        public bool Enable
        {
            get;
            set;
        }
        public bool AlarmType
        {
            get
            {
                return _alarmType;
            }
            set
            {
                _alarmType = value;
            }
        }
        #endregion

        #region 成员函数
        /// <summary>
        /// Maps the bool to one of two fixed strings, so no other text is ever returned.
        /// </summary>
        public string GetAlarmType()
        {
            // The default false gives "Enter" on a RuleInfo that was never set.
            if (!_alarmType)
            {
                return "Enter";
            }
            return "Leave";
        }

        /// <summary>
        /// An exact, case-sensitive match: only "Leave" sets true, and "leave", "Enter" or any
        /// other text sets false. For example, SetAlarmType("Leave") then GetAlarmType() gives
        /// "Leave", while SetAlarmType("exit") gives "Enter".
        /// </summary>
        public void SetAlarmType(string alarmType)
        {
            // Equals is called on the argument, so a null alarmType throws NullReferenceException.
            _alarmType = alarmType.Equals("Leave");
        }

        /// <summary>
        /// Holds strings in append order and is returned by GetRuleRegionGUIDList. Duplicates are
        /// not removed.
        /// </summary>
        private List<string> _ruleRegionInfoList = new List<string>();

        public void AppendRuleRegionInfo(string regionInfo)
        {
            _ruleRegionInfoList.Add(regionInfo);
        }

        /// <summary>
        /// Radio IDs are strings here, while BatchGPSResponse and QueryBatchGpsData use int.
        /// </summary>
        private List<string> _radioIDList = new List<string>();

        public void AppendRadioID(string radioID)
        {
            _radioIDList.Add(radioID);
        }

        /// <summary>
        /// Returns the list object itself, so changes made through it alter the rule.
        /// </summary>
        public List<string> GetRuleRegionGUIDList()
        {
            return _ruleRegionInfoList;
        }

        /// <summary>
        /// Also returns the list object itself, not a copy.
        /// </summary>
        public List<string> GetRadioIDList()
        {
            return _radioIDList;
        }
        #endregion
    }

    /// <summary>
    /// 调度台信息数据（CoCoaPlugin）
    /// </summary>
    public class SettingFileEditData : BusinessData
    {
        #region 构造函数

        /// <summary>
        /// Adds no members beyond BusinessData.
        /// </summary>
        public SettingFileEditData()
            : base()
        {
        }
        #endregion
    }
    /// <summary>
    /// 有人按下PTT
    /// </summary>
    public class SIPCallPTTUpBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// Channel and Case are plain strings. Their values are not checked here.
        /// </summary>
        public string ChannelID
        {
            get;
            set;
        }
        public string Case
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    ///   呼叫状态扩充数据，由擦起工具类构造，传入具体的Plugin,进行处理
    /// </summary>	
    public class SIPCallConverRequestBusiness : BusinessData
    {
        #region 成员变量
        /// <summary>
        /// Backing field for CallStatusParam. It starts null.
        /// </summary>
        private ICallStatusParam _callStatusParam;
        #endregion

        #region 构造函数
        #endregion
        #region 成员属性
        public ICallStatusParam CallStatusParam
        {
            get { return _callStatusParam; }
            set { _callStatusParam = value; }
        }
        /// <summary>
        /// An auto-property string that starts null.
        /// </summary>
        public string ChannelID
        {
            get;
            set;
        }
        #endregion

    }
    /// <summary>
    /// ＳＩＰ呼叫ＰＴＴ按下响应业务数据
    /// </summary>
    public class SIPCallPTTUpResponseBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// Result is a string here rather than a bool, unlike the edit acknowledgements above.
        /// </summary>
        public string Result
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// ＳＩＰ呼叫响应业务数据
    /// </summary>
    public class SIPCallConvertRequestResponseBusiness : BusinessData
    {
        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// Same single string Result as SIPCallPTTUpResponseBusiness.
        /// </summary>
        public string Result
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// 去电话呼叫状态扩充数据，由擦起工具类构造，传入具体的Plugin,进行处理
    /// </summary>	
    public class SIPCallStatusReportBusiness : BusinessData
    {
        #region 成员变量
        /// <summary>
        /// Starts null until CallStatusParam is assigned.
        /// </summary>
        private ICallStatusParam _callStatusParam;
        #endregion

        #region 构造函数
        #endregion
        #region 成员属性
        /// <summary>
        /// ReceiverAlias is carried beside the call status object and is not derived from it.
        /// </summary>
        public string ReceiverAlias
        {
            get;
            set;
        }
        public ICallStatusParam CallStatusParam
        {
            get { return _callStatusParam; }
            set { _callStatusParam = value; }
        }
        #endregion

    }
    /// <summary>
    /// S15超速报警列表请求
    /// </summary>
    public class OverSpeedAlarmListRequest : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Adds no filter fields. The filtered count and page requests below carry the search
        /// fields.
        /// </summary>
        public OverSpeedAlarmListRequest()
            : base()
        {
        }
        #endregion
    }
    /// <summary>
    /// S15超速报警列表应答
    /// </summary>
    public class OverSpeedAlarmListResponse : BusinessData
    {
        #region 成员变量
        /// <summary>
        /// Starts empty and is filled by AppendOverSpeedAlarmInfo in call order.
        /// </summary>
        List<OverSpeedAlarmInfo> _OverSpeedAlarmList = new List<OverSpeedAlarmInfo>();
        #endregion

        #region 构造函数
        /// <summary>
        /// There is no explicit base() call, but C# still runs BusinessData's parameterless
        /// constructor first.
        /// </summary>
        public OverSpeedAlarmListResponse()
        {
        }
        #endregion

        #region 成员属性
        public bool IsLastPiece
        {
            get;
            set;
        }
        /// <summary>
        /// Both IsLastPiece and Success start false.
        /// </summary>
        public bool Success
        {
            get;
            set;
        }
        #endregion

        #region 成员函数
        /// <summary>
        /// Appends with no null or duplicate check.
        /// </summary>
        public void AppendOverSpeedAlarmInfo(OverSpeedAlarmInfo overSpeedAlarmInfo)
        {
            _OverSpeedAlarmList.Add(overSpeedAlarmInfo);
        }

        /// <summary>
        /// A property despite its Get prefix. It returns the live list, not a copy.
        /// </summary>
        public List<OverSpeedAlarmInfo> GetOverSpeedAlarmInfoList
        {
            get
            {
                return _OverSpeedAlarmList;
            }
        }
        #endregion
    }
    /// <summary>
    /// S15超速报警记录条数请求
    /// </summary>
    public class OverSpeedAlarmCountRequest : BusinessData
    {
        #region 构造函数
        /// <summary>
        /// Carries filter fields only. RadioID and AlarmStatus are strings, and the times start at
        /// DateTime.MinValue.
        /// </summary>
        public OverSpeedAlarmCountRequest()
            : base()
        { 
        }
        #endregion
        #region 成员属性
        public string RadioID
        {
            get;
            set;
        }
        public string AlarmStatus
        {
            get;
            set;
        }
        public DateTime StartTime
        {
            get;
            set;
        }
        public DateTime EndTime
        {
            get;
            set;
        }
        /// <summary>
        /// UserGUID starts null, like the other string filters.
        /// </summary>
        public string UserGUID
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// S15超速报警记录条数应答
    /// </summary>
    public class OverSpeedAlarmCountResponse : BusinessData
    {
        #region 成员属性
        /// <summary>
        /// RecordCount starts at 0 and Result at null until the sender fills them.
        /// </summary>
        public int RecordCount
        {
            get;
            set;
        }
        public String Result
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// S15超速报警按分页请求
    /// </summary>
    public class OverSpeedAlarmByPageRequest : BusinessData
    {

        #region 成员属性
        /// <summary>
        /// Repeats the five filter fields of OverSpeedAlarmCountRequest, so the same filter values
        /// can be copied from one request to the other.
        /// </summary>
        public string RadioID
        {
            get;
            set;
        }
        public string AlarmStatus
        {
            get;
            set;
        }
        public DateTime StartTime
        {
            get;
            set;
        }
        public DateTime EndTime
        {
            get;
            set;
        }
        public string UserGUID
        {
            get;
            set;
        }
        /// <summary>
        /// CountOfPage and PageIndex are plain ints that start at 0. No range check is made here.
        /// </summary>
        public int CountOfPage
        {
            get;
            set;
        }
        public int PageIndex
        {
            get;
            set;
        }
        #endregion
    }
}

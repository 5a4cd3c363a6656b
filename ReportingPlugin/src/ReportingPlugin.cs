/*
 * Defines the XML payload classes for emergency-alarm and call-log query results, static builders
 * that turn a ReportingPluginBusinessRequest into a CommandParam for each report query, playback
 * or cancel command, and the plugin class that hosts the reporting views. The plugin constructor
 * registers its business processor and protocol stack with the business center singleton and hands
 * itself to that processor as the response sink. Responses then arrive through the sink methods
 * and are passed to myControl, but only once CreateMainView has set it. CreateMainView and
 * CreateLeftView must run before OnShowMainView and OnShowLeftView, because those walk the
 * container controls stored by the create calls.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;

using ComPlugin;
using BusinessCenter;
using ClientConfig;

namespace ReportingPlugin
{
    #region 数据类型
    /// <summary>
    /// XmlSerializer expects the root element to be named Payload; the Result element text is kept
    /// as a plain string.
    /// </summary>
    [XmlRoot("Payload")]
    [Serializable]
    public class ReceiveEmgDataList
    {
        [XmlElement("Result")]
        public string Result { get; set; }

        /// <summary>
        /// The wrapper and each item are both named PackageInfo, so the XML nests PackageInfo
        /// inside PackageInfo. As a public field with an initializer, the list stays empty rather
        /// than null when the element is absent.
        /// </summary>
        [XmlArray("PackageInfo"), XmlArrayItem("PackageInfo")]
        public List<PackageInfo> packageStruct = new List<PackageInfo>();

        /// <summary>
        /// The wrapper element is EmgList and each entry is EmgInfo; an absent EmgList leaves the
        /// initialised empty list.
        /// </summary>
        [XmlArray("EmgList"), XmlArrayItem("EmgInfo")]
        public List<EmgInfo> reportQueryStruct = new List<EmgInfo>();
    }

    /// <summary>
    /// Every member is a string, so IDs, states and timestamps keep the exact text received and no
    /// parsing happens during deserialization.
    /// </summary>
    public class EmgInfo
    {
        [XmlElement("EmgGUID")]
        public string EmgGUID { get; set; }

        /// <summary>
        /// The XML element name RadioID governs the mapping, not the differently cased property
        /// name RadioId.
        /// </summary>
        [XmlElement("RadioID")]
        public string RadioId { get; set; }

        [XmlElement("RadioAlias")]
        public string RadioAlias { get; set; }

        [XmlElement("EmgState")]
        public string EmgState { get; set; }

        [XmlElement("AlarmDatetime")]
        public string AlarmDatetime { get; set; }

        [XmlElement("UnalarmDatetime")]
        public string UnalarmDatetime { get; set; }

        [XmlElement("UnLocker")]
        public string UnLocker { get; set; }

        [XmlElement("UnLockDesp")]
        public string UnLockDesp { get; set; }

        [XmlElement("MasterGUID")]
        public string MasterGUID { get; set; }

        [XmlElement("MasterAlias")]
        public string MasterAlias { get; set; }

        [XmlElement("AlarmType")]
        public string AlarmType { get; set; }
    }

    //call
    [XmlRoot("Payload")]
    [Serializable]
    public class ReceiveCallDataList
    {
        /// <summary>
        /// AllCount, StartIndex and Total are ints, so deserialization fails if any of these
        /// elements holds text that is not a valid integer.
        /// </summary>
        [XmlElement("AllCount")]
        public int AllCount { get; set; }

        [XmlElement("StartIndex")]
        public int StartIndex { get; set; }

        [XmlElement("Total")]
        public int Total { get; set; }

        /// <summary>
        /// The wrapper element is CallLogList and each entry is CallLog; a missing wrapper leaves
        /// the list empty.
        /// </summary>
        [XmlArray("CallLogList"), XmlArrayItem("CallLog")]
        public List<CallLogInfo> reportQueryStruct = new List<CallLogInfo>();
    }

    /// <summary>
    /// Like EmgInfo, every call-log field is carried as raw string text.
    /// </summary>
    public class CallLogInfo
    {
        [XmlElement("StartTime")]
        public string StartTime { set; get; }

        [XmlElement("EndTime")]
        public string EndTime { set; get; }

        [XmlElement("CallerID")]
        public string CallerID { set; get; }

        [XmlElement("CalledID")]
        public string CalledID { set; get; }

        [XmlElement("CallType")]
        public string CallType { set; get; }

        [XmlElement("CallerAlias")]
        public string CallerAlias { set; get; }

        [XmlElement("CalledAlias")]
        public string CalledAlias { set; get; }

        [XmlElement("MasterSN")]
        public string MasterSN { set; get; }

        [XmlElement("MasterAlias")]
        public string MasterAlias { set; get; }

        [XmlElement("Filename")]
        public string Filename { set; get; }

        [XmlElement("CommentAuthor")]
        public string CommentAuthor { set; get; }

        [XmlElement("CommentText")]
        public string CommentText { set; get; }

        [XmlElement("Username")]
        public string Username { set; get; }
    }
    #endregion

    #region 协议栈序列化与非序列化方法定义
    /// <summary>
    /// Each builder follows one pattern: cast pData to ReportingPluginBusinessRequest and return
    /// null if the cast fails, create a CommandParam with cmdName, copy the request's GUID (and
    /// usually its name), then add the properties that this command needs.
    /// </summary>
    public class ReportingNetBuffer
    {
        /// <summary>
        /// Count query for log records. It sends module type, message type, time window and the
        /// sender and receiver fields, but no paging.
        /// </summary>
        public static IParam GetNetBuffer_LogRecordCountQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            // The name passed to the constructor is cmdName, while SetCommandName applies the
            // request's own command name. Both are set, so a caller cannot assume the two are the
            // same.
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());
            
            pCmdParam.AddProperty("ModuleType", reportingRequest.ModuleType.ToString());
            pCmdParam.AddProperty("MessageType", reportingRequest.MessageType.ToString());

            // Times use a 24-hour clock with seconds and no time zone; for example, 2:05:09 PM
            // becomes 14:05:09 in the time part.
            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("StartDatetime", strTimeStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("EndDatetime", strTimeEnd);

            pCmdParam.AddProperty("SenderID", reportingRequest.SenderID.ToString());
            pCmdParam.AddProperty("SenderAlias", reportingRequest.SenderAlias);
            pCmdParam.AddProperty("ReceiverID", reportingRequest.TargetID.ToString());
            pCmdParam.AddProperty("ReceiverAlias", reportingRequest.ReceiverAlias.ToString());

            // MsgContent is added only when ModuleType's string form is exactly "4". For any other
            // module type KeyWord is not sent here, even when it is set.
            if (reportingRequest.ModuleType.ToString() == "4")//短信
            {
                pCmdParam.AddProperty("MsgContent", reportingRequest.KeyWord);
            }
            return pCmdParam;
        }

        /// <summary>
        /// Page query for log records: the same fields as the count query plus CountOfPage and
        /// PageIndex.
        /// </summary>
        public static IParam GetNetBuffer_LogRecordQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);

            pCmdParam.SetCommandName(reportingRequest.GetCommandName());
            
            pCmdParam.AddProperty("ModuleType", reportingRequest.ModuleType.ToString());
            pCmdParam.AddProperty("MessageType", reportingRequest.MessageType.ToString());

            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("StartDatetime", strTimeStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("EndDatetime", strTimeEnd);

            pCmdParam.AddProperty("SenderID", reportingRequest.SenderID.ToString());
            pCmdParam.AddProperty("SenderAlias", reportingRequest.SenderAlias);
            pCmdParam.AddProperty("ReceiverID", reportingRequest.TargetID.ToString());
            pCmdParam.AddProperty("ReceiverAlias", reportingRequest.ReceiverAlias.ToString());
            
            // Paging values are sent as their ToString text with no range check here, so zero or
            // negative values pass through unchanged.
            pCmdParam.AddProperty("CountOfPage", reportingRequest.CountOfPage.ToString());
            pCmdParam.AddProperty("PageIndex", reportingRequest.PageIndex.ToString());

            // Unlike the count query, KeyWord is sent whenever it is non-empty, whatever the
            // module type.
            if (!string.IsNullOrEmpty(reportingRequest.KeyWord))
            {
                pCmdParam.AddProperty("MsgContent", reportingRequest.KeyWord);
            }
            return pCmdParam;
        }

        /// <summary>
        /// Geofencing count query. It uses different keys from the log queries: ModuleType goes out
        /// as AlarmType, SenderID as RadioID, and the window as StartTime and EndTime. No receiver
        /// or message type is sent.
        /// </summary>
        public static IParam Geofencing_AlarmCountQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());

            pCmdParam.AddProperty("AlarmType", reportingRequest.ModuleType.ToString());
            pCmdParam.AddProperty("RadioID", reportingRequest.SenderID.ToString());

            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("StartTime", strTimeStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("EndTime", strTimeEnd);
            return pCmdParam;
        }

        /// <summary>
        /// Geofencing page query: the same keys as Geofencing_AlarmCountQuery plus the two paging
        /// properties at the top level.
        /// </summary>
        public static IParam GetNetBuffer_GeofencingAlarmQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());

            pCmdParam.AddProperty("AlarmType", reportingRequest.ModuleType.ToString());
            pCmdParam.AddProperty("RadioID", reportingRequest.SenderID.ToString());

            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("StartTime", strTimeStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            pCmdParam.AddProperty("EndTime", strTimeEnd);

            pCmdParam.AddProperty("CountOfPage", reportingRequest.CountOfPage.ToString());
            pCmdParam.AddProperty("PageIndex", reportingRequest.PageIndex.ToString());
            return pCmdParam;
        }

        /// <summary>
        /// Emergency count query. Instead of flat properties, every field is nested as a child of
        /// one EmgInfo property: SenderID becomes RadioID, MessageType becomes EmgState, and the
        /// window becomes AlarmTimeStart and AlarmTimeEnd.
        /// </summary>
        public static IParam GetNetBuffer_EmergencyAlarmCountQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());

            CmdParamProterty pProperty = new CmdParamProterty("EmgInfo");
            CmdParamProterty pChildProperty1 = new CmdParamProterty("RadioID", reportingRequest.SenderID.ToString());
            pProperty.AppendChild(pChildProperty1);
            CmdParamProterty pChildProperty2 = new CmdParamProterty("EmgState", reportingRequest.MessageType.ToString());
            pProperty.AppendChild(pChildProperty2);

            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            CmdParamProterty pChildPropertyStart = new CmdParamProterty("AlarmTimeStart", strTimeStart);
            pProperty.AppendChild(pChildPropertyStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            CmdParamProterty pChildPropertyEnd = new CmdParamProterty("AlarmTimeEnd", strTimeEnd);
            pProperty.AppendChild(pChildPropertyEnd);

            // The children are attached to the EmgInfo property before that property is added to
            // the command.
            pCmdParam.AddProperty(pProperty);
            return pCmdParam;
        }

        /// <summary>
        /// Emergency page query. Here CountOfPage and PageIndex go inside EmgInfo, not at the top
        /// level as in the log and geofencing page queries.
        /// </summary>
        public static IParam GetNetBuffer_EmergencyAlarmQuery(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());

            CmdParamProterty pProperty = new CmdParamProterty("EmgInfo");
            CmdParamProterty pChildProperty1 = new CmdParamProterty("RadioID", reportingRequest.SenderID.ToString());
            pProperty.AppendChild(pChildProperty1);
            CmdParamProterty pChildProperty2 = new CmdParamProterty("EmgState", reportingRequest.MessageType.ToString());
            pProperty.AppendChild(pChildProperty2);

            string strTimeStart = reportingRequest.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            CmdParamProterty pChildPropertyStart = new CmdParamProterty("AlarmTimeStart", strTimeStart);
            pProperty.AppendChild(pChildPropertyStart);
            string strTimeEnd = reportingRequest.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            CmdParamProterty pChildPropertyEnd = new CmdParamProterty("AlarmTimeEnd", strTimeEnd);
            pProperty.AppendChild(pChildPropertyEnd);

            CmdParamProterty pChildPropertyCountPage = new CmdParamProterty("CountOfPage", reportingRequest.CountOfPage.ToString());
            pProperty.AppendChild(pChildPropertyCountPage);
            CmdParamProterty pChildPropertyPageIndex = new CmdParamProterty("PageIndex", reportingRequest.PageIndex.ToString());
            pProperty.AppendChild(pChildPropertyPageIndex);

            pCmdParam.AddProperty(pProperty);
            return pCmdParam;
        }

        /// <summary>
        /// Playback request. Only RecordFileName comes from the request; SessionID, SrcPort and
        /// SrcIpAddress are always sent as "0".
        /// </summary>
        public static IParam GetNetBuffer_RecordplaybackRequest(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());


            pCmdParam.AddProperty("SessionID", "0");
            pCmdParam.AddProperty("SrcPort", "0");
            pCmdParam.AddProperty("SrcIpAddress", "0");
            pCmdParam.AddProperty("RecordFileName", reportingRequest.FileName);
            return pCmdParam;
        }

        /// <summary>
        /// Playback-ready notice. It carries only the request's SessionID.
        /// </summary>
        public static IParam GetNetBuffer_RecordPlaybackReady(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(cmdGuid);
            pCmdParam.SetCommandName(reportingRequest.GetCommandName());

            pCmdParam.AddProperty("SessionID", reportingRequest.SessionID.ToString());
            return pCmdParam;
        }

        /// <summary>
        /// Cancel command. It takes no command name from the request. The command's own GUID is
        /// GlobalCommandName.GUID, and the request's GUID travels as the property named GUID.
        /// </summary>
        public static IParam GetNetBuffer_CancelCommand(string cmdName, IBusinessData pData)
        {
            ReportingPluginBusinessRequest reportingRequest = pData as ReportingPluginBusinessRequest;
            if (reportingRequest == null)
                return null;

            CommandParam pCmdParam = new CommandParam(cmdName);

            string cmdGuid = reportingRequest.GetCommandGUID();
            pCmdParam.SetCommandGUID(GlobalCommandName.GUID);
            pCmdParam.AddProperty("GUID", cmdGuid);
            return pCmdParam;
        }
    }
    #endregion

    /// <summary>
    /// Plugin shell: it provides the views and icons the host asks for, and it acts as the sink
    /// that routes business responses to the center control.
    /// </summary>
    public class ReportingPlugin : IComPlugin, IReportingPluginBusinessSink
    {
        #region 成员
        /// <summary>
        /// The three containers are stored by the Create*View methods. The center and left ones are
        /// later walked by the OnShow methods; the bottom one is only stored.
        /// </summary>
        private Control _pCenterView;
        private Control _pLeftView;
        private Control _pBottomView;
        /// <summary>
        /// Null until CreateMainView runs. Every sink method checks it first, so responses that
        /// arrive earlier are dropped.
        /// </summary>
        public ReportingControl myControl;
        public ReportingLeftControl myControlTree;
        private IBusinessCenter _pBusinessCenter;
        /// <summary>
        /// Both objects are built at field initialization, so they already exist when the
        /// constructor registers them.
        /// </summary>
        private ReportingPluginBusiness _reportPluginBusiness = new ReportingPluginBusiness();
        private ReportingPluginPrtocalStack _protcolStack = new ReportingPluginPrtocalStack();
        /// <summary>
        /// Prefix for log entries; for example, OnLanguageChange logs under
        /// "ReportingPlugin.ReportingPlugin.OnLanguageChange".
        /// </summary>
        private string className = "ReportingPlugin.ReportingPlugin.";
        #endregion

        public void OnBringToFront()
        {
        }

        public IBusinessCenter GetBusinessCenter()
        {
            return _pBusinessCenter;
        }

        public IReportingPluginBusiness GetReportingPluginBusiness()
        {
            return _reportPluginBusiness;
        }

        /// <summary>
        /// All the sink methods below forward their arguments unchanged to the matching
        /// ReportingControl method and do nothing while myControl is null.
        /// </summary>
        public void LogRecordCountQueryResponse(string guid, string result, int count)
        {
            if (myControl != null)
            {
                myControl.LogRecordCountQueryResponse(guid, result, count);
            }
        }

        public void LogRecordQueryResponse(string guid, ReceiveTMDataList DataList, bool isLast)
        {
            if (myControl != null)
            {
                myControl.LogRecordQueryResponse(guid, DataList, isLast);
            }
        }

        public void GeofencingAlarmCountQueryResponse(string guid, string result, int count)
        {
            if (myControl != null)
            {
                myControl.GeofencingAlarmCountQueryResponse(guid, result, count);
            }
        }

        public void GeofencingAlarmQueryResponse(string guid, ReceiveAlarmDataList DataList, bool isLast)
        {
            if (myControl != null)
            {
                myControl.GeofencingAlarmQueryResponse(guid, DataList, isLast);
            }
        }

        public void EmergencyAlarmCountQueryResponse(string guid, string result, int count)
        {
            if (myControl != null)
            {
                myControl.EmergencyAlarmCountQueryResponse(guid, result, count);
            }
        }

        public void EmergencyAlarmList(string guid, List<EmgAlarmInfo> DataList, bool isLast)
        {
            if (myControl != null)
            {
                myControl.EmergencyAlarmList(guid, DataList, isLast);
            }
        }

        public void OverSpeedAlarmCountQueryResponse(string guid, string result, int count)
        {
            if (myControl != null)
            {
                myControl.OverSpeedAlarmCountQueryResponse(guid, result, count);
            }
        }

        /// <summary>
        /// This one forwards to OverSpeedAlarmResponse, a method name that differs from the sink
        /// method's own name.
        /// </summary>
        public void OverSpeedAlarmPageQueryResponse(string guid, List<OverSpeedAlarmInfo> DataList, bool isLast)
        {
            if (myControl != null)
            {
                myControl.OverSpeedAlarmResponse(guid, DataList, isLast);
            }
        }

        /// <summary>
        /// Passes the playback acknowledgement, including session, port, IP and gain level,
        /// straight to the control.
        /// </summary>
        public void Media_Record_ACK(string guid, string Result, int SessionID, uint port, string ip, int VocGainLevel)
        {
            if (myControl != null)
            {
                myControl.Media_Record_ACK(guid, Result, SessionID, port, ip, VocGainLevel);
            }
        }

        public void Media_RecordTransEnd(int SessionID, string Status)
        {
            if (myControl != null)
            {
                myControl.Media_RecordTransEnd(SessionID, Status);
            }
        }

        public void ReportQueryCondition(ReportingPluginBusinessRequest paras)
        {
            if (myControl != null)
            {
                myControl.ReportQueryCondition(paras);
            }
        }

        public void ReportQuerySelect(ReportingPluginBusinessRequest paras)
        {
            if (myControl != null)
            {
                myControl.ReportQuerySelect(paras);
            }
        }

        public void HaveReConnectionEvent(bool flag)
        {
            if (this.myControl != null)
            {
                myControl.HaveReConnectionEvent(flag);
            }
        }

        /// <summary>
        /// Any exception thrown during the language switch is caught and logged with its message
        /// and stack trace, so it does not reach the caller.
        /// </summary>
        public void OnLanguageChange()
        {
            try
            {
                if (this.myControl != null)
                {
                    myControl.LanguageChange();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "OnLanguageChange", 0, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same guard as OnLanguageChange: failures while stopping the Excel export are logged
        /// rather than rethrown.
        /// </summary>
        public void StopExportExcel()
        {
            try
            {
                if (this.myControl != null)
                {
                    myControl.StopExportExcel();
                }
            }
            catch (Exception ex)
            {
                BusinessCenter.BusinessCenter.GetInstance.GetWriteLogFileContent(className + "StopExportExcel", 0, ex.Message + ex.StackTrace);
            }
        }
        #region IComPlugin 成员

        /// <summary>
        /// The internal name is a fixed "Reporting", while GetPluginText is looked up from the
        /// language configuration each time it is read.
        /// </summary>
        public string GetPluginName
        {
            get { return "Reporting"; }
        }

        public string GetPluginText
        {
            get 
            {
                return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("ReportingPlugin", "ReportingPluginAttributeName"); 
            }
        }

        /// <summary>
        /// A fixed sort position of 4 among the host's plugins.
        /// </summary>
        public int SortNum
        {
            get { return 4; }
        }

        public bool LeftCollapsed
        {
            get
            {
                return true;
            }
        }

        public bool RightBottomCollapsed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// If the business center instance is null, registration is skipped. SetBusinessCenter and
        /// the sink hookup still run, the former with null.
        /// </summary>
        public ReportingPlugin()
        {
            _pBusinessCenter = BusinessCenter.BusinessCenter.GetInstance;
            if (_pBusinessCenter != null)
            {
                _pBusinessCenter.RegisterProcessor(_reportPluginBusiness);
                _pBusinessCenter.RegisterProtocalStack(_protcolStack);
            }

            _reportPluginBusiness.SetBusinessCenter(_pBusinessCenter);
            _reportPluginBusiness.SetIReportingPluginBusinessSink(this);
        }

        /// <summary>
        /// The finalizer unregisters the processor and protocol stack. It runs on the GC finalizer
        /// thread at a time the code does not control, not when the view closes.
        /// </summary>
        ~ReportingPlugin()
        {
            if (_pBusinessCenter != null)
            {
                _pBusinessCenter.UnRegisterProcessor(_reportPluginBusiness);
                _pBusinessCenter.UnRegisterProtocalStack(_protcolStack);
            }
        }

        public void OnLoad()
        {
        }

        public bool OnShowLeft(Control parentContainer)
        {
            return false;
        }

        /// <summary>
        /// Stores the container, obtains the ReportingControl for this plugin, fills the container
        /// with it, and sets myControl, which turns on sink forwarding.
        /// </summary>
        public void CreateMainView(Control pCenterControl)
        {
            _pCenterView = pCenterControl;
            myControl = ReportingControl.GetInstance(this);
            myControl.Dock = DockStyle.Fill;
            pCenterControl.Controls.Add(myControl);
        }

        /// <summary>
        /// Same steps for the left tree control; myControlTree is not used by the sink methods.
        /// </summary>
        public void CreateLeftView(Control pLeftControl)
        {
            _pLeftView = pLeftControl;
            myControlTree = ReportingLeftControl.GetInstance(this);
            myControlTree.Dock = DockStyle.Fill;
            pLeftControl.Controls.Add(myControlTree);
        }

        public void CreateBottomView(Control pBottomControl)
        {
            _pBottomView = pBottomControl;
        }

        public void CreateActiveView(Control pActiveControl)
        {
        }

        /// <summary>
        /// Requires CreateMainView first, since _pCenterView is set only there. Only a child named
        /// "Reporting" is shown and every other child is hidden, so if no child has that name the
        /// area ends up blank.
        /// </summary>
        public void OnShowMainView()
        {
            foreach (Control control in _pCenterView.Controls)
            {
                if (control.Name == "Reporting")
                {
                    control.Visible = true;
                }
                else
                {
                    control.Visible = false;
                }
            }
        }

        public void OnShowBottomView()
        {

        }

        /// <summary>
        /// Shows only children named ReportingLeftControl or ResourceTree, hides the rest, then
        /// asks the resource tree to fold. The width argument is not read.
        /// </summary>
        public void OnShowLeftView(int width = 282)
        {
            foreach (Control control in _pLeftView.Controls)
            {
                if (control.Name == "ReportingLeftControl" || control.Name == "ResourceTree")
                {
                    control.Visible = true;
                }
                else
                {
                    control.Visible = false;
                }
            }
            this.SendBusinessData(true);
        }

        /// <summary>
        /// Builds a ResourceTreeViewFold request with the global GUID and the fold flag, and
        /// dispatches it through the business center. bFold true asks for the tree to fold.
        /// </summary>
        public void SendBusinessData(bool bFold)
        {
            ResourceTreeViewBusinessData pData = new ResourceTreeViewBusinessData();
            pData.SetCommandGUID(GlobalCommandName.GUID);
            pData.SetCommandName("ResourceTreeViewFold");
            pData.IsFold = bFold;
            _pBusinessCenter.ProcessBusinessData(pData);
        }

        /// <summary>
        /// Always true, so the host is told this plugin forces the tree folded.
        /// </summary>
        public bool IsForceFold
        {
            get { return true; }
        }

        public void OnInitFunction()
        {
        }

        /// <summary>
        /// The three button images for the normal, selected and hover states come from the plugin's
        /// resources.
        /// </summary>
        public System.Drawing.Image PluginImage
        {
            get { return Resource.report; }
        }

        public System.Drawing.Image PluginImageSelect
        {
            get { return Resource.report_select; }
        }

        public System.Drawing.Image PluginImageMoveOn
        {
            get { return Resource.report_on; }
        }
        #endregion

        public System.Drawing.Icon PluginPopUpImage
        {
            get { return Resource.Report_all; }
        }
    }  
}

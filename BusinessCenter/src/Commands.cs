using System;
using System.Collections.Generic;

namespace BusinessCenter
{
    /// <summary>
    /// 参数属性
    /// </summary>
    public class CmdParamProterty : IParamProperty
    {
        /// <summary>
        /// Child nodes, which make a parameter into a tree; the constructors never fill this list,
        /// only AppendChild does.
        /// </summary>
        private List<IParamProperty> _paramProperty = new List<IParamProperty>();

        private String _name = String.Empty;
        private String _value = String.Empty;

        /// <summary>
        /// 用来的到Name属性
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public CmdParamProterty(String name, String value)
        {
            _name = name;
            _value = value;
        }

        /// <summary>
        /// 用来的到Name属性
        /// </summary>
        /// <param name="name"></param>
        public CmdParamProterty(String name)
        {
            _name = name;
        }

        public String GetName()
        {
            return _name;
        }

        public String GetValue()
        {
            return _value;
        }

        public Int32 GetChildCount()
        {
            return _paramProperty.Count;
        }

        /// <summary>
        /// An index that is negative or past the end returns null instead of throwing.
        /// </summary>
        public IParamProperty GetChild(Int32 index)
        {
            if (index >= 0 && _paramProperty.Count > index)
            {
                return _paramProperty[index];
            }

            return null;
        }

        /// <summary>
        /// This returns the live list, so changes a caller makes to it change this node as well.
        /// </summary>
        public List<IParamProperty> GetChild()
        {
            return _paramProperty;
        }

        /// <summary>
        /// Names are compared ignoring case, and every match is returned. With no match the result
        /// is an empty list, never null.
        /// </summary>
        public List<IParamProperty> GetChild(String childName)
        {
            List<IParamProperty> paramPropertyList = new List<IParamProperty>();

            if (_paramProperty.Count > 0)
            {
                foreach (IParamProperty data in _paramProperty)
                {
                    if (String.Equals(data.GetName(), childName, StringComparison.OrdinalIgnoreCase))
                    {
                        paramPropertyList.Add(data);
                    }
                }
            }

            return paramPropertyList;
        }

        /// <summary>
        /// Returns only the first match, ignoring case. A missing child gives "", so a missing
        /// child and an empty value look the same.
        /// </summary>
        public String GetChildValue(String childName)
        {
            String Value;
            if (_paramProperty.Count > 0)
            {
                foreach (IParamProperty data in _paramProperty)
                {
                    if (String.Equals(data.GetName(), childName, StringComparison.OrdinalIgnoreCase))
                    {
                        Value = data.GetValue();
                        return Value;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// A null argument is silently dropped, so the child count only grows for real nodes.
        /// </summary>
        public void AppendChild(IParamProperty paramProperty)
        {
            if (paramProperty != null)
            {
                _paramProperty.Add(paramProperty);
            }
        }
    }

    /// <summary>
    /// 命令参数
    /// </summary>
    public class CommandParam : IParam
    {
        /// <summary>
        /// The product name and version start as the shared XML defaults, so most callers never
        /// need to set them.
        /// </summary>
        private string _productName = GlobalCommandName.XMLPRODUCTNAME;

        private String _vesion = GlobalCommandName.XMLVERSION;

        private String _cmdName = String.Empty;

        private String _cmdGUID = String.Empty;

        private List<IParamProperty> _paramList = new List<IParamProperty>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="commandName"></param>
        public CommandParam(String commandName)
        {
            _cmdName = commandName;
        }

        public String GetCommandName()
        {
            return _cmdName;
        }

        public void SetCommandName(String cmdName)
        {
            _cmdName = cmdName;
        }

        public String GetProductName()
        {
            return _productName;
        }

        public void SetProductName(String productName)
        {
            _productName = productName;
        }

        public String GetVersion()
        {
            return _vesion;
        }

        public void SetVersion(String version)
        {
            _vesion = version;
        }

        public Int32 GetPropertyCount()
        {
            return _paramList.Count;
        }

        /// <summary>
        /// Unlike CmdParamProterty, this match is case-sensitive, so "Name" and "name" are
        /// different parameters here.
        /// </summary>
        public List<IParamProperty> GetProperty(String paramName)
        {
            List<IParamProperty> paramPropertyList = new List<IParamProperty>();

            if (_paramList.Count > 0)
            {
                foreach (IParamProperty data in _paramList)
                {
                    if (String.Equals(data.GetName(), paramName))
                    {
                        paramPropertyList.Add(data);
                    }
                }
            }

            return paramPropertyList;
        }

        /// <summary>
        /// Case-sensitive, and only the first match is used. A missing parameter gives "" rather
        /// than null.
        /// </summary>
        public string GetPropertyValue(string paramName)
        {
            string propertyValue;

            if (_paramList.Count > 0)
            {
                foreach (IParamProperty data in _paramList)
                {
                    if (String.Equals(data.GetName(), paramName))
                    {
                        propertyValue = data.GetValue();

                        return propertyValue;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// This returns the live list, not a copy.
        /// </summary>
        public List<IParamProperty> GetProperty()
        {
            return _paramList;
        }

        /// <summary>
        /// An index out of range returns null.
        /// </summary>
        public IParamProperty GetProperty(Int32 index)
        {
            if (index >= 0 && _paramList.Count > index)
            {
                return _paramList[index];
            }

            return null;
        }

        public void AddProperty(IParamProperty paramProperty)
        {
            if (paramProperty != null)
            {
                _paramList.Add(paramProperty);
            }
        }

        /// <summary>
        /// An entry with a null or empty name is skipped, but the value may be null.
        /// </summary>
        public void AddProperty(String name, String value)
        {
            if (!String.IsNullOrEmpty(name))
            {
                CmdParamProterty paramProterty = new CmdParamProterty(name, value);

                _paramList.Add(paramProterty);
            }
        }

        public String GetCommandGUID()
        {
            return _cmdGUID;
        }

        public void SetCommandGUID(String guid)
        {
            _cmdGUID = guid;
        }
    }

    /// <summary>
    /// 全局命令和参数
    /// </summary>
    public class GlobalCommandName
    {
        #region XML公共属性

        /// <summary>
        /// Fixed header values written into every command; the peer may reject a message if they
        /// change.
        /// </summary>
        public const string XMLPRODUCTNAME = "EVVEVIK";

        public const string XMLVERSION = "30";

        public const string CALVIRIA = "Calviria";

        public const String ATTRIBUTE = "Attribute";

        public const String PRODUCTNAME = "ProductName";

        public const String VERSION = "Version";

        public const String CMDNAME = "CmdName";

        public const String CMDGUID = "CmdGUID";

        public const String PAYLOAD = "Payload";

        #endregion

        #region MessageCenter名称

        /// <summary>
        /// Every read makes a new GUID wrapped in braces, such as "{xxxxxxxx-...}", so two reads
        /// are never equal; read it once and keep the value.
        /// </summary>
        public static String GUID
        {
            get
            {
                return "{" + Guid.NewGuid().ToString() + "}";
            }
        }
        /// <summary>
        /// 主窗口名称
        /// </summary>
        public const String MainForm = "MainForm";

        /// <summary>
        /// 调度应用插件名称
        /// </summary>
        public const String DispatchPlugin = "DispatchPlugin";

        /// <summary>
        /// GPS应用插件名称
        /// </summary>
        public const String GpsPlugin = "GpsPlugin";

        /// <summary>
        /// 业务逻辑中心插件名称
        /// </summary>
        public const String BusinessCenter = "BusinessCenter";

        /// <summary>
        /// 权限管理插件名称
        /// </summary>
        public const String AdminSetPlugin = "AdminSetPlugin";

        /// <summary>
        /// 历史轨迹插件名称
        /// </summary>
        public const String HistoryTrackPlugin = "HistoryTrackPlugin";

        /// <summary>
        /// 报警GPS报表
        /// </summary>
        public const String AlarmPlugin = "AlarmPlugin";

        /// <summary>
        /// 写日志
        /// </summary>
        public const String WriteLogFile = "WriteLogFile";

        #endregion

        #region BusinessCenter消息

        /// <summary>
        /// 登录方式 调度
        /// </summary>
        public const String LoginDispatcher = "Dispatcher";

        /// <summary>
        /// 登录方式 控制
        /// </summary>
        public const String LoginCommand = "Command";

        /// <summary>
        /// 登录方式 数据
        /// </summary>
        public const String LoginData = "Data";

        #region socket 通讯状态
        /// <summary>
        /// 通讯
        /// </summary>
        public const String SocketDataConnected = "SocketDataConnected";
        /// <summary>
        /// 控制
        /// </summary>
        public const String SocketCommandConnected = "SocketCommandConnected";
        /// <summary>
        /// 断开连接
        /// </summary>
        public const String SocketDisconnect = "SocketDisconnect";
        /// <summary>
        /// 重新连接
        /// </summary>
        public const String SocketReconnect = "SocketReconnect";
        /// <summary>
        /// 重现接收数据结束
        /// </summary>
        public const String ReReceiveDataFinish = "ReReceiveDataFinish";
        /// <summary>
        /// 清楚数据成功
        /// </summary>
        public const String ClearAllDataSuccess = "ClearAllDataSuccess";
        /// <summary>
        /// 切换插件
        /// </summary>
        public const String SwitchPlugin = "SwitchPlugin";
        /// <summary>
        /// 等待数据请求
        /// </summary>
        public const String WaitingRequestData = "WaitingRequestData";

        #endregion


        /// <summary>
        /// 心跳
        /// </summary>
        public const String SocketHearbeat = "HeartBeat";

        /// <summary>
        /// 登录
        /// </summary>
        public const String Login = "Login";

        /// <summary>
        /// 登录回应
        /// </summary>
        public const String LoginResponse = "Login Response";

        /// <summary>
        /// 登出
        /// </summary>
        public const String Logout = "Logout";

        /// <summary>
        /// 登出回应
        /// </summary>
        public const String LogoutResponse = "Logout Response";

        /// <summary>
        /// 踢出
        /// </summary>
        public const String KickOut = "KickOut";

        /// <summary>
        /// 授权信息
        /// </summary>
        public const String LicenseInfo = "License Info";

        /// <summary>
        /// 电台列表
        /// </summary>
        public const String MasterRadioList = "Master Radio List";

        /// <summary>
        /// 组列表
        /// </summary>
        public const String GroupList = "Group List";

        /// <summary>
        /// 静音组列表
        /// </summary>
        public const String MuteGroupList = "MuteGroup List";

        /// <summary>
        /// 逻辑组列表
        /// </summary>
        public const String LogicGroupList = "Logic Group List";

        /// <summary>
        /// 设备列表
        /// </summary>
        public const String DeviceList = "Device List";

        /// <summary>
        /// 账户列表
        /// </summary>
        public const String AccountList = "Account List";

        /// <summary>
        /// 添加账户
        /// </summary>
        public const String AddAccount = "Add Account";

        /// <summary>
        /// 删除账户
        /// </summary>
        public const String DeleteAccount = "Delete Account";

        /// <summary>
        /// 更新账户
        /// </summary>
        public const String UpdateAccount = "Update Account";

        /// <summary>
        /// 更新账户CallID
        /// </summary>
        public const String UpdateAccountCallID = "Update Account CallID";

        /// <summary>
        /// 更新账户Password
        /// </summary>
        public const String UpdateAccountPassword = "Update Account Password";

        /// <summary>
        /// 账户管理的电台
        /// </summary>
        public const String MasterofAccount = "Master of Account";

        /// <summary>
        /// 更新账户管理的电台列表
        /// </summary>
        public const String UpdateMasterListofAccount = "Update Master List of Account";

        /// <summary>
        /// 账户编辑响应
        /// </summary>
        public const String AccountEditAcknowledge = "Account Edit Acknowledge";

        /// <summary>
        /// 添加电台
        /// </summary>
        public const String AddMasterRadio = "Add Master Radio";

        /// <summary>
        /// 删除电台
        /// </summary>
        public const String DeleteMasterRadio = "Delete Master Radio";

        /// <summary>
        /// 更新电台
        /// </summary>
        public const String UpdateMasterRadio = "Update Master Radio";

        /// <summary>
        /// 更新电台回应
        /// </summary>
        public const String MasterRadioUpdateAcknowledge = "Master Radio Update Acknowledge";

        /// <summary>
        /// 添加组
        /// </summary>
        public const String AddGroup = "Add Group";

        /// <summary>
        /// 删除组
        /// </summary>
        public const String DeleteGroup = "Delete Group";

        /// <summary>
        /// 更新组
        /// </summary>
        public const String UpdateGroup = "Update Group";

        /// <summary>
        /// 组编辑回应
        /// </summary>
        public const String GroupEditAcknowledge = "Group Edit Acknowledge";

        /// <summary>
        /// 添加静音组
        /// </summary>
        public const String AddMuteGroup = "Add MuteGroup";

        /// <summary>
        /// 删除静音组
        /// </summary>
        public const String DeleteMuteGroup = "Delete MuteGroup";

        /// <summary>
        /// 更新静音组
        /// </summary>
        public const String UpdateMuteGroup = "Update MuteGroup";

        /// <summary>
        /// 静音组编辑回应
        /// </summary>
        public const String MuteGroupEditAcknowledge = "MuteGroup Edit Acknowledge";

        /// <summary>
        /// 添加设备
        /// </summary>
        public const String AddDevice = "Add Device";

        /// <summary>
        /// 删除设备
        /// </summary>
        public const String DeleteDevice = "Delete Device";

        /// <summary>
        /// 更新设备
        /// </summary>
        public const String UpdateDevice = "Update Device";

        /// <summary>
        /// 设备编辑回应
        /// </summary>
        public const String DeviceEditAcknowledge = "Device Edit Acknowledge";

        /// <summary>
        /// 添加逻辑组
        /// </summary>
        public const String AddLogicGroup = "Add Logic Group";

        /// <summary>
        /// 删除逻辑组
        /// </summary>
        public const String DeleteLogicGroup = "Delete Logic Group";

        /// <summary>
        /// 更新逻辑组
        /// </summary>
        public const String UpdateLogicGroup = "Update Logic Group";



        /// <summary>
        /// 更新密码
        /// </summary>
        public const String UpdatePasswordOfAccount = "Update Password Of Account";

        /// <summary>
        /// 逻辑组编辑回应
        /// </summary>
        public const String LogicGroupEditAcknowledge = "Logic Group Edit Acknowledge";

        /// <summary>
        /// 上传图片
        /// </summary>
        public const String UploadPicture = "Upload Picture";

        /// <summary>
        /// 上传图片回应
        /// </summary>
        public const String UploadPictureResponse = "Upload Picture Response";

        /// <summary>
        /// 下载图片请求
        /// </summary>
        public const String DownloadPictureRequest = "Download Picture Request";

        /// <summary>
        /// 下载图片回应
        /// </summary>
        public const String DownloadPictureResponse = "Download Picture Response";

        /// <summary>
        /// 删除图片
        /// </summary>
        public const String DeletePicture = "Delete Picture";

        /// <summary>
        /// 删除图片回应
        /// </summary>
        public const String DeletePictureResponse = "Delete Picture Response";

        /// <summary>
        /// 逻辑组关系请求
        /// </summary>
        public const String LogicGroupRelationshipRequest = "Logic Group relationship Request";

        /// <summary>
        /// 逻辑组关系列表
        /// </summary>
        public const String LogicGrouprelationshipList = "Logic Group relationship List";

        /// <summary>
        /// 添加逻辑组关系
        /// </summary>
        public const String AddLogicGrouprelationship = "Add Logic Group relationship";

        /// <summary>
        /// 删除逻辑组关系
        /// </summary>
        public const String DeleteLogicGrouprelationship = "Delete Logic Group relationship";

        /// <summary>
        /// 更新逻辑组关系
        /// </summary>
        public const String UpdateLogicGrouprelationship = "Update Logic Group relationship";

        /// <summary>
        /// 逻辑组关系回应
        /// </summary>
        public const String LogicGrouprelationshipEditAcknowledge = "Logic Group relationship Edit Acknowledge";


        /// <summary>
        /// 账户管理电台查询
        /// </summary>
        public const String MasterofAccountQuery = "Master of Account Query";

        /// <summary>
        /// 电台列表请求
        /// </summary>
        public const String MasterRadioListRequest = "Master Radio List Request";

        /// <summary>
        /// 组请求
        /// </summary>
        public const String GroupListRequest = "Group List Request";

        /// <summary>
        /// 逻辑组请求
        /// </summary>
        public const String LogicGroupListRequest = "Logic Group List Request";

        /// <summary>
        /// 设备列表请求
        /// </summary>
        public const String DeviceListRequest = "Device List Request";

        /// <summary>
        /// 账户列表请求
        /// </summary>
        public const String AccountListRequest = "Account List Request";

        /// <summary>
        /// 静音组请求
        /// </summary>
        public const String MuteGroupListRequest = "MuteGroup List Request";


        /// <summary>
        /// 在线调度员请求
        /// </summary>
        public const String OnlineDispatcherRequest = "Online Dispatcher Request";

        /// <summary>
        /// 在线调度员列表
        /// </summary>
        public const String OnlineDispatcherList = "Online Dispatcher List";

        /// <summary>
        /// 电台状态
        /// </summary>
        public const String MasterRadioStatus = "Master Radio Status";

        /// <summary>
        /// 设备状态
        /// </summary>
        public const String DeviceStatus = "Device Status";

        /// <summary>
        /// 设备状态
        /// </summary>
        public const String DeviceStatusCheck = "Device Status Check";

        /// <summary>
        /// 调度台状态
        /// </summary>
        public const String DispatcherStatus = "Dispatcher Status";

        /// <summary>
        /// 取消命令
        /// </summary>
        public const String CancelCommand = "Cancel Command";


        /// <summary>
        /// Used to cancel GPS tracking; it is spelled differently from CancelCommand and is not the
        /// same message.
        /// </summary>
        public const String CancelGPSTrackCommand = "Cancel GPS Track Command";




        /// <summary>
        /// RTP端口请求
        /// </summary>
        public const String RTPPortRequest = "RTP Port Request";

        /// <summary>
        /// RTP端口响应
        /// </summary>
        public const String RTPPortResponse = "RTP Port Response";
        #region 呼叫相关定义

        /// <summary>
        /// 发起呼叫请求
        /// </summary>
        public const String SendCallRequest = "Send Call Request";
        /// <summary>
        /// 发起呼叫回应
        /// </summary>
        public const String SendCallResponse = "Send Call Response";

        /// <summary>
        /// 请求结束重播 or 录音
        /// </summary>
        public const String CancelCallRequest = "Cancel Call Request";
        /// <summary>
        /// 请求结束重播 or 录音
        /// </summary>
        public const String CancelCallResponse = "Cancel Call Response";

        /// <summary>
        /// 呼叫状态报告
        /// </summary>
        public const String CallStatusReport = "Call Status Report";
        /// <summary>
        /// 呼叫状态监控
        /// </summary>
        public const String CallStatusMonitor = "Call Status Monitor";

        /// <summary>
        /// 录音盘满告警
        /// </summary>
        public const String RecordDiskFullAlarm = "Record Disk Full Alarm";

        /// <summary>
        /// SIP 私用综合会话 Ptt Up 请求
        /// </summary>
        public const String SIPCallPTTUp = "SIP Call PTT Up";

        /// <summary>
        /// SIP 私用综合会话转换请求
        /// </summary>
        public const String SIPCallConvertRequest = "SIP Call Convert Request";

        /// <summary>
        /// SIP 私用综合会话 Ptt Up 请求响应
        /// </summary>
        public const String SIPCallPTTUpResponse = "SIP Call PTT Up Response";

        /// <summary>
        /// SIP 私用综合会话转换请求响应
        /// </summary>
        public const String SIPCallConvertRequestResponse = "SIP Call Convert Request Response";

        /// <summary>
        /// SIP 综合会话 状态报告
        /// </summary>
        public const String SIPCallStatusReport = "SIP Call Status Report";

        /// <summary>
        /// SIP 综合会话 状态监听 - 插入数据
        /// </summary>
        public const String SIPCallStatusMonitor = "SIP Call Status Monitor";

        /// <summary>
        /// 带外话机上报
        /// </summary>
        public const String SIPPhoneReport = "SIP Phone Report";

        /// <summary>
        /// 呼叫数据更新
        /// </summary>
        public const String CallInfoUpdate = "CallInfoUpdate";

        #endregion

        /// <summary>
        /// 切换通道
        /// </summary>
        public const String SwitchChannel = "Switch Channel";

        /// <summary>
        /// 切换通道 响应
        /// </summary>
        public const String SwitchChannelACK = "Switch Channel ACK";

        /// <summary>
        /// 遥监
        /// </summary>
        public const String RemoteMonitorRequest = "Remote monitor request";

        /// <summary>
        /// 遥监应答
        /// </summary>
        public const String RemoteMonitorRequestACK = "Remote monitor request ACK";

        /// <summary>
        /// 电话提醒
        /// </summary>
        public const String AlertCallRequest = "Alert Call Request";

        /// <summary>
        /// 电话提醒 响应
        /// </summary>
        public const String AlertCallRequestACK = "Alert Call Request ACK";
        /// <summary>
        /// 发送短信
        /// </summary>
        public const String SendMessage = "Send Message";

        /// <summary>
        /// 发送短信回应
        /// </summary>
        public const String SendMessageResponse = "Send Message Response";

        /// <summary>
        /// 短信上报
        /// </summary>
        public const String MessageReport = "Message Report";

        /// <summary>
        /// 定位启动
        /// </summary>
        public const String GPSTrackingStart = "GPS Tracking Start";

        /// <summary>
        /// 定位停止
        /// </summary>
        public const String GPSTrackingStop = "GPS Tracking Stop";

        /// <summary>
        /// 定位启动
        /// </summary>
        public const string QuickGPSTrackingStart = "QuickGPS Tracking Start";

        /// <summary>
        /// 定位停止
        /// </summary>
        public const string QuickGPSTrackingStop = "QuickGPS Tracking Stop";

        #region 批量GPS请求
        /// <summary>
        /// 批量GPS请求
        /// </summary>
        public const string QueryBatchGPSRequest = "Query Batch GPS Request";

        /// <summary>
        /// 批量GPS请求回应
        /// </summary>
        public const string QueryBatchGPSResponse = "Query Batch GPS Response";

        /// <summary>
        /// 批量GPS报告
        /// </summary>
        public const string BatchGPSReport = "Batch GPS Report";
        #endregion

        #region 独立工作
        /// <summary>
        /// 启动独立工作
        /// </summary>
        public const string StartLoneWorkRequest = "StartLoneWorkRequest";

        /// <summary>
        /// 独立工作回应
        /// </summary>
        public const string StartLoneWorkResponse = "StartLoneWorkResponse";

        /// <summary>
        /// 停止独立工作
        /// </summary>
        public const string StopLoneWorkRequest = "StopLoneWorkRequest";

        /// <summary>
        /// 停止独立工作回应
        /// </summary>
        public const string StopLoneWorkResponse = "StopLoneWorkResponse";
        #endregion

        /// <summary>
        /// 定位数据请求
        /// </summary>
        public const String GPSDataQuery = "GPS Data Query";

        /// <summary>
        /// 定位数据上报
        /// </summary>
        public const String GPSDataReport = "GPS Data Report";

        /// <summary>
        /// 定位命令响应
        /// </summary>
        public const String GPSCommandResponse = "GPS Command Response";

        /// <summary>
        /// 地图定位
        /// </summary>
        public const String GPSOnMap = "GPSOnMap";

        /// <summary>
        /// 地图切换
        /// </summary>
        public const String GPSSwitchMap = "GPSSwitchMap";

        /// <summary>
        /// GPS历史轨迹
        /// </summary>
        public const String TrackingHistory = "TrackingHistory";

        /// <summary>
        /// 定位记录请求
        /// </summary>
        public const String GPSRecordQuery = "GPS Record Query";

        /// <summary>
        /// 定位记录回应
        /// </summary>
        public const String GPSRecordQueryResponse = "GPS Record Query Response";

        /// <summary>
        /// 文本消息
        /// </summary>
        public const String TextMessage = "TextMessage";

        /// <summary>
        /// 日志记录数量请求
        /// </summary>
        public const String LogRecordCountQuery = "Log Record Count Query";

        /// <summary>
        /// 日志记录响应
        /// </summary>
        public const String LogRecordCountQueryResponse = "Log Record Count Query Response";

        /// <summary>
        /// 日志记录请求
        /// </summary>
        public const String LogRecordQuery = "Log Record Query";

        /// <summary>
        /// 日志记录请求响应
        /// </summary>
        public const String LogRecordQueryResponse = "Log Record Query Response";

        /// <summary>
        /// 地理围栏报警数量请求
        /// </summary>
        public const String GeofencingAlarmCountQuery = "Geofencing Alarm Count Query";

        /// <summary>
        /// 地理围栏报警数量请求响应
        /// </summary>
        public const String GeofencingAlarmCountQueryResponse = "Geofencing Alarm Count Query Response";

        /// <summary>
        /// 地理围栏报警请求
        /// </summary>
        public const String GeofencingAlarmQuery = "Geofencing Alarm Query";

        /// <summary>
        /// 地理围栏报警请求回应
        /// </summary>
        public const String GeofencingAlarmQueryResponse = "Geofencing Alarm Query Response";

        /// <summary>
        /// 地理围栏报警上报
        /// </summary>
        public const String GeofencingAlarmReport = "Geofencing Alarm Report";

        /// <summary>
        /// Named like the emergency list request below, but it belongs to the geofencing alarm
        /// group.
        /// </summary>
        public const String GeofencingAlarmListRequest = "Geofencing Alarm List Request";

        #region 紧急报警

        /// <summary>
        /// 紧急报警列表请求
        /// </summary>
        public const String EmergencyAlarmListRequest = "Emergency Alarm List Request";


        /// <summary>
        /// 紧急报警数量请求
        /// </summary>
        public const String EmergencyAlarmCountQuery = "Emergency Alarm Count Query";

        /// <summary>
        /// 紧急报警数量请求响应
        /// </summary>
        public const String EmergencyAlarmCountQueryResponse = "Emergency Alarm Count Query Response";

        /// <summary>
        /// 紧急报警请求
        /// </summary>
        public const String EmergencyAlarmQuery = "Emergency Alarm Query";

        /// <summary>
        /// 紧急报警列表
        /// </summary>
        public const String EmergencyAlarmList = "Emergency Alarm List";

        /// <summary>
        /// 紧急报警广播
        /// </summary>
        public const String EmergencyAlarmBroadcast = "Emergency Alarm Broadcast";


        /// <summary>
        /// 紧急报警解除
        /// </summary>
        public const String EmergencyAlarmUnlock = "Emergency Alarm Unlock";

        /// <summary>
        /// 紧急报警锁定
        /// </summary>
        public const String EmergencyAlarmLock = "Emergency Alarm Lock";


        #endregion

        /// <summary>
        /// 录音回放请求
        /// </summary>
        public const String RecordplaybackRequest = "Record playback Request";

        /// <summary>
        /// 录音回放回应
        /// </summary>
        public const String RecordplaybackResponse = "Record playback Response";
        /// <summary>
        /// 录音回放准备好
        /// </summary>
        public const String RecordPlaybackReady = "Record Playback Ready";
        /// <summary>
        /// 录音回放结束
        /// </summary>
        public const String RecordPlaybackEnd = "Record Playback End";

        /// <summary>
        /// 邮件服务器请求
        /// </summary>
        public const String MailServerQuery = "Mail Server Query";

        /// <summary>
        /// 邮件服务器回应
        /// </summary>
        public const String MailServerQueryResponse = "Mail Server Query Response";

        /// <summary>
        /// 更新邮件服务信息
        /// </summary>
        public const String UpdateMailServer = "Update Mail Server";

        /// <summary>
        /// 更新邮件服务信息响应
        /// </summary>
        public const String MailServerCommandAcknowledge = "Mail Server Command Acknowledge";

        /// <summary>
        /// 邮件服务器发送邮件测试
        /// </summary>
        public const String MailServerSendingTestRequest = "Mail Server Sending Test Request";

        /// <summary>
        /// 邮件服务器接收邮件测试
        /// </summary>
        public const String MailServerReceivingTestRequest = "Mail Server Receiving Test Request";

        /// <summary>
        /// 音频链环请求
        /// </summary>
        public const String AudioLinkQuery = "AudioLink Query";

        /// <summary>
        /// 音频链环回应
        /// </summary>
        public const String AudioLinkQueryResponse = "AudioLink Query Response";

        /// <summary>
        /// 添加音频链环
        /// </summary>
        public const String AddAudioLink = "Add AudioLink";

        /// <summary>
        /// 删除音频链环
        /// </summary>
        public const String DeleteAudioLink = "Delete AudioLink";

        /// <summary>
        /// 更新音频链环
        /// </summary>
        public const String UpdateAudioLink = "Update AudioLink";

        /// <summary>
        /// 音频链环激活/挂起
        /// </summary>
        public const String AudioLinkActiveStatus = "AudioLink Active Status";

        /// <summary>
        /// 音频链环编辑回应
        /// </summary>
        public const String AudioLinkEditAcknowledge = "AudioLink Edit Acknowledge";

        /// <summary>
        /// 即时呼叫数量请求
        /// </summary>
        public const String TimeMessageQuery = "Time Message Query";

        /// <summary>
        /// 即时呼叫数量请求响应
        /// </summary>
        public const String TimeMessageQueryResponse = "Time Message Query Response";

        /// <summary>
        /// 添加即时呼叫
        /// </summary>
        public const String AddTimeMessage = "Add Time Message";

        /// <summary>
        /// 删除即时呼叫
        /// </summary>
        public const String DeleteTimeMessage = "Delete Time Message";

        /// <summary>
        /// 更新即时呼叫
        /// </summary>
        public const String UpdateTimeMessage = "Update Time Message";

        /// <summary>
        /// 即时呼叫编辑回应
        /// </summary>
        public const String TimeMessageEditAcknowledge = "Time Message Edit Acknowledge";

        #region 电子围栏

        /// <summary>
        /// 区域列表请求
        /// </summary>
        public const String RegionListRequest = "Region List Request";

        /// <summary>
        /// 区域列表返回
        /// </summary>
        public const String RegionListResponse = "Region List Response";

        /// <summary>
        /// 添加区域
        /// </summary>
        public const String AddRegion = "Add Region";

        /// <summary>
        /// 删除区域
        /// </summary>
        public const String DeleteRegion = "Delete Region";

        /// <summary>
        /// 更新区域
        /// </summary>
        public const String UpdateRegion = "Update Region";

        /// <summary>
        /// 区域编辑回应
        /// </summary>
        public const String RegionEditAcknowledge = "Region Edit Acknowledge";

        #endregion


        #region 关联规则

        /// <summary>
        /// 关联规则列表请求
        /// </summary>
        public const String RuleListRequest = "Rule List Request";

        /// <summary>
        /// 关联规则列表返回
        /// </summary> 
        public const String RuleListResponse = "Rule List Response";

        /// <summary>
        /// 更新关联规则列表请求
        /// </summary>
        public const String UpdateRuleListRequest = "Update Rule List Request";

        /// <summary>
        /// 更新关联列表响应
        /// </summary>
        public const String RuleListEidtAcknowledge = "Rule List Eidt Acknowledge";

        #endregion

        /// <summary>
        /// 兴趣点数量请求
        /// </summary>
        public const String POIListRequest = "POI List Request";

        /// <summary>
        /// 兴趣点数量请求响应
        /// </summary>
        public const String POIListResponse = "POI List Response";

        /// <summary>
        /// 添加兴趣点
        /// </summary>
        public const String AddPOI = "Add POI";

        /// <summary>
        /// 删除兴趣点
        /// </summary>
        public const String DeletePOI = "Delete POI";

        /// <summary>
        /// 更新兴趣点
        /// </summary>
        public const String UpdatePOI = "Update POI";

        /// <summary>
        /// 兴趣点编辑回应
        /// </summary>
        public const String POIEditAcknowledge = "POI Edit Acknowledge";

        /// <summary>
        /// 终端查询配置
        /// </summary>
        public const String RadioAirConfigRequest = "AirConfigRequest";

        /// <summary>
        /// 终端回复配置
        /// </summary>
        public const String RadioAirConfigReply = "AirConfigReply";

        /// <summary>
        /// 唤醒终端请求
        /// </summary>
        public const String WakeupRequest = "Wakeup Request";

        /// <summary>
        /// 唤醒终端响应
        /// </summary>
        public const String WakeupResponse = "Wakeup Response";

        /// <summary>
        /// 遥毙遥晕请求响应
        /// </summary>
        public const String TPRemoteCtrlResponse = "TP RemoteCtrl Response";

        /// <summary>
        /// 定位记录上传
        /// </summary>
        public const String TPExtStatusReport = "TP ExtStatus Report";

        /// <summary>
        /// 定位记录上传
        /// </summary>
        public const String TPStdStatusReport = "TP StdStatus Report";

        /// <summary>
        /// 状态请求
        /// </summary>
        public const String TPStdStatusRequest = "TP StdStatus Request";

        /// <summary>
        /// 遥毙遥晕请求
        /// </summary>
        public const String TPRemoteCtrlRequest = "TP RemoteCtrl Request";

        /// <summary>
        /// 遥控请求
        /// </summary>
        public const String TelemetryListQuery = "Telemetry List Query";

        /// <summary>
        /// 遥控请求响应
        /// </summary>
        public const String TelemetryListQueryResponse = "Telemetry List Query Response";

        /// <summary>
        /// 添加遥控
        /// </summary>
        public const String AddTelemetry = "Add Telemetry";

        /// <summary>
        /// 删除遥控
        /// </summary>
        public const String DeleteTelemetry = "Delete Telemetry";

        /// <summary>
        /// 更新遥控
        /// </summary>
        public const String UpdateTelemetry = "Update Telemetry";

        /// <summary>
        /// 遥控编辑回应
        /// </summary>
        public const String TelemetryEditAcknowledge = "Telemetry Edit Acknowledge";

        #region 信令
        /// <summary>
        /// 添加信令日志
        /// </summary>
        public const String AddEventLog = "Add Event Log";

        /// <summary>
        /// 更新日志备注
        /// </summary>
        public const String UpdateLogComment = "Update Log Comment";

        /// <summary>
        /// 更新日志备注响应
        /// </summary>
        public const String UpdateLogCommentResponse = "Update Log Comment Response";

        #endregion
        /// <summary>
        /// 超速报警报告
        /// </summary>
        public const String OverSpeedAlarmReport = "Over Speed Alarm Report";

        /// <summary>
        /// 超速报警配置信息
        /// </summary>
        public const String OverSpeedAlarmConfigureInfo = "Over Speed Alarm Configure Info";

        /// <summary>
        /// 查询超速报警列表
        /// </summary>
        public const String QueryOverSpeedAlarmList = "Query Over Speed Alarm List";

        /// <summary>
        /// 查询超速报警列表响应
        /// </summary>
        public const String QueryOverSpeedAlarmResponse = "Query Over Speed Alarm Response";

        /// <summary>
        /// 查询超速报警总数
        /// </summary>
        public const String QueryOverSpeedAlarmCountRequest = "Query Over Speed Alarm Count Request";

        /// <summary>
        /// 查询超速报警总数响应
        /// </summary>
        public const String QueryOverSpeedAlarmCountResponse = "Query Over Speed Alarm Count Response";

        /// <summary>
        /// 查询超速报警通过页数
        /// </summary>
        public const String QueryOverSpeedAlarmByPageRequest = "Query Over Speed Alarm By Page Request";

        #region 加密

        /// <summary>
        /// 加密KEY列表请求
        /// </summary>
        public const String EncryptListRequest = "Encrypt Key List Request";

        /// <summary>
        /// 加密KEY列表返回
        /// </summary>
        public const String EncryptListResponse = "Encrypt Key List Response";

        /// <summary>
        /// 添加加密
        /// </summary>
        public const String AddEncrypt = "Add Encrypt Key";

        /// <summary>
        /// 删除加密
        /// </summary>
        public const String DeleteEncypt = "Delete Encrypt Key";

        /// <summary>
        /// 更新加密
        /// </summary>
        public const String UpdateEncrypt = "Update Encrypt Key";

        /// <summary>
        /// 编辑加密key回应
        /// </summary>
        public const String EncryptKeyAcknowledge = "Encrypt Key Acknowledge";

        #endregion

        #region  路线正防
        /// <summary>
        /// 路线正防列表请求
        /// </summary>
        public const string PlanRouteListRequest = "PlanRoute List Request";
        /// <summary>
        /// 路线正防返回
        /// </summary>
        public const string PlanRouteListResponse = "PlanRoute List Response";
        /// <summary>
        /// 添加路线正防
        /// </summary>
        public const string AddPlanRoute = "Add PlanRoute";
        /// <summary>
        /// 删除路线正防
        /// </summary>
        public const string DeletePlanRoute = "Delete PlanRoute";
        /// <summary>
        /// 更新路线正防
        /// </summary>
        public const string UpdatePlanRoute = "Update PlanRoute";
        /// <summary>
        /// 编辑路线正防回应
        /// </summary>
        public const string PlanRouteEditAcknowledge = "PlanRoute Edit Acknowledge";

        #endregion


        /// <summary>
        /// 显示主界面左侧的区域
        /// </summary>
        public const String MainLeftViewFold = "MainLeftViewFold";

        /// <summary>
        /// 折叠/埋入 报警/事件显示区域
        /// </summary>
        public const String LogEventViewFold = "LogEventViewFold";

        /// <summary>
        /// 折叠/埋入 资源树显示区域
        /// </summary>
        public const String ResourceTreeViewFold = "ResourceTreeViewFold";

        /// <summary>
        ///  进入报表页面  传递查询条件
        /// </summary>
        public const String ReportQueryCondition = "ReportQueryCondition";

        /// <summary>
        /// 表格查询数据
        /// </summary>
        public const String BingQuery = "BingQuery";

        /// <summary>
        /// 执行导出
        /// </summary>
        public const String BingExporting = "BingExporting";

        /// <summary>
        /// 通知父窗体显示详细信息页面
        /// </summary>
        public const String BingDoubleClickMessage = "BingDoubleClickMessage";

        /// <summary>
        /// 主界面初始化成功
        /// </summary>
        public const String MainInitSuccess = "MainInitSuccess";

        /// <summary>
        /// 显示初始化地图控件并定位到中心点
        /// </summary>
        public const String RegionMapCenter = "RegionMapCenter";

        /// <summary>
        /// 显示初始化地图控件并定位到中心点
        /// </summary>
        public const String POIMapCenter = "POIMapCenter";


        /// <summary>
        /// 发送区域经纬度到地图控件
        /// </summary>
        public const String DrawRegionPoints = "DrawRegionPoints";


        /// <summary>
        /// 发送兴趣点经纬度到地图控件
        /// </summary>
        public const String DrawInterestPoint = "DrawInterestPoint";

        /// <summary>
        /// 紧急报警提示
        /// </summary>
        public const String EmgAlarmNoticeFromClient = "EmgAlarmNoticeFromClient";

        /// <summary>
        /// 紧急报警提示
        /// </summary>
        public const String EmgAlarmNotice = "EmgAlarmNotice";

        /// <summary>
        /// 移动左侧音频链环时，关闭编辑窗口
        /// </summary> 
        public const String AudioLinkEditFinish = "AudioLinkEditFinish";

        /// <summary>
        ///开始播放紧急通知语音
        /// </summary> 
        public const String StartPlayEmgVoice = "StartPlayEmgVoice";

        /// <summary>
        /// 是否移动灰色紧急报警列表
        /// </summary>
        public const String MoveEmgList = "MoveEmgList";

        /// <summary>
        /// 移动紧急报警列表出去
        /// </summary>
        public const String MoveEmgListOut = "MoveEmgListOut";

        /// <summary>
        /// 设置文件页面更改 用于控制确定按钮显示
        /// </summary>
        public const String SettingFileEdit = "SettingFileEdit";


        #region 短信插件相关
        /// <summary>
        /// 发送是否保存常用短信菜单状态事件
        /// </summary>
        public const String SendTMModelSaveSatusEvent = "SendTMModelSaveSatusEvent";

        /// <summary>
        /// 发送短信时 确认发送短信内容
        /// </summary>
        public const String SendTMSendContent = "SendTMSendContent";

        /// <summary>
        /// 关闭短信发送窗口
        /// </summary>
        public const String CloseTMSendControlEvent = "CloseTMSendControlEvent";

        /// <summary>
        /// 未读消息数量
        /// </summary>
        public const String TMNotReadCountEvent = "TMNotReadCountEvent";

        /// <summary>
        /// 当前选中插件
        /// </summary>
        public const String CurrentPluginEvent = "CurrentPluginEvent";
        #endregion

        /// <summary>
        /// 按住空格键
        /// </summary>
        public const String PressKeyBoard = "PressKeyBoard";

        /// <summary>
        /// 通知最小化 强制发送活动度改变事件
        /// </summary>
        public const String ActiveHeightChange = "ActiveHeightChange";

        /// <summary>
        /// GPSPlugin点击了‘实时定位’or‘轨迹回放’菜单
        /// </summary>
        public const String GPSPluginClickMenu = "GPSPluginClickMenu";

        /// <summary>
        /// 通知主界面打开/关闭 手咪面板
        /// </summary>
        public const String CallPanelCloseEvent = "CallPanelCloseEvent";

        /// <summary>
        /// 提示页面测试数据时 关闭弹框
        /// </summary>
        public const String CloseTipsForm = "CloseTipsForm";

        /// <summary>
        /// 通知主界面显示当前历史轨迹 语音播报选框
        /// </summary>
        public const String MainMuteCallPanel = "MainMuteCallPanel";

        /// <summary>
        /// 通知地图插件回放轨迹
        /// </summary>
        public const String PlayGPSTracking = "PlayGPSTracking";

        /// <summary>
        /// 语言切换通知
        /// </summary>
        public const String LanguageChange = "LanguageChange";

        /// <summary>
        /// 得到报表所需要的数据的 条件
        /// </summary>
        public const String ReportQueryType = "ReportQueryType";

        /// <summary>
        /// 重新触发连接
        /// </summary>
        public const String HaveReConnectionEvent = "HaveReConnectionEvent";

        /// <summary>
        /// 紧急处置启动或关闭时 通知主界面显示和隐藏通知消息
        /// </summary>
        public const String NoiceMsgModelEnable = "NoiceMsgModelEnable";

        /// <summary>
        /// 跳转到紧急处置窗口时 通知主界面提示
        /// </summary>
        public const String NoiceShowTipsMsg = "NoiceShowTipsMsg";

        /// <summary>
        /// 发送查询紧急呼叫列表请求
        /// </summary>
        public const String EmgListQueryRequest = "EmgListQueryRequest";
        /// <summary>
        /// 配置设置保存成功
        /// </summary>
        public const String ConfigSetSaveSuccess = "ConfigSetSaveSuccess";

        /// <summary>
        /// 模式选择通知状态栏
        /// </summary>
        public const String GPSTrackingStatusChange = "GPSTrackingStatusChange";

        /// <summary>
        /// 报表已经导出完毕
        /// </summary>
        public const String ReportExportFinished = "ReportExportFinished";

        /// <summary>
        /// 通知主窗体 紧急呼叫列表加载完毕
        /// </summary>
        public const String HaveReceiveFinishedEmgList = "HaveReceiveFinishedEmgList";

        /// <summary>
        /// 通知地图控件 地图对象是否支持用鼠标定位
        /// </summary>
        public const String MapObjectToGps = "MapObjectToGps";

        /// <summary>
        /// 通知主界面遥控命令结果
        /// </summary>   
        public const String GPSPluginTelemetryCommand = "GPSPluginTelemetryCommand";

        /// <summary>
        /// 历史轨迹导出Excel进度
        /// </summary>
        public const string HistoryTrackBingExporting = "HistoryTrackBingExporting";
        /// <summary>
        /// 历史轨迹已经导出成功
        /// </summary>
        public const string HistoryTrackExportedEnd = "HistoryThrackExportedEnd";
        /// <summary>
        /// 历史轨迹导出文件已被使用
        /// </summary>
        public const string HistoryTrackFileIsBusy = "HistoryThrackFileIsBusy";

        /// <summary>
        /// 历史轨迹取消导出
        /// </summary>
        public const string HistoryTrackCancelExport = "HistoryTrackCancelExport";

        /// <summary>
        /// 通知地图插件播放 通话失败音乐
        /// </summary>
        public const string PlayCallErrorMusic = "PlayCallErrorMusic";

        /// <summary>
        /// 通知地图插件播放 已经成功授权音乐
        /// </summary>
        public const string PlayCallSuccessMusic = "PlayCallSuccessMusic";

        /// <summary>
        /// 通知地图插件播放 播放 收到私密会话音乐
        /// </summary>
        public const string PlayReceivePrivateCallSuccessMusic = "PlayReceivePrivateCallSuccessMusic";


        #region 巡更点

        /// <summary>
        /// 巡更点详细信息页面点击确认按钮时发出迁移地图中心事件
        /// </summary>
        public const string PatrolLocationMapCenter = "PatrolLocationMapCenter";

        /// <summary>
        /// 发送巡更点列表到地图控件
        /// </summary>
        public const string DrawPatrolLocation = "DrawPatrolLocation";

        /// <summary>
        /// 通知更新页面巡更点坐标
        /// </summary>
        public const string DragPatrolLocation = "DragPatrolLocation";


        /// <summary>
        /// 修改到页面的巡更点位置
        /// </summary>
        public const string UpdatePatrolLocation = "UpdatePatrolLocation";

        /// <summary>
        /// 使巡更轨迹可编辑和拖动
        /// </summary>
        public const string EnablePatrolLineUpdateAndDragable = "EnablePatrolLineUpdateAndDragable";
        #endregion

        /// <summary>
        /// 显示经纬度历史轨迹
        /// </summary>
        public const string AddLineOnHistoryTrace = "AddLineOnHistoryTrace";


        /// <summary>
        /// 删除上一条网页的线路
        /// </summary>
        public const string RemoveLineOnHistoryTrace = "RemoveLineOnHistoryTrace";


        #endregion
    }
}

/*
 * A single shared hub that sits between a two-channel client socket and the rest of the program.
 * Inbound XML from the command or data channel is turned into an IParam and handed to the first
 * registered protocol stack that supports its command name. The resulting business data then goes
 * to every registered business processor. Outbound business data goes the other way, through the
 * protocol stacks to XML and onto a socket. Socket status changes and log lines are also wrapped
 * as business data and dispatched the same way. ConnectSocket must run before any method that uses
 * the connection, and both registries share one lock.
 */
using System;
using System.Collections.Generic;
using MessageCenter;
using DrareRio;
using ClientConfig;
using CommandName = BusinessCenter.GlobalCommandName;
using PluginName = BusinessCenter.GlobalCommandName;

namespace BusinessCenter
{
    /// <summary>
    /// 业务接口
    /// </summary>
    public class BusinessCenter : IBusinessCenter
    {
        #region  数据成员

        /// <summary>
        /// Received text containing this substring anywhere is treated as a heartbeat reply rather
        /// than a protocol command.
        /// </summary>
        private const string HeartBeatString = "<CmdName>HeartBeat</CmdName>";

        /** 业务中心唯一实例 */
        private static BusinessCenter _pBusinessCenter;

        /** Socket客户端连接 */
        private ClientCommunication _socketCommunication;

        /** 规约处理器的队列 */
        private List<IProtocalStack> _protocalStackList = new List<IProtocalStack>();

        /** 业务处理器的队列 */
        private List<IBusinessProcessor> _processorList = new List<IBusinessProcessor>();
        /// <summary>
        /// Guards both registries and is held for the whole loop in ProcessBusinessData,
        /// SendBusinessData and SimulateSocketNet; nested dispatch on the same thread takes it
        /// again, which C# monitor locks allow.
        /// </summary>
        private object _lock = new object();

        /** XML解析类 */
        private ResolveXml _rxResolveXml = new ResolveXml();

        /** 服务器IP地址 */
        private string _serverIP = string.Empty;

        /** 服务器端口 */
        private int _serverPort = 61400;

        /** 类名称 */
        private string className = "BusinessCenter.BusinessCenter.";

        /** 断线处理标志,保证只发送一次断线消息 */
        public bool SocketDisConnectedHandled=false;

        /** 捕获断线加锁,减少多次消息发送 */
        private object _disconnectLockObject=new object();

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        private BusinessCenter()
        {
            // Starts the MessageProcesser singleton the first time GetInstance creates this
            // object; DisposeBusinessCenter disposes it again.
            MessageProcesser.GetInstance.Start();
        }

        #endregion

        #region 建立Socket连接

        /// <summary>
        /// 连接Socket
        /// </summary>
        public void ConnectSocket()
        {
            // Server address and port are read from AppConfig at call time, replacing the field
            // defaults.
            _serverIP = AppConfig.GetInstance.ServerIP;
            _serverPort = AppConfig.GetInstance.ServerPort;
            _socketCommunication = new ClientCommunication(_serverIP, _serverPort, 3);

            //注册Socket回调事件处理
            _socketCommunication.SocketReceiveEvent += new EventHandler<SocketTCPReceiveEventArgs>(_socketCommunication_SocketReceiveEvent);
            // Each channel's status handler is wired separately, so the command and data sockets
            // report connect, disconnect, reconnect and heartbeat ticks independently.
            _socketCommunication.DataSocketStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_socketCommunication_DataSocketStatusEvent);
            _socketCommunication.CommandSocketStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_socketCommunication_CommandSocketStatusEvent);
            // LocalIPEvent copies the reported local address into the shared AppConfig instance.
            _socketCommunication.LocalIPEvent += new EventHandler<LocalIPEventArgs>(_socketCommunication_LocalIPEvent);

        }

        /// <summary>
        /// 重新连接Socket
        /// </summary>
        public void ConnectSocketAgain()
        {
            // Does nothing until ConnectSocket has created a connection; otherwise it re-reads the
            // address from AppConfig, closes the current connection and builds a replacement.
            if (_socketCommunication != null)
            {
                //修改IP信息
                _serverIP = AppConfig.GetInstance.ServerIP;
                _serverPort = AppConfig.GetInstance.ServerPort;

                // The old connection is closed before the field is replaced with the new instance.
                _socketCommunication.CloseClientCommunication();
                _socketCommunication = new ClientCommunication(_serverIP, _serverPort, 3);
                // The replacement gets the receive handler and both status handlers.
                _socketCommunication.SocketReceiveEvent += new EventHandler<SocketTCPReceiveEventArgs>(_socketCommunication_SocketReceiveEvent);
                _socketCommunication.DataSocketStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_socketCommunication_DataSocketStatusEvent);
                _socketCommunication.CommandSocketStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_socketCommunication_CommandSocketStatusEvent);
            }
        }
        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _socketCommunication_LocalIPEvent(object sender, LocalIPEventArgs e)
        {
            AppConfig.GetInstance.LocalIP = e.LocalIP;
        }

        /// <summary>
        /// CommandSocket处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _socketCommunication_CommandSocketStatusEvent(object sender, SocketTCPStatusEventArgs e)
        {
            // Turns a command-channel status code into business data or a heartbeat send, then
            // writes one log line; any exception, for example from Send, is logged at Error level
            // and does not propagate out of the handler.
            try
            {
                string strInfo = string.Empty;
                // Defaults to Debug with empty text, so an unlisted status still produces a Debug
                // log line with no description.
                int logLevel = (int)LogLevel.Debug;
                switch (e.SocketStatus)
                {
                    case (int)SocketStatus.Connected:
                        // Processors learn that the command channel is up through a
                        // SocketCommandConnected record carrying the shared GUID and SocketType
                        // CommandSocket.
                        SocketData socketData = new SocketData();
                        socketData.SetCommandGUID(GlobalCommandName.GUID);
                        socketData.SetCommandName(CommandName.SocketCommandConnected);
                        socketData.SocketType = (int)SocketType.CommandSocket;
                        ProcessBusinessData(socketData);
                        logLevel = (int)LogLevel.Debug;
                        strInfo = "Command socket connection successful ";
                        break;

                    case (int)SocketStatus.DisConnected:
                        // Disconnects from both channels go through OnSocketDisconnect, so they
                        // share a single flag.
                        OnSocketDisconnect();
                        logLevel = (int)LogLevel.Warning;
                        strInfo = "Command socket disconnection ";
                        break;

                    // Reconnect is only logged, at Warning level; nothing is dispatched.
                    case (int)SocketStatus.Reconnect:
                        logLevel = (int)LogLevel.Warning;
                        strInfo = "Command socket reconnection ";
                        break;

                    case (int)SocketStatus.SendHearbeatDatagram:
                        // A fresh heartbeat XML stamped with the current time is built and sent on
                        // the command channel for every SendHearbeatDatagram status.
                        string txmlBuff = GetHeartbeatXMLCommand();
                        _socketCommunication.Send(txmlBuff, SocketTransmissionType.Command);
                        logLevel = (int)LogLevel.Debug;
                        strInfo = "Send heatbeat data to Command socket  ";
                        break;

                    default:
                        break;
                }
                GetWriteLogFileContent(PluginName.BusinessCenter, logLevel, "Command Socket Status:" + strInfo);
            }
            catch (Exception ex)
            {
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Command Socket Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs under its own lock, so simultaneous reports from the two channels are handled one
        /// after the other. The flag alternates: the first call dispatches a SocketDisconnect
        /// record and sets it, the next call only clears it, and the third dispatches again. When
        /// both channels drop, the first report dispatches and the second resets, giving one
        /// message per pair. SocketType is CommandSocket whichever channel reported the drop.
        /// </summary>
        private void OnSocketDisconnect()
        {
            lock (_disconnectLockObject)
            {
                if (!SocketDisConnectedHandled)
                {
                    var socketData = new SocketData();
                    socketData.SetCommandGUID(GlobalCommandName.GUID);
                    socketData.SetCommandName(CommandName.SocketDisconnect);
                    socketData.SocketType = (int)SocketType.CommandSocket;
                    ProcessBusinessData(socketData);

                    SocketDisConnectedHandled = true;
                }
                else
                {
                    SocketDisConnectedHandled = false;
                }
            }
        }
        /// <summary>
        /// DataSocket处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _socketCommunication_DataSocketStatusEvent(object sender, SocketTCPStatusEventArgs e)
        {
            // Mirrors the command-channel handler for the data channel: the same status cases, but
            // it dispatches SocketDataConnected with SocketType DataSocket and sends heartbeats on
            // the data transmission type.
            try
            {
                string strInfo = string.Empty;
                int logLevel = (int)LogLevel.Debug;
                switch (e.SocketStatus)
                {
                    case (int)SocketStatus.Connected:
                        SocketData socketData = new SocketData();
                        socketData.SetCommandGUID(GlobalCommandName.GUID);
                        socketData.SetCommandName(CommandName.SocketDataConnected);
                        socketData.SocketType = (int)SocketType.DataSocket;
                        ProcessBusinessData(socketData);
                        logLevel = (int)LogLevel.Debug;
                        strInfo = "Data socket connection successful ";
                        break;

                    case (int)SocketStatus.DisConnected:
                        OnSocketDisconnect();
                        logLevel = (int)LogLevel.Warning;
                        strInfo = "Data socket Disconnection ";
                        break;

                    case (int)SocketStatus.Reconnect:
                        logLevel = (int)LogLevel.Warning;
                        strInfo = "Data socket Reconnection";
                        break;

                    case (int)SocketStatus.SendHearbeatDatagram:

                        string txmlBuff = GetHeartbeatXMLCommand();
                        _socketCommunication.Send(txmlBuff, SocketTransmissionType.Data);
                        logLevel = (int)LogLevel.Debug;
                        strInfo = "Send hearbeat data to Data socket ";
                        break;

                    default:
                        break;
                }
                GetWriteLogFileContent(PluginName.BusinessCenter, logLevel, "Data Socket Status:" + strInfo);
            }
            catch (Exception ex)
            {
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Data Socket Error:" + ex.Message);
            }
        }

        /// <summary>
        /// 获取Socket消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _socketCommunication_SocketReceiveEvent(object sender, SocketTCPReceiveEventArgs e)
        {
            try
            {

                string xmlCommand = e.Message;
                // Null or empty messages are neither routed nor counted, but they still reach the
                // log line below.
                if (!string.IsNullOrEmpty(xmlCommand))
                {
                    // A message containing HeartBeatString is not routed to protocol stacks;
                    // DecreaseHeartbeat is called for the channel it arrived on instead.
                    if (xmlCommand.Contains(HeartBeatString))
                    {
                        _socketCommunication.DecreaseHeartbeat(e.SocketTransmissionType);
                    }
                    else
                    {
                        //模拟调用规约处理
                        SimulateSocketNet(xmlCommand, (int)e.SocketTransmissionType);
                    }
                }
                // Every received message is logged at Debug, heartbeat replies included; because
                // logging dispatches a record to processors, each inbound message also causes one
                // log dispatch.
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Debug, string.Format("Receive Protocol {0}:{1}", e.SocketTransmissionType.ToString(), xmlCommand));
            }
            catch (Exception ex)
            {
                // Failures here are logged at Fatal with the stack trace appended.
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Fatal, "Receive Protocol Error:" + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region IBusinessCenter 成员

        /// <summary>
        /// Creates the single instance on first access, which also starts MessageProcesser through
        /// the private constructor; later calls return the same object.
        /// </summary>
        public static BusinessCenter GetInstance
        {
            get 
            {
                if (_pBusinessCenter == null)
                {
                    _pBusinessCenter = new BusinessCenter();
                }         
                return _pBusinessCenter;
            }            
        }
        /// <summary>
        /// 注册通信规约处理器
        /// </summary>
        /// <param name="pProtocal">通信规约处理器</param>
        public void RegisterProtocalStack(IProtocalStack pProtocal)
        {
            // Null stacks are ignored; duplicates are not checked, so the same stack can be added
            // twice.
            lock (_lock)
            {
                if (pProtocal != null)
                {
                    _protocalStackList.Add(pProtocal);
                }
            }
        }

        /// <summary>
        /// 反注册通信规约处理器
        /// </summary>
        /// <param name="pProtocal">通信规约处理器</param>
        public void UnRegisterProtocalStack(IProtocalStack pProtocal)
        {
            // List.Remove drops only the first matching entry per call; null is ignored.
            lock (_lock)
            {
                if (pProtocal != null)
                {
                    _protocalStackList.Remove(pProtocal);
                }
            }
        }

        /// <summary>
        /// 注册业务处理器
        /// </summary>
        /// <param name="pProcessor">业务处理器</param>
        public void RegisterProcessor(IBusinessProcessor pProcessor)
        {
            // Processors are called in registration order by ProcessBusinessData; duplicates are
            // kept, and each copy receives every record.
            lock (_lock)
            {
                _processorList.Add(pProcessor);            
            }
        }

        /// <summary>
        ///反注册业务处理器
        /// </summary>
        /// <param name="pProcessor">业务处理器</param>
        public void UnRegisterProcessor(IBusinessProcessor pProcessor)
        {
            lock (_lock)
            {
                _processorList.Remove(pProcessor);
            }
        }

        /// <summary>
        /// 消除业务中心
        /// </summary>
        public void DisposeBusinessCenter()
        {
            //清空事件处理
            _processorList.Clear();
            _protocalStackList.Clear();
            // Once both registries are empty, no processor receives any further data or log
            // records; the socket is closed only if ConnectSocket ran, while MessageProcesser is
            // disposed either way.
            if (_socketCommunication != null)
            {
                _socketCommunication.CloseClientCommunication();
            }
            MessageProcesser.GetInstance.Dispose();
        }

        /// <summary>
        /// 断开Socket连接
        /// </summary>
        public void CloseSocketConnect()
        {
            // Requires a prior ConnectSocket, because the field is used without a null check.
            _socketCommunication.CloseClientCommunication();
        }
        /// <summary>
        /// 用于访真SOCKET接收数据
        /// </summary> 
        public void SimulateSocketNet(string xmlCommand, int socketType)
        {
            try
            {
                // Parses with a new ResolveXml on each call; a null result means the XML could not
                // be converted, so it is logged and dropped.
                ResolveXml _resolveXml = new ResolveXml();
                IParam iparam = _resolveXml.XmlToCommand(xmlCommand);
                if (iparam == null)
                {
                    GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Protocol conversion errors:" + xmlCommand);
                    return;

                }
                string commandname = iparam.GetCommandName();

                //调用规约处理器的处理方法
                lock (_lock)
                {
                    // Stacks are tried in registration order, and only the first whose
                    // supported-command list contains the command name handles it. The socket type
                    // is stamped on the parsed data before dispatch, and ProcessBusinessData takes
                    // _lock again on the same thread.
                    foreach (IProtocalStack protocalStack in _protocalStackList)
                    {
                        if (protocalStack.GetSurpportCommand().Contains(commandname))
                        {
                            IBusinessData data = protocalStack.Parser(iparam);
                            data.SocketType = socketType;
                            ProcessBusinessData(data);
                            return;
                        }
                    }
                }
                try
                {
                    // Reached only when no registered stack claims the command name.
                    GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Protocol conversion send fail:" + xmlCommand);
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or from a stack's Parser are logged here together with
                // the raw XML.
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Protocol conversion errors:" + xmlCommand);
                GetWriteLogFileContent("BusinessCenterSimulateSocketNet", (int)LogLevel.Error, ex.Message + ex.Message);
            }
        }

        /// <summary>
        /// Builds a sample GPS Data Report for the given radio ID and feeds it through the normal
        /// receive handler as if it had arrived on the command channel; every exception is
        /// swallowed.
        /// </summary>
        public void SimulateSocketNet(string radioID)
        {
            try
            {
                string xml = "<Calviria>\r\n"
                            + "<Attribute>\r\n"
                            + "\t<ProductName>SmartDispatch</ProductName>\r\n"
                            + "\t<Version>30</Version>\r\n"
                            + "\t<CmdName>GPS Data Report</CmdName>\r\n"
                            + "\t<CmdGUID>AAB4E21D-8A8E-42CA-B224-12D3D2CF8B36</CmdGUID>\r\n"
                            + "</Attribute>\r\n"
                            + "<Payload>\r\n"
                            + "\t<MasterGUID>092EB63F-E2EE-463E-AD9D-637F0AA74494</MasterGUID>\r\n"
                            + "\t<RadioID>{0}</RadioID>\r\n"
                            + "\t<Status>0</Status>\r\n"
                            + "\t<GpsType>0</GpsType>\r\n"
                            + "\t<Speed>0.000000</Speed>\r\n"
                            + "\t<Direction>0.000000</Direction>\r\n"
                            + "\t<Longitude>{1}</Longitude>\r\n"
                            + "\t<Latitude>{2}</Latitude>\r\n"
                            + "\t<DateTime>2012-09-28 09:19:53</DateTime>\r\n"
                            + "</Payload>\r\n"
                            + "</Calviria>";

                // Worked example: Next(113880400, 114528600) returns an integer from 113880400 to
                // 114528599, so longitude lies between 113.8804 and 114.528599; latitude likewise
                // lies between 22.4522 and 22.850199.
                Random rd = new Random();
                double longitude = rd.Next(113880400, 114528600) / 1000000.0;
                double latitude = rd.Next(22452200, 22850200) / 1000000.0;
                // Placeholders are filled with String.Replace; double.ToString uses the current
                // culture, so the decimal separator in the XML follows it.
                xml = xml.Replace("{0}", radioID);
                xml = xml.Replace("{1}", longitude.ToString());
                xml = xml.Replace("{2}", latitude.ToString());
                SocketTCPReceiveEventArgs args = new SocketTCPReceiveEventArgs(SocketTransmissionType.Command, SocketTransmissionType.Command, xml);
                // The handler does not read the sender, so null is passed.
                _socketCommunication_SocketReceiveEvent(null, args);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 调用所有业务逻辑的处理，把业务数据封装成业务数据结构
        /// </summary>
        /// <param name="pData">业务逻辑数据</param>
        public void ProcessBusinessData(IBusinessData pData)
        {

            // Delivers one record to every registered processor in order while holding _lock, so
            // registration changes wait until the loop ends; a null record is logged at Fatal
            // instead.
            try
            {
                lock (_lock)
                {
                    if (pData != null)
                    {
                        foreach (IBusinessProcessor processor in _processorList)
                        {
                            processor.ProcessBusinessData(pData);
                           
                        }
                    }
                    else
                    {
                        GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Fatal, string.Format("ProcessBusinessData is null  {0}:", ToString()));

                    }
                }
            }
            catch (Exception ex)
            {
                // If a processor throws, the remaining processors in the list are skipped for this
                // record. The error is logged unless the failing record was itself a log record,
                // because logging it would dispatch another log record that could fail the same
                // way.
                if (!(pData is WriteLogFileBusinessData))
                {
                    GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Fatal,
                        string.Format("ProcessBusinessData is error {0}:", ex.Message));
                }
            }
        }

        /// <summary>
        /// 发送规约帧
        /// </summary>
        /// <param name="pObj">数据</param>
        /// <returns>发送结果</returns>
        public int SendBusinessData(IBusinessData pObj, int SocketType = 0)
        {            
            // Returns 1 when some stack produced XML and it was sent, otherwise 0.
            try
            {
                lock (_lock)
                {
                    // Each stack is asked for a network form of the data in registration order.
                    // The first one that yields non-empty XML is sent on the channel given by
                    // SocketType cast to SocketTransmissionType, and later stacks are not
                    // consulted.
                    foreach (IProtocalStack protocalStack in _protocalStackList)
                    {
                        IParam pCommand = protocalStack.GetNetBuffer(pObj);

                        string xmlBuffer = IParamToXMLCommand(pCommand);

                        if (!string.IsNullOrEmpty(xmlBuffer))
                        {
                            _socketCommunication.Send(xmlBuffer, (SocketTransmissionType)SocketType);
                            GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Debug, string.Format("Send Protocol {0}:{1}", ((SocketTransmissionType)SocketType).ToString(), xmlBuffer));
                            return 1;
                        }
                    }
                    try
                    {
                        // No stack produced XML, so the command name and GUID are logged; if
                        // reading them throws, the method still returns 0.
                        GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Fatal, string.Format("Send Protocol  is Empty: CommandName--{0}; CommandGuid:{1}", pObj.GetCommandName(), pObj.GetCommandGUID()));
                    }
                    catch
                    {
                        return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions from a stack or from Send are logged and reported as 0.
                GetWriteLogFileContent(PluginName.BusinessCenter, (int)LogLevel.Error, "Send Protocol errors:" + ex.Message);
                return 0;
            }
        }


        #endregion

        #region 公共方法

        /// <summary>
        /// 生成XMLCommand
        /// </summary>
        /// <param name="pCommand">通用指令</param>
        /// <returns>XMLCommand</returns>
        private string IParamToXMLCommand(IParam pCommand)
        {
            // A null IParam yields an empty string, which SendBusinessData treats as not handled
            // before moving on to the next stack.
            if (pCommand != null)
            {
                return _rxResolveXml.CommandToXml(pCommand);
            }
            return string.Empty;
        }

        /// <summary>
        /// 生成心跳包XMLCommand
        /// </summary>
        /// <returns>XMLCommand</returns>
        private string GetHeartbeatXMLCommand()
        {
            // The literal words ProductName and Version fill their own placeholders. CmdName and
            // CmdGUID come from GlobalCommandName, and DateTime is local time formatted as
            // yyyy-MM-dd HH:mm:ss. The template's indentation and line breaks are sent as they
            // stand.
            string xmlResultBase = @"<Calviria>
                                                        <Attribute>
                                                            <ProductName>{0}</ProductName>
                                                            <Version>{1}</Version>
                                                            <CmdName>{2}</CmdName>
                                                            <CmdGUID>{3}</CmdGUID>
                                                        </Attribute>
                                                        <Payload>		
	                                                        <DateTime>{4}</DateTime>
                                                        </Payload>
                                                    </Calviria>";

            string outresult = string.Format(xmlResultBase, "ProductName",
                                                                  "Version",
                                                                  CommandName.SocketHearbeat,
                                                                  GlobalCommandName.GUID,
                                                                  DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return outresult;
        }

        /// <summary>
        /// 设置Heartbeat Interval时间
        /// </summary>
        /// <param name="nHeartbeatInterval"></param>
        public void SetHeartbeatInterval(int nHeartbeatInterval)
        {
            // Requires ConnectSocket to have run, because the connection field is used without a
            // null check.
            _socketCommunication.SetHearbeatInterval(nHeartbeatInterval);
        }

        /// <summary>
        /// 发送内容，让服务端日志写下
        /// </summary>
        /// <param name="pluginName">调用的模块名称</param>
        /// <param name="logLevel">日志优先级，1：Error,2：Warning,3：Info,4：Debug</param>
        /// <param name="content">发送的内容，如果系统发生错误，请尽量把堆栈信息全部发来</param>
        public void GetWriteLogFileContent(string pluginName, int logLevel, string content)
        {
            // Nothing is written to a file here: the content is wrapped in
            // WriteLogFileBusinessData with the current time and the WriteLogFile command name,
            // then dispatched to processors like any other data. Every exception is swallowed, so
            // logging never throws to the caller.
            try
            {
                var pWLogFileData = new WriteLogFileBusinessData(DateTime.Now, pluginName, logLevel,
                    content, CommandName.WriteLogFile);
                ProcessBusinessData(pWLogFileData);

            }
            catch
            {
            }
        }
        #endregion
    }
}

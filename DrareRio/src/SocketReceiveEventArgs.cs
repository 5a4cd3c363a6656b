/*
 * Defines the connection tag enum and the event argument types that TCPSocket and
 * ClientCommunication raise. These carry received text with its source connection, the local IP
 * after a connect attempt, and integer connection status codes.
 */
using System;

namespace DrareRio
{
    /// <summary>
    /// Socket连接类型
    /// </summary>
    public enum SocketTransmissionType
    {
        /// <summary>
        /// Command and Data are aliases holding the same values, 0 and 1, so they compare equal to
        /// the TCP names.
        /// </summary>
        TCPCommandSocket = 0,
        TCPDataSocket,
        Command = TCPCommandSocket,
        Data = TCPDataSocket
    }

    public class SocketReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// Fixed at construction and read-only. TCPSocket sets it to TCPCommandSocket for every
        /// message, so the settable SocketTransmissionType on the derived TCP args is the one
        /// ClientCommunication updates with the real source.
        /// </summary>
        private SocketTransmissionType _socketType;
        public SocketReceiveEventArgs(SocketTransmissionType socketType)
        {
            _socketType = socketType;
        }
        /// <summary>
        /// TCP连接类型
        /// </summary>
        public SocketTransmissionType socketType
        {
            get { return _socketType; }
        }
    }
    /// <summary>
    /// 本地IP变动调用
    /// </summary>
    public class LocalIPEventArgs : EventArgs
    {
        private string _localIP;

        public LocalIPEventArgs(string localIP)
        {
            _localIP = localIP;
        }
        /// <summary>
        /// 本地IP
        /// </summary>
        public string LocalIP
        {
            get
            {
                return _localIP;
            }
        }
    }
    /// <summary>
    /// TCP收到数据后用于通知主线程显示消息
    /// </summary>
    public class SocketTCPReceiveEventArgs : SocketReceiveEventArgs
    {
        /// <summary>
        /// Kept separately from the base class's socketType, and given a setter, so that a
        /// forwarding layer can re-tag the same instance before passing it on.
        /// </summary>
        private SocketTransmissionType _socketTransmissionType;
        private string _message;
        public SocketTCPReceiveEventArgs(SocketTransmissionType socketType,SocketTransmissionType socketTransmissionType, string messge)
            :base(socketType)
        {
            _socketTransmissionType = socketTransmissionType;
            _message = messge;
        }
        /// <summary>
        /// TCP连接类型
        /// </summary>
        public SocketTransmissionType SocketTransmissionType
        {
            get { return _socketTransmissionType; }
            set { _socketTransmissionType = value; }
        }

        /// <summary>
        /// TCP接收到的信息
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
    }
    /// <summary>
    /// UDP收到数据后用于通知主线程显示消息
    /// </summary>
    public class SocketUDPReceiveEventArgs : SocketReceiveEventArgs
    {
        private string _message;
        /// <summary>
        /// Same shape as the TCP variant but without a settable source tag, so only the base
        /// socketType identifies the connection.
        /// </summary>
        public SocketUDPReceiveEventArgs(SocketTransmissionType socketType,string messge)
            :base(socketType)
        {
            _message = messge;
        }
        /// <summary>
        /// 接收到的信息
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
    }
    /// <summary>
    /// TCP连接状态
    /// </summary>
    public class SocketTCPStatusEventArgs : EventArgs
    {
        /// <summary>
        /// socket状态
        /// </summary>
        private int _socketStatus;
        /// <summary>
        /// 初始化状态
        /// <param name="socketStatus">0 连接，1断开，2重连，3可用</param>
        /// </summary>
        public SocketTCPStatusEventArgs(int socketStatus)
        {
            _socketStatus = socketStatus;
        }
        /// <summary>
        /// The setter is public, and one instance travels to every handler and onward through
        /// ClientCommunication. A change made by one handler is therefore seen by the handlers
        /// after it.
        /// </summary>
        public int SocketStatus
        {
            get { return _socketStatus; }
            set { _socketStatus = value; }
        }
    }
}

/*
 * Gives callers one object that talks to a single server over two TCPSocket connections, a command
 * one and a data one. Both are built with the same IP and port, and each starts connecting on its
 * own background thread as soon as it is created. Send and DecreaseHeartbeat pick the connection
 * from a SocketTransmissionType and default to the command one. Receive events from both
 * connections arrive on one SocketReceiveEvent tagged with their source, status events are split
 * into two events, and the local IP comes only from the command connection.
 * CloseClientCommunication stops both connections and leaves the instance unusable.
 */
using System;

namespace DrareRio
{
    /// <summary>
    /// 提供客户端向服务器发送数据功能
    /// </summary>
    public class ClientCommunication
    {
        /// <summary>
        /// TCP连接端口
        /// </summary>
        private int _tcpPort;
        /// <summary>
        /// 心跳次数
        /// </summary>
        private int _heartbearCount;
        /// <summary>
        /// TCP指令提交Socket
        /// </summary>
        private TCPSocket _tcpCommandSocket;
        /// <summary>
        /// TCP数据提交Socket
        /// </summary>
        private TCPSocket _tcpDataSocket;

        /// <summary>
        /// 消息接收事件
        /// </summary>
        public event EventHandler<SocketTCPReceiveEventArgs> SocketReceiveEvent;
        /// <summary>
        /// TCP数据连接状态
        /// </summary>
        public event EventHandler<SocketTCPStatusEventArgs> DataSocketStatusEvent;
        /// <summary>
        /// TCP业务连接状态
        /// </summary>
        public event EventHandler<SocketTCPStatusEventArgs> CommandSocketStatusEvent;
        /// <summary>
        /// 本机IP
        /// </summary>
        public event EventHandler<LocalIPEventArgs> LocalIPEvent;

        private string _tcpIP = string.Empty;
        /// <summary>
        /// 初始化通讯服务类
        /// </summary>
        /// <param name="serverIP">服务器IP</param>
        /// <param name="serverPort">TCP端口</param>
        /// <param name="heartbeatCount">心跳计数</param>
        public ClientCommunication(string serverIP, int serverPort,int heartbeatCount)
        {
            try
            {
                _tcpIP = serverIP;
                _tcpPort = serverPort;
                _heartbearCount = heartbeatCount;

                // Each TCPSocket starts its connection thread inside its own constructor, so
                // attempts begin here, before the count is set and before the handlers below are
                // attached; an event raised in that gap may reach no handler. An unparsable
                // serverIP does not throw here, because the address is parsed on each socket's
                // thread, which closes and retries on every pass.
                _tcpCommandSocket = new TCPSocket(serverIP, serverPort);
                _tcpCommandSocket.SetHeartbeatCount(heartbeatCount);
                _tcpDataSocket = new TCPSocket(serverIP, serverPort);
                _tcpDataSocket.SetHeartbeatCount(heartbeatCount);

                _tcpCommandSocket.SocketReceiveEvent += new EventHandler<SocketTCPReceiveEventArgs>(_tcpBusinessSocket_SocketReceiveEvent);
                _tcpCommandSocket.SocketTCPStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_tcpBusinessSocket_SocketTCPStatusEvent);
                _tcpCommandSocket.LocalIPEvent += new EventHandler<LocalIPEventArgs>(_tcpCommandSocket_LocalIPEvent);

                _tcpDataSocket.SocketReceiveEvent += new EventHandler<SocketTCPReceiveEventArgs>(_tcpDataSocket_SocketReceiveEvent);
                _tcpDataSocket.SocketTCPStatusEvent += new EventHandler<SocketTCPStatusEventArgs>(_tcpDataSocket_SocketTCPStatusEvent);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message has the inner message
                // appended with no separator, and the original exception is not kept as
                // InnerException.
                throw new Exception("Init ClientCommunication Class is error!" + ex.Message);
            }
        }
        /// <summary>
        /// 设置心跳频率
        /// </summary>
        /// <param name="heartbeatInterval">心跳频率</param>
        public void SetHearbeatInterval(int heartbeatInterval)
        {
            // The value is in seconds, and each socket multiplies it by 1000 for its monitor
            // loop's sleep. A socket replaces it with 30 seconds after each successful connect and
            // with 3 seconds after each failed attempt, so it holds only until the next connect
            // outcome.
            _tcpCommandSocket.SetHeartbeatInterval(heartbeatInterval);
            _tcpDataSocket.SetHeartbeatInterval(heartbeatInterval);
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="xmlCommand">命令</param>
        public void Send(string xmlCommand, SocketTransmissionType socketType = SocketTransmissionType.TCPCommandSocket)
        {
            try
            {
                // An enum value outside the two cases matches nothing, and the message is not
                // sent.
                switch (socketType)
                {
                    case SocketTransmissionType.TCPCommandSocket:
                        _tcpCommandSocket.Send(xmlCommand);
                        break;
                    case SocketTransmissionType.TCPDataSocket:
                        _tcpDataSocket.Send(xmlCommand);
                        break;
                }
            }
            catch
            {
                // TCPSocket handles a missing connection and send errors itself by closing the
                // socket. This catch therefore sees only earlier failures, such as a null command
                // or a call made after CloseClientCommunication nulled the sockets, and it
                // discards their cause.
                throw new Exception("Send is Fail!");
            }
        }
        /// <summary>
        /// 收到消息后，减少心跳计数
        /// </summary>
        public void DecreaseHeartbeat(SocketTransmissionType socketType = SocketTransmissionType.TCPCommandSocket)
        {
            switch (socketType)
            {
                case SocketTransmissionType.TCPCommandSocket:
                    // Heartbeat resets the socket's count of quiet monitor passes. Once that count
                    // exceeds 3 the socket drops and reconnects, so calling this keeps a silent
                    // but healthy link open.
                    _tcpCommandSocket.Heartbeat();
                    break;
                case SocketTransmissionType.TCPDataSocket:
                    _tcpDataSocket.Heartbeat();
                    break;
            }
        }
        /// <summary>
        /// TCP数据连接接收数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tcpDataSocket_SocketReceiveEvent(object sender, SocketTCPReceiveEventArgs e)
        {
            if (SocketReceiveEvent != null)
            {
                // TCPSocket fills the settable SocketTransmissionType with TCPCommandSocket for
                // every message, so it is overwritten here to let handlers tell which connection
                // sent the text. The base socketType property stays TCPCommandSocket. The tag is
                // set only when a listener exists.
                e.SocketTransmissionType = SocketTransmissionType.TCPDataSocket;
                SocketReceiveEvent(this, e);
            }
        }
        /// <summary>
        /// TCP业务连接接收数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tcpBusinessSocket_SocketReceiveEvent(object sender, SocketTCPReceiveEventArgs e)
        {
            if (SocketReceiveEvent != null)
            {
                // This is set explicitly as well, so the tag does not depend on what TCPSocket
                // filled in.
                e.SocketTransmissionType = SocketTransmissionType.TCPCommandSocket;
                SocketReceiveEvent(this, e);
            }
        }
        /// <summary>
        /// TCP数据连接状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tcpDataSocket_SocketTCPStatusEvent(object sender, SocketTCPStatusEventArgs e)
        {
            if (DataSocketStatusEvent != null)
            {
                // The same args instance is forwarded with this object as sender, so handlers see
                // the status code exactly as TCPSocket raised it.
                DataSocketStatusEvent(this, e);
            }
        }
        /// <summary>
        /// TCP业务连接状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tcpBusinessSocket_SocketTCPStatusEvent(object sender, SocketTCPStatusEventArgs e)
        {
            if (CommandSocketStatusEvent != null)
            {
                CommandSocketStatusEvent(this, e);
            }
        }
        /// <summary>
        /// TCP连接的本地IP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tcpCommandSocket_LocalIPEvent(object sender, LocalIPEventArgs e)
        {
            // Only the command connection's local IP is reported, because the constructor
            // subscribes to LocalIPEvent on that socket alone.
            if (LocalIPEvent != null)
            {
                LocalIPEvent(this, e);
            }
        }


        /// <summary>
        /// Stops both monitor loops, closes both connections and nulls the fields. Afterwards Send
        /// throws "Send is Fail!", while SetHearbeatInterval and DecreaseHeartbeat throw
        /// NullReferenceException. A second call does nothing because of the null checks.
        /// CloseTCPSocket itself raises no status event.
        /// </summary>
        public void CloseClientCommunication()
        {
            try
            {
                if (_tcpCommandSocket != null)
                {
                    _tcpCommandSocket.CloseTCPSocket();
                }
                if (_tcpDataSocket != null)
                {
                    _tcpDataSocket.CloseTCPSocket();
                }
                _tcpCommandSocket = null;
                _tcpDataSocket = null;
            }
            catch { }
        }
    }
}

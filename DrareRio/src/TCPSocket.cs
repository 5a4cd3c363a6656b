/*
 * Keeps one TCP client connection alive. A background thread loops while the instance is open: it
 * reconnects when the socket is down, raises integer status events, and drops a link after more
 * than three monitor passes without a heartbeat reset. A successful connect starts a chain of
 * asynchronous receives. These append bytes to a shared buffer and split it into frames, each a
 * 4-byte length prefix followed by that many bytes. Each frame begins with a marker byte that
 * chooses how the rest is unwrapped before it is decoded as UTF-16 text and raised as a receive
 * event. Send builds the same frame format.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DrareRio
{
    /// <summary>
    /// Socket
    /// </summary>
    public class TCPSocket
    {
        /// <summary>
        /// 接收缓存大小
        /// </summary>
        private const int TCPBUFF_RCVSIZE = 8192;

        private string serverIP;
        /// <summary>
        /// 发送心跳
        /// </summary>
        private bool _SendHeartbeat;
        /// <summary>
        /// 收到的消息数据缓存
        /// </summary>
        private byte[] bufferTemp;
        private int serverPort;
        /// <summary>
        /// A new Socket replaces this field on every connection attempt, and CloseTCPSocket sets it
        /// to null. The monitor thread, Send and ReceiveData all read the field, so each works on
        /// whichever socket is current at that moment.
        /// </summary>
        private System.Net.Sockets.Socket socket;

        /// <summary>
        /// Socket在一次传输中接收到字节信息
        /// </summary>
        private byte[] bufferRcv;
        /// <summary>
        /// Counts connected monitor passes since the last reset. Heartbeat, each connect callback
        /// and every non-empty received message reset it, and the monitor drops the link once it
        /// exceeds 3.
        /// </summary>
        private int SocketRevCount;
        private bool _bConnected;

        /// <summary>
        /// tcp消息接收事件
        /// </summary>
        public event EventHandler<SocketTCPReceiveEventArgs> SocketReceiveEvent;
        /// <summary>
        /// Carries the status codes raised by the monitor loop, the connect callback and
        /// CloseSocket.
        /// </summary>
        public event EventHandler<SocketTCPStatusEventArgs> SocketTCPStatusEvent;
        /// <summary>
        /// 本机IP
        /// </summary>
        public event EventHandler<LocalIPEventArgs> LocalIPEvent;
        /// <summary>
        /// 心跳频率
        /// </summary>
        private int _heartbeatInterval = 30 * 1000;
        private int _heartbeatCount = 30 * 1000;

        /// <summary>
        /// Loop flag for the monitor thread. Only CloseTCPSocket clears it, after which the thread
        /// exits at its next check.
        /// </summary>
        private bool SocketConnection = true;
        /// <summary>
        /// 数据缓存锁
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// 连接处理
        /// </summary>
        private ManualResetEvent _ConnectMRE = new ManualResetEvent(false);
        /// <summary>
        /// Becomes true once status 0 has been raised for the current socket, so a connection is
        /// announced only once per socket.
        /// </summary>
        private bool _bConnectionSuccess;
        /// <summary>
        /// Counts consecutive failed connect attempts since the last success and decides which
        /// status a failure raises.
        /// </summary>
        private int _SocketConnectionCount;
        /// <summary>
        /// Set once a socket has been seen connected or has been dropped, and never cleared. From
        /// then on every failed attempt raises status 1 at once, instead of waiting for the fourth
        /// failure.
        /// </summary>
        private bool _bReConnection;

        /// <summary>
        /// The monitor thread starts before this returns, so attempts and status events may begin
        /// before the caller attaches handlers or changes the interval. The first pass finds the
        /// initial socket disconnected and replaces it.
        /// </summary>
        public TCPSocket(string ip, int port)
        {
            serverIP = ip;
            serverPort = port;
            bufferRcv = new byte[TCPBUFF_RCVSIZE];
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            SocketConnection = true;
            Connect();
        }
        /// <summary>
        /// 设置间隔时间
        /// </summary>
        /// <param name="heartbeatInterval">间隔时间</param>
        public void SetHeartbeatInterval(int heartbeatInterval)
        {
            // The argument is in seconds. Zero makes the monitor loop run without pause. The value
            // is overwritten with 30 seconds on each successful connect and with 3 seconds on each
            // failed attempt.
            _heartbeatInterval = heartbeatInterval * 1000;
            _SendHeartbeat = true;
        }
        /// <summary>
        /// 收到消息后，设置心跳计为0
        /// </summary>
        public void Heartbeat()
        {
            // Restarts the count of quiet passes, which postpones the forced drop by up to four
            // passes.
            SocketRevCount = 0;
        }
        /// <summary>
        /// 设置计跳
        /// </summary>
        /// <param name="count">心跳计数</param>
        public void SetHeartbeatCount(int count)
        {
            _heartbeatCount = count;
        }
        /// <summary>
        /// 连接tcp服务器
        /// </summary>
        private void Connect()
        {
            try
            {
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until CloseTCPSocket ends the loop.
                Thread checkConnectionThread = new Thread(new ThreadStart(SocketCheckConnection));
                checkConnectionThread.Start();
            }
            catch (Exception)
            {
                CloseSocket();
            }
        }

        /// <summary>
        /// 检查当前连接状态，并试图重新连接服务器
        /// </summary>
        private void SocketCheckConnection()
        {
            try
            {
                while (SocketConnection)
                {
                    try
                    {
                        // Each attempt builds a new socket, because the old one may already have
                        // been closed by CloseSocket and a closed socket cannot be reused.
                        if (!socket.Connected)
                        {
                            _bConnectionSuccess = false;
                            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            // The address is parsed on every attempt. An unparsable address throws
                            // into the catch below, which closes the socket and raises status 2 on
                            // each pass.
                            IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(serverIP), serverPort);
                            socket.Blocking = false;
                            // The connect completes on a callback thread. Connected sets
                            // _ConnectMRE in its finally block, so this wait ends whether the
                            // connect succeeds, fails or throws, and Reset re-arms the event for
                            // the next attempt.
                            socket.BeginConnect(ipEnd, new AsyncCallback(Connected), socket);
                            _ConnectMRE.WaitOne();
                            _ConnectMRE.Reset();

                            SocketTCPStatusEventArgs connectionStatus = null;
                            // By now Connected has already raised status 3 and started receiving,
                            // so a fresh link reports status 3 before status 0.
                            if (socket.Connected)
                            {
                                connectionStatus = new SocketTCPStatusEventArgs(0);
                                OnTCPSocketStatusEvent(connectionStatus);
                                _bConnectionSuccess = true;
                                _SocketConnectionCount = 0;
                            }
                            else
                            {
                                // Failed attempts are retried every 3 seconds until a successful
                                // connect restores 30 seconds.
                                _heartbeatInterval = 3 * 1000;
                                if (_bReConnection)
                                {
                                    connectionStatus = new SocketTCPStatusEventArgs(1);
                                    OnTCPSocketStatusEvent(connectionStatus);
                                }
                                else
                                {
                                    // Before any link has existed, the first failures stay silent.
                                    // With the counter at 0, 1 and 2 nothing is raised, at 3
                                    // status 1 is raised, and from 4 on each failure raises status
                                    // 2. After a link has existed, each failure raises status 1,
                                    // and from the fifth consecutive failure it raises status 2 as
                                    // well.
                                    if (_SocketConnectionCount == 3)
                                    {
                                        connectionStatus = new SocketTCPStatusEventArgs(1);
                                        OnTCPSocketStatusEvent(connectionStatus);
                                    }
                                }
                                if (_SocketConnectionCount > 3)
                                {
                                    connectionStatus = new SocketTCPStatusEventArgs(2);
                                    OnTCPSocketStatusEvent(connectionStatus);
                                }
                                _SocketConnectionCount++;
                            }
                        }
                        else
                        {
                            //连接变稳定后会发送一次连接成功命令
                            if (!_bConnectionSuccess)
                            {
                                SocketTCPStatusEventArgs connectionStatus = new SocketTCPStatusEventArgs(0);
                                OnTCPSocketStatusEvent(connectionStatus);
                                _bConnectionSuccess = true;
                            }
                            // Status 3 is raised on every connected pass, so handlers receive it
                            // once per interval while the link is up.
                            SocketTCPStatusEventArgs socketReadStatus = new SocketTCPStatusEventArgs(3);
                            OnTCPSocketStatusEvent(socketReadStatus);

                            // Counts this pass as quiet; without a Heartbeat call or an incoming
                            // message, the count reaches 4 on the fourth connected pass.
                            SocketRevCount++;
                            _bReConnection = true;
                        }
                        // Worked count: after a reset, passes raise the count to 1, 2, 3 and 4. At
                        // 4, status 1 is raised, the socket is closed (which raises status 2) and
                        // the next pass reconnects. With the default 30-second interval this takes
                        // roughly 90 to 120 seconds of silence.
                        if (Math.Abs(SocketRevCount) > 3)
                        {
                            SocketTCPStatusEventArgs connectionStatus = new SocketTCPStatusEventArgs(1);
                            OnTCPSocketStatusEvent(connectionStatus);
                            CloseSocket();
                            SocketRevCount = 0;
                            _bReConnection = true;
                        }
                    }
                    catch
                    {
                        // Any error in a pass closes the socket, so the next pass starts a new
                        // attempt while the loop itself continues.
                        CloseSocket();
                    }
                    // The sleep sits outside the inner try, so a negative interval makes
                    // Thread.Sleep throw into the outer catch, and monitoring stops for good.
                    Thread.Sleep(_heartbeatInterval);
                }
            }
            catch (Exception ex2)
            {
                Console.WriteLine(ex2.Message);
            }

        }
        /// <summary>
        /// 服务器连接回调函数
        /// </summary>
        /// <param name="ar"></param>
        private void Connected(IAsyncResult ar)
        {
            try
            {
                try
                {
                    // This is the socket passed as state, which is the one this attempt created
                    // even if the field has changed since.
                    System.Net.Sockets.Socket socket = (System.Net.Sockets.Socket)ar.AsyncState;
                    try
                    {
                        // A failed connect throws here and is ignored; the outcome is judged
                        // afterwards from socket.Connected.
                        socket.EndConnect(ar);
                    }
                    catch
                    {
                    }
                    // A null LocalEndPoint throws here, and the catch below then closes the
                    // socket.
                    string localIP = IPAddress.Parse(((IPEndPoint)socket.LocalEndPoint).Address.ToString()).ToString();
                    // The local IP is raised before Connected is checked, so it is reported even
                    // for a failed attempt whenever reading the address succeeds.
                    if (LocalIPEvent != null)
                    {
                        LocalIPEventArgs localIPEvent = new LocalIPEventArgs(localIP);
                        this.LocalIPEvent(this, localIPEvent);
                    }
                    SocketRevCount = 0;
                    if (socket.Connected)
                    {
                        // Restores the normal 30-second pass interval, replacing both the 3-second
                        // retry interval and any value set by SetHeartbeatInterval.
                        _heartbeatInterval = 30 * 1000;
                        Thread.Sleep(100);
                        SocketTCPStatusEventArgs socketReadStatus = new SocketTCPStatusEventArgs(3);
                        OnTCPSocketStatusEvent(socketReadStatus);

                        // Starts the receive chain. Each OnReceiveData call issues the next
                        // receive, so only one receive is outstanding on this socket at a time.
                        ReceiveData(TCPBUFF_RCVSIZE);
                    }
                }
                catch (Exception)
                {
                    CloseSocket();
                }
            }
            finally
            {
                // Always releases the monitor thread waiting in SocketCheckConnection, even after
                // an exception.
                _ConnectMRE.Set();
            }
        }

        public void Send(string msg)
        {
            // Frame example for "AB": UTF-16 gives 4 bytes, and two zero bytes are appended to
            // make 6. The prefix holds 6 + 1 = 7 to count the marker byte, and the whole frame is
            // 11 bytes: 07 00 00 00, marker 00, then 41 00 42 00 00 00. A null msg throws to the
            // caller.
            byte[] buffer = Encoding.Unicode.GetBytes(msg);
            byte[] allDataBytes = new byte[buffer.Length + 2];
            Array.Copy(buffer,0,allDataBytes,0,buffer.Length);
            byte[] sendByte = new byte[allDataBytes.Length + 5];
            // BitConverter uses the machine's byte order (the bytes above assume little-endian),
            // the same order ToInt32 uses in OnReceiveData.
            byte[] intStringBytes = BitConverter.GetBytes(allDataBytes.Length + 1);
            Array.Copy(intStringBytes, 0, sendByte, 0, 4);
            sendByte[4] = 0x00;
            Array.Copy(allDataBytes, 0, sendByte, 5, allDataBytes.Length);
            Send(sendByte);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="msgBytes">发送的数据流</param>
        private void Send(byte[] msgBytes)
        {
            try
            {
                // A missing or disconnected socket is not reported to the caller. The throw is
                // caught below, which closes the socket so the monitor reconnects, and the message
                // is neither sent nor kept.
                if (socket == null || !socket.Connected)
                {
                    throw (new Exception("远程服务器没有连接，请先连接"));
                }
                AsyncCallback AC = new AsyncCallback(SendCallback);
                // BeginSend returns before the bytes are written; errors surface in SendCallback,
                // which also closes the socket.
                socket.BeginSend(msgBytes, 0, msgBytes.Length, SocketFlags.None, AC, socket);
            }
            catch
            {
                CloseSocket();
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                System.Net.Sockets.Socket handler = (System.Net.Sockets.Socket)ar.AsyncState;
                int bytesSent = handler.EndSend(ar);
            }
            catch
            {
                CloseSocket();
            }
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="len"></param>
        public void ReceiveData(int len)
        {
            try
            {
                if (socket == null || !socket.Connected)
                {
                    throw (new Exception("远程服务器没有连接，请先连接"));
                }
                // A fresh buffer of exactly len bytes is allocated for each receive, so when len
                // comes from OnReceiveData the read stops at the end of the current frame.
                bufferRcv = new byte[len];
                AsyncCallback SC = new AsyncCallback(OnReceiveData);
                socket.BeginReceive(bufferRcv, 0, bufferRcv.Length, SocketFlags.None, SC, socket);
            }
            catch
            {
                CloseSocket();
            }

        }

        private void OnReceiveData(IAsyncResult ar)
        {
            System.Net.Sockets.Socket handler = (System.Net.Sockets.Socket)ar.AsyncState;
            try
            {
                int iByteRead = handler.EndReceive(ar);
                // bufferTemp holds everything received but not yet parsed. CloseSocket sets it to
                // null, so a new connection starts with an empty buffer.
                if (iByteRead > 0)
                {
                    if (bufferTemp == null)
                    {
                        bufferTemp = new byte[iByteRead];
                        Array.Copy(bufferRcv, 0, bufferTemp, 0, iByteRead);
                    }
                    else
                    {
                        byte[] buffertemp = new byte[(bufferTemp.Length + iByteRead)];
                        Array.Copy(bufferTemp, 0, buffertemp, 0, bufferTemp.Length);
                        Array.Copy(bufferRcv, 0, buffertemp, bufferTemp.Length, iByteRead);
                        bufferTemp = buffertemp;
                        buffertemp = null;
                    }
                }
                else
                {
                    // Zero bytes means the peer closed the connection. No further receive is
                    // issued, and the monitor loop reconnects.
                    CloseSocket();
                    return;
                }
                int byteLen = 0;
                while (true)
                {
                    // Fewer than four bytes cannot hold a length prefix, so a full-size receive is
                    // requested. This is also the exit after every buffered frame has been
                    // consumed, because bufferTemp is then empty.
                    if (bufferTemp.Length < 4)
                    {
                        ReceiveData(TCPBUFF_RCVSIZE);
                        return;
                    }
                    byte[] bByteLen = new byte[4];
                    Array.Copy(bufferTemp, 0, bByteLen, 0, 4);
                    // The prefix counts the marker byte plus the payload. A negative value passes
                    // the check below but fails when the array is allocated, and the catch then
                    // closes the socket.
                    byteLen = BitConverter.ToInt32(bByteLen, 0);
                    //验证数据均已接收完成
                    if ((bufferTemp.Length - 4) >= byteLen)
                    {
                        byte[] recDataBytes = new byte[byteLen];
                        Array.Copy(bufferTemp, 4, recDataBytes, 0, byteLen);
                        // Example with 14 bytes buffered and a prefix of 7: 10 >= 7, so bytes 4
                        // through 10 are parsed and the 3 leftover bytes become the new buffer.
                        // The next pass finds fewer than four bytes and receives again.
                        bool result = ParserPack(recDataBytes);
                        if (result)
                        {
                            //将已经解析的数据剔除
                            int other = bufferTemp.Length - byteLen - 4;
                            if (other != 0)
                            {
                                byte[] otherRecDataBytes = new byte[other];
                                Array.Copy(bufferTemp, byteLen + 4, otherRecDataBytes, 0, other);
                                bufferTemp = otherRecDataBytes;
                                otherRecDataBytes = null;
                            }
                            else
                            {
                                bufferTemp = new byte[0];
                            }
                        }
                        else
                        {
                            // A frame that ParserPack rejects, such as a zero-length one, discards
                            // the whole buffer, including any frames after it.
                            bufferTemp = new byte[0];
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Reached only through the break, so the current frame is incomplete and the
                // shortfall is positive. Example: 6 bytes buffered with a prefix of 7 gives 7 - 2
                // = 5, so exactly 5 more bytes are requested. Larger shortfalls are fetched 8192
                // bytes at a time.
                if ((byteLen - (bufferTemp.Length - 4)) > TCPBUFF_RCVSIZE)
                {
                    ReceiveData(TCPBUFF_RCVSIZE);
                }
                else
                {
                    ReceiveData(byteLen -(bufferTemp.Length-4));
                }
            }
            catch
            {
                CloseSocket();
            }
        }

        /// <summary>
        ///发送数据  
        /// </summary>
        /// <param name="revXml">完整数据</param>
        private void OnThreadSendData(string revXml)
        {
            try
            {
                // The lock lets only one receive-handler call run at a time on this instance. Both
                // type arguments are TCPCommandSocket whichever connection this is, and
                // ClientCommunication overwrites the settable one. Exceptions thrown by handlers
                // are swallowed here.
                lock (_lock)
                {
                    SocketTCPReceiveEventArgs receiveEventArgs = new SocketTCPReceiveEventArgs(SocketTransmissionType.TCPCommandSocket, SocketTransmissionType.TCPCommandSocket, revXml);
                    OnTCPSocketReceiveEvent(receiveEventArgs);
                }
            }
            catch { }
        }

        /// <summary>
        /// 发送处理数据
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTCPSocketReceiveEvent(SocketTCPReceiveEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            EventHandler<SocketTCPReceiveEventArgs> temp = SocketReceiveEvent;
            if (temp != null)
            {
                temp(this, e);
            }
        }
        /// <summary>
        /// 发送连接状态
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTCPSocketStatusEvent(SocketTCPStatusEventArgs e)
        {
            EventHandler<SocketTCPStatusEventArgs> temp = SocketTCPStatusEvent;
            if (temp != null)
            {
                temp(this, e);
            }
        }

        /// <summary>
        /// 关闭socket连接
        /// </summary>
        private void CloseSocket()
        {
            // Handles every error and forced drop. It clears the unparsed bytes, shuts down and
            // closes the socket only if it still reports connected, and then raises status 2.
            // SocketConnection stays set, so the monitor thread reconnects on its next pass.
            Console.WriteLine("Socket断开连接");
            try
            {
                bufferTemp = null;
                if ((socket != null) && (socket.Connected))
                {
                    socket.Shutdown(SocketShutdown.Both);
                    Thread.Sleep(10);
                    socket.Close();
                }

                SocketTCPStatusEventArgs connectionStatus = new SocketTCPStatusEventArgs(2);
                OnTCPSocketStatusEvent(connectionStatus);
            }
            catch { }
        }
        /// <summary>
        /// 关闭socket连接并终止新连接
        /// </summary>
        public void CloseTCPSocket()
        {
            try
            {
                // Clearing SocketConnection lets the monitor thread exit at its next loop check,
                // which can be up to one interval later. No status event is raised here. With the
                // field null, later Send and ReceiveData calls fail their null check and go to
                // CloseSocket.
                bufferTemp = null;
                SocketConnection = false;
                if ((socket != null) && (socket.Connected))
                {
                    socket.Shutdown(SocketShutdown.Both);
                    Thread.Sleep(100);
                    socket.Close();
                }
                socket = null;
            }
            catch { }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="bByte"></param>
        /// <returns></returns>
        private byte[] EncryptAlgorithm(byte[] bByte)
        {
            // Returns the same array it was given.
            return bByte;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="bEncryptByte"></param>
        /// <returns></returns>
        private byte[] DencryptAlgorithm(byte[] bEncryptByte)
        {
            // Each array here begins with a marker that names the next step. A 0 ends and returns
            // the rest; a 1 strips the marker and continues here; a 2 hands the rest to
            // DecompressionAlgorithm and then reads another marker from its result; any other
            // value returns null. No step changes the payload bytes. Example: input 00 41 00
            // returns 41 00. An empty array at any step throws, and ParserPack turns that into
            // false.
            int dncryptCommand = 1;
            int length = bEncryptByte.Length;
            byte[] decryptBytes = new byte[length];
            Array.Copy(bEncryptByte, 0, decryptBytes, 0, length);
            while (dncryptCommand != 0)
            {
                if (dncryptCommand == 1)
                {
                    byte[] bDncrypt = decryptBytes;
                    dncryptCommand = bDncrypt[0];
                    length = bDncrypt.Length;
                    decryptBytes = new byte[length - 1];
                    Array.Copy(bDncrypt, 1, decryptBytes, 0, length - 1);
                }
                else if (dncryptCommand == 2)
                {
                    byte[] bDncrypt = DecompressionAlgorithm(decryptBytes);
                    dncryptCommand = bDncrypt[0];
                    length = bDncrypt.Length;
                    decryptBytes = new byte[length - 1];
                    Array.Copy(bDncrypt, 1, decryptBytes, 0, length - 1);
                }
                else
                {
                    dncryptCommand = 0;
                    decryptBytes = null;
                }
            }
            return decryptBytes;
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="bByte"></param>
        /// <returns></returns>
        private byte[] CompressionAlgorithm(byte[] bByte)
        {
            return bByte;
        }
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="bCompressionByte"></param>
        /// <returns></returns>
        private byte[] DecompressionAlgorithm(byte[] bCompressionByte)
        {
            // Mirrors DencryptAlgorithm with the roles of 1 and 2 swapped: here a 2 strips a
            // marker in place and a 1 calls DencryptAlgorithm. The two methods call each other for
            // as many alternating markers as the data holds.
            int dncryptCommand = 2;
            int length = bCompressionByte.Length;
            byte[] decryptBytes = new byte[length];
            Array.Copy(bCompressionByte, 0, decryptBytes, 0, length);
            while (dncryptCommand != 0)
            {
                if (dncryptCommand == 1)
                {
                    byte[] bDncrypt = DencryptAlgorithm(decryptBytes);
                    dncryptCommand = bDncrypt[0];
                    length = bDncrypt.Length;
                    decryptBytes = new byte[length - 1];
                    Array.Copy(bDncrypt, 1, decryptBytes, 0, length - 1);
                }
                else if (dncryptCommand == 2)
                {
                    byte[] bDncrypt = decryptBytes;
                    dncryptCommand = bDncrypt[0];
                    length = bDncrypt.Length;
                    decryptBytes = new byte[length - 1];
                    Array.Copy(bDncrypt, 1, decryptBytes, 0, length - 1);
                }
                else
                {
                    dncryptCommand = 0;
                    decryptBytes = null;
                }
            }
            return decryptBytes;
        }

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="parserByte"></param>
        /// <returns></returns>
        private bool ParserPack(byte[] parserByte)
        {
            try
            {
                byte confByte = parserByte[0];//配置信息，标准规定为0x00；加密0x01；压缩0x02
                // Everything after the marker byte is the body. Marker 00 decodes it directly,
                // while 01 and 02 unwrap further markers first. Any other marker leaves revXml
                // empty, so the frame is consumed without an event.
                byte[] dncryptByte = new byte[parserByte.Length - 1];
                Array.Copy(parserByte, 1, dncryptByte, 0, parserByte.Length - 1);
                string revXml = string.Empty;
                if (confByte == 0x00)
                {
                    revXml = Encoding.Unicode.GetString(dncryptByte);
                }
                else if (confByte == 0x01)
                {
                    byte[] bEncrypt = DencryptAlgorithm(dncryptByte);
                    // A null result, caused by an unknown inner marker, raises no event, but the
                    // frame still counts as parsed.
                    if (bEncrypt != null)
                    {
                        revXml = Encoding.Unicode.GetString(bEncrypt);
                    }
                }
                else if (confByte == 0x02)
                {
                    byte[] bCompress = DecompressionAlgorithm(dncryptByte);
                    if (bCompress != null)
                    {
                        revXml = Encoding.Unicode.GetString(bCompress);
                    }
                }
                dncryptByte = null;
                // Only non-empty text counts as traffic. It resets the quiet-pass count and is
                // raised to subscribers on this receive callback thread.
                if (!string.IsNullOrEmpty(revXml))
                {
                    SocketRevCount = 0;
                    OnThreadSendData(revXml);
                }
                // True lets OnReceiveData remove just this frame. False comes from any exception
                // here, including those from the unwrap steps, and makes it drop all buffered
                // bytes. Handler exceptions are swallowed in OnThreadSendData, so they never reach
                // this catch.
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

   
}

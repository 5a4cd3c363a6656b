/*
 * A loopback test of ClientCommunication framing: a listener on port 0 takes whatever free port
 * the system gives, the client opens two connections to it, and a command turned to XML by
 * ResolveXml is sent. The test reads the raw frame from whichever socket got it, checks its layout
 * and parsed content, then writes the same bytes back to check that the client's receive event
 * delivers them as one message. ReadFrame and ReadExactly do the polling and the complete reads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BusinessCenter;
using DrareRio;
using Xunit;

namespace Tests
{
    public class BaseLibraryTests
    {
        [Fact]
        public void CommandCrossesLoopbackAndParsesBack()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string received = null;
            ManualResetEvent got = new ManualResetEvent(false);
            ManualResetEvent connected = new ManualResetEvent(false);
            // The port comes from the listener's LocalEndpoint, because port 0 is only resolved to
            // a real port once Start has run.
            ClientCommunication client = new ClientCommunication("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 3);
            client.SocketReceiveEvent += (s, e) => { received = e.Message; got.Set(); };
            client.CommandSocketStatusEvent += (s, e) => { if (e.SocketStatus == 0) connected.Set(); };
            try
            {
                // The client opens two connections, and both must be accepted before the connected
                // status is awaited; which one carries commands is learned later from ReadFrame.
                TcpClient[] sockets = { listener.AcceptTcpClient(), listener.AcceptTcpClient() };
                Assert.True(connected.WaitOne(5000));
                CommandParam command = new CommandParam("Group List Request");
                command.SetCommandGUID("{11111111-2222-3333-4444-555555555555}");
                command.AddProperty("Alias", "North");
                client.Send(new ResolveXml().CommandToXml(command), SocketTransmissionType.Command);

                TcpClient commandSocket;
                byte[] frame = ReadFrame(sockets, out commandSocket);
                // The 4-byte length prefix counts everything after itself, the config byte plus
                // the text, so it equals the frame length minus 4.
                Assert.Equal(frame.Length - 4, BitConverter.ToInt32(frame, 0));
                Assert.Equal(0, frame[4]);
                // The text is UTF-16 from offset 5, after the header and the config byte; trailing
                // NUL characters are trimmed before the XML is parsed.
                IParam parsed = new ResolveXml().XmlToCommand(Encoding.Unicode.GetString(frame, 5, frame.Length - 5).TrimEnd('\0'));
                Assert.Equal("Group List Request", parsed.GetCommandName());
                Assert.Equal("North", parsed.GetPropertyValue("Alias"));

                // the same frame sent back reaches the client as one message
                commandSocket.GetStream().Write(frame, 0, frame.Length);
                Assert.True(got.WaitOne(5000));
                Assert.Equal("North", new ResolveXml().XmlToCommand(received).GetPropertyValue("Alias"));
            }
            finally
            {
                // The finally block closes the client and stops the listener even when an
                // assertion or timeout throws.
                client.CloseClientCommunication();
                listener.Stop();
            }
        }

        /// <summary>
        /// Reads the next frame (length, config byte, text) from whichever socket has one.
        /// </summary>
        internal static byte[] ReadFrame(TcpClient[] sockets, out TcpClient from)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < until)
            {
                foreach (TcpClient c in sockets)
                {
                    // Four available bytes mean the length header is there; the body may still be
                    // arriving, so ReadExactly blocks until all of it is read.
                    if (c.Available >= 4)
                    {
                        byte[] head = ReadExactly(c.GetStream(), 4);
                        byte[] body = ReadExactly(c.GetStream(), BitConverter.ToInt32(head, 0));
                        byte[] frame = new byte[4 + body.Length];
                        head.CopyTo(frame, 0);
                        body.CopyTo(frame, 4);
                        from = c;
                        return frame;
                    }
                }
                Thread.Sleep(20);
            }
            // This is reached after 10 seconds of polling at 20 ms steps with no socket holding a
            // header.
            throw new TimeoutException("no frame");
        }

        private static byte[] ReadExactly(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int off = 0; off < n;)
            {
                // Read may return fewer bytes than asked, so the offset advances by the count
                // actually read until n bytes are filled.
                off += s.Read(b, off, n - off);
            }
            return b;
        }
    }
}

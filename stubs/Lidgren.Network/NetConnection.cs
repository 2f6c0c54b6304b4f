// Replaces Lidgren.Network's connection, written from its callers: the message handlers of src/ are
// given the connection a message came in on, and NetworkSystem (src/Network) and the stand-in game
// server (stubs/servers/GameServer) send and receive their frames through it. Here it is one TCP
// socket (on loopback in every run), read on a background thread.
// A frame is a 4-byte little-endian length of what follows, a 2-byte little-endian opcode, then the
// message body.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    public class NetConnection
    {
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private readonly object m_SendLock = new object();
        // Frames sent before the socket is connected go out as soon as it is.
        private readonly List<byte[]> m_Pending = new List<byte[]>();
        private readonly ConcurrentQueue<KeyValuePair<ushort, byte[]>> m_Received = new ConcurrentQueue<KeyValuePair<ushort, byte[]>>();
        private volatile bool m_Connected;
        private volatile bool m_Closed;

        public string RemoteEndPoint { get; private set; }

        /// <summary>
        /// The reason the connection ended (or failed to start); null while it is open.
        /// </summary>
        public string CloseReason { get; private set; }

        public bool IsConnected { get { return m_Connected && !m_Closed; } }

        public bool IsClosed { get { return m_Closed; } }

        /// <summary>
        /// An outgoing connection: connects to host:port and reads frames, both on a background thread.
        /// </summary>
        public NetConnection(string host, int port)
        {
            RemoteEndPoint = host + ":" + port;
            Thread thread = new Thread(() =>
            {
                try
                {
                    TcpClient client = new TcpClient();
                    client.NoDelay = true;
                    client.Connect(host, port);
                    Open(client);
                }
                catch (Exception e)
                {
                    Close(e.Message);
                    return;
                }
                ReadLoop();
            });
            thread.IsBackground = true;
            thread.Name = "NetConnection " + RemoteEndPoint;
            thread.Start();
        }

        /// <summary>
        /// An accepted connection: reads frames from the socket on a background thread.
        /// </summary>
        public NetConnection(TcpClient client)
        {
            RemoteEndPoint = client.Client.RemoteEndPoint.ToString();
            client.NoDelay = true;
            Open(client);
            Thread thread = new Thread(ReadLoop);
            thread.IsBackground = true;
            thread.Name = "NetConnection " + RemoteEndPoint;
            thread.Start();
        }

        private void Open(TcpClient client)
        {
            lock (m_SendLock)
            {
                m_Client = client;
                m_Stream = client.GetStream();
                if (m_Closed)
                {
                    client.Close();
                    return;
                }
                foreach (byte[] frame in m_Pending)
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
                m_Pending.Clear();
                m_Connected = true;
            }
        }

        private void ReadLoop()
        {
            try
            {
                byte[] head = new byte[4];
                while (!m_Closed)
                {
                    if (!ReadFully(head, 4))
                    {
                        Close("closed by the other side");
                        return;
                    }
                    int length = BinaryPrimitives.ReadInt32LittleEndian(head);
                    if (length < 2)
                    {
                        Close("bad frame length " + length);
                        return;
                    }
                    byte[] frame = new byte[length];
                    if (!ReadFully(frame, length))
                    {
                        Close("closed by the other side");
                        return;
                    }
                    ushort opcode = BinaryPrimitives.ReadUInt16LittleEndian(frame);
                    byte[] body = new byte[length - 2];
                    Buffer.BlockCopy(frame, 2, body, 0, body.Length);
                    m_Received.Enqueue(new KeyValuePair<ushort, byte[]>(opcode, body));
                }
            }
            catch (Exception e)
            {
                Close(e.Message);
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = m_Stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Sends one frame. Before the socket is connected the frame waits for it; after the
        /// connection has closed it is dropped.
        /// </summary>
        public void Send(ushort opcode, byte[] body)
        {
            byte[] frame = new byte[6 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, 2 + body.Length);
            BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(frame, 4, 2), opcode);
            Buffer.BlockCopy(body, 0, frame, 6, body.Length);
            lock (m_SendLock)
            {
                if (m_Closed)
                {
                    return;
                }
                if (m_Stream == null)
                {
                    m_Pending.Add(frame);
                    return;
                }
                try
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    Close(e.Message);
                }
            }
        }

        /// <summary>
        /// Takes the oldest received frame, if any.
        /// </summary>
        public bool TryReceive(out ushort opcode, out byte[] body)
        {
            KeyValuePair<ushort, byte[]> frame;
            if (m_Received.TryDequeue(out frame))
            {
                opcode = frame.Key;
                body = frame.Value;
                return true;
            }
            opcode = 0;
            body = null;
            return false;
        }

        public void Disconnect()
        {
            Close("disconnected");
        }

        private void Close(string reason)
        {
            if (m_Closed)
            {
                return;
            }
            CloseReason = reason;
            m_Closed = true;
            m_Connected = false;
            TcpClient client = m_Client;
            if (client != null)
            {
                client.Close();
            }
        }
    }
}

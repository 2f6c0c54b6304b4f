using System;
using System.Collections.Generic;
using System.IO;
using Lidgren.Network;
using ProtoBuf;
using UnityEngine;
using ixlavo.hotfix;

namespace Shark
{
    /// <summary>
    /// The client's connection to the game server. A message goes out as its opcode (from the
    /// [Message] map that MessageInit builds) and its protobuf body; received messages wait on the
    /// connection until Update hands each one, on the main thread, to the handlers of its type
    /// (MessageHandlerTable).
    /// </summary>
    public class NetworkSystem
    {
        /// <summary>
        /// The measured round trip of the last ping, in milliseconds.
        /// </summary>
        public class PingRecord
        {
            public float m_Ping;
        }

        // A ping goes out this often while logged in; its pong sets the ping and the server time.
        private const long PingIntervalMs = 5000;

        private static NetworkSystem m_Instance;
        public static NetworkSystem Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new NetworkSystem();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// The opcode/type map, built once by RunHotFix.Start.
        /// </summary>
        public MessageInit Messages { get; set; }

        public string Session;
        public bool IsLogin;
        /// <summary>
        /// Set by the login screen once it has sent the login request on the current connection.
        /// </summary>
        public bool IsSendLogin;
        /// <summary>
        /// While false (a scene is being switched) received messages wait and are not handled.
        /// </summary>
        public bool CanProcessMsg = true;
        /// <summary>
        /// 1 while the client is moved onto a guest server, 0 on its own server.
        /// </summary>
        public int m_GuestType;
        public PingRecord PingRec = new PingRecord();

        private NetConnection m_Connection;
        private readonly Dictionary<Type, List<Action<object, NetConnection>>> m_Handlers = new Dictionary<Type, List<Action<object, NetConnection>>>();
        // The player's own server, to come back to from a guest server.
        private string m_MainIp;
        private int m_MainPort;
        private string m_MainSession;
        private double m_ServerTimeOffset;
        private long m_NextPingTime;
        private bool m_ClosedLogged;

        private NetworkSystem()
        {
            MessageHandlerTable.Fill((type, handler) =>
            {
                List<Action<object, NetConnection>> list;
                if (!m_Handlers.TryGetValue(type, out list))
                {
                    list = new List<Action<object, NetConnection>>();
                    m_Handlers.Add(type, list);
                }
                list.Add(handler);
            });
        }

        public bool IsConnected
        {
            get { return m_Connection != null && m_Connection.IsConnected; }
        }

        /// <summary>
        /// Connects to the player's own server. The login screen sends the login request once
        /// IsConnected turns true.
        /// </summary>
        public void ConnectServer(string ip, int port)
        {
            m_MainIp = ip;
            m_MainPort = port;
            m_GuestType = 0;
            IsLogin = false;
            IsSendLogin = false;
            Connect(ip, port);
        }

        private void Connect(string ip, int port)
        {
            if (m_Connection != null)
            {
                m_Connection.Disconnect();
            }
            Debug.Log("NetworkSystem: connecting to " + ip + ":" + port);
            m_Connection = new NetConnection(ip, port);
            m_NextPingTime = 0;
            m_ClosedLogged = false;
        }

        public bool SendMessage(object msg)
        {
            if (m_Connection == null || msg == null)
            {
                return false;
            }
            ushort opcode = Messages.GetOpcode(msg.GetType());
            if (opcode == 0)
            {
                Debug.LogError("NetworkSystem: no opcode for " + msg.GetType().FullName);
                return false;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, msg);
                m_Connection.Send(opcode, stream.ToArray());
            }
            // Queued before the socket connects counts as sent; a closed connection drops it.
            return !m_Connection.IsClosed;
        }

        /// <summary>
        /// Enters the game with the chosen character. CG_SelectChar carries the guid alone; the
        /// callers keep name and level themselves.
        /// </summary>
        public void SelectRole(string name, long guid, int level)
        {
            CG_SelectChar msg = new CG_SelectChar();
            msg.SelectCharGuid = guid;
            SendMessage(msg);
        }

        /// <summary>
        /// Moves onto the guest server that GC_SwitchServer names, showing it the player's own
        /// session and the one the guest server handed out.
        /// </summary>
        public void SwitchToGuestServer(string ip, int port, string hostSession)
        {
            if (m_GuestType == 0)
            {
                m_MainSession = Session;
            }
            m_GuestType = 1;
            Connect(ip, port);
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_SwitchServer msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SwitchServer();
            msg.GuestSession = m_MainSession;
            msg.HostSession = hostSession;
            SendMessage(msg);
        }

        /// <summary>
        /// Goes back from a guest server to the player's own server and resumes the session there.
        /// </summary>
        public void ConnectBackServer()
        {
            Connect(m_MainIp, m_MainPort);
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectWithSession msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectWithSession();
            msg.Session = m_MainSession;
            SendMessage(msg);
        }

        public bool IsLeaveMainServer()
        {
            return m_GuestType != 0;
        }

        /// <summary>
        /// Drops the connection and the login state, as before the login screen connects.
        /// </summary>
        public void Reset()
        {
            if (m_Connection != null)
            {
                m_Connection.Disconnect();
                m_Connection = null;
            }
            Session = null;
            IsLogin = false;
            IsSendLogin = false;
            CanProcessMsg = true;
            m_GuestType = 0;
        }

        /// <summary>
        /// Server time in milliseconds (DateTime ticks / 10000), from the local clock and the
        /// offset that the last pong measured.
        /// </summary>
        public double GetServerTime()
        {
            return ServerTimeHelper.CurLocalTime + m_ServerTimeOffset;
        }

        public void OnPong(long sendPingTime, long sendPongTime)
        {
            long now = ServerTimeHelper.CurLocalTime;
            PingRec.m_Ping = now - sendPingTime;
            // The server wrote its time half a round trip ago.
            m_ServerTimeOffset = sendPongTime + PingRec.m_Ping / 2.0 - now;
        }

        /// <summary>
        /// Called each frame by GameManager.Update: pings while logged in and hands the received
        /// messages to their handlers.
        /// </summary>
        public void Update()
        {
            if (m_Connection == null)
            {
                return;
            }
            if (IsLogin && m_Connection.IsConnected && ServerTimeHelper.CurLocalTime >= m_NextPingTime)
            {
                m_NextPingTime = ServerTimeHelper.CurLocalTime + PingIntervalMs;
                Msg_Ping ping = new Msg_Ping();
                ping.send_ping_time = ServerTimeHelper.CurLocalTime;
                SendMessage(ping);
            }
            // A handler may stop processing (scene switch) or replace the connection.
            NetConnection conn = m_Connection;
            ushort opcode;
            byte[] body;
            while (CanProcessMsg && conn == m_Connection && conn.TryReceive(out opcode, out body))
            {
                Dispatch(opcode, body, conn);
            }
            if (conn == m_Connection && conn.IsClosed && !m_ClosedLogged)
            {
                m_ClosedLogged = true;
                Debug.Log("NetworkSystem: connection to " + conn.RemoteEndPoint + " ended: " + conn.CloseReason);
            }
        }

        private void Dispatch(ushort opcode, byte[] body, NetConnection conn)
        {
            Type type = Messages.GetType(opcode);
            if (type == null)
            {
                Debug.LogError("NetworkSystem: unknown opcode " + opcode);
                return;
            }
            object msg;
            using (MemoryStream stream = new MemoryStream(body))
            {
                msg = Serializer.NonGeneric.Deserialize(type, stream);
            }
            List<Action<object, NetConnection>> handlers;
            if (!m_Handlers.TryGetValue(type, out handlers))
            {
                Debug.LogWarning("NetworkSystem: no handler for " + type.FullName);
                return;
            }
            for (int i = 0; i < handlers.Count; i++)
            {
                try
                {
                    handlers[i](msg, conn);
                }
                catch (Exception e)
                {
                    Debug.LogError("NetworkSystem: handler of " + type.FullName + " failed: " + e);
                }
            }
        }
    }
}

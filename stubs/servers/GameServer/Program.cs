// Stands in for the game server. It listens on 127.0.0.1, takes the client's connections, writes
// every message it receives (opcode, type, fields) to its log, and sends to each connection the
// messages of a script file, built with the project's own message classes. It has no game rules
// and answers nothing that the script does not say.
//
// Settings (an argument wins over its environment variable):
//   --port N       GAME_SERVER_PORT     port to listen on (default 17001)
//   --script FILE  GAME_SERVER_SCRIPT   script played to each connection (none: only logs)
//   --log FILE     GAME_SERVER_LOG      log file (default standard output)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lidgren.Network;
using ixlavo.hotfix;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultPort = 17001;

        private static readonly object s_LogLock = new object();
        private static TextWriter s_Log = Console.Out;

        public static int Main(string[] args)
        {
            string portText = Setting(args, "--port", "GAME_SERVER_PORT");
            string scriptFile = Setting(args, "--script", "GAME_SERVER_SCRIPT");
            string logFile = Setting(args, "--log", "GAME_SERVER_LOG");

            int port = DefaultPort;
            if (portText != null && !int.TryParse(portText, out port))
            {
                Console.Error.WriteLine("GameServer: bad port '" + portText + "'");
                return 2;
            }
            if (logFile != null)
            {
                StreamWriter writer = new StreamWriter(logFile, false);
                writer.AutoFlush = true;
                s_Log = writer;
            }

            MessageInit messages = new MessageInit();
            messages.Awake();
            MessageScript script;
            try
            {
                script = scriptFile != null ? MessageScript.Load(scriptFile, messages) : new MessageScript();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                return 2;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log("listening 127.0.0.1:" + port + (scriptFile != null ? " script " + scriptFile : ""));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                NetConnection conn = new NetConnection(client);
                Thread thread = new Thread(() => Serve(conn, script, messages));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static string Setting(string[] args, string name, string variable)
        {
            int i = Array.IndexOf(args, name);
            if (i >= 0 && i + 1 < args.Length)
            {
                return args[i + 1];
            }
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Plays the script to one connection and logs what it sends, until it closes.
        /// </summary>
        private static void Serve(NetConnection conn, MessageScript script, MessageInit messages)
        {
            string who = conn.RemoteEndPoint;
            Log("connected " + who);
            // Types received since the last wait line was met.
            List<Type> received = new List<Type>();
            int step = 0;
            while (true)
            {
                ushort opcode;
                byte[] body;
                bool any = false;
                while (conn.TryReceive(out opcode, out body))
                {
                    any = true;
                    Type type = messages.GetType(opcode);
                    Log("recv " + who + " " + MessageText.Describe(opcode, type, body));
                    received.Add(type);
                }
                while (step < script.Steps.Count)
                {
                    MessageScript.Step s = script.Steps[step];
                    if (s.WaitFor != null)
                    {
                        int at = received.IndexOf(s.WaitFor);
                        if (at < 0)
                        {
                            break;
                        }
                        received.RemoveRange(0, at + 1);
                    }
                    else
                    {
                        object msg = s.Build();
                        ushort sendOpcode = messages.GetOpcode(msg.GetType());
                        conn.Send(sendOpcode, MessageText.Serialize(msg));
                        Log("send " + who + " " + MessageText.Describe(sendOpcode, msg));
                    }
                    step++;
                }
                if (conn.IsClosed && !any)
                {
                    Log("closed " + who + ": " + conn.CloseReason);
                    return;
                }
                if (!any)
                {
                    Thread.Sleep(5);
                }
            }
        }

        private static void Log(string line)
        {
            lock (s_LogLock)
            {
                s_Log.WriteLine(line);
                s_Log.Flush();
            }
        }
    }
}

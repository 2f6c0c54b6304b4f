using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ixlavo.hotfix;
using Shark;
using Xunit;

/// <summary>
/// NetworkSystem against the stand-in game server (stubs/servers/GameServer), run as a process on
/// a free loopback port with its log in a temporary file.
/// </summary>
public class NetworkTests : IDisposable
{
    private Process m_Server;
    private string m_Dir = Path.Combine(Path.GetTempPath(), "nettest-" + Guid.NewGuid().ToString("N"));
    private string m_Log;
    private int m_Port;

    public NetworkTests()
    {
        Directory.CreateDirectory(m_Dir);
        m_Log = Path.Combine(m_Dir, "server.log");
        if (NetworkSystem.Instance.Messages == null)
        {
            NetworkSystem.Instance.Messages = new MessageInit();
            NetworkSystem.Instance.Messages.Awake();
        }
        NetworkSystem.Instance.Reset();
    }

    public void Dispose()
    {
        NetworkSystem.Instance.Reset();
        if (m_Server != null && !m_Server.HasExited)
        {
            m_Server.Kill();
            m_Server.WaitForExit();
        }
        Directory.Delete(m_Dir, true);
    }

    private void StartServer(string script)
    {
        string scriptFile = Path.Combine(m_Dir, "script.txt");
        File.WriteAllText(scriptFile, script);
        m_Port = StartTests.FreePort();
        m_Server = StartTests.StartGameServer(m_Port, scriptFile, m_Log);
        Assert.True(Until(() => ReadLog().Contains("listening")), "server did not start");
    }

    private string ReadLog()
    {
        try
        {
            using (FileStream stream = new FileStream(m_Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return new StreamReader(stream).ReadToEnd();
            }
        }
        catch (IOException)
        {
            return "";
        }
    }

    /// <summary>
    /// Runs the client's frames until the condition holds (or 10 s pass).
    /// </summary>
    private static bool Until(Func<bool> done)
    {
        for (int i = 0; i < 500; i++)
        {
            NetworkSystem.Instance.Update();
            if (done())
            {
                return true;
            }
            Thread.Sleep(20);
        }
        return false;
    }

    private void ConnectAndLogin()
    {
        NetworkSystem.Instance.ConnectServer("127.0.0.1", m_Port);
        Assert.True(Until(() => NetworkSystem.Instance.IsConnected));
        Msg_CS_Ask_Login login = new Msg_CS_Ask_Login();
        login.strAccount = "tester";
        login.channelId = 7;
        NetworkSystem.Instance.SendMessage(login);
    }

    [Fact]
    public void ClientMessagesArriveAtTheServerAsTheirTypeWithTheirFields()
    {
        StartServer("");
        ConnectAndLogin();
        NetworkSystem.Instance.SelectRole("Li", 4200000000L, 3);

        Assert.True(Until(() => ReadLog().Contains("type=Shark.CG_SelectChar")), ReadLog());
        string log = ReadLog();
        Assert.Contains("opcode=3 type=Shark.Msg_CS_Ask_Login strAccount=\"tester\" sessionId=null channelId=7 ", log);
        Assert.Contains("opcode=11 type=Shark.CG_SelectChar SelectCharGuid=4200000000", log);
    }

    // A server message waits while processing is paused, then reaches its handler:
    // GCLoginRetHandler keeps the session and marks the client logged in.
    [Fact]
    public void MessagesWaitWhileProcessingIsPaused()
    {
        StartServer("wait Msg_CS_Ask_Login\nGC_LOGIN_RET result=0 session=S-2\n");
        ConnectAndLogin();
        NetworkSystem.Instance.CanProcessMsg = false;

        Assert.True(Until(() => ReadLog().Contains("type=Shark.GC_LOGIN_RET")));
        for (int i = 0; i < 25; i++)
        {
            NetworkSystem.Instance.Update();
            Thread.Sleep(20);
        }
        Assert.False(NetworkSystem.Instance.IsLogin);

        NetworkSystem.Instance.CanProcessMsg = true;
        Assert.True(Until(() => NetworkSystem.Instance.IsLogin));
        Assert.Equal("S-2", NetworkSystem.Instance.Session);
    }

    // A ladder match found (GC_LadderMatch_Ret, OptType Success) is accepted at once: the answer
    // carries the match's guest session and says it accepts (OptType Success).
    [Fact]
    public void AFoundLadderMatchIsAcceptedWithItsSession()
    {
        StartServer("wait Msg_CS_Ask_Login\nGC_LadderMatch_Ret OptType=1 GuestSession=g7\n");
        ConnectAndLogin();

        Assert.True(Until(() => ReadLog().Contains("CG_LadderMatch_Ask")), ReadLog());
        Assert.Contains(".CG_LadderMatch_Ask OptType=1 GuestSession=\"g7\"", ReadLog());
    }
}

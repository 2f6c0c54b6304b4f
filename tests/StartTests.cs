using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartTests
{
    // Runs the start-up as the host does (first scene, frame loop) against a stand-in CDN whose
    // server list names a server found nowhere else, until the login screen shows its server.
    [Fact]
    public void StartUpShowsTheCdnServerOnTheLoginScreen()
    {
        string dir = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
        string www = WriteCdnFiles(dir, "3\tCdn Server Three\t127.0.0.1\t17001\t-1\t3\t0\t1");

        int cdnPort = FreePort();
        using (StandInCdn.CdnServer cdn = new StandInCdn.CdnServer(www, cdnPort, ApiHost(cdnPort)))
        {
            cdn.Start();
            Environment.SetEnvironmentVariable("GAME_CDN_URL", cdn.BaseUrl);
            Environment.SetEnvironmentVariable("GAME_API_HOST", ApiHost(cdnPort));
            Environment.SetEnvironmentVariable("GAME_PLAYER_DIR", dir);
            PlayerLoop.Paced = false;
            GameHost.FirstScene.Load();

            SelectedServerInfo server = null;
            Stopwatch clock = Stopwatch.StartNew();
            while (server == null && clock.Elapsed < TimeSpan.FromSeconds(60))
            {
                PlayerLoop.RunFrame();
                if (ComponetFactory.allShowComponents != null)
                {
                    server = ComponetFactory.allShowComponents.Values.SelectMany(d => d.Values).OfType<SelectedServerInfo>().FirstOrDefault();
                }
            }

            Assert.NotNull(server);
            Assert.Equal("Cdn Server Three", server.m_nameLabel.text);
            // The run's components leave the process-wide timer manager, which later tests drive.
            TimerManager.Inst.allComps.Clear();
        }
    }

    // Runs the host as a player would (its own process, input script) against a stand-in CDN and
    // the stand-in game server playing the shipped enter-world script: the login click sends the
    // account the player saved, the role-select screen lists the character the server sent, and
    // its enter-game click selects that character and leaves role select for the world.
    [Fact]
    public void LoginClickSendsTheAccountAndRoleSelectListsTheServersCharacter()
    {
        string dir = Path.Combine(Path.GetTempPath(), "enter-world-test-" + Guid.NewGuid().ToString("N"));
        int serverPort = FreePort();
        string www = WriteCdnFiles(dir, "1\tTest Server\t127.0.0.1\t" + serverPort + "\t-1\t1\t0\t1");
        File.WriteAllText(Path.Combine(dir, "input.txt"), "wait 10\nclick UI Root/BaseUIRoot/LoginUI/m_lstUIButton_3\nwait 5\ndump\n"
            + "click UI Root/BaseUIRoot/SelectRoleRoot/m_lstUIButton_0\nwait 10\ndump\nquit\n");

        string serverLog = Path.Combine(dir, "server.log");
        Process server = StartGameServer(serverPort, Path.Combine(Root(), "stubs/servers/GameServer/scripts/enter-world.txt"), serverLog);
        try
        {
            int cdnPort = FreePort();
            using (StandInCdn.CdnServer cdn = new StandInCdn.CdnServer(www, cdnPort, ApiHost(cdnPort)))
            {
                cdn.Start();
                ProcessStartInfo host = new ProcessStartInfo("dotnet", "\"" + Build("host", "Host.dll") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                host.Environment["GAME_CDN_URL"] = cdn.BaseUrl;
                host.Environment["GAME_API_HOST"] = ApiHost(cdnPort);
                host.Environment["GAME_PLAYER_DIR"] = dir;
                host.Environment["GAME_PREFS_FILE"] = Path.Combine(dir, "prefs.txt");
                host.Environment["GAME_INPUT_SCRIPT"] = Path.Combine(dir, "input.txt");
                host.Environment["GAME_SCREEN_DUMP"] = Path.Combine(dir, "screen.txt");
                using (Process run = Process.Start(host))
                {
                    string output = run.StandardOutput.ReadToEndAsync().Result;
                    Assert.True(run.WaitForExit(120000), output);
                }
            }
        }
        finally
        {
            server.Kill();
            server.WaitForExit();
        }

        string account = File.ReadAllLines(Path.Combine(dir, "prefs.txt")).Select(l => l.Split('\t'))
            .Single(parts => parts[0] == "LastAccount")[2];
        Assert.NotEqual("", account);
        Assert.Contains("type=Shark.Msg_CS_Ask_Login strAccount=\"" + account + "\" ", File.ReadAllText(serverLog));
        string[] screens = File.ReadAllText(Path.Combine(dir, "screen.txt")).Split("--- screen");
        Assert.Contains("UI Root/BaseUIRoot/SelectRoleRoot/SelectRoleUI/Left/RoleList/Role_1/NameLabel  text=\"LiLei\"", screens[1]);
        Assert.Contains("type=Shark.CG_SelectChar SelectCharGuid=1001", File.ReadAllText(serverLog));
        Assert.Contains("\nMainPlayer\n", screens[2]);
        Assert.DoesNotContain("SelectRoleRoot", screens[2]);
        Directory.Delete(dir, true);
    }

    // Job 42: the stand-in CDN answers as the game's web services at the run's own GAME_API_HOST:
    // signed in, the server list opens on the page of the account's characters (its accountinfo:
    // LiLei, 30), and in the world the settings' account tab's notice button shows the system notice.
    [Fact]
    public void WebServicesListTheAccountsCharactersAndShowTheSystemNotice()
    {
        JobRun run = JobRun.Start("42-web-services");
        Assert.Empty(run.Exceptions);
        Assert.Contains("LoginUI/m_lstGameObj_3/m_lstGameObj_6/m_lstGameObj_5  text=\"LiLei\"", run.Screens[0]);
        Assert.Contains("LoginUI/m_lstGameObj_3/m_lstGameObj_6/m_lstGameObj_6  text=\" Lv.30\"", run.Screens[0]);
        Assert.Contains("PlacardUI/m_lstGameObj_5  text=\"System notice\"", run.Screens[1]);
        Assert.Contains("SelectCharGuid=1001", run.Received("CG_SelectChar").Single());
    }

    // Ports handed out in this process: a released probe port can come back to a job run beside
    // this one before either listens on it, so none is handed out twice.
    private static readonly System.Collections.Generic.HashSet<int> s_GivenPorts = new System.Collections.Generic.HashSet<int>();

    internal static int FreePort()
    {
        lock (s_GivenPorts)
        {
            int port;
            do
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            } while (!s_GivenPorts.Add(port));
            return port;
        }
    }

    // The host of the game's web services (GAME_API_HOST) for a run whose stand-in CDN holds port:
    // a loopback address of its own, 127.0.X.Y from the port, so runs side by side never meet.
    internal static string ApiHost(int port)
    {
        return "127.0." + port / 256 % 256 + "." + port % 256;
    }

    // The repository's root: the folder above this build that holds Game.sln.
    internal static string Root()
    {
        DirectoryInfo root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "Game.sln")))
        {
            root = root.Parent;
        }
        return root.FullName;
    }

    // A program's build, beside this one: <root>/<program folder>/bin/<config>/<tfm>/<dll>.
    internal static string Build(string folder, string dll)
    {
        DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));
        return Path.Combine(Root(), folder, "bin", bin.Parent.Name, bin.Name, dll);
    }

    // The stand-in game server as a process on port, playing script and logging to log.
    internal static Process StartGameServer(int port, string script, string log)
    {
        return Process.Start(new ProcessStartInfo("dotnet", "\"" + Build("stubs/servers/GameServer", "GameServer.dll")
            + "\" --port " + port + " --script \"" + script + "\" --log \"" + log + "\"") { UseShellExecute = false });
    }

    // The CDN files the start-up downloads, under dir/www, with one row in the server list; returns dir/www.
    private static string WriteCdnFiles(string dir, string serverRow)
    {
        string www = Path.Combine(dir, "www", "Formal", "hun");
        Directory.CreateDirectory(www);
        File.WriteAllText(Path.Combine(www, "VersionInfo.txt"), "1.0.0\n");
        File.WriteAllText(Path.Combine(www, "UpdateInfo.txt"), "");
        File.WriteAllText(Path.Combine(www, "ServerList.txt"),
            "id\tServerName\tIp\tPort\tServerStartTime\tWorldId\tServerState\tIsTuiJian\n" + serverRow + "\n");
        File.WriteAllText(Path.Combine(www, "PlacardInfo.txt"), "ID\tName\tRightTitle\tContent\tSignatureName\tSignatureDate\tSignatureVisible\n");
        return Path.Combine(dir, "www");
    }
}

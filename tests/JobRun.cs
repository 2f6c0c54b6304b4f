using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// One job run as a player runs it, from the program's start: the stand-in CDN serves the
/// project's files (with its server list pointed at this run's game server), the stand-in game
/// server plays stubs/servers/GameServer/scripts/NAME.txt, and the host plays host/jobs/NAME.txt.
/// Keeps the client's log (with its screen dumps) and the server's log for the test to read.
/// </summary>
internal sealed class JobRun
{
    public string HostLog { get; private set; }
    public string ServerLog { get; private set; }
    // the player's PlayerPrefs file as the run left it (empty if the run wrote none)
    public string PlayerPrefs { get; private set; }

    // the screen dumps of the run, in order
    public string[] Screens
    {
        get { return HostLog.Split("--- screen").Skip(1).ToArray(); }
    }

    // the exceptions the client logged
    public string[] Exceptions
    {
        get { return HostLog.Split('\n').Where(l => l.StartsWith("[Exception]")).ToArray(); }
    }

    // the messages of one type that the server received, each line as its log writes it
    public string[] Received(string type)
    {
        Regex line = new Regex("^recv .*type=[A-Za-z_.]*[.]" + type + "( |$)");
        return ServerLog.Split('\n').Where(l => line.IsMatch(l)).ToArray();
    }

    /// <summary>
    /// Runs job NAME; serverList, if given, replaces the rows of the CDN's server list (the port
    /// 17001 in them is this run's game server).
    /// </summary>
    public static JobRun Start(string name, string serverList = null)
    {
        string dir = Path.Combine(Path.GetTempPath(), "job-" + name + "-" + Guid.NewGuid().ToString("N"));
        string www = Path.Combine(dir, "www");
        int serverPort = StartTests.FreePort();
        CopyFolder(Path.Combine(StartTests.Root(), "stubs/servers/Cdn/www"), www);
        string list = Path.Combine(www, "Formal", "hun", "ServerList.txt");
        if (serverList != null)
        {
            File.WriteAllText(list, File.ReadLines(list).First() + "\n" + serverList + "\n");
        }
        File.WriteAllText(list, File.ReadAllText(list).Replace("17001", serverPort.ToString()));

        JobRun run = new JobRun();
        string serverLog = Path.Combine(dir, "server.log");
        Process server = StartTests.StartGameServer(serverPort,
            Path.Combine(StartTests.Root(), "stubs/servers/GameServer/scripts", name + ".txt"), serverLog);
        try
        {
            int cdnPort = StartTests.FreePort();
            using (StandInCdn.CdnServer cdn = new StandInCdn.CdnServer(www, cdnPort, StartTests.ApiHost(cdnPort)))
            {
                cdn.Start();
                ProcessStartInfo host = new ProcessStartInfo("dotnet", "\"" + StartTests.Build("host", "Host.dll") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                host.Environment["GAME_CDN_URL"] = cdn.BaseUrl;
                host.Environment["GAME_API_HOST"] = StartTests.ApiHost(cdnPort);
                host.Environment["GAME_PLAYER_DIR"] = Path.Combine(dir, "player");
                host.Environment["GAME_INPUT_SCRIPT"] = Path.Combine(StartTests.Root(), "host/jobs", name + ".txt");
                using (Process p = Process.Start(host))
                {
                    run.HostLog = p.StandardOutput.ReadToEndAsync().Result;
                    if (!p.WaitForExit(480000))
                    {
                        p.Kill();
                    }
                }
            }
        }
        finally
        {
            server.Kill();
            server.WaitForExit();
        }
        run.ServerLog = File.ReadAllText(serverLog);
        string prefs = Path.Combine(dir, "player", "PersistentData", "PlayerPrefs.txt");
        run.PlayerPrefs = File.Exists(prefs) ? File.ReadAllText(prefs) : "";
        Directory.Delete(dir, true);
        return run;
    }

    private static void CopyFolder(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
    }
}

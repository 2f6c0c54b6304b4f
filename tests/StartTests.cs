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
        string www = Path.Combine(dir, "www", "Formal", "hun");
        Directory.CreateDirectory(www);
        File.WriteAllText(Path.Combine(www, "VersionInfo.txt"), "1.0.0\n");
        File.WriteAllText(Path.Combine(www, "UpdateInfo.txt"), "");
        File.WriteAllText(Path.Combine(www, "ServerList.txt"),
            "id\tServerName\tIp\tPort\tServerStartTime\tWorldId\tServerState\tIsTuiJian\n"
            + "3\tCdn Server Three\t127.0.0.1\t17001\t-1\t3\t0\t1\n");
        File.WriteAllText(Path.Combine(www, "PlacardInfo.txt"), "ID\tName\tRightTitle\tContent\tSignatureName\tSignatureDate\tSignatureVisible\n");

        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        using (StandInCdn.CdnServer cdn = new StandInCdn.CdnServer(Path.Combine(dir, "www"), port))
        {
            cdn.Start();
            Environment.SetEnvironmentVariable("GAME_CDN_URL", cdn.BaseUrl);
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
        }
    }
}

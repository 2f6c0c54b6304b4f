// Stands in for the game's CDN: a small HTTP server on 127.0.0.1 that serves the files of one
// folder (by default the www/ folder beside the program: the version file, the update list, the
// server list and the notices that the start-up downloads). A path is looked up below the folder,
// with repeated slashes taken as one; anything else is 404. It stands in for the game's web
// services too: at their host (the setting GAME_API_HOST, as the client reads it) on ports 8849
// and 80 it answers each request, a POST as a GET, by its path from the same folder (accountinfo,
// devactive, emailNotice/getBeforeLoginNotice.page).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandInCdn
{
    public sealed class CdnServer : IDisposable
    {
        public const int DefaultPort = 17080;

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_Root;

        public CdnServer(string root, int port, string apiHost)
        {
            m_Root = Path.GetFullPath(root);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(BaseUrl);
            m_Listener.Prefixes.Add("http://" + apiHost + ":8849/");
            m_Listener.Prefixes.Add("http://" + apiHost + ":80/");
        }

        public string BaseUrl { get; private set; }

        public void Start()
        {
            m_Listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_Listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            int status = 404;
            byte[] body = Encoding.UTF8.GetBytes("not found");
            string file = Resolve(path);
            if (file != null && File.Exists(file))
            {
                status = 200;
                body = File.ReadAllBytes(file);
            }
            Console.WriteLine("cdn: {0} {1} -> {2}", context.Request.HttpMethod, path, status);
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("cdn: answer failed: " + e.Message);
            }
        }

        // the file below the root that a request path names; null for a path that leaves the root
        private string Resolve(string urlPath)
        {
            string[] parts = Uri.UnescapeDataString(urlPath).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (string part in parts)
            {
                if (part == "." || part == ".." || part.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return null;
                }
            }
            return Path.Combine(m_Root, Path.Combine(parts));
        }

        public void Dispose()
        {
            if (m_Listener.IsListening)
            {
                m_Listener.Stop();
            }
            m_Listener.Close();
        }
    }

    public static class Program
    {
        // usage: Cdn [--port N] [--root DIR]
        public static int Main(string[] args)
        {
            int port = CdnServer.DefaultPort;
            string root = Path.Combine(AppContext.BaseDirectory, "www");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--root")
                {
                    root = args[i + 1];
                }
                else
                {
                    Console.Error.WriteLine("usage: Cdn [--port N] [--root DIR]");
                    return 2;
                }
            }
            string apiHost = Environment.GetEnvironmentVariable("GAME_API_HOST") ?? "127.0.0.1";
            CdnServer server = new CdnServer(root, port, apiHost);
            server.Start();
            Console.WriteLine("cdn: serving {0} at {1}, and as the web services at {2} (8849, 80)", Path.GetFullPath(root), server.BaseUrl, apiHost);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

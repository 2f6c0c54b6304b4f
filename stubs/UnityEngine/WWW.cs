// Stands in for the Unity engine's WWW: a real download (http/https through System.Net.Http, file://
// from disk) running in the background; a coroutine that yields it goes on when it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction
    {
        private readonly Download m_Download;

        public WWW(string url)
        {
            m_Download = Download.Start(url);
        }

        public override bool keepWaiting { get { return !m_Download.done; } }

        // null when the download went well
        public string error { get { return m_Download.done ? m_Download.error : null; } }

        public byte[] bytes { get { return m_Download.done && m_Download.bytes != null ? m_Download.bytes : new byte[0]; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    // one download in the background; done, bytes and error are read from the main thread
    internal sealed class Download
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private volatile bool m_Done;
        public byte[] bytes;
        public string error;

        public bool done { get { return m_Done; } }

        internal static Download Start(string url)
        {
            Download d = new Download();
            Task.Run(async () =>
            {
                try
                {
                    await d.Fetch(url).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    d.error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                d.m_Done = true;
            });
            return d;
        }

        private async Task Fetch(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                error = "Malformed URL";
                return;
            }
            if (uri.IsFile)
            {
                string path = uri.LocalPath;
                if (!File.Exists(path))
                {
                    error = "Couldn't open file " + path;
                    return;
                }
                bytes = File.ReadAllBytes(path);
                return;
            }
            using (HttpResponseMessage response = await s_Client.GetAsync(uri).ConfigureAwait(false))
            {
                bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
        }
    }
}

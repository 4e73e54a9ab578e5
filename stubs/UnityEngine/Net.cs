// Stand-in for Unity's API: WWW (a real HTTP GET through one shared HttpClient).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly object gate = new object();
        static HttpClient client;
        static IWebProxy clientProxy;

        // One shared client; made again only if HttpClient.DefaultProxy is replaced (a handler keeps the proxy it started with).
        static HttpClient Client()
        {
            lock (gate)
            {
                var p = HttpClient.DefaultProxy;
                if (client == null || !ReferenceEquals(p, clientProxy)) { client = new HttpClient(); clientProxy = p; }
                return client;
            }
        }

        volatile bool done;
        volatile float prog;
        byte[] body = new byte[0];
        string err;

        public string url { get; }
        public bool isDone => done;
        public float progress => done ? 1f : prog;
        public string error => done ? err : null;
        public byte[] bytes => done ? body : new byte[0];
        public string text => done ? Encoding.UTF8.GetString(body) : "";
        public override bool keepWaiting => !done;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                using var resp = await Client().GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                long? length = resp.Content.Headers.ContentLength;
                using var stream = await resp.Content.ReadAsStreamAsync();
                var ms = new MemoryStream();
                var buf = new byte[81920];
                int n;
                while ((n = await stream.ReadAsync(buf, 0, buf.Length)) > 0)
                {
                    ms.Write(buf, 0, n);
                    if (length > 0) prog = Math.Min(1f, (float)ms.Length / length.Value);
                }
                body = ms.ToArray();
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { err = e.Message; }
            finally { done = true; }
        }

        /// <summary>
        /// This does nothing, while Unity's Dispose aborts a request that is still running.
        /// </summary>
        public void Dispose() { }
    }
}

// Stand-in for the Unity engine's WWW (the engine is not rebuilt): a real HTTP GET in the
// background. The AD_SERVER=host:port setting sends every request of WWW and BestHTTP there.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Http
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        /// <summary>The bytes at url, or null on failure; the next frame waits for the answer.</summary>
        public static void Get(string url, Action<byte[]> done)
        {
            string server = Environment.GetEnvironmentVariable("AD_SERVER");
            UriBuilder uri = new UriBuilder(url);
            if (!string.IsNullOrEmpty(server))
            {
                string[] hostPort = server.Split(':');
                uri.Host = hostPort[0];
                uri.Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : 80;
            }
            Task task = Task.Run(async () =>
            {
                byte[] bytes = null;
                try
                {
                    HttpResponseMessage response = await client.GetAsync(uri.Uri);
                    if (response.IsSuccessStatusCode)
                        bytes = await response.Content.ReadAsByteArrayAsync();
                }
                catch (Exception)
                {
                }
                done(bytes);
            });
            Engine.Track(task);
        }
    }

    public class WWW
    {
        private byte[] data;
        private volatile bool done;

        public WWW(string url)
        {
            Http.Get(url, bytes =>
            {
                data = bytes;
                done = true;
            });
        }

        public bool isDone { get { return done; } }

        public string error { get { return done && data == null ? "request failed" : null; } }

        public AssetBundle assetBundle { get { return new AssetBundle { mainAsset = Texture2D.FromPNG(data) }; } }
    }

    public class AssetBundle
    {
        public Object mainAsset;
    }
}

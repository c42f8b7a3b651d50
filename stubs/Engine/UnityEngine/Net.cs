// Stand-in for Unity's WWW, WWWForm, Ping and AssetBundle. Requests really go over HTTP, with every host
// the code names pointed at the server stand-in (the GAME_SERVER setting), keeping path and query. An asset
// bundle is the server's text list of "name type" lines; loading from it gives blank placeholders of those
// assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public static class Network
    {
        internal static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>The URL that is really asked for: scheme and host are replaced by the server stand-in's.</summary>
        public static string Map(string url)
        {
            if (string.IsNullOrEmpty(Engine.ServerBase) || !Uri.TryCreate(url, UriKind.Absolute, out var u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
            return Engine.ServerBase.TrimEnd('/') + u.PathAndQuery;
        }

        /// <summary>Sends a request over HTTP; the frame loop waits for it before the next frame.</summary>
        public static Task<HttpResponseMessage> Send(string url, byte[] body, IDictionary<string, string> headers)
        {
            var req = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, Map(url));
            if (body != null) req.Content = new ByteArrayContent(body);
            foreach (var h in headers ?? new Dictionary<string, string>())
                if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            var t = Client.SendAsync(req);
            Engine.Track(t);
            return t;
        }
    }

    /// <summary>A round trip to the server stand-in (the network setting), never to the address given; time in milliseconds. A ping that
    /// fails (no server, or none answering) never completes: isDone stays false and time -1.</summary>
    public sealed class Ping
    {
        public bool isDone { get; private set; }
        public int time { get; private set; } = -1;

        public Ping(string address)
        {
            if (string.IsNullOrEmpty(Engine.ServerBase)) return;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Engine.Track(Network.Send(Engine.ServerBase, null, null).ContinueWith(t =>
            {
                if (!t.IsCompletedSuccessfully) return;
                time = (int)watch.ElapsedMilliseconds;
                isDone = true;
            }));
        }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    public class WWW : IDisposable
    {
        readonly Task<byte[]> task;
        string failure;
        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, postData == null ? null : new WWWForm().headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Fetch(url, postData, headers);
            Engine.Track(task);
        }
        WWW(string url, Task<byte[]> task) { this.url = url; this.task = task; }

        async Task<byte[]> Fetch(string address, byte[] body, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://")) return File.ReadAllBytes(Uri.UnescapeDataString(address.Substring("file://".Length)));
                using (var resp = await Network.Send(address, body, headers).ConfigureAwait(false))
                {
                    var bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    return bytes;
                }
            }
            catch (Exception e)
            {
                failure = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
                return new byte[0];
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, whereas Unity reports intermediate values while the
        /// download runs.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
                t.LoadImage(bytes);
                return t;
            }
        }
        public AssetBundle assetBundle { get { return error == null && isDone ? AssetBundle.Parse(url, text) : null; } }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it aborts the request and frees
        /// its data.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s ?? ""); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s ?? ""); }

        /// <summary>A download kept in the cache folder under the URL and version; a cached copy needs no request.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0)
        {
            // The crc argument is ignored here, whereas Unity checks a downloaded bundle against a
            // nonzero CRC.
            var file = Path.Combine(Caching.Folder, Convert.ToBase64String(Encoding.UTF8.GetBytes(url + "#" + version)).Replace('/', '_'));
            if (File.Exists(file)) return new WWW(url, Task.FromResult(File.ReadAllBytes(file)));
            var www = new WWW(url);
            www.task.ContinueWith(t =>
            {
                if (www.failure != null) return;
                Directory.CreateDirectory(Caching.Folder);
                File.WriteAllBytes(file, t.Result);
            }, TaskContinuationOptions.ExecuteSynchronously).Wait(0);
            return www;
        }
    }

    public class AssetBundle : Object
    {
        readonly List<KeyValuePair<string, string>> assets = new List<KeyValuePair<string, string>>();

        internal static AssetBundle Parse(string url, string text)
        {
            var b = new AssetBundle { name = url };
            foreach (var line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                b.assets.Add(new KeyValuePair<string, string>(parts[0], parts.Length > 1 ? parts[1] : "Object"));
            }
            return b;
        }

        static bool Fits(string assetType, Type asked) { return asked == typeof(Object) || asked.Name == assetType; }
        public bool Contains(string name) { return assets.Any(a => a.Key == name); }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            var a = assets.FirstOrDefault(x => x.Key == name && Fits(x.Value, type));
            return a.Key == null ? null : Placeholder.Make(Kind(a.Value, type), name);
        }
        public Object[] LoadAll() { return LoadAll(typeof(Object)); }
        public Object[] LoadAll(Type type) { return assets.Where(a => Fits(a.Value, type)).Select(a => Placeholder.Make(Kind(a.Value, type), a.Key)).ToArray(); }
        static Type Kind(string assetType, Type asked)
        {
            return asked != typeof(Object) ? asked : typeof(Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == assetType && typeof(Object).IsAssignableFrom(t)) ?? typeof(Object);
        }
    }
}

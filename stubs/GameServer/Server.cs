// Stand-in for the game's web, game, quiz, asset-bundle, download and picture hosts: one HttpListener on
// 127.0.0.1 that answers the endpoints the app calls from the state in data.json, and keeps a log of the
// requests it was sent. Given a state file, it starts from that file when it is there and writes its state
// to it after each endpoint's answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class Request
    {
        public string Method, Path, Range;
        public Dictionary<string, string> Query = new Dictionary<string, string>(), Form = new Dictionary<string, string>();
        public string this[string key] { get { return Form.TryGetValue(key, out var v) ? v : Query.TryGetValue(key, out v) ? v : null; } }
        static string Join(Dictionary<string, string> d) { return string.Join("&", d.Select(kv => kv.Key + "=" + kv.Value)); }
        public override string ToString() { return Method + " " + Path + (Query.Count > 0 ? "?" + Join(Query) : "") + (Form.Count > 0 ? " " + Join(Form) : ""); }
    }

    public class Reply
    {
        public int Status = 200;
        public string Type = "application/json; charset=utf-8", Location, ContentRange;
        public byte[] Body = new byte[0];
        public static Reply Json(JsonNode node) { return new Reply { Body = Encoding.UTF8.GetBytes(node.ToJsonString()) }; }
        public static Reply Html(string html) { return new Reply { Type = "text/html; charset=utf-8", Body = Encoding.UTF8.GetBytes(html) }; }
        public static Reply Text(string text) { return new Reply { Type = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) }; }
    }

    public partial class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly List<Request> Log = new List<Request>();
        public JsonNode Data;
        public string BaseUrl { get; private set; }
        readonly Dictionary<string, Func<Request, Reply>> routes = new Dictionary<string, Func<Request, Reply>>();

        public static string DefaultData { get { return Path.Combine(AppContext.BaseDirectory, "data.json"); } }

        readonly string stateFile;

        public Server(string dataFile = null, string stateFile = null)
        {
            this.stateFile = stateFile;
            Data = JsonNode.Parse(File.ReadAllText(File.Exists(stateFile) ? stateFile : dataFile ?? DefaultData));
            Routes();
        }

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Loop);
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(ctx));
            }
        }

        static Dictionary<string, string> Parse(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (var kv in (s ?? "").TrimStart('?').Split('&').Where(x => x.Length > 0))
            {
                var p = kv.Split(new[] { '=' }, 2);
                d[WebUtility.UrlDecode(p[0])] = p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "";
            }
            return d;
        }

        void Answer(HttpListenerContext ctx)
        {
            var req = new Request { Method = ctx.Request.HttpMethod, Path = ctx.Request.Url.AbsolutePath, Query = Parse(ctx.Request.Url.Query), Range = ctx.Request.Headers["Range"] };
            if (ctx.Request.HasEntityBody)
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) req.Form = Parse(r.ReadToEnd());
            Reply reply;
            try
            {
                lock (this)
                {
                    Log.Add(req);
                    var route = routes.Keys.Where(k => req.Path.EndsWith("/" + k)).OrderByDescending(k => k.Length).FirstOrDefault();
                    // Paths ending in .png and paths ending in .jpg both get the same blank PNG
                    // bytes, typed image/png.
                    reply = route != null ? routes[route](req) : req.Path.EndsWith(".unity3d") ? Bundle(req) : req.Path.Contains("/app/movie/") || Data["downloads"].AsArray().Any(d => (string)d == req.Path) ? Movie(req) : req.Path.Contains("/PretestReport/") ? PretestReport(req)
                        : req.Path.EndsWith(".png") || req.Path.EndsWith(".jpg") ? new Reply { Type = "image/png", Body = Blank } : new Reply { Status = 404 };
                    if (route != null && stateFile != null) File.WriteAllText(stateFile, Data.ToJsonString());
                }
            }
            catch (Exception e) { reply = new Reply { Status = 500, Body = Encoding.UTF8.GetBytes(e.Message) }; }
            var resp = ctx.Response;
            resp.StatusCode = reply.Status;
            resp.ContentType = reply.Type;
            if (reply.Location != null) resp.RedirectLocation = reply.Location;
            if (reply.ContentRange != null) resp.Headers["Content-Range"] = reply.ContentRange;
            resp.ContentLength64 = reply.Body.Length;
            resp.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            resp.Close();
        }

        public void Dispose() { try { listener.Stop(); listener.Close(); } catch (Exception) { } }

        /// <summary>Every picture is a blank 1x1 PNG.</summary>
        static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
        static Reply Redirect(string url) { return new Reply { Status = 302, Location = url }; }
        static string Query(params string[] pairs)
        {
            return string.Join("&", Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[2 * i] + "=" + Uri.EscapeDataString(pairs[2 * i + 1] ?? "")));
        }

        static string Page(string title, params string[] links)
        {
            return "<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><p>" + WebUtility.HtmlEncode(title) + "</p>"
                + string.Concat(links.Select((l, i) => i % 2 == 0 ? "<a href=\"" + WebUtility.HtmlEncode(l) + "\">" : WebUtility.HtmlEncode(l) + "</a> ")) + "</body></html>";
        }

        /// <summary>An asset bundle: the list of its assets, one "name type" a line.</summary>
        Reply Bundle(Request req)
        {
            var name = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
            var list = Data["bundles"]?[name] as JsonArray ?? QuizBundle(name);
            // The answer is plain text with one "name type" pair a line, not the binary archive
            // that a Unity asset bundle file holds.
            return list == null ? new Reply { Status = 404 } : Reply.Text(string.Join("\n", list.Select(x => (string)x)));
        }

        void Routes()
        {
            routes["ajax/AppVersionCheck"] = req =>
            {
                int version = int.TryParse(req["version"], out var v) ? v : 0;
                return Reply.Json(new JsonObject
                {
                    ["valid"] = version >= (int)Data["version"],
                    ["msg"] = (string)Data["versionMessage"],
                    ["data"] = new JsonObject { ["is_enforced"] = (bool)Data["versionEnforced"] }
                });
            };
            routes["appwebview/appUpdatePage"] = req => Reply.Html(Page(string.Format((string)Data["updatePage"], req["version"], Data["version"]),
                (string)Data["downloadUrl"], "下载", "uniwebview://close", "关闭"));
            AccountRoutes();
            LobbyRoutes();
            StoreRoutes();
            QuizRoutes();
        }
    }
}

// Stand-in for the maker's Java HTTP plug-in: a loader's setup (address, query and form fields, file name,
// resume), the text inspector (one request) and the media inspector, which downloads a file into the md5
// file system folder one 1 KB range a poll (the app polls once a frame), resumes from what a cancelled
// download left and keeps it as NAME.part until the whole file is there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using UnityEngine;

namespace com.QualeZa.UnityPlugin.HttpUtility
{
    public static class Setup { public static int TimeoutSec = 30; }

    public class HttpLoaderSetup
    {
        public string baseUrl, saveFileName;
        public bool resume;
        readonly List<string> get = new List<string>(), post = new List<string>();
        static string Pair(string k, string v) { return WebUtility.UrlEncode(k) + "=" + WebUtility.UrlEncode(v); }
        public void addGet(string key, string value) { get.Add(Pair(key, value)); }
        public void addPost(string key, string value) { post.Add(Pair(key, value)); }
        public void addFile(string key, string value) { post.Add(Pair(key, value)); }
        public void fileResume() { resume = true; }
        public void fileRewrite() { resume = false; }
        public string url() { return get.Count == 0 ? baseUrl : baseUrl + "?" + string.Join("&", get); }
        internal byte[] Form { get { return post.Count == 0 ? null : System.Text.Encoding.UTF8.GetBytes(string.Join("&", post)); } }
    }

    public class HttpTextInspector
    {
        readonly HttpLoaderSetup setup;
        string text, error;
        bool done;
        public HttpTextInspector(HttpLoaderSetup setup) { this.setup = setup; }

        public bool isDown()
        {
            if (done) return true;
            try
            {
                using (var resp = UnityEngine.Network.Send(setup.url(), setup.Form, setup.Form == null ? null : new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }).Result)
                {
                    text = resp.Content.ReadAsStringAsync().Result;
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
            return done = true;
        }
        public string get() { if (error != null) throw new AndroidJavaException(error); return text; }
        public float progress() { return done ? 1 : 0; }
        public bool isResponsed() { return done; }
        public void cancel() { done = true; error = "cancelled"; }
    }

    public class HttpMediaInspector
    {
        const int Chunk = 1024;
        readonly HttpLoaderSetup setup;
        long total = -1;
        string error;
        bool done;
        public HttpMediaInspector(HttpLoaderSetup setup) { this.setup = setup; }

        string Target { get { return Path.Combine(Common.Setup.md5FileSystemPathBase ?? "", setup.saveFileName); } }
        string Part { get { return Target + ".part"; } }

        public bool isDown()
        {
            if (done) return true;
            try
            {
                if (total < 0 && !setup.resume && File.Exists(Part)) File.Delete(Part);
                long have = File.Exists(Part) ? new FileInfo(Part).Length : 0;
                var req = new HttpRequestMessage(HttpMethod.Get, UnityEngine.Network.Map(setup.url()));
                req.Headers.Range = new RangeHeaderValue(have, have + Chunk - 1);
                using (var resp = UnityEngine.Network.Client.SendAsync(req).Result)
                {
                    if (!resp.IsSuccessStatusCode) { error = (int)resp.StatusCode + " " + resp.ReasonPhrase; return done = true; }
                    var bytes = resp.Content.ReadAsByteArrayAsync().Result;
                    total = resp.Content.Headers.ContentRange?.Length ?? bytes.Length;
                    Directory.CreateDirectory(Path.GetDirectoryName(Target));
                    using (var f = new FileStream(Part, FileMode.Append)) f.Write(bytes, 0, bytes.Length);
                    if (have + bytes.Length >= total)
                    {
                        File.Move(Part, Target, true);
                        done = true;
                    }
                }
            }
            catch (Exception e) { error = e.GetBaseException().Message; done = true; }
            return done;
        }
        public AndroidJavaObject get() { if (error != null) throw new AndroidJavaException(error); return new AndroidJavaObject("java.io.File", Target); }
        public float progress() { return total <= 0 ? 0 : (float)((File.Exists(Part) ? new FileInfo(Part).Length : total) / (double)total); }
        public bool isResponsed() { return total >= 0; }
        public void cancel() { done = true; error = "cancelled"; }
    }
}

namespace java.io
{
    /// <summary>
    /// This stub keeps only the path, while java.io.File also has methods such as exists, getPath
    /// and length.
    /// </summary>
    public class File
    {
        public readonly string path;
        /// <summary>
        /// In this stub a null path is simply stored, while java.io.File's constructor throws
        /// NullPointerException for a null pathname.
        /// </summary>
        public File(string path) { this.path = path; }
    }
}

// Stand-in for the UniWebView plug-in (a native web view): loads pages over HTTP through the network setting,
// prints each page's text and links, and raises OnReceivedMessage for a redirect or link to
// uniwebview://path?args. The host's `web URL` command is the user following a link in the shown page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Hosting;

public struct UniWebViewMessage
{
    public string rawMessage, scheme, path;
    public Dictionary<string, string> args;

    public UniWebViewMessage(string raw)
    {
        rawMessage = raw;
        var u = raw.Split(new[] { "://" }, 2, StringSplitOptions.None);
        scheme = u[0];
        var pq = u.Length > 1 ? u[1].Split(new[] { '?' }, 2) : new[] { "" };
        path = WebUtility.UrlDecode(pq[0].TrimEnd('/'));
        args = new Dictionary<string, string>();
        foreach (var kv in (pq.Length > 1 ? pq[1] : "").Split('&').Where(s => s.Length > 0))
        {
            var p = kv.Split(new[] { '=' }, 2);
            args[WebUtility.UrlDecode(p[0])] = p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "";
        }
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url { get; private set; }
    public string html { get; private set; }
    static readonly List<UniWebView> shown = new List<UniWebView>();

    /// <summary>The web view the user sees: the last one shown that still exists.</summary>
    public static UniWebView Current { get { shown.RemoveAll(w => w == null); return shown.LastOrDefault(); } }

    public void Load(string address) { Navigate(address); }
    public void LoadHTMLString(string text, string baseUrl) { url = baseUrl; Loaded(text, true, null); }
    /// <summary>The page would run the script; it is printed.</summary>
    public void EvaluatingJavaScript(string script) { Engine.Print("web", "script " + script); }
    /// <summary>
    /// Nothing appears on screen in this stub: Show only makes this view Current, the one Escape
    /// and the host's links act on, whereas UniWebView's Show displays the native web view.
    /// </summary>
    public void Show() { shown.Remove(this); shown.Add(this); }
    public void Hide() { shown.Remove(this); }
    void OnDestroy() { if (shown.Remove(this)) Engine.Print("web", "closed"); }

    /// <summary>Follows a link: a uniwebview:// link is a message to the app, anything else a page to load.</summary>
    public void Navigate(string address)
    {
        if (!string.IsNullOrEmpty(url) && Uri.TryCreate(new Uri(url, UriKind.Absolute), address, out var abs) && !address.Contains("://")) address = abs.ToString();
        for (int hops = 0; hops < 10; hops++)
        {
            if (address.StartsWith("uniwebview://"))
            {
                Engine.Print("web", "message " + address);
                OnReceivedMessage?.Invoke(this, new UniWebViewMessage(address));
                return;
            }
            url = address;
            try
            {
                using (var resp = Network.Send(address, null, null).Result)
                {
                    if ((int)resp.StatusCode / 100 == 3 && resp.Headers.Location != null)
                    {
                        var to = resp.Headers.Location;
                        address = to.IsAbsoluteUri ? to.OriginalString : new Uri(new Uri(address), to).ToString();
                        continue;
                    }
                    var body = resp.Content.ReadAsStringAsync().Result;
                    Loaded(body, resp.IsSuccessStatusCode, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
                }
            }
            catch (Exception e) { Loaded("", false, e.GetBaseException().Message); }
            return;
        }
    }

    void Loaded(string text, bool success, string error)
    {
        html = text;
        Engine.Print("web", "page " + url + (success ? "" : " failed: " + error));
        var plain = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "<(script|style|head)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " "));
        plain = Regex.Replace(plain, "\\s+", " ").Trim();
        if (plain.Length > 0) Engine.Print("web", "text " + plain);
        foreach (Match m in Regex.Matches(text, "href=[\"']([^\"']+)[\"']")) Engine.Print("web", "link " + WebUtility.HtmlDecode(m.Groups[1].Value));
        OnLoadComplete?.Invoke(this, success, error);
    }

    void Update()
    {
        if (Current == this && Input.GetKeyUp(KeyCode.Escape) && (OnWebViewShouldClose == null || OnWebViewShouldClose(this)))
            Destroy(this);
    }
}

/*
 * Shows a web page in a UniWebView on its object. A message from the page (uniwebview://path?args) is sent
 * to the object's scripts under the name that AddSendMessage gave its path, else under the path itself.
 * A loaded page sends OnReceiveWebBrowserCompleteNotify. The back key closes the page only while
 * Setup.IsWebViewShouldClose is set; the page's own close message always closes it. Closing raises OnClose
 * and destroys the object, so its owner's OnDestroy follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWebBrowserSetup
{
    public bool IsWebViewShouldClose = true;
}

public class UIWebBrowser : MonoBehaviour
{
    public UIWebBrowserSetup Setup = new UIWebBrowserSetup();
    public event Action OnClose;

    private UniWebView mWebView;
    private Dictionary<string, string> mSendMessages = new Dictionary<string, string>();

    public void AddSendMessage(string path, string methodName)
    {
        mSendMessages[path] = methodName;
    }

    public void OpenUrl(string url)
    {
        WebView().Load(url);
    }

    public void OpenHtml(string html, string baseUrl)
    {
        WebView().LoadHTMLString(html, baseUrl);
    }

    public void Close()
    {
        if (OnClose != null)
        {
            OnClose();
        }
        Destroy(gameObject);
    }

    private UniWebView WebView()
    {
        if (mWebView == null)
        {
            mWebView = gameObject.AddComponent<UniWebView>();
            mWebView.OnLoadComplete += OnLoadComplete;
            mWebView.OnReceivedMessage += OnReceivedMessage;
            mWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            mWebView.Show();
        }
        return mWebView;
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (!success)
        {
            Debug.LogError(string.Format("Web page failed: {0} {1}", webView.url, errorMessage));
        }
        SendMessage("OnReceiveWebBrowserCompleteNotify", SendMessageOptions.DontRequireReceiver);
    }

    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (message.path == "close")
        {
            Close();
            return;
        }
        string methodName;
        if (!mSendMessages.TryGetValue(message.path, out methodName))
        {
            methodName = message.path;
        }
        SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        if (Setup.IsWebViewShouldClose)
        {
            Close();
        }
        return false;
    }
}

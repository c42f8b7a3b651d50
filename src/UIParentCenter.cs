/*
 * Hosts the parent center web page and turns its messages into events for the owning flow.
 * RequireComponent adds the web view and every message receiver. OnRefreshChildList is raised on
 * login success or a child photo change. OnFinishRecharge is raised with the order id from either
 * billing notice. Portrait-only orientation applies once the page loads, and landscape-only is
 * restored when the object is destroyed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
[RequireComponent(typeof(WebViewLoginSuccessReceiver))]
[RequireComponent(typeof(WebViewFileListReceiver))]
[RequireComponent(typeof(WebViewVersionReceiver))]
[RequireComponent(typeof(WebViewQuitReceiver))]
[RequireComponent(typeof(WebViewLobbyGameNotify))]
[RequireComponent(typeof(WebViewDownloadReceiver))]
[RequireComponent(typeof(WebViewParentSettingReceiver))]
[RequireComponent(typeof(WebViewCMBillingReceiver))]
public class UIParentCenter : MonoBehaviour
{
    /// <summary>
    /// The events are raised only when a handler is attached; UIFlowParentCenter attaches both
    /// right after AddComponent.
    /// </summary>
    public event System.Action OnRefreshChildList;
    public event System.Action<string> OnFinishRecharge;

    private UIWebBrowser mWebView;
    private bool mIsGotoGuiz;

    void Awake()
    {
        mWebView = GetComponent<UIWebBrowser>();
        // Each call maps a web message name (first argument) to the method name invoked here
        // (second).
        mWebView.AddSendMessage("OnReceivehomelockNotify", "OnReceiveHomeLockNotify");
        mWebView.AddSendMessage("refresh", "OnReceiveRefreshNotify");
        mWebView.AddSendMessage("LoginSuccess", "OnReceiveLoginSuccessNotify");
        mWebView.AddSendMessage("DownloadAndPlay", "OnReceiveDownloadNotify");
        WebViewLoginSuccessReceiver wvlsr = GetComponent<WebViewLoginSuccessReceiver>();
        wvlsr.AfterReceived += AfterReceivedLoginSuccess;
    }

    void Start()
    {
        mWebView.OpenUrl(ServerDefine.ParentCenterUrl);
    }

    void OnReceiveWebBrowserCompleteNotify()
    {
        // Portrait is locked only after the page finishes loading, not when it opens.
        ScreenOrientationController.PortraitAndOnlyPortrait();
    }

    void OnDestroy()
    {
        // Landscape is restored however the page is closed, including the Destroy after login
        // success.
        ScreenOrientationController.LandscapeAndOnlyLandscape();
    }

    private void AfterReceivedLoginSuccess()
    {
        // The refresh is raised before Destroy so the flow can clear caches and restart while this
        // object still exists.
        if (OnRefreshChildList != null)
        {
            OnRefreshChildList();
        }
        Destroy(this.gameObject);
    }

    private IEnumerator OnReceiveLobbyGameNotify(UniWebViewMessage message)
    {
        yield return null;
        mIsGotoGuiz = true;
    }

    private void OnReceiveHomeLockNotify(UniWebViewMessage message)
    {
        AndroidAppFilter filter = new AndroidAppFilter();
        // The message must carry kid, password and personal; personal counts as true only when it
        // is "1".
        filter.SetKid(message.args["kid"]);
        filter.SetPassword(message.args["password"]);
        filter.SetPersonal(message.args["personal"] == "1");
        filter.Open();
    }

    private void OnReceiveRefreshNotify(UniWebViewMessage message)
    {
        // Dropping the cached money response makes PlayerMoney.Reload fetch fresh data.
        WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);
        var pm = FindObjectOfType<PlayerMoney>();
        if (pm != null) { pm.Reload(); }
    }

    /// <summary>
    /// Both billing notices raise the same event, so the flow runs one billing query per notice
    /// received.
    /// </summary>
    private void OnReceiveCMBillingFinishRecharge(string orderId)
    {
        if (OnFinishRecharge != null)
        {
            OnFinishRecharge(orderId);
        }
    }

    private void OnReceiveBillingFinishNotifyRecharge(string orderId)
    {
        if (OnFinishRecharge != null)
        {
            OnFinishRecharge(orderId);
        }
    }
    
    private void OnReceiveChildPhotoChangeNotify(UniWebViewMessage message)
    {
        if (OnRefreshChildList != null)
        {
            OnRefreshChildList();
        }
    }

    private void OnReceiveLogoutSuccessNotify(UniWebViewMessage message)
    {
        // Logout clears every cached text response and removes the stored server time, server day
        // and last login day keys.
        WwwLoaderMemoryCache<string>.Clear();
        PlayerPrefs.DeleteKey("ServerTime");
        PlayerPrefs.DeleteKey("ServerDay");
        PlayerPrefs.DeleteKey("LastLoginDay");
    }
}

/*
 * Opens the login web page with this device's id and the release store's platform in the query
 * string. When WebViewLoginSuccessReceiver reports success, the flow destroys itself and goes to
 * the AccountSelect scene. A lobby-game notice sets a flag that forces landscape-only orientation
 * when the object is destroyed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
[RequireComponent(typeof(WebViewLoginSuccessReceiver))]
[RequireComponent(typeof(WebViewLobbyGameNotify))]
public class UILoginFlow : MonoBehaviour
{
    private UIWebBrowser mWebView;
    private bool mIsGotoGuiz;

    void Awake()
    {
        mWebView = GetComponent<UIWebBrowser>();
        // Maps the web page's "LoginSuccess" message to the handler method name.
        mWebView.AddSendMessage("LoginSuccess", "OnReceiveLoginSuccessNotify");
        // Keeps the web view open after it delivers messages.
        mWebView.Setup.IsWebViewShouldClose = false;
        WebViewLoginSuccessReceiver wvlsr = GetComponent<WebViewLoginSuccessReceiver>();
        wvlsr.AfterReceived += AfterReceivedLoginSuccess;
    }

    void OnDestroy()
    {
        if (mIsGotoGuiz)
        {
            ScreenOrientationController.LandscapeAndOnlyLandscape();
        }
    }

    void Start()
    {
        var param = new System.Collections.Generic.Dictionary<string, string>();

        param.Add("client_uid", SystemInfo.deviceUniqueIdentifier);
        param.Add("platform", ReleaseStore.Source);
        // The login URL gets client_uid and platform appended after '?'.
        string url = string.Format("{0}?{1}", ServerDefine.LoginUrl, QueryString.ToString(param));
        Debug.Log("******************************************************2");
        mWebView.OpenUrl(url);
    }

    private IEnumerator OnReceiveLobbyGameNotify(UniWebViewMessage message)
    {
        // The flag is set one frame after the notice arrives.
        yield return null;
        mIsGotoGuiz = true;
    }

    private void AfterReceivedLoginSuccess()
    {
        // Destroy takes effect at the end of the frame, so the scene change below still runs;
        // OnDestroy then applies landscape if the flag was set.
        Destroy(gameObject);
        Debug.Log("******************************************************8");
        Teleportation.Goto("AccountSelect");
    }

}

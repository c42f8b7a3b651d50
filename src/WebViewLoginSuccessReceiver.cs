/*
 * Takes the web page's LoginSuccess message (routed to OnReceiveLoginSuccessNotify): keeps the account's
 * uid, access token and trial flag in PlayerPrefs, where the rest of the app reads them, then raises
 * AfterReceived.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class WebViewLoginSuccessReceiver : MonoBehaviour
{
    public event Action AfterReceived;

    void Awake()
    {
        GetComponent<UIWebBrowser>().AddSendMessage("LoginSuccess", "OnReceiveLoginSuccessNotify");
    }

    void OnReceiveLoginSuccessNotify(UniWebViewMessage message)
    {
        foreach (string key in new string[] { "uid", "AccessToken", "IsInTrial" })
        {
            if (message.args.ContainsKey(key))
            {
                PlayerPrefs.SetString(key, message.args[key]);
            }
        }
        PlayerPrefs.Save();
        if (AfterReceived != null)
        {
            AfterReceived();
        }
    }
}

/*
 * Opens the add-child page (AddChildUrl) for the account; when the page closes, OnFinish follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class UIAddChild : MonoBehaviour
{
    public event Action OnFinish;

    void Start()
    {
        UIWebBrowser browser = GetComponent<UIWebBrowser>();
        // The handler is added before the page opens, so closing it always reaches OnFinish when
        // someone has subscribed.
        browser.OnClose += () =>
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
        };
        // The account's uid and token from PlayerPrefs go on the page's query string.
        Dictionary<string, string> query = new Dictionary<string, string>();
        query.Add("uid", PlayerPrefs.GetString("uid"));
        query.Add("access_token", PlayerPrefs.GetString("AccessToken"));
        browser.OpenUrl(string.Format("{0}?{1}", ServerDefine.AddChildUrl, QueryString.ToString(query)));
    }
}

/*
 * Opens the modify-child web page for the child in Cid. On close it drops the cached child list
 * and parent display list and tells any UIAccountSelect to restart, so the edits appear.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIWebBrowser))]
public class UIModifyDefaultChild : MonoBehaviour
{
    private UIWebBrowser mWebView;
    /// <summary>
    /// Set by UIChildList right after AddComponent, before Start builds the URL.
    /// </summary>
    public string Cid = string.Empty;

    void Awake()
    {
        mWebView = GetComponent<UIWebBrowser>();
    }
	
    void Start()
    {
        Dictionary<string, string> keyvalue = new Dictionary<string, string>();
        keyvalue.Add("childid", Cid);
        string url = string.Format("{0}?{1}", ServerDefine.ModifyChildUrl, QueryString.ToString(keyvalue));
        Debug.Log("UIModifyDefaultChild url : " + url);
        mWebView.OpenUrl(url);
    }

    void OnDestroy()
    {
        // The display list key is built from GameServerHost plus a fixed path and must match the
        // URL used when caching it.
        WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
        WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll");
        UIAccountSelect uias = FindObjectOfType<UIAccountSelect>();

        WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
        // With no account select screen open, only the caches are cleared.
        if (uias != null)
        {
            uias.SendMessage("OnReceiveRestartNotifty");
        }
    }
}

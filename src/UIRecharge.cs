/*
 * The recharge page (RecharegeUrl) for the account. Its messages: OnReceiveRechargeFinishNotify (orderId)
 * raises OnFinishRecharge, OnReceiveVIPFinishNotify (star, 1 to show the stars) raises OnFinishVIP,
 * OnReceiveRechargeErrorNotify (message) raises OnError; each closes the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class UIRecharge : MonoBehaviour
{
    public event Action<string> OnFinishRecharge;
    public event Action<bool> OnFinishVIP;
    public event Action<string> OnError;

    void Start()
    {
        Dictionary<string, string> query = new Dictionary<string, string>();
        query.Add("uid", PlayerPrefs.GetString("uid"));
        query.Add("access_token", PlayerPrefs.GetString("AccessToken"));
        // platform tells the page which store the build is released for.
        query.Add("platform", ReleaseStore.Source);
        GetComponent<UIWebBrowser>().OpenUrl(string.Format("{0}?{1}", ServerDefine.RecharegeUrl, QueryString.ToString(query)));
    }

    /// <summary>
    /// The page's message for a finished recharge carries the order id in its orderId argument.
    /// </summary>
    void OnReceiveRechargeFinishNotify(UniWebViewMessage message)
    {
        if (OnFinishRecharge != null)
        {
            OnFinishRecharge(message.args["orderId"]);
        }
        // The event is raised before the page is closed, so its handlers run while the browser is
        // still open.
        GetComponent<UIWebBrowser>().Close();
    }

    void OnReceiveVIPFinishNotify(UniWebViewMessage message)
    {
        if (OnFinishVIP != null)
        {
            // The result is true only when the star argument is present and equal to "1"; a
            // missing argument or any other value gives false.
            OnFinishVIP(message.args.ContainsKey("star") && message.args["star"] == "1");
        }
        GetComponent<UIWebBrowser>().Close();
    }

    void OnReceiveRechargeErrorNotify(UniWebViewMessage message)
    {
        if (OnError != null)
        {
            OnError(message.args["message"]);
        }
        GetComponent<UIWebBrowser>().Close();
    }
}

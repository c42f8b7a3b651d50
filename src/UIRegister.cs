/*
 * Begin opens the register page (RegisterUrl) that binds the trial account to a parent's account. The
 * page's RegisterSuccess message reaches the object's scripts as OnReceiveRegisterSuccessNotify; the
 * account is then no longer in trial.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class UIRegister : MonoBehaviour
{
    public void Begin()
    {
        UIWebBrowser browser = GetComponent<UIWebBrowser>();
        browser.AddSendMessage("RegisterSuccess", "OnReceiveRegisterSuccessNotify");
        Dictionary<string, string> query = new Dictionary<string, string>();
        query.Add("uid", PlayerPrefs.GetString("uid"));
        query.Add("access_token", PlayerPrefs.GetString("AccessToken"));
        browser.OpenUrl(string.Format("{0}?{1}", ServerDefine.RegisterUrl, QueryString.ToString(query)));
    }

    void OnReceiveRegisterSuccessNotify(UniWebViewMessage message)
    {
        PlayerPrefs.SetString("IsInTrial", "0");
        PlayerPrefs.Save();
    }
}

/*
 * Draws debug buttons with GUILayout for trying the in-app web view. Each press builds a new
 * GameObject carrying a UIWebBrowser, then opens either a page address or a one-link HTML snippet
 * whose href uses a custom scheme. Only the login flow attaches a receiver that destroys its
 * object afterwards.
 */
using System;
using UnityEngine;


public class UIUnitTestWebView : UIUnitTestBase
{
    #region implemented abstract members of UIUnitTestBase
    
    public UIUnitTestWebView ()
    {
    }
    
    public override void OnGUILayout ()
    {
        if (GUILayout.Button ("Login Url", GUILayoutDefine.Options)) {
            Login();
        }
        
        if (GUILayout.Button ("External", GUILayoutDefine.Options)) {
            GameObject go = new GameObject("UIWebBrowser");            
            UIWebBrowser web = go.AddComponent<UIWebBrowser>();
            web.OpenHtml("<a href='external://http://www.google.com'>External</a>", string.Empty);
        }        
        
        if (GUILayout.Button ("detectmybrowser", GUILayoutDefine.Options)) {
            GameObject go = new GameObject("UIWebBrowser");
            UIWebBrowser web = go.AddComponent<UIWebBrowser>();
            web.OpenUrl("http://detectmobilebrowsers.com/");
        }
        
        if (GUILayout.Button ("Quit", GUILayoutDefine.Options)) {
            GameObject go = new GameObject("UIWebBrowser");
            UIWebBrowser web = go.AddComponent<UIWebBrowser>();
            go.AddComponent<WebViewQuitReceiver>();
            web.OpenHtml("<a href='uniwebview://OnReceiveQuitNotify'>Quit</a>", string.Empty);
        }
    }
    #endregion
    
    private void Login() 
    {
        // Init
        GameObject go = new GameObject("UIWebBrowser");     
        UIWebBrowser web = go.AddComponent<UIWebBrowser>();
        WebViewLoginSuccessReceiver receiver = go.AddComponent<WebViewLoginSuccessReceiver>();
        // The handler closes over go, so once a login success is received the whole object is
        // destroyed, browser and receiver alike.
        receiver.AfterReceived += () => {
            Destroy(go);
        };
        web.OpenUrl("http://dev.webapp.example/appwebview/start");
    }
}

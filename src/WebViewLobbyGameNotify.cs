/*
 * Routes the web page's LobbyGame message (the page starts a game) to OnReceiveLobbyGameNotify on the
 * object's scripts.
 */
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class WebViewLobbyGameNotify : MonoBehaviour
{
    void Awake()
    {
        GetComponent<UIWebBrowser>().AddSendMessage("LobbyGame", "OnReceiveLobbyGameNotify");
    }
}

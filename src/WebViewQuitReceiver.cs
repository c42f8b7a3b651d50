/*
 * Takes the web page's OnReceiveQuitNotify message: the app quits.
 */
using UnityEngine;

public class WebViewQuitReceiver : MonoBehaviour
{
    void OnReceiveQuitNotify(UniWebViewMessage message)
    {
        Application.Quit();
    }
}

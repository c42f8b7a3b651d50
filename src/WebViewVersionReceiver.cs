/*
 * Takes the web page's OnReceiveVersionNotify message: answers the page's callback function with the
 * app's version code and name.
 */
using UnityEngine;

public class WebViewVersionReceiver : MonoBehaviour
{
    void OnReceiveVersionNotify(UniWebViewMessage message)
    {
        GetComponent<UniWebView>().EvaluatingJavaScript(string.Format("{0}('{1}','{2}')",
            message.args["callback"], SystemVersion.Code(), SystemVersion.Name()));
    }
}

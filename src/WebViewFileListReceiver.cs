/*
 * Takes the web page's OnReceiveFileListNotify message: answers the page's callback function with the
 * names of the videos being downloaded.
 */
using UnityEngine;

public class WebViewFileListReceiver : MonoBehaviour
{
    void OnReceiveFileListNotify(UniWebViewMessage message)
    {
        string list = MiniJSON.Json.Serialize(MediaLoaderStorage.CollecteDownloadingShortFileNameList());
        GetComponent<UniWebView>().EvaluatingJavaScript(string.Format("{0}({1})", message.args["callback"], list));
    }
}

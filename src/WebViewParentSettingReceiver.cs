/*
 * Takes the web page's OnReceiveParentSettingNotify message: hands its settings (the JSON in data) to
 * ParentSetting.
 */
using UnityEngine;

public class WebViewParentSettingReceiver : MonoBehaviour
{
    void OnReceiveParentSettingNotify(UniWebViewMessage message)
    {
        ParentSetting.Set(message.args["data"]);
    }
}

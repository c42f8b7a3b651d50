/*
 * Takes the web page's billing messages. OnReceiveBillingFinishNotify (a recharge paid, with its orderId)
 * reaches the object's scripts as OnReceiveBillingFinishNotifyRecharge(orderId). OnReceiveCMBillingNotify
 * asks the China Mobile billing plug-in to pay the orderId; when it answers paid,
 * OnReceiveCMBillingFinishRecharge(orderId) follows.
 */
using UnityEngine;

public class WebViewCMBillingReceiver : MonoBehaviour
{
    void OnReceiveBillingFinishNotify(UniWebViewMessage message)
    {
        SendMessage("OnReceiveBillingFinishNotifyRecharge", message.args["orderId"]);
    }

    void OnReceiveCMBillingNotify(UniWebViewMessage message)
    {
        string orderId = message.args["orderId"];
        AndroidJavaClass billing = new AndroidJavaClass("com.QualeZa.UnityPlugin.ChinaMobile.Setup");
        if (billing.CallStatic<bool>("pay", orderId))
        {
            SendMessage("OnReceiveCMBillingFinishRecharge", orderId);
        }
    }
}

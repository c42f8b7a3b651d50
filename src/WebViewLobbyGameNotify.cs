/*
 * Routes the web page's LobbyGame message (the page starts a fast-login pretest) to
 * OnReceiveLobbyGameNotify on the object's scripts; here it keeps the page's child and starts the exam
 * it names as a fast-login pretest.
 */
using UnityEngine;

[RequireComponent(typeof(UIWebBrowser))]
public class WebViewLobbyGameNotify : MonoBehaviour
{
    void Awake()
    {
        GetComponent<UIWebBrowser>().AddSendMessage("LobbyGame", "OnReceiveLobbyGameNotify");
    }

    void OnReceiveLobbyGameNotify(UniWebViewMessage message)
    {
        PlayerPrefs.SetString("cid", message.args["cid"]);
        QuizSaveData.ExamID = message.args["ExamID"];
        gameObject.AddComponent<QuizManager>().getquiz(1);
    }
}

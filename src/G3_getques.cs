/*
 * Fetches the quiz for this game from the quiz server, or reads an assigned test asset instead,
 * and hands it to G3_MainGame. Start reads the host and player ids and calls getquiz; the loader's
 * finish callback parses the JSON, stores level, sid, question count and the full data in
 * G3_MainGame statics, then calls Startasset.
 */
using UnityEngine;

public class G3_getques : MonoBehaviour {

    private string gameid = "XQG20001"; 
    private string uid = string.Empty;
    private string cid = string.Empty;
    private string accesstoken = string.Empty;
    private string serverurl = string.Empty;
    private string getquizurl = "webservices/game/quiz.ashx";
    public TextAsset testques;

	// Use this for initialization
	void Start () {
        serverurl = ServerDefine.AppQuizGameHost;
        // Stored PlayerPrefs values win; the second arguments apply only when a key is missing.
        cid = PlayerPrefs.GetString("cid", "1008");
        uid = PlayerPrefs.GetString("uid", "10000012");
        accesstoken = PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN");
        getquiz();
	}
	

    //================================================================
    //                   Get Quiz in Game
    //================================================================

    public void getquiz()
    {
        // Overwrites the field's initial path, so every request goes to serverurl plus this path.
        getquizurl = "ajax/MobileQuizData";
        string actionUrl = serverurl + getquizurl;
        WwwTextLoader loader = IWwwLoaderBase<WwwTextLoader, string>.Create();
        loader.Setup.BaseUrl = actionUrl;
        loader.Setup.Post.Add("uid", uid);
        loader.Setup.Post.Add("access_token", accesstoken);
		loader.Setup.Post.Add("cid", cid);
        loader.Setup.Post.Add("gameid", gameid);
        loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
        loader.AddLoading<UIWwwLoading>(null);
        loader.OnLoadedFinish += WaitResponse_Sendapppurchase;
        loader.Load();
    }


     private void WaitResponse_Sendapppurchase(string content)
    {
        // An assigned testques asset takes priority: the server reply is ignored and the asset's
        // JSON is parsed.
        if (testques != null)
        {
            var Jsdata = LitJson.JsonMapper.ToObject(testques.text);
            parseJsonData(Jsdata);
        }
        else
        {
            // Skips anything before the first brace, e.g. a reply "ok{...}" is parsed from "{".
            int jsonindex = content.IndexOf("{");
            // A reply with no JSON object holds no questions: back to the lobby.
            if (jsonindex < 0)
            {
                Teleportation.Goto("Lobby");
                return;
            }
            int len = content.Length;

            var Jsdata = LitJson.JsonMapper.ToObject(content.Substring(jsonindex));
		Debug.Log ("WWW connect success: " + content);
            parseJsonData(Jsdata);
        }
        

    }
    public void parseJsonData(LitJson.JsonData jsonData)
    {
        // Only status 1 updates the statics; Startasset runs either way, so on any other status it
        // sees whatever the statics held before.
        if ((int)jsonData["status"] == 1)
        {
            G3_MainGame.level = (int)jsonData["level"];
            G3_MainGame.sid = (int)jsonData["sid"];
            // Question count; G3_loadassetbundle loops over this many entries.
            G3_MainGame.totallevel = jsonData["question"]["ques"].Count;
            G3_MainGame.alldata = jsonData;
        }
        G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().Startasset();
    }


}

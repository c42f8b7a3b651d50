/*
 * Sends a finished quiz result to the game server and routes the player once it replies. postdata
 * builds a JSON body from the quiz token, the whole seconds since StartTime, the collected results
 * and the fast-login flag. It posts this with the access token, child ID and exam ID, clears the
 * cached lists the result changes, and resets QuizSaveData. On reply, fast-login players go to the
 * pretest report scene. Others go to the Lobby when the reply has no data, or see a success board.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using LitJson;

public class QuizSendData : MonoBehaviour
{
    private UIWwwLoading mUILoading;
    private int testisfirstlogin;

    //-------------send data-------------------
    private string productid = "";

    public void postdata()
    {
        // Uses child ID "37" when none is stored.
        string childid = PlayerPrefs.GetString("cid", "37");
        productid = QuizSaveData.ExamID;
        string urlGameList = ServerDefine.GameServerHost + "lobby/GetPreTest?ChildID=" + childid;
        // Dropping the cached pre-test list makes its next request go to the server.
        WwwLoaderMemoryCache<string>.Remove(urlGameList);
        float finishtime = Time.time;
        JsonData CA = new JsonData();

        CA["token"] = (string)QuizSaveData.QuizAllData["question"]["token"];
        // Whole seconds since StartTime, truncated; for example, a start of 10.0 and a finish of
        // 95.8 give 85.
        CA["duration"] = (int)(finishtime - QuizSaveData.StartTime);
        CA["result"] = QuizSaveData.QuizSendGamedata;

        string URL = ServerDefine.GameServerHost + "appwebview/SendScore";
        CA["fastlogin"] = QuizSaveData.IsFastLogin;
        try
        {
            string ssss = CA.ToJson();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }

        WwwTextLoader ret;
        ret = WwwTextLoader.Create();
        ret.Setup.BaseUrl = URL;
        ret.Setup.Post.Add("access_token", QuizSaveData.Access_token_pretest);
        ret.Setup.Post.Add("cid", childid);
        ret.Setup.Post.Add("examid", QuizSaveData.ExamID);
        ret.Setup.Post.Add("data", CA.ToJson());
        Debug.Log(CA.ToJson());

        WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll");

        ret.AddExceptionHandler<UIWwwGameLoaderRetry>();
        ret.AddLoading<UIWwwLoading>(null);
        ret.OnLoadedFinish += WaitResponse_Sendapppurchase;
        ret.Load();
        //======================================
        testisfirstlogin = QuizSaveData.IsFastLogin;
        QuizSaveData.InitialAll();
    }

    private void WaitResponse_Sendapppurchase(string content)
    {

        // Parsing starts at the first '{', so any text before it is skipped.
        int size1 = content.IndexOf("{");
        int len = content.Length;
        // A reply with no JSON object is taken as one with no data.
        JsonData jsonData = size1 < 0 ? null : JsonMapper.ToObject(content.Substring(size1));
        Debug.Log("WWW connect success: " + content);
        QuizSaveData.InitialAll();
        Resources.UnloadUnusedAssets();

        if (testisfirstlogin == 1)
        {
            Teleportation.Goto("ExperiencePretestReport");
        }
        else
        {
            parseSuccessJsonData(jsonData);
        }
    }

    public void parseSuccessJsonData(JsonData jsonData)
    {
        QuizSaveData.InitialAll();
        Resources.UnloadUnusedAssets();

        // A missing reply object, or an empty data member, sends the player back to the Lobby.
        if (jsonData == null || jsonData["data"].Count == 0)
        {
            Teleportation.Goto("Lobby");
        }
        else
        {
            GameObject SuccessBoard = (GameObject)Instantiate(Resources.Load("SuccessBoard"));
            SuccessBoard.GetComponent<QuizSuccessBoard>().ChangeTitle(jsonData["data"]["Description"].ToString(), (int)jsonData["data"]["value"]);
            // Removing the cached money query makes the next balance request fetch from the
            // server.
            WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);
        }
    }



    /// <summary>
    /// Removes the entry with a matching ProductID from the YW.ClassroomList array in the cached
    /// parent display list, then writes the list back serialized. The loop breaks right after
    /// Remove, so the foreach never continues over the changed list.
    /// </summary>
    private void ClearCache(string ProductID)
    {
        string contents = WwwLoaderMemoryCache<string>.Get(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll");
        Dictionary<string, object> productListDict = Json.Deserialize(contents)
                as Dictionary<string, object>;
        List<object> productJsonData = (List<object>)productListDict["YW.ClassroomList"];

        foreach (object p in productJsonData)
        {
            Dictionary<string, object> ProductInfo = (Dictionary<string, object>)p;
            print("==================" + ProductInfo["ProductID"].ToString());
            if (ProductInfo["ProductID"].ToString() == ProductID)
            {
                productJsonData.Remove(p);
                break;
            }
        }
        string a = MiniJSON.Json.Serialize(productListDict);
        WwwLoaderMemoryCache<string>.Set(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll",
           MiniJSON.Json.Serialize(productListDict));
    }
}

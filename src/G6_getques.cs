/*
 * Gets the question set when the scene starts, either from quiz data already held in QuizSaveData
 * or by POSTing the player's uid, access token, cid and game id to the quiz endpoint. The parsed
 * result goes into G6_MainGame's static fields. In both paths Startasset is called next, which
 * starts the asset loading that depends on that data.
 */
using LitJson;
using UnityEngine;

public class G6_getques : MonoBehaviour
{
	private string serverurl;

	public TextAsset testques;

	private string gameid = "XQG20005";

	private string uid = string.Empty;

	private string cid = string.Empty;

	private string accesstoken = string.Empty;

	private string getquizurl = "webservices/game/quiz.ashx";

	private void Start()
	{
		serverurl = ServerDefine.AppQuizGameHost;
		// PlayerPrefs values fall back to the given defaults when the keys are not set.
		cid = PlayerPrefs.GetString("cid", "1008");
		uid = PlayerPrefs.GetString("uid", "10000012");
		accesstoken = PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN");
		if (QuizSaveData.IsPlayingQuiz)
		{
			parseQuizJsonData(QuizSaveData.QuizAllData);
		}
		else
		{
			getquiz();
		}
	}

	public void getquiz()
	{
		// Replaces the path set in the field initializer before the request URL is built.
		getquizurl = "ajax/MobileQuizData";
		string url = serverurl + getquizurl;
		WwwTextLoader loader = IWwwLoaderBase<WwwTextLoader, string>.Create();
		loader.Setup.BaseUrl = url;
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
		// An assigned testques asset takes the place of the server reply, and the downloaded
		// content is ignored.
		if (testques != null)
		{
			JsonData resultdata = JsonMapper.ToObject(testques.text);
			parseJsonData(resultdata);
		}
		else
		{
			// JSON parsing starts at the first '{', which skips any text the reply carries before
			// the object.
			int jsonindex = content.IndexOf("{");
			// A reply with no JSON object holds no questions: back to the lobby.
			if (jsonindex < 0)
			{
				Teleportation.Goto("Lobby");
				return;
			}
			JsonData resultdata = JsonMapper.ToObject(content.Substring(jsonindex));
			Debug.Log("WWW connect success: " + content);
			parseJsonData(resultdata);
		}
	}

	public void parseJsonData(JsonData jsonData)
	{
		// The G6_MainGame statics are only filled when status is 1, but Startasset runs whatever
		// the status is.
		if ((int)jsonData["status"] == 1)
		{
			G6_MainGame.level = (int)jsonData["level"];
			G6_MainGame.sid = (int)jsonData["sid"];
			// The level count equals the number of entries in question.ques.
			G6_MainGame.totallevel = jsonData["question"]["ques"].Count;
			G6_MainGame.alldata = jsonData;
		}
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().Startasset();
	}

	public void parseQuizJsonData(JsonData jsonData)
	{
		if ((int)jsonData["status"] == 1)
		{
			G6_MainGame.totallevel = QuizSaveData.OneGameStage;
			G6_MainGame.alldata = jsonData;
		}
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().Startasset();
	}
}

using System;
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
		this.serverurl = ServerDefine.AppQuizGameHost;
		this.cid = PlayerPrefs.GetString("cid", "1008");
		this.uid = PlayerPrefs.GetString("uid", "10000012");
		this.accesstoken = PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN");
		if (QuizSaveData.IsPlayingQuiz)
		{
			this.parseQuizJsonData(QuizSaveData.QuizAllData);
		}
		else
		{
			this.getquiz();
		}
	}

	public void getquiz()
	{
		this.getquizurl = "ajax/MobileQuizData";
		string baseUrl = this.serverurl + this.getquizurl;
		WwwTextLoader wwwTextLoader = IWwwLoaderBase<WwwTextLoader, string>.Create();
		wwwTextLoader.Setup.BaseUrl = baseUrl;
		wwwTextLoader.Setup.Post.Add("uid", this.uid);
		wwwTextLoader.Setup.Post.Add("access_token", this.accesstoken);
		wwwTextLoader.Setup.Post.Add("cid", this.cid);
		wwwTextLoader.Setup.Post.Add("gameid", this.gameid);
		wwwTextLoader.AddExceptionHandler<UIWwwGameLoaderRetry>();
		wwwTextLoader.AddLoading<UIWwwLoading>(null);
		wwwTextLoader.OnLoadedFinish += new Action<string>(this.WaitResponse_Sendapppurchase);
		wwwTextLoader.Load();
	}

	private void WaitResponse_Sendapppurchase(string content)
	{
		if (this.testques != null)
		{
			JsonData jsonData = JsonMapper.ToObject(this.testques.text);
			this.parseJsonData(jsonData);
		}
		else
		{
			int num = content.IndexOf("{");
			// A reply with no JSON object holds no questions: back to the lobby.
			if (num < 0)
			{
				Teleportation.Goto("Lobby");
				return;
			}
			JsonData jsonData2 = JsonMapper.ToObject(content.Substring(num));
			UnityEngine.Debug.Log("WWW connect success: " + content);
			this.parseJsonData(jsonData2);
		}
	}

	public void parseJsonData(JsonData jsonData)
	{
		if ((int)jsonData["status"] == 1)
		{
			G6_MainGame.level = (int)jsonData["level"];
			G6_MainGame.sid = (int)jsonData["sid"];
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

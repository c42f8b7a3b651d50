/*
 * Gets question data at scene start, stores it in G4_MainGame's statics and then calls Startasset.
 * Quiz mode reuses QuizSaveData.QuizAllData, while single play posts to the quiz data endpoint; an
 * assigned testques replaces the server reply.
 */
using System;
using UnityEngine;
using LitJson;

public class G4_getques : MonoBehaviour
{
	private string gameid = "XQG20004";
	private string uid = string.Empty;
	private string cid = string.Empty;
	private string accesstoken = string.Empty;
	private string serverurl;
	private string getquizurl = "webservices/game/quiz.ashx";
	public TextAsset testques;
	
	private void Start()
	{
		serverurl = ServerDefine.AppQuizGameHost;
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
	
	/// <summary>
	/// for one quiz game
	/// </summary>
	public void getquiz()
	{
		// Replaces the field's initial path before the URL is built.
		getquizurl="ajax/MobileQuizData";
		string postserver=serverurl+getquizurl;
		
		WwwTextLoader wwwTextLoader = WwwTextLoader.Create();
		wwwTextLoader.Setup.BaseUrl = postserver;
		wwwTextLoader.Setup.Post.Add("uid", uid);
		wwwTextLoader.Setup.Post.Add("access_token", accesstoken);
		wwwTextLoader.Setup.Post.Add("cid", cid);
		wwwTextLoader.Setup.Post.Add("gameid", gameid);
		wwwTextLoader.AddExceptionHandler<UIWwwGameLoaderRetry>();
		wwwTextLoader.AddLoading<UIWwwLoading>();
		wwwTextLoader.OnLoadedFinish += WaitResponse_Sendapppurchase;
		wwwTextLoader.Load();
	}
	
	void WaitResponse_Sendapppurchase(string content)
	{
		// When testques is assigned, the server content is ignored.
		if (testques != null)
		{
			JsonData jsonData = JsonMapper.ToObject(testques.text);
			parseJsonData(jsonData);
			return;
		}
		// Any text before the first '{' is dropped before parsing.
		int jsonindex = content.IndexOf("{");
		// A reply with no JSON object holds no questions: back to the lobby.
		if (jsonindex < 0)
		{
			Teleportation.Goto("Lobby");
			return;
		}
		int l = content.Length;
		JsonData jsonData1 = JsonMapper.ToObject(content.Substring(jsonindex));
		Debug.Log("WWW connect success: " + content);
		parseJsonData(jsonData1);
	}
	
	public void parseJsonData(JsonData jsonData)
	{
		if((int)jsonData["status"] == 1)
		{
			G4_MainGame.level=(int)jsonData["level"];
			G4_MainGame.sid=(int)jsonData["sid"];
			// One level per ques entry.
			G4_MainGame.totallevel=jsonData["question"]["ques"].Count;
			G4_MainGame.alldata=jsonData;

		}
		G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().Startasset();
	}
	
	public void parseQuizJsonData(JsonData jsonData)
	{
		if((int)jsonData["status"] == 1)
		{
			// alldata holds every quiz game's stages, so each game plays OneGameStage of them,
			// offset in getthisstagedata.
			G4_MainGame.totallevel=QuizSaveData.OneGameStage;
			G4_MainGame.alldata=jsonData;
			
		}
		G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().Startasset();
	}
}

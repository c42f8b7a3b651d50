/*
 * Fetches the question set, stores it in G5_MainGame's static fields, then starts asset loading.
 * When a saved quiz is in progress, its data is used directly. Otherwise the uid, access token,
 * cid and game id are posted to the quiz endpoint, and the reply is parsed when it arrives.
 */
using UnityEngine;
using System;
using LitJson;

public class G5_getques : MonoBehaviour {
	
	string serverurl;
	public TextAsset testques;
	string gameid = "XQG20006";
	string uid = string.Empty;
	string cid = string.Empty;
	string accesstoken = string.Empty;
	string getquizurl = string.Empty;

	void Start () {
		serverurl =  ServerDefine.AppQuizGameHost;
		// The second arguments are the values used when PlayerPrefs has no stored key.
		cid = PlayerPrefs.GetString("cid","1008");
		uid = PlayerPrefs.GetString("uid","10000012");
		accesstoken = PlayerPrefs.GetString("AccessToken","YOUR_ACCESS_TOKEN");
		
		if(QuizSaveData.IsPlayingQuiz)
		{
			this.parseQuizJsonData(QuizSaveData.QuizAllData);
		}
		else
		{
			this.getquiz();
		}
	}
	public void getquiz(){
		getquizurl = "ajax/MobileQuizData";
		string url = serverurl + getquizurl;
		
		WwwTextLoader loader = WwwTextLoader.Create();
		loader.Setup.BaseUrl = url;
		
		//Sendauthenticate
		loader.Setup.Post.Add("uid", uid);
		loader.Setup.Post.Add("access_token", accesstoken);
		loader.Setup.Post.Add("cid", cid);
		loader.Setup.Post.Add("gameid", gameid);
		
		loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
		loader.AddLoading<UIWwwLoading>();
		loader.OnLoadedFinish += WaitResponse_Sendapppurchase;
		loader.Load();
	}
	private void WaitResponse_Sendapppurchase(string content){
		//test standalone
		if(testques!=null){
			// When testques is assigned, its JSON replaces whatever the server returned.
			JsonData resultdata = JsonMapper.ToObject(testques.text);
			parseJsonData(resultdata);
		}
		else{
			// Any text before the first '{' is dropped before parsing.
			int jsonindex = content.IndexOf("{");
			// A reply with no JSON object holds no questions: back to the lobby.
			if (jsonindex < 0)
			{
				Teleportation.Goto("Lobby");
				return;
			}
			int contentlength = content.Length;
			JsonData resultdata = JsonMapper.ToObject(content.Substring(jsonindex));
			Debug.Log ("WWW connect success: " + content);
			parseJsonData(resultdata);
		}
		
	}
	public void parseJsonData(JsonData jsonData)
	{	
		// Status 1 marks a usable reply; totallevel becomes the number of entries in
		// question.ques.
		if( (int)jsonData["status"] == 1)
		{
			G5_MainGame.level = (int)jsonData["level"];
			G5_MainGame.sid = (int)jsonData["sid"];
			G5_MainGame.totallevel = jsonData["question"]["ques"].Count;
			G5_MainGame.alldata = jsonData;
		}
		else
		{
			Teleportation.Goto("Lobby");
		}
		G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().Startasset();
	}
	
	public void parseQuizJsonData(JsonData jsonData)
	{
		if( (int)jsonData["status"] == 1)
		{
			// Saved quizzes take the stage count from QuizSaveData and leave level and sid
			// unchanged.
			G5_MainGame.totallevel = QuizSaveData.OneGameStage;
			G5_MainGame.alldata = jsonData;
		}
		
		G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().Startasset();
	}
}

/*
 * Fetches the quiz data and hands it to G1_MainGame. If a saved quiz is in play, its stored JSON
 * is parsed at once; otherwise the player's ids and token are posted to the quiz host and the
 * reply is parsed when it arrives. Both parse paths store the data in G1_MainGame statics and then
 * call Startasset, which continues the game.
 */
using UnityEngine;
using LitJson;

public class G1_getques : MonoBehaviour {
	
	//private data
	private string gameid="XQG20002";
	private string uid=string.Empty;
	private string cid=string.Empty;
	private string accesstoken=string.Empty;
	private string serverurl;
	private string getquizurl="webservices/game/quiz.ashx";
	
	public TextAsset testques;
	
	private void Start() {
		serverurl=ServerDefine.AppQuizGameHost;
		cid=PlayerPrefs.GetString("cid","1008");
		uid=PlayerPrefs.GetString("uid","10000012");
		accesstoken=PlayerPrefs.GetString("AccessToken","YOUR_ACCESS_TOKEN");
		
		if(QuizSaveData.IsPlayingQuiz){
			parseQuizJsonData(QuizSaveData.QuizAllData);
		}else{
			getquiz ();
		}
	}
	
	public void getquiz() {
		getquizurl="ajax/MobileQuizData";
		string Url=serverurl+getquizurl;
		WwwTextLoader wwwQiznotice=IWwwLoaderBase<WwwTextLoader,string>.Create();
		wwwQiznotice.Setup.BaseUrl=Url;
		
		wwwQiznotice.Setup.Post.Add("uid",uid);
		wwwQiznotice.Setup.Post.Add("access_token",accesstoken);
		wwwQiznotice.Setup.Post.Add("cid",cid);
		wwwQiznotice.Setup.Post.Add("gameid",gameid);
		
		wwwQiznotice.AddExceptionHandler<UIWwwGameLoaderRetry>();
		wwwQiznotice.AddLoading<UIWwwLoading>(null);
		wwwQiznotice.OnLoadedFinish+=WaitResponse_Sendapppurchase;
		wwwQiznotice.Load();
	}
	
	private void WaitResponse_Sendapppurchase(string content){
		// Unity's overloaded equality makes a destroyed component compare equal to null, so a
		// reply arriving after this object is gone is dropped.
		if( this == null){
			return;
		}
		
		
		// An assigned testques asset replaces the server reply entirely.
		if(testques!=null){
			JsonData jsonData=JsonMapper.ToObject(testques.text);
			parseJsonData(jsonData);
		}else{
		
		// The reply is parsed from its first brace onward, so any text before the JSON object is
		// skipped.
		int header_end=content.IndexOf("{");
		// A reply with no JSON object holds no questions: back to the lobby.
		if(header_end<0){
			Teleportation.Goto("Lobby");
			return;
		}
		JsonData jsonData=JsonMapper.ToObject(content.Substring(header_end));

		
		Debug.Log("WWW connect success: " + content);
		
		parseJsonData(jsonData);
		}
	}
	
	public void parseJsonData(JsonData jsonData){
		// The statics are only filled when status is 1, yet Startasset runs in either case.
		if((int)jsonData[(string)"status"]==1){
			G1_MainGame.level=(int)jsonData["level"];
			G1_MainGame.sid=(int)jsonData["sid"];
			G1_MainGame.totallevel=jsonData["question"]["ques"].Count;
			G1_MainGame.alldata=jsonData;
		}
		G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().Startasset();
	}
	
	public void parseQuizJsonData(JsonData jsonData){
		if((int)jsonData[(string)"status"]==1){
			G1_MainGame.totallevel=QuizSaveData.OneGameStage;
			Debug.Log("3");
			G1_MainGame.alldata=jsonData;
			Debug.Log("4");
		}
		G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().Startasset();
	}
}

/*
 * Gets the question set and hands it to G2_MainGame. At Start it reads the player ids and token
 * from PlayerPrefs. In quiz mode it takes the stored QuizSaveData instead of using the network;
 * otherwise getquiz posts to the server. Both paths fill G2_MainGame's static fields only when
 * status is 1, then call Startasset in either case.
 */
using UnityEngine;
using LitJson;
 
public class G2_getques : MonoBehaviour {
	
	
	/// <summary>
	/// When this is set, its text is parsed in place of the server reply, although the request is
	/// still sent.
	/// </summary>
	public TextAsset testques;
	
	 
	private string gameid = "XQG20003";    
	
	private string uid = string.Empty;
	private string cid = string.Empty;
	private string accesstoken = string.Empty;
	 
	private string serverurl = string.Empty;
	
	private string getquizurl = "webservices/game/quiz.ashx"; 
	 
	
	// Use this for initialization
	void Start () {
		serverurl = ServerDefine.AppQuizGameHost; 
		cid =  PlayerPrefs.GetString("cid", "1008");
	 	uid = PlayerPrefs.GetString("uid", "10000012");
		accesstoken = PlayerPrefs.GetString("AccessToken",  "YOUR_ACCESS_TOKEN");
		
		if( QuizSaveData.IsPlayingQuiz ){
			parseQuizJsonData( QuizSaveData.QuizAllData );
			return;
		}
		
		getquiz();
	}
	
	
	public void getquiz(){
		getquizurl  = "ajax/MobileQuizData";
		string baseUrl = this.serverurl + this.getquizurl;
		WwwTextLoader geter = IWwwLoaderBase<WwwTextLoader, string>.Create();
		geter.Setup.BaseUrl = baseUrl;
        geter.Setup.Post.Add("uid",    uid);
        geter.Setup.Post.Add("access_token", accesstoken);
        geter.Setup.Post.Add("cid", cid);
        geter.Setup.Post.Add("gameid", gameid);
        geter.AddExceptionHandler<UIWwwGameLoaderRetry>();
        geter.AddLoading<UIWwwLoading>(null);
        
		geter.OnLoadedFinish+=new System.Action<string>(WaitResponse_Sendapppurchase);
        geter.Load();
	}
	
	private void WaitResponse_Sendapppurchase(string content)
	{
		if(testques != null) {
			JsonData jd = JsonMapper.ToObject(testques.text);
			parseJsonData(jd);
		}
		else {
			// Text before the first '{' is dropped; for example, a reply of ok{"status":1,...} is
			// parsed from the brace onward.
			int begin = content.IndexOf("{");
			// A reply with no JSON object holds no questions: back to the lobby.
			if(begin < 0) {
				Teleportation.Goto("Lobby");
				return;
			}
			JsonData jd = JsonMapper.ToObject(content.Substring(begin));
	   		Debug.Log("WWW connect success: " + content);
			parseJsonData(jd);
		}
	} 	 
	
	
	public void parseJsonData(JsonData jsonData)
	{
	 
		// Any status other than 1 leaves the static fields as they were, but Startasset below
		// still runs.
		if((int)jsonData["status"]==1){
			G2_MainGame.level = (int)jsonData["level"];
			G2_MainGame.sid = (int)jsonData["sid"];
			// totallevel is the number of entries under question.ques.
			G2_MainGame.totallevel = jsonData["question"]["ques"].Count;
			G2_MainGame.alldata = jsonData;
		}
	 	G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().Startasset();
	}
	
	public void parseQuizJsonData(JsonData jsonData){
		if( (int)jsonData["status"] == 1 ){
			// In quiz mode the stage count comes from QuizSaveData.OneGameStage rather than from
			// the question count, and level and sid are not set.
			G2_MainGame.totallevel = QuizSaveData.OneGameStage;
			G2_MainGame.alldata = jsonData;
		}
		G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().Startasset();
	}
}

/*
 * Runs one answer-picking game scene. G4_getques fills the shared static fields with question
 * data, Startasset loads the stage data and assets, and SetAni builds the scene once the asset
 * bundle is registered. Startgame then shows the stage. Each pick goes through Anstest, endclimb
 * and WaitAtkOver, which branches into a right, wrong or neutral chain of timed coroutines that
 * ends by hiding Mask. When every correct board of a stage has been hit, the result is saved and
 * ChangeLevel either scrolls to the next stage or flies the character out, shows feedback and
 * posts scores. clearalldata resets the statics whenever the scene is left.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class G4_MainGame : MonoBehaviour
{
	/// <summary>
	/// Zero-based stage index within this game; in quiz mode getthisstagedata and savedata add an
	/// offset to it before reading alldata.
	/// </summary>
	public static int nowlevel=0;
	public static int nowsbananas=0;
	/// <summary>
	/// Sum of right and wrong answers for the current stage, set by getthisstagedata.
	/// </summary>
	public static int ansnum=4;
	public static int totallevel;
	/// <summary>
	/// Whole parsed question reply, assigned by G4_getques before Startasset runs.
	/// </summary>
	public static JsonData alldata;
	public static JsonData ansarray;
	public static JsonData wransarray;
	public static JsonData quesarray;
	public static string questip;
	public static string questipsound;
	/// <summary>
	/// Lets other components, such as G4_getques and G4_TAwin, reach this instance through
	/// GetComponent.
	/// </summary>
	public static GameObject Maingameobject;
	public static string qtype;
	public static string atype;
	public static JsonData ans_serial;
	public static JsonData wrans_serial;

	public GameLoadbar loadingbar;
	public GameFeedBack FeedBackControl;

	/// <summary>
	/// Stays 1 while no wrong board has been hit in the stage, becomes 0 on a wrong hit, and is
	/// saved as "correct".
	/// </summary>
	private int rwdata=1;

	private string qid;
	private string gameid;
	private JsonData gamedata;
	private JsonData allansresult;
	private JsonData savegamedata;

	public static int sid;
	public static string token;
	public static int level;
	private float Starttime;
	private float Endtime;

	/// <summary>
	/// Shown by Awake; every answer chain ends by hiding it through closemask.
	/// </summary>
	public GameObject Mask;

	private GameObject Taizan;
	private GameObject TaizanAniOB;
	private G4_TAcontrol TaizanAniCon;
	private GameObject RockBombAni;
	private GameObject BombAni;
	private GameObject MonkeyAni;
	private GameObject Mountain_1;
	private GameObject Mountain_2;
	public GameObject ansboard_move;
	public G4_anscontrol Anscon;
	public G4_quescontrol Qcon;
	public G4_loadassetbundle Assetcn;
	public G4_soundcontrol Soundcon;
	public G4_TAwin TAwinCon;


	/// <summary>
	/// Branch selector for WaitAtkOver: 0 is neutral, 1 is right, and any other value is wrong.
	/// </summary>
	private int thisansRW;
	private GameObject thisansOB;
	
	/// <summary>
	/// Right hits so far in this stage, compared with ans_serial.Count.
	/// </summary>
	private int stageansright;

	private bool Swf_Asset_OK;

	void Awake()
	{
		// Runs before Maingameobject is assigned because clearalldata sets it to null.
		clearalldata();
		Maingameobject = this.gameObject;
		Mask.SetActive(true);		
	}

	// Use this for initialization
	void Start ()
	{
		Maingameobject = this.gameObject;
		savegamedata = new JsonData();
		gamedata = new JsonData();
		// postdata overwrites duration and token before sending.
		gamedata ["duration"] = 20;
		gamedata ["token"] = "abcc123";
		gamedata ["result"] = savegamedata;		
			
	}

	public void getbundle()
	{
		//for bundle server
		string assetBundleUrl = ServerDefine.AssetBundleHost + "G4_swf.unity3d";
		
		WWW www = new WWW(assetBundleUrl);
		StartCoroutine(WaitbundleResponse(www));	
	}
	IEnumerator WaitbundleResponse(WWW www)
	{		
		// Waits until the download completes or fails.
		yield return www;
		
		if (www.error == null)
		{
			Debug.Log("WWW connect success: " + www.text);	
			AssetBundle assetbun=www.assetBundle;
			// Registers the bundle with the pumpkin.swf root resource loader before SetAni
			// instantiates its clips.
			pumpkin.swf.BuiltinResourceLoader loader = pumpkin.swf.MovieClipPlayer.rootResourceLoader as pumpkin.swf.BuiltinResourceLoader;
			loader.addAssetBundle(assetbun);
			SetAni();	
		}
		else {
			// On a download error the shared state is reset and the scene returns to the Lobby.
			clearalldata();
			Teleportation.Goto("Lobby");
			Debug.Log("www.error = " + www.error);
		}
			
	}
	public void Startasset()
	{
		// Fills the static stage fields for nowlevel before asset loading starts.
		getthisstagedata(nowlevel);
		Assetcn.loadasset();
		
	}

	public void SetAni()
	{
		GameObject Beachscene=Object.Instantiate(Assetcn.mResources["bg"]) as GameObject;
		// Only direct children are checked, matched by exact name.
		foreach(Transform Mchild in Beachscene.transform)
		{
			if(Mchild.name=="moutain_1")
				Mountain_1=Mchild.gameObject;
			else if(Mchild.name=="moutain_2")
				Mountain_2=Mchild.gameObject;
		}
		Taizan=Object.Instantiate(Assetcn.mResources["TA_Eagle"]) as GameObject;
		foreach(Transform Mchild in Taizan.transform)
		{
			if(Mchild.name=="TA")
			{
				TaizanAniOB=Mchild.gameObject;
				// The controller is added at runtime to the child named "TA"; without that child
				// TaizanAniCon stays null and the next line needs it.
				TaizanAniCon=Mchild.gameObject.AddComponent<G4_TAcontrol>();
			}
		}
		TaizanAniCon.PlayClip("TA_idle1",true);
		
		MonkeyAni=Object.Instantiate(Assetcn.mResources["MonkeyAni"]) as GameObject;
		RockBombAni=Object.Instantiate(Assetcn.mResources["RockBombAni"]) as GameObject;
		BombAni=Object.Instantiate(Assetcn.mResources["Bombani"]) as GameObject;
		// Start of timed play; postdata subtracts it from Endtime.
		Starttime=Time.time;
		loadingbar.goframe(100);
		
	}

	/// <summary>
	/// Order matters: textures and answers are filled, setinit resets per-stage state, then the
	/// question UI appears. "P" brings in all question blocks and "S" the voice block; any other
	/// qtype shows only the bar.
	/// </summary>
	public void Startgame()
	{
		Qcon.setquesblocktexture();
		Anscon.putdatainans();
		setinit();
		Qcon.quesbarin();
		if(qtype=="P")
		{
			Qcon.quesblockallin();
		}
		else if(qtype=="S")
		{
			Qcon.voiceblockin();
		}

		iTween.MoveTo(Taizan,iTween.Hash("x",0,"y",0,"easeType",iTween.EaseType.linear,"time",0.5f));
	}
	private void setinit()
	{
		rwdata=1;
		allansresult=new JsonData();
		// Adding and then clearing turns the fresh JsonData into an empty array, so ToJson writes
		// [] even if nothing is added later.
		allansresult["ans_serials"]=new JsonData();
		allansresult["ans_serials"].Add(0);
		allansresult["ans_serials"].Clear();
		allansresult["wrans_serials"]=new JsonData();
		allansresult["wrans_serials"].Add(0);
		allansresult["wrans_serials"].Clear();

		stageansright=0;
		Anscon.ansposinit();		
		Qcon.setquesinit();

	}

	public void closemask()
	{
		Mask.SetActive(false);
	}

	public void openmask()
	{
		Mask.SetActive(true);
	}
	
	/// <summary>
	/// The root Taizan moves horizontally to targetposx+270, while the child moves vertically so
	/// that it ends 180 below targetposy. For example, with targetposy 500 and the child at y 300,
	/// it moves up by 20 to 320, and since |20| &gt;= 20 the climb clip plays.
	/// </summary>
	public void Anstest(int rightorwrong,GameObject boardob,float targetposx,float targetposy)
	{
		thisansOB=boardob;
		thisansRW=rightorwrong;
		if(Mathf.Abs(targetposy - TaizanAniOB.transform.position.y-180)>=20)
		{			
			TaizanAniCon.PlayClip("TA_climb",true);
		}
		// After 0.5 s iTween calls endclimb on this object by name.
		iTween.MoveTo(Taizan,iTween.Hash("x",targetposx+270,"time",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","endclimb","oncompletetarget",this.gameObject));
		iTween.MoveAdd(TaizanAniOB,iTween.Hash("y",targetposy-TaizanAniOB.transform.position.y-180,"time",0.5f,"easeType",iTween.EaseType.linear));
	}

	void endclimb()
	{
		TaizanAniCon.PlayClip("TA_Punch",false);
		StartCoroutine(WaitAtkOver());
	}

	/// <summary>
	/// After a 0.5 s punch wait, the board's parent is hidden and the rock-break clip plays at the
	/// board's position before the branch.
	/// </summary>
	IEnumerator WaitAtkOver()
	{		
		yield return new WaitForSeconds(0.5f);
		Soundcon.playUIsound("Stone_motion_Broken");
		thisansOB.transform.parent.gameObject.SetActive(false);
		RockBombAni.GetComponent<MovieClipBehaviour>().movieClip.gotoAndPlay(0);
		RockBombAni.transform.position=thisansOB.transform.position;
		// A neutral board changes neither the right count nor rwdata.
		if(thisansRW==0)
		{
			TaizanAniCon.PlayClip("TA_idle1",true);
			closemask();
		}
		else if(thisansRW==1)
		{
			stageansright++;
			// The board's ansid is recorded in the stage result.
			allansresult["ans_serials"].Add(thisansOB.GetComponent<G4_ansboard>().ansid);
			MonkeyAni.transform.position=thisansOB.transform.position;
			MonkeyAni.transform.Translate(0,-30,-10);
			MonkeyAni.GetComponent<MovieClipBehaviour>().movieClip.gotoAndPlay(0);
			TaizanAniCon.PlayClip("TA_YA",false);
			Soundcon.playTAsound("SFX_Combo");
			StartCoroutine(WaitYAOver());			
		}
		else
		{
			// One wrong hit marks the whole stage as incorrect, even if it is later completed.
			rwdata=0;
			allansresult["wrans_serials"].Add(thisansOB.GetComponent<G4_ansboard>().ansid);
			//BombBoom
			BombAni.transform.position=thisansOB.transform.position;
			BombAni.transform.Translate(-10,-20,-10);
			BombAni.GetComponent<MovieClipBehaviour>().movieClip.gotoAndPlay(0);
			TaizanAniCon.PlayClip("TA_afraid",true);
			StartCoroutine(WaitBomb());
		}

	}

	/// <summary>
	/// Last step of the wrong-answer chain: WaitBomb waits 0.9 s, WaitFall 1.2 s and AfterBorn 1.4
	/// s, so the mask hides about 3.5 s after the bomb.
	/// </summary>
	private void TAReborn()
	{
		TaizanAniCon.PlayClip("TA_newborn",false);
		StartCoroutine(AfterBorn());
	}
	IEnumerator WaitBomb()
	{		
		yield return new WaitForSeconds(0.9f);
		Soundcon.playUIsound("Bomb_motion_Bomb");
		TaizanAniCon.PlayClip("TA_Fall",false);
		Soundcon.playTAsound("Tarzan_motion_Fall");
		StartCoroutine(WaitFall());
	}

	IEnumerator WaitFall() 
	{		
		yield return new WaitForSeconds(1.2f);
		TAReborn();
	}

	IEnumerator AfterBorn() 
	{		
		yield return new WaitForSeconds(1.4f);
		TaizanAniCon.PlayClip("TA_idle1",true);
		closemask();
	}

	IEnumerator WaitYAOver()
	{
		yield return new WaitForSeconds(2.4f);
		// The stage ends only when right hits equal the number of correct answers listed for it.
		if(stageansright==ans_serial.Count)
		{
			GameObject.Find("ScoreBoard").GetComponent<ScoreBoardSet>().playstar(nowlevel);
			// Saved before ChangeLevel increments nowlevel, so the result uses the finished
			// stage's index.
			savedata(nowlevel);
			ChangeLevel();
		}
		else
		{
			TaizanAniCon.PlayClip("TA_idle1",true);
			closemask();
		}

	}
	private void ChangeLevel()
	{
		nowlevel++;
		
		// totallevel is the count of ques entries, or OneGameStage in quiz mode.
		if(nowlevel<totallevel)
		{
		
			Qcon.quesblockallout();
			Qcon.quesbarout();
			getthisstagedata(nowlevel);
			TaizanAniCon.PlayClip("TA_idle1",true);
			iTween.MoveTo(Taizan,iTween.Hash("x",0,"y",0,"easeType",iTween.EaseType.linear,"time",1));
			// With unrotated objects starting where these tweens last put them, GoNextStage's +820
			// shift puts Mountain_1 at y 30, where Mountain_2 was sent, and ansboard_move back at
			// 0.
			iTween.MoveTo(Mountain_1,iTween.Hash("y",-790,"easeType",iTween.EaseType.linear,"time",1));
			iTween.MoveTo(Mountain_2,iTween.Hash("y",30,"easeType",iTween.EaseType.linear,"time",1));
			iTween.MoveTo(ansboard_move,iTween.Hash("y",-820,"easeType",iTween.EaseType.linear,"time",1,"oncomplete","GoNextStage","oncompletetarget",this.gameObject));
		}
		else
		{
			// After the last stage the character rises to y 1000, then TA_FlyOut runs.
			iTween.MoveTo(Taizan,iTween.Hash("y",1000,"easeType",iTween.EaseType.linear,"time",1,"oncomplete","TA_FlyOut","oncompletetarget",this.gameObject));
			Soundcon.musicsource.Stop();
			Soundcon.playUIsound("BGM_Winner");
		}
	}

	/// <summary>
	/// In quiz mode a game that is not the last advances NowPlayingQuizID and loads the scene named
	/// in GameJsonArray. The last quiz game, and any play outside quiz mode, shows feedback
	/// instead.
	/// </summary>
	void TA_FlyOut()
	{
		if(QuizSaveData.IsPlayingQuiz)
		{
			if(QuizSaveData.NowPlayingQuizID == QuizSaveData.GameJsonArray.Count-1)
			{
				FeedBackControl.PlayFeedBack();
				StartCoroutine(EndFeedBack());
			}
			else
			{
				clearalldata();
				Resources.UnloadUnusedAssets();
				QuizSaveData.NowPlayingQuizID++;
				Teleportation.Goto((string)QuizSaveData.GameJsonArray[QuizSaveData.NowPlayingQuizID]);
			}	
		}
		else
		{
			FeedBackControl.PlayFeedBack();
			StartCoroutine(EndFeedBack());
		}
	}
	
	IEnumerator EndFeedBack()
	{
		// Leaves 3.7 s for the feedback display.
		yield return new WaitForSeconds(3.7f);
		if(QuizSaveData.IsPlayingQuiz)
			GetComponent<QuizSendData>().postdata();
		else
			gobacktolobby();
	}
	
	/// <summary>
	/// Undoes the scroll offset, restores the rocks and starts the next stage.
	/// </summary>
	private void GoNextStage()
	{
		ansboard_move.transform.Translate(0,820,0);
		Mountain_1.transform.Translate(0,820,0);
		Mountain_2.transform.Translate(0,820,0);
		Anscon.showallrock();
		setinit();
		Startgame();
	}
	
	/// <summary>
	/// Does not change scene itself; the scene change follows from parseSuccessJsonData once the
	/// post reply arrives.
	/// </summary>
	public void gobacktolobby()
	{
		postdata();
		Resources.UnloadUnusedAssets();
		QuizSaveData.InitialAll();
		clearalldata();
	}
	private void getthisstagedata(int nowstage)
	{
		if(QuizSaveData.IsPlayingQuiz)
		{
			// Quiz mode indexes into every game's stages; for example, stage 1 of quiz game 2 with
			// OneGameStage 3 reads entry 7.
			nowstage = nowstage + QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}
		Debug.Log("nowlevel="+nowlevel);
		ansnum=alldata["question"]["ques"][nowstage]["ans"].Count+alldata["question"]["ques"][nowstage]["wrans"].Count;
		
		ansarray=alldata["question"]["ques"][nowstage]["ans"];
		wransarray=alldata["question"]["ques"][nowstage]["wrans"];
		quesarray=alldata["question"]["ques"][nowstage]["ques"];
		questip=(string)alldata["question"]["ques"][nowstage]["qdescription"];
		questipsound=(string)alldata["question"]["ques"][nowstage]["qdsound"];
		qtype=(string)alldata["question"]["ques"][nowstage]["qtype"];
		atype=(string)alldata["question"]["ques"][nowstage]["atype"];
		ans_serial=alldata["question"]["ques"][nowstage]["ans_serials"];
		wrans_serial=alldata["question"]["ques"][nowstage]["wrans_serials"];

		token=(string)alldata["question"]["token"];
		
	}

	
	/// <summary>
	/// Shifts the index the same way as getthisstagedata. The result is always added to
	/// savegamedata, and in quiz mode also to QuizSendGamedata.
	/// </summary>
	private void savedata(int nowstage)
	{
		if(QuizSaveData.IsPlayingQuiz)
		{
			nowstage = nowstage + QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}
		allansresult["gameid"]=alldata["question"]["ques"][nowstage]["gameid"];
		allansresult["qid"]=alldata["question"]["ques"][nowstage]["qid"];
		allansresult["correct"]=rwdata;
		if(QuizSaveData.IsPlayingQuiz)
		{
			QuizSaveData.QuizSendGamedata.Add(allansresult);
		}
		savegamedata.Add(allansresult);
		gamedata["result"]=savegamedata;
		
	}


	/// <summary>
	/// Resets only the static fields; instance fields such as gamedata are kept.
	/// </summary>
	void clearalldata()
	{
		nowlevel = 0;
		nowsbananas=0;
		ansnum=0;
		totallevel = 0;
		alldata = null;
		ansarray = null;
		wransarray = null;
		quesarray = null;
		questip = null;
		questipsound = null;
		Maingameobject = null;
		qtype=null;
		atype=null;
		ans_serial = null;
		wrans_serial = null;
		sid=0;
		token=null;
	}
	public void postdata()
	{
		Endtime=Time.time;
		gamedata["token"]=(JsonData)token;
		// Duration is truncated to whole seconds; for example, 12.3 to 95.9 gives 83.
		gamedata["duration"]=(int)(Endtime-Starttime);
		string serverurl=ServerDefine.AppQuizGameHost;
		string method="ajax/MobileSendscore";		
		string postserver=serverurl+method;
		string cid=PlayerPrefs.GetString("cid","1008");

		WwwTextLoader wwwTextLoader = WwwTextLoader.Create();
		wwwTextLoader.Setup.BaseUrl = postserver;


		wwwTextLoader.Setup.Post.Add("uid",PlayerPrefs.GetString("uid","10000012"));
		wwwTextLoader.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken","YOUR_ACCESS_TOKEN"));
		wwwTextLoader.Setup.Post.Add("cid", cid);
		wwwTextLoader.Setup.Post.Add("sid", sid);
		wwwTextLoader.Setup.Post.Add("gameid", "XQG20004");
		// gamedata is serialized here, so the clearalldata call after Load does not change the
		// posted data.
		wwwTextLoader.Setup.Post.Add("data", gamedata.ToJson());
		Debug.Log(gamedata["result"].ToJson());
		wwwTextLoader.AddExceptionHandler<UIWwwGameLoaderRetry>();
		wwwTextLoader.AddLoading<UIWwwLoading>();
		wwwTextLoader.OnLoadedFinish += WaitResponse_Sendapppurchase;
		wwwTextLoader.Load();
		clearalldata();
		Resources.UnloadUnusedAssets();
				
	}
	
	void WaitResponse_Sendapppurchase(string content)
	{
			
		Debug.Log("WWW connect success: " + content);
		JsonData jsonData = JsonMapper.ToObject(content);
		parseSuccessJsonData(jsonData);
	}
	
	public void leavegame()
	{
		clearalldata();
		QuizSaveData.InitialAll();
		Resources.UnloadUnusedAssets();
		Teleportation.Goto("Lobby");
	}
	
	/// <summary>
	/// With status 1 and a non-empty "pass" array, a knowledge board shows each entry and 20 stars
	/// per entry, so 3 entries give 60. Any other reply returns to the Lobby.
	/// </summary>
	public void parseSuccessJsonData(JsonData jsonData)
	{
		if((int)jsonData["status"] == 1)
		{
			if(jsonData["pass"].Count == 0)
			{
				Teleportation.Goto("Lobby");
			}
			else
			{
				
				// Drops these cached replies so the lobby fetches fresh child and star data.
				WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
				WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetStarPoint");
				
				int total_knowledge = jsonData["pass"].Count;
				GameObject KnowledgeBoardobject = (GameObject)GameObject.Instantiate(Resources.Load("NowledgeBoard") as GameObject);
				KnowledgeBoardobject.GetComponent<KnowledgeBoard>().getstarnum = total_knowledge * 20;
				for(int i = 0 ; i < total_knowledge ;i++)
				{
					// Knowledgetxt needs at least as many labels as there are "pass" entries.
					KnowledgeBoardobject.GetComponent<KnowledgeBoard>().Knowledgetxt[i].text = jsonData["pass"][i].ToString();
				}
				KnowledgeBoardobject.GetComponent<KnowledgeBoard>().Knowledgenum = total_knowledge;
				KnowledgeBoardobject.GetComponent<KnowledgeBoard>().setall();
			}
		}
		else
		{
			Teleportation.Goto("Lobby");
		}
	}
}

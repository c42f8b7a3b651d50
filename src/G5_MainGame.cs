/*
 * Runs a quiz game in which a character attacks answer boards, stage by stage, with question data
 * read from the shared JSON in alldata. Startasset reads the current stage and starts asset
 * loading. SetAni builds the background and animations. Startgame places the boards and starts the
 * clock. A pick goes through Anstest and EndAtk, then a chain of iTween oncomplete callbacks:
 * Backtotree and Ontree after most picks, or GotoMid, FlyOutStage and the next-stage or ending
 * steps once every right board is found. Static fields hold the stage data for the other G5
 * components, and clearalldata resets them. Stage results gather in savegamedata and are posted by
 * postdata, whose reply either opens a knowledge board or returns to the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class G5_MainGame : MonoBehaviour {

	public GameFeedBack FeedBackControl;

	//參數
	public static int nowlevel;
	public static int nowsbananas;
	/// <summary>
	/// Number of boards in the stage: the ans count plus the wrans count, set by getthisstagedata.
	/// Awake's clearalldata sets it to 0 first.
	/// </summary>
	public static int ansnum = 4;
	public static int totallevel;
	/// <summary>
	/// Whole question document. getthisstagedata indexes alldata["question"]["ques"][stage] and
	/// ["question"]["token"], so it must be set before Startasset or NextStageIn run.
	/// </summary>
	public static JsonData alldata;
	public static JsonData ansarray;
	public static JsonData wransarray;
	public static JsonData quesarray;
	public static string questip;
	public static string questipsound;
	public static GameObject Maingameobject;
	public static string qtype;
	public static string atype;
	public static JsonData ans_serial;
	public static JsonData wrans_serial;
	public static int sid;
	public static string token;
	public static int level;
	string qid,gameid;
	JsonData gamedata;
	/// <summary>
	/// Record for the current stage: ans_serials and wrans_serials gather picked ansids, and
	/// savedata adds gameid, qid and correct.
	/// </summary>
	JsonData allansresult;
	/// <summary>
	/// One allansresult per finished stage. It is sent as gamedata["result"].
	/// </summary>
	JsonData savegamedata;

	float Starttime;
	float Endtime;

	public GameObject Mask;
	public GameObject Taizan;
	public GameObject Allansboard;

	/// <summary>
	/// The pick being resolved. Anstest stores it and EndAtk reads it 0.5 s later.
	/// </summary>
	bool thisansRW;
	float thisansX,thisansY;
	GameObject thisansOB;
	/// <summary>
	/// Right picks in this stage. The stage ends only when this equals ansarray.Count; wrong picks
	/// never end it.
	/// </summary>
	int stageansright;
	public G5_anscontrol Anscon;
	public G5_quescontrol Qcon;
	public G5_TAani TAcon;
	public G5_TAwin Wincon;
	public G5_Bombani BOcon;
	public G5_loadassetbundle Assetcn;
	public G5_soundcontrol Soundcon;
	GameObject AllTree;
	/// <summary>
	/// Stays 1 until any wrong pick in the stage sets it to 0. savedata writes it as "correct".
	/// </summary>
	int rwdata=1;

	/// <summary>
	/// The sign of localScale x mirrors the character, so it faces right or left.
	/// </summary>
	Vector3 rightface = new Vector3(1,1,1);
	Vector3 leftface = new Vector3(-1,1,1);
	Vector3 orirotate = new Vector3(0,0,0);
	Vector3 bg1pos; 
	Vector3 bg2pos;
	Vector3 bearstpos = new Vector3(-430,0,150);
	Vector3 bearropepos = new Vector3(-430,150,150);
	public GameLoadbar Loadbar;
	/// <summary>
	/// Three-point arc (start, peak, end), reused by Backtotree and GotoMid.
	/// </summary>
	Vector3[] jumppath = new Vector3[3];

	/// <summary>
	/// clearalldata runs before Maingameobject is set, because it nulls that field too. The mask
	/// stays on until closemask is called.
	/// </summary>
	void Awake() {
		clearalldata();
		Maingameobject = this.gameObject;
		Mask.SetActive(true);
	}

	// Use this for initialization
	void Start () {
		Maingameobject = this.gameObject;


		// postdata overwrites duration and token before sending, so only result carries real data
		// from here.
		savegamedata = new JsonData();
		gamedata = new JsonData();
		gamedata["duration"] = 20;
		gamedata["token"] = "abcc123";
		gamedata["result"] = savegamedata;

	}

	public void Startasset()
	{
		getthisstagedata(nowlevel); 
		Assetcn.loadasset();
	}

	public void SetAni()
	{
		GameObject BG = GameObject.Instantiate(Assetcn.mResources["G5_BG"]) as GameObject;
		foreach(Transform item in BG.transform)
		{
			if(item.name == "Alltree")
			{
				AllTree = item.gameObject;
			}
		}
		foreach(Transform item in AllTree.transform)
		{
			if(item.gameObject.GetComponent<G5_treecontrol>()==null)
			{
				item.gameObject.AddComponent<G5_treecontrol>();
			}
		}
		BOcon.SetAni();
		TAcon.SetAni();
		Loadbar.goframe(100);
	}

	public void Startgame()
	{
		Qcon.setquesblocktexture();
		Anscon.putdatainans();
		// Same order as NextStageIn: textures and answer data first, then reset, then the entry
		// animations. Starttime feeds the duration in postdata.
		setinit();
		allin();

		Starttime = Time.time;

	}
	/// <summary>
	/// Each Add(0) followed by Clear leaves an empty JSON array, so later Add calls append ids and
	/// ToJson writes [] for a stage with no wrong picks.
	/// </summary>
	void setinit()
	{
		rwdata = 1;
		allansresult = new JsonData();
		allansresult["ans_serials"] = new JsonData();
		allansresult["ans_serials"].Add(0);
		allansresult["ans_serials"].Clear();
		allansresult["wrans_serials"] = new JsonData();
		allansresult["wrans_serials"].Add(0);
		allansresult["wrans_serials"].Clear();

		stageansright=0;
		Anscon.ansposinit();
		Qcon.setquesinit();
	}
	void allin()
	{
		Anscon.allansin();
		Qcon.quesbarin();
		// qtype "P" brings in the question blocks and "S" the voice block; any other value shows
		// only the bar.
		if (qtype=="P")
		{
			Qcon.quesblockallin();
		}
		else if (qtype=="S")
		{
			Qcon.voiceblockin();
		}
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
	/// Stores the pick for EndAtk and picks an attack by the horizontal gap. More than 100 to the
	/// right uses the right attack and more than 100 to the left the left one. Otherwise x lands
	/// exactly on the target and the attack goes up, or goes down and lands 50 above the target.
	/// Example: at x 0, target (250, 0) flies right and ends at x 200. EndAtk fires at 0.5 s, while
	/// the 0.7 s flight is still running.
	/// </summary>
	public void Anstest( bool rightorwrong ,GameObject boardob, float targetposX, float targetposY)
	{
		thisansOB = boardob;
		thisansX = targetposX;
		thisansY = targetposY;
		thisansRW = rightorwrong;

		Transform T = Taizan.transform;
		Taizan.transform.localScale = rightface ;
		Soundcon.playTAsound("GoodMonkey_motion_Attack");
		float EndPosXTemp = CheckPos(T.position.x,targetposX,"x"); 
		float EndPosYTemp = CheckPos(T.position.y,targetposY,"y");

		if (targetposX-T.position.x > 100)
		{
			TAcon.TAFlyRightAtk();
		}
		else if (targetposX-Taizan.transform.position.x < -100)
		{
			TAcon.TAFlyLeftAtk();
		}
		else 
		{
			EndPosXTemp = targetposX;
			if (targetposY - T.position.y > 0)
			{
				TAcon.TAFlyUpAtk();
			}
			else 
			{
				EndPosYTemp = targetposY + 50;
				TAcon.TAFlyDownAtk();
			}
		}

		iTween.MoveTo(Taizan, iTween.Hash("x", EndPosXTemp, "y", EndPosYTemp, "easeType", iTween.EaseType.easeOutQuad, 
		                                  "time", 0.7f ,
		                                  "axis", "z","orienttopath", true, "looktime", 2
		                                  ));
		StartCoroutine(EndAtk());
	}

	/// <summary>
	/// For x, the end point stops 50 before a target on the right, or 80 past a target on the left
	/// (target -250 gives -170). For y, the result is always the target minus 50.
	/// </summary>
	float CheckPos(float BP ,float EP , string XY )
	{
		if (XY=="x")
		{
			if (EP-BP>0)
			{
				return EP-50;
			}
			else return EP+80;
		}
		else
		{
			if (EP-BP>0)
			{
				return EP-50;
			}
			else return EP-50;
		}
	}

	/// <summary>
	/// After the hit, the board is marked isover, shrunk to zero and the bomb is placed at its spot
	/// offset by (50, -50). A right pick records its ansid. If all right boards are now found, the
	/// stage is saved and GotoMid runs; otherwise the character drops 100 and goes back to the
	/// tree. A wrong pick sets rwdata to 0, records the ansid and knocks the character 80 away from
	/// the board and 80 down. Only the right-and-not-last case closes the mask here; the others
	/// close it in Ontree or EndStageMove.
	/// </summary>
	IEnumerator EndAtk()
	{
		yield return new WaitForSeconds(0.5f);

		Soundcon.playUIsound("Bomb_motion_Bomb");

		thisansOB.GetComponent<G5_ansboard>().isover = true;
		iTween.ScaleTo(thisansOB,iTween.Hash("x",0,"y",0,"time",0.5f));
		(BOcon).transform.position = thisansOB.transform.position;
		(BOcon).transform.Translate(50,-50,0);
		BOcon.playbomb();

		if (thisansRW)
		{
			stageansright++;
			allansresult["ans_serials"].Add( thisansOB.GetComponent<G5_ansboard>().ansid );
			Soundcon.playMonkeysound("SFX_Combo");

			if (stageansright == ansarray.Count)

			{
				GameObject.Find("ScoreBoard").GetComponent<ScoreBoardSet>().playstar(nowlevel);
				savedata(nowlevel);
				GotoMid();
			}
			else
			{
			closemask();
			TAcon.TAStop();
			iTween.MoveTo(Taizan, iTween.Hash("y", Taizan.transform.position.y-100,"time", 2.5f, "easeType", iTween.EaseType.easeInBack
			                                  , "oncomplete", "Backtotree", "oncompleteTarget", this.gameObject
			                                  ));
			}
		}
		else
		{
			Soundcon.playMonkeysound("SFX_Wrong");
			TAcon.TAFall();

			rwdata = 0;

			allansresult["wrans_serials"].Add( thisansOB.GetComponent<G5_ansboard>().ansid );

			if (Taizan.transform.position.x < thisansOB.transform.position.x)
			{
				Taizan.transform.localScale = rightface ;
				iTween.MoveTo(Taizan, iTween.Hash("x", Taizan.transform.position.x-80,"y", Taizan.transform.position.y-80
					                                  , "time", 0.7f ,"easeType", iTween.EaseType.easeOutQuad
					                                  , "oncomplete", "Backtotree", "oncompleteTarget", this.gameObject
					                                  ));
			}
			else
			{
				Taizan.transform.localScale = leftface ;
				iTween.MoveTo(Taizan, iTween.Hash("x", Taizan.transform.position.x+80,"y", Taizan.transform.position.y-80
					                                  , "time", 0.7f ,"easeType", iTween.EaseType.easeOutQuad
					                                  , "oncomplete", "Backtotree", "oncompleteTarget", this.gameObject
					                                  ));
			}
		}
	}

	/// <summary>
	/// Returns to the tree on the side of the current x: (440, -80) on the right, (-440, -80) on
	/// the left, with x of exactly 0 going left. The peak sits halfway in x and 100 above the
	/// start. Example: from (200, 50) the peak is (320, 150).
	/// </summary>
	void Backtotree()
	{
		if (Taizan.transform.position.x > 0)
		{
			Taizan.transform.localScale = rightface;
			jumppath[0] = Taizan.transform.position;
			jumppath[1].x = (Taizan.transform.position.x + 440) / 2;
			jumppath[1].y = (Taizan.transform.position.y + 100);
			jumppath[1].z = -220;
			jumppath[2] = new Vector3(440,-80,-220);
			
			TAcon.TACircle();
			iTween.MoveTo(Taizan, iTween.Hash(
				"time",1,"path",jumppath,"oncomplete", "Ontree", "oncompleteTarget", this.gameObject,"easeType", iTween.EaseType.linear
				)); 	
		}
		else
		{
			Taizan.transform.localScale = leftface;
			jumppath[0] = Taizan.transform.position;
			jumppath[1].x = (Taizan.transform.position.x - 440) / 2;
			jumppath[1].y = (Taizan.transform.position.y + 100);
			jumppath[1].z = -220;
			jumppath[2] = new Vector3(-440,-80,-220);
			
			TAcon.TACircle();
			iTween.MoveTo(Taizan, iTween.Hash(
				"time",1,"path",jumppath,"oncomplete", "Ontree", "oncompleteTarget", this.gameObject,"easeType", iTween.EaseType.linear
				)); 
		}
	}

	/// <summary>
	/// Faces toward the centre and arcs to (0, 50). The peak is at half the current x and 100
	/// above.
	/// </summary>
	void GotoMid()
	{ 
		if (Taizan.transform.position.x > 0)
		{
			Taizan.transform.localScale = leftface;
		}
		else
		{
			Taizan.transform.localScale = rightface;
		}
		TAcon.TACircle();

		jumppath[0] = Taizan.transform.position;
		jumppath[1].x = (Taizan.transform.position.x )/2;
		jumppath[1].y = (Taizan.transform.position.y + 100);
		jumppath[1].z = -220;
		jumppath[2] = new Vector3(0,50,-220);

		TAcon.TACircle();
		iTween.MoveTo(Taizan, iTween.Hash(
			"time",1,"path",jumppath,"oncomplete", "FlyOutStage", "oncompleteTarget", this.gameObject,"easeType", iTween.EaseType.linear
			)); 

	}
	/// <summary>
	/// Faces toward the centre from the side it landed on, so x above 0 faces left.
	/// </summary>
	void Ontree()
	{
		closemask();
		if (Taizan.transform.position.x > 0)
		{
			Taizan.transform.localScale = leftface;
		} 
		else
		{								
			Taizan.transform.localScale = rightface;
		}
		TAcon.TAIdle();
	}

	void FlyOutStage()
	{
		// Incremented before the check, so totallevel is compared with the next stage's index.
		nowlevel++;
		Taizan.transform.localScale = rightface;
		Anscon.allansout();
		Qcon.quesblockallout();
		Qcon.quesbarout();
		if (nowlevel < totallevel)
		{
		
			// The board slides down for 1 s before NextStageIn, and the tree scrolls down for 2.5
			// s before EndStageMove; both run at once.
			iTween.MoveAdd(Allansboard,iTween.Hash("Y",-1750,"time",1,"oncomplete","NextStageIn","oncompletetarget",this.gameObject,"easeType",iTween.EaseType.easeOutQuad));
			iTween.MoveAdd(AllTree ,iTween.Hash("Y",-4950,"time",2.5f,"easeType",iTween.EaseType.easeOutQuad,"oncomplete","EndStageMove","oncompletetarget",this.gameObject));
			TAcon.TANextstage();
		}
		else
		{
			TAcon.TAFlyUp();
			Soundcon.musicsource.Stop();
			Soundcon.questipsource.Stop();
			Soundcon.playUIsound("BGM_Winner");
			iTween.MoveTo(Taizan,iTween.Hash("y",800,"time",1,"easetype",iTween.EaseType.easeOutQuad,
			                                 "oncomplete","TAOutStage","oncompleteTarget",this.gameObject
			                                 ));
		}
	}
	/// <summary>
	/// In quiz mode, only the last game in GameJsonArray shows feedback. Any earlier game clears
	/// state and jumps straight to the next game.
	/// </summary>
	void TAOutStage()
	{
		if (QuizSaveData.IsPlayingQuiz)
		{

			if (QuizSaveData.NowPlayingQuizID == (QuizSaveData.GameJsonArray.Count - 1) )
			{
				Mask.SetActive(true);
				FeedBackControl.PlayFeedBack();
				StartCoroutine( EndFeedBack() );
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
			StartCoroutine( EndFeedBack() );
		}
	}

	IEnumerator EndFeedBack()
	{
		// Waits 3.7 s for the feedback before sending. Quiz mode posts through QuizSendData;
		// otherwise gobacktolobby posts the score.
		yield return new WaitForSeconds(3.7f);
		if (QuizSaveData.IsPlayingQuiz)
		{
			this.GetComponent<QuizSendData>().postdata();
			
		}
		else
		{
			gobacktolobby();
		}
	}

	/// <summary>
	/// Closes the mask once the tree scroll ends. The character rises 30, then TaizanEndFly jumps
	/// it up 100 and drops it 100 over 2 s before Backtotree.
	/// </summary>
	void EndStageMove()
	{
		closemask();
		iTween.MoveTo(Taizan, iTween.Hash("y", Taizan.transform.position.y+30
		                                  , "time", 0.5f ,"easeType", iTween.EaseType.linear
		                                  , "oncomplete", "TaizanEndFly", "oncompleteTarget", this.gameObject
		                                  ));
	}

	void TaizanEndFly()
	{
		TAcon.TAStop();
		Taizan.transform.Translate(0,100,0);
		iTween.MoveTo(Taizan, iTween.Hash("y", Taizan.transform.position.y-100
		                                  , "time", 2f, "easeType", iTween.EaseType.easeInBack
		                                  , "oncomplete", "Backtotree", "oncompleteTarget", this.gameObject
		                                  ));
	}

	void  NextStageIn()
	{
		// Undoes the 1750 slide from FlyOutStage. After loading, the board is raised 700, then
		// slid to y 0 after 0.5 s.
		Allansboard.transform.Translate(0,1750,0);
		getthisstagedata(nowlevel);
		Qcon.setquesblocktexture();
		Anscon.putdatainans();
		setinit();
		allin();
		Allansboard.transform.Translate(0,700,0);

		StartCoroutine(AnsBoardIn());

	}

	IEnumerator AnsBoardIn()
	{
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(Allansboard ,iTween.Hash("y" , 0 , "time" , 1 , "easeType" , iTween.EaseType.easeOutQuad));

	}

	public void gobacktolobby()
	{
		Resources.UnloadUnusedAssets();

		// Quiz mode posts through QuizSendData. Otherwise quiz state is reset and this class's
		// postdata sends the score.
		if (QuizSaveData.IsPlayingQuiz)
		{
			this.GetComponent<QuizSendData>().postdata();

		}
		else
		{
			QuizSaveData.InitialAll();
			postdata();
		}
		clearalldata();

	}

	void getthisstagedata(int nowstage)
	{
		Debug.Log("nowlevel="+nowlevel);

		if (QuizSaveData.IsPlayingQuiz)
		{
			// In quiz mode, each game owns OneGameStage entries. With OneGameStage 3, quiz id 2
			// and level 1, the index is 7. savedata uses the same offset.
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}

		ansnum = alldata["question"]["ques"][nowstage]["ans"].Count+alldata["question"]["ques"][nowstage]["wrans"].Count;
		ansarray = alldata["question"]["ques"][nowstage]["ans"];
		wransarray = alldata["question"]["ques"][nowstage]["wrans"];
		quesarray = alldata["question"]["ques"][nowstage]["ques"];
		questip = (string)alldata["question"]["ques"][nowstage]["qdescription"];
		questipsound=(string)alldata["question"]["ques"][nowstage]["qdsound"];
		qtype=(string)alldata["question"]["ques"][nowstage]["qtype"];
		atype=(string)alldata["question"]["ques"][nowstage]["atype"];
		ans_serial=alldata["question"]["ques"][nowstage]["ans_serials"];
		wrans_serial=alldata["question"]["ques"][nowstage]["wrans_serials"];
		token = (string)alldata["question"]["token"];

	}

	void savedata(int nowstage)
	{
		if (QuizSaveData.IsPlayingQuiz)
		{
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}

		// Copies this stage's gameid and qid into the record, which goes to savegamedata and, in
		// quiz mode, to QuizSendGamedata too.
		allansresult["gameid"] = alldata["question"]["ques"][nowstage]["gameid"];
		allansresult["qid"] = alldata["question"]["ques"][nowstage]["qid"];
		allansresult["correct"] = rwdata;
		savegamedata.Add(allansresult);
		if (QuizSaveData.IsPlayingQuiz)
		{
			QuizSaveData.QuizSendGamedata.Add(allansresult);
		}

		gamedata["result"] = savegamedata;
	}

	void clearalldata()
	{
		nowlevel = 0;
		nowsbananas = 0;
		ansnum = 0;
		totallevel = 0;
		alldata= null;
		ansarray= null;
		wransarray= null;
		quesarray= null;
		questip= null;
		questipsound= null;
		Maingameobject= null;
		qtype= null;
		atype= null;
		ans_serial= null;
		wrans_serial= null;
		sid= 0;
		token= null;

	}

	public void postdata()
	{
		Endtime = Time.time;
		gamedata["token"] = token;
		// Duration is truncated to whole seconds: 95.8 s gives 95.
		gamedata["duration"] = (int)(Endtime - Starttime);
		
		string ServerURL = ServerDefine.AppQuizGameHost;
		string GameScoreURL = "ajax/MobileSendscore";
		string TargetURL = ServerURL + GameScoreURL;

		// uid, cid and access token come from PlayerPrefs, with fixed fallbacks when they are
		// missing.
		string SendScoreCid = PlayerPrefs.GetString("cid","1008");
		WwwTextLoader temp = WwwTextLoader.Create();
		temp.Setup.BaseUrl = TargetURL;
		Debug.Log("URL.........................................................."+TargetURL);
		temp.Setup.Post.Add("uid", PlayerPrefs.GetString("uid", "10000012"));
		temp.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN"));
		temp.Setup.Post.Add("cid", SendScoreCid);
		temp.Setup.Post.Add("sid", sid);
		temp.Setup.Post.Add("gameid", "XQG20006");
		temp.Setup.Post.Add("data", gamedata.ToJson());
		Debug.Log(gamedata.ToJson());
		temp.AddExceptionHandler<UIWwwGameLoaderRetry>();
		temp.AddLoading<UIWwwLoading>();
		// The reply is handled by WaitResponse_Sendapppurchase, then parseSuccessJsonData.
		temp.OnLoadedFinish += WaitResponse_Sendapppurchase;
		temp.Load();
		// Runs right after Load starts. sid and token were already put into the request and
		// gamedata above.
		clearalldata();
		Resources.UnloadUnusedAssets();
	}

	void WaitResponse_Sendapppurchase(string content)
	{
		
		Debug.Log("WWW connect success: " + content);
		
		// Text before the first "{" is skipped, and the rest is parsed as JSON.
		int tempposition = content.IndexOf("{");
		// A reply with no JSON object is taken as a refused one.
		if (tempposition < 0)
		{
			Teleportation.Goto("Lobby");
			return;
		}
		
		int tempposition2 = content.Length;
		
		JsonData tempJR = LitJson.JsonMapper.ToObject(content.Substring(tempposition));
		
		Debug.Log("WWW connect success: " + content);
		
		parseSuccessJsonData(tempJR);
		
	}


	/// <summary>
	/// Leaves without posting any results.
	/// </summary>
	public void leavegame() 
	{
		clearalldata();
		QuizSaveData.InitialAll();
		Resources.UnloadUnusedAssets();
		Teleportation.Goto("Lobby");
	}
	
	public void parseSuccessJsonData(LitJson.JsonData jsonData ) 
	{
		// Only status 1 with a non-empty pass list opens the knowledge board; every other reply
		// goes to the lobby.
		if ((int)jsonData["status"] == 1)
		{
			if (jsonData["pass"].Count == 0)
			{
				//沒過關
				Teleportation.Goto("Lobby");
			}
			else
			{
				//有過關
				WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
				WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetStarPoint");

				// Each passed entry is worth 20 stars (3 give 60), and each entry's text fills
				// Knowledgetxt in order.
				int tempint = jsonData["pass"].Count;
				GameObject tempOb = GameObject.Instantiate(Resources.Load("NowledgeBoard")) as GameObject;
				tempOb.GetComponent<KnowledgeBoard>().getstarnum = tempint*20;
				for (int i=0;i<tempint;i++)
				{
					tempOb.GetComponent<KnowledgeBoard>().Knowledgetxt[i].text = jsonData["pass"][i].ToString() ;
				}
				tempOb.GetComponent<KnowledgeBoard>().Knowledgenum = tempint;
				tempOb.GetComponent<KnowledgeBoard>().setall();
			}
		}
		else
		{
			Teleportation.Goto("Lobby");
		}
	}
}

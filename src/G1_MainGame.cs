/*
 * Runs the rounds of a quiz game scene: the current stage's question data is read from the static
 * alldata JSON into static fields that other components read. Startasset loads that data and the
 * assets, and Startgame runs the player character in. roundset opens the doors and shows the
 * question and the monkeys. Anstest handles each chosen answer: a right one sends the character to
 * attack a monkey and ends in golightball, and a wrong one makes the monkey attack instead. Most
 * steps are chained by iTween oncomplete callbacks that name methods on this object. MoveTo or
 * RotateTo calls with only a time serve as timers. Per-stage results collect in allansresult, are
 * appended to savegamedata, and are sent by postdata.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LWF;
using System.Text;
using LitJson;

public class G1_MainGame : MonoBehaviour
{
	public static int
		nowlevel;
	/// <summary>
	/// Weapon counter: attackover and golightball increment it, and its remainder by 4 picks the
	/// attack clip and sound.
	/// </summary>
	public static int
		nowweapon = 3;
	public static int
		nowsbananas;
	/// <summary>
	/// Right plus wrong answers for the stage; roundset activates this many monkeys.
	/// </summary>
	public static int
		ansnum = 3;
	public static int
		totallevel;
	public static JsonData
		alldata;
	public static JsonData
		ansarray;
	public static JsonData
		wransarray;
	public static JsonData
		quesarray;
	public static string
		questip;
	public static string
		questipsound;
	/// <summary>
	/// Static handle that lets G1_Gmani reach this component.
	/// </summary>
	public static GameObject
		Maingameobject;
	public static string
		qtype;
	public static string
		atype;
	public static JsonData
		ans_serial;
	public static JsonData
		wrans_serial;
	public static int sid;
	public static string token;
	public static int level;
	public GameFeedBack FeedBackControl;
	
	private string qid;
	private string gameid;
	private JsonData gamedata;
	/// <summary>
	/// Current stage's record: ans_serials and wrans_serials arrays, plus qid, correct and, outside
	/// quiz mode, gameid added in savedata.
	/// </summary>
	private JsonData allansresult;
	private JsonData savegamedata;
	private float Starttime;
	private float Endtime;

	public GameObject
		Mask;
	public GameObject
		ansboard;
	public GameObject
		Taizan;
	public GameObject
		quesbar;
	public G1_TAani
		TAanimation;
	public G1_Doorcontrol
		Doorcon;
	public G1_Gmani[]
		Gmcon;
	public G1_Bmani[]
		Bmcon;
	public G1_anscontrol
		Anscon;
	public G1_quescontrol
		Qcon;
	public G1_weaponcontrol
		Wpcon;
	public G1_lightball
		Lbcon;
	public G1_soundcontrol
		SoundCon;
	public G1_TAwin
		wincon;
	public G1_loadassetbundle
		Assetcn;
	public G1_Banani
		Bancon;
	public G1_FullScreen
		FScon;
	public G1_PicMaskAni[]
		PicMaskCon;
	public G1_CountDownAni
		CountCon;
	public UILabel
		Bananum;

	/// <summary>
	/// Stays 1 unless a wrong answer is chosen in the stage; saved as "correct".
	/// </summary>
	private int
		rwdata = 1;
	private Vector3[]
		weaponpath;
	/// <summary>
	/// Right answers so far this stage; the stage ends when it equals ansarray.Count.
	/// </summary>
	private int
		stageansright;
	/// <summary>
	/// Monkey index kept from Anstest until attackarrive hits it.
	/// </summary>
	private int
		nowattackmonkey;
	private Vector3
		leftani = new Vector3 (-1f, 1f, 1f);
	private Vector3
		rightani = new Vector3 (1f, 1f, 1f);
	// Use this for initialization
	void Awake ()
	{
		// Static fields keep their values between scene loads, so they are reset before this scene
		// uses them.
		clearalldata ();
		Maingameobject = gameObject;
	}
	void Start ()
	{
       
		Maingameobject = gameObject;
		savegamedata = new JsonData ();
		gamedata = new JsonData ();
		gamedata ["duration"] = 20;
		gamedata ["token"] = "abcc123";
		// result holds the same savegamedata object, so records added later appear in gamedata;
		// postdata overwrites token and duration before sending.
		gamedata ["result"] = savegamedata;
	}
	
	public void Startasset ()
	{
		getthisstagedata (nowlevel);
		Assetcn.loadasset ();
	}

	public void Startgame ()
	{
		Starttime = Time.time;
		setallinit ();
		TAanimation.runout ();
		TArunout ();
	}

	public void Anstest (bool rightorwrong, int monkeyid, GameObject boardid, float targetpos)
	{
		// The mask stays on through the whole reaction and is turned off again at the end of the
		// chain.
		Mask.SetActive (true);
		nowattackmonkey = monkeyid;
		Wpcon.weaponin ();
		
		if (rightorwrong) {
			SoundCon.playUIsound ("SFX_Click");
			stageansright++;
			allansresult ["ans_serials"].Add (boardid.GetComponent<G1_ansboard> ().ansid);
			Gmcon [monkeyid].gameObject.SetActive (false);
			Bmcon [monkeyid].BMgopanic ();
			boardid.SetActive (false);
			TAanimation.runout ();
			// Example: Taizan at x 0 and target -400 gives a difference of -400, so it faces left
			// and testruntime returns 1 second for 400 units.
			float runtime = testruntime (targetpos);
			if (targetpos - Taizan.transform.position.x < -50) {
				Taizan.transform.localScale = leftani;
				iTween.MoveTo (Taizan, iTween.Hash ("x", targetpos, "time", runtime, "easeType", iTween.EaseType.linear, "oncomplete", "beginattack", "oncompletetarget", gameObject));
			} else if (targetpos - Taizan.transform.position.x > 50) {
				Taizan.transform.localScale = rightani;
				iTween.MoveTo (Taizan, iTween.Hash ("x", targetpos, "time", runtime, "easeType", iTween.EaseType.linear, "oncomplete", "beginattack", "oncompletetarget", gameObject));
			} else {
			    // Within 50 units it attacks on the spot without moving.
			    Taizan.transform.localScale = rightani;
                beginattack();
			}
		} else {
			SoundCon.playUIsound ("SFX_Wrong");
			allansresult ["wrans_serials"].Add (boardid.GetComponent<G1_ansboard> ().ansid);
			// One wrong answer marks the whole stage as not correct.
			rwdata = 0;
			boardid.SetActive (false);
			// The monkey's attack clip later calls playfullscreenatk from its frame handler.
			Gmcon [monkeyid].GMattack (nowweapon);
		}
	}
	
	public void playfullscreenatk ()
	{
		FScon.playfullscreen (nowweapon);
		TAanimation.TAcry ();
	}
	
	public void attackover ()
	{
		nowweapon++;
		Wpcon.weaponout ();
		TAanimation.TAidle ();
		// Only the last two stages, for example stages 3 and 4 when totallevel is 5, replay the
		// countdown and reopen the pictures.
		if (nowlevel > totallevel - 3) {
			CountCon.playcountdown ();
			hideanscount ();
			openallpic ();
		} else {
			Mask.SetActive (false);
		}
	}
	
	private void beginattack ()
	{
        Taizan.transform.localScale = rightani;
		// After the move ends the character always faces right for the attack.
		TAanimation.beginattack (nowweapon);
	}
	
	public void attackarrive ()
	{
		// Same remainder mapping as G1_Gmani.GMattack, so the sound matches the clip.
		if (nowweapon % 4 == 0) {
			SoundCon.playMonkeysound ("Shampoo_motion_Attack");
		} else if (nowweapon % 4 == 1) {
			SoundCon.playMonkeysound ("Stone_motion_Hit");
		} else if (nowweapon % 4 == 2) {
			SoundCon.playMonkeysound ("Gun_motion_Attack");
		} else {
			SoundCon.playMonkeysound ("Showerheads_motion_Attack");
		}
		Bmcon [nowattackmonkey].BMgetattack (nowweapon);
	}

	public void golightball (int i)
	{
		SoundCon.playUIsound ("SFX_StarMove");
		// Also advances the weapon on the right-answer path.
		nowweapon++;
		Lbcon.movelight (i);
		bool istrue = teststageover ();
		
		if (istrue) {
			// Last stage: music is muted and the win sound is played.
			if (nowlevel == totallevel-1) {
				SoundCon.musicsource.volume=0f;
				SoundCon.playUIsound("BGM_Winner");
			}
			// Five monkey slots are assumed in Gmcon and in Anscon's blocks.
			for (int a = 0; a < 5; a++) {
				Gmcon [a].stoptween ();
				Gmcon [a].Playhappyani ();
				Anscon.visibleblock (a, false);
			}
			float runtime = testruntime (0f);
			TAanimation.runmid ();
			// Taizan walks back to centre before celebrating; within 100 of centre it stays put
			// and a 2.5-second timer leads to nextstage.
			if (Taizan.transform.position.x < -100) {
				Taizan.transform.localScale = rightani;
				iTween.MoveTo (Taizan, iTween.Hash ("x", 0, "time", runtime, "easeType", iTween.EaseType.linear, "oncomplete", "yeahover", "oncompletetarget", gameObject));
			} else if (Taizan.transform.position.x > 100) {
				Taizan.transform.localScale = leftani;
				iTween.MoveTo (Taizan, iTween.Hash ("x", 0, "time", runtime, "easeType", iTween.EaseType.linear, "oncomplete", "yeahover", "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo (gameObject, iTween.Hash ("time", 2.5, "oncomplete", "nextstage", "oncompletetarge", gameObject));
				TAanimation.TAyeah ();
			}
			Qcon.quesblockallout ();
			iTween.MoveTo (quesbar, iTween.Hash ("y", -600f, "time", 1, "easeType", iTween.EaseType.linear));
		} else {
			TAanimation.TAidle ();
			Wpcon.weaponout ();
			openmask ();
		}
	}
	
	private void yeahover ()
	{
		TAanimation.TAyeah ();
		iTween.MoveTo (gameObject, iTween.Hash ("time", 3.5f, "oncomplete", "nextstage", "oncompletetarge", gameObject));
	}
	
	private void nextstage ()
	{
		// In quiz mode only OneGameStage stages are played per game; after the last of them the
		// next quiz game loads unless this was the last one in GameJsonArray.
		if (QuizSaveData.IsPlayingQuiz && nowlevel == QuizSaveData.OneGameStage - 1) {
			if (QuizSaveData.NowPlayingQuizID == QuizSaveData.GameJsonArray.Count - 1) {
				endgame ();
			} else {
				TAanimation.runmid ();
				Taizan.transform.localScale = rightani;
				iTween.MoveTo (Taizan, iTween.Hash ("x", 800, "time", 2, "easeType", iTween.EaseType.linear, "oncomplete", "nextquizgame", "oncompletetarget", gameObject));
			}
		} else if (nowlevel == totallevel - 1) {
            endgame();
		} else {
			Wpcon.weaponout ();
			// The level is advanced before setallinit reads its data.
			nowlevel++;
			setallinit ();
		}
	}

	private void endquizgame ()
	{
		GetComponent<QuizSendData>().postdata();
	}

	private void nextquizgame ()
	{
		// Statics are cleared before the scene change so the next game starts empty.
		clearalldata();
		Resources.UnloadUnusedAssets();
		QuizSaveData.NowPlayingQuizID ++;
        Teleportation.Goto((string)QuizSaveData.GameJsonArray[QuizSaveData.NowPlayingQuizID]);
	}

	private void endgame ()
	{
        FeedBackControl.PlayFeedBack();
        StartCoroutine(EndFeedBack());
	}

    private IEnumerator EndFeedBack()
    {
        // Waits for the feedback to play before leaving.
        yield return new WaitForSeconds(3.7f);
        if (QuizSaveData.IsPlayingQuiz)
        {
            GetComponent<QuizSendData>().postdata();
        }
        else
        {
            // gobacktolobby posts the data; leaving the scene happens in the response handlers.
            gobacktolobby();
        }

    }

    public void lightballover ()
	{
		Bancon.playbana ();
		nowsbananas++;
		Bananum.text = nowsbananas.ToString ();
	}

	private void TArunout ()
	{
		iTween.MoveTo (Taizan, iTween.Hash ("x", 0, "time", 1.5f, "easeType", iTween.EaseType.linear, "oncomplete", "runtospot", "oncompletetarget", gameObject));
	}
	
	private void runtospot ()
	{
		TAanimation.TAidle ();
		Wpcon.weaponout ();
		startgameandopenmask ();
	}
	
	private void Ansdown ()
	{
		iTween.MoveTo (ansboard, iTween.Hash ("y", 55, "time", 1f, "easeType", iTween.EaseType.linear));
	}
	
	private void quesbarin ()
	{
		iTween.MoveTo (quesbar, iTween.Hash ("y", -305, "time", 1f, "easeType", iTween.EaseType.linear));
	}
	
	private void setallinit ()
	{
		openallpic ();
		stageansright = 0;
		rwdata = 1;
		allansresult = new JsonData ();
		allansresult ["ans_serials"] = new JsonData ();
		// Adding then clearing turns the untyped JsonData into an empty array, so it serializes as
		// an array even when nothing is added.
		allansresult ["ans_serials"].Add (0);
		allansresult ["ans_serials"].Clear ();
		allansresult ["wrans_serials"] = new JsonData ();
		allansresult ["wrans_serials"].Add (0);
		allansresult ["wrans_serials"].Clear ();
		
		getthisstagedata (nowlevel);
		Qcon.setquesinit ();
		Anscon.boardback ();
		
		for (int i = 0; i < 5; i++) {
			Anscon.visibleblock (i, true);
			Gmcon [i].gminit ();
			Bmcon [i].bminit ();
		}
		roundset (nowlevel);
		if (nowlevel > totallevel - 3) {
			// Late stages start the countdown here as well as in attackover.
			CountCon.playcountdown ();
		}
	}

	private void roundset (int nowstage)
	{
        Debug.Log("nowstage==" + nowstage);
		Qcon.setquesblocktexture ();
		Qcon.setquesinit ();
		Anscon.putdatainans ();
		int[] randompos = Anscon.RandomPos ();
		Qcon.setquestip (nowstage);
		Mask.SetActive (true);
		quesbarin ();
		Doorcon.alldooropen (randompos);
		Ansdown ();
		
		for (int i = 0; i < 5; i++) {
			Gmcon [i].Playoutdoorani ();
		}
		SoundCon.playUIsound ("SFX_Qin");
		
		// P questions show one block per entry in quesarray; S questions show a voice block.
		if (qtype == "P") {
			for (int i = 0; i < quesarray.Count; i++) {
				Qcon.quesblockin (i);
			}
		} else if (qtype == "S") {
			Qcon.voiceblockin ();
		}
		// Stage 0 reaches startgameandopenmask through TArunout and runtospot instead of this
		// 1.1-second timer.
		if (nowstage > 0) {
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1.1f, "oncomplete", "startgameandopenmask", "oncompletetarge", gameObject));
		}

		// The first ansnum shuffled positions get a monkey. For example, with ansnum 3,
		// randompos[3] and randompos[4] stay hidden.
		for (int i = 0; i < 5; i++) {
			if (i < ansnum) {
				Gmcon [randompos [i]].gameObject.SetActive (true);
			} else {
				Gmcon [randompos [i]].gameObject.SetActive (false);
			}
		}
	}
	
	public void startgameandopenmask ()
	{
		SoundCon.canplay = true;
		SoundCon.playquestip ();
		// Voice questions wait for the tip clip's length, then play the question sound; late
		// stages keep the mask until the countdown path ends.
		if (qtype == "S") {
			SoundCon.canplay = false;
			iTween.RotateTo (gameObject, iTween.Hash ("time", SoundCon.questip.length, "oncomplete", "playquessound", "oncompletetarget", gameObject));
			if (nowlevel <= totallevel - 3) {
				openmask ();
			}
		} else if (nowlevel > totallevel - 3) {
			hideanscount ();
		} else {
			openmask ();
		}
	}
	
	private void hideanscount ()
	{
		SoundCon.playUIsound ("SFX_Memory_321");
		CountCon.gogo ();
	}
	
	public void hidequesend ()
	{
       
		openmask ();
		closeallpic ();
	}
	
	private void openallpic ()
	{
		for (int i = 0; i < 5; i++) {
			PicMaskCon [i].openmask ();
		}
	}
	private void closeallpic ()
	{
		for (int i = 0; i < 5; i++) {
			PicMaskCon [i].closemask ();
		}
	}
	
	private void playquessound ()
	{
		SoundCon.canplay = true;
		SoundCon.playques ();
		iTween.RotateTo (gameObject, iTween.Hash ("time", SoundCon.quessound.length, "oncomplete", "endquessound", "oncompletetarget", gameObject));
	}
	
	private void endquessound ()
	{
		if (nowlevel > totallevel - 3) {
			hideanscount ();
		}
	}
	
	private void openmask ()
	{
		Mask.SetActive (false);
	}
	
	private bool teststageover ()
	{
		// Stars and the saved record are produced only once, when the last right answer arrives.
		if (stageansright == ansarray.Count) {
			GameObject.Find("ScoreBoard").GetComponent<ScoreBoardSet>().playstar(nowlevel); 
			savedata (nowlevel);
			return true;
		} else
			return false;
	}
	
	/// <summary>
	/// Run time by distance: 600 units gives 1.3 seconds, and 150 units gives 0.5.
	/// </summary>
	private float testruntime (float targetpos)
	{
		if (Mathf.Abs (targetpos - Taizan.transform.position.x) > 700) {
			return 1.5f;
		} else if (Mathf.Abs (targetpos - Taizan.transform.position.x) > 500) {
			return 1.3f;
		} else if (Mathf.Abs (targetpos - Taizan.transform.position.x) > 300) {
			return 1f;
		} else if (Mathf.Abs (targetpos - Taizan.transform.position.x) > 200) {
			return 0.7f;
		} else
			return 0.5f;
	}
	
	private void getthisstagedata (int nowstage)
	{
		if (QuizSaveData.IsPlayingQuiz) {
			// In quiz mode the index is offset into the shared question list. For example,
			// OneGameStage 3, NowPlayingQuizID 2 and stage 1 read entry 7.
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}
		ansnum = alldata ["question"] ["ques"] [nowstage] ["ans"].Count + alldata ["question"] ["ques"] [nowstage] ["wrans"].Count;
		ansarray = alldata ["question"] ["ques"] [nowstage] ["ans"];
		wransarray = alldata ["question"] ["ques"] [nowstage] ["wrans"];
		quesarray = alldata ["question"] ["ques"] [nowstage] ["ques"];
		questip = (string)alldata ["question"] ["ques"] [nowstage] ["qdescription"];
		questipsound = (string)alldata ["question"] ["ques"] [nowstage] ["qdsound"];
		qtype = (string)alldata ["question"] ["ques"] [nowstage] ["qtype"];
		atype = (string)alldata ["question"] ["ques"] [nowstage] ["atype"];
		ans_serial = alldata ["question"] ["ques"] [nowstage] ["ans_serials"];
		wrans_serial = alldata ["question"] ["ques"] [nowstage] ["wrans_serials"];
		token = (string)alldata ["question"] ["token"];
	}
	
	private void savedata (int nowstage)
	{
		if (QuizSaveData.IsPlayingQuiz) {
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		} else {
			// gameid is recorded only outside quiz mode.
			allansresult ["gameid"] = alldata ["question"] ["ques"] [nowstage] ["gameid"];
		}
		allansresult ["qid"] = alldata ["question"] ["ques"] [nowstage] ["qid"];
		allansresult ["correct"] = rwdata;
		if (QuizSaveData.IsPlayingQuiz) {
            QuizSaveData.QuizSendGamedata.Add (allansresult);
		}
		savegamedata.Add (allansresult);
	}
	
	private void clearalldata ()
	{
		nowlevel = 0;
		nowsbananas = 0;
		ansnum = 0;
		totallevel = 0;
		alldata = null;
		ansarray = null;
		wransarray = null;
		quesarray = null;
		questip = null;
		questipsound = null;
		qtype = null;
		atype = null;
		ans_serial = null;
		wrans_serial = null;
		sid = 0;
		token = null;
	}

	public void postdata ()
	{
		Endtime = Time.time;
		gamedata ["token"] = token;


		// Whole seconds since Startgame, truncated.
		gamedata ["duration"] = (int)(Endtime - Starttime); 
     
		string ServerUrl = ServerDefine.AppQuizGameHost;
		string ActionPath = "ajax/MobileSendscore";
		string SendRecordUrl = ServerUrl + ActionPath;
		string cid = PlayerPrefs.GetString ("cid", "1008");
		WwwTextLoader loader = WwwTextLoader.Create ();
		loader.Setup.BaseUrl = SendRecordUrl;
		loader.Setup.Post.Add ("uid", PlayerPrefs.GetString ("uid", "10000012"));
		loader.Setup.Post.Add ("access_token", PlayerPrefs.GetString ("AccessToken", "YOUR_ACCESS_TOKEN"));
		loader.Setup.Post.Add ("cid", cid);
		loader.Setup.Post.Add ("sid", sid);
		loader.Setup.Post.Add ("gameid", "XQG20002");
		// The JSON text is built here, before clearalldata empties the statics below.
		loader.Setup.Post.Add ("data", gamedata.ToJson ());
		Debug.Log (gamedata.ToJson ());
		loader.AddExceptionHandler<UIWwwGameLoaderRetry> ();
		loader.AddLoading<UIWwwLoading> ();
		loader.OnLoadedFinish += WaitResponse_Sendapppurchase;
		loader.Load ();
		clearalldata ();
		Resources.UnloadUnusedAssets();
	}

	void WaitResponse_Sendapppurchase (string content)
	{
		// Parsing starts at the first brace, so text before the JSON object is ignored.
		int Contentheadindex = content.IndexOf ("{");
		// A reply with no JSON object is taken as a refused one.
		if (Contentheadindex < 0) {
			Teleportation.Goto ("Lobby");
			return;
		}
		int Contentlength = content.Length;
		JsonData jsonData = JsonMapper.ToObject (content.Substring (Contentheadindex));
		Debug.Log ("WWW connect success: " + content);
		parseSuccessJsonData (jsonData);
	}

    public void leavegame()
    {
        QuizSaveData.InitialAll();
        clearalldata();
        Resources.UnloadUnusedAssets();
        Teleportation.Goto("Lobby");
    }

	public void gobacktolobby ()
	{
		// postdata starts the request, and its response handler leaves the scene.
		postdata ();
		QuizSaveData.InitialAll();
		clearalldata ();
		Resources.UnloadUnusedAssets ();
	}
	
	public void parseSuccessJsonData (JsonData jsonData)
	{
		// Status 1 with a non-empty pass list shows the knowledge board; any other reply returns
		// to the lobby.
		if ((int)jsonData ["status"] == 1) {
			if (jsonData ["pass"].Count == 0) {
				Teleportation.Goto ("Lobby");
			} else {
				#region WWW cache
				
				// Removes cached responses for these URLs so the next request fetches them again.
				WwwLoaderMemoryCache<string>.Remove (ServerDefine.QueryChildListUrl);
				WwwLoaderMemoryCache<string>.Remove (ServerDefine.GameServerHost + "lobby/GetStarPoint");
				
				#endregion
				int dan = jsonData ["pass"].Count;
				GameObject EntranceGateObj = Instantiate (Resources.Load ("NowledgeBoard")) as GameObject;
				
				// Each pass entry is worth 20 stars, so three entries give 60.
				EntranceGateObj.GetComponent<KnowledgeBoard> ().getstarnum = dan * 20;
				for (int i=0; i<dan; i++) {
					EntranceGateObj.GetComponent<KnowledgeBoard> ().Knowledgetxt [i].text = jsonData ["pass"] [i].ToString ();
				}
				EntranceGateObj.GetComponent<KnowledgeBoard> ().Knowledgenum = dan;
				EntranceGateObj.GetComponent<KnowledgeBoard> ().setall ();
			}
		} else {
			Teleportation.Goto ("Lobby");
		}
	}
}

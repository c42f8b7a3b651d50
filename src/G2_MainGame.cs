/*
 * Runs each stage of a quiz in which a character jumps between answer boards hung on ropes. It
 * reads stage data from the static alldata JSON, records answers and posts results to the quiz
 * server. Startasset then Startgame open the first stage, and startnextstage opens each later one.
 * Every tapped board enters Anstest, which chains iTween moves whose oncomplete callbacks, found
 * by method name on this object, end in jumpover. stageover saves the stage and then scrolls on or
 * plays the ending. playoverani then moves to the next quiz game or shows feedback and posts.
 */
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using System.Collections;
using LitJson;

public class G2_MainGame : MonoBehaviour {
	/// <summary>
	/// These per-stage values are statics shared with the answer, question and sound controllers.
	/// getthisstagedata fills them and clearalldata resets them.
	/// </summary>
	public static int ansnum = 4;
	public static int nowlevel;
	public static int nowsbananas;
	public static int totallevel;
	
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




	//以下為必要傳給後台的數據
	public static int sid;
	/// <summary>
	/// Read from the question JSON on every stage load and sent back as the post's token.
	/// </summary>
	public static string token;
	public static int level;
	private string qid;
	private string gameid;
	private JsonData gamedata;
	/// <summary>
	/// Result record for the current stage. It holds the answer ids hit in ans_serials and
	/// wrans_serials, plus the qid, gameid and correct fields that savedata adds. setinit replaces
	/// it for each stage, so each entry in savegamedata is a distinct object.
	/// </summary>
	private JsonData allansresult;
	private JsonData savegamedata;
	private float Starttime;
	private float Endtime;

	public GameObject Mask;
	public GameObject Taizan;
	public GameObject bg1;
	public GameObject bg2;
	public GameObject leftvalley;
	public GameObject rightvalley;
	public G2_anscontrol Anscon;
	public G2_quescontrol Qcon;
	public G2_TAani TAcon;
	public G2_winani Wincon;
	public G2_clearstageani CLcon;
	public G2_loadassetbundle Assetcn;
	public G2_soundcontrol Soundcon;
	public GameFeedBack FeedBackControl;
	/// <summary>
	/// Stays 1 until any wrong answer in the stage, then becomes 0. It is saved as the stage's
	/// correct flag.
	/// </summary>
	private int rwdata=1;
	private bool thisansRW;
	private float thisansX;
	private GameObject thisansOB;
	/// <summary>
	/// Correct boards reached this stage. teststageover compares it with ansarray.Count.
	/// </summary>
	private int stageansright;
	private Vector3 rightface = new Vector3(1,1,1);
	private Vector3 leftface = new Vector3(-1,1,1);
	private Vector3 bearstpos = new Vector3(-430,0, 150);
	private Vector3 bearropepos = new Vector3(-430, 150, 150);
	
	/// <summary>
	/// Seven waypoints that setjumppath rebuilds before each jump and passes to iTween as a path.
	/// </summary>
	private Vector3[] jumppath = new Vector3[7];
	
	private Vector3 bg1pos;
	private Vector3 bg2pos;
	
	void Awake () {
		Maingameobject = gameObject;
		// The mask is shown from the first frame and is hidden only by closemask.
		Mask.SetActive (true);
	}
	
	void Start () {
		// clearalldata nulls Maingameobject, so it has to be set again right after.
		clearalldata ();
		Maingameobject = gameObject;
		savegamedata = new JsonData ();
		gamedata = new JsonData ();
		// Both values are overwritten in postdata before sending.
		gamedata ["duration"] = 20;
		gamedata ["token"] = "abcc123";
		gamedata ["result"] = savegamedata;
		
		
		// Background start positions, which setinit restores at the start of each stage.
		bg1pos = bg1.transform.position;
		bg2pos = bg2.transform.position;
	}

	public void Startasset(){
		//json stuff
		getthisstagedata (nowlevel);
		Assetcn.loadasset ();
	}


	public void Startgame(){//開始遊戲
		
		// Order matters here. Textures and answer data go into the controllers first, then setinit
		// resets positions and records, then allin plays the entrance. Starttime marks the start
		// used for the posted duration.
		Qcon.setquesblocktexture ();
		Anscon.putdatainans ();
		setinit ();
		allin ();
		Starttime = Time.time;
	}

	private void setinit(){
		rwdata = 1;
		allansresult = new JsonData ();
		allansresult ["ans_serials"] = new JsonData ();
		// Adding and then clearing one element makes LitJson treat the field as an array, so an
		// empty list serializes as [] rather than null.
		allansresult ["ans_serials"].Add (0);
		allansresult ["ans_serials"].Clear ();
		allansresult ["wrans_serials"] = new JsonData ();
		allansresult ["wrans_serials"].Add (0);
		allansresult ["wrans_serials"].Clear ();
		
		stageansright = 0;
		//關卡初始化
		bg1.transform.position = bg1pos;
		bg2.transform.position = bg2pos;

		Anscon.ansposinit ();
		Qcon.setquesinit ();

	}

	private void allin(){
		//開始
		Anscon.allansin ();
		Qcon.quesbarin ();
		// Type P brings in the question blocks and type S the voice block. Any other type gets
		// only the question bar.
		if(qtype=="P"){
			Qcon.quesblockallin ();
		}

		if(qtype == "S"){
			Qcon.voiceblockin();
		}
	}

	public void closemask(){
		Mask.SetActive (false);
	}

	public void openmask(){
		Mask.SetActive (true);
	}

	/// <summary>
	/// Called once per tapped board. It records the board's ansid in the right or wrong list, then
	/// starts the jump. While Taizan is below y -400, the ready animation runs instead of gofly.
	/// </summary>
	public void Anstest(bool rightorwrong,GameObject boardob,float targetpos){
		thisansOB = boardob;
		thisansX = targetpos;
		thisansRW = rightorwrong;
		//------------------------記錄成績
		if(rightorwrong){

			allansresult ["ans_serials"].Add (boardob.GetComponent<G2_ansboard> ().ansid);

		}else{
			// A single wrong answer marks the whole stage as not correct.
			rwdata = 0;

			allansresult["wrans_serials"].Add(boardob.GetComponent<G2_ansboard>().ansid);
		}


		if(Taizan.transform.position.y < -400){
			
			TAcon.TAreadyjump ();
		}else{

			gofly();

		}
	}


	public void gofly(){

		Soundcon.playMonkeysound ("Tarzan_motion_Jump");

		// The jump animation depends on horizontal distance: under 300 is short, under 500 is mid,
		// anything further is long. From x -430 to a board at 0 is 430 units, so the mid jump
		// plays.
		if(Mathf.Abs(Taizan.transform.position.x - thisansX) < 300){
			TAcon.TAjumpshort();
		}else if(Mathf.Abs(Taizan.transform.position.x - thisansX) < 500){
			TAcon.TAjumpmid();
		}else{
			TAcon.TAjumplong();
		}
		
		
		float startx = Taizan.transform.position.x;
		// Lands 8 units left of the board's x.
		float endx = thisansX - 8;
		// From below y 100, Taizan first snaps to (-350, 150) in 0.1 s, and gofirstjump then arcs
		// to the board. Otherwise a single arc at rope height 150 runs straight away.
		if(Taizan.transform.position.y < 100){
			 
			iTween.MoveTo(Taizan, iTween.Hash(
				"time",0.1f,
				"x", -350,
				"y",150,
		        "easeType", iTween.EaseType.linear,
				"oncomplete","gofirstjump",
				"oncompletetarget", gameObject));
		}else{
			// Both branches build the same path. Only the facing differs, mirrored through the x
			// scale.
			bool firstjump = false;
			if(thisansX > startx){
				Taizan.transform.localScale = rightface;
				setjumppath(startx,150f,endx,150f,(startx+endx)/2f,250f,Taizan.transform.position.z,firstjump);
			}else{
				Taizan.transform.localScale = leftface;
				setjumppath(startx,150f,endx,150f,(startx+endx)/2f,250f,Taizan.transform.position.z,firstjump);
			}
		
			// iTween calls jumpover by its name on the oncomplete target, so renaming the method
			// breaks the chain.
			iTween.MoveTo(Taizan, iTween.Hash(
				"time",0.6f,
				"path",jumppath,
				"easeType", iTween.EaseType.linear,
				"oncomplete","jumpover",
				"oncompletetarget", gameObject));
		}

	}

	private void gofirstjump(){
		float startx = Taizan.transform.position.x;
		float endx = thisansX - 8;
		bool firstjump = true;
		setjumppath(startx,Taizan.transform.position.y,endx,0,(startx+endx)/2f,250f,Taizan.transform.position.z,firstjump);
		iTween.MoveTo(Taizan, iTween.Hash(
			"time",0.7,
			"path",jumppath,
			"easeType", iTween.EaseType.linear,
			"oncomplete","jumpover",
			"oncompletetarget", gameObject));
	}

	/// <summary>
	/// Fills jumppath with seven points of a downward parabola whose vertex is (topx, topy), fitted
	/// to pass height 150 at stx. x steps evenly from stx to endx, so the path begins one step past
	/// stx and its last point lands exactly on endx. Example: stx -430, endx 200 and top (-115,
	/// 250) give a = -100/99225, a first point near (-340, 199) and a last point of (200, 150).
	/// </summary>
	private void setjumppath(float stx,float sty,float endx,float endy,float topx,float topy,float z,bool firstjump){

		float a = (150-topy) / Mathf.Pow((stx - topx),2f);
		for(int i = 0;i < 7;i++){
			jumppath[i].x = stx + (endx - stx)/7f*(i+1);
			jumppath[i].y = a*Mathf.Pow((jumppath[i].x - topx),2)+ topy;
			jumppath[i].z = z;
		}
	}

	private void jumpover(){
		// Either way Taizan is parented to the board's rope so it swings with the punch rotation,
		// and the board's picture shrinks away with smoke. A right answer also counts toward
		// stageansright. A wrong one flashes wrongpic on the board.
		Taizan.transform.localScale = rightface;
		if(thisansRW){
			Soundcon.playUIsound("SFX_Combo");
			stageansright++;
			Transform rope = thisansOB.GetComponent<G2_ansboard>().rope;
			Taizan.transform.parent = rope;
			
			iTween.PunchRotation(rope.gameObject,iTween.Hash("z",10,"time",4));
			TAcon.TAansright();
			iTween.ScaleTo(thisansOB.GetComponent<G2_ansboard>().picall,iTween.Hash("x",0,"y",0,"easeType",iTween.EaseType.easeInElastic,"time",0.8f));
			thisansOB.GetComponent<G2_ansboard>().getsmoke();
		}else{
			Soundcon.playUIsound("SFX_Wrong");
			Transform rope = thisansOB.GetComponent<G2_ansboard>().rope;
			Taizan.transform.parent = rope;
			
			iTween.PunchRotation(rope.gameObject,iTween.Hash("z",10,"time",4));
			TAcon.TAwronganddrop();
			iTween.ScaleTo(thisansOB.GetComponent<G2_ansboard>().picall,iTween.Hash("x",0,"y",0,"easeType",iTween.EaseType.easeInElastic,"time",0.8f));
			thisansOB.GetComponent<G2_ansboard>().getsmoke();
			Anscon.wrongpic.transform.position = thisansOB.transform.position;

			iTween.ScaleTo (Anscon.wrongpic, iTween.Hash("x",1,"y",1,"time",0.5f,"easeType",iTween.EaseType.easeOutElastic));
			// The 0.5 s delay lets the grow tween finish before the shrink starts.
			iTween.ScaleTo (Anscon.wrongpic, iTween.Hash("delay",0.5f,"x",0,"y",0,"time",0.5f,"easeType",iTween.EaseType.easeInElastic));
		}
	}





	/// <summary>
	/// Ends the stage once the correct boards reached equal the stage's ans entries. Otherwise it
	/// hides the mask for the next pick.
	/// </summary>
	public void teststageover(){
		if(ansarray.Count == stageansright){
			Anscon.dropendrope();
		}else{
			closemask();
		}
	}

	/// <summary>
	/// Level 0 puts Taizan back at the start point. Later levels place it at rope height and blink
	/// it with a looping 0.1 s scale tween, named so it can be stopped later.
	/// </summary>
	public void bearreborn(){
		if(nowlevel == 0)
		{
			Taizan.transform.localScale = rightface;
			Taizan.transform.position = bearstpos;
			TAcon.TAshake();
		}else{
			Taizan.transform.localScale = rightface;
			TAcon.TAwaitontree();
			Taizan.transform.position = bearropepos;

			iTween.ScaleTo(Taizan, iTween.Hash(
				"name","wtf",
				"time", 0.1f,
				"x",0,
				"y",0,
				"looptype", iTween.LoopType.pingPong
				));

			// No target position is given, so this tween only serves to call flashover after 1.5
			// s. flashover stops the blinking, restores the scale and hides the mask.
			iTween.MoveTo(Taizan, iTween.Hash(
				"time",1.5f,
				"oncomplete","flashover",
				"oncompletetarget", gameObject));
			
		}
	}
	
	private void flashover(){
		iTween.StopByName (Taizan, "wtf");
		Taizan.transform.localScale =rightface;
		closemask ();
	}
	
	public void jumptoendrope(){
		
		Soundcon.playMonkeysound ("Tarzan_motion_Jump");

		float startx = Taizan.transform.position.x;
		//2~3
		Taizan.transform.localScale = rightface;
		TAcon.TAjumplong ();
		// Arc from Taizan's current x to the end rope at x 436, finishing in stageover.
		setjumppath (startx, 150f, 436f, 150f, (startx + 436f) / 2f, 250f, Taizan.transform.position.z, false);
		iTween.MoveTo(Taizan, iTween.Hash(
			"time",0.6f,
			"path",jumppath,
			"easeType", iTween.EaseType.linear,
			"oncomplete","stageover",
			"oncompletetarget", gameObject));

	}

	public void stageover(){
		// Plays the stage's stars and saves its result first. The last level (nowlevel equal to
		// totallevel - 1) plays the ending; every other level scrolls the scene for the next one.
		GameObject.Find ("ScoreBoard").GetComponent<ScoreBoardSet> ().playstar(nowlevel);


		savedata (nowlevel);//存成績
		if(nowlevel == totallevel-1){
			Soundcon.musicsource.Stop();
			Soundcon.playUIsound ("BGM_Winner");
			Taizan.transform.parent = Anscon.endrope.transform;
			TAcon.TAendright();
			
			iTween.PunchRotation(Anscon.endrope,iTween.Hash("z",10,"time",4));
			
			Anscon.allansout ();
			Qcon.quesbarout ();
			Qcon.quesblockallout ();
			
			// The end rope and both backgrounds slide 400 units left together. The rightvalley
			// move to x 450 ends in endgamejump.
			iTween.MoveTo (Anscon.endrope, iTween.Hash ("delay", 0.5f, "x", Anscon.endrope.transform.position.x - 400, "time", 1, "easeType", iTween.EaseType.linear));
			iTween.MoveTo(bg1,iTween.Hash("delay", 0.5f, "x", bg1.transform.position.x - 400,
			                              "time",1,"easeType",iTween.EaseType.linear));
			iTween.MoveTo(bg2,iTween.Hash("delay", 0.5f, "x", bg2.transform.position.x - 400,
			                              "time",1,"easeType",iTween.EaseType.linear));
			
			iTween.MoveTo(rightvalley ,iTween.Hash("delay", 0.5f, "x", 450,
			                              "time",1,
			                              "easeType",iTween.EaseType.linear,
			                              "oncomplete","endgamejump",
			                              "oncompletetarget", gameObject));
		}else{
			//show next
			Soundcon.playUIsound("SFX_StarMove");
			CLcon.startani ();
			Taizan.transform.parent = Anscon.endrope.transform;
			TAcon.TAendright ();
			
			iTween.PunchRotation (Anscon.endrope, iTween.Hash ("z", 10, "time", 4));
			
			Anscon.allansout ();
			Qcon.quesbarout ();
			Qcon.quesblockallout ();

			// The end rope is brought to x -430, the start point's x. startnextstage later moves
			// the start rope to that spot.
			iTween.MoveTo (Anscon.endrope,  iTween.Hash ("delay", 0.5f,
			                                     "x", -430,
			                                     "time", 1,
			                                     "easeType", iTween.EaseType.linear
			                                    ));
			iTween.MoveTo(bg1,  iTween.Hash ("delay", 0.5f,
			                             "x", -1225,
			                             "time", 1,
			                             "easeType", iTween.EaseType.linear
			                            ));
			iTween.MoveTo(bg2,  iTween.Hash ("delay", 0.5f,
			                             "x",0,
			                             "time",1,
			                             "easeType", iTween.EaseType.linear
			                            ));
			// The left valley is pushed 1000 units away only after the first stage.
			if(nowlevel == 0){
				iTween.MoveTo(leftvalley ,  iTween.Hash ("delay", 0.5f,
				                                     "x", leftvalley.transform.position.x - 1000,
				                                     "time", 1,
				                                     "easeType", iTween.EaseType.linear
				                                    ));
			}
		}
	}

	private void endgamejump(){
		// Final hop to x 300 while the end rope rises to y 1290. endjumpover then drops Taizan to
		// (330, -20), and gameover plays the leave animation.
		Soundcon.playMonkeysound ("Tarzan_motion_Jump");
		TAcon.TAjumpmid ();
		float startx = Taizan.transform.position.x;
		Taizan.transform.localScale = rightface;
		TAcon.TAjumplong ();
		setjumppath (startx, 150f, 300f, 150f, (startx + 300f) / 2f, 250f, Taizan.transform.position.z, false);
		iTween.MoveTo(Taizan, iTween.Hash(
			"time",0.4f,
			"path",jumppath,
			"easeType", iTween.EaseType.linear,
			"oncomplete","endjumpover",
			"oncompletetarget", gameObject));

		iTween.MoveTo(Anscon.endrope, iTween.Hash(
			"y",1290,
			"time",0.5f,
			"easeType", iTween.EaseType.linear
			));
	}
	
	private void endjumpover(){
		TAcon.TAendjump ();
		iTween.MoveTo(Taizan, iTween.Hash(
			"time",0.3f,
			"x",330,
			"y",-20,
			"easeType", iTween.EaseType.linear,
			"oncomplete","gameover",
			"oncompletetarget", gameObject));
	}

	private void gameover(){
		
		Soundcon.playMonkeysound ("Tarzan_motion_Jump");
		TAcon.TAgoaway ();
	}

	public void playoverani(){
		// In quiz mode each game hands over to the next scene named in GameJsonArray, until the
		// last game. That last game, like non-quiz play, shows the feedback and then posts.
		if (QuizSaveData.IsPlayingQuiz) 
		{
			if (QuizSaveData.NowPlayingQuizID == QuizSaveData.GameJsonArray.Count - 1)
			{
				//play feedback
				FeedBackControl.PlayFeedBack();
				StartCoroutine(EndFeedBack());
			} 
			else 
			{
				//clean unless data
				clearalldata ();
				// Statics are cleared and unused assets unloaded before the scene change.
				Resources.UnloadUnusedAssets ();
				// The index is incremented before it is read, so it names the next game's scene.
				QuizSaveData.NowPlayingQuizID++;
				Teleportation.Goto((string)QuizSaveData.GameJsonArray[QuizSaveData.NowPlayingQuizID]);
			}
		} 
		else 
		{
			//play feedback
			FeedBackControl.PlayFeedBack();
			StartCoroutine(EndFeedBack());
		}

	}

	IEnumerator EndFeedBack()
	{
		// Waits 3.7 s for the feedback before sending. Quiz results go through QuizSendData and
		// all others through gobacktolobby.
		yield return new WaitForSeconds(3.7f);
		if(QuizSaveData.IsPlayingQuiz)
		{
			gameObject.GetComponent<QuizSendData >().postdata();
		}
		else
		{
			gobacktolobby();
		}
	}

	public void gobacktolobby(){
		//1.POST

		postdata ();

		//2.clear
		clearalldata ();
		QuizSaveData.InitialAll();
		Resources.UnloadUnusedAssets ();

	}

	public void startnextstage(){
		// Moves the start rope to where the end rope now hangs, with Taizan still on it, and puts
		// the end rope back at its start point. It then loads and shows the next stage in the same
		// order as Startgame, without resetting Starttime.
		Anscon.startrope.transform.position = Anscon.endrope.transform.position;
		Taizan.transform.parent = Anscon.startrope.transform;
		Anscon.endrope.transform.position = Anscon.endropevec;
		nowlevel ++;
		//json stuff
		getthisstagedata (nowlevel);
		Qcon.setquesblocktexture ();
		Anscon.putdatainans ();
		setinit ();
		allin ();

	}

	//--------------------------------------------------------------------
	private void getthisstagedata(int nowstage)
	{
		if (QuizSaveData.IsPlayingQuiz) 
		{
			// In quiz mode, stages are packed per game. With OneGameStage 3, game 2 at level 1
			// reads ques[7].
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		}
		
		
		//question content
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
		//for server, must save
		token = (string)alldata ["question"] ["token"];
	}
	
	private void savedata(int nowstage)
	{

		if (QuizSaveData.IsPlayingQuiz) 
		{
			// Uses the same quiz offset as getthisstagedata, so qid matches the stage played.
			// gameid is recorded only outside quiz mode.
			nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
		} 
		else 
		{
			allansresult["gameid"] = alldata ["question"] ["ques"] [nowstage] ["gameid"];
		}
		
		allansresult["qid"] = alldata ["question"] ["ques"] [nowstage] ["qid"];
		allansresult["correct"] = rwdata;
		

		// The record is appended to the running result list and, in quiz mode, to the shared quiz
		// send list as well.
		savegamedata.Add (allansresult);
		if (QuizSaveData.IsPlayingQuiz) 
		{
			QuizSaveData.QuizSendGamedata.Add(allansresult);
		}

		gamedata ["result"] = savegamedata;

	}
	
	private void clearalldata()//clear static
	{
		// Statics persist across scene changes, so each one is reset here to its start value.
		nowlevel=0;
		nowsbananas=0;
		ansnum=0;
		totallevel=0;
		alldata=null;
		ansarray=null;
		wransarray=null;
		quesarray=null;
		questip=null;
		questipsound=null;
		Maingameobject=null;
		qtype=null;
		atype=null;
		ans_serial=null;
		wrans_serial=null;
		sid = 0;
		token = null;
	}



	public void postdata(){

	

		Endtime = Time.time;

		gamedata ["token"] = token;
		// Whole seconds since Startgame, truncated, so 47.9 s sends 47.
		gamedata ["duration"] = (int)(Endtime - Starttime);
		string serverurl = ServerDefine.AppQuizGameHost;
		string getparameter = @"ajax/MobileSendscore";
		string posturl = serverurl + getparameter;
		// The stored ids and access token fall back to fixed defaults when PlayerPrefs has none.
		string cid_strvalue = PlayerPrefs.GetString ("cid", "1008");

		WwwTextLoader loader = WwwTextLoader.Create ();
		loader.Setup.BaseUrl = posturl;
		
		loader.Setup.Post.Add ("uid", PlayerPrefs.GetString ("uid", "10000012"));
		loader.Setup.Post.Add ("access_token", PlayerPrefs.GetString ("AccessToken", "YOUR_ACCESS_TOKEN"));
		loader.Setup.Post.Add ("cid", cid_strvalue);
		loader.Setup.Post.Add ("sid", sid);
		loader.Setup.Post.Add ("gameid", "XQG20003");
		loader.Setup.Post.Add ("data", gamedata.ToJson ());
		// Failures go to the retry handler and a loading view shows in the meantime. The reply is
		// handled in WaitResponse_Sendapppurchase.
		loader.AddExceptionHandler<UIWwwGameLoaderRetry> ();
		loader.AddLoading<UIWwwLoading> (null);
		loader.OnLoadedFinish += WaitResponse_Sendapppurchase;
		loader.Load ();

		// token has already been written into gamedata above, before this reset nulls the static.
		clearalldata ();
		Resources.UnloadUnusedAssets ();

	}
	
	private void WaitResponse_Sendapppurchase (string content)
	{
		JsonData response = JsonMapper.ToObject (content);

		Debug.Log("WWW connect success: " + content);
		parseSuccessJsonData (response);
	}

	public void leavegame(){
		QuizSaveData.InitialAll ();
		Teleportation.Goto("Lobby");
	}

	public void parseSuccessJsonData(JsonData jsonData)
	{

		// A status of 1 with a non-empty pass list clears the cached child list and star points,
		// then shows a knowledge board worth 20 stars per entry, so 3 entries give 60. Every other
		// reply returns to the Lobby scene.
		if ((int)jsonData ["status"] == 1) 
		{

			if(jsonData["pass"].Count != 0 ) // there is new knowledge
			{
				WwwLoaderMemoryCache<string>.Remove (ServerDefine.QueryChildListUrl);
				WwwLoaderMemoryCache<string>.Remove (ServerDefine.GameServerHost + "lobby/GetStarPoint");
				int getnewknolnum = jsonData["pass"].Count;
				GameObject newknb = Instantiate(Resources.Load("NowledgeBoard")) as GameObject;
				newknb.GetComponent<KnowledgeBoard>().getstarnum = getnewknolnum * 20;
				for(int i = 0; i < getnewknolnum; i++)
				{
					// Knowledgetxt needs at least as many slots as there are pass entries.
					newknb.GetComponent<KnowledgeBoard>().Knowledgetxt[i].text = jsonData["pass"][i].ToString();
				}
				
				newknb.GetComponent<KnowledgeBoard>().Knowledgenum = getnewknolnum;
				newknb.GetComponent<KnowledgeBoard>().setall();
			}else{
				Teleportation.Goto("Lobby");
			}
		}
		else
		{
			Teleportation.Goto("Lobby");
		}
	}


}

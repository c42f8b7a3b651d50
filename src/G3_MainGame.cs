/*
 * The boss fight (G3), in the form of G1_MainGame and G2_MainGame. Each stage shows its question, plays its
 * tip once (and then, for a sound question, the question sound), then the answer monkeys (the boards) jump
 * up past the boss from places shuffled each stage, again and again until the stage is done. A right
 * monkey tapped in the air throws its rock: the boss is hit and loses HP (a share that empties it over all
 * the right answers of the game); a wrong one falls, the boss strikes and the player loses 100 HP. When the
 * rocks of a stage's right answers have landed (and a strike under way has struck), its star lights and the
 * stage is recorded; after the last stage the boss loses, and when the player's HP runs out the boss wins.
 * Either end posts the records and shows the knowledge board (or goes back to the Lobby).
 */
using LitJson;
using UnityEngine;

public class G3_MainGame : MonoBehaviour
{
	public static int nowlevel;
	public static int totallevel;
	public static int ansnum;
	public static int sid;
	public static int level;
	public static JsonData alldata;
	public static JsonData ansarray;
	public static JsonData wransarray;
	public static JsonData quesarray;
	public static JsonData ans_serial;
	public static JsonData wrans_serial;
	public static string questip;
	public static string questipsound;
	public static string qtype;
	public static string atype;
	public static string token;
	public static GameObject Maingameobject;

	public GameObject Mask;
	public GameObject[] allans;
	public G3_quescontrol Qcon;
	public G3_soundcontrol Soundcon;
	public G3_loadassetbundle Assetcn;
	public G3_bossani Bosscon;
	public G3_attackani Atkcon;
	public G3_Taiani TAcon;
	public G3_UIcon UIcon;
	public GameFeedBack FeedBackControl;

	private JsonData gamedata;
	private JsonData savegamedata;
	private JsonData allansresult;
	private int rwdata = 1;
	private int stageansright;
	private int jumping;
	private int stagerocks;
	private bool striking;
	private int[] places = new int[] { 0, 1, 2, 3, 4 };
	private int blows = 1;
	private bool isover;
	private float Starttime;

	void Awake()
	{
		clearalldata();
		Maingameobject = gameObject;
	}

	void Start()
	{
		savegamedata = new JsonData();
		savegamedata.SetJsonType(JsonType.Array);
		gamedata = new JsonData();
		gamedata["result"] = savegamedata;
	}

	public void Startasset()
	{
		getthisstagedata(nowlevel);
		Assetcn.loadasset();
	}

	public void Startgame()
	{
		Starttime = Time.time;
		int rights = 0;
		for (int i = 0; i < totallevel; i++)
		{
			rights += alldata["question"]["ques"][i]["ans"].Count;
		}
		blows = Mathf.Max(1, Mathf.CeilToInt(UIcon.bossblood / 100f / Mathf.Max(1, rights)));
		Bosscon.bosscomein();
		setstage();
	}

	private void setstage()
	{
		getthisstagedata(nowlevel);
		rwdata = 1;
		stageansright = 0;
		stagerocks = 0;
		allansresult = new JsonData();
		allansresult["ans_serials"] = new JsonData();
		allansresult["ans_serials"].SetJsonType(JsonType.Array);
		allansresult["wrans_serials"] = new JsonData();
		allansresult["wrans_serials"].SetJsonType(JsonType.Array);
		openmask();
		putdatainans();
		Qcon.setquesblocktexture();
		Qcon.setquesinit();
		Qcon.quesbarin();
		if (qtype == "P")
		{
			Qcon.quesblockallin();
		}
		else if (qtype == "S")
		{
			Qcon.voiceblockin();
		}
	}

	private void putdatainans()
	{
		int rightans = ansarray.Count;
		for (int i = places.Length - 1; i > 0; i--)
		{
			int rnd = Random.Range(0, i + 1);
			int temp = places[i];
			places[i] = places[rnd];
			places[rnd] = temp;
		}
		for (int i = 0; i < allans.Length; i++)
		{
			G3_ansboard board = allans[i].GetComponent<G3_ansboard>();
			allans[i].SetActive(i < ansnum);
			if (i >= ansnum)
			{
				continue;
			}
			bool right = i < rightans;
			string answer = (string)(right ? ansarray[i] : wransarray[i - rightans]);
			board.rightorwrong = right;
			board.ansid = (int)(right ? ans_serial[i] : wrans_serial[i - rightans]);
			board.pic.enabled = atype == "P";
			board.Anstext.text = atype == "P" ? string.Empty : answer;
			if (atype == "P")
			{
				board.pic.material.SetTexture(0, Assetcn.mResources[answer.Substring(0, answer.IndexOf(".jpg"))] as Texture2D);
			}
			board.picall.transform.localScale = Vector3.one;
			allans[i].collider.enabled = true;
			allans[i].transform.position = new Vector3(-500 + 250 * places[i], -500, allans[i].transform.position.z);
		}
	}

	public void openmask()
	{
		Mask.SetActive(true);
	}

	public void closemask()
	{
		Mask.SetActive(isover || stagerocks == ansarray.Count);
	}

	/// <summary>
	/// The stage begins once its question is in: the tip plays once, for a sound question the question sound
	/// after it, and the monkeys jump.
	/// </summary>
	public void startmonkeyin()
	{
		Soundcon.canplay = true;
		Soundcon.playquestip();
		if (qtype == "S")
		{
			Soundcon.canplay = false;
			iTween.RotateTo(gameObject, iTween.Hash("time", Soundcon.questip.length, "oncomplete", "playques", "oncompletetarget", gameObject));
		}
		monkeyjump();
	}

	private void playques()
	{
		Soundcon.canplay = true;
		Soundcon.playques();
	}

	/// <summary>
	/// The boards still in the stage jump up from below and fall back; nextjump sends them again once all
	/// have landed.
	/// </summary>
	private void monkeyjump()
	{
		jumping = 0;
		for (int i = 0; i < ansnum; i++)
		{
			if (allans[i].activeSelf && allans[i].collider.enabled)
			{
				jumping++;
				float startx = -500 + 250 * places[i];
				allans[i].transform.position = new Vector3(startx, -500, allans[i].transform.position.z);
				allans[i].GetComponent<G3_ansboard>().thismon.monkeyflyout();
				allans[i].GetComponent<G3_monjump>().setjumppath(startx, startx + 60, 150);
			}
		}
	}

	public void monkeycount()
	{
		jumping--;
		nextjump();
	}

	private void nextjump()
	{
		if (jumping <= 0 && !isover && stageansright < ansarray.Count)
		{
			monkeyjump();
		}
	}

	public void Anstest(bool rightorwrong, GameObject board, float targetpos)
	{
		G3_ansboard ans = board.GetComponent<G3_ansboard>();
		allansresult[rightorwrong ? "ans_serials" : "wrans_serials"].Add(ans.ansid);
		board.GetComponent<G3_monjump>().stoptween();
		jumping--;
		if (rightorwrong)
		{
			Soundcon.playUIsound("SFX_Click");
			stageansright++;
			ans.thismon.monkeythrowrock();
		}
		else
		{
			Soundcon.playUIsound("SFX_Wrong");
			rwdata = 0;
			ans.thismon.monkeywrongfall();
			ans.wrongpic.transform.position = board.transform.position;
			iTween.ScaleTo(ans.wrongpic, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic));
			iTween.ScaleTo(ans.wrongpic, iTween.Hash("delay", 0.5f, "x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic));
			iTween.MoveTo(board, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.easeInQuad));
			striking = true;
			Bosscon.bosshit();
		}
	}

	public void rockatkend(GameObject board)
	{
		board.GetComponent<G3_ansboard>().getsmoke();
		iTween.ScaleTo(board.GetComponent<G3_ansboard>().picall, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
		if (!striking)
		{
			Bosscon.gethit();
		}
		for (int i = 0; i < blows; i++)
		{
			UIcon.Bossminus();
		}
		stagerocks++;
		if (stagerocks < ansarray.Count)
		{
			nextjump();
		}
		else if (!striking)
		{
			stageover();
		}
	}

	public void bosshitend()
	{
		Atkcon.atkscreen();
	}

	public void handhitend()
	{
		striking = false;
		UIcon.Playerminus();
		if (UIcon.playerblood <= 0 && !isover)
		{
			isover = true;
			openmask();
			savedata(nowlevel);
			Bosscon.bosswin();
		}
		else if (stagerocks == ansarray.Count && !isover)
		{
			stageover();
		}
		else
		{
			nextjump();
		}
	}

	private void stageover()
	{
		GameObject.Find("ScoreBoard").GetComponent<ScoreBoardSet>().playstar(nowlevel);
		savedata(nowlevel);
		openmask();
		Qcon.quesbarout();
		Qcon.quesblockallout();
		for (int i = 0; i < allans.Length; i++)
		{
			allans[i].GetComponent<G3_monjump>().stoptween();
			allans[i].SetActive(false);
		}
		if (nowlevel == totallevel - 1 || UIcon.bossblood <= 0)
		{
			isover = true;
			Soundcon.playUIsound("BGM_Winner");
			Bosscon.bosslose();
		}
		else
		{
			nowlevel++;
			iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "setstage", "oncompletetarget", gameObject));
		}
	}

	public void bossendover()
	{
		FeedBackControl.PlayFeedBack();
		if (UIcon.playerblood <= 0)
		{
			TAcon.talose();
		}
		else
		{
			TAcon.tawin();
		}
	}

	private void getthisstagedata(int nowstage)
	{
		JsonData ques = alldata["question"]["ques"][nowstage];
		ansnum = ques["ans"].Count + ques["wrans"].Count;
		ansarray = ques["ans"];
		wransarray = ques["wrans"];
		quesarray = ques["ques"];
		questip = (string)ques["qdescription"];
		questipsound = (string)ques["qdsound"];
		qtype = (string)ques["qtype"];
		atype = (string)ques["atype"];
		ans_serial = ques["ans_serials"];
		wrans_serial = ques["wrans_serials"];
		token = (string)alldata["question"]["token"];
	}

	private void savedata(int nowstage)
	{
		allansresult["gameid"] = alldata["question"]["ques"][nowstage]["gameid"];
		allansresult["qid"] = alldata["question"]["ques"][nowstage]["qid"];
		allansresult["correct"] = rwdata;
		savegamedata.Add(allansresult);
	}

	private void clearalldata()
	{
		nowlevel = 0;
		totallevel = 0;
		ansnum = 0;
		sid = 0;
		alldata = null;
		ansarray = null;
		wransarray = null;
		quesarray = null;
		ans_serial = null;
		wrans_serial = null;
		questip = null;
		questipsound = null;
		qtype = null;
		atype = null;
		token = null;
	}

	public void postdata()
	{
		gamedata["token"] = token;
		gamedata["duration"] = (int)(Time.time - Starttime);
		WwwTextLoader loader = WwwTextLoader.Create();
		loader.Setup.BaseUrl = ServerDefine.AppQuizGameHost + "ajax/MobileSendscore";
		loader.Setup.Post.Add("uid", PlayerPrefs.GetString("uid", "10000012"));
		loader.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN"));
		loader.Setup.Post.Add("cid", PlayerPrefs.GetString("cid", "1008"));
		loader.Setup.Post.Add("sid", sid);
		loader.Setup.Post.Add("gameid", "XQG20001");
		loader.Setup.Post.Add("data", gamedata.ToJson());
		loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
		loader.AddLoading<UIWwwLoading>();
		loader.OnLoadedFinish += WaitResponse_Sendscore;
		loader.Load();
		clearalldata();
		Resources.UnloadUnusedAssets();
	}

	private void WaitResponse_Sendscore(string content)
	{
		// A reply with no JSON object is taken as a refused one.
		if (content.IndexOf("{") < 0)
		{
			Teleportation.Goto("Lobby");
			return;
		}
		parseSuccessJsonData(JsonMapper.ToObject(content.Substring(content.IndexOf("{"))));
	}

	public void gobacktolobby()
	{
		postdata();
		QuizSaveData.InitialAll();
	}

	public void parseSuccessJsonData(JsonData jsonData)
	{
		if ((int)jsonData["status"] != 1 || jsonData["pass"].Count == 0)
		{
			Teleportation.Goto("Lobby");
			return;
		}
		WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
		WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetStarPoint");
		int pass = jsonData["pass"].Count;
		KnowledgeBoard board = (Instantiate(Resources.Load("NowledgeBoard")) as GameObject).GetComponent<KnowledgeBoard>();
		board.getstarnum = pass * 20;
		for (int i = 0; i < pass; i++)
		{
			board.Knowledgetxt[i].text = jsonData["pass"][i].ToString();
		}
		board.Knowledgenum = pass;
		board.setall();
	}
}

/*
 * Runs a stage-based water-ball quiz and posts the results. Stage data is read from the static
 * alldata JSON into static fields that the answer and question controllers share. The expected
 * order of calls is Startasset, SetAni, Startgame, then AniStart. A pick goes through Anstest,
 * then iTween callbacks to EndTurn, WaterBallOut and AtkArrive, and the monster animation then
 * calls MonsterGetAtkOver. That method either re-arms the cannon, moves to the next stage through
 * the clear animation and StartNextStage, or ends the game and posts the results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class G6_MainGame : MonoBehaviour
{
    public static int nowlevel = 0;
    public static int nowsbananas = 0;
	public static int ansnum = 4;
    public static int totallevel = 0;
    public static JsonData alldata = null;
    public static JsonData ansarray = null;
    public static JsonData wransarray = null;
    public static JsonData quesarray = null;
    public static string questip = null;
    public static string questipsound = null;
    public static GameObject Maingameobject = null;
    private string qid;
    private string gameid;
    public static string qtype = null;
    public static string atype = null;
    public static JsonData ans_serial = null;
    public static JsonData wrans_serial = null;
    public static int sid = 0;
    public static string token = null;
    public static int level = 0;
    private JsonData gamedata;
    private JsonData allansresult;
    private JsonData savegamedata;

    private float Starttime;
    private float Endtime;
    public GameFeedBack FeedBackControl;

    public GameObject Mask;
    public GameObject Taizan;
    public GameObject Allansboard;
    public GameObject CanonOB;
    public GameObject WaterBallOB;
    public LWFObject ball;
    public LWFObject wtf;
    public LWFObject wtf1;
    public LWFObject wtf2;
    public LWFObject wtf3;
    public G6_anscontrol Anscon;
    public G6_quescontrol Qcon;
    public G6_NextStageAni NSAniCon;
    public G6_BG BGPic;
    public G6_CanonAni CanonCon;
    public G6_CanonBaseAni CanonBaseCon;
    public G6_TaAni TaAniCon;
    public G6_loadassetbundle Assetcn;
    public G6_soundcontrol Soundcon;
    public G6_TAwin WinCon;

    //loading
    public GameLoadbar Loadbar;

    private bool thisansRW;
    private float thisansX;
    private float thisansY;
    private GameObject thisansOB;
    private G6_MonsterAni thisansAni;
    private int stageansright;
    /// <summary>
    /// Stays 1 while the stage has no wrong pick; savedata stores it as "correct".
    /// </summary>
    private int rwdata = 1;

    /// <summary>
    /// Scale and rotation vectors for flipping objects left or right; none of them is read in this
    /// class.
    /// </summary>
    private Vector3 rightface = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 leftface = new Vector3(-1.0f, 1.0f, 1.0f);
    private Vector3 orirotate = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Local position the water ball is reset to after each shot.
    /// </summary>
    private Vector3 WaterBalloripos = new Vector3(150f, 50f, 100f);


    void Awake()
    {
        // Static fields survive scene reloads, so they are reset first. Maingameobject is set
        // after the reset, because clearalldata nulls it.
        clearalldata();
        Maingameobject = this.gameObject;

        // The mask stays on until closemask, after the opening animation.
        Mask.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        Maingameobject = this.gameObject;
        // postdata overwrites duration and token before sending; result keeps the list that
        // savedata fills.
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
        // Only the first five answer boards get their monster animation loaded.
        for (int i = 0; i < 5; i++)
        {
            Anscon.allans[i].GetComponent<G6_ansboard>().MonsterAni.GetComponent<G6_MonsterAni>().SetAni();
        }
        BGPic.SetAni();
        CanonCon.SetAni();
        CanonBaseCon.SetAni();
        TaAniCon.SetAni();
        Loadbar.goframe(100);
    }

    public void Startgame()
    {
        Debug.Log("1111");
        Qcon.setquesblocktexture();
        Debug.Log("2222");
        Anscon.putdatainans();
        Debug.Log("3333");
        setinit();
        allin();
        TaAniCon.TAReady();
        CanonCon.CanonReady();
        // The duration sent in postdata is measured from here, so it covers every stage, because
        // StartNextStage does not reset this.
        Starttime = Time.time;
    }

    public void AniStart()
    {
        Anscon.allansopen();
        StartCoroutine(playwatersound());
        
        StartCoroutine(EndAniStart());
    }

    IEnumerator playwatersound()
    {
        yield return new WaitForSeconds(0.7f);
        Soundcon.playUIsound("WaterBall_fill");
    }
    IEnumerator EndAniStart()
    {
        yield return new WaitForSeconds(2.0f);
        closemask();
    }

    void setinit()
    {
        rwdata = 1;
        allansresult = new JsonData();
        allansresult["ans_serials"] = new JsonData();
        // Add then Clear turns the LitJson value into an empty array, so it serializes as [] even
        // when nothing is added.
        allansresult["ans_serials"].Add(0);
        allansresult["ans_serials"].Clear();
        allansresult["wrans_serials"] = new JsonData();
        allansresult["wrans_serials"].Add(0);
        allansresult["wrans_serials"].Clear();
        stageansright = 0;
        // Clears the per-stage count of correct hits that MonsterGetAtkOver compares with the
        // number of correct answers.
        Anscon.ansposinit();
        Qcon.setquesinit();
    }

    void allin()
    {
        Anscon.allansin();
        Qcon.quesbarin();
        // "P" shows the picture question blocks and "S" the voice block; any other qtype shows
        // neither.
        if (qtype == "P")
        {
            Qcon.quesblockallin();
        }
        else if (qtype == "S")
        {
            Qcon.voiceblockin();
        }
    }

    public void Anstest(bool rightorwrong, GameObject boardob, float targetposX, float targetposY, G6_MonsterAni Monani)
    {
        // The pick is kept in fields, because the later callbacks EndTurn, WaterBallOut, AtkArrive
        // and MonsterGetAtkOver take no arguments.
        thisansOB = boardob;
        thisansX = targetposX;
        thisansY = targetposY;
        thisansRW = rightorwrong;
        thisansAni = Monani;
        thisansAni.MonsterIdle();

        thisansOB.GetComponent<G6_ansboard>().picall.SetActive(false);
        // Aims at a point 50 units above the board, in degrees truncated to int: a board 100 right
        // of the cannon and 50 below it gives atan2(100,100), which is 45, and the cannon rotates
        // to 42.
        int targetr = (int)(Mathf.Atan2(boardob.transform.position.y + 50f - CanonOB.transform.position.y, boardob.transform.position.x - CanonOB.transform.position.x)*180/Mathf.PI);


        CanonBaseCon.Baseturn();
        CanonCon.CanonLaunchPrepare();
        // iTween calls EndTurn by name on this object when the turn finishes, so renaming that
        // method breaks the chain.
        iTween.RotateTo(CanonOB,iTween.Hash("z", targetr-3,"time",0.5f, "easeType", iTween.EaseType.linear,
            "oncomplete","EndTurn","oncompleteTarget", this.gameObject));
        
    }

    void EndTurn()
    {
        CanonBaseCon.BaseStop();
        TaAniCon.TAFire();
        CanonCon.CanonAtk();
        Soundcon.playMonkeysound("Boss_motion_Attack");
        StartCoroutine(WaterBallOut());
        return;
        
    }

    IEnumerator WaterBallOut()
    {
        yield return new WaitForSeconds(0.3f);
        WaterBallOB.renderer.enabled = true;
        // Flies to the same 50-unit offset the cannon aimed at, then calls AtkArrive by name.
        iTween.MoveTo(WaterBallOB, iTween.Hash("x", thisansX, "y", thisansY + 50, "time", 0.3f,
            "easeType", iTween.EaseType.linear,
            "oncomplete", "AtkArrive", "oncompleteTarget", this.gameObject));
    }


    void AtkArrive()
    {
        iTween.RotateTo(CanonOB, iTween.Hash("z", 0, "time", 0.5f, "easeType", iTween.EaseType.linear));
        WaterBallOB.renderer.enabled = false;
        // Hiding the ball and putting it back at its start position readies it for the next shot.
        WaterBallOB.transform.localPosition = WaterBalloripos;

        //產生效果
        if (thisansRW)
        {
            Soundcon.playTAsound("SFX_Combo");
            Soundcon.playUIsound("WaterBall_beatk");
            // Records the hit board's answer id for this stage's result.
            allansresult["ans_serials"].Add(thisansOB.GetComponent<G6_ansboard>().ansid);
            stageansright++;

            // Range(0,10) yields 0 to 9, so each of the two right-answer animations plays about
            // half the time.
            if (UnityEngine.Random.Range(0, 10) < 5)
            {
                thisansAni.MonsterAnsRight();
                TaAniCon.TARight();
            }
            else
            {
                thisansAni.MonsterAnsRight2();
                TaAniCon.TARight();
            }

        }
        else
        {
            Soundcon.playTAsound("SFX_Wrong");
            Soundcon.playUIsound("WaterBall_beatk");
            // One wrong pick marks the whole stage as not correct; it is never set back to 1 until
            // setinit.
            rwdata = 0;
            allansresult["wrans_serials"].Add(thisansOB.GetComponent<G6_ansboard>().ansid);

            thisansAni.MonsterAnsWrong();
            TaAniCon.TAWrong1();

        }



    }

    /// <summary>
    /// Called by G6_MonsterAni when a hit animation reaches its last frame. It shrinks the picked
    /// board to zero scale first, whatever the result.
    /// </summary>
    public void MonsterGetAtkOver()
    {
        iTween.ScaleTo(thisansOB, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic,
            "oncomplete", "MonsterOut", "oncompleteTarget", this.gameObject));
        if (thisansRW)
        {
            // The stage clears once every correct answer has been hit: with 2 correct answers,
            // after the second right hit.
            if (stageansright == ansarray.Count)
            {
                GameObject.Find("ScoreBoard").GetComponent<ScoreBoardSet>().playstar(nowlevel);
                savedata(nowlevel);
                nowlevel++;
                // The stage is saved and nowlevel advanced before this check, so the game ends
                // right after the last stage's save.
                if (nowlevel == totallevel)
                {
                    //ani end and save data
                    Qcon.quesbarout();
                    Qcon.quesblockallout();
                    Anscon.allansout();
                    Soundcon.musicsource.Stop();
                    Soundcon.playUIsound("BGM_Winner");
                    StartCoroutine(WaitEnd());
                }
                else
                {
                    // The clear animation calls StartNextStage when it finishes.
                    NSAniCon.startani();
                    Qcon.quesbarout();
                    Qcon.quesblockallout();
                    Anscon.allansout();
                }
            }
            else
            {
                //next ans!
                TaAniCon.TAReady();
                CanonCon.CanonReady();
                // Re-arms for another pick; the mask closes after 2.3 seconds.
                StartCoroutine(Waitready());

            }
        }
        else
        {
            TaAniCon.TAReady();
            CanonCon.CanonReady();
            StartCoroutine(playwatersoundwrong());
            StartCoroutine(Waitready());

        }

    }

    IEnumerator playwatersoundwrong()
    {
        yield return new WaitForSeconds(1f);
        Soundcon.playUIsound("WaterBall_fill");
    }

    /// <summary>
    /// Closing the mask after 2.3 seconds lets the next pick in.
    /// </summary>
    IEnumerator Waitready()
    {
        yield return new WaitForSeconds(2.3f);
        closemask();

    }


    public void StartNextStage()
    {

        // Follows the Startgame setup steps without resetting Starttime.
        getthisstagedata(nowlevel);
        Qcon.setquesblocktexture();
        Anscon.putdatainans();
        setinit();
        allin();
        TaAniCon.TAReady();
        CanonCon.CanonReady();

    }

    IEnumerator WaitEnd()
    {
        yield return new WaitForSeconds(1f);
        if (QuizSaveData.IsPlayingQuiz)
        {
            // In quiz mode only the last game in GameJsonArray shows feedback; earlier ones jump
            // straight to the next game's scene.
            if (QuizSaveData.NowPlayingQuizID == QuizSaveData.GameJsonArray.Count - 1)
            {
                FeedBackControl.PlayFeedBack();
                StartCoroutine(EndFeedBack());
            }
            else
            {
                clearalldata();
                Resources.UnloadUnusedAssets();
                // The index is advanced before the lookup, so Goto receives the next game's entry.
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
        yield return new WaitForSeconds(3.7f);
        gobacktolobby();
    }

    public void closemask()
    {
        Mask.SetActive(false);
    }

    public void openmask()
    {
        Mask.SetActive(true);
    }
    public void gobacktolobby()
    {
        Resources.UnloadUnusedAssets();
        // Quiz mode sends through QuizSendData; otherwise this class posts its own results and
        // resets the quiz state.
        if (QuizSaveData.IsPlayingQuiz)
        {
            this.GetComponent<QuizSendData>().postdata();
        }
        else
        {
            postdata();
            QuizSaveData.InitialAll();
        }
        clearalldata();
    }

    /*void getthisstagedata 
    parameter : nowstage 

    */
    void getthisstagedata(int nowstage)
    {
        Debug.Log("nowlevel=" + nowlevel);
        if (QuizSaveData.IsPlayingQuiz)
        {
            // Quiz mode offsets into one shared question list: with OneGameStage 3, quiz id 2 and
            // level 1, stage 7 is read.
            nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
        }
        // The count of answer boards is the correct answers plus the wrong ones.
        ansnum = alldata["question"]["ques"][nowstage]["ans"].Count + alldata["question"]["ques"][nowstage]["wrans"].Count;
        ansarray = alldata["question"]["ques"][nowstage]["ans"];
        wransarray = alldata["question"]["ques"][nowstage]["wrans"];
        quesarray = alldata["question"]["ques"][nowstage]["ques"];
        questip = (string)alldata["question"]["ques"][nowstage]["qdescription"];
        questipsound = (string)alldata["question"]["ques"][nowstage]["qdsound"];
        qtype = (string)alldata["question"]["ques"][nowstage]["qtype"];
        atype = (string)alldata["question"]["ques"][nowstage]["atype"];
        ans_serial = alldata["question"]["ques"][nowstage]["ans_serials"];
        wrans_serial = alldata["question"]["ques"][nowstage]["wrans_serials"];

        token = (string)alldata["question"]["token"];

    }

    /*void savedata
    @pram int nowstage
    save current level data
    */
    void savedata(int nowstage)
    {
        if (QuizSaveData.IsPlayingQuiz)
        {
            // Uses the same offset as getthisstagedata, so the ids saved match the question that
            // was played.
            nowstage += QuizSaveData.NowPlayingQuizID * QuizSaveData.OneGameStage;
        }

        allansresult["gameid"] = alldata["question"]["ques"][nowstage]["gameid"];
        allansresult["qid"] = alldata["question"]["ques"][nowstage]["qid"];
        allansresult["correct"] = rwdata;
        // Adds this stage's result to the list sent later; quiz mode also adds it to the shared
        // quiz list.
        savegamedata.Add(allansresult);

        if (QuizSaveData.IsPlayingQuiz)
        {
            QuizSaveData.QuizSendGamedata.Add(allansresult);
        }
        gamedata["result"] = savegamedata;
    }

    /// <summary>
    /// Resets only the static fields; instance fields such as gamedata keep their values.
    /// </summary>
    void clearalldata()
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
        Maingameobject = null;
        qtype = null;
        atype = null;
        ans_serial = null;
        wrans_serial = null;
        sid = 0;
        token = null;
    }


    /*void postdata
    
    send all Ans data to server
    
    */

    public void postdata()
    {
        Endtime = Time.time;
        gamedata["token"] = token;
        // Seconds since Startgame, truncated to an int.
        gamedata["duration"] = (int)(Endtime - Starttime);

        string ServerHost = ServerDefine.AppQuizGameHost;
        string URI = "ajax/MobileSendscore";
        string BaseUrl = ServerHost + URI;
        // Each PlayerPrefs read falls back to a fixed default when the key is missing.
        string cid = PlayerPrefs.GetString("cid", "1008");

        WwwTextLoader Loader = WwwTextLoader.Create();
        Loader.Setup.BaseUrl = BaseUrl;
        Loader.Setup.Post.Add("uid",PlayerPrefs.GetString("uid", "10000012"));
        Loader.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken", "YOUR_ACCESS_TOKEN"));
        Loader.Setup.Post.Add("cid", cid);
        Loader.Setup.Post.Add("sid", sid);
        Loader.Setup.Post.Add("gameid", "XQG20005");
        Loader.Setup.Post.Add("data", gamedata.ToJson());
        Debug.Log(gamedata.ToJson());

        Loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
        Loader.AddLoading<UIWwwLoading>();
        // The reply arrives later through this handler. Only the response content is used there,
        // so clearing the statics below does not affect it.
        Loader.OnLoadedFinish += WaitResponse_Sendapppurchase;
        Loader.Load();

        clearalldata();
        Resources.UnloadUnusedAssets();



    }

    void WaitResponse_Sendapppurchase(string content)
    {
        JsonData data = JsonMapper.ToObject(content);
        Debug.Log("WWW connect success: " + content);
        parseSuccessJsonData(data);
    }



    public void leavegame()
    {
        clearalldata();
        QuizSaveData.InitialAll();
        Resources.UnloadUnusedAssets();
        Teleportation.Goto("Lobby");
    }

    public void parseSuccessJsonData(JsonData jsonData)
    {
        if ((int)jsonData["status"] == 1)
        {
            // An empty "pass" list returns to the lobby; otherwise a knowledge board shows each
            // entry and awards 20 stars per entry.
            if (jsonData["pass"].Count == 0)
            {
                Teleportation.Goto("Lobby");
            }
            else
            {
                // Dropping these cached responses makes the next request fetch fresh data.
                WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
                WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetStarPoint");
                int count = jsonData["pass"].Count;
                GameObject k = Instantiate(Resources.Load("NowledgeBoard")) as GameObject;
                k.GetComponent<KnowledgeBoard>().getstarnum = count * 20;
                // Knowledgetxt must hold at least as many entries as "pass".
                for (int i = 0; i < count; i++)
                {
                    k.GetComponent<KnowledgeBoard>().Knowledgetxt[i].text = jsonData["pass"][i].ToString();
                }
                k.GetComponent<KnowledgeBoard>().Knowledgenum = count;
                k.GetComponent<KnowledgeBoard>().setall();
            }
        }
        else
        {
            Teleportation.Goto("Lobby");
        }


    }

}

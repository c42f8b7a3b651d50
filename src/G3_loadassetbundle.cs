/*
 * Builds from the quiz JSON in G3_MainGame the list of pictures and sounds a level needs and loads
 * them from one asset bundle through AssetBundleManager. loadasset gathers names from each
 * question's ans, wrans, ques and qdsound entries, skipping repeated paths, then points the bundle
 * URL at the level and starts loading. Results land in mResources via OnResourceLoaded, Update
 * moves the load bar, and OnFinishLoaded completes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(AssetBundleManager))]
public class G3_loadassetbundle : Flow
{
    #region members

    private AssetBundleManager mLoader;
    /// <summary>
    /// Keyed by path without extension, e.g. "cat" for cat.jpg.
    /// </summary>
    public Dictionary<string, UnityEngine.Object> mResources = new Dictionary<string, UnityEngine.Object>();
    Dictionary<string, Type> bundleDefine;
    LitJson.JsonData alldata;
    public GameLoadbar loadbar;
    /// <summary>
    /// Comma-prefixed list of queued paths, e.g. ",a.jpg,b.mp3", searched with IndexOf to skip
    /// repeats across all four lists.
    /// </summary>
    string memarr=string.Empty;
    #endregion


    #region Unity interface
    //#########################
    void Awake()
    {
        mLoader = GetComponent<AssetBundleManager>();
        if (mLoader == null)
        {
            mLoader = gameObject.AddComponent<AssetBundleManager>();
        }

        mLoader.OnResourceLoaded += OnResourceLoaded;
        mLoader.OnFinishLoaded += OnFinishLoaded;
    }
    void Update()
    {
        if (mLoader.Progress() > 0)
        {
            // Maps progress 0..1 onto bar frames 30..99, e.g. 0.5 gives 30 + 34 = 64; frame 100 is
            // left for OnFinishLoaded.
            loadbar.goframe(30 + (int)(mLoader.Progress() * 69));
        }
    }

    public void loadasset()
    {
        // Reset so a repeat call requeues every path instead of skipping those from the last load.
        memarr = string.Empty;
        alldata = G3_MainGame.alldata;
        bundleDefine = new Dictionary<string, Type>();
        this.mResources.Clear();
        foreach (AssetBundleLoader child in mLoader.GetComponentsInChildren<AssetBundleLoader>()) {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        // A path first seen in ans is not queued again by wrans, ques or qdsound.
        setbundletype("ans");
        setbundletype("wrans");
        setbundletype("ques");
        addqtipbundle();
        // Setup parameters
        AssetBundleResourceParameters parameters = new AssetBundleResourceParameters();
        // E.g. level 3 requests AssetBundleHost + "QuizL3.unity3d".
        parameters.LoadParam.Url = ServerDefine.AssetBundleHost+"QuizL"+
            G3_MainGame.level.ToString()+".unity3d";
        parameters.LoadParam.Version = 0;
        parameters.LoadParam.Crc = 0;
        parameters.Requires = bundleDefine;
        // Add resource to load
        GameObject resourceProgress = mLoader.AddResource(parameters);        

        //print the downloadtime if we need to print
        resourceProgress.AddComponent<TestFirstDownLoad>().startCounting();
        // Start load
        mLoader.Load();
    }

    void setbundletype (string arraytag)
    {
        for (int i = 0; i < G3_MainGame.totallevel; i++)
        {
            LitJson.JsonData ansa=alldata["question"]["ques"][i][arraytag];
            // Answers are queued only for picture answers (atype P); questions queue textures for
            // qtype P and audio for S, and other types add nothing.
            if (arraytag == "ans" || arraytag == "wrans")
            {
                if ((string)alldata["question"]["ques"][i]["atype"] == "P")
                {
                    setbundlydic(ansa,".jpg");
                }
            }
            else
            {

                if ((string)alldata["question"]["ques"][i]["qtype"] == "P")
                {
                    setbundlydic(ansa, ".jpg");

                }
                else if ((string)alldata["question"]["ques"][i]["qtype"] == "S")
                {
                    setbundlydic(ansa, ".mp3");
                    Debug.Log("tttttttttttttttttttttttttttttttttttttttttttttttt");
                }
                

            }
        }
    }
    void addqtipbundle()
    {
        for (int y = 0; y < G3_MainGame.totallevel; y++)
        {
          
            string qd=(string)alldata["question"]["ques"][y]["qdsound"];
            int qdindex = qd.IndexOf(".mp3");
            // qdsound must contain ".mp3", otherwise IndexOf gives -1 and Substring throws.
            string qdname = qd.Substring(0, qdindex);
            if (memarr.IndexOf("," + qd) == -1)
            {
                memarr += "," + qd;
            Debug.Log(qdname);
              bundleDefine.Add(qdname, typeof(AudioClip));
            }
        }
    }

    void setbundlydic(LitJson.JsonData ansa,string typetag)
    {
        for (int x = 0; x < ansa.Count; x++)
        {
            string anspicpath = (string)ansa[x];
            int anspicindex = anspicpath.IndexOf(typetag);
            // Path up to its extension, e.g. "img/cat.jpg" becomes "img/cat"; a path lacking
            // typetag makes Substring throw.
            string anspicname = anspicpath.Substring(0, anspicindex);
            // Repeats are checked by full path but keyed by name, so x.jpg and x.mp3 both yield
            // "x" and the second Add throws.
            if (memarr.IndexOf("," + anspicpath) == -1)
            {
                memarr += "," + anspicpath;
                if(typetag==".jpg"){
                bundleDefine.Add(anspicname, typeof(Texture2D));
                }else{
                    Debug.Log("lalalalaalalalalaalal====" + anspicname);
                    bundleDefine.Add(anspicname, typeof(AudioClip));
                }
            }
        }
    }
    #endregion


    #region private function
    //#########################
    void OnResourceLoaded(string name, UnityEngine.Object obj)
    {
        Debug.Log(string.Format("OnResourceLoaded : (name, obj) => ({0}, {1})", name, obj));
        if (obj == null) {
            print("kllllllllllllllllllllllllllllllllllllllllllll");
        }
        // The first object per name is kept, even a null one.
        if (!mResources.ContainsKey(name))
        {
            mResources.Add(name, obj);
        }
    }

    void OnFinishLoaded()
    {
        mIsComplete = true;
        loadbar.goframe(100);
        // PretestTitle appears only while a quiz is playing with id 0.
        if (QuizSaveData.IsPlayingQuiz && QuizSaveData.NowPlayingQuizID == 0)
        {
            Instantiate(Resources.Load("FreeGames/PretestTitle"));
        }
    }
    #endregion
}

/*
 * Downloads the asset bundles for the current question set and keeps each loaded asset in
 * mResources under its file name without the extension. loadasset reads the shared question JSON,
 * builds bundleDefine (asset name to Unity type) through setbundletype and addqtipbundle, and
 * queues two bundles. It then starts the loader. The loader reports back through OnResourceLoaded
 * for each asset and OnFinishLoaded once at the end, which hands control back to
 * G4_MainGame.getbundle. memarr and bundleDefine are shared build state, so loadasset must reset
 * both before the helper methods run.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


[RequireComponent(typeof(AssetBundleManager))]
public class G4_loadassetbundle : Flow {
	
	AssetBundleManager mLoader;
	
	/// <summary>
	/// Filled by OnResourceLoaded and read by other components, such as G4_quescontrol, using keys
	/// like "cat" for "cat.jpg".
	/// </summary>
	public Dictionary<string, Object> mResources = new Dictionary<string, Object>();
	
	Dictionary<string, System.Type> bundleDefine = new Dictionary<string, System.Type>();

	JsonData alldata;

	/// <summary>
	/// Comma-joined list of file names already added to bundleDefine, such as ",cat.jpg,dog.mp3".
	/// It stops Dictionary.Add from throwing when a file name appears in more than one question.
	/// </summary>
	string memarr = string.Empty;
	
	public GameLoadbar loadbar;

	void Awake() {
		
		mLoader = GetComponent<AssetBundleManager>();
		
		if(mLoader == null) {
			mLoader = gameObject.AddComponent<AssetBundleManager>();
		}
		
		mLoader.OnResourceLoaded += OnResourceLoaded;
		mLoader.OnFinishLoaded += OnFinishLoaded;
	}

	void Update() {
		// The bar is only updated once loading has started. It maps progress 0..1 onto frames
		// 30..99, so progress 0.5 gives 30 + (int)34.5 = 64.
		if(mLoader.Progress() > 0) {
			loadbar.goframe(30 + (int)((mLoader.Progress() * 69)));
		}
	}
	
	public void loadasset()
	{
		// Resets all state from the previous load so that a second call starts with an empty
		// dictionary and dedup list.
		memarr = string.Empty;
		alldata = G4_MainGame.alldata;
		mResources.Clear ();
		bundleDefine = new Dictionary<string, System.Type>();
				
		// Removes loader objects left from a previous load, so that the next Load runs only the
		// resources queued below.
		foreach(AssetBundleLoader loader in mLoader.GetComponentsInChildren<AssetBundleLoader>()) {
			Destroy(loader.gameObject);
		}
		
	 	// These must run after the reset above, because they append to memarr and bundleDefine.
	 	setbundletype("ans");
	 	setbundletype("wrans");
	 	setbundletype("ques");
		addqtipbundle();
		
		if(QuizSaveData.IsPlayingQuiz){
			AssetBundleResourceParameters param1 = new AssetBundleResourceParameters();
			param1.LoadParam.Url = ServerDefine.AssetBundleHost + QuizSaveData.AssetBundleName;
			param1.LoadParam.Version = 0;
			param1.LoadParam.Crc = 0;
			
			// Only this first bundle gets the asset list, so all question pictures and sounds are
			// expected inside the quiz or level bundle.
			param1.Requires = bundleDefine;
			mLoader.AddResource(param1).AddComponent<TestFirstDownLoad>().startCounting();
		}else{
			AssetBundleResourceParameters param1 = new AssetBundleResourceParameters();
			// The non-quiz bundle name is built from the level, so level 3 gives "QuizL3.unity3d".
			param1.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL" + G4_MainGame.level.ToString() + ".unity3d";
			param1.LoadParam.Version = 0;
			param1.LoadParam.Crc = 0;
			
			param1.Requires = bundleDefine;
			mLoader.AddResource(param1).AddComponent<TestFirstDownLoad>().startCounting();
		}
		
		AssetBundleResourceParameters param2 = new AssetBundleResourceParameters();
		param2.LoadParam.Url = ServerDefine.AssetBundleHost + "G4_asset.unity3d";
		param2.LoadParam.Version = 0;
		param2.LoadParam.Crc = 0;
		mLoader.AddResource(param2).AddComponent<TestFirstDownLoad>().startCounting();
		
		mLoader.Load();
	}
	
	void setbundletype(string arraytag)
	{
		// Answer lists ("ans", "wrans") are images only when the question's atype is "P". The
		// question list "ques" is an image for qtype "P" and a sound for "S". Any other type, such
		// as text, adds nothing.
		for(int i = 0 ; i < alldata["question"]["ques"].Count ; i ++)
		{
			JsonData arraydata = alldata["question"]["ques"][i][arraytag];
			
			if(arraytag == "ans"||arraytag == "wrans")
			{
				if((string)alldata["question"]["ques"][i]["atype"] == "P")
				{
					setbundlydic(arraydata,".jpg");
				}
			}
			else
			{
				if((string)alldata["question"]["ques"][i]["qtype"] == "P")
				{
					setbundlydic(arraydata,".jpg");
				}
				else if((string)alldata["question"]["ques"][i]["qtype"] == "S")
				{
					setbundlydic(arraydata,".mp3");
					Debug.Log("tttttttttttttttttttttttttttttttttttttttttttttttt");
				}
			}	
		}	
	}
	
	void addqtipbundle()
	{
		// Every question's qdsound tip clip is added as an AudioClip. Each entry must contain
		// ".mp3", because IndexOf returns -1 otherwise and Substring throws.
		for(int i = 0 ; i < alldata["question"]["ques"].Count ; i ++)
		{
			string str = (string)alldata["question"]["ques"][i]["qdsound"];
			int pos = str.IndexOf(".mp3");
			string assetbundlestr = str.Substring(0, pos);
			
			if(memarr.IndexOf("," + str) == -1)
			{
				memarr = memarr + "," + str;
				Debug.Log(assetbundlestr);
				bundleDefine.Add(assetbundlestr,typeof(AudioClip));
			}	
		}
	}
	
	void setbundlydic(JsonData ansa,string typetag)
	{
		// Each entry must contain typetag. "cat.jpg" with ".jpg" becomes the key "cat" mapped to
		// Texture2D.
		for(int i = 0 ; i < ansa.Count ; i ++)
		{
			string str = (string)ansa[i];
			int pos = str.IndexOf(typetag);
			string assetbundlestr = str.Substring(0, pos);
			
			if(memarr.IndexOf("," + str) == -1)
			{
				memarr = memarr + "," + str;
				if(typetag == ".jpg")
				{
					bundleDefine.Add(assetbundlestr,typeof(Texture2D));
				}
				else
				{
					Debug.Log("lalalalaalalalalaalal====" + assetbundlestr);
					bundleDefine.Add(assetbundlestr,typeof(AudioClip));
				}
			}	
		}	
	}

	void OnResourceLoaded(string name, Object obj) {
		Debug.Log(string.Format("OnResourceLoaded : ( name, obj) => ({0}, {1})", name, obj));
		
		if(obj == null) {
			print("kllllllllllllllllllllllllllllllllllllllllllll");
		}
		
		// Keeps the first object for a name and ignores later reports. A null object is still
		// stored.
		if(mResources.ContainsKey(name) == false) {
			mResources.Add(name, obj);
		}
	}
	
	void OnWwwError(AssetBundleResource resource, string message) {
		Debug.Log("Reload after 5 second !!!!");
	}
		
	void OnFinishLoaded() {
		mIsComplete = true;
		
		G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().getbundle();
		
		Debug.Log("Done !!!!");
		
	    if (QuizSaveData.IsPlayingQuiz && QuizSaveData.NowPlayingQuizID == 0)
       	{
       		Instantiate(Resources.Load("FreeGames/PretestTitle"));
       	}
	}
}

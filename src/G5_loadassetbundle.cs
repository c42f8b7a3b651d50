/*
 * Downloads the assets for the current question set and collects them by name. loadasset reads
 * G5_MainGame.alldata, so the question data must already be parsed. It lists every picture and
 * sound the questions use, then requests the quiz bundle with that list plus three shared bundles
 * through AssetBundleManager. Each loaded object lands in mResources, which the answer and
 * question controllers read by file name without extension. The finish callback hands control back
 * to G5_MainGame.SetAni.
 */
using UnityEngine;

using System.Collections.Generic;

using CustomLoader;
using LitJson;
[RequireComponent (typeof(AssetBundleManager))]
public class G5_loadassetbundle : Flow {
	AssetBundleManager mLoader;
	public Dictionary<string, Object> mResources = new Dictionary<string, Object>();
	
	Dictionary<string, System.Type> bundleDefine = null;

	public GameLoadbar loadbar;
	JsonData alldata;
	/// <summary>
	/// Comma-joined list of full file names already listed, so each name is added to bundleDefine
	/// only once.
	/// </summary>
	string memarr = string.Empty;
	public static G5_loadassetbundle assetcn_2;


	void Awake(){
		assetcn_2 = this.gameObject.GetComponent<G5_loadassetbundle>();
		mLoader = GetComponent<AssetBundleManager>();
		if (mLoader == null) {
				mLoader = this.gameObject.AddComponent<AssetBundleManager>();
		}	
		mLoader.OnResourceLoaded += OnResourceLoaded;
		mLoader.OnFinishLoaded += OnFinishLoaded;
	}
	void Update()
	{
		if (mLoader.Progress() > 0)
		{
			// Maps progress 0 to 1 onto load bar frames 30 to 99; at 0.5 it is 30 + (int)34.5 =
			// 64.
			loadbar.goframe(30+(int)(mLoader.Progress()*69));
		}
	}
	public void loadasset()
	{		
		memarr = string.Empty;
		alldata = G5_MainGame.alldata;
		bundleDefine = new Dictionary<string, System.Type>();
		mResources.Clear ();
		
		// Removes loader objects left from an earlier load before requesting new ones.
		foreach (AssetBundleLoader obj in mLoader.GetComponentsInChildren<AssetBundleLoader>()){
			Destroy(obj.gameObject);
		}
		
		setbundletype("ans");
		setbundletype("wrans");
		setbundletype("ques");
		addqtipbundle ();
		if(QuizSaveData.IsPlayingQuiz)
		{
			AssetBundleResourceParameters param = new AssetBundleResourceParameters();	
			param.LoadParam.Url = ServerDefine.AssetBundleHost  + QuizSaveData.AssetBundleName;
			param.LoadParam.Version = 0;
			param.LoadParam.Crc = 0;
			param.Requires = bundleDefine;
			mLoader.AddResource(param).AddComponent<TestFirstDownLoad>().startCounting();
		}
		else
		{
			AssetBundleResourceParameters param = new AssetBundleResourceParameters();	
			// Outside a saved quiz the bundle name comes from the level, so level 3 gives
			// "QuizL3.unity3d".
			param.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL"+ G5_MainGame.level.ToString()+ ".unity3d";
			param.LoadParam.Version = 0;
			param.LoadParam.Crc = 0;
			param.Requires = bundleDefine;
			mLoader.AddResource(param).AddComponent<TestFirstDownLoad>().startCounting();
		}

		AssetBundleResourceParameters param1 = new AssetBundleResourceParameters();	
		param1.LoadParam.Url = ServerDefine.AssetBundleHost + "Combo_TA.unity3d";
		param1.LoadParam.Version = 0;
		param1.LoadParam.Crc = 0;
		AssetBundleResourceParameters param2 = new AssetBundleResourceParameters();
		param2.LoadParam.Url = ServerDefine.AssetBundleHost + "Combo_bomb.unity3d";
		param2.LoadParam.Version = 0;
		param2.LoadParam.Crc = 0;
		AssetBundleResourceParameters param3 = new AssetBundleResourceParameters();
		param3.LoadParam.Url = ServerDefine.AssetBundleHost + "Combo_BG.unity3d";
		param3.LoadParam.Version = 0;
		param3.LoadParam.Crc = 0;
		mLoader.AddResource(param1).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.AddResource(param2).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.AddResource(param3).AddComponent<TestFirstDownLoad>().startCounting();
				// Starts downloading only after all four resources are queued.
				mLoader.Load();
	}
	/// <summary>
	/// Answers register ".jpg" names only when atype is "P"; questions register ".jpg" for qtype
	/// "P", ".mp3" for "S", and nothing for other types.
	/// </summary>
	void setbundletype(string arraytag) {
		for (int i = 0; i < alldata["question"]["ques"].Count; i++) {
			JsonData tempansString =  alldata["question"]["ques"][i][arraytag];
			if (arraytag == "ans" || arraytag == "wrans") {
				if ((string)alldata["question"]["ques"][i]["atype"] == "P") {
					setbundlydic(tempansString,".jpg");
				}
			}
			else if( (string)alldata["question"]["ques"][i]["qtype"] == "P") {
				setbundlydic(tempansString,".jpg");
			}
			else if( (string)alldata["question"]["ques"][i]["qtype"] == "S") {
				
				setbundlydic(tempansString,".mp3");
				Debug.Log("tttttttttttttttttttttttttttttttttttttttttttttttt");
			}
		}
	}
	void addqtipbundle(){
		for (int j = 0; j < alldata["question"]["ques"].Count; j++) {
			string tempansString = (string)alldata["question"]["ques"][j]["qdsound"];
			int indexofquizgon = tempansString.IndexOf (".mp3");
			// Only sound names holding ".mp3" after their first character are listed; empty names
			// are skipped.
			if (indexofquizgon > 0) {
				string differtempansString = tempansString.Substring(0,indexofquizgon);
				if(memarr.IndexOf ("," + tempansString) == -1){
					memarr = memarr + "," + tempansString;
					Debug.Log(differtempansString);
					bundleDefine.Add(differtempansString,typeof(AudioClip));
				}
			}
		}
	}
	void setbundlydic(JsonData ansa, string typetag){
		for(int i = 0; i < ansa.Count ; i++)
		{
			string tempansString = (string)ansa[i];
			int indexofquizgon = tempansString.IndexOf(typetag);
			// The name must contain typetag; the part before it becomes the asset key, typed
			// Texture2D for pictures and AudioClip otherwise.
			string differtempansString = tempansString.Substring(0,indexofquizgon);
			if (memarr.IndexOf ("," + tempansString) == -1) {
				memarr = memarr + "," + tempansString;
				Debug.Log("----------------------------------------///" + typetag);
				if(typetag ==".jpg"){
					Debug.Log("----------------------------------------" + differtempansString);
					bundleDefine.Add(differtempansString,typeof(Texture2D));
				}
				else{
					Debug.Log("lalalalaalalalalaalal===="+differtempansString);
					bundleDefine.Add(differtempansString,typeof(AudioClip));
				}
				
			}
		}
	}
	void OnResourceLoaded(string name, Object obj)
	{
		Debug.Log(string.Format("OnResourceLoaded : ( name, obj) => ({0}, {1})",  name, obj));	
		if(obj == null){
			MonoBehaviour.print("kllllllllllllllllllllllllllllllllllllllllllll");
		}
		// The first object loaded under a name wins; later ones with the same name are ignored.
		if (!mResources.ContainsKey(name))
		{
			mResources.Add(name, obj);
		}
	}
	
	void OnWwwError(AssetBundleResource resource, string message)
	{
		Debug.Log("Reload after 5 second !!!!");	
	}
	
	void OnFinishLoaded()
	{
		mIsComplete = true;
		G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().SetAni();
		Debug.Log ("Done !!!!" +Time.realtimeSinceStartup);
		// The pretest title appears only for the first quiz of a saved quiz run.
		if(QuizSaveData.IsPlayingQuiz && QuizSaveData.NowPlayingQuizID == 0)
		{
			Instantiate(Resources.Load("FreeGames/PretestTitle"));	
		}
	}
}

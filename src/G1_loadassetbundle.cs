/*
 * Downloads one asset bundle holding the current quiz's pictures and sounds and fills mResources
 * with them, keyed by file name without its extension. loadasset reads the question JSON from
 * G1_MainGame.alldata, builds the name-to-type list the bundle must yield, then starts the
 * AssetBundleManager. The manager's events add each object as it arrives and, at the end, mark the
 * flow complete and fill the load bar.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(AssetBundleManager))]
public class G1_loadassetbundle : Flow{
	//public prefab
	private AssetBundleManager mLoader;
	private Dictionary<string,Type> bundleDefine;
	private JsonData alldata;
	public Dictionary<string,UnityEngine.Object> mResources=new Dictionary<string,UnityEngine.Object>();
	private string memarr=string.Empty;
	public GameLoadbar loadbar;
	
	void Awake() {
		this.mLoader=this.GetComponent<AssetBundleManager>();
		if(this.mLoader==null){
			this.mLoader=this.gameObject.AddComponent<AssetBundleManager>();
		}
		
		this.mLoader.OnResourceLoaded+=this.OnResourceLoaded;
		this.mLoader.OnFinishLoaded+=this.OnFinishLoaded;
	}
	
	void Update(){
		if(mLoader.Progress()>0){
			// Maps progress 0..1 onto load bar frames 30..99; at 0.5 it shows frame 30 + 34 = 64,
			// and OnFinishLoaded later sets 100.
			loadbar.goframe(30+(int)(mLoader.Progress()*69));
		}
	}
	
	//public method
	public void loadasset(){
		Debug.Log("55555555555555555555555555555555555555555555555555555555555");
		memarr=string.Empty;
		alldata=G1_MainGame.alldata;
		bundleDefine=new Dictionary<string,Type>();
		mResources.Clear();
		// Child loaders from an earlier call are destroyed before new ones are added.
		foreach(AssetBundleLoader loader in this.mLoader.GetComponentsInChildren<AssetBundleLoader>()){
			UnityEngine.Object.Destroy(loader.gameObject);
		}
		setbundletype("ans");
		setbundletype("wrans");
		setbundletype("ques");
		addqtipbundle();
		Debug.Log("55555555555555555555555555555555555555555555555555555555555");
		if(QuizSaveData.IsPlayingQuiz){
			AssetBundleResourceParameters parameters_1=new AssetBundleResourceParameters();
			parameters_1.LoadParam.Url=ServerDefine.AssetBundleHost + QuizSaveData.AssetBundleName;
			parameters_1.LoadParam.Version=0;
			parameters_1.LoadParam.Crc=0;
			parameters_1.Requires=bundleDefine;
			mLoader.AddResource(parameters_1).AddComponent<TestFirstDownLoad>().startCounting();
		}else{
			AssetBundleResourceParameters parameters_2=new AssetBundleResourceParameters();
			// Outside a saved quiz the bundle name comes from the level, so level 3 loads
			// QuizL3.unity3d.
			parameters_2.LoadParam.Url=ServerDefine.AssetBundleHost + "QuizL"+ G1_MainGame.level.ToString()+".unity3d";
			parameters_2.LoadParam.Version=0;
			parameters_2.LoadParam.Crc=0;
			parameters_2.Requires=bundleDefine;
			mLoader.AddResource(parameters_2).AddComponent<TestFirstDownLoad>().startCounting();
		}
		mLoader.Load();
	}
	
	private void setbundletype(string arraytag){
		for(int i=0;i<alldata["question"]["ques"].Count;i++){
			JsonData ansarray=alldata["question"]["ques"][i][arraytag];
			
			// Answer lists hold pictures only when atype is P; question lists hold pictures for
			// qtype P and sounds for qtype S, and text questions add nothing.
			if(arraytag=="ans"||arraytag=="wrans"){
				if((string)alldata["question"]["ques"][i]["atype"]=="P"){
					setbundlydic(ansarray,".jpg");
				}
			}else{
				if((string)alldata["question"]["ques"][i]["qtype"]=="P"){
					setbundlydic(ansarray,".jpg");
				}else if ((string)alldata["question"]["ques"][i]["qtype"]=="S"){
					setbundlydic(ansarray,".mp3");
					Debug.Log("tttttttttttttttttttttttttttttttttttttttttttttttt");
				}
			}
		}
	}

	private void addqtipbundle(){
			for(int k=0;k<alldata["question"]["ques"].Count;k++){
				string altemp=(string)alldata["question"]["ques"][k]["qdsound"];
				
				int alidx=altemp.IndexOf(".mp3");
				string alresindex=altemp.Substring(0,alidx);
			// memarr is a comma-joined list of every file name already added, shared across all
			// lists, so a name seen before is not added to bundleDefine again.
			if(memarr.IndexOf(","+altemp)==-1){
				memarr=memarr+","+altemp;
				Debug.Log(alresindex);
				bundleDefine.Add(alresindex, typeof(AudioClip));
			}
			}
	}
	
	
	private void setbundlydic(JsonData ansa,string typetag){
		for(int j=0;j<ansa.Count;j++){
		
			string testtemp=(string)ansa[j];
			
			int idx=testtemp.IndexOf(typetag);
			// Each name must contain the extension: for cat.jpg the key is cat with type
			// Texture2D; without the extension IndexOf gives -1 and Substring throws.
			string resindex=testtemp.Substring(0,idx);
			if(memarr.IndexOf(","+testtemp)==-1){
				memarr=memarr+","+testtemp;
				if(typetag==".jpg"){
				bundleDefine.Add(resindex, typeof(Texture2D));
				}else{
					Debug.Log("lalalalaalalalalaalal===="+resindex);
					bundleDefine.Add(resindex, typeof(AudioClip));
				}
			}
		}
	}

	private void OnResourceLoaded(string name, UnityEngine.Object obj){
		Debug.Log(string.Format("OnResourceLoaded : (name, obj) => ({0}, {1})", name, obj));
		if(obj==null)
			MonoBehaviour.print("kllllllllllllllllllllllllllllllllllllllllllll");
		// Only the first object per name is kept, and a null object is still stored.
		if(!mResources.ContainsKey(name)){
			mResources.Add(name, obj);
		}
	}
	
	private void OnFinishLoaded(){
		mIsComplete = true;
		loadbar.goframe(100);
		Debug.Log ("Done !!!!");
		// The pretest title prefab appears only in a saved quiz whose NowPlayingQuizID is 0.
		if (QuizSaveData.IsPlayingQuiz && (QuizSaveData.NowPlayingQuizID==0)) {
			Instantiate(Resources.Load("FreeGames/PretestTitle"));
		}
	}
}

/*
 * Downloads one asset bundle holding the images and sounds that the current question set names.
 * loadasset clears earlier results and walks G2_MainGame.alldata to build a map from name to type:
 * picture answers, question pictures or sounds, and each question's qdsound. It then requests
 * either the quiz bundle named in QuizSaveData or a bundle named from the level. Each loaded asset
 * is stored in mResources by OnResourceLoaded, and OnFinishLoaded marks the flow complete and
 * fills the load bar. G2_MainGame.alldata must be set before loadasset runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;



[RequireComponent(typeof(AssetBundleManager))]
public class G2_loadassetbundle : Flow {
	
	private AssetBundleManager mLoader;
	public Dictionary<string, Object> mResources = new Dictionary<string, Object>();
	 
	 
	private Dictionary<string,System.Type> bundleDefine;
	private string memarr = string.Empty;
	private JsonData alldata;
	public GameLoadbar loadbar;
	 
	
	/// <summary>
	/// Static handle set in Awake so other scripts can reach this instance.
	/// </summary>
	public static G2_loadassetbundle assetcn_2;
	
	void Awake() {
		assetcn_2 = this.gameObject.GetComponent<G2_loadassetbundle>();
		mLoader = GetComponent<AssetBundleManager>();
		if(mLoader == null) {
			mLoader = this.gameObject.AddComponent<AssetBundleManager>();
		}
		
		mLoader.OnResourceLoaded += OnResourceLoaded;
		mLoader.OnFinishLoaded += OnFinishLoaded;
		 
	}
	
	void Update() {
	    if (mLoader.Progress() > 0)
		{
			// Maps progress 0..1 onto bar frames 30..99; for example, progress 0.5 gives 30 + 34 =
			// 64. OnFinishLoaded then sets 100.
			loadbar.goframe(30+(int)(mLoader.Progress()*69));
		}
	}
	
	public void loadasset(){
		// memarr holds the file names already added, so it is emptied to start de-duplication
		// fresh for this load.
		memarr = string.Empty;
		alldata = G2_MainGame.alldata;
		bundleDefine = new Dictionary<string,System.Type>();
	
		mResources.Clear();
		// Destroys the loader objects from any earlier load before the new request is added.
		foreach (AssetBundleLoader loader in mLoader.GetComponentsInChildren<AssetBundleLoader>()) {
			Destroy(loader.gameObject);
		}
	
		setbundletype("ans");
		setbundletype("wrans");
		setbundletype("ques");
		addqtipbundle();
		
	 	if( QuizSaveData.IsPlayingQuiz ){
			AssetBundleResourceParameters param = new AssetBundleResourceParameters();
			param.LoadParam.Url = ServerDefine.AssetBundleHost + QuizSaveData.AssetBundleName;
			param.LoadParam.Version = 0;
			param.LoadParam.Crc = 0;
			param.Requires = bundleDefine;
			Debugger.Dictionary(bundleDefine);
			
			mLoader.AddResource(param).AddComponent<TestFirstDownLoad>().startCounting();
			
			mLoader.Load();
			return;
		}
		
		AssetBundleResourceParameters param2 = new AssetBundleResourceParameters();
		// For example, level 3 gives the host followed by QuizL3.unity3d.
		param2.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL" + G2_MainGame.level+".unity3d";
		param2.LoadParam.Version = 0;
		param2.LoadParam.Crc = 0;
		param2.Requires = bundleDefine;
		 
		mLoader.AddResource(param2).AddComponent<TestFirstDownLoad>().startCounting();
		
		
		mLoader.Load();
	}
	
	
	private void setbundletype(string arraytag){
		for(int i = 0;i < alldata["question"]["ques"].Count ;i++){
			JsonData tagdata = alldata["question"]["ques"][i][arraytag];
			// ans and wrans entries count only when atype is "P" (pictures). ques entries count as
			// pictures for qtype "P" and as sounds for qtype "S"; other types add nothing.
			if(arraytag == "ans" || arraytag == "wrans"){
				if ( (string)alldata["question"]["ques"][i]["atype"] == "P" ){
					setbundlydic(tagdata,".jpg");
				}
			}else{
				if ( (string)alldata["question"]["ques"][i]["qtype"] == "P" ){
					setbundlydic(tagdata,".jpg");
				}else if( (string)alldata["question"]["ques"][i]["qtype"] == "S" ){
					setbundlydic(tagdata,".mp3");
					Debug.Log("tttttttttttttttttttttttttttttttttttttttttttttttt");
				}
					
			}
		}		
	}
	
	
	/// <summary>
	/// Every question's qdsound is required as an AudioClip, whatever its qtype.
	/// </summary>
	private void addqtipbundle(){
		for(int i = 0; i < alldata["question"]["ques"].Count ; i++){
			string p = (string)alldata["question"]["ques"][i]["qdsound"];
			int ia = p.IndexOf(".mp3");
			// The value must contain ".mp3"; the key is the text before it, so "q1.mp3" becomes
			// "q1".
			string q = p.Substring(0,ia);
			// memarr is a comma-joined list of names already seen; a name found there is skipped,
			// so the same file is not added to bundleDefine twice.
			if(memarr.IndexOf("," + p) == -1){
				memarr = memarr + "," + p;
				Debug.Log(q);
				bundleDefine.Add(q,typeof(AudioClip));
			}
		}
	}
	
	private void setbundlydic(JsonData ansa,string typetag){
		for(int i = 0; i < ansa.Count ; i++){
			string p = (string)ansa[i];
			int ia = p.IndexOf(typetag);
			// The key is the name cut at typetag, so "a2.jpg" is registered as "a2" with type
			// Texture2D.
			string q = p.Substring(0,ia);
			if(memarr.IndexOf("," + p) == -1){
				memarr = memarr + "," + p;
				if(typetag == ".jpg"){
					bundleDefine.Add(q,typeof(Texture2D));
				}else{
					Debug.Log("lalalalaalalalalaalal===="+q);
					bundleDefine.Add(q,typeof(AudioClip));
				}
			}
		}	
	}
	private void OnWwwError(AssetBundleResource resource, string message) {
		Debug.Log("Reload after 5 second !!!!");
	}	
	private void OnResourceLoaded(string name, Object obj) {
		Debug.Log(string.Format("OnResourceLoaded : ( name, obj) => ({0}, {1})", name, obj));
		if(obj == null)
		{
			print("kllllllllllllllllllllllllllllllllllllllllllll");
		}
		
		// The first object loaded under a name is kept; later ones with the same name are ignored.
		if(!mResources.ContainsKey(name)) {
			mResources.Add(name, obj);
		}
		
	}
	
	private void OnFinishLoaded() {
		mIsComplete = true;
		Debug.Log("Done !!!!");
		loadbar.goframe(100);
		
		// The pretest title is shown only when quiz ID 0 is being played.
		if( QuizSaveData.IsPlayingQuiz && QuizSaveData.NowPlayingQuizID == 0 ) Instantiate(Resources.Load("FreeGames/PretestTitle"));
	}
}

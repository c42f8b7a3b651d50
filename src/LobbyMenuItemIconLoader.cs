/*
 * Loads one icon asset bundle and fills menu items from it. The first Load call starts the bundle
 * download through the required AssetBundleManager. Its per-resource callback stores each texture
 * by name, and its finish callback marks the state Loaded. Every Load coroutine, including ones
 * started later, waits on that state before it looks up its icon. The shared instance is found in
 * the scene or created and kept across scene loads.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AssetBundleManager))]
public class LobbyMenuItemIconLoader : MonoBehaviour {
	private enum LoadState
	{
		None,
		Loading,
		Loaded,
	}	
	private AssetBundleManager mLoader = null;
	private LoadState mLoadState = LoadState.None;
	private Dictionary<string, Texture2D> mIcons = new Dictionary<string, Texture2D>();
   	
	private static LobbyMenuItemIconLoader instance = null;
	public static LobbyMenuItemIconLoader Instance {
		get {
			if( instance == null ) {
				instance = FindObjectOfType(typeof(LobbyMenuItemIconLoader)) as LobbyMenuItemIconLoader;
				if(instance == null){
					GameObject newInstance = new GameObject("LobbyMenuItemIconLoader");	
					DontDestroyOnLoad(newInstance);
					// Because of RequireComponent, AddComponent also adds an AssetBundleManager,
					// which Awake then picks up.
					instance = newInstance.AddComponent<LobbyMenuItemIconLoader>();
				}
			}
			return instance;
		}
   	}
   		
	void Awake () {
		mLoader = GetComponent<AssetBundleManager>();
	}
	
	public IEnumerator Load(string name, GameObject item, float alpha) {
		if( item != null ) {
			// Only the first call starts the download; calls made while the state is Loading go
			// straight to the wait loop.
			if( mLoadState == LoadState.None ) {
				mLoadState = LoadState.Loading;
				
				AssetBundleResourceParameters param = new AssetBundleResourceParameters();
				param.LoadParam.Url = ServerDefine.AssetBundleHost+"ItemIcon.unity3d";
				
				mLoader.AddResource(param);
			    mLoader.OnResourceLoaded += OnResourceLoaded;
				mLoader.OnFinishLoaded += OnFinishLoaded; 
				mLoader.Load();
			}
			// Polls once per frame; if the finish callback never fires, the coroutine keeps
			// waiting.
			while( mLoadState!=LoadState.Loaded ) {
				yield return null;
			}
			if(name.EndsWith(".png"))
			{
				// A name such as icons/star.png is cut to star before the lookup.
				System.IO.FileInfo fi = new System.IO.FileInfo(name);
				name = fi.Name.Replace(".png","");
			}
			
			if(!mIcons.ContainsKey(name))
			{
				Logger.e(string.Format("Icon Not Found : {0}",name));
				yield break;
			}
			
			Texture2D img = mIcons[name];
			
			var texture = item.transform.FindChild("ImageTexture");
			if(texture) {
				UITexture t = texture.gameObject.GetComponent<UITexture>();
				t.mainTexture = img;
				t.transform.localScale = new Vector3(img.width, img.height, t.transform.localScale.z);
				t.alpha = alpha;
			}
			var bg = item.transform.FindChild("BG");
			var circle = item.transform.FindChild("LoadingCircle");
			if(bg) {
				bg.gameObject.SetActive(false);
			}
			if(circle) {
				circle.gameObject.SetActive(false);
			}
			
			item.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	private void OnFinishLoaded () 
	{
		mLoadState = LoadState.Loaded;
	}
	
	private void OnResourceLoaded (string name, UnityEngine.Object obj) 
	{
		Texture2D icon = obj as Texture2D;
		// Dictionary.Add throws if two resources share a name.
		mIcons.Add(name, icon);
	}
}

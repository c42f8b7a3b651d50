/*
 * Drives one media tile: its image alpha, download progress and click actions. On Start it
 * attaches to any download already running for its ItemId, so progress survives a rebuilt tile.
 * Clicks are checked in order: a child lock then redownload for deleted items, a Wi-Fi-only toast
 * on 3G, playback when the file exists, cancel while downloading, else a new download.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent (typeof(NetworkDetector))]
public class UIMediaLoader : MonoBehaviour {
	
	/// <summary>
	/// This field is static, so all tiles share one toast; a new toast is made only while the field
	/// is null.
	/// </summary>
	private static UIWwwLoaderToast toast = null;
	
	private NetworkDetector detector {
		get {
			if(_detector == null) {
				_detector = GetComponent<NetworkDetector>();
			}
			return _detector;
		}
	}
	
	private NetworkDetector _detector;
	
	/// <summary>
	/// Children are looked up by name on first access and cached; if a child is missing, FindChild
	/// returns null and the .gameObject access throws.
	/// </summary>
	private UITexture itemImage {
		get {
			if(_itemImage == null)
				_itemImage = transform.FindChild("ImageTexture").gameObject.GetComponent<UITexture>();
			return _itemImage;
		}
	}
	
	private UITexture _itemImage;
	
	private GameObject deleteObject {
		get {
			if(_deleteObject == null)
				_deleteObject = transform.FindChild("Deleted").gameObject;
			return _deleteObject;
		}
	}
	
	private GameObject _deleteObject;
	
	private GameObject loadingObject {
		get {
			if(_loadingObject == null)
				_loadingObject = transform.FindChild("LoadingObject").gameObject;
			return _loadingObject;
		}
	}
	
	private GameObject _loadingObject;
	
	private UILabel loadingTxt {
		get {
			if(_loadingTxt == null)
				_loadingTxt = loadingObject.transform.FindChild("Loadingtext").gameObject.GetComponent<UILabel>();
			return _loadingTxt;
		}
	}
	
	private UILabel _loadingTxt;
	
	private UISprite downloadBar {
		get {
			if(_downloadBar == null) {
				_downloadBar = loadingObject.transform.FindChild("DownloadBar").gameObject.GetComponent<UISprite>();
			}
			return _downloadBar;
		}
	}
	private UISprite _downloadBar;
	
	private UISprite downloadPause {
		get {
			if(_downloadPause == null) {
				_downloadPause = loadingObject.transform.FindChild("DownloadPause").gameObject.GetComponent<UISprite>();
			}
			return _downloadPause;
		}
	}
	private UISprite _downloadPause;
	
	private AndroidHttpMediaLoader loader;
	
	public string PartialUrl;
	public string ItemId;
	
	void Start () {
		// Full alpha marks a file already saved in either resolution; half alpha marks one still
		// to be downloaded.
		if(MediaUtility.IsFileExist(PartialUrl))
		{
			itemImage.alpha = 1f;
		}
		else 
		{
			itemImage.alpha = 0.5f;
		}
		
		loader = MediaLoaderStorage.GetLoader(ItemId);
		if(loader != null)
		{
			loadingObject.SetActive(true);
			downloadPause.gameObject.SetActive(false);
			loader.OnLoadedFinish += OnMediaLoadedFinish;
			loader.OnExceptionHappen += OnMediaExceptionHappen;
		}
	}
	
	void Update () {
		if(loader != null) {
			itemImage.alpha = 0.5f;
			
			if(loader.IsResponsed()) {
				float progress = this.Progress();
				// For progress 0.42 the label reads 42% and the bar's x-scale becomes 46.2 (0.42 ×
				// 110).
				loadingTxt.text = string.Format("{0}%",Convert.ToInt32(100 * progress));
				downloadBar.transform.localScale = new Vector3(progress * 110, downloadBar.transform.localScale.y, downloadBar.transform.localScale.z);
				
			}
			else 
			{
				downloadBar.transform.localScale = new Vector3(0, downloadBar.transform.localScale.y, downloadBar.transform.localScale.z);
				loadingTxt.text = "Loading...";
			}
			
		}
		
	}
	
	void OnDestroy() {
		// Unsubscribing stops the stored loader, which outlives this tile, from calling into a
		// destroyed object.
		if(loader != null)
		{
			loader.OnLoadedFinish -= OnMediaLoadedFinish;
			loader.OnExceptionHappen -= OnMediaExceptionHappen;
		}
	}
	
	private bool IsShowWifiOnlyToast() {
		return detector.IsIn3G() && ParentSetting.IsWifiOnly();
	}
	
	private void OnClick() {
		
		if(deleteObject.activeSelf) {
			Daemon<CUIManager>.Instance.UIDialog(null, Daemon<CommonData>.Instance.UIContent(700001), string.Empty, string.Empty, ChildLock);
		}
		else if(IsShowWifiOnlyToast()) {
			if(toast == null) {
				toast = UIAlert.AddToast();
				toast.Message = Daemon<CommonData>.Instance.UIContent(400010);
			}
		}
		else if(MediaUtility.IsFileExist(PartialUrl)) {
			
			MovieManager.Play(ItemId);
			
		}
		else if(loader != null) {
			Pause();
		}
		else {
			Download();
		}
	}
	
	private void Pause() {
		loader.Cancel();
	}
	
	private void ChildLock() {
		GameObject lockobj = Instantiate(Resources.Load("ChildLock/ChildLock")) as GameObject;
		ChildLockControl childlock = lockobj.GetComponent<ChildLockControl>();
		// The child lock is told to call Redownload by name on this GameObject.
		childlock.FunctionName = "Redownload";
		childlock.GameObjectSendName = gameObject;
	}
	
	private void OnMediaLoadedFinish(AndroidJavaObject obj) {
		// Clearing loader stops Update from drawing progress and lets the next click play or
		// download again.
		loader = null;
		loadingObject.SetActive(false);
		itemImage.alpha = 1f;
		GetComponent<UINewTag>().Reflash();
	}
	
	private void OnMediaExceptionHappen(System.Exception obj) {
		loader = null;
		downloadPause.gameObject.SetActive(true);
	}
	
	private float Progress() {
		return loader.Progress();
	}
	
	private void Download() {
		loadingObject.SetActive(true);
		downloadPause.gameObject.SetActive(false);
		// CreateLoader returns the existing loader for this ItemId if one is still registered.
		loader = MediaLoaderStorage.CreateLoader(ItemId, PartialUrl);
		loader.OnLoadedFinish += OnMediaLoadedFinish;
		loader.OnExceptionHappen += OnMediaExceptionHappen;
		loader.Load();
	}
	
	private void Redownload() {
		
		// Asks the server to drop the item from its deleted list and patches the cached lobby list
		// so it no longer carries this id. It then starts the download without waiting for the
		// server reply.
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("MemberID", PlayerPrefs.GetString("uid"));
		param.Add("ItemID", ItemId);
		string params_ = MiniJSON.Json.Serialize(param);
		
		var recoverReq = IWwwLoaderBase<WwwTextLoader,string>.Create();
		recoverReq.Setup.BaseUrl = ServerDefine.GameServerHost+"lobby/RemoveDeletedList";
		recoverReq.Setup.Post.Add("params",params_);
		recoverReq.Load();

		// Removes every y- from this GameObject's name.
		name = name.Replace("y-","");
		deleteObject.SetActive(false);
		
		string response = WwwLoaderMemoryCache<string>.Get(ServerDefine.GameServerHost+"lobby/GetParentDisplayListAll");
		// A list no longer cached (a VIP recharge drops it) is fetched anew by the next lobby, so only a
		// cached one is patched.
		if(response != null)
		{
			Dictionary<string,object> responseObj = MiniJSON.Json.Deserialize(response) as Dictionary<string,object>;
			List<object> deleteList = (List<object>) responseObj["DeletedSongAndStoryList"];
			
			foreach(object del in deleteList)
			{
				// Ids are compared as strings because JSON values may deserialize as numbers. The
				// break right after Remove is needed, since changing a list while enumerating it
				// throws.
				if(del.ToString() == ItemId)
				{
					deleteList.Remove(del);
					break;
				}
			}
			
			string responseNew = MiniJSON.Json.Serialize(responseObj);
			WwwLoaderMemoryCache<string>.Set(ServerDefine.GameServerHost+"lobby/GetParentDisplayListAll",responseNew);
		}

		Download();

	}
	
}

/*
 * Requests the player's star points and coins from the money URL, posting the stored uid. It
 * raises OnLoadedFinish with both values as strings. Responses go through the memory cache, so
 * Reload evicts the cached entry first to force a fresh request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerMoney : MonoBehaviour {

	public event Action<string, string> OnLoadedFinish;
	public event Action OnStartedLoad;
	
	public void Reload() {
		WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);
		Load();
	}
	
	public void Load() {
		var req = IWwwLoaderBase<WwwTextLoader,string>.Create();
		req.Setup.BaseUrl = ServerDefine.QueryMoneyUrl;
		req.Setup.Post.Add("MemberID", PlayerPrefs.GetString("uid"));
		req.Setup.IsUsedMemoryCache = true;
		req.OnLoadedFinish += this.OnLoadedMoneyFinish;
		req.Load();
		if(OnStartedLoad != null)
			OnStartedLoad();
	}
	
	private void OnLoadedMoneyFinish(string result) {
		// Unity's overloaded == makes this true when the component was destroyed before the reply
		// arrived.
		if(this == null) {
			return;
		}
		
		Dictionary<string,object> dic = MiniJSON.Json.Deserialize(result) as Dictionary<string,object>;
		
		if(dic == null)
			return;
		
		if(!dic.ContainsKey("StarPoint") || !dic.ContainsKey("Ucoin"))
			return;
		
		
		if(OnLoadedFinish == null)
			return;
		
		OnLoadedFinish(dic["StarPoint"].ToString(), dic["Ucoin"].ToString());
	}
	
}

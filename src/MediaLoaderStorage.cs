/*
 * Keeps at most one live download per item id in a static dictionary. CreateLoader returns the
 * registered loader if there is one. Otherwise it builds a new loader from the resolved remote URL
 * and save name. Both the finish and the failure handler remove the entry and destroy the loader's
 * GameObject, so a later call can create a fresh loader.
 */
using UnityEngine;
using System.Collections.Generic;

public class MediaLoaderStorage {
	
	
	private static Dictionary<string, AndroidHttpMediaLoader> loaders = new Dictionary<string, AndroidHttpMediaLoader>();

	public static AndroidHttpMediaLoader GetLoader(string itemId) {
		if(loaders.ContainsKey(itemId))
			return loaders[itemId];
				
		return null;
	}
	
	public static bool IsHaveLoader() {
		return !(loaders.Count == 0);
	}
	
	public static AndroidHttpMediaLoader CreateLoader(string itemId, string partialUrl) {
		
		AndroidHttpMediaLoader loader = GetLoader(itemId);
		if(loader == null) {
			
			MediaNameReslove reslove = new MediaNameReslove(partialUrl);
			
			loader = AndroidHttpLoader<AndroidHttpMediaLoader, AndroidJavaObject>.Create();
			loader.BaseUrl(reslove.RemoteUrl());
			loader.SaveFileName(reslove.SaveShortName());
			loader.FileResume();
			// The anonymous methods capture itemId and loader, so the matching entry is removed
			// even though the handlers run later.
			loader.OnLoadedFinish += delegate (AndroidJavaObject obj) {
				Remove(itemId);
				GameObject.Destroy(loader.gameObject);
			};
			loader.OnExceptionHappen += delegate (System.Exception obj) {
				Remove(itemId);
				GameObject.Destroy(loader.gameObject);
			};

			loaders.Add(itemId, loader);
			
		}
		
		return loader;
	}
	
	public static void Remove(string itemId) {
		if(loaders.ContainsKey(itemId))
			loaders.Remove(itemId);
	}
	
	public static List<string> CollecteDownloadingShortFileNameList() {
		
		List<string> result = new List<string>();
		
		foreach(KeyValuePair<string, AndroidHttpMediaLoader> kv in loaders) {
			result.Add( System.IO.Path.GetFileName(kv.Value.SaveFileName()) );
		}
		
		return result;
	}
	
	
}

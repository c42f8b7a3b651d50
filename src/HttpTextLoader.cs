/*
 * Fetches text through the Android text loader. It copies the base URL and the GET and POST
 * parameters from Setup, then yields null each frame until either event fires; both events destroy
 * the loader object. An error message is rethrown as a new Exception; otherwise the content string
 * is yielded as the final value.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class HttpTextLoader : IWwwLoaderBase<HttpTextLoader, string>
{
	protected override IEnumerator LoadAsync()
	{
		string error = null;
		string content = string.Empty;
		bool isDone = false;

		var loader = AndroidHttpLoader<AndroidHttpTextLoader, string>.Create();
		loader.BaseUrl(Setup.BaseUrl);
		foreach (var p in Setup.Get)
		{ loader.AddGet(p.Key, p.Value); }
		foreach (var p in Setup.Post)
		{ loader.AddPost(p.Key, p.Value.ToString()); }
		loader.OnLoadedFinish += (obj)=>
			{ isDone = true; content = obj; Destroy(loader.gameObject); };
		loader.OnExceptionHappen += (obj) =>
			{ isDone = true; error = obj.Message; Destroy(loader.gameObject); };
		loader.Load();

		while (!isDone)
		{ yield return null; }

		if (error != null)
		{ throw new Exception(error); }
		yield return content;
	}
}

/*
 * Wraps Java plugin classes through Unity's JNI bridge to handle payment setup, the app version,
 * video playback and HTTP loading. Payment and timeout settings are written to static Java fields,
 * while each video player and each HTTP loader owns its own Java setup object. A loader component
 * lives under a persistent holder object. Load polls the Java side each frame until it reports
 * done, then fetches the result once and raises either the finish event or the exception event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidUPPaySetup
{
	static AndroidJavaClass setup = new AndroidJavaClass("com.QualeZa.UnityPlugin.UPPay.Setup");

	public static void RecharghCheckUrl(string recharghCheckUrl)
	{
		setup.SetStatic<string>("recharghCheckUrl", recharghCheckUrl);
	}

	public static void ReleaseMode()
	{
		setup.SetStatic<string>("mode", "00");
	}

	public static void DebugMode()
	{
		setup.SetStatic<string>("mode", "01");
	}
}

public class AndroidVersion
{
	public static int Code()
	{
		// A new Java class handle is created on every call; nothing is cached.
		AndroidJavaClass ajc = new AndroidJavaClass("com.QualeZa.UnityPlugin.Common.Version");
		return ajc.CallStatic<int>("code");
	}

	public static string Name()
	{
		AndroidJavaClass ajc = new AndroidJavaClass("com.QualeZa.UnityPlugin.Common.Version");
		return ajc.CallStatic<string>("name");
	}
}

public class AndroidVideoPlayer
{
	/// <summary>
	/// Each player owns one Java setup object, and the setters fill it in; Open passes that same
	/// object to the play call, so configure the player before calling Open.
	/// </summary>
	AndroidJavaObject setup = new AndroidJavaObject("com.QualeZa.UnityPlugin.VideoPlayer.SongListSetup");

	public void SetVideo(string video)
	{
		setup.Call("setVideo", video);
	}

	public void SetGameObjectName(string name)
	{
		setup.Call("setGameObjectName", name);
	}

	public void SetFunctionName(string name)
	{
		setup.Call("setFunctionName", name);
	}

	public void AddVideoList(string video)
	{
		setup.Call("addVideoList", video);
	}

	public void SetSingleMode()
	{
		setup.Call("setSingleMode");
	}

	public void SetAllMode()
	{
		setup.Call("setAllMode");
	}

	public void SetRepeatAllMode()
	{
		setup.Call("setRepeatAllMode");
	}

	public void SetRepeatSingleMode()
	{
		setup.Call("setRepeatSingleMode");
	}

	public void Open()
	{
		BackgroundMusicController.IsFoceOffLobby = true;
		AndroidJavaClass player = new AndroidJavaClass("com.QualeZa.UnityPlugin.VideoPlayer.UniVideoPlayer");
		player.CallStatic("_UniVideoViewPlay", setup);
	}
}

/// <summary>
/// TDerived is the concrete subclass, which lets Create return it typed; subclasses only supply the
/// Java class name, and TResult is the type that the Java get call is read back as.
/// </summary>
public abstract class AndroidHttpLoader<TDerived, TResult> : MonoBehaviour
	where TDerived : AndroidHttpLoader<TDerived, TResult>
{
	public event Action<TResult> OnLoadedFinish;
	public event Action<Exception> OnExceptionHappen;

	private AndroidJavaObject _facade;
	/// <summary>
	/// The facade is built on first access by passing ClassName() and this loader's setup object to
	/// the Java constructor; the first IsDown poll, Progress, IsResponsed or Cancel call triggers
	/// it.
	/// </summary>
	private AndroidJavaObject facade
	{
		get
		{
			if (_facade == null)
			{
				_facade = new AndroidJavaObject(ClassName(), setup);
			}
			return _facade;
		}
	}

	/// <summary>
	/// The new object is parented under the persistent storage holder, so loaders survive scene
	/// changes until something destroys them.
	/// </summary>
	public static TDerived Create()
	{
		return new GameObject(typeof(TDerived).Name)
		{
			transform = { parent = AndroidHttpLoaderStorage.Instance.transform }
		}.AddComponent<TDerived>();
	}

	public void Load()
	{
		StartCoroutine(LoadAsync());
	}
	IEnumerator LoadAsync()
	{
		// Polls once per frame and has no timeout of its own, so the loop ends only when the Java
		// side reports done.
		while (!IsDown())
		{ yield return null; }

		TResult result = default(TResult);
		// Get runs once; any exception from it or from a finish handler is logged, passed to
		// OnExceptionHappen, and then the coroutine ends.
		try
		{
			result = Get();

			if (OnLoadedFinish != null)
			{ OnLoadedFinish(result); }
		}
		catch (Exception e) 
		{
			Debug.LogException(e);
			if (OnExceptionHappen != null)
			{ OnExceptionHappen(e); }
		}
	}

	private bool IsDown()
	{
		return facade.Call<bool>("isDown");
	}

	private TResult Get()
	{
		return facade.Call<TResult>("get");
	}

	public float Progress()
	{
		return facade.Call<float>("progress");
	}

	public bool IsResponsed()
	{
		return facade.Call<bool>("isResponsed");
	}

	public void Cancel()
	{
		facade.Call("cancel");
	}

	protected abstract string ClassName();
	AndroidJavaObject setup = new AndroidJavaObject("com.QualeZa.UnityPlugin.HttpUtility.HttpLoaderSetup");

	public void BaseUrl(string url)
	{
		setup.Set<string>("baseUrl", url);
	}

	public void SaveFileName(string file)
	{
		setup.Set<string>("saveFileName", file);
	}

	public string SaveFileName()
	{
		return setup.Get<string>("saveFileName");
	}

	public void AddPost(string key, string value)
	{
		setup.Call("addPost", key, value);
	}

	public void AddGet(string key, string value)
	{
		setup.Call("addGet", key, value);
	}

	public void AddFile(string key, string value)
	{
		setup.Call("addFile", key, value);
	}

	public void FileResume()
	{
		setup.Call("fileResume");
	}

	public void FileRewrite()
	{
		setup.Call("fileRewrite");
	}

	public string Url()
	{
		return setup.Call<string>("url");
	}
}

public class AndroidHttpLoaderSetup
{
	static AndroidJavaClass setup = new AndroidJavaClass("com.QualeZa.UnityPlugin.HttpUtility.Setup");

	public static void SetTimeout(int sec)
	{
		setup.SetStatic<int>("TimeoutSec", sec);
	}
}

public class AndroidHttpLoaderStorage : MonoBehaviour
{
	private static AndroidHttpLoaderStorage instance = null;
	/// <summary>
	/// Lazily creates one holder object, kept across scene loads with DontDestroyOnLoad and named
	/// after the type with a "#" prefix.
	/// </summary>
	public static AndroidHttpLoaderStorage Instance
	{
		get
		{
			if (instance == null)
			{
				var go = new GameObject("#" + typeof(AndroidHttpLoaderStorage).Name);
				instance = go.AddComponent<AndroidHttpLoaderStorage>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
}

public class AndroidHttpMediaLoader : AndroidHttpLoader<AndroidHttpMediaLoader, AndroidJavaObject>
{
	protected override string ClassName()
	{
		return "com.QualeZa.UnityPlugin.HttpUtility.HttpMediaInspector";
	}
}

public class AndroidHttpTextLoader : AndroidHttpLoader<AndroidHttpTextLoader, string>
{
	protected override string ClassName()
	{
		return "com.QualeZa.UnityPlugin.HttpUtility.HttpTextInspector";
	}
}

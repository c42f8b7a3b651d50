/*
 * Switches scenes behind a loading screen and tracks when the switch is done. Goto ensures that
 * one persistent Teleportation object exists, clears the complete flag and starts LoadLevel.
 * LoadLevel shows the loading UI and forces landscape for Lobby and AccountSelect, loads the scene
 * asynchronously, hides the UI and unloads unused assets. When the new level arrives, AppInitial
 * waits for an asset bundle download, while Lobby and AccountSelect finish at once. Finishing sets
 * the flag and destroys this object.
 */
using System;
using System.Collections;
using UnityEngine;

public class Teleportation : MonoBehaviour
{
	private static bool mIsComplete;
	private static Teleportation mInst = null;
	/// <summary>
	/// Static, so it outlives this object, but the instance is not kept across loads, so it may
	/// compare equal to null afterwards; every use checks for that first.
	/// </summary>
	private static GameObject mUILoading;
	
	private AssetBundleManager mLoader;

	private void OnLevelWasLoaded(int level)
	{
		switch (Application.loadedLevelName)
		{
		case "AppInitial":
			mLoader = gameObject.AddComponent<AssetBundleManager>();
			AssetBundleResourceParameters p = new AssetBundleResourceParameters();
			p.LoadParam.Url = ServerDefine.AssetBundleHost + "ItemIcon.unity3d";
			p.LoadParam.Version = 0;
			p.LoadParam.Crc = 0;
			p.IsAutoLoad = false;
			mLoader.AddResource(p);
			mLoader.OnFinishLoaded += OnFinishLoaded;
			mLoader.Load();
			break;
		case "Lobby":
			if (mUILoading != null)
			{
				mUILoading.SetActive(false);
			}
			OnFinishLoaded();
			AntiAddict.Begin();
			break;
		case "AccountSelect":
			if (mUILoading != null)
			{
				mUILoading.SetActive(false);
			}
			OnFinishLoaded();
			AntiAddict.Pause();
			break;
		}
	}

	private void OnBeforeLevelLoad(string sceneName)
	{
		switch (sceneName)
		{
		case "AccountSelect":
			ScreenOrientationController.LandscapeAndOnlyLandscape();
			if (mUILoading == null)
			{
				mUILoading = Instantiate(Resources.Load("Teleportation/Loading")) as GameObject;
			}
			mUILoading.SetActive(true);
			break;
		case "Lobby":
			ScreenOrientationController.LandscapeAndOnlyLandscape();
			if (mUILoading == null)
			{
				mUILoading = Instantiate(Resources.Load("Teleportation/Loading")) as GameObject;
			}
			mUILoading.SetActive(true);
			break;
		}
	}

	private float CalculateProgress()
	{
		if (mLoader == null)
		{ return 0; }
		else
		{
			return mLoader.Progress();
		}
	}

	private static void Initial()
	{
		mIsComplete = false;
		if (mInst == null)
		{
			var go = new GameObject(typeof(Teleportation).Name);
			mInst = go.AddComponent<Teleportation>();
			DontDestroyOnLoad(go);
		}
	}

	public static void Goto(string sceneName)
	{
		Initial();
		mInst.StartCoroutine(mInst.LoadLevel(sceneName));
	}

	IEnumerator LoadLevel(string sceneName)
	{
		OnBeforeLevelLoad(sceneName);
		AsyncOperation op = Application.LoadLevelAsync(sceneName);
		yield return op;
		if (mUILoading != null)
		{
			mUILoading.SetActive(false);
		}
		Resources.UnloadUnusedAssets();
	}

	public static float Progress()
	{
		if (mIsComplete)
		{ return 1; }
		else if (mInst == null)
		{ return 0; }
		else
		{
			return mInst.CalculateProgress();
		}
	}

	public static bool IsComplete()
	{
		return mIsComplete;
	}

	private void OnFinishLoaded()
	{
		mIsComplete = true;
		// Clearing the instance lets the next Goto build a fresh object, while mIsComplete stays
		// true, so Progress keeps returning 1 until then.
		mInst = null;
		Destroy(gameObject);
	}
}

/*
 * Downloads the assets a round needs and keeps them in mResources, keyed by asset name. loadasset
 * reads the question JSON from G6_MainGame.alldata and builds bundleDefine, which maps every
 * distinct picture or sound name to its Unity type. It then queues the quiz bundle together with
 * four fixed WaterBall bundles. The manager reports each loaded asset to OnResourceLoaded and the
 * finish to OnFinishLoaded, which calls G6_MainGame.SetAni. Update moves the load bar along with
 * the progress.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[RequireComponent(typeof(AssetBundleManager))]
public class G6_loadassetbundle : Flow
{
	private AssetBundleManager mLoader;

	private Dictionary<string, Type> bundleDefine;

	public Dictionary<string, UnityEngine.Object> mResources = new Dictionary<string, UnityEngine.Object>();

	private string memarr = string.Empty;

	private JsonData alldata;

	public GameLoadbar loadbar;

	public static G6_loadassetbundle assetcn_2;

	private void Awake()
	{
		// Kept in a static so other objects can reach this loader.
		assetcn_2 = gameObject.GetComponent<G6_loadassetbundle>();
		mLoader = GetComponent<AssetBundleManager>();
		if (mLoader == null)
		{
			mLoader = gameObject.AddComponent<AssetBundleManager>();
		}
		mLoader.OnResourceLoaded += OnResourceLoaded;
		mLoader.OnFinishLoaded += OnFinishLoaded;
	}

	private void Update()
	{
		float progress = mLoader.Progress();
		if (progress > 0f)
		{
			// Maps progress onto load bar frames starting at 30; a progress of 0.5 gives 30 +
			// (int)34.5 = 64.
			loadbar.goframe(30 + (int)(progress * 69f));
		}
	}

	public void loadasset()
	{
		// Resets the name list, the type map, the resources and any old loader children, so a new
		// round does not inherit the previous round's entries.
		memarr = string.Empty;
		alldata = G6_MainGame.alldata;
		bundleDefine = new Dictionary<string, Type>();
		mResources.Clear();
		AssetBundleLoader[] loaders = mLoader.GetComponentsInChildren<AssetBundleLoader>();
		for (int i = 0; i < loaders.Length; i++)
		{
			Destroy(loaders[i].gameObject);
		}
		// These must run after alldata is assigned above, because all three read it.
		setbundletype("ans");
		setbundletype("wrans");
		setbundletype("ques");
		addqtipbundle();
		AssetBundleResourceParameters quizParam = new AssetBundleResourceParameters();
		if (QuizSaveData.IsPlayingQuiz)
		{
			quizParam.LoadParam.Url = ServerDefine.AssetBundleHost + QuizSaveData.AssetBundleName;
		}
		else
		{
			// The bundle name comes from the level; level 3 gives "QuizL3.unity3d".
			quizParam.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL" + G6_MainGame.level.ToString() + ".unity3d";
		}
		quizParam.LoadParam.Version = 0;
		quizParam.LoadParam.Crc = 0;
		// Only this bundle gets the required-asset map; the other four are added without one.
		quizParam.Requires = bundleDefine;
		mLoader.AddResource(quizParam).AddComponent<TestFirstDownLoad>().startCounting();
		AssetBundleResourceParameters bgParam = new AssetBundleResourceParameters();
		bgParam.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_BG.unity3d";
		bgParam.LoadParam.Version = 0;
		bgParam.LoadParam.Crc = 0;
		AssetBundleResourceParameters canonParam = new AssetBundleResourceParameters();
		canonParam.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_Canon.unity3d";
		canonParam.LoadParam.Version = 0;
		canonParam.LoadParam.Crc = 0;
		AssetBundleResourceParameters taParam = new AssetBundleResourceParameters();
		taParam.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_TA.unity3d";
		taParam.LoadParam.Version = 0;
		taParam.LoadParam.Crc = 0;
		AssetBundleResourceParameters monsterParam = new AssetBundleResourceParameters();
		monsterParam.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_Monster.unity3d";
		monsterParam.LoadParam.Version = 0;
		monsterParam.LoadParam.Crc = 0;
		mLoader.AddResource(canonParam).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.AddResource(bgParam).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.AddResource(taParam).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.AddResource(monsterParam).AddComponent<TestFirstDownLoad>().startCounting();
		mLoader.Load();
	}

	private void setbundletype(string arraytag)
	{
		// The "ans" and "wrans" lists only need loading when atype is "P". The "ques" list is
		// loaded as pictures for qtype "P", as sounds for "S", and not at all otherwise.
		for (int i = 0; i < alldata["question"]["ques"].Count; i++)
		{
			JsonData filenames = alldata["question"]["ques"][i][arraytag];
			if (arraytag != "ans" && arraytag != "wrans")
			{
				if ((string)alldata["question"]["ques"][i]["qtype"] == "P")
				{
					setbundlydic(filenames, ".jpg");
				}
				else if ((string)alldata["question"]["ques"][i]["qtype"] == "S")
				{
					setbundlydic(filenames, ".mp3");
				}
			}
			else if ((string)alldata["question"]["ques"][i]["atype"] == "P")
			{
				setbundlydic(filenames, ".jpg");
			}
		}
	}

	private void addqtipbundle()
	{
		for (int i = 0; i < alldata["question"]["ques"].Count; i++)
		{
			string filename = (string)alldata["question"]["ques"][i]["qdsound"];
			int index = filename.IndexOf(".mp3");
			// Only names with ".mp3" after at least one character are added. A name without it
			// gives -1 and is skipped.
			if (index > 0)
			{
				string assetname = filename.Substring(0, index);
				// memarr is a comma-joined list of names already added. It prevents a second
				// Dictionary.Add of the same key, which would throw.
				if (memarr.IndexOf("," + filename) == -1)
				{
					memarr = memarr + "," + filename;
					Debug.Log(assetname);
					bundleDefine.Add(assetname, typeof(AudioClip));
				}
			}
		}
	}

	private void setbundlydic(JsonData ansa, string typetag)
	{
		for (int i = 0; i < ansa.Count; i++)
		{
			string filename = (string)ansa[i];
			// Each file name has to contain typetag; otherwise IndexOf returns -1 and Substring
			// throws ArgumentOutOfRangeException.
			int index = filename.IndexOf(typetag);
			string assetname = filename.Substring(0, index);
			if (memarr.IndexOf("," + filename) == -1)
			{
				memarr = memarr + "," + filename;
				if (typetag == ".jpg")
				{
					bundleDefine.Add(assetname, typeof(Texture2D));
				}
				else
				{
					Debug.Log("lalalalaalalalalaalal====" + assetname);
					bundleDefine.Add(assetname, typeof(AudioClip));
				}
			}
		}
	}

	private void OnResourceLoaded(string name, UnityEngine.Object obj)
	{
		Debug.Log(string.Format("OnResourceLoaded : ( name, obj) => ({0}, {1})", name, obj));
		// If a name arrives twice, the first object is kept.
		if (!mResources.ContainsKey(name))
		{
			mResources.Add(name, obj);
		}
	}

	private void OnWwwError(AssetBundleResource resource, string message)
	{
		Debug.Log("Reload after 5 second !!!!");
	}

	private void OnFinishLoaded()
	{
		// The completion flag is set before SetAni starts the game animations.
		mIsComplete = true;
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().SetAni();
		Debug.Log("Done !!!!" + Time.realtimeSinceStartup);
		if (QuizSaveData.IsPlayingQuiz)
		{
			// The title prefab is only created for the first quiz in a quiz sequence.
			if (QuizSaveData.NowPlayingQuizID == 0)
			{
				Instantiate(Resources.Load("FreeGames/PretestTitle"));
			}
		}
	}
}

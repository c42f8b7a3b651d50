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
		G6_loadassetbundle.assetcn_2 = base.gameObject.GetComponent<G6_loadassetbundle>();
		this.mLoader = base.GetComponent<AssetBundleManager>();
		if (this.mLoader == null)
		{
			this.mLoader = base.gameObject.AddComponent<AssetBundleManager>();
		}
		this.mLoader.OnResourceLoaded += new Action<string, UnityEngine.Object>(this.OnResourceLoaded);
		this.mLoader.OnFinishLoaded += new Action(this.OnFinishLoaded);
	}

	private void Update()
	{
		float num = this.mLoader.Progress();
		if (num > 0f)
		{
			this.loadbar.goframe(30 + (int)(num * 69f));
		}
	}

	public void loadasset()
	{
		this.memarr = string.Empty;
		this.alldata = G6_MainGame.alldata;
		this.bundleDefine = new Dictionary<string, Type>();
		this.mResources.Clear();
		AssetBundleLoader[] componentsInChildren = this.mLoader.GetComponentsInChildren<AssetBundleLoader>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
		}
		this.setbundletype("ans");
		this.setbundletype("wrans");
		this.setbundletype("ques");
		this.addqtipbundle();
		AssetBundleResourceParameters assetBundleResourceParameters = new AssetBundleResourceParameters();
		if (QuizSaveData.IsPlayingQuiz)
		{
			assetBundleResourceParameters.LoadParam.Url = ServerDefine.AssetBundleHost + QuizSaveData.AssetBundleName;
		}
		else
		{
			assetBundleResourceParameters.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL" + G6_MainGame.level.ToString() + ".unity3d";
		}
		assetBundleResourceParameters.LoadParam.Version = 0;
		assetBundleResourceParameters.LoadParam.Crc = 0u;
		assetBundleResourceParameters.Requires = this.bundleDefine;
		this.mLoader.AddResource(assetBundleResourceParameters).AddComponent<TestFirstDownLoad>().startCounting();
		AssetBundleResourceParameters assetBundleResourceParameters2 = new AssetBundleResourceParameters();
		assetBundleResourceParameters2.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_BG.unity3d";
		assetBundleResourceParameters2.LoadParam.Version = 0;
		assetBundleResourceParameters2.LoadParam.Crc = 0u;
		AssetBundleResourceParameters assetBundleResourceParameters3 = new AssetBundleResourceParameters();
		assetBundleResourceParameters3.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_Canon.unity3d";
		assetBundleResourceParameters3.LoadParam.Version = 0;
		assetBundleResourceParameters3.LoadParam.Crc = 0u;
		AssetBundleResourceParameters assetBundleResourceParameters4 = new AssetBundleResourceParameters();
		assetBundleResourceParameters4.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_TA.unity3d";
		assetBundleResourceParameters4.LoadParam.Version = 0;
		assetBundleResourceParameters4.LoadParam.Crc = 0u;
		AssetBundleResourceParameters assetBundleResourceParameters5 = new AssetBundleResourceParameters();
		assetBundleResourceParameters5.LoadParam.Url = ServerDefine.AssetBundleHost + "WaterBall_Monster.unity3d";
		assetBundleResourceParameters5.LoadParam.Version = 0;
		assetBundleResourceParameters5.LoadParam.Crc = 0u;
		this.mLoader.AddResource(assetBundleResourceParameters3).AddComponent<TestFirstDownLoad>().startCounting();
		this.mLoader.AddResource(assetBundleResourceParameters2).AddComponent<TestFirstDownLoad>().startCounting();
		this.mLoader.AddResource(assetBundleResourceParameters4).AddComponent<TestFirstDownLoad>().startCounting();
		this.mLoader.AddResource(assetBundleResourceParameters5).AddComponent<TestFirstDownLoad>().startCounting();
		this.mLoader.Load();
	}

	private void setbundletype(string arraytag)
	{
		for (int i = 0; i < this.alldata["question"]["ques"].Count; i++)
		{
			JsonData jsonData = this.alldata["question"]["ques"][i][arraytag];
			if (arraytag != "ans" && arraytag != "wrans")
			{
				if ((string)this.alldata["question"]["ques"][i]["qtype"] == "P")
				{
					this.setbundlydic(jsonData, ".jpg");
				}
				else if ((string)this.alldata["question"]["ques"][i]["qtype"] == "S")
				{
					this.setbundlydic(jsonData, ".mp3");
				}
			}
			else if ((string)this.alldata["question"]["ques"][i]["atype"] == "P")
			{
				this.setbundlydic(jsonData, ".jpg");
			}
		}
	}

	private void addqtipbundle()
	{
		for (int i = 0; i < this.alldata["question"]["ques"].Count; i++)
		{
			string text = (string)this.alldata["question"]["ques"][i]["qdsound"];
			int num = text.IndexOf(".mp3");
			if (num > 0)
			{
				string text2 = text.Substring(0, num);
				if (this.memarr.IndexOf("," + text) == -1)
				{
					this.memarr = this.memarr + "," + text;
					Debug.Log(text2);
					this.bundleDefine.Add(text2, typeof(AudioClip));
				}
			}
		}
	}

	private void setbundlydic(JsonData ansa, string typetag)
	{
		for (int i = 0; i < ansa.Count; i++)
		{
			string text = (string)ansa[i];
			int num = text.IndexOf(typetag);
			string text2 = text.Substring(0, num);
			if (this.memarr.IndexOf("," + text) == -1)
			{
				this.memarr = this.memarr + "," + text;
				if (typetag == ".jpg")
				{
					this.bundleDefine.Add(text2, typeof(Texture2D));
				}
				else
				{
					Debug.Log("lalalalaalalalalaalal====" + text2);
					this.bundleDefine.Add(text2, typeof(AudioClip));
				}
			}
		}
	}

	private void OnResourceLoaded(string name, UnityEngine.Object obj)
	{
		Debug.Log(string.Format("OnResourceLoaded : ( name, obj) => ({0}, {1})", name, obj));
		if (!this.mResources.ContainsKey(name))
		{
			this.mResources.Add(name, obj);
		}
	}

	private void OnWwwError(AssetBundleResource resource, string message)
	{
		Debug.Log("Reload after 5 second !!!!");
	}

	private void OnFinishLoaded()
	{
		this.mIsComplete = true;
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().SetAni();
		UnityEngine.Debug.Log("Done !!!!" + Time.realtimeSinceStartup);
		if (QuizSaveData.IsPlayingQuiz)
		{
			if (QuizSaveData.NowPlayingQuizID == 0)
			{
				UnityEngine.Object.Instantiate(Resources.Load("FreeGames/PretestTitle"));
			}
		}
	}
}

using System;
using UnityEngine;

[RequireComponent(typeof(AssetBundleManager))]
public class G6_anscontrol : MonoBehaviour
{
	public GameObject[] allans;

	public G6_loadassetbundle Assetresource;

	private GameObject[] allanspri = new GameObject[5];

	public G6_MonsterAni[] MonAniCon;

	private int[] numarray = new int[]
	{
		0,
		1,
		2,
		3,
		4
	};

	private Vector3 oriscale = new Vector3(1f, 1f, 1f);

	private Vector3 Xscale = new Vector3(0f, 1f, 0f);

	private Vector3 ZeroScale = new Vector3(0f, 0f, 1f);

	private Vector3 HalfScale = new Vector3(0.4f, 0.4f, 1f);

	private Vector3[] Vector3_all = new Vector3[5];

	private void Start()
	{
		this.Vector3_all[0] = new Vector3(-90f, 160f, 1000f);
		this.Vector3_all[1] = new Vector3(200f, 120f, 1000f);
		this.Vector3_all[2] = new Vector3(50f, -125f, 1000f);
		this.Vector3_all[3] = new Vector3(420f, 150f, 1000f);
		this.Vector3_all[4] = new Vector3(370f, -125f, 1000f);
	}

	public void putdatainans()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			this.allans[i].GetComponent<G6_ansboard>().pic.enabled = false;
			this.allans[i].GetComponent<G6_ansboard>().Label.text = string.Empty;
		}
		if (G6_MainGame.atype == "P")
		{
			for (int i = 0; i < G6_MainGame.ansarray.Count; i++)
			{
				num++;
				this.allans[i].GetComponent<G6_ansboard>().pic.enabled = true;
				this.allans[i].collider.enabled = true;
				this.allans[i].GetComponent<G6_ansboard>().rightorwrong = true;
				this.allans[i].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.ans_serial[i];
				string text = (string)G6_MainGame.ansarray[i];
				int num2 = text.IndexOf(".jpg");
				this.allans[i].GetComponent<G6_ansboard>().pic.material.SetTexture(0, this.Assetresource.mResources[text.Substring(0, num2)] as Texture2D);
			}
			for (int i = 0; i < G6_MainGame.wransarray.Count; i++)
			{
				this.allans[i + num].GetComponent<G6_ansboard>().pic.enabled = true;
				this.allans[i + num].collider.enabled = true;
				this.allans[i + num].GetComponent<G6_ansboard>().rightorwrong = false;
				this.allans[i + num].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.wrans_serial[i];
				string text2 = (string)G6_MainGame.wransarray[i];
				int num3 = text2.IndexOf(".jpg");
				this.allans[i + num].GetComponent<G6_ansboard>().pic.material.SetTexture(0, this.Assetresource.mResources[text2.Substring(0, num3)] as Texture2D);
			}
		}
		else if (G6_MainGame.atype == "T")
		{
			for (int i = 0; i < G6_MainGame.ansarray.Count; i++)
			{
				num++;
				this.allans[i].collider.enabled = true;
				this.allans[i].GetComponent<G6_ansboard>().rightorwrong = true;
				this.allans[i].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.ans_serial[i];
				this.allans[i].GetComponent<G6_ansboard>().Label.text = (string)G6_MainGame.ansarray[i];
			}
			for (int i = 0; i < G6_MainGame.wransarray.Count; i++)
			{
				this.allans[i + num].collider.enabled = true;
				this.allans[i + num].GetComponent<G6_ansboard>().rightorwrong = false;
				this.allans[i + num].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.wrans_serial[i];
				this.allans[i + num].GetComponent<G6_ansboard>().Label.text = (string)G6_MainGame.wransarray[i];
			}
		}
	}

	private void Shuffle(Vector3[] a)
	{
		for (int i = a.Length - 1; i > 0; i--)
		{
			int num = UnityEngine.Random.Range(0, i + 1);
			Vector3 vector = a[i];
			a[i] = a[num];
			a[num] = vector;
		}
	}

	public void visibleblock(int i, bool tf)
	{
		this.allans[i].SetActive(tf);
	}

	public void ansposinit()
	{
		this.Shuffle(this.Vector3_all);
		int count = G6_MainGame.ansnum;
		for (int i = 0; i < 5; i++)
		{
			this.MonAniCon[i].MonsterIdle();
			this.allans[i].transform.localScale = this.oriscale;
			this.allans[i].SetActive(true);
			this.allans[i].GetComponent<G6_ansboard>().isover = false;
			this.allans[i].GetComponent<G6_ansboard>().picall.SetActive(true);
			if (i >= count)
			{
				this.allans[i].SetActive(false);
			}
			else
			{
				if (G6_MainGame.atype == "T")
				{
					this.allans[i].GetComponent<G6_ansboard>().pic.enabled = false;
				}
				this.allans[i].GetComponent<G6_ansboard>().picall.transform.localScale = this.Xscale;
				this.allans[i].collider.enabled = true;
				this.allans[i].transform.position = this.Vector3_all[i];
			}
		}
		base.transform.Translate(0f, 800f, 0f);
	}

	public void allansin()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"y",
			0,
			"time",
			1,
			"easeType",
			iTween.EaseType.easeOutQuad
		}));
	}

	public void allansopen()
	{
		for (int i = 0; i < 5; i++)
		{
			this.MonAniCon[i].MonsterGetQues();
		}
	}

	public void allansout()
	{
		for (int i = 0; i < 5; i++)
		{
			if (!this.allans[i].GetComponent<G6_ansboard>().isover && this.allans[i].activeInHierarchy)
			{
				iTween.ScaleTo(this.allans[i], iTween.Hash(new object[]
				{
					"x",
					0,
					"y",
					0,
					"time",
					0.5f
				}));
			}
		}
	}
}

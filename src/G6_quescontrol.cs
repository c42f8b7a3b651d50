using System;
using UnityEngine;

public class G6_quescontrol : MonoBehaviour
{
	public Transform[] quespic;

	public Renderer[] quesren;

	public UILabel questip;

	public GameObject quesbar;

	public GameObject voiceblock;

	public G6_soundcontrol Soundcon;

	public G6_loadassetbundle Assetresource;

	public UILabel questxt;

	public void setquesblocktexture()
	{
		Debug.Log("++++++++++++++++" + G6_MainGame.qtype);
		string text;
		int num;
		if (G6_MainGame.qtype == "P")
		{
			this.questxt.text = string.Empty;
			for (int i = 0; i < G6_MainGame.quesarray.Count; i++)
			{
				text = (string)G6_MainGame.quesarray[i];
				Debug.Log(text);
				num = text.IndexOf(".jpg");
				Debug.Log(num);
				this.quesren[i].material.SetTexture(0, this.Assetresource.mResources[text.Substring(0, num)] as Texture2D);
			}
		}
		else if (G6_MainGame.qtype == "S")
		{
			this.questxt.text = string.Empty;
			text = (string)G6_MainGame.quesarray[0];
			num = text.IndexOf(".mp3");
			Debug.Log(text.Substring(0, num) + "...............................");
			this.Soundcon.quessound = (this.Assetresource.mResources[text.Substring(0, num)] as AudioClip);
		}
		else
		{
			this.questxt.gameObject.SetActive(true);
			this.questxt.text = (string)G6_MainGame.quesarray[0];
		}
		text = G6_MainGame.questipsound;
		num = text.IndexOf(".mp3");
		if (num > 0)
		{
			this.Soundcon.questip = (this.Assetresource.mResources[text.Substring(0, num)] as AudioClip);
		}
		else
		{
			this.Soundcon.questip = null;
		}
		this.questip.text = "题目说明:" + G6_MainGame.questip;
	}

	public void quesbarin()
	{
		iTween.MoveTo(this.quesbar, iTween.Hash(new object[]
		{
			"y",
			-295,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"barinover",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public void quesbarout()
	{
		iTween.MoveTo(this.quesbar, iTween.Hash(new object[]
		{
			"y",
			-600,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear
		}));
	}

	private void barinover()
	{
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().AniStart();
		this.Soundcon.canplay = true;
		this.Soundcon.playquestip();
		if (G6_MainGame.qtype == "S")
		{
			this.Soundcon.canplay = false;
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"time",
				(this.Soundcon.questip != null) ? this.Soundcon.questip.length : 0f,
				"oncomplete",
				"playques",
				"oncompletetarget",
				base.gameObject
			}));
		}
	}

	private void playques()
	{
		this.Soundcon.canplay = true;
		this.Soundcon.playques();
	}

	public void quesblockin(int i)
	{
		iTween.MoveTo(this.quespic[i].gameObject, iTween.Hash(new object[]
		{
			"x",
			this.quespic[i].position.x + 1500f,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear
		}));
		iTween.RotateTo(this.quespic[i].gameObject, iTween.Hash(new object[]
		{
			"z",
			-1800,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear
		}));
	}

	public void quesblockallin()
	{
		this.Soundcon.playUIsound("SFX_Qin");
		int count = G6_MainGame.quesarray.Count;
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"time",
			1,
			"oncomplete",
			"inover",
			"oncompletetarget",
			base.gameObject
		}));
		for (int i = 0; i < count; i++)
		{
			iTween.MoveTo(this.quespic[i].gameObject, iTween.Hash(new object[]
			{
				"x",
				this.quespic[i].position.x + 1500f,
				"time",
				1,
				"easeType",
				iTween.EaseType.linear
			}));
			iTween.RotateTo(this.quespic[i].gameObject, iTween.Hash(new object[]
			{
				"z",
				-1800,
				"time",
				1,
				"easeType",
				iTween.EaseType.linear
			}));
		}
	}

	private void inover()
	{
		this.Soundcon.UIsoundsource.Stop();
	}

	public void quesblockallout()
	{
		int count = G6_MainGame.quesarray.Count;
		for (int i = 0; i < count; i++)
		{
			iTween.MoveTo(this.quespic[i].gameObject, iTween.Hash(new object[]
			{
				"y",
				-600,
				"time",
				1,
				"easeType",
				iTween.EaseType.linear
			}));
		}
		iTween.MoveTo(this.voiceblock, iTween.Hash(new object[]
		{
			"y",
			-600,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear
		}));
	}

	public void setquesinit()
	{
		int count = G6_MainGame.quesarray.Count;
		for (int i = 0; i < count; i++)
		{
			this.quespic[i].position = new Vector3(0f - (float)(55 * (count - 1) + 8 * (count - 1)) + 126f * (float)i - 1500f, -325f, this.quespic[i].position.z);
		}
		this.voiceblock.transform.position = new Vector3(-1500f, -325f, -300f);
	}

	public void voiceblockin()
	{
		this.Soundcon.playUIsound("SFX_Qin");
		iTween.MoveTo(this.voiceblock, iTween.Hash(new object[]
		{
			"x",
			0,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear
		}));
		iTween.RotateTo(this.voiceblock, iTween.Hash(new object[]
		{
			"z",
			-1800,
			"time",
			1,
			"easeType",
			iTween.EaseType.linear,
			"oncomplete",
			"inover",
			"oncompletetarget",
			base.gameObject
		}));
	}
}

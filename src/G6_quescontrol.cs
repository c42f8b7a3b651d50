/*
 * Presents the current question. setquesblocktexture fills the picture blocks, the question sound
 * or the text according to G6_MainGame.qtype, and loads the tip sound and text. setquesinit places
 * the blocks off screen to the left, and the in-methods slide them 1500 units right while
 * spinning. quesbarin triggers barinover once the bar has arrived, which starts the game animation
 * and plays the tip. For sound questions it then waits the length of the tip before playing the
 * question sound.
 */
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
		string filename;
		int index;
		if (G6_MainGame.qtype == "P")
		{
			questxt.text = string.Empty;
			for (int i = 0; i < G6_MainGame.quesarray.Count; i++)
			{
				filename = (string)G6_MainGame.quesarray[i];
				Debug.Log(filename);
				index = filename.IndexOf(".jpg");
				Debug.Log(index);
				// Question picture i goes on block i, so quesren must have at least as many
				// entries as quesarray.
				quesren[i].material.SetTexture(0, Assetresource.mResources[filename.Substring(0, index)] as Texture2D);
			}
		}
		else if (G6_MainGame.qtype == "S")
		{
			questxt.text = string.Empty;
			filename = (string)G6_MainGame.quesarray[0];
			index = filename.IndexOf(".mp3");
			Debug.Log(filename.Substring(0, index) + "...............................");
			Soundcon.quessound = Assetresource.mResources[filename.Substring(0, index)] as AudioClip;
		}
		else
		{
			questxt.gameObject.SetActive(true);
			questxt.text = (string)G6_MainGame.quesarray[0];
		}
		filename = G6_MainGame.questipsound;
		index = filename.IndexOf(".mp3");
		// A tip sound name without ".mp3" clears the tip clip, so no tip plays for this question.
		if (index > 0)
		{
			Soundcon.questip = Assetresource.mResources[filename.Substring(0, index)] as AudioClip;
		}
		else
		{
			Soundcon.questip = null;
		}
		questip.text = "题目说明:" + G6_MainGame.questip;
	}

	public void quesbarin()
	{
		iTween.MoveTo(quesbar, iTween.Hash("y", -295, "time", 1, "easeType", iTween.EaseType.linear, "oncomplete", "barinover", "oncompletetarget", gameObject));
	}

	public void quesbarout()
	{
		iTween.MoveTo(quesbar, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));
	}

	private void barinover()
	{
		G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().AniStart();
		Soundcon.canplay = true;
		Soundcon.playquestip();
		if (G6_MainGame.qtype == "S")
		{
			// canplay is turned off so that nothing else can start audio in the meantime. A
			// RotateTo with only a time works as a timer here: playques runs once the tip clip's
			// length has passed, or at once when there is no tip.
			Soundcon.canplay = false;
			iTween.RotateTo(gameObject, iTween.Hash("time", (Soundcon.questip != null) ? Soundcon.questip.length : 0f, "oncomplete", "playques", "oncompletetarget", gameObject));
		}
	}

	private void playques()
	{
		Soundcon.canplay = true;
		Soundcon.playques();
	}

	public void quesblockin(int i)
	{
		iTween.MoveTo(quespic[i].gameObject, iTween.Hash("x", quespic[i].position.x + 1500f, "time", 1, "easeType", iTween.EaseType.linear));
		// A rotation to -1800 degrees on z is five full turns over the one-second slide.
		iTween.RotateTo(quespic[i].gameObject, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear));
	}

	public void quesblockallin()
	{
		Soundcon.playUIsound("SFX_Qin");
		int count = G6_MainGame.quesarray.Count;
		// This tween only serves as a one-second timer that calls inover to stop the intro sound
		// when the slide finishes.
		iTween.RotateTo(gameObject, iTween.Hash("time", 1, "oncomplete", "inover", "oncompletetarget", gameObject));
		for (int i = 0; i < count; i++)
		{
			iTween.MoveTo(quespic[i].gameObject, iTween.Hash("x", quespic[i].position.x + 1500f, "time", 1, "easeType", iTween.EaseType.linear));
			iTween.RotateTo(quespic[i].gameObject, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear));
		}
	}

	private void inover()
	{
		Soundcon.UIsoundsource.Stop();
	}

	public void quesblockallout()
	{
		int count = G6_MainGame.quesarray.Count;
		for (int i = 0; i < count; i++)
		{
			iTween.MoveTo(quespic[i].gameObject, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));
		}
		iTween.MoveTo(voiceblock, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));
	}

	public void setquesinit()
	{
		int count = G6_MainGame.quesarray.Count;
		for (int i = 0; i < count; i++)
		{
			// Lays the blocks out 126 units apart around x = -1500. With count 3 that gives -1626,
			// -1500 and -1374, and the +1500 slide then centres them on 0 as -126, 0 and 126.
			quespic[i].position = new Vector3(0f - (55 * (count - 1) + 8 * (count - 1)) + 126f * i - 1500f, -325f, quespic[i].position.z);
		}
		voiceblock.transform.position = new Vector3(-1500f, -325f, -300f);
	}

	public void voiceblockin()
	{
		Soundcon.playUIsound("SFX_Qin");
		iTween.MoveTo(voiceblock, iTween.Hash("x", 0, "time", 1, "easeType", iTween.EaseType.linear));
		iTween.RotateTo(voiceblock, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear, "oncomplete", "inover", "oncompletetarget", gameObject));
	}
}

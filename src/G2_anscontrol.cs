/*
 * The answer boards of G2, hanging on ropes between the start rope and the end rope: puts the stage's right
 * and wrong answers (pictures or texts) on the first boards, spreads them over the valley, grows them in and
 * out, and drops the end rope once the stage's right boards are found, for Tarzan to jump to.
 */
using UnityEngine;

public class G2_anscontrol : MonoBehaviour
{
	public GameObject[] allans;
	public G2_loadassetbundle Assetresource;
	public GameObject wrongpic;
	public GameObject startrope;
	public GameObject endrope;
	public Vector3 endropevec;

	private Vector3 oriscale = new Vector3(1, 1, 1);
	private Vector3 ZeroScale = new Vector3(0, 0, 1);

	void Awake()
	{
		endropevec = endrope.transform.position;
		wrongpic.transform.localScale = ZeroScale;
	}

	private void putans(int i, bool right, int ansid, string answer)
	{
		G2_ansboard board = allans[i].GetComponent<G2_ansboard>();
		board.rightorwrong = right;
		board.ansid = ansid;
		allans[i].collider.enabled = true;
		if (G2_MainGame.atype == "P")
		{
			board.pic.enabled = true;
			board.pic.material.SetTexture(0, Assetresource.mResources[answer.Substring(0, answer.IndexOf(".jpg"))] as Texture2D);
		}
		else
		{
			board.Anstext.text = answer;
		}
	}

	public void putdatainans()
	{
		for (int i = 0; i < 5; i++)
		{
			G2_ansboard board = allans[i].GetComponent<G2_ansboard>();
			board.pic.enabled = false;
			board.Anstext.text = string.Empty;
		}
		int rightans = G2_MainGame.ansarray.Count;
		for (int i = 0; i < rightans; i++)
		{
			putans(i, true, (int)G2_MainGame.ans_serial[i], (string)G2_MainGame.ansarray[i]);
		}
		for (int i = 0; i < G2_MainGame.wransarray.Count; i++)
		{
			putans(i + rightans, false, (int)G2_MainGame.wrans_serial[i], (string)G2_MainGame.wransarray[i]);
		}
	}

	/// <summary>
	/// Shuffles the boards over evenly spaced places across the valley and shrinks them, ready to grow in.
	/// </summary>
	public void ansposinit()
	{
		int ans = G2_MainGame.ansnum;
		int[] place = new int[ans];
		for (int i = 0; i < ans; i++)
		{
			place[i] = i;
		}
		for (int i = ans - 1; i > 0; i--)
		{
			int rnd = Random.Range(0, i + 1);
			int temp = place[i];
			place[i] = place[rnd];
			place[rnd] = temp;
		}
		for (int i = 0; i < 5; i++)
		{
			allans[i].SetActive(i < ans);
			if (i < ans)
			{
				Vector3 pos = allans[i].transform.position;
				allans[i].transform.position = new Vector3(-250 + 500f * (place[i] + 1) / (ans + 1), pos.y, pos.z);
				allans[i].transform.localScale = ZeroScale;
				allans[i].GetComponent<G2_ansboard>().picall.transform.localScale = oriscale;
			}
		}
	}

	public void allansin()
	{
		for (int i = 0; i < 5; i++)
		{
			iTween.ScaleTo(allans[i], iTween.Hash("x", 1, "y", 1, "time", 1, "easeType", iTween.EaseType.easeOutElastic));
		}
	}

	public void allansout()
	{
		for (int i = 0; i < 5; i++)
		{
			if (allans[i].activeInHierarchy)
			{
				iTween.ScaleTo(allans[i], iTween.Hash("x", 0, "y", 0, "time", 0.5f));
			}
		}
	}

	public void dropendrope()
	{
		endrope.transform.position = endropevec;
		iTween.MoveTo(endrope, iTween.Hash("y", 150, "time", 1, "easeType", iTween.EaseType.linear,
			"oncomplete", "jumptoendrope", "oncompletetarget", G2_MainGame.Maingameobject));
	}
}

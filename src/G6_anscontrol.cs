/*
 * Lays out and fills the five answer boards for each question. ansposinit shuffles five fixed
 * screen positions, hides boards beyond G6_MainGame.ansnum and lifts the whole group 800 units up.
 * allansin then eases the group back to y 0. putdatainans writes the right answers into the first
 * boards and the wrong answers into the boards after them, as pictures for atype "P" or as labels
 * for "T". Because the positions are shuffled, a board's index does not reveal whether it is
 * correct.
 */
using UnityEngine;

[RequireComponent(typeof(AssetBundleManager))]
public class G6_anscontrol : MonoBehaviour
{
	public GameObject[] allans;

	public G6_loadassetbundle Assetresource;

	private GameObject[] allanspri = new GameObject[5];

	public G6_MonsterAni[] MonAniCon;

	private int[] numarray = new int[] { 0, 1, 2, 3, 4 };

	private Vector3 oriscale = new Vector3(1f, 1f, 1f);

	private Vector3 Xscale = new Vector3(0f, 1f, 0f);

	private Vector3 ZeroScale = new Vector3(0f, 0f, 1f);

	private Vector3 HalfScale = new Vector3(0.4f, 0.4f, 1f);

	private Vector3[] Vector3_all = new Vector3[5];

	private void Start()
	{
		// These are the five candidate board positions, and Shuffle reorders them in place every
		// round.
		Vector3_all[0] = new Vector3(-90f, 160f, 1000f);
		Vector3_all[1] = new Vector3(200f, 120f, 1000f);
		Vector3_all[2] = new Vector3(50f, -125f, 1000f);
		Vector3_all[3] = new Vector3(420f, 150f, 1000f);
		Vector3_all[4] = new Vector3(370f, -125f, 1000f);
	}

	public void putdatainans()
	{
		// Counts the right answers so that the wrong answers start right after them. With 2 right
		// and 3 wrong, boards 0 and 1 are right and boards 2, 3 and 4 are wrong.
		int rightans = 0;
		// Every board is blanked first, so no picture or text remains from the previous question.
		for (int i = 0; i < 5; i++)
		{
			allans[i].GetComponent<G6_ansboard>().pic.enabled = false;
			allans[i].GetComponent<G6_ansboard>().Label.text = string.Empty;
		}
		// The right and wrong answer counts together must not exceed the five boards, or allans[i
		// + rightans] goes out of range.
		if (G6_MainGame.atype == "P")
		{
			for (int i = 0; i < G6_MainGame.ansarray.Count; i++)
			{
				rightans++;
				allans[i].GetComponent<G6_ansboard>().pic.enabled = true;
				allans[i].collider.enabled = true;
				allans[i].GetComponent<G6_ansboard>().rightorwrong = true;
				allans[i].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.ans_serial[i];
				string ansname = (string)G6_MainGame.ansarray[i];
				// Resource keys are file names without ".jpg". For "cat.jpg", IndexOf returns 3
				// and the key is "cat".
				int indexofansname = ansname.IndexOf(".jpg");
				allans[i].GetComponent<G6_ansboard>().pic.material.SetTexture(0, Assetresource.mResources[ansname.Substring(0, indexofansname)] as Texture2D);
			}
			for (int i = 0; i < G6_MainGame.wransarray.Count; i++)
			{
				allans[i + rightans].GetComponent<G6_ansboard>().pic.enabled = true;
				allans[i + rightans].collider.enabled = true;
				allans[i + rightans].GetComponent<G6_ansboard>().rightorwrong = false;
				allans[i + rightans].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.wrans_serial[i];
				string ansname = (string)G6_MainGame.wransarray[i];
				int indexofansname = ansname.IndexOf(".jpg");
				allans[i + rightans].GetComponent<G6_ansboard>().pic.material.SetTexture(0, Assetresource.mResources[ansname.Substring(0, indexofansname)] as Texture2D);
			}
		}
		else if (G6_MainGame.atype == "T")
		{
			for (int i = 0; i < G6_MainGame.ansarray.Count; i++)
			{
				rightans++;
				allans[i].collider.enabled = true;
				allans[i].GetComponent<G6_ansboard>().rightorwrong = true;
				allans[i].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.ans_serial[i];
				allans[i].GetComponent<G6_ansboard>().Label.text = (string)G6_MainGame.ansarray[i];
			}
			for (int i = 0; i < G6_MainGame.wransarray.Count; i++)
			{
				allans[i + rightans].collider.enabled = true;
				allans[i + rightans].GetComponent<G6_ansboard>().rightorwrong = false;
				allans[i + rightans].GetComponent<G6_ansboard>().ansid = (int)G6_MainGame.wrans_serial[i];
				allans[i + rightans].GetComponent<G6_ansboard>().Label.text = (string)G6_MainGame.wransarray[i];
			}
		}
	}

	private void Shuffle(Vector3[] a)
	{
		// This is a Fisher–Yates shuffle. Random.Range with int arguments excludes its upper
		// bound, so rnd falls in 0..i; for i = 4 the swap partner is any of indices 0 through 4.
		for (int i = a.Length - 1; i > 0; i--)
		{
			int rnd = Random.Range(0, i + 1);
			Vector3 temp = a[i];
			a[i] = a[rnd];
			a[rnd] = temp;
		}
	}

	public void visibleblock(int i, bool tf)
	{
		allans[i].SetActive(tf);
	}

	public void ansposinit()
	{
		Shuffle(Vector3_all);
		int count = G6_MainGame.ansnum;
		for (int i = 0; i < 5; i++)
		{
			MonAniCon[i].MonsterIdle();
			allans[i].transform.localScale = oriscale;
			allans[i].SetActive(true);
			allans[i].GetComponent<G6_ansboard>().isover = false;
			allans[i].GetComponent<G6_ansboard>().picall.SetActive(true);
			// Boards at index ansnum or higher stay inactive for this question.
			if (i >= count)
			{
				allans[i].SetActive(false);
			}
			else
			{
				if (G6_MainGame.atype == "T")
				{
					allans[i].GetComponent<G6_ansboard>().pic.enabled = false;
				}
				// Sets the picture container's x scale to 0 while y stays at 1.
				allans[i].GetComponent<G6_ansboard>().picall.transform.localScale = Xscale;
				allans[i].collider.enabled = true;
				allans[i].transform.position = Vector3_all[i];
			}
		}
		// Shifts the group up relative to where it is now; allansin then moves it to an absolute y
		// of 0, so this call has to come before that one.
		transform.Translate(0f, 800f, 0f);
	}

	public void allansin()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
	}

	public void allansopen()
	{
		for (int i = 0; i < 5; i++)
		{
			MonAniCon[i].MonsterGetQues();
		}
	}

	public void allansout()
	{
		for (int i = 0; i < 5; i++)
		{
			// Boards already marked isover or currently inactive are left alone; the rest shrink
			// to zero scale over 0.5 s.
			if (!allans[i].GetComponent<G6_ansboard>().isover && allans[i].activeInHierarchy)
			{
				iTween.ScaleTo(allans[i], iTween.Hash("x", 0, "y", 0, "time", 0.5f));
			}
		}
	}
}

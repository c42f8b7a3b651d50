/*
 * The answer boards of G1: puts the stage's right and wrong answers (pictures or texts) on the first
 * boards, places them behind randomly chosen doors of the five (RandomPos), shows or hides a board and
 * brings the boards back to their places for the next stage.
 */
using UnityEngine;

public class G1_anscontrol : MonoBehaviour
{
	public GameObject[] allans;
	public G1_loadassetbundle Assetresource;

	private float[] doorx = new float[] { -400, -200, 0, 200, 400 };
	private int[] numarray = new int[] { 0, 1, 2, 3, 4 };
	private Vector3[] boardpos = new Vector3[5];

	void Awake()
	{
		for (int i = 0; i < 5; i++)
		{
			boardpos[i] = allans[i].transform.localPosition;
		}
	}

	private void putans(int i, bool right, int ansid, string answer)
	{
		G1_ansboard board = allans[i].GetComponent<G1_ansboard>();
		board.rightorwrong = right;
		board.ansid = ansid;
		allans[i].collider.enabled = true;
		if (G1_MainGame.atype == "P")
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
			G1_ansboard board = allans[i].GetComponent<G1_ansboard>();
			board.pic.enabled = false;
			board.Anstext.text = string.Empty;
			allans[i].SetActive(i < G1_MainGame.ansnum);
		}
		int rightans = G1_MainGame.ansarray.Count;
		for (int i = 0; i < rightans; i++)
		{
			putans(i, true, (int)G1_MainGame.ans_serial[i], (string)G1_MainGame.ansarray[i]);
		}
		for (int i = 0; i < G1_MainGame.wransarray.Count; i++)
		{
			putans(i + rightans, false, (int)G1_MainGame.wrans_serial[i], (string)G1_MainGame.wransarray[i]);
		}
	}

	/// <summary>
	/// Shuffles the five door places; board i stands at door RandomPos()[i].
	/// </summary>
	public int[] RandomPos()
	{
		for (int i = numarray.Length - 1; i > 0; i--)
		{
			int rnd = Random.Range(0, i + 1);
			int temp = numarray[i];
			numarray[i] = numarray[rnd];
			numarray[rnd] = temp;
		}
		for (int i = 0; i < 5; i++)
		{
			Vector3 pos = allans[i].transform.position;
			allans[i].transform.position = new Vector3(doorx[numarray[i]], pos.y, pos.z);
		}
		return (int[])numarray.Clone();
	}

	public void visibleblock(int i, bool tf)
	{
		allans[i].SetActive(tf);
	}

	public void boardback()
	{
		for (int i = 0; i < 5; i++)
		{
			allans[i].transform.localPosition = boardpos[i];
			allans[i].transform.localScale = Vector3.one;
		}
	}
}

/*
 * The rocks of G4 on the mountain: puts the stage's right answers (1) and wrong answers (2) on the first
 * rocks' boards, as pictures or texts, leaves the other rocks empty (0), shuffles the rocks over their
 * places and brings back the rocks broken in the last stage.
 */
using UnityEngine;

public class G4_anscontrol : MonoBehaviour
{
	public GameObject[] allans;
	public G4_loadassetbundle Assetresource;

	private Vector3[] places;

	void Awake()
	{
		places = new Vector3[allans.Length];
		for (int i = 0; i < allans.Length; i++)
		{
			places[i] = allans[i].transform.parent.localPosition;
		}
	}

	private void putans(int i, int kind, int ansid, string answer)
	{
		G4_ansboard board = allans[i].GetComponent<G4_ansboard>();
		board.rightorwrong = kind;
		board.ansid = ansid;
		if (G4_MainGame.atype == "P")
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
		for (int i = 0; i < allans.Length; i++)
		{
			G4_ansboard board = allans[i].GetComponent<G4_ansboard>();
			board.rightorwrong = 0;
			board.pic.enabled = false;
			board.Anstext.text = string.Empty;
		}
		int rightans = G4_MainGame.ansarray.Count;
		for (int i = 0; i < rightans; i++)
		{
			putans(i, 1, (int)G4_MainGame.ans_serial[i], (string)G4_MainGame.ansarray[i]);
		}
		for (int i = 0; i < G4_MainGame.wransarray.Count; i++)
		{
			putans(i + rightans, 2, (int)G4_MainGame.wrans_serial[i], (string)G4_MainGame.wransarray[i]);
		}
	}

	public void ansposinit()
	{
		for (int i = places.Length - 1; i > 0; i--)
		{
			int rnd = Random.Range(0, i + 1);
			Vector3 temp = places[i];
			places[i] = places[rnd];
			places[rnd] = temp;
		}
		for (int i = 0; i < allans.Length; i++)
		{
			allans[i].transform.parent.localPosition = places[i];
			allans[i].collider.enabled = true;
		}
	}

	public void showallrock()
	{
		for (int i = 0; i < allans.Length; i++)
		{
			allans[i].transform.parent.gameObject.SetActive(true);
		}
	}
}

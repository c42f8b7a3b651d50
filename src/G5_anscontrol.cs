/*
 * Lays out, fills and animates up to five answer boards. ansposinit shuffles fifteen grid
 * positions, hides boards past G5_MainGame.ansnum and shrinks the rest to zero. putdatainans fills
 * the right answers first, then the wrong ones, as pictures or labels taken from G5_MainGame's
 * static arrays. allansin grows the boards back, and allansout shrinks the still-open visible ones
 * behind a bomb effect.
 */
using UnityEngine;

[RequireComponent (typeof(AssetBundleManager))]
public class G5_anscontrol : MonoBehaviour {
	public GameObject[] allans;

	public G5_loadassetbundle Assetresource;
	public GameObject[] Bomb;
	GameObject[] allanspri = new GameObject[5];
	int[] numarray = new int[]{0,1,2,3,4};

	Vector3 oriscale = new Vector3(1,1,1);
	Vector3 ZeroScale = new Vector3(0,0,1);
	Vector3 HalfScale = new Vector3(0.4f,0.4f,1);

	Vector3[] Vector3_all = new Vector3[15];
	
	void Start(){
		for (int i = 0; i < 15; i++) {
			// Because 5 and 3 share no factor, i%5 and i%3 give each of the 15 column-row pairs
			// exactly once; for example i = 7 gives x = -300 + 150*2 = 0 and y = -70 + 170*1 =
			// 100.
			Vector3_all[i].x = -300 + 150*(i%5);
			Vector3_all[i].y = -70 + 170 * (i%3);
			Vector3_all[i].z = 500;
		}
	}
	public void putdatainans(){
		// Counts right answers so the wrong ones start on the next free board; with 2 right and 3
		// wrong, boards 0-1 are right and 2-4 wrong.
		int rightans = 0;
		for (int i = 0; i < 5; i++) {
			// Clears all five boards so none keeps the previous round's picture or text.
			allans[i].GetComponent<G5_ansboard>().pic.enabled = false;
			allans[i].GetComponent<G5_ansboard>().Label.text = string.Empty;
		}
		if (G5_MainGame.atype == "P") {
			for (int i = 0; i < G5_MainGame.ansarray.Count; i++) {
				rightans++;
				allans[i].GetComponent<G5_ansboard>().pic.enabled = true;
				allans[i].collider.enabled = true;
				allans[i].GetComponent<G5_ansboard>().rightorwrong = true;
				//ans image
				allans [i].GetComponent<G5_ansboard> ().ansid = (int)G5_MainGame.ans_serial[i];
				string ansname = (string)G5_MainGame.ansarray [i];
				// The texture key is the name up to ".jpg", so "cat.jpg" becomes "cat", matching
				// the keys G5_loadassetbundle registers.
				int indexofquizgon = ansname.IndexOf (".jpg");
				allans [i].GetComponent<G5_ansboard> ().pic.material.SetTexture (0, Assetresource.mResources [ansname.Substring(0,indexofquizgon)] as Texture2D);
			}

			for (int i = 0; i < G5_MainGame.wransarray.Count; i++) {
				allans[i + rightans].GetComponent<G5_ansboard>().pic.enabled = true;
				allans[i+rightans].collider.enabled = true;
				allans[i+rightans].GetComponent<G5_ansboard>().rightorwrong = false;
				//ans image
				allans [i+rightans].GetComponent<G5_ansboard> ().ansid = (int)G5_MainGame.wrans_serial[i];
				string ansname = (string)G5_MainGame.wransarray [i];
				int indexofquizgon = ansname.IndexOf (".jpg");
				allans [i+rightans].GetComponent<G5_ansboard> ().pic.material.SetTexture (0, Assetresource.mResources [ansname.Substring(0,indexofquizgon)] as Texture2D);

			}
		}//text
		else if (G5_MainGame.atype == "T") {
			for (int i = 0; i < G5_MainGame.ansarray.Count; i++) {
				rightans++;
				// Text answers leave the picture disabled by the clearing loop above and only set
				// the label.
				allans[i].collider.enabled = true;
				allans[i].GetComponent<G5_ansboard>().rightorwrong = true;
				allans [i].GetComponent<G5_ansboard> ().ansid = (int)G5_MainGame.ans_serial[i];
				allans[i].GetComponent<G5_ansboard>().Label.text = (string)G5_MainGame.ansarray [i];
			}
			for (int i = 0; i < G5_MainGame.wransarray.Count; i++) {
				allans[i + rightans].collider.enabled = true;
				allans[i+rightans].GetComponent<G5_ansboard>().rightorwrong = false;
				allans [i+rightans].GetComponent<G5_ansboard> ().ansid = (int)G5_MainGame.wrans_serial[i];
				allans[i+rightans].GetComponent<G5_ansboard>().Label.text = (string)G5_MainGame.wransarray [i];
			}
		}
		
	}
	/// <summary>
	/// Fisher–Yates shuffle in place; Random.Range with ints excludes its upper bound, so i + 1
	/// lets a[i] stay put.
	/// </summary>
	private void Shuffle(Vector3[] a)
	{
		// Loops through array
		for (int i = a.Length-1; i > 0; i--)
		{
			// Randomize a number between 0 and i (so that the range decreases each time)
			int rnd = Random.Range(0,i + 1);
			
			// Save the value of the current i, otherwise it'll overright when we swap the values
			Vector3 temp = a[i];
			
			// Swap the new and old values
			a[i] = a[rnd];
			a[rnd] = temp;
		}
	}
	public void visibleblock(int i ,bool tf){
		allans[i].SetActive(tf);
	}

	public void ansposinit(){
		Shuffle (Vector3_all);
		int ans = G5_MainGame.ansnum;
		for (int i = 0; i < 5; i++) {
			allans[i].SetActive(true);
			allans[i].transform.localScale = oriscale;
			allans[i].GetComponent<G5_ansboard>().isover = false;
			if(i>=ans){
				allans[i].SetActive(false);
			}
			else {
				if (G5_MainGame.atype == "T") {
					allans[i].GetComponent<G5_ansboard>().pic.enabled =false;
				}
				allans[i].collider.enabled = true;
				allans[i].transform.position = Vector3_all[i];
				// Starts at zero scale so allansin can grow the board into view.
				allans[i].transform.localScale = ZeroScale;
			}
		}
	}
	public void allansin(){
		for (int i = 0; i < 5; i++) {
			iTween.ScaleTo (allans[i], iTween.Hash("x", 1, "y", 1, "time", 1,"easeType",iTween.EaseType.easeOutElastic));
		}
	}
	public void allansout(){
		for (int i = 0; i < 5; i++) {
			if(allans[i].GetComponent<G5_ansboard>().isover==false && allans[i].activeInHierarchy){
				iTween.ScaleTo (allans[i], iTween.Hash("x", 0, "y", 0, "time", 0.5f));
				Bomb[i].transform.position = allans[i].transform.position;
				Bomb[i].GetComponent<G5_Bombani>().playbomb();
			}
		}
	}
	
}

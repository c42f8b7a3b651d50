/*
 * Shows one of four weapon objects, picked from the shared G1_MainGame.nowweapon value, on a panel
 * that pops in and out by scale tween while the circle pulses without end. Start hides the panel
 * at zero scale. weaponout refreshes the choice and springs the panel open. weaponin shrinks it
 * away.
 */
using UnityEngine;

public class G1_weaponcontrol : MonoBehaviour {

	public GameObject[] weapon;
	public Transform circle;
	Vector3 localv = new Vector3(0.5f,0.5f,1);
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3 (0f,0f,1f);
		startpop ();
		testweapon ();
	}
	
	public void testweapon(){
		// Wraps the index to 0–3, so nowweapon 6 shows weapon[2]. weapon needs at least four
		// entries. A negative value gives a negative remainder, which matches no slot and hides
		// all four.
		int ww = G1_MainGame.nowweapon % 4;
		for(int i = 0;i < 4;i++){
			if(i == ww){
				weapon[i].SetActive(true);
			}else{
				weapon[i].SetActive(false);
			}
		}
	}

	public void weaponout(){
		testweapon ();
		transform.localScale =localv;
		iTween.ScaleTo (gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easeType",iTween.EaseType.easeOutElastic));
	}

	public void weaponin(){
		iTween.ScaleTo (gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easeType",iTween.EaseType.easeOutElastic));
	}

	void startpop(){
		iTween.ScaleTo (circle.gameObject, iTween.Hash ("x", 0.95f,
		                                     "y", 0.95f,
		                                     "time", 0.3f, 
		                                     "loopType",iTween.LoopType.pingPong,// none loop pingpong
		                                     "easeType", iTween.EaseType.linear  //see http://itween.pixelplacement.com/documentation.php
		                                     ));
	}
}

/*
 * Flies one of three light balls along its own waypoint path. Each run puts the ball back at the
 * spot cached in Start and at full scale, then moves it for one second while shrinking it to
 * nothing. When the move ends, iTween calls callmain on this object, which tells G1_MainGame
 * through lightballover.
 */
using UnityEngine;

public class G1_lightball : MonoBehaviour {
	//public data
	public GameObject[] lightballs;
	public Transform[] path1;
	public Transform[] path2;
	public Transform[] path3;
	
	//private data
	private Vector3[] lightballpos=new Vector3[3];
	private Vector3 initscale=new Vector3(1,1,1);
	
	// Use this for initialization
	void Start () {
		// The three start positions are cached once so that every later run can begin from the
		// same place after a ball has flown off.
		for(int i=0;i<3;i++){
			lightballpos[i]=lightballs[i].transform.position;
		}
	}
	
	//public method
	public void movelight(int i){
		// Values 0 and 1 pick their own ball and path; any other value uses ball 2 with path3.
		if(i==0){
			lightballs[0].SetActive(true);
			lightballs[0].transform.localScale=initscale;
			lightballs[0].transform.position=lightballpos[0];
			iTween.MoveTo(lightballs[0],iTween.Hash("path",path1,"time",1,
												"easeType",iTween.EaseType.easeOutQuad,
			                                    "oncomplete","callmain","oncompletetarget",gameObject
												));
			
			// The scale runs over the same second as the move, so the ball reaches zero size as it
			// arrives.
			iTween.ScaleTo(lightballs[0],iTween.Hash("x",0,"y",0,
					                     				"time",1,
														"easeType",iTween.EaseType.easeInBack
														));
		}else if(i==1){
			lightballs[1].SetActive(true);
			lightballs[1].transform.localScale=initscale;
			lightballs[1].transform.position=lightballpos[1];
			iTween.MoveTo(lightballs[1],iTween.Hash("path",path2,"time",1,
			                                    "easeType",iTween.EaseType.easeOutQuad,
			                                    "oncomplete","callmain","oncompletetarget",gameObject
			                                    ));
			
			iTween.ScaleTo(lightballs[1],iTween.Hash("x",0,"y",0,
					                     				"time",1,
														"easeType",iTween.EaseType.easeInBack
														));
		}else{
			lightballs[2].SetActive(true);
			lightballs[2].transform.localScale=initscale;
			lightballs[2].transform.position=lightballpos[2];
			iTween.MoveTo(lightballs[2],iTween.Hash("path",path3,"time",1,
			                                    "easeType",iTween.EaseType.easeOutQuad,
			                                    "oncomplete","callmain","oncompletetarget",gameObject
			                                    ));
			
			iTween.ScaleTo(lightballs[2],iTween.Hash("x",0,"y",0,
					                     				"time",1,
														"easeType",iTween.EaseType.easeInBack
														));
		}
	}
	//private method
	private void callmain(){
		G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().lightballover();
	}
}

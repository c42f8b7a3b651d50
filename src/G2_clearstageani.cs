/*
 * Plays the stage-clear clip from the UI LWF data when startani is called. When the clip reaches
 * its last frame it is detached and G2_MainGame.startnextstage is called, so the next stage begins
 * only after the animation has finished.
 */
using UnityEngine;
using LWF;
 
public class G2_clearstageani : LWFObject {
	 
	
	// Use this for initialization
	void Awake() {
		LWFObject.SetLoader(null, null, null);
		Load ("FreeGames/UI_unity/UI_unity", 
		      "FreeGames/UI_unity/", 
		      string.Empty, 
		      0.0f, 
		      1.0f, 
		      0, 
		      null, 
		      true, 
		      null, 
		      null, 
		      null, 
		      null, 
		      null, 
		      null);
	}
	

	public void startani(){
		lwf.rootMovie.AttachMovie("UI_clearstage","UI_clearstage", -1, false, null, null, null, testclear, null, null);
	}
	private void  testclear(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);

			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().startnextstage();
		}
	}
	 
}

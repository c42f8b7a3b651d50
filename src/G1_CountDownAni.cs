/*
 * Plays the countdown movie: playcountdown attaches it held on frame 0, gogo starts it, and the
 * last frame detaches it and calls hidequesend.
 */
using UnityEngine;

public class G1_CountDownAni : LWFObject {

	LWF.Movie countdown;
	// Use this for initialization
	void Awake () {
		SetLoader(null,null,null);
		
		Load(
			"FreeGames/Fakecount/Fakecount",
			"FreeGames/Fakecount/",
			"",0, 1,
			0, null, true, null, null,null,null,null,
			null);
	}
	
	public void playcountdown(){
		countdown=lwf.rootMovie.AttachMovie("UI_countdown", "UI_countdown", -1, false, null,null,null, testcount);
		countdown.GotoAndStop(0);
	}
	public void gogo(){
		// Requires playcountdown to have run first, since countdown is only set there.
		countdown.GotoAndPlay(1);
	}
	void testcount(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().hidequesend();
		}
	}
}

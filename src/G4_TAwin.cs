/*
 * Loads an LWF animation on Awake. tawin attaches the "TA_win" movie, and once it reaches its last
 * frame the movie is detached and the main game's gobacktolobby runs.
 */
using UnityEngine;
using LWF;
public class G4_TAwin : LWFObject {
	
	
	// Use this for initialization
	void Awake () {
		SetLoader(null, null, null);
		
		Load("FreeGames/TA_unity/TA_unity",
		     "FreeGames/TA_unity/",
		     "",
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

	public void tawin()
	{
		// The lambda routes to testend, which acts only once currentFrame equals totalFrames.
		lwf.rootMovie.AttachMovie("TA_win", "TA_win", -1, false, null, null, null, (Movie movie) => {
			testend(movie);
		}, null ,null);
	}
	
	void testend(Movie movie)
	{
		
		if(movie.currentFrame==movie.totalFrames)
		{
			movie.Stop();
			movie.GotoAndStop(movie.totalFrames-1);
			lwf.rootMovie.DetachMovie(movie);
			// Reaches the main game through the static Maingameobject.
			G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().gobacktolobby();
		}
	}
	
}

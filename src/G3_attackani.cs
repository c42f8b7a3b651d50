/*
 * Plays the Boss_atkhand movie from the BO LWF data and, when it finishes, detaches it and reports
 * back to G3_MainGame.
 */
using UnityEngine;
using LWF;
public class G3_attackani : LWFObject {
	// Use this for initialization

	void Awake () {
       LWFObject.SetLoader(null, null, null);
       Load("FreeGames/BO_unity/BO_unity", "FreeGames/BO_unity/");
	}
	
    public void atkscreen()
    {
        this.lwf.rootMovie.AttachMovie("Boss_atkhand", "Boss_atkhand", -1, false, null, null, null, testatk, null, null);
    
    }
    void testatk(Movie movie)
    {

        if (movie.currentFrame == movie.totalFrames)
        {
            this.lwf.rootMovie.DetachMovie(movie);
            // handhitend runs before closemask, once per finished movie.
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().handhitend();
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().closemask();
        }

    
    }
}

/*
 * Plays the win animation and, when it reaches its last frame, stops it, removes it and sends the
 * player back to the lobby through the main game.
 */
using UnityEngine;
using LWF;
public class G6_TAwin : LWFObject 
{
    public G6_TAwin()
		: base()
	{
	}
	
	void Start ()
	{
        // Null loaders are passed first, so this load does not go through the asset-bundle
        // loaders.
        LWFObject.SetLoader(null, null, null);
	    Load("FreeGames/TA_unity/TA_unity", "FreeGames/TA_unity/");

	}

    public void tawin()
    {
        lwf.rootMovie.AttachMovie("TA_win", "TA_win", -1, 
            gotoAndStopCallback: testend);
    }

    /*void testend 
     * 
     * test ani's frame is over or not
     * 
     */
    void testend(LWF.Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            // Holds the clip one frame before the end, detaches it, then hands off to
            // gobacktolobby, which posts results.
            movie.Stop();
            movie.GotoAndStop(movie.totalFrames - 1);
            lwf.rootMovie.DetachMovie(movie);
            G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().gobacktolobby();
        }
    }
}

/*
 * Plays a win or lose movie from the TA LWF data and, once it ends, returns to the lobby through
 * G3_MainGame; both handlers act only when currentFrame equals totalFrames.
 */
using UnityEngine;
using LWF;
public class G3_Taiani : LWFObject {
	// Use this for initialization

    void Awake()
    {
        // Static call made right before Load, as each LWFObject subclass here does, so the loader
        // hooks are null for this object's Load.
        LWFObject.SetLoader(null, null, null);
        Load("FreeGames/TA_unity/TA_unity", "FreeGames/TA_unity/");
    }

    public void tawin()
    {
        this.lwf.rootMovie.AttachMovie("TA_win", "TA_win", -1, false, null, null, null, testwin, null, null);
      
    }
    public void talose()
    {
        this.lwf.rootMovie.AttachMovie("TA_lose", "TA_lose", -1, false, null, null, null, testlose, null, null);

    }
    void testwin(Movie movie)
    {

        if (movie.currentFrame == movie.totalFrames)
        {
            // Stops playback and parks the movie one frame before its end, then detaches it before
            // leaving for the lobby; testlose repeats these steps.
            movie.Stop();
            movie.GotoAndStop(movie.totalFrames - 1);
            this.lwf.rootMovie.DetachMovie(movie);
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().gobacktolobby();

        }
    }
    void testlose(Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            movie.Stop();
            movie.GotoAndStop(movie.totalFrames - 1);
            this.lwf.rootMovie.DetachMovie(movie);
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().gobacktolobby();

        }
    }

}

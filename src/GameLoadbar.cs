/*
 * Drives an LWF loading animation. Start loads the movie, attaches the bar, the jumping figure and
 * the text, and stops the bar and figure. goframe steps both to a given frame until frame 100,
 * after which the figure plays on from 101. When the figure's last frame comes, testbearrun sends
 * functionname to sendobject and destroys the parent object.
 */
using UnityEngine;

public class GameLoadbar : LWFObject
{
    LWF.Movie loadingbar;
    LWF.Movie loadingbear;
    LWF.Movie loadingtxt;
    public GameObject sendobject;
    public string functionname;
    public UILabel FirstTimeLabel;
    private bool isgoing = true;

	// Use this for initialization
	void Start () 
    {
        FirstTimeLabel.gameObject.SetActive(false);
        LWFObject.SetLoader(null, null, null);

        Load("FreeGames/loading/loading", "FreeGames/loading/", "", 0, 1,
       0, null, // rendering camera
		/* Use World Camera  */ true,
             null);
        loadingbar = lwf.rootMovie.AttachMovie("loading_Bar", "loading_Bar");
        loadingbear = lwf.rootMovie.AttachMovie("loading_tajump", "loading_tajump", 2, false, null, null, null, testbearrun);
        loadingtxt = lwf.rootMovie.AttachMovie("loading_word", "loading_word", 1);
        loadingtxt.y -= 50;

        loadingbear.Stop();
        loadingbar.Stop();
	}

    public void goframe(int frame)
    {
        if(isgoing)
        {
            loadingbar.GotoAndStop(frame);
            loadingbear.GotoAndStop(frame);
            if(frame==100)
            {
                // Clearing isgoing means later calls no longer pull the figure back while it plays
                // past 100.
                isgoing = false;
                loadingbear.GotoAndPlay(101);
            }
        }
    }
    /// <summary>
    /// Given to AttachMovie for the figure; acts only when the movie stands on its last frame.
    /// </summary>
    void testbearrun(LWF.Movie movie)
    {
        if(movie.currentFrame == movie.totalFrames)
        {
            movie.GotoAndStop(movie.totalFrames - 1);
            sendobject.SendMessage(functionname);
            // Destroys the whole loading bar once the message has been sent.
            Destroy(transform.parent.gameObject);

        }
    }

    public void ControlFirstTimeLabel(bool Con)
    {
        FirstTimeLabel.gameObject.SetActive(Con);
    }
	
}

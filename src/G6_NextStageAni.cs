/*
 * Plays the stage-clear UI animation once and, on its last frame, removes the clip and starts the
 * next stage in the main game.
 */
using UnityEngine;
using LWF;
public class G6_NextStageAni : LWFObject 
{    
    public G6_NextStageAni()
        : base()
    {
    }

    void Start()
    {
        Load("FreeGames/UI_unity/UI_unity", "FreeGames/UI_unity/");

    }

    
    public void startani()
    {
        // Depth -1 keeps this clip apart from the 0 to 8 depths that the state classes clear.
        lwf.rootMovie.AttachMovie("UI_clearstage", "UI_clearstage", -1,
            gotoAndStopCallback: testclear);

    }

    
    /*void testclear 
     * 
     * test ani's frame is over or not
     * 
     */
    void testclear(LWF.Movie movie)
    {
        // Detaching at the end lets startani attach a fresh clip for the next clear.
        if (movie.currentFrame == movie.totalFrames)
        {
            lwf.rootMovie.DetachMovie(movie);
            G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().StartNextStage();
        }
    }
}

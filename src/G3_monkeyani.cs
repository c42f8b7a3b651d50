/*
 * Plays the boss monkey's LWF animations. Awake loads the GM_unity asset. Each public method first
 * detaches whatever sits at depths 0 to 8, then attaches one named clip at its own depth. Some
 * clips get a per-frame handler that acts on the last frame: it loops the clip, removes it, or
 * chains into the next clip. The throw-rock chain also tells G3_MainGame the throw is over,
 * passing this object's parent.
 */
using UnityEngine;
using LWF;

public class G3_monkeyani : LWFObject
{
    //三只猴子动画
    //定义各种动画
    private const int GM_flyout = 0;
    private const int GM_wrongfall = 1;
    private const int GM_throwrock = 2;
    private const int GM_rightfall = 3;
    private const int GM_gosmoke = 4;

    void Awake()
    {
        LWFObject.SetLoader(null, null, null);
        base.Load("FreeGames/GM_unity/GM_unity",
                 "FreeGames/GM_unity/",
                string.Empty,
                0f,
                1f,
                0,
                null,
                true,
                null, null, null, null, null, null);


     }

    public void monkeyflyout()
    {
        clearall();

        lwf.rootMovie.AttachMovie("GM_Boss_flyout", 
            "GM_Boss_flyout", 
            GM_flyout, 
            false,
            null, null, null, testfly, null, null);
    }

    /// <summary>
    /// Runs each frame of the fly-out clip. On the last frame it jumps back to frame 13 (3 * 4 +
    /// 1), so the part from there on keeps repeating.
    /// </summary>
    private void testfly(LWF.Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            movie.GotoAndPlay(3 * 4 + 1);
        }
    }

    public void monkeywrongfall()
    {
        clearall();

        lwf.rootMovie.AttachMovie("GM_Boss_wrong", 
            "GM_Boss_wrong", 
            GM_wrongfall, 
            false,
            null, null, null, null, null, null);

    }

    public void monkeythrowrock()
    {

        clearall();

        lwf.rootMovie.AttachMovie("GM_Boss_throwrock", 
            "GM_Boss_throwrock", 
            GM_throwrock, false,
             null, null, null, testthrowrock, null, null);
    }

    private void testthrowrock(LWF.Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            // Removes the finished throw clip before attaching the right-and-fall clip at depth 3,
            // so only one of the two is shown.
            lwf.rootMovie.DetachMovie(movie);
            lwf.rootMovie.AttachMovie("GM_Boss_rightandfall", 
                "GM_Boss_rightandfallk", 
                GM_rightfall, 
                false,
                null, null, null, null, null, null);
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().rockatkend(transform.parent.gameObject);
        }
    }

    public void gosmoke()
    {
        clearall(); 

        lwf.rootMovie.AttachMovie("GM_Boss_smoke", 
            "GM_Boss_smoke", 
            GM_gosmoke, 
            false,
            null, null, null, testsmoke, null, null);
    }

    private void testsmoke(LWF.Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            lwf.rootMovie.DetachMovie(movie);
        }
    }

    void clearall()
    {
        for (int i = 0; i < 9; i++)
        {
            lwf.rootMovie.DetachMovie(i);
        } 

    }




}

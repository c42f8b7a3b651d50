/*
 * Drives the animation clips of one monkey character on an LWF stage loaded in Awake. Each clip is
 * attached to the root movie at a fixed depth, and a handler passed to AttachMovie checks the
 * clip's current frame to chain it into the next one. The chains are attack to idle, door-out to
 * idle, panic to idle, and jump-out to happy to a run off screen. cleanallmovie detaches depths 0
 * to 6, and each sequence that calls it starts from an empty stage. Attack clips call back into
 * the G1_MainGame instance stored in G1_MainGame.Maingameobject to start the full-screen attack.
 */
using UnityEngine;
using System;
using LWF;

public class G1_Gmani : LWFObject {
    private const int GMout_dep = 0;
    private const int GMidle_dep = 1;
    private const int GMpanic_dep = 2;
    private const int GMjumpout_dep = 3;
    private const int GMhappy_dep = 4;
    private const int GMrunaway_dep = 5;
    private const int GMattack_dep = 6;
    private Vector3 gmleft = new Vector3 (-1f, 1f, 1f);
    private Vector3 gmright = new Vector3 (1f, 1f, 1f);
    /// <summary>
    /// Start position captured in Awake; gminit moves the character back here between stages.
    /// </summary>
    private Vector3 posinit;

    // Use this for initialization
    void Awake () {
        SetLoader (
            null, //full path to the file in String
            null, //Texture2D in Texture2D format
            null);
        // Read before Load so the stored value is the scene's start position.
        posinit = transform.position;
        Load("FreeGames/GM_unity/GM_unity", "FreeGames/GM_unity/", string.Empty, 0f, 1.0f, 0,null, true, null, null, null);
    }

    public void GMattack (int nowweapon)
    {
        // Clears every depth first so only the attack clip plays; endattack later replaces it with
        // idle.
        cleanallmovie ();
        // The weapon index cycles through four clips by remainder, for example nowweapon 5 gives 1
        // and picks GM_throwcake.
        if (nowweapon % 4 == 0) {
            lwf.rootMovie.AttachMovie ("GM_bottle", "GM_bottle", GMattack_dep, false, null, null, null, endattack);
        } else if (nowweapon % 4 == 1) {
            lwf.rootMovie.AttachMovie ("GM_throwcake", "GM_throwcake", GMattack_dep, false, null, null, null, endattack);
        } else if (nowweapon % 4 == 2) {
            lwf.rootMovie.AttachMovie ("GM_watergun", "GM_watergun", GMattack_dep, false, null, null, null, endattack);
        } else {
            lwf.rootMovie.AttachMovie ("GM_openwater", "GM_openwater", GMattack_dep, false, null, null, null, endattack);
        }
    }

    //when movie finish
    private void endattack (Movie movie)
    {
        // Each clip fires the full-screen attack at its own fixed frame, so timing changes in a
        // clip need this frame updated too.
        if (movie.name == "GM_bottle" && movie.currentFrame == 37) {
            G1_MainGame.Maingameobject.GetComponent <G1_MainGame> ().playfullscreenatk ();
        }
        if (movie.name == "GM_throwcake" && movie.currentFrame == 37) {
            G1_MainGame.Maingameobject.GetComponent <G1_MainGame> ().playfullscreenatk ();
        }
        if (movie.name == "GM_watergun" && movie.currentFrame == 30) {
            G1_MainGame.Maingameobject.GetComponent <G1_MainGame> ().playfullscreenatk ();
        }
        if (movie.name == "GM_openwater" && movie.currentFrame == 44) {
            G1_MainGame.Maingameobject.GetComponent <G1_MainGame> ().playfullscreenatk ();
        }
        // On the clip's last frame the attack is swapped for idle.
        if (movie.currentFrame == movie.totalFrames) {
            lwf.rootMovie.DetachMovie (movie);
            lwf.rootMovie.AttachMovie ("GM_idle", "GM_idle", GMidle_dep, false);
        }
    }

    //out
    public void Playoutdoorani ()
    {
        // The object is hidden before the clip is attached, and testload turns it back on when LWF
        // calls that handler.
        gameObject.SetActive (false);
        lwf.rootMovie.AttachMovie ("GM_out", "GM_out", GMrunaway_dep, false, null, testload, null, testoutdoor);
    }
    private void testload (Movie movie)
    {
        gameObject.SetActive (true);
    }

    //happy
    public void Playhappyani ()
    {
        cleanallmovie ();
        lwf.rootMovie.AttachMovie ("GM_jumpout", "GM_jumpout", GMjumpout_dep, false, null, null, null, testjumpout);
    }
    private void testjumpout (Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames) {
            lwf.rootMovie.DetachMovie (movie);
            lwf.rootMovie.AttachMovie ("GM_happy", "GM_happy", GMhappy_dep, false, null, null, null, testhappy);
        }
    }
    private void testhappy (Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames) {
            lwf.rootMovie.DetachMovie (movie);
            lwf.rootMovie.AttachMovie ("GM_runaway", "GM_runaway", GMrunaway_dep, false);
            //move action
            if (transform.position.x > 0) {
                transform.localScale = gmleft;
                // iTween calls clearrun with the attach name "GM_runaway" when the move ends.
                iTween.MoveTo (gameObject, iTween.Hash ("x", -800, "time", 1, "easeType", iTween.EaseType.linear, "oncomplete", "clearrun", "oncompletetarge", gameObject, "oncompleteparams", "GM_runaway"));
            } else {
                transform.localScale = gmright;
                iTween.MoveTo (gameObject, iTween.Hash ("x", 800, "time", 1, "easeType", iTween.EaseType.linear, "oncomplete", "clearrun", "oncompletetarge", gameObject, "oncompleteparams", "GM_runaway"));
            }
        }
    }
    private void clearrun (string movie)
    {
        // Detaches by attach name, which matches the string passed as oncompleteparams.
        lwf.rootMovie.DetachMovie (movie);
        cleanallmovie ();
    }

    //outdoor
    private void testoutdoor (Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames) {
            lwf.rootMovie.DetachMovie (movie.attachName);
            lwf.rootMovie.AttachMovie ("GM_idle", "GM_idle", GMidle_dep, false);
        }
    }

    //panic
    private void testpanic (Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames) {
            lwf.rootMovie.DetachMovie (movie.name);
            lwf.rootMovie.AttachMovie ("GM_idle", "GM_idle", GMidle_dep, false);
        }
    }
    private void gopanic ()
    {
        // Only an idle character can panic.
        if (lwf.rootMovie.SearchAttachedMovie ("GM_idle") == null) {
        } else {
            // Random.Range with ints excludes the upper bound, so i is 0 to 9 and only 9 passes: a
            // one in ten chance per check.
            int i = UnityEngine.Random.Range (0, 10);
            if (i > 8) {
                lwf.rootMovie.DetachMovie (GMidle_dep);
                lwf.rootMovie.AttachMovie ("GM_panic", "GM_panic", GMpanic_dep, false, null, null, null, testpanic);
            }
        }
        // A MoveTo with only a time acts as a three-second timer that calls gopanic again, so the
        // checks repeat until stoptween or gminit stops the tweens.
        iTween.MoveTo (gameObject, iTween.Hash ("time", 3, "oncomplete", "gopanic", "oncompletetarge", gameObject));
    }

    private void cleanallmovie ()
    {
        // Depths 0 to 6 cover every depth constant above.
        for (int i = 0; i < 7; i++) {
            lwf.rootMovie.DetachMovie (i);
        }
    }
    public void stoptween ()
    {
        iTween.Stop (gameObject);
    }
    /// <summary>
    /// Resets for a new stage: clips removed, pending tweens and timers stopped, position restored
    /// and object shown.
    /// </summary>
    public void gminit ()
    {
        cleanallmovie ();
        iTween.Stop (gameObject);
        transform.position = posinit;
        gameObject.SetActive (true);
    }
}

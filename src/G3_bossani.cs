/*
 * Drives the boss animation states on one LWF root movie: entrance, idle, attack, getting hit, win
 * and defeat. Every state method except bosscomein first calls cleanall, then attaches its movie
 * at that state's depth constant, so one boss movie shows at a time. Finish handlers act on the
 * last frame and either fall back to idle or call G3_MainGame, and the idle variant is picked from
 * the health held in boscon.
 */
using UnityEngine;
using LWF;

public class G3_bossani : LWFObject {
    public int bossblood = 1000;
	// Use this for initialization
    const int Boss_out = 0;
    const int Boss_idle = 1;
    const int Boss_hit = 2;
    const int Boss_hithand = 3;
    const int Boss_gethit = 4;
    const int Boss_end = 5;
    const int Boss_lala = 6;
    /// <summary>
    /// Latch so testbosswin reports the end once; nothing in this class resets it.
    /// </summary>
    bool isover = false;
    public G3_UIcon boscon;
	void Awake () {
       LWFObject.SetLoader(null, null, null);
       Load("FreeGames/BO_unity/BO_unity", "FreeGames/BO_unity/");
	}
	
    public void bosscomein()
    {
        this.lwf.rootMovie.AttachMovie("Boss_out", "Boss_out", Boss_out, false, null, null, null, testbossout, null, null);
    
    }

    void testbossout(Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            // Entrance is swapped for plain idle at the Boss_idle depth without cleanall.
            this.lwf.rootMovie.DetachMovie(movie);
            this.lwf.rootMovie.AttachMovie("Boss_idle", "Boss_idle", Boss_idle, false, null, null, null, null, null, null);
        
        }
    }
    public void bossidle()
    {
        cleanall();
        // Thresholds read G3_UIcon health, which starts at 1500 and drops by 100: 1400 gives plain
        // idle, 1200 hurtlow, 800 hurtmid, 500 or less hurthigh.
        if (boscon.bossblood < 600)
        {
            this.lwf.rootMovie.AttachMovie("Boss_idlehurthigh", "Boss_idlehurthigh", Boss_idle, false, null, null, null, null, null, null);
        }
        else if(boscon.bossblood<900){
             this.lwf.rootMovie.AttachMovie("Boss_idlehurtmid", "Boss_idlehurtmid", Boss_idle, false, null, null, null, null, null, null);
        }
        else if(boscon.bossblood<1300){
             this.lwf.rootMovie.AttachMovie("Boss_idlehurtlow", "Boss_idlehurtlow", Boss_idle, false, null, null, null, null, null, null);
        }
        else
        {
            this.lwf.rootMovie.AttachMovie("Boss_idle", "Boss_idle", Boss_idle, false, null, null, null, null, null, null);
        }
    
    }
    public void bosshit()
    {
        cleanall();
        this.lwf.rootMovie.AttachMovie("Boss_atk", "Boss_atk", Boss_hit, false, null, null, null, testhit, null, null);
    }
    void testhit(Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            // Stopped, then bossidle's cleanall removes it from depth 2 and attaches idle before
            // G3_MainGame hears the attack ended.
            movie.Stop();
            bossidle();
           G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().bosshitend();
        }
    
    }
    public void gethit()
    {
        cleanall();
        this.lwf.rootMovie.AttachMovie("Boss_getatk", "Boss_getatk", Boss_gethit, false, null, null, null, testgethit, null, null);
    }
    void testgethit(Movie movie)
    {

        if (movie.currentFrame == movie.totalFrames)
        {
            this.lwf.rootMovie.DetachMovie(movie);
            bossidle();
        }
    
    
    }
    public void bosswin()
    {
        cleanall();

        this.lwf.rootMovie.AttachMovie("Boss_win", "Boss_win", Boss_end, false, null, null, null, testbosswin, null, null);
    
    }
    public void bosslose()
    {
        cleanall();

        this.lwf.rootMovie.AttachMovie("Boss_disapper", "Boss_disapper", Boss_end, false, null, null, null, testbosslose, null, null);

    }

    void testbosswin(Movie movie)
    {
        // The win movie stays attached, so without the latch bossendover could be called again.
        if (movie.currentFrame == movie.totalFrames&&isover==false)
        {
            isover = true;
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().bossendover();
        }
    }
    void testbosslose(Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {

            this.lwf.rootMovie.DetachMovie(movie);
            G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().bossendover();
        }
    }

    void cleanall()
    {

        // Covers every depth constant above (0–6), so any state's movie is gone before the next is
        // attached.
        for (int i = 0; i < 9; i++)
        {
            this.lwf.rootMovie.DetachMovie(i);
        }
    }
}

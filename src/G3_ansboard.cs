/*
 * Loads the GM LWF data and, on each getsmoke call, plays a new GM_Boss_smoke movie and detaches
 * it once it reaches its last frame.
 */
using UnityEngine;
using LWF;
public class G3_ansboard : LWFObject {
    
    public Renderer pic;
    public int boardid;
    public bool rightorwrong;
    public GameObject picall;
	public int ansid;
	public G3_monkeyani thismon;
	public GameObject wrongpic;
    public UILabel Anstext;
	// Use this for initialization

	void Awake () {
       LWFObject.SetLoader(null, null, null);
       Load("FreeGames/GM_unity/GM_unity", "FreeGames/GM_unity/");
	}

	
    public void getsmoke()
    {

        this.lwf.rootMovie.AttachMovie("GM_Boss_smoke", "GM_Boss_smoke", -1, false, null, null, null, testsmoke, null, null);
    }
    void testsmoke(Movie movie) {
        if (movie.currentFrame == movie.totalFrames)
        {
            this.lwf.rootMovie.DetachMovie(movie);
        }
    
    }

}

/*
 * Loads the UI_unity LWF asset on Awake; playbana attaches the banana movie and testbanover
 * detaches it once it reaches its last frame.
 */
using UnityEngine;

public class G1_Banani : LWFObject {
	//=============顯示香蕉=============
	void Awake () {

		SetLoader(null,null,null);
		
		Load(
			"FreeGames/UI_unity/UI_unity",
			"FreeGames/UI_unity/",
			"",0, 1,
			0, null, true, null, null,null,null,null,
			null);
	}
	public void playbana(){
		lwf.rootMovie.AttachMovie("Valley_UI_bananaplus", "Valley_UI_bananaplus", -1, false, null,null,null, testbanover);
	}
	void testbanover(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
		}
	}
}

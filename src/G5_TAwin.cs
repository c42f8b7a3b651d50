/*
 * Loads an LWF animation set and plays its TA_win movie; once that movie reaches its last frame,
 * it is removed and the game returns to the lobby.
 */
using UnityEngine;
using LWF;

public class G5_TAwin : LWFObject {
	void Awake(){
		LWFObject.SetLoader(null, null,null);
		Load ("FreeGames/TA_unity/TA_unity", "FreeGames/TA_unity/");
	}
	public void tawin(){
		lwf.rootMovie.AttachMovie("TA_win","TA_win",-1,false,null,null,null,testend,null,null);
	}
	void testend(Movie movie){
		if (movie.currentFrame == movie.totalFrames) {
			movie.Stop();
			movie.GotoAndStop (movie.totalFrames-1);
			lwf.rootMovie.DetachMovie(movie);
			G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().gobacktolobby();
		}
	}
}

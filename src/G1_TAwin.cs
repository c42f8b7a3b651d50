/*
 * Loads the TA LWF asset. tawin attaches the win movie, and its callback, on reaching the last
 * frame, stops the movie one frame earlier and returns the main game to the lobby.
 */
using UnityEngine;

public class G1_TAwin : LWFObject {
	//public data
	
	//private data
	
	void Awake(){
		SetLoader();
		
		Load("FreeGames/TA_unity/TA_unity");
	}

	//public method
	public void tawin(){
		lwf.rootMovie.AttachMovie("TA_win","TA_win",-1,false,null,null,null,testend);
	}
	
	void testend(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			movie.Stop();
			movie.GotoAndStop(movie.totalFrames-1);
			G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().gobacktolobby();
		}
	}
	//private method
}

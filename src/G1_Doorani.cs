/*
 * Holds one door's LWF animations at depth 0. Awake shows the opening movie stopped, and dooropen
 * replays it and chains into doorclose through enddooropen. The closing movie stops on its last
 * frame and stays attached.
 */
using UnityEngine;


public class G1_Doorani : LWFObject {

	LWF.Movie doorani;
	void Awake () {
		SetLoader(null,null,null);
		
		Load(
			"FreeGames/UI_unity/UI_unity",
			"FreeGames/UI_unity/",
			"",0, 1,
			0, null, true, null, null,null,null,null,
			null);
		doorani=lwf.rootMovie.AttachMovie("Valley_dooropen", "Valley_dooropen", 0, false, null,null,null, endFrameCallback);
		doorani.Stop();
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	public  void dooropen(){
		doorani=lwf.rootMovie.AttachMovie("Valley_dooropen", "Valley_dooropen", 0, false, null,null,enddooropen, endFrameCallback);
	}
	public  void doorclose(){
		lwf.rootMovie.AttachMovie("Valley_doorclose", "Valley_doorclose", 0, false, null,null,null, endclosedoor);
		
	}
	/// <summary>
	/// Detaches by depth 0 rather than by the movie, removing whatever occupies the door's single
	/// depth.
	/// </summary>
	void endFrameCallback(LWF.Movie movie) {
		if(movie.currentFrame==movie.totalFrames){
			movie.Stop();
			lwf.rootMovie.DetachMovie(0);
		}
		
		
		
	}
	void endclosedoor(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			movie.Stop();
		}
	}
	void enddooropen(LWF.Movie Movie){
		doorclose();
	}
}

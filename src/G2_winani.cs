/*
 * Loads the TA_unity LWF data. playwin attaches the TA_win movie with testwin as a callback. When
 * the movie reaches its last frame, it is stopped and detached, then the quiz result is posted or
 * the game returns to the lobby.
 */
using UnityEngine;
using LWF;

public class G2_winani : LWFObject {
	
	void Awake ()
	{
		LWFObject.SetLoader(null, null, null);
		Load("FreeGames/TA_unity/TA_unity","FreeGames/TA_unity/",string.Empty,0f,1f,0,null,true,null,null,null,null,null,null);
	}
	
	public void playwin ()
	{
		Movie ani = lwf.rootMovie;
		System.Action<Movie> act = new System.Action<Movie>(testwin);
		ani.AttachMovie("TA_win","TA_win",-1,false,null,null,null,act,null,null);
	}
	
	void testwin (Movie movie)
	{
		if(movie.currentFrame == movie.totalFrames){
			movie.Stop();
			lwf.rootMovie.DetachMovie(movie);
			// In quiz mode the result is sent instead of returning straight to the lobby.
			if (QuizSaveData.IsPlayingQuiz) {
				G2_MainGame.Maingameobject.GetComponent<QuizSendData>().postdata();
			}
			else {
				G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().gobacktolobby();			
			}
		}
	}
}

/*
 * Plays a character's animation on one LWF stage, one clip at a time. Each public method first
 * clears depths 0–8 with cleanall and then attaches a named clip at a fixed depth. The callback
 * passed to AttachMovie acts once the clip reaches its last frame. At that point it detaches the
 * clip and chains to the next one, freezes the clip on its end frame, or calls into G2_MainGame
 * (gofly, teststageover, bearreborn, closemask, playoverani) so the game moves on. Awake loads the
 * LWF data before any clip is attached, and Start opens with the "ya" clip, which leads into the
 * held ready pose.
 */
using UnityEngine;
using LWF;

public class G2_TAani : LWFObject {
	
	/// <summary>
	/// Depth slots for the clips, valued 0 to 8; cleanall loops over exactly this range, so a clip
	/// attached at any of them is removed by the next public call.
	/// </summary>
	private const int TA_readytojump2 = 0;
	private const int TA_ya = 1;
	private const int TA_readytojump = 2;
	private const int TA_jump = 3;
	private const int TA_ansright  = 4;
	private const int TA_waitontree1  = 5;
	private const int TA_wronganddrop  = 6;
	private const int TA_shake  = 7;
	private const int TA_goaway  = 8;
	
	/// <summary>
	/// Used only by TAwronganddrop to play the fall sound; it is assigned from outside this class.
	/// </summary>
	public G2_soundcontrol Soundcon;
	
	// Use this for initialization
	void Awake() {
		LWFObject.SetLoader(null, null, null);
		Load ("FreeGames/fly_unity/fly_unity", 
		       "FreeGames/fly_unity/", 
		       string.Empty, 
		       0.0f, 
		       1.0f, 
		       0, 
		       null, 
		       true, 
		       null, 
		       null, 
		       null, 
		       null, 
		       null, 
		       null);
	}
	void Start () {
		// Start runs after Awake, so lwf is already loaded when this first clip is attached.
		TAya ();
	}
	public void TAya(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_ya","Hollow_TA_ya", TA_ya, false, null, null, null, testya, null, null);
	}
	/// <summary>
	/// This callback can run many times; it acts only on the call where currentFrame equals
	/// totalFrames, then hands over to the ready pose.
	/// </summary>
	private void  testya(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			TAreadyjump2();
		}
	}
	public void TAreadyjump2(){
		cleanall();
		LWF.Movie s = lwf.rootMovie.AttachMovie("Hollow_TA_readyjump2","Hollow_TA_readyjump2", TA_readytojump2, false, null, null,null, null, null, null);
		// Stopped at once, so the ready pose stays still until another method replaces it.
		s.Stop();
	}
	public void TAreadyjump(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_readyjump","Hollow_TA_readyjump", TA_readytojump, false, null, null, null, testreadyjump, null, null);
	}
	private void  testreadyjump(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			// gofly is called only after the wind-up clip has played through, so the flight starts
			// after it.
			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().gofly();
		}
	}
	
	public void TAjumpshort(){
		
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_jump1","Hollow_TA_jump1", TA_jump, false, null, null, null, testjump, null, null);
		
	}
	public void TAjumpmid(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_jump2","Hollow_TA_jump2", TA_jump, false, null, null, null, testjump, null, null);
	}
	public void TAjumplong(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_jump3","Hollow_TA_jump3", TA_jump, false, null, null, null, testjump, null, null);
	}
	/// <summary>
	/// Shared by the three jump clips: they are stopped on their last frame rather than detached,
	/// so the landing pose stays on screen until the next call clears it.
	/// </summary>
	private void  testjump(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			movie.Stop();
		}
	}
	
	
	
	public void TAansright(){
		cleanall();
		// Attached at TA_waitontree1's depth, while TAwaitontree uses TA_ansright's; both lie
		// within 0–8, so cleanall still removes them.
		lwf.rootMovie.AttachMovie("Hollow_TA_ansright","Hollow_TA_ansright", TA_waitontree1, false, null, null, null, testright, null, null);
	}
	private void  testright(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			// The waiting pose is put up first, and only then is G2_MainGame asked whether the
			// stage is over.
			TAwaitontree();	
			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().teststageover();
		}
	}
	
	/// <summary>
	/// Plays the same clip as TAansright, but its callback only moves to the waiting pose and does
	/// not call teststageover.
	/// </summary>
	public void TAendright(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_ansright","Hollow_TA_ansright", TA_waitontree1, false, null, null, null, testendright, null, null);
	}
	private void  testendright(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			TAwaitontree();	
		}
	}
	
	
	public void TAwaitontree(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_waitontree1","Hollow_TA_waitontree1", TA_ansright, false, null, null,null, null, null, null);
	}
	public void TAwronganddrop(){
		cleanall();
		// The fall sound starts at the same moment as the drop clip.
		Soundcon.playTAsound("Tarzan_motion_Fall");
		lwf.rootMovie.AttachMovie("Hollow_TA_wrongdrop","Hollow_TA_wrongdrop", TA_wronganddrop, false, null, null, null, testwrongdrop, null, null);
	}
	private void  testwrongdrop(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			// bearreborn runs only after the fall has played out.
			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().bearreborn();
		}
	}
	public void TAshake(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_shake","Hollow_TA_shake", TA_shake, false, null, null, null, testshake, null, null);
	}
	private void  testshake(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			TAreadyjump2();
			// The mask is closed only after the character is back in its ready pose.
			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().closemask();
		}
	}
	
	public void TAendjump(){
		cleanall();
		LWF.Movie v = lwf.rootMovie.AttachMovie("Hollow_TA_gettoend","Hollow_TA_gettoend", TA_shake, false, null, null, null, testendjump, null, null);
		// Stopped right after attaching, so the clip holds its opening frame; testendjump only
		// stops it again if it is played through to the end.
		v.Stop();
	}
	private void  testendjump(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			movie.Stop();
		}
	}
	public void TAgoaway(){
		cleanall();
		lwf.rootMovie.AttachMovie("Hollow_TA_goaway","Hollow_TA_goaway", TA_goaway, false, null, null, null, testgoaway, null, null);
	}
	private void  testgoaway(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			// Holds the clip at totalFrames - 1 (frame 39 of a 40-frame clip, for example) and
			// then hands over to the ending animation.
			movie.GotoAndStop(movie.totalFrames-1);
			G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().playoverani();
		}
	}



	/// <summary>
	/// Detaches depths 0 through 8, which covers every TA_ constant; clips attached at other depths
	/// are left alone.
	/// </summary>
	private void cleanall(){
		for(int i = 0;i < 9;i++){
			lwf.rootMovie.DetachMovie(i);
		}
	}
	

	
	 
}

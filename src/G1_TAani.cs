/*
 * Shows the TA LWF animations one at a time: each public method first detaches every clip, then
 * attaches one movie at the depth named by TA_action. The attack and yeah clips carry a callback
 * that, once the movie reaches its last frame, swaps in wow or idle2. The attack callback also
 * tells G1_MainGame that the attack has arrived.
 */
using UnityEngine;

public class G1_TAani:LWFObject{
	//public data
	public G1_soundcontrol Soundcon;
	
	//private enum
	enum TA_action{
	TA_idle2,
	TA_wow,
	TA_attack,
	TA_runmid,
	TA_yeah,
	TA_cry
	}
	
	//private data
	
	void Awake(){
		SetLoader();
		
		Load("FreeGames/TA_unity/TA_unity");
		
	}

	//public method
	public void beginattack(int NowWeapon){
		clearallmovie();
		// NowWeapon is taken modulo 4, so 6 picks the water gun; a negative value gives a negative
		// remainder in C# and falls through to the open-water clip.
		if(NowWeapon%4==0){
		lwf.rootMovie.AttachMovie("TA_bottle","TA_bottle",(int)TA_action.TA_attack,false,null,null,null,testattackdone);
		}else if(NowWeapon%4==1){
		lwf.rootMovie.AttachMovie("TA_cake","TA_cake",(int)TA_action.TA_attack,false,null,null,null,testattackdone);
		}else if(NowWeapon%4==2){
		lwf.rootMovie.AttachMovie("TA_watergun","TA_watergun",(int)TA_action.TA_attack,false,null,null,null,testattackdone);
		}else{
		lwf.rootMovie.AttachMovie("TA_openwater","TA_openwater",(int)TA_action.TA_attack,false,null,null,null,testattackdone);
		}
	}
	
	public void TAcry(){
		clearallmovie();
		lwf.rootMovie.AttachMovie("TA_cry","TA_cry",(int)TA_action.TA_cry);
	}
	
	public void TAidle(){
		clearallmovie();
		lwf.rootMovie.AttachMovie("TA_idle2","TA_idle2",(int)TA_action.TA_idle2);
	}
	
	public void runout(){
		clearallmovie();
		lwf.rootMovie.AttachMovie("TA_run","TA_run",(int)TA_action.TA_runmid);
	}
	
	public void runmid(){
		clearallmovie();
		lwf.rootMovie.AttachMovie("TA_run","TA_run",(int)TA_action.TA_runmid);
	}	
	
	public void TAyeah(){
		clearallmovie();
		lwf.rootMovie.AttachMovie("TA_yeah","TA_yeah",(int)TA_action.TA_yeah,false,null,null,null,testyeah);
	}
	
	private void testyeah(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			lwf.rootMovie.AttachMovie("TA_idle2","TA_idle2",(int)TA_action.TA_idle2);
		}
	}
	
	private void testattackdone(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().attackarrive();
			lwf.rootMovie.DetachMovie(movie);
			lwf.rootMovie.AttachMovie("TA_wow","TA_wow",(int)TA_action.TA_wow);
		}
	}
	//private method
	private void clearallmovie(){
		// Depths 0 to 6 cover every TA_action value (0 to 5), so no earlier clip survives a
		// switch.
		for(int i=0;i<7;i++){
			lwf.rootMovie.DetachMovie(i);
		}
	}
}

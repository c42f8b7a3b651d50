/*
 * Plays a full-screen attack effect: playfullscreen picks a sound and LWF movie by weapon, and
 * when the movie reaches its last frame endattack detaches it and calls G1_MainGame.attackover.
 */
using UnityEngine;

public class G1_FullScreen : LWFObject {
	const int FS_dep=0;
	public G1_soundcontrol Soundcon;
	void Awake () {
		
		SetLoader(null,null,null);
		
		Load(
			"FreeGames/UI_unity/UI_unity",
			"FreeGames/UI_unity/",
			"",0, 1,
			0, null, true, null, null,null,null,null,
			null);
	}
	public void playfullscreen(int nowweapon){
		// The weapon value is taken mod 4 as in G1_Bmani; weapon 6 gives 2, the water gun, while
		// negative values fall to the waterfall branch.
		if(nowweapon%4==0){//瓶子
			Soundcon.playUIsound("Shampoo_motion_Attack");
			lwf.rootMovie.AttachMovie("Valley_bottlescreen", "Valley_bottlescreen", FS_dep, false, null,null,null, endattack);
		}else if(nowweapon%4==1){
			Soundcon.playUIsound("Stone_motion_Hit");
			lwf.rootMovie.AttachMovie("Valley_cakescreen", "Valley_cakescreen", FS_dep, false, null,null,null, endattack);
		}else if(nowweapon%4==2){
			Soundcon.playUIsound("Gun_motion_Attack");
			lwf.rootMovie.AttachMovie("Valley_waterscreen", "Valley_waterscreen", FS_dep, false, null,null,null, endattack);
		}else{
			Soundcon.playUIsound("Showerheads_motion_Attack");
			lwf.rootMovie.AttachMovie("Valley_waterfallscreen", "Valley_waterfallscreen", FS_dep, false, null,null,null, endattack);
		}
	}
	void endattack(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().attackover();
		}
	}
}

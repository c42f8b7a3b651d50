/*
 * Drives the monkey's LWF animations: a panic movie that reactivates the object, then a hit movie
 * chosen by NowWeapon%4. When the hit movie reaches its last frame, bmrunaway attaches a run
 * movie. For weapon 0, the end of that run movie calls golightball(2). For the other weapons,
 * runaway tweens the object off screen and showlight passes the side on. bminit hides the object
 * and restores the position captured in Awake.
 */
using UnityEngine;

public class G1_Bmani : LWFObject {
	//=============猴子動畫=============

	
	Vector3 posinit;
	/// <summary>
	/// Attach depths for the panic, hit and run movies; clearallmovie detaches depths 0 through 6,
	/// which covers all three.
	/// </summary>
	private const int BMpanic_dep=0;
	private int BMgetatk_dep=2;
	private int BMrun_dep=3;
	
	Vector3 leftani=new Vector3(-1,1,1);
	Vector3 rightani=new Vector3(1,1,1);
	int NowWeapon;
	// Use this for initialization
	void Awake () {
		
		SetLoader(null,null,null);
		
		Load(
			"FreeGames/BM_unity/BM_unity",
			"FreeGames/BM_unity/",
			"",0, 1,
			0, null, true, null, null,null,null,null,
			null);
		
		// Captured after Load so bminit can return the monkey to its starting spot.
		posinit=transform.position;
	}
	
	public void BMgopanic(){
		lwf.rootMovie.AttachMovie("BM_panic", "BM_panic", BMpanic_dep, false, null, testpanic,null, null,null, null);
	}
	void testpanic(LWF.Movie movie){
		base.gameObject.SetActive(true);
	}
	
	public void BMgetattack(int nowweapon){
		// Stored for bmrunaway, which picks the run movie from the same value once the hit movie
		// ends.
		NowWeapon=nowweapon;
		clearallmovie();
		// C# % keeps the sign, so a negative weapon such as -1 gives -1 and falls through to the
		// waterfall branch.
		if(nowweapon%4==0){//瓶子
			lwf.rootMovie.AttachMovie("BM_bottle", "BM_bottle", BMgetatk_dep, false, null,null,null, endattack);
		}else if(nowweapon%4==1){
			lwf.rootMovie.AttachMovie("BM_cake", "BM_cake", BMgetatk_dep, false, null,null,null, endattack);
		}else if(nowweapon%4==2){
			lwf.rootMovie.AttachMovie("BM_watergun", "BM_watergun", BMgetatk_dep, false, null,null,null, endattack);
		}else{
			lwf.rootMovie.AttachMovie("BM_waterfall", "BM_waterfall", BMgetatk_dep, false, null,null,null, endattack);
		}
		
	}
	void endattack(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			bmrunaway();
		}
	}
	
	void bmrunaway(){
		if(NowWeapon%4==0){
			lwf.rootMovie.AttachMovie("BM_bottlerun", "BM_bottlerun", BMrun_dep, false, null,null,null, endrun);
		}else if(NowWeapon%4==1){
			lwf.rootMovie.AttachMovie("BM_cakerun", "BM_cakerun", BMrun_dep, false, null,null,null, null);
			runaway();
		}else if(NowWeapon%4==2){
			lwf.rootMovie.AttachMovie("BM_waterrun", "BM_waterrun", BMrun_dep, false, null,null,null, null);
			runaway();
		}else{
			lwf.rootMovie.AttachMovie("BM_waterrun", "BM_waterrun", BMrun_dep, false, null,null,null, null);
			runaway();
		}
	}
	void endrun(LWF.Movie movie){
		if(movie.currentFrame==movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
			G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().golightball(2);//迎接亮亮之光(第一組)
		}
	}
	void runaway(){
		int side=0;//方向
		int movdis=0;
		// The monkey flees away from the centre: at x=120 it faces left, tweens to x=-275 and
		// reports side 0.
		if(transform.position.x>0){
			transform.localScale=leftani;
			movdis=-275;
			side=0;
		}else{
			transform.localScale=rightani;
			movdis=275;
			side=1;
		}
		iTween.MoveTo(gameObject,iTween.Hash("time",1,"x",movdis,"easeType",iTween.EaseType.linear,"oncomplete","showlight","oncompletetarge",gameObject,"oncompleteparams",side));
		iTween.ScaleTo(gameObject,iTween.Hash("time",1,"x",0,"y",0,"easeType",iTween.EaseType.easeInQuad));
	}
	void showlight(int i){
		G1_MainGame.Maingameobject.GetComponent<G1_MainGame>().golightball(i);
	}
	public void bminit(){
		base.gameObject.SetActive(false);
		clearallmovie();
		transform.position=posinit;
		transform.localScale=rightani;
	}
	void clearallmovie(){
		for(int i=0;i<7;i++){
			lwf.rootMovie.DetachMovie(i);
		}
	}
}

/*
 * Holds one answer board: its public fields for picture, rope, label and ids are set and read from
 * outside. The component itself loads the GM LWF data and, through getsmoke, plays a smoke clip
 * once.
 */
using UnityEngine;
using LWF;
 
 
public class G2_ansboard : LWFObject {
	
	public Renderer pic;
	public int boardid =0;
	public bool rightorwrong;
	public Transform rope;
	public GameObject picall;
	public int ansid = 0;
	public UILabel Anstext;
 


	void Awake() {
		LWFObject.SetLoader(null, null, null);
		this.Load(
			"FreeGames/GM_unity/GM_unity",  // This is LWF file name.
			"FreeGames/GM_unity/",           // This is image file directory path.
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

	
	
	public void getsmoke(){
		// Depth -1 is used instead of a fixed slot; testsmoke detaches the clip when it reaches
		// its last frame.
		lwf.rootMovie.AttachMovie("GM_Boss_smoke","GM_Boss_smoke", -1, false, null, null, null, testsmoke, null, null);
	}
	private void  testsmoke(LWF.Movie movie){
		if(movie.currentFrame == movie.totalFrames){
			lwf.rootMovie.DetachMovie(movie);
		}
	}
	 
}

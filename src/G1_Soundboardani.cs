/*
 * Loads the UI LWF asset, parks it at x -1500, and drives one attached voice animation that other
 * code starts with voiceplay and rewinds with voicestop.
 */
using UnityEngine;

public class G1_Soundboardani : LWFObject {
	
	//public data
	
	//private data
	private LWF.Movie voiceani;

	void Awake(){
		SetLoader();
		
		Load("FreeGames/UI_unity/UI_unity");
		
		transform.position=new Vector3(-1500,-325,0);
	}

	void Start () {
		voiceani=(LWF.Movie)lwf.rootMovie.AttachMovie("UI_voiceani","UI_voiceani",-1);
		voiceani.Stop();
	}
	
	//public method
	public void voiceplay(){
		voiceani.Play ();
	}
	public void voicestop(){
		voiceani.GotoAndStop(0);
	}
	
	//private method
}

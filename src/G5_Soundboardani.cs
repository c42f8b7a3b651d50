/*
 * Plays a voice animation from the UI_unity LWF data: Start attaches it stopped, voiceplay runs
 * it, and voicestop returns it to frame 1.
 */
using UnityEngine;
using LWF;

public class G5_Soundboardani : LWFObject {


	LWF.Movie voiceani;

	void Awake()
	{
		LWFObject.SetLoader(null,null,null);
		Load("FreeGames/UI_unity/UI_unity","FreeGames/UI_unity/");
	}

	// Use this for initialization
	void Start () 
	{
		voiceani = lwf.rootMovie.AttachMovie("UI_voiceani","UI_voiceani");
		voiceani.Stop();

	}
	
	public void  voiceplay () 
	{
		voiceani.Play();
	
	}
	public void  voicestop () 
	{
		voiceani.GotoAndStop(1);
	}
}

/*
 * Drives the voice-board animation from an LWF file loaded from Resources, with play and
 * rewind-to-frame-1 controls used by G4_soundcontrol.
 */
using UnityEngine;
using LWF;

public class G4_soundboardani : LWFObject {
	
	private LWF.Movie voiceani;
	
	// Use this for initialization
	void Awake () {
		LWFObject.SetLoader();
        Load("FreeGames/UI_unity/UI_unity", "FreeGames/UI_unity/");
	}
	
	void Start () {
      	// This relies on Awake having already loaded lwf. The movie is kept stopped until
      	// voiceplay runs.
      	voiceani = lwf.rootMovie.AttachMovie("UI_voiceani","UI_voiceani",-1);
		voiceani.Stop();
	}
	
	public void voiceplay()
	{
		voiceani.Play();
	}
	
	public void voicestop()
	{
		voiceani.GotoAndStop(1);
	}
}

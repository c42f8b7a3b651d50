/*
 * Loads the UI_unity LWF and starts off screen at (-1500, -325), like the voice block. Start
 * attaches UI_voiceani stopped; voiceplay runs it and voicestop rewinds it to frame 0 and holds
 * there.
 */
using UnityEngine;
using LWF;

public class G3_Soundboardani : LWFObject {

	Movie voiceani;
	
	void Awake ()
	{
		LWFObject.SetLoader(null, null, null);
		Load("FreeGames/UI_unity/UI_unity","FreeGames/UI_unity/",string.Empty,0f,1f,0,null,true,null,null,null,null,null,null);
		transform.position = new Vector3(-1500,-325,0);
	}
	
	void Start ()
	{
		voiceani = lwf.rootMovie.AttachMovie("UI_voiceani","UI_voiceani",-1,false,null,null,null,null,null,null);
		voiceani.Stop();
	}
	
	public void voiceplay ()
	{
		voiceani.Play();
	}
	
	public void voicestop ()
	{
		voiceani.GotoAndStop(0);
	}
}

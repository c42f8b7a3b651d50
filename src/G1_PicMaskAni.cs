using UnityEngine;
using LWF;
using System;

public class G1_PicMaskAni : LWFObject
{
	private Movie picmask;
	// Use this for initialization
	void Awake ()
	{
		SetLoader (
			null, //full path to the file in String
			null, //Texture2D in Texture2D format
			null);
		Load ("FreeGames/Fakecount/Fakecount", "FreeGames/Fakecount/", string.Empty, 0f, 1.0f, 0,null, true, null,null, null, null, null, null);
	}

	void Start ()
	{
		picmask = lwf.rootMovie.AttachMovie ("UI_pichide", "UI_pichide");
		picmask.GotoAndStop (6);
	}

	public void openmask(){
		picmask.GotoAndPlay(0);
	}

	public void closemask(){
		picmask.GotoAndPlay(7);
	}
}

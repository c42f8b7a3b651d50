/*
 * Plays labelled segments of one movie clip and either loops or stops each one at a fixed end
 * frame. PlayClip jumps to the label and records the segment's end frame, and Update checks that
 * frame on every tick. A label missing from the switch keeps the previous end frame.
 */
using pumpkin.events;
using UnityEngine;
using System.Collections.Generic;

public class G4_TAcontrol : MonoBehaviour
{
	private pumpkin.display.MovieClip TAClip;
	private string NowMovieClip;
	private bool IsLoop;
	private int Clip_end;
	static Dictionary<string, int> dr;

	// Update is called once per frame
	void Update ()
	{
		// Does nothing until the first PlayClip call has fetched the clip.
		if(TAClip!=null)
		if(TAClip.isPlaying&&TAClip.currentFrame==Clip_end)
		{
			if(IsLoop==true)
			{
				TAClip.gotoAndPlay(NowMovieClip);
			}
			else
			{
				TAClip.stop();
			}
		}
	}

	public void PlayClip(string Label,bool Loop)
	{
		// The clip is fetched lazily from MovieClipBehaviour on the first call.
		if(TAClip==null)
		{
			TAClip=this.GetComponent<MovieClipBehaviour>().movieClip as pumpkin.display.MovieClip;
		}
		
		TAClip.gotoAndPlay(Label);
		NowMovieClip=Label;
		IsLoop=Loop;
		// For example, a looped "TA_idle1" jumps back to its label each time frame 66 is reached.
		switch(Label)
		{
			case("TA_idle1"):
			 Clip_end=66;
			break;
			
			case("TA_YA"):
			 Clip_end=257;
			break;
			
			case("TA_afraid"):
			 Clip_end=261;
			break;
			
			case("TA_Fall"):
			 Clip_end=291;
			break;
			
			case("TA_Punch"):
			 Clip_end=309;
			break;
			
			case("TA_climb"):
			Clip_end=315;
			break;
			
			case("TA_newborn"):
			 Clip_end=348;
			break;
			
			default:
			break;
		}
	}

}

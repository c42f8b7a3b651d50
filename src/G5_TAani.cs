/*
 * Plays the character's LWF animations from Combo_TA, whose data and textures come from
 * G5_bundle's resources. Each public TA method first detaches every clip at depths 0 to 8, then
 * attaches one clip at its depth constant, so one clip plays at a time. Most clips get a handler
 * that stops them on their last frame; the idle clip loops instead. SetAni must run after the
 * bundle is loaded, because the loader looks up mResources by name.
 */
using UnityEngine;
using System;
using LWF;

public class G5_TAani : LWFObject {

	const int TA_Idle = 0;
	const int TA_Fly = 1;
	const int TA_FlyAtk = 2;
	const int TA_Stop = 3;
	const int TA_Circle = 4;
	const int TA_Fall = 5;
	const int TA_NextStage = 6;

	public G5_soundcontrol Soundcon;
	public G5_loadassetbundle G5_bundle;

	public void SetAni()
	{
		SetLoader ();
		Load("Combo_TA");
		TAIdle();
	}

	public void TAIdle()
	{
		cleanall();
		// testIdle is passed as the clip's handler and keeps the idle loop going. The frame rate
		// is set to 20.
		lwf.rootMovie.AttachMovie("TA_Idle", "TA_Idle", TA_Idle, false, null, null, null, testIdle, null, null);
		lwf.SetFrameRate(20);
		
	}

	void testIdle( LWF.Movie movie )
	{
		// On the frame before the last, the clip jumps back to frame 8, so frames before 8 play
		// only once.
		if (movie.currentFrame == movie.totalFrames-1)
		{
			movie.GotoAndPlay(8);
		}
	}
	public void TAFlyLeft()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_FlyLeft", "TA_FlyLeft", TA_Fly, false, null, null, null, testLeft, null, null);

	}

	void testLeft( LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	public void TAFlyLeftAtk()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_FlyLeftAtk", "TA_FlyLeftAtk", TA_FlyAtk, false, null, null, null, testLeftAtk, null, null);
	}


	void testLeftAtk(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}
	public void TAFlyRight()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_FlyRight", "TA_FlyRight", TA_Fly, false, null, null, null, testRight, null, null);

	}

	void testRight(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	public void TAFlyRightAtk()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_RightAtk", "TA_RightAtk", TA_FlyAtk, false, null, null, null, testRightAtk, null, null);
	}


	void testRightAtk(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}
	public void TAFlyUp()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("FlyUp", "FlyUp", TA_Fly, false, null, null, null, testUp, null, null);

	}

	void testUp(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	public void TAFlyUpAtk()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("FlyUpAttack", "FlyUpAttack", TA_FlyAtk, false, null, null, null, testUpAtk, null, null);
	}


	void testUpAtk(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}
	public void TAFlyDown()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_FlyDown", "TA_FlyDown", TA_Fly, false, null, null, null, testDown, null, null);

	}

	void testDown(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	public void TAFlyDownAtk()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_FlyDown_Atk", "TA_FlyDown_Atk", TA_FlyAtk, false, null, null, null, testDownAtk, null, null);
	}


	void testDownAtk(LWF.Movie movie )
	{
		// Stops one frame earlier than the other attack handlers, which wait for totalFrames.
		if (movie.currentFrame == movie.totalFrames-1)
		{
			movie.Stop();
		}
	}

	public void TAStop()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_Stop", "TA_Stop", TA_Stop);
	}

	public void TACircle()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_Circle", "TA_Circle", TA_Circle, false, null,null,null,testCircle,null,null);
	}

	void testCircle(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	public void TAFall()
	{
		cleanall();
		// Uses the TA_Circle depth, not a depth of its own.
		lwf.rootMovie.AttachMovie("TA_Fall", "TA_Fall", TA_Circle, false, null,null,null,testFall,null,null);
	}

	void testFall(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}


	public void TANextstage()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("TA_NextStage", "TA_NextStage", TA_NextStage, false, null,null,null,testNextStage,null,null);
	}
	
	void testNextStage(LWF.Movie movie )
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
		}
	}

	void cleanall()
	{
		// Depths 0 to 8 cover every depth constant (0 to 6) used here.
		for (int i = 0;i<9;i++)
		{
			lwf.rootMovie.DetachMovie(i);
		}

	}

	UnityEngine.Object LoadFromAssetBundle(string name)
	{					
		return G5_bundle.mResources[name];
		
	}													
    /// <summary>
    /// Data files are read as TextAsset bytes and textures are cast to Texture2D, both from
    /// mResources by name. Each name is logged.
    /// </summary>
    void SetLoader() {
		LWFObject.SetLoader(
			name =>
			{
				Debug.Log(name);
				return ((TextAsset)LoadFromAssetBundle(name)).bytes;
			},
			name =>
			{ Debug.Log(name);
				return (Texture2D)LoadFromAssetBundle(name);
			},
			null
			);
	}
}

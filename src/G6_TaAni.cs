/*
 * Drives the Tarzan character's LWF animations from the "WaterBall_TA" data, with bytes and
 * textures pulled by name from G6_bundle's loaded resources. SetAni installs that loader, loads
 * the data and starts the idle pose. Each state method first clears the root movie, so only one
 * character clip shows at a time. The ready clip hands control back to idle by itself once it
 * reaches its last frame.
 */
using System;
using LWF;
using UnityEngine;

public class G6_TaAni : LWFObject
{
	private const int TA_idle = 0;

	private const int TA_ready = 1;

	private const int TA_fire = 2;

	private const int TA_ans = 2;

	public G6_loadassetbundle G6_bundle;

	public void SetAni()
	{
		// The loader must be registered before Load, because Load resolves "WaterBall_TA" and its
		// textures through it.
		SetLoader();
		Load("WaterBall_TA");
		TAIdle();
	}

	public void TAIdle()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("Tarzan_Standby", "Tarzan_Standby", TA_idle, false, null, null, null, null, null, null);
		lwf.SetFrameRate(20);
	}

	public void TAReady()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("Tarzan_Ready", "Tarzan_Ready", TA_ready, false, null, null, null, testready, null, null);
	}

	private void testready(Movie movie)
	{
		// Runs as a callback on the attached ready movie; once the final frame is reached it
		// removes the clip and switches to idle, so the ready pose plays once.
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
			lwf.rootMovie.DetachMovie(movie);
			TAIdle();
		}
	}

	public void TAFire()
	{
		cleanall();
		Movie movie = lwf.rootMovie.AttachMovie("Tarzan_Launch", "Tarzan_Launch", TA_fire, false, null, null, null, null, null, null);
		// Playback begins at frame 2 instead of the clip's first frame.
		movie.GotoAndPlay(2);
	}

	public void TARight()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("Tarzan_Answer", "Tarzan_Answer", TA_ans, false, null, null, null, null, null, null);
	}

	public void TAWrong1()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("Tarzan_Wrong", "Tarzan_Wrong", TA_ans, false, null, null, null, null, null, null);
	}

	public void TAWrong2()
	{
		cleanall();
		lwf.rootMovie.AttachMovie("Tarzan_Wrong2", "Tarzan_Wrong2", TA_ans, false, null, null, null, null, null, null);
	}

	public void lala()
	{
		cleanall();
		Init();
	}

	private UnityEngine.Object LoadFromAssetBundle(string name)
	{
		// Before any bundle has loaded there is no resource table, so the lookup yields null.
		if (G6_bundle.mResources == null)
		{
			return null;
		}
		return G6_bundle.mResources[name];
	}

	public void cleanall()
	{
		// Detaches depths 0 through 8, which covers every depth used by the constants above.
		for (int i = 0; i < 9; i++)
		{
			lwf.rootMovie.DetachMovie(i);
		}
	}

	private void SetLoader()
	{
		LWFObject.SetLoader((string name) => {
			Debug.Log(name);
			// The cast result is read directly, so a name missing from mResources makes the
			// dictionary indexer throw KeyNotFoundException.
			return ((TextAsset)LoadFromAssetBundle(name)).bytes;
		}, (string name) => {
			Debug.Log(name);
			return (Texture2D)LoadFromAssetBundle(name);
		}, null);
	}
}

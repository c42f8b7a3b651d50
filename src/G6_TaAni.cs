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
		SetLoader();
		base.Load("WaterBall_TA");
		this.TAIdle();
	}

	public void TAIdle()
	{
		this.cleanall();
		base.lwf.rootMovie.AttachMovie("Tarzan_Standby", "Tarzan_Standby", 0, false, null, null, null, null, null, null);
		base.lwf.SetFrameRate(20);
	}

	public void TAReady()
	{
		this.cleanall();
		Movie rootMovie = base.lwf.rootMovie;
		Action<Movie> eventListener = new Action<Movie>(this.testready);
		rootMovie.AttachMovie("Tarzan_Ready", "Tarzan_Ready", 1, false, null, null, null, eventListener, null, null);
	}

	private void testready(Movie movie)
	{
		if (movie.currentFrame == movie.totalFrames)
		{
			movie.Stop();
			base.lwf.rootMovie.DetachMovie(movie);
			this.TAIdle();
		}
	}

	public void TAFire()
	{
		this.cleanall();
		Movie movie = base.lwf.rootMovie.AttachMovie("Tarzan_Launch", "Tarzan_Launch", 2, false, null, null, null, null, null, null);
		movie.GotoAndPlay(2);
	}

	public void TARight()
	{
		this.cleanall();
		base.lwf.rootMovie.AttachMovie("Tarzan_Answer", "Tarzan_Answer", 2, false, null, null, null, null, null, null);
	}

	public void TAWrong1()
	{
		this.cleanall();
		base.lwf.rootMovie.AttachMovie("Tarzan_Wrong", "Tarzan_Wrong", 2, false, null, null, null, null, null, null);
	}

	public void TAWrong2()
	{
		this.cleanall();
		base.lwf.rootMovie.AttachMovie("Tarzan_Wrong2", "Tarzan_Wrong2", 2, false, null, null, null, null, null, null);
	}

	public void lala()
	{
		this.cleanall();
		base.Init();
	}

	private UnityEngine.Object LoadFromAssetBundle(string name)
	{
		if (this.G6_bundle.mResources == null)
		{
			return null;
		}
		return this.G6_bundle.mResources[name];
	}

	public void cleanall()
	{
		for (int i = 0; i < 9; i++)
		{
			base.lwf.rootMovie.DetachMovie(i);
		}
	}

	private void SetLoader()
	{
		LWFObject.SetLoader((string name) => {
			Debug.Log(name);
			return ((TextAsset)this.LoadFromAssetBundle(name)).bytes;
		}, (string name) => {
			Debug.Log(name);
			return (Texture2D)this.LoadFromAssetBundle(name);
		}, null);
	}
}

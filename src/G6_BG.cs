/*
 * Loads the WaterBall_BG LWF animation from G6_loadassetbundle's resources and attaches its
 * Water_BG movie.
 */
using UnityEngine;
using System;
using LWF;

public class G6_BG : LWFObject {

	private const int Canon_Idle = 0 ;
	
	public G6_loadassetbundle G6_bundle;
	
	public void SetAni(){
		// The loader is static, so it must be set before Load for lookups to reach the bundle
		// dictionary.
		SetLoader();
		Load("WaterBall_BG");
		lwf.rootMovie.AttachMovie("Water_BG", "Water_BG", -1);
	}
		
	private UnityEngine.Object LoadFromAssetBundle(string name)
	{
		return (G6_bundle.mResources[name]);
	}
	
	private void SetLoader()
	{		
		LWFObject.SetLoader(
			(name) =>
			{
				Debug.Log(name);
				return ((TextAsset)LoadFromAssetBundle(name)).bytes;
			}
			,
			(name) =>
			{
				Debug.Log(name);
				return (Texture2D)LoadFromAssetBundle(name);
			});
	}
}

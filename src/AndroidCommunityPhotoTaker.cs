/*
 * Each instance holds one Java setup object. setWidthSize configures it, and it is then passed
 * whole to a static camera or album flow starter, so the width must be set before a flow starts.
 */
using UnityEngine;

public class AndroidCommunityPhotoTaker {

	private AndroidJavaObject setup 
		= new AndroidJavaObject("com.QualeZa.UnityPlugin.CommunityPhotoTaker.PhotoTakerSetup");
	
	public void setWidthSize(int widthSize){
		setup.Call("setWidthSize",widthSize);
	}
	
	public void StartCameristFlow() {
		AndroidJavaClass taker = new AndroidJavaClass("com.QualeZa.UnityPlugin.CommunityPhotoTaker.PhotoTakerActivity");
		taker.CallStatic("startCameristFlow", setup);
	}
	
	public void StartAlbumFlow() {
		AndroidJavaClass taker = new AndroidJavaClass("com.QualeZa.UnityPlugin.CommunityPhotoTaker.PhotoTakerActivity");
		taker.CallStatic("startAlbumFlow", setup);
	}
	
}

/*
 * Collects photo options on one Java setup object: the receiving GameObject name, a function name
 * and a cut mode. It then passes that object to a static starter for a camera or album flow.
 * Options must be set before a Start call, because the object is handed over in whatever state it
 * is in.
 */
using UnityEngine;

public class AndroidPhotoTaker {

	private AndroidJavaObject setup 
		= new AndroidJavaObject("com.QualeZa.UnityPlugin.PhotoTaker.PhotoTakerSetup");
	
	public void SetGameObjectName(string name) {
		setup.Call("setGameObjectName", name);
	}
	
	public void SetFunctionName(string name) {
		setup.Call("setFunctionName", name);
	}
	
	public void SetBackgroundCutMode() {
		setup.Call("setBackgroundCutMode");
	}
	
	public void SetHeadShotCutMode() {
		setup.Call("setHeadShotCutMode");
	}
	
	public void StartCameristFlow() {
		AndroidJavaClass taker = new AndroidJavaClass("com.QualeZa.UnityPlugin.PhotoTaker.PhotoTakerActivity");
		taker.CallStatic("startCameristFlow", setup);
	}
	
	public void StartAlbumFlow() {
		AndroidJavaClass taker = new AndroidJavaClass("com.QualeZa.UnityPlugin.PhotoTaker.PhotoTakerActivity");
		taker.CallStatic("startAlbumFlow", setup);
	}
	
}

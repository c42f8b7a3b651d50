/*
 * UploadUrl writes the given URL into a static field of a Java setup class and needs no component
 * instance.
 */
using UnityEngine;

public class AndroidPhotoTakerSetup : MonoBehaviour {
	
	private static AndroidJavaClass setup 
		= new AndroidJavaClass("com.QualeZa.UnityPlugin.PhotoTaker.Setup");
	
	public static void UploadUrl(string uploadUrl) {
		setup.SetStatic<string>("uploadUrl", uploadUrl);
	}
}

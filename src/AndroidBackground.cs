/*
 * Wraps a Java background class. SetDefault and GetBytes build a new instance bound to the current
 * Unity activity. IsUserDefined and SetDefaultName read or write Java statics only, so they need
 * no activity.
 */
using UnityEngine;

public class AndroidBackground {
	
	public static void SetDefault() {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject current = up.GetStatic<AndroidJavaObject>("currentActivity");
		// The Java constructor takes the current activity, which is read from the UnityPlayer
		// static field on every call rather than cached.
		AndroidJavaObject background = new AndroidJavaObject("com.QualeZa.UnityPlugin.Main.Background", current);
		// The static Java method is invoked through the instance object built above.
		background.CallStatic("setDefault");
	}
	
	public static bool IsUserDefined() {
		AndroidJavaClass background = new AndroidJavaClass("com.QualeZa.UnityPlugin.Main.Background");
		return background.GetStatic<bool>("isUserDefined");
	}
	
	public static byte[] GetBytes() {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject current = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject background = new AndroidJavaObject("com.QualeZa.UnityPlugin.Main.Background", current);
		return background.Call<byte[]>("getUserDefineBytes");
	}
	
	public static void SetDefaultName(string name) {
		AndroidJavaClass background = new AndroidJavaClass("com.QualeZa.UnityPlugin.Main.Background");
		background.SetStatic<string>("defaultName", name);
	}
	
}

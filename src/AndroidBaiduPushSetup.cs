/*
 * Static front for a Java setup class: SetUrl stores a base URL in a Java static field, and the
 * other two methods call Java static methods.
 */
using UnityEngine;

public class AndroidBaiduPushSetup {
	
	private static AndroidJavaClass setup 
		= new AndroidJavaClass("com.QualeZa.UnityPlugin.BaiduPush.Setup");
	
	public static void SetUrl(string baseUrl) {
		setup.SetStatic<string>("url", baseUrl);
	}
	
	public static void StartBinding() {
		setup.CallStatic("startBinding");
	}
	
	public static void StopBinding() {
		setup.CallStatic("stopBinding");
	}
}

/*
 * Forwards a debug flag and a base path to one Java setup class; the flag is set as a static
 * field, while the path goes through a static method call.
 */
using UnityEngine;

public class AndroidCommonSetup {
	
	private static AndroidJavaClass setup 
		= new AndroidJavaClass("com.QualeZa.UnityPlugin.Common.Setup");
	
	public static void SetDebugMode(bool mode) {
		setup.SetStatic<bool>("debugMode", mode);
	}
	
	public static void SetMd5FileSystemPathBase(string path) {
		setup.CallStatic("setMd5FileSystemPathBase", path);
	}
	
}

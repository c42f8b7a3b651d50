/*
 * Checks for and removes files through a Java helper built from a file name.
 */
using UnityEngine;

public class AndroidMd5File {
	
	public static bool Exists(string name) {
		
		// Off Android, no Java object is built and the answer is false.
		if(Application.platform == RuntimePlatform.Android) 
		{
			AndroidJavaObject file = new AndroidJavaObject("com.QualeZa.UnityPlugin.Common.Md5File", name);
			return file.Call<bool>("exists");
		}
		else 
		{
			return false;
		}
	}
	
	public static void Delete(string name) {
		AndroidJavaObject file = new AndroidJavaObject("com.QualeZa.UnityPlugin.Common.Md5File", name);
		// The boolean result of the Java delete call is discarded.
		file.Call<bool>("delete");
	}
	
}

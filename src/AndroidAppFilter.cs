/*
 * Builds a Java setup object and fills its fields through the setters. Open then passes that same
 * object to a static dialog opener, so the setters must be called before Open to take effect.
 */
using UnityEngine;

public class AndroidAppFilter {
	
	private AndroidJavaObject setup 
		= new AndroidJavaObject("com.QualeZa.UnityPlugin.AppFilter.AppFilterSetup");
	
	public void SetKid(string kid) {
		setup.Set<string>("kid", kid);
	}
	
	public void SetPassword(string password) {
		setup.Set<string>("password", password);
	}
	
	public void SetPersonal(bool isPersonal) {
        setup.Set<bool>("isPersonal", isPersonal);
	}
	
	public void Open() {
		AndroidJavaClass dialog = new AndroidJavaClass("com.QualeZa.UnityPlugin.AppFilter.AppFilterDialog");
		dialog.CallStatic("open", setup);
	}
	
	/// <summary>
	/// This method is static, so it writes a Java static field on a separate setup class and needs
	/// no AppFilter instance.
	/// </summary>
	public static void UpdateAppRecordUrl(string url)
    {
        AndroidJavaClass setup = new AndroidJavaClass("com.QualeZa.UnityPlugin.AppFilter.Setup");
        setup.SetStatic<string>("updateAppRecordUrl", url);
	}
	
}

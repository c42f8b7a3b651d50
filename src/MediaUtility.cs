/*
 * Treats a movie as present when the high or the standard resolution file, named with the current
 * uid, exists. DeleteFile removes whichever of the two exist.
 */
using UnityEngine;

public class MediaUtility {
	
	/// <summary>
	/// Off Android this is always false, because the Exists check returns false there.
	/// </summary>
	public static bool IsFileExist(string partialUrl) {
		
		MediaNameReslove reslove = new MediaNameReslove(partialUrl);
				
		if(AndroidMd5File.Exists(reslove.HighResolutionUidShortName()))
			return true;
		if(AndroidMd5File.Exists(reslove.StandardResolutionUidShortName()))
			return true;
				
		return false;
	}
	
	public static void DeleteFile(string partialUrl) {
		
		MediaNameReslove reslove = new MediaNameReslove(partialUrl);
		
		if(AndroidMd5File.Exists(reslove.HighResolutionUidShortName()))
			AndroidMd5File.Delete(reslove.HighResolutionUidShortName());
		if(AndroidMd5File.Exists(reslove.StandardResolutionUidShortName()))
			AndroidMd5File.Delete(reslove.StandardResolutionUidShortName());
	
	}
	
}

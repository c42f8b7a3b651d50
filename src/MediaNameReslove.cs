/*
 * Derives a movie's remote URL and local file names from the file-name part of a partial URL.
 * Local names put a resolution mark and the current uid in front; for example, movie.mp4 with uid
 * 7 and mark h gives h_7_movie.mp4. The remote URL uses the current mark from ParentSetting.
 */
using UnityEngine;

public class MediaNameReslove {

	private string partialUrl;
	
	public MediaNameReslove(string partialUrl) {
		this.partialUrl = partialUrl;
	}
	
	public string RemoteUrl() {
		return string.Format("{0}app/movie/{1}_{2}", ServerDefine.DownloadHost, ParentSetting.MovieResolutionMark(), ShortName());
	}
	
	public string SaveShortName() {
		return ResolutionUidShortName(ParentSetting.MovieResolutionMark());
	}
	
	public string ShortName() {
		// Only the final path segment counts: a/b/c.mp4 gives c.mp4.
		return System.IO.Path.GetFileName(partialUrl);
	}
	
	public string HighResolutionUidShortName() {
		return ResolutionUidShortName("h");
	}
	
	public string StandardResolutionUidShortName() {
		return ResolutionUidShortName("s");
	}
	
	public string UidShortName() {
		return string.Format("{0}_{1}", PlayerPrefs.GetString("uid"), ShortName());
	}
	
	private string ResolutionUidShortName(string resolutionMark) {
		return string.Format("{0}_{1}", resolutionMark, UidShortName());
	}
	
	public string HighResolutionShortName() {
		return ResolutionShortName("h");
	}
	
	public string StandardResolutionShortName() {
		return ResolutionShortName("s");
	}
	
	private string ResolutionShortName(string resolutionMark) {
		return string.Format("{0}_{1}", resolutionMark, ShortName());
	}
	
}

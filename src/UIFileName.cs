/*
 * Reads a short file name from the label and an item ID from the GameObject name.
 */
using UnityEngine;

public class UIFileName : MonoBehaviour {
		
	public UILabel FileLabel;

	public string GetFileName () {
		MediaNameReslove media = new MediaNameReslove(FileLabel.text);
		return media.UidShortName();
	}
	public string ItemId() {
		// For "3_abc_d", this returns "abc"; a name with no underscore returns an empty string.
		string[] sl = name.Split(new char[]{'_'});
		if(sl.Length >= 2) {
			return sl[1];
		}
		return  string.Empty;
	}
	
}

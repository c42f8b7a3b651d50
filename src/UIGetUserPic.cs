/*
 * Fills the child photo's sex and URL from saved preferences before base initialization runs, then
 * shows the saved nickname.
 */
using UnityEngine;

public class UIGetUserPic : UIChildPhoto {
	public UILabel PlayerNick;
	
	protected override void Initial(){
		Sex    = PlayerPrefs.GetString ("ChildSex", string.Empty);
		Url    = PlayerPrefs.GetString ("ChildPhotoUrl", string.Empty);
		base.Initial ();
		PlayerNick.text = PlayerPrefs.GetString("ChildNickname", string.Empty);
	}
}

/*
 * Fills this object's UITexture with the user's custom background bytes or with a named default
 * background, and sizes the stretch and the widget to match.
 */
using UnityEngine;

public class UIBackground : MonoBehaviour {
	public string DefaultName = string.Empty;
	
	public UIWidget.Pivot Pivot = UIWidget.Pivot.Center;
	
	void Start () {
		Reflash();
	}
	
	public void Reflash()
	{
		UIStretch stretch = GetComponent<UIStretch>();
		if (IsUserDefined()) {
			// Custom images stretch from the screen size, defaults from an 8 by 5 base.
			stretch.initialSize = new Vector2(Screen.width, Screen.height);
		} else {
			stretch.initialSize = new Vector2(8,5);
		}


		UITexture texture = GetComponent<UITexture>();

		// LoadImage replaces this screen-sized placeholder with the decoded image's size, which
		// MakePixelPerfect then applies to the widget.
		Texture2D tex2d = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		if (IsUserDefined()) {
			tex2d.LoadImage(AndroidBackground.GetBytes());
		}
		else {
			tex2d.LoadImage (UISuit.GetBackgroundBytes(DefaultName));
		}
		tex2d.filterMode = FilterMode.Bilinear;
		tex2d.wrapMode = TextureWrapMode.Clamp;

		texture.mainTexture = tex2d;
		texture.pivot = Pivot;
		texture.MakePixelPerfect();
	}
	
	bool IsUserDefined() {
		return AndroidBackground.IsUserDefined();
	}
}

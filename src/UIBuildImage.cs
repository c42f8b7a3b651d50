/*
 * Shows the Texture2D loaded from Resources at "Build/" plus fileanme, centered at its native
 * pixel size.
 */
using UnityEngine;

public class UIBuildImage : MonoBehaviour {
	public string fileanme = string.Empty;

	// Use this for initialization
	void Start () {
		UITexture texture = GetComponent<UITexture>();
		texture.mainTexture =  Resources.Load("Build/"+ fileanme, typeof(Texture2D)) as Texture2D;  
		texture.pivot =  UIWidget.Pivot.Center;
		texture.MakePixelPerfect();
	}
}

/*
 * Each frame disables the child panels in landscape and enables them in portrait, the reverse of
 * UIHorizontal. Otherwise they stay unchanged.
 */
using UnityEngine;

public class UIVertical : MonoBehaviour {
	void Update () {
		if (ScreenOrientationController.IsInLandscape())
		{
			UIPanel[] panels = this.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel panel in panels)
			{
				panel.enabled = false;
			}
		}
		else if (ScreenOrientationController.IsInPortrait())
		{
			UIPanel[] panels = this.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel panel in panels)
			{
				panel.enabled = true;
			}
		}
	}
}

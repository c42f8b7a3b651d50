/*
 * Each frame sets the UI root's manual height to 1024 in portrait and 640 in landscape.
 */
using UnityEngine;

public class UIManualHeight : MonoBehaviour
{
  
  void Update()
  {
    if (ScreenOrientationController.IsInPortrait())
    {
      GetComponent<UIRoot>().manualHeight = 1024;
    }
    else if (ScreenOrientationController.IsInLandscape())
    {
      GetComponent<UIRoot>().manualHeight = 640;
    }
  }
}

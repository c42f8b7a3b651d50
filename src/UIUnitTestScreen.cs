/*
 * Test panel that switches orientation through ScreenOrientationController. On each GUI pass it
 * prints the device and screen orientation, the display and window sizes, and the dpi.
 */
using UnityEngine;

public class UIUnitTestScreen : UIUnitTestBase
{
    public override void OnGUILayout()
    {
        GUILayout.BeginVertical("Box");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Landscape", GUILayoutDefine.Options))
        {
            ScreenOrientationController.Landscape();
        }
        if (GUILayout.Button("Portrait", GUILayoutDefine.Options))
        {
            ScreenOrientationController.Portrait();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.BeginVertical("Box");
        GUILayout.Label("Screen result...");
        GUILayout.BeginHorizontal();
        // Physical device orientation can differ from Screen.orientation, for example while
        // rotation is locked.
        GUILayout.Label(Input.deviceOrientation.ToString());
        GUILayout.Label(Screen.orientation.ToString());
        // currentResolution is the display's resolution, while Screen.height and Screen.width are
        // the game window's size.
        GUILayout.Label(Screen.currentResolution.height.ToString());
        GUILayout.Label(Screen.currentResolution.width.ToString());
        GUILayout.Label(Screen.height.ToString());
        GUILayout.Label(Screen.width.ToString());
        GUILayout.Label(Screen.dpi.ToString());
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
}

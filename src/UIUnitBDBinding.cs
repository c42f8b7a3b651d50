/*
 * Test panel with two buttons that start and stop push binding, logging each press.
 */
using UnityEngine;

public class UIUnitBDBinding : UIUnitTestBase
{

	public override void OnGUILayout()
	{
		// Every button on this panel is drawn 200 by 100.
		GUILayoutOption[] start = {
			GUILayout.Width (200),
			GUILayout.Height(100),
		};
		GUILayout.BeginVertical("Box");
		GUILayout.Label ("BINDING ...");
		GUILayout.BeginHorizontal();
		if( GUILayout.Button("Start", start) )
		{
			Debug.Log ("start binding");
			AndroidBaiduPushSetup.StartBinding();
		}
		if( GUILayout.Button("Stop", start) )
		{
			Debug.Log("stop binding");
			AndroidBaiduPushSetup.StopBinding();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
	}
	
	private void cookieback (string cookie) 
	{
		Debug.Log("callback is ~~~~~~~~"+cookie);
	}
}

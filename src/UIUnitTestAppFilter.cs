/*
 * Test panel whose Lock and unLock buttons enable and disable ChildLock; Launch only logs.
 */
using UnityEngine;

public class UIUnitTestAppFilter : UIUnitTestBase {

	private string applog;
	public override void OnGUILayout()
	{
		GUILayoutOption[] start = {
			GUILayout.Width (200),
			GUILayout.Height(100),
		};
		GUILayout.BeginVertical("Box");
		GUILayout.Label ("APPFILTER ...");
		GUILayout.BeginHorizontal();
		if( GUILayout.Button("Launch", start))
		{
			Debug.Log ("~~~~~~~~");
		}
		if( GUILayout.Button("Lock", start))
		{
			Debug.Log ("~~~~~~~~");
			ChildLock.Enable();
		}
		if( GUILayout.Button("unLock", start))
		{
			Debug.Log ("~~~~~~~~");
			ChildLock.Disable();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		// Shows the text last stored by Applogback, and is redrawn on each GUI pass.
		GUILayout.Label (applog);
	}
	private void Applogback(string log)
	{
		applog = log;
	}
}

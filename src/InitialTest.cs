/*
 * Wipes saved preferences and cached asset bundles, then goes to "AppInitial".
 */
using UnityEngine;

public class InitialTest : MonoBehaviour {
	void Start () {
		PlayerPrefs.DeleteAll ();
		Caching.CleanCache ();
		Teleportation.Goto("AppInitial");
	}
}

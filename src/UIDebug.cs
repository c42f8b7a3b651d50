/*
 * In dev builds keeps this object across scene loads; otherwise deactivates it.
 */
using UnityEngine;

public class UIDebug : MonoBehaviour {
	void Awake() {
		if (ReleaseStore.IsDev())
		{
			DontDestroyOnLoad(gameObject);		
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}

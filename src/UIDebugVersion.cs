/*
 * Outside the editor, sets this label to the system version name.
 */
using UnityEngine;

public class UIDebugVersion : MonoBehaviour {
	void Start() {
		if (!Application.isEditor)
		{
			GetComponent<UILabel>().text = SystemVersion.Name();			
		}
	}
}

/*
 * Once below y -1200, the object jumps 2475 units along its local y axis.
 */
using UnityEngine;

public class G5_treecontrol : MonoBehaviour {
	void Update () {
		if (this.transform.position.y < - 1200f) {
			this.transform.Translate(0 , 2475 , 0 , Space.Self);
		}
	}
}

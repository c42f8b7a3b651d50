/*
 * At start, moves this object 45 world units left of and 30 below the screen's top-right corner in
 * world space, keeping its z.
 */
using UnityEngine;

public class G3_backbtn : MonoBehaviour {

	// Use this for initialization
    Vector3 screenwh;
	void Start () {

        screenwh =Camera.main.ScreenToWorldPoint( new Vector3(Screen.width,Screen.height,0));
        transform.position = new Vector3(screenwh.x - 45, screenwh.y - 30, transform.position.z);
	}

}

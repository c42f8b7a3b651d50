/*
 * Once at start, places its object 45 world units left of and 25 below the screen's top-right
 * corner, keeping its own z.
 */
using UnityEngine;
 
 
public class G2_backbtn : MonoBehaviour {
	
	private Vector3 screenwh;
	
	// Use this for initialization
	void Start () {
		screenwh = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));  
		transform.position = new Vector3(screenwh.x-45, screenwh.y-25, transform.position.z);   
	}
	  
}

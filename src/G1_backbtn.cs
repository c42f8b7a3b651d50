using UnityEngine;

public class G1_backbtn : MonoBehaviour {
	//public data
	
	//private data
	private Vector3 screenwh;
	
	//then method
	void Start () {
		screenwh=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		transform.position=new Vector3(screenwh.x-45,screenwh.y-30,transform.position.z);
	}
}

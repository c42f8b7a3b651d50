using UnityEngine;

public class G1_scoreboard : MonoBehaviour {

	//public data
	
	//private data
	private Vector3 screenwh;
	
	//then method
	void Start () {
	}
}

using UnityEngine;

public class G1_loadingtest : MonoBehaviour {
	//public data
	
	//private data
	
	//then method
	void AfterTeleport () {
	}
}

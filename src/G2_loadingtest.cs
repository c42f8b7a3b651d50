/*
 * Starts the game through G2_MainGame's Startgame when AfterTeleport is invoked.
 */
using UnityEngine;

public class G2_loadingtest : MonoBehaviour {

	void AfterTeleport(){
		G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().Startgame();
		
	}
}

/*
 * Starts the game on G3_MainGame when AfterTeleport is invoked; nothing in this class calls it.
 */
using UnityEngine;

public class G3_loading : MonoBehaviour {

	void AfterTeleport(){
        G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().Startgame();
	}

}

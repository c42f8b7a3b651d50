/*
 * Opens doors visint[0] to visint[ansnum-1], capped at the door count, and closes every door in
 * alldoorclose.
 */
using UnityEngine;

public class G1_Doorcontrol : MonoBehaviour {
	public G1_Doorani[] doorani;
	public bool isonstage=true;
	public void alldooropen(int[] visint){
		for(int i=0;i<doorani.Length;i++){
			if(i<G1_MainGame.ansnum){
				doorani[visint[i]].dooropen();
			}
		}
	}
	public void alldoorclose(){
		for(int i=0;i<doorani.Length;i++){
			doorani[i].doorclose();
		}
	}
}
